/*
 * When an object tagged PlayerController touches it, it plays the "bomber" animation and the Boom
 * clip, damages that player, and removes itself 0.6 seconds later so the animation can play.
 */
using UnityEngine;

public class BombEnemy : MonoBehaviour
{
    [SerializeField]
    private int damage;
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "PlayerController")
        {
            gameObject.GetComponent<Animator>().Play("bomber");
            AudioSource.PlayClipAtPoint(Resources.Load<AudioClip>("Audio/Boom"), transform.position);
            other.GetComponent<PlayerController>().TakeDamage(damage);
            Destroy(gameObject, 0.6f);
        }
    }
}
