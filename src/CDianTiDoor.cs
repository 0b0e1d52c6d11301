using UnityEngine;
using UnityEngine.UI;
using System.Collections;

/// <summary>
/// 电梯门 on one floor (CDianTiMove): the door, the up/down arrows and the seconds until the car
/// arrives.
/// </summary>
public class CDianTiDoor : MonoBehaviour
{
	public delegate void OnDoorOpened();

	public GameObject _door;			// 关着的门, hidden while open
	public float _fOpenTime = 1f;		// 开门用时(秒)
	public GameObject _effectUp;		// 上行箭头
	public GameObject _effectDown;		// 下行箭头
	public Text _lessSecond;			// 到达倒计时

	public void OpenOrCloseTheDoor(bool bOpen, OnDoorOpened func)
	{
		StopAllCoroutines();
		if (!bOpen)
		{
			if (_door != null)
			{
				_door.SetActive(true);
			}
			return;
		}
		StartCoroutine(OpenDoor(func));
	}

	IEnumerator OpenDoor(OnDoorOpened func)
	{
		yield return new WaitForSeconds(_fOpenTime);
		if (_door != null)
		{
			_door.SetActive(false);
		}
		if (func != null)
		{
			func();
		}
	}

	public void ShowUpOrDownEffect(bool bUp)
	{
		if (_effectUp != null)
		{
			_effectUp.SetActive(bUp);
		}
		if (_effectDown != null)
		{
			_effectDown.SetActive(!bUp);
		}
	}

	public void CloseUpOrDownEffect()
	{
		if (_effectUp != null)
		{
			_effectUp.SetActive(false);
		}
		if (_effectDown != null)
		{
			_effectDown.SetActive(false);
		}
	}

	// 0 clears the count
	public void ToArrivedLessSecond(uint second)
	{
		if (_lessSecond != null)
		{
			_lessSecond.text = second == 0 ? string.Empty : second.ToString();
		}
	}
}
