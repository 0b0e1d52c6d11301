/*
 * Drives the character attribute window. It binds its widgets from the scene hierarchy once, then
 * refreshes level, experience, the overview lines and the secondary values from the global user
 * data each time it is shown or updated. Points for attack, defense and energy are edited locally
 * in runs. AddPointEvent and CutPointEvent move points between the remaining pool and one
 * attribute, with a step that grows as the run lengthens, and PointEndEvent then sends the run's
 * total to the server as one add or subtract message. A detail panel toggles per attribute and
 * fills ten reusable rows, and public static helpers compute attack tendency, defense percentages
 * and health figures.
 */
using System;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;
using System.Linq;
/// <summary>
/// Single window object reached through Inst; the constructor is private, so Inst is the only way
/// to get one.
/// </summary>
public class CProperty : CUIObject
{
	#region 枚举
	/// <summary>
	/// The three attributes that take points. NONE means no point run is active, or no detail panel
	/// is open when used for AdvancedType.
	/// </summary>
	public enum EADVANCED:int
	{
		NONE,
		ATTACK,
		DEFENSE,
		ENERGY,
	}

	/// <summary>
	/// Keys for the overview lines. Each key is passed to ChineseCharacter to fetch both the line
	/// label and the explanation shown in its tip.
	/// </summary>
	public enum EPropertyOverview
	{
		None, TotalHP, HPReply, TotalMP, MPReply, WeaponLevel, WeaponGrade,
		AttackTendency, DefensiveCapability, FirstAid,
	}
	#endregion

	/// <summary>
	/// Lock taken around every change to the local point counters in AddPointEvent and
	/// CutPointEvent.
	/// </summary>
	private  object sync = new object();
    /// <summary>
    /// Sets the base-class window name and coexist flag before any initialisation runs.
    /// </summary>
    private CProperty() 
	{
		m_sObjectName = "propertywindow";	
		 m_iNoCoexistUi = false;
		
	}           
    /// <summary>
    /// Cached instance returned by Inst.
    /// </summary>
    private static CProperty self = null;        
    /// <summary>
    /// Element colors, public and static so the static tendency and defense helpers can return
    /// them. The order here matches the order in which GetAttackTendency checks the elements.
    /// </summary>
    public static UnityEngine.Color phyColor = new UnityEngine.Color(1f, 1f, 1f);
    public static UnityEngine.Color fireColor = new UnityEngine.Color(0.9529412f, 0.14509805f, 0.09019608f);
    public static UnityEngine.Color iceColor = new UnityEngine.Color(0.14901961f, 0.47058824f, 0.7529412f);
    public static UnityEngine.Color poisonColor = new UnityEngine.Color(0.03137255f, 0.49411765f, 0.07450981f);
    public static UnityEngine.Color electricColor = new UnityEngine.Color(0.7607843f, 0.78431374f, 0.011764706f);
    /// <summary>
    /// Colors for the first aid, HP and MP overview lines. HP is also exposed through the read-only
    /// HpColor property.
    /// </summary>
    private static UnityEngine.Color aidColor = UnityEngine.Color.green;
    private static UnityEngine.Color hpColor = new UnityEngine.Color(0.91764706f, 0.23529412f, 0.23921569f);
    private static UnityEngine.Color mpColor = new UnityEngine.Color(0.41568628f, 0.64705884f, 0.96862745f);
    /// <summary>
    /// Creates the instance on the first call and returns that same instance on every later call.
    /// </summary>
    public static CProperty Inst()
    {
        if (self == null)
        {
            self = new CProperty();
        }
        return self;
    }
    /// <summary>
    /// Public getter over hpColor. The setter is private, so code outside this class can read the
    /// HP color but not replace it.
    /// </summary>
    public static UnityEngine.Color HpColor
    {
        get { return hpColor; }
        private set { hpColor = value; }
    }
	#region 控件
	/// <summary>
	/// Attribute whose detail panel is open, or NONE. DetailedButtonClick compares a clicked type
	/// against it to decide between opening and closing.
	/// </summary>
	private EADVANCED AdvancedType;

