/*
 * Repeats a point change while a UI element is held down. A press applies one step at once and
 * then re-applies it on a timer whose interval shrinks toward a floor. Release stops the timer and
 * sends an end notice. Now_UI picks the receiver (CProperty for role points, CWeaponTiming for
 * weapon points), and Now_Operation picks add or cut; each instance sets both.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.EventSystems;
using System;

public class AlwaysAddPointEvent : MonoBehaviour, IPointerDownHandler, IPointerUpHandler {
    public enum Operation
    {
        None,
        Cut,
        Add
    }

    public enum UI
    {
        None,
        WeaponPoint,
        RolePoint,
    }

    public AlwaysAddPointEvent.UI Now_UI;

    public AlwaysAddPointEvent.Operation Now_Operation;

    public CProperty.EADVANCED Now_RolePoint;

    public GameDefine.EATTRIBUTE_TYPE Now_WeaponPoint;

    private float NowSpeed;
    private float NowSpeedDelay;

    /// <summary>
    /// Speed is the first repeat interval in seconds. SpeedDelay is the first amount that interval
    /// shrinks by, and it grows by itself each step. MinSpeed floors the interval and MaxSpeedDelay
    /// caps the shrink.
    /// </summary>
    public float Speed = 0.2f;
    public float SpeedDelay = 0.01f;
    public float MinSpeed = 0.02f;
    public float MaxSpeedDelay = 0.05f;

   
    private Coroutine repeatCoroutine;
	/// <summary>
	/// Waits the given seconds on this component's coroutine runner, then runs the action once.
	/// </summary>
	static IEnumerator DelayToInvokDe(System.Action action,float delaySeconds){
		yield return new WaitForSeconds(delaySeconds);
		action();
	}

    /// <summary>
    /// Both clamps run before the step and before scheduling, so the interval used below is never
    /// under MinSpeed.
    /// </summary>
    private void AddPoint()
    {
        if (NowSpeedDelay > MaxSpeedDelay)
        {
            NowSpeedDelay = MaxSpeedDelay;
        }
        if (NowSpeed < MinSpeed)
        {
            NowSpeed = MinSpeed;
        }

        switch (Now_UI)
        {
            case UI.WeaponPoint:
                switch (Now_Operation)
                {
                    case Operation.Cut:

                        // A false result returns before the next step is scheduled, so the repeat
                        // stops at the first refused step.
                        if (!CutWeaponPoint())
                            return;
                        break;
                    case Operation.Add:

                        if (!AddWeaponPoint())
                            return;
                        break;
                    default:
                        break;
                }
                break;
            case UI.RolePoint:
                switch (Now_Operation)
                {
                    case Operation.Cut:
                        if (!CutRolePoint())
                            return;
                        break;
                    case Operation.Add:
                        if (!AddRolePoint())
                            return;
                        break;
                    default:
                        break;
                }

                break;
            default:
                break;
        }
        // With the defaults, intervals run 0.2, 0.19, 0.17, 0.14, 0.10 and 0.05 s. After that
        // NowSpeed drops to 0 and later calls lift it to 0.02 s. With UI or Operation set to None,
        // this keeps scheduling steps that do nothing until release.
        repeatCoroutine=StartCoroutine(DelayToInvokDe(()=> { AddPoint(); }, NowSpeed));
        NowSpeed -= NowSpeedDelay;
        NowSpeedDelay += SpeedDelay;
    }

    private bool AddRolePoint()
    {
        return CProperty.Inst().AddPointEvent(Now_RolePoint, Now_Operation);
    }

    private bool CutRolePoint()
    {
        return CProperty.Inst().CutPointEvent(Now_RolePoint, Now_Operation);
    }

    private void RolePointEnd()
    {
        CProperty.Inst().PointEndEvent(Now_Operation, Now_RolePoint);
    }

    private bool AddWeaponPoint()
    {
        return CWeaponTiming.Inst().AddWeaponPointEvent((int)Now_WeaponPoint, Now_Operation);
    }

    private bool CutWeaponPoint()
    {
        return CWeaponTiming.Inst().CutWeaponPointEvent((int)Now_WeaponPoint, Now_Operation);
    }

    private void WeaponPointEnd()
    {
        CWeaponTiming.Inst().WeaponPointEndEvent((int)Now_WeaponPoint, Now_Operation);
    }


	/// <summary>
	/// Each press restarts the ramp from Speed and SpeedDelay and takes the first step without
	/// waiting.
	/// </summary>
	public void OnPointerDown (PointerEventData eventData) {
		ClearCoroutine ();
        NowSpeed = Speed;
        NowSpeedDelay = SpeedDelay;
        AddPoint();
    }

	/// <summary>
	/// StopAllCoroutines ends every coroutine on this component, not just the pending step. It runs
	/// only once a step has ever been scheduled.
	/// </summary>
	void ClearCoroutine(){
		if(repeatCoroutine!=null){
			StopAllCoroutines();
		}
	}

	/// <summary>
	/// The pending step is stopped before the end notice, so no step can arrive after it.
	/// </summary>
	public void OnPointerUp (PointerEventData eventData) {
		ClearCoroutine ();
        switch (Now_UI)
        {
            case UI.WeaponPoint:
                WeaponPointEnd();
                break;
            case UI.RolePoint:
                RolePointEnd();
                break;
            default:
                break;
        }
    }
}
