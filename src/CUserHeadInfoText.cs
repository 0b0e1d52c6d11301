/*
 * Drives one head label: its name and guild texts, an animated title badge, its camera-facing
 * rotation and its distance-based scale. ReceiveInfo fills it from a CUserHeadInfoManager.UnitInfo
 * and stacks the visible rows. After that the manager calls Update each frame and SetPosition as
 * the unit moves. The badge plays a sprite sequence paced by a CTimer. The class also serves as
 * the comparer the manager passes to Sort, ordering labels by m_fDistance.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class CUserHeadInfoText : System.Collections.Generic.IComparer<CUserHeadInfoText>
{
    private const int MAX_FREE_TIME = 60;

    //默认距离
    private const float NORMAL_DISRANCE = 7.2f;
    //最小值和最小控制大小
    private const float MIN_SIZE = 0.1f;
    private const float MAX_SIZE = 1f;

    /// <summary>
    /// DELTA_Y lifts the label above the supplied unit position; SPACE_Y is the vertical gap
    /// between stacked rows.
    /// </summary>
    private const float DELTA_Y = 0.1f;
    private const float SPACE_Y = 0.3f;

    public Transform m_transBindHeadInfoText;

    private Text m_textGuildName;

    private Text m_textUserName;

    /// <summary>
    /// Id of the followed unit; 0 marks a closed label, and Update then does nothing.
    /// </summary>
    public int m_iFollowTargetId;
    private string m_sGuildName = string.Empty;
    private string m_sUserName = string.Empty;

    private GameObject m_designationBind;

    private Image DesignationImage;

    /// <summary>
    /// Frames of the title animation; frame 0 is never shown, because playback cycles through
    /// indices 1 to Length-1.
    /// </summary>
    private Sprite[] m_designationSprites;

    private int m_designationIndex;

    private CTimer m_designationTimer;

    private int m_iDesignationID;

    private bool m_bIsShowDesignation;

    private const int DESIGNATION_UPDATE_TIME = 200;

    /// <summary>
    /// Camera distance from the last UpdateSize call, read by Compare.
    /// </summary>
    public float m_fDistance;

    public CUserHeadInfoManager.UNIT_TYPE m_unitType;


    /// <summary>
    /// Parameterless form used by the manager only as the comparer instance for Sort; its display
    /// fields stay unset.
    /// </summary>
    public CUserHeadInfoText()
    {


    }

    /// <summary>
    /// Expects child objects named GuildName, UserName and Designation, the last one containing
    /// DesignationImage.
    /// </summary>
    public CUserHeadInfoText(Transform go)
    {
        m_transBindHeadInfoText = go;

        m_textGuildName = go.transform.FindChild("GuildName").GetComponent<Text>();
        if (m_textGuildName == null)
        {
            Debug.Log("加载GuildName失败");
        }

        m_textUserName = go.transform.FindChild("UserName").GetComponent<Text>();
        if (m_textUserName == null)
        {
            Debug.Log("加载UserName失败");
        }

        m_designationBind = go.transform.FindChild("Designation").gameObject;
        if (m_designationBind == null)
        {
            Debug.Log("加载称号挂载对象失败Designation");
        }

        DesignationImage = CUiApi.FindImage("DesignationImage", this.m_designationBind.transform);
    }

    /// <summary>
    /// Empty name or guild rows are hidden and remembered as empty so UpdatePos skips them. A guild
    /// such as Foo is shown as &lt;Foo&gt;, and both rows take the unit's colour.
    /// </summary>
    public void ReceiveInfo(CUserHeadInfoManager.UnitInfo unit)
    {

        if (unit.m_sName == string.Empty)
        {
            m_textUserName.gameObject.SetActive(false);
            m_sUserName = string.Empty;
        }
        else
        {
            m_textUserName.gameObject.SetActive(true);
            m_textUserName.text = unit.m_sName;
            m_textUserName.color = unit.m_Color;
            m_sUserName = unit.m_sName;
        }

        if (unit.m_sGuildName == string.Empty)
        {
            m_textGuildName.gameObject.SetActive(false);
            m_sGuildName = string.Empty;
        }
        else
        {
            m_textGuildName.gameObject.SetActive(true);
            m_textGuildName.text = "<";
            m_textGuildName.text += unit.m_sGuildName;
            m_textGuildName.text += ">";
            m_textGuildName.color = unit.m_Color;
            m_sGuildName = unit.m_sGuildName;
        }

        UpdateDesignation(unit.m_iDesignationId);
        UpdatePos();

        // Position, follow id and type are set before the initial scale below, so the scale is
        // measured from the new position.
        m_transBindHeadInfoText.position = unit.m_vInitPos + Vector3.up * DELTA_Y;
        m_iFollowTargetId = unit.m_iUnitId;
        m_unitType = unit.m_type;
        if (Camera.main != null)
        {
            UpdateSize(Camera.main.transform);
        }

        m_transBindHeadInfoText.gameObject.SetActive(true);
    }

    public void UpdateUnitType(CUserHeadInfoManager.UNIT_TYPE uType, Color cl)
    {
        this.m_unitType = uType;

        m_textUserName.color = cl;
        m_textGuildName.color = cl;
    }

    /// <summary>
    /// Stacks only the rows in use, upward from the label origin. With name, guild and badge all
    /// present they sit at 0, 0.3 and 0.6; with no name, the guild drops to 0.
    /// </summary>
    private void UpdatePos()
    {
        int index = 0;
        if (m_sUserName != string.Empty)
        {
            m_textUserName.transform.localPosition = Vector3.up * SPACE_Y*(index++);
        }

        if (m_sGuildName != string.Empty)
        {
            m_textGuildName.transform.localPosition = Vector3.up * SPACE_Y * (index++);
        }

        if (m_bIsShowDesignation)
        {
            m_designationBind.transform.localPosition = Vector3.up * SPACE_Y * (index++);
        }
    }

    //关闭称号
    private void CloseDesignation()
    {
        this.DesignationImage.sprite = null;
        this.DesignationImage.gameObject.SetActive(false);
        this.m_designationSprites = null;
        this.m_designationIndex = 0;
    }


    /// <summary>
    /// Id 0 hides the badge row. For the same id as before, the sprites are not reloaded; the row
    /// is shown again and the rows restacked.
    /// </summary>
    public void UpdateDesignation(int designationId)
    {
        if (designationId == 0)
        {
            m_designationBind.SetActive(false);
           m_bIsShowDesignation = false;

            return;
        }

        // Sprites reload only when the id changes; a failed load hides the badge row, clears
        // m_bIsShowDesignation and forgets the id so the next call loads it again.
        if(m_iDesignationID!= designationId)
        {
            m_iDesignationID = designationId;

            CloseDesignation();

            if (!LoadDesignation())
            {
                m_iDesignationID = 0;
                m_bIsShowDesignation = false;
                m_designationBind.SetActive(false);
                return;
            }
        }

        m_bIsShowDesignation = true;
        m_designationBind.SetActive(true);
        UpdatePos();
    }

    /// <summary>
    /// Needs at least two sprites because frame 1 is shown first. The timer is created once and
    /// restarted on every successful load.
    /// </summary>
    private bool LoadDesignation()
    {
        this.m_designationSprites = GameGlobal.g_res.Load_DesignationSprites(m_iDesignationID);
        if (this.m_designationSprites == null || this.m_designationSprites.Length < 2)
        {
            Debug.Log("加载成就图片失败");
            return false;
        }

        this.DesignationImage.sprite = this.m_designationSprites[1];
        this.DesignationImage.gameObject.SetActive(true);
        this.m_designationIndex = 1;
        if (this.m_designationTimer == null)
        {
            this.m_designationTimer = new CTimer();
        }
        this.m_designationTimer.StartTimer();
        return true;
    }

    /// <summary>
    /// Clearing the id makes later Update calls return at once.
    /// </summary>
    public void Close()
    {
        if (m_transBindHeadInfoText != null)
        {
            GameObject.Destroy(m_transBindHeadInfoText.gameObject);
        }

        m_iFollowTargetId = 0;
    }

    /// <summary>
    /// Copying the camera rotation keeps the label parallel to the view plane.
    /// </summary>
    public void Update(Transform tCamera)
    {
        if (m_iFollowTargetId == 0)
        {
            return;
        }

        UpdateSize(tCamera);

        if (m_transBindHeadInfoText!= null)
        {
            m_transBindHeadInfoText.rotation = tCamera.rotation;
        }

        if (m_bIsShowDesignation)
        {
            UpdateDesignation();
        }

    }

    /// <summary>
    /// Advances one frame every DESIGNATION_UPDATE_TIME ms. The index wraps before it is
    /// incremented, so with 4 sprites the sequence is 1, 2, 3, 1, 2, 3.
    /// </summary>
    private void UpdateDesignation()
    {
        if (this.m_designationTimer.GetTime_ms() < DESIGNATION_UPDATE_TIME)
        {
            return;
        }

        if (this.m_designationIndex >= this.m_designationSprites.Length - 1)
        {
            this.m_designationIndex = 0;
        }

        this.DesignationImage.sprite = this.m_designationSprites[++this.m_designationIndex];
        this.m_designationTimer.StartTimer();
    }


    public void SetPosition(Vector3 tarPos)
    {
        m_transBindHeadInfoText.position = tarPos + Vector3.up*DELTA_Y;
    }

    /// <summary>
    /// 当开关打开时更新大小
    /// </summary>
    private void UpdateSize(Transform tCamera)
    {
        // Scale works out to distance divided by NORMAL_DISRANCE, clamped to 0.1..1. At 3.6 units
        // the label is half size, below 0.72 it stays at 0.1, and from 7.2 outward it is full
        // size, so labels shrink as the camera comes closer.
        m_fDistance = Vector3.Distance(tCamera.position, m_transBindHeadInfoText.position);

        float delta = (NORMAL_DISRANCE - m_fDistance) / NORMAL_DISRANCE;

        {
            float size = 1-delta ;
            size = Mathf.Clamp(size, MIN_SIZE, MAX_SIZE);
            m_transBindHeadInfoText.localScale = new Vector3(size, size, 1);
        }
    }

    //IComparer  接口成员
    public int Compare(CUserHeadInfoText x, CUserHeadInfoText y)
    {
        // Returns only the sign of the distance difference, giving nearest-first order.
        float delta = x.m_fDistance - y.m_fDistance;

        if (delta == 0)
        {
            return 0;
        }

        if (delta < 0)
        {
            delta = -1;
        }

        if (delta >0)
        {
            delta = 1;
        }

        return (int)delta;
    }

    /// <summary>
    /// Two labels are equal when they follow the same unit id.
    /// </summary>
    public override bool Equals(object obj)
    {
        CUserHeadInfoText info = obj as CUserHeadInfoText;

        if (info == null)
        {
            return false;
        }
        else
        {
            return info.m_iFollowTargetId == m_iFollowTargetId;
        }
    }

    public override int GetHashCode()
    {
        return base.GetHashCode();
    }


}
