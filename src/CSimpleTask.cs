/*
 * Drives a singleton HUD panel for the main task. It shows the task's name and condition, a finish
 * marker, a tracking button and a daily-task counter. It also draws an immediate-mode guide arrow
 * with a caption. ShowTaskTips and ShowWhirlSightTips set the tips state, the start position, the
 * caption and a timeout. Render must run during an IMGUI pass: it draws the arrow and advances the
 * state when the timer expires. FubenJiantou goes to Xuanzhuan, then Guaji, then None, and
 * TaskJiantou goes straight to None. CloseTaskTips ends any sequence. Clicks are ignored in
 * dungeon UI and in the home FIGHT state, and UpdateDayTask hides the daily entry under the same
 * condition.
 */
using UnityEngine;
using UnityEngine.UI;

public class CSimpleTask : CUIObject
{
	private enum TipsType
	{
		None,
		TaskJiantou,
		FubenJiantou,
		Xuanzhuan,
		Guaji,
	}

	/// <summary>
	/// Each Render call moves the arrow 0.2 units, so one sweep across the 0 to 10 range takes 50
	/// calls.
	/// </summary>
	private const float ChangeJiantouSpeed = 0.2f;
	private const uint XoffMax = 10;
	/// <summary>
	/// FubenTipsGap is the timeout given to each step of the dungeon tip sequence.
	/// </summary>
	private const int FubenTipsGap = 2000;

    /// <summary>
    /// The tracking button uses the Normal position when daily tasks exist. When there are none it
    /// moves to the Fight position, 33.5 units higher in y.
    /// </summary>
    private Vector3 SimpleTask_button_zhuizongNormal = new Vector3(401.4f, 199.7f, 0f);
    private Vector3 SimpleTask_button_zhuizongFight = new Vector3(401.4f, 233.2f, 0f);

	private Button SimpleTask_button_kongbai;
	private Text SimpleTask_name1;
	private Text SimpleTask_content1;
	private Button SimpleTask_button_zhuizong;
	private Text SimpleTask_button_zhuizongText;
	private Image SimpleTask_content_imageFinish;
	private Image SimpleTask_content_imageUnFinish;
	private GameObject dayTask;
	private Button dayTaskButton;
	private Text dayTaskText;

	/// <summary>
	/// This is +1 while the arrow moves right and -1 while it moves back. DoMyWindow flips it at
	/// the bounds.
	/// </summary>
	private float m_bLeftArrowCoefficient = 1;
	private Rect m_arrowRect;
	private float m_fNowMoveX;
	private float m_fStartX;
	private float m_fStartY;
	private Texture2D m_arrowTexture;
	private GUIStyle m_arrowTextureFontRectStyle;
	private Rect m_arrowTextureFontRect = new Rect();
	private string m_sTipsStr = string.Empty;
	private CTimer_OutOnce tipsTimer;
	private uint TipsShowTimer;
	
	private Texture2D xuanzhuanTexture;
	private Rect xuanzhuanRect = new Rect();
	private GUIStyle m_xuanzhuanFontRectStyle;
	private Rect xuanzhuanFontRect = new Rect();
	private string xuanzhuanFont = string.Empty;
	private string xuanzhuanCloseFont = string.Empty;

	private TipsType tips;
	/// <summary>
	/// This 1360x768 area is the clipping group that PlayArrow draws inside.
	/// </summary>
	private Rect m_rect = new Rect();

	private CSimpleTask() 
	{
  		m_sObjectName = "simpletask";
        m_iConstOrder = 13;
		// The timer is started here so that Render's TimeOut check always has a start point.
		tipsTimer = new CTimer_OutOnce();
		tipsTimer.StartTimer();
		m_rect.width = 1360;
		m_rect.height = 768;
	}
	
