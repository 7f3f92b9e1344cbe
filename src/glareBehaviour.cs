using UnityEngine;

/// <summary>
/// Sets the "glare" trigger once the state has lasted glareTime (5 s), then sets it again every
/// frame until the state is left.
/// </summary>
public class glareBehaviour : StateMachineBehaviour {

    private float elapsed;
    private float glareTime = 5;

	// OnStateEnter is called when a transition starts and the state machine starts to evaluate this state
	override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) 
    {
        // Reset on each entry, so every visit waits the full 5 seconds.
        elapsed = 0;
	}

	// OnStateUpdate is called on each Update frame between OnStateEnter and OnStateExit callbacks
	override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) 
    {
        elapsed += Time.deltaTime;
        if (elapsed >= glareTime)
        {
            animator.SetTrigger("glare");
        }
	}
}
