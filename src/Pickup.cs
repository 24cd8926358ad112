/*
 * Weapon pickup that passes its weapon prefab to the Player child of the touching object and then
 * removes itself, even when Player ignores the swap.
 */
using UnityEngine;

public class Pickup : MonoBehaviour
{
    [SerializeField] private Weapon weapon;
    private void OnTriggerEnter2D(Collider2D other)
    {
        if(other.tag == "PlayerController")
        {
            other.GetComponentInChildren<Player>().ChangeWeapon(weapon);
            Destroy(gameObject);
        }
    }
}
