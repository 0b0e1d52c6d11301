/*
 * Drives the locally controlled player by turning joystick, button and click input into buffered
 * move or skill requests, which OnControl carries out each frame by sending move or cast packets
 * through GameGlobal.SendMsg. A cast goes through a handshake: m_bSendCastPause is set when the
 * cast packet goes out, and CastSkill, OnCastEnd, OnCastSkillError or a one-second timeout clear
 * it, so no second cast is sent in between. Update runs skill cooldowns, the base update, buffered
 * input, target chasing, and then either auto-battle (GuaJi) or the dungeon direction arrow plus
 * the treating logic. Auto-pathing walks waypoints from CAutoMapPath through ArrivedDestination,
 * which issues one Control_BeginMove per segment. Model loading counts loaded parts and starts the
 * scene once the last expected part arrives; control stays disabled until OnAfterSceneInit.
 */
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 当前控制的玩家
/// </summary>
public class CMyPlayer : CPlayer {

    //接触攻击最大距离
    const float m_maxAttackArea = 15;
    /// <summary>
    /// Auto-battle enemy search radius used instead of m_maxAttackArea on pvp maps.
    /// </summary>
    const float m_maxAttackArea_pvp = 100;
    /// <summary>
    /// Auto-battle enemy search radius on public dungeon, guild and BJC maps.
    /// </summary>
    const float m_maxAttackArea_public = 50;

	/// <summary>
	/// Cleared in OnImFalling whenever the player starts to fall.
	/// </summary>
	public bool m_bIsInElevator;
	public bool m_bNewUser;

    public List<int> m_enemyGuilds;

	/// <summary>
	/// Controller bound through SetMyController; used to drop the last sent move, to rebind after a
	/// position change, and as the reference point for the dungeon direction arrow.
	/// </summary>
	CUserControl m_myControl;

	/// <summary>
	/// LoadModel sets _iInitMax to the number of parts to load (1 plus body and weapon when their
	/// IDs are non-zero). Each Load*OK callback assigns a fixed stage number instead of
	/// incrementing, so readiness reflects the latest stage reached. Example: body and weapon both
	/// set gives max 3, so only the weapon callback (stage 3) makes IsInitMasterOk true. After the
	/// one-time start, _iInitMax is set to 0 as a done marker.
	/// </summary>
	int		_iInitCount;
	int		_iInitMax;

    /// <summary>
    /// Gates clicks on units, joystick moves and OnControl; LoadModel turns it off and
    /// OnAfterSceneInit turns it back on.
    /// </summary>
    bool    m_bCanControl;
    /// <summary>
    /// Joystick direction. Zero means no stick input, which turns a move request into a stop, and
    /// it also allows auto-targeting and chasing to take over.
    /// </summary>
    Vector3 m_inputMoveDir;

    //换目标
    CTimer_OutOnce m_switchTargetTimer;
    //换目标的目标列表
    List<int> m_switchTargetList;

    //普通攻击
    CSkill m_normalAttackSkill;
    //普通攻击2
    CSkill m_normalAttackSkill2;
    //技能Map
    Hashtable m_skillMap;
    /// <summary>
    /// Maps a skill bar slot type to a skill ID; filled by AddSkill and read by Control_Skill and
    /// OnGuaJi_AutoSkill.
    /// </summary>
    Hashtable m_skillBar_type_skill;

    //下一步行动的操作
    bool    m_bNextMove;        //移动
    /// <summary>
    /// Buffered skill request that OnControl consumes on its next run; ClearControl drops it.
    /// </summary>
    CSkill  m_nextSkill;        //放技能

    //是否在放技能过程中
    bool    m_bIsCastSkill;
    /// <summary>
    /// Started when a cast packet is sent, so a missing reply can be timed out after 1000 ms in
    /// OnMySkillUpdate.
    /// </summary>
    CTimer_OutOnce m_TheCastPauseTimer;
    /// <summary>
    /// True from sending a cast packet until the cast notification, cast end, cast error or
    /// timeout. While it is set, OnControl and OnGuaJi send nothing new.
    /// </summary>
    bool    m_bSendCastPause;

    //当前激活的技能
    CSkill  m_activeSkill;

    //当前的技能是否内力不够 通过update数次没有放出技能来判定
    int     m_iHaveSkillMpNotEnoughCount;

    //连续攻击
    float   m_iGoOnAttackCount;
    /// <summary>
    /// Set by OnCastEnd so that GoOnAttack retries the normal attack every 0.6 s; ClearControl
    /// turns it off.
    /// </summary>
    bool    m_bGoOnAttack;

    //是否在自动追赶
    bool    m_bFollow;
    /// <summary>
    /// Two chase timers: the first drives the 0.05 s range and validity check, the second the 0.15
    /// s blocked-path check.
    /// </summary>
    float   m_fFollowCount;
    float   m_fFollowCount2;

    /// <summary>
    /// Set by WaitToGoOnAutoMove; after the timer passes 1000 ms the auto path resumes.
    /// </summary>
    bool    m_bWaitToGoOn;
    CTimer_OutOnce m_waitToGoOnTimer;

    //挂机
    bool    m_bGuaJi;
    /// <summary>
    /// Seconds accumulated toward the next auto-battle tick; m_fGuaJiSpaceTime is the tick
    /// interval.
    /// </summary>
    float   m_fGuaJiCount;
    float   m_fGuaJiSpaceTime = 0.25f;
    /// <summary>
    /// Counts auto-battle ticks where a skill is highlighted but the player is not moving; the
    /// target is dropped on the fifth such tick in a row.
    /// </summary>
    int     m_iGuaJiErrorCount;

    //副本指引
    float   m_fFbDirectionCount;
    /// <summary>
    /// Enables the dungeon direction arrow; the counter above throttles it to once every 0.5 s.
    /// </summary>
    bool    m_bFbDirection;

    //是否给过第一次点击控制
    bool    m_bFirstControl;

    //治疗
    bool    m_bAutoSkill;

    /// <summary>
    /// Shared timer: OnTreating accumulates it toward 9.9 s while treating, OnTreatCheck uses it
    /// for a 0.3 s poll otherwise, and SetTreating resets it on both start and stop.
    /// </summary>
    float   m_fTreatingCount;
    /// <summary>
    /// Player that may currently be treated (rescued); set by SetOtherPlayerCanTreat and cleared by
    /// CloseCanTreat, which also hides the rescue button.
    /// </summary>
    CPlayer m_canTreatPlayer;

    /// <summary>
    /// The switch-target timer starts at once so the first Control_SwitchTarget measures its 2048
    /// timeout from construction; the cast-pause timer starts only when a cast packet is sent.
    /// </summary>
    public CMyPlayer()
        : base() {
        m_iUnitType = (int)ERsType.MasterPlayer;
        m_bCanControl = true;

        m_switchTargetTimer = new CTimer_OutOnce();
        m_switchTargetTimer.StartTimer();

        m_switchTargetList = new List<int>();
        m_skillMap = new Hashtable();
        m_skillBar_type_skill = new Hashtable();
        m_TheCastPauseTimer = new CTimer_OutOnce();
	}

    //复活后的数据清理
    override public void Relive() {
        //技能重置
        if (m_activeSkill != null) {
            // Turns off the highlighted skill before the rest of the reset, so no skill slot stays
            // lit after reviving.
            TheSkillActivation(m_activeSkill, false);
        }
        
        //挂机重置
        Control_CancelGuaJi();
        m_bWaitToGoOn = false;
        m_bFollow = false;

        //清理放技能信息
        m_bIsCastSkill = false;
        m_bSendCastPause = false;
        // Reuses the ground-click path of Control_Click to drop a stale or out-of-range target.
        // Control_CancelGuaJi above refuses to cancel on the Map_AlwaysEnd map, and in that case
        // this ground click is ignored.
        Control_Click(0);
        ClearControl();

        m_switchTargetList.Clear();

        CloseCanTreat();

        base.Relive();
    }

    ////// 被父类调用方法
    public override void Update(float deltaTime) {
        // Skills tick first, so that cooldowns, the cast timeout and continuous attack are current
        // before OnControl decides what to send this frame.
        OnMySkillUpdate(deltaTime);
        base.Update(deltaTime);
        OnControl();
        OnWaitToGoOnAutoMove();

        //追赶目标
        if (m_bFollow) {
            OnFollowTarget( deltaTime );
        }

        //挂机
        if (IsGuaJi()) {
            OnGuaJi( deltaTime );
        }
        else {
            // Auto-battle and the direction arrow or treating logic are mutually exclusive;
            // treating runs only when auto-battle is off.
            UpdateFBDirection(deltaTime);
            //治疗的情况下.. 治疗比放技能的优先级要高.. 只在主控模式下
            if (m_bTreating) {
                OnTreating(deltaTime);
            }
            else {
                OnTreatCheck(deltaTime);
            }
        }
    }
    public override void Destroy() {
        base.Destroy();
        // Unbinds the controller from this player before the reference is dropped.
        if (m_myControl != null) {
			m_myControl.ClearPlayer();
        }
		m_myControl = null;

        //挂机清理
        if (IsGuaJi()) {
            // Stops auto-pathing only in auto-battle; Control_autoMoveClose also sends a stop move
            // if the player is still moving.
            Control_autoMoveClose();
        }

        //治疗关闭
        CloseCanTreat();
    }
    ////// 变化操作
    override public void SomeoneLeft(int unitID) {
        // A unit leaving sight is dropped as the target, and any chase is stopped. It is also
        // dropped as the treating target and as the rescue candidate.
        if (m_target != null && m_target.m_iUnitID == unitID) {
            this.ClearTarget();
            StopFollow();
        }

        //治疗中的玩家离开视野
        if(m_iTreatTarget != 0 && m_iTreatTarget == unitID) {
            SetTreating(false);
        }
        if (m_canTreatPlayer != null && m_canTreatPlayer.m_iUnitID == unitID) {
            CloseCanTreat();
        }
    }
    override public void Dead() {
        // Clears the cast handshake and buffered input, so that nothing queued before death is
        // sent afterwards.
        m_bIsCastSkill = false;
        m_bSendCastPause = false;
        ClearControl();
        m_switchTargetList.Clear();
        Control_CancelGuaJi();
        CloseCanTreat();
        base.Dead();
    }

