/*
 * When the player enters, plays this switch's "switch" animation and the parent's "Open"
 * animation. It does this again on every entry.
 */
using UnityEngine;

public class SwitchIronBar : MonoBehaviour
{
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "PlayerController")
        {
            GetComponent<Animator>().Play("switch");

            transform.parent.GetComponent<Animator>().Play("Open");
        }
    }
}
