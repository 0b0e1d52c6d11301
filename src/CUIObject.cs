/*
 * Wraps one UI prefab window that is loaded on first Show and then kept alive, hidden by moving it
 * off-screen rather than deactivating it. Ini instantiates the prefab through GameGlobal.g_res,
 * registers its canvas with CUIManager and runs IniElement, and Show then applies the
 * mutual-exclusion rules and sorting order. Destroy frees the instance only when m_bIsDestroy is
 * true; otherwise the window stays cached across scene loads.
 */
using System;
using UnityEngine;

public class CUIObject
{
    protected GameObject windowObject;
    protected string m_sObjectName = string.Empty;
    protected bool m_bLoadImg = false;
    protected bool m_bEnabel = false;
    protected bool m_iNoCoexistUi = true;
    protected bool m_iIsCloseNoCoexistUi = true;
    protected int m_iConstOrder = 0;
    protected bool m_bIsDestroy = true;

    protected Vector3 vecHide = Vector3.zero;
    protected Vector3 vecLocal = new Vector3(2000, 0, 0);

    public CUIObject()
    { }

    public virtual void Show()
    {
        if (!Ini() || windowObject == null)
        {
            return;
        }

        #region 打开互斥UI CRole状态特殊处理

        // A zero constant order marks an ordinary window: an exclusive one closes whatever other
        // window is open, records itself as the open one and closes CRole, while a non-exclusive
        // one may still close the open window.
        if (m_iConstOrder == 0)
        {
            if (m_iNoCoexistUi)
            {
                if (false == CUIManager.Inst().IsSameOpenUi(this))
                {
                    CUIManager.Inst().CloseOpenUi();
                }

                CUIManager.Inst().SetOpenUi(this);

                if (CRole.Inst().IsVisible())
                {
                    CRole.Inst().Close();
                }
            }
            else if (m_iIsCloseNoCoexistUi)
            {
                CUIManager.Inst().CloseOpenUi();
            }
        }

        #endregion

        if (false == windowObject.activeSelf)
        {
            windowObject.SetActive(true);
        }
        else
        {
            // An already active window is one that Close moved away, so it is brought back to
            // vecHide, the origin, instead.
            windowObject.transform.localPosition = vecHide;
        }

        m_bEnabel = true;

        if (m_iConstOrder == 0)
        {
            // Ordinary windows take the manager's next show index, and fixed-order ones keep
            // m_iConstOrder.
            CUIManager.API_UGUI_ChangeOrder(windowObject, CUIManager.Inst().GetUiShowIndex());
        }
        else
        {
            CUIManager.API_UGUI_ChangeOrder(windowObject, m_iConstOrder);
        }
    }

    //隐藏对象
    public virtual void Close()
    {
        if (windowObject == null)
        {
            return;
        }

        m_bEnabel = false;
        // The object stays active, so only its position and m_bEnabel mark it closed, and
        // m_bEnabel is what IsVisible checks.
        windowObject.transform.localPosition = vecLocal;
    }

    //销毁对象
    public virtual void Destroy()
    {
        if (!IsIni())
        {
            return;
        }

        Close();

        #region 界面缓存

        // Cached windows stop here after Close, keeping their loaded instance for the next Ini.
        if (!m_bIsDestroy)
        {
            return;
        }

        #endregion

        m_bLoadImg = false;
        m_bEnabel = false;
        GameObject.DestroyImmediate(windowObject);
        windowObject = null;
    }

    protected virtual void Reset()
    {
    }


    public virtual void Clear()
    {
        m_bEnabel = false;
    }

    //对象是否显示
    public bool IsVisible()
    {
        if (windowObject != null && windowObject.activeSelf && m_bEnabel)
        {
            return true;
        }

        return false;
    }

    //已显示且没有点击元素为close按键
    public bool IsClickClose(string ClickUiTag)
    {
        if (IsVisible())
        {
            // True for any visible window unless the clicked tag is exactly CloseUI.
            if (ClickUiTag == string.Empty || ClickUiTag != "CloseUI")
            {
                return true;
            }
        }

        return false;
    }

    //加载UI元素对象
    protected virtual bool IniElement()
    {
        Reset();
        return true;
    }

    public bool Ini()
    {
        if (IsIni())
        {
            return true;
        }

        if (GameGlobal.g_res == null)
        {
            return false;
        }

        if (m_sObjectName == string.Empty)
        {
            Debug.Log("UI 对象名称为空!");

            return false;
        }

        UnityEngine.Object obj = GameGlobal.g_res.Load_UIPerfab(m_sObjectName);

        if (obj == null)
        {
            Debug.Log(m_sObjectName + ":UI 加载对象为空!");
            return false;
        }

        windowObject = GameObject.Instantiate(obj) as GameObject;

        // Cached windows survive scene loads, so Destroy can leave them in place.
        if (!m_bIsDestroy)
        {
            GameObject.DontDestroyOnLoad(windowObject);
        }

        CUIManager.Inst().AddCanvas(windowObject, m_iConstOrder);
            
        // A load counts as done only when IniElement returns true, and IsIni relies on this flag.
        m_bLoadImg = IniElement();
        m_bEnabel = true;

        return m_bLoadImg;
    }

    public bool IsIni()
    {
        if (windowObject != null && m_bLoadImg)
        {
            return true;
        }

        return false;
    }

    //获得UI元素对象
    public GameObject GetWindowObject()
    {
        return windowObject;
    }

    public string GetObjectName()
    {
        return m_sObjectName;
    }
        
    public virtual bool SetParent(GameObject parent)
    {
        if (parent == null || windowObject == null)
        {
            return false;
        }

        CUiApi.SetTransformProperty(windowObject, parent);

        return true;
    }
}