    //主玩家特有的状态值控制方法
    override public void SetState(uint state) {
        // State values above BeatState count as combat here. Entering combat drops buffered input
        // and the highlight, greys the skill bar and stops chasing. Outside combat, the bar is
        // re-enabled only when no cast is in progress.
        uint old = GetState();

        if (state > (uint)ERsState.BeatState) {//转化为战斗状态
            ClearControl();
            //关闭被动技能
            if (m_activeSkill != null) {
                TheSkillActivation(m_activeSkill, false);
            }

            CSkillBar.Inst().SetSkillStatus(true);
            StopFollow();
        }
        else if (!m_bIsCastSkill) {
            CSkillBar.Inst().SetSkillStatus(false);
        }

        // Reset on leaving combat needs the old state above BeatState and the new one strictly
        // below it; a change to exactly BeatState triggers neither this nor the branch above.
        if (old > (uint)ERsState.BeatState && state < (uint)ERsState.BeatState) {//从战斗状态转化回来了
            CSkillBar.Inst().SetSkillStatus(false);
            m_bIsCastSkill = false;
            m_bSendCastPause = false;
            ClearControl();
            //清理上次的移动协议
            m_myControl.ClearUserLastMove();
        }

        base.SetState(state);
    }

    ////// 主玩家独占的基础操作
    public void SetMyController(CUserControl myControl) {
        m_myControl = myControl;
    }

    public CUserControl GetMyController() {
        return m_myControl;
    }

    /// <summary>
    /// Every call, enabling or disabling, clears buffered input, continuous attack and chasing, and
    /// turns off the highlighted skill.
    /// </summary>
    public void SetCanControl( bool bCan ) {
        m_bCanControl = bCan;
        m_bGoOnAttack = false;
        ClearControl();
        StopFollow();

        //无法控制的状态下关闭主动型技能
        if (m_activeSkill != null) {
            TheSkillActivation(m_activeSkill, false);
        }
    }

    public bool IsCanControl() {
        return m_bCanControl;
    }

    /// <summary>
    /// Also hides the rescue button, since treating is not possible without control.
    /// </summary>
    public void StopAndCantControl() {
        StopMove();
        SetCanControl( false );
        CloseCanTreat();
    }

    ////// 玩家的控制操作方法
    //鼠标点击控制-- unitID == 0 为点击地面
    public void Control_Click(int unitID) {
        // Outside a fight, the click is first offered to the map-unit handler; if that consumes
        // it, no targeting happens.
        if (!m_bInFight) {//如果不是在战斗中,点击怪物就是点击NpcMapUnit
            if (CUnitManager.Inst().ClickMapUnit(unitID)) {
                return;
            }
        }
        //挂机时候忽略点击地图
        if (IsGuaJi() && unitID == 0) {
            // In auto-battle, ground clicks would only disturb the automatic target, so they are
            // ignored.
            return;
        }

        StopFollow();

        //点击的地面的情况
        if (unitID == 0) {
            if (m_target != null) {
                bool bOut = false;
                // A ground click keeps the target only when it is within 15 units on the xz plane
                // and the player is neither standing nor moving (for example mid-cast); in any
                // other case the target is cleared.
                if (Vector3.Distance(GetPosition_xz(), m_target.GetPosition_xz()) > m_maxAttackArea) {
                    bOut = true;
                }
                if (IsState_stand() || IsState_move()) {
                    bOut = true;
                }
                if (bOut) {
                    ClearTarget();
                }
            }
            return;
        }

        // Clicking yourself does nothing.
        if (unitID == m_iUnitID ) {
            return;
        }
        if (!IsCanControl()) {
            return;
        }

        //点击单位的情况
        CUnit thatUnit = CUnitManager.Inst().GetCUnit(unitID);
        if (thatUnit == null) {
            return;
        }

        // For players, the menu opens only on move maps or at home in NORMAL state; the unit is
        // still selected afterwards either way.
        if (GameApi.IsPlayer(thatUnit)) {
            //野外,安全地带,家园才能点击菜单
            if (GameMap.IsInMap_move() ||
                (GameMap.IsInMap_home() && CHomeManager.Inst().GetHomeState() == CHomeManager.HOME_STATE.NORMAL)) {
                CPlayerMenu.Inst().OpenMenu(CPlayerMenu.EPLAYER_MENU_TYPE.TARGET, thatUnit.m_uUserID, thatUnit.GetName());
            }
        }

		OnChooseTarget(thatUnit);
    }
    /// <summary>
    /// Any choice stops chasing. Re-choosing the current target does nothing more. Otherwise the
    /// old target is released and the new one is marked as an enemy or friend choice.
    /// </summary>
    protected void OnChooseTarget(CUnit target) {
        StopFollow();
        if (target == null) {
            return;
        }
        if (m_target != null) {
            if (m_target.m_iUnitID == target.m_iUnitID) {
                return;
            }
            else {
                ClearTarget();
            }
        }
        m_target = target;
        if (GameApi.IsEnemy(this, target)) {
            m_target.SetBeChoose_enemy();
        }
        else {//友方目标
            m_target.SetBeChoose_friend();
        }

        //目标信息
        if (GameMap.IsInMap_fb()) {
            // The target head and its debuffs are shown only on fb maps, excluding home while it
            // is in NORMAL state.
            if (!GameMap.IsInMap_home() || 
                (GameMap.IsInMap_home() && CHomeManager.Inst().GetHomeState() != CHomeManager.HOME_STATE.NORMAL)) {
                CTargetHead.Inst().ShowTargetHead(target);
                OnTargetBuffShow(target);
            }
        }
    }
    override public void ClearTarget() {
	    if (m_target != null) {
            m_target.ClearBeChoose();
        }
        // Closing the target head only when it is visible keeps ClearTarget cheap to call
        // repeatedly.
        if ( CTargetHead.Inst().IsVisible() ) {
            CTargetHead.Inst().Close();
        }
        m_target = null;
    }

    //虚拟摇杆控制移动
    public void Control_Move(Vector3 moveDir) {
        //挂机时候忽略点击地图
        if (IsGuaJi() || CMyPlayerAutoPath.g_bInAutoPath) {
            // During auto-battle or auto-pathing on maps where IsGuaJiCantMove holds, stick input
            // is discarded and stored as zero.
            if (IsGuaJiCantMove()) {
                m_inputMoveDir = Vector3.zero;
                return;
            }
        }
        // A zero direction still sets m_bNextMove, so releasing the stick becomes a stop request
        // in OnControl.
        m_inputMoveDir = moveDir;
        m_bNextMove = true;

        // Manual input restarts the auto-battle tick, so automation waits a full interval before
        // acting again.
        m_fGuaJiCount = 0f;
    }