	/// <summary>
	/// Rich-text pieces placed around the current experience, so the label reads as an opening
	/// color tag, current, closing tag, a slash, then the maximum.
	/// </summary>
	private const string EXP_COLOR1 = "<color=#ff8001ff>";
	private const string EXP_COLOR2 = "</color>/";
	private bool m_bIsSendReviseWeaponName = false;
	/// <summary>
	/// Local copies of the points allocated to each attribute. GetCharacterValue loads them from
	/// user data, and the point events change them before the server confirms anything.
	/// </summary>
	private int Attack;
	private int Defense;
	private int Energy;
	/// <summary>
	/// Remaining unallocated points as the window sees them. Add steps take from it and cut steps
	/// return to it.
	/// </summary>
	private int LastPoint;
	private const int ADD_POINT = 1;
	/// <summary>
	/// Size of the current run for each attribute. It counts upward for both adding and cutting,
	/// sets the step size, and is the amount sent when the run ends; PointEndEvent then sets it
	/// back to zero.
	/// </summary>
	private int AttackChangePoint = 0;
	private int DefenseChangePoint = 0;
	private int EnergyChangePoint = 0;
	/// <summary>
	/// Direction of the current run. While an add run is marked, cut events are refused, and the
	/// other way round, until PointEndEvent clears the flag that matches its operation.
	/// </summary>
	private bool isAddPoint;
	private bool isCutPoint;
	/// <summary>
	/// Attribute of the current run. While it is not NONE, events for any other attribute are
	/// refused.
	/// </summary>
	private CProperty.EADVANCED nowPointType;
	/// <summary>
	/// Detail rows built by SetDetailedList, in the order of the group's children. GetDetailedValue
	/// only fills them when there are at least ten.
	/// </summary>
	private List<DetailedInfo> detailedList;
	/// <summary>
	/// Widgets for one detail row, plus the title and explanation that its Tips button shows.
	/// </summary>
	public class DetailedInfo
	{
		public GameObject name;
		public Text value;
		public Text propertyAdd;
		public Text motherboardAdd;
		public Text forceAdd;
		public string sname = string.Empty;
		public string stips = string.Empty;
		public  Button Tips;
		public DetailedInfo() { }
		/// <summary>
		/// Call this only after Tips is assigned. Each call adds one more listener, so calling it
		/// twice would show the tip twice.
		/// </summary>
		public void AddClick()
		{
			Tips.onClick.AddListener(TipsClick);
		}
		/// <summary>
		/// Fills the row for one attribute id. The value text gets the total, and the point,
		/// equipment and main-border parts each get a "+" prefix; for example, parts of 5, 12 and 0
		/// show as "+5", "+12" and "+0". The label uses the true variant of the attribute string,
		/// while the stored tip title uses the false variant.
		/// </summary>
		public void setValue(int attrID,CAttributeManager attribute)
		{
			sname = ChineseCharacter.GetAttributeString(attrID, false);
			stips = ChineseCharacter.GetAttrbuteExplainString(attrID);
			name.GetComponent<Text>().text = ChineseCharacter.GetAttributeString(attrID, true);
			value.text = attribute.TotalSecondAttribute.GetValue(attrID).ToString();
			propertyAdd.text = "+" + attribute.PointSecondAttribute.GetValue(attrID);
			motherboardAdd.text = "+" + attribute.EquipmentSecondAttribute.GetValue(attrID);
			forceAdd.text = "+" + attribute.MainBorderSecondAttribute.GetValue(attrID);
		}
		/// <summary>
		/// Shows the strings stored by the last setValue call; before any call, both strings are
		/// empty.
		/// </summary>
		public void TipsClick()
		{
			SimpleTips.Inst().ShowTips(sname, stips);
		}
	}
	/// <summary>
	/// Widget references, all looked up in IniElement. They stay null until the window has been
	/// initialised.
	/// </summary>
	Button Property_AttackTips;					
	Button Property_DefenseTips;					
	Button Property_EnergyTips;					
	GameObject Property_DetailedGroup;					
	GameObject Property_Detailed;					
	Text Property_AttackName;					
	Text Property_DefenseName;					
	Text Property_EnergyName;					
	Text Property_LuckyName;					
	Text Property_VitalityName;					
	Text Property_DiplomacyName;					
	Text Property_KonwledgeName;					
	GameObject Property_AdvancedIntensifyTips;					
	Button Property_AdvancedReset;					
	Button Property_AttackAdd;					
	Image Property_AttackAddImage;					
	Button Property_AttackCut;					
	Image Property_AttackCutImage;					
	Button Property_AttackDetailed;					
	Button Property_DefenseAdd;					
	Image Property_DefenseAddImage;					
	Button Property_DefenseCut;					
	Image Property_DefenseCutImage;					
	Button Property_DefenseDetailed;					
	Button Property_EnergyAdd;					
	Image Property_EnergyAddImage;					
	Button Property_EnergyCut;					
	Image Property_EnergyCutImage;					
	Button Property_EnergyDetailed;					
	Button Property_AdvancedClose;					
	Button Property_AdvancedIntensify;					
	Button Property_DetailedClose;					
	Image Property_ExpBar;					
	Image Property_DetailedAttack;					
	Image Property_DetailedDefense;					
	Image Property_DetailedEnergy;					
	Text Property_CharacterLevel;					
	Text Property_ExpBarTextValue;					
	Text Property_AttackValue;					
	Text Property_AttackTempValue;					
	Text Property_AttackDetailedName;					
	Text Property_DefenseValue;					
	Text Property_DefenseTempValue;					
	Text Property_DefenseDetailedName;					
	Text Property_EnergyValue;					
	Text Property_EnergyTempValue;					
	Text Property_EnergyDetailedName;					
	Text Property_LuckyValue;					
	Text Property_VitalityValue;					
	Text Property_DiplomacyValue;					
	Text Property_KonwledgeValue;					
	Text Property_DetailedText;					
	Text Property_AdvancedIntensifyName;					
	Text Property_DetailedText0;					
	Text Property_DetailedText1;					
	Text Property_DetailedText2;					
	Text Property_DetailedText3;					
	GameObject Property_AttackAddRecommend;					
	GameObject Property_DefenseAddRecommend;					
	GameObject Property_EnergyAddRecommend;					
	Text Property_AdvancedResetText;					
	Button Property_AdvancedRecommend;					
	Text Property_AdvancedRecommendText;					
	/// <summary>
	/// Parent of the two hidden templates and of the six overview lines cloned from them.
	/// </summary>
	GameObject Property_ViewGroup;
	GameObject GroupOneTextZ;
	GameObject GroupTowTextZ;
	/// <summary>
	/// One clickable text line cloned from a template. A click runs whatever action SetContent last
	/// stored.
	/// </summary>
	public class GroupOneText
	{
		protected GameObject go;
		protected Text text;
		protected Button textButton;
		protected System.Action action;
		/// <summary>
		/// Clones the template, places the clone under the parent, finds its "Text" child and hooks
		/// that child's button once. The clone is not activated here; SetContent turns it on.
		/// </summary>
		public GroupOneText(GameObject gob, GameObject parent)
		{
			if (gob == null) { return; }
			go = GameObject.Instantiate(gob);
			CUiApi.SetTransformProperty(go, parent); ;
			text = CUiApi.FindText("Text", go.transform);
			textButton = CUiApi.GetButtonFromGameObject(text.gameObject);
			textButton.onClick.AddListener(textButtonClick);
		}
		/// <summary>
		/// Does nothing when no action has been set yet.
		/// </summary>
		protected virtual void textButtonClick()
		{
			if (action != null)
			{
				action();
			}
		}
		public virtual void SetButtonAction(System.Action action) { this.action = action; }
		public virtual void SetText(string text) { this.text.text = text; }
		/// <summary>
		/// Replaces the text and the action, then makes the line visible. The button listener was
		/// added once in the constructor, so repeated refreshes swap the action instead of stacking
		/// listeners.
		/// </summary>
		public virtual void SetContent(string text,System.Action action)
		{
			SetText(text);
			SetButtonAction(action);
			go.SetActive(true);
		}
	}
	/// <summary>
	/// Overview line with a second clickable text, "Text2", that has its own action.
	/// </summary>
	public class GroupTowText : GroupOneText
	{
		protected Text text2;
		protected Button text2Button;
		protected System.Action action2;
		/// <summary>
		/// The base constructor clones the template first, and this constructor then looks up Text2
		/// inside that same clone. A null template skips both steps.
		/// </summary>
		public GroupTowText(GameObject gob, GameObject parent):base(gob,parent) 
		{
			if (gob == null) { return; }
			text2 = CUiApi.FindText("Text2", go.transform);
			text2Button = CUiApi.GetButtonFromGameObject(text2.gameObject);
			text2Button.onClick.AddListener(text2ButtonClick);
		}
		public virtual void text2ButtonClick()
		{
			if (action2 != null)
			{
				action2();
			}
		}
		public virtual void SetButton2Action(System.Action action2) { this.action2 = action2; }
		public virtual void SetText2(string text2) { this.text2.text = text2; }
		/// <summary>
		/// An overload, not an override. It shows the first text through the base SetContent, which
		/// also activates the line, and then sets the second text and action.
		/// </summary>
		public virtual void SetContent(string text, System.Action action, string text2, System.Action action2)
		{
			base.SetContent(text, action);
			SetText2(text2);
			SetButton2Action(action2);
		}
	}
	/// <summary>
	/// The six overview lines. GetCharacterValue fills them only when a weapon is worn.
	/// </summary>
	GroupTowText HPView;
	GroupTowText MPView;
	GroupTowText WeaponView;
	GroupTowText AttackTendencyView;
	GroupOneText DefensiveCapabilityView;
	GroupOneText FirstAidView;
	#endregion
	/// <summary>
	/// 初始化
	/// </summary>
    /// <returns></returns>
	protected override bool IniElement()
	{
		// Runs the base initialisation before anything below reads windowObject.
		base.IniElement();

        //高级属性
        Property_Detailed = CUiApi.FindGameObject("property_TowGroup/Property_Detailed", windowObject.transform);
        Property_DetailedGroup = CUiApi.FindGameObject("Property_DetailedGroup", Property_Detailed.transform);
        GameObject Property_Character = CUiApi.FindGameObject("Property_Character", windowObject.transform);
        Property_AdvancedReset = CUiApi.FindButton("Property_AdvancedReset", Property_Character.transform);
        Property_AttackAdd = CUiApi.FindButton("Property_AdvancedProperty/Property_Attack/Property_AttackAdd", Property_Character.transform);
        Property_AttackAddImage = CUiApi.FindImage("Property_AdvancedProperty/Property_Attack/Property_AttackAdd", Property_Character.transform);
        Property_AttackCut = CUiApi.FindButton("Property_AdvancedProperty/Property_Attack/Property_AttackCut", Property_Character.transform);
        Property_AttackCutImage = CUiApi.FindImage("Property_AdvancedProperty/Property_Attack/Property_AttackCut", Property_Character.transform);
        Property_AttackDetailed = CUiApi.FindButton("Property_AdvancedProperty/Property_Attack/Property_AttackDetailed", Property_Character.transform);
        Property_DefenseAdd = CUiApi.FindButton("Property_AdvancedProperty/Property_Defense/Property_DefenseAdd", Property_Character.transform);
        Property_DefenseAddImage = CUiApi.FindImage("Property_AdvancedProperty/Property_Defense/Property_DefenseAdd", Property_Character.transform);
        Property_DefenseCut = CUiApi.FindButton("Property_AdvancedProperty/Property_Defense/Property_DefenseCut", Property_Character.transform);
        Property_DefenseCutImage = CUiApi.FindImage("Property_AdvancedProperty/Property_Defense/Property_DefenseCut", Property_Character.transform);
        Property_DefenseDetailed = CUiApi.FindButton("Property_AdvancedProperty/Property_Defense/Property_DefenseDetailed", Property_Character.transform);
        Property_EnergyAdd = CUiApi.FindButton("Property_AdvancedProperty/Property_Energy/Property_EnergyAdd", Property_Character.transform);
        Property_EnergyAddImage = CUiApi.FindImage("Property_AdvancedProperty/Property_Energy/Property_EnergyAdd", Property_Character.transform);
        Property_EnergyCut = CUiApi.FindButton("Property_AdvancedProperty/Property_Energy/Property_EnergyCut", Property_Character.transform);
        Property_EnergyCutImage = CUiApi.FindImage("Property_AdvancedProperty/Property_Energy/Property_EnergyCut", Property_Character.transform);
        Property_EnergyDetailed = CUiApi.FindButton("Property_AdvancedProperty/Property_Energy/Property_EnergyDetailed", Property_Character.transform);
        Property_AdvancedClose = CUiApi.FindButton("Property_AdvancedClose", Property_Character.transform);
        Property_AdvancedIntensify = CUiApi.FindButton("Property_AdvancedIntensify", Property_Character.transform);
        Property_DetailedClose = CUiApi.FindButton("Property_DetailedClose", Property_Detailed.transform);
        Property_ExpBar = CUiApi.FindImage("Property_ViewGroup/LevelAndExp/Property_ExpBar", Property_Character.transform);
        Property_DetailedAttack = CUiApi.FindImage("Property_DetailedImageGroup/Property_DetailedAttack", Property_Detailed.transform);
        Property_DetailedDefense = CUiApi.FindImage("Property_DetailedImageGroup/Property_DetailedDefense", Property_Detailed.transform);
        Property_DetailedEnergy = CUiApi.FindImage("Property_DetailedImageGroup/Property_DetailedEnergy", Property_Detailed.transform);
        Property_CharacterLevel = CUiApi.FindText("Property_ViewGroup/LevelAndExp/Property_CharacterLevel", Property_Character.transform);
        // The experience text sits under the experience bar image, not under the character root.
        Property_ExpBarTextValue = CUiApi.FindText("Property_ExpBarTextValue", Property_ExpBar.transform);

        Property_AttackName = CUiApi.FindText("Property_AdvancedProperty/Property_Attack/Property_AttackName", Property_Character.transform);
		Property_AttackTips = CUiApi.FindButton("Property_AdvancedProperty/Property_Attack/Property_AttackTips", Property_Character.transform);
        Property_AttackValue = CUiApi.FindText("Property_AdvancedProperty/Property_Attack/Property_AttackValue", Property_Character.transform);
        Property_AttackTempValue = CUiApi.FindText("Property_AdvancedProperty/Property_Attack/Property_AttackTempValue", Property_Character.transform);
        Property_AttackDetailedName = CUiApi.FindText("Property_AttackDetailedName", Property_AttackDetailed.transform);

        Property_DefenseName = CUiApi.FindText("Property_AdvancedProperty/Property_Defense/Property_DefenseName", Property_Character.transform);
		Property_DefenseTips = CUiApi.FindButton("Property_AdvancedProperty/Property_Defense/Property_DefenseTips", Property_Character.transform);
        Property_DefenseValue = CUiApi.FindText("Property_AdvancedProperty/Property_Defense/Property_DefenseValue", Property_Character.transform);
        Property_DefenseTempValue = CUiApi.FindText("Property_AdvancedProperty/Property_Defense/Property_DefenseTempValue", Property_Character.transform);
        Property_DefenseDetailedName = CUiApi.FindText("Property_DefenseDetailedName", Property_DefenseDetailed.transform);

        Property_EnergyName = CUiApi.FindText("Property_AdvancedProperty/Property_Energy/Property_EnergyName", Property_Character.transform);
		Property_EnergyTips = CUiApi.FindButton("Property_AdvancedProperty/Property_Energy/Property_EnergyTips", Property_Character.transform);
        Property_EnergyValue = CUiApi.FindText("Property_AdvancedProperty/Property_Energy/Property_EnergyValue", Property_Character.transform);
        Property_EnergyTempValue = CUiApi.FindText("Property_AdvancedProperty/Property_Energy/Property_EnergyTempValue", Property_Character.transform);
        Property_EnergyDetailedName = CUiApi.FindText("Property_EnergyDetailedName", Property_EnergyDetailed.transform);

        Property_DiplomacyName = CUiApi.FindText("Property_AdvancedPropertyShow/Property_Wealth/Property_WealthName", Property_Character.transform);
        Property_DiplomacyValue = CUiApi.FindText("Property_AdvancedPropertyShow/Property_Wealth/Property_WealthValue", Property_Character.transform);
        Property_LuckyName = CUiApi.FindText("Property_AdvancedPropertyShow/Property_Lucky/Property_LuckyName", Property_Character.transform);
        Property_LuckyValue = CUiApi.FindText("Property_AdvancedPropertyShow/Property_Lucky/Property_LuckyValue", Property_Character.transform);
        Property_VitalityName = CUiApi.FindText("Property_AdvancedPropertyShow/Property_Vitality/Property_VitalityName", Property_Character.transform);
        Property_VitalityValue = CUiApi.FindText("Property_AdvancedPropertyShow/Property_Vitality/Property_VitalityValue", Property_Character.transform);
        Property_KonwledgeName = CUiApi.FindText("Property_AdvancedPropertyShow/Property_Konwledge/Property_KonwledgeName", Property_Character.transform);
        Property_KonwledgeValue = CUiApi.FindText("Property_AdvancedPropertyShow/Property_Konwledge/Property_KonwledgeValue", Property_Character.transform);

        Property_DetailedText = CUiApi.FindText("Property_DetailedText", Property_Detailed.transform);

        Property_AdvancedIntensifyName = CUiApi.FindText("Property_AdvancedIntensifyName", Property_AdvancedIntensify.transform);

        Property_DetailedText0 = CUiApi.FindText("Property_DetailedText0", Property_Detailed.transform);
        Property_DetailedText1 = CUiApi.FindText("Property_DetailedText1", Property_Detailed.transform);
        Property_DetailedText2 = CUiApi.FindText("Property_DetailedText2", Property_Detailed.transform);
        Property_DetailedText3 = CUiApi.FindText("Property_DetailedText3", Property_Detailed.transform);

        Property_AttackAddRecommend = CUiApi.FindGameObject("Property_AttackAddRecommend", Property_AttackAdd.transform);
        Property_DefenseAddRecommend = CUiApi.FindGameObject("Property_DefenseAddRecommend", Property_DefenseAdd.transform);
        Property_EnergyAddRecommend = CUiApi.FindGameObject("Property_EnergyAddRecommend", Property_EnergyAdd.transform);
        Property_AdvancedIntensifyTips = CUiApi.FindGameObject("Property_AdvancedIntensifyTips", Property_AdvancedIntensify.transform);

        Property_AdvancedResetText = CUiApi.FindText("Property_AdvancedResetText", Property_AdvancedReset.transform);
        Property_AdvancedRecommend = CUiApi.FindButton("Property_AdvancedRecommend", Property_Character.transform);
        Property_AdvancedRecommendText = CUiApi.FindText("Property_AdvancedRecommendText", Property_AdvancedRecommend.transform);

        // Builds the detail rows. This call needs Property_DetailedGroup, which is found above.
        SetDetailedList();

        //新属性显示
        Property_ViewGroup = CUiApi.FindGameObject("Property_ViewGroup", Property_Character.transform);
        // The templates are hidden before cloning, so the clones start inactive and the templates
        // themselves never show.
        GroupOneTextZ = CUiApi.FindGameObject("GroupOneText", Property_ViewGroup.transform);
        GroupTowTextZ = CUiApi.FindGameObject("GroupTowText", Property_ViewGroup.transform);
        GroupOneTextZ.gameObject.SetActive(false);
        GroupTowTextZ.gameObject.SetActive(false);
        // Four two-text lines for HP, MP, weapon and attack tendency, and two one-text lines for
        // defense and first aid.
        HPView = new GroupTowText(GroupTowTextZ, Property_ViewGroup);
        MPView = new GroupTowText(GroupTowTextZ, Property_ViewGroup);
        WeaponView = new GroupTowText(GroupTowTextZ, Property_ViewGroup);
        AttackTendencyView = new GroupTowText(GroupTowTextZ, Property_ViewGroup);
        DefensiveCapabilityView = new GroupOneText(GroupOneTextZ, Property_ViewGroup);
        FirstAidView = new GroupOneText(GroupOneTextZ, Property_ViewGroup);

        Property_AttackAdd.onClick.AddListener(delegate ()
        {
        }
        );

		Property_AttackCut.onClick.AddListener(delegate ()
		{                    
		}
		);

        // Each detail button toggles the shared detail panel for its own attribute.
        Property_AttackDetailed.onClick.AddListener(delegate ()
        {
            DetailedButtonClick(EADVANCED.ATTACK);
        }
        );

        Property_DefenseAdd.onClick.AddListener(delegate ()
        {
        }
        );

		Property_DefenseCut.onClick.AddListener(delegate ()
		{                    
		}
		);

        Property_DefenseDetailed.onClick.AddListener(delegate ()
        {
            DetailedButtonClick(EADVANCED.DEFENSE);
        }
        );

        Property_EnergyAdd.onClick.AddListener(delegate ()
        {
        }
        );

		Property_EnergyCut.onClick.AddListener(delegate ()
		{                    
		}
		);

        Property_EnergyDetailed.onClick.AddListener(delegate ()
        {
            DetailedButtonClick(EADVANCED.ENERGY);
        }
        );

        Property_AdvancedReset.onClick.AddListener(delegate ()
        {
            ResetButtonOnClick();
        }
        );

        // Closing plays a sound and closes the role window through CRole, not just this window.
        Property_AdvancedClose.onClick.AddListener(delegate () 
        {
			PlaySound.Play(PlaySound.SoundType.Ui_closeUI);
            CRole.Inst().Close();
        }
        );

        // Below level 19 this shows a prompt built from system text 1087 with 19 filled in.
        // Otherwise it opens the attribute growth window. Show grays this button under the same
        // level limit.
        Property_AdvancedIntensify.onClick.AddListener(delegate ()
        {
            PlaySound.Play(PlaySound.SoundType.Ui_common);
			if (GameGlobal.g_userData.m_HLevel < 19)
			{
				CSystemPrompt.Inst().ShowPrompt(CSystemPrompt.EPROMPT_TYPE.PROMPT_TYPE_UI, string.Format(DataManager.Inst().GetSystemTextByKey(1087, string.Empty), 19));
			}
			else
			{
				CAttributeGrow.Inst().Show();
			}
        }
        );

        // Passes the type that is already open, so DetailedButtonClick always takes its closing
        // branch. If no type is open, NONE equals NONE and it still closes.
        Property_DetailedClose.onClick.AddListener(delegate ()
        {
            DetailedButtonClick(AdvancedType);
        }
        );

        // Tip buttons for attack, defense and energy use attribute ids 0, 1 and 2. These are the
        // same ids SetPropertyName uses for their labels.
        Property_AttackTips.onClick.AddListener(delegate () {
            SimpleTips.Inst().ShowTips(ChineseCharacter.GetAttributeString(0, false), ChineseCharacter.GetAttrbuteExplainString(0));
        }
        );

        Property_DefenseTips.onClick.AddListener(delegate () {
            SimpleTips.Inst().ShowTips(ChineseCharacter.GetAttributeString(1, false), ChineseCharacter.GetAttrbuteExplainString(1));
        }
        );

        Property_EnergyTips.onClick.AddListener(delegate () {
            SimpleTips.Inst().ShowTips(ChineseCharacter.GetAttributeString(2, false), ChineseCharacter.GetAttrbuteExplainString(2));
        }
        );

        // The secondary name labels carry Button components. Their ids here (43, 44, 42, 45) match
        // the labels set in SetPropertyName.
        Property_LuckyName.GetComponent<Button>().onClick.AddListener(delegate ()
        {
            SimpleTips.Inst().ShowTips(ChineseCharacter.GetAttributeString(43, false), ChineseCharacter.GetAttrbuteExplainString(43));
        }
        );

        Property_VitalityName.GetComponent<Button>().onClick.AddListener(delegate ()
        {
            SimpleTips.Inst().ShowTips(ChineseCharacter.GetAttributeString(44, false), ChineseCharacter.GetAttrbuteExplainString(44));
        }
        );

        Property_DiplomacyName.GetComponent<Button>().onClick.AddListener(delegate ()
        {
            SimpleTips.Inst().ShowTips(ChineseCharacter.GetAttributeString(42, false), ChineseCharacter.GetAttrbuteExplainString(42));
        }
        );

        Property_KonwledgeName.GetComponent<Button>().onClick.AddListener(delegate ()
        {
            SimpleTips.Inst().ShowTips(ChineseCharacter.GetAttributeString(45, false), ChineseCharacter.GetAttrbuteExplainString(45));
        }
        );

        // The level label and the experience bar are also buttons that show a title and an
        // explanation.
        Property_CharacterLevel.GetComponent<Button>().onClick.AddListener(delegate ()
        {
            SimpleTips.Inst().ShowTips(ChineseCharacter.GetRoleRankingString(), ChineseCharacter.GetRoleRankingExplainString());
        }
        );

        Property_ExpBar.GetComponent<Button>().onClick.AddListener(delegate ()
        {
            SimpleTips.Inst().ShowTips(ChineseCharacter.GetRoleExpString(), ChineseCharacter.GetRoleExpExplainString());
        }
        );

        Property_AdvancedRecommend.onClick.AddListener(delegate ()
        {
            PlaySound.Play(PlaySound.SoundType.Ui_common);
            RecommendOnClicked();
        }
        );

        // Runs only after every widget it writes to has been found.
        CPropertyReset();

        // Font size for the four secondary name labels: 20 by default and 25 for the Taiwan
        // language setting.
        int TextRow1 = 20;
        if (GameDefine.LangueType == SplitString.ELanguage.TAIWAN)
        {
            TextRow1 = 25;
        }


        Property_LuckyName.fontSize = TextRow1;
        Property_VitalityName.fontSize = TextRow1;
        Property_DiplomacyName.fontSize = TextRow1;
        Property_KonwledgeName.fontSize = TextRow1;
        return true;
    }
	/// <summary>
	/// 重置
	/// </summary>
    protected override void Reset()
	{
		base.Reset();

	}
	/// <summary>
	/// 显示界面
	/// </summary>
	public override void Show()
	{
		// Runs the base show, then refreshes every value before attaching the window to the role
		// window.
		base.Show();
		GetCharacterValue();
		// Makes the window follow the role window's transform, or passes null when the role window
		// has no object.
		CUIManager.Inst().SetUiFollow(windowObject.transform, CRole.Inst().GetWindowObject() != null ? CRole.Inst().GetWindowObject().transform : null);
		CNewGuideTips.Inst().ShowNewGuidTips(CNewGuideTips.TYPEID.JueseJiaDian);

		// Grays the intensify button below level 19 and ungrays it otherwise. It is skipped if the
		// button has no Image.
		Image img = Property_AdvancedIntensify.GetComponent<Image>();
		if (img != null)
		{
			if (GameGlobal.g_userData.m_HLevel < 19)
				CUiShader.Inst().SetGray(img);
			else
				CUiShader.Inst().SetUnGray(img);
		}
    }
	/// <summary>
	/// 当窗口关闭时调用
	/// </summary>
	public override void Close()
	{
		// A hidden window returns at once, so a second Close does not run the base close again.
		// Resetting AdvancedType makes the next detail click open the panel instead of closing it.
		if (!IsVisible()) { return; }
        Property_Detailed.SetActive(false);
        base.Close();
		AdvancedType = EADVANCED.NONE;
		m_bIsSendReviseWeaponName = false;
		isAddPoint = false;
		isCutPoint = false;		
	}
	/// <summary>
	/// 当窗口被删除时调用
	/// </summary>
	public override void Clear()
	{
        base.Clear();

    }

