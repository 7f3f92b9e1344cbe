/*
 * While this animator state runs, touching ground clears the land flag and any pending jump
 * trigger.
 */
using UnityEngine;

public class landBehaviour : StateMachineBehaviour {

	override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) 
    {
        if (player.Instance.OnGround)
        {
            animator.SetBool("land", false);
            animator.ResetTrigger("jump");
        }
	}
}
