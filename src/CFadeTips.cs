/*
 * Shows a map-logo banner on entering a map, in either a dungeon-style panel or a city-style
 * panel. Show(int mapID) is the entry point. It closes any current banner and skips cases where
 * nothing should appear. It then picks the panel, loads the map's logo sprite, opens the window
 * and fills in the chosen panel. The parameterless Show only activates the chosen panel and sets
 * its animator State to 1, so the panel choice must be made before it runs.
 */
using UnityEngine;
using UnityEngine.UI;

public class CFadeTips : CUIObject
{
	// ================ 变量定义

	bool isFb;

	Image FadeTips_FuBenImage;
	Image FadeTips_CityImage;

	Animator FadeTips_FuBenImageAnimator;
	Animator FadeTips_CityImageAnimator;

	Text FadeTips_FuBenName;
    Text FadeTips_CityName;


    // ================ 方法实现

    private CFadeTips()
    {
        m_sObjectName = "fadetipswindow";
        m_iConstOrder = 15;
        m_iNoCoexistUi = false;
        m_iIsCloseNoCoexistUi = false;
    }

    static private CFadeTips self = null;
    static public CFadeTips Inst()
    {
        if (self == null)
        {
            self = new CFadeTips();
        }
		return self;
    }
	
    protected override bool IniElement()
    {
        FadeTips_FuBenImage = CUiApi.FindImage("FadeTips_FuBen/FadeTips_FuBenImage", windowObject.transform);
		FadeTips_CityImage = CUiApi.FindImage("FadeTips_City/FadeTips_CityImage", windowObject.transform);

		FadeTips_FuBenImageAnimator = CUiApi.FindAnimator("FadeTips_FuBen/FadeTips_FuBenImage", windowObject.transform);
		FadeTips_CityImageAnimator = CUiApi.FindAnimator("FadeTips_City/FadeTips_CityImage", windowObject.transform);

		// The name texts are looked up under the images, so the images must be found first; both
		// names start empty until Show(int mapID) fills one.
		FadeTips_FuBenName = CUiApi.FindText("FadeTips_FuBenName", FadeTips_FuBenImage.transform);
        FadeTips_CityName = CUiApi.FindText("FadeTips_CityName", FadeTips_CityImage.transform);
		FadeTips_FuBenName.text = string.Empty;
		FadeTips_CityName.text = string.Empty;

        return base.IniElement();
    }
	
    public override void Show()
    {
		// Nothing is shown while the main camera's OpeningMovie reports it is playing; a camera
		// without that component does not block the banner.
		OpeningMovie tmp_openning_movie = Camera.main.GetComponent<OpeningMovie>();
		if(tmp_openning_movie != null && tmp_openning_movie.BeInMovie()) return;
		
        base.Show();
		// isFb, set by Show(int mapID), picks the dungeon panel when true and the city panel
		// otherwise; it keeps its last value between calls.
		if (isFb)
		{
			FadeTips_FuBenImage.gameObject.SetActive(true);
			FadeTips_FuBenImageAnimator.SetInteger("State", 1);
		} else {
			FadeTips_CityImage.gameObject.SetActive(true);
			FadeTips_CityImageAnimator.SetInteger("State", 1);
		}
    }


    public override void Clear()
    {
        base.Clear();
    }

    public override void Close()
    {
        if (!IsVisible())
        {
            return;
        }
		// Both panels are hidden whichever was shown, so the next Show leaves only the chosen one
		// active.
		FadeTips_FuBenImage.gameObject.SetActive(false);
		FadeTips_CityImage.gameObject.SetActive(false);
		base.Close();
    }

	public void Show(int mapID)
	{
		Close();
		//进入新手副本不显示
		if(GameMap.IsInMap_newGuy()) return;
		//击杀副本boss不显示
		if( CFubenOver.Inst().IsVisible()) return;

		isFb = GameMap.IsInMapByID_fb(mapID);
		// When GameMap reports the home map, the city panel is used whatever mapID says.
		if(GameMap.IsInMap_home())
		{
			isFb = false;
		}

		if (GameGlobal.g_res == null)
        {
			Debug.Log("数据加载类为空，无法加载图片");
            return;
        }

		Sprite sprite = GameGlobal.g_res.Load_MapLogoIcon(mapID);

		if (sprite == null) return;

		Show();

		string name = GameMap.GetSceneCharacterName(mapID, false);

		if (isFb)
		{
			FadeTips_FuBenImage.sprite = sprite;
			// The image takes the sprite's own rect size, e.g. a 256x64 sprite gives a 256x64
			// image; in English the name text is left empty.
			FadeTips_FuBenImage.rectTransform.sizeDelta = new Vector2(sprite.rect.width, sprite.rect.height);
            if (GameDefine.LangueType == GameDefine.ELANGUE_TYPE.ENGLISH)
            {
                FadeTips_FuBenName.text = string.Empty;
            }
            else
            {
                FadeTips_FuBenName.text = name;
            }
		} else {
			FadeTips_CityImage.sprite = sprite;
			FadeTips_CityImage.rectTransform.sizeDelta = new Vector2(sprite.rect.width, sprite.rect.height);
            if (GameDefine.LangueType == GameDefine.ELANGUE_TYPE.ENGLISH)
            {
                FadeTips_CityName.text = string.Empty;
            }
            else
            {
                FadeTips_CityName.text = name;
            }
        }

	}
}
