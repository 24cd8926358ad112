/*
 * Restores healthAmount through PlayerController.Heal on contact, and Heal caps health at 5.
 */
using UnityEngine;

public class HealthPickup : MonoBehaviour
{
    [SerializeField] private int healthAmount;

    private PlayerController player;
    // Start is called before the first frame update
    void Start()
    {
        // The player is looked up by tag once, at start, so a tagged PlayerController must exist
        // by then; the heal goes to this cached player, not to the colliding object.
        player = GameObject.FindGameObjectWithTag("PlayerController").GetComponent<PlayerController>();
    }


    private void OnTriggerEnter2D(Collider2D other)
    {
        if(other.tag == "PlayerController")
        {
            AudioManager.instance.PickupSound();
            player.Heal(healthAmount);
            Destroy(gameObject);
        }

    }
}