	/// <summary>
	/// 界面重置
	/// </summary>
	void CPropertyReset()
    {
		Property_DetailedText0.text = DataManager.Inst().GetSystemTextByKey(847, string.Empty);
		Property_DetailedText1.text = DataManager.Inst().GetSystemTextByKey(848, string.Empty);
		Property_DetailedText2.text = DataManager.Inst().GetSystemTextByKey(849, string.Empty);
		Property_DetailedText3.text = DataManager.Inst().GetSystemTextByKey(850, string.Empty);
		Property_AdvancedResetText.text = DataManager.Inst().GetSystemTextByKey(126, string.Empty);
		Property_AdvancedRecommendText.text = DataManager.Inst().GetSystemTextByKey(1063, string.Empty);        
        CloseAllDetailedImage();        
		m_bIsSendReviseWeaponName = false;
		LastPoint = 0;
		Attack = 0;
		Defense = 0;
		Energy = 0;
        AttackChangePoint = 0;
        DefenseChangePoint = 0;
        EnergyChangePoint = 0;
		SetAddActive();
        Property_Detailed.SetActive(false);
        SetPropertyName();
    }

    /// <summary>
    /// Sums the points already allocated on the server. With none allocated it shows a prompt;
    /// otherwise it asks for confirmation and lets RestPoint send the request.
    /// </summary>
    void ResetButtonOnClick()
    {
        int points = GameGlobal.g_userData.m_iAttackPoint + GameGlobal.g_userData.m_iDefensePoint + GameGlobal.g_userData.m_iEnergyPoint;
        uint coins = GameApi.CalcRestPropertyGold(points, GameGlobal.g_userData.m_HLevel);
        if (points <= 0)
        {
            CSystemPrompt.Inst().ShowPrompt(CSystemPrompt.EPROMPT_TYPE.PROMPT_TYPE_UI, ChineseCharacter.GetNoBack());
        }
        else
        {
            MsgBox.Inst().ShowMsgBox(DataManager.Inst().GetSystemTextByKey(279, string.Empty), 
                MsgBox._Mark._OK_Cancel, RestPoint);
        }
    }
    /// <summary>
    /// Callback from the confirmation box. Cancel does nothing; otherwise it sends the reset
    /// command carrying only the user id.
    /// </summary>
    private void RestPoint(MsgBox._Mark mark)
    {
        if (mark == MsgBox._Mark._Cancel) { return; }
        MsgPacket packet = new MsgPacket();
        packet.SetCmd(PUBLIC_AGREEMENT.CS_CLIENT_TO_WORLD_RESET_ATTRIBUTE_ADD_POINT);
        packet.Push('I', GameGlobal.g_userData._userID);
        GameGlobal.SendMsg(packet);
    }

