/*
 * Drives one pooled HUD damage or healing number through a one-second on-screen animation.
 * ReceiveInfo resets the timers, activates and recolours the bound object, and then TreatInfo or
 * DamageInfo picks a motion routine. One of the InitInfo overloads seeds that routine's state, and
 * the routine is stored in m_ShowMethod. Update, called once per frame from outside, runs the
 * stored routine until the show timer goes negative. DeleteHandle then hides the object and hands
 * it back to CDamageHudText through Recover. The screen-space-camera flag and the UI camera are
 * static, so SetPosCulMode configures every instance at once.
 */
using UnityEngine;
using UnityEngine.UI;

///
///伤害字体特效 负责单个物体在单次显示时在屏幕上的逻辑行为
/// 
public class CDamageShowEffect
{
    public delegate void ShowMethod();

    #region  Constance define
    const float CRIT_MIN_SIZE_OTHER = 0.6f;
    const float CRIT_MIN_SIZE_SELF = 0.5f;

    /// <summary>
    /// Extra upward lift in screen pixels, added when the arc, close, self and crit routines place
    /// the text.
    /// </summary>
    const int SHOW_DELTA_Y = 20;

    /// <summary>
    /// Damping for the local player's own non-crit arc: vertical speed is taken at 35% and sideways
    /// drift at 50%.
    /// </summary>
    const float MOVE_ZOOM_Y = 0.35f;
    const float MOVE_ZOOM_X = 0.5f;

    /// <summary>
    /// Reference resolution. ReceiveInfo divides the real screen size by these to get the scale
    /// factors applied to pixel speeds and limits; for example 1920x1080 gives about 1.41 on both
    /// axes.
    /// </summary>
    const float MAX_SCREEN_WIDTH = 1360;
    const float MAX_SCREEN_HEIGHT = 768;
    /// <summary>
    /// Pixels, scaled by height, kept free below the top edge when the anchor of other units'
    /// numbers is clamped.
    /// </summary>
    const float SCREEN_DELTA_Y = 150;

    /// <summary>
    /// Lifetime of one showing in seconds. The alpha fade removes 1 per second, so a routine that
    /// fades from its first frame is near transparent when the number is recovered.
    /// </summary>
    const float m_fShowTime = 1f;
    const float m_fCritFontScaleDownVelocity = 20f;
    const float m_fCritMoveYSpeed = 100f;
    const float m_fNorMoveXVelocity = 125;
    /// <summary>
    /// Arc motion: the text starts rising at 400 px/s and that speed falls by 650 px/s each second.
    /// At scale 1 it peaks near 0.62 s about 123 px up and ends about 75 px above its start after 1
    /// s.
    /// </summary>
    const float m_fNorInitMoveY = 400;
    const float m_fNorDeltaMoveDownY = 650;
    const float m_fDOTMoveSpeed = 100;
    /// <summary>
    /// Seconds without reuse after which Update queues the effect on CDamageHudText.m_DestroyList.
    /// </summary>
    const float m_fFreeTime = 60;

    float m_fScreenWidthScale = 1f;
    float m_fScreenHeightScale = 1f;

    //近战近距离
    const short CLOSE_POS_INIT_SPEED_X = 1000;
    /// <summary>
    /// Starting pixel speeds for the close path: 1000 sideways and 450 up. The accelerations are
    /// applied per second in stages 1 and 2, and the second one also becomes both speeds when stage
    /// 2 begins.
    /// </summary>
    const short CLOSE_POS_INIT_SPEED_Y = 450;
    const short CLOSE_POS_INIT_ACCELERATION_1 = -1;
    const short CLOSE_POS_INIT_ACCELERATION_2 = 1;

    /// <summary>
    /// The close path grows its scale at 4 per second, so from 0.1 it passes 0.6 after about 0.125
    /// s. CLOSE_SCALE_ACCELERATION_2 times 4 is also the shrink acceleration of both crit routines.
    /// </summary>
    const float CLOSE_SCALE_INIT_SPEED_1 = 4;
    const float CLOSE_SCALE_INIT_SPEED_2 = -0.5f;
    const float CLOSE_SCALE_ACCELERATION_1 = -1f;
    const float CLOSE_SCALE_ACCELERATION_2 = 20f;

    /// <summary>
    /// Scale thresholds that end close stages 0, 1 and 2.
    /// </summary>
    const float CLOSE_STAGE_SCALE_1 = 0.6f;
    const float CLOSE_STAGE_SCALE_2 = 0.7f;
    const float CLOSE_STAGE_SCALE_3 = 0.65f;

