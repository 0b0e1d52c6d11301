/*
 * Static helpers for a Unity UGUI interface. Most lookups find a named child under a Transform,
 * then take a UI component off the found GameObject; for Text, the lookup also swaps the built-in
 * Arial font for a resource font when the game language is English. Other helpers place
 * instantiated prefabs or templates under a parent at its origin with unit scale, gray or ungray
 * buttons and toggles through CUiShader, and route selection through the EventSystem object held
 * by CUIManager. The rest map map ids to icon ids and convert between scroll positions and list
 * indices. SetTextFont and SetGUIFont share the cached font in _font, and whichever of them runs
 * first in English mode loads it. A Text extension trims a label until it fits, adding an
 * ellipsis.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using System;

/// <summary>
/// UGUI
/// </summary>
public class CUiApi { 
	/// <summary>
	/// Cached font shared by SetTextFont and SetGUIFont. It stays null until one of them runs in
	/// English mode, and a failed load leaves it null, so the next call tries Resources.Load again.
	/// </summary>
	private static Font _font = null;

	public static Color ImporatantColor = Color.blue;
	/// <summary>
	/// Components are written on a 0–255 scale and divided by 255 to get Unity's 0–1 range, e.g.
	/// 235/255 ≈ 0.92 for green.
	/// </summary>
	public static Color UserNameColor = new Color(255/255.0f,235/255.0f,4/255.0f);
	public static Color ValueColor = Color.green;
	public static Color TitleColor = new Color(254/255.0f,245/255.0f,176/255.0f);
	
	/// <summary>
	/// Asset name appended to "Ui/Font/" to form the Resources path that is loaded into _font.
	/// </summary>
	private static string Font_english = "NotoSans-Regular";
    /// <summary>
    /// 	设置字体
    /// </summary>
    /// <param name="text"></param>
    public static void SetTextFont(Text text)
    {
		// The null guard lets callers pass the result of a failed lookup straight in, such as
		// GetTextFromGameObject on an object without a Text, without checking first.
		if(text == null)
			return;

		// Outside English mode nothing changes, so every Text keeps the font it was given in its
		// prefab.
		if(GameDefine.LangueType == GameDefine.ELANGUE_TYPE.ENGLISH){
			if(_font == null){
				_font = Resources.Load<Font>("Ui/Font/" + Font_english);
			}

			// Only a Text still using Arial is switched, so labels with their own font keep it; if
			// loading failed, _font is null and the text is left as it is.
			if(_font != null && text.font.name == "Arial"){
				text.font = _font;
			}
		}		
    }

	public static void SetGUIFont(){
		// Applies the shared font to the immediate-mode GUI skin in English mode, loading it first
		// if neither font helper has done so yet.
		if(GameDefine.LangueType == GameDefine.ELANGUE_TYPE.ENGLISH){
			if(_font == null){
				_font = Resources.Load<Font>("Ui/Font/" + Font_english);
			}
			
			GUI.skin.font = _font;
		}	
	}

    /// <summary>
    /// 在场景里面寻找
    /// </summary>
    /// <param name="name"></param>
    /// <returns></returns>
    public static GameObject FindGameObjectBySence(string name)
    {
        // GameObject.Find searches the whole loaded scene by name or path and returns only active
        // objects; a miss is logged and null is returned to the caller.
        GameObject temp = GameObject.Find(name);
        if (temp == null)
        {
            Debug.Log("未找到 " + name);
        }
        return temp;
    }
	
    /// <summary>
    /// 获取特定父节点下的子节点
    /// </summary>
    /// <param name="name"></param>
    /// <param name="tf"></param>
    /// <returns></returns>
    public static GameObject FindGameObject(string name, Transform tf)
	{
		if(tf == null)
		{
			Debug.Log("传入参数为空 tf");
			return null;
		}
		// Transform.Find checks direct children, or follows a "/"-separated path to deeper ones,
		// and also returns inactive children; both failure cases log and return null.
		Transform temp = tf.Find(name);
		if(temp == null)
		{
			Debug.Log("未找到 " + name);
			return null;
		}
		return temp.gameObject;
	}

    #region 查找组件
    /// <summary>
    /// 获取按钮对象
    /// </summary>
    /// <param name="name"></param>
    /// <param name="tf"></param>
    /// <returns></returns>
	public static Button FindButton(string name, Transform tf){
        // Every FindX below follows this pattern: FindGameObject returns null for a missing child,
        // and the matching GetXFromGameObject passes that null on, so a missing child yields null
        // rather than an exception.
        GameObject go = FindGameObject(name, tf);
        return GetButtonFromGameObject(go);
	}

    /// <summary>
    /// 获取Image
    /// </summary>
    /// <param name="name"></param>
    /// <param name="tf"></param>
    /// <returns></returns>
	public static Image FindImage(string name, Transform tf){
		GameObject go = FindGameObject(name, tf);
		return GetImageFromGameObject(go);
	}

    /// <summary>
    /// 获取RawImage
    /// </summary>
    /// <param name="name"></param>
    /// <param name="tf"></param>
    /// <returns></returns>
    public static RawImage FindRawImage(string name, Transform tf)
    {
        GameObject go = FindGameObject(name, tf);
        return GetRawImageFromGameObject(go);
    }

    /// <summary>
    /// 获取文字UI
    /// </summary>
    /// <param name="name"></param>
    /// <param name="tf"></param>
    /// <returns></returns>
    public static Text FindText(string name, Transform tf)
    {
        GameObject go = FindGameObject(name, tf);
		// GetTextFromGameObject already applies the font; repeating SetTextFont changes nothing
		// once the font is no longer Arial.
		Text ui = GetTextFromGameObject(go);
		SetTextFont(ui);

		return ui;
    }

    /// <summary>
    /// 获取动画状态控制
    /// </summary>
    /// <param name="name"></param>
    /// <param name="tf"></param>
    /// <returns></returns>
    public static Animator FindAnimator(string name, Transform tf)
    {
        GameObject go = FindGameObject(name, tf);
        return GetAnimatorFromGameObject(go);
    }

    public static Toggle FindToggle(string name, Transform tf)
    {
        GameObject go = FindGameObject(name, tf);
        return GetToggleFromGameObject(go);
    }

    /// <summary>
    /// 寻找toggle分组
    /// </summary>
    /// <param name="name"></param>
    /// <param name="tf"></param>
    /// <returns></returns>
    public static  ToggleGroup FindToggleGroup(string name, Transform tf)
    {
        GameObject go = FindGameObject(name, tf);
        return GetToggleGroupFromGameObject(go);
    }

    /// <summary>
    /// 获取获取输入文本框
    /// </summary>
    /// <param name="name"></param>
    /// <param name="tf"></param>
    /// <returns></returns>
    public static InputField FindInputField(string name, Transform tf)
    {
        GameObject go = FindGameObject(name, tf);
        // The early return matters here because GetTextsFormGameObjectChild calls into go without
        // its own null check.
        if (go == null)
            return null;
		// Refits the fonts of the field's child Text objects (placeholder and entered text) before
		// the InputField itself is fetched.
		GetTextsFormGameObjectChild(go);
        return GetInputFieldFromGameObject(go);
    }
    /// <summary>
    /// ScrollRect
    /// </summary>
    /// <param name="name"></param>
    /// <param name="tf"></param>
    /// <returns></returns>
    public static  ScrollRect FindScrollRect(string name, Transform tf)
    {
        GameObject go = FindGameObject(name, tf);
        return GetScrollRectFromGameObject(go);
    }
    /// <summary>
    /// Scrollbar
    /// </summary>
    /// <param name="name"></param>
    /// <param name="tf"></param>
    /// <returns></returns>
    public static  Scrollbar FindScrollbar(string name, Transform tf)
    {
        GameObject go = FindGameObject(name, tf);
        return GetScrollbarFromGameObject(go);
    }
    /// <summary>
    /// slider
    /// </summary>
    /// <param name="name"></param>
    /// <param name="tf"></param>
    /// <returns></returns>
    public static  Slider FindSlider(string name, Transform tf)
    {
        GameObject go = FindGameObject(name, tf);
        return GetSliderFromGameObject(go);
    }
    
    public static Button GetButtonFromGameObject(GameObject go)
    {
        if(go == null)
        {
            return null;
        }
        return go.GetComponent<Button>();
    }

    /// <summary>
    /// Searches go itself first, then its descendants depth-first, and returns the first Button
    /// found; the default overload skips inactive objects.
    /// </summary>
    public static Button GetButtonFormGameObjectChild(GameObject go)
    {
        return go.GetComponentInChildren<Button>();
    }

    public static Image GetImageFromGameObject(GameObject go)
    {
        if (go == null)
        {
            return null;
        }
        Image mImg = go.GetComponent<Image>();
        if(mImg == null)
        {
            // A missing component is only logged with the object's name, and null is still
            // returned.
            Debug.Log("未找到：" + go.name + "中的Image控件");
        }
        return  mImg;
    }

    public static RawImage GetRawImageFromGameObject(GameObject go)
    {
        if (go == null)
        {
            return null;
        }
        RawImage mImg = go.GetComponent<RawImage>();
        if (mImg == null)
        {
            Debug.Log("未找到：" + go.name + "中的RawImage控件");
        }
        return mImg;
    }

    public static Image[] GetImagesFormGameObjectChild(GameObject go)
    {
        // Includes go's own Image; this overload leaves out inactive children.
        return go.GetComponentsInChildren<Image>();
    }

    public static Text[] GetTextsFormGameObjectChild(GameObject go)
    {
		Text[] texts = go.GetComponentsInChildren<Text>();
		// The language check here only skips the loop in other languages; SetTextFont would also
		// do nothing there.
		if(GameDefine.LangueType == GameDefine.ELANGUE_TYPE.ENGLISH){
			foreach(var item in texts)
			{
				SetTextFont(item);
			}
		}
        return  texts;
    }

    public static  Text GetTextFromGameObject(GameObject go)
    {
        if (go == null)
        {
            return null;
        }
        Text ui = go.GetComponent<Text>();
		// GetComponent may return null when go has no Text, which SetTextFont accepts.
		SetTextFont(ui);
        return ui;
    }
	
	/// <summary>
	/// 特殊状况 当子节点内写的文本节点
	/// </summary>
	/// <param name="go"></param>
	/// <returns></returns>
	public static Text GetTextFormGameObjectChild(GameObject go)
	{
		// For labels that sit on a child rather than on go: the first Text in go or its
		// descendants gets the font fix.
		Text ui = go.GetComponentInChildren<Text>();
		SetTextFont(ui);
		return ui;
	}

    public static Animator GetAnimatorFromGameObject(GameObject go)
    {
        if (go == null)
        {
            return null;
        }
        return go.GetComponent<Animator>();
    }

    public static  Toggle GetToggleFromGameObject(GameObject go)
    {
        if(go == null)
        {
            return null;
        }
        Toggle re = null;
        re = go.GetComponent<Toggle>();
        return re;
    }

    public static  ToggleGroup GetToggleGroupFromGameObject(GameObject go)
    {
        if (go == null)
        {
            return null;
        }
        ToggleGroup re = null;
        re = go.GetComponent<ToggleGroup>();
        return re;
    }

    public static InputField GetInputFieldFromGameObject(GameObject go)
    {
        if (go == null)
        {
            return null;
        }
        // Child texts are refitted with the font before the InputField is returned, just as
        // FindInputField does.
        GetTextsFormGameObjectChild(go);
        return go.GetComponent<InputField>();
    }

    public static ScrollRect GetScrollRectFromGameObject(GameObject go)
    {
        if (go == null)
        {
            return null;
        }
        return go.GetComponent<ScrollRect>();
    }

    public static Scrollbar GetScrollbarFromGameObject(GameObject go)
    {
        if (go == null)
        {
            return null;
        }
        return go.GetComponent<Scrollbar>();
    }

    public static Slider GetSliderFromGameObject(GameObject go)
    {
        if (go == null)
        {
            return null;
        }
        return go.GetComponent<Slider>();
    }
#endregion

    #region 设置选中对象

    public static void ClearSelectedGameObject()
    {
		// The EventSystem holder is asked from CUIManager on each call; if it is missing or
		// inactive (activeSelf false), the call does nothing.
		GameObject eventSystemObj = CUIManager.Inst().GetEventSystem();
		if(eventSystemObj == null || !eventSystemObj.activeSelf)
			return;

        EventSystem eventSystem = eventSystemObj.GetComponent<EventSystem>();
        if(eventSystem == null)
            return;

        // Passing null to the EventSystem removes the current selection, such as the highlight
        // left on the last clicked control.
        eventSystem.SetSelectedGameObject(null);
    }

    public static void SetSelectedGameObject(GameObject go)
    {
		GameObject eventSystemObj = CUIManager.Inst().GetEventSystem();
		if(eventSystemObj == null || !eventSystemObj.activeSelf)
			return;
		
        EventSystem eventSystem = eventSystemObj.GetComponent<EventSystem>();
        if (eventSystem == null)
            return;

        // A null target returns early here, so clearing must go through ClearSelectedGameObject.
        if(go == null)
            return;

        eventSystem.SetSelectedGameObject(go);
    }

    #endregion

    #region 实例化预设
    
    /// <summary>
    /// 加载预设到场景下
    /// </summary>
    /// <param name="name"></param>
    /// <returns></returns>
	public static GameObject SetParent(string name, GameObject go, bool isFirst = false)
    {
        // LoadPerfab loads and instantiates the asset and renames the clone to name.
        GameObject childGo = LoadPerfab(name);
        // SetParent with the default worldPositionStays keeps the world pose, so local position
        // and scale are reset afterwards to put the child at the parent's origin at unit scale.
        childGo.transform.SetParent(go.transform);
	    if (isFirst)
	    {
	        // In UGUI the first sibling draws first, so it appears behind the later siblings.
	        childGo.transform.SetAsFirstSibling();
	    }
        childGo.transform.localPosition = Vector3.zero;
        childGo.transform.localScale = Vector3.one;
        return childGo;
    }

    /// <summary>
    /// 将一个实例化好的GameObject添加到父节点下
    /// </summary>
    /// <param name="child"></param>
    /// <param name="parent"></param>
    public static void SetParent(GameObject child, GameObject parent, bool isFirst = false)
    {
        if(child == null || parent == null)
            return;

        child.transform.SetParent(parent.transform);
        if (isFirst)
        {
            child.transform.SetAsFirstSibling();
        }
        child.transform.localPosition = Vector3.zero;
        child.transform.localScale = Vector3.one;
    }

    /// <summary>
    /// 将一个模板实例化并添加到父节点
    /// </summary>
    /// <param name="templet"></param>
    /// <param name="parent"></param>
    /// <returns></returns>
    public static GameObject SetParentWithInstantiate(GameObject templet, GameObject parent, bool isFirst = false)
    {
        if (templet == null || parent == null)
            return null;

        // Instantiate makes a copy; the template object itself stays where it is.
        GameObject child = MonoBehaviour.Instantiate<GameObject>(templet);
        child.transform.SetParent(parent.transform);
        if (isFirst)
        {
            child.transform.SetAsFirstSibling();
        }
        child.transform.localPosition = Vector3.zero;
        child.transform.localScale = Vector3.one;

        return  child;
    }

    public static GameObject LoadPerfab(string name)
    {
        // The source asset comes from GameGlobal.g_res by name; a missing asset is logged.
        UnityEngine.Object srcObj = GameGlobal.g_res.Load_UIPerfab(name);
        if (srcObj == null)
        {
            Debug.Log("加载" + name + "失败");
        }
        // The as-cast gives null instead of throwing when the instantiated object is not a
        // GameObject.
        GameObject go = GameObject.Instantiate(srcObj) as GameObject;
        if (go == null)
        {
            Debug.Log("加载" + name + "副本失败");
        }
        // The clone takes the asset name instead of Unity's "(Clone)" suffix, so later Find calls
        // by that name match it.
        go.name = name;
        return go;
    }

    #endregion

    #region 设置localPosition==0 localScale==1 localRotation=0

    /// <summary>
    /// 设置go的localPosition为（0,0,0）
    /// </summary>
    /// <param name="go"></param>
    public static GameObject SetLocalPositionToZero(GameObject go)
    {
        // Returns go so calls can be chained; a null input comes back as null.
        if (go == null)
            return go;
        go.transform.localPosition = Vector3.zero;
        return go;
    }

    /// <summary>
    /// 设置go的localScale为（1，1，1）
    /// </summary>
    /// <param name="go"></param>
    public static GameObject SetLocalScaleToZOne(GameObject go)
    {

        if (go == null)
            return go;
        go.transform.localScale = Vector3.one;
        return go;
    }
    /// <summary>
    /// 设置localRotation
    /// </summary>
    /// <param name="go"></param>
    public static GameObject SetLocalRotationToZOne(GameObject go)
    {

        if (go == null)
            return go;
        // Quaternion.identity means no rotation relative to the parent.
        go.transform.localRotation = Quaternion.identity;
        return go;
    }

    #endregion

    #region 设置父节点
    public static GameObject SetGameObjectParent(GameObject go, GameObject parent)
    {
        if(go == null || parent == null)
        {
            return go;
        }
        // The default SetParent keeps world position, so local values change; SetTransformProperty
        // resets them afterwards.
        go.transform.SetParent(parent.transform);
        return go;
    }
    #endregion

    #region 整合方法
    /// <summary>
    /// 设置go的localPosition为（0,0,0但是父节点会被改变）
    /// </summary>
    /// <param name="go"></param>
    public static GameObject SetTransformProperty(GameObject go, GameObject parent)
    {
        // Reparenting comes first because it recomputes local values to preserve the world pose;
        // resetting before it would be undone.
        SetGameObjectParent(go, parent);
        SetLocalPositionToZero(go);
        SetLocalRotationToZOne(go);
        SetLocalScaleToZOne(go);
        return go;
    }
    #endregion

    #region  装备升级光效
    public static GameObject AddEquipSign(GameObject go)
    {
        // Each effect helper loads its prefab by a fixed name, puts it at go's origin with no
        // rotation and unit scale, and returns the new instance.
        GameObject preGo = LoadPerfab("equipsign");
        return SetTransformProperty(preGo, go);
    }

    public static GameObject AddEquipUpgrade(GameObject go)
    {
        GameObject preGo = LoadPerfab("equipupgradeeffect");
        return SetTransformProperty(preGo, go);
    }

	public static GameObject AddProcessingMachineUpgradeEffect(GameObject go)
	{
		GameObject preGo = LoadPerfab("processingmachineupgradeeffect");
		return SetTransformProperty(preGo, go);
	}

	public static GameObject AddDateUseUpEffect(GameObject go)
	{
		GameObject preGo = LoadPerfab("dateuseupeffect");
		return SetTransformProperty(preGo, go);
	}

	#region 制作 拆解
	public static GameObject AddMakeEffect(GameObject go)
	{
		GameObject preGo = LoadPerfab("makeeffect");
		return SetTransformProperty(preGo, go);
    }

    public static GameObject AddResolveEffect(GameObject go)
    {
        GameObject preGo = LoadPerfab("resolveeffect");
        return SetTransformProperty(preGo, go);
    }
    #endregion

    #region 武器
    /// <summary>
    /// 武器经验光效
    /// </summary>
    /// <param name="go"></param>
    /// <returns></returns>
    public static GameObject AddWeaponExpEffect(GameObject go)
    {
        GameObject preGo = LoadPerfab("weaponexpeffect");
        return SetTransformProperty(preGo, go);
    }

    /// <summary>
    /// 武器升级光效
    /// </summary>
    /// <param name="go"></param>
    /// <returns></returns>
    public static GameObject AddWeaponUpgradeEffect(GameObject go)
    {
        GameObject preGo = LoadPerfab("weaponupgradeeffect");
        return SetTransformProperty(preGo, go);
    }

    public static GameObject AddWeaponAdvancedPropertyEffect(GameObject go)
    {
        GameObject preGo = LoadPerfab("weaponadvancedpropertyeffect");
        return SetTransformProperty(preGo, go);
    }

    public static GameObject AddWeaponAdvancedIconEffect(GameObject go)
    {
        GameObject preGo = LoadPerfab("weaponadvancediconeffect");
        return SetTransformProperty(preGo, go);
    }
    #endregion
    #endregion

	#region 副本表情界面小图标
	public static int GetFbIconId(int mapid)
	{
		// Ids of 1010000 and above are reduced by integer division by 10000, e.g. 41010000 becomes
		// 4101, which then hits the first case and returns 103; smaller ids go to the switch
		// unchanged.
		if(mapid >= 1010000){
			mapid = mapid / 10000;
		}

		// Several ids share one icon: 203 and 4101 both return 103, and any id without a case is
		// returned unchanged, e.g. 500 gives 500.
		switch (mapid)
		{
			//挑战副本
		case 103:
		case 203:
		case 4101:
		case 4201:
		case 4301:
		case 4401:
		{
			return 103;
		}
		case 104:
		case 204:
		{
			return 104;
		}
		case 105:
		case 205:
		case 305:
		{
			return 105;
		}
		case 106:
		case 206:
		case 306:
		{
			return 106;
		}
		case 107:
		case 207:
		case 307:
		{
			return 107;
		}
		case 108:
		case 208:
		case 308:
		case 4102:
		case 4202:
		case 4302:
		case 4402:
		{
			return 108;
		}
		case 109:
		case 209:
		case 309:
		case 4103:
		case 4203:
		case 4303:
		case 4403:
		{
			return 109;
		}
		case 110:
		case 210:
		case 310:
		{
			return 110;
		}
		case 111:
		case 211:
		{
			return 111;
		}
		case 112:
		case 212:
		case 312:
		{
			return 112;
		}
		case 113:
		case 213:
		case 313:
		{
			return 113;
		}
		case 114:
		case 214:
		case 314:
		case 414:
		{
			return 114;
		}
		case 115:
		case 215:
		case 315:
		{
			return 115;
		}
		case 116:
		case 216:
		case 316:
		{
			return 116;
		}
		case 117:
		case 217:
		case 317:
		{
			return 117;
		}
		case 118:
		case 218:
		case 318:
		{
			return 118;
		}
		case 119:
		case 219:
		case 319:
		{
			return 119;
		}
		case 120:
		case 220:
		case 320:
		{
			return 120;
		}
		case 121:
		case 221:
		case 321:
		{
			return 121;
		}
		case 122:
		case 222:
		case 322:
		{
			return 122;
		}
		case 123:
		case 223:
		case 323:
		{
			return 123;
		}
		case 124:
		case 224:
		case 324:
		{
			return 124;
		}
		case 125:
		case 225:
		case 325:
		{
			return 125;
		}
		case 126:
		case 226:
		case 326:
		{
			return 126;
		}
		case 127:
		{
			return 127;
		}

		// 128 and 129 do not return their own number but the icons of other rows: 112 and 126.
		case 128:
		{
			return 112;
		}
		case 129:
		{
			return 126;
		}

		default:
		{
			return mapid;
		}
		}
	}
    #endregion

    #region 公用方法
    /// <summary>
    /// 设置按钮是否可点
    /// </summary>
    /// <param name="button"></param>
    /// <param name="b"></param>
    public static void SetButonInteractable(Button button, bool b)
    {
        // Null buttons are ignored; otherwise interactable and gray state are set together, with b
        // = true enabling and ungraying.
        if (button == null)
            return;
        button.interactable = b;
        SetButtonUnGray(button,b);
    }

	/// <summary>
	/// 设置按钮是否为灰
	/// </summary>
	/// <param name="button"></param>
	/// <param name="b"></param>
    static public void SetButtonUnGray(Button button, bool b)
    {
        // Only the Image on the button's own GameObject goes to CUiShader; child images and text
        // are not passed.
        Image image = button.GetComponent<Image>();
        if (image == null)
            return;
		if (b)
		{
			CUiShader.Inst().SetUnGray(image);
		}
		else
		{
			CUiShader.Inst().SetGray(image);
		}		
    }

	/// <summary>
	/// 设置Toggle是否可选中
	/// </summary>
	/// <param name="to"></param>
	/// <param name="b"></param>
	public static void SetToggleInteractable(Toggle to, bool b)
	{
		if (to == null)
			return;

		to.interactable = b;
		
		// The Image is taken from the toggle's targetGraphic, not from the Toggle's own
		// GameObject.
		Image image = to.targetGraphic.GetComponent<Image>();
		if (image == null)
			return;
		if (b)
		{
			CUiShader.Inst().SetUnGray(image);
		}
		else
		{
			CUiShader.Inst().SetGray(image);
		}	
    }

    /// <summary>
    /// Vertical positions are flipped (1 − value) because a vertical ScrollRect or Scrollbar is at
    /// 1 at the top and 0 at the bottom.
    /// </summary>
    public static  float CalcVerticalScrollbarValue(float cellSizeY, float showHeight, int count, int index, 
        float spacingY = 0, float paddingTop = 0, float paddingBottom = 0)
    {
        return CalcScrollbarValue(cellSizeY, showHeight, count, index, spacingY, paddingTop, paddingBottom, true);
    }

    public static float CalcHorizontalScrollbarValue(float cellSizeX, float showWidth, int count, int index,
        float spacingX = 0, float paddingLeft = 0, float paddingRight = 0)
    {
        return CalcScrollbarValue(cellSizeX, showWidth, count, index, spacingX, paddingLeft, paddingRight, false);
    }

    private static float CalcScrollbarValue(float cellSize, float show, int count, int index, 
        float spacing, float padding0, float padding1, bool isNeedCut)
    {
        // Scroll distance is content length minus visible length. With cell 100, spacing 10, count
        // 10, no padding and show 300, it is 110*10 − 10 − 300 = 790; content that fits gives 1 so
        // the division stays defined.
        float val = (cellSize + spacing) * count - spacing + padding0 + padding1 - show;
        if (val <= 0)
        {
            val = 1;
        }
        // The item's leading offset is divided by the scroll distance. Index 4 gives 440/790 ≈
        // 0.557, which becomes 0.443 vertically; the result is not clamped to 0..1.
        float value = (padding0 + index * (cellSize + spacing)) / val;
        if(isNeedCut)
        {
            value = 1 - value;
        }
        return value;
    }

    public static int CalcVerticalScrollbarIndex(float cellSizeY, float showHeight, int count, float value,
        float spacingY = 0, float paddingTop = 0, float paddingBottom = 0)
    {
        return CalcScrollbarIndex(cellSizeY, showHeight, count, value, spacingY, paddingTop, paddingBottom, true);
    }

    public static  int CalcHorizontalScrollbarIndex(float cellSizeX, float showWidth, int count, float value,
        float spacingX = 0, float paddingLeft = 0, float paddingRight = 0)
    {
        return CalcScrollbarIndex(cellSizeX, showWidth, count, value, spacingX, paddingLeft, paddingRight, false);
    }

    private static  int CalcScrollbarIndex(float cellSize, float show, int count, float value,
        float spacing, float padding0, float padding1, bool isNeedCut)
    {
        float fMax = (cellSize + spacing) * count - spacing + padding0 + padding1 - show;
        if (fMax <= 0)
        {
            fMax = 1;
        }

        // Reverses the position formula: value 0.557 with the numbers above gives 0.557*790 ≈ 440
        // and 440/110 = 4; Ceil rounds a partly scrolled cell up, so 445/110 ≈ 4.05 gives 5.
        int index = (int)Mathf.Ceil((value * fMax - padding0) / (cellSize + spacing));
        // The index is clamped to 0..count, with count itself allowed as the upper bound.
        if (index < 0)
        {
            index = 0;
        }
        else if(index > count)
        {
            index = count;
        }
        return index;
    }

    /// <param name="showLength">显示长度</param>
	/// <param name="allLength">总长度</param>
	/// <param name="spacing">间距</param>
	/// <returns></returns>
    public static float CalcScrollbarPageHeight(float showLength, float allLength, float spacing = 0)
    {
        // Visible length over the remaining length. Show 300, total 1090 and spacing 0 give
        // 300/790 ≈ 0.38.
        return showLength / (allLength - showLength - spacing);
    }

    /// <summary>
    /// 交换UI对象的层级
    /// </summary>
    /// <param name="tran1"></param>
    /// <param name="tran2"></param>
    public static void SwapUiStep(Transform tran1, Transform tran2)
    {
        // Both indices are read before either is set. For siblings [A,B,C], swapping A and C moves
        // A to 2, giving [B,C,A], then C to 0, giving [C,B,A].
        int step1 = tran1.GetSiblingIndex();
        int step2 = tran2.GetSiblingIndex();

        tran1.SetSiblingIndex(step2);
        tran2.SetSiblingIndex(step1);
    }

    public static string DoTextField(Rect position, string text, int maxLength, GUIStyle style)
    {
        // If GUI.TextField throws ArgumentOutOfRangeException, the last character of the incoming
        // text is dropped and returned; any other exception is swallowed and the text comes back
        // unchanged. The other three overloads do the same.
        try
        {
            text = GUI.TextField(position, text, maxLength, style);
        }
        catch(System.Exception e)
        {
            if(e is ArgumentOutOfRangeException)
            {
                if(text.Length > 0)
                {
                    text = text.Substring(0, text.Length - 1);
                }
            }
        }
        
        return text;
    }

    public static string DoTextField(Rect position, string text, int maxLength)
    {
        try
        {
            text = GUI.TextField(position, text, maxLength);
        }
        catch (System.Exception e)
        {
            if (e is ArgumentOutOfRangeException)
            {
                if (text.Length > 0)
                {
                    text = text.Substring(0, text.Length - 1);
                }
            }
        }

        return text;
    }

    public static string DoTextField(Rect position, string text, GUIStyle style)
    {
        try
        {
            text = GUI.TextField(position, text, style);
        }
        catch (System.Exception e)
        {
            if (e is ArgumentOutOfRangeException)
            {
                if (text.Length > 0)
                {
                    text = text.Substring(0, text.Length - 1);
                }
            }
        }

        return text;
    }

    public static string DoTextField(Rect position, string text)
    {
        try
        {
            text = GUI.TextField(position, text);
        }
        catch (System.Exception e)
        {
            if (e is ArgumentOutOfRangeException)
            {
                if(text.Length > 0)
                {
                    text = text.Substring(0, text.Length - 1);
                }
            }
        }

        return text;
    }
    #endregion
}

/// <summary>
/// Extension methods on UGUI Text.
/// </summary>
public static class Extend
{
    /// <summary>
    /// 省略字符串，末尾添加“...”
    /// </summary> 
    /// <param name="soure">字符串所在的Text对象</param>
    /// <param name="row">行数,默认为1行</param>
    public static void SetSingleOmit(this Text soure, int row = 1)
    {
        if (soure == null)
            throw new ArgumentNullException("soure");
        // row must be at least 1; otherwise an exception is thrown before the text is touched.
        if(row < 1)
            throw new ArgumentNullException("传入行数不得小于1");

        // The allowed width is the rect's sizeDelta.x (its width only when the anchors do not
        // stretch horizontally) times the row count, e.g. 200 × 2 = 400, measured against the
        // single-line preferredWidth.
        float maxLength = soure.rectTransform.sizeDelta.x * row;

        string aim = soure.text;
        int count = 0;
        // Each pass drops one character, appends "..." and measures again. Text that fits at the
        // start is left with no ellipsis; the loop stops once the text fits, after 10001 trims, or
        // when aim is empty.
        while (soure.preferredWidth > maxLength)
        {
            if (count > 10000 || aim.Length == 0)
            {
                break;
            }
            aim = aim.Substring(0, aim.Length - 1);
            soure.text = aim + "...";
            count++;
        }
    }
}