    /// <summary>
    /// Handles one step of a held add on the given attribute. It is refused during a cut run or
    /// while a run on another attribute is active. With no points left, it ends the run through
    /// PointEndEvent and returns false. Otherwise it moves one step from LastPoint to the
    /// attribute, refreshes the display and marks the run as an add on this type.
    /// </summary>
    public bool AddPointEvent(CProperty.EADVANCED type, AlwaysAddPointEvent.Operation op)
    {
        if (isCutPoint) return false;
        if (nowPointType != type && nowPointType != EADVANCED.NONE) return false;
        lock (sync)
        {
            if (LastPoint <= 0)
            {
                PointEndEvent(op, type);
                return false;
            }
            int change = 0;
            switch (type)
            {
                case EADVANCED.ATTACK: change = AttackChangePoint; break;
                case EADVANCED.DEFENSE: change = DefenseChangePoint; break;
                case EADVANCED.ENERGY: change = EnergyChangePoint; break;
                default: break;
            }
            // The step grows by one for every 20 points already moved in this run. For example,
            // counts 0 to 19 give a step of 1 and a count of 20 gives 2, so after 20 single steps
            // the next steps are 2, taking the count to 22 and then 24.
            change = change / 20 + 1;
            // Caps the step at what remains. For example, with LastPoint 1 and a step of 3, only 1
            // moves, and the next call finds LastPoint at 0 and ends the run.
            if (LastPoint < change) change = LastPoint;
            switch (type)
            {
                case EADVANCED.ATTACK:                    
                    Attack += change;
                    AttackChangePoint += change;
                    LastPoint -= change;
                    break;
                case EADVANCED.DEFENSE:                    
                    Defense += change;
                    DefenseChangePoint += change;
                    LastPoint -= change;
                    break;
                case EADVANCED.ENERGY:                    
                    Energy += change;
                    EnergyChangePoint += change;
                    LastPoint -= change;
                    break;
				// A NONE type gets here without changing any counter and returns false.
				default: return false;
            }
            PlaySound.Play(PlaySound.SoundType.Ui_common2);
            SetAttrShow();
            isAddPoint = true;
            nowPointType = type;
        }
        return true;
    }

    /// <summary>
    /// Mirror of AddPointEvent for one step of a held cut. The step is capped by the attribute's
    /// own local count, not by LastPoint. The run count still grows upward, so it holds the total
    /// removed, and that total is what PointEndEvent sends as the cut.
    /// </summary>
    public bool CutPointEvent(CProperty.EADVANCED type, AlwaysAddPointEvent.Operation op)
    {
        if (isAddPoint) return false;
        if (nowPointType != type && nowPointType != EADVANCED.NONE) return false;
        lock (sync)
        {
            int change = 0;
            switch (type)
            {
                case EADVANCED.ATTACK:
                    if (Attack <= 0)
                    {
                        PointEndEvent(op, type);
                        return false;
                    }
                    // For example, with Attack at 2 and a run count of 40, the step is 40 / 20 + 1
                    // = 3, capped to 2. Attack drops to 0, LastPoint rises by 2, and the next call
                    // ends the run.
                    change = AttackChangePoint / 20 + 1;
                    if (Attack < change) change = Attack;
                    Attack -= change;
                    AttackChangePoint += change;
                    LastPoint += change;
                    break;
                case EADVANCED.DEFENSE:
                    if (Defense <= 0)
                    {
                        PointEndEvent(op, type);
                        return false;
                    }
                    change = DefenseChangePoint / 20 + 1;
                    if (Defense < change) change = Defense;
                    Defense -= change;
                    DefenseChangePoint += change;
                    LastPoint += change;
                    break;
                case EADVANCED.ENERGY:
                    if (Energy <= 0)
                    {
                        PointEndEvent(op, type);
                        return false;
                    }
                    change = EnergyChangePoint / 20 + 1;
                    if (Energy < change) change = Energy;
                    Energy -= change;
                    EnergyChangePoint += change;
                    LastPoint += change;
                    break;

                default: return false;
            }
            PlaySound.Play(PlaySound.SoundType.Ui_common2);
            SetAttrShow();
            isCutPoint = true;
            nowPointType = type;
        }
        return true;
    }