    Vector3 CLOSE_INIT_SCALE = new Vector3(0.1f, 0.1f, 1f);
    //远战近距离
    const float LONG_SCALE_INIT_SPEED_1 = 12;
    const float LONG_SCALE_INIT_SPEED_2 = -1;
    const float LONG_SCALE_ACCELERATION = 20f;

    const float LONG_MAX_SCALE = 1.2f;
    const float LONG_CHANGE_SCALE = 0.7f;
    const float LONG_FINAL_SCALE = 0.7f;

    Vector3 LONG_INIT_SCALE = new Vector3(0.4f, 0.4f, 1f);

    #endregion
    static bool m_beScreenSpaceCamera = false;
    private ShowMethod m_ShowMethod = null;
    //绑定到的HUD物件
    public GameObject m_gBindGameObject = null;
    /// <summary>
    /// Its meaning depends on the routine. For the local player it is a screen point fixed at hit
    /// time. For others it stays a world position that is converted with Camera.main each frame, so
    /// their numbers follow the target while the camera moves.
    /// </summary>
    Vector3 m_vShowPosAtScreen = Vector3.zero;

    //当前剩余时间
    public float m_fShowTimer = m_fShowTime;
    /// <summary>
    /// Crit scales shrink from these toward CRIT_MIN_SIZE_* with an acceleration of 80 per second².
    /// At that rate 2.1 reaches 0.6 after about 0.19 s, and 1.4 reaches 0.5 after 0.15 s.
    /// </summary>
    Vector3 m_vCritInitFontSize = new Vector3(2.1f, 2.1f, 1f);
    Vector3 m_vCritInitFontSize_Self = new Vector3(1.4f, 1.4f, 1f);
    float m_fCritCurFontScaleVelocity = 0f;
    float m_fCritDeltaMoveY = 0f;
    /// <summary>
    /// Horizontal sign for the arc and close paths: 1 drifts right, -1 drifts left.
    /// </summary>
    public int m_iNorDirection = 1;
    /// <summary>
    /// Arc and close offset. For the local player it starts at the screen point and is an absolute
    /// position. For others it starts at zero and is an offset added to the target's screen point.
    /// </summary>
    Vector3 m_vNorMoveDir = Vector3.zero;
    float m_fNorDeltaMoveY = 0f;
    /// <summary>
    /// Also the starting scale for plain arcs and healing numbers.
    /// </summary>
    Vector3 m_vDOTInitFontSize = new Vector3(0.55f, 0.55f, 1f);
    float m_fDOTDeltaY = 0f;

    Color m_colorAD = new Color32(255, 255, 255, 255);
    Color m_colorIce = new Color32(0, 186, 255, 255);
    Color m_colorPoison = new Color32(17, 109, 38, 255);
    Color m_colorFire = new Color32(255, 78, 0, 255);
    Color m_colorCable = new Color32(255, 247, 114, 255);
    Color m_colorTreat = new Color32(58, 255, 81, 255);
    Color m_colorSelf = Color.red;

    Text m_DamageLabel = null;
    Image m_ImgDamageIcon = null;
    //当前物件是否不可见
    public bool m_bInvisible = true;
    ///
    ///当前显示是否使用自己的显示规格，否则为他人规格
    ///
    bool m_bIsMySelf = false;
    ///
    ///自由时间，超过这个时间，无论当前物件显示时长是多少，再下次点击攻击时都被会回收，避免节约时使用修改系统时间带来的bug
    /// 

    float m_fFreeTimer = 0f;




    /// 
    /// 构造函数 给自身控制的物件赋值 避免之后在update中find 浪费效率。
    /// 
    /// <param name="go"></param>

    short m_sMoveSpeedX = CLOSE_POS_INIT_SPEED_X;
    /// <summary>
    /// Per-showing state of the close and ranged paths, reset by the four-argument InitInfo.
    /// m_bScaleStage counts from 0 to 3, and stage 3 only fades.
    /// </summary>
    short m_sMoveSpeedY = CLOSE_POS_INIT_SPEED_Y;
    float m_sScaleSpeed = CLOSE_SCALE_INIT_SPEED_1;
    sbyte m_bScaleStage = 0;

