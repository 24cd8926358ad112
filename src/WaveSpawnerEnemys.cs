/*
 * Runs a single wave of enemies once the player first crosses this trigger. After the wave
 * finishes spawning, a countdown starts. When it ends, a key appears at the last spawn point. Once
 * that key reports it is active, the door and the key are removed. Update drives the state through
 * activeSpawn, finichedSpawning, timer and the emptied waves list, and the coroutines only spawn
 * enemies and flip those flags.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class WaveSpawnerEnemys : MonoBehaviour
{
    /// <summary>
    /// One wave: the pool of enemy types to draw from at random, how many spawns to make, and the
    /// delay after each spawn.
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

        public int Count
        {
            get
            {
                return count;
            }
            set
            {
                count = value;
            }
        }

        public float TimeBetweenSpawns
        {
            get
            {
                return timeBetweenSpawns;
            }
            set
            {
                timeBetweenSpawns = value;
            }
        }

        public List<Enemy> Enemies
        {
            get
            {
                return enemies;
            }
            set
            {
                enemies = value;
            }
        }



    }

    [SerializeField]
    private List<Wave> waves;

    [SerializeField]
    private Transform[] spawnPoints;



    [SerializeField]
    private float timeBetweenWaves;

    private Wave currentWave;
    /// <summary>
    /// Never changed after it starts at 0, so only waves[0] is spawned.
    /// </summary>
    private int currentWaveIndex;

    private Transform playerController;

    private bool finichedSpawning;

    private bool activeSpawn;

    [SerializeField]
    private GameObject Door;

    [SerializeField]
    private GameObject key;

    [SerializeField]
    private float timer;

    private Transform randomSpot;

    [SerializeField]
    private Key keyScript;
    void Start()
    {
        activeSpawn = false;

        finichedSpawning = false;

        playerController = GameObject.FindGameObjectWithTag("PlayerController").transform;

        // This overrides any timer value set in the inspector, so the key appears about 5 seconds
        // after the last enemy spawns.
        timer = 5;
    }
    private void Update()
    {
        if (finichedSpawning && timer > 0)
        {
            timer -= Time.deltaTime;
        }
        // Only true after SpawnWave has cleared the list and the countdown has run out. Resetting
        // timer to 10 and clearing finichedSpawning below keeps it false afterward, so the key
        // spawns once.
        if (waves.Count == 0 && timer <= 0)
        {
            Debug.Log("LevelFinished");
            // randomSpot holds the spawn point chosen for the last enemy, so the key appears
            // there.
            GameObject newKey = Instantiate(key, randomSpot.position, randomSpot.rotation);

            AudioSource.PlayClipAtPoint(Resources.Load<AudioClip>("Audio/Key"), randomSpot.position);

            // Keeps this spawner's own key, so another key in the scene doesn't open this door.
            keyScript = newKey.GetComponent<Key>();


            timer = 10;
            finichedSpawning = false;
        }

        // These checks repeat every frame until the scheduled destroys take effect and the
        // references read as null.
        if (keyScript != null && Door != null && keyScript.ActiveKey)
        {
            Destroy(Door.gameObject,0.3f);

            Destroy(keyScript.gameObject, 0.4f);
        }
        // Clearing the flag right after starting the coroutine stops a second wave chain from
        // starting on the next frame.
        if (activeSpawn)
        {
            StartCoroutine(StartNextWave(currentWaveIndex));
            activeSpawn = false;
        }

    }
    IEnumerator StartNextWave(int index)
    {
        yield return new WaitForSeconds(timeBetweenWaves);

        StartCoroutine(SpawnWave(index));

    }
    IEnumerator SpawnWave(int index)
    {

        currentWave = waves[index];

        for (int i = 0; i < currentWave.Count; i++)
        {
            // Stops spawning if the player has been destroyed mid-wave.
            if (playerController == null)
            {
                yield break;
            }
            Enemy randomEnemy = currentWave.Enemies[Random.Range(0, currentWave.Enemies.Count)];

            randomSpot = spawnPoints[Random.Range(0, spawnPoints.Length)];

            Instantiate(randomEnemy, randomSpot.position, randomSpot.rotation);

            // Reached on the last spawn. Clearing waves here is safe for the rest of the loop,
            // because currentWave still holds the wave. The final TimeBetweenSpawns delay runs
            // while the key countdown is already going.
            if (i == currentWave.Count - 1 && !finichedSpawning)
            {
                finichedSpawning = true;

                waves.Clear();

                index = 0;

            }

            yield return new WaitForSeconds(currentWave.TimeBetweenSpawns);

        }

    }
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "PlayerController" && !activeSpawn)
        {
            activeSpawn = true;

            // Disabling the box trigger makes the spawn start once, even if the player re-enters.
            GetComponent<BoxCollider2D>().enabled = false;
        }
    }

}
