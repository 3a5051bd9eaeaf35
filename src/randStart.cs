/*
 * On state entry, calls Play at a random normalized time from 0 to 1.
 */
using UnityEngine;

public class randStart : StateMachineBehaviour {
	
	public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex){
		animator.Play (0, -1, Random.value);
	}
}
