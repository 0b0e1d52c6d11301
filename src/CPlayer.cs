/*
 * Player units built on CNpc, adding fight mode, weapon models and effects, and a treat flow
 * between teammates. After the body model loads, LoadModelDone starts an async weapon mesh load.
 * The callback checks that the result still matches the current weapon, copies the skinned meshes
 * onto the player's weapon slots and attaches weapon effects. SetCanBeTreate marks a teammate as
 * treatable and shows an effect. Update then checks its distance to the local player every 0.25 of
 * accumulated deltaTime, shows a help bubble and tells the local player whether it is in range.
 * SetTreating drives the treating pose and effect; state changes, hits, relive, destroy and the
 * target leaving or reviving switch it off.
 */
using System.Collections;
using System;
using UnityEngine;
public class CPlayer : CNpc
{
    protected bool m_bInFight;
    /// <summary>
    /// Effect objects moved onto weapon bones; ClearWeaponEffect destroys them, because they no
    /// longer belong to the weapon clone.
    /// </summary>
    protected ArrayList m_weaponEffects;
    /// <summary>
    /// Ensures the head info entry is handled once, on the first empty-model load.
    /// </summary>
    private bool m_bAddName;
    /// <summary>
    /// Set through SetCanBeTreate; while true, Update runs the distance check against the local
    /// player.
    /// </summary>
    private bool m_bCanBeTreat;
    /// <summary>
    /// True while the local player is within treat range of this player; read through
    /// CanBeTreating.
    /// </summary>
    private bool m_bCanTreatSomeone;
    private GameObject m_canbeTreateEffect;
    /// <summary>
    /// Accumulated deltaTime between treat checks; reset at each 0.25 step.
    /// </summary>
    private float m_fTreatCheckCount;
    protected bool m_bTreating;
    /// <summary>
    /// Unit ID being treated; 0 means none.
    /// </summary>
    protected int m_iTreatTarget;
    private GameObject m_TreatingEffect;
    /// <summary>
    /// Counts treat checks since the last help bubble; a bubble needs a count above 25.
    /// </summary>
    private int m_iTreatSpeakCount;
    /// <summary>
    /// Set once LoadModelDone has run; until then SetCanBeTreate only records the flag.
    /// </summary>
    private bool m_bLoadModelDone;
    public CPlayer()
    {
        this.m_iUnitType = 1;
        this.m_bAddName = false;
        this.m_weaponEffects = new ArrayList();
        this.SetInFight(false);

        this.m_bCanBeTreat = false;
        this.m_canbeTreateEffect = null;

        this.m_bTreating = false;
        this.m_iTreatTarget = 0;
        this.m_bCanTreatSomeone = false;

        // Defaults to weapon 1 of type 0, so the first LoadModelDone starts a weapon load.
        m_iWeaponID = 1; m_iWeaponType = 0;
    }
    public override CPlayer GetSelf_player()
    {
        return this;
    }
    public override bool InitAnimator()
    {
        if (this.animator == null)
        {
            return false;
        }
        // Replaces the action with a CPlayerAction so fight, weapon type and treat parameters can
        // be set on the animator.
        this.action = new CPlayerAction();
        this.action.InitAnimator(this.animator);
        return true;
    }

    public override void SetState(uint state)
    {
        // Any state change ends treating first.
        if (this.m_bTreating)
        {
            this.SetTreating(false, 0);
        }
        base.SetState(state);
    }
    public override void Relive()
    {
        this.SetCanBeTreate(false);
        this.SetTreating(false, 0);
        base.Relive();
    }
	public override void Destroy()
	{
        // Treating and the treatable effect are turned off and the head info unbound before the
        // base teardown.
        this.SetTreating(false, 0);
        this.SetCanBeTreate(false);
        CUserHeadInfoManager.Inst().UnBind(this);
		base.Destroy();
	}
    public override void ClearModel()
    {
        base.ClearModel();
        // Weapon effects sit on weapon bones, not in the body model, so they are destroyed
        // separately.
        this.ClearWeaponEffect();
    }

