/*
 * Level end trigger. On player contact it sets StopMove and destroys the player object. Two
 * seconds later it hides the object named "Canvas", plays the win sound through AudioManager and
 * shows CanvasFinichGame.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms.Impl;

public class FlagFinich : MonoBehaviour
{
    [SerializeField]
    private GameObject CanvasFinichGame;
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "PlayerController")
        {           
            PlayerController playerController = other.GetComponent<PlayerController>();
            playerController.StopMove = true;
            Destroy(other.gameObject);
            // The call is invoked on this component, so it still runs after the player object has
            // been destroyed.
            Invoke("FinichGame",2f);
        }
    }

    void FinichGame()
    {
        GameObject.Find("Canvas").GetComponent<Canvas>().enabled = false;
        AudioManager.instance.WinFinichGameSound();
        CanvasFinichGame.SetActive(true);
         
    }
}
