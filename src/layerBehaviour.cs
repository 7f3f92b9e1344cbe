/*
 * When animator layer 1 has weight 0, moves the object to layer 0, except while it is on layer 9.
 */
using UnityEngine;

public class layerBehaviour : StateMachineBehaviour {

	public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        if(animator.GetLayerWeight(1) == 0 && animator.gameObject.layer != 9)
        {
            animator.gameObject.layer = 0;
        }
	}
}