    public override void Update(float deltaTime)
    {
        base.Update(deltaTime);
        if (this.m_bCanBeTreat)
        {
            this.OnMasterTreatPlayer(deltaTime);
        }
    }
    public override void SomeoneLeft(int unitID)
    {
        // Treating stops when its target leaves, and in SomeoneRelive when the target revives,
        // before the base handling.
        if (this.m_iTreatTarget != 0 && this.m_iTreatTarget == unitID)
        {
            this.SetTreating(false, 0);
        }
        base.SomeoneLeft(unitID);
    }
    public override void SomeoneRelive(int unitID)
    {
        if (this.m_iTreatTarget != 0 && this.m_iTreatTarget == unitID)
        {
            this.SetTreating(false, 0);
        }
        base.SomeoneRelive(unitID);
    }
    protected override void LoadModelEx()
    {
        // Does nothing once destroyed, and marks the model as not loaded before choosing an ID.
        if (this.m_bDestroy)
        {
            return;
        }
        this.m_bLoadModelOk = false;
        // An empty model loads ID 0; in a move map, model 1 becomes 3 and model 2 becomes 4.
        int modelID = (!this.m_bEmptyModel) ? this.m_iModelID : 0;
        if (modelID == 1)
        {
            if (GameMap.IsInMap_move())
            {
                modelID = 3;
            }
        }
        else if (modelID == 2)
        {
            if (GameMap.IsInMap_move())
            {
                modelID = 4;
            }
        }
        LoadModelExEx(modelID);
    }
    protected override bool LoadModelOK(ResObj res)
    {
        if (!base.LoadModelOK(res))
        {
            return false;
        }
        // The loaded resource is marked locked only when the base load succeeded.
        res._bLocked = true;
        return true;
    }
    protected override void LoadEmptyModelDone()
    {
        // Only the local player's own unit loads its full model here; every player goes through
        // the screen unit limit check.
        if (CUnitManager.Inst()._MyUnitID == this.m_iUnitID)
        {
            this.LoadModel();
        }
        CUnitManager.Inst().CheckScreenUnitNumMax(this);
        if (!this.m_bAddName)
        {
            this.m_bAddName = true;
            // The flag is set whether or not the entry is added, so in the newGuy map no head info
            // is added later either.
            if (!GameMap.IsInMap_newGuy())
            {
                CUserHeadInfoManager.Inst().Add(this);
            }
        }
    }
    protected override void LoadModelDone()
    {
        base.LoadModelDone();
        // Weapon ID 0 hides both weapon slots; any other ID starts the weapon mesh load.
        if (this.m_iWeaponID != 0)
        {
            this.LoadModel_weapon();
        }
        else
        {
            this.RemoveWeapon();
        }
        CPlayerAction playerAction = this.action.GetSelf_playerAction();
        if (playerAction != null)
        {
            playerAction.OnWeaponType(this.m_iWeaponType);
            playerAction.OnFight(this.m_bInFight);
        }
        this.m_bLoadModelDone = true;
        // A treatable flag recorded before the model loaded is cleared and set again. This lets
        // SetCanBeTreate pass its already-set guard and run its teammate checks and effect, but
        // only for a dead player.
        if (this.IsDead() && this.m_bCanBeTreat)
        {
            this.m_bCanBeTreat = false;
            this.SetCanBeTreate(true);
        }
    }
    public void SetInFight(bool bInFight)
    {
        this.m_bInFight = bInFight;
        // Sends both weapon type and fight flag to the animator when the action is a
        // CPlayerAction.
        CPlayerAction playerAction = this.action.GetSelf_playerAction();
        if (playerAction != null)
        {
            playerAction.OnWeaponType(this.m_iWeaponType);
            playerAction.OnFight(this.m_bInFight);
        }
    }
    public bool IsInFight()
    {
        return this.m_bInFight;
    }
    public virtual void RemoveWeapon()
    {
        // Hides both weapon slots, zeroes the weapon ID and destroys weapon effects; does nothing
        // without a component.
        if (this.component == null)
        {
            return;
        }
        Transform weaponModel_right = this.component.GetWeaponModel_right();
        if (weaponModel_right != null)
        {
            weaponModel_right.gameObject.SetActive(false);
        }
        Transform weaponModel_left = this.component.GetWeaponModel_left();
        if (weaponModel_left != null)
        {
            weaponModel_left.gameObject.SetActive(false);
        }
        this.m_iWeaponID = 0;
        this.ClearWeaponEffect();
        this.component.SetShow_weaponRight(false);
        this.component.SetShow_weaponLeft(false);
    }
    public virtual void LoadModel_weapon()
    {
        if (this.m_bDestroy)
        {
            return;
        }
        // RemoveWeapon zeroes m_iWeaponID, so both IDs are saved and restored around it.
        int iWeaponID = this.m_iWeaponID;
        int iWeaponType = this.m_iWeaponType;
        this.RemoveWeapon();
        this.m_iWeaponID = iWeaponID;
        this.m_iWeaponType = iWeaponType;
        CPlayerAction playerAction = this.action.GetSelf_playerAction();
        if (playerAction != null)
        {
            playerAction.OnWeaponType(this.m_iWeaponType);
        }
        if (this.m_iWeaponID != 0 && !this.IsEmptyModel())
        {
            // The resource name joins model, weapon type and weapon ID; model 1, type 0 and weapon
            // 1 give "weapon_1_0_1".
            GameGlobal.g_res.Load_Mesh_Model("weapon_" + this.m_iModelID + "_" + this.m_iWeaponType + "_" + this.m_iWeaponID, new GameRes.LoadCallBack(this.DownLoadModelWeaponnOK));
        }
    }
    private void DownLoadModelWeaponnOK(ResObj res)
    {
        // The load is async, so results are dropped if meanwhile the weapon was removed, the unit
        // destroyed or its model emptied.
        if (res == null || this.m_iWeaponID == 0 || this.m_bDestroy || this.component == null || this.IsEmptyModel())
        {
            return;
        }
        // A reply for an earlier weapon is ignored, because its name no longer matches the current
        // IDs.
        if (res._name != "weapon_" + this.m_iModelID + "_" + this.m_iWeaponType + "_" + this.m_iWeaponID)
        {
            return;
        }
        this.ClearWeaponEffect();
        this.LoadModelWeaponnOK(res);
        // A hidden unit is hidden again so the newly shown weapon slots do not appear on it.
        if (!this.component.IsShow())
        {
            this.HideUnit_model();
        }
    }
    /// <summary>
    /// Builds the weapon from a clone of the loaded mesh. Each failure logs, sets m_iWeaponID to 0
    /// and returns false, leaving any slot already swapped as it is.
    /// </summary>
    protected virtual bool LoadModelWeaponnOK(ResObj res)
    {
        if (res == null)
        {
            return false;
        }
        GameObject meshClone = GameGlobal.g_res.GetMeshClone(res);
        if (meshClone == null)
        {
            this.m_iWeaponID = 0;
            UnityEngine.Object.Destroy(meshClone);
            Debug.Log("单位装备武器错误，obj null.");
            return false;
        }
        Transform myWeaponRight = this.component.GetWeaponModel_right();
        if (myWeaponRight == null)
        {
            this.m_iWeaponID = 0;
            Debug.Log("单位装备武器错误，myWeaponRight null.");
            return false;
        }
        Transform myWeaponLeft = this.component.GetWeaponModel_left();
        if (myWeaponLeft == null)
        {
            this.m_iWeaponID = 0;
            Debug.Log("单位装备武器错误，myWeaponLeft null.");
            return false;
        }
        // The clone's weaponRight child supplies the right skinned mesh; a clone without that
        // child leaves the right slot untouched.
        Transform transform_right = CPlayer.FindWeapon_right(meshClone.transform);
        if (transform_right != null)
        {
            SkinnedMeshRenderer myskinMeshRender = myWeaponRight.GetComponent<SkinnedMeshRenderer>();
            if (myskinMeshRender == null)
            {
                this.m_iWeaponID = 0;
                Debug.Log("单位装备武器错误，myWeaponRight MyskinMeshRender null.");
                return false;
            }
            SkinnedMeshRenderer srcSkinMeshRender = transform_right.GetComponent<SkinnedMeshRenderer>();
            if (srcSkinMeshRender == null)
            {
                this.m_iWeaponID = 0;
                Debug.Log("单位装备武器错误，Weapon_Right SrcSkinMeshRender null.");
                return false;
            }
            // The slot transform is fetched again after the swap before it is shown.
            this.ChangeSkinMeshRender(ref myskinMeshRender, ref srcSkinMeshRender);
            myWeaponRight = this.component.GetWeaponModel_right();
            if (myWeaponRight == null)
            {
                this.m_iWeaponID = 0;
                Debug.Log("单位装备武器错误，myWeaponRight  okokokok null.");
                return false;
            }
            myWeaponRight.gameObject.SetActive(true);
            this.component.SetShow_weaponRight(true);
        }
        Transform transform_left = CPlayer.FindWeapon_left(meshClone.transform);
        if (transform_left != null)
        {
            SkinnedMeshRenderer myskinMeshRender = myWeaponLeft.GetComponent<SkinnedMeshRenderer>();
            if (myskinMeshRender == null)
            {
                this.m_iWeaponID = 0;
                Debug.Log("单位装备武器错误，myWeaponLeft MyskinMeshRender null.");
                return false;
            }
            SkinnedMeshRenderer srcSkinMeshRender = transform_left.GetComponent<SkinnedMeshRenderer>();
            if (srcSkinMeshRender == null)
            {
                this.m_iWeaponID = 0;
                Debug.Log("单位装备武器错误，Weapon_Left SrcSkinMeshRender null.");
                return false;
            }
            this.ChangeSkinMeshRender(ref myskinMeshRender, ref srcSkinMeshRender);
            myWeaponLeft = this.component.GetWeaponModel_left();
            if (myWeaponLeft == null)
            {
                this.m_iWeaponID = 0;
                Debug.Log("单位装备武器错误，myWeaponLeft  okokokok null.");
                return false;
            }
            myWeaponLeft.gameObject.SetActive(true);
            this.component.SetShow_weaponLeft(true);
        }
        // Weapon effects are moved to zero offset on the root bone of the main or assistant weapon
        // renderer and recorded for cleanup. Without such a renderer they stay inside the clone.
        Transform effect_right = CPlayer.FindWeaponEffect_right(meshClone.transform);
        if (effect_right != null)
        {
            Transform mainWeapon = this.GetMainWeapon();
            if (mainWeapon != null)
            {
                Transform parent = null;
                SkinnedMeshRenderer skinMeshRender = mainWeapon.GetComponent<SkinnedMeshRenderer>();
                if (skinMeshRender != null)
                {
                    parent = skinMeshRender.rootBone;
                    effect_right.parent = parent;
                    effect_right.localPosition = Vector3.zero;
                    effect_right.localRotation = Quaternion.Euler(Vector3.zero);
                    effect_right.gameObject.SetActive(true);
                    this.m_weaponEffects.Add(effect_right.gameObject);
                }
            }
        }
        Transform effect_left = CPlayer.FindWeaponEffect_left(meshClone.transform);
        if (effect_left != null)
        {
            Transform assistantWeapon = this.GetAssistantWeapon();
            if (assistantWeapon != null)
            {
                Transform parent = null;
                SkinnedMeshRenderer skinMeshRender = assistantWeapon.GetComponent<SkinnedMeshRenderer>();
                if (skinMeshRender != null)
                {
                    parent = skinMeshRender.rootBone;
                    effect_left.parent = parent;
                    effect_left.localPosition = Vector3.zero;
                    effect_left.localRotation = Quaternion.Euler(Vector3.zero);
                    effect_left.gameObject.SetActive(true);
                    this.m_weaponEffects.Add(effect_left.gameObject);
                }
            }
        }
        // Reparented effects are no longer children of the clone, so destroying the clone keeps
        // them.
        UnityEngine.Object.Destroy(meshClone);
        this.OnMaterialMainColor();
        return true;
    }
    /// <summary>
    /// Each finder returns null for a null transform, else the direct child with the given name.
    /// </summary>
    private static Transform FindWeapon_right(Transform my)
    {
        if (my == null)
        {
            return null;
        }
        return my.FindChild("weaponRight");
    }
    private static Transform FindWeapon_left(Transform my)
    {
        if (my == null)
        {
            return null;
        }
        return my.FindChild("weaponLeft");
    }
    private static Transform FindWeaponEffect_right(Transform my)
    {
        if (my == null)
        {
            return null;
        }
        return my.FindChild("weaponRightEffect");
    }
    private static Transform FindWeaponEffect_left(Transform my)
    {
        if (my == null)
        {
            return null;
        }
        return my.FindChild("weaponLeftEffect");
    }