    /// <summary>
    /// The Image is taken from the root object itself, so scaling m_ImgDamageIcon.transform scales
    /// the whole number, label included. The ranged and close routines read the same transform
    /// through m_gBindGameObject.
    /// </summary>
    public CDamageShowEffect(GameObject go)
    {
        m_gBindGameObject = go;
        m_DamageLabel = go.GetComponentInChildren<Text>();
        m_ImgDamageIcon = go.GetComponent<Image>();

        m_fShowTimer = m_fShowTime;
        m_bInvisible = false;

    }

    static Camera uiCamera = null;
    /// <summary>
    /// Sets static state for all instances. ScreenSpaceCamera switches on camera conversion and
    /// stores cam; any other mode changes nothing.
    /// </summary>
    public static void SetPosCulMode(RenderMode mode, Camera cam)
    {
        if (mode == RenderMode.ScreenSpaceCamera)
        {
            m_beScreenSpaceCamera = true;
            if (cam == null)
            {
                Debug.Log("传入的UI摄像机对象错误！");
                return;
            }
            uiCamera = cam;
        }
    }

    /// <summary>
    /// Overlay canvases place UI by screen pixels, so the point is used as it is. With a camera
    /// canvas, z is zeroed and the point is projected through the stored UI camera.
    /// </summary>
    Vector3 TransScreenToWorldPoint(Vector3 pos)
    {
        if (!m_beScreenSpaceCamera)
        {
            return pos;
        }
        pos.z = 0f;
        return uiCamera.ScreenToWorldPoint(pos);
    }

    /// 
    /// 治疗信息
    /// 
    public void TreatInfo(Vector3 targetPos, bool isCrit)
    {
        // Healing ignores isCrit for its motion: both sides use the small rising DOT style, while
        // ReceiveInfo still toggles the crit icon.
        m_DamageLabel.color = m_colorTreat;
        m_ImgDamageIcon.sprite = CDamageHudText.Inst().m_ImgCritGreen;

        if (m_bIsMySelf)
        {
            // Converted once, so the local player's healing number stays where the hit happened on
            // screen rather than tracking the target.
            m_vShowPosAtScreen = Camera.main.WorldToScreenPoint(targetPos);
            InitInfo(m_vDOTInitFontSize);
            m_ShowMethod = ShowMethod_DOT_Self;
        }
        else
        {
            m_vShowPosAtScreen = targetPos;
            InitInfo(m_vDOTInitFontSize);
            m_ShowMethod = ShowMethod_DOT_Other;
        }
    }

