/*
 * Bomb that explodes on the first enemy it touches. A regular "Enemy" takes 4 damage and an
 * "EnemySpecial" takes 7. Both play the explosion animation and sound, then the bomb is removed
 * after 0.3 s.
 */
using UnityEngine;

public class BombPlayer : MonoBehaviour
{
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Enemy")
        {
            other.GetComponent<Enemy>().TakeDamage(4);

            transform.GetComponent<Animator>().SetTrigger("Bomb");

            AudioSource.PlayClipAtPoint(Resources.Load<AudioClip>("Audio/Boom"), transform.position);

            // The delayed destroy leaves the bomb live for 0.3 s, so other enemies entering in
            // that window are also damaged.
            Destroy(gameObject, 0.3f);
        }

        if (other.tag == "EnemySpecial")
        {
            other.GetComponent<Enemy>().TakeDamage(7);

            transform.GetComponent<Animator>().SetTrigger("Bomb");

            AudioSource.PlayClipAtPoint(Resources.Load<AudioClip>("Audio/Boom"), transform.position);

            Destroy(gameObject, 0.3f);
        }
    }
}
