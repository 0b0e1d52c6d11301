/*
 * Handles a tower unit: it fixes its unit type, locks onto whatever its skills target, and turns
 * toward that target on a timer. When its model loads, it shows the parts for its current level,
 * gives them shared outlined materials, and attaches to the home base transform it sits on. Once
 * it has a parent, facing is applied by rotating that parent instead of going through the base
 * rotation logic.
 */
using System;
using System.Collections;
using UnityEngine;

public class CTower : CNpc
{
    /// <summary>
    /// Unit the tower turns toward; set by CastSkill and cleared when that unit leaves or the
    /// tower's state is not 3.
    /// </summary>
    private CUnit _lockTarget;

    private CTimer_timeOut _lockTargetTimer;

    private CTowerFire _towerFire;

    public CTower()
    {
        this.m_iUnitType = (int)GameDefine.EUNIT_TYPE.UNIT_TYPE_TOWER;
        this._lockTargetTimer = new CTimer_timeOut();
        this._lockTargetTimer.StartTimer();
    }

    public override CTower GetSelf_tower()
    {
        return this;
    }

    public override void Destroy()
    {
        this._towerFire = null;
        this._lockTarget = null;
        base.Destroy();
    }

    public override void Update(float deltaTime)
    {
        base.Update(deltaTime);
        // The timer is checked with 200 each frame, so the facing is refreshed at that interval
        // instead of every frame.
        if (this._lockTargetTimer.TimeOut(200))
        {
            if (this.GetState() == 3)
            {
                if (this._lockTarget != null)
                {
                    Vector3 vector = this._lockTarget.GetPosition_xz() - this.GetPosition_xz();
                    vector.Normalize();
                    this.RotationLookDirection(vector);
                }
            }
            else
            {
                this._lockTarget = null;
            }
        }
    }

    public override void SomeoneLeft(int unitID)
    {
        if (this._lockTarget != null && this._lockTarget.m_iUnitID == unitID)
        {
            this._lockTarget = null;
        }
        base.SomeoneLeft(unitID);
    }

    public override void LoadEmptyModel()
    {
        this.LoadModel();
    }

    protected override bool LoadModelOK(ResObj res)
    {
        // Turns the controller off before the base load, so the tower is not driven like a moving
        // unit.
        this.SetControllerEnable(false);
        if (!base.LoadModelOK(res))
        {
            return false;
        }
        this.ReSetTowerShow();
        this.MatchHomeTransform();
        return true;
    }

    public override void CastSkill(int skillID, uint utcTime, uint castTime, int target)
    {
        base.CastSkill(skillID, utcTime, castTime, target);
        // Holds whatever GetCUnit returns for the id, which Update then checks for null.
        this._lockTarget = CUnitManager.Inst().GetCUnit(target);
        if (this._towerFire != null)
        {
            this._towerFire.TowerFire(skillID);
        }
    }

    public override void SetLookDirection(Vector3 lookDir)
    {
        if (this.parent == null)
        {
            base.SetLookDirection(lookDir);
        }
        else if (!(lookDir == Vector3.zero))
        {
            lookDir.y = 0f;
            this.lookDirection = lookDir;
            this.parent.rotation = Quaternion.LookRotation(this.lookDirection);
        }
    }

    protected override void OnRotationLookDirection(float deltaTime)
    {
        if (this.parent == null)
        {
            base.OnRotationLookDirection(deltaTime);
        }
        else if (this.m_bLookRotation)
        {
            // Blends 10.5 × deltaTime of the way each frame; Unity's quaternion equality is
            // approximate, so the turn ends once close enough.
            this.parent.rotation = Quaternion.Lerp(this.parent.rotation, this.lookRotation, 10.5f * deltaTime);
            if (this.parent.rotation == this.lookRotation)
            {
                this.m_bLookRotation = false;
            }
        }
    }

    /// <summary>
    /// Attaches the tower to the first base transform within 0.1 units on the xz plane; with no
    /// match it keeps its current parent.
    /// </summary>
    private void MatchHomeTransform()
    {
        Hashtable iTowerBaseMap = CHomeManager.Inst().m_iTowerBaseMap;
        Vector3 position_xz = this.GetPosition_xz();
        foreach (Transform transform in iTowerBaseMap.Values)
        {
            if (!(transform == null))
            {
                Vector3 position = transform.position;
                position.y = 0f;
                if (Vector3.Distance(position_xz, position) < 0.1f)
                {
                    this.SetParent(transform, true);
                    break;
                }
            }
        }
    }

    public override Vector3 GetPosition_Dart()
    {
        return (!(this._towerFire != null)) ? base.GetPosition_Dart() : this._towerFire.transform.position;
    }

    private bool CheckShareMaterial_tower(Transform tt)
    {
        // In show-model mode the model is handed to OnChangeToShowModel and no shared material is
        // applied.
        if (tt != null)
        {
            if (this.m_bShowModel)
            {
                this.OnChangeToShowModel(tt);
                return true;
            }
            Renderer component = tt.GetComponent<Renderer>();
            if (component != null && component.sharedMaterial != null)
            {
                Color color = new Color32(byte.MaxValue, 0x90, 0, byte.MaxValue);
                // The key combines the tower prefix, model id and level, so every tower of the
                // same model and level shares one outlined material.
                Material unitShareMaterials = CShareMaterials.Inst().GetUnitShareMaterials(string.Concat(new object[] { "t", this.m_iModelID, "_", this.m_lvl }), component.sharedMaterial, color, 1f, 0.003f);
                if (unitShareMaterials != null)
                {
                    component.sharedMaterial = unitShareMaterials;
                    return true;
                }
            }
        }
        return false;
    }

    public void ReSetTowerShow()
    {
        if (this.transform != null)
        {
            // Hides all level variants, then takes the fire point and the model for the current
            // level, so it can be called again after a level change.
            CToweLevels ctoweLevels = this.transform.GetComponent("CToweLevels") as CToweLevels;
            if (ctoweLevels != null)
            {
                ctoweLevels.HideAllTower();
                GameObject towerLevel_firePos = ctoweLevels.GetTowerLevel_firePos(this.GetLevel());
                if (towerLevel_firePos != null)
                {
                    this._towerFire = (towerLevel_firePos.transform.GetComponent("CTowerFire") as CTowerFire);
                }
                GameObject towerLevel_model = ctoweLevels.GetTowerLevel_model(this.GetLevel());
                if (towerLevel_model != null)
                {
                    towerLevel_model.SetActive(true);
                    this.CheckShareMaterial_tower(towerLevel_model.transform);
                    // Iterating a Transform visits only direct children, so deeper renderers keep
                    // their own materials.
                    foreach (Transform child in towerLevel_model.transform)
                    {
                        this.CheckShareMaterial_tower(child);
                    }
                }
            }
        }
    }
}
