/*
 * Hazard that deals its damage to the player once each time the player's collider enters its
 * trigger.
 */
using UnityEngine;

public class Saw : MonoBehaviour
{
    [SerializeField]
    private int damage;
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "PlayerController")
        {
            other.GetComponent<PlayerController>().TakeDamage(damage);
        }
    }
}