    public void DamageInfo(Vector3 targetPos, bool isCrit, int attackerUnitType = 0)
    {
        if (m_bIsMySelf)
        {
            // The local player's damage is always red with the red crit sprite, overriding the
            // colour ReceiveInfo picked by damage type.
            m_DamageLabel.color = m_colorSelf;
            m_ImgDamageIcon.sprite = CDamageHudText.Inst().m_ImgCritRed;

            m_vShowPosAtScreen = Camera.main.WorldToScreenPoint(targetPos);
            if (!isCrit)
            {
                InitInfo(m_vDOTInitFontSize, m_fNorInitMoveY);
                m_ShowMethod = ShowMethod_Self;
            }
            else
            {
                InitInfo(m_vCritInitFontSize_Self);
                m_ShowMethod = ShowMethod_Crit_Self;
            }
        }
        else
        {
            m_vShowPosAtScreen = targetPos;
            if (!isCrit)
            {
                // Attacker type 8 takes the plain arc without consulting the weapon check below.
                if (attackerUnitType == 8)
                {
                    FixPosWhenTooHigh(ref m_vShowPosAtScreen);
                    InitInfo(m_vDOTInitFontSize, m_fNorInitMoveY);
                    m_ShowMethod = ShowMethod_Other;
                }
                else
                {
                    // The close and ranged paths depend on the local player's worn weapon, not on
                    // the attacker. With no weapon, or an item type outside 0 to 3, the plain arc
                    // path is used.
                    CWeapon weapon = CUserItemData.Inst().GetWearWeapon();
                    if (weapon != null)
                    {
                        if (weapon.GetItemType() == 2 || weapon.GetItemType() == 3)  //衡量近远战武器
                        {
                            // Ranged path: the world anchor is capped 30 px lower than the
                            // default, and the object is placed once, 70 px above it. Other_Long
                            // then only scales and fades, so this number does not follow the
                            // target.
                            FixPosWhenTooHigh(ref m_vShowPosAtScreen, -30);
                            InitInfo(LONG_INIT_SCALE, 0, 0, LONG_SCALE_INIT_SPEED_1);
                            m_ShowMethod = ShowMethod_Other_Long;
                            m_gBindGameObject.transform.position = TransScreenToWorldPoint(Camera.main.WorldToScreenPoint(m_vShowPosAtScreen) + Vector3.up * 70f);
                        }
                        else if (weapon.GetItemType() == 1 || weapon.GetItemType() == 0)
                        {
                            // Close path: the cap sits 40 px lower, and the number starts tiny and
                            // flies sideways in the m_iNorDirection direction while it grows.
                            FixPosWhenTooHigh(ref m_vShowPosAtScreen, -40);
                            InitInfo(CLOSE_INIT_SCALE, CLOSE_POS_INIT_SPEED_Y, CLOSE_POS_INIT_SPEED_X, CLOSE_SCALE_INIT_SPEED_1);
                            m_ShowMethod = ShowMethod_Other_Close;
                        }
                        else
                        {
                            FixPosWhenTooHigh(ref m_vShowPosAtScreen);
                            InitInfo(m_vDOTInitFontSize, m_fNorInitMoveY);
                            m_ShowMethod = ShowMethod_Other;
                        }
                    }
                    else
                    {
                        FixPosWhenTooHigh(ref m_vShowPosAtScreen);
                        InitInfo(m_vDOTInitFontSize, m_fNorInitMoveY);
                        m_ShowMethod = ShowMethod_Other;
                    }
                }
            }
            else
            {
                // Crits for others skip the height cap and the weapon check, because Crit_Other
                // clamps its own anchor every frame.
                InitInfo(m_vCritInitFontSize);
                m_ShowMethod = ShowMethod_Crit_Other;
            }
        }
        m_ImgDamageIcon.enabled = isCrit;
    }
    /// <summary>
    /// Caps a world position so its screen height stays below (668 + offsetDis) pixels times the
    /// height scale, converting back at the same depth. On a 1080 px screen the default cap is 668
    /// × 1.406 ≈ 939 px, and the close path's cap is 628 × 1.406 ≈ 883 px.
    /// </summary>
    void FixPosWhenTooHigh(ref Vector3 targetPos, int offsetDis = 0)
    {
        Vector3 tmp = Camera.main.WorldToScreenPoint(targetPos);
        if (tmp.y >= (668 + offsetDis) * m_fScreenHeightScale)
        {
            tmp.y = (668 + offsetDis) * m_fScreenHeightScale;
            targetPos = Camera.main.ScreenToWorldPoint(tmp);
        }
    }

    ///
    /// 初始化字体信息并且显示（初始化） 同时根据需要分配显示回能（闪退、滑入...）
    /// 
    ///


    // 目前根据反向的敌我信息 受击者    信息：伤力值，是否暴击，类型（伤害光暗蚀 治疗 够成的影响 dot）
    public void ReceiveInfo(Vector3 targetPos, string damage, bool _isMySelf, int damageType, int effectType, int attackerUnitType = 0)
    {
        // If the label, object or icon is missing, the call does nothing: nothing is shown and no
        // timers are reset.
        if (m_DamageLabel == null || m_gBindGameObject == null || m_ImgDamageIcon == null)
        {
            return;
        }
        // Recomputed on every call, so a resized window takes effect at the next number.
        m_fScreenHeightScale = Screen.height / MAX_SCREEN_HEIGHT;
        m_fScreenWidthScale = Screen.width / MAX_SCREEN_WIDTH;

        m_bIsMySelf = _isMySelf;

        // 不手动创建对象，直接通过获取已有值 并且以 SetActive 方式来查找 用过的和没用过的 并且循环利用，并不执行实际的删除或创建操作实现性能优化
        m_fFreeTimer = 0f;
        m_fShowTimer = m_fShowTime;
        // SetAsLastSibling draws the newest number above earlier ones under the same parent.
        m_gBindGameObject.SetActive(true);
        m_gBindGameObject.transform.SetAsLastSibling();
        m_bInvisible = false;

        m_DamageLabel.text = damage;
        // An effectType of 1 marks a crit. A damageType of 100 means healing, 0 to 4 pick a colour
        // and crit sprite, and other values keep the label's current colour.
        bool isCrit = effectType == 1 ? true : false;
        if (damageType == 100)
        {
            TreatInfo(targetPos, isCrit);
        }
        else
        {
            switch (damageType)
            {
                case 0:
                    // These colours have full alpha, which undoes the fade left over from the
                    // previous showing.
                    m_DamageLabel.color = m_colorAD;
                    m_ImgDamageIcon.sprite = CDamageHudText.Inst().m_ImgCritYellow;
                    break;
                case 1:
                    m_DamageLabel.color = m_colorFire;
                    m_ImgDamageIcon.sprite = CDamageHudText.Inst().m_ImgCritBlue;
                    break;
                case 2:
                    m_DamageLabel.color = m_colorIce;
                    m_ImgDamageIcon.sprite = CDamageHudText.Inst().m_ImgCritBlue;
                    break;
                case 3:
                    m_DamageLabel.color = m_colorPoison;
                    m_ImgDamageIcon.sprite = CDamageHudText.Inst().m_ImgCritBlue;
                    break;
                case 4:
                    m_DamageLabel.color = m_colorCable;
                    m_ImgDamageIcon.sprite = CDamageHudText.Inst().m_ImgCritBlue;
                    break;
                default:
                    break;
            }

            DamageInfo(targetPos, isCrit, attackerUnitType);
        }
        //设置暴击表示的可见性
        m_ImgDamageIcon.enabled = isCrit;
    }

