/*
 * Drives one floating "+N" experience label bound to a UI Text object. ReceiveInfo colors, places
 * and shows the label, and the owner then calls Update every frame: while the show timer runs, the
 * label drifts up and fades, and once it expires the label is hidden. Type 0 attaches the label
 * under the head's experience anchor and maps its position through a static camera matrix shared
 * by all instances, which SetUICameraMatrix supplies. Type 1 shows only when GameMap.IsInMap_fb is
 * true. A separate idle timer marks the instance as deletable ten seconds after the last
 * ReceiveInfo.
 */
using UnityEngine;
using UnityEngine.UI;

public class CExpShowEffect
{
    private const float SHOW_TIME = 1.5f;
    private const float MAX_FREE_TIME = 10;

    private float m_fMoveUpSpeed = 20;
    /// <summary>
    /// Scale the label starts at each time it is shown; movement never changes it afterwards.
    /// </summary>
    private Vector3 m_vInitScale = new Vector3(0.5f, 0.5f, 1);
    private Color m_colorGreen = Color.green;
    private Color m_colorYellow = Color.yellow;

    public GameObject m_goBindTarget;
    private Text m_textExeLabel;

    public bool m_boolInvisible = true;
    public float m_fShowTimer;             //显示时间
    /// <summary>
    /// Reset by every ReceiveInfo and advanced by every Update, even while the label is hidden, so
    /// it measures time since the label was last used.
    /// </summary>
    private float m_fFreeTimer;             //闲置时常

    /// <summary>
    /// Set by Update once the idle timer passes MAX_FREE_TIME; ReceiveInfo sets it back to false.
    /// </summary>
    public bool m_bIsCanDestory;            //是否已经可以删除

    //转换成UI世界坐标相关
    private static Matrix4x4 m_uiCamMatrix;

    /// <summary>
    /// A null object leaves both fields null, so ReceiveInfo returns at once and never shows
    /// anything.
    /// </summary>
    public CExpShowEffect(GameObject go)
    {
        if(go == null)
        {
            return;
        }

        m_goBindTarget = go;
        m_textExeLabel = go.GetComponent<Text>();
    }

    public void ReceiveInfo(int type, int exeNum)
    {
        if(m_textExeLabel == null || m_goBindTarget == null)
        {
            return;
        }

        switch(type)
        {
            // Any type other than 0 or 1 skips the switch and shows the label with the color it
            // already had.
            case 0:
                m_textExeLabel.color = m_colorGreen;
                if (CHead.Inst().GetEXPPos() != null)
                {
                    m_goBindTarget.transform.SetParent(CHead.Inst().GetEXPPos());
                    m_goBindTarget.transform.position = new Vector3(m_goBindTarget.transform.position.x, m_goBindTarget.transform.position.y, 0);
                    // Zeroes z, then treats the position as a camera-space point and converts it
                    // with the matrix stored by SetUICameraMatrix.
                    m_goBindTarget.transform.position = m_uiCamMatrix * m_goBindTarget.transform.position;
                }                   
                else
                {
                    // Safe to call without a null check because the guard at the top of
                    // ReceiveInfo has already passed.
                    ReturnRightNow();
                    return;
                }
                break;
            case 1:
                if(GameMap.IsInMap_fb())
                {
                    m_textExeLabel.color = m_colorYellow;
                }
                else
                {
                    ReturnRightNow();
                    return;
                }
                break;
        }

        // For exeNum 35 the label reads "+35".
        m_textExeLabel.text = "+" + exeNum;
        m_fShowTimer = SHOW_TIME;
        m_fFreeTimer = 0;

        m_boolInvisible = false;
        m_bIsCanDestory = false;

        m_goBindTarget.transform.localPosition = Vector3.zero;
        m_goBindTarget.transform.localScale = m_vInitScale;
        m_goBindTarget.SetActive(true);

        // Moves the label to the end of its parent's children so it draws above its siblings.
        m_goBindTarget.transform.SetAsLastSibling();
    }

    /// <summary>
    /// Returns early once the object is inactive, so repeated calls from Update after expiry don't
    /// toggle it again.
    /// </summary>
    private void DeleteHandle()
    {
        if(m_goBindTarget == null || m_goBindTarget.activeSelf == false)
        {
            return;
        }

        m_goBindTarget.SetActive(false);
        m_boolInvisible = true;
    }

    private void ReturnRightNow()
    {
        m_goBindTarget.SetActive(false);
        m_boolInvisible = true;
    }

    private void MoveEffect_Up()
    {
        if(m_goBindTarget == null)
        {
            return;
        }

        // At 60 fps (deltaTime about 0.0167) each frame adds about 20 × 0.0167 × 0.0026 ≈ 0.00087
        // world units upward.
        m_goBindTarget.transform.position += Vector3.up * m_fMoveUpSpeed * Time.deltaTime * 0.0026f;
        Color col = m_textExeLabel.color;
        // Alpha drops 0.5 per second, so over the 1.5 s show time a fully opaque label fades to
        // about 0.25 before it is hidden.
        col.a -= Time.deltaTime * 0.5f;
        m_textExeLabel.color = col;
    }

    public void Update()
    {
        m_fFreeTimer += Time.deltaTime;
        if(m_fFreeTimer > MAX_FREE_TIME)
        {
            m_bIsCanDestory = true;
        }

        // Keeps counting down after expiry, so DeleteHandle runs on every later frame, and the
        // activeSelf guard keeps those calls harmless.
        m_fShowTimer -= Time.deltaTime;
        if (m_fShowTimer > 0)
        {
            MoveEffect_Up();
        }
        else
        {
            DeleteHandle();
        }      
    }

    //用来将3d世界地图窗口转换为ui画布的
    public static void SetUICameraMatrix(Camera cam)
    {
        if (cam == null)
        {
            return;
        }

        // Stored in a static field, so one call serves every instance until another camera
        // replaces it.
        m_uiCamMatrix = cam.cameraToWorldMatrix;
    }
}