	private static CSimpleTask self = null;
	/// <summary>
	/// The panel is created lazily on first access and is shared by every caller.
	/// </summary>
	public static CSimpleTask Inst()
	{
		if(self == null)
		{
			self = new CSimpleTask();
		}
		return self;
	}

	protected override bool IniElement()
    {
		SimpleTask_button_zhuizong = CUiApi.FindButton("SimpleTask_button_zhuizong", windowObject.transform);
		SimpleTask_button_zhuizongText = CUiApi.FindText("SimpleTask_button_zhuizongText",SimpleTask_button_zhuizong.transform);
		SimpleTask_button_zhuizongText.text = DataManager.Inst().GetSystemTextByKey(863);
		SimpleTask_content1 = CUiApi.FindText("SimpleTask_content1",windowObject.transform);
		SimpleTask_content_imageFinish = CUiApi.FindImage("SimpleTask_content_imageFinish",SimpleTask_content1.transform);
		SimpleTask_content_imageUnFinish= CUiApi.FindImage("SimpleTask_content_imageUnFinish",SimpleTask_content1.transform);
		SimpleTask_button_kongbai = CUiApi.FindButton("SimpleTask_button_kongbai",windowObject.transform);
		SimpleTask_name1 = CUiApi.FindText("SimpleTask_name1",windowObject.transform);
		dayTask = CUiApi.FindGameObject("dayTask", windowObject.transform);
		dayTaskButton = CUiApi.FindButton("dayTask/dianjiquyuyanshen", windowObject.transform);
		dayTaskText = CUiApi.FindText("dayTask/Text", windowObject.transform);

		// If the main task is already accepted, its detail window opens (unless it is already
		// open). Otherwise the click tracks a task through Zhuizong.
		SimpleTask_button_kongbai.onClick.AddListener(delegate() 
		{
			// Taps are ignored in daily dungeons and in the home FIGHT state. The daily-quest button and
			// UpdateDayTask check the same condition.
			if(CUIManager.Inst().GetUIState() == CUIManager.UIState.UIState_Fuben // 日常副本
				|| (CUIManager.Inst().GetUIState() == CUIManager.UIState.UIState_Home 
			        && CHomeManager.Inst().GetHomeState() == CHomeManager.HOME_STATE.FIGHT)
				)
			{
				return;
			}
			PlaySound.Play(PlaySound.SoundType.Ui_common);

			TaskData task = UserTask.Inst().GetMainTask();
			if(task == null || task.taskTemp == null)
			{
				return;
			}

			if(task.m_bIsHad)
			{
				if(!CTaskDetailt.Inst().IsVisible())
				{
					CTaskDetailt.Inst().ReadReceiveTask(UserTask.Inst().GetReceiveMainTask());
				}
			}
			else
			{
				Zhuizong();
			}
		});
        SimpleTask_button_zhuizong.onClick.AddListener(delegate()
        {
			PlaySound.Play(PlaySound.SoundType.Ui_common);

			TaskData task = UserTask.Inst().GetMainTask();
			// This branch covers an accepted dungeon task that is not yet finishable. Any other
			// case simply tracks.
			if(task != null && task.m_bIsHad && TaskApi.IsFubenTask(task) && !task.m_bCanFinish)
			{
				// Map IDs from 1 to 99 open the world map. IDs 5 and up use the current dungeon
				// progress area. IDs 1 to 4 are cast directly, so ID 3 opens area
				// (EDAY_TASK_AREA)3. Every other ID opens the dungeon panel, with type and
				// difficulty derived from that ID.
				if(task.taskTemp.m_iMapID > 0 && task.taskTemp.m_iMapID < 100)
				{
					if(task.taskTemp.m_iMapID >= 5)
					{//前往副本，需要检查进度
						CWorldMap.Inst().ForceOpenArea(GameApi.GetFubenProgress());
					}
					else
					{
						CWorldMap.Inst().ForceOpenArea((GameDefine.EDAY_TASK_AREA)task.taskTemp.m_iMapID);
					}
				}
				else
				{
					CDungeons.Inst().Open(GameMap.GetFubenTypeFromMapID(task.taskTemp.m_iMapID), true, GameMap.GetFubenDifficulty(task.taskTemp.m_iMapID),CDungeons.EPanelType.Info);
				}
			}
			else
			{
            	Zhuizong();
			}
            // The new-guide hook runs on every tracking click, whichever branch was taken.
            CNewGuide.Inst().OnNewGuy_Task(1);
        });
		dayTaskButton.onClick.AddListener(delegate()
		{
			if(CUIManager.Inst().GetUIState() == CUIManager.UIState.UIState_Fuben // 日常副本
				|| (CUIManager.Inst().GetUIState() == CUIManager.UIState.UIState_Home 
			    && CHomeManager.Inst().GetHomeState() == CHomeManager.HOME_STATE.FIGHT)
				)
			{
				return;
			}

			PlaySound.Play(PlaySound.SoundType.Ui_common);
			if(!DailyTask.Inst().IsVisible())
			{
				DailyTask.Inst().Show();
			}
		});
		// The click listeners above are already attached even when this returns false.
		if(GameGlobal.g_res == null)
			return false;
		m_arrowTexture = (Texture2D)GameGlobal.g_res.Load_UIImage("Task_arrow","NewGuide/");
		// The arrow rect takes its size from the texture, and DoMyWindow uses that size to align
		// the arrow's tip.
		m_arrowRect.width = m_arrowTexture.width;
		m_arrowRect.height = m_arrowTexture.height ;
		m_arrowTextureFontRect.width = 500;
		m_arrowTextureFontRect.height = 30;
		m_arrowTextureFontRectStyle = new GUIStyle();
        m_arrowTextureFontRectStyle.normal.textColor = new Color(0f, 1f, 192 / 255f);
		m_arrowTextureFontRectStyle.fontSize = 30;
		m_arrowTextureFontRectStyle.alignment = TextAnchor.MiddleRight;
		xuanzhuanFontRect.width = 500;
		xuanzhuanFontRect.height = 35;
		m_xuanzhuanFontRectStyle = new GUIStyle();
		m_xuanzhuanFontRectStyle.normal.textColor = new Color(0f,1f,192/255f);
		m_xuanzhuanFontRectStyle.fontSize = 30;
		m_xuanzhuanFontRectStyle.alignment = TextAnchor.MiddleCenter;

		xuanzhuanFont = DataManager.Inst().GetSystemTextByKey(1025);
		xuanzhuanCloseFont = DataManager.Inst().GetSystemTextByKey(1033);
		return true;
	}
	
