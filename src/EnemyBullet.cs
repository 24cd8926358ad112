/*
 * Enemy bullet aimed at the player's position at spawn time. It flies to that fixed point and is
 * destroyed once within 0.1 units, or on touching the player, whom it damages.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms.Impl;

public class EnemyBullet : MonoBehaviour
{
    private PlayerController player;
    [SerializeField]
    private float moveSpeed;
    [SerializeField]
    private int damage;
    private Vector2 targetPosition;
    
    void Start()
    {
        player = GameObject.FindGameObjectWithTag("PlayerController").GetComponent<PlayerController>();
        // A snapshot, so later player movement does not steer the bullet.
        targetPosition = player.transform.position;
    }

    
    void Update()
    {
        MoveBullet();
    }

    private void MoveBullet()
    {
        // A 0.1 tolerance instead of exact equality decides when the bullet has arrived.
        if (Vector2.Distance(transform.position, targetPosition)> 0.1f)
        {
         
                transform.position = Vector2.MoveTowards(transform.position, targetPosition, moveSpeed * Time.deltaTime);
        }
        else
        {
            Destroy(gameObject);
        }
    }
    private void OnTriggerEnter2D(Collider2D other)
    {
        if(other.tag == "PlayerController")
        {
            player.TakeDamage(damage);
            Destroy(gameObject);
        }
    }
}
