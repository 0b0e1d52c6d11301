// The scenes that the code loads by name, built as the Unity editor had laid them out: the objects, components
// and inspector fields that src looks up.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;

public static class Scenes
{
	public static void Register(HostSettings s)
	{
		EngineHost.RegisterScene(GameMap.START_SCENE, () => StartScene(s));
		EngineHost.RegisterScene(GameMap.MAIN_SCENE, MainScene);
		EngineHost.RegisterScene(GameMap.CREATE_CHARACTER_SCENE, CreateCharacterScene);
		foreach (GameMap.GameSceneID id in Enum.GetValues(typeof(GameMap.GameSceneID)))
		{
			int scene = (int)id;
			EngineHost.RegisterScene(GameMap.GAME_SCENE + scene, () => GameScene(scene));
		}
	}

	// !StartScene: the IMGUI start screen on the main camera, the notice board, and the objects that live on
	static void StartScene(HostSettings s)
	{
		Build b = new Build();
		GameObject cam = b.Obj("Main Camera", typeof(Camera));
		cam.tag = "MainCamera";
		StartScene start = cam.AddComponent<StartScene>();
		start.m_sFuwuqiIP = "127.0.0.1";
		start.m_iFuwuqiPort = s.HttpPort;
		start.bTestGame = s.Channel == null;
		start._bkCamera = b.Obj("BackgroundCamera", typeof(Camera)).transform;
		start.m_textureInputField = Tex("InputField", 400, 80);
		start.m_textureSubAreaActive = Tex("SubAreaActive", 300, 90);
		start.m_textureSubAreaUnable = Tex("SubAreaUnable", 300, 90);
		start.m_textureStartBtnUp = Tex("StartBtnUp", 220, 70);
		start.m_textureStartBtnDown = Tex("StartBtnDown", 220, 70);
		start.m_textureStartBtnOver = Tex("StartBtnOver", 220, 70);
		start.m_textureStartBtnUnable = Tex("StartBtnUnable", 220, 70);
		start.m_textureStartLogo_hanwen = Tex("Logo_hanwen", 512, 256);
		start.m_textureStartLogo_zhongwen = Tex("Logo_zhongwen", 512, 256);
		start.m_textureStartLogo_yingwen = Tex("Logo_yingwen", 512, 256);
		start.m_textureUpdateBK = Tex("UpdateBK", 600, 30);
		start.m_textureUpdatePro = Tex("UpdatePro", 600, 30);

		// the notice board (StartScene_BoardUI: its close button calls ClickClose)
		b.Obj("BoardCanvas", typeof(RectTransform), typeof(Canvas));
		StartScene_BoardUI board = b.Obj("BoardCanvas/board", typeof(StartScene_BoardUI)).GetComponent<StartScene_BoardUI>();
		b.Obj("BoardCanvas/board/Board_PanelContent/Board_ScrollRect", typeof(ScrollRect));
		b.Obj("BoardCanvas/board/Board_PanelContent/Board_ScrollRect/Board_Content/TextDetails", typeof(Text));
		b.Get<Button>("BoardCanvas/board/Board_ButtonOk").onClick.AddListener(board.ClickClose);
		b.Get<Text>("BoardCanvas/board/Board_ButtonOk/Board_ButtonOkText").text = "OK";

		b.Obj("GameRes", typeof(GameRes));
		CSDK sdk = b.Obj("CSDK", typeof(CSDK)).GetComponent<CSDK>();
		sdk._qudao = s.Channel == null ? CSDK.QuDao.None : (CSDK.QuDao)Enum.Parse(typeof(CSDK.QuDao), s.Channel, true);
		if (s.Platform == RuntimePlatform.Android)
		{
			// the Android player: the app's activity with the channel SDKs (stubs/Sdk/Android.cs), analytics on
			// (the TalkingData stand-in only records), and Google Play purchases
			AndroidActivity.Install();
			sdk.TKDataAppID = "HostAnalytics";
			sdk.TKDataChannel = sdk._qudao.ToString();
			b.Obj("CIAPCrossAndroid", typeof(CIAPCrossAndroid));
		}
		b.Obj("SoundManger", typeof(SoundManger));
		b.Obj("EventSystem", typeof(EventSystem), typeof(StandaloneInputModule), typeof(CEventSystem));
		foreach (string canvas in new[] { "BottomCanvas", "MiddleCanvas", "TopCanvas", "WorldCanvas", "CloudCanvas" })
			b.Obj(canvas, typeof(RectTransform), typeof(Canvas));
	}

