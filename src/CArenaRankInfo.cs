/*
 * Holds one arena ranking entry's data and, once CreateAreaRankToggle runs, the widgets of the row
 * built for it. CArena passes in a cloned template toggle and the list panel, and later calls
 * Destroy to remove the row. On another player's row, the challenge button hands that player's id
 * to the CArena singleton and asks it to send a challenge. Both comparer interfaces order entries
 * by ascending rank.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CArenaRankInfo : IComparer, IComparer<CArenaRankInfo> {
    // user id
    public uint m_iUserID;
    // name
    public string m_sName = string.Empty;
    // level
    public int m_iLevel = 1;
    // rank
    public int m_iRank;
    // sex
    public bool m_iSex;
    // head id
    public int m_iHeadID;
    // general combat
    public int m_iGeneralCombat;

    #region toggle component
    /// <summary>
    /// Null until CreateAreaRankToggle runs, which is why Destroy checks it.
    /// </summary>
    public Toggle toggle;           // back
    public Image headImage;         // 头像
    public Image medalImage;          // 勋章
    public Text rankText;           // 排名
    public Text nameText;           // 名字
    public Text levelText;          // 等级
    public Text generalCombatText;  // 综战
    public Button challengeButton;   // 挑战按钮
    public Text challengeText;      // 挑战
    #endregion

    #region 创建单元
    /// <summary>
    /// The data fields must be filled before this call, because their current values are written
    /// into the texts. The local position set here is a starting value; the grid layout positions
    /// the row.
    /// </summary>
    public void CreateAreaRankToggle(Toggle to, GameObject parent) {
        toggle = to;
        toggle.transform.SetParent(parent.transform);
        toggle.gameObject.SetActive(true);
        toggle.transform.localPosition = Vector3.one;
        toggle.transform.localScale = Vector3.one;

        // bind
        headImage = CUiApi.FindImage("ImageHeadIcon", toggle.transform);
        medalImage = CUiApi.FindImage("ImageMedal", toggle.transform);
        rankText = CUiApi.FindText("TextRankNum", toggle.transform);
        nameText = CUiApi.FindText("TextName", toggle.transform);
        levelText = CUiApi.FindText("TextLevelNum", toggle.transform);
        generalCombatText = CUiApi.FindText("TextGeneralCombatNum", toggle.transform);
        challengeButton = CUiApi.FindButton("ButtonChallenge", toggle.transform);
        challengeText = CUiApi.FindText("Text", challengeButton.transform);
        challengeText.text = DataManager.Inst().GetSystemTextByKey(767, string.Empty); ;

        // set
        rankText.text = m_iRank.ToString();
        headImage.gameObject.SetActive(false);
        nameText.text = m_sName;
        levelText.text = m_iLevel.ToString();
        generalCombatText.text = m_iGeneralCombat.ToString();

        // add event listener
        toggle.onValueChanged.AddListener((a) => {
            if (toggle.isOn == true) {
                PlaySound.Play(PlaySound.SoundType.Ui_common2);
            }
        }
        );

        // is me
        if (m_iUserID == GameGlobal.g_userData._userID) {
            challengeButton.gameObject.SetActive(false);

            // color
            rankText.color = Color.green;
            nameText.color = Color.green;
            levelText.color = Color.green;
        } else {
            challengeButton.gameObject.SetActive(true);
            // add event listener
            challengeButton.onClick.AddListener(() => {
                PlaySound.Play(PlaySound.SoundType.Ui_common);
                CArena.Inst().SetHisUserId(m_iUserID);
                CArena.Inst().ClickChallenge();
            });
        }

        // sprite
        if (m_iRank < 4) {
            medalImage.sprite = GameGlobal.g_res.Load_ArenaMedal(m_iRank);
        } else {
            medalImage.gameObject.SetActive(false);
        }
    }
    #endregion

    #region 销毁
    /// <summary>
    /// DestroyImmediate removes the row object at once, before CArena clears its list.
    /// </summary>
    public void Destroy() {
        if (toggle != null) {
            Object.DestroyImmediate(toggle.gameObject);
        }
    }
    #endregion

    #region interface
    /// <summary>
    /// Returns the rank difference, so lower ranks sort first; for example 3 against 5 gives -2. A
    /// null argument counts as equal.
    /// </summary>
    public int Compare(CArenaRankInfo x, CArenaRankInfo y) {
        if (x == null || y == null) {
            return 0;
        }

        return x.m_iRank - y.m_iRank;
    }

    /// <summary>
    /// Arguments that are not CArenaRankInfo, or are null, count as equal.
    /// </summary>
    public int Compare(object x, object y) {
        CArenaRankInfo info1 = x as CArenaRankInfo;
        CArenaRankInfo info2 = y as CArenaRankInfo;
        if (info1 == null || info2 == null) {
            return 0;
        }

        return Compare(info1, info2);
    }
    #endregion
}
