/*
 * Shows popups for gained items and money. CGainItemManager queues each gain and shows at most one
 * per half second on a pooled CGainItemEffect, which slides down, fades and then hides itself.
 * Hidden effects are reused, and one left idle for a minute asks the manager to destroy it; that
 * happens only while the pool holds more than five. The manager's Update drives the queue, the
 * destruction and every effect's own Update, so it must run each frame for anything to move.
 * CFubenOver_SetOrder reorders its transform among its siblings.
 */
#region

using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

#endregion

public class CFubenOver_SetOrder : MonoBehaviour
{
    public void SetGoToBackOrder()
    {
        // Moves this object one place earlier among its siblings, so it draws under the one it
        // passed.
        transform.SetSiblingIndex(transform.GetSiblingIndex() - 1);
    }

    public void SetGoToFrontOrder()
    {
        // The last sibling draws on top of the others under the same parent.
        transform.SetAsLastSibling();
    }
}

#region 新获取物品的处理

public class CGainItemEffect
{
    /// <summary>
    /// An effect shows for 3 seconds and starts fading after 1; once hidden, it may sit idle for 60
    /// seconds before asking to be destroyed.
    /// </summary>
    private const float LIFE_TIME = 3f;
    private const float FREE_TIME = 60f;
    private const float FADE_OUT_TIME = 1f;
    /// <summary>
    /// Downward speed per second before scaling. Alpha falls 0.5 per second, so between 1 s and 3 s
    /// an opaque icon reaches 0 just as it hides.
    /// </summary>
    private readonly float mMoveDownSpeed = 100f;
    private readonly float mColorFadeSpeed = 0.5f;
    public Transform mBindTargetTrans;
    private Image mIcon;
    private Text mLabel;
    private float mFreeTimer;
    /// <summary>
    /// True while the effect is hidden and free for reuse; the manager clears it when the effect is
    /// reused.
    /// </summary>
    public bool IsDisengaged;
    private float mLifeTimer;

    public CGainItemEffect(Transform trans)
    {
        mBindTargetTrans = trans;
        mIcon = mBindTargetTrans.GetComponentInChildren<Image>();
        mLabel = mBindTargetTrans.GetComponentInChildren<Text>();
    }

    /*处理显示*/

    private static float m_fScale = 1;
    private Color _imgColor = Color.black;
    private Color _LableColor = Color.black;
    private void MoveEffect()
    {
        if (mBindTargetTrans == null)
            return;
        var vPos = mBindTargetTrans.transform.position;
        // Movement is multiplied by m_fScale, which SetScale sets according to the canvas mode.
        vPos.y -= mMoveDownSpeed * Time.deltaTime * m_fScale;
        mBindTargetTrans.position = vPos;

        if (mLifeTimer > FADE_OUT_TIME)
        {
            _imgColor = mIcon.color;
            _LableColor = mLabel.color;
            _imgColor.a -= Time.deltaTime * mColorFadeSpeed;
            _LableColor.a -= Time.deltaTime * mColorFadeSpeed;
            mIcon.color = _imgColor;
            mLabel.color = _LableColor;
        }
    }

    /* 逻辑重置*/
    private void Recover()
    {
        // Marked free before the null check, so the pool can reuse it even without a transform.
        IsDisengaged = true;

        if (mBindTargetTrans == null)
            return;
        mBindTargetTrans.gameObject.SetActive(false);
    }

    public void Update()
    {
        if (IsDisengaged)
        {
            // Idle time counts only while the effect is free; reuse resets it through ResetTimer.
            mFreeTimer += Time.deltaTime;
            if (mFreeTimer > FREE_TIME)
                //很久未使用
            {
                // This only queues a destroy request; the manager decides later and may keep the
                // effect.
                CGainItemManager.Inst().DestroyFreeObj(this);
            }
            return;
        }

        mLifeTimer += Time.deltaTime;
        if (mLifeTimer < LIFE_TIME)
        {
            MoveEffect();
        }
        else
        {
            Recover();
        }
    }

    private bool IsLifeTimeOver()
    {
        return (mLifeTimer > LIFE_TIME);
    }


    public void ActiveUIObj(string name, int quality, Sprite icon)
    {
        if (mBindTargetTrans == null)
            return;
        mBindTargetTrans.gameObject.SetActive(true);
        // Puts the popup above other popups already showing.
        mBindTargetTrans.SetAsLastSibling();
        ResetTimer();
        ResetChildComponent(name, quality, icon);
        ResetLocalPosition();
    }

