/*
 * Handles the on-screen fire and bomb buttons. Fire forwards to the first object tagged "Weapon",
 * whose own cooldown limits the rate; bomb drops bombPrefabs at the player's position when the
 * player controller reports a bomb ready, then calls ReBomb.
 */
using UnityEngine;

public class ShotButton : MonoBehaviour
{
    [SerializeField] private GameObject bombPrefabs;

    public void ShotButtonGame()
    {

        if (GameObject.FindGameObjectWithTag("Weapon") != null)
        {
            GameObject.FindGameObjectWithTag("Weapon").GetComponent<Weapon>().ShotButton();
        }


       

    }


    public void ButtonBombGame()
    {
        if (bombPrefabs != null && GameObject.FindGameObjectWithTag("PlayerController") != null)
        {

            PlayerController playerController = GameObject.FindGameObjectWithTag("PlayerController").GetComponent<PlayerController>();

            if (playerController.ActiveBomb)
            {
                Instantiate(bombPrefabs, playerController.transform.position, Quaternion.identity);
                playerController.ReBomb();
            }
        }
    }


}
