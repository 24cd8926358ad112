/*
 * Handles the rocket button: when the player controller reports a rocket ready, it spawns
 * RocketPrefabs at the weapon's position and rotation, so the rocket leaves in the gun's facing,
 * then calls ReRocket.
 */
using UnityEngine;

public class ShotRocketButton : MonoBehaviour
{
    [SerializeField] private GameObject RocketPrefabs;

    private Transform weapon;


    public void ButtonRocketGame()
    {
        if (RocketPrefabs != null && FindObjectOfType<Weapon>() != null)
        {

            PlayerController playerController = GameObject.FindGameObjectWithTag("PlayerController").GetComponent<PlayerController>();
            weapon = FindObjectOfType<Weapon>().transform;
            if (playerController.ActiveRocket)
            {

                Instantiate(RocketPrefabs, weapon.transform.position, weapon.transform.rotation);
                playerController.ReRocket();
            }
        }
    }



}
