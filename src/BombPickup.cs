/*
 * On player contact, plays the pickup sound, gives the player's controller one bomb through
 * AddBomb, and removes the pickup.
 */
using UnityEngine;

public class BombPickup : MonoBehaviour
{
    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "PlayerController")
        {

            AudioManager.instance.PickupSound();

            other.GetComponent<PlayerController>().AddBomb();

            Destroy(gameObject);
        }
    }
}