    private void ResetTimer()
    {
        mLifeTimer = 0;
        mFreeTimer = 0;
    }

    private void ResetChildComponent(string name, int quality, Sprite icon)
    {
        if (name != null && mLabel != null)
        {
            // Label color follows the item quality, and the icon is reset to opaque white, undoing
            // any earlier fade.
            mLabel.color = GameApi.GetWareQualityColor(quality);
            mIcon.color = new Color(1f, 1f, 1f, 1f);
            mLabel.text = name;
        }
        if (icon != null && mLabel != null)
        {
            mIcon.enabled = true;
            mIcon.color = new Color(1f, 1f, 1f, 1f);
            mIcon.sprite = icon;
        }
        else if (mBindTargetTrans != null)
        {
            // Without an icon, the first child Image is disabled so an old sprite does not show.
            mBindTargetTrans.GetComponentInChildren<Image>().enabled = false;
        }
    }

    private void ResetLocalPosition()
    {
        if (mBindTargetTrans == null)
            return;
        // Every popup restarts from the same local position before sliding down.
        mBindTargetTrans.localPosition = new Vector3(200, 0, 0);
    }

    public static void SetScale(bool beScreenSpaceCamera)
    {
        if (beScreenSpaceCamera)
        {
            // A fixed small scale is used with a screen-space camera canvas; otherwise speed grows
            // with screen height against 768, so 1080 pixels gives about 1.41.
            m_fScale = 0.0026f;
        }
        else
        {
            m_fScale = (float)Screen.height / (float)768;
        }
    }
}

#endregion

#region 新获取物品
/// <summary>
/// gainitem  新的物品获取方式,下路可关闭
/// 所有方面的显示调用 ，都调用。
/// </summary>
public class CGainItemManager : CUIObject
{
    #region Public 子类

    private class ItemData
    {
        public string name;
        public int quality;
        public int nums;
        public Sprite icon;
        public bool IsMoney;

    }

    #endregion

    #region Msg

    #endregion

    #region 私有数据

    /// <summary>
    /// Minimum gap between two popups; Handle resets the timer only when it actually shows one.
    /// </summary>
    private const float HANDLE_INTERVAL = 0.5f;

    //新的显示效果  数据
    private List<CGainItemEffect> mAvailableItemList = new List<CGainItemEffect>();
    /// <summary>
    /// Gains waiting to be shown, oldest first.
    /// </summary>
    private List<ItemData> m_pPendingItemList = new List<ItemData>();
    /// <summary>
    /// Effects that asked to be destroyed; emptied at the end of the destruction step in Update.
    /// </summary>
    private List<CGainItemEffect> mDesItemList = new List<CGainItemEffect>();

    private GameObject mItemPrefab;

    private float m_fHandleInterval;

    #endregion

    #region Get/Set func

    #endregion

    #region 逻辑处理

    public static CGainItemManager Inst()
    {
        if (self == null)
        {
            self = new CGainItemManager();
        }
        return self;
    }
    public CGainItemManager()
    {
        m_sObjectName = "gainitemwindow";
        m_iConstOrder = 32704;
        m_iNoCoexistUi = false;
        m_iIsCloseNoCoexistUi = false;
        m_bIsDestroy = false;
    }

    private static CGainItemManager self = null;
    protected override bool IniElement()
    {
        // CreateNewObj returns null until this prefab has loaded.
        mItemPrefab = GameGlobal.g_res.Load_UIPerfab("gainitem_group") as GameObject;
        return base.IniElement();
    }

    public override void Show()
    {
        base.Show();
    }

    public override void Clear()
    {
        mAvailableItemList.Clear();
        m_pPendingItemList.Clear();
        base.Clear();
    }

    /*Add Logic, Handle将其处理*/
    public void Add(string name, int nums, bool IsMoney, int quality = 0, Sprite sprite = null)
    {
        var _itemData = new ItemData();
        _itemData.name = name;
        _itemData.nums = nums;
        _itemData.icon = sprite;
        _itemData.quality = quality;
        _itemData.IsMoney = IsMoney;
        this.m_pPendingItemList.Add(_itemData);
    }