	private void PlayArrow()
	{
		GUI.BeginGroup(m_rect);

		DoMyWindow();
		
		GUI.EndGroup();
	}
	
	private void DoMyWindow()
	{
		// The arrow and caption are drawn only while no rotate texture is loaded. During the
		// Xuanzhuan step the rotate image and its caption are drawn instead.
		if(xuanzhuanTexture == null)
		{
			// These shifts place the start point at the arrow's right middle. They do not
			// accumulate, because Render resets x and y from m_fStartX/m_fStartY before each draw.
			m_arrowRect.x -= m_arrowRect.width ;
			m_arrowRect.y -= m_arrowRect.height/2;
			
			m_fNowMoveX += (ChangeJiantouSpeed*m_bLeftArrowCoefficient) ;
			// The offset bounces between 0 and XoffMax. Overshooting either bound clamps it and
			// reverses the direction.
			if(m_fNowMoveX > XoffMax)
			{
				m_fNowMoveX = XoffMax;
				m_bLeftArrowCoefficient = -1;
			}
			else if (m_fNowMoveX < 0)
			{
				m_fNowMoveX = 0;
				m_bLeftArrowCoefficient = 1;
			}
			
			m_arrowRect.x += m_fNowMoveX;
			GUI.DrawTexture(m_arrowRect,m_arrowTexture);

			
			// The right-aligned caption box ends where the arrow begins and sits just below its
			// vertical middle.
			m_arrowTextureFontRect.x = m_arrowRect.x-m_arrowTextureFontRect.width;
			m_arrowTextureFontRect.y = m_arrowRect.y+m_arrowTextureFontRect.height/2+15;
			if(tips == TipsType.Guaji)
			{
				// In the Guaji step the caption switches to the close text while the automatic
				// prompt is visible.
				if(CAutomaticPrompt.Inst().IsVisible())
				{
					CUIManager.LabelStroke(m_arrowTextureFontRect, xuanzhuanCloseFont, m_arrowTextureFontRectStyle);
				}
				else
				{
					CUIManager.LabelStroke(m_arrowTextureFontRect, m_sTipsStr, m_arrowTextureFontRectStyle);
				}
			}
			else
			{
				CUIManager.LabelStroke(m_arrowTextureFontRect, m_sTipsStr, m_arrowTextureFontRectStyle);
			}
		}
		else
		{
			GUI.DrawTexture(xuanzhuanRect,xuanzhuanTexture);  
			CUIManager.LabelStroke(xuanzhuanFontRect,xuanzhuanFont,m_xuanzhuanFontRectStyle);
		}
	}

