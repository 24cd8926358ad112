/*
 * On contact with an object tagged "PlayerController", plays the pickup sound, adds level time
 * through UiManager and removes itself.
 */
using UnityEngine;

public class TimePickup : MonoBehaviour
{
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "PlayerController")
        {
            AudioManager.instance.PickupSound();
            UiManager.instance.AddTime();
            Destroy(this.gameObject);
        }
    }


}
