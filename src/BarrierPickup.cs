/*
 * On player contact, plays the pickup sound, calls BattierPlayer on the object tagged "Player"
 * rather than on the collider, and removes itself.
 */
using UnityEngine;

public class BarrierPickup : MonoBehaviour
{
    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "PlayerController")
        {

            AudioManager.instance.PickupSound();

            GameObject.FindGameObjectWithTag("Player").GetComponent<Player>().BattierPlayer();

            Destroy(gameObject);
        }
    }
}