    /// <summary>
    /// Moves are sent only with control enabled, on the ground, without smoothing displacement, and
    /// while standing or moving.
    /// </summary>
    public void Control_MoveEx( bool bSend ) {
        if (!IsCanControl()) {
            return;
        }
        if (!IsGrounded()) {
            return;
        }
        if (IsSmoothingDisplace()) {
            return;
        }
        if (!IsState_stand() && !IsState_move()) {
            return;
        }

		Vector3 vec;

		// With no input, the destination is the current position, which stops the player.
		// Otherwise it is 1.5 times GetSpeed() ahead along the normalized stick direction;
		// Normalize also rewrites the stored field.
		if (m_inputMoveDir == Vector3.zero) {
			vec = GetPosition();
        }
        else {
			m_inputMoveDir.Normalize();
			vec = GetPosition() + m_inputMoveDir * GetSpeed() * 1.5f;
		}
        Control_BeginMove(vec, bSend);
    }
    /// <summary>
    /// Both points are flattened to y = 0 for the distance, and only a sent packet gets them raised
    /// back to the current height. As a result, BeginMove receives endVec.y = 0 when bSend is
    /// false.
    /// </summary>
    public void Control_BeginMove( Vector3 endVec, bool bSend = true ) {
        Vector3 vec1 = GetPosition();
        vec1.y = 0f;
        endVec.y = 0f;
        // fb maps use the game-server move command and all other maps the move-server command;
        // both carry the user ID, start xyz and end xyz.
        if (bSend) {
            MsgPacket send = new MsgPacket();
            if (GameMap.IsInMap_fb()) {
                send.SetCmd(PUBLIC_AGREEMENT.CS_CLIENT_TO_GAME_BEGIN_MOVE);
            }
            else {
                send.SetCmd(PUBLIC_AGREEMENT.CS_CLIENT_TO_MOVE_BEGIN_MOVE);
            }
            Vector3 vec0 = GetPosition();
            endVec.y = vec1.y = vec0.y;
            send.Push('I', GameGlobal.g_userData._userID);
            send.Push('f', vec1.x);
            send.Push('f', vec1.y);
            send.Push('f', vec1.z);
            send.Push('f', endVec.x);
            send.Push('f', endVec.y);
            send.Push('f', endVec.z);

            GameGlobal.SendMsg(send);

        }
        // Arrival time is the current self time plus the distance divided by GetSpeed()*0.001,
        // i.e. speed per second with time in ms. Example: 9 units at speed 6 gives 9 / 0.006 =
        // 1500 ms.
        uint utcTime = CUnitManager.Inst().GetSelfTime() + (uint)((endVec - vec1).magnitude / (GetSpeed() * 0.001f));

        BeginMove(utcTime, endVec);
    }
	/// <summary>
	/// Movement while casting uses the skill's own cast move speed instead of GetSpeed(), and the
	/// same 1.5-times lookahead and arrival-time formula as Control_BeginMove.
	/// </summary>
	private void Control_CastMove(int skillID, bool bStop) {
        float speed = CSkillConfig.GetSkillCastMoveSpeed(skillID);

		Vector3 vec;

		if (m_inputMoveDir == Vector3.zero) {
			vec = GetPosition();
        }
        else {
			m_inputMoveDir.Normalize();
			vec = GetPosition() + m_inputMoveDir * speed * 1.5f;
		}
        Vector3 vec0 = GetPosition();
        vec0.y = 0f;
        vec.y = 0f;
        // With zero input the distance is 0, so the arrival time equals the current self time.
        uint utcTime = CUnitManager.Inst().GetSelfTime() + (uint)((vec - vec0).magnitude / (speed * 0.001f));
        MsgPacket send = new MsgPacket();
        send.SetCmd(PUBLIC_AGREEMENT.CS_CLIENT_TO_GAME_BEGIN_CASTMOVE);
        send.Push('I', GameGlobal.g_userData._userID);
        send.Push('I', utcTime);
        send.Push('f', vec.x);
        send.Push('f', vec.z);
        // The flag is 1 when called from OnCastSkillOK and 0 from OnControl.
        sbyte stop = (sbyte)(bStop ? 1 : 0);
        send.Push('b', stop); //是否进制放技能后的移动

        GameGlobal.SendMsg(send);
	}

    //检测是否有可以切换的enemy
	public void Control_SwitchTarget() {

		//除了上次的目标列表务必隔一段时间
		if(m_switchTargetTimer.TimeOut(2048)) {
            // Once TimeOut(2048) reports true, the cycled list is forgotten, so the next press
            // starts again from the nearest enemy.
            m_switchTargetList.Clear();
        }

        // Candidates are live enemies closer than 15 units on the xz plane with an unblocked map
        // path.
        Hashtable unitList = CUnitManager.Inst().GetUnitList();

        Vector3 pos1 = GetPosition_xz();
        Dictionary<float, CUnit> values = new Dictionary<float, CUnit>();
        foreach (CUnit thatUnit in unitList.Values) {
            if (thatUnit.IsDead()) {
                continue;
            }

            float dis = Vector3.Distance(pos1, thatUnit.GetPosition_xz());
            if (dis < m_maxAttackArea && GameApi.IsEnemy(this, thatUnit) && FindMapPath.Inst().IsPathNoBlock(pos1, thatUnit.GetPosition_xz())) {
                // Dictionary keys must be unique, so equal distances are nudged apart. Example:
                // two enemies at 5.0 become keys 5.0 and 5.01.
                while (values.ContainsKey(dis)) {
                    dis += 0.01f;
                }
                values.Add( dis, thatUnit );
            }
        }

		if (values.Count == 0) {
            return;
        }

        List<float> keys = values.Keys.ToList<float>();
        keys.Sort();

        foreach (float distance in keys) {
            // Picks the nearest candidate not yet cycled, records it and restarts the 2048 window.
            CUnit enemy = values[distance];
            if (!m_switchTargetList.Contains(enemy.m_iUnitID)) {
                m_switchTargetList.Add(enemy.m_iUnitID);
                OnChooseTarget(enemy);
                m_switchTargetTimer.StartTimer();
                return;
            }
        }

        //如果没有找到的情况下
        m_switchTargetList.Clear();
        // When every candidate has been cycled, the list is cleared and the search repeats.
        // Because candidates exist and the list is now empty, the repeat picks the nearest one and
        // returns.
        Control_SwitchTarget();
	}

    //控制攻击
    public void Control_Attack() {
        // IsCool() true means the skill is still cooling down.
        if (m_normalAttackSkill == null) {
            return;
        }
        if (IsDead()) {
            return;
        }
        // If stage one is cooling, the ready second stage is buffered instead, provided a cast is
        // possible now.
        if (m_normalAttackSkill.IsCool()) {
            if (!CanCastSkill()) {
                return;
            }
            //如果有2段普通技能
            if (m_normalAttackSkill2 != null) {
                if (!m_normalAttackSkill2.IsCool()) {
                    Control_SkillEx(m_normalAttackSkill2);
                }
            }
        }
        else {
            // If stage one is ready, it is buffered. The CanCastSkill check applies only when a
            // second stage exists and is itself cooling.
            if (m_normalAttackSkill2 != null && m_normalAttackSkill2.IsCool()) {
                if (!CanCastSkill()) {
                    return;
                }
            }
            Control_SkillEx(m_normalAttackSkill);
        }
    }

    //控制放技能
    public void Control_Skill(CSkillBar.ESKILL_TYPE skLanType) {
        if (IsDead()) {
            return;
        }
        if (!m_skillBar_type_skill.ContainsKey(skLanType)) {
            return;
        }
        // The slot maps to a skill ID, and the ID to the owned skill; a missing slot or skill does
        // nothing.
        int skillID = (int)m_skillBar_type_skill[skLanType];
        CSkill mySkill = GetSkill(skillID);
        if (mySkill == null) {
            return;
        }

        Control_SkillEx(mySkill);
    }

    /// <summary>
    /// Buffers and highlights the skill unless it is cooling, MP is below its cost, or the same
    /// skill is already buffered.
    /// </summary>
    protected void Control_SkillEx(CSkill skill) {
		if (skill.IsCool()) {
			return;
        }
        if(GetCurMP() < skill.GetExpend() ) {
			return;
        }
        if (m_nextSkill != null) {
            if (m_nextSkill.GetSkillID() == skill.GetSkillID()) {
                return;
            }
        }
        this.SetNextSkill(skill);
    }
    /// <summary>
    /// Resolves the cast target. Returns false when the cast must be abandoned, because the path is
    /// blocked or a chase was started instead. Returns true to cast, with the target ID set when
    /// one is within reach. bNotFind means the skill must not search other enemies.
    /// </summary>
    protected bool FindNearEnemy(CSkill skill, bool bNotFind) {
        
        CUnit near = null;
        bool bFind = false;
        string outInfo = PingyingToChinese.GetGameLanguage("szTargetFarAway");
        Vector3 pos1 = GetPosition_xz();

        // Only a live enemy target is considered; friendly or dead targets fall through to the
        // search.
        if (m_target != null) {
            if (GameApi.IsEnemy(this, m_target)) {
                if (!m_target.IsDead()) {
                    Vector3 pos2 = m_target.GetPosition_xz();
                    // A blocked path to the current enemy cancels the cast with a prompt; in
                    // auto-battle the target is also dropped so a new one is picked next tick.
                    if (FindMapPath.Inst().IsPathNoBlock(pos1, pos2) == false) {
                        CSystemPrompt.Inst().ShowPrompt(CSystemPrompt.EPROMPT_TYPE.PROMPT_TYPE_COMMON, outInfo);
                        if (IsGuaJi()) {
                            ClearTarget();
                            StopFollow();
                        }
                        return false;
                    }
                    float distance = Vector3.Distance(pos1, pos2);
                    // Reach is the skill distance plus the target's volume radius. Example:
                    // distance 3, radius 1 means anything closer than 4 is hit.
                    if (distance < skill.GetDistance() + m_target.GetVolumeRadius()) {
                        near = m_target;
                    }
                    else if (IsGuaJi() || !bNotFind) {
                        // Out of reach: auto-battle always chases. Otherwise the player chases
                        // only within 15 units, and the path was already confirmed clear above.
                        // Farther targets set bFind, which produces the far-away prompt if nothing
                        // else is found.
                        if (IsGuaJi() || (distance < m_maxAttackArea && FindMapPath.Inst().IsPathNoBlock(pos1, pos2))) {
                            FollowTarget(m_target);
                            return false;
                        }
                        bFind = true;
                    }
                }
            }
        }

        if (near == null && !bNotFind) {
            Hashtable unitList = CUnitManager.Inst().GetUnitList();

            // dMin starts at the reach of the first live, reachable enemy and then shrinks to the
            // closest distance found. Example: reach 4; an enemy at 3.5 becomes near and dMin 3.5;
            // one at 5 is not near but may still become nearMax, the closest within 15.
            float dMin = 0f;
            float dMax = m_maxAttackArea;
            CUnit nearMax = null;
            foreach (CUnit thatUnit in unitList.Values) {
                if (GameApi.IsEnemy(this, thatUnit)) {
                    if (thatUnit.IsDead()) {
                        continue;
                    }
                    if (!FindMapPath.Inst().IsPathNoBlock(pos1, thatUnit.GetPosition_xz())) {
                        continue;
                    }
                    if (dMin <= 0f) {
                        dMin = skill.GetDistance() + thatUnit.GetVolumeRadius();
                    }
                    float dist = Vector3.Distance(pos1, thatUnit.GetPosition_xz());
                    if (dist < dMin) {
                        dMin = dist;
                        near = thatUnit;
                    }
                    if (dist < dMax) {
                        dMax = dist;
                        nearMax = thatUnit;
                    }
                }
            }

            // If nothing is within reach but an enemy is within 15 and the stick is idle, that
            // enemy is selected and chased instead of casting.
            if (near == null && nearMax != null && m_inputMoveDir == Vector3.zero) {
                OnChooseTarget(nearMax);
                FollowTarget(nearMax);
                return false;
            }
        }

		if (near != null) {
			skill.SetTargetID( near.m_iUnitID );
		}
        else if (bFind) {
			CSystemPrompt.Inst().ShowPrompt(CSystemPrompt.EPROMPT_TYPE.PROMPT_TYPE_COMMON, outInfo);
		}

        // True even with no target found, so the cast still goes out untargeted.
        return true;
	}