    /// <summary>
    /// In show-model mode, OnChangeToShowModel is applied to the body and both weapon slots.
    /// Otherwise each gets a toon outline with 1 and 0.002. Nothing happens without a component or
    /// body model.
    /// </summary>
    protected override void OnMaterialMainColor()
    {
        if (this.component == null || this.component.GetBodyModel() == null)
        {
            return;
        }
        Transform bodyModel = this.component.GetBodyModel();
        Transform weaponModel_right = this.component.GetWeaponModel_right();
        Transform weaponModel_left = this.component.GetWeaponModel_left();
        if (this.m_bShowModel)
        {
            if (bodyModel != null)
            {
                this.OnChangeToShowModel(bodyModel);
            }
            if (weaponModel_right != null)
            {
                this.OnChangeToShowModel(weaponModel_right);
            }
            if (weaponModel_left != null)
            {
                this.OnChangeToShowModel(weaponModel_left);
            }
        }
        else
        {
            if (bodyModel != null)
            {
                GameApi.ToonShader_Outline(bodyModel, 1f, 0.002f);
            }
            if (weaponModel_right != null)
            {
                GameApi.ToonShader_Outline(weaponModel_right, 1f, 0.002f);
            }
            if (weaponModel_left != null)
            {
                GameApi.ToonShader_Outline(weaponModel_left, 1f, 0.002f);
            }
        }
    }
    protected override void OnImFalling()
    {
        // Movement stops, and a non-zero map repair position puts the player there. A zero
        // position falls back to the base falling handling.
        this.StopMove();
        Vector3 mapRepairPosition = GameMap.GetMapRepairPosition();
        if (mapRepairPosition == Vector3.zero)
        {
            base.OnImFalling();
        }
        else
        {
            this.ModifiPosition(mapRepairPosition);
        }
    }
    public override bool Hurt(int lesshp)
    {
        // Treating ends on any hit, even one that base Hurt rejects.
        if (this.m_bTreating)
        {
            this.SetTreating(false, 0);
        }
        if (!base.Hurt(lesshp))
        {
            return false;
        }
        // Base Hurt plays the hurt action only when standing; players also play it while moving.
        if (this.IsState_move())
        {
            this.action.OnHurt(true);
        }
        return true;
    }
    public override void AddSkill(int skillID, uint lessTime = 0u)
    {
        // Same as CNpc.AddSkill except the player's m_iSex value goes to the effect lookup.
        EffectManager.Inst().FindSkillEffect(skillID, this.m_iSex);
        if (GameGlobal.g_sound != null)
        {
            GameGlobal.g_sound.FindSkillSound(skillID);
        }
    }
    public override void SetCurHP(int hp)
    {
        base.SetCurHP(hp);
    }
    protected override void OnUnitMoved()
    {
        // Moves this player's head info to its name point.
        CUserHeadInfoManager.Inst().Update(this.m_iUnitID, GetPosition_Name());
        base.OnUnitMoved();
    }
    protected void ClearWeaponEffect()
    {
        if (this.m_weaponEffects.Count == 0)
        {
            return;
        }
        foreach (GameObject gameObject in this.m_weaponEffects)
        {
            if (gameObject != null)
            {
                UnityEngine.Object.Destroy(gameObject);
            }
        }
        // A new list replaces the old one after every non-null entry is destroyed.
        this.m_weaponEffects = new ArrayList();
    }
    public void SetCanBeTreate(bool bCan)
    {
        // Before the model has loaded, only the flags are stored; LoadModelDone applies them
        // later.
        if (!this.m_bLoadModelDone)
        {
            if (bCan)
            {
                this.m_bCanBeTreat = true;
            }
            else
            {
                this.m_bCanBeTreat = false;
                this.m_bCanTreatSomeone = false;
            }
            return;
        }
        if (bCan)
        {
            // Turning on is a no-op when already on. The local player needs at least one teammate.
            // Another player must be a teammate, and its check and speak counters are reset; 20
            // makes the first help bubble come on the sixth check.
            if (this.m_bCanBeTreat)
            {
                return;
            }
            if (this.m_iUnitID == CUnitManager.Inst()._MyUnitID)
            {
                if (CTeam.Inst().TeammateNumbers() == 0)
                {
                    return;
                }
            }
            else
            {
                if (!CTeam.Inst().IsMyTeammate(this.m_uUserID))
                {
                    return;
                }
                this.m_fTreatCheckCount = 0f;
                this.m_iTreatSpeakCount = 20;
            }
        }
        else
        {
            // Turning off also drops the in-range flag.
            this.m_bCanTreatSomeone = false;
        }
        this.m_bCanBeTreat = bCan;
        this.ShowCanBeTreateEffect(this.m_bCanBeTreat);
    }

