/*
 * Shows the stamina activity page, whose description lists the claim windows and whose button asks
 * the server for the current window's reward. Ini must run before BindData: it finds the UI parts,
 * sets the button texts from system texts 1277 and 1278, registers the click handler and sets
 * choose type 3. BindData turns window start and end seconds into local times of day and sets the
 * button from the player's stored result for the current window.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 体能单独功能成立的页面
/// </summary>
class Activity_TiNeng : ActiveContentBase
{
    //标题
    public Text title;
    //文字
    public CText inf;
    //领取按钮
    public Button lingqu;
    //领取按钮文字
    public Text lingquText;
    //不可领取按钮文字
    public Text unlingquText;
    //可领取的时间
    public Text TimeText;
    //图片icon
    public GameObject TinengIcon;

    public override void Ini(GameObject obj)
    {
        this.gameobj = obj;
        title = CUiApi.FindText("title", obj.transform);
        inf = CText.Find("infGroup/infShowRect/inf", obj.transform, true);
        lingqu = CUiApi.FindButton("lingqu", obj.transform);
        lingquText = CUiApi.FindText("Text", lingqu.transform);
        lingquText.text = DataManager.Inst().GetSystemTextByKey(1277, string.Empty);
        unlingquText = CUiApi.FindText("unText", lingqu.transform);
        unlingquText.text = DataManager.Inst().GetSystemTextByKey(1278, string.Empty);

        // The packet carries the player id, this activity id and CActive's claim index as read at
        // click time, not at Ini.
        lingqu.onClick.AddListener(() => 
        {
            PlaySound.Play(PlaySound.SoundType.Ui_common);
            //请求领取体能奖励
            MsgPacket packet = new MsgPacket();
            packet.SetCmd(PUBLIC_AGREEMENT.CS_CLIENT_TO_WORLD_REQUEST_COMPLATE_ACTIVITY);
            packet.Push('I', GameGlobal.g_userData._userID);  //玩家的id
            packet.Push('i', this.m_iId);//活动id
            packet.Push('i', CActive.Inst().m_iLingquIndex);
            GameGlobal.SendMsg(packet);
        }
        );

        TimeText = CUiApi.FindText("ShowBg/Text", obj.transform);
        TinengIcon = CUiApi.FindGameObject("ShowBg/icon", obj.transform);

        this.m_iChooseType = 3; //类型为3
    }


    /// <summary>
    /// 对item脚本赋值
    /// </summary>
    public override void BindData(ActiveTem temp)
    {
        base.BindData(temp);

        title.text = temp.m_sTitle;

        // Without the stamina activity data or the main object no times can be built, so only the
        // title is set.
        if (CActive.Inst().tizhushe == null || GameGlobal.g_main == null)
        {
            return;
        }

        //详细介绍 第二个参数是体能的领取时间与当前时间的差 以小时计算
        double localUtcOffset = System.TimeZone.CurrentTimeZone.GetUtcOffset(System.DateTime.Now).TotalSeconds;
        // Offset between the device's zone and the server's: a device at 28800 seconds and a
        // server value of 0 give 28800.
        int myZoneTest = (int)localUtcOffset - GameGlobal.g_main._serverTimeZone;

        try
        {
            List<string> li = new List<string>();
            for (int j = 0; j < CActive.Inst().tizhushe.list.Count; j++)
            {
                Details de = CActive.Inst().tizhushe.list[j];
                // Adding a day before the modulo keeps the sum positive: start 3600 with offset
                // -7200 gives (3600+86400-7200)%86400 = 82800, which is 23:00.
                uint tim = (uint)((de.m_uTimeStart + 24 * 3600 + myZoneTest) % (24 * 3600));

                li.Add(GameApi.CountTimeToString(tim, false));

                uint timEnd = (uint)((de.m_uTimeEnd + 24 * 3600 + myZoneTest) % (24 * 3600));//加上时区时间,然后取余

                li.Add(GameApi.CountTimeToString(timEnd, false));
            }
            // The content is a format string: {0} and {1} take the first window's start and end,
            // {2} and {3} the second's, and so on.
            inf.text = GameApi.MatchHttpURl(string.Format(temp.m_sContent, li.ToArray())); ;
        }
        catch (Exception e)
        {
            // A format error is logged and leaves the body text as it was; the claim state below
            // is still set.
            Debug.Log("体力时间计算出错:" + e.ToString());
        }


        //设置可领取时间
        if (CActive.Inst().m_bIsTinengCanGet)  //可领取
        {
            ActivityType at = CActive.Inst().GetActiveData(this.m_iId);
            if (at == null)
            {
                return;
            }

            Details de = at.ActiveData.list[CActive.Inst().m_iLingquIndex];
            if (de == null)
            {
                return;
            }

            // Same day wrap as above; text 1279 then takes the start, the end and the stamina
            // amount as its three arguments.
            uint tim = (uint)((de.m_uTimeStart + 24 * 3600 + myZoneTest) % (24 * 3600));


            uint timEnd = (uint)((de.m_uTimeEnd + 24 * 3600 + myZoneTest) % (24 * 3600));//加上时区时间,然后取余

            //格式
            string strqingqiu = DataManager.Inst().GetSystemTextByKey(1279,string.Empty);
            //赋值
            TimeText.text = string.Format(strqingqiu,
                                            GameApi.CountTimeToString(tim,false),
                                             GameApi.CountTimeToString(timEnd, false), de.m_iTiNeng);

            TinengIcon.gameObject.SetActive(true); //体能icon显示

            //如果领取过了
            ActiveResultData ard = GameGlobal.g_userData.GetActiveData(this.m_iId);
            // No stored result, or any result other than received, leaves the button clickable
            // with the claim text; received disables it and shows the other text.
            if (ard != null && ard.result.ContainsKey(CActive.Inst().m_iLingquIndex))
            {
                if (ard.result[CActive.Inst().m_iLingquIndex] == (int)AccountInfo.ActiveStatus.received)  //已经领取过了
                {
                    //不能领取
                    CUiApi.SetButonInteractable(lingqu, false);

                    unlingquText.gameObject.SetActive(true);
                    lingquText.gameObject.SetActive(false);
                }
                else
                {
                    CUiApi.SetButonInteractable(lingqu, true);
                    unlingquText.gameObject.SetActive(false);
                    lingquText.gameObject.SetActive(true);
                }
            }
            else
            {
                CUiApi.SetButonInteractable(lingqu, true);
                unlingquText.gameObject.SetActive(false);
                lingquText.gameObject.SetActive(true);
            }
        }
        else
        {
            // When nothing is claimable the button is disabled and the icon hidden, but the claim
            // text stays visible.
            CUiApi.SetButonInteractable(lingqu, false);//不显示领取按钮

            //不显示体能icon
            TinengIcon.gameObject.SetActive(false);

            unlingquText.gameObject.SetActive(false);
            lingquText.gameObject.SetActive(true);
        }
    }

    public override Activity_TiNeng GetActivity_TiNeng()
    {
        return this;
    }
}
