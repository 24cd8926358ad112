/*
 * Collectible that adds gemAdd to the player's gems, plays the gem sound and removes itself on
 * contact.
 */
using UnityEngine;

public class Gem : MonoBehaviour
{
    [SerializeField] private int gemAdd;


    private void OnTriggerEnter2D(Collider2D other)
    {
        if(other.tag == "PlayerController")
        {
            PlayerController playerController = other.GetComponent<PlayerController>();
            // Only a collider that carries a PlayerController consumes the gem; otherwise the gem
            // stays in place.
            if(playerController != null)
            {
                playerController.AddGem(gemAdd);
                AudioManager.instance.GemSound();
                Destroy(gameObject);
            }

        }
    }
}