    /// <summary>
    /// Ends a run and sends its total. It only acts when op matches the run's direction and type is
    /// the run's attribute. It sends only that attribute's count, with zero for the others, then
    /// zeroes that count and sets nowPointType back to NONE. For example, three add steps on attack
    /// send (3, 0, 0).
    /// </summary>
    public void PointEndEvent(AlwaysAddPointEvent.Operation op, CProperty.EADVANCED type)
    {
        if (AttackChangePoint + DefenseChangePoint + EnergyChangePoint <= 0) return;//没有修改属性
        if (nowPointType != type) return;//请求是新增还是减少两不管，只处理最后一次修改的数据
        switch (op)
        {
            case AlwaysAddPointEvent.Operation.Cut:
                if (isAddPoint) return;//上一次使用的是加
                // SendCutPointMessage still checks the count against the server's allocated points
                // and sends nothing if it is larger.
                SendCutPointMessage(
                    type == EADVANCED.ATTACK ? AttackChangePoint : 0,
                    type == EADVANCED.DEFENSE ? DefenseChangePoint : 0,
                    type == EADVANCED.ENERGY ? EnergyChangePoint : 0);
                isCutPoint = false;
                break;
            case AlwaysAddPointEvent.Operation.Add:
                if (isCutPoint) return;//上一次使用的是减
                SendAddPointMessage(
                    type == EADVANCED.ATTACK ? AttackChangePoint : 0,
                    type == EADVANCED.DEFENSE ? DefenseChangePoint : 0,
                    type == EADVANCED.ENERGY ? EnergyChangePoint : 0);
                isAddPoint = false;
                break;
            default:
                break;
        }
        // Only the ended attribute's count is zeroed; counts for other attributes are left alone.
        if (type == EADVANCED.ATTACK)
            AttackChangePoint = 0;
        else if (type == EADVANCED.DEFENSE)
            DefenseChangePoint = 0;
        else if (type == EADVANCED.ENERGY)
            EnergyChangePoint = 0;
        nowPointType = EADVANCED.NONE;
    }

    /// <summary>
    /// Shows the remaining points next to each attribute and the local counts with offsets of 1, 1
    /// and 3 added. For example, Attack 4 shows as "5" and Energy 0 shows as "3". It then updates
    /// the buttons to match.
    /// </summary>
    public void SetAttrShow()
    {
        Property_AttackTempValue.text = LastPoint.ToString();
        Property_DefenseTempValue.text = LastPoint.ToString();
        Property_EnergyTempValue.text = LastPoint.ToString();

        Property_AttackValue.text = (Attack + 1).ToString();
        Property_DefenseValue.text = (Defense + 1).ToString();
        Property_EnergyValue.text = (Energy + 3).ToString();

        SetAddActive();
    }

    /// <summary>
    /// Add buttons and the remaining-point labels are enabled only while LastPoint is above zero.
    /// Each cut button follows its attribute's local count.
    /// </summary>
    private void SetAddActive()
    {
        if (LastPoint <= 0)
        {
            Property_AttackAdd.interactable = false;
            CUiShader.Inst().SetGray(Property_AttackAddImage);
            Property_DefenseAdd.interactable = false;
            CUiShader.Inst().SetGray(Property_DefenseAddImage);
            Property_EnergyAdd.interactable = false;
            CUiShader.Inst().SetGray(Property_EnergyAddImage);
            Property_AttackTempValue.gameObject.SetActive(false);
            Property_DefenseTempValue.gameObject.SetActive(false);
            Property_EnergyTempValue.gameObject.SetActive(false);
        }
        else if (LastPoint > 0)
        {
            Property_AttackAdd.interactable = true;
            CUiShader.Inst().SetUnGray(Property_AttackAddImage);
            Property_DefenseAdd.interactable = true;
            CUiShader.Inst().SetUnGray(Property_DefenseAddImage);
            Property_EnergyAdd.interactable = true;
            CUiShader.Inst().SetUnGray(Property_EnergyAddImage);
            Property_AttackTempValue.gameObject.SetActive(true);
            Property_DefenseTempValue.gameObject.SetActive(true);
            Property_EnergyTempValue.gameObject.SetActive(true);
        }
        if (Attack > 0)
        {
            Property_AttackCut.interactable = true;
            CUiShader.Inst().SetUnGray(Property_AttackCutImage);
        }
        else
        {            
            Property_AttackCut.interactable = false;
            CUiShader.Inst().SetGray(Property_AttackCutImage);
        }

        if (Defense > 0)
        {
            Property_DefenseCut.interactable = true;
            CUiShader.Inst().SetUnGray(Property_DefenseCutImage);
        }
        else
        {
            Property_DefenseCut.interactable = false;
            CUiShader.Inst().SetGray(Property_DefenseCutImage);
        }

        if (Energy > 0)
        {            
            Property_EnergyCut.interactable = true;
            CUiShader.Inst().SetUnGray(Property_EnergyCutImage);
        }
        else if (GameGlobal.g_userData.m_iEnergyPoint == 0)
        {            
            Property_EnergyCut.interactable = false;
            CUiShader.Inst().SetGray(Property_EnergyCutImage);
        }        
        EADVANCED minType = EADVANCED.NONE;
        Property_AttackAddRecommend.SetActive(minType == EADVANCED.ATTACK);
        Property_DefenseAddRecommend.SetActive(minType == EADVANCED.DEFENSE);
        Property_EnergyAddRecommend.SetActive(minType == EADVANCED.ENERGY);
    }

    /// <summary>
    /// Sends a single point straight to the server without touching the local counters. When the
    /// server-side remaining count is 0, it refreshes the display instead.
    /// </summary>
    public void AddPoint(EADVANCED type)
    {
        PlaySound.Play(PlaySound.SoundType.Ui_common2);
        if(GameGlobal.g_userData.m_ILastAttributePoint == 0)
        {
            Debug.Log("当前剩余可用属性点为0");
            UpdateCharacterValue();
            return;
        }
        switch (type)
        {
            case EADVANCED.ATTACK:
                SendAddPointMessage(1);
                break;
            case EADVANCED.DEFENSE:
                SendAddPointMessage(0, 1);
                break;
            case EADVANCED.ENERGY:
                SendAddPointMessage(0, 0, 1);
                break;
            default: break;
        }
    }

    /// <summary>
    /// Builds a subtract packet for one attribute, carrying the user id and the attribute type. If
    /// nothing is allocated to that attribute, or the type is unknown, it returns before sending,
    /// so the packet is dropped.
    /// </summary>
    private void CutPoint(EADVANCED type)
    {
        PlaySound.Play(PlaySound.SoundType.Ui_common2);
        MsgPacket packet = new MsgPacket();
        packet.SetCmd(PUBLIC_AGREEMENT.CS_CLIENT_TO_WORLD_ATTRIBUTE_SUB_POINT);   //减去属性点
        packet.Push('I', GameGlobal.g_userData._userID);
        switch (type)
        {
            case EADVANCED.ATTACK:
                if (GameGlobal.g_userData.m_iAttackPoint <= 0)
                {
                    Debug.Log("当前无已加攻击点数");
                    return;
                }
                packet.Push('i', GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_ATTACK);    //属性类型
                break;
            case EADVANCED.DEFENSE:
                if (GameGlobal.g_userData.m_iDefensePoint <= 0)
                {
                    Debug.Log("当前无已加防御点数");
                    return;
                }
                packet.Push('i', GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_DEFENSE);    //属性类型
                break;
            case EADVANCED.ENERGY:
                if (GameGlobal.g_userData.m_iEnergyPoint <= 0)
                {
                    Debug.Log("当前无已加能量点数");
                    return;
                }
                packet.Push('i', GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_ENERGY);    //属性类型
                break;
            default:
                Debug.Log("没有该类型的减点方法");
                return;
        }        
        GameGlobal.SendMsg(packet);
    }