    ///
    /// 初始化传入信息并且关联ICON
    /// 
    void InitInfo(Vector3 fontScale, float moveYSpeed)
    {
        // For the arc routines. Self arcs move in absolute screen pixels, while others add this
        // offset to the target's projected point each frame.
        m_vNorMoveDir = m_bIsMySelf ? m_vShowPosAtScreen : Vector3.zero;
        m_ImgDamageIcon.transform.localScale = fontScale;
        m_fNorDeltaMoveY = moveYSpeed;
    }

    /// <summary>
    /// The same origin rule applies here. It also loads the close or ranged pixel and scale speeds
    /// and restarts the stage machine at 0.
    /// </summary>
    void InitInfo(Vector3 fontScale, short moveYSpeed, short moveXSpeed, float scaleSpeed)
    {
        m_vNorMoveDir = m_bIsMySelf ? m_vShowPosAtScreen : Vector3.zero;
        m_ImgDamageIcon.transform.localScale = fontScale;
        m_sMoveSpeedY = moveYSpeed;
        m_sMoveSpeedX = moveXSpeed;
        m_sScaleSpeed = scaleSpeed;
        m_bScaleStage = 0;
    }

    /// <summary>
    /// For the crit and DOT routines: crits start with zero scale velocity and zero lift, and DOT
    /// starts with no rise. m_vNorMoveDir is left as it is because neither routine uses it.
    /// </summary>
    void InitInfo(Vector3 fontScale)
    {
        m_fCritCurFontScaleVelocity = 0;
        m_ImgDamageIcon.transform.localScale = fontScale;
        m_fCritDeltaMoveY = 0;
        m_fDOTDeltaY = 0;
    }

    void ShowMethod_Other()
    {
        if (m_gBindGameObject == null)
        {
            return;
        }
        // Integrates the falling vertical speed into the offset, then reduces that speed. The
        // speed goes negative after about 0.62 s, so the text turns back down.
        m_vNorMoveDir.y += Time.deltaTime * m_fNorDeltaMoveY * m_fScreenHeightScale;
        m_fNorDeltaMoveY = m_fNorDeltaMoveY - Time.deltaTime * m_fNorDeltaMoveDownY;
        m_vNorMoveDir.x = m_vNorMoveDir.x + Time.deltaTime * m_fNorMoveXVelocity * m_iNorDirection * m_fScreenWidthScale;
        Vector3 tmp = Camera.main.WorldToScreenPoint(m_vShowPosAtScreen);
        // The target's screen point is held at least SCREEN_DELTA_Y scaled pixels below the top,
        // before the arc offset is added.
        if (tmp.y > Screen.height - SCREEN_DELTA_Y * m_fScreenHeightScale)
        {
            tmp.y = Screen.height - SCREEN_DELTA_Y * m_fScreenHeightScale;
        }
        tmp = tmp + m_vNorMoveDir;
        m_gBindGameObject.transform.position = TransScreenToWorldPoint(tmp + Vector3.up * SHOW_DELTA_Y);
        ColorAlphaSlowDown();
    }

