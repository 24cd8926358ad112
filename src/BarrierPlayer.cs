/*
 * Any collider tagged "Enemy" that enters this object's trigger plays a hit sound and takes 5
 * damage.
 */
using UnityEngine;

public class BarrierPlayer : MonoBehaviour
{
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Enemy")
        {
            AudioSource.PlayClipAtPoint(Resources.Load<AudioClip>("Audio/hit"), transform.position);

            other.GetComponent<Enemy>().TakeDamage(5);
        }
    }
}
