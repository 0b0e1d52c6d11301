/*
 * Animator state behaviour that marks a state as none, hurt or cast through its public justType
 * field.
 */
using UnityEngine;

public class CUnitActionState : StateMachineBehaviour
{
	public enum _UNITACTION_STATETYPE
	{
		UNITACTION_STATETYPE_NONE,
		UNITACTION_STATETYPE_HURT,
		UNITACTION_STATETYPE_CAST
	}

	public _UNITACTION_STATETYPE justType;

	public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
	}
}
