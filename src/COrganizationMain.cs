/*
 * Drives the guild main window: it shows the guild notice and member counts, asks the server for
 * the member list and the guild record log, and draws both into pools of cloned rows. It also
 * queues incoming guild invitations so that only one confirmation box is open at a time. Member
 * and record data each arrive in three steps: an Apply method sends the request, sets a pending
 * flag and empties the list; Add methods append each entry; the matching Ok method clears the
 * flag, sorts, and redraws if the window is visible. A member row keeps a reference to the
 * MemberMessageInfo it shows, so medal and position edits made through the row also change the
 * list entry. Kick, job change and invite requests are checked against the local user's guild job
 * before a packet is sent.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;

/// <summary>
/// 公会主界面，公会介绍、记录与成员
/// </summary>
public class COrganizationMain : CUIObject 
{
    /// <summary>
    /// 成员信息
    /// </summary>
    public class MemberMessageInfo : System.Collections.Generic.Comparer<COrganizationMain.MemberMessageInfo>
    {
        /// <summary>
        /// The identity used by Equals, by the row click guard and by every lookup in the modify,
        /// delete and position methods; a row holding 0 opens no menu.
        /// </summary>
        public uint userID = 0;                                                                             //玩家userID
        public string userName = string.Empty;                                         //玩家姓名
        public uint lvl = 0;                                                                                   //玩家等级
        public uint attrLvl = 0;                                                                            //玩家加点
        /// <summary>
        /// Historical medal total, shown in Medal0 and used as the third sort key, larger first.
        /// </summary>
        public uint totalMedal = 0;                                                                     //玩家历史功勋
        /// <summary>
        /// Current contribution, shown in Medal1; it is not a sort key.
        /// </summary>
        public uint contributionMedal = 0;                                                      //玩家当前贡献
        /// <summary>
        /// Numeric guild job, compared with EGUILD_PERMISSION values; a larger value sorts earlier
        /// in the list and ranks higher in the kick check.
        /// </summary>
        public int position = 0;                                                                          //公会职位
        public uint lastLoginTime = 0;                                                              //上次登陆时间
        public uint lastOfflineTime = 0;                                                         //上次离线时间
        /// <summary>
        /// Used only for sorting: when positions tie, smaller values come first.
        /// </summary>
        public uint offOnlineTime = 0;                                                              //离线时间，排序使用

        /// <summary>
        /// Two members are equal when their userIDs match, whatever their other fields hold; null
        /// or an object of another type gives false.
        /// </summary>
        public override bool Equals(object obj)
        {
            var person = obj as COrganizationMain.MemberMessageInfo;
            if (null == person)
                return false;
            return this.userID == person.userID;
        }
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
        /// <summary>
        /// Orders members for List.Sort by position descending, then offOnlineTime ascending, then
        /// totalMedal descending; a null on either side counts as equal. The class derives from
        /// Comparer so it can act as that comparer, and the Sort call passes it a fresh, empty
        /// instance.
        /// </summary>
        public override int Compare(MemberMessageInfo x, MemberMessageInfo y)
        {
            if (null == x || null == y)
                return 0;

            // Example: x.position 1 and y.position 3 give 2, a positive result, so x sorts after y
            // and higher jobs come first.
            int iPosition = y.position - x.position;
            if (0 != iPosition)
                return iPosition;

            // The uint difference wraps and the cast turns it back into a signed value. Example: x
            // 10 and y 30 give 4294967276, which casts to -20, so x sorts first. This holds while
            // the gap fits in an int.
            int iOffOnlineTime = (int)(x.offOnlineTime - y.offOnlineTime);
            if (0 != iOffOnlineTime)
                return iOffOnlineTime;

            // The operands are reversed so the larger total comes first: x 500 and y 800 give 300,
            // so y comes before x.
            int iMedal = (int)(y.totalMedal - x.totalMedal);
            return iMedal;
        }
    }

    /// <summary>
    /// Holds the five header Text cells of the member table; IniElement writes their labels.
    /// </summary>
    public class MemberTitleInfo
    {
        public Text Title0;             //职位
        public Text Title1;             //角色名
        public Text Title2;             //等级
        public Text Title3;             //功绩
        public Text Title4;             //贡献
        /// <summary>
        /// A null root leaves every cell null.
        /// </summary>
        public MemberTitleInfo(GameObject go)
        {
            if (null == go)
                return;

            Title0 = CUiApi.FindText("Title0", go.transform);
            Title1 = CUiApi.FindText("Title1", go.transform);
            Title2 = CUiApi.FindText("Title2", go.transform);
            Title3 = CUiApi.FindText("Title3", go.transform);
            Title4 = CUiApi.FindText("Title4", go.transform);
        }
    }

    /// <summary>
    /// One pooled member row. It clones the hidden MemberMessage template under the group, then
    /// SetContent refills it or Clear hides it as the member list changes.
    /// </summary>
    class MemberMessageGameObject
    {
        GameObject _Go = null;
        Button _Button = null;
        Text _Name = null;
        Text _Lvl = null;
        Text _Medal0 = null;
        Image _Medal0Icon = null;
        Text _Medal1 = null;
        Image _Medal1Icon = null;
        Image _Icon0 = null;
        Image _Icon1 = null;
        Text _OffLineTime = null;

        /// <summary>
        /// This is a reference to the list entry the row shows, not a copy, so ModifyMedal and
        /// ModifyPosition also change that entry in m_MemberMessageInfoList. Clear does not reset
        /// it.
        /// </summary>
        public MemberMessageInfo _member = null;

        /// <summary>
        /// Clones go, parents the clone under parent through CUiApi, and finds the button on the
        /// clone and the other controls under the button. The medal icons sit under their medal
        /// texts and the job icons under the name. If the template is null or the clone fails,
        /// every control stays null.
        /// </summary>
        public MemberMessageGameObject(GameObject  go, GameObject parent)
        {
            if (null == go)
                return;
            _Go = UnityEngine.Object.Instantiate(go) as GameObject;
            if (null == _Go)
            {
                Debug.Log("克隆对象失败 "+go.name);
                return ;
            }
                        

            CUiApi.SetTransformProperty(_Go, parent);
            _Button = CUiApi.FindButton("ShowPanel", _Go.transform);
            _Name = CUiApi.FindText("Name", _Button.transform);
            _Lvl = CUiApi.FindText("Lvl", _Button.transform);
            _Medal0 = CUiApi.FindText("Medal0", _Button.transform);
            _Medal0Icon = CUiApi.FindImage("Medal0Icon", _Medal0.transform);
            _Medal1 = CUiApi.FindText("Medal1", _Button.transform);
            _Medal1Icon = CUiApi.FindImage("Medal1Icon", _Medal1.transform);
            _Icon0 = CUiApi.FindImage("Icon0", _Name.transform);
            _Icon1 = CUiApi.FindImage("Icon1", _Name.transform);
            _OffLineTime = CUiApi.FindText("OffLineTime", _Button.transform);
            // Each clone gets its own listener, so a click reports whatever member is stored in
            // _member at that moment.
            _Button.onClick.AddListener(Clicked);
        }

        /// <summary>
        /// Opens the guild-list player menu for the clicked member. An empty row, the local user's
        /// own row and userID 0 do nothing.
        /// </summary>
        public void Clicked()
        {
            if (null == _member)
                return;
            if (_member.userID == GameGlobal.g_userData._userID)
                return;
            if (0 == _member.userID)
                return;
            CPlayerMenu.Inst().OpenMenu(CPlayerMenu.EPLAYER_MENU_TYPE.GUILD_LIST, _member.userID,_member.userName, null, true);
        }

        /// <summary>
        /// Fills the row from member and keeps the reference. A null member leaves the row as it
        /// was, still showing any earlier content.
        /// </summary>
        public void SetContent(MemberMessageInfo member)
        {
            if (null == member)
                return;
            _member = member;
            _Name.text = _member.userName;
            // Sets the name box width to the text's preferred width and keeps its height; the two
            // medal texts below are sized the same way.
            _Name.rectTransform.sizeDelta = new Vector2(_Name.preferredWidth, _Name.rectTransform.sizeDelta.y);
            // Shows the level with the added-points level, for example lvl 45 and attrLvl 12 give
            // "45 (12)".
            _Lvl.text = _member.lvl + " (" + _member.attrLvl + ")";
            _Medal0.text = _member.totalMedal.ToString();
            _Medal0.rectTransform.sizeDelta = new Vector2(_Medal0.preferredWidth, _Medal0.rectTransform.sizeDelta.y);
            _Medal1.text = _member.contributionMedal.ToString();
            _Medal1.rectTransform.sizeDelta = new Vector2(_Medal1.preferredWidth, _Medal1.rectTransform.sizeDelta.y);          
            // GameApi builds the offline text from the last offline and last login times.
            _OffLineTime.text = GameApi.CalcPlayerOffOnlineTime(member.lastOfflineTime, member.lastLoginTime);
            SetJob();
            // The row becomes visible only here, because the template it was cloned from is hidden
            // in IniElement.
            _Go.SetActive(true);
        }

        /// <summary>
        /// Shows icon 0 only for the master and icon 1 only for an officer; any other position
        /// hides both.
        /// </summary>
        public void SetJob()
        {
            if (null == _member)
                return;
            _Icon0.gameObject.SetActive((int)GameDefine.EGUILD_PERMISSION.GUILD_PERMISSION_MASTER == _member.position);
            _Icon1.gameObject.SetActive((int)GameDefine.EGUILD_PERMISSION.GUILD_PERMISSION_OFFICER == _member.position);
        }

        /// <summary>
        /// Hides the row and blanks its texts but leaves _member set, so a later lookup by userID
        /// can still match a hidden row.
        /// </summary>
        public void Clear()
        {
            _Go.SetActive(false);
            _Name.text = string.Empty;
            _Lvl.text = string.Empty;
            _Medal0.text = string.Empty;
            _Medal1.text = string.Empty;
            _OffLineTime.text = string.Empty;
        }

        /// <summary>
        /// Writes the new medal values into the shared member entry, then redraws and resizes both
        /// medal texts. An empty row ignores the call.
        /// </summary>
        public void ModifyMedal(uint totalMedal, uint contributionMedal)
        {
            if (null == _member)
                return;
            _member.totalMedal = totalMedal;
            _member.contributionMedal = contributionMedal;
            _Medal0.text = _member.totalMedal.ToString();
            _Medal0.rectTransform.sizeDelta = new Vector2(_Medal0.preferredWidth, _Medal0.rectTransform.sizeDelta.y);
            _Medal1.text = _member.contributionMedal.ToString();
            _Medal1.rectTransform.sizeDelta = new Vector2(_Medal1.preferredWidth, _Medal1.rectTransform.sizeDelta.y);
        }

        /// <summary>
        /// Stores the new position in the shared entry and refreshes only the job icons; the list
        /// is not sorted again.
        /// </summary>
        public void ModifyPosition(int position)
        {
            if (null == _member)
                return;
            _member.position = position;
            SetJob();
        }
    }

    /// <summary>
    /// One pooled record row, cloned from the hidden RecordMessage template. It shows either a
    /// formatted log entry or a single placeholder text.
    /// </summary>
    class RecordMessageGameObject
    {
        GameObject _Go = null;
        Button _Button = null;
        Text _Content = null;
        Text _Date = null;
    
        /// <summary>
        /// Uses the same cloning steps as the member row: clone, parent under the group, find the
        /// button, then find Content and Date under it. If the template is null or the clone fails,
        /// the controls stay null.
        /// </summary>
        public RecordMessageGameObject(GameObject go, GameObject parent)
        {
            if (null == go)
                return;
            _Go = UnityEngine.Object.Instantiate(go) as GameObject;
            if (null == _Go)
            {
                Debug.Log("克隆对象失败 " + go.name);
                return;
            }

            CUiApi.SetTransformProperty(_Go, parent);
            _Button = CUiApi.FindButton("ShowPanel", _Go.transform);
            _Content = CUiApi.FindText("Content", _Button.transform);
            _Date = CUiApi.FindText("Date", _Button.transform);
            _Button.onClick.AddListener(Clicked);
        }

        public void Clicked()
        {

        }

        /// <summary>
        /// Turns one record into a line of text. record.type picks a system text key, and that
        /// format string receives colored names and values taken from the record. A null record
        /// leaves the row as it was.
        /// </summary>
        public void SetContent(RecordMessageInfo record)
        {
            if (null == record)
                return;

            string Content = string.Empty;
            // Any type not listed falls through to the default text 1183 with the uncolored user
            // name.
            switch (record.type)
            {
                case (int)GameDefine.EGUILD_RECORD_TYPE.GUILD_RECORD_JOIN_GUILD:
                    Content = string.Format(DataManager.Inst().GetSystemTextByKey(1362, string.Empty), GameApi.GetColorToSixteenWithStr(CUiApi.UserNameColor, record.userName));
                    break;
                case (int)GameDefine.EGUILD_RECORD_TYPE.GUILD_RECORD_EXIT_GUILD:
                    Content = string.Format(DataManager.Inst().GetSystemTextByKey(1363, string.Empty), GameApi.GetColorToSixteenWithStr(CUiApi.UserNameColor, record.userName));
                    break;
                case (int)GameDefine.EGUILD_RECORD_TYPE.GUILD_RECORD_EXPEL_GUILD:
                    Content = string.Format(DataManager.Inst().GetSystemTextByKey(1364, string.Empty), GameApi.GetColorToSixteenWithStr(CUiApi.UserNameColor, record.userName));
                    break;
                case (int)GameDefine.EGUILD_RECORD_TYPE.GUILD_RECORD_COVER_GIVE_GUILD:
                    {
                        string itemname = string.Empty;
                        // The first key in items that has guild gift data supplies the gift name.
                        // If no key matches or there are no items, the name stays empty.
                        if (record.items.Count > 0)
                        {
                            foreach (var item in record.items)
                            {
                                var dic = DataManager.Inst().GetGuildGiftData(item.Key);
                                if (null != dic)
                                {
                                    itemname = dic.m_name;
                                    break;
                                }
                            }
                        }
                        // In this format guildName is the first argument and is not colored.
                        Content = string.Format(DataManager.Inst().GetSystemTextByKey(1365, string.Empty), record.guildName, GameApi.GetColorToSixteenWithStr(CUiApi.UserNameColor, record.userName), GameApi.GetColorToSixteenWithStr(CUiApi.TitleColor, itemname), record.text);
                        break;
                    }
                case (int)GameDefine.EGUILD_RECORD_TYPE.GUILD_RECORD_COVER_PLUNDER_GUILD:
                    Content = string.Format(DataManager.Inst().GetSystemTextByKey(1366, string.Empty), record.guildName, GameApi.GetColorToSixteenWithStr(CUiApi.UserNameColor, record.userName), record.text);
                    break;
                // Uses the same gift-name lookup as the case above, but the format takes the user
                // name before the guild name and colors both.
                case (int)GameDefine.EGUILD_RECORD_TYPE.GUILD_RECORD_GIVE_GUILD:
                    {
                        string itemname = string.Empty;
                        if (record.items.Count > 0)
                        {
                            foreach (var item in record.items)
                            {
                                var dic = DataManager.Inst().GetGuildGiftData(item.Key);
                                if (null != dic)
                                {
                                    itemname = dic.m_name;
                                    break;
                                }
                            }
                        }
                        Content = string.Format(DataManager.Inst().GetSystemTextByKey(1367, string.Empty), GameApi.GetColorToSixteenWithStr(CUiApi.UserNameColor, record.userName), GameApi.GetColorToSixteenWithStr(CUiApi.UserNameColor, record.guildName), GameApi.GetColorToSixteenWithStr(CUiApi.TitleColor, itemname), record.text);
                        break;
                    }
                case (int)GameDefine.EGUILD_RECORD_TYPE.GUILD_RECORD_PLUNDER_GUILD:
                    Content = string.Format(DataManager.Inst().GetSystemTextByKey(1368, string.Empty), GameApi.GetColorToSixteenWithStr(CUiApi.UserNameColor, record.userName), GameApi.GetColorToSixteenWithStr(CUiApi.UserNameColor, record.guildName), record.text);
                    break;
                case (int)GameDefine.EGUILD_RECORD_TYPE.GUILD_RECORD_CONTRIBUTION:
                    {
                        // The first item with a nonzero value gives the medal amount and its key
                        // is ignored; if every value is zero, 0 is shown.
                        int iMedal = 0;
                        if (record.items.Count > 0)
                        {
                            foreach (var item in record.items)
                            {
                                if (0 != item.Value)
                                {
                                    iMedal = item.Value;
                                    break;
                                }
                            }
                        }

                        Content = string.Format(DataManager.Inst().GetSystemTextByKey(1369, string.Empty), GameApi.GetColorToSixteenWithStr(CUiApi.UserNameColor, record.userName), GameApi.GetColorToSixteenWithStr(CUiApi.ValueColor, iMedal), record.text);
                        break;
                    }
                case (int)GameDefine.EGUILD_RECORD_TYPE.GUILD_RECORD_BUY:
                    {
                        string itemname = string.Empty;
                        int count = 0;
                        // The color starts as TitleColor. The first key with item data replaces it
                        // with that item's quality color, supplies the item name, and gives the
                        // entry's value as the count.
                        Color color = CUiApi.TitleColor;
                        if (record.items.Count > 0)
                        {
                            foreach (var item in record.items)
                            {
                                BaseGoodsTemplate buyGoodsData = DataManager.Inst().GetItemDataByKey(item.Key);
                                if (null != buyGoodsData)
                                {
                                    itemname = buyGoodsData.m_sName;
                                    count = item.Value;
                                    color = GameApi.GetWareQualityColor(buyGoodsData.m_iQuality);
                                    break;
                                }
                            }
                        }

                        Content = string.Format(DataManager.Inst().GetSystemTextByKey(1370, string.Empty), GameApi.GetColorToSixteenWithStr(CUiApi.UserNameColor, record.userName), GameApi.GetColorToSixteenWithStr(color, itemname), GameApi.GetColorToSixteenWithStr(CUiApi.ValueColor, count));
                        break;
                    }
                case (int)GameDefine.EGUILD_RECORD_TYPE.GUILD_RECORD_NAME:
                    // record.text fills the second slot and is colored like a user name.
                    Content = string.Format(DataManager.Inst().GetSystemTextByKey(1371, string.Empty), GameApi.GetColorToSixteenWithStr(CUiApi.UserNameColor, record.userName), GameApi.GetColorToSixteenWithStr(CUiApi.UserNameColor, record.text));
                    break;
                case (int)GameDefine.EGUILD_RECORD_TYPE.GUILD_RECORD_BOARD:
                    Content = string.Format(DataManager.Inst().GetSystemTextByKey(1372, string.Empty), GameApi.GetColorToSixteenWithStr(CUiApi.UserNameColor, record.userName));
                    break;
                case (int)GameDefine.EGUILD_RECORD_TYPE.GUILD_RECORD_TAX:
                    {
                        // Example: items {7: 15} give a tax of 15, shown as "15%"; a record whose
                        // values are all zero shows "0%".
                        int tax = 0;
                        if (record.items.Count > 0)
                        {
                            foreach (var item in record.items)
                            {
                                if (0 != item.Value)
                                {
                                    tax = item.Value;
                                    break;
                                }
                            }
                        }

                        Content = string.Format(DataManager.Inst().GetSystemTextByKey(1373, string.Empty), GameApi.GetColorToSixteenWithStr(CUiApi.UserNameColor, record.userName), GameApi.GetColorToSixteenWithStr(CUiApi.ValueColor, tax + "%"));
                        break;
                    }
                case (int)GameDefine.EGUILD_RECORD_TYPE.GUILD_RECORD_PRESES_MAKEWAY:
                    Content = string.Format(DataManager.Inst().GetSystemTextByKey(1374, string.Empty), GameApi.GetColorToSixteenWithStr(CUiApi.UserNameColor, record.userName), GameApi.GetColorToSixteenWithStr(CUiApi.UserNameColor, record.otherName));
                    break;
                case (int)GameDefine.EGUILD_RECORD_TYPE.GUILD_RECORD_PRESES_IMPEACH:
                    Content = string.Format(DataManager.Inst().GetSystemTextByKey(1375, string.Empty), GameApi.GetColorToSixteenWithStr(CUiApi.UserNameColor, record.userName), GameApi.GetColorToSixteenWithStr(CUiApi.UserNameColor, record.otherName));
                    break;
                case (int)GameDefine.EGUILD_RECORD_TYPE.GUILD_RECORD_POSITION:
                    {
                        // The first nonzero value is read as an EGUILD_PERMISSION and named
                        // through ChineseCharacter; otherName fills the second name slot.
                        int position = 0;
                        if (record.items.Count > 0)
                        {
                            foreach (var item in record.items)
                            {
                                if (0 != item.Value)
                                {
                                    position = item.Value;
                                    break;
                                }
                            }
                        }
                        var job = ChineseCharacter.GetGuildJobName((GameDefine.EGUILD_PERMISSION)position);
                        Content = string.Format(DataManager.Inst().GetSystemTextByKey(1376, string.Empty), GameApi.GetColorToSixteenWithStr(CUiApi.UserNameColor, record.userName), GameApi.GetColorToSixteenWithStr(CUiApi.UserNameColor, record.otherName), GameApi.GetColorToSixteenWithStr(CUiApi.TitleColor, job));
                        break;
                    }
                case (int)GameDefine.EGUILD_RECORD_TYPE.GUILD_RECORD_LEVEL_UP:
                    {
                        // The first nonzero value is the guild level shown, or 0 if there is none.
                        int level = 0;
                        if (record.items.Count > 0)
                        {
                            foreach (var item in record.items)
                            {
                                if (0 != item.Value)
                                {
                                    level = item.Value;
                                    break;
                                }
                            }
                        }

                        Content = string.Format(DataManager.Inst().GetSystemTextByKey(1377, string.Empty), GameApi.GetColorToSixteenWithStr(CUiApi.ValueColor, level));
                        break;
                    }
                case (int)GameDefine.EGUILD_RECORD_TYPE.GUILD_RECORD_OCCUPY:
                    {
                        // Here and in the two machine cases below, the id passed to
                        // GameMap.GetSceneCharacterName is the key of the first item whose value
                        // is nonzero. If there is no such item, the id passed is 0.
                        int machineid = 0;
                        if (record.items.Count > 0)
                        {
                            foreach (var item in record.items)
                            {
                                if (0 != item.Value)
                                {
                                    machineid = item.Key;
                                    break;
                                }
                            }
                        }

                        string name = GameMap.GetSceneCharacterName(machineid);
                        Content = string.Format(DataManager.Inst().GetSystemTextByKey(1425, string.Empty), GameApi.GetColorToSixteenWithStr(CUiApi.UserNameColor, name));
                        break;
                    }
                case (int)GameDefine.EGUILD_RECORD_TYPE.GUILD_RECORD_MACHINE_KILL:
                    {
                        int machineid = 0;
                        if (record.items.Count > 0)
                        {
                            foreach (var item in record.items)
                            {
                                if (0 != item.Value)
                                {
                                    machineid = item.Key;
                                    break;
                                }
                            }
                        }
                        string name = GameMap.GetSceneCharacterName(machineid);
                        Content = string.Format(DataManager.Inst().GetSystemTextByKey(1426, string.Empty), GameApi.GetColorToSixteenWithStr(CUiApi.UserNameColor, name), GameApi.GetColorToSixteenWithStr(CUiApi.UserNameColor, record.guildName), GameApi.GetColorToSixteenWithStr(CUiApi.ValueColor, record.text));
                        break;
                    }
                case (int)GameDefine.EGUILD_RECORD_TYPE.GUILD_RECORD_MACHINE_DISAPPEAR:
                    {
                        int machineid = 0;
                        if (record.items.Count > 0)
                        {
                            foreach (var item in record.items)
                            {
                                if (0 != item.Value)
                                {
                                    machineid = item.Key;
                                    break;
                                }
                            }
                        }
                        string name = GameMap.GetSceneCharacterName(machineid);
                        Content = string.Format(DataManager.Inst().GetSystemTextByKey(1427, string.Empty), GameApi.GetColorToSixteenWithStr(CUiApi.UserNameColor, name), GameApi.GetColorToSixteenWithStr(CUiApi.ValueColor, record.text));
                        break;
                    }
                case (int)GameDefine.EGUILD_RECORD_TYPE.GUILD_RECORD_MACHINE_UP_LV:
                    {
                        int machineid = 0;
                        // This case takes the very first item whatever its value, and shows its
                        // raw key and value as numbers.
                        int machinelv = 0;
                        if (record.items.Count > 0)
                        {
                            foreach (var item in record.items)
                            {
                                machineid = item.Key;
                                machinelv = item.Value;
                                break;
                            }
                        }

                        Content = string.Format(DataManager.Inst().GetSystemTextByKey(1513, string.Empty), GameApi.GetColorToSixteenWithStr(CUiApi.UserNameColor, record.userName), GameApi.GetColorToSixteenWithStr(CUiApi.ValueColor, machineid), GameApi.GetColorToSixteenWithStr(CUiApi.ValueColor, machinelv));
                        break;
                    }
                default:
                    Content = string.Format(DataManager.Inst().GetSystemTextByKey(1183, string.Empty), record.userName);
                    break;
            }
            _Content.text = Content;
            // The signed record.time is cast to uint for the UTC-to-local conversion. The date is
            // shown as two-digit year/month/day and 24-hour hours:minutes, always in grey.
            DateTime dt = GameApi.UTCTimeToLocalTime((uint)record.time);
            _Date.text = dt.ToString("yy/MM/dd HH:mm");
            _Date.color = Color.grey;
            _Go.SetActive(true);
        }

        /// <summary>
        /// Shows the row with content text only and a blank date; UpdateRecordDataShow uses it for
        /// the no-records placeholder.
        /// </summary>
        public void SetNullContent(string content)
        {
            _Content.text = content;
            _Date.text = string.Empty;
            _Go.SetActive(true);
        }

        /// <summary>
        /// Blanks both texts and hides the row; the row stays in the pool for reuse.
        /// </summary>
        public void Clear()
        {
            _Content.text = string.Empty;
            _Date.text = string.Empty;
            _Go.SetActive(false);
        }
    }

    /// <summary>
    /// Holds one record and also acts as its comparer; the Sort call passes an empty instance only
    /// for Compare.
    /// </summary>
    public class RecordMessageInfo : System.Collections.Generic.Comparer<COrganizationMain.RecordMessageInfo>
    {
        /// <summary>
        /// Compared against EGUILD_RECORD_TYPE values in SetContent to choose the text key.
        /// </summary>
        public int type = 0;                                                                     //记录类型
        /// <summary>
        /// Passed to UTCTimeToLocalTime for display; it is also the sort key.
        /// </summary>
        public int time = 0;                                                                     //记录时间
        public string userName = string.Empty;                                 //记录人姓名
        public string guildName = string.Empty;                               //记录时行会名称
        /// <summary>
        /// Key/value pairs whose meaning depends on type. Depending on the record, SetContent reads
        /// gift or item ids, machine ids, or amounts such as medals, tax, job or level.
        /// </summary>
        public Dictionary<int, int> items = new Dictionary<int, int>();         // 物品
        public string text = string.Empty;                                             //记录描述信息
        public string otherName = string.Empty;                               //被记录对象姓名

        public RecordMessageInfo()
        {

        }

        /// <summary>
        /// Sorts newest first. Example: x.time 100 and y.time 200 give 100, a positive result, so x
        /// sorts after y. A null counts as equal.
        /// </summary>
        public override int Compare(RecordMessageInfo x, RecordMessageInfo y)
        {
            if (null == x || null == y)
                return 0;
            return (y.time - x.time);
        }
    }

    /// <summary>
    /// 成员数据，存放在列表中
    /// </summary>
    List<MemberMessageInfo> m_MemberMessageInfoList = new List<MemberMessageInfo>();
    /// <summary>
    /// Both row pools are created in Reset; until then they are null.
    /// </summary>
    List<MemberMessageGameObject> m_MemberMessageGameObjectList = null;
    /// <summary>
    /// ApplyGuildRecordData empties this list and AddGuildRecordData fills it; Close empties it
    /// again.
    /// </summary>
    List<RecordMessageInfo> m_RecordMessageInfoList = new List<RecordMessageInfo>();
    List<RecordMessageGameObject> m_RecordMessageGameObjectList = null;

    /// <summary>
    /// 公会邀请玩家信息
    /// </summary>
    public class GuildInviteInfo
    {
        public uint inviteUserID = 0;                                                      //邀请玩家的userID
        public string name = string.Empty;                                      //邀请玩家的姓名
        public string guildName = string.Empty;                            //邀请玩家的公会名称
        public GuildInviteInfo()
        {
        }

        /// <summary>
        /// Invites count as equal when they share an inviter userID. This lets List.Contains in
        /// AddGuildInviteToList skip a second invite from the same inviter.
        /// </summary>
        public override bool Equals(object obj)
        {
            var person = obj as GuildInviteInfo;
            if (person == null)
                return false;
            return this.inviteUserID == person.inviteUserID;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }



    /// <summary>
    /// The invitation whose box is open. While it is non-null, CheckGuildInviteList opens no other
    /// box; SendAgreeGuildMsg clears it.
    /// </summary>
    private GuildInviteInfo m_NowGuildInviteInfo = null;             //当前进行的邀请信息
    /// <summary>
    /// Invitations waiting for a box, in arrival order; entry 0 is shown next.
    /// </summary>
    private List<GuildInviteInfo> m_GuildInviteInfoList = new List<GuildInviteInfo>();        //邀请信息列表

    /// <summary>
    /// Set when a member request is sent and cleared by ApplyGuildMemberDataOk or Close. While it
    /// is set, further requests are only logged.
    /// </summary>
    private bool m_bIsApplyMemberData = false;                      //正在请求成员数据
    /// <summary>
    /// Same rule for record requests, cleared by ApplyGuildRecordDataOk or Close.
    /// </summary>
    private bool m_bIsApplyRecordData = false;                     //正在请求记录数据

    //行会宗旨
    private Text OrganizationNoticeTitle = null;                                                                 //公告信息标题
    private Text OrganizationNotice = null;                                                                            //公告信息

    //行会记录
    private Text OrganizationRecordTitle = null;                                                               //记录标题
    private GameObject OrganizationRecordGroup = null;                                       //记录集合
    private GameObject RecordMessage = null;                                                          //记录信息

    //行会成员
    private Text OrganizationMemberOnlineTitle = null;                                           //当前上线人数标题
    private Text OrganizationMemberOnline = null;                                                      //当前上线人数
    private Text OrganizationMemberAllTitle = null;                                                //当期行会人数标题
    private Text OrganizationMemberAll = null;                                                           //当期行会人数

    private MemberTitleInfo OrganizationMemberGroupTitle = null;                 //表头信息
    private GameObject OrganizationMemberGroup = null;                                    //成员集合
    private GameObject MemberMessage = null;                                                       //成员信息
  
    /// <summary>
    /// The constructor is private, so instances come only from Inst(). It sets the window object
    /// name and sets the two CUIObject flags to false.
    /// </summary>
    COrganizationMain()
    {
        m_sObjectName = "organizationmainwindow";
        m_iNoCoexistUi = false;
        m_iIsCloseNoCoexistUi = false;
    }

    private static COrganizationMain self = null;
    /// <summary>
    /// Creates the single window instance on the first call and returns that same instance
    /// afterwards.
    /// </summary>
    public static COrganizationMain Inst()
    {
        if (self == null)
        {
            self = new COrganizationMain();
        }
        return self;
    }

    /// <summary>
    /// 初始化控件信息
    /// </summary>
    /// <returns></returns>
    protected override bool IniElement()
    {
        // Finds the controls under windowObject, hides the two row templates so only clones
        // appear, and writes the static titles and header labels; the method always returns true.
        base.IniElement();

        OrganizationNoticeTitle = CUiApi.FindText("OrganizationNoticeTitle", windowObject.transform );
        OrganizationNotice = CUiApi.FindText("OrganizationNotice", windowObject.transform );

        OrganizationRecordTitle = CUiApi.FindText("OrganizationRecordTitle", windowObject.transform );
        OrganizationRecordGroup = CUiApi.FindGameObject("OrganizationRecordMask/OrganizationRecordGroup", windowObject.transform );
        // The record template sits inside its own group and stays hidden; every record row is a
        // clone of it.
        RecordMessage = CUiApi.FindGameObject("RecordMessage", OrganizationRecordGroup.transform );
        RecordMessage.SetActive(false);

        OrganizationMemberOnlineTitle = CUiApi.FindText("OrganizationMemberOnlineTitle", windowObject.transform );
        // The online count Text is found under its title, while the total count is found under the
        // window root.
        OrganizationMemberOnline = CUiApi.FindText("OrganizationMemberOnline", OrganizationMemberOnlineTitle.transform );
        OrganizationMemberAllTitle = CUiApi.FindText("OrganizationMemberAllTitle", windowObject.transform );
        OrganizationMemberAll = CUiApi.FindText("OrganizationMemberAll", windowObject.transform );

        // The header object is passed to MemberTitleInfo, which finds Title0 to Title4 inside it.
        OrganizationMemberGroupTitle = new MemberTitleInfo(CUiApi.FindGameObject("OrganizationMemberGroupTitle", windowObject.transform));
        OrganizationMemberGroup = CUiApi.FindGameObject("OrganizationMemberMask0/OrganizationMemberMask/OrganizationMemberGroup", windowObject.transform );
        MemberMessage = CUiApi.FindGameObject("MemberMessage", OrganizationMemberGroup.transform );
        MemberMessage.SetActive(false);

        OrganizationNoticeTitle.text = DataManager.Inst().GetSystemTextByKey(1169, string.Empty);
        OrganizationRecordTitle.text = DataManager.Inst().GetSystemTextByKey(1170, string.Empty);
        OrganizationMemberOnlineTitle.text = DataManager.Inst().GetSystemTextByKey(1172, string.Empty);
        OrganizationMemberAllTitle.text = DataManager.Inst().GetSystemTextByKey(1173, string.Empty);

        OrganizationMemberGroupTitle.Title0.text = DataManager.Inst().GetSystemTextByKey(280, string.Empty);
        OrganizationMemberGroupTitle.Title1.text = DataManager.Inst().GetSystemTextByKey(120, string.Empty);
        OrganizationMemberGroupTitle.Title2.text = PingyingToChinese.GetUiText("lixianshijian");
        OrganizationMemberGroupTitle.Title3.text = DataManager.Inst().GetSystemTextByKey(1174, string.Empty);
        OrganizationMemberGroupTitle.Title4.text = DataManager.Inst().GetSystemTextByKey(1175, string.Empty);

        // The dynamic texts start blank until Show and UpdateGuildMemberSum fill them.
        OrganizationNotice.text = string.Empty;
        OrganizationMemberOnline.text = string.Empty;
        OrganizationMemberAll.text = string.Empty;
        return true;
    }

    /// <summary>
    /// 重载Reset
    /// </summary>
    protected override void Reset()
    {
        base.Reset();

        // Each Reset replaces both row pools with empty lists, dropping the references to rows
        // cloned earlier.
        m_MemberMessageGameObjectList = new List<MemberMessageGameObject>();
        m_RecordMessageGameObjectList = new List<RecordMessageGameObject>();
    }

    public override void Clear ()
    {
        // Empties the queued invitations and the member data, but not the record list or the
        // current invitation.
        m_GuildInviteInfoList.Clear();
        m_MemberMessageInfoList.Clear();

        base.Clear ();

    }

    public override void Close()
    {
        // The pending flags are reset even for a hidden window, so the next Open can send new
        // requests even if a reply never came; the record list is emptied as well.
        m_bIsApplyMemberData = false;
        m_bIsApplyRecordData = false;
        m_RecordMessageInfoList.Clear();
        // base.Close runs only when the window is visible.
        if (!IsVisible())
        {
            return;
        }
        base.Close();
    }

    public override void Show()
    {
        // After base.Show, the window is attached to COrganization's center object. A failure is
        // only logged, and the notice and counts are still updated.
        base.Show();

        //将该UI挂载到centerObject上
        if (!SetParent(COrganization.Inst().GetCenterObject()))
        {
            Debug.Log("挂载到父对象失败");
        }

        UpdateOrganizationBase();
    }

    public void UpdateOrganizationBase()
    {
        //更新公会宗旨信息
        if (COrganization.Inst().GetOrganizationBoard() == string.Empty)
        {
            OrganizationNotice.text = DataManager.Inst().GetSystemTextByKey(1163, string.Empty);
        }
        else
        {
            OrganizationNotice.text = COrganization.Inst().GetOrganizationBoard();
        }

        //更新公会人数信息
        UpdateGuildMemberSum();
    }

    /// <summary>
    /// 更新成员信息显示
    /// </summary>
    private void UpdateMemberDataShow()
    {
        // Reuses the row pool: rows are added as needed, and surplus rows are hidden rather than
        // destroyed. Example: 5 members with 8 rows fill rows 0 to 4 and clear rows 5 to 7, while
        // 10 members clone 2 new rows.
        int index = 0;
        for (; index < m_MemberMessageInfoList.Count; ++index)
        {
            if (index >= m_MemberMessageGameObjectList.Count)
            {
                MemberMessageGameObject obj = new MemberMessageGameObject(MemberMessage, OrganizationMemberGroup);
                m_MemberMessageGameObjectList.Add(obj);
            }

            m_MemberMessageGameObjectList[index].SetContent(m_MemberMessageInfoList[index]);
        }

       for(; index < m_MemberMessageGameObjectList.Count; ++index)
       {
            m_MemberMessageGameObjectList[index].Clear();
       }
    }

    private void UpdateRecordDataShow()
    {
        // With no records, row 0 shows placeholder text 1176, and is created first if the pool is
        // empty; all other rows are hidden.
        if (m_RecordMessageInfoList.Count == 0)
        {
            if(m_RecordMessageGameObjectList.Count == 0)
            {
                RecordMessageGameObject obj = new RecordMessageGameObject(RecordMessage, OrganizationRecordGroup);
                m_RecordMessageGameObjectList.Add(obj);
            }

            //显示目前没有记录信息
            m_RecordMessageGameObjectList[0].SetNullContent(DataManager.Inst().GetSystemTextByKey(1176, string.Empty));

            for (int index = 1; index < m_RecordMessageGameObjectList.Count; ++index)
            {
                m_RecordMessageGameObjectList[index].Clear();
            }
        }
        else
        {
            // With records, the pool works the same way as the member rows: it grows to fit and
            // surplus rows are cleared.
            int index = 0;
            for (; index < m_RecordMessageInfoList.Count; ++index)
            {
                if (index >= m_RecordMessageGameObjectList.Count)
                {
                    RecordMessageGameObject obj = new RecordMessageGameObject(RecordMessage, OrganizationRecordGroup);
                    m_RecordMessageGameObjectList.Add(obj);
                }

                m_RecordMessageGameObjectList[index].SetContent(m_RecordMessageInfoList[index]);
            }

            for (; index < m_RecordMessageGameObjectList.Count; ++index)
            {
                m_RecordMessageGameObjectList[index].Clear();
            }
        }
    }


    //行会开始
    public void Open ()
    {
        // Show runs first, because the Ok methods draw only while the window is visible. Each
        // request is skipped if one is already pending.
        Show();

		ApplyGuildMemberData ();
		ApplyGuildRecordData ();
    }

    /// <summary>
    /// Returns the live list, not a copy, so callers see later additions, removals and clears.
    /// </summary>
    public List<COrganizationMain.MemberMessageInfo> GetMemberMessageInfoList()
    {
        return m_MemberMessageInfoList;
    }
    /// <summary>
    /// Shows the window with one local entry for the current user as master, built from user data,
    /// without asking the server. It appends to the existing list and redraws both panels with
    /// whatever records are held.
    /// </summary>
    public void OpenMoNi()
    {
        Show();

        MemberMessageInfo member = new MemberMessageInfo();
        member.userName = GameGlobal.g_userData._name;
        member.userID = GameGlobal.g_userData._userID;
        member.position = (int)GameDefine.EGUILD_PERMISSION.GUILD_PERMISSION_MASTER;
        member.attrLvl = GameGlobal.g_userData.GetAttributeGrowLv();
        member.lvl = GameGlobal.g_userData.m_HLevel;
        m_MemberMessageInfoList.Add(member);

        UpdateMemberDataShow();
        UpdateRecordDataShow();
    }

    /// <summary>
    /// 请求公会成员数据
    /// </summary>
    private void ApplyGuildMemberData()
    {
        if (m_bIsApplyMemberData)
        {
            Debug.Log("正在申请公会成员数据，请稍候。");
            return;
        }

        //向服务器发送请求
        MsgPacket msg = new MsgPacket();
        msg.SetCmd(PUBLIC_AGREEMENT.CS_CLIENT_TO_WORLD_REQUEST_GUILD_MEMBER_DATA);
        msg.Push('I', GameGlobal.g_userData._userID);
        GameGlobal.SendMsg(msg);

        m_bIsApplyMemberData = true;
        // The list is emptied when the request is sent, so the AddGuildMemberData calls that
        // follow fill it from scratch.
        m_MemberMessageInfoList.Clear();
    }

    /// <summary>
    /// 添加成员信息，这里保持成员按照降序添加，当服务器发送完成后，最再次进行排序
    /// </summary>
    /// <param name="member"></param>
    public void AddGuildMemberData(MemberMessageInfo member)
    {
        // The member is appended unsorted; ApplyGuildMemberDataOk sorts the list. A null member is
        // logged and ignored.
        if (null == member)
        {
            Debug.Log("添加失败，传入参数为空");
            return;
        }

        m_MemberMessageInfoList.Add(member);
    }

    /// <summary>
    /// 公会成员数据添加完成，对数据再次进行排序
    /// </summary>
    public void ApplyGuildMemberDataOk()
    {
        // The flag is cleared before the visibility check, so a hidden window still accepts the
        // next request.
        m_bIsApplyMemberData = false;

        // The list is sorted even when the window is hidden, so a later redraw uses sorted order.
        m_MemberMessageInfoList.Sort(new MemberMessageInfo());              //根据公式对数据进行排序

        if (!IsVisible())
        {
            return;
        }
      
        //显示数据
       UpdateMemberDataShow();
    }



    /// <summary>
    /// 请求记录数据
    /// </summary>
    private void ApplyGuildRecordData()
    {
        if (m_bIsApplyRecordData)
        {
            Debug.Log("正在申请公会记录数据，请稍候。");
            return;
        }

        //向服务器发送请求
        MsgPacket msg = new MsgPacket();
        msg.SetCmd(PUBLIC_AGREEMENT.CS_CLIENT_TO_WORLD_REQUEST_GUILD_RECORD_DATA);
        msg.Push('I', GameGlobal.g_userData._userID);
        GameGlobal.SendMsg(msg);

        m_bIsApplyRecordData = true;
        // Emptied when the request is sent, so AddGuildRecordData fills it from scratch.
        m_RecordMessageInfoList.Clear();
    }

    /// <summary>
    /// 添加记录信息
    /// </summary>
    /// <param name="record"></param>
    public void AddGuildRecordData(RecordMessageInfo record)
    {
        if (null == record)
        {
            Debug.Log("添加失败，传入参数为空");
            return;
        }
        m_RecordMessageInfoList.Add(record);
    }

    /// <summary>
    /// 公会记录数据更新完毕
    /// </summary>
    public void ApplyGuildRecordDataOk()
    {
        m_bIsApplyRecordData = false;
        // Unlike the member list, records are sorted only while the window is visible; a hidden
        // window keeps them in arrival order.
        if (!IsVisible())
        {
            return;
        }
        m_RecordMessageInfoList.Sort(new RecordMessageInfo());
        UpdateRecordDataShow();
    }

    /// <summary>
    /// 更新公会人数显示
    /// </summary>
    public void UpdateGuildMemberSum()
    {
        // The member cap comes from the level table row for the guild level cast to short; if
        // there is no row for that level, nothing updates. Example: 18 members with a cap of 30
        // show "18/30".
        GuildLvlData data = DataManager.Inst().GetGuildLvlData((short)COrganization.Inst().GetOrganizationLv());
        if (null == data)
        {
            return;
        }
        if (!IsIni() || !IsVisible())
        {
            return;
        }

        OrganizationMemberOnline.text = COrganization.Inst().GetOrganizationOnlineMembers().ToString();
        OrganizationMemberAll.text = COrganization.Inst().GetOrganizationMembers() + "/" + data.membersNum;

    }

    /// <summary>
    /// 修改公会成员贡献度
    /// </summary>
    /// <param name="userID"></param>
    /// <param name="totalMedal"></param>
    /// <param name="contributionMedal"></param>
    public void ModifyMemberMedal(uint userID, uint totalMedal, uint contributionMedal)
    {
        // Works only while the window is visible; when hidden, neither the row nor the shared list
        // entry changes.
        if (!IsIni() || !IsVisible())
        {
            return;
        }

        // Matches the first pooled row with this userID, hidden rows included; through the shared
        // reference the list entry changes too.
        foreach (var w in m_MemberMessageGameObjectList)
        {
            if (w._member.userID == userID)
            {
                w.ModifyMedal(totalMedal, contributionMedal);
                break;
            }
        }
    }

    /// <summary>
    /// 修改公会成员职位
    /// </summary>
    /// <param name="userID"></param>
    /// <param name="position"></param>
    public void ModiftMemberPosition(uint userID, int position)
    {
        // A change for another member posts a guild chat notice with that member's name and job
        // name. The loop has no break, so each matching entry posts one notice.
        if (userID != GameGlobal.g_userData._userID)        //如果不是自己修改，输出通知
        {
            foreach (var w in m_MemberMessageInfoList)
            {
                if (w.userID == userID)
                {
                    CChat.Inst().SendGuildSystemMsg(string.Format(DataManager.Inst().GetSystemTextByKey(1260, string.Empty), GameApi.GetColorToSixteenWithStr(CUiApi.ImporatantColor, w.userName), GameApi.GetColorToSixteenWithStr(CUiApi.ImporatantColor, ChineseCharacter.GetGuildJobName((GameDefine.EGUILD_PERMISSION)position))));
                }
            }

         
        }
       

        if (!IsIni() || !IsVisible())
        {
            return;
        }

        // Only the first matching row is updated, and only while the window is visible.
        foreach (var w in m_MemberMessageGameObjectList)
        {
            if (w._member.userID == userID)
            {
                w.ModifyPosition(position);
                break;
            }
        }
    }

    /// <summary>
    /// 公会成员被踢出公会
    /// </summary>
    /// <param name="userID"></param>
    public void DelMemberInfo(uint userID)
    {
        // The entry is removed inside the foreach, so the loop breaks right after Remove;
        // continuing would make the enumerator throw because the list changed.
        foreach (var w in m_MemberMessageInfoList)
        {
            if (w.userID == userID)
            {
                CChat.Inst().SendGuildSystemMsg(string.Format(DataManager.Inst().GetSystemTextByKey(1259, string.Empty), GameApi.GetColorToSixteenWithStr(CUiApi.ImporatantColor, w.userName)));
                m_MemberMessageInfoList.Remove(w);
                break;
            }
        }
      

        if (!IsIni() || !IsVisible())
        {
            return;
        }

        foreach (var w in m_MemberMessageGameObjectList)
        {
            // The stored member count drops by one only while the window is visible and a row
            // matches. Example: 5 becomes 4, but 1 would give 0, which is refused and logged.
            if (w._member.userID == userID)
            {
                w.Clear();
               
                //公会人数-1
                int iMemberSum = COrganization.Inst().GetOrganizationMembers();
                if ((iMemberSum - 1) > 0)
                {
                    COrganization.Inst().ModifyOrganizationMembers((ushort)(iMemberSum - 1));
                }
                else
                {
                    Debug.Log("踢出公会后，修改公会人数错误");
                }
                break;
            }
        }
    }

    /// <summary>
    /// Returns the listed member's position, or 0 when the userID is not in the list.
    /// </summary>
    public int GetMemberPosition(uint userID)
    {
        foreach (var w in m_MemberMessageInfoList)
        {
            if (w.userID == userID)
            {
                return w.position;
            }
        }
        return 0;
    }

    /// <summary>
    /// 发送踢出械会指令
    /// </summary>
    /// <param name="targetUserID"></param>
    public void SendKickGuildMsg(uint targetUserID)
    {
        if (0 == targetUserID)
        {
            return;
        }

        // The sender must be at least an officer and strictly above the target, so equal jobs are
        // refused. A target missing from the list counts as position 0.
        if (GameGlobal.g_userData.m_iGuildJob < (int)GameDefine.EGUILD_PERMISSION.GUILD_PERMISSION_OFFICER || GameGlobal.g_userData.m_iGuildJob <= Inst().GetMemberPosition(targetUserID))
        {
            Debug.Log("权限不足");
            return;
        }

        //向服务器发送请求
        MsgPacket msg = new MsgPacket();
        msg.SetCmd(PUBLIC_AGREEMENT.CS_CLIENT_TO_WORLD_EXPEL_GUILD);
        msg.Push('I', GameGlobal.g_userData._userID);
        msg.Push('I', targetUserID);
        GameGlobal.SendMsg(msg);
        Debug.Log("请求踢出公会成员" + targetUserID);
    }

    /// <summary>
    /// Only a master may send this. The packet carries only the sender and target ids, so no new
    /// job is chosen here.
    /// </summary>
    public void SendModifyGuildJob(uint targetUserID)
    {
        if (0 == targetUserID)
        {
            return;
        }

        if (GameGlobal.g_userData.m_iGuildJob < (int)GameDefine.EGUILD_PERMISSION.GUILD_PERMISSION_MASTER)
        {
            Debug.Log("权限不足");
            return;
        }

        //向服务器发送请求
        MsgPacket msg = new MsgPacket();
        msg.SetCmd(PUBLIC_AGREEMENT.CS_CLIENT_TO_WORLD_AMEND_GUILD_MEMBER_POSITION);
        msg.Push('I', GameGlobal.g_userData._userID);
        msg.Push('I', targetUserID);
        GameGlobal.SendMsg(msg);
        Debug.Log("请求修改公会成员职位" + targetUserID);
    }

    public void SendInviteGuild(uint targetUserID)
    {
        // Requires a target, a nonzero IGuildID for the sender, and at least officer rank;
        // otherwise nothing is sent and nothing is logged.
        if ((0 == targetUserID) || (0 == GameGlobal.g_userData.IGuildID) || (GameGlobal.g_userData.m_iGuildJob < (int)GameDefine.EGUILD_PERMISSION.GUILD_PERMISSION_OFFICER))
        {
            return;
        }

        //向服务器发送请求
        MsgPacket msg = new MsgPacket();
        msg.SetCmd(PUBLIC_AGREEMENT.CS_CLIENT_TO_WORLD_INVITE_JOIN_GUILD);
        msg.Push('I', GameGlobal.g_userData._userID);
        msg.Push('I', targetUserID);
        GameGlobal.SendMsg(msg);
        Debug.Log("邀请玩家加入公会" + targetUserID);
    }

    /// <summary>
    /// Queues the invite unless an equal one from the same inviter is already queued or it comes
    /// from the inviter whose box is open; null is ignored. The queue is checked even when nothing
    /// was added.
    /// </summary>
    public void AddGuildInviteToList(GuildInviteInfo inviteInfo)
    {
        if (null != inviteInfo)
        {
            if (!m_GuildInviteInfoList.Contains(inviteInfo))
            {
                if (null != m_NowGuildInviteInfo)
                {
                    if (m_NowGuildInviteInfo.inviteUserID != inviteInfo.inviteUserID)
                    {
                        m_GuildInviteInfoList.Add(inviteInfo); 
                    }
                }
                else
                {
                    m_GuildInviteInfoList.Add(inviteInfo); 
                }
            }
        }
        CheckGuildInviteList();
    }

    public void CheckGuildInviteList()
    {
        // The next invitation waits until the open box is answered. Opening its box over the first
        // one would make it the current invitation, and the answer to the first box would go to
        // the second inviter.
        if (m_GuildInviteInfoList.Count > 0 && null == m_NowGuildInviteInfo)
        {
            // While IsInMap_fb is true the queue waits, and a later check shows the box.
            if (true == GameMap.IsInMap_fb())
            {
                return;
            }

            m_NowGuildInviteInfo = m_GuildInviteInfoList[0];
            // The invite is dequeued before its box opens, so the invite shown is no longer in the
            // queue.
            m_GuildInviteInfoList.RemoveAt(0);
            ShowGuildInviteMsgBox();
        }
    }
    public void ShowGuildInviteMsgBox()
    {
        if (null == m_NowGuildInviteInfo)
        {
            return;
        }
        // The box fills the inviter and guild names into text 1177, and the OK/Cancel answer goes
        // to SendAgreeGuildMsg.
        MsgBox.Inst().ShowMsgBox(string.Format(DataManager.Inst().GetSystemTextByKey(1177, string.Empty), m_NowGuildInviteInfo.name, m_NowGuildInviteInfo.guildName), MsgBox._Mark._OK_Cancel, SendAgreeGuildMsg);
    }

    /// <summary>
    /// Callback for the invite box. With no current invite it only tries the queue; otherwise it
    /// sends the answer for the current inviter.
    /// </summary>
    public void SendAgreeGuildMsg(MsgBox._Mark mark)
    {
        if (null == m_NowGuildInviteInfo)
        {
            CheckGuildInviteList();
            return;
        }
        bool isAgree = (MsgBox._Mark._OK == mark) ? true : false;
        
        //向服务器发送请求
        MsgPacket msg = new MsgPacket();
        msg.SetCmd(PUBLIC_AGREEMENT.CS_CLIENT_TO_WORLD_INVITE_JOIN_GUILD_FEEDBACK);
        msg.Push('I', GameGlobal.g_userData._userID);
        msg.Push('I', m_NowGuildInviteInfo.inviteUserID);
        // The answer is sent as a signed byte: 1 for OK and 0 for any other mark.
        msg.Push('b', (sbyte)((isAgree) ? 1 : 0));
        GameGlobal.SendMsg(msg);

        // Accepting drops every other queued invitation, so no second box opens. Declining moves
        // straight on to the next invitation in the queue. The answered invitation is cleared
        // first, since clearing it afterwards would drop the next one's box unanswered.
        m_NowGuildInviteInfo = null;
        if (isAgree)
        {
            m_GuildInviteInfoList.Clear();
        }
        else
        {
            CheckGuildInviteList();
        }
    }
}
