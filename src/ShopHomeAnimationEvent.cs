/*
 * Relays four page animation calls to the same-named CShopHome methods, each ignored unless
 * m_bIsEvent is set on this instance.
 */
using UnityEngine;

public class ShopHomeAnimationEvent : MonoBehaviour
{
    /// <summary>
    /// Defaults to false, so an instance forwards nothing until the flag is enabled.
    /// </summary>
    public bool m_bIsEvent = false;
    public void UpSetPageContent()
    {
        if (!m_bIsEvent)
        {
            return;
        }
        CShopHome.Inst().UpSetPageContent();
    }

    public void DownSetPageContent()
    {
        if (!m_bIsEvent)
        {
            return;
        }
        CShopHome.Inst().DownSetPageContent();
    }

    public void UpPlayEnd()
    {
        if (!m_bIsEvent)
        {
            return;
        }
        CShopHome.Inst().UpPlayEnd();
    }

    public void DownPlayEnd()
    {
        if (!m_bIsEvent)
        {
            return;
        }
        CShopHome.Inst().DownPlayEnd();
    }
}
