/*
 * Arena trap. When the player enters it plays the "Colsed" animation on the child "ironBarEnemy",
 * disables its own collider, shows boxWallIronBar and flags spawning. Update then starts SpawnWave
 * for currentWaveIndex, which nothing here changes, so the first wave runs. That wave places
 * random enemies at random spawnPoints. After its last spawn it sets finichedSpawning and
 * DestroySaw, clears waves and schedules ActiveSawTrue. Update then counts timer down to destroy
 * DoorSwitch, and destroys boxWallIronBar once DestroySaw is set.
 */
using System.Collections;
using System.Collections.Generic;
using System.Security;
using UnityEngine;

public class IronBar : MonoBehaviour
{
    /// <summary>
    /// Serializable so that each wave's enemy list, count and delay can be edited in the Inspector.
    /// </summary>
    [System.Serializable]
    [SerializeField]
    private class Wave
    {
        [SerializeField]
        private List<Enemy> enemies;
        [SerializeField]
        private int count;
        [SerializeField]
        private float timeBetweenSpawns;
        public int Count { get { return count; } set { count = value; } }
        public float TimeBetweenSpawns { get { return timeBetweenSpawns; } set { timeBetweenSpawns = value; } }
        public List<Enemy> Enemies { get { return enemies; } set { enemies = value; } }
    }

    [SerializeField]
    private List<Wave> waves;
    [SerializeField]
    private Transform[] spawnPoints;
    private Wave currentWave;
    private int currentWaveIndex;
    private Transform playerController;
    private bool finichedSpawning;
    private bool activeSpawn;
    [SerializeField]
    private GameObject DoorSwitch;
    [SerializeField]
    private float timer;
    private Transform randomSpot;
    private bool activeSaw;
    private bool destroySaw;
    [SerializeField]
    private GameObject boxWallIronBar;
    public bool ActiveSaw { get => activeSaw; set => activeSaw = value; }
    public bool DestroySaw { get => destroySaw; set => destroySaw = value; }

    void Start()
    {
        ActiveSaw = false;
        DestroySaw = false;
        destroySaw = false;
        finichedSpawning = false;
        playerController = GameObject.FindGameObjectWithTag("PlayerController").transform;
        // The int overload excludes the maximum, so the timer is 6 to 9 seconds; this overrides
        // any value set in the Inspector.
        timer = Random.Range(6, 10); 
    }
  
    void Update()
    {
        if(finichedSpawning && timer > 0)
        {
            timer -= Time.deltaTime;
        }
        // This repeats each frame during the 0.3 second delay; once DoorSwitch is destroyed it
        // compares equal to null and the check stops.
        if(DoorSwitch !=null && timer <= 0)
        {
            Destroy(DoorSwitch.gameObject, 0.3f); 
        }
        // activeSpawn is a one-shot flag: the trigger sets it and it is cleared right after the
        // coroutine starts, so the coroutine starts once.
        if (activeSpawn)
        {
            StartCoroutine(SpawnWave(currentWaveIndex));
            activeSpawn = false;
        }
        if(boxWallIronBar != null && destroySaw)
        {
            Destroy(boxWallIronBar.gameObject, 0.5f);
        }
    }

    IEnumerator SpawnWave(int index)
    {
        currentWave = waves[index];

        for (int i = 0; i < currentWave.Count; i++)
        {
            // Stops spawning if the player object has been destroyed mid-wave.
            if (playerController == null)
            {
                yield break;
            }
            Enemy randomEnemy = currentWave.Enemies[Random.Range(0, currentWave.Enemies.Count)];

            randomSpot = spawnPoints[Random.Range(0, spawnPoints.Length)];
            Instantiate(randomEnemy, randomSpot.position, randomSpot.rotation);

            // This block runs only on the wave's final spawn.
            if (i == currentWave.Count - 1 && !finichedSpawning)
            {
                finichedSpawning = true;
                Invoke("ActiveSawTrue", 5f);
                DestroySaw = true;
                // currentWave still holds the wave, so the loop's final wait is unaffected by
                // clearing the list.
                waves.Clear();
                index = 0;
            }

            yield return new WaitForSeconds(currentWave.TimeBetweenSpawns);
        }
    }

  
    private void OnTriggerEnter2D(Collider2D other)
    {
        // The guard and the collider disabled below together keep one entry from starting a second
        // wave run.
        if(other.tag == "PlayerController" && !activeSpawn)
        {
            activeSpawn = true;
            ActiveSaw = true;
            transform.Find("ironBarEnemy").GetComponent<Animator>().Play("Colsed");  
            GetComponent<BoxCollider2D>().enabled = false;
            if(boxWallIronBar !=null)
            {
                boxWallIronBar.SetActive(true);
            }
        }

    }
    void ActiveSawTrue()
    {
        ActiveSaw = true;
    }
    
}
