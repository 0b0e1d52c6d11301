/*
 * Runs the equipment-inheritance panel of the processing machine: an old slot whose piece is used
 * up, a target slot that receives its progress, a preview list, a cost label and a confirm button.
 * Clicking a slot opens the shared bag filtered for that slot, and SetOldWare and SetTargetWare
 * place the chosen items, then refresh the preview and the button state. Confirm checks the pair,
 * asks through the money prompt and sends an inherit packet. BIsSendMsg blocks every edit from the
 * send until UpdateSuccess or Close clears it.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// 装备处理器背包
/// </summary>
public partial class CProcessingMachine : CUIObject
{
    /// <summary>
    /// Panel state for inheritance; the nested slot class reaches it back through
    /// CProcessingMachine.Inst().ForgingEquipInherit, so this must be the instance exposed there.
    /// </summary>
    public class EquipInherit
    {
        /// <summary>
        /// One slot widget; its Type, fixed at construction, picks the bag filter and which hint
        /// label it hides or shows.
        /// </summary>
        public class EquipInheritWare : MyWare
        {
            Text WareName;
            Text WareNeedLv;
            CWare ware;
            CProcessingMachine.EquipInherit.EType type;

            public EquipInheritWare(GameObject go, CProcessingMachine.EquipInherit.EType type) : base(go)
            {
                // With a null object the slot keeps no labels and adds no click listener.
                if (go == null)
                    return;
                Type = type;

                WareName = CUiApi.FindText("WareName", go.transform);
                WareNeedLv = CUiApi.FindText("WareNeedLv", go.transform);

                Button.onClick.AddListener(Click);
            }

            public CWare Ware
            {
                get { return ware; }
                private set { ware = value; }
            }

            public CProcessingMachine.EquipInherit.EType Type
            {
                get { return type; }
                private set { type = value; }
            }

            //继承装备点击
            public void Click()
            {
                // Until the old slot holds a piece, the target slot never opens the bag: it only
                // shows tips for what it holds, or prompts to set the old piece first.
                if (type == EquipInherit.EType.Target)
                {
                    if (CProcessingMachine.Inst().ForgingEquipInherit.OldWare.Ware == null)
                    {
                        if (Ware != null)
                        {
                            ItemTips.Inst().ShowTips(Ware);
                            return;
                        }
                        else
                        {
                            CSystemPrompt.Inst().ShowPrompt(CSystemPrompt.EPROMPT_TYPE.PROMPT_TYPE_UI, PingyingToChinese.GetTipsStr("qingxianshezhizuocezhuangbei"));
                            return;
                        }
                    }
                }

                // An empty slot opens the bag; a filled slot shows tips only when the bag already
                // serves this slot type, so the first click on a filled slot switches the bag and
                // a second one shows tips.
                if (Ware == null)
                    OpenCommonBag(type);
                else
                {
                    if (CProcessingMachine.Inst().ForgingEquipInherit.NowShowBagType == Type)
                        ItemTips.Inst().ShowTips(Ware);
                    else
                        OpenCommonBag(type);
                }
            }


            void OpenCommonBag(CProcessingMachine.EquipInherit.EType type)
            {
                if (type == EType.Old)
                {
                    // The same filter arguments go to Show and to GetWareList, so the prompt fires
                    // exactly when the opened bag would list nothing; the bag still opens.
                    CommonBag.Inst().Show(GameDefine.EITEM_TYPE.ITEM_TYPE_FIGHT, false, 9, (int)GameDefine.EITEM_QUALITY_TYPE.ITEM_QUALITY_ALL, 0);
                    if (CUserItemData.Inst().GetWareList((int)GameDefine.EITEM_TYPE.ITEM_TYPE_FIGHT, false, true, 9, (int)GameDefine.EITEM_QUALITY_TYPE.ITEM_QUALITY_ALL, 0).Count == 0)
                    {
                         CSystemPrompt.Inst().ShowPrompt(CSystemPrompt.EPROMPT_TYPE.PROMPT_TYPE_UI, PingyingToChinese.GetTipsStr("meiyoukejichengzhuangbei"));
                    }
                }
                else if (type == EType.Target)
                {
                    CWare oldWare = CProcessingMachine.Inst().ForgingEquipInherit.OldWare.Ware;
                    // Without a complete old piece this returns before NowShowBagType or the
                    // selection marker change.
                    if (oldWare == null || oldWare.template == null || oldWare.fpgTmp == null)
                        return;
                    // Filters the bag by the old piece's type, quality and required level, the
                    // same fields CheckEquip compares.
                    CommonBag.Inst().Show(GameDefine.EITEM_TYPE.ITEM_TYPE_FIGHT, true, oldWare.fpgTmp.type, oldWare.template.m_iQuality, oldWare.fpgTmp.needLvl);
                    // The prompt appears when the list has at most one entry, not only when it is
                    // empty.
                    if (CUserItemData.Inst().GetWareList((int)GameDefine.EITEM_TYPE.ITEM_TYPE_FIGHT, true, true, oldWare.fpgTmp.type, oldWare.template.m_iQuality, oldWare.fpgTmp.needLvl).Count <= 1)
                    {
                        CSystemPrompt.Inst().ShowPrompt(CSystemPrompt.EPROMPT_TYPE.PROMPT_TYPE_UI, PingyingToChinese.GetTipsStr("meiyoukebeijichengzhuangbei"));
                    }
                }

                // Nested classes may use the private setter; Click reads this value on the next
                // press to decide between tips and switching the bag.
                CProcessingMachine.Inst().ForgingEquipInherit.NowShowBagType = type;
                SetSelect();
            }

            void SetSelect()
            {
                // Moves the shared WareSelect marker under this slot's object.
                CProcessingMachine.Inst().ForgingEquipInherit.SetWareSelectParent(Go);
            }

            public override void SetContent(CWare ware)
            {
                // An item missing its template or fpgTmp is ignored and the slot keeps its
                // previous content.
                if (ware == null || ware.template == null || ware.fpgTmp == null)
                    return;
                base.SetContent(ware);

                Ware = ware;

                WareName.text = ware.template.m_sName;
                WareNeedLv.text = DataManager.Inst().GetSystemTextByKey(534, string.Empty) + ": " + ware.fpgTmp.needLvl;

                // Filling a slot hides its hint label; Clear shows it again.
                if (Type == EType.Old)
                    CProcessingMachine.Inst().ForgingEquipInherit.OldWareTipsP.gameObject.SetActive(false);
                else if (Type == EType.Target)
                    CProcessingMachine.Inst().ForgingEquipInherit.TargetWareTipsP.gameObject.SetActive(false);
            }

            public override void Clear()
            {
                base.Clear();
                // Releases the held item's in-use flag before the slot forgets it.
                if (Ware != null)
                    Ware.m_bIsUse = false;
                Ware = null;
                WareName.text = string.Empty;
                WareNeedLv.text = string.Empty;

                if (Type == EType.Old)
                    CProcessingMachine.Inst().ForgingEquipInherit.OldWareTipsP.gameObject.SetActive(true);
                else if (Type == EType.Target)
                    CProcessingMachine.Inst().ForgingEquipInherit.TargetWareTipsP.gameObject.SetActive(true);
            }
        }

        /// <summary>
        /// None is the value of nowShowBagType before any bag has been opened.
        /// </summary>
        public enum EType
        {
            None = 0,
            Old = 1, //被遗忘
            Target = 2, //目标
        };

        GameObject Go;    //界面
        Text Title;
        CProcessingMachine.EquipInherit.EquipInheritWare OldWare;    //被遗忘
        CProcessingMachine.EquipInherit.EquipInheritWare TargetWare;    //目标
        GameObject WareSelect;
        Button Return;
        Button Enter;
        Text EnterText;
        Text InheritViewTitle;
        GameObject InheritViewGroup;
        GameObject InheritViewText;
        Text ConsumeGameMoney;
        //提示文本
        Text OldWareTips;
        Text TargetWareTips;

        /// <summary>
        /// True from sending the inherit packet until UpdateSuccess or Close.
        /// </summary>
        bool m_bIsSendMsg;
        EquipInherit.EType nowShowBagType;

        /// <summary>
        /// Pool of preview lines cloned on demand by GetText and reused across updates.
        /// </summary>
        List<Text> InheritViewTextList;

        public EquipInherit(GameObject go)
        {

            // With a null object every field stays unset.
            if (go == null)
                return;
            Go = go;


            Title = CUiApi.FindText("Title", go.transform);
            OldWare = new EquipInheritWare(CUiApi.FindGameObject("OldWare", go.transform), EquipInherit.EType.Old);
            TargetWare = new EquipInheritWare(CUiApi.FindGameObject("TargetWare", go.transform), EquipInherit.EType.Target);
            WareSelect = CUiApi.FindGameObject("WareSelect", go.transform);
            Return = CUiApi.FindButton("Return", go.transform);
            Enter = CUiApi.FindButton("Enter", go.transform);
            // EnterText is looked up under the Enter button, not the panel root.
            EnterText = CUiApi.FindText("EnterText", this.Enter.transform);
            InheritViewTitle = CUiApi.FindText("InheritViewTitle", go.transform);
            InheritViewGroup = CUiApi.FindGameObject("InheritViewMask/InheritViewGroup", go.transform);
            InheritViewText = CUiApi.FindGameObject("InheritViewText", InheritViewGroup.transform);
            // The found line is only a template and stays hidden; GetText clones it.
            InheritViewText.SetActive(false);
            ConsumeGameMoney = CUiApi.FindText("ConsumeGameMoney", go.transform);
            OldWareTipsP = CUiApi.FindText("OldWareTips", go.transform);
            TargetWareTipsP = CUiApi.FindText("TargetWareTips", go.transform);

            Title.text = PingyingToChinese.GetUiText("zhuangbeijicheng");
            EnterText.text = PingyingToChinese.GetUiText("jicheng");
            InheritViewTitle.text = PingyingToChinese.GetUiText("jichengxiaoguo");
            OldWareTipsP.text = PingyingToChinese.GetTipsStr("jichengtishi1");
            TargetWareTipsP.text = PingyingToChinese.GetTipsStr("jichengtishi2");

            InheritViewTextList = new List<Text>();

            Return.onClick.AddListener(() =>
            {
                PlaySound.Play(PlaySound.SoundType.Ui_common);
                CProcessingMachine.Inst().Forging_ButtonReturnClick();
            });
            Enter.onClick.AddListener(() =>
            {
                PlaySound.Play(PlaySound.SoundType.Ui_common);
                EnterClicked();
            });
        }

        /// <summary>
        /// Hint labels are public so the slot class can toggle them.
        /// </summary>
        public Text OldWareTipsP
        {
            get { return OldWareTips; }
            set { OldWareTips = value; }
        }
        public Text TargetWareTipsP
        {
            get { return TargetWareTips; }
            set { TargetWareTips = value; }
        }
        public bool BIsSendMsg
        {
            get { return m_bIsSendMsg; }
            private set { m_bIsSendMsg = value; }
        }
        public EType NowShowBagType
        {
            get { return nowShowBagType; }
            private set { nowShowBagType = value; }
        }

        #region 事件
        //开始继承
        public void EnterClicked()
        {
            // Blocks a second send while a reply is pending.
            if (BIsSendMsg)
            {
                Debug.Log("正在进行继承操作");
                return;
            }
            // Incomplete slots stop here quietly; SetButtonState keeps the button disabled in that
            // case.
            if (OldWare.Ware == null || OldWare.Ware.fpgTmp == null || OldWare.Ware.template == null
               || TargetWare.Ware == null || TargetWare.Ware.fpgTmp == null || TargetWare.Ware.template == null)
                return;

            if(!CheckEquip())
            {
                Debug.Log("品质或等级不匹配");
                return;
            }
            // Cost comes from old quality, target required level, target attribute sum and old
            // recast count, the same inputs UpdateContent displays; SendMsg receives the player's
            // answer.
            GameApi.IsGameMoneyEnough(GameApi.CaculationInheritMoney(OldWare.Ware.template.m_iQuality, TargetWare.Ware.fpgTmp.needLvl, TargetWare.Ware.GetAttrSum(), OldWare.Ware.m_iRecastSum), SendMsg);
        }

        void SendMsg(MoneyEnoughMsgBox._Mark mark)
        {
            // Cancel sends nothing; the slots are checked again since the callback runs after the
            // prompt closes.
            if (mark == MoneyEnoughMsgBox._Mark._Cancel)
                return;

            if (OldWare.Ware == null || TargetWare.Ware == null)
                return;

            MsgPacket msg = new MsgPacket();
            // Fields are pushed in order: user ID, old instance ID, target instance ID, then the
            // level from CalcEquipInheritLv.
            msg.SetCmd(PUBLIC_AGREEMENT.CS_CLIENT_TO_WORLD_EQUIP_INHERIT);
            msg.Push('I', GameGlobal.g_userData._userID); //玩家ID
            msg.Push('i', OldWare.Ware.m_iInstID); //被继承装备ID
            msg.Push('i', TargetWare.Ware.m_iInstID); //目标装备ID
            msg.Push('H', GameApi.CalcEquipInheritLv(OldWare.Ware, TargetWare.Ware));//遗忘材料重铸等级之和

            GameGlobal.SendMsg(msg);
            Debug.Log("发送继承装备数据");

            // Set only after sending; if no reply arrives the panel stays locked until Close.
            BIsSendMsg = true;

        }

        public void UpdateSuccess(CWare ware)
        {
            // A reply for a hidden panel is ignored.
            if (!Go.activeSelf)
                return;
            // The old piece is consumed, so its slot empties while the target shows the returned
            // item.
            OldWare.Clear();
            TargetWare.SetContent(ware);
            BIsSendMsg = false;

            // Clicking the now empty old slot reopens the bag in old mode for the next
            // inheritance.
            OldWare.Click();

            CSystemPrompt.Inst().ShowPrompt(CSystemPrompt.EPROMPT_TYPE.PROMPT_TYPE_UI, PingyingToChinese.GetTipsStr("jichengchenggong"));
        }
        #endregion

        public void Open()
        {
            Go.SetActive(true);
            // Order matters: both slots are emptied first so the Click on the old slot opens the
            // bag in old mode and places the marker there.
            OldWare.Clear();
            TargetWare.Clear();
            OldWare.Click();
            SetGameMoney(0);
            SetButtonState();
        }

        public void SetOldWare(CWare ware)
        {
            if (BIsSendMsg)
            {
                Debug.Log("正在进行装备继承操作");
                return;
            }
            if (ware == null)
                return;
            // Non-equipment is rejected and its in-use flag is released.
            if (ware.template == null || ware.template.m_iType != (int)GameDefine.EITEM_TYPE.ITEM_TYPE_FIGHT)
            {
                Debug.Log("物品不是装备");
                ware.m_bIsUse = false;
                return;
            }

            // Clearing first releases the in-use flag of the previously held old piece.
            OldWare.Clear();
            OldWare.SetContent(ware);

            // CheckEquip is also false when the target slot is empty, hence the inner check; only
            // an existing mismatched target is released and removed with a prompt.
            if(!CheckEquip())
               if(TargetWare.Ware!=null)
               {
                   TargetWare.Ware.m_bIsUse = false;
                   TargetWare.Clear();
                   CSystemPrompt.Inst().ShowPrompt(CSystemPrompt.EPROMPT_TYPE.PROMPT_TYPE_UI, PingyingToChinese.GetTipsStr("jichengyubeijichengbufu"));
               }

            UpdateContent();
            SetButtonState();
        }

        bool CheckEquip()
        {
            // A pair matches when quality and fpgTmp.type are equal and the old needLvl is not
            // above the target's: old 40 and target 50, same quality and type, pass; old 50 and
            // target 40 fail.
            if (OldWare.Ware != null && OldWare.Ware.template != null && OldWare.Ware.fpgTmp != null
                && TargetWare.Ware != null && TargetWare.Ware.template != null && TargetWare.Ware.fpgTmp != null
                && OldWare.Ware.template.m_iQuality == TargetWare.Ware.template.m_iQuality
                && OldWare.Ware.fpgTmp.type == TargetWare.Ware.fpgTmp.type
                && OldWare.Ware.fpgTmp.needLvl <= TargetWare.Ware.fpgTmp.needLvl)
            {
                return true;
            }

            return false;
        }

        public void SetTargetWare(CWare ware)
        {
            if (BIsSendMsg)
            {
                Debug.Log("正在进行装备继承操作");
                return;
            }
            if (ware == null)
                return;
            if (ware.template == null || ware.template.m_iType != (int)GameDefine.EITEM_TYPE.ITEM_TYPE_FIGHT)
            {
                Debug.Log("物品不是装备");
                ware.m_bIsUse = false;
                return;
            }
            // No match check here: a mismatched target only leaves the button disabled.
            TargetWare.Clear();
            TargetWare.SetContent(ware);

            UpdateContent();
            SetButtonState();
        }
        void SetButtonState()
        {
            // CheckEquip repeats these null checks, so the result depends on it alone.
            if (OldWare.Ware == null || OldWare.Ware.fpgTmp == null || OldWare.Ware.template == null
               || TargetWare.Ware == null || TargetWare.Ware.fpgTmp == null || TargetWare.Ware.template == null
               || !CheckEquip())
            {
                SetEnterInteractable(false);
            }
            else
            {
                SetEnterInteractable(true);
            }
        }

        void SetEnterInteractable(bool b)
        {
            // The text turns white when enabled and gray when disabled.
            CUiApi.SetButonInteractable(Enter, b);
            if (b)
                EnterText.color = Color.white;
            else
                EnterText.color = Color.gray;
        }
        public void SetWareSelectParent(GameObject parent)
        {
            CUiApi.SetTransformProperty(this.WareSelect, parent);
        }

        void ClearContent()
        {
            // Hides every pooled line without removing it.
            for (int i = 0; i < InheritViewTextList.Count; i++)
            {
                InheritViewTextList[i].text = string.Empty;
                InheritViewTextList[i].gameObject.SetActive(false);
            }
        }

        public void UpdateContent()
        {
            // With either slot empty the preview is cleared and the cost shows 0.
            if (OldWare.Ware == null || TargetWare.Ware == null)
            {
                ClearContent();
                SetGameMoney(0);
                return;
            }
            int index = 0;
            Text word = GetText(index++);
            // Example: target level 5 plus a computed 3 shows 8, which also goes to
            // GetEquipInheritAttr.
            int equipLv = TargetWare.Ware.m_iNowLevel + GameApi.CalcEquipInheritLv(OldWare.Ware, TargetWare.Ware);//继承后等级
            word.text = PingyingToChinese.GetUiText("zhuangbeidengji2") + ": " + equipLv;

            word = GetText(index++);
            // Shows the sum of both recast counts, e.g. 2 + 1 gives 3.
            word.text = string.Format(PingyingToChinese.GetUiText("chongzhucishu"), OldWare.Ware.m_iRecastSum + TargetWare.Ware.m_iRecastSum);

            List<CWare.Attr> attrs = GameApi.GetEquipInheritAttr(OldWare.Ware, TargetWare.Ware, equipLv);
            for (int i = 0; i < attrs.Count; i++)
            {
                word = GetText(index++);
                word.text = ChineseCharacter.GetAttributeString(attrs[i].id) + ": " + attrs[i].value;
            }

            // Hides lines left over from a longer earlier preview.
            for (int i = index; i < InheritViewTextList.Count; i++)
            {
                InheritViewTextList[i].text = string.Empty;
                InheritViewTextList[i].gameObject.SetActive(false);
            }

            SetGameMoney(GameApi.CaculationInheritMoney(OldWare.Ware.template.m_iQuality, TargetWare.Ware.fpgTmp.needLvl, TargetWare.Ware.GetAttrSum(), OldWare.Ware.m_iRecastSum));
        }

        private void SetGameMoney(uint gameoMoney)
        {
            // A cost above the player's money is drawn red: cost 500 with 300 on hand turns red,
            // cost 300 with 500 stays plain.
            string str = gameoMoney > GameGlobal.g_userData.GetGameMoney() ? GameApi.GetColorToSixteenWithStr(Color.red, gameoMoney) : gameoMoney.ToString();
            ConsumeGameMoney.text = string.Format(DataManager.Inst().GetSystemTextByKey(1428, string.Empty), str);
            // Resizes the label width to fit its text.
            ConsumeGameMoney.rectTransform.sizeDelta = new Vector2(ConsumeGameMoney.preferredWidth, ConsumeGameMoney.rectTransform.sizeDelta.y);
        }

        Text GetText(int index)
        {
            // Callers ask for indices in ascending order, so one clone per call is enough to keep
            // the index within the pool.
            if (index >= InheritViewTextList.Count)
            {
                GameObject go = GameObject.Instantiate(InheritViewText);
                if (go != null)
                {
                    Text text = CUiApi.GetTextFromGameObject(go);
                    // A clone without a Text component yields null and is not added to the pool.
                    if (text == null)
                        return null;
                    CUiApi.SetTransformProperty(go, InheritViewGroup);

                    InheritViewTextList.Add(text);
                }
            }
            InheritViewTextList[index].gameObject.SetActive(true);
            return InheritViewTextList[index];
        }


        public void Close()
        {
            // Hides the panel, releases both held items and unlocks sending.
            Go.SetActive(false);
            OldWare.Clear();
            TargetWare.Clear();
            BIsSendMsg = false;
        }
    }

    public struct Property
    {
        public int id;
        public int precent;
    }

    /// <summary>
    /// Implicit values run from NONE = 0 to FORGING_EQUIPINHERIT = 10.
    /// </summary>
    public enum EPROCESSING_MACHINE
    {
        NONE = 0,
        UPGRADE,
        FORGING,
        SYNTHESIS,
        RESOLVE, //装备分解
        SYNTHESIS_EQUIP, //装备合成
        SYNTHESIS_DATA, // 材料合成
        FORGING_UPGRADE, //材料装备强化
        FORGING_RECAST,  //装备重铸
        FORGING_EQUIPSKILL, //装备技能提升
        FORGING_EQUIPINHERIT,    //装备继承
    }

    /// <summary>
    /// TAB0 to TAB2 are 0 to 2.
    /// </summary>
    private enum ETAB_TYPE
    {
        TAB0 = 0,
        TAB1,
        TAB2
    }

    //处理器中锻造类型
    public enum EFORGING_TYPE
    {
        /// <summary>
        /// Values run from NONE = 0 to EQUIPINHERIT = 4.
        /// </summary>
        NONE = 0,
        UPGRADE,
        RECAST,
        EQUIPSKILL,
        EQUIPINHERIT
    }
}
