/*
 * Adds one rocket to the touching player through AddRocket, which shows the rocket button and
 * saves the count, then removes itself.
 */
using UnityEngine;

public class RocketPickup : MonoBehaviour
{
 
    private void OnTriggerEnter2D(Collider2D other)
    {
        if(other.tag == "PlayerController")
        {
            AudioManager.instance.PickupSound();
            other.GetComponent<PlayerController>().AddRocket();
            Destroy(gameObject);
        }
    }
}
