/*
 * Marks a checkpoint when the player enters its trigger: it shows the first sprite and saves this
 * position under PlayerPrefs "X" and "Y", which PlayerController.Start uses as the spawn point.
 */
using UnityEngine;

public class CheckPoint : MonoBehaviour
{
    [SerializeField] private Sprite[] sprites;
    private SpriteRenderer spriteRenderer;

    // Start is called before the first frame update
    void Start()
    {
        spriteRenderer = GetComponentInChildren<SpriteRenderer>();
    }   

    private void OnTriggerEnter2D(Collider2D other)
    {
        if(other.tag == "PlayerController")
        {
            // The sprites array needs at least one entry.
            spriteRenderer.sprite = sprites[0];
            PlayerPrefs.SetFloat("X", transform.position.x);
            PlayerPrefs.SetFloat("Y", transform.position.y);
        }

    }
}
