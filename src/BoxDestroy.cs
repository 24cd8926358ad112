/*
 * Breakable box. Each Bullet trigger counts as one hit. Below maxHits it shows the next damage
 * sprite and consumes the bullet. At maxHits it destroys itself and may drop a random instaObject
 * prefab. Whether it drops is fixed in Start: only rolls of 8 or 9 out of 0 to 9 pass, a 20%
 * chance.
 */
using UnityEngine;

public class BoxDestroy : MonoBehaviour
{
    [SerializeField]
    private int maxHits;
    [SerializeField]
    private Sprite[] hitSprites;
    private int timesHit;
    [SerializeField]
    private GameObject[] instaObject;
    private int dropRoll;
    private bool active;


    private void Start()
    {
        timesHit = 0;
        dropRoll = Random.Range(0, 10);
        active = false;

    }
    private void OnTriggerEnter2D(Collider2D other)
    {
        
        if (other.gameObject.tag == "Bullet")
        {
            timesHit++;
            if (timesHit >= maxHits)
            {
                Destroy(gameObject);
                // The active flag limits the drop to once, even if more bullets arrive before the
                // deferred destroy happens.
                if (instaObject.Length != 0 && dropRoll >= 8 && !active)
                {
                    InstaObject(); 
                    active = true;
                }
            }
            else
            {
                LoadSprite();
                Destroy(other.gameObject);
            }
        }
    }
    private void LoadSprite()
    {
        // After the first hit timesHit is 1, which shows hitSprites[0], so hitSprites needs at
        // least maxHits - 1 entries.
        int spriteIndex = timesHit - 1;
        GetComponent<SpriteRenderer>().sprite = hitSprites[spriteIndex];
    }

    private void InstaObject()
    {
        
        Instantiate(instaObject[Random.Range(0, instaObject.Length)], transform.position, Quaternion.identity);
        

    }


}
