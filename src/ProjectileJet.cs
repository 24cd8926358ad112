/*
 * Jet projectile that lives 10 seconds. It deals 5 damage to each Enemy it touches and destroys
 * any "BoxDestroy" object, and neither hit removes the projectile.
 */
using UnityEngine;

public class ProjectileJet : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        Invoke("DestroyProjectileJet", 10f);
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if(other.gameObject.tag == "Enemy")
        {
            // The projectile is not removed here, so it can hit several enemies during its
            // lifetime.
            other.GetComponent<Enemy>().TakeDamage(5);
            
        }
        if (other.gameObject.tag == "BoxDestroy")
        {
            Destroy(other.gameObject);
        }
    }

    private void DestroyProjectileJet()
    {
        Destroy(gameObject);
    }

}