    void ShowMethod_Other_Long()
    {
        if (m_gBindGameObject == null)
        {
            return;
        }

        // Stage 0 grows from 0.4 past 1.2 in about 0.07 s, and stage 1 shrinks below 0.7 at the
        // same rate. Stage 2 restarts at -1 and accelerates by 20 per second², so the number dips
        // briefly and climbs back past 0.7 about 0.1 s later.
        if (m_bScaleStage == 0)
        {
            float scale = m_gBindGameObject.transform.localScale.x;
            scale += Time.deltaTime * m_sScaleSpeed;
            m_gBindGameObject.transform.localScale = new Vector3(scale, scale, 1);
            if (scale > LONG_MAX_SCALE)
            {
                m_bScaleStage = 1;
            }
        }
        else if (m_bScaleStage == 1)
        {
            float scale = m_gBindGameObject.transform.localScale.x;
            scale -= Time.deltaTime * m_sScaleSpeed;

            m_gBindGameObject.transform.localScale = new Vector3(scale, scale, 1);
            if (scale < LONG_CHANGE_SCALE)
            {
                m_bScaleStage = 2;
                m_sScaleSpeed = LONG_SCALE_INIT_SPEED_2;
            }
        }
        else if (m_bScaleStage == 2)
        {
            float scale = m_gBindGameObject.transform.localScale.x;
            m_sScaleSpeed += Time.deltaTime * LONG_SCALE_ACCELERATION;
            scale += Time.deltaTime * m_sScaleSpeed;

            m_gBindGameObject.transform.localScale = new Vector3(scale, scale, 1);
            
            if (scale > LONG_FINAL_SCALE)
            {
                m_bScaleStage = 3;
            }
        }
        else
        {
            // Fading begins only at stage 3, so this number fades for less than the full second.
            ColorAlphaSlowDown();
        }
    }

    void ShowMethod_Other_Close()
    {
        if (m_gBindGameObject == null)
        {
            return;
        }
        

        if (m_bScaleStage == 0)
        {
            // Stage 0 moves fast (1000 px/s sideways, 450 px/s up at scale 1) while it grows,
            // covering about 125 px sideways before the scale passes 0.6.
            m_vNorMoveDir.y += Time.deltaTime * m_sMoveSpeedY * m_fScreenHeightScale;
            m_vNorMoveDir.x += Time.deltaTime * m_sMoveSpeedX * m_iNorDirection * m_fScreenWidthScale;
            Vector3 tmp = Camera.main.WorldToScreenPoint(m_vShowPosAtScreen);
            tmp = tmp + m_vNorMoveDir;
            m_gBindGameObject.transform.position = TransScreenToWorldPoint(tmp + Vector3.up * SHOW_DELTA_Y);

            float scale = m_gBindGameObject.transform.localScale.x;
            scale += Time.deltaTime * m_sScaleSpeed;
            m_gBindGameObject.transform.localScale = new Vector3(scale, scale, 1);

            if (scale > CLOSE_STAGE_SCALE_1)
            {
                m_bScaleStage = 1;
            }
        }
        else if (m_bScaleStage == 1)
        {
            m_sMoveSpeedY += (short)(Time.deltaTime * CLOSE_POS_INIT_ACCELERATION_1);
            m_sMoveSpeedX += (short)(Time.deltaTime * CLOSE_POS_INIT_ACCELERATION_1);
            // Stage 1 keeps moving while the scale speed slowly drops. Going from 0.6 to 0.7 at
            // about 4 per second takes roughly 0.025 s.
            m_sScaleSpeed += Time.deltaTime * CLOSE_SCALE_ACCELERATION_1;
            m_vNorMoveDir.y += Time.deltaTime * m_sMoveSpeedY * m_fScreenHeightScale;
            m_vNorMoveDir.x += Time.deltaTime * m_sMoveSpeedX * m_iNorDirection * m_fScreenWidthScale;
            Vector3 tmp = Camera.main.WorldToScreenPoint(m_vShowPosAtScreen);
            tmp = tmp + m_vNorMoveDir;
            m_gBindGameObject.transform.position = TransScreenToWorldPoint(tmp + Vector3.up * SHOW_DELTA_Y);

            float scale = m_gBindGameObject.transform.localScale.x;
            scale += Time.deltaTime * m_sScaleSpeed;
            m_gBindGameObject.transform.localScale = new Vector3(scale, scale, 1);
            
            if (scale > CLOSE_STAGE_SCALE_2)
            {
                m_bScaleStage = 2;
                m_sScaleSpeed = CLOSE_SCALE_INIT_SPEED_2;
                // Stage 2 nearly freezes the motion: both pixel speeds become 1, and the scale
                // starts shrinking at 0.5 per second.
                m_sMoveSpeedX = m_sMoveSpeedY = CLOSE_POS_INIT_ACCELERATION_2;
            }
        }
        else if (m_bScaleStage == 2)
        {
            m_sMoveSpeedY += (short)(Time.deltaTime * CLOSE_POS_INIT_ACCELERATION_2);
            m_sMoveSpeedX += (short)(Time.deltaTime * CLOSE_POS_INIT_ACCELERATION_2);
            m_sScaleSpeed += Time.deltaTime * CLOSE_SCALE_ACCELERATION_1;
            m_vNorMoveDir.y += Time.deltaTime * m_sMoveSpeedY * m_fScreenHeightScale;
            m_vNorMoveDir.x += Time.deltaTime * m_sMoveSpeedX * m_iNorDirection * m_fScreenWidthScale;
            Vector3 tmp = Camera.main.WorldToScreenPoint(m_vShowPosAtScreen);
            tmp = tmp + m_vNorMoveDir;
            m_gBindGameObject.transform.position = TransScreenToWorldPoint(tmp + Vector3.up * SHOW_DELTA_Y);

            float scale = m_gBindGameObject.transform.localScale.x;
            scale += Time.deltaTime * m_sScaleSpeed;
            m_gBindGameObject.transform.localScale = new Vector3(scale, scale, 1);
            
            // Below 0.65, about 0.1 s later, the number stops and only fades.
            if (scale < CLOSE_STAGE_SCALE_3)
            {
                m_bScaleStage = 3;
            }
        }
        else
        {
            ColorAlphaSlowDown();
        }
    }

