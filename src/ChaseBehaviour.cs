/*
 * Animator state behaviour that moves the animator's object straight toward the object tagged
 * PlayerController at speed units per second while the state is active. The target is looked up
 * again on each entry to the state, and movement stops once the player is gone.
 */
using UnityEngine;

public class ChaseBehaviour : StateMachineBehaviour
{
    private GameObject player;
    [SerializeField]
    private float speed; 
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        player = GameObject.FindGameObjectWithTag("PlayerController");
    }

   
    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (player != null)
        {
            // MoveTowards never overshoots, so the chaser comes to rest exactly on the player's
            // position.
            animator.transform.position = Vector2.MoveTowards(animator.transform.position, player.transform.position, speed * Time.deltaTime);
        }

    }

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
    }
}
