using UnityEngine;

/// <summary>
/// On the fight club's roll animator: once the roll is told to end, it stops the animator, which
/// CFightClub waits for before entering the fight.
/// </summary>
public class CFightClub_Move : MonoBehaviour
{
	bool m_bIsEnd = false;

	public void SetIsEnd(bool bEnd)
	{
		m_bIsEnd = bEnd;
	}

	void Update()
	{
		if (!m_bIsEnd)
		{
			return;
		}
		Animator animator = GetComponent<Animator>();
		if (animator != null && animator.enabled)
		{
			animator.enabled = false;
		}
	}
}
