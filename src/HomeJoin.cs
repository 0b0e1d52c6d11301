/*
 * Shows the home entry window with the home name, the TT value and buttons to enter the home, open
 * the store, open the defensive ladder, or close. Static captions are loaded once in IniElement,
 * while the name, TT value and the ladder button's gray state are refreshed on each Show. Both
 * Show and OpenTianti check HLevel against 20 for the ladder, so the two checks must change
 * together.
 */
using UnityEngine;
using UnityEngine.UI;

public class HomeJoin : CUIObject
{
    private Text HomeJoin_Name;

    private Button HomeJoin_Join;
    private Text HomeJoin_JoinText;

    private Button HomeJoin_Close;

    private Text HomeJoin_TT;

    private Button HomeJoin_tiantifangshou;
    private Text HomeJoin_tiantifangshouText;

    private Text dianjijinruText;

    private Button HomeJoin_shangdian;

    private Text HomeJoin_inf;

    private HomeJoin()
    {
        m_sObjectName = "homejoinwindow";
    }

    private static HomeJoin self = null;
    public static HomeJoin Inst()
    {
        if (self == null)
        {
            self = new HomeJoin();
        }
        return self;
    }

    protected override bool IniElement()
    {
        HomeJoin_TT = CUiApi.FindText("Panel/TT", windowObject.transform);
        HomeJoin_Name = CUiApi.FindText("Panel/Title", windowObject.transform);
        HomeJoin_Join = CUiApi.FindButton("Panel/Join", windowObject.transform);
        HomeJoin_Join.onClick.AddListener(() =>
        {
            PlaySound.Play(PlaySound.SoundType.Ui_common);
            JoinHome();
        });

        // The Join caption is found under the button itself, so the button has to be looked up
        // first.
        HomeJoin_JoinText = CUiApi.FindText("Text", HomeJoin_Join.transform);
        HomeJoin_JoinText.text = DataManager.Inst().GetSystemTextByKey(818);

        HomeJoin_Close = CUiApi.FindButton("Panel/Close", windowObject.transform);
        HomeJoin_Close.onClick.AddListener(() =>
        {
            PlaySound.Play(PlaySound.SoundType.Ui_closeUI);
            Close();
        });

        HomeJoin_shangdian = CUiApi.FindButton("Panel/shangdian", windowObject.transform);
        HomeJoin_shangdian.onClick.AddListener(() =>
        {
            PlaySound.Play(PlaySound.SoundType.Ui_OpenUI);
            OpenShangdian();
        });


        HomeJoin_tiantifangshou = CUiApi.FindButton("Panel/TianTi", windowObject.transform);
        HomeJoin_tiantifangshou.onClick.AddListener(() =>
        {
            PlaySound.Play(PlaySound.SoundType.Ui_OpenUI);
            OpenTianti();
        });

        HomeJoin_tiantifangshouText = CUiApi.FindText("Text", HomeJoin_tiantifangshou.transform);
        HomeJoin_tiantifangshouText.text = DataManager.Inst().GetSystemTextByKey(826);
        dianjijinruText = CUiApi.FindText("Panel/BkJoinTianTi/BkJoinTianTiText", windowObject.transform);
        dianjijinruText.text = DataManager.Inst().GetSystemTextByKey(995);

        HomeJoin_inf = CUiApi.FindText("Panel/InfTitle", windowObject.transform);
        HomeJoin_inf.text = DataManager.Inst().GetSystemTextByKey(819);

        return base.IniElement();
    }

    public override void Show()
    {
        base.Show();
        HomeJoin_Name.text = GameGlobal.g_userData.GetHomeName();
        UpdateTTPoint();

        // Graying only changes the look; the click still reaches OpenTianti, which repeats the
        // level-20 check.
        if (GameGlobal.g_userData.m_HLevel >= 20)
        {
            CUiShader.Inst().SetUnGray(HomeJoin_tiantifangshou.image);
        }
        else
        {
            CUiShader.Inst().SetGray(HomeJoin_tiantifangshou.image);
        } 
    }

    public void UpdateTTPoint()
    {
        // Refreshes only the TT label, without the rest of Show.
        HomeJoin_TT.text = GameGlobal.g_userData.GetTT().ToString();
    }

    public void JoinHome()
    {
        // Requests a map change to the home belonging to the current user's id.
        GameApi.RequestMapChange_Home(GameGlobal.g_userData._userID);
    }

    public void OpenTianti()
    {
        if (GameGlobal.g_userData.m_HLevel < 20)
        {
            // Below the level, the text for key 1099 is formatted with 20 as its argument.
            CSystemPrompt.Inst().ShowPrompt(CSystemPrompt.EPROMPT_TYPE.PROMPT_TYPE_UI, string.Format(DataManager.Inst().GetSystemTextByKey(1099), 20));
        }
        else
        {
            // At level 20 or above the button toggles the ladder window, opening it with the
            // HomeJoin open type.
            if (CDefensiveLadder.Inst().IsVisible())
            {
                CDefensiveLadder.Inst().Close();
            }
            else
            {
                CDefensiveLadder.Inst().Show(CDefensiveLadder.EOPEN_TYPE.HomeJoin);
            }
        }
       
    }

    public void OpenShangdian()
    {
        HomeStore.Inst().ShowHomeStore(501,true);
    }


}
