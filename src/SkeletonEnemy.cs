/*
 * Melee enemy with three ranges. Beyond stopDistance it stays where it is. Between stopDistance
 * and stopAttack it walks toward the player with the "Move" animation. Within stopAttack it stands
 * and starts a lunge coroutine on a cooldown. Each lunge applies damage when it starts, then jumps
 * toward where the player was and back.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SkeletonEnemy : Enemy
{
    [SerializeField]
    private float stopDistance;
    [SerializeField]
    private float stopAttack;
    private float attackTime;

    [SerializeField]
    private float attackSpeed;
    protected override void Start()
    {
        base.Start();
    }

    protected void Update()
    {
        if (playerController != null)
        {
            float distY = transform.position.y - playerController.transform.position.y;

            // distY is below -10 only when the enemy sits more than 10 units under the player, and
            // then it removes itself.
            if (distY < 0 && distY < -10)
            {
                Destroy(gameObject);
            }

            float distance = Vector2.Distance(transform.position, playerController.transform.position);

            // When distance is greater than stopDistance, neither branch runs, so "Move" keeps
            // whatever value it last had.
            if (distance <= stopDistance && distance > stopAttack)
            {
                anim.SetBool("Move", true);

                transform.position = Vector2.MoveTowards(transform.position, playerController.transform.position, moveSpeed * Time.deltaTime);
            }

            else if (distance <= stopAttack)
            {
                anim.SetBool("Move", false);

                if (Time.time >= attackTime)
                {
                    StartCoroutine(Attack());
                    attackTime = Time.time + timeBtweenAttacks;
                }
            }
        }
    }
    IEnumerator Attack()
    {
        // Damage is applied when the lunge starts, not when it reaches the player.
        playerController.GetComponent<PlayerController>().TakeDamage(damage);

        Vector2 originalPosition = transform.position;
        // The target is captured once, so the lunge follows a fixed path even if the player moves
        // during it.
        Vector2 targetPosition = playerController.position;

        float percent = 0;

        while (percent <= 1)
        {
            percent += Time.deltaTime * attackSpeed;
            // 4(p - p²) is 0 at p=0, peaks at 1 at p=0.5 and returns to 0 at p=1, so the enemy
            // reaches the target halfway and comes back. With attackSpeed 2 the lunge lasts about
            // 0.5 s. On the last pass p exceeds 1 and the formula turns negative, which
            // Vector2.Lerp clamps to 0, putting the enemy back at its start.
            float formula = (-Mathf.Pow(percent, 2) + percent) * 4;
            transform.position = Vector2.Lerp(originalPosition, targetPosition, formula);
            yield return null;
        }
    }
}