	static Texture2D Tex(string name, int w, int h) { return new Texture2D(w, h) { name = name }; }

	// mainScene: InitMain, whose mainObj is the Main prefab (Main with its joystick)
	static void MainScene()
	{
		Build b = new Build();
		b.Obj("Main Camera", typeof(Camera)).tag = "MainCamera";
		GameObject main = Prefab.Parse(".: Main\nJoystick: GUITexture, JoystickC", "Main");
		main.GetComponent<Main>().m_joystick = main.transform.Find("Joystick").GetComponent<JoystickC>();
		b.Obj("InitMain", typeof(InitMain)).GetComponent<InitMain>().mainObj = main;
	}

	// CreateCharacterScene: the preview camera (CCreateCharacterInit) and the CreateRole panel with its
	// inspector fields and uGUI events
	static void CreateCharacterScene()
	{
		Build b = new Build();
		b.Obj("Directional light", typeof(Light));
		GameObject cam = b.Obj("Main Camera", typeof(Camera), typeof(BloomOptimized));
		cam.tag = "MainCamera";
		CCreateCharacterInit init = cam.AddComponent<CCreateCharacterInit>();
		init.pos_player = b.Obj("pos_player").transform;
		init.clothes = new int[] { 1, 2 };   // body ids of the outfits to try (Assets/StreamingAssets/data/src/clothes.txt)
		init.weapons = new int[] { 1, 1 };   // weapon model id shown with each outfit

		const string P = "CreateRoleWindows/CreateRolePanel/";
		init.TheUIOBject = b.Obj("CreateRoleWindows", typeof(RectTransform), typeof(Canvas));
		CreateRole cr = b.Obj(P.TrimEnd('/'), typeof(Animator), typeof(CreateRole)).GetComponent<CreateRole>();
		cr.CreateRolePanelAnimator = cr.GetComponent<Animator>();
		cr.CreateRole_Role = b.Obj(P + "CreateRole_Role");
		cr.CreateRole_Weapon = b.Obj(P + "CreateRole_Weapon");
		cr.CreateRole_Clothes = b.Obj(P + "CreateRole_Clothes");

		string R = P + "CreateRole_Role/";
		cr.CreateRole_RoleTitle0 = b.Get<Text>(R + "CreateRole_RoleTitle0");
		cr.CreateRole_RoleTitle1 = b.Get<Text>(R + "CreateRole_RoleTitle1");
		ToggleGroup roles = b.Get<ToggleGroup>(R + "CreateRole_RoleToggleGroup");
		cr.CreateRole_RoleTogglBoy = MakeToggle(b, R + "CreateRole_RoleToggleGroup/CreateRole_RoleTogglBoy", roles, cr.CreateRole_RoleToggleOnValueChange);
		cr.CreateRole_RoleTogglBoyText = b.Get<Text>(R + "CreateRole_RoleToggleGroup/CreateRole_RoleTogglBoy/CreateRole_RoleTogglBoyText");
		cr.CreateRole_RoleTogglGirl = MakeToggle(b, R + "CreateRole_RoleToggleGroup/CreateRole_RoleTogglGirl", roles, cr.CreateRole_RoleToggleOnValueChange);
		cr.CreateRole_RoleTogglGirlText = b.Get<Text>(R + "CreateRole_RoleToggleGroup/CreateRole_RoleTogglGirl/CreateRole_RoleTogglGirlText");
		cr.CreateRole_RoleContent = b.Get<Text>(R + "CreateRole_RoleContentScrollRect/CreateRole_RoleContent");
		b.Get<Scrollbar>(R + "CreateRole_RoleContentScrollbar").onValueChanged.AddListener(cr.CreateRole_RoleContentScrollbarOnValueChange);
		cr.CreateRole_RoleSeal = b.Obj(R + "CreateRole_RoleSeal");
		cr.CreateRole_RoleInputTitle = b.Get<Text>(R + "CreateRole_RoleInputTitle");
		cr.CreateRole_RoleTips0 = b.Get<Text>(R + "CreateRole_RoleTips0");
		cr.CreateRole_RoleTips1 = b.Get<Text>(R + "CreateRole_RoleTips1");
		cr.CreateRole_Dice = MakeButton(b, R + "CreateRole_Dice", cr.RoleDiceNameOnClick);
		MakeButton(b, R + "CreateRole_RoleNext", cr.RoleNextButtonOnClick);

		string W = P + "CreateRole_Weapon/";
		cr.CreateRole_WeaponTitle0 = b.Get<Text>(W + "CreateRole_WeaponTitle0");
		ToggleGroup weapons = b.Get<ToggleGroup>(W + "CreateRole_WeaponToggleGroup");
		Toggle[] wt = new Toggle[4];
		Text[] wtText = new Text[4];
		for (int i = 0; i < 4; i++)
		{
			string t = W + "CreateRole_WeaponToggleGroup/CreateRole_WeaponToggle" + i;
			wt[i] = MakeToggle(b, t, weapons, cr.CreateRole_WeaponToggleOnValueChange);
			wtText[i] = b.Get<Text>(t + "/CreateRole_WeaponToggle" + i + "Text");
		}
		cr.CreateRole_WeaponToggle0 = wt[0]; cr.CreateRole_WeaponToggle1 = wt[1]; cr.CreateRole_WeaponToggle2 = wt[2]; cr.CreateRole_WeaponToggle3 = wt[3];
		cr.CreateRole_WeaponToggle0Text = wtText[0]; cr.CreateRole_WeaponToggle1Text = wtText[1]; cr.CreateRole_WeaponToggle2Text = wtText[2]; cr.CreateRole_WeaponToggle3Text = wtText[3];
		cr.CreateRole_WeaponTipsGroup = b.Obj(W + "CreateRole_WeaponTipsGroup");
		cr.CreateRole_WeaponTips0 = b.Get<Text>(W + "CreateRole_WeaponTipsGroup/CreateRole_WeaponTips0");
		cr.CreateRole_WeaponTips1 = b.Get<Text>(W + "CreateRole_WeaponTipsGroup/CreateRole_WeaponTips1");
		cr.CreateRole_WeaponStart = MakeButton(b, W + "CreateRole_WeaponStart", cr.WeaponStartButtonOnClick);
		cr.CreateRole_WeaponStartText = b.Get<Text>(W + "CreateRole_WeaponStart/CreateRole_WeaponStartText");
		cr.CreateRole_ClothesName = b.Get<Text>(W + "CreateRole_ClothesName");

		string C = P + "CreateRole_Clothes/";
		cr.CreateRole_ClothesTitle = b.Get<Text>(C + "CreateRole_ClothesTitle");
		cr.CreateRole_ClothesLeft = MakeButton(b, C + "CreateRole_ClothesLeft", cr.CreateRole_ClothesLeftClick);
		cr.CreateRole_ClothesRight = MakeButton(b, C + "CreateRole_ClothesRight", cr.CreateRole_ClothesRightClick);

		// the mask over the panel while an animation plays or a request is out
		cr.CreateRoleMask = b.Obj(P + "CreateRoleMask", typeof(Image));
		MakeButton(b, P + "CreateRoleMask", cr.MaskCLick);

		// The panel's "in" animation ends with the event UI_In_End (it makes the name field and picks the
		// defaults). The "start" animation (State 1) would end with PlayStartEnd, but OnCreateUserOK already
		// calls it, so it is not fired a second time.
		AnimationEndEvent ev = cr.gameObject.AddComponent<AnimationEndEvent>();
		ev.target = cr;
		ev.method = "UI_In_End";
		ev.delay = 1f;
	}

