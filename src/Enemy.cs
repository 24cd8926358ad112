/*
 * Base for enemies, holding their shared stats and death handling. Subclasses must call base.Start
 * so the animator and the player transform are set. TakeDamage lowers health and shakes the
 * camera. On death it may drop a random pickup, gives the player one gem, spawns a death effect
 * that is removed after 10 seconds, and destroys the enemy.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms.Impl;
using System;

public abstract class Enemy : MonoBehaviour
{
    [SerializeField]
    protected int health;
    [SerializeField]
    protected float moveSpeed;
    [SerializeField]
    protected float timeBtweenAttacks;
    [SerializeField]
    protected int damage;
    [SerializeField]
    protected float maxToAttackPlayer;
    [SerializeField]
    private int pickupChance;
    [SerializeField]
    private GameObject[] pickups;
    [SerializeField]
    private GameObject deathEnemyPrefabs;
    protected Transform playerController;
    protected Animator anim;
    
    protected virtual void Start()
    {
        anim = GetComponent<Animator>();
        playerController = GameObject.FindGameObjectWithTag("PlayerController").transform;
    }

    public void TakeDamage(int damageAmount)
    {
            // An enemy already killed this frame dies only once.
            if (health <= 0)
            {
                return;
            }
            health -= damageAmount;
            GameObject.FindGameObjectWithTag("Camera").GetComponent<CameraShake>().Shake();
            if (health <= 0)
            {
            
           
            // The int overload excludes the maximum, so the roll is 0 to 100; a pickupChance of 30
            // drops on rolls 0 to 29, 30 of 101 outcomes.
            int randomNumber = UnityEngine.Random.Range(0, 101);
            if (randomNumber < pickupChance)
            {
                GameObject randomPickup = pickups[UnityEngine.Random.Range(0, pickups.Length)];
                Instantiate(randomPickup, transform.position, transform.rotation);
            }
            // Every kill gives the player exactly one gem, whether or not a pickup drops.
            playerController.GetComponent<PlayerController>().AddGem(1);  
            GameObject deathEnemy = Instantiate(deathEnemyPrefabs, transform.position, Quaternion.identity);
            Destroy(gameObject);
            
            // The effect is an independent object, so its timed destroy still runs after the enemy
            // is gone.
            Destroy(deathEnemy.gameObject, 10f);
            }
        
    }
   
  
}
