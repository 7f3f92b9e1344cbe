using UnityEngine;

/// <summary>
/// Sets player.Jump on entering this animator state and clears it on leaving. isGround can also set
/// it.
/// </summary>
public class jumpBehaviour : StateMachineBehaviour {

	override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) 
    {
        player.Instance.Jump = true;
	}

	// OnStateExit is called when a transition ends and the state machine finishes evaluating this state
	override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) 
    {
        player.Instance.Jump = false;
	}
}
