/*
 * Animator state behaviour that wanders the animator's object among the objects tagged
 * PatrolPoint. The points are gathered afresh on each entry to the state, and a random one is
 * chosen. A new random point is picked each time the object comes within 0.1 units of the current
 * one.
 */
using UnityEngine;
using UnityEngine.Windows;

public class PatrolBehaviour : StateMachineBehaviour
{
    private GameObject[] patrolPoints;
    [SerializeField]
    private float speed;
    private int randomPoint;
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        patrolPoints = GameObject.FindGameObjectsWithTag("PatrolPoint");
        randomPoint = Random.Range(0, patrolPoints.Length);
    }

   
    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // Speed is in units per second; MoveTowards stops exactly on the point.
        animator.transform.position = Vector2.MoveTowards(animator.transform.position, patrolPoints[randomPoint].transform.position, speed * Time.deltaTime);
        if(Vector2.Distance(animator.transform.position, patrolPoints[randomPoint].transform.position) < 0.1f)
        {
            // If the same point is picked again, the object is still within range, so another pick
            // follows on the next frame.
            randomPoint = Random.Range(0, patrolPoints.Length);
        }
    }

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
    }
}
