using UnityEngine;

/// <summary>
/// 移除buff的特效: plays where the unit stands when its buff ends.
/// </summary>
public class CEffectBuffDel : MonoBehaviour
{
	public void InitBuffDel(CUnit unit)
	{
		if (unit == null)
		{
			return;
		}
		transform.position = unit.GetPosition_Centor();
	}
}
