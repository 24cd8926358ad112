/*
 * Enemy shot that damages an object tagged PlayerController by damage, and destroys itself on that
 * hit or on touching a Wall.
 */
using UnityEngine;

public class ProjictileSpecial : MonoBehaviour
{
    [SerializeField]
    private int damage;

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "PlayerController")
        {
            other.GetComponent<PlayerController>().TakeDamage(damage);
            Destroy(gameObject);
        }
        if(other.tag == "Wall")
        {
            Destroy(gameObject);
        }
    }
}
