/*
 * Rocket that flies along its local up axis and explodes after lifeTime seconds or on hitting an
 * enemy. DestroyProjectile spawns the explosion effect for one second and plays the boom clip at
 * the rocket's position.
 */
using UnityEngine;

public class RocketPlayer : MonoBehaviour
{
    [SerializeField] private float speed;

    [SerializeField] private float lifeTime;

    [SerializeField] private GameObject explosion;

    [SerializeField] private int damage;
    // Start is called before the first frame update
    void Start()
    {
        Invoke("DestroyProjectile", lifeTime);
    }

    // Update is called once per frame
    void Update()
    {
        // Translate works in local space by default, so the rocket keeps the heading of its spawn
        // rotation.
        transform.Translate(UnityEngine.Vector2.up * speed * Time.deltaTime);
    }

    private void DestroyProjectile()
    {

       GameObject explo =  Instantiate(explosion, transform.position, Quaternion.identity);
        // Destroy is deferred to the end of the frame, so transform.position is still valid for
        // the sound below.
        Destroy(gameObject);
        Destroy(explo.gameObject, 1f);
        AudioSource.PlayClipAtPoint(Resources.Load<AudioClip>("Audio/Boom"), transform.position);
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if(other.tag== "Enemy")
        {
            // "Enemy" takes the serialized damage and "EnemySpecial" always takes 7; both tags
            // need an Enemy component.
            DestroyProjectile();
            other.GetComponent<Enemy>().TakeDamage(damage);

        }
        if(other.tag == "EnemySpecial")
        {
            DestroyProjectile();
            other.GetComponent<Enemy>().TakeDamage(7);

        }
    }

}
