/*
 * Enemy that closes in on the player until it is within a set distance, then fires bullets aimed
 * at the player on a fixed interval. Update handles movement and the timing, and only sets the
 * "Attack" animation trigger. EnemyShotBullet does the actual aiming and spawning, so the shot is
 * fired whenever the animation calls it.
 */
using UnityEngine;

public class PumpkinEnemy : Enemy
{
    [SerializeField]
    private float stopDistance;

    [SerializeField]
    private Transform shotPoint;

    [SerializeField]
    private GameObject bulletEnemyPrefabs;

    private float attackTime;
    protected override void Start()
    {
        base.Start();
    }
    protected void Update()
    {
        if (playerController != null)
        {
            // Negative when this enemy is below the player, so the test below removes it once it
            // is more than 10 units under the player.
            float distY = transform.position.y - playerController.transform.position.y;

            if (distY < 0 && distY < -10)
            {
                Destroy(gameObject);
            }

            // Movement stops inside stopDistance, so the enemy holds position and shoots from that
            // range instead of touching the player.
            if (Vector2.Distance(transform.position, playerController.position) > stopDistance)
            {
                transform.position = Vector2.MoveTowards(transform.position, playerController.position, moveSpeed * Time.deltaTime);
            }

            if (Time.time >= attackTime)
            {
                // attackTime starts at 0, so the first trigger fires on the first frame the player
                // is found.
                attackTime = Time.time + timeBtweenAttacks;
                anim.SetTrigger("Attack");
            }
        }
    }
    public void EnemyShotBullet()
    {
        if (playerController != null)
        {
            Vector2 lookDir = playerController.position - shotPoint.position;
            float angle = Mathf.Atan2(lookDir.y, lookDir.x) * Mathf.Rad2Deg;

            // Subtracting 90 points the shot point's local up axis, not its right axis, at the
            // player. Example: player straight to the right gives angle 0 and rotation -90, which
            // turns up (0,1) into (1,0).
            Quaternion rotation = Quaternion.AngleAxis(angle - 90, Vector3.forward);
            shotPoint.rotation = rotation;

            Instantiate(bulletEnemyPrefabs, shotPoint.position, shotPoint.rotation);
        }
    }

}
