/*
 * Boss enemy. Each hit lowers health, shakes the camera, replays its sound after 0.3 seconds and,
 * if the hit is not lethal, spawns a random Enemy prefab offset from the boss. At or below half
 * health it sets the Stage2 animator trigger. A lethal hit spawns DeathEffect, destroys the boss
 * and activates flag. Touching the player deals contact damage.
 */
using UnityEngine;

public class Boos : MonoBehaviour
{
    [SerializeField]
    private string boosSound;
    [SerializeField]
    private int health;
    [SerializeField]
    private Enemy[] enemies;
    [SerializeField]
    private float spawnOffset;
    private float halfHealth;
    [SerializeField]
    private int damage;
    [SerializeField]
    private GameObject DeathEffect;
    [SerializeField]
    private GameObject flag;
    Animator animator;
    private void Start()
    {
        animator = GetComponent<Animator>();
        // Integer division rounds down, so a health of 25 gives a halfHealth of 12.
        halfHealth = health / 2;
        Invoke("BoosSound", 2f);
    }
    public void TakeDamage(int damageAmount)
    {
        // Ignores hits that arrive after the boss has already died.
        if (health <= 0)
        {
            return;
        }
        Invoke("BoosSound", 0.3f);
        health -= damageAmount;
        GameObject.FindGameObjectWithTag("Camera").GetComponent<CameraShake>().Shake();
        if (health <= 0)
        {
           
            Instantiate(DeathEffect, transform.position, Quaternion.identity);
            Destroy(gameObject);
            // This still runs because Destroy only takes effect at the end of the frame.
            flag.SetActive(true);
            return;
        }
        if (health <= halfHealth)
        {
            // The trigger is set again on every later hit at or below half health, not only on the
            // first.
            animator.SetTrigger("Stage2");
        }
        Enemy randomEnemy = enemies[Random.Range(0, enemies.Length)];
        // The offset is applied to both axes, so a spawnOffset of 2 places the enemy 2 units right
        // and 2 units up.
        Instantiate(randomEnemy, transform.position + new Vector3(spawnOffset, spawnOffset, 0), transform.rotation);

    }
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "PlayerController")
        {
            var playerController = other.GetComponent<PlayerController>();
            if (playerController != null)
            {
                playerController.TakeDamage(damage);
            }
        }
    }

    void BoosSound()
    {
        // boosSound is a Resources path set in the Inspector.
        AudioSource.PlayClipAtPoint(Resources.Load<AudioClip>(boosSound), transform.position,1f);
    }
}