    ////// 玩家自己的技能管理 begin ///////////
    override public void CastSkill(int skillID, uint utcTime, uint castTime, int target) {
        // Ends the wait started by OnControl and marks the cast as running until OnCastEnd or
        // OnCastSkillError.
        base.CastSkill(skillID, utcTime, castTime, target);
        CSkill mySkill = GetSkill(skillID);
        if (mySkill == null) {
            return;
        }
        mySkill.CastSkill();
        m_bIsCastSkill = true;
        m_bSendCastPause = false;

        this.TheSkillActivation(mySkill, false);
        ClearControl();
        // Passing false only advances the throttle counter; the MP status is refreshed on every
        // fifth call.
        HaveSkillExpendNotEnough(false);

        //普通攻击不需要技能CD
        if (!mySkill.IsNormalSkill()) {
			// Cooldown times are in ms, converted to seconds for the bar; normal attacks show no
			// cooldown.
			CSkillBar.Inst().SetSkillCD(mySkill._barType, (float)mySkill.GetCoolTime() * 0.001f, 0f);
		}

        // if the target changed
        if (target != 0) {
            // A cast naming a different target switches the selection to it.
            if (m_target != null && m_target.m_iUnitID == target) {
                return;
            }
            OnChooseTarget(CUnitManager.Inst().GetCUnit(target));
        }
    }

	protected void OnMySkillUpdate( float deltaTime ) {
        foreach (CSkill skill in m_skillMap.Values) {
            skill.SkillUpdate(deltaTime);
        }

        //处理没有收到放技能协议的情况
        if (m_bSendCastPause && m_TheCastPauseTimer.TimeOut(1000)) {
            // If no cast notification arrives within 1000 ms, the pending flag is dropped so input
            // works again.
            m_bSendCastPause = false;
        }

        //处理连续攻击
        if (m_bGoOnAttack) {
            // Continuous attack tries GoOnAttack every 0.6 s.
            m_iGoOnAttackCount += deltaTime;
            if (m_iGoOnAttackCount > 0.6f) {
                m_iGoOnAttackCount = 0f;
                GoOnAttack();
            }
        }
    }

    override protected void OnCastSkillOK() {
        base.OnCastSkillOK();

        //当移动类的攻击成功后 要重新发送移动协议
        if (CSkillConfig.IsSkillCastCanMove(GetCastSkillID())) {
            //move
            Vector3 tempV = m_inputMoveDir;
            // Zeroing the input makes Control_CastMove target the current position with the stop
            // flag set; the stick direction is restored afterwards.
            m_inputMoveDir = Vector3.zero;
            Control_CastMove(GetCastSkillID(), true);
            m_inputMoveDir = tempV;
        }
    }

    override protected void OnCastEnd() {
        base.OnCastEnd();
        m_bIsCastSkill = false;
        m_bSendCastPause = false;
        m_myControl.ClearUserLastMove();

        //优化：正在战斗中连续放技能到CD
        m_bGoOnAttack = true;
        // Starts continuous attack after each cast, so the normal attack keeps firing while the
        // target stays in reach.
        m_iGoOnAttackCount = 0f;
    }

    /// <summary>
    /// Consumes buffered input once per frame: either a move, a cast-move, or a cast packet.
    /// Buffered input is always cleared at the end.
    /// </summary>
    protected void OnControl() {
        if (!IsCanControl()) {
            return;
        }

        // Nothing buffered, nothing to do.
        if (!m_bNextMove && m_nextSkill == null) {
            return;
        }

        //自动放技能打断移动..传AB的技能的时候发送一次移动协议加快自动寻路的速度
        if (m_bNextMove && GetState() == (uint)ERsState.Start && !m_castSkill.IsEnding()) {
            if (CSkillConfig.IsSkillCastCanMove(GetCastSkillID())) {
                Control_CastMove(GetCastSkillID(), false);
                ClearControl();
                return;
            }
        }

        //如果目前的状态可以控制
        if (!CanCastSkill()) {
            return;
        }

        //发送完放技能协议会写状态
        if (m_bSendCastPause || m_bIsCastSkill) {
            // No new command while a cast packet awaits its reply or a cast runs.
            return;
        }

        // While moving, a buffered skill wins over the move. While standing, the skill wins only
        // when the move request is a stop (zero input). Otherwise the move wins and the skill is
        // discarded by the ClearControl below.
        bool bMove = m_bNextMove;
        if (IsState_move()) {
            //移动中的战士有技能优先
            if (m_nextSkill != null) {
                bMove = false;
            }
        }
        else {
            //是否否决移动中的站立情况
            if (m_bNextMove && m_nextSkill != null) {
                if (m_inputMoveDir == Vector3.zero) {
                    bMove = false;
                }
            }
        }

        if (bMove) {//优先执行移动,停下来再放技能
            Control_MoveEx( true );
            //关闭被动技能
            if (!m_bFollow && m_activeSkill != null) {
                // Manual movement drops the skill highlight, except during a chase where the
                // highlight marks the skill to cast on arrival.
                TheSkillActivation(m_activeSkill, false);
            }
        }
        else if (m_nextSkill != null) {
            // The target ID is reset before resolving. No-target skills skip FindNearEnemy, and a
            // false result from it abandons the request.
            m_nextSkill.SetTargetID(0);
            if (CSkillConfig.IsSkillNoneTarget(m_nextSkill.GetSkillID())) {//默认不选目标的技能
            }
            else if (FindNearEnemy(m_nextSkill, CSkillConfig.IsSkillNotFindNearEnemy(m_nextSkill.GetSkillID()))) {
            }
            else {
                m_nextSkill = null;
                return;
            }

            // Moving is stopped first so the cast starts from a standing position; the packet
            // carries the look direction and position on the xz plane.
            if (IsState_move()) {
                StopMove();
            }
            Vector3 pos = GetPosition_xz();
            MsgPacket send = new MsgPacket();
            send.SetCmd(PUBLIC_AGREEMENT.CS_CLIENT_TO_GAME_CAST_SKILL);
            send.Push('I', GameGlobal.g_userData._userID);
            send.Push('i', m_nextSkill.GetSkillID());
            send.Push('i', m_nextSkill.GetTargetID());
            send.Push('f', GetLookDirection().x);
            send.Push('f', GetLookDirection().z);
            send.Push('f', pos.x);
            send.Push('f', pos.z);

            GameGlobal.SendMsg(send);

            // Marks the cast as pending with a 1000 ms timeout and highlights the skill.
            m_bSendCastPause = true;
            m_TheCastPauseTimer.StartTimer();
            TheSkillActivation(m_nextSkill, true);
        }

        // Clearing here also discards a skill that lost to a move in the same frame.
        ClearControl();
        FisrtControl();
    }

    public void ClearControl() {
        m_bNextMove = false;
        m_nextSkill = null;
        m_bGoOnAttack = false;
    }

    /// <summary>
    /// 每次开始挂机和新建角色第一次点击跳转
    /// </summary>
    public void FisrtControl() {
        // m_bFirstControl is never reset in this class, so the sound plays only on the first call.
        if (!m_bFirstControl) {
            m_bFirstControl = true;
            //播放第一次控制声音
            PlaySound.WhenFirstControl();
        }
    }

    /// <summary>
    /// Reverses what OnControl set for the failed cast: input, cast flags and highlight.
    /// </summary>
    public void OnCastSkillError(int skillID) {
        ClearControl();
        m_bIsCastSkill = false;
        m_bSendCastPause = false;

        if (m_activeSkill != null) {
            TheSkillActivation(m_activeSkill, false);
        }
    }