	static Toggle MakeToggle(Build b, string path, ToggleGroup group, Action<Toggle> onChange)
	{
		Toggle t = b.Get<Toggle>(path);
		t.isOn = false;
		t.group = group;
		t.onValueChanged.AddListener(on => onChange(t));
		return t;
	}

	static Button MakeButton(Build b, string path, UnityEngine.Events.UnityAction onClick)
	{
		Button button = b.Get<Button>(path);
		button.onClick.AddListener(onClick);
		return button;
	}

	// gamescene_N: the map's main camera with the player control, the scene start and the opening movie
	static void GameScene(int scene)
	{
		Build b = new Build();
		b.Obj("Directional light", typeof(Light));
		b.Obj("Main Camera", typeof(Camera), typeof(CUserControl), typeof(SceneInit), typeof(OpeningMovie)).tag = "MainCamera";
		// the ground the units stand and walk on: a flat box whose top is y = 0 (layer 0, as GameApi.GetCheckTerrianPos casts for)
		GameObject ground = b.Obj("Terrain", typeof(Collider));
		ground.transform.position = new Vector3(0f, -0.5f, 0f);
		ground.transform.localScale = new Vector3(2000f, 1f, 2000f);
		if (scene == (int)GameMap.GameSceneID.GameSceneID_camp) { CampTaskNpc(b); CampStoreNpc(b); }
		if (scene == (int)GameMap.GameSceneID.GameSceneID_home_1) HomeScene.Build();
	}