    /// <summary>
    /// Builds one row per child of the detail group. Every child needs Name, Value, PropertyAdd,
    /// MotherboardAdd and ForceAdd. The first child missing one stops the whole loop and keeps only
    /// the rows built before it, which GetDetailedValue then rejects if there are fewer than ten.
    /// </summary>
    private void SetDetailedList()
    {
        int ChildCount = Property_DetailedGroup.transform.childCount;
        detailedList = new List<DetailedInfo>();
        List<Transform> listItem = new List<Transform>();
        // Collects the children first, then builds the rows in the children's order, which is the
        // order the Get*Detailed methods index into.
        for (int i = 0; i < ChildCount; ++i)
        {
            var object_tf = Property_DetailedGroup.transform.GetChild(i);
            if (object_tf != null)
                listItem.Add(object_tf);
        }
        foreach (Transform item in listItem)
        {
            DetailedInfo newInfo = new DetailedInfo();
            if (item.Find("Name") == null)
            {
                Debug.Log("未找到" + item.name + "下的控件Name");
                return;
            }
            GameObject Name = item.FindChild("Name").gameObject;
            if (Name == null)
            {
                Debug.Log("获取名字为Name的Text控件失败");
                return;
            }
            newInfo.name = Name;
            if (item.FindChild("Value") == null)
            {
                Debug.Log("未找到" + item.name + "下的控件Value");
                return;
            }
            Text Value = item.FindChild("Value").GetComponent<Text>();
            if (Value == null)
            {
                Debug.Log("获取名字为Value的Text控件失败");
                return;
            }
            newInfo.value = Value;
            if (item.FindChild("PropertyAdd") == null)
            {
                Debug.Log("未找到" + item.name + "下的控件PropertyAdd");
                return;
            }
            Text PropertyAdd = item.FindChild("PropertyAdd").GetComponent<Text>();
            if (PropertyAdd == null)
            {
                Debug.Log("获取名字为PropertyAdd的Text控件失败");
                return;
            }
            newInfo.propertyAdd = PropertyAdd;
            if (item.FindChild("MotherboardAdd") == null)
            {
                Debug.Log("未找到" + item.name + "下的控件MotherboardAdd");
                return;
            }
            Text MotherboardAdd = item.FindChild("MotherboardAdd").GetComponent<Text>();
            if (MotherboardAdd == null)
            {
                Debug.Log("获取名字为MotherboardAdd的Text控件失败");
                return;
            }
            newInfo.motherboardAdd = MotherboardAdd;
            if (item.FindChild("ForceAdd") == null)
            {
                Debug.Log("未找到" + item.name + "下的控件ForceAdd");
                return;
            }
            Text ForceAdd = item.FindChild("ForceAdd").GetComponent<Text>();
            if (ForceAdd == null)
            {
                Debug.Log("获取名字为ForceAdd的Text控件失败");
                return;
            }
			newInfo.Tips = CUiApi.FindButton("Tips", item);
            newInfo.forceAdd = ForceAdd;
            newInfo.AddClick();
            detailedList.Add(newInfo);
        }
    }

    /// <summary>
    /// Hides all three header images so that only the selected attribute's image shows afterwards.
    /// </summary>
    void CloseAllDetailedImage()
    {
        Property_DetailedAttack.gameObject.SetActive(false);
        Property_DetailedDefense.gameObject.SetActive(false);
        Property_DetailedEnergy.gameObject.SetActive(false);
    }
    /// <summary>
    /// Reads the suggested points from GameApi under keys 1, 2 and 3 for attack, defense and
    /// energy. A missing key counts as 0. If all three are 0, SendAddPointMessage shows the
    /// empty-amount prompt.
    /// </summary>
    private void RecommendOnClicked()
    {
        int attack = 0;
        int defense = 0;
        int energy = 0;
        System.Collections.Generic.Dictionary<int, int> propertyR = GameApi.GetAllPropertyPoint();
        if (propertyR.ContainsKey(1))
        attack = propertyR[1];
        if (propertyR.ContainsKey(2))
        defense = propertyR[2];
        if (propertyR.ContainsKey(3))
        energy = propertyR[3];
        SendAddPointMessage(attack, defense, energy);
    }

    /// <summary>
    /// 增加属性点
    /// </summary>
    /// <param name="attack"></param>
    /// <param name="defense"></param>
    /// <param name="energy"></param>
    private void SendAddPointMessage(int attack = 0, int defense = 0, int energy = 0)
    {
        Debug.Log("发送角色加点");
        if ((attack + defense + energy) <= 0)
        {
            Debug.Log("所加点数综合小于等于0");
            CSystemPrompt.Inst().ShowPrompt(CSystemPrompt.EPROMPT_TYPE.PROMPT_TYPE_UI, DataManager.Inst().GetSystemTextByKey(1073, string.Empty));
            return;
        }
        if ((attack + defense + energy) > GameGlobal.g_userData.m_ILastAttributePoint)
        {
            Debug.Log("剩余点数不足");
            return;
        }        
        MsgPacket packet = new MsgPacket();
        packet.SetCmd(PUBLIC_AGREEMENT.CS_CLIENT_TO_WORLD_ATTRIBUTE_ADD_POINT);
        packet.Push('I', GameGlobal.g_userData._userID);
        // Field order after the user id: attack, defense, energy, each pushed as unsigned.
        packet.Push('I', (uint)attack);
        packet.Push('I', (uint)defense);
        packet.Push('I', (uint)energy);
        GameGlobal.SendMsg(packet);
    }

    /// <summary>
    /// Sends a subtract request. Each amount must not exceed the points allocated to its attribute;
    /// if any one does, the whole message is dropped without a prompt. The field order matches
    /// SendAddPointMessage.
    /// </summary>
    private void SendCutPointMessage(int attack = 0, int defense = 0, int energy = 0)
    {
        if ((attack + defense + energy) <= 0)
        {
            Debug.Log("所减点数综合小于等于0");
			CSystemPrompt.Inst().ShowPrompt(CSystemPrompt.EPROMPT_TYPE.PROMPT_TYPE_UI, DataManager.Inst().GetSystemTextByKey(1073, string.Empty));
            return;
        }
        if (attack > GameGlobal.g_userData.m_iAttackPoint) return;
        if (defense > GameGlobal.g_userData.m_iDefensePoint) return;
        if (energy > GameGlobal.g_userData.m_iEnergyPoint) return;
        
        MsgPacket packet = new MsgPacket();
        packet.SetCmd(PUBLIC_AGREEMENT.CS_CLIENT_TO_WORLD_ATTRIBUTE_SUB_POINT);
        packet.Push('I', GameGlobal.g_userData._userID);
        packet.Push('I', (uint)attack);
        packet.Push('I', (uint)defense);
        packet.Push('I', (uint)energy);
        GameGlobal.SendMsg(packet);
    }

    /// <summary>
    /// Labels get the true variant of each attribute string followed by a colon. All three detail
    /// buttons share system text 123.
    /// </summary>
    void SetPropertyName()
    {
        Property_AttackName.text = ChineseCharacter.GetAttributeString(0, true) + ":";
        Property_AttackDetailedName.text = DataManager.Inst().GetSystemTextByKey(123, string.Empty);
        Property_DefenseName.text = ChineseCharacter.GetAttributeString(1, true) + ":";
        Property_DefenseDetailedName.text = DataManager.Inst().GetSystemTextByKey(123, string.Empty);
        Property_EnergyName.text = ChineseCharacter.GetAttributeString(2, true) + ":";
        Property_EnergyDetailedName.text = DataManager.Inst().GetSystemTextByKey(123, string.Empty);

        Property_DiplomacyName.text = ChineseCharacter.GetAttributeString(42, true) + ":";
        Property_LuckyName.text = ChineseCharacter.GetAttributeString(43, true) + ":";
        Property_VitalityName.text = ChineseCharacter.GetAttributeString(44, true) + ":";
        Property_KonwledgeName.text = ChineseCharacter.GetAttributeString(45, true) + ":";
        Property_AdvancedIntensifyName.text = ChineseCharacter.GetPropertyStrengthen();
    }

