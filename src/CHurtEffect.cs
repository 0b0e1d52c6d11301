/*
 * Positions a hit effect on the struck unit when the effect starts, using the unit and attacker
 * recorded by InitHurt. InitHurt must run before Start; otherwise _unit is null and Start leaves
 * the effect where it was spawned. The steps run in a fixed order: body or foot, attacker front,
 * facing, head, then the final parent choice. Each step can overwrite the position or parent set
 * before it.
 */
using System;
using UnityEngine;

//受伤特效父集控制器
public class CHurtEffect : MonoBehaviour
{
    //插到body上
    public bool OnBody = false;
    public bool OnFoot = false;
    //绑定在攻击者前沿,带描点矩整，否则为攻击朝向站立点
    public bool OnForwardAttackerFront = false;
    //向攻击者
    public bool ForwardAttackter = false;
    //向自己朝向
    public bool ForwardSelfDirection = false;
    //插到头上
    public bool OnHead = false;
    //设定到世界上
    public bool OnWorld = false;
    //设定到UNIT上
    public bool OnUnit = false;
    //OnCamera
    public bool OnCamera = false;

    private CUnit _unit = null;
    /// <summary>
    /// Attacker centre captured in InitHurt; it stays Vector3.zero when there is no attacker, and
    /// that value also turns off the body-width push below.
    /// </summary>
    private Vector3 attackterCentorPos = Vector3.zero;

    // Use this for initialization
    void Start()
    {
        if (this._unit == null || this._unit.transform == null)
        {
            return;
        }
        if (this.OnBody == true)
        {
            if (this._unit.component == null || this._unit.component.GetBodyCenter() == null)
            {
                this.transform.parent = this._unit.transform;
                this.transform.localPosition = this._unit.GetPosition_CentorLocal();
            }
            else
            {
                // The effect is parented to the body-centre bone only to take its position.
                // Zeroing localPosition puts the effect on the bone, and reparenting to the unit
                // keeps that world position while making the effect follow the unit root.
                this.transform.parent = this._unit.component.GetBodyCenter();
                this.transform.localPosition = Vector3.zero;
                this.transform.parent = this._unit.transform;
            }
            if (this._unit.component != null && this._unit.component.fBodyWidth > 0.01f && this.attackterCentorPos != Vector3.zero)
            {
                // Pushes the effect from the body centre toward the attacker by fBodyWidth, so it
                // appears on the side facing the attacker. Example: centre (0,1,0), attacker
                // centre (3,1,4) and width 0.5 give a direction of (0.6,0,0.8) and a final
                // position of (0.3,1,0.4).
                this.transform.position = this.transform.position + (this.attackterCentorPos - this.transform.position).normalized * this._unit.component.fBodyWidth;
            }
        }
        else if (this.OnFoot == true)
        {
            this.transform.position = this._unit.GetPosition_Foot();
            this.transform.parent = this._unit.transform;
        }
        if (this.OnForwardAttackerFront == true)
        {
            this.transform.position = this._unit.GetPosition_Centor();
            this.transform.parent = this._unit.transform;
            if (this._unit.controller != null)              
            {
                Vector3 v = this.attackterCentorPos - this.transform.position;
                v.Normalize();
                // Moves the effect toward the attacker by half the controller radius.
                this.transform.position = this.transform.position + v * this._unit.controller.radius * 0.5f;
            }
        }
        if (this.ForwardAttackter == true)
        {
            this.transform.LookAt(this.attackterCentorPos);
        }
        if (this.ForwardSelfDirection == true)
        {
            // A point 10 units along the unit's look direction gives LookAt a target to aim at.
            this.transform.LookAt(this.transform.position + this._unit.GetLookDirection() * 10f);
        }
        if (this.OnHead == true)
        {
            if (this._unit.component == null || this._unit.component.GetHead() == null)
            {
                this.transform.parent = this._unit.transform;
                this.transform.localPosition = this._unit.GetPosition_Head();
            }
            else
            {
                // Same bone trick as for the body centre: take the head bone's world position,
                // then keep the effect under the unit root.
                this.transform.parent = this._unit.component.GetHead();
                this.transform.localPosition = Vector3.zero;
                this.transform.parent = this._unit.transform;
            }
        }
        // This is the final parent choice. OnWorld detaches the effect and keeps its world
        // position, OnUnit reparents it to the unit, and OnCamera applies only when this unit's id
        // equals _MyUnitID.
        if (this.OnWorld == true)
        {
            this.transform.parent = null;
        }
        else if (this.OnUnit == true)
        {
            this.transform.parent = this._unit.transform;
        }
        else if (this.OnCamera == true)
        {
            if (this._unit.m_iUnitID == CUnitManager.Inst()._MyUnitID)
            {
                if (Camera.main != null)
                {
                    this.transform.parent = Camera.main.transform;
                }
                this.transform.localPosition = Vector3.zero;
                this.transform.localRotation = Quaternion.Euler(Vector3.zero);
            }
        }
    }

    public void InitHurt(CUnit unit, CUnit attacker)
    {
        this._unit = unit;
        if (attacker != null)
        {
            this.attackterCentorPos = attacker.GetPosition_Centor();
        }
    }

    void OnDestroy()
    {
        // Drops the unit reference when the effect is destroyed.
        this._unit = null;
    }
}
