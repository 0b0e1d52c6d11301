/*
 * Opens a UI panel (store, arena, fight club, guild or activity) when the local player walks
 * within range of this NPC, checking every 500 ms. The m_bIsInShop latch keeps the panel from
 * reopening until the player leaves range. Start also loads effect 10006 and attaches it under the
 * NPC.
 */
using UnityEngine;

public class CMapNpcShop : MonoBehaviour 
{
	public enum OpenUi
	{
		Shop = 0,
		Guild = 1,
		JJC = 2,
		BJC = 3,
		active = 4,
	};

	public GameDefine.ESHOP_LABEL_TYPE ShopType;

	public OpenUi openUi = OpenUi.Shop;
	/// <summary>
	/// Latch: true once a panel has opened or is already visible; cleared only when the player is
	/// out of range at a check.
	/// </summary>
	private bool m_bIsInShop = false;

	public float fTaskArea = 2.0f;	
	private CTimer_timeOut _masterCheckTimer = new CTimer_timeOut();
	
	private bool _bDestroyed = false;
	
	void Start()
	{
		_masterCheckTimer.StartTimer();

		EffectManager.Inst().LoadEffect(10006, OnLoadShopEffect);
	}
	
	void OnDestroy()
	{
		_bDestroyed = true;
	}

	void Update()
	{
		if(openUi == OpenUi.Shop)
		{
			// A Shop NPC whose type is outside the valid range does nothing.
			if (ShopType >= GameDefine.ESHOP_LABEL_TYPE.ESHOP_LABEL_END || ShopType <= GameDefine.ESHOP_LABEL_TYPE.ESHOP_LABEL_NONE)
				return;
		}
		// If the matching panel is already visible (opened some other way), the latch is set so
		// walking up does not open it again.
		if(openUi == OpenUi.Shop && CStore.Inst().IsVisible())
		{
			m_bIsInShop = true;
		}
		if(openUi == OpenUi.JJC && CArena.Inst().IsVisible())
		{
			m_bIsInShop = true;
		}
		if(openUi == OpenUi.Guild)
		{
			if(CGuildSystem.Inst().IsVisible() || COrganization.Inst().IsVisible())
			{
				m_bIsInShop = true;
			}
		}
		if(openUi == OpenUi.BJC && CFightClub.Inst().IsVisible())
		{
			m_bIsInShop = true;
		}
		if(openUi == OpenUi.active && CActive.Inst().IsVisible())
		{
			m_bIsInShop = true;
		}
		//
		CMyPlayer player = CUnitManager.Inst ()._MyPlayer;
		if (player == null)
			return;
		
		// --------------------
		if (player.IsInitMasterOk () == false) 
		{
			return;
		}
		//
		if (_masterCheckTimer.TimeOut (500)) 
		{
			// The range includes the player's radius, e.g. fTaskArea 2 plus radius 0.5 gives 2.5.
			if(Vector3.Distance(gameObject.transform.position, player.GetPosition()) < fTaskArea + player.GetVolumeRadius())	
			{
				if(m_bIsInShop)
					return;
				
				// The latch is set before the level and task checks, so a player who fails them is
				// not checked again until they leave range and return.
				m_bIsInShop = true;
				if(openUi == OpenUi.Shop)
				{
					//打开store界面
					PlaySound.Play(PlaySound.SoundType.Ui_OpenUI);
					CStore.Inst().ShowStore((int)ShopType);
				}
				else if(openUi == OpenUi.JJC)
				{
					//打开竞技场界面
					if(GameGlobal.g_userData.m_HLevel < 18)
						return;
					CArena.Inst().Show();
					PlaySound.Play(PlaySound.SoundType.Ui_OpenUI);
				}
				else if(openUi == OpenUi.BJC)
				{
					if(GameGlobal.g_userData.m_HLevel < 18)
						return;
					CFightClub.Inst().Show();
					PlaySound.Play(PlaySound.SoundType.Ui_OpenUI);
				}
				else if(openUi == OpenUi.Guild)
				{
					//打开公会界面
					if(GameGlobal.g_userData.m_HLevel < 20)
						return;
					// While task 85 or 86 is received, the guild panel does not open.
					if(UserTask.Inst().IsTaskReceive(85) 
						|| UserTask.Inst().IsTaskReceive(86))
						return;
					// Players without a guild (id 0) get the guild list; members get the
					// organization main panel.
					if(GameGlobal.g_userData.IGuildID == 0)//没加入公会
					{
						CGuildSystem.Inst().RequestGuildList();
						PlaySound.Play(PlaySound.SoundType.Ui_OpenUI);
					}
					else
					{
						COrganization.Inst().Open(COrganization.EPanelType.Main);
						PlaySound.Play(PlaySound.SoundType.Ui_OpenUI);
					}
				}
				else if(openUi == OpenUi.active)
				{
					CMainMenu.Inst().OpenActive();
					PlaySound.Play(PlaySound.SoundType.Ui_OpenUI);
				}
			}
			else
			{
				m_bIsInShop = false;
			}
		}	
	}
	
	//===============================加载特效
	private void OnLoadShopEffect(ResObj res)
	{
		if (res == null)
		{
			return;
		}
		// The load may finish after this object is destroyed, so the clone is skipped then.
		if (_bDestroyed)
		{
			return;
		}
		//
		GameObject gameObject = GameGlobal.g_res.GetMeshClone (res);
		if (gameObject == null) 
		{
			Debug.Log ("OnLoadShopEffect，obj null.");
			return;
		}
		
		gameObject.transform.parent = transform;
		gameObject.transform.localPosition = Vector3.zero;
	}

}