    /// <summary>
    /// Continues attacking only while idle: standing, nothing buffered, no highlighted skill, and a
    /// live enemy target within normal attack reach.
    /// </summary>
    protected void GoOnAttack() {
        if (m_nextSkill != null || !IsState_stand() || m_bNextMove || m_activeSkill != null) {
            return;
        }
        if (m_target == null || m_target.IsDead() || !GameApi.IsEnemy(this, m_target)) {
            return;
        }
        float distance = Vector3.Distance(GetPosition_xz(), m_target.GetPosition_xz());
        if (distance < m_normalAttackSkill.GetDistance() + m_target.GetVolumeRadius()) {
            Control_Attack();
        }
    }

    /// <summary>
    /// Keeps at most one skill highlighted. Showing moves the highlight from the previous skill.
    /// Hiding always turns off the given skill's slot, but clears m_activeSkill only when it is
    /// that same skill.
    /// </summary>
    protected void TheSkillActivation(CSkill skill, bool bShow) {
        if (bShow) {
            if (m_activeSkill != null) {
                if (m_activeSkill.GetSkillID() != skill.GetSkillID()) {
                    CSkillBar.Inst().SetSkillActivation(m_activeSkill._barType, false);
                }
            }
            m_activeSkill = skill;
            CSkillBar.Inst().SetSkillActivation(skill._barType, true);
        }
        else {
            CSkillBar.Inst().SetSkillActivation(skill._barType, false);
            if (m_activeSkill != null) {
                if (m_activeSkill.GetSkillID() == skill.GetSkillID()) {
                    m_activeSkill = null;
                }
            }
        }
    }

    /// <summary>
    /// Control is disabled during loading and restored by OnAfterSceneInit.
    /// </summary>
    override public void LoadModel() {
        _iInitMax = 1;
        if (m_iBodyID != 0) {
            _iInitMax++;
        }
        if (m_iWeaponID != 0) {
            _iInitMax++;
        }
        SetCanControl( false );
        base.LoadModel();
    }

    override protected bool LoadModelOK(ResObj res) {
        _iInitCount = 1;
        bool ret = base.LoadModelOK(res);
        OnInitMasterOK();
        return ret;
    }

    override protected bool LoadModelBodyOK(ResObj res) {
        _iInitCount = 2;
        bool ret = base.LoadModelBodyOK(res);
        OnInitMasterOK();
        return ret;
    }
    override protected bool LoadModelWeaponnOK(ResObj res) {
        _iInitCount = 3;
        bool ret = base.LoadModelWeaponnOK(res);
        OnInitMasterOK();
        return ret;
    }

    public bool IsInitMasterOk() {
        return _iInitCount >= _iInitMax;
    }

    /// <summary>
    /// Runs only once: _iInitMax becomes 0, and later callbacks return at the first check.
    /// </summary>
    void OnInitMasterOK() {
        if (_iInitMax == 0 || !IsInitMasterOk()) {
            return;
        }
        _iInitMax = 0;

        ShowUnit_shadow();

        // The scene is started through the SceneInit component on the main camera; without it,
        // only a log line is written.
        if (Camera.main != null) {
            Component com = Camera.main.GetComponent("SceneInit");
            if (com != null) {
                SceneInit si = com as SceneInit;
                if (si != null) {
                    si.StartTheScene();
				    return;
			    }
            }
        }

        Debug.Log("!!!!   OnInitMaster Fail .. the Scene Stop.");
    }

	/// <summary>
	/// Restores control and continues auto-pathing on move maps, or closes it elsewhere.
	/// </summary>
	public void OnAfterSceneInit() {
        SetCanControl(true);
        if (GameMap.IsInMap_move()) {
            CMyPlayerAutoPath.GoOn();
        }
        else {
            CMyPlayerAutoPath.Close();
        }
    }

    /// <summary>
    /// Rebinds the controller to this player after each position change.
    /// </summary>
    override public void ModifiPosition(Vector3 pos) {
        base.ModifiPosition(pos);

        if (m_myControl != null) {
            m_myControl.InstUserPlayer(this);
        }
    }

    /// <summary>
    /// Unknown IDs and duplicates are rejected with a log line. A non-zero lessTime puts the skill
    /// into cooldown with that remaining time.
    /// </summary>
    override public void AddSkill(int skillID, uint lessTime = 0) {
        SkillData data = DataManager.Inst().GetSkillDataByID(skillID);
        if (data == null) {
            Debug.Log("mastet AddMySkill Fail !! " + skillID);
            return;
        }
        if (m_skillMap.ContainsKey(skillID)) {
            Debug.Log("mastet AddMySkill Repeat !! " + skillID);
            return;
        }
        CSkill mySkill = new CSkill();
        mySkill.InitTemplate(data);
        if (lessTime != 0) {
            mySkill.CastSkill();
            mySkill.SetLessCoolTime(lessTime);
        }
        m_skillMap.Add(skillID, mySkill);
        base.AddSkill(skillID, lessTime);

        if (mySkill.GetExpend() > 0) {
            // MP cost is rescaled by level only when the skill has a cost and the level is
            // positive.
            if (GetLevel() > 0) {
                mySkill.SetExpend( CSkill.CountSkillExpend(mySkill.GetExpend(), GetLevel()) );
            }
        }

        // A normal skill takes the ATTACK slot and looks up its second stage, which is found only
        // if that skill was added earlier. A skill that is the next stage of the current normal
        // attack becomes stage two and gets no slot; any other skill gets the slot from
        // CSkillConfig.
        CSkillBar.ESKILL_TYPE skLanType = CSkillBar.ESKILL_TYPE.NONE; //不是被动技能
        if (mySkill.IsNormalSkill()) { //如果是普通攻击技能
            m_normalAttackSkill = mySkill;
            skLanType = CSkillBar.ESKILL_TYPE.ATTACK;
            //有没有二段普通技能
            int normalAttack2 = CSkillConfig.GetNormalAttackSkillNextSkillID( m_normalAttackSkill.GetSkillID() );
            if (normalAttack2 != 0) {
                m_normalAttackSkill2 = GetSkill(normalAttack2);
            }
        }
        else if (m_normalAttackSkill != null && CSkillConfig.GetNormalAttackSkillNextSkillID(m_normalAttackSkill.GetSkillID()) == skillID) {
            m_normalAttackSkill2 = mySkill;
        }
        else {
            skLanType = CSkillConfig.SkillInSkillBarIndex(skillID);
        }
        // set skill to skillslot
        if (skLanType != CSkillBar.ESKILL_TYPE.NONE) {
            // A later skill in the same slot replaces the earlier one.
            if (!m_skillBar_type_skill.ContainsKey(skLanType)) {
                m_skillBar_type_skill.Add(skLanType, skillID);
            }
            else {
                m_skillBar_type_skill[skLanType] = skillID;
            }
            mySkill._barType = skLanType;

            if (data.m_iIconID != 0) {
                Sprite icon = GameGlobal.g_res.Load_SkillSprite("Skill_" + data.m_iIconID);
                if (icon != null) {
                    CSkillBar.Inst().SetSkillImage(skLanType, icon);
                }
            }

			// The bar gets the full cooldown in seconds and cooldown minus lessTime, clamped at 0.
			// Example: 8000 ms and lessTime 3000 give 8 s and 5 s.
			float t = (float)mySkill.GetCoolTime() * 0.001f - (float)lessTime * 0.001f;
            CSkillBar.Inst().SetSkillCD(skLanType, (float)mySkill.GetCoolTime() * 0.001f, t > 0 ? t : 0);
        }
        // A newly added skill starts with its slot not highlighted.
        this.TheSkillActivation(mySkill, false);
    }

    /// <summary>
    /// Slot entries in m_skillBar_type_skill remain, but GetSkill returns null for them, so
    /// Control_Skill does nothing until skills are added again.
    /// </summary>
    public void ClearAllSkill() {
        m_nextSkill = null;
        m_normalAttackSkill = null;
        m_normalAttackSkill2 = null;
        m_activeSkill = null;
        m_skillMap.Clear();
    }

    public CSkill GetSkill(int skillID) {
        if (m_skillMap.ContainsKey(skillID)) {
            return (m_skillMap[skillID] as CSkill);
        }
        else {
            return null;
        }
    }

    public void SetNextSkill(CSkill skill) {
        m_nextSkill = skill;
        TheSkillActivation(skill, true);
    }

    /// <summary>
    /// Casting is blocked in Start and any later state, and during smoothing displacement.
    /// </summary>
    public bool CanCastSkill() {
        if (GetState() >= (uint)ERsState.Start) {
            return false;
        }
        if (this.IsSmoothingDisplace()) {
            return false;
        }
        return true;
    }

	override public void SetCurHP(int hp) {
		base.SetCurHP( hp );
		CMyPlayerInfo.Inst().SetHpInfo( GetCurHP(), GetMaxHP() );
    }

    override public void SetCurMP(int mp) {
        // bShow records whether MP was below max before the change. Reaching max from below forces
        // a full refresh; other changes only advance the throttle.
        bool bShow = GetCurMP() < GetMaxMP();
        base.SetCurMP(mp);
        CMyPlayerInfo.Inst().SetMpInfo(GetCurMP(), GetMaxMP());
        HaveSkillExpendNotEnough(bShow && !(GetCurMP() < GetMaxMP()));
    }
	
