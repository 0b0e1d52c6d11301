/*
 * A singleton UI window that shows one home tower's upgrade preview and lets the player upgrade or
 * demolish it. Open stores the tower's instance id and fills three sections: attribute rows
 * comparing the current level with the next, material and gold costs, and a side-by-side model
 * render. Every handler looks the building up again from that stored id instead of caching it, so
 * it sees the tower's current level. Upgrade runs a material check, then an asynchronous gold
 * check whose callback builds and sends the packet. Close clears all of the displayed content.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Element references come from IniElement. The property rows and the three material slots are
/// pooled and reused across openings.
/// </summary>
public class CTowerUpgrade : CUIObject 
{
    /// <summary>
    /// Instance id of the tower being shown. Open sets it, and each action resolves it through
    /// CHomeManager when it runs.
    /// </summary>
    private int _nowInstID;

    private Text TowerUpgrade_Name;
    private Text TowerUpgrade_Level;

    private Text TowerUpgrade_NextPropertyTitle;
    private Text TowerUpgrade_DataTitle;
    private List<PropertyInfo> _propertyList;
    /// <summary>
    /// Fixed number of material slots. IniElement fails unless the data group has exactly this many
    /// children.
    /// </summary>
    private const int DATA_SUM = 3;
    private DataInfo TowerUpgrade_DataGold;
    private List<DataInfo> _UpgradeDataList;

    private Button TowerUpgrade_UpgradeButton;
    private Text TowerUpgrade_UpgradeButtonText;
    private Button TowerUpgrade_DestroyButton;
    private Text TowerUpgrade_DestroyButtonText;
    private Button TowerUpgrade_CloseButton;
    private GameObject TowerUpgrade_DataLvMaxText;
    private Text TowerUpgrade_DataLvMaxText2;
    private Text TowerUpgrade_NeedTime;
    private Button TowerUpgrade_AKey;

    private GameObject Property;
    private GameObject TowerUpgrade_PropertyGroup;


    private RawImage TowerUpgrade_RawImageNow;
    private RawImage TowerUpgrade_RawImageNext;

    /// <summary>
    /// The private constructor enforces the singleton. The name set here identifies the window
    /// object for the base class.
    /// </summary>
    private CTowerUpgrade()
    {
        m_sObjectName = "towerupgradewindow";
    }

    private static CTowerUpgrade _self = null;
    public static CTowerUpgrade Inst()
    {
        if (_self == null)
        {
            _self = new CTowerUpgrade();
        }
        return _self;
    }

    /// <summary>
    /// Returns false before any button is wired if the material group does not have exactly three
    /// children, or if Data0..Data2 cannot all be found by name.
    /// </summary>
    protected override bool IniElement()
    {
        GameObject panel = CUiApi.FindGameObject("TowerUpgrade_Panel", windowObject.transform);

        TowerUpgrade_Name = CUiApi.FindText("TowerUpgrade_Name", panel.transform);
        TowerUpgrade_Level = CUiApi.FindText("TowerUpgrade_Level", panel.transform);

        TowerUpgrade_NextPropertyTitle = CUiApi.FindText("TowerUpgrade_NextPropertyTitle", panel.transform);
        TowerUpgrade_DataTitle = CUiApi.FindText("TowerUpgrade_DataTitle", panel.transform);

        TowerUpgrade_PropertyGroup = CUiApi.FindGameObject("TowerUpgrade_PropertyGroupBK/TowerUpgrade_PropertyGroup", panel.transform);
        // This row is a hidden template. Each PropertyInfo instantiates a copy of it under the
        // property group.
        Property = CUiApi.FindGameObject("Property", TowerUpgrade_PropertyGroup.transform);
        Property.SetActive(false);
        _propertyList = new List<PropertyInfo>();

        GameObject _tr = CUiApi.FindGameObject("TowerUpgrade_DataGold", panel.transform);
        TowerUpgrade_DataGold = new DataInfo(_tr.transform);

        _UpgradeDataList = new List<DataInfo>();
        _tr = CUiApi.FindGameObject("TowerUpgrade_DataGroup", panel.transform);
        if (_tr.transform.childCount != DATA_SUM)
        {
            Debug.Log("材料显示数量不正确");
            return false;
        }
        // Slots are found by the names Data0, Data1 and Data2, so list index i always matches
        // child DataI.
        for (int i = 0; i < DATA_SUM; ++i)
        {
            Transform _tr2 = _tr.transform.FindChild("Data" + i);
            if (_tr2 == null)
            {
                Debug.Log("未找到Data" + i);
                return false;
            }

            DataInfo _dataInfo = new DataInfo(_tr2);
            _UpgradeDataList.Add(_dataInfo);
        }

        TowerUpgrade_UpgradeButton = CUiApi.FindButton("TowerUpgrade_UpgradeButton", panel.transform);
        TowerUpgrade_UpgradeButtonText = CUiApi.FindText("TowerUpgrade_UpgradeButtonText", TowerUpgrade_UpgradeButton.transform);

        TowerUpgrade_DestroyButton = CUiApi.FindButton("TowerUpgrade_DestroyButton", panel.transform);
        TowerUpgrade_DestroyButtonText = CUiApi.FindText("TowerUpgrade_DestroyButtonText", TowerUpgrade_DestroyButton.transform);

        TowerUpgrade_CloseButton = CUiApi.FindButton("TowerUpgrade_CloseButton", panel.transform);

        TowerUpgrade_DataLvMaxText = CUiApi.FindGameObject("TowerUpgrade_DataLvMaxText", panel.transform);
        TowerUpgrade_DataLvMaxText2 = CUiApi.FindText("TowerUpgrade_DataLvMaxText2", TowerUpgrade_DataLvMaxText.transform);
        TowerUpgrade_DataLvMaxText2.text = PingyingToChinese.GetTipsStr("MaxTips");
        TowerUpgrade_NeedTime = CUiApi.FindText("TowerUpgrade_NeedTime", panel.transform);
        TowerUpgrade_AKey = CUiApi.FindButton("TowerUpgrade_AKey", panel.transform);

        TowerUpgrade_RawImageNow = CUiApi.FindGameObject("TowerUpgrade_RawImageNow", panel.transform).GetComponent<RawImage>();
        TowerUpgrade_RawImageNext = CUiApi.FindGameObject("TowerUpgrade_RawImageNext", panel.transform).GetComponent<RawImage>();

        TowerUpgrade_UpgradeButton.onClick.AddListener(delegate ()
        {
            PlaySound.Play(PlaySound.SoundType.Ui_common);
            UpgradeButtonClick();
        });
        TowerUpgrade_DestroyButton.onClick.AddListener(delegate ()
        {
            PlaySound.Play(PlaySound.SoundType.Ui_common);
            DestroyButtonClick();
        });
        TowerUpgrade_CloseButton.onClick.AddListener(delegate ()
        {
            PlaySound.Play(PlaySound.SoundType.Ui_closeUI);
            Close();
        });
        TowerUpgrade_AKey.onClick.AddListener(delegate ()
        {
            PlaySound.Play(PlaySound.SoundType.Ui_common);
            AKeyClicked();
        });

        // Init has to run after all lookups, because it writes to the labels and clears the slots
        // found above.
        Init();

        return base.IniElement();
    }

    public override void Clear()
    {
        base.Clear();
    }

    /// <summary>
    /// After the base close, hides all text, rows and slots and detaches the render textures. It
    /// also stops the model preview, so the next Open starts blank.
    /// </summary>
    public override void Close()
    {
        base.Close();

        ResetData();
        
        TowerUpgrade_RawImageNow.texture = null;
        TowerUpgrade_RawImageNext.texture = null;
        TowerUpgrade_RawImageNow.gameObject.SetActive(false);
        TowerUpgrade_RawImageNext.gameObject.SetActive(false);

        CModelShow.Inst().CloseShowModel();
    }

    public override void Show()
    {
        base.Show();
    }

    /// <summary>
    /// Fills the fixed captions from system text keys once, then blanks all dynamic content.
    /// </summary>
    private void Init()
    {
        TowerUpgrade_NextPropertyTitle.text = DataManager.Inst().GetSystemTextByKey(575,string.Empty);
        TowerUpgrade_UpgradeButtonText.text = DataManager.Inst().GetSystemTextByKey(524,string.Empty);
        TowerUpgrade_DestroyButtonText.text = DataManager.Inst().GetSystemTextByKey(576,string.Empty);
        TowerUpgrade_DataTitle.text = DataManager.Inst().GetSystemTextByKey(577,string.Empty);


        ResetData();
    }

    /// <summary>
    /// Guarded by IsIni because Close can run before the elements exist, and every field used here
    /// would still be null.
    /// </summary>
    private void ResetData()
    {
        if (!IsIni())
        {
            return;
        }
        TowerUpgrade_Name.text = string.Empty;
        TowerUpgrade_Level.text = string.Empty;
        ClearProperty();
        ClearData();
    }

    /// <summary>
    /// The order matters only for display. Properties and costs are text, and the model render
    /// supplies textures to the two raw images.
    /// </summary>
    private void SetTowerUpgradeContent()
    {


        SetTowerUpgradeProperty();
        SetTowerUpgradeData();


        ShowTowerModel();
    }

    /// <summary>
    /// Builds one row per attribute id from 0 to 44 that appears in either the current or the next
    /// level's table. Rows are taken from the pool in order, so the pool only grows.
    /// </summary>
    private void SetTowerUpgradeProperty()
    {
        CHome_BuildBase _buildBase = CHomeManager.Inst().GetBuildBaseByInstID(_nowInstID);
        if (_buildBase == null)
        {
            Debug.Log("当前升级塔数据为空");
            return;
        }
        bool isMaxLv = false;
        if (_buildBase.GetBuildNowLvl() >= _buildBase.m_iMaxLvl)
        {
            Debug.Log("当前塔已满级");
            isMaxLv = true;
        }
        
        int _nowLv = _buildBase.GetBuildNowLvl();
        TowerUpgrade_Level.text = "LV:" + _nowLv;
        TowerData _nowTower = _buildBase.GetTowerData();
        Dictionary<int, int> _nowPropertyList = _nowTower._propertyList;
        // At max level the next table is the same dictionary as the current one, so every
        // difference is zero and no up arrow is shown.
        Dictionary<int, int> _nextPropertyList = _nowPropertyList;
        if (!isMaxLv)
        {
            TowerData _nextTower = DataManager.Inst().GetTowerData(_buildBase.m_iTmpID, _nowLv + 1);
            if (_nextTower == null)
            {
                Debug.Log("获取下一级塔属性失败");
                return;
            }
            _nextPropertyList = _nextTower._propertyList;
            // The upgrade button is hidden at max level and when the next level is unknown. In
            // that second case the method returns before the rows are rebuilt.
            TowerUpgrade_UpgradeButton.gameObject.SetActive(true);
        }
        else
        {
            TowerUpgrade_UpgradeButton.gameObject.SetActive(false);
        }



        // Hiding every pooled row first means rows left over from a tower with more attributes do
        // not stay visible.
        ClearProperty();
        int count = 0;
        for (int i = 0; i < 45; ++i)
        {
            if (!_nowPropertyList.ContainsKey(i) && !_nextPropertyList.ContainsKey(i))
            {
                continue;
            }
            int _attrValue = 0;
            int _nextAttrValue = 0;
            if (_nowPropertyList.ContainsKey(i))
            {
                _attrValue = _nowPropertyList[i];
            }
            if (_nextPropertyList.ContainsKey(i))
            {
                _nextAttrValue = _nextPropertyList[i];
            }
            // Example: current 100 and next 120 give a difference of 20. The row then reads "100"
            // and ": 120" with the up icon shown. A difference of zero shows no icon.
            int _upAttrValue = _nextAttrValue - _attrValue;
            string _attrName = ChineseCharacter.GetAttributeString(i, true);
            string _connection = string.Empty;
            bool isUp = false;
            if (_upAttrValue >= 0)
            {
                _connection = ": ";
                if (_upAttrValue > 0)
                {
                    isUp = true;
                }
            }
            // A new row is created only when the pool has fewer rows than are needed so far. Later
            // openings reuse existing rows.
            if (_propertyList.Count <= count)
            {
                PropertyInfo _attrInfo = new PropertyInfo(Property, TowerUpgrade_PropertyGroup);
                _propertyList.Add(_attrInfo);
            }
            _propertyList[count].SetContent(_attrName, _attrValue.ToString(), _connection + _nextAttrValue, isUp);


            count++;
        }
    }

    /// <summary>
    /// Renders the current and next models at scale 0.7. At max level both sides show the current
    /// level. A raw image is shown only when CModelShow returned a texture for it.
    /// </summary>
    private void ShowTowerModel()
    {
        CHome_BuildBase _buildBase = CHomeManager.Inst().GetBuildBaseByInstID(_nowInstID);
        if (_buildBase == null)
        {
            Debug.Log("当前升级塔数据为空");
            return;
        }
        Building _building = DataManager.Inst().GetBuildingByKey(_buildBase.m_iTmpID);
        if (_building == null)
        {
            Debug.Log("获取建筑数据失败");
            return;
        }
        if (_buildBase.GetBuildNowLvl() < _buildBase.m_iMaxLvl)
        {
            CModelShow.Inst().ShowModel_tower(_building.m_modelId, _buildBase.GetBuildNowLvl(), _building.m_modelId, _buildBase.GetBuildNowLvl() + 1, 0.7f, 0.7f);
        }
        else
        {
            CModelShow.Inst().ShowModel_tower(_building.m_modelId, _buildBase.GetBuildNowLvl(), _building.m_modelId, _buildBase.GetBuildNowLvl(), 0.7f, 0.7f);
        }
        TowerUpgrade_RawImageNow.texture = CModelShow.Inst().GetTexture();
        TowerUpgrade_RawImageNext.texture = CModelShow.Inst().GetTexture2();
        TowerUpgrade_RawImageNow.gameObject.SetActive(TowerUpgrade_RawImageNow.texture != null);
        TowerUpgrade_RawImageNext.gameObject.SetActive(TowerUpgrade_RawImageNext.texture != null);
    }

    /// <summary>
    /// Fills the name, upgrade time, gold cost and material slots. At max level only the name and
    /// time are set, and the cost area is replaced by the max-level tip.
    /// </summary>
    private void SetTowerUpgradeData()
    {
        CHome_BuildBase _buildBase = CHomeManager.Inst().GetBuildBaseByInstID(_nowInstID);
        if (_buildBase == null)
        {
            Debug.Log("当前升级塔数据为空");
            return;
        }

        // Slots are cleared before any early return, so a failed lookup leaves empty slots rather
        // than the previous tower's costs.
        ClearData();
        TowerData _tower = _buildBase.GetTowerData();
        if (_tower == null)
        {
            Debug.Log("获取塔数据失败");
            return;
        }
        Building _building = DataManager.Inst().GetBuildingByKey(_buildBase.m_iTmpID);
        if (_building == null)
        {
            Debug.Log("获取建筑数据失败");
            return;
        }
        // The time comes from the current level's TowerData, which holds the cost of moving to the
        // next level, as do the gold and material values below.
        TowerUpgrade_NeedTime.text = DataManager.Inst().GetSystemTextByKey(581,string.Empty) + ":" + GameApi.CountTimeToString((uint)_buildBase.GetTowerData()._upgradeTime, true);
        TowerUpgrade_Name.text = _building.m_name;

        if (_buildBase.GetBuildNowLvl() >= _buildBase.m_iMaxLvl)
        {
            Debug.Log("当前升级塔已满级");
            TowerUpgrade_DataLvMaxText.gameObject.SetActive(true);
            TowerUpgrade_DataTitle.gameObject.SetActive(false);
            TowerUpgrade_NeedTime.gameObject.SetActive(false);
            TowerUpgrade_AKey.gameObject.SetActive(false);
            return;
        }
        else
        {
            TowerUpgrade_DataLvMaxText.gameObject.SetActive(false);
            TowerUpgrade_DataTitle.gameObject.SetActive(true);
            TowerUpgrade_NeedTime.gameObject.SetActive(true);
            TowerUpgrade_AKey.gameObject.SetActive(true);
        }

        TowerUpgrade_DataGold.SetContent(_tower._upgradeGameGold);
        int count = 0;
        // Each material entry fills the next slot in dictionary enumeration order. Slots left
        // unfilled stay hidden from ClearData.
        foreach (KeyValuePair<int, int> _pair in _tower._dataList)
        {
            _UpgradeDataList[count].SetContent(_pair.Key, _pair.Value);

            count++;
        }
    }

    /// <summary>
    /// First stage of an upgrade. It stops with a message box if any required item count is above
    /// the owned total. Otherwise it hands the gold cost to GameApi.IsGameMoneyEnough with
    /// UpgradeMessage as the callback.
    /// </summary>
    private void UpgradeButtonClick()
    {
        CHome_BuildBase _buildBase = CHomeManager.Inst().GetBuildBaseByInstID(_nowInstID);
        if (_buildBase == null)
        {
            Debug.Log("当前升级塔数据为空");
            return;
        }
        if (_buildBase.GetBuildNowLvl() >= _buildBase.m_iMaxLvl)
        {
            Debug.Log("当前升级塔已满级");
            return;
        }
        TowerData _towerData = _buildBase.GetTowerData();
        if (_towerData == null)
        {
            Debug.Log("获取塔升级材料数据失败");
            return;
        }
        foreach (KeyValuePair<int, int> _pair in _towerData._dataList)
        {
            int _sum = CUserItemData.Inst().GetAllWareSum(_pair.Key, true);
            if (_pair.Value > _sum)
            {
                MsgBox.Inst().ShowMsgBox(DataManager.Inst().GetSystemTextByKey(582,string.Empty), MsgBox._Mark._OK, null);
                Debug.Log("物品不足无法升级防御塔");
                return;
            }
        }
        GameApi.IsGameMoneyEnough((uint)_towerData._upgradeGameGold, UpgradeMessage);
    }

    /// <summary>
    /// Callback of the gold check. Because time may have passed since the click, the tower and its
    /// level are checked again before the packet is built.
    /// </summary>
    private void UpgradeMessage(MoneyEnoughMsgBox._Mark type)
    {
        if (type == MoneyEnoughMsgBox._Mark._Cancel)
        {
            return;
        }
        CHome_BuildBase _buildBase = CHomeManager.Inst().GetBuildBaseByInstID(_nowInstID);
        if (_buildBase == null)
        {
            Debug.Log("当前升级塔数据为空");
            return;
        }
        if (_buildBase.GetBuildNowLvl() >= _buildBase.m_iMaxLvl)
        {
            Debug.Log("当前升级塔已满级");
            return;
        }
        MsgPacket _msg = new MsgPacket();
        _msg.SetCmd(PUBLIC_AGREEMENT.CS_CLIENT_TO_WORLD_UPGRADE_TOWER);
        // Packet layout: user id, tower instance id, material entry count, then for each entry the
        // number of item instance ids followed by each id.
        _msg.Push('I', GameGlobal.g_userData._userID);
        _msg.Push('i', _buildBase.m_iInstID);
        TowerData _towerData = _buildBase.GetTowerData();
        if (_towerData == null)
        {
            Debug.Log("获取塔升级材料数据失败");
            return;
        }
        _msg.Push('I', (uint)_towerData._dataList.Count);//通信结点数量
        foreach (KeyValuePair<int,int> _pair in _towerData._dataList)
        {
            int _sum = CUserItemData.Inst().GetAllWareSum(_pair.Key, true);
            // A shortage found here returns before SendMsg, so the partly built packet is
            // discarded and the window stays open.
            if (_pair.Value > _sum)
            {
                Debug.Log("物品不足无法升级防御塔");
                return;
            }
            // Selects which item stacks to consume. Example: needing 5 of an item held as stacks
            // of 3 and 4 may return two instance ids, pushed as count 2 followed by both ids.
            int[] _instIDList = CUserItemData.Inst().CalcUseWareInstID(_pair.Key, _pair.Value);
            _msg.Push('I', (uint)_instIDList.Length);
            foreach (int _instID in _instIDList)
            {
                _msg.Push('i', _instID);
            }
        }

        GameGlobal.SendMsg(_msg);
        // The window closes right after sending. This code does not wait for the server's reply to
        // refresh anything.
        Close();
    }

    private void DestroyButtonClick()
    {
        CHome_BuildBase _buildBase = CHomeManager.Inst().GetBuildBaseByInstID(_nowInstID);
        if (_buildBase == null)
        {
            Debug.Log("当前升级塔数据为空");
            return;
        }
        // Asks for confirmation with OK and Cancel. Only a non-Cancel answer reaches
        // SendDestroyMsg.
        MsgBox.Inst().ShowMsgBox(DataManager.Inst().GetSystemTextByKey(583,string.Empty), MsgBox._Mark._OK_Cancel, SendDestroyMsg);
    }

    /// <summary>
    /// Sends the destroy command with the user id and the stored tower instance id, then closes the
    /// window.
    /// </summary>
    private void SendDestroyMsg(MsgBox._Mark type)
    {
        if (type == MsgBox._Mark._Cancel)
        {
            return;
        }
        MsgPacket _msg = new MsgPacket();
        _msg.SetCmd(PUBLIC_AGREEMENT.CS_CLIENT_TO_WORLD_DESTORY_TOWER);
        _msg.Push('I', GameGlobal.g_userData._userID);
        _msg.Push('i', _nowInstID);

        GameGlobal.SendMsg(_msg);
        Close();
    }

    private void ClearProperty()
    {
        foreach (PropertyInfo _info in _propertyList)
        {
            _info.Clear();
        }
    }

    private void ClearData()
    {
        TowerUpgrade_DataGold.Clear();
        foreach (DataInfo _info in _UpgradeDataList)
        {
            _info.Clear();
        }
    }

    /// <summary>
    /// One cost slot, showing either an item or gold. The stored type decides what clicking the
    /// slot's button shows.
    /// </summary>
    class DataInfo
    {
        /// <summary>
        /// NULL and unknown types do nothing. That is the case after Clear, so a cleared slot
        /// ignores clicks.
        /// </summary>
        private void ButtonClick()
        {
            switch(_type)
            {
                case ETYPE.NULL:
                    {

                    }
                    break;
                case ETYPE.WARE:
                    {
                        if (_ware == null)
                        {
                            return;
                        }
                        ItemTips.Inst().ShowTips(_ware, ItemTipsBase.SHOW_BUTTON_TYPE.NULL, null, ItemTipsBase.SHOW_BUTTON_TYPE.NULL);
                    }
                    break;
                case ETYPE.GOLD:
                    {
                        SimpleTips.Inst().ShowTips(ChineseCharacter.GetGameMoney(), ChineseCharacter.GetGameMoneyDescription());
                    }
                    break;
                default:
                    {

                    }
                    break;
            }
        }

        public GameObject _go;
        public Button _button;
        public Image _icon;
        public Image _quality;
        public Text _text;
        private ETYPE _type;
        private CWare _ware;
        enum ETYPE
        {
            NULL,
            WARE,
            GOLD,
        }
        /// <summary>
        /// Each failed lookup returns at once. The fields after it stay null, and the click
        /// listener is not attached.
        /// </summary>
        public DataInfo(Transform tf)
        {
            if (tf == null)
            {
                Debug.Log("传入参数为空");
                return;
            }
            _go = tf.gameObject;
            _button = tf.FindChild("Button").GetComponent<Button>();
            if (_button == null)
            {
                Debug.Log("Button未找到");
                return;
            }
            _icon = _button.GetComponent<Image>();
            if (_icon == null)
            {
                Debug.Log("获取图标失败");
                return;
            }
            _quality = tf.FindChild("Quality").GetComponent<Image>();
            if (_quality == null)
            {
                Debug.Log("Quality未找到");
                return;
            }
            _text = tf.FindChild("Text").GetComponent<Text>();
            if (_text == null)
            {
                Debug.Log("Text未找到");
                return;
            }

            _button.onClick.AddListener(delegate ()
            {
                ButtonClick();
            });
        }

        /// <summary>
        /// Switches the slot to item mode. If the item or its template cannot be created, the slot
        /// keeps its previous content, but its type is already WARE.
        /// </summary>
        public void SetContent(int tempID, int sum)
        {
            _type = ETYPE.WARE;
            CWare _newWare = CUserItemData.Inst().InitWare(tempID, sum);
            if (_newWare == null || _newWare.template == null)
            {
                Debug.Log("创建物品失败");
                return;
            }
            _ware = _newWare;
            if (_ware.icoTexture == null)
            {
                Debug.Log("获取图片失败");
            }
            _icon.sprite = _ware.icoTexture;
            int _haveSum = CUserItemData.Inst().GetAllWareSum(tempID, true);
            if (_haveSum < sum)
            {
                // Unity rich text marks only the owned count in red when it is short. Example:
                // owning 2 of 5 gives "<color=red>2</color>/5".
                _text.text = "<color=red>" + _haveSum + "</color>" + "/" + sum;
            }
            else
            {
                _text.text = _haveSum + "/" + sum;
            }
            if (_newWare.template == null)
            {
                Debug.Log("获取物品模板失败");
                return;
            }

            // The quality frame is hidden when no sprite exists for the item's quality level.
            _quality.sprite = GameGlobal.g_res.Load_ItemQualityIcon(_newWare.template.m_iQuality);
            _quality.gameObject.SetActive(_quality.sprite != null);

            _go.SetActive(true);
        }

        /// <summary>
        /// Switches the slot to gold mode. The cost turns red when it is above the player's current
        /// game money. Gold has no quality frame.
        /// </summary>
        public void SetContent(int sum)
        {
            _type = ETYPE.GOLD;
            _icon.sprite = GameGlobal.g_res.Load_GameMoneyIcon();
            if (sum > GameGlobal.g_userData.GetGameMoney())
            {
                _text.text = "<color=red>" + sum.ToString() + "</color>";
            }
            else
            {
                _text.text = sum.ToString();
            }
            _quality.gameObject.SetActive(false);

            _go.SetActive(true);
        }

        /// <summary>
        /// Resetting the type and the stored item means a hidden slot opens no tips if it is
        /// clicked.
        /// </summary>
        public void Clear()
        {
            _go.SetActive(false);
            _icon.sprite = null;
            _quality.sprite = null;
            _text.text = string.Empty;
            _type = ETYPE.NULL;
            _ware = null;
        }
    }

    /// <summary>
    /// One attribute row, cloned from the hidden template. It shows the current value and the
    /// next-level value.
    /// </summary>
    class PropertyInfo
    {
        public GameObject _go;
        private Text _value;
        private Text _nextValue;
        private GameObject _UpIcon;

        public PropertyInfo(GameObject go,GameObject parent)
        {
            if (go == null || parent == null)
            {
                return;
            }
            // Instantiate creates the copy, and SetTransformProperty places it under the group.
            // The up icon is looked up inside the NextValue text object.
            _go = GameObject.Instantiate(go);
            CUiApi.SetTransformProperty(_go, parent);
            _value = CUiApi.FindText("Value", _go.transform);
            _nextValue = CUiApi.FindText("NextValue", _go.transform);
            _UpIcon = CUiApi.FindGameObject("UpIcon", _nextValue.transform);
        }

        public void SetContent(string attrName, string value, string nextValue, bool isUp)
        {
            _value.text = attrName + ": " + value;
            // nextValue already carries any separator, which is why no ": " is inserted here as it
            // is on the line above.
            _nextValue.text = attrName + nextValue;
            _UpIcon.SetActive(isUp);

            _go.SetActive(true);
        }

        /// <summary>
        /// The up icon is left as it is. SetContent always sets it before the row is shown again.
        /// </summary>
        public void Clear()
        {
            _go.SetActive(false);
            _value.text = string.Empty;
            _nextValue.text = string.Empty;
        }
    }


    /// <summary>
    /// Copies the tower's material requirements into a separate dictionary. It then opens the
    /// CAKeyReserve window in tower-upgrade mode with that copy.
    /// </summary>
    private void AKeyClicked()
    {
        CHome_BuildBase _buildBase = CHomeManager.Inst().GetBuildBaseByInstID(_nowInstID);
        if (_buildBase == null)
        {
            Debug.Log("当前升级塔数据为空");
            return;
        }
        TowerData _towerData = _buildBase.GetTowerData();
        if (_towerData == null)
        {
            Debug.Log("获取塔升级材料数据失败");
            return;
        }

        Dictionary<int, int> _wareList = new Dictionary<int, int>();
        foreach (KeyValuePair<int, int> _pair in _towerData._dataList)
        {
            _wareList.Add(_pair.Key,_pair.Value);
        }

        CAKeyReserve.Inst().Open(_wareList, CAKeyReserve.EOpenType.tower_Upgrade);
    }

    /// <summary>
    /// The window is shown before the instance id is stored, and the content is filled only after
    /// the id is set.
    /// </summary>
    public void Open(int instID)
    {
        Show();

        _nowInstID = instID;
        SetTowerUpgradeContent();

        PlaySound.Play(PlaySound.SoundType.Ui_common);
    }

    /// <summary>
    /// Refreshes only the cost section, for example after owned items or gold change. It does
    /// nothing while the window is hidden. Attribute rows and models are not touched.
    /// </summary>
    public void UpdateData()
    {
        if (!IsVisible())
        {
            return;
        }
        SetTowerUpgradeData();
    }
}
