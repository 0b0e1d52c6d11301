/*
 * Drives a single shop window. IniElement binds six tab toggles, the currency labels, the action
 * buttons and five pooled ticker labels. Each toggle change goes through TabChange to
 * SetCenterGameObjectActive, which opens or stops one of the per-tab panel singletons and holds
 * the turned-off panel's Close in closeAction. GetShopData stores a callback and raises a center
 * mask; GetShopDataOk then runs the held Close, the callback and the flash-sale tab refresh, and
 * lowers the mask. Update forwards to the visible panel, polls the flash-sale window and scrolls
 * the ticker that SetRollText fills. Buy may go through a confirmation box, and BuySuccess
 * refreshes the active panel.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 商城界面
/// </summary>
public class CShop : CUIObject
{
	// 文字滚动相关参数
	private const float ROLL_TEXT_SPACE = 50f;				// 2个文字之间的间距
	/// <summary>
	/// Not a layout width: ShowRollText recycles the oldest label only after its right edge has
	/// moved this far to the left of its start position.
	/// </summary>
	private const float ROLL_TEXT_SHOW_WIDTH = 660f;		// 滚动控件的大小
	/// <summary>
	/// Units per second, because ShowRollText multiplies it by Time.deltaTime; at 60 frames per
	/// second each label moves about 1.33 units per frame.
	/// </summary>
	private const float ROLL_TEXT_SPEED = 80f;				// 文字滚动速度

	/// <summary>
	/// Created by the public Buy and read by the message-box callback, so it holds the pending
	/// purchase while the confirmation is open; ResetData sets it back to null.
	/// </summary>
	private BuyInfo _buyInfo;								// 购买的相关数据包
	/// <summary>
	/// Set only when a toggle turns on; Close, Update and BuySuccess switch on it to find the
	/// active panel, and ResetData returns it to NONE.
	/// </summary>
	private LABEL_TYPE _nowType;							// 当前的选项卡类型
	
	/// <summary>
	/// Private, so instances come only from Inst; assigning the object name is the only work done
	/// before IniElement.
	/// </summary>
	private CShop()
	{
		m_sObjectName = "shopwindow";
	}
	
	private static CShop self = null;
	/// <summary>
	/// Creates the instance on the first call and returns that same instance on every later call.
	/// </summary>
	public static CShop Inst()
	{
		if (self == null)
		{
			self = new CShop();
		}
		return self;
	}

	#region 对应GameObject的组件定义以及界面相关方法实现

	/// <summary>
	/// Toggle N is wired to LABEL_TYPE.LABELN through TabChange, and GetLabelEffect uses the same
	/// mapping to parent each tab's effect clone.
	/// </summary>
	private Toggle Shop_LabelToggle1;						// 选项卡1
	private Toggle Shop_LabelToggle2;						// 选项卡2
	private Toggle Shop_LabelToggle3;						// 选项卡3
	private Toggle Shop_LabelToggle4;						// 选项卡4
	private Toggle Shop_LabelToggle5;						// 选项卡5
	private Toggle Shop_LabelToggle6;						// 选项卡6

	private Button Shop_HomeRechargeButton;					// 充值快捷按钮
	private Button Shop_HomeLookVIPButton;					// BigVIP快捷按钮
	private Button Shop_HomeCloseButton;					// 关闭商城界面
	
	private Button Shop_HomeRMBTextButton;					// 元宝查看button
	private Button Shop_HomeTTBeansTextButton;				// 天空豆查看button
	private Text Shop_HomeRMBText;							// 拥有的元宝值
	private Text Shop_HomeTTBeansText;						// 拥有的天空豆值
	
	private GameObject Shop_Center;							// 中间内容组

	/// <summary>
	/// Panel roots cached on first activation by SetCenterGameObjectActive and nulled by Destroy so
	/// they are fetched again; 2 and 3 both come from CShopWeaponClothes, so they hold the same
	/// object.
	/// </summary>
	private GameObject CenterContent1;
	private GameObject CenterContent2;
	private GameObject CenterContent3;
	private GameObject CenterContent4;
	private GameObject CenterContent5;
	private GameObject CenterContent6;

	/// <summary>
	/// Labels now scrolling, oldest at the head. The head is the one ShowRollText tests for
	/// recycling.
	/// </summary>
	private Queue<Text> useRoolTextList;					// 显示中的滚动文字
	/// <summary>
	/// Pool of idle labels, filled with five in IniElement. Labels move between this pool and the
	/// in-use queue and are never created or destroyed.
	/// </summary>
	private Queue<Text> waitUseRollTextList;				// 等待使用的滚动文字
	/// <summary>
	/// Kept aligned with useRoolTextList: AddContentToRollText enqueues to both, and ShowRollText
	/// dequeues from both together, so the head message belongs to the head label.
	/// </summary>
	private Queue<RollTextInfo> showRollStringList;			// 正在循环滚动的滚动文字内容的信息
	/// <summary>
	/// Messages waiting to start. SetRollText fills it, AddContentToRollText takes from it, and
	/// ShowRollText puts finished messages of the current type back, so the ticker loops.
	/// </summary>
	private Queue<RollTextInfo> waitShowRollStringList;		// 等待滚动的滚动文字内容的信息

	/// <summary>
	/// 0 after ResetRollText, 1 for lobby records, otherwise the type passed to SetRollText;
	/// finished messages re-queue only when their type matches.
	/// </summary>
	private int _nowRollType;								// 当前记录滚动的类型
	/// <summary>
	/// The most recently started label. ShowRollText waits for it to move far enough before
	/// starting the next one.
	/// </summary>
	private Text nowLastRollText;							// 当前最后一个滚动的文字

	// 中间层，当为商城数据等待状态时，使其变为锁定状态
	private GameObject Shop_CenterMask;

	// 国际化
	private Text Shop_Top_Text;								// 头部的“百宝袋”（商城）
	private Text Shop_HomeRechargeButtonText;				// 充值Bttn上的文字
	private Text Shop_HomeLookVIPButtonText;				// VIPBttn上的文字

	/// <summary>
	/// Holds the Close of the panel whose tab was just turned off. InvokeLastCloseAction runs it
	/// later, normally from GetShopDataOk, so the old panel's Close runs only after the new tab's
	/// data has arrived.
	/// </summary>
	private Action closeAction;								// 上一次界面的关闭方法
	/// <summary>
	/// Only one pending callback is kept: a second GetShopData call before GetShopDataOk replaces
	/// the first one.
	/// </summary>
	private ShopData.del _del;								// 获取商城数据后的回调
	/// <summary>
	/// Assigned only by GetFlashSaleIsOpen. Until that first call it is the default None, and
	/// UpdateFlashSale takes no branch for None.
	/// </summary>
	private EFlashSale FlshSaleType;						// 限时抢购的状态
	
	/// <summary>
	/// Every control is found by its path under windowObject, so the paths must match the window
	/// hierarchy. The listeners and CShopInit below use these fields directly, and the method
	/// returns whatever the base IniElement returns.
	/// </summary>
	protected override bool IniElement()
	{
		// 每个tag上面的活动图片地图
		labelEffectMap = new Dictionary<LABEL_TYPE, GameObject>();

		#region 将GameObject与UI控件显示对应起来
		// 1级目录
		
		// 选项卡1
		Shop_LabelToggle1 = CUiApi.FindToggle("Shop_Top/Shop_HomeLabelGroup/Shop_LabelMark1/Shop_LabelToggle1", windowObject.transform);
		
		// 选项卡2
		Shop_LabelToggle2 = CUiApi.FindToggle("Shop_Top/Shop_HomeLabelGroup/Shop_LabelMark2/Shop_LabelToggle2", windowObject.transform);
		
		// 选项卡3
		Shop_LabelToggle3 = CUiApi.FindToggle("Shop_Top/Shop_HomeLabelGroup/Shop_LabelMark3/Shop_LabelToggle3", windowObject.transform);
		
		// 选项卡4
		Shop_LabelToggle4 = CUiApi.FindToggle("Shop_Top/Shop_HomeLabelGroup/Shop_LabelMark4/Shop_LabelToggle4", windowObject.transform);
		
		// 选项卡5
		Shop_LabelToggle5 = CUiApi.FindToggle("Shop_Top/Shop_HomeLabelGroup/Shop_LabelMark5/Shop_LabelToggle5", windowObject.transform);
		
		// 选项卡6
		Shop_LabelToggle6 = CUiApi.FindToggle("Shop_Top/Shop_HomeLabelGroup/Shop_LabelMark6/Shop_LabelToggle6", windowObject.transform);
		
		// 快捷充值button
		Shop_HomeRechargeButton = CUiApi.FindButton("Shop_Bottom/Shop_HomeRechargeButtonMask/Shop_HomeRechargeButton", windowObject.transform);
		
		// 快捷VIP查看button
		Shop_HomeLookVIPButton = CUiApi.FindButton("Shop_Bottom/Shop_HomeLookVIPButton", windowObject.transform);
		
		// 关闭button
		Shop_HomeCloseButton = CUiApi.FindButton("Shop_Bottom/Shop_HomeCloseButtonMask/Shop_HomeCloseButton", windowObject.transform);
		
		// 元宝查看button
		Shop_HomeRMBTextButton = CUiApi.FindButton("Shop_Bottom/Shop_HomeRMBText/Shop_HomeRMBTextButton", windowObject.transform);
		
		// 天空豆查看button
		Shop_HomeTTBeansTextButton = CUiApi.FindButton("Shop_Bottom/Shop_HomeTTBeansText/Shop_HomeTTBeansTextButton", windowObject.transform);
		
		// 显示自己的元宝数
		Shop_HomeRMBText = CUiApi.FindText("Shop_Bottom/Shop_HomeRMBText", windowObject.transform);
		
		// 显示自己的天空豆数
		Shop_HomeTTBeansText = CUiApi.FindText("Shop_Bottom/Shop_HomeTTBeansText", windowObject.transform);
		
		// 大厅区域
		Shop_Center = CUiApi.FindGameObject("Shop_Center", windowObject.transform);
		
		// 缓存中的滚动文字地图
		waitUseRollTextList = new Queue<Text>();
		// Exactly five labels are pooled, so at most five messages scroll at once;
		// AddContentToRollText does nothing while the pool is empty.
		waitUseRollTextList.Enqueue(CUiApi.FindText("Shop_Bottom/Shop_RollTextMask/Shop_RollTextGroup/Shop_RollText0", windowObject.transform));
		waitUseRollTextList.Enqueue(CUiApi.FindText("Shop_Bottom/Shop_RollTextMask/Shop_RollTextGroup/Shop_RollText1", windowObject.transform));
		waitUseRollTextList.Enqueue(CUiApi.FindText("Shop_Bottom/Shop_RollTextMask/Shop_RollTextGroup/Shop_RollText2", windowObject.transform));
		waitUseRollTextList.Enqueue(CUiApi.FindText("Shop_Bottom/Shop_RollTextMask/Shop_RollTextGroup/Shop_RollText3", windowObject.transform));
		waitUseRollTextList.Enqueue(CUiApi.FindText("Shop_Bottom/Shop_RollTextMask/Shop_RollTextGroup/Shop_RollText4", windowObject.transform));
		
		// 中间层
		Shop_CenterMask = CUiApi.FindGameObject("Shop_CenterMask", windowObject.transform);
		#endregion

		#region 国际化

		Shop_Top_Text = CUiApi.FindText("Shop_Top/Shop_TopText", windowObject.transform);						// “商店”文字

		// These two lookups search under the button transforms, so they must run after the buttons
		// above have been found.
		Shop_HomeRechargeButtonText = CUiApi.FindText("Shop_HomeRechargeButtonText", 
			                                        Shop_HomeRechargeButton.transform);							// “充值”文字

		Shop_HomeLookVIPButtonText = CUiApi.FindText("Shop_HomeLookVIPButtonText", 
			                                        Shop_HomeLookVIPButton.transform);							// “VIP”文字



		#endregion

		// 活动图片预制
		Shop_LabelEffectGameObject = CUiApi.FindGameObject("Shop_Top/Shop_LabelEffectGameObject", windowObject.transform);
		// The template itself stays hidden; SetLabelEffect shows clones of it parented under
		// individual toggles.
		Shop_LabelEffectGameObject.SetActive(false);
        
		#region 按钮监听设置

		// 选项卡1按钮监听
		Shop_LabelToggle1.onValueChanged.AddListener((a) =>
		{
			// Fires for both on and off changes. The boolean argument is ignored because TabChange
			// reads the toggle's isOn itself.
			TabChange(Shop_LabelToggle1, LABEL_TYPE.LABEL1);
		});
		
		// 选项卡2按钮监听
		Shop_LabelToggle2.onValueChanged.AddListener((a) =>
		{
			TabChange(Shop_LabelToggle2, LABEL_TYPE.LABEL2);
		});
		
		// 选项卡3按钮监听
		Shop_LabelToggle3.onValueChanged.AddListener((a) =>
		{
			TabChange(Shop_LabelToggle3, LABEL_TYPE.LABEL3);
		});
		
		// 选项卡4按钮监听
		Shop_LabelToggle4.onValueChanged.AddListener((a) =>
		{
			TabChange(Shop_LabelToggle4, LABEL_TYPE.LABEL4);
		});
		
		// 选项卡5按钮监听
		Shop_LabelToggle5.onValueChanged.AddListener((a) =>
		{
			TabChange(Shop_LabelToggle5, LABEL_TYPE.LABEL5);
		});
		
		// 选项卡6按钮监听
		Shop_LabelToggle6.onValueChanged.AddListener((a) =>
		{
			TabChange(Shop_LabelToggle6, LABEL_TYPE.LABEL6);
		});
		
		// 关闭按钮监听
		Shop_HomeCloseButton.onClick.AddListener(() =>
		{
			PlaySound.Play(PlaySound.SoundType.Ui_closeUI);
			// Close does nothing while the window is not visible, so repeated clicks are harmless.
			Close();
		});
		
		// VIP查看按钮
		Shop_HomeLookVIPButton.onClick.AddListener(() =>
		{
            PlaySound.Play(PlaySound.SoundType.Ui_common);
            // The VIP and recharge buttons open the same CRecharge window, differing only in the
            // starting tab.
            CRecharge.Inst().Open(CRecharge.ETabType.CheckVIP);
		});
		
		// 充值按钮
		Shop_HomeRechargeButton.onClick.AddListener(() =>
		{
            PlaySound.Play(PlaySound.SoundType.Ui_common);
            CRecharge.Inst().Open(CRecharge.ETabType.Recharge);
		});
		
		// 元宝帮助
		Shop_HomeRMBTextButton.onClick.AddListener(() =>
		{
			// Both currency buttons show a title and description taken from ChineseCharacter in a
			// SimpleTips popup.
			SimpleTips.Inst().ShowTips(ChineseCharacter.GetGlod(), ChineseCharacter.GetGlodDescription());
		});

		// 天空豆帮助
		Shop_HomeTTBeansTextButton.onClick.AddListener(() =>
		{
			SimpleTips.Inst().ShowTips(ChineseCharacter.GetTT(), ChineseCharacter.GetTTDescription());
		});
		#endregion		

		// 大厅初始化
		CShopInit();
		
		return base.IniElement();
	}
	
	public override void Show()
	{
        // Task tips are closed before the window is shown.
        CSimpleTask.Inst().CloseTaskTips();

		// SetRMB, SetTTBeans and UpdateVIP below all return early unless IsVisible is true, so
		// base.Show must run first.
		base.Show();
		// 设置元宝
		SetRMB(GameGlobal.g_userData.GetRMB());
		// 设置TT豆
		SetTTBeans(GameGlobal.g_userData.GetTT());
		
		// 设置VIP
		UpdateVIP(GameGlobal.g_userData.IsVIP());
	}
	
	/// <summary>
	/// 显示大厅首页
	/// </summary>
	public void ShowMain()
	{
		// Calls Show itself, so callers do not need to show the window separately.
		Show();
		// Unity's Toggle raises onValueChanged only when isOn actually changes, so setting it off
		// and then on forces an event.
		Shop_LabelToggle1.isOn = false;
		// If _nowType is already LABEL1, the off step runs TabChange with false (animator state 2)
		// and this on step returns early, leaving the panel as it was; after a reset (NONE) it
		// reopens the home panel.
		Shop_LabelToggle1.isOn = true;
		// Sets the animator state back to 1 for the case where TabChange returned early and left
		// the toggle showing state 2.
		Shop_LabelToggle1.GetComponent<Animator>().SetInteger("State", 1);
	}
	
	// 大厅关闭时，清空数据
	public override void Clear()
	{
		// 只有加载完成后，才实行关闭
		if(!IsIni())
		{
			// Before initialisation the fields used by ResetData are not set, so Clear does
			// nothing.
			return;
		}
		
		// 数据重置
		ResetData();
		// 清空大厅数据
		CShopDialog.Inst().Clear();
		
		// The local state and the dialog are reset before the base clear runs.
		base.Clear();
	}
	
	/// <summary>
	/// 大厅界面关闭时
	/// </summary>
	public override void Close()
	{
		// 如果是显示的情况下，才执行关闭方法
		if (!IsVisible())
		{
			return;
		}
		
		// Closes the panel for the current tab and stops its scroll response; tabs 2 and 3 share
		// the CShopWeaponClothes panel.
		switch (_nowType)
		{
		case LABEL_TYPE.NONE:
			{
				break;
			}
		case LABEL_TYPE.LABEL1:					// 首页
			{
				CShopHome.Inst().Close();                       // 大厅关闭
				CShopHome.Inst().CloseSildeResponse();          // 滚轮关闭
				break;
			}
		case LABEL_TYPE.LABEL2:					// 装备
		case LABEL_TYPE.LABEL3:					// 武器
			{
				CShopWeaponClothes.Inst().Close();              // 大厅关闭
                CShopWeaponClothes.Inst().CloseSildeResponse(); // 滚轮关闭
				break;
			}
		case LABEL_TYPE.LABEL4:					// 限时商品
			{
				CShopSpecialPackage.Inst().Close();             // 大厅关闭
				CShopSpecialPackage.Inst().CloseSildeResponse();// 滚轮关闭
				break;
			}
		case LABEL_TYPE.LABEL5:					// VIP专区
			{
				CShopVIPArea.Inst().Close();                    // 大厅关闭
				CShopVIPArea.Inst().CloseSildeResponse();       // 滚轮关闭
				break;
			}
		case LABEL_TYPE.LABEL6:					// 道具
			{
				CShopItems.Inst().Close();                      // 大厅关闭
				CShopItems.Inst().CloseSildeResponse();         // 滚轮关闭
				break;
			}
		}
		
		// Must come after the switch, because ResetData sets _nowType to NONE, which the switch
		// reads.
		ResetData();
		CShopDialog.Inst().Close();
		
		// 大厅关闭
		base.Close();
	}
	
	// 大厅销毁时，清空有用的GameObject的引用
	public override void Destroy()
	{
		// 只有加载完成后，才实行关闭
		if(!IsIni())
		{
			return;
		}

		// 释放“滚桶”中的内存
		CShopHome.Inst().Destroy();
		// Every panel singleton is destroyed, not only the one for the current tab.
		CShopWeaponClothes.Inst().Destroy();
		CShopItems.Inst().Destroy();
		CShopSpecialPackage.Inst().Destroy();
		CShopVIPArea.Inst().Destroy();
		
		// Nulling these makes SetCenterGameObjectActive fetch each panel's m_gameObject again on
		// its next activation.
		CenterContent1 = null;
		CenterContent2 = null;
		CenterContent3 = null;
		CenterContent4 = null;
		CenterContent5 = null;
		CenterContent6 = null;
		
		base.Destroy();
	}
	
	/// <summary>
	/// 大厅中的选项卡切换方式
	/// </summary>
	/// <param name="to">Toggle指向</param>
	/// <param name="type">什么类型的Toggle</param>
	private void TabChange(Toggle to, LABEL_TYPE type)
	{
		// Works from the toggle's current state, not from the event argument.
		bool isOn = to.isOn;
		
		// Ignores a repeated on for the tab that is already current. An off event always goes
		// through, and _nowType changes only on an on event.
		if(_nowType == type && isOn == true)
		{
			return;
		}
		
		// 播放切换Tab音效
		PlaySound.Play(PlaySound.SoundType.Ui_chaKa);
		
		// The panel is switched before the animator; if the panel is missing,
		// SetCenterGameObjectActive returns early but the animator and _nowType are still updated.
		SetCenterGameObjectActive(type, isOn);
		if(isOn)
		{
			// Animator state 1 marks the selected tab and state 2 the deselected tab.
			to.GetComponent<Animator>().SetInteger("State", 1);
			
			_nowType = type;
		}
		else
		{
			to.GetComponent<Animator>().SetInteger("State", 2);
		}
	}
	
	/// <summary>
	/// 根据选择类型设置相应区域的显示或隐藏
	/// </summary>
	/// <param name="type">什么类型的Toggle</param>
	/// <param name="active">显示或隐藏</param>
	private void SetCenterGameObjectActive(LABEL_TYPE type, bool active)
	{
		// For every tab: cache the panel root on first use; if it or Shop_Center is missing, mark
		// the panel as failed and stop. Otherwise on opens the panel, and off only stops the
		// scroll response and defers the panel's Close into closeAction.
		switch (type)
		{
		case LABEL_TYPE.LABEL1:										// 首页
			{
				// The missing-object check runs only while the cache is empty. Once cached, later
				// calls skip it.
				if(CenterContent1 == null)
				{
					CenterContent1 = CShopHome.Inst ().m_gameObject;
					
					// 设置游戏物体是否存在 不存在则设置为加载失败
					if(CenterContent1 == null || Shop_Center == null)
					{
						CShopHome.Inst ().SetIsIniFail();
						Debug.Log("资源数据异常:" + type);
						return;
					}
				}
				
				if(active)
				{
					CShopHome.Inst ().Open();
				}
				else
				{
					CShopHome.Inst ().CloseSildeResponse();
					closeAction = CShopHome.Inst ().Close;
				}
				break;
			}
		case LABEL_TYPE.LABEL2:											// 装备
			{
				if(CenterContent2 == null)
				{
					CenterContent2 = CShopWeaponClothes.Inst ().m_gameObject;
					
					// 设置游戏物体是否存在 不存在则设置为加载失败
					if(CenterContent2 == null || Shop_Center == null)
					{
						CShopWeaponClothes.Inst ().SetIsIniFail();
						Debug.Log("资源数据异常:" + type);
						return;
					}
				}
				
				if(active)
				{
					// Delegate equality compares target and method, so this matches a Close stored
					// when tab 2 or 3 was turned off. Clearing it keeps GetShopDataOk from closing
					// the shared panel right after it is reopened with a new type.
					if(closeAction == new Action(CShopWeaponClothes.Inst ().Close))
					{
						closeAction = null;
					}
					// The open type is set before Open, so the shared panel starts on clothes here
					// and on weapons in the LABEL3 case.
					CShopWeaponClothes.Inst ().SetOpenType(GameDefine.ESHOP_LABEL_TYPE.SHOP_LABEL_CLOTHES);
					CShopWeaponClothes.Inst ().Open();
				}
				else
				{
					CShopWeaponClothes.Inst ().CloseSildeResponse();
					closeAction = CShopWeaponClothes.Inst ().Close;
				}
				break;
			}
		case LABEL_TYPE.LABEL3:											// 武器
			{
				if(CenterContent3 == null)
				{
					// Same object as CenterContent2, cached separately under this tab.
					CenterContent3 = CShopWeaponClothes.Inst ().m_gameObject;
					// 设置游戏物体是否存在 不存在则设置为加载失败
					if(CenterContent3 == null || Shop_Center == null)
					{
						CShopWeaponClothes.Inst ().SetIsIniFail();
						Debug.Log("资源数据异常:" + type);
						return;
					}
				}
				
				if(active)
				{
					if(closeAction == new Action(CShopWeaponClothes.Inst ().Close))
					{
						closeAction = null;
					}
					CShopWeaponClothes.Inst ().SetOpenType(GameDefine.ESHOP_LABEL_TYPE.SHOP_LABEL_WEAPON);
					CShopWeaponClothes.Inst ().Open();
				}
				else
				{
					CShopWeaponClothes.Inst ().CloseSildeResponse();
					closeAction = CShopWeaponClothes.Inst ().Close;
				}
				break;
			}
		case LABEL_TYPE.LABEL4:											// 限时商品
			{
				if(CenterContent4 == null)
				{
					CenterContent4 = CShopSpecialPackage.Inst ().m_gameObject;
					// 设置游戏物体是否存在 不存在则设置为加载失败
					if(CenterContent4 == null || Shop_Center == null)
					{
						CShopSpecialPackage.Inst ().SetIsIniFail();
						Debug.Log("资源数据异常:" + type);
						return;
					}
				}

				if(active)
				{
					CShopSpecialPackage.Inst ().Open();
				}
				else
				{
					CShopSpecialPackage.Inst ().CloseSildeResponse();
					closeAction = CShopSpecialPackage.Inst ().Close;
				}
				break;
			}
		case LABEL_TYPE.LABEL5:											// VIP专区
			{
				if(CenterContent5 == null)
				{
					CenterContent5 = CShopVIPArea.Inst ().m_gameObject;
					// 设置游戏物体是否存在 不存在则设置为加载失败
					if(CenterContent5 == null || Shop_Center == null)
					{
						CShopVIPArea.Inst ().SetIsIniFail();
						Debug.Log("资源数据异常:" + type);
						return;
					}
				}
				
				if(active)
				{
					CShopVIPArea.Inst ().Open();
				}
				else
				{
					CShopVIPArea.Inst ().CloseSildeResponse();
					closeAction = CShopVIPArea.Inst ().Close;
				}
				break;
			}
		case LABEL_TYPE.LABEL6:											// 道具
			{
				if(CenterContent6 == null)
				{
					CenterContent6 = CShopItems.Inst ().m_gameObject;
					// 设置游戏物体是否存在 不存在则设置为加载失败
					if(CenterContent6 == null || Shop_Center == null)
					{
						CShopItems.Inst ().SetIsIniFail();
						Debug.Log("资源数据异常:" + type);
						return;
					}
				}

				if(active)
				{
					CShopItems.Inst ().Open();
				}
				else
				{
					CShopItems.Inst ().CloseSildeResponse();
					closeAction = CShopItems.Inst ().Close;
				}
				break;
			}
		}
	}
	
	/// <summary>
	/// 返回中间内容组
	/// </summary>
	/// <returns>The center GameObject.</returns>
	public GameObject GetCenterGameObject()
	{
		// Returns the center container found in IniElement.
		return Shop_Center;
	}

	#endregion
	
	//—活动图片状态 有关变量-——Start-——
	private GameObject Shop_LabelEffectGameObject;											// 活动图片预制
	/// <summary>
	/// Tab-to-clone map, created in IniElement. An entry is added only the first time its effect is
	/// shown.
	/// </summary>
	private Dictionary<LABEL_TYPE,GameObject> labelEffectMap;								// 每个tag上面的活动图片地图
	
	// 设置标签图片效果
	private void SetLabelEffect(LABEL_TYPE type, bool isShow)
	{
		// An existing clone is just shown or hidden. Hiding a tab that has no clone does nothing,
		// so clones are made only on the first request to show one.
		if (labelEffectMap.ContainsKey(type))
		{
			labelEffectMap[type].SetActive(isShow);
		}
		else
		{
			if (isShow)
			{ // 如果这个tag地图不包含相应的游戏物体, 且需要显示, 则新增到地图上面
				// If no parent or template is found, nothing is stored, and the next show request
				// tries again.
				GameObject labelEffect = GetLabelEffect(type, Shop_LabelEffectGameObject);
				if (labelEffect != null)
				{
					labelEffectMap[type] = labelEffect;
					labelEffect.SetActive(true);
				}
			}
		}
	}
	
	// 获取每个标签的活动图片游戏物体
	private GameObject GetLabelEffect(LABEL_TYPE type, GameObject effect)
	{
		// NONE or any other value leaves parent null, so no clone is made. Otherwise the template
		// is instantiated and placed under the toggle by CUiApi.SetTransformProperty.
		GameObject parent = null; 
		switch(type)
		{
		case LABEL_TYPE.LABEL1:
			parent = Shop_LabelToggle1.gameObject;
			break;
		case LABEL_TYPE.LABEL2:
			parent = Shop_LabelToggle2.gameObject;
			break;
		case LABEL_TYPE.LABEL3:
			parent = Shop_LabelToggle3.gameObject;
			break;
		case LABEL_TYPE.LABEL4:
			parent = Shop_LabelToggle4.gameObject;
			break;
		case LABEL_TYPE.LABEL5:
			parent = Shop_LabelToggle5.gameObject;
			break;
		case LABEL_TYPE.LABEL6:
			parent = Shop_LabelToggle6.gameObject;
			break;
		default:
			break;
		}
		
		// 如果父节点不存在则直接返回空
		if (parent == null || effect == null)
		{
			return null;
		}
		
		// 生成游戏物体	
		GameObject gobj = GameObject.Instantiate(effect);
		// 设置控件属性
		CUiApi.SetTransformProperty(gobj, parent);
		
		return gobj;
	}
	
	//—活动图片效果 有关变量-——End-——
	
	
	/// <summary>
	/// 商城界面初始化
	/// </summary>
	private void CShopInit()
	{
		// 标签 tag 名称初始化
		SetToogleName(Shop_LabelToggle1.gameObject, ChineseCharacter.GetBigMallMainPageName());			// 大厅首页
		SetToogleName(Shop_LabelToggle2.gameObject, DataManager.Inst().GetSystemTextByKey(1361));	// 装备
		SetToogleName(Shop_LabelToggle3.gameObject, DataManager.Inst().GetSystemTextByKey(230));	// 武器
		SetToogleName(Shop_LabelToggle4.gameObject, ChineseCharacter.GetBigMallSaleGiftName());				// 限时商品
		SetToogleName(Shop_LabelToggle5.gameObject, ChineseCharacter.GetBigMallVIPTableName());								// VIP专区
		// GetShopDataOk later switches this label between the same text and an empty string,
		// depending on the flash-sale state.
		SetToogleName(Shop_LabelToggle6.gameObject, PingyingToChinese.GetUiText("xianshiqianggou"));					// 道具

		// 设置文本
		Shop_Top_Text.text = DataManager.Inst().GetSystemTextByKey(860);										// 设置标题为 “大厅”
		Shop_HomeRechargeButtonText.text = DataManager.Inst().GetSystemTextByKey(551);							// 设置充值按钮

		// The VIP label is a fixed literal, unlike the texts above.
		Shop_HomeLookVIPButtonText.text = "VIP";																// 设置VIP按钮
		
		// waitUseRollTextList was already filled in IniElement. ResetRollText later replaces the
		// two message queues but keeps these label queues.
		useRoolTextList = new Queue<Text>();
		showRollStringList = new Queue<RollTextInfo>();
		waitShowRollStringList = new Queue<RollTextInfo>();
		
		// 将滚动文字移动到“原来位置”
		foreach(Text tempText in waitUseRollTextList)
		{
			// Zero is the start position that ShowRollText measures from and resets recycled
			// labels to.
			tempText.rectTransform.anchoredPosition = Vector2.zero;
		}

		// 重置数据表
		ResetData();
	}
	
	/// <summary>
	/// 大厅数据重置
	/// </summary>
	private void ResetData()
	{
		// Runs from CShopInit, Clear and Close. It drops the pending purchase and the home jump
		// target, deselects the tab, hides the mask and resets the ticker.
		_buyInfo = null;
		_homeCommodity = null;
		_nowType = LABEL_TYPE.NONE;
		
		// 掩盖去除
		Shop_CenterMask.SetActive(false);
		
		// 重置滚动文本数据
		ResetRollText();
	}
	
	/// <summary>
	/// 设置大类
	/// </summary>
	/// <param name="go">父节点</param>
	/// <param name="name">提示语</param>
	private void SetToogleName(GameObject go, string name)
	{
		// A null object is skipped silently; a missing Text component is only logged.
		if(go == null)
		{
			return;
		}
		
		// 获取控件
		Text uiText = go.transform.FindChild("LabelName").GetComponent<Text>();

		// The label must be a child named LabelName under the toggle object.
		if (uiText == null)
		{
			Debug.Log("未找到" + go.name + "下的Text控件");
			return;
		}
		
		// 设置控件的提示文字
		uiText.text = name;
	}
	
	/// <summary>
	/// 在滚动字幕部显示滚动文字
	/// </summary>
	private void ShowRollText()
	{
		// 没有正在显示的文字，则继续添加要显示的文字
		if(useRoolTextList.Count == 0)
		{
			// With nothing scrolling, one message is started and movement begins on the next call.
			AddContentToRollText();
			return;
		}
		
		// 移动正在显示的文字
		foreach(Text tempText in useRoolTextList)
		{
			Vector2 tempVec = tempText.rectTransform.anchoredPosition;
			// Moves every scrolling label left by speed times frame time.
			tempText.rectTransform.anchoredPosition = new Vector2(tempVec.x - Time.deltaTime * ROLL_TEXT_SPEED, tempVec.y);
		}
		
		// 没有最后一个显示的文字，则不继续下去
		if(nowLastRollText == null)
		{
			return;
		}
		
		// 已经被用过的文本字幕
		Rect thisRect;
		
		// 最后一个显示的文字已经完全显示出来了，则循环使用最早字幕，继续显示
		thisRect = new Rect(nowLastRollText.rectTransform.anchoredPosition.x,nowLastRollText.rectTransform.anchoredPosition.y,
			nowLastRollText.rectTransform.sizeDelta.x,nowLastRollText.rectTransform.sizeDelta.y);
		
		// Starts the next message once the newest label has moved left by more than its own width
		// plus ROLL_TEXT_SPACE. For example, a label 200 wide starting at x 0 triggers at x below
		// -250, so the new label at 0 trails it by 50 units.
		if(thisRect.x + thisRect.width + ROLL_TEXT_SPACE < 0)
		{
			AddContentToRollText();
		}
		
		// 获取第一个正在显示的文本
		Text firstUsedGameObject = useRoolTextList.Peek();
		
		thisRect = new Rect(firstUsedGameObject.rectTransform.anchoredPosition.x,firstUsedGameObject.rectTransform.anchoredPosition.y,
			firstUsedGameObject.rectTransform.sizeDelta.x,firstUsedGameObject.rectTransform.sizeDelta.y);
		
		// 如果这个文本完全不可见，则回收这个文本，并且重置
		if(thisRect.x + thisRect.width + ROLL_TEXT_SHOW_WIDTH < 0)
		{
			// 回收这个文本
			waitUseRollTextList.Enqueue(useRoolTextList.Dequeue());
			// The message leaves the queue together with its label. It goes back to waiting only
			// if its type is the current roll type and it is not already queued, so old-type
			// messages drop out once they have scrolled past.
			RollTextInfo tempFinishShowRollText = showRollStringList.Dequeue();
			// 如果这个被正在滚动的文本显示类型相同（正在等待被滚动）， 则继续重复滚动
			if(tempFinishShowRollText._type == _nowRollType &&
			   !showRollStringList.Contains(tempFinishShowRollText) && !waitShowRollStringList.Contains(tempFinishShowRollText))
			{
				waitShowRollStringList.Enqueue(tempFinishShowRollText);
			}
			
			// 并重置这个滚动文本
			firstUsedGameObject.rectTransform.anchoredPosition = Vector2.zero;
			// The label is back at its start position with empty text and already in the pool for
			// reuse.
			firstUsedGameObject.text = string.Empty;
		}
	}

	/// <summary>
	/// 为滚动文字控件添加内容
	/// </summary>
	private void AddContentToRollText()
	{
		// Needs both a free label and a waiting message; otherwise the ticker stays as it is.
		if(waitUseRollTextList.Count == 0 || waitShowRollStringList.Count == 0)
		{
			return;
		}
		
		Text thisText = waitUseRollTextList.Dequeue();
		RollTextInfo showStr = waitShowRollStringList.Dequeue();
		
		thisText.text = showStr._content;
		// The width is set to the text's preferred width so the rectangles ShowRollText checks
		// cover the whole message.
		thisText.rectTransform.sizeDelta = new Vector2(thisText.preferredWidth, thisText.rectTransform.sizeDelta.y);
		
		// Becomes the label that the spacing check in ShowRollText measures.
		nowLastRollText = thisText;
		useRoolTextList.Enqueue(thisText);
		showRollStringList.Enqueue(showStr);
	}

	/// <summary>
	/// 重置滚动文字内容
	/// </summary>
	private void ResetRollText()
	{
		// Type 0 matches neither lobby records (1) nor the types SetRollText is given, so the next
		// SetRollText starts from a clean queue.
		_nowRollType = 0;
		nowLastRollText = null;
		
		// 重置ShowRollText内容
		showRollStringList = new Queue<RollTextInfo>();
		// Both message queues are replaced, and the loop below returns every in-use label to the
		// pool, so the aligned queues end up empty together.
		waitShowRollStringList = new Queue<RollTextInfo>();
		
		// 将正在使用的文字，全部变为等待使用
		while(useRoolTextList.Count != 0)
		{
			Text thisText = useRoolTextList.Dequeue();
			thisText.text = string.Empty;
			
			thisText.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
			waitUseRollTextList.Enqueue(thisText);
		}
	}
	
	/// <summary>
	/// Does nothing unless the window is visible; ShowRollText scales its movement by
	/// Time.deltaTime.
	/// </summary>
	public void Update()
	{
		// 如果此界面不是正在显示的话，则不继续下去
		if(!IsVisible())
		{
			return;
		}

		// Only the home and VIP panels get an Update call from here, and only while each is
		// visible.
		switch (_nowType)
		{
		case LABEL_TYPE.NONE:
			{
				break;
			}
		case LABEL_TYPE.LABEL1:					// 首页
			{
				if (CShopHome.Inst().IsVisible())
				{
					CShopHome.Inst().Update();
				}
				break;
			}
		case LABEL_TYPE.LABEL2:					// 衣服
			{
				break;
			}
		case LABEL_TYPE.LABEL3:					// 武器
			{
				break;
			}
		case LABEL_TYPE.LABEL4:					// 限时商品
			{
				break;
			}
		case LABEL_TYPE.LABEL5:					// VIP专区
			{
				if (CShopVIPArea.Inst().IsVisible())
				{
					CShopVIPArea.Inst().Update();
				}
				break;
			}
		case LABEL_TYPE.LABEL6:					// 道具
			{
				break;
			}
		}

		// The flash-sale polling runs before the ticker, on every tab including NONE.
		UpdateFlashSale();

		// 更新滚动文字
		// 显示滚动文字
		ShowRollText();
	}
	
	/// <summary>
	/// 获取对应标签的商城数据
	/// </summary>
	/// <param name="LabelID">Label I.</param>
	/// <param name="action">Action.</param>
	public void GetShopData(int LabelID, ShopData.del action)
	{
		// Label 1 uses the overload without an ID for the home page. The mask stays up until
		// GetShopDataOk lowers it.
		_del = action;
		
		// 首页
		if(LabelID == 1)
		{
			ShopData.Inst().UpdateShopDataList(GetShopDataOk);
		}
		else
		{
			ShopData.Inst().UpdateShopDataList(LabelID, GetShopDataOk);
		}
		
		// 设置掩盖系统
		Shop_CenterMask.SetActive(true);
	}
	
	/// <summary>
	/// 获取商城数据成功后，执行相关的Buy方法， 回调方法
	/// </summary>
	public void GetShopDataOk()
	{
		// A response that arrives before initialisation is dropped, and the mask is not lowered.
		if(!IsIni())
		{
			return;
		}
		
		// 关闭上次界面
		InvokeLastCloseAction();

		// 设置本次界面数据
		_del();
		
		// GetFlashSaleIsOpen also assigns FlshSaleType, which the next line reads, so this call
		// must come first.
		SetLabelEffect(LABEL_TYPE.LABEL6, GetFlashSaleIsOpen());

		// True for UnOpened and Opened. None cannot occur here, because the call above has just
		// assigned a state.
		var isOpenFlag = (FlshSaleType != EFlashSale.Ended && FlshSaleType != EFlashSale.None);
		Shop_LabelToggle6.interactable = isOpenFlag;
		if(isOpenFlag)
		{
			SetToogleName(Shop_LabelToggle6.gameObject, PingyingToChinese.GetUiText("xianshiqianggou"));
		}
		else
		{
			SetToogleName(Shop_LabelToggle6.gameObject, "");
		}
		
		// The items panel is told the flash-sale state even when another tab is active.
		CShopItems.Inst().UpdateFlashSaleOut();
		
		// 取消掩盖
		Shop_CenterMask.SetActive(false);
	}
	
	/// <summary>
	/// 调用关闭上一次的方法
	/// </summary>
	public void InvokeLastCloseAction()
	{
		if(!IsIni())
		{
			return;
		}
		
		if(closeAction != null)
		{
			// Cleared before the call, so a nested InvokeLastCloseAction started by that Close
			// finds nothing left to run.
			Action lastClose = closeAction;
			closeAction = null;
			lastClose();
		}
	}
	
	#region 有关购买和回调相关的方法
	
	/// <summary>
	/// 商城数据更新时，显示出来
	/// </summary>
	/// <param name="mark">Mark.</param>
	public void UpdateNowShopData(MsgBox._Mark mark)
	{
		// 如果当前界面没有被关掉
		if(!IsIni() || !IsVisible())
		{
			// Otherwise the activation path runs again with active true, reopening the current
			// tab's panel; with _nowType NONE the switch matches no case.
			return;
		}
		
		// 刷新当前标签将要显示界面的数据
		SetCenterGameObjectActive(_nowType, true);
	}
	#endregion
	

	
    
	// 返回可以新限时活动图标显示的状态
	public bool GetFlashSaleIsOpen()
	{
		// Time equal to either bound counts as open. With start 100 and end 200, the times 100 and
		// 200 give Opened, 99 gives UnOpened and 201 gives Ended.
		var curUTCTime = GameGlobal.g_main.GetServerUTCTime();
		
		if (curUTCTime > ShopData.Inst().m_iFlashSaleEndTime)
		{ // 已经结束
			FlshSaleType = EFlashSale.Ended;
		}
		else if (curUTCTime < ShopData.Inst().m_iFlashSaleStartTime)
		{ // 未开启
			FlshSaleType = EFlashSale.UnOpened;
		}
		else
		{ // 开启中
			FlshSaleType = EFlashSale.Opened;
		}
		
		return FlshSaleType == EFlashSale.Opened;
	}
	
	/// <summary>
	/// Called from Update; it also checks visibility and initialisation itself.
	/// </summary>
	public void UpdateFlashSale()
	{
		// 辅助系统未初始化完成
		if(!IsIni() || !IsVisible())
		{
			return;
		}

		// 1秒更新一次 没有时差也还行 上面的标签更新便可以了
		if (Time.time - lastFlashSaleUpdateTime < 1f)
		{
			return;
		}

		// lastFlashSaleUpdateTime starts at -1, so the first call passes. After that the state is
		// polled at most once per Time.time second.
		lastFlashSaleUpdateTime = Time.time;

		// Ended is final for this polling; only a later GetFlashSaleIsOpen call from GetShopDataOk
		// can change it.
		if (FlshSaleType == EFlashSale.Ended)
		{ // 不需要再查询了
			return;
		}

		if (FlshSaleType == EFlashSale.UnOpened)
		{ // 还未开启
			var curUTCTime = GameGlobal.g_main.GetServerUTCTime();
			
			// Once the start time is reached, GetFlashSaleIsOpen moves the state forward, so later
			// ticks take the Opened branch.
			var remainTime = (long)ShopData.Inst().m_iFlashSaleStartTime - curUTCTime;
			if (remainTime <= 0)
			{ // 已经开启了
				SetLabelEffect(LABEL_TYPE.LABEL6, GetFlashSaleIsOpen());
				
				// 如果在界面已经打开状态 则更新数据
				if (_nowType == LABEL_TYPE.LABEL6)
				{
					// Reopens the items panel so an open tab 6 shows the sale as soon as it
					// starts.
					CShopItems.Inst().Open();
				}
			}
			else
			{ // 暂未完成开启
			}
		}
		else if (FlshSaleType == EFlashSale.Opened)
		{ // 已经开启中了
			var curUTCTime = GameGlobal.g_main.GetServerUTCTime();

			var remainTime = (long)ShopData.Inst().m_iFlashSaleEndTime - curUTCTime;
			if (remainTime <= 0)
			{ // 超时了 设置标签说明不再有活动
				// GetFlashSaleIsOpen now sets Ended and hides the effect, which stops further
				// polling.
				SetLabelEffect(LABEL_TYPE.LABEL6, GetFlashSaleIsOpen());
			}
		}
	}
	
	#region 有关元宝值和天空币类型的方法
	
	/// <summary>
	/// 设置Rmb
	/// </summary>
	/// <param name="rmb">Rmb.</param>
	public void SetRMB(uint rmb)
	{
		// Ignored while hidden; Show applies the current values again each time the window is
		// shown.
		if(!IsVisible())
		{
			return;
		}
		
		Shop_HomeRMBText.text = rmb.ToString();
	}

	/// <summary>
	/// 设置TT币
	/// </summary>
	/// <param name="TTBeans">运营商特有的货币.</param>
	public void SetTTBeans(uint TTBeans)
	{
		if(!IsVisible())
		{
			return;
		}
		
		Shop_HomeTTBeansText.text = TTBeans.ToString();
	}
	
	#endregion
	
	// 和商城服务器交互
	#region 从服务器获取始发数据 并进行转化
	/// <summary>
	/// 将数据包转化为CShop_CommodityInfo类型
	/// </summary>
	/// <returns>修改后的数据包.</returns>
	/// <param name="data">始发数据包.</param>
	public CShop_CommodityInfo GetCommodityInfo(CShopGoodsData data)
	{
		// Item type 1 is a weapon, 2 clothes and 11 to 16 wares; anything else, or a failed
		// template lookup, returns null. The shared fields below are set only after a commodity
		// has been built.
		CShop_CommodityInfo commodity = null;
		
		// 分别对三种类型处理
		switch (data.m_iItemType)
		{
		case 1:					// 武器
			{
				WeaponShapeData weaponShape = ShopData.Inst().GetWeaponShapeData(data.m_iGoodsID);
				
				if (weaponShape == null)
				{
					Debug.Log("获取武器模板失败");
					return null;
				}
				
				commodity = new CShop_CommodityInfo(weaponShape);

				commodity.LastBuySum = data.m_iNum;
			}
			break;
		case 2:					// 衣服
			{
				ClothesData clothes = ShopData.Inst().GetClothesData(data.m_iGoodsID);

				if (clothes == null)
				{
					Debug.Log("获取服装模板失败");
					return null;
				}
				
				commodity = new CShop_CommodityInfo(clothes);

				commodity.LastBuySum = data.m_iNum;
			}
			break;
		case 11:				// 10个种类物品
		case 12:
		case 13:
		case 14:
		case 15:
		case 16:
			{					// 道具
				// Creates a single ware only to get its template; the purchase count is taken from
				// data.m_iNum.
				CWare goods = CUserItemData.Inst().InitWare(data.m_iGoodsID, 1);

				if (goods == null || goods.template == null)
				{
					Debug.Log("创建物品失败");
					return null;
				}
				
				commodity = new CShop_CommodityInfo(goods);
				// A negative count becomes 0 for wares, while weapons and clothes copy it as is.
				// Buy skips its limit check only for negative counts.
				commodity.LastBuySum = data.m_iNum <= 0 ? 0 : data.m_iNum;
			}
			break;
		default:
			Debug.Log("获取物品类型失败");
			return null;
		}
		
		commodity.itemTypeID = data.m_iItemType;
		commodity.templateID = data.m_iGoodsID;
		// Label and price icons come from the resource loader, keyed by the label and price type
		// codes.
		commodity.label = GameGlobal.g_res.Load_ShopLabelIcon(data.m_iLabelType);
		commodity.price = data.m_uPrice;
		commodity.priceImage = GameGlobal.g_res.Load_ShopPriceIcon(data.m_iPriceType);
		commodity.priceType = data.m_iPriceType;
		
		// 按折扣情况处理
		float fPrice = (float)data.m_uPrice * data.m_fDiscount;
		// The discounted price is truncated by the cast. For example, 99 times 0.85 is 84.15,
		// which becomes 84.
		commodity.nowPrice = (uint)fPrice;
		commodity.nowPriceImage = GameGlobal.g_res.Load_ShopPriceIcon(data.m_iPriceType);

		commodity.introduction = data.m_sDescribe;

		return commodity;
	}
	
	#region 首页数据包解析
	
	/// <summary>
	/// 首页数据包解析
	/// </summary>
	/// <returns>The commodity info.</returns>
	/// <param name="data">数据.</param>
	public CShopHome_CommodityInfo GetCommodityInfo(CHomeShopGoodsData data)
	{
		// 数据不能为空
		if(data == null)
		{
			// Null is rejected here. Otherwise the data goes through the CShopGoodsData overload
			// and is wrapped with the home-only label and priority, which SkipToTab and
			// CalcPageAndPos use.
			Debug.Log("传入参数错误 data");
			return null;
		}
		
		// 调用重载函数，生成数据
		return new CShopHome_CommodityInfo(GetCommodityInfo(data as CShopGoodsData)){ m_iLabelOf = data.m_iLabelOf, m_yPriority = data.m_yPriority };
	}
	#endregion
	#endregion
	
	#region 购买调用的方法
	
	/// <summary>
	/// 购买
	/// </summary>
	/// <param name="commodity">Commodity.</param>
	/// <param name="num">道具数量， 如果是武器， 则数量为1.</param>
	/// <param name="isShowMsgBox">标记是否要显示消息框.</param>
	public void Buy(CShop_CommodityInfo commodity, uint num = 1, bool isShowMsgBox = false)
	{
		// 传入参数不正确，则不能购买成功
		if(commodity == null || num == 0)
		{
			// A zero count or a null commodity sends nothing and leaves _buyInfo unchanged.
			Debug.Log("传入购买参数错误!");
			return;
		}
		
		// 获取需要的数据包
		_buyInfo = new BuyInfo(commodity, num);
		
		// 显示消息框
		if(isShowMsgBox)
		{
			// 如果限购数量为0（库存不足）则购买失败
			if(commodity.LastBuySum >= 0 && commodity.LastBuySum < num)
			{
				// Only checked when the box is shown: a count of 3 with 2 remaining shows the
				// prompt, and any negative remaining count skips the check.
				CSystemPrompt.Inst().ShowPrompt(CSystemPrompt.EPROMPT_TYPE.PROMPT_TYPE_UI, string.Format(PingyingToChinese.GetTipsStr("goumaicishubuzu"), num), default(Color));
				
				return;
			}
			
			string strType = string.Empty;
			
			// 显示购买单价
			if(commodity.priceType == 1)
			{
				// Price type 1 is shown as gold and 2 as TT; any other type returns with _buyInfo
				// already set but nothing sent.
				strType = ChineseCharacter.GetGlod();
			}
			else if(commodity.priceType == 2)
			{
				strType = ChineseCharacter.GetTT();
			}
			else		// 有错误的类型
			{
				Debug.Log("传入物品价格不正确，商城无该价格类型！");
				
				return;
			}
			
			// $x,花费了您$y元宝购买，是否确认购买？只显示一次购买
			// 显示的为当前价格， 显示购买一次的价格
			MsgBox.Inst().ShowMsgBox(string.Format(DataManager.Inst().GetSystemTextByKey(729), commodity.nowPrice, strType, commodity.name), MsgBox._Mark._OK_Cancel, Buy);
		}
		else
		{
			// Without the box the purchase is sent immediately, with no limit or price-type check.
			ShopData.Inst().Buy(_buyInfo.itemTypeID, _buyInfo.templateID, _buyInfo.num, _buyInfo.nowPrice, _buyInfo.priceType);
		}
	}
	
	/// <summary>
	/// 消息框的回调方法
	/// </summary>
	/// <param name="type">Type.</param>
	private void Buy(MsgBox._Mark type)
	{
		// Cancel drops the pending purchase. OK sends it but leaves _buyInfo set until the next
		// Buy or ResetData.
		if(type == MsgBox._Mark._Cancel)	// 1：取消
		{
			_buyInfo = null;
		}
		else if(type == MsgBox._Mark._OK)	// 2：确定
		{
			if(_buyInfo == null)
			{
				return;
			}
			
			ShopData.Inst().Buy(_buyInfo.itemTypeID, _buyInfo.templateID, _buyInfo.num, _buyInfo.nowPrice, _buyInfo.priceType);
		}
	}
	
	/// <summary>
	/// 购买成功
	/// </summary>
	public void BuySuccess()
	{
		// Does nothing before initialisation or while hidden.
		if(!IsIni())
		{
			return;
		}
		
		if(!IsVisible())
		{
			return;
		}

		// The home tab and NONE get no refresh after a purchase.
		switch (_nowType)
		{
		case LABEL_TYPE.NONE:
			{
				break;
			}
		case LABEL_TYPE.LABEL1:					// 首页
			{
				break;
			}
		case LABEL_TYPE.LABEL2:					// 装备
		case LABEL_TYPE.LABEL3:					// 武器
			{
				// 更新购买数量， 同时排序
				CShopWeaponClothes.Inst().UpdateCenterContent();
				break;
			}
		case LABEL_TYPE.LABEL4:					// 限时商品
			{
				CShopSpecialPackage.Inst().UpdateNowShopData();
				break;
			}
		case LABEL_TYPE.LABEL5:					// VIP专区
			{
				CShopVIPArea.Inst().UpdateNowShopData();
				break;
			}
		case LABEL_TYPE.LABEL6:					// 道具
			{
				CShopItems.Inst().UpdateNowShopData();
				break;
			}
		}
	}
	#endregion
	
	#region 广播方法

	/// <summary>
	/// 为滚动文字控件添加相应的滚动文字
	/// </summary>
	public void SetRollText(int type, ShopRecord[] shopRecordList, bool isMain)
	{
		// 大厅类型的文字
		if(isMain)
		{
			// 类型不同，就删除先前的滚动文字
			if(_nowRollType != 1)
			{
				// A lobby call keeps the waiting messages if the type is already 1; any other call
				// always clears them. New records are appended after this.
				waitShowRollStringList.Clear();
				_nowRollType = 1;
			}
		}
		else		// 其他类型的滚动文字
		{
			waitShowRollStringList.Clear();
			_nowRollType = type;
		}

		foreach(ShopRecord record in shopRecordList)
		{

			string glodToName = string.Empty;
			// 添加VIP标记
			if(record.vipLv > 0)
			{
				// A record with vipLv greater than 0 gets a gold VIP prefix.
				glodToName += "<color=#ffd700ff>VIP" + record.vipLv + "</color> ";
			}

			Color thisColor = Color.green;

			// Type 2 looks up a weapon shape and type 3 clothes, both shown in green. Any other
			// type builds a ware and colours its name by quality.
			if(type == 2)			// 武器
			{
				WeaponShapeData weaponShape = DataManager.Inst().GetWeaponShapeDataByKey(record.wareTempID);

				glodToName += "<color=#00ff00ff> " + record.name + "</color> "

					+ DataManager.Inst().GetSystemTextByKey(547) + " <color=" + GameApi.GetColorToSixteen(thisColor) + ">";

				glodToName += weaponShape.m_sName;
			}
			else if(type == 3)	// 衣服
			{
				ClothesData clothes = DataManager.Inst().GetClothesDataByKey(record.wareTempID);

				glodToName += "<color=#00ff00ff> " + record.name + "</color> "

					+ DataManager.Inst().GetSystemTextByKey(547) + " <color=" + GameApi.GetColorToSixteen(thisColor) + ">";

				glodToName += clothes.m_sName;
			}
			else										// 道具
			{
				CWare ware = CUserItemData.Inst().InitWare(record.wareTempID, 1);
				
				thisColor = GameApi.GetWareQualityColor(ware.template.m_iQuality);

				glodToName += "<color=#00ff00ff> " + record.name + "</color> "

					+ DataManager.Inst().GetSystemTextByKey(547) + " <color=" + GameApi.GetColorToSixteen(thisColor) + ">";

				glodToName += ware.template.m_sName;
			}

			// 名字排版结束 、 xNumber排版结束
			glodToName += " x"+ record.wareSum + "</color>";

			// Before this, the text closes the colour tag opened before the item name, together
			// with the " x" count.
			if(isMain)			// 加入大厅显示队列
			{
				// Lobby messages are tagged 1 so they match _nowRollType 1 when ShowRollText
				// re-queues them.
				waitShowRollStringList.Enqueue(new RollTextInfo(1, glodToName));
			}
			else				// 加入其他类型显示队列
			{
				waitShowRollStringList.Enqueue(new RollTextInfo(type, glodToName));
			}
		}
	}

    /// <summary>
    /// 更新可售状态
    /// </summary>
    /// <param name="isVip"></param>
    public void UpdateVIP(bool isVip)
    {
        // Skipped until m_bLoadImg is set and while the window is hidden, so Show calls it again.
        if (!m_bLoadImg)
        {
            return;
        } 

        // 辅助系统未初始化完成
        if (!IsVisible())
        {
            return;
        }

        // Tab 5 can be clicked only by VIP users.
        Shop_LabelToggle5.interactable = isVip;
    }
	
	#endregion

	#region 方法分割线

	/// <summary>
	/// 购买之后 小叫声提示
	/// </summary>
	public void PageUpPrompt()
	{
		// Both prompts show a fixed system text in the UI prompt area.
		CSystemPrompt.Inst().ShowPrompt(CSystemPrompt.EPROMPT_TYPE.PROMPT_TYPE_UI, DataManager.Inst().GetSystemTextByKey(548), default(Color));
	}
	
	/// <summary>
	/// 刷新之后 小叫声提示
	/// </summary>
	public void PageDownPrompt()
	{
		CSystemPrompt.Inst().ShowPrompt(CSystemPrompt.EPROMPT_TYPE.PROMPT_TYPE_UI, DataManager.Inst().GetSystemTextByKey(549), default(Color));
	}
	
	/// <summary>
	/// 计算最大页数
	/// </summary>
	/// <returns>The max page.</returns>
	/// <param name="count">Count.</param>
	/// <param name="sum">Sum.</param>
	public int GetMaxPage(int count, int sum)
	{
		// Returns the zero-based index of the last page. With a page size of 5, 10 items give 1,
		// 11 items give 2, and 0 items give 0.
		int maxPage = 0;
		
		if(count != 0)
		{
			if(count%sum !=0)
			{
				maxPage = (count / sum);
			}
			else
			{
				maxPage = (count / sum) - 1;
			}
		}
		
		return maxPage;
	}
	#endregion
	
	#region 首页跳转到指定页面
	
	/// <summary>
	/// 暂存跳转前的数据
	/// </summary>
	private CShopHome_CommodityInfo _homeCommodity;
	
	/// <summary>
	/// 跳转到指定的类型选项卡
	/// </summary>
	/// <param name="commodity">Commodity.</param>
	public void SkipToTab(CShopHome_CommodityInfo commodity)
	{
		// 查看是否传入参数错误
		if(commodity == null)
		{
			Debug.Log("传入参数错误 commodity");
			return;
		}
		
		// Kept for CalcPageAndPos, which the target panel uses to find the entry. It is stored
		// even for label types that open no tab.
		_homeCommodity = commodity;
		
		// 分别处理7中类型
		// 大类 进入之后， 检测上次存盘的页面， 如果页面于次空间没有的话， 则进入第一页
		switch ((GameDefine.ESHOP_LABEL_TYPE)commodity.m_iLabelOf)
		{
		// SetNowTab runs before the toggle is switched on, because switching it on runs TabChange
		// and opens the panel.
		case GameDefine.ESHOP_LABEL_TYPE.SHOP_LABEL_WEAPON:	// 武器
			{
				CShopWeaponClothes.Inst().SetNowTab(commodity.m_iLabelOf);
				Shop_LabelToggle3.isOn = true;
				break;
			}
		case GameDefine.ESHOP_LABEL_TYPE.SHOP_LABEL_CLOTHES:// 装备
			{
				CShopWeaponClothes.Inst().SetNowTab(commodity.m_iLabelOf);
				Shop_LabelToggle2.isOn = true;
				break;
			}
		case GameDefine.ESHOP_LABEL_TYPE.SHOP_LABEL_GOODS:	// 道具
			{
				// Goods go to tab 6 and special-price items to tab 4; every VIP level below opens
				// tab 5.
				Shop_LabelToggle6.isOn = true;
				break;
			}
		case GameDefine.ESHOP_LABEL_TYPE.SHOP_LABEL_SPECIAL_PRICE:	// 限时
			{
				Shop_LabelToggle4.isOn = true;
				break;
			}
		case GameDefine.ESHOP_LABEL_TYPE.SHOP_LABEL_VIP:				// VIP
		case GameDefine.ESHOP_LABEL_TYPE.SHOP_LABEL_VIP1:				// VIP
		case GameDefine.ESHOP_LABEL_TYPE.SHOP_LABEL_VIP2:				
		case GameDefine.ESHOP_LABEL_TYPE.SHOP_LABEL_VIP3:				
		case GameDefine.ESHOP_LABEL_TYPE.SHOP_LABEL_VIP4:				
		case GameDefine.ESHOP_LABEL_TYPE.SHOP_LABEL_VIP5:				
		case GameDefine.ESHOP_LABEL_TYPE.SHOP_LABEL_VIP6:				
		case GameDefine.ESHOP_LABEL_TYPE.SHOP_LABEL_VIP7:
			{
				Shop_LabelToggle5.isOn = true;
				break;
			}
		default:
			break;
		}
	}
	
	/// <summary>
	/// 获取先前记录的数据包
	/// </summary>
	/// <returns>The home commodity.</returns>
	public CShopHome_CommodityInfo GetHomeCommodity()
	{
		return _homeCommodity;
	}
	
	/// <summary>
	/// 计算页面和页数
	/// </summary>
	/// <returns>The page and position.</returns>
	/// <param name="list">List.</param>
	/// <param name="maxPage">Max page.</param>
	public PageAndPos CalcPageAndPos(List<CShopGoodsData> list, int maxPage)
	{
		// Uses maxPage as the number of items per page: a matching index 7 with 3 per page gives
		// page 2 and position 1. With no match, or no stored commodity, both stay 0.
		PageAndPos pp = new PageAndPos();
		
		// 找到当前首页进来的数据包，计算出页数和位置
		if(_homeCommodity != null)
		{
			// The first entry whose priority equals the stored commodity's priority wins.
			for(int i = 0; i < list.Count; i++)
			{
				// 找到这条数据
				if(list[i].m_yPriority == _homeCommodity.m_yPriority)
				{
					pp.page = i / maxPage;
					pp.pos = i % maxPage;
					break;
				}
			}
		}

		// 计算后清空暂存
		_homeCommodity = null;
		
		return pp;
	}
	
	#endregion

	/// <summary>
	/// 返回当前的选项卡类型
	/// </summary>
	/// <returns>The now type.</returns>
	public LABEL_TYPE GetNowType()
	{
		return _nowType;
	}

	/// <summary>
	/// None is only the starting value; GetFlashSaleIsOpen assigns only the other three.
	/// </summary>
	public enum EFlashSale
	{
		None = 0,
		UnOpened,
		Opened,
		Ended,
	}

	public Vector3 ShowPosition = Vector3.zero;
	public Vector3 ClosePosition = new Vector3(2000f, 0, 0);

	/// <summary>
	/// 跳转类型
	/// </summary>
	public enum LABEL_TYPE
	{
		NONE = 0,		// 不显示
		LABEL1,			// 大厅标签
		LABEL2,			// 衣服标签
		LABEL3,			// 武器标签
		LABEL4,			// 限时商品标签
		LABEL5,			// VIP专区标签
		LABEL6,			// 道具标签
	}
	
	/// <summary>
	/// 滚动文字的相关记录
	/// </summary>
	public struct ShopRecord
	{
		/// <summary>
		/// One purchase record. vipLv greater than 0 adds a VIP tag, wareTempID is resolved
		/// according to the type passed to SetRollText, and wareSum becomes the count shown after "
		/// x".
		/// </summary>
		public string name;
		public int vipLv;
		public int wareTempID;
		public int wareSum;
	}

	//判断是否更新的标记
	private float lastFlashSaleUpdateTime = -1f;
	
	/// <summary>
	/// 跳转页码和按钮位置
	/// </summary>
	public struct PageAndPos
	{
		public int page;
		public int pos;
		
		// 打印信息
		public override string ToString()
		{
			// Renders, for example, page 2 and position 1 as page:2,pos:1.
			return string.Format("page:{0},pos:{1}", page, pos);
		}
	}
}
