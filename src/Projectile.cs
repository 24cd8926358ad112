/*
 * Player shot that moves along its local up axis at speed. After lifeTime seconds, or on hitting a
 * wall, box, door, iron bar wall, Enemy or Boos, it spawns explosion and destroys itself. Enemies
 * and the boss also take damage.
 */
using UnityEngine;

public class Projectile : MonoBehaviour
{
    [SerializeField]
    private float speed;
    [SerializeField]
    private float lifeTime;
    [SerializeField]
    private GameObject explosion;
    [SerializeField]
    private int damage;
    [SerializeField]
    private int gemAdd;
    
    private void Start()
    {
        // Timed self-destruct, so a shot that hits nothing still explodes and is removed.
        Invoke("DestroyProjectile", lifeTime);
    }

    
    private void Update()
    {
        // Translate defaults to local space, so the direction follows the rotation the projectile
        // spawned with.
        transform.Translate(Vector2.up * speed * Time.deltaTime);
    }

    private void DestroyProjectile()
    {
        Instantiate(explosion, transform.position, Quaternion.identity);
        Destroy(gameObject);
        
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Wall" || other.tag == "BoxDestroy" || other.tag == "Door" || other.tag == "WallIronBare")
        {
            DestroyProjectile();
        }

        if (other.tag == "Enemy")
        {            
            // Destroy is deferred to the end of the frame, so the damage call after it still runs.
            DestroyProjectile();                 
            other.GetComponent<Enemy>().TakeDamage(damage);
        }

        if(other.tag == "Boos")
        {           
            DestroyProjectile();                        
            other.GetComponent<Boos>().TakeDamage(damage);
        }
    }


}
