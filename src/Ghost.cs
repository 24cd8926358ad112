/*
 * Enemy that acts only while the player is within distanceBetweenMove. It drifts to one random
 * target fixed in Start, with x taken between pointMove[0] and pointMove[1] and y between
 * pointMove[2] and pointMove[3]. Once there it idles and fires its Attack trigger every
 * timeBetweenAttack seconds. AttackGhost spawns enemyAttackPlayer. Separately, within stopDistance
 * it damages the player and lunges through the Attack coroutine, once every timeBtweenAttacks
 * seconds. It removes itself when it falls more than 10 units below the player, and its parent
 * goes with it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Ghost : Enemy
{

    [SerializeField]
    private Transform[] pointMove;
    [SerializeField]
    private float minX;
    [SerializeField]
    private float maxX;
    [SerializeField]
    private float minY;
    [SerializeField]
    private float maxY;
    [SerializeField]
    private float timeBetweenAttack;
    [SerializeField]
    private Enemy enemyAttackPlayer;
    [SerializeField]
    private float attackSpeed;
    [SerializeField]
    private float stopDistance;
    [SerializeField]
    private float distanceBetweenMove;
    private float timer;
    private float attackTime;
    private Vector2 targetPosition;

    protected override void Start()
    {
        base.Start();
        // pointMove needs at least four entries for these bounds.
        float x = Random.Range(pointMove[0].position.x, pointMove[1].position.x);
        float y = Random.Range(pointMove[2].position.y, pointMove[3].position.y);
        targetPosition = new Vector2(x, y);
    }

    private void OnDestroy()
    {
        

        // A ghost placed without a parent is simply destroyed alone.
        if (transform.parent != null)
        {
            Destroy(transform.parent.gameObject);
        }
    }
    
    protected void  Update()
    {
        if (playerController != null)
        {
            var distance = this.transform.position.y - playerController.transform.position.y;
            // Example: with the ghost at y 0 and the player at y 12, distance is -12, so the ghost
            // is destroyed.
            if(distance <0 && distance < -10)
            {
                Destroy(this.gameObject);
            }
            // Beyond this range Update returns early, so neither the wander nor the lunge runs.
            if(Vector2.Distance(transform.position, playerController.position) > distanceBetweenMove)
            {
                return;
            }
            if (Vector2.Distance(transform.position, targetPosition) > 0.5f)
            {

                transform.position = Vector2.MoveTowards(transform.position, targetPosition, moveSpeed * Time.deltaTime);
                anim.SetBool("IsRunning", true);
            }

            else
            {
                anim.SetBool("IsRunning", false);
                // attackTime starts at 0, so the first Attack trigger fires as soon as the ghost
                // reaches its target.
                if (Time.time >= attackTime)
                {
                    attackTime = Time.time + timeBetweenAttack;
                    anim.SetTrigger("Attack");
                }
            }     



            if (Vector2.Distance(transform.position, playerController.transform.position) < stopDistance)
            {
                if (Time.time >= timer)
                {
                    StartCoroutine(Attack());
                    timer = Time.time + timeBtweenAttacks;
                }
            }
        }
       
    }

    public void AttackGhost()
    {
        if (playerController != null)
        {
            Instantiate(enemyAttackPlayer, this.transform.position, this.transform.rotation);

        }
    }

    IEnumerator Attack()
    {
        // Damage lands at the start of the lunge, before any movement.
        playerController.GetComponent<PlayerController>().TakeDamage(damage);
        Vector2 originalPosition = transform.position;
        // This local shadows the field, so the wander target is left untouched.
        Vector2 targetPosition = playerController.position;
        float percent = 0;
        while (percent <= 1)
        {
            percent += Time.deltaTime * attackSpeed;
            // The curve 4(p - p²) rises from 0 to 1 at p = 0.5 and falls back to 0, so the ghost
            // reaches the player's snapshot position midway and returns; at p = 0.25 it is 0.75 of
            // the way there.
            float formula = (-Mathf.Pow(percent, 2) + percent) * 4;
            // Vector2.Lerp clamps its fraction, so the slightly negative value at the last step
            // past p = 1 puts the ghost back at its origin.
            transform.position = Vector2.Lerp(originalPosition, targetPosition, formula);
            yield return null;
        }

    }
    
    
   
    
}