    //Handle
    private void Handle(string name, int quality, int nums, Sprite sprite)
    {

        // While the window is hidden the item is dropped, because Update removes it from the queue
        // either way.
        if (!IsVisible())
            return;

        // A nonzero count is appended; for example, Sword with 3 becomes Sword×3.
        if (nums != 0)
            name = name + "×" + nums;
        m_TempItemEffect = GetAvailableObj();
        if ((m_TempItemEffect != null))
        {
            UseAvaliableObj(m_TempItemEffect, name, quality, sprite);
            m_fHandleInterval = 0;
        }
        else
        {
            Debug.Log("获取可用的对象出错");
        }
    }

    /// <summary>
    /// 使用找到的对象
    /// </summary>
    /// <param name="_itemEffect"></param>
    private void UseAvaliableObj(CGainItemEffect _itemEffect, string name, int quality, Sprite icon = null)
    {
        _itemEffect.IsDisengaged = false;
        _itemEffect.ActiveUIObj(name, quality, icon);
    }

    /// <summary>
    /// 获得可用的对象---已经在List 中的，未用对象。
    /// </summary>
    /// <returns></returns>
    private CGainItemEffect GetAvailableObj()
    {
        // Returns the first free pooled effect, or a new one if none is free.
        m_TempItemEffect_0 = FindFreeInList();
        if (m_TempItemEffect_0 == null)
        {
            m_TempItemEffect_0 = CreateNewObj();
        }
        return m_TempItemEffect_0;
    }

    /// <summary>
    /// 寻找当前集合中是否没有使用的
    /// </summary>
    /// <returns></returns>
    private CGainItemEffect FindFreeInList()
    {
        foreach (var _itemEffect in mAvailableItemList)
        {
            if (_itemEffect.IsDisengaged)
            {
                return _itemEffect;
            }
        }
        return null;
    }

    /// <summary>
    /// 创建新的对象
    /// </summary>
    private CGainItemEffect CreateNewObj()
    {
        if (mItemPrefab == null)
        {
            return null;
        }
        // New instances are parented under the window with unit scale, then added to the pool.
        var trans = (GameObject.Instantiate(mItemPrefab)).transform;
        trans.SetParent(this.windowObject.transform);
        trans.localScale = new Vector3(1, 1, 1);
        var _itemEffect = new CGainItemEffect(trans);
        mAvailableItemList.Add(_itemEffect);

        return _itemEffect;
    }

    /// <summary>
    /// 销毁 (如果不使用该UI)
    /// </summary>
    /// <param name="_itemEffect"></param>
    public void DestroyFreeObj(CGainItemEffect _itemEffect)
    {
        mDesItemList.Add(_itemEffect);
    }
    ItemData m_TempItemData;
    public void Update()
    {
        m_fHandleInterval += Time.deltaTime;
        // Takes one queued gain per interval, from the front of the queue.
        if (m_fHandleInterval > HANDLE_INTERVAL && m_pPendingItemList.Count > 0)
        {
            m_TempItemData = m_pPendingItemList[0];
            if (m_TempItemData != null)
            {
                if (m_TempItemData.IsMoney)
                    PlaySound.Play(PlaySound.SoundType.Ui_getMoney);
                else
                    PlaySound.Play(PlaySound.SoundType.Ui_getItem);

                Handle(m_TempItemData.name, m_TempItemData.quality, m_TempItemData.nums, m_TempItemData.icon);
            }
            m_pPendingItemList.Remove(m_TempItemData);

        }


        m_count = mDesItemList.Count;
        for (i = 0; i < m_count; i++)
        {
            // Destruction stops once the pool is down to five; eight pooled with four requests
            // destroys three. Requests not carried out are cleared below, but those effects keep
            // their expired idle timer and ask again next frame.
            if (mAvailableItemList.Count <= 5)
                break;
            CGainItemEffect itemEffect = mDesItemList[i];
            if (itemEffect != null && itemEffect.mBindTargetTrans != null)
            {
                GameObject.Destroy(itemEffect.mBindTargetTrans.gameObject);
            }
            mAvailableItemList.Remove(itemEffect);
        }
        mDesItemList.Clear();


        // Effects freeze while the window is hidden.
        if (!IsVisible())
        {
            return;
        }

        m_count = mAvailableItemList.Count;

        for (i = 0; i < m_count; i++)
        {
            CGainItemEffect itemEffect = mAvailableItemList[i];
            if (itemEffect != null)
                itemEffect.Update();
        }

    }

    /// <summary>
    /// Scratch fields shared across methods, including the counter i used by both loops in Update.
    /// </summary>
    CGainItemEffect m_TempItemEffect;
    CGainItemEffect m_TempItemEffect_0;
    int i;
    int m_count;


    #endregion

}
#endregion