	public void Zhuizong()
	{
		// Tracking is refused outside the normal UI state and during auto-pathing. Only past these
		// two checks are the tips closed.
		if(!CUIManager.Inst().IsNormalUIState())
		{
			return ;
		}
		if ( CMyPlayerAutoPath.g_bInAutoPath ) 
		{
			return;
		}

		TaskData task = UserTask.Inst().GetReceiveMainTask();
		// With no accepted main task, the first receivable task is tracked instead, using the
		// extra flag.
		if (task == null || task.taskTemp == null) 
		{
			//没有可追踪的任务，看看是否有能接的任务
			task = UserTask.Inst().GetCanReceiveTask();
			if(task == null || task.taskTemp == null)
			{
				return;
			}
			// A home task tracked from outside the home map only produces a prompt and is not
			// followed.
			if(TaskApi.IsHomeTask(task) &&  !GameMap.IsInMap_home())
			{//从城外出发获得家园隐藏任务，在此处追踪，需要提示
				CSystemPrompt.Inst().ShowPrompt(CSystemPrompt.EPROMPT_TYPE.PROMPT_TYPE_UI,DataManager.Inst().GetSystemTextByKey(1024),new Color());
			}
			else
			{
				UserTask.Inst().FollowTask(task,true);
			}
		} 
		else 
		{
			if(TaskApi.IsHomeTask(task) && !GameMap.IsInMap_home())
			{
				CSystemPrompt.Inst().ShowPrompt(CSystemPrompt.EPROMPT_TYPE.PROMPT_TYPE_UI,DataManager.Inst().GetSystemTextByKey(1024),new Color());
			}
			else
			{
				UserTask.Inst().FollowTask(task);
			}
		}
		CloseTaskTips();
	}

	public void ChangeTaskLight(TaskData task)
	{
		if(!IsVisible())
		{
			return;
		}

		// The finish and unfinished markers are exclusive and follow m_bCanFinish.
		if(task == null)
			return;
		if(task.m_bCanFinish)
		{
            SimpleTask_content_imageFinish.gameObject.SetActive(true);
			SimpleTask_content_imageUnFinish.gameObject.SetActive(false);
		}
		else
		{
			SimpleTask_content_imageFinish.gameObject.SetActive(false);
			SimpleTask_content_imageUnFinish.gameObject.SetActive(true);
		}
	}
	