    override protected bool UpdateRecovery() {
        if (!base.UpdateRecovery()) {
            return false;
        }
        if (GetCurMP() < GetMaxMP()) {
            // Recovery accumulates fractions of GetMprecover()/600 per call and applies whole
            // points, keeping the remainder. Example: 30 gives 0.05 per call, so 1 MP every 20
            // calls.
            this.m_fRecoveryMp += (float)this.GetMprecover() / (60f * 10f);
			int wholeMp = (int)this.m_fRecoveryMp;
			if (wholeMp > 0) {
				SetCurMP(GetCurMP() + wholeMp);
				m_fRecoveryMp -= wholeMp;
			}
        }
        return true;
    }
    
    //技能内力消耗不足的检测
    protected void HaveSkillExpendNotEnough(bool bFlush) {
        // Refreshes on every fifth call (the counter goes 1 to 4, then 5 triggers) or immediately
        // when bFlush is set. A skill is greyed when its cost exceeds current MP.
        m_iHaveSkillMpNotEnoughCount++;
        if (m_iHaveSkillMpNotEnoughCount < 5 && !bFlush) {
            return;
        }
        m_iHaveSkillMpNotEnoughCount = 0;
        foreach (CSkill ski in m_skillMap.Values) {
            if (ski.GetExpend() > 0 && ski.GetExpend() > this.GetCurMP()) {
                CSkillBar.Inst().SetSkillStatus(ski._barType, true);
            }
            else {
                CSkillBar.Inst().SetSkillStatus(ski._barType, false);
            }
        }
    }
    ////// 玩家自己的技能管理 end ///////////

	override protected void OnImFalling() {
        base.OnImFalling();
		m_bIsInElevator = false;
    }

	/// <summary>
	/// 自动寻路相关
	/// </summary>
	/// <param name="destPos"></param>
	public void Control_autoMove( Vector3 destPos )  {
		// A failed path search closes auto-pathing, which also stops any current move.
		if (!CAutoMapPath.Inst().FindMapPath(GetPosition(), destPos)) {
            Debug.Log("Control_autoMove fail : " + destPos);
            this.Control_autoMoveClose();
            return;
		}

        CMyPlayerAutoPath.g_bInAutoPath = true;
        // Called to start the first segment right away; the result is not needed here.
        bool bArrived = ArrivedDestination();

        // On maps where IsGuaJiCantMove holds, stick input is ignored during auto-pathing, so the
        // joystick is hidden.
        if (IsGuaJiCantMove() && GameGlobal.g_main != null) {
            GameGlobal.g_main.CloseJoystick();
        }
    }

    public void Control_autoMoveClose() {
        CMyPlayerAutoPath.Close();

        //自动寻路的过程强制让主角寻路 增加优化
        if (GetState() == (uint)ERsState.Move) {
            // A stop move at the current position ends the last segment still in progress.
            this.Control_BeginMove(GetPosition(), true);
        }
    }

    /// <summary>
    /// Advances auto-pathing by one waypoint and returns true when nothing is left to walk.
    /// </summary>
    public override bool ArrivedDestination() {
        if (!CMyPlayerAutoPath.g_bInAutoPath) {
            return true;
        }

        Vector3 vec0 = CAutoMapPath.Inst().GetNext();

        // A zero next point means the path is exhausted; auto-battle keeps the path state and
        // plans again on its own.
        if (vec0 == Vector3.zero) {
            if (!IsGuaJi()) {
                Control_autoMoveClose();
            }
            return true;
        }
        // On elevator maps, the elevator helper may take over the waypoint; a result of 1 or more
        // ends this step.
        if (GameMap.IsInMap_elevator()) {
            int result = CMyPlayerAutoPath.InElevatorScene(this, vec0);
            if (result >= 1) {
                return true;
            }
        }

        // When RemoveNext returns 1, the following waypoint is tried as a shortcut. Auto-battle
        // accepts it when FindMapPath sees no block; otherwise at least two points must remain and
        // CAutoMapPath must see no block.
        int currPathLink = CAutoMapPath.Inst().RemoveNext();
        if (currPathLink == 1) {
            Vector3 vec00 = CAutoMapPath.Inst().GetNext();

            if (IsGuaJi()) {
                vec00.y = 0f;
                if (FindMapPath.Inst().IsPathNoBlock(vec00, GetPosition_xz())) {
                    vec0 = vec00;
                    CAutoMapPath.Inst().RemoveNext();
                }
            }
            else {
                if (CAutoMapPath.Inst().GetLessCount() > 1 && !CAutoMapPath.Inst().IsPathBlock(GetPosition(), vec00)) {
                    vec0 = vec00;
                    CAutoMapPath.Inst().RemoveNext();
                }
            }
        }

        Vector3 destPos = new Vector3(vec0.x, 0f, vec0.z);
        Vector3 dis = destPos - GetPosition_xz();
        // Steps too short to be worth moving are skipped by recursing to the next waypoint, until
        // a real segment or the end is reached.
        if (!IsMoveValueable(dis.magnitude)) {
            return ArrivedDestination();
        }
        this.Control_BeginMove(vec0, true);
        return false;
    }

    //等待..
    public void WaitToGoOnAutoMove() {
        // A fresh timer is made per call; the auto path resumes 1000 ms later.
        m_bWaitToGoOn = true;
        m_waitToGoOnTimer = new CTimer_OutOnce();
        m_waitToGoOnTimer.StartTimer();
    }
    void OnWaitToGoOnAutoMove() {
        // Polled each Update; the timer is dropped after firing.
        if (m_bWaitToGoOn && m_waitToGoOnTimer.TimeOut(1000)) {
            m_waitToGoOnTimer = null;
            m_bWaitToGoOn = false;
            CMyPlayerAutoPath.GoOn();
        }
    }
    /// <summary>
    /// 追人
    /// </summary>
    /// <param name="target"></param>
    void FollowTarget(CUnit target) {
        // Clearing the stick makes the chase look like automatic movement, so later checks treat
        // it as such.
        m_bFollow = true;
        m_fFollowCount = 0f;
        m_fFollowCount2 = 0f;
        this.m_inputMoveDir = Vector3.zero;
        // The move goes to where the target stood when the chase began; OnFollowTarget only checks
        // progress and does not send new moves.
        this.Control_BeginMove(target.GetPosition(), true);
    }
    void OnFollowTarget(float deltaTime) {
        m_fFollowCount += deltaTime;
        if (m_fFollowCount > 0.05f) {
            m_fFollowCount = 0f;

            // The chase ends, and the target is dropped, if the player stopped moving, the target
            // is gone, dead or not an enemy, no skill is highlighted, or new move input arrived.
            if (!IsState_move() || m_target == null || m_activeSkill == null || m_bNextMove || 
                !GameApi.IsEnemy(this, m_target) || m_target.IsDead()) {
                StopFollow();
                this.ClearTarget();
                return;
            }

            Vector3 vec = m_target.GetPosition_xz();
            float dis = Vector3.Distance(GetPosition_xz(), vec);
            // In reach of the highlighted skill, the chase ends without a stop move and the skill
            // is buffered again; OnControl then stops movement and casts.
            if (dis < m_activeSkill.GetDistance() + m_target.GetVolumeRadius()) {
                m_bFollow = false;
                Control_SkillEx(m_activeSkill);
                return;
            }
        }

        m_fFollowCount2 += deltaTime;
        // Every 0.15 s, a blocked path to the target ends the chase.
        if (m_fFollowCount2 > 0.15f) {
            m_fFollowCount2 = 0f;

            if (m_target != null) {
                if (!FindMapPath.Inst().IsPathNoBlock(GetPosition_xz(), m_target.GetPosition_xz())) {
                    StopFollow();
                    this.ClearTarget();
                    return;
                }
            }
        }
    }
    void StopFollow() {
        // Only an active chase is stopped. A stop move is sent when still moving and no stick
        // input would take over.
        if (m_bFollow) {
            m_bFollow = false;
            if (m_activeSkill != null) {
                TheSkillActivation(m_activeSkill, false);
            }
            if (IsState_move()) {
                if (m_inputMoveDir == Vector3.zero) {
                    this.Control_BeginMove(GetPosition(), true);
                }
            }
            return;
        }
    }