    /// <summary>
    /// Refreshes every overview line from the current user data and resets the local edit counters
    /// to the server values. Without a worn weapon the weapon-based overview lines are skipped,
    /// while the counters and other attribute values are still refreshed.
    /// </summary>
    void GetCharacterValue()
    {
        // The level label puts system text 120 before the level. The intensify label puts the
        // strengthen text before the attribute growth level.
        Property_CharacterLevel.text = DataManager.Inst().GetSystemTextByKey(120, string.Empty) + ": " + GameGlobal.g_userData.m_HLevel;
        Property_AdvancedIntensifyName.text = ChineseCharacter.GetPropertyStrengthen() + ": " + GameGlobal.g_userData.GetAttributeGrowLv();

        CAttributeManager attribute = GameGlobal.g_userData.attribute;

        float curExp = GameGlobal.g_userData.m_ICurExp;
        float maxExp = GameGlobal.g_userData.m_IMaxExp;
        // Both values are floats, so the fill is a fraction; for example, 250 out of 1000 fills a
        // quarter of the bar.
        Property_ExpBar.fillAmount = curExp / maxExp;
        Property_ExpBarTextValue.text = EXP_COLOR1 + curExp + EXP_COLOR2 + maxExp;
        
        CSecondAttribute attr = GameGlobal.g_userData.attribute.TotalSecondAttribute;

        CWeapon weapon = CUserItemData.Inst().GetWearWeapon();
        if (weapon == null) { goto SecondaryValues; }

        //生命值
        UnityEngine.Color hp_color = HpColor;
        // The HP line shows total HP and HP recovery in the HP color. Each text's click shows that
        // entry's title and explanation.
        HPView.SetContent(
            string.Format(ChineseCharacter.GetPropertyOverviewString(EPropertyOverview.TotalHP, true) + ": {0}", GameApi.GetColorToSixteenWithStr(hp_color, GetHP(attr))),
            delegate ()
            {
                SimpleTips.Inst().ShowTips(ChineseCharacter.GetPropertyOverviewString(EPropertyOverview.TotalHP, false),
                    ChineseCharacter.GetPropertyOverviewExplainString(EPropertyOverview.TotalHP));
            },
            string.Format(ChineseCharacter.GetPropertyOverviewString(EPropertyOverview.HPReply, true) + ": {0}", GameApi.GetColorToSixteenWithStr(hp_color, GetHPRecovery())),
            delegate ()
            {
                SimpleTips.Inst().ShowTips(ChineseCharacter.GetPropertyOverviewString(EPropertyOverview.HPReply, false),
                    ChineseCharacter.GetPropertyOverviewExplainString(EPropertyOverview.HPReply));
            }
            );
        //法力值
        MPView.SetContent(
            string.Format(ChineseCharacter.GetPropertyOverviewString(EPropertyOverview.TotalMP, true) + ": {0}", GameApi.GetColorToSixteenWithStr(mpColor, GetMP())),
            delegate ()
            {
                SimpleTips.Inst().ShowTips(ChineseCharacter.GetPropertyOverviewString(EPropertyOverview.TotalMP, false),
                    ChineseCharacter.GetPropertyOverviewExplainString(EPropertyOverview.TotalMP));
            },
            string.Format(ChineseCharacter.GetPropertyOverviewString(EPropertyOverview.MPReply, true) + ": {0}", GameApi.GetColorToSixteenWithStr(mpColor, GetMPRecovery())),
            delegate ()
            {
                SimpleTips.Inst().ShowTips(ChineseCharacter.GetPropertyOverviewString(EPropertyOverview.MPReply, false),
                    ChineseCharacter.GetPropertyOverviewExplainString(EPropertyOverview.MPReply));
            }
            );
        //武器等级
        UnityEngine.Color weapon_color = GameApi.GetWeaponAdvancedColor(weapon.m_iWeaponPhase);
        WeaponView.SetContent(
            string.Format(ChineseCharacter.GetPropertyOverviewString(EPropertyOverview.WeaponLevel, true) + ": {0}", GameApi.GetColorToSixteenWithStr(weapon_color, weapon.m_HLevel)),
            delegate ()
            {
                SimpleTips.Inst().ShowTips(ChineseCharacter.GetPropertyOverviewString(EPropertyOverview.WeaponLevel, false),
                    ChineseCharacter.GetPropertyOverviewExplainString(EPropertyOverview.WeaponLevel));
            },            
            string.Format(ChineseCharacter.GetPropertyOverviewString(EPropertyOverview.WeaponGrade, true) + ": {0}", 
                            GameApi.GetColorToSixteenWithStr(weapon_color, ChineseCharacter.GetWeaponPhaseName(weapon.m_iWeaponPhase) + (weapon.m_iWeaponPhase > 0 ? "(" + weapon.m_iWeaponPhase + ")" : string.Empty))),
            delegate ()
            {
                SimpleTips.Inst().ShowTips(ChineseCharacter.GetPropertyOverviewString(EPropertyOverview.WeaponGrade, false),
                    ChineseCharacter.GetPropertyOverviewExplainString(EPropertyOverview.WeaponGrade));
            }
            );
        //攻击倾向
        int min, max;
        UnityEngine.Color attack_tendency_color;
        // Picks the strongest attack element and its color, and gets the weapon damage range from
        // that element's total.
        int attackTendency = GetAttackTendency(attr, weapon.weaponAttributeMap, out min, out max, out attack_tendency_color);
        AttackTendencyView.SetContent(
            string.Format(ChineseCharacter.GetPropertyOverviewString(EPropertyOverview.AttackTendency, true) + ": {0}", GameApi.GetColorToSixteenWithStr(attack_tendency_color, ChineseCharacter.GetAttributeString(attackTendency, false))),
            delegate ()
            {
                SimpleTips.Inst().ShowTips(ChineseCharacter.GetPropertyOverviewString(EPropertyOverview.AttackTendency, false),
                    ChineseCharacter.GetPropertyOverviewExplainString(EPropertyOverview.AttackTendency));
            },            
            string.Format("{0} ~ {1}", GameApi.GetColorToSixteenWithStr(attack_tendency_color, min),
                GameApi.GetColorToSixteenWithStr(attack_tendency_color, max)),
            delegate ()
            {
                SimpleTips.Inst().ShowTips(ChineseCharacter.GetPropertyOverviewString(EPropertyOverview.AttackTendency, false),
                    ChineseCharacter.GetPropertyOverviewExplainString(EPropertyOverview.AttackTendency));
            }
            );
        //防御能力
        string phy, fire, ice, poison, electric;
        // The user level is cast to int. The five defense percentages are each formatted to two
        // decimals and shown at size 20 in their element colors.
        GetDefensiveCapability(attr, (int)GameGlobal.g_userData.m_HLevel, out phy, out fire, out ice, out poison, out electric);        
        DefensiveCapabilityView.SetContent(
            string.Format(ChineseCharacter.GetPropertyOverviewString(EPropertyOverview.DefensiveCapability, true) + ": <size=20>{0}% {1}% {2}% {3}% {4}% </size>",
            GameApi.GetColorToSixteenWithStr(phyColor,phy),
            GameApi.GetColorToSixteenWithStr(fireColor, fire),
            GameApi.GetColorToSixteenWithStr(iceColor, ice),
            GameApi.GetColorToSixteenWithStr(poisonColor, poison),
            GameApi.GetColorToSixteenWithStr(electricColor, electric))
            ,
            delegate ()
            {
                SimpleTips.Inst().ShowTips(ChineseCharacter.GetPropertyOverviewString(EPropertyOverview.DefensiveCapability, false),
                    ChineseCharacter.GetPropertyOverviewExplainString(EPropertyOverview.DefensiveCapability));
            }
            );
        //急救效果
        int firstAidMin, firstAidMax;
        // The first aid range comes from the same weapon damage calculation as attack, fed with
        // the healing total instead.
        GetFirstAid(attr, weapon.weaponAttributeMap, out firstAidMin, out firstAidMax);
        FirstAidView.SetContent(
            string.Format(ChineseCharacter.GetPropertyOverviewString(EPropertyOverview.FirstAid, true) + ": {0} ~ {1}", GameApi.GetColorToSixteenWithStr(aidColor, firstAidMin), GameApi.GetColorToSixteenWithStr(aidColor, firstAidMax)),
            delegate ()
            {
                SimpleTips.Inst().ShowTips(ChineseCharacter.GetPropertyOverviewString(EPropertyOverview.FirstAid, false),
                    ChineseCharacter.GetPropertyOverviewExplainString(EPropertyOverview.FirstAid));
            }
            );

    SecondaryValues:
        //财富
        Property_DiplomacyValue.text = attribute.GetDiplomacy().ToString();
        //幸运
        Property_LuckyValue.text = attribute.GetLucky().ToString();
        //活力
        Property_VitalityValue.text = attribute.GetVitality().ToString();
        //知识
        Property_KonwledgeValue.text = attribute.GetKnowledge().ToString();

		// The upgrade hint shows only when GameApi reports an upgrade is possible and the level is
		// at least 19, the same limit as the intensify button.
		Property_AdvancedIntensifyTips.gameObject.SetActive(GameApi.CheckAttributeWouldUpgrade() && GameGlobal.g_userData.m_HLevel >= 19);

        //高级属性编辑
        Attack = GameGlobal.g_userData.m_iAttackPoint;
        Defense = GameGlobal.g_userData.m_iDefensePoint;
        Energy = GameGlobal.g_userData.m_iEnergyPoint;
        LastPoint = (int)GameGlobal.g_userData.m_ILastAttributePoint;
        SetAttrShow();
    }

    /// <summary>
    /// Clicking the open type closes the panel and sets AdvancedType to NONE. Any other type opens
    /// the panel, or switches it to that type, and fills it.
    /// </summary>
    private void DetailedButtonClick(EADVANCED type)
    {
        if (AdvancedType == type)
        {
            PlaySound.Play(PlaySound.SoundType.Ui_closeUI);
            Property_Detailed.SetActive(false);
            AdvancedType = EADVANCED.NONE;
        }
        else
        {
            Property_Detailed.SetActive(true);
            PlaySound.Play(PlaySound.SoundType.Ui_common);
            AdvancedType = type;
            GetDetailedValue();
        }
    }

    private void GetDetailedValue()
    {
        // SetDetailedList can stop early. This check keeps the fixed indexes 0 to 9 below from
        // running on a shorter list.
        if (detailedList.Count < 10)
        {
            Debug.Log("用于显示详细属性的控件数量不足");
            return;
        }
        CAttributeManager attribute = GameGlobal.g_userData.attribute;
        CloseAllDetailedImage();
        // With NONE, only the header images are hidden; the row texts keep their last values.
        switch (AdvancedType)
        {
            case EADVANCED.ATTACK:
                GetAttackDetailed(attribute);
                Property_DetailedAttack.gameObject.SetActive(true);
                Property_DetailedText.text = DataManager.Inst().GetSystemTextByKey(122, string.Empty);
                break;

            case EADVANCED.DEFENSE:
                GetDefenseDetailed(attribute);
                Property_DetailedDefense.gameObject.SetActive(true);
                Property_DetailedText.text = DataManager.Inst().GetSystemTextByKey(124, string.Empty);
                break;

            case EADVANCED.ENERGY:
                GetEnergyDetailed(attribute);
                Property_DetailedEnergy.gameObject.SetActive(true);
                Property_DetailedText.text = DataManager.Inst().GetSystemTextByKey(125, string.Empty);
                break;

            default:
                break;
        }

    }

    /// <summary>
    /// Rows 0 to 4 and rows 5 to 9 take two runs of five consecutive attribute ids. The defense and
    /// energy versions follow the same layout with their own ids.
    /// </summary>
    void GetAttackDetailed(CAttributeManager attribute)
    {
        detailedList[0].setValue(12, attribute);
        detailedList[1].setValue(13, attribute);
        detailedList[2].setValue(14, attribute);
        detailedList[3].setValue(15, attribute);
        detailedList[4].setValue(16, attribute);
        detailedList[5].setValue(27, attribute);
        detailedList[6].setValue(28, attribute);
        detailedList[7].setValue(29, attribute);
        detailedList[8].setValue(30, attribute);
        detailedList[9].setValue(31, attribute);
    }