    public override void Show()
    {
        TaskData task = UserTask.Inst().GetMainTask();
		// Without a main task and template the panel is not shown at all.
		if (task == null || task.taskTemp == null)
			return;
			
        base.Show();

		if(task.m_bIsHad)
		{
        	SimpleTask_name1.text = task.taskTemp.m_sName;
        	SimpleTask_content1.text = task.taskTemp.m_sFinishCondition;
		}
		else
		{
			SimpleTask_name1.text = DataManager.Inst().GetSystemTextByKey(1022);
			SimpleTask_content1.text = DataManager.Inst().GetSystemTextByKey(1023);
		}
        
		// Both of these calls return early unless IsVisible() is true, so they follow base.Show().
		ChangeTaskLight(task);

		UpdateDayTask();
	}

	public void UpdateDayTask()
	{
		if(!IsVisible())
			return;

		if(CUIManager.Inst().GetUIState() == CUIManager.UIState.UIState_Fuben //日常副本
		    || (CUIManager.Inst().GetUIState() == CUIManager.UIState.UIState_Home 
		    && CHomeManager.Inst().GetHomeState() == CHomeManager.HOME_STATE.FIGHT)
		   )
		{
			dayTask.gameObject.SetActive(false);
		}
		else
		{
			// When shown, the counter reads the label, then the finished count, then the daily
			// total.
			int n = DailyTask.Inst().GetDailyTaskNum();
			if (n == 0)
			{
				dayTask.gameObject.SetActive(false);
			}
			else
			{
				dayTask.gameObject.SetActive(true);
				dayTaskText.text = DataManager.Inst().GetSystemTextByKey(961) + "  " + UserAchievement.Inst().GetDayFinishCount() + " / "
					+ DailyTask.Inst().GetDailyTaskNum();
			}
		}

		//家园野外信息放在后面DailyTask刷新后，因为日常任务参数会在隐藏界面的位置，在家园野外状态下设置成没有任务的位置。
		if(GameMap.IsInMap_fb() && !GameMap.IsInMap_home())
		{//家园野外要隐藏追踪按钮
			SimpleTask_button_zhuizong.gameObject.SetActive(false);
		}
		else
		{
			SimpleTask_button_zhuizong.gameObject.SetActive(true);
			if(DailyTask.Inst().GetDailyTaskNum() == 0)
			{//找新位置
				SimpleTask_button_zhuizong.transform.localPosition = SimpleTask_button_zhuizongFight;
			}
			else
			{//回原位置
				SimpleTask_button_zhuizong.transform.localPosition = SimpleTask_button_zhuizongNormal;
			}
			//战斗任务栏位置调整，需刷新提示的位置
			if(tips == TipsType.TaskJiantou)
			{
				if(GameGlobal.g_userData.m_HLevel > 20)
				{
					CloseTaskTips();
				}
				else
				{
					ShowTaskTips(86400000);
				}
			}
		}
		CUserButton.Inst().UpdateCameraButton();
	}

    public override void Clear()
    {
		base.Clear();
    }