	// a standing camp NPC (model 5) with its part (shop or quest giver)
	static GameObject CampNpc(Build b, string name, Type part, Vector3 pos, string myName)
	{
		GameObject npc = b.Obj(name, typeof(CMapNpc), part);
		npc.transform.position = pos;
		CMapNpc mapNpc = npc.GetComponent<CMapNpc>();
		mapNpc.NpcModelID = 5;
		mapNpc.MyName = myName;
		mapNpc.bMoveEnable = false;
		return npc;
	}

	// the camp's storekeeper, three steps north of the start point (W walks there): CMapNpcShop opens his store
	// (CStore, store type 106) when the player comes within its fTaskArea
	static void CampStoreNpc(Build b)
	{
		GameObject npc = CampNpc(b, "npc_storekeeper", typeof(CMapNpcShop), new Vector3(25, 0, 22), "g1005");
		npc.GetComponent<CMapNpcShop>().ShopType = GameDefine.ESHOP_LABEL_TYPE.SHOP_LABEL_NPC_QUARTERMASTER;
	}

	// the camp's quest giver, a map NPC placed in the scene beside the start point: it gives and takes back each task
	// whose row of the task table names the Quartermaster on the camp's map (31): 100001, 25, 26 and 3. CMapNpcTask
	// opens the quest dialog (CTaskDetailt) when the player stands within its fTaskArea
	static void CampTaskNpc(Build b)
	{
		GameObject npc = CampNpc(b, "npc_quartermaster", typeof(CMapNpcTask), new Vector3(27, 0, 25), "g1001");
		CMapNpcTask task = npc.GetComponent<CMapNpcTask>();
		string[] speak = { "g1004", "g1004", "g1004", "g1004" };
		task.taskIDList_accept = new[] { 100001, 25, 26, 3 };
		task.taskSpeakList_accept = speak;
		task.taskSpeakList_accepted = speak;
		task.taskIDList_done = new[] { 100001, 25, 26, 3 };
		task.taskSpeakList_done = speak;
	}

	// makes objects by their path from a root of the scene, with the components named; a child of a
	// RectTransform gets a RectTransform, as uGUI objects do
	sealed class Build
	{
		readonly Dictionary<string, GameObject> m_made = new Dictionary<string, GameObject>();

		public GameObject Obj(string path, params Type[] components)
		{
			GameObject go;
			if (!m_made.TryGetValue(path, out go))
			{
				int i = path.LastIndexOf('/');
				GameObject parent = i < 0 ? null : Obj(path.Substring(0, i));
				go = new GameObject(path.Substring(i + 1));
				if (parent != null)
				{
					if (parent.transform is RectTransform) go.AddComponent<RectTransform>();
					go.transform.SetParent(parent.transform, false);
				}
				m_made[path] = go;
			}
			foreach (Type t in components)
				if (go.GetComponent(t) == null) go.AddComponent(t);
			return go;
		}

		public T Get<T>(string path) where T : Component { return (T)Obj(path, typeof(T)).GetComponent(typeof(T)); }
	}
}

// Stands in for an animation of Unity's Animator that ends with an event: when the object is shown, the
// method is called on the target after the animation's length.
public class AnimationEndEvent : MonoBehaviour
{
	public MonoBehaviour target;
	public string method;
	public float delay;

	void OnEnable()
	{
		StartCoroutine(Fire());
	}

	IEnumerator Fire()
	{
		yield return new WaitForSeconds(delay);
		target.GetType().GetMethod(method).Invoke(target, null);
	}
}
