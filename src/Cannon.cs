/*
 * Turret that acts only while the object tagged "Player" is within stopDistance. It rotates to
 * face that player and fires at most once every timeBetweenShot seconds, playing the CannonShot
 * clip from pointShot.
 */
using UnityEngine;

public class Cannon : MonoBehaviour
{  
    [SerializeField]
    private float stopDistance;
    [SerializeField]
    private GameObject projectile;
    [SerializeField]
    private Transform pointShot;
    [SerializeField]
    private float timeBetweenShot;
    private float timer;
    private Transform player;
    
  
    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player").transform;
    }
    
    void Update()
    {
        
        if(player != null && Vector2.Distance(transform.position, player.position) < stopDistance) {
            Vector2 direction = player.position - transform.position;
            // Atan2 gives the angle from the +x axis in degrees; a player directly above gives 90,
            // which becomes a 90 degree turn about z.
            float angle = Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg;
           Quaternion rotation = Quaternion.AngleAxis(angle, Vector3.forward);
            transform.rotation = rotation;
            // timer starts at 0, so the cannon fires as soon as the player first comes into range.
            if (Time.time > timer)
            {
                ShotProjectile();
                timer = Time.time + timeBetweenShot;
            }
        }
    }
    private void ShotProjectile()
    {
        AudioSource.PlayClipAtPoint(Resources.Load<AudioClip>("Audio/CannonShot"), pointShot.position);
        // The projectile spawns unrotated, so the cannon's aim is not passed on to it.
        Instantiate(projectile, pointShot.position, Quaternion.identity);
    }
}