    void GetDefenseDetailed(CAttributeManager attribute)
    {
        detailedList[0].setValue(17, attribute);
        detailedList[1].setValue(18, attribute);
        detailedList[2].setValue(19, attribute);
        detailedList[3].setValue(20, attribute);
        detailedList[4].setValue(21, attribute);
        detailedList[5].setValue(32, attribute);
        detailedList[6].setValue(33, attribute);
        detailedList[7].setValue(34, attribute);
        detailedList[8].setValue(35, attribute);
        detailedList[9].setValue(36, attribute);
    }

    void GetEnergyDetailed(CAttributeManager attribute)
    {
        detailedList[0].setValue(22, attribute);
        detailedList[1].setValue(23, attribute);
        detailedList[2].setValue(24, attribute);
        detailedList[3].setValue(25, attribute);
        detailedList[4].setValue(26, attribute);
        detailedList[5].setValue(37, attribute);
        detailedList[6].setValue(38, attribute);
        detailedList[7].setValue(39, attribute);
        detailedList[8].setValue(40, attribute);
        detailedList[9].setValue(41, attribute);
    }

    /// <summary>
    /// Adds the base and extra HP values, and returns 0 for a null attribute set.
    /// </summary>
    public static int GetHP(CSecondAttribute attr)
    {
        if (attr == null) { return 0; }
        return attr.GetValue((int)CSecondAttribute.EAttribute.A_HP) +
            attr.GetValue((int)CSecondAttribute.EAttribute.EA_HP);
    }
    /// <summary>
    /// Integer division by 30 drops the remainder; for example, a combined value of 95 shows as 3.
    /// </summary>
    public int GetHPRecovery()
    {
        int val = GameGlobal.g_userData.attribute.TotalSecondAttribute.GetValue((int)CSecondAttribute.EAttribute.A_HPR) +
            GameGlobal.g_userData.attribute.TotalSecondAttribute.GetValue((int)CSecondAttribute.EAttribute.EA_HPR);
        return val / 30;
    }
    public int GetMP()
    {
        return GameGlobal.g_userData.attribute.TotalSecondAttribute.GetValue((int)CSecondAttribute.EAttribute.A_MP) +
            GameGlobal.g_userData.attribute.TotalSecondAttribute.GetValue((int)CSecondAttribute.EAttribute.EA_MP);
    }
    /// <summary>
    /// Divides by 60 the same way; for example, 119 shows as 1.
    /// </summary>
    public int GetMPRecovery()
    {
        int val = GameGlobal.g_userData.attribute.TotalSecondAttribute.GetValue((int)CSecondAttribute.EAttribute.A_MPR) +
            GameGlobal.g_userData.attribute.TotalSecondAttribute.GetValue((int)CSecondAttribute.EAttribute.EA_MPR);
        return val / 60;
    }
    
    /// <summary>
    /// Finds the strongest element, then asks GameApi.WeaponDamage for the min and max from that
    /// element's total and the weapon's attribute map.
    /// </summary>
    public static int GetAttackTendency(CSecondAttribute attr, Dictionary<int, int> weaponAttributeMap, out int min, out int max, out UnityEngine.Color color)
    {
        int attribute = 0, val = 0;
        attribute = GetAttackTendency(attr, out val, out color);
        GameApi.WeaponDamage(val, weaponAttributeMap, out min, out max);
        return attribute;
    }
    /// <summary>
    /// Checks physical, fire, ice, poison and electric in that order, keeping the first element
    /// whose base plus extra total is strictly larger than the best so far. Ties go to the earlier
    /// element; for example, with physical 40, fire 55 and ice 55, fire wins. If every total is 0,
    /// it returns 0 with val 0 and the physical color.
    /// </summary>
    public static int GetAttackTendency(CSecondAttribute attr, out int val, out UnityEngine.Color color)
    {
        int attribute = 0;
        val = 0;
        color = phyColor;
        if (attr.GetValue((int)CSecondAttribute.EAttribute.A_PATT) + attr.GetValue((int)CSecondAttribute.EAttribute.EA_PATT) > val)
        {
            val = attr.GetValue((int)CSecondAttribute.EAttribute.A_PATT) + attr.GetValue((int)CSecondAttribute.EAttribute.EA_PATT);
            attribute = (int)CSecondAttribute.EAttribute.A_PATT;
            color = phyColor;
        }
        if (attr.GetValue((int)CSecondAttribute.EAttribute.A_FATT) + attr.GetValue((int)CSecondAttribute.EAttribute.EA_FATT) > val)
        {
            val = attr.GetValue((int)CSecondAttribute.EAttribute.A_FATT) + attr.GetValue((int)CSecondAttribute.EAttribute.EA_FATT);
            attribute = (int)CSecondAttribute.EAttribute.A_FATT;
            color = fireColor;
        }
        if (attr.GetValue((int)CSecondAttribute.EAttribute.A_IATT) + attr.GetValue((int)CSecondAttribute.EAttribute.EA_IATT) > val)
        {
            val = attr.GetValue((int)CSecondAttribute.EAttribute.A_IATT) + attr.GetValue((int)CSecondAttribute.EAttribute.EA_IATT);
            attribute = (int)CSecondAttribute.EAttribute.A_IATT;
            color = iceColor;
        }
        if (attr.GetValue((int)CSecondAttribute.EAttribute.A_OATT) + attr.GetValue((int)CSecondAttribute.EAttribute.EA_OATT) > val)
        {
            val = attr.GetValue((int)CSecondAttribute.EAttribute.A_OATT) + attr.GetValue((int)CSecondAttribute.EAttribute.EA_OATT);
            attribute = (int)CSecondAttribute.EAttribute.A_OATT;
            color = poisonColor;
        }
        if (attr.GetValue((int)CSecondAttribute.EAttribute.A_CATT) + attr.GetValue((int)CSecondAttribute.EAttribute.EA_CATT) > val)
        {
            val = attr.GetValue((int)CSecondAttribute.EAttribute.A_CATT) + attr.GetValue((int)CSecondAttribute.EAttribute.EA_CATT);
            attribute = (int)CSecondAttribute.EAttribute.A_CATT;
            color = electricColor;
        }
        return attribute;
    }
    /// <summary>
    /// Formats each percentage from the float overload with "0.00"; for example, 7.5 becomes
    /// "7.50".
    /// </summary>
    public static void GetDefensiveCapability(CSecondAttribute attr, int userlv,
        out string phy, out string fire, out string ice, out string poison, out string electric)
    {
        float p, f, i, o, e;
        GetDefensiveCapability(attr, userlv, out p, out f, out i, out o, out e);
        phy = p.ToString("0.00");
        fire = f.ToString("0.00");
        ice = i.ToString("0.00");
        poison = o.ToString("0.00");
        electric = e.ToString("0.00");
    }
    /// <summary>
    /// Adds the base and extra defense for each element and converts the sum with the user level
    /// through GameApi.DefenseProperty.
    /// </summary>
    public static void GetDefensiveCapability(CSecondAttribute attr, int userlv,
        out float phy, out float fire, out float ice, out float poison, out float electric)
    {
        phy = 0;
        fire = 0;
        ice = 0;
        poison = 0;
        electric = 0;

        phy = GameApi.DefenseProperty(attr.GetValue((int)CSecondAttribute.EAttribute.A_PDEF) + attr.GetValue((int)CSecondAttribute.EAttribute.EA_PDEF), userlv);
        fire = GameApi.DefenseProperty(attr.GetValue((int)CSecondAttribute.EAttribute.A_FDEF) + attr.GetValue((int)CSecondAttribute.EAttribute.EA_FDEF), userlv);
        ice = GameApi.DefenseProperty(attr.GetValue((int)CSecondAttribute.EAttribute.A_IDEF) + attr.GetValue((int)CSecondAttribute.EAttribute.EA_IDEF), userlv);
        poison = GameApi.DefenseProperty(attr.GetValue((int)CSecondAttribute.EAttribute.A_ODEF) + attr.GetValue((int)CSecondAttribute.EAttribute.EA_ODEF), userlv);
        electric = GameApi.DefenseProperty(attr.GetValue((int)CSecondAttribute.EAttribute.A_CDEF) + attr.GetValue((int)CSecondAttribute.EAttribute.EA_CDEF), userlv);
    }
    /// <summary>
    /// Uses the healing total (base plus extra) as the input to GameApi.WeaponDamage with the
    /// weapon's attribute map.
    /// </summary>
    void GetFirstAid(CSecondAttribute attr, Dictionary<int, int> weaponAttributeMap, out int min, out int max)
    {
        GameApi.WeaponDamage(attr.GetValue((int)CSecondAttribute.EAttribute.A_HPE) + attr.GetValue((int)CSecondAttribute.EAttribute.EA_HPE), weaponAttributeMap, out min, out max);
    }
    /// <summary>
    /// 自动加点（按键调用）
    /// </summary>
    public void AKeyAddPoint()
    {
        if (!IsVisible()) return;

        RecommendOnClicked();
    }
    /// <summary>
    /// 主角属性更新
    /// </summary>
    public void UpdateCharacterValue()
    {
        // Returns only when the window is neither initialised nor visible, so an initialised but
        // hidden window still refreshes. It then refreshes the values and the detail panel and
        // asks the role window to update its ability score.
        if (!IsIni() && !IsVisible()) { return; }
        GetCharacterValue();
        GetDetailedValue();
        CRole.Inst().UpdateGeneralAbilityScore();
    }

    public void ReviseWeaponNameSuccess()
    {
    }

}
