/*
 * Gem box that, on the first player contact, plays its open animation and sound, adds addGemBox
 * gems to the player, and removes itself five seconds later.
 */
using UnityEngine;

public class BoxGem : MonoBehaviour
{
    [SerializeField]
    private int addGemBox;

    private bool activeBox;

    private Animator animator;
    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "PlayerController" && !activeBox)
        {
            animator = GetComponent<Animator>();
            animator.SetTrigger("BoxActive");

            AudioSource.PlayClipAtPoint(Resources.Load<AudioClip>("Audio/GemBox"), transform.position);

            other.GetComponent<PlayerController>().AddGem(addGemBox);

            // Blocks repeat payouts during the five seconds before the box is destroyed.
            activeBox = true;

            Destroy(gameObject, 5f);

        }


    }
}
