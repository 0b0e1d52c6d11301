/*
 * Runs the dungeon selection window as a singleton UI object. Opening it for a dungeon type fills
 * up to four difficulty toggles, picks a default one, and shows the selected map's info, strategy
 * list or publish panel on the right. Choosing a toggle stores m_iNowMapID and redraws the right
 * panel, and the strategy and sweep actions send MsgPacket requests whose replies arrive through
 * the public Open…Panel methods, which refill pooled row objects. Reward rows are built from the
 * map's reward list and drop tables as MyDropData, then deduplicated and sorted before they are
 * shown. One shared timestamp limits team recruitment messages to one every ten seconds, and
 * Update writes the countdown into this window and into CFuBenInfoSpecial.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using static GameDefine;

public class CDungeons : CUIObject
{
    #region ENUM
    /// <summary>
    /// Selects which right-hand panel is showing. SetRightPanelType compares against it, and Close
    /// resets it to None so that the next Open always reapplies the requested panel.
    /// </summary>
    public enum EPanelType
    {
        None = 0,
        Info,                   //信息面板
        SeeStrategy,            //查看攻略面板
        PublishStrategy,        //发布攻略面板
    }

    /// <summary>
    /// The declaration order matters because MyDropData.Compare subtracts these values to order
    /// rows. None=0, Ware=1, Exp=2, Rmb=3, Gold=4, TT=5, SaoDangKa=6, ChuanSongKa=7, GuildMedal=8,
    /// so with no other rule a lower value sorts first.
    /// </summary>
    public enum EDropType
    {
        None = 0,
        Ware,
        Exp,
        Rmb,
        Gold,
        TT,
        SaoDangKa,
        ChuanSongKa,
        GuildMedal,
    }
    #endregion

    #region PUBLIC_STRUCT
    /// <summary>
    /// One sweep reward entry as handed to OpenSweepPanel. itemID is classified by
    /// GetDropTypeByItemId, sum is the base amount, and addSum is an extra amount that the result
    /// row shows after a plus sign.
    /// </summary>
    public struct SweepData
    {
        public int itemID;
        public int sum;
        public int addSum;
    }
    #endregion

    #region PUBLIC_CLASS
    /// <summary>
    /// One reward row before it is drawn. It also serves as its own sort comparer, which is why a
    /// parameterless instance is passed to List.Sort, and Equals lets List.Contains remove
    /// duplicate rows.
    /// </summary>
    public class MyDropData : IComparer<MyDropData>
    {
        public EDropType dorpType;       //物品类型
        public int itemID;              //物品ID
        public int sum;                 //物品总数
        public CWare ware;              //物品相关信息
        public MyDropData()
        {
        }
        /// <summary>
        /// For Ware entries it builds the CWare at construction time, so sorting and row drawing
        /// can read ware.template without loading it again. A sum of 0 still creates a ware of
        /// count 1, as in the info panel, which always passes 0.
        /// </summary>
        public MyDropData(EDropType dorpType, int itemID, int sum)
        {
            this.dorpType = dorpType;
            this.itemID = itemID;
            this.sum = sum;
            if (dorpType == EDropType.Ware)                    //是物品
            {
                ware = CUserItemData.Inst().InitWare(itemID, sum != 0 ? sum : 1);
            }
        }
        /// <summary>
        /// Two rows are equal when type, item ID and sum all match. The info panel uses this to
        /// drop repeated reward keys, since every row there has sum 0.
        /// </summary>
        public override bool Equals(object obj)
        {
            MyDropData dropData = obj as MyDropData;
            if (dropData == null) return false;
            return (dropData.dorpType == dorpType && dropData.itemID == itemID && dropData.sum == sum);
        }

        /// <summary>
        /// Orders first by EDropType value and falls back to CUserItemData.WareDefultSort only when
        /// the types tie. Null arguments compare as equal.
        /// </summary>
        public int Compare(MyDropData x, MyDropData y)
        {
            int result = 0;
            if (x == null || y == null) return result;

            // Example: Ware (1) against Gold (4) gives -3, so the ware comes first.
            result = x.dorpType - y.dorpType;

            // A ware whose template quality is 0 or below is pushed after a non-ware row by
            // flipping the sign. Example: x is a quality 0 Ware and y is Gold, so the result is 4
            // - 1 = 3 and x goes after y. With quality above 0 the result stays -3 and x goes
            // before y.
            if (x.dorpType == EDropType.Ware && y.dorpType != EDropType.Ware)
            {
                if (x.ware.template.m_iQuality <= 0)
                {
                    result = y.dorpType - x.dorpType;
                }
            }
            else if(x.dorpType != EDropType.Ware && y.dorpType == EDropType.Ware)
            {
                if (y.ware.template.m_iQuality <= 0)
                {
                    result = y.dorpType - x.dorpType;
                }
            }

            // A non-zero result means the types differ or the quality rule above has decided the
            // order. Only rows of the same type reach the ware-level comparison.
            if (result != 0) return result;

            result = new CUserItemData.WareDefultSort().Compare(x.ware, y.ware);

            return result;
        }

        /// <summary>
        /// Hashing stays reference-based while Equals compares fields. List.Contains only calls
        /// Equals, so the duplicate checks in this file do not depend on the hash.
        /// </summary>
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }
    /// <summary>
    /// Wraps one difficulty toggle in the left column. It stores the map ID and difficulty it
    /// shows, draws its enabled or grayed state, and when toggled it reports back to the CDungeons
    /// singleton, which updates the team, recruit and sweep controls and moves the selection frame.
    /// </summary>
    protected class TheDifficultyToggle
    {
        private GameObject _Go;
        private Toggle _Toggle;
        private Image _Background;
        private Image _Icon;
        private Image _TheDifficulty;
        private Image _DungeonsImage;
        private GameObject _Seal;

        private Text _SealText;
        private Text _TheDifficultyText;

        /// <summary>
        /// 0 means the toggle shows nothing, as set by Clear. SetContent also returns early for a
        /// map ID of 0.
        /// </summary>
        private int _MapID;
        private COPY_DIFFICULTY_TYPE _DifficultyType;


        /// <summary>
        /// When go is null the constructor returns before any field is set, so every other method
        /// expects a non-null go. The seal label text is set once here because it does not change
        /// per map.
        /// </summary>
        public TheDifficultyToggle(GameObject go)
        {
            if (go == null)
            {
                return;
            }
            _Go      = go;
            _Toggle  = CUiApi.GetToggleFromGameObject(_Go);
            _Background = CUiApi.FindImage("Background", _Toggle.transform);
            _DungeonsImage = CUiApi.FindImage("DungeonsImage", _Go.transform);
            _Icon = CUiApi.FindImage("Icon", _Toggle.transform);
            _TheDifficulty = CUiApi.FindImage("TheDifficulty", _Toggle.transform);

            _TheDifficultyText = CUiApi.FindText("TheDifficultyText", _Go.transform);
            _Seal = CUiApi.FindGameObject("Seal", _Go.transform);
            _SealText = CUiApi.FindText("SealText", _Seal.transform);
            _SealText.text = DataManager.Inst().GetSystemTextByKey(814);

            // This listener runs on every value change, both on and off. ToggleOnValueChange
            // ignores the off case, but the team toggle, recruit panel, sweep controls and
            // selection frame are updated on both.
            _Toggle.onValueChanged.AddListener((bool b) => 
            {
                CDungeons.Inst().ToggleOnValueChange(_Toggle, _MapID);
                CDungeons.Inst().SetIsShowIsTeamToggle(_DifficultyType, _MapID);                //更新是否需要队伍状态
                CDungeons.Inst().SetIsShowIsRecruitmentTeam(_DifficultyType);                   //更新是否显示请求组队按钮
                // Sweep controls are shown for any toggle that SetContent has given a difficulty
                // other than NONE.
                CDungeons.Inst().SetIsOpenSweepShow(_DifficultyType != COPY_DIFFICULTY_TYPE.NONE);
                SetSelectParent();
            });
        }

        /// <summary>
        /// 设置Toggle显示内容
        /// </summary>
        /// <param name="mapID">地图ID</param>
        /// <param name="difficulty">难度类别</param>
        /// <returns>返回Toggle是否可用</returns>
        public bool SetContent(int mapID, string difficulty, COPY_DIFFICULTY_TYPE difficyltyType, EDAY_TASK_AREA area)
        {
            // A map ID of 0 means this difficulty does not exist for the dungeon type, so the
            // toggle is hidden and reported as unusable. Open relies on the false result when
            // choosing the default difficulty.
            if (mapID == 0)
            {
                Clear();
                return false;
            }

            _MapID = mapID;
            _DifficultyType = difficyltyType;
            //强调：之前SceneData有个成员变量是boss图片标志的id，但是后面发现数据填错了，就没有使用。改用配置表
            Sprite sprite = null;
            // The boss logo comes from the FubenInfoData icon field. When no config row exists the
            // image is hidden, because a null sprite turns the image object off.
            FubenInfoData fubenInfoData = DataManager.Inst().GetFubenInfoDataByKey(_MapID);
            if (fubenInfoData != null)
            { sprite = GameGlobal.g_res.Load_FubenLogoIcon(fubenInfoData.m_iIcon); }
            else { Debug.Log("副本信息读取错误MapID:" + _MapID); }
            _DungeonsImage.sprite = sprite;
            _DungeonsImage.gameObject.SetActive(sprite != null);

            // The seal shows on maps the player has already passed.
            _Seal.SetActive(GameGlobal.g_userData.IsPassFuben(_MapID));

            // English builds leave the difficulty caption empty and rely on the toggle images.
            if (GameDefine.LangueType == GameDefine.ELANGUE_TYPE.ENGLISH)
            {
                _TheDifficultyText.text = string.Empty;
            }
            else
            {
                _TheDifficultyText.text = difficulty;
            }

            // Normal maps are always selectable. Hard, End and Guild maps depend on
            // GameMap.BeCouldJoinFuben. The result both drives the gray state and is returned to
            // Open.
            bool interactable = false;
            switch (_DifficultyType)
            {
                case COPY_DIFFICULTY_TYPE.NORMAL:
                    interactable = true;                        //普通副本总是可用
                    break;
                case COPY_DIFFICULTY_TYPE.DIFFICULT:
                case COPY_DIFFICULTY_TYPE.END:
                case COPY_DIFFICULTY_TYPE.GUILD:
                    interactable = GameMap.BeCouldJoinFuben(_MapID);
                    break;
                default:
                    {
                        Clear();
                        break;
                    }
            }
            SetInteractable(interactable);
            _Go.SetActive(true);
            return interactable;
        }

        /// <summary>
        /// Returns false without changing anything when the toggle is disabled or its object is
        /// inactive. SelectFubenDifficluty passes that result on to its caller.
        /// </summary>
        public bool SetToggleIsOn(bool isOn)
        {
            if (!_Toggle.interactable)          //如果Toggle本身不能交互，则此次设置无效
                return false;
            if (_Go.activeSelf == false)                //如果没有激活，则不能设置
                return false;

            // Unity's Toggle only raises onValueChanged when the value actually changes. Writing
            // the opposite value first forces the listener to fire even when the toggle was
            // already on, so the panel refresh and selection frame run again. This means the
            // listener fires twice: once with the opposite value and once with the requested one.
            _Toggle.isOn = !isOn;
            _Toggle.isOn = isOn;

            return true;
        }

        /// <summary>
        /// Disabled toggles keep their images but are grayed through CUiShader, and the caption
        /// turns gray. Enabling restores both.
        /// </summary>
        private void SetInteractable(bool b)
        {
            _Toggle.interactable = b;
            if (b)
            {
                CUiShader.Inst().SetUnGray(_Background);
                CUiShader.Inst().SetUnGray(_DungeonsImage);
                CUiShader.Inst().SetUnGray(_Icon);
                CUiShader.Inst().SetUnGray(_TheDifficulty);

                _TheDifficultyText.color = Color.white;
            }
            else
            {
                CUiShader.Inst().SetGray(_Background);
                CUiShader.Inst().SetGray(_DungeonsImage);
                CUiShader.Inst().SetGray(_Icon);
                CUiShader.Inst().SetGray(_TheDifficulty);

                _TheDifficultyText.color = Color.gray;
            }
        }

        /// <summary>
        /// Moves the shared selection frame under this toggle's object so it marks the current
        /// choice.
        /// </summary>
        private void SetSelectParent()
        {
            CDungeons.Inst().SetSelectParent(_Go);
        }

        /// <summary>
        /// Hiding, unchecking and zeroing the map ID together mean a cleared toggle can no longer
        /// be selected through SetToggleIsOn, because that method rejects inactive objects.
        /// </summary>
        private void Clear()
        {
            _Go.SetActive(false);
            _Toggle.isOn = false;
            _MapID = 0;
        }
    }
    /// <summary>
    /// One icon cell for a reward, cloned from a template object under a parent group. The owning
    /// list keeps these cells and reuses them: SetConetnt fills and shows a cell, Clear empties and
    /// hides it, and a click opens a tip that matches the stored drop type.
    /// </summary>
    public class DungeonsInfoData
    {
        protected GameObject _Go;
        protected Image _Quality;
        protected Image _Icon;
        protected Text _Sum;
        protected Button _Button;

        protected CWare _ware;
        protected EDropType _dropType;
        /// <summary>
        /// A null template leaves the cell without an object. Otherwise a fresh copy is created and
        /// attached to parent, so every cell owns its own clone.
        /// </summary>
        public DungeonsInfoData(GameObject go, GameObject parent)
        {
            if (go == null)
            {
                return;
            }
            _Go = GameObject.Instantiate<GameObject>(go);
            CUiApi.SetTransformProperty(_Go, parent);
            _Quality = CUiApi.FindImage("Quality", _Go.transform);
            _Icon = CUiApi.FindImage("Icon", _Go.transform);
            _Sum = CUiApi.FindText("Sum", _Go.transform);
            _Button = CUiApi.FindButton("Button", _Go.transform);
            _Button.onClick.AddListener(() => 
            { 
                ButtonClicked(); 
            });
        }
        /// <summary>
        /// Returns the display name so that SweepResultData can put it in its own label. None and
        /// unknown types hide the cell and return an empty string.
        /// </summary>
        public virtual string SetConetnt(MyDropData myDropData)
        {
            this._dropType = myDropData.dorpType;
            string name = string.Empty;
            switch (myDropData.dorpType)
            {
                case EDropType.None:
                    {
                        Clear();
                        return name;
                    }
                case EDropType.Exp:
                    _Quality.sprite = null;
                    _Icon.sprite = GameGlobal.g_res.Load_ExpIcon();
                    name = ChineseCharacter.GetExp();
                    break;
                case EDropType.Rmb:
                    _Quality.sprite = null;
                    _Icon.sprite = GameGlobal.g_res.Load_GoldIcon();
                    name = ChineseCharacter.GetGlod();
                    break;
                case EDropType.Gold:
                     _Quality.sprite = null;
                    _Icon.sprite = GameGlobal.g_res.Load_GameMoneyIcon();
                    name = ChineseCharacter.GetGameMoney();
                    break;
                case EDropType.TT:
                    _Quality.sprite = null;
                    _Icon.sprite = GameGlobal.g_res.Load_TTbeIcon();
                    name = ChineseCharacter.GetTT();
                    break;
                // Only ware rows use a quality frame, taken from the template quality. Every other
                // type clears the frame so it is hidden below.
                case EDropType.Ware:
                    _ware = myDropData.ware;
                    _Quality.sprite = GameGlobal.g_res.Load_ItemQualityIcon(_ware.template.m_iQuality);
                    if (_ware != null)
                    {
                        _Icon.sprite = _ware.icoTexture;
                        if (_ware.template != null)
                        {
                            name = _ware.template.m_sName;
                        }
                    }
                    break;
                case EDropType.SaoDangKa:
                    _Quality.sprite = null;
                    _Icon.sprite = GameGlobal.g_res.Load_SaodangIcon();
                    name = ChineseCharacter.GetSweepCard();
                    break;
                case EDropType.ChuanSongKa:
                    _Quality.sprite = null;
                    _Icon.sprite = GameGlobal.g_res.Load_ChuansongIcon();
                    name = ChineseCharacter.GetConveyCard();
                    break;
                case EDropType.GuildMedal:
                    _Quality.sprite = null;
                    _Icon.sprite = GameGlobal.g_res.Load_OrganizationContributionIcon();
                    name = ChineseCharacter.GetGuildMedal();
                    break;
                default:
                    Clear();
                    Debug.Log("奖励类型错误");
                    return name;
            }
            // The icon and frame objects are switched off when their sprite is null, so missing
            // art shows no empty box.
            _Icon.gameObject.SetActive(_Icon.sprite != null);
            _Quality.gameObject.SetActive(_Quality.sprite != null);
            // A sum of 0 shows no count. The info panels always pass 0 and show icons only, while
            // sweep results show real amounts.
            _Sum.text = myDropData.sum != 0 ? myDropData.sum.ToString() : string.Empty;
            _Go.SetActive(true);
            return name;
        }

        public virtual void Clear()
        {
            _ware = null;
            _Icon.sprite = null;
            _Quality.sprite = null;
            _Sum.text = string.Empty;
            _Go.SetActive(false);
        }

        /// <summary>
        /// Shows a plain title and description tip for currency and card types, and the full item
        /// tip for wares. The type saved by the last SetConetnt decides which one, so a cleared
        /// cell with None does nothing.
        /// </summary>
        protected virtual void ButtonClicked()
        {
            switch (_dropType)
            {
                case EDropType.None:
                    break;
                case EDropType.Exp:
                    SimpleTips.Inst().ShowTips(new object[] {
                        ChineseCharacter.GetExp(),
                        ChineseCharacter.GetExplainExp()
                    });
                    break;
                case EDropType.Rmb:
                    SimpleTips.Inst().ShowTips(new object[] {
                        ChineseCharacter.GetGlod(),
                        ChineseCharacter.GetGlodDescription()
                    });
                    break;
                case EDropType.Gold:
                    SimpleTips.Inst().ShowTips(new object[] {
                        ChineseCharacter.GetGameMoney(),
                        ChineseCharacter.GetGameMoneyDescription()
                    });
                    break;
                case EDropType.Ware:
                    if (_ware != null)
                    {
                        ItemTips.Inst().ShowTips(_ware);
                    }
                    break;
                case EDropType.TT:
                    SimpleTips.Inst().ShowTips(new object[] {
                        ChineseCharacter.GetTT(),
                        ChineseCharacter.GetTTDescription()
                    });
                    break;
                case EDropType.GuildMedal:
                    SimpleTips.Inst().ShowTips(new object[] {
                        ChineseCharacter.GetGuildMedal(),
                        ChineseCharacter.GetGuildMedalDescription()
                    });
                    break;
                case EDropType.SaoDangKa:
                    SimpleTips.Inst().ShowTips(new object[] {
                        ChineseCharacter.GetSweepCard(),
                        ChineseCharacter.GetSweepCardDescription()
                    });
                    break;
                case EDropType.ChuanSongKa:
                    SimpleTips.Inst().ShowTips(new object[] {
                        ChineseCharacter.GetConveyCard(),
                        ChineseCharacter.GetConveyCardDescription()
                    });
                    break;
                default:
                    break;
            }
        }
    }
    /// <summary>
    /// A reward cell for the sweep result list that adds a name label and an optional bonus amount
    /// to the base cell.
    /// </summary>
    public class SweepResultData : DungeonsInfoData
    {
        private Text _WareName;
        public SweepResultData(GameObject go, GameObject parent)
            : base(go, parent)
        {
            _WareName = CUiApi.FindText("WareName", _Go.transform);
        }

        /// <summary>
        /// The name label is emptied before the base class hides the cell, so a reused cell never
        /// shows an old name.
        /// </summary>
        public override void Clear()
        {
            this._WareName.text = string.Empty;
            base.Clear();
        }

        /// <summary>
        /// Hides the base method by signature rather than overriding it. The extra amount is
        /// appended to the count text the base method wrote.
        /// </summary>
        public string SetConetnt(MyDropData myDropData, int addSum)
        {
            string _name;
            _name = base.SetConetnt(myDropData);
            _WareName.text = _name;
            // Example: a sum of 5 with addSum 2 shows "5+2". A sum of 0 leaves the base text
            // empty, so it shows "+2".
            if (addSum != 0)
                _Sum.text += "+" + addSum;
            return _name;
        }
    }
    /// <summary>
    /// One strategy entry, used both for the three entries on a browse page and for the player's
    /// own entry in the publish panel. It remembers the author so that clicking the name can open
    /// the player menu.
    /// </summary>
    private class Strategy
    {
        private GameObject _Go;
        private GameObject _ContentPanel;
        private Text _Name;
        private Button _Button;
        private Text _DataTime;
        private Text _Content;
        private Text _Tips;

        /// <summary>
        /// 0 marks an empty entry. Clear resets it, and ButtonClicked ignores clicks while it is 0.
        /// </summary>
        private uint _userID;
        private string _userName = string.Empty;
        public Strategy(GameObject go)
        {
            if (go == null)
            {
                return;
            }
            _Go = go;
            _ContentPanel = CUiApi.FindGameObject("ContentPanel", _Go.transform);
            _Name = CUiApi.FindText("Name", _ContentPanel.transform);
            _Button = CUiApi.GetButtonFromGameObject(_Name.gameObject);
            _DataTime = CUiApi.FindText("DataTime", _ContentPanel.transform);
            _Content = CUiApi.FindText("Content", _ContentPanel.transform);
            _Tips = CUiApi.FindText("Tips",_ContentPanel.transform);

            _Button.onClick.AddListener(() =>
            {
                ButtonClicked();
            });
        }

        /// <summary>
        /// The player menu opens only for another player's entry. The current user's own ID and
        /// empty entries are ignored.
        /// </summary>
        private void ButtonClicked()
        {
            if (_userID != 0 && _userID != GameGlobal.g_userData._userID)
            { CPlayerMenu.Inst().OpenMenu(CPlayerMenu.EPLAYER_MENU_TYPE.TARGET, _userID, _userName); }
        }

        public void SetContent(StrategyInfo strategyInfo)
        {
            this._userID = strategyInfo.userID;
            this._userName = strategyInfo.userName;
            _Name.text = strategyInfo.userName;
            // The stored time is cast to uint and converted from UTC to local time before it is
            // formatted as year-month-day hours:minutes:seconds.
            DateTime dateTime = GameApi.UTCTimeToLocalTime((uint)strategyInfo.data);
            _DataTime.text = dateTime.ToString("yyyy-MM-dd HH:mm:ss");
            this._Tips.text = strategyInfo.label;
            _Content.text = strategyInfo.content;
            _Go.SetActive(true);
        }

        /// <summary>
        /// Resets the author and hides the entry so that a stale name cannot open a menu.
        /// </summary>
        public void Clear()
        {
            this._userID = 0;
            this._userName = string.Empty;
            _Go.SetActive(false);
        }
    }
    /// <summary>
    /// Groups the six objects that make up the monster drop section so that
    /// SetDungeons_InfoPanelContent can hide or show them together when a map has no drop table
    /// rows.
    /// </summary>
    public class MonsterInfoPanel
    {
        public GameObject Bk0;
        public GameObject Bk1;
        public GameObject Title;
        public GameObject DataGroup;
        public GameObject LeftButton;
        public GameObject RightButton;

        public MonsterInfoPanel()
        {
        }

        public void SetActive(bool isActive)
        {
            Bk0.SetActive(isActive);
            Bk1.SetActive(isActive);
            Title.SetActive(isActive);
            DataGroup.SetActive(isActive);
            LeftButton.SetActive(isActive);
            RightButton.SetActive(isActive);
        }
    }
    /// <summary>
    /// 玩家查看自己攻略信息
    /// </summary>
    public class StrategyInfo
    {
        /// <summary>
        /// The data field holds a UTC time value that Strategy.SetContent casts to uint before
        /// converting it.
        /// </summary>
        public uint userID;					//玩家ID
        public string userName = string.Empty;		//玩家名称
        public int data;				//时间
        public string label = string.Empty;			//标签
        public string content = string.Empty;		//内容

        public StrategyInfo()	{}
    }
    #endregion

    #region UI_Variable
    /// <summary>
    /// Private, so the only instance comes from Inst. The object name chooses which window this UI
    /// object binds to.
    /// </summary>
    private CDungeons()
    {
        m_sObjectName = "dungeonswindow";
    }
    /// <summary>
    /// Holds the singleton instance, created lazily by Inst.
    /// </summary>
    private static CDungeons self = null;
    #endregion

    #region Dungeons_Variable
    /// <summary>
    /// Cooldown between recruitment messages, in seconds of Time.time.
    /// </summary>
    private const float SendTeamMsgTimeSpace = 10f;                 //多少秒发一次
    /// <summary>
    /// Starting at minus the cooldown makes the first check at Time.time 0 see an elapsed time of
    /// 10, so a message can be sent straight away.
    /// </summary>
    private float m_fLastSendTeamMsgTime = -SendTeamMsgTimeSpace;     //记录上一次发送组队信息的时间
    private EPanelType NowPanelType;                                //当前面板类型
    /// <summary>
    /// The map the right panel and every request refer to. 0 means none is selected; Close resets
    /// it, and ToggleOnValueChange updates it.
    /// </summary>
    private int m_iNowMapID;                                        //记录当前选中交互的地图ID
    /// <summary>
    /// The number of entries on one browse page. IniElement creates exactly this many Strategy
    /// slots, named Strategy0 to Strategy2.
    /// </summary>
    private const int SeeStrategyPageCount = 3;                     //查看攻略每页显示条目数[攻略面板]
    private List<DungeonsInfoData> ClearanceInfoDataList;           //通关信息数据[信息面板]
    private List<DungeonsInfoData> MonsterInfoDataList;             //怪物信息数据[信息面板]
    private List<Strategy> SeeStrategyList;                         //攻略信息[攻略面板]
    /// <summary>
    /// Current and last page of the strategy browser, both 1-based. The button handlers and
    /// SetRightPanelContent reset them to 1, and the server reply sets the maximum.
    /// </summary>
    private int m_iNowPage;                                         //当前显示的页面
    private int m_iMaxPage;                                         //当前页面的最大页
    private List<SweepResultData> SweepResultDataList;              //扫荡数据
    /// <summary>
    /// Set once a sweep request is sent and cleared by OpenSweepPanel or Close, so a second sweep
    /// cannot be sent while a reply is still pending.
    /// </summary>
    private bool m_bIsSendSweepMsg = false;                         //是否发送扫荡请求

    /******界面显示，送给事件处理模块保证指向的一致性******/
    private bool m_bIsShowTeamMsgCountdownTime;                     //是否显示组队信息倒计时
    private float m_fTeamMsgCountdownTimeUpdate;                    //最后一次组队信息倒计时更新
    //面板变量
    private TheDifficultyToggle Dungeons_ToggleNormal = null;       //Toggle的普通难度设置
    private TheDifficultyToggle Dungeons_ToggleHard = null;         //Toggle的困难难度设置
    private TheDifficultyToggle Dungeons_ToggleEnd = null;          //Toggle的末日难度设置
    private TheDifficultyToggle Dungeons_ToggleGuild = null;        //Toggle的公会难度设置
    /// <summary>
    /// A single frame object that SetSelectParent moves under whichever difficulty toggle was
    /// chosen last.
    /// </summary>
    private GameObject Dungeons_ToggleSelect;                       //Toggle的选择框
    private GameObject Dungeons_InfoPanel;                          //信息面板
    private Text Dungeons_InfoTitle;                                //标题
    private Text Dungeons_InfoContent;                              //详细内容
    private Text Dungeons_InfoTiLi;                                 //体力
    private Text Dungeons_InfoRenShu;                               //建议人数
    private Text Dungeons_InfoClearanceTitle;                       //【通关】文本
    private GameObject Dungeons_InfoClearanceDataGroup;             //通关显示组
    private GameObject Dungeons_InfoData;                           //通关/怪物数据
    private Button Dungeons_InfoClearanceLeft;                      //通关左翻页
    private Button Dungeons_InfoClearanceRight;                     //通关右翻页
    private Text Dungeons_InfoMonsterTitle;                         //【怪物】文本
    private GameObject Dungeons_InfoMonsterDataGroup;               //怪物显示组
    private Button Dungeons_InfoMonsterLeft;                        //怪物左翻页
    private Button Dungeons_InfoMonsterRight;                       //怪物右翻页
    private Text Dungeons_InfoSweepCard;                            //扫荡所需道具数量文本
    private Button Dungeons_InfoSweep;                              //[一键扫荡]按钮
    private Text Dungeons_InfoSweepText;                            //扫荡按钮的文字内容
    private Text Dungeons_InfoSweepConsumptionText;                 //扫荡消耗的文字内容
    private Scrollbar Dungeons_InfoClearanceDataGroupScrollbar;     //通关显示组滑动条
    private Scrollbar Dungeons_InfoMonsterDataGroupScrollbar;       //怪物显示组滑动条

    private GameObject Dungeons_SeeStrategyPanel;                   //查看攻略面板
    private Text Dungeons_SeeStrategyTitle;                         //查看攻略标题
    private GameObject Dungeons_SeeStrategyGroup;                   //查看攻略面板容器组
    private Text Dungeons_SeeStrategyTips;                          //查看攻略无显示
    private Button Dungeons_SeeStrategyUp;                          //查看攻略向上按钮
    private Button Dungeons_SeeStrategyDown;                        //查看攻略向下按钮

    private GameObject Dungeons_PublishStrategyPanel;               //发布攻略面板
    private Text Dungeons_PublishStrategyTitle;                     //发布攻略标题
    private Text Dungeons_PublishStrategyTips;                      //发布攻略无显示
    /// <summary>
    /// The player's own strategy shown on the publish panel. It reuses the Strategy row class with
    /// a single instance.
    /// </summary>
    private Strategy Dungeons_PublishStrategyContent;                   //攻略显示容器组
    private Text Dungeons_LabelTitle;                               //发布攻略标签标题
    private Text Dungeons_Label0;                                   //发布攻略标签0
    private Text Dungeons_Label1;                                   //发布攻略标签1
    private Text Dungeons_Label2;                                   //发布攻略标签2
    private Text Dungeons_CustomLabelTitle;                         //自定义标签标题
    private InputField Dungeons_CustomLabelInputField;              //发布攻略默认标签输入框
    private Text Dungeons_CustomLabelInputFieldPlaceholder;         //发布攻略默认标签输入框的占位符
    private InputField Dungeons_InputField;                         //发布攻略输入框
    private Text Dungeons_InputFieldPlaceholder;                    //发布攻略输入框的占位符
    private Button Dungeons_PublishStrategyEnter;                   //发布攻略确认按钮
    private Text Dungeons_PublishStrategyEnterText;                 //发布攻略确认文本内容
    private Text Dungeons_FirstSarategyTips;                        //发布攻略首次提示文本

    private Button Dungeons_Info;                                   //介绍按钮 
    private Text Dungeons_InfoText;                                 //介绍按钮的文字内容
    private Button Dungeons_SeeStrategy;                            //查看攻略按钮  
    private Text Dungeons_SeeStrategyText;                          //查看攻略按钮的文字内容
    private Button Dungeons_PublishStrategy;                        //发布攻略按钮
    private Text Dungeons_PublishStrategyText;                      //发布攻略按钮的文字内容
    private Button Dungeons_Enter;                                  //进入副本按钮
    private Text Dungeons_EnterText;                                 //进入副本按钮的文字内容
    private Button Dungeons_Close;                                  //退出按钮

    private GameObject Dungeons_SweepResult;                        //扫荡结果
    private GameObject Dungeons_SweepResultGroup;                   //扫荡结果的数据显示组
    private GameObject Dungeons_SweepResultData;                    //扫荡结果的模版
    private Button Dungeons_SweepResultClose;                       //扫荡结果的关闭按钮
    private Button Dungeons_SweepResultAgainOne;                    //再扫荡一次按钮
    private Text Dungeons_SweepResultAgainOneText;                  //再扫荡一次文本内容
    private Text Dungeons_SweepResultAgainOneCostCard;              //再扫荡一次消耗道具
    private Button Dungeons_SweepResultAgainTen;                    //再扫荡十次按钮
    private Text Dungeons_SweepResultAgainTenText;                  //再扫荡十次文本内容
    private Text Dungeons_SweepResultAgainTenCostCard;              //再扫荡十次消耗道具
    private Text Dungeons_SweepResultTips;                          //扫荡结果提示

    private GameObject Dungeons_PositionArrow;                      //所在位置箭头
    private Animator Dungeons_SweepResultGroupAnimator;             //扫荡结果动画
    private Animator DungeonsPanelAnimator;                         //副本面板动画

    private Toggle Dungeons_IsTeam;                                 //是否组队(显示所需是否组队状态)
    private Text Dungeons_IsTeamText;

    private Button Dungeons_RecruitmentTeam;                        //请求组队按钮，用于发送组队信息(必须显示为可点击状态)
    private Text Dungeons_RecruitmentTeamText;

    private GameObject Dungeons_RecruitmentTeamPanel;                //请求组队面板

    private Text Dungeons_SweepResultSweepCard;                      //扫荡结果道具数量文本
    private Text SweepResultFailedTips;                              //扫荡失败显示文字

    /// <summary>
    /// Built in IniElement from six separately found objects, so it must not be used before
    /// initialisation.
    /// </summary>
    private MonsterInfoPanel monsterInfoPanel;

    /// <summary>
    /// 当前状态是否有攻略(发布攻略有效)
    /// </summary>
    public bool IsHaveStrategy = false;

    #endregion

    #region Public_Methods
    /// <summary>
    /// Creates the instance on first use. The window is bound later, when the base class runs
    /// IniElement.
    /// </summary>
    public static CDungeons Inst()
    {
        if (self == null)
        {
            self = new CDungeons();
        }
        return self;
    }
    /// <summary>
    /// 检查显示可申请组队文本并返回
    /// </summary>
    /// <returns></returns>
    public string CheckTeamText()
    {
        float timeSpace = Time.time - m_fLastSendTeamMsgTime;
        if (timeSpace >= SendTeamMsgTimeSpace)                   //可以发送组队信息显示
        {
            m_bIsShowTeamMsgCountdownTime = false;
            return DataManager.Inst().GetSystemTextByKey(1304);
        }
        else                                            //不可发送组队信息显示
        {
            m_bIsShowTeamMsgCountdownTime = true;
            return string.Empty;
        }
    }

    /// <summary>
    /// 点击[请求组队按钮]发送组队信息
    /// </summary>
    /// <param name="mapID"></param>
    public bool RecruitmentTeamClick(int mapID)
    {
        // This is the same cooldown test as Update's. The prompt shows the seconds left, rounded
        // down after adding one. Example: sent at 100.0 and clicked at 103.4 gives 10 - 3.4 + 1 =
        // 7.6, which shows 7.
        if (Time.time - m_fLastSendTeamMsgTime < SendTeamMsgTimeSpace)
        {
            CSystemPrompt.Inst().ShowPrompt(CSystemPrompt.EPROMPT_TYPE.PROMPT_TYPE_UI, string.Format(DataManager.Inst().GetSystemTextByKey(1378),
                Mathf.FloorToInt(SendTeamMsgTimeSpace - (Time.time - m_fLastSendTeamMsgTime) + 1)));
            return false;
        }
        // The timestamp is recorded before the message is sent, so a second click in the same
        // frame is already rejected, and the countdown is started.
        m_fLastSendTeamMsgTime = Time.time;
        m_bIsShowTeamMsgCountdownTime = true;
        // Guild difficulty recruits through the SOCIATY chat channel; every other difficulty uses
        // the REQTEAM channel.
        if (GameMap.GetFubenDifficulty(mapID) == GameDefine.COPY_DIFFICULTY_TYPE.GUILD)
        {
            CChat.Inst().SendRecruitmentTeamMsg(GameDefine.ECHATCHANNEL.SOCIATY, mapID);
        }
        else
        {
            CChat.Inst().SendRecruitmentTeamMsg(GameDefine.ECHATCHANNEL.REQTEAM, mapID);
        }
        return true;
    }

    /// <summary>
    /// Refreshes the recruit button caption every frame while the countdown is running. It only
    /// does so when this window or CFuBenInfoSpecial is initialised and visible, and it writes the
    /// same text to whichever of the two is showing.
    /// </summary>
    public void Update()
    {
        if ((!IsIni() || !IsVisible()) && (!CFuBenInfoSpecial.Inst().IsIni() || !CFuBenInfoSpecial.Inst().IsVisible())) { return; }
        if (!m_bIsShowTeamMsgCountdownTime) { return; }
        string str = string.Empty;
        float timeSpace = Time.time - m_fLastSendTeamMsgTime;
        if (timeSpace >= SendTeamMsgTimeSpace)                   //可以发送组队信息显示
        {
            m_bIsShowTeamMsgCountdownTime = false;
            str = DataManager.Inst().GetSystemTextByKey(1304);
        }
        else                                            //不可发送组队信息显示
        {
            // m_fTeamMsgCountdownTimeUpdate is just the Time.time of this frame. Example: sent at
            // 100 and now 109.5 gives 10 - 9.5 + 1 = 1.5, so the button shows 1 second. At 110 the
            // branch above shows the ready label instead.
            m_fTeamMsgCountdownTimeUpdate = Time.time;        //计时器开始更新
            int timeCountdown = Mathf.FloorToInt(SendTeamMsgTimeSpace - (m_fTeamMsgCountdownTimeUpdate - m_fLastSendTeamMsgTime) + 1);
            // At an elapsed time of exactly 0 the formula gives 11, so the value is clamped to 10
            // and the button never shows more than the cooldown.
            if (timeCountdown > SendTeamMsgTimeSpace) { timeCountdown = (int)SendTeamMsgTimeSpace; }
            str = timeCountdown + PingyingToChinese.GetMiao((uint)timeCountdown);
        }

        // Each target is written only when its window is up, since either one can be hidden while
        // the other shows the countdown.
        if (IsIni() && IsVisible())
            Dungeons_RecruitmentTeamText.text = str;
        if (CFuBenInfoSpecial.Inst().IsIni() && CFuBenInfoSpecial.Inst().IsVisible()) CFuBenInfoSpecial.Inst().needTeammateButtonText.text = str;
    }
    #endregion

    #region Init_Methods
    /// <summary>
    /// Finds every widget of the window, wires all button and input listeners, and sets static
    /// captions. SeeStrategyList is filled here, so Reset must already have created the lists.
    /// </summary>
    protected override bool IniElement()
    {
        base.IniElement();

        #region 面板初始化
        {
            // Every path below is relative to the DungeonsPanel object, and its Animator drives
            // the open and close transitions through the IsClose flag.
            GameObject go = CUiApi.FindGameObject("DungeonsPanel", windowObject.transform);
            DungeonsPanelAnimator = CUiApi.GetAnimatorFromGameObject(go);
            Dungeons_ToggleNormal = new TheDifficultyToggle(CUiApi.FindGameObject("Dungeons_ToggleGroup/Dungeons_ToggleNormal", go.transform));
            Dungeons_ToggleHard = new TheDifficultyToggle(CUiApi.FindGameObject("Dungeons_ToggleGroup/Dungeons_ToggleHard", go.transform));
            Dungeons_ToggleEnd = new TheDifficultyToggle(CUiApi.FindGameObject("Dungeons_ToggleGroup/Dungeons_ToggleEnd", go.transform));
            Dungeons_ToggleGuild = new TheDifficultyToggle(CUiApi.FindGameObject("Dungeons_ToggleGroup/Dungeons_ToggleGuild", go.transform));
            Dungeons_ToggleSelect = CUiApi.FindGameObject("Dungeons_ToggleSelect", go.transform);
            Dungeons_InfoPanel = CUiApi.FindGameObject("Dungeons_RightPanel/Dungeons_InfoPanel", go.transform);
            Dungeons_InfoTitle = CUiApi.FindText("Dungeons_InfoTitle", Dungeons_InfoPanel.transform);
            Dungeons_InfoContent = CUiApi.FindText("Dungeons_InfoContent", Dungeons_InfoPanel.transform);
            Dungeons_InfoTiLi = CUiApi.FindText("Dungeons_InfoTiLi", Dungeons_InfoPanel.transform);
            Dungeons_InfoRenShu = CUiApi.FindText("Dungeons_InfoRenShu", Dungeons_InfoPanel.transform);
            Dungeons_InfoClearanceTitle = CUiApi.FindText("Dungeons_InfoClearanceTitle", Dungeons_InfoPanel.transform);
            Dungeons_InfoClearanceDataGroup = CUiApi.FindGameObject("Dungeons_InfoClearanceDataGroupMask/Dungeons_InfoClearanceDataGroup", Dungeons_InfoPanel.transform);
            Dungeons_InfoData = CUiApi.FindGameObject("Dungeons_InfoData", Dungeons_InfoClearanceDataGroup.transform);
            Dungeons_InfoClearanceLeft = CUiApi.FindButton("Dungeons_InfoClearanceLeft", Dungeons_InfoPanel.transform);
            Dungeons_InfoClearanceRight = CUiApi.FindButton("Dungeons_InfoClearanceRight", Dungeons_InfoPanel.transform);
            Dungeons_InfoMonsterTitle = CUiApi.FindText("Dungeons_InfoMonsterTitle", Dungeons_InfoPanel.transform);
            Dungeons_InfoMonsterDataGroup = CUiApi.FindGameObject("Dungeons_InfoMonsterDataGroupMask/Dungeons_InfoMonsterDataGroup", Dungeons_InfoPanel.transform);
            Dungeons_InfoMonsterLeft = CUiApi.FindButton("Dungeons_InfoMonsterLeft", Dungeons_InfoPanel.transform);
            Dungeons_InfoMonsterRight = CUiApi.FindButton("Dungeons_InfoMonsterRight", Dungeons_InfoPanel.transform);
            Dungeons_InfoSweepCard = CUiApi.FindText("Dungeons_InfoSweepCard", Dungeons_InfoPanel.transform);
            Dungeons_InfoSweep = CUiApi.FindButton("Dungeons_InfoSweep", Dungeons_InfoPanel.transform);
            Dungeons_InfoSweepText = CUiApi.FindText("Dungeons_InfoSweepText", Dungeons_InfoSweep.transform);
            Dungeons_InfoSweepConsumptionText = CUiApi.FindText("Dungeons_InfoSweepConsumptionText", Dungeons_InfoPanel.transform);
            Dungeons_InfoClearanceDataGroupScrollbar = CUiApi.FindScrollbar("Dungeons_InfoClearanceDataGroupScrollbar", Dungeons_InfoPanel.transform);
            Dungeons_InfoMonsterDataGroupScrollbar = CUiApi.FindScrollbar("Dungeons_InfoMonsterDataGroupScrollbar", Dungeons_InfoPanel.transform);

            Dungeons_SeeStrategyPanel = CUiApi.FindGameObject("Dungeons_RightPanel/Dungeons_SeeStrategyPanel", go.transform);
            Dungeons_SeeStrategyTitle = CUiApi.FindText("Dungeons_SeeStrategyTitle", Dungeons_SeeStrategyPanel.transform);
            Dungeons_SeeStrategyGroup = CUiApi.FindGameObject("Dungeons_SeeStrategyGroup", Dungeons_SeeStrategyPanel.transform);
            Dungeons_SeeStrategyTips = CUiApi.FindText("Dungeons_SeeStrategyTips", Dungeons_SeeStrategyPanel.transform);
            Dungeons_SeeStrategyUp = CUiApi.FindButton("Dungeons_SeeStrategyUp", Dungeons_SeeStrategyPanel.transform);
            Dungeons_SeeStrategyDown = CUiApi.FindButton("Dungeons_SeeStrategyDown", Dungeons_SeeStrategyPanel.transform);

            Dungeons_PublishStrategyPanel = CUiApi.FindGameObject("Dungeons_RightPanel/Dungeons_PublishStrategyPanel", go.transform);
            Dungeons_PublishStrategyTitle = CUiApi.FindText("Dungeons_PublishStrategyTitle", Dungeons_PublishStrategyPanel.transform);
            Dungeons_PublishStrategyTips = CUiApi.FindText("Dungeons_PublishStrategyTips", Dungeons_PublishStrategyPanel.transform);
            // Only one Strategy row exists on the publish panel, for the player's own entry.
            Dungeons_PublishStrategyContent = new Strategy(CUiApi.FindGameObject("Dungeons_PublishStrategyContent", Dungeons_PublishStrategyPanel.transform));
            Dungeons_LabelTitle = CUiApi.FindText("Dungeons_LabelTitle", Dungeons_PublishStrategyPanel.transform);
            Dungeons_Label0 = CUiApi.FindText("Dungeons_Label0", Dungeons_PublishStrategyPanel.transform);
            Dungeons_Label1 = CUiApi.FindText("Dungeons_Label1", Dungeons_PublishStrategyPanel.transform);
            Dungeons_Label2 = CUiApi.FindText("Dungeons_Label2", Dungeons_PublishStrategyPanel.transform);
            Dungeons_CustomLabelTitle = CUiApi.FindText("Dungeons_CustomLabelTitle", Dungeons_PublishStrategyPanel.transform);
            Dungeons_CustomLabelInputField = CUiApi.FindInputField("Dungeons_CustomLabelInputField", Dungeons_PublishStrategyPanel.transform);
            Dungeons_CustomLabelInputFieldPlaceholder = CUiApi.FindText("Dungeons_CustomLabelInputFieldPlaceholder", Dungeons_CustomLabelInputField.transform);
            Dungeons_InputField = CUiApi.FindInputField("Dungeons_InputField", Dungeons_PublishStrategyPanel.transform);
            Dungeons_InputFieldPlaceholder = CUiApi.FindText("Dungeons_InputFieldPlaceholder", Dungeons_InputField.transform);
            Dungeons_PublishStrategyEnter = CUiApi.FindButton("Dungeons_PublishStrategyEnter", Dungeons_PublishStrategyPanel.transform);
            Dungeons_PublishStrategyEnterText = CUiApi.FindText("Dungeons_PublishStrategyEnterText", Dungeons_PublishStrategyEnter.transform);
            Dungeons_FirstSarategyTips = CUiApi.FindText("Dungeons_FirstSarategyTips", Dungeons_PublishStrategyPanel.transform);

            Dungeons_Info = CUiApi.FindButton("Dungeons_BottomPanel/Dungeons_TabButtonGroup/Dungeons_Info", go.transform);
            Dungeons_InfoText = CUiApi.FindText("Dungeons_InfoText", Dungeons_Info.transform);
            Dungeons_SeeStrategy = CUiApi.FindButton("Dungeons_BottomPanel/Dungeons_TabButtonGroup/Dungeons_SeeStrategy", go.transform);
            Dungeons_SeeStrategyText = CUiApi.FindText("Dungeons_SeeStrategyText", Dungeons_SeeStrategy.transform);
            Dungeons_PublishStrategy = CUiApi.FindButton("Dungeons_BottomPanel/Dungeons_TabButtonGroup/Dungeons_PublishStrategy", go.transform);
            Dungeons_PublishStrategyText = CUiApi.FindText("Dungeons_PublishStrategyText", Dungeons_PublishStrategy.transform);
            Dungeons_Enter = CUiApi.FindButton("Dungeons_BottomPanel/Dungeons_Enter", go.transform);
            Dungeons_EnterText = CUiApi.FindText("Dungeons_EnterText", Dungeons_Enter.transform);
            Dungeons_Close = CUiApi.FindButton("Dungeons_BottomPanel/Dungeons_Close", go.transform);

            // The browse page has exactly SeeStrategyPageCount slots, so a server page must not
            // hold more entries than this.
            for (int i = 0; i < SeeStrategyPageCount; i++)
            {
                Strategy strategy = new Strategy(CUiApi.FindGameObject("Strategy" + i, Dungeons_SeeStrategyGroup.transform));
                SeeStrategyList.Add(strategy);
            }

            Dungeons_SweepResult = CUiApi.FindGameObject("Dungeons_SweepResult", go.transform);
            Dungeons_SweepResultGroup = CUiApi.FindGameObject("Dungeons_SweepResultGroupMask/Dungeons_SweepResultGroupAnimator/Dungeons_SweepResultGroup", Dungeons_SweepResult.transform);
            // Dungeons_SweepResultData is a template: it is hidden below, and every sweep result
            // row is a copy made by SweepResultData.
            Dungeons_SweepResultData = CUiApi.FindGameObject("Dungeons_SweepResultData", Dungeons_SweepResultGroup.transform);
            Dungeons_SweepResultClose = CUiApi.FindButton("Dungeons_SweepResultClose", Dungeons_SweepResult.transform);
            Dungeons_SweepResultAgainOne = CUiApi.FindButton("Dungeons_SweepResultAgainOne", Dungeons_SweepResult.transform);
            Dungeons_SweepResultAgainOneText = CUiApi.FindText("Dungeons_SweepResultAgainOneText", Dungeons_SweepResultAgainOne.transform);
            // Both cost labels are children named Text under their own buttons, so each is looked
            // up under its button to avoid picking the other.
            Dungeons_SweepResultAgainOneCostCard = CUiApi.FindText("Text", Dungeons_SweepResultAgainOne.transform);
            Dungeons_SweepResultAgainTen = CUiApi.FindButton("Dungeons_SweepResultAgainTen", Dungeons_SweepResult.transform);
            Dungeons_SweepResultAgainTenText = CUiApi.FindText("Dungeons_SweepResultAgainTenText", Dungeons_SweepResultAgainTen.transform);
            Dungeons_SweepResultAgainTenCostCard = CUiApi.FindText("Text", Dungeons_SweepResultAgainTen.transform);
            Dungeons_SweepResultTips = CUiApi.FindText("Dungeons_SweepResultTips", Dungeons_SweepResult.transform);
            Dungeons_PositionArrow = CUiApi.FindGameObject("Dungeons_BottomPanel/Dungeons_OtherGroup/Dungeons_PositionArrowPanel/Dungeons_PositionArrow", go.transform);
            Dungeons_SweepResultGroupAnimator = CUiApi.FindAnimator("Dungeons_SweepResultGroupMask/Dungeons_SweepResultGroupAnimator", Dungeons_SweepResult.transform);
            Dungeons_IsTeam = CUiApi.FindToggle("Dungeons_BottomPanel/Dungeons_OtherGroup/Dungeons_IsTeam", go.transform);
            Dungeons_IsTeamText = CUiApi.FindText("Dungeons_IsTeamText", Dungeons_IsTeam.transform);

            // The monster section's six parts are gathered so they can be hidden together when a
            // map has no monster drops.
            monsterInfoPanel = new MonsterInfoPanel();
            monsterInfoPanel.Bk0 = CUiApi.FindGameObject("Dungeons_InfoBK/Image1", Dungeons_InfoPanel.transform);
            monsterInfoPanel.Bk1 = CUiApi.FindGameObject("Dungeons_InfoBK/Image3", Dungeons_InfoPanel.transform);
            monsterInfoPanel.Title = CUiApi.FindGameObject("Dungeons_InfoMonsterTitle", Dungeons_InfoPanel.transform);
            monsterInfoPanel.DataGroup = CUiApi.FindGameObject("Dungeons_InfoMonsterDataGroupMask", Dungeons_InfoPanel.transform);
            monsterInfoPanel.LeftButton = CUiApi.FindGameObject("Dungeons_InfoMonsterLeft", Dungeons_InfoPanel.transform);
            monsterInfoPanel.RightButton = CUiApi.FindGameObject("Dungeons_InfoMonsterRight", Dungeons_InfoPanel.transform);

            Dungeons_RecruitmentTeamPanel = CUiApi.FindGameObject("Dungeons_BottomPanel/Dungeons_OtherGroup/Dungeons_RecruitmentTeamPanel", go.transform);
            Dungeons_RecruitmentTeam = CUiApi.FindButton("Dungeons_RecruitmentTeam", Dungeons_RecruitmentTeamPanel.transform);
            Dungeons_RecruitmentTeamText = CUiApi.FindText("Dungeons_RecruitmentTeamText", Dungeons_RecruitmentTeam.transform);

            Dungeons_SweepResultSweepCard = CUiApi.FindText("Dungeons_SweepResultSweepCard", Dungeons_SweepResult.transform);
            SweepResultFailedTips = CUiApi.FindText("SweepResultFailedTips", Dungeons_SweepResult.transform);
            SweepResultFailedTips.text = ChineseCharacter.GetNotThrowPoint();
            // Both sweep card counters are clickable and show the same sweep card tip.
            CUiApi.GetButtonFromGameObject(Dungeons_InfoSweepCard.gameObject).onClick.AddListener(() => 
            {
                PlaySound.Play(PlaySound.SoundType.Ui_common2);
                SimpleTips.Inst().ShowTips(new object[] {
                        ChineseCharacter.GetSweepCard(),
                        ChineseCharacter.GetSweepCardDescription()
                    });
            });
            CUiApi.GetButtonFromGameObject(Dungeons_SweepResultSweepCard.gameObject).onClick.AddListener(() =>
            {
                PlaySound.Play(PlaySound.SoundType.Ui_common2);
                SimpleTips.Inst().ShowTips(new object[] {
                        ChineseCharacter.GetSweepCard(),
                        ChineseCharacter.GetSweepCardDescription()
                    });
            });
        }
        #endregion

        #region 面板事件处理
        
        /************************************中间面板区***************************************/
        Dungeons_InfoSweep.onClick.AddListener(() =>
        {
            // The sweep button on the info panel always requests a single sweep.
            PlaySound.Play(PlaySound.SoundType.Ui_common);
            InfoSweepClicked(1);
        });

        /************************************右侧面板区***************************************/
        Dungeons_Info.onClick.AddListener(() =>                                                 //查看副本介绍，切换右侧面板
        {
            PlaySound.Play(PlaySound.SoundType.Ui_common);
            SetDungeons_InfoPanelContent();
            SetRightPanelType(EPanelType.Info);
        });

        Dungeons_SeeStrategy.onClick.AddListener(() =>                                          //查看套路攻略
        {
            PlaySound.Play(PlaySound.SoundType.Ui_common);
            // Going back to the browse tab always starts at page 1, with the maximum page set to 1
            // so that RequestStrategy's range check passes until the server sends the real count.
            m_iMaxPage = 1; m_iNowPage = 1;                                                   //查看发布攻略进入时重置页号
            RequestStrategy();
        });

        Dungeons_PublishStrategy.onClick.AddListener(() =>                                      //发布攻略
        {
            PlaySound.Play(PlaySound.SoundType.Ui_common);
            // The tab does not switch here: the publish panel opens only when the server answers
            // through OpenPublishStrategyPanel, and nothing is sent if the map has not been
            // passed.
            RequestSelfStrategy();                                                              //检查是否提交过攻略
        });

        Dungeons_SeeStrategyUp.onClick.AddListener(() =>
        {
            // -1 goes back a page and +1 goes forward. SeeStrategyClickedPage checks the bounds
            // before sending any request.
            SeeStrategyClickedPage(-1);
        });

        Dungeons_SeeStrategyDown.onClick.AddListener(() =>
        {
            SeeStrategyClickedPage(1);
        });

        Dungeons_PublishStrategyEnter.onClick.AddListener(() =>
        {
            PlaySound.Play(PlaySound.SoundType.Ui_page);
            PublishStrategyEnterClicked();
        });

        Dungeons_Enter.onClick.AddListener(() =>
        {
            PlaySound.Play(PlaySound.SoundType.Ui_page);
            EnterFuben();
        });

        Dungeons_Close.onClick.AddListener(() =>
        {
            PlaySound.Play(PlaySound.SoundType.Ui_closeUI);
            // Close only starts the closing animation. The window is not hidden here.
            PlayCloseAnimation();
        });

        // Each preset label button copies its own current text into the custom label field, which
        // then goes through the 21-byte limit in the change handler.
        Dungeons_Label0.GetComponent<Button>().onClick.AddListener(() =>                        //发布攻略自定义标签
        {
            SetCustomLabelContent(Dungeons_Label0.text);
        });
        Dungeons_Label1.GetComponent<Button>().onClick.AddListener(() =>
        {
            SetCustomLabelContent(Dungeons_Label1.text);
        });
        Dungeons_Label2.GetComponent<Button>().onClick.AddListener(() =>
        {
            SetCustomLabelContent(Dungeons_Label2.text);
        });

        Dungeons_SweepResultClose.onClick.AddListener(() =>                                     //扫荡结果界面关闭
        {
            PlaySound.Play(PlaySound.SoundType.Ui_closeUI);
            CloseSweepPanel();
        });

        Dungeons_SweepResultAgainOne.onClick.AddListener(() =>                                  //扫荡再来一次（扫荡一次）
        {
            PlaySound.Play(PlaySound.SoundType.Ui_common);
            // Sweep again once, using the same checks and request as the info panel button.
            InfoSweepClicked(1);
        });

        Dungeons_SweepResultAgainTen.onClick.AddListener(() =>                                  //扫荡再来十次（扫荡十次）
        {
            PlaySound.Play(PlaySound.SoundType.Ui_common);
            // Ten sweeps use a separate server command and cost ten times the per-sweep card
            // amount.
            InfoSweepClicked(10);
        });

        Dungeons_InfoClearanceLeft.onClick.AddListener(() =>                                    //左侧[通关]左翻页
        {
            Dungeons_InfoClearancePage(-1);
        });

        Dungeons_InfoClearanceRight.onClick.AddListener(() =>                                   //左侧[通关]右翻页
        {
            Dungeons_InfoClearancePage(1);
        });

        Dungeons_InfoMonsterLeft.onClick.AddListener(() =>                                      //左侧[怪物]左翻页
        {
            Dungeons_InfoMonsterPage(-1);
        });

        Dungeons_InfoMonsterRight.onClick.AddListener(() =>                                     //左侧[怪物]右翻页
        {
            Dungeons_InfoMonsterPage(1);
        });

        Dungeons_RecruitmentTeam.onClick.AddListener(() =>
        {
            PlaySound.Play(PlaySound.SoundType.Ui_common2);
            // Only a successful send leaves for the chat window. Both this window and the world
            // map close so that the chat is in view; during the cooldown the method only shows a
            // prompt.
            if (CDungeons.Inst().RecruitmentTeamClick(m_iNowMapID))
            {
                CChat.Inst().Open(CChat.ECHAT_TYPE.REQTEAM);
                this.Close();
                CWorldMap.Inst().Close();
            }
        });

        // Limits the custom label to 21 UTF-8 bytes while the player types.
        Dungeons_CustomLabelInputField.onValueChanged.AddListener(Dungeons_CustomLabelInputFieldValueChanged);
        #endregion
        // Templates stay hidden, and copies made from them are shown one by one through
        // SetConetnt. The sweep result panel starts closed.
        Dungeons_InfoData.SetActive(false);
        Dungeons_SweepResult.SetActive(false);
        Dungeons_SweepResultData.SetActive(false);

        Dungeons_InfoClearanceTitle.text = DataManager.Inst().GetSystemTextByKey(208);
        Dungeons_InfoMonsterTitle.text = DataManager.Inst().GetSystemTextByKey(434);
        Dungeons_InfoText.text = DataManager.Inst().GetSystemTextByKey(427);
        Dungeons_SeeStrategyText.text = DataManager.Inst().GetSystemTextByKey(510);
        Dungeons_PublishStrategyText.text = DataManager.Inst().GetSystemTextByKey(511);
        Dungeons_EnterText.text = DataManager.Inst().GetSystemTextByKey(813);
        Dungeons_PublishStrategyTips.text = DataManager.Inst().GetSystemTextByKey(213);
        Dungeons_LabelTitle.text = DataManager.Inst().GetSystemTextByKey(666);
        Dungeons_CustomLabelTitle.text = DataManager.Inst().GetSystemTextByKey(864);
        Dungeons_CustomLabelInputFieldPlaceholder.text = PingyingToChinese.GetUiText("shurubiaoqian");
        Dungeons_InputFieldPlaceholder.text = DataManager.Inst().GetSystemTextByKey(513);
        Dungeons_PublishStrategyEnterText.text = DataManager.Inst().GetSystemTextByKey(278);
        Dungeons_SeeStrategyTips.text = DataManager.Inst().GetSystemTextByKey(550);
        Dungeons_InfoSweepText.text = DataManager.Inst().GetSystemTextByKey(648);
        Dungeons_SweepResultAgainOneText.text = PingyingToChinese.GetUiText("saodangyici");
        Dungeons_SweepResultAgainTenText.text = PingyingToChinese.GetUiText("saodangshici");
        Dungeons_IsTeamText.text = DataManager.Inst().GetSystemTextByKey(1060);

        // The result group starts hidden and is only switched on by OpenSweepPanel, so its
        // animation replays for each new result.
        Dungeons_SweepResultGroupAnimator.gameObject.SetActive(false);
        return true;
    }

    /// <summary>
    /// Creates empty row pools. IniElement adds the strategy slots to SeeStrategyList, so it must
    /// run after this.
    /// </summary>
    protected override void Reset()
    {
        base.Reset();
        ClearanceInfoDataList = new List<DungeonsInfoData>();
        MonsterInfoDataList = new List<DungeonsInfoData>();
        SeeStrategyList = new List<Strategy>();
        SweepResultDataList = new List<SweepResultData>();
    }
    #endregion
  
    #region Not_Used

    public override void Clear()
    {
        base.Clear();
    }

    /// <summary>
    /// Does nothing when the window is already hidden. Otherwise it clears the selection, paging
    /// and pending-sweep flag so the next Open starts fresh.
    /// </summary>
    public override void Close()
    {
        if (!IsVisible())
            return;
        NowPanelType = EPanelType.None;
        m_iNowMapID = 0;
        m_iNowPage = 0;
        m_iMaxPage = 0;
        m_bIsSendSweepMsg = false;
        // CloseSweepPanel returns at once when the window is not visible, so it has to run before
        // base.Close hides the window, or the result panel would stay active for the next opening.
        CloseSweepPanel();
        base.Close();
    }

    /// <summary>
    /// Clears the close flag so the panel animator plays its open state, and fills the recruit
    /// caption from the shared cooldown, which may start the countdown.
    /// </summary>
    public override void Show()
    {
        base.Show();
        DungeonsPanelAnimator.SetBool("IsClose", false);
        Dungeons_RecruitmentTeamText.text = CheckTeamText();
    }

    /// <summary>
    /// Sets the close flag on the panel animator. The window is hidden elsewhere, not in this
    /// method.
    /// </summary>
    private void PlayCloseAnimation()
    {
        DungeonsPanelAnimator.SetBool("IsClose", true);
    }

    /// <summary>
    /// 显示副本是否需要组队并加以限制
    /// </summary>
    /// <param name="type"></param>
    /// <param name="mapID">副本ID</param>
    protected void SetIsShowIsTeamToggle(COPY_DIFFICULTY_TYPE type, int mapID)
    {
        // The team toggle starts visible for every difficulty except Guild, then the party and map
        // rules below can hide it.
        bool isShow;
        if (type == COPY_DIFFICULTY_TYPE.GUILD)
            isShow = false;
        else
            isShow = true;
        // In a party it stays visible only for a captain with fewer than 4 teammates. Example: a
        // captain with 3 teammates keeps it, while a non-captain member never sees it.
        if (CTeam.Inst().TeammateNumbers() > 0)
        {
            if (GameGlobal.g_userData.m_bIsCaptain)
            {
                if (CTeam.Inst().TeammateNumbers() >= 4)
                    isShow = false;
            }
            else
                isShow = false;
        }

        // Normal maps of the EAST_CANYON and SUSPEND_MINE types never show the team toggle.
        if (type == COPY_DIFFICULTY_TYPE.NORMAL)
        {
            FubenType fubenType = GameMap.GetFubenTypeFromMapID(mapID);
            if (fubenType == FubenType.EAST_CANYON || fubenType == FubenType.SUSPEND_MINE)
                isShow = false;
        }

        // Hiding the toggle also means EnterFuben sends false for team entry, because it checks
        // whether the toggle is active.
        Dungeons_IsTeam.gameObject.SetActive(isShow);
    }

    /// <summary>
    /// Decides whether the recruit button panel is shown for the selected difficulty.
    /// </summary>
    private void SetIsShowIsRecruitmentTeam(COPY_DIFFICULTY_TYPE type)
    {
        bool isShow;
        // Guild maps show it only to players with a guild ID other than 0. Normal maps never show
        // it, and every other difficulty does.
        switch (type)
        {
            case COPY_DIFFICULTY_TYPE.GUILD:
                isShow = GameGlobal.g_userData.IGuildID != 0;//有工会
                break;
            default:
                isShow = type != COPY_DIFFICULTY_TYPE.NORMAL;
                break;
        }
        // This is the same party rule as the team toggle: hidden for non-captain members and for
        // captains with 4 or more teammates.
        if (CTeam.Inst().TeammateNumbers() > 0)
        {
            if (GameGlobal.g_userData.m_bIsCaptain)
            {
                if (CTeam.Inst().TeammateNumbers() >= 4)
                    isShow = false;
            }
            else
                isShow = false;
        }
        Dungeons_RecruitmentTeamPanel.gameObject.SetActive(isShow);
    }

    /// <summary>
    /// Shows or hides the sweep card count, button, caption and cost together.
    /// </summary>
    protected void SetIsOpenSweepShow(bool b)
    {
        Dungeons_InfoSweepCard.gameObject.SetActive(b);
        Dungeons_InfoSweep.gameObject.SetActive(b);
        Dungeons_InfoSweepText.gameObject.SetActive(b);
        Dungeons_InfoSweepConsumptionText.gameObject.SetActive(b);
    }

    /// <summary>
    /// Reacts only when the toggle turns on. The change sound plays even when the same map is
    /// selected again, but the right panel is only redrawn when the map ID actually changes.
    /// </summary>
    public void ToggleOnValueChange(Toggle to, int mapID)
    {
        if (!to.isOn) return;
        PlaySound.Play(PlaySound.SoundType.Ui_changeLabel);
        if (m_iNowMapID == mapID) return;
        m_iNowMapID = mapID;
        SetRightPanelContent();
    }

    /// <summary>
    /// page is a step of -1 or +1. Example: on page 1 of 3, +1 requests page 2 while -1 would reach
    /// 0 and only shows the first-page prompt; on page 3, +1 shows the last-page prompt.
    /// </summary>
    public void SeeStrategyClickedPage(int page)
    {
        PlaySound.Play(PlaySound.SoundType.Ui_page);
        if ((m_iNowPage + page) > m_iMaxPage)
        {
            CSystemPrompt.Inst().ShowPrompt(CSystemPrompt.EPROMPT_TYPE.PROMPT_TYPE_UI, DataManager.Inst().GetSystemTextByKey(549));
        }
        else if ((m_iNowPage + page) < 1)
        {
            CSystemPrompt.Inst().ShowPrompt(CSystemPrompt.EPROMPT_TYPE.PROMPT_TYPE_UI, DataManager.Inst().GetSystemTextByKey(548));
        }
        else
        {
            // The page number moves before the request and is not rolled back, so the browser
            // assumes the server answers for the page it asked for.
            m_iNowPage += page;
            RequestStrategy();
        }
    }

    private void SetCustomLabelContent(string content)
    {
        PlaySound.Play(PlaySound.SoundType.Ui_common2);
        Dungeons_CustomLabelInputField.text = content;
    }

    /// <summary>
    /// Sends the text typed in the publish panel as a strategy for the selected map. Nothing is
    /// sent without a config row for the map or with blank content.
    /// </summary>
    private void PublishStrategyEnterClicked()
    {
        FubenInfoData fubenInfoData = DataManager.Inst().GetFubenInfoDataByKey(m_iNowMapID);
        if (fubenInfoData == null) return;
        string label = Dungeons_CustomLabelInputField.text;
        // A blank or whitespace-only custom label falls back to the map's first preset label from
        // config.
        if (label.Trim().Length == 0)                                   //无自定义信息使用默认标签
        {
            label = fubenInfoData.m_sLabel1;
        }

        string content = Dungeons_InputField.text;
        if (content.Trim().Length == 0)
        {
            CSystemPrompt.Inst().ShowPrompt(CSystemPrompt.EPROMPT_TYPE.PROMPT_TYPE_UI, DataManager.Inst().GetSystemTextByKey(552));
            return;
        }

        // Filtered words are replaced in both strings before sending, so the server receives the
        // filtered text.
        FilterHelper.CheckIllegalWordAndReplace(ref label);
        FilterHelper.CheckIllegalWordAndReplace(ref content);
        MsgPacket msgPacket = new MsgPacket();
        msgPacket.SetCmd(PUBLIC_AGREEMENT.CS_CLIENT_TO_WORLD_PUBLISH_STRATEGY);
        msgPacket.Push('I', GameGlobal.g_userData._userID);
        msgPacket.Push('i', m_iNowMapID);
        msgPacket.Push('s', label);
        msgPacket.Push('s', content);
        // The last byte is 0 when the player already has a strategy for this map and 1 otherwise,
        // based on IsHaveStrategy from the last publish panel reply.
        msgPacket.Push('b', (sbyte)(IsHaveStrategy ? 0 : 1));
        GameGlobal.SendMsg(msgPacket);
        // Both inputs are cleared as soon as the packet is sent, before any reply.
        Dungeons_CustomLabelInputField.text = string.Empty;
        Dungeons_InputField.text = string.Empty;
    }

    /// <summary>
    /// Requests sum sweeps of the selected map after checking that the map has been passed, guild
    /// membership for guild maps, config data and the sweep card count. The reply comes back
    /// through OpenSweepPanel.
    /// </summary>
    public void InfoSweepClicked(int sum = 1)
    {
        // Old result rows and the result animation are reset before any checks, so even a rejected
        // click clears the previous result view, and the group is moved back to its start position
        // for the next animation.
        for (int i = 0; i < SweepResultDataList.Count; i++) { SweepResultDataList[i].Clear(); }
        Dungeons_SweepResultGroupAnimator.gameObject.SetActive(false);
        Dungeons_SweepResultGroupAnimator.transform.localPosition = new Vector3(0, 300, 0);

        // Returns while hidden or while a sweep request is still waiting for its reply.
        if (!IsVisible() || m_bIsSendSweepMsg) { return; }

        if (!GameGlobal.g_userData.IsPassFuben(m_iNowMapID))
        {
            CSystemPrompt.Inst().ShowPrompt(CSystemPrompt.EPROMPT_TYPE.PROMPT_TYPE_UI, ChineseCharacter.GetNotPassFuben());
            return;
        }

        // Guild difficulty maps can only be swept by players with a guild ID other than 0.
        if (GameMap.GetFubenDifficulty(m_iNowMapID) == GameDefine.COPY_DIFFICULTY_TYPE.GUILD && GameGlobal.g_userData.IGuildID == 0)
        {
            CSystemPrompt.Inst().ShowPrompt(CSystemPrompt.EPROMPT_TYPE.PROMPT_TYPE_UI, PingyingToChinese.GetTipsStr("meiyougonghuisaodang"));
            return;
        }

        FubenInfoData fubenInfoData = DataManager.Inst().GetFubenInfoDataByKey(m_iNowMapID);
        if (fubenInfoData == null) return;

        // The required cards are the per-sweep cost times the count. Example: a cost of 2 and ten
        // sweeps needs 20 cards.
        if (GameGlobal.g_userData.GetSweepReel() >= fubenInfoData.m_iCostSaodang * sum)           //扫荡卡满足要求
        {
            MsgPacket msgPacket = new MsgPacket();
            //现只有扫荡一次与扫荡十次
            if (sum == 10)
            {
                // Any count other than 10 uses the single sweep command; the only counts used in
                // this window are 1 and 10.
                msgPacket.SetCmd(PUBLIC_AGREEMENT.CS_CLIENT_TO_WORLD_TEN_DIRECT_CLEANOUT);
            }
            else
            {
                msgPacket.SetCmd(PUBLIC_AGREEMENT.CS_CLIENT_TO_WORLD_DIRECT_CLEANOUT);
            }
            msgPacket.Push('I', GameGlobal.g_userData._userID);
            msgPacket.Push('i', m_iNowMapID);
            GameGlobal.SendMsg(msgPacket);
            //发送给服务器的请求给予扫荡奖励
        }
        else
        {
            // Without enough cards, an open result panel shows its own inline notice; otherwise a
            // system prompt shows the same message.
            if (Dungeons_SweepResult.gameObject.activeSelf)
            {
                SweepResultFailedTips.gameObject.SetActive(true);
            }
            else
                CSystemPrompt.Inst().ShowPrompt(CSystemPrompt.EPROMPT_TYPE.PROMPT_TYPE_UI, ChineseCharacter.GetNotThrowPoint());
            return;
        }
        // The flag is set only after a request was actually sent, so every failed check leaves
        // further sweeps allowed.
        m_bIsSendSweepMsg = true;
    }

    /// <summary>
    /// 左侧“通关”的页变换
    /// </summary>
    /// <param name="page"></param>
    private void Dungeons_InfoClearancePage(int page)
    {
        // Moves the clearance reward strip by one page in the given direction. The page size comes
        // from CUiApi using the group's sizeDelta.x, and Unity's Scrollbar clamps its value to 0–1
        // at either end.
        PlaySound.Play(PlaySound.SoundType.Ui_page);
        float pageHeight = CUiApi.CalcScrollbarPageHeight(559f, Dungeons_InfoClearanceDataGroup.GetComponent<RectTransform>().sizeDelta.x, 26f);
        Dungeons_InfoClearanceDataGroupScrollbar.value += page * pageHeight;
    }
    /// <summary>
    /// This is the same paging as the clearance strip, applied to the monster drop strip and its
    /// scrollbar.
    /// </summary>
    private void Dungeons_InfoMonsterPage(int page)
    {
        PlaySound.Play(PlaySound.SoundType.Ui_page);
        float pageHeight = CUiApi.CalcScrollbarPageHeight(559f, Dungeons_InfoMonsterDataGroup.GetComponent<RectTransform>().sizeDelta.x, 26f);
        Dungeons_InfoMonsterDataGroupScrollbar.value += page * pageHeight;
    }

    /// <summary>
    /// Truncates the custom label to the longest prefix of at most 21 UTF-8 bytes. Example: eight
    /// 3-byte characters make 24 bytes, so length starts at 8, then drops to 7, which is 21 bytes.
    /// </summary>
    private void Dungeons_CustomLabelInputFieldValueChanged(string value)
    {
        if (Encoding.UTF8.GetByteCount(value) > 21)
        {
            // The character count can never exceed the byte count, so starting from 21 characters
            // is enough. Example: 24 ASCII letters keep their first 21.
            int length = Math.Min(value.Length, 21);
            while (length > 0 && Encoding.UTF8.GetByteCount(value.Substring(0, length)) > 21) { length--; }
            // Setting the text raises this handler again, but the shorter value is within the
            // limit, so nothing more happens.
            Dungeons_CustomLabelInputField.text = value.Substring(0, length);
        }
    }

    /// <summary>
    /// Shows the panel for panelType and hides the tab button that opens it, so only the other two
    /// tabs can be clicked. Asking for the current panel does nothing.
    /// </summary>
    private void SetRightPanelType(EPanelType panelType)
    {
        if (NowPanelType == panelType) return;
        NowPanelType = panelType;
        Dungeons_Info.gameObject.SetActive(NowPanelType != EPanelType.Info);
        Dungeons_InfoPanel.SetActive(NowPanelType == EPanelType.Info);
        Dungeons_SeeStrategy.gameObject.SetActive(NowPanelType != EPanelType.SeeStrategy);
        Dungeons_SeeStrategyPanel.SetActive(NowPanelType == EPanelType.SeeStrategy);
        Dungeons_PublishStrategy.gameObject.SetActive(NowPanelType != EPanelType.PublishStrategy);
        Dungeons_PublishStrategyPanel.SetActive(NowPanelType == EPanelType.PublishStrategy);
    }

    /// <summary>
    /// Redraws whichever panel is open after the selected map changes. The strategy panels need a
    /// server round trip, while the info panel is filled right away.
    /// </summary>
    private void SetRightPanelContent()
    {
        switch (NowPanelType)
        {
            case EPanelType.Info:
                {
                    SetDungeons_InfoPanelContent();
                    break;
                }
            case EPanelType.SeeStrategy:
                {
                    //查看发布攻略进入时重置页号
                    m_iMaxPage = 1; m_iNowPage = 1;
                    // The browser restarts at page 1 for the new map, with the maximum page reset
                    // to 1 so the range check in RequestStrategy lets the request through.
                    RequestStrategy();
                    break;
                }
            case EPanelType.PublishStrategy:
                {
                    // When the new map has not been passed no request is sent, and the panel falls
                    // back to Info so the player is not left with another map's publish data.
                    if (!RequestSelfStrategy())                                                 //请求当前副本自己的攻略(检查发布按钮可用性)
                    {
                        SetRightPanelType(EPanelType.Info);                                 //重置为信息面板
                        SetDungeons_InfoPanelContent();
                    }
                    break;
                }
            default:
                break;
        }
    }

    /// <summary>
    /// Fills the info panel from the map's FubenInfoData: texts, stamina and sweep costs, then two
    /// pooled icon strips. One strip holds the clearance rewards from m_rewardItem and the other
    /// the drops from the map's drop tables. Missing config leaves the panel as it was.
    /// </summary>
    private void SetDungeons_InfoPanelContent()
    {
        FubenInfoData fubenInfoData = DataManager.Inst().GetFubenInfoDataByKey(m_iNowMapID);
        if (fubenInfoData == null) return;
        Dungeons_InfoTitle.text = GameMap.GetSceneCharacterName(m_iNowMapID);
        Dungeons_InfoContent.text = fubenInfoData.m_sDescr;
        Dungeons_InfoTiLi.text = string.Format(DataManager.Inst().GetSystemTextByKey(788), fubenInfoData.m_iCostNum);
        Dungeons_InfoRenShu.text = DataManager.Inst().GetSystemTextByKey(789) + " " + fubenInfoData.m_sReconmendStr;
        Dungeons_InfoSweepConsumptionText.text = string.Format(DataManager.Inst().GetSystemTextByKey(797), fubenInfoData.m_iCostSaodang);
        UpdateInfoSweepCard();

        List<FubenInfoReward> dropFubenId = fubenInfoData.m_rewardItem;

        // Each reward key is turned into a row with sum 0, so Contains drops repeated keys of the
        // same type.
        List<MyDropData> temList = new List<MyDropData>();
        foreach (FubenInfoReward drop in dropFubenId)                               //[左]显示地图通关可获得的奖励
        {
            MyDropData myDropData = new MyDropData(GetDropTypeByItemId(drop.key), drop.key, 0);
            if (!temList.Contains(myDropData))
            {
                temList.Add(myDropData);
            }
        }
        // The parameterless MyDropData here is only the comparer.
        temList.Sort(new MyDropData());
        int i = 0;
        foreach (MyDropData item in temList)
        {
            // Cells are created only when the pool is too short, and existing ones are reused, so
            // the pool only grows.
            if (ClearanceInfoDataList.Count <= i)
            {
                DungeonsInfoData dungeonsInfoData = new DungeonsInfoData(Dungeons_InfoData, Dungeons_InfoClearanceDataGroup);
                ClearanceInfoDataList.Add(dungeonsInfoData);
            }
            ClearanceInfoDataList[i].SetConetnt(item);
            i++;
        }
        // Leftover cells from a longer earlier list are hidden rather than destroyed.
        for (int j = i; j < ClearanceInfoDataList.Count; j++)
        {
            ClearanceInfoDataList[j].Clear();
        }

        temList.Clear();
        // Monster drops come from the map's drop table IDs, already deduplicated by
        // GetWareTempIDForDropData.
        temList=GetWareTempIDForDropData(fubenInfoData.dropIds);
        temList.Sort(new MyDropData());
        // A map with no drop rows hides the whole monster section, including its title and paging
        // buttons.
        if (temList.Count == 0)
        {
            monsterInfoPanel.SetActive(false);
        }
        else
        {
            monsterInfoPanel.SetActive(true);
        }
        i = 0;
        foreach (MyDropData item in temList)
        {
            if (MonsterInfoDataList.Count <= i)
            {
                DungeonsInfoData dungeonsInfoData = new DungeonsInfoData(Dungeons_InfoData, Dungeons_InfoMonsterDataGroup);
                MonsterInfoDataList.Add(dungeonsInfoData);
            }
            MonsterInfoDataList[i].SetConetnt(item);
            i++;
        }
        for (int j = i; j < MonsterInfoDataList.Count; j++)
        {
            MonsterInfoDataList[j].Clear();
        }

        // Both strips go back to the start for the newly selected map.
        Dungeons_InfoClearanceDataGroupScrollbar.value = 0;
        Dungeons_InfoMonsterDataGroupScrollbar.value = 0;
    }
    /// <summary>
    /// 工作区：根据itemID获取物品类型
    /// </summary>
    /// <param name="itemId"></param>
    private EDropType GetDropTypeByItemId(int itemId)
    {
        // Maps a reward or sweep item ID to a drop type: 0 is Exp, 1 is Gold, -1 is ChuanSongKa,
        // -2 is SaoDangKa and -3 is GuildMedal. Every other ID is treated as a ware template ID.
        EDropType type = EDropType.None;
        if (itemId == 0)
            type = EDropType.Exp;
        else if (itemId == 1)
            type = EDropType.Gold;
        else if (itemId == -1)
            type = EDropType.ChuanSongKa;
        else if (itemId == -2)
            type = EDropType.SaoDangKa;
        else if (itemId == -3)
            type = EDropType.GuildMedal;
        else
            type = EDropType.Ware;
        return type;
    }

    /// <summary>
    /// 工作区：根据奖励类型获取物品类型
    /// </summary>
    /// <param name="type"></param>
    private EDropType GetDropTypeByEpackageRewardType(EPACKAGE_REWARD_TYPE type)
    {
        // Maps drop table reward types to row types. Types without a case give None, and
        // SetConetnt hides such rows.
        EDropType _type = EDropType.None;
        switch (type)
        {
            case GameDefine.EPACKAGE_REWARD_TYPE.PACKAGE_REWARD_GOLD:
                _type = EDropType.Gold;
                break;
            case GameDefine.EPACKAGE_REWARD_TYPE.PACKAGE_REWARD_RMB:
                _type = EDropType.Rmb;
                break;
            case GameDefine.EPACKAGE_REWARD_TYPE.PACKAGE_REWARD_ITEM:
                _type = EDropType.Ware;
                break;
            case GameDefine.EPACKAGE_REWARD_TYPE.PACKAGE_REWARD_MEDAL:
                _type = EDropType.GuildMedal;
                break;
            default:
                break;
        }
        return _type;
    }

    /// <summary>
    /// Shows either the strategy slots or the empty notice. When isHave is true, strategyInfos must
    /// be non-null and hold no more than the three slots, since each entry fills the next slot by
    /// index and the remaining slots are hidden.
    /// </summary>
    private void SetDungeons_SeeStrategyPanelContent(bool isHave, StrategyInfo[] strategyInfos = null)
    {
        Dungeons_SeeStrategyGroup.SetActive(isHave);
        Dungeons_SeeStrategyTips.gameObject.SetActive(!isHave);
        if (isHave)
        {
            int i = 0;
            foreach (StrategyInfo item in strategyInfos)
            {
                SeeStrategyList[i++].SetContent(item);
            }
            for (int j = i; j < SeeStrategyList.Count; j++)
            {
                SeeStrategyList[j].Clear();
            }
        }

        // The title is set in both cases so it always names the selected map.
        Dungeons_SeeStrategyTitle.text = string.Format(DataManager.Inst().GetSystemTextByKey(790), GameMap.GetSceneCharacterName(m_iNowMapID));
    }

    /// <summary>
    /// Fills the publish panel from the server's answer about the player's own strategy for the
    /// selected map.
    /// </summary>
    private void SetDungeons_PublishStrategyPanelContent(bool isHave, StrategyInfo strategyInfo)
    {
        // Stored so the next publish knows whether it replaces an existing strategy.
        IsHaveStrategy = isHave;
        FubenInfoData _fubenData = DataManager.Inst().GetFubenInfoDataByKey(m_iNowMapID);
        // The first-publish reward text shows 0 when the map has no config row.
        int giveawayGold = 0;
        if (_fubenData != null)
        {
            giveawayGold = _fubenData.gold;
        }
        Dungeons_FirstSarategyTips.text = string.Format(PingyingToChinese.GetUiText("firsyfubengongluejiangli"), GameApi.GetColorToSixteenWithStr(CUiApi.ValueColor, giveawayGold));

        // The empty notice shows when the player has no strategy. Otherwise the player's own entry
        // is shown.
        Dungeons_PublishStrategyTips.gameObject.SetActive(!isHave);
        if (isHave)
        {
            Dungeons_PublishStrategyContent.SetContent(strategyInfo);
        }
        else
        {
            Dungeons_PublishStrategyContent.Clear();
        }

        // Title and preset labels need config data, so without it they keep their earlier values.
        FubenInfoData fubenInfoData = DataManager.Inst().GetFubenInfoDataByKey(m_iNowMapID);
        if (fubenInfoData == null) return;
        Dungeons_PublishStrategyTitle.text = string.Format(DataManager.Inst().GetSystemTextByKey(791), GameMap.GetSceneCharacterName(m_iNowMapID));
        Dungeons_Label0.text = fubenInfoData.m_sLabel1;
        Dungeons_Label1.text = fubenInfoData.m_sLabel2;
        Dungeons_Label2.text = fubenInfoData.m_sLabel3;
    }
    #endregion


    /// <summary>
    /// Collects one sum-0 row per distinct reward type and template across all the given drop table
    /// IDs. A table ID that cannot be found is logged and skipped rather than ending the loop.
    /// </summary>
    public List<MyDropData> GetWareTempIDForDropData(List<int>dropIds)
    {
        List<MyDropData> list = new List<MyDropData>();
        foreach (int item in dropIds)
        {
            List<DropData> dropDatas=DataManager.Inst().GetDropDataByID(item);
            if (dropDatas == null)
            {
                Debug.Log("获取掉落列表失败");
            }
            else
            {
                foreach (DropData _item in dropDatas)
                {
                    // The raw m_iType is cast to EPACKAGE_REWARD_TYPE; unmapped values become
                    // None, which SetConetnt later hides.
                    MyDropData myDropData = new MyDropData(GetDropTypeByEpackageRewardType((GameDefine.EPACKAGE_REWARD_TYPE)_item.m_iType), _item.m_iTempID, 0);
                    if (!list.Contains(myDropData))
                    {
                        list.Add(myDropData);
                    }
                }
            }
        }
        return list;
    }

    #region PUBLIC_COMMUNICATION_PROTOCOL_REQUEST

    /// <summary>
    /// Asks the server for one page of strategies for the selected map. Pages outside 1 to
    /// m_iMaxPage are never requested, and the reply arrives through OpenSeeStrategyPanel.
    /// </summary>
    private void RequestStrategy()
    {
        if ((m_iNowPage < 1) || (m_iNowPage > m_iMaxPage)) { return; }
        MsgPacket msgPacket = new MsgPacket();
        msgPacket.SetCmd(PUBLIC_AGREEMENT.CS_CLIENT_TO_DATABASE_REQUEST_PAGE_STRATEGY);
        msgPacket.Push('I', GameGlobal.g_userData._userID);
        msgPacket.Push('i', m_iNowMapID);
        msgPacket.Push('i', m_iNowPage);
        GameGlobal.SendMsg(msgPacket);
    }

    /// <summary>
    /// Asks the server for the player's own strategy on the selected map. It returns false, shows a
    /// prompt and sends nothing if the map has not been passed; SetRightPanelContent uses that
    /// result to fall back to the info panel.
    /// </summary>
    private bool RequestSelfStrategy()
    {
        if (!GameGlobal.g_userData.IsPassFuben(m_iNowMapID))
        {
            CSystemPrompt.Inst().ShowPrompt(CSystemPrompt.EPROMPT_TYPE.PROMPT_TYPE_UI, DataManager.Inst().GetSystemTextByKey(553));
            return false;
        }
        MsgPacket msgPacket = new MsgPacket();
        msgPacket.SetCmd(PUBLIC_AGREEMENT.CS_CLIENT_TO_DATABASE_REQUEST_USER_STRATEGY);
        msgPacket.Push('I', GameGlobal.g_userData._userID);
        msgPacket.Push('i', m_iNowMapID);
        GameGlobal.SendMsg(msgPacket);
        return true;
    }
    #endregion

    #region PUBLIC_COMMUNICATION_PROTOCOL_RESPONSE
    /// <summary>
    /// Hides the sweep result panel only while the window is visible. Close calls it before hiding
    /// the window.
    /// </summary>
    public void CloseSweepPanel()
    {
        if (!IsVisible())
            return;
        Dungeons_SweepResult.SetActive(false);
    }

    /// <summary>
    /// Handles the page reply: it stores the server's page count, switches to the browse panel and
    /// fills it. Replies that arrive after the window has closed are ignored.
    /// </summary>
    public void OpenSeeStrategyPanel(bool isHave, int maxPage, StrategyInfo[] strategyInfos)
    {
        if (!IsVisible()) return;
        m_iMaxPage = maxPage;
        SetRightPanelType(EPanelType.SeeStrategy);
        SetDungeons_SeeStrategyPanelContent(isHave, strategyInfos);
    }

    /// <summary>
    /// Asks to enter the selected map. Team entry is requested only when the team toggle exists, is
    /// shown and is on, so a hidden toggle always means solo entry.
    /// </summary>
    public void EnterFuben()
    {
        GameApi.RequestEnterFuben(m_iNowMapID, Dungeons_IsTeam != null && Dungeons_IsTeam.gameObject.activeSelf && Dungeons_IsTeam.isOn);
    }

    /// <summary>
    /// Changes directly to mapID while the window is open, with zero position and rotation vectors.
    /// A mapID of 0 or a hidden window returns false.
    /// </summary>
    public bool EnterFubenByMapID(int mapID)
    {
        if (!IsVisible() || mapID == 0) { return false; }
        GameApi.RequestMapChange(mapID, Vector3.zero, Vector3.zero);
        return true;
    }

    /// <summary>
    /// Handles the reply about the player's own strategy: it switches to the publish panel and
    /// fills it. Replies that arrive after the window has closed are ignored.
    /// </summary>
    public void OpenPublishStrategyPanel(bool isHave, StrategyInfo strategyInfo)
    {
        if (!IsVisible()) return;
        SetRightPanelType(EPanelType.PublishStrategy);
        SetDungeons_PublishStrategyPanelContent(isHave, strategyInfo);
    }

    /// <summary>
    /// Reparents the selection frame under the given toggle object through CUiApi.
    /// </summary>
    public void SetSelectParent(GameObject parent)
    {
        CUiApi.SetTransformProperty(Dungeons_ToggleSelect, parent);
    }

    /// <summary>
    /// Shows the window for one dungeon type, fills the four difficulty toggles from the type's map
    /// IDs, and turns on a default toggle. That toggle's listener then selects the map and fills
    /// the right panel. If no difficulty is usable the window closes again.
    /// </summary>
    public void Open(GameDefine.FubenType fuBenType, bool isSelectDifficulty = false, GameDefine.COPY_DIFFICULTY_TYPE _difficulty = GameDefine.COPY_DIFFICULTY_TYPE.NORMAL, EPanelType type = EPanelType.Info)
    {
        // The world map is switched to this dungeon's area only when it is not already showing.
        if (!CWorldMap.Inst().IsVisible())
        {
            CWorldMap.Inst().SetAreaMap(fuBenType);
        }
        Show();
        // The panel type is applied before any toggle is turned on, so the toggle listener redraws
        // the requested panel.
        SetRightPanelType(type);//默认右侧显示简介
        Dungeons_PositionArrow.SetActive(CWorldMap.Inst().IsHaveArrow(fuBenType));
        FubenModeMapID FuBenMapID = GameMap.GetFubenModeMapId(fuBenType);
        // Without a mode map entry the window stays open with its toggles unchanged.
        if (FuBenMapID == null) return;
        GameDefine.COPY_DIFFICULTY_TYPE _DefultDifficulty = COPY_DIFFICULTY_TYPE.NONE;
        GameDefine.EDAY_TASK_AREA area = GameApi.GetAreaByFubenType(fuBenType);
        // Normal is chosen first and Hard replaces it when usable, so Hard is the default whenever
        // both can be joined.
        if (Dungeons_ToggleNormal.SetContent(FuBenMapID.commonMapId, PingyingToChinese.GetUiText("fubennandu-putong"), GameDefine.COPY_DIFFICULTY_TYPE.NORMAL, area))//仅设置面板显示
        {
            _DefultDifficulty = COPY_DIFFICULTY_TYPE.NORMAL;
        }
        if (Dungeons_ToggleHard.SetContent(FuBenMapID.hardMapId, DataManager.Inst().GetSystemTextByKey(674), GameDefine.COPY_DIFFICULTY_TYPE.DIFFICULT, area))//仅设置面板显示
        {
            _DefultDifficulty = COPY_DIFFICULTY_TYPE.DIFFICULT;
        }
        // End becomes the default only when neither Normal nor Hard is usable; otherwise it is
        // just drawn. Example: Normal has map ID 0 and Hard cannot be joined, so a usable End is
        // selected.
        if (_DefultDifficulty == COPY_DIFFICULTY_TYPE.NONE)
        {
            if (Dungeons_ToggleEnd.SetContent(FuBenMapID.hardEndMapId, PingyingToChinese.GetUiText("fubennandu-mori"), GameDefine.COPY_DIFFICULTY_TYPE.END, area))//仅设置面板显示
            {
                _DefultDifficulty = COPY_DIFFICULTY_TYPE.END;
            }
        }
        else { Dungeons_ToggleEnd.SetContent(FuBenMapID.hardEndMapId, PingyingToChinese.GetUiText("fubennandu-mori"), GameDefine.COPY_DIFFICULTY_TYPE.END, area); }//仅设置面板显示
        // The guild toggle is filled and can be made usable, but the default selection here only
        // chooses from Normal, Hard and End.
        Dungeons_ToggleGuild.SetContent(FuBenMapID.guildMapId, DataManager.Inst().GetSystemTextByKey(1281), GameDefine.COPY_DIFFICULTY_TYPE.GUILD, area); 
        // Team entry is switched on each time the window opens.
        Dungeons_IsTeam.isOn = true;
        // Turning on the chosen toggle runs its listener, which sets m_iNowMapID and fills the
        // right panel. If none was usable, the window closes immediately.
        switch (_DefultDifficulty)
        {
            case GameDefine.COPY_DIFFICULTY_TYPE.NORMAL:
                {
                    Dungeons_ToggleNormal.SetToggleIsOn(true);
                    break;
                }
            case GameDefine.COPY_DIFFICULTY_TYPE.DIFFICULT:
                {
                    Dungeons_ToggleHard.SetToggleIsOn(true);
                    break;
                }
            case GameDefine.COPY_DIFFICULTY_TYPE.END:
                {
                    Dungeons_ToggleEnd.SetToggleIsOn(true);
                    break;
                }
            case COPY_DIFFICULTY_TYPE.GUILD:
                {
                    Dungeons_ToggleGuild.SetToggleIsOn(true);
                    break;
                }
            default:
                {
                    Close();
                    break;
                }
        }
        // An explicit difficulty then overrides the default. A disabled or hidden toggle ignores
        // the request and the default stays selected.
        if (isSelectDifficulty) SelectFubenDifficluty(_difficulty);
    }

    /// <summary>
    /// Opens the window at the type and difficulty of one map. A map ID of 0 does nothing.
    /// </summary>
    public void Open(int mapID)
    {
        if (mapID == 0) { return; }
        GameDefine.FubenType fubenType = GameMap.GetFubenTypeFromMapID(mapID);
        GameDefine.COPY_DIFFICULTY_TYPE fubenDif = GameMap.GetFubenDifficulty(mapID);
        Open(fubenType, true, fubenDif, EPanelType.Info);
    }

    /// <summary>
    /// 设置副本难度
    /// </summary>
    /// <param name="difficulty"></param>
    /// <returns></returns>
    public bool SelectFubenDifficluty(GameDefine.COPY_DIFFICULTY_TYPE difficulty)
    {
        // Returns false while the window is hidden, for unknown difficulties, and when the
        // matching toggle is disabled or hidden.
        if (!IsVisible())
            return false;
        switch (difficulty)
        {
            case GameDefine.COPY_DIFFICULTY_TYPE.NORMAL:
                return Dungeons_ToggleNormal.SetToggleIsOn(true);
            case GameDefine.COPY_DIFFICULTY_TYPE.DIFFICULT:
                return Dungeons_ToggleHard.SetToggleIsOn(true);
            case GameDefine.COPY_DIFFICULTY_TYPE.END:
                return Dungeons_ToggleEnd.SetToggleIsOn(true);
            case GameDefine.COPY_DIFFICULTY_TYPE.GUILD:
                return Dungeons_ToggleGuild.SetToggleIsOn(true);
            default:
                return false;
        }
    }

    /// <summary>
    /// Writes the player's current sweep card count to both the info panel and the sweep result
    /// panel.
    /// </summary>
    public void UpdateInfoSweepCard()
    {
        if (!IsVisible())
            return;
        Dungeons_InfoSweepCard.text = string.Format(DataManager.Inst().GetSystemTextByKey(792), GameGlobal.g_userData.GetSweepReel());
        Dungeons_SweepResultSweepCard.text = GameGlobal.g_userData.GetSweepReel().ToString();
    }

    /// <summary>
    /// 显示扫荡结果
    /// </summary>
    /// <param name="list">扫荡获得的道具列表</param>
    public void OpenSweepPanel(List<SweepData> list)
    {
        // The pending flag is cleared before the visibility check, so a reply arriving after the
        // window has hidden still allows the next sweep.
        m_bIsSendSweepMsg = false;  //重置

        if (!IsVisible()) { return; }
        // The luck attribute is shown multiplied by 10 as a percentage. Example: a luck value of 3
        // shows "30%".
        Dungeons_SweepResultTips.text = string.Format(DataManager.Inst().GetSystemTextByKey(1354), (GameGlobal.g_userData.attribute.GetLucky() * 10).ToString() + "%") 
            + ", " + DataManager.Inst().GetSystemTextByKey(1355) + ".";

        // A null list keeps the result panel closed even though the pending flag has been cleared.
        if (list == null) { return; }

        SetSweepResult(list);
        Dungeons_SweepResult.SetActive(true);
        Dungeons_SweepResultGroupAnimator.gameObject.SetActive(true);

        // The cost labels for another one or ten sweeps use the per-sweep cost and ten times it,
        // and are blank when the map has no config row.
        FubenInfoData fubenInfoData = DataManager.Inst().GetFubenInfoDataByKey(m_iNowMapID);
        if (fubenInfoData == null)
        {
            Dungeons_SweepResultAgainOneCostCard.text = string.Empty;
            Dungeons_SweepResultAgainTenCostCard.text = string.Empty;
            return;
        }
        Dungeons_SweepResultAgainOneCostCard.text = fubenInfoData.m_iCostSaodang.ToString();
        Dungeons_SweepResultAgainTenCostCard.text = (fubenInfoData.m_iCostSaodang * 10).ToString();
        // The not-enough-cards notice is hidden only when cost data exists, so each new result
        // starts without it.
        SweepResultFailedTips.gameObject.SetActive(false);
    }

    /// <summary>
    /// Fills the sweep result rows in list order, growing the row pool when needed and hiding the
    /// rows that are left over.
    /// </summary>
    private void SetSweepResult(List<SweepData> list)
    {
        int i = 0;
        foreach (SweepData item in list)
        {
            if (i >= SweepResultDataList.Count)
            {
                SweepResultDataList.Add(new SweepResultData(Dungeons_SweepResultData, Dungeons_SweepResultGroup));
            }
            EDropType type = GetDropTypeByItemId(item.itemID);
            // Experience entries are also passed to CGainItemManager as one total. Example: a sum
            // of 50 and addSum 10 add 60 experience.
            if (type == EDropType.Exp)
            {
                CGainItemManager.Inst().Add(ChineseCharacter.GetExp(), item.sum + item.addSum, false, 0, GameGlobal.g_res.Load_ExpIcon());
            }
            // Rows get the base sum as their count, and addSum is appended by SweepResultData
            // after a plus sign.
            SweepResultDataList[i].SetConetnt(new CDungeons.MyDropData(type, item.itemID, item.sum), item.addSum);
            i++;
        }
        // i continues from the number of filled rows, so only the leftover rows from a longer
        // earlier result are cleared.
        for (; i < SweepResultDataList.Count; i++)
        {
            SweepResultDataList[i].Clear();
        }
    }
    #endregion
}
