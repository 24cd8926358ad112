/*
 * On player contact it plays "ironMove" on the first child's Animator and disables its own
 * BoxCollider2D, so the trigger does not fire again.
 */
using UnityEngine;

public class IronBarMove : MonoBehaviour
{
    private void OnTriggerEnter2D(Collider2D other)
    {
        if(other.tag == "PlayerController")
        {
            transform.GetChild(0).GetComponent<Animator>().Play("ironMove");
            GetComponent<BoxCollider2D>().enabled = false;
        }
    }


}