    public bool  CanBeTreating()
    {
        return m_bCanTreatSomeone;
    }
    /// <summary>
    /// The treatable effect stays parented to the player and is destroyed when hidden.
    /// </summary>
    protected void ShowCanBeTreateEffect(bool bShow)
    {
        if (bShow)
        {
            this.m_canbeTreateEffect = EffectManager.Inst().GetEffect(10012);
            if (this.m_canbeTreateEffect != null)
            {
                this.m_canbeTreateEffect.transform.parent = transform;
                this.m_canbeTreateEffect.transform.localPosition = Vector3.zero;
                this.m_canbeTreateEffect.SetActive(true);
            }
        }
        else
        {
            if (this.m_canbeTreateEffect != null)
            {
                this.m_canbeTreateEffect.SetActive(false);
                UnityEngine.Object.Destroy(this.m_canbeTreateEffect);
            }
            this.m_canbeTreateEffect = null;
        }
    }
    private void OnMasterTreatPlayer(float deltaTime)
    {
        // Runs once per 0.25 of accumulated deltaTime and skips the local player's own unit.
        this.m_fTreatCheckCount += deltaTime;
        if (this.m_fTreatCheckCount < 0.25f)
        {
            return;
        }
        this.m_fTreatCheckCount = 0f;
        CMyPlayer myPlayer = CUnitManager.Inst()._MyPlayer;
        if (myPlayer == null)
        {
            return;
        }
        if (myPlayer.m_iUnitID == this.m_iUnitID)
        {
            return;
        }
        this.m_iTreatSpeakCount++;
        float distance = Vector3.Distance(GetPosition_xz(), myPlayer.GetPosition_xz());
        // Range is twice the volume radius plus 1, so a radius of 0.5 gives 2. Between that and 20
        // away, a help bubble shows for 5000, at most once every 26 checks.
        if (distance > this.GetVolumeRadius() * 2f + 1f && distance < 20f && this.m_iTreatSpeakCount > 25)
        {
            this.m_iTreatSpeakCount = 0;
            CChatBubbles.Inst().ShowChatBubbles(this.m_iUnitID, this.GetPosition_Name(), PingyingToChinese.GetGameLanguage("helpme"), 5000, 0);
        }
        // While the local player already has a treat target, the in-range flags are left
        // unchanged.
        if (myPlayer.GetTreatTargetID() != 0)
        {
            return;
        }
        if (distance < this.GetVolumeRadius() * 2f + 1f)
        {
            this.m_bCanTreatSomeone = true;
            myPlayer.SetOtherPlayerCanTreat(this, true);
        }
        else
        {
            this.m_bCanTreatSomeone = false;
            myPlayer.SetOtherPlayerCanTreat(this, false);
        }
    }
    public virtual void SetTreating(bool bTreat, int targetID = 0)
    {
        // Flag and target are stored first. Starting with target 0, or with a target that is not
        // found, returns before the effect and animation change. Otherwise movement stops and the
        // player turns to face the target on the XZ plane.
        this.m_bTreating = bTreat;
        this.m_iTreatTarget = targetID;
        if (this.m_bTreating)
        {
            if (this.m_iTreatTarget == 0)
            {
                return;
            }
            if (this.GetState() == (uint)eModelState.Move)
            {
                this.StopMove();
            }
            CUnit cUnit = CUnitManager.Inst().GetCUnit(targetID);
            if (cUnit == null)
            {
                return;
            }
            Vector3 position_xz = cUnit.GetPosition_xz();
            Vector3 forward = position_xz - this.GetPosition_xz();
            forward.Normalize();
            this.RotationLookDirection(forward);
        }
        this.ShowTreatingEffect(this.m_bTreating);
        CPlayerAction playerAction = this.action.GetSelf_playerAction();
        if (playerAction != null)
        {
            playerAction.OnTreat(this.m_bTreating);
        }
    }
    public int GetTreatTargetID()
    {
        return this.m_iTreatTarget;
    }
    /// <summary>
    /// The treating effect is placed at the player and then unparented, so it stays where treating
    /// began.
    /// </summary>
    protected void ShowTreatingEffect(bool bShow)
    {
        if (bShow)
        {
            this.m_TreatingEffect = EffectManager.Inst().GetEffect(10013);
            if (this.m_TreatingEffect != null)
            {
                this.m_TreatingEffect.transform.parent = transform;
                this.m_TreatingEffect.transform.localPosition = Vector3.zero;
                this.m_TreatingEffect.SetActive(true);
                this.m_TreatingEffect.transform.parent = null;
            }
        }
        else
        {
            if (this.m_TreatingEffect != null)
            {
                this.m_TreatingEffect.SetActive(false);
                UnityEngine.Object.Destroy(this.m_TreatingEffect);
            }
            this.m_TreatingEffect = null;
        }
    }
}