	// 外层Panel刷新
	public void Render()
	{
		if(!IsVisible() || tips == TipsType.None)
			return ;

		// While the new guide is active, the tips stay suppressed, except during the
		// dungeon-operation guide, which closes them.
		if(CNewGuide.Inst().m_enable)
		{
			if(CNewGuide.Inst().GetID() == CNewGuide.TYPEID.newFubenOperate)
			{//强制关闭提示的玩家在完成副本引导后前往其他地方，提示依然存在
				CloseTaskTips();
			}
			else
			{
				return;
			}
		}

		if(tips == TipsType.TaskJiantou && CAutomaticPrompt.Inst().IsVisible())
		{
			return;
		}

		// Nothing is drawn while any other UI is open, though the timer keeps running.
		if(GameApi.IsHasOpenUi(null))
		{
			return;
		}
		
		m_arrowRect.x = m_fStartX;
		m_arrowRect.y = m_fStartY;
		PlayArrow() ;
		
		if(tipsTimer.TimeOut(TipsShowTimer))
		{
			switch(tips)
			{
			case TipsType.TaskJiantou:
				CloseTaskTips();
				break;
			case TipsType.FubenJiantou:
				tips = TipsType.Xuanzhuan;
				// The rotate image is centred horizontally and placed 150 above the vertical
				// centre. With a 1280x720 screen and a 200x100 texture, x is 540 and y is 160.
				xuanzhuanTexture = (Texture2D)GameGlobal.g_res.Load_UIImage("NewGuide_huadong", "NewGuide/");
				xuanzhuanRect.width = xuanzhuanTexture.width;
				xuanzhuanRect.height = xuanzhuanTexture.height;
				xuanzhuanRect.x = (float)(Screen.width/2-xuanzhuanTexture.width/2);
				xuanzhuanRect.y = (float)(Screen.height/2-xuanzhuanTexture.height/2-150);
				// The rotate caption is centred on the image, 100 below its top.
				xuanzhuanFontRect.x = xuanzhuanRect.x+xuanzhuanRect.width/2-xuanzhuanFontRect.width/2;
				xuanzhuanFontRect.y = xuanzhuanRect.y+100;
				TipsShowTimer = CSimpleTask.FubenTipsGap;
				tipsTimer.StartTimer();
				break;
			case TipsType.Xuanzhuan:
				xuanzhuanTexture = null;
				// The Guaji step moves the arrow to a fixed point and restarts the timer with the
				// dungeon gap.
				m_fStartX = 1220;
				m_fStartY = 374;
				m_sTipsStr = DataManager.Inst().GetSystemTextByKey(1031);
				TipsShowTimer = CSimpleTask.FubenTipsGap;
				tips = TipsType.Guaji;
				tipsTimer.StartTimer();
				break;
			case TipsType.Guaji:
				CloseTaskTips();
				break;
			}
		}
	}
	
	public void ShowTaskTips(uint iTipsTime = 86400000)
	{
		// Players above level 20 never get this tip.
		if(GameGlobal.g_userData.m_HLevel > 20)
		{
			return ;
		}
		//家园建筑，装饰不出现此类提示
		if(GameMap.IsInMap_move() || (GameMap.IsInMap_home() && CHomeManager.Inst().GetHomeState()== CHomeManager.HOME_STATE.NORMAL))
		{//城镇，大地图，家园野外可以接受或完成的任务
			// A tip is offered only when there is a task to follow, either accepted or receivable.
			if(UserTask.Inst().GetReceiveMainTask() == null && UserTask.Inst().GetCanReceiveTask() == null)
			{
				return;
			}
			m_fStartX = 1009;
			// The start y follows the tracking button, which sits higher when there are no daily
			// tasks.
			if(DailyTask.Inst().GetDailyTaskNum() == 0)
			{
				m_fStartY = 146.5f;
			}
			else
			{
				m_fStartY = 180;
			}
			m_sTipsStr = DataManager.Inst().GetSystemTextByKey(1020);
			TipsShowTimer = iTipsTime;
			tips = TipsType.TaskJiantou;
			tipsTimer.StartTimer();
		}
	}

	public void ShowWhirlSightTips()
	{
		// The dungeon tip sequence is not started while the dungeon result panel is visible.
		if (CFubenOver.Inst().IsVisible())
		{
			return;
		}
		m_fStartX = 1130;
		m_fStartY = 150;
		m_sTipsStr = DataManager.Inst().GetSystemTextByKey(1021);
		TipsShowTimer = CSimpleTask.FubenTipsGap;
		tips = TipsType.FubenJiantou;
		tipsTimer.StartTimer();
	}

	public void CloseTaskTips()
	{
		tips = TipsType.None;
		m_sTipsStr = string.Empty;
		// Clearing the rotate texture returns DoMyWindow to drawing the arrow when the next tip
		// starts.
		xuanzhuanTexture = null;
	}

}