    void ShowMethod_Self()
    {
        if (m_gBindGameObject == null)
        {
            return;
        }
        // The self arc works in absolute screen pixels fixed at hit time. With the damping, at
        // scale 1 it rises about 26 px and drifts about 62 px over 1 s.
        m_vNorMoveDir.y += Time.deltaTime * m_fNorDeltaMoveY * MOVE_ZOOM_Y * m_fScreenHeightScale;
        m_fNorDeltaMoveY = m_fNorDeltaMoveY - Time.deltaTime * m_fNorDeltaMoveDownY;
        m_vNorMoveDir.x = m_vNorMoveDir.x + Time.deltaTime * m_fNorMoveXVelocity * MOVE_ZOOM_X * m_iNorDirection * m_fScreenWidthScale;
        m_gBindGameObject.transform.position = TransScreenToWorldPoint(m_vNorMoveDir + Vector3.up * SHOW_DELTA_Y);

        ColorAlphaSlowDown();
    }

    void ShowMethod_Crit_Self()
    {
        if (m_gBindGameObject == null)
        {
            return;
        }
        // Shrink phase: the scale velocity drops by 80 per second². The clamp lands the scale
        // exactly on CRIT_MIN_SIZE_SELF, and that is what ends this branch.
        if (m_ImgDamageIcon.transform.localScale.x > CRIT_MIN_SIZE_SELF)
        {
            float scale = m_ImgDamageIcon.transform.localScale.x;
            m_fCritCurFontScaleVelocity = m_fCritCurFontScaleVelocity - Time.deltaTime * CLOSE_SCALE_ACCELERATION_2 * 4;
            scale = scale + Time.deltaTime * m_fCritCurFontScaleVelocity;
            scale = Mathf.Clamp(scale, CRIT_MIN_SIZE_SELF, m_vCritInitFontSize_Self.x);
            m_ImgDamageIcon.transform.localScale = new Vector3(scale, scale, 1);
        }
        else
        {
            // Here the value is a per-frame step, not a running total, because it is added
            // straight into the screen position below. The number rises at 100 px per second at
            // scale 1.
            m_fCritDeltaMoveY = Time.deltaTime * m_fCritMoveYSpeed * m_fScreenHeightScale;
            if (m_DamageLabel != null)
            {
                ColorAlphaSlowDown();
            }
        }
        m_vShowPosAtScreen.y += m_fCritDeltaMoveY;
        m_gBindGameObject.transform.position = TransScreenToWorldPoint(m_vShowPosAtScreen + Vector3.up * SHOW_DELTA_Y);
    }