    /// <summary>
    /// 被攻击
    /// </summary>
    /// <param name="attacker"></param>
    public void BeAttacked(CUnit attacker) {
        // In auto-battle during a chase, an attacker nearer than the chased target makes the chase
        // drop, so the next tick can pick the nearest enemy.
        if (IsGuaJi()) {//如果是挂机状态..追人要有更科学的追法...
            if (m_bFollow) {
                if (m_target != null) {
                    if (m_target.m_iUnitID != attacker.m_iUnitID) {
                        Vector3 vec = GetPosition_xz();
                        float oldDis = Vector3.Distance(vec, m_target.GetPosition_xz());
                        float newDis = Vector3.Distance(vec, attacker.GetPosition_xz());

                        // Example: chased target at 12, attacker at 4, so the chase is dropped.
                        if (oldDis > newDis) {
                            StopFollow();
                            this.ClearTarget();
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// 遭到攻击
    /// </summary>
    /// <param name="target"></param>
    public void OnAttacked(CUnit target) {
        // An attacker becomes the target only when nothing is selected and no chase is running.
        if (m_target == null && !m_bFollow) {
            OnChooseTarget(target);
        }
    }

    ////// 挂机
    //开启
    public void Control_GuaJi() {
        // Turning auto-battle on clears the direction arrow, counts as first control and hides the
        // rescue option.
        if (IsGuaJi()) {
            return;
        }
        m_bGuaJi = true;
        m_fGuaJiCount = 0f;

        //界面上的显示
        CSkillBar.Inst().SetGuajiImage(true);

        CFubenDirection.Inst().SetDirection(CFubenDirection.FUBEN_DIRECTION.DIR_NULL);
        //第一次控制
        this.FisrtControl();

        if (IsGuaJiCantMove() && GameGlobal.g_main != null) {
            GameGlobal.g_main.CloseJoystick();
        }
        CloseCanTreat();
    }
    //关闭
    public void Control_CancelGuaJi() {
        if (!m_bGuaJi) {
            return;
        }
        
        //挂机状态关闭挂机 复活播放总列表的时候..这种情况不允许关闭挂机
        if (GameGlobal.g_userData.m_iMapID == (int)EMapType.Map_AlwaysEnd) {
            // Auto-battle cannot be cancelled on the Map_AlwaysEnd map.
            return;
        }

        if (m_bGuaJi) {
            //清理上次的移动协议
            m_myControl.ClearUserLastMove();
        }
        m_bGuaJi = false;
        // Stopping auto-pathing also sends a stop move if still moving.
        Control_autoMoveClose();

        //界面上的显示
        CSkillBar.Inst().SetGuajiImage(false);

        m_fFbDirectionCount = 0f;
        CFubenDirection.Inst().SetDirection(CFubenDirection.FUBEN_DIRECTION.DIR_NULL);


        if (GameGlobal.g_main != null) {
            GameGlobal.g_main.ShowJoystick();
        }
    }
    public bool IsGuaJi() {
        return m_bGuaJi;
    }
    //挂机的时间常量
    public void SetGuaJiTime( float fSapceTime = 0.25f ) {
        // Resetting the counter makes the new interval apply from now.
        m_fGuaJiSpaceTime = fSapceTime;
        m_fGuaJiCount = 0f;
    }
    void OnGuaJi( float deltaTime ) {
        // Auto-battle acts once every m_fGuaJiSpaceTime seconds, 0.25 by default.
        m_fGuaJiCount += deltaTime;
        if (m_fGuaJiCount < m_fGuaJiSpaceTime) {
            return;
        }
        m_fGuaJiCount = 0f;

        // Ticks are skipped when the state value is above 2 or a cast reply is pending.
        if (GetState() > 2u || m_bSendCastPause) {
            return;
        }

        if (!CanCastSkill() || m_bNextMove || m_inputMoveDir != Vector3.zero) {
            return;
        }
        // Without a target, the nearest live, reachable enemy within the map's search radius is
        // chosen and attacked at once.
        if (m_target == null) {

            //找最近的目标
            CUnit near = null;
            float dMax = m_maxAttackArea;
            if (GameMap.IsInMap_pvp()) {
                dMax = m_maxAttackArea_pvp;
            }
            else if (GameMap.IsInMap_publicFB() || GameMap.IsInMap_Guild() || GameMap.IsInMap_BJC()) {
                dMax = m_maxAttackArea_public;
            }

            Hashtable unitList = CUnitManager.Inst().GetUnitList();

            Vector3 pos1 = GetPosition_xz();
            bool bFindEnemy = false;
            foreach (CUnit thatUnit in unitList.Values) {
                if (GameApi.IsEnemy(this, thatUnit)) {
                    if (thatUnit.IsDead()) {
                        continue;
                    }
                    // bFindEnemy counts any live enemy, even unreachable or out of range, because
                    // it is set before the path and distance checks.
                    bFindEnemy = true;
                    if (!FindMapPath.Inst().IsPathNoBlock(pos1, thatUnit.GetPosition_xz())) {
                        continue;
                    }
                    float dis = Vector3.Distance(pos1, thatUnit.GetPosition_xz());
                    if (dis < dMax) {
                        dMax = dis;
                        near = thatUnit;
                    }
                }
            }

            bool bFind = false;
            if (near != null) {//找到并且可以到达
                OnChooseTarget(near);
                OnGuaJi_AutoSkill();
                bFind = true;
            }

            //如果到终点...自动寻路
            if (!bFind) {
                // With no usable enemy and standing still, the player walks toward the dungeon
                // end. If enemies exist, it goes once farther than 3 volume radii away; if none
                // exist, once farther than 15.
                if (IsState_stand()) {

                    //一直保持优先级最高
                    if (bFindEnemy) {//如果有怪物 ...到一定距离后自动寻路
                        Vector3 backPos = GameMap.GetFBEndPos(GameMap.GetMapID());
                        if (backPos != Vector3.zero && Vector3.Distance(pos1, new Vector3(backPos.x, 0f, backPos.z)) > GetVolumeRadius() * 3f) {
                            Control_autoMove(backPos);
                        }
                    }
                    else {//如果没有怪物..才检测副本完成率
                        //走向终点
                        Vector3 destPos = GameMap.GetFBEndPos(GameMap.GetMapID());
                        if (destPos != Vector3.zero && Vector3.Distance(pos1, new Vector3(destPos.x, 0f, destPos.z)) > m_maxAttackArea) {
                            Control_autoMove(destPos);
                        }
                    }
                }
            }
        }
        else {
            // A dead or no-longer-hostile target is dropped and replaced on a later tick.
            if (m_target.IsDead() || !GameApi.IsEnemy(this, m_target)) {
				ClearTarget();
            }
            //放技能
            else if (m_activeSkill == null) {
                // No highlighted skill means nothing is pending, so a new attack is started.
                m_iGuaJiErrorCount = 0;
                OnGuaJi_AutoSkill();
            }
            else {
                if (GetState() == (uint)ERsState.Move) {
                    m_iGuaJiErrorCount = 0;
                }
                else {
                    // A highlighted skill while not moving counts as stuck; the post-increment
                    // drops the target on the fifth such tick. At the 0.25 s default that is about
                    // 1.25 s.
                    if (m_iGuaJiErrorCount++ > 3) {
                        m_iGuaJiErrorCount = 0;
                        ClearTarget();
                    }
                }
            }
        }
    }
    void OnGuaJi_AutoSkill() {
        // With smart skills on, slots ONE to FOUR (0 if empty) go to CSkillAI.Cast; when it casts
        // nothing, or the option is off, the normal attack is used.
        if (m_bAutoSkill) {
            int skillAi1 = 0, skillAi2 = 0, skillAi3 = 0, skillAi4 = 0;
            if (m_skillBar_type_skill.ContainsKey(CSkillBar.ESKILL_TYPE.ONE)) {
                skillAi1 = (int)m_skillBar_type_skill[CSkillBar.ESKILL_TYPE.ONE];
            }
            if (m_skillBar_type_skill.ContainsKey(CSkillBar.ESKILL_TYPE.TWO)) {
                skillAi2 = (int)m_skillBar_type_skill[CSkillBar.ESKILL_TYPE.TWO];
            }
            if (m_skillBar_type_skill.ContainsKey(CSkillBar.ESKILL_TYPE.THREE)) {
                skillAi3 = (int)m_skillBar_type_skill[CSkillBar.ESKILL_TYPE.THREE];
            }
            if (m_skillBar_type_skill.ContainsKey(CSkillBar.ESKILL_TYPE.FOUR)) {
                skillAi4 = (int)m_skillBar_type_skill[CSkillBar.ESKILL_TYPE.FOUR];
            }
            bool bCast = CSkillAI.Cast(this, m_iWeaponType, skillAi1, skillAi2, skillAi3, skillAi4);
            if (bCast) {
                return;
            }
        }
        this.Control_Attack();
    }
    //挂机智能走位
    public void SetGuaJi_autoSkill(bool bOpen) {
        m_bAutoSkill = bOpen;
        CSkillBar.Inst().SetIsAuto(m_bAutoSkill);
    }
    public bool IsGuaJi_autoSkill() {
        return m_bAutoSkill;
    }
    public CSkill GetNormalSkill() {
        return m_normalAttackSkill;
    }
    /// <summary>
    /// Maps where stick input is ignored during auto-battle or auto-pathing, and where the joystick
    /// is hidden.
    /// </summary>
    bool IsGuaJiCantMove() {
        return  GameMap.IsInMap_move() || 
                GameMap.IsInMap_pvp() ||
               (GameMap.IsInMap_home() && CHomeManager.Inst().GetHomeState() == CHomeManager.HOME_STATE.NORMAL);
    }

    ////// 副本的方向指引
    //设置
    public void SetFbDirection(bool bOpen) {
        m_bFbDirection = bOpen;
    }
    void UpdateFBDirection(float deltaTime) {
        // Updates the dungeon arrow every 0.5 s; it is cleared with no controller, when dead,
        // within 15 units of the end, or when no path point is found.
        if (!m_bFbDirection) {
            return;
        }

        m_fFbDirectionCount += deltaTime;
        if (m_fFbDirectionCount < 0.5f) {
            return;
        }
        m_fFbDirectionCount = 0f;

        if (m_myControl == null || IsDead()) {
            CFubenDirection.Inst().SetDirection(CFubenDirection.FUBEN_DIRECTION.DIR_NULL);
            return;
        }

        Vector3 selfPos = GetPosition();

        Vector3 destPos = GameMap.GetFBEndPos(GameMap.GetMapID());
        if (Vector3.Distance(selfPos, destPos) < m_maxAttackArea) {
            CFubenDirection.Inst().SetDirection(CFubenDirection.FUBEN_DIRECTION.DIR_NULL);
            return;
        }

        destPos = CAutoMapPath.Inst().GetPosNearEndPos(selfPos, GameMap.GetFBEndPos(GameMap.GetMapID()) );
        if (destPos == Vector3.zero) {
            CFubenDirection.Inst().SetDirection(CFubenDirection.FUBEN_DIRECTION.DIR_NULL);
            return;
        }

        // The reference direction runs from the controller's position to the player; the target
        // direction runs to a path point near the end. Both are flattened to xz.
        Vector3 originDir = selfPos - m_myControl.transform.position;
        originDir.y = 0f;
        Vector3 towardDir = destPos - GetPosition();
        towardDir.y = 0f;

        // The sign of the cross product's up component makes the angle signed, with positive
        // angles on the right. Example: a target direction 90 degrees clockwise seen from above
        // gives +90 and DIR_RIGHT.
        int sign = (Vector3.Dot(Vector3.up, Vector3.Cross(originDir.normalized, towardDir.normalized)) < 0) ? -1 : 1;
        float dif = Vector3.Angle(originDir, towardDir) * sign;

        // Eight 45-degree sectors centered on 0, ±45, ±90, ±135 and 180 degrees. Exactly 22.5 goes
        // to RIGHT_UP and -22.5 to LEFT_UP.
        if (dif > -22.5 && dif < 22.5) {
            CFubenDirection.Inst().SetDirection(CFubenDirection.FUBEN_DIRECTION.DIR_UP);
        }
        else if (dif > 157.5f || dif < -157.5f) {
            CFubenDirection.Inst().SetDirection(CFubenDirection.FUBEN_DIRECTION.DIR_DOWN);
        }
        else if (dif >= 22.5f && dif <= 67.5f) {
            CFubenDirection.Inst().SetDirection(CFubenDirection.FUBEN_DIRECTION.DIR_RIGHT_UP);
        }
        else if (dif > 67.5f && dif < 112.5f) {
            CFubenDirection.Inst().SetDirection(CFubenDirection.FUBEN_DIRECTION.DIR_RIGHT);
        }
        else if (dif >= 112.5f && dif <= 157.5f) {
            CFubenDirection.Inst().SetDirection(CFubenDirection.FUBEN_DIRECTION.DIR_RIGHT_DOWN);
        }
        else if (dif <= -22.5f && dif >= -67.5f) {
            CFubenDirection.Inst().SetDirection(CFubenDirection.FUBEN_DIRECTION.DIR_LEFT_UP);
        }
        else if (dif < -67.5f && dif > -112.5f) {
            CFubenDirection.Inst().SetDirection(CFubenDirection.FUBEN_DIRECTION.DIR_LEFT);
        }
        else if (dif <= -112.5f && dif >= -157.5f) {
            CFubenDirection.Inst().SetDirection(CFubenDirection.FUBEN_DIRECTION.DIR_LEFT_DOWN);
        }
        else {
            CFubenDirection.Inst().SetDirection(CFubenDirection.FUBEN_DIRECTION.DIR_NULL);
        }
    }

    ////////  治疗逻辑
    public void TreatPlayer() {
        // Treating is not started while already treating or in auto-battle; a candidate that can
        // no longer be treated is dropped with a prompt.
        if (m_bTreating || IsGuaJi()) {
            return;
        }
        if (m_canTreatPlayer == null) {
            return;
        }
        if (!m_canTreatPlayer.CanBeTreating()) {
            CSystemPrompt.Inst().ShowPrompt(CSystemPrompt.EPROMPT_TYPE.PROMPT_TYPE_COMMON, PingyingToChinese.GetGameLanguage("treatTooFay"));
            CloseCanTreat();
            return;
        }
        SetTreating(true, m_canTreatPlayer.m_iUnitID);
    }
    public override void SetTreating(bool bTreat, int targetID = 0) {
        // Starting needs a standing or moving state and an existing unit. Movement, input,
        // highlight, chase and target are cleared, the patient is selected, and a request packet
        // is sent.
        if (bTreat) {
            if (m_bTreating) {
                return;
            }
            if (GetState() != (uint)ERsState.Stand && GetState() != (uint)ERsState.Move) {
                return;
            }
            CUnit unit = CUnitManager.Inst().GetCUnit(targetID);
            if (unit == null) {
                return;
            }
            if (GetState() == (uint)ERsState.Move) {
                StopMove();
            }
            ClearControl();
            if (m_activeSkill != null) {
                TheSkillActivation(m_activeSkill, false);
            }
            StopFollow();
            ClearTarget();

            OnChooseTarget(unit);

            CSystemPrompt.Inst().ShowPrompt(CSystemPrompt.EPROMPT_TYPE.PROMPT_TYPE_COMMON, PingyingToChinese.GetGameLanguage("beginTreat"));
            MsgPacket send = new MsgPacket();
            send.SetCmd(PUBLIC_AGREEMENT.CS_CLIENT_TO_GAME_PLAYERTREATPlAYER);
            send.Push('I', GameGlobal.g_userData._userID);
            send.Push('i', targetID);
            GameGlobal.SendMsg(send);
        }
        else {
            // Stopping before the 9.9 s completion shows the interrupt prompt; completion from
            // OnTreating does not.
            if (m_bTreating && m_fTreatingCount < 9.9f) {
                CSystemPrompt.Inst().ShowPrompt(CSystemPrompt.EPROMPT_TYPE.PROMPT_TYPE_COMMON, PingyingToChinese.GetGameLanguage("treatStop"));
            }
        }

        // Runs for every stop, and for starts that passed the checks; the shared timer then
        // restarts from 0.
        base.SetTreating(bTreat, targetID);
        m_fTreatingCount = 0f;
    }
    void OnTreating(float deltaTime) {
        // After 9.9 s of treating, completion is sent and treating stops.
        m_fTreatingCount += deltaTime;
        if (m_fTreatingCount < 9.9f) {
            return;
        }
        MsgPacket send = new MsgPacket();
        send.SetCmd(PUBLIC_AGREEMENT.CS_CLIENT_TO_GAME_PLAYERTREATOK);
        send.Push('I', GameGlobal.g_userData._userID);
        send.Push('i', m_iTreatTarget);
        GameGlobal.SendMsg(send);
        SetTreating(false);
    }
    void OnTreatCheck(float deltaTime) {
        // Polls every 0.3 s and shows the rescue button while the candidate can still be treated.
        m_fTreatingCount += deltaTime;
        if (m_fTreatingCount < 0.3f) {
            return;
        }
        m_fTreatingCount = 0f;

        if (m_canTreatPlayer == null) {
            return;
        }
        if (IsDead() || !m_canTreatPlayer.CanBeTreating()) {
            CloseCanTreat();
            return;
        }

        CSkillBar.Inst().SetIsShowRescue(true);
    }

    public void SetOtherPlayerCanTreat(CPlayer player, bool bCan) {
        // The player cannot be its own candidate. Removal applies only when the given player is
        // the current candidate.
        if (bCan) {
            if (player.m_iUnitID == m_iUnitID) {
                return;
            }
            m_canTreatPlayer = player;
        }
        else {
            if (m_canTreatPlayer != null && m_canTreatPlayer.m_iUnitID == player.m_iUnitID) {
                CloseCanTreat();
            }
        }
    }
    void CloseCanTreat() {
        m_canTreatPlayer = null;
        CSkillBar.Inst().SetIsShowRescue(false);
    }

    ////// 主玩家独占的buff检测和显示方法
    public override void AddDeBuff(int unitID, int skillID, int lessTime) {
        base.AddDeBuff(unitID, skillID, lessTime);
        CMyPlayerInfo.Inst().AddBuff(CSkillConfig.GetSkillEffectBuffType(skillID));
    }
    public override void DelDeBuff(int unitID, int skillID) {
        base.DelDeBuff(unitID, skillID);

        //技能中是否还存在..可能有其他人放出的技能一样
        foreach (CBuffInfo info in this._debuffList.Values) {
            // The icon stays while another debuff from the same skill remains, for example one
            // cast by a second unit.
            if (info._skid == skillID) {
                return;
            }
        }
        CMyPlayerInfo.Inst().DeleBuff(CSkillConfig.GetSkillEffectBuffType(skillID));
    }
    override public void ClearAllBuff() {
        // The UI is cleared before the base clears the debuff data.
        CMyPlayerInfo.Inst().ClearBuff();
        base.ClearAllBuff();
    }

    //目标的Buff逻辑..和自己的有点不同
    void OnTargetBuffShow(CUnit target) {
        // Unlike the player's own list, the target head shows only debuffs this player applied.
        if (target == null) {
            return;
        }
        CTargetHead.Inst().ClearBuff();
        if (target._debuffList == null) {
            return;
        }

        foreach (CBuffInfo info in target._debuffList.Values) {
            if (info._unitID == this.m_iUnitID) {
                CTargetHead.Inst().AddBuff(CSkillConfig.GetSkillEffectBuffType(info._skid));
            }
        }
    }
}