    void ShowMethod_Crit_Other()
    {
        if (m_gBindGameObject == null)
        {
            return;
        }
        if (m_ImgDamageIcon.transform.localScale.x > CRIT_MIN_SIZE_OTHER)
        {
            float scale = m_ImgDamageIcon.transform.localScale.x;
            m_fCritCurFontScaleVelocity = m_fCritCurFontScaleVelocity - Time.deltaTime * CLOSE_SCALE_ACCELERATION_2 * 4;
            scale = scale + Time.deltaTime * m_fCritCurFontScaleVelocity;
            scale = Mathf.Clamp(scale, CRIT_MIN_SIZE_OTHER, m_vCritInitFontSize.x);
            m_ImgDamageIcon.transform.localScale = new Vector3(scale, scale, 1);
        }
        else
        {
            // Here it is a running offset, because the anchor is recomputed from the world
            // position each frame.
            m_fCritDeltaMoveY = m_fCritDeltaMoveY + Time.deltaTime * m_fCritMoveYSpeed * m_fScreenHeightScale;
            if (m_DamageLabel != null)
            {
                ColorAlphaSlowDown();
            }
        }
        // Vector2 drops the screen depth, so the point passed on has z 0.
        Vector2 tmp = Camera.main.WorldToScreenPoint(m_vShowPosAtScreen);
        if (tmp.y > Screen.height - SCREEN_DELTA_Y * m_fScreenHeightScale)
        {
            tmp.y = Screen.height - SCREEN_DELTA_Y * m_fScreenHeightScale;
        }
        tmp.y += m_fCritDeltaMoveY + SHOW_DELTA_Y;
        m_gBindGameObject.transform.position = TransScreenToWorldPoint(tmp);
    }

    void ShowMethod_DOT_Self()
    {
        if (m_gBindGameObject == null)
        {
            return;
        }
        // Rises at 100 px per second from the fixed screen point, with no SHOW_DELTA_Y lift.
        m_vShowPosAtScreen.y = m_vShowPosAtScreen.y + Time.deltaTime * m_fDOTMoveSpeed * m_fScreenHeightScale;
        m_gBindGameObject.transform.position = TransScreenToWorldPoint(m_vShowPosAtScreen);
        ColorAlphaSlowDown();
    }

    void ShowMethod_DOT_Other()
    {
        if (m_gBindGameObject == null)
        {
            return;
        }
        // The rise builds up as an offset on the clamped projected anchor, so healing and DOT
        // numbers for others follow the target as it moves.
        m_fDOTDeltaY = m_fDOTDeltaY + Time.deltaTime * m_fDOTMoveSpeed*m_fScreenHeightScale;
        Vector3 tmp = Camera.main.WorldToScreenPoint(m_vShowPosAtScreen);
        if (tmp.y > Screen.height - SCREEN_DELTA_Y * m_fScreenHeightScale)
        {
            tmp.y = Screen.height - SCREEN_DELTA_Y * m_fScreenHeightScale;
        }
        tmp.y = tmp.y + m_fDOTDeltaY;
        m_gBindGameObject.transform.position = TransScreenToWorldPoint(tmp);
        ColorAlphaSlowDown();
    }

    void ColorAlphaSlowDown()
    {
        var color = m_DamageLabel.color;
        // Alpha drops by 1 per second, so a routine that fades for the whole 1 s showing ends near
        // 0.
        color.a = color.a - Time.deltaTime;
        m_DamageLabel.color = color;
    }

    void DeleteHandle()
    {
        // An inactive object means this showing was already handed back. Update keeps calling here
        // while the timer stays negative, and this check makes Recover run once per showing.
        if (m_gBindGameObject == null || !m_gBindGameObject.activeSelf )
        {
            return;
        }
        m_gBindGameObject.SetActive(false);
        m_ShowMethod = null;
        CDamageHudText.Inst().Recover(this);
    }

    public void Update()
    {
        // The free timer runs even while the number is invisible, and only ReceiveInfo resets it.
        // Past 60 s, Update adds this effect to CDamageHudText.m_DestroyList.
        m_fFreeTimer += Time.deltaTime;
        if (m_fFreeTimer > m_fFreeTime)
        {
            CDamageHudText.Inst().m_DestroyList.Add(this);
        }
        if (m_bInvisible)
        {
            return;
        }

        m_fShowTimer -= Time.deltaTime;

        // The routine runs while zero or more seconds remain. The first frame that drives the
        // timer negative hides and recovers the object.
        if (m_fShowTimer >= 0)
        {
            if (m_ShowMethod != null)
            {
                m_ShowMethod();
            }
        }
        else
        {
            DeleteHandle();
        }
    }
}
