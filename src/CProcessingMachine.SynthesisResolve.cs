/*
 * Drives three parts of the processing machine UI: forging reset helpers, synthesis (crafting an
 * item from a formula's materials) and resolve (breaking down equipment). Synthesis flows from a
 * tab choice into a paged formula list, then into a detail view where the player picks a count.
 * The make button checks money, EnterMake starts the effect and locks the controls, and
 * Synthesis_SendMsg builds the compose packet. Resolve takes either the single ware held in
 * _resolveWare or equipment gathered by quality into ResolveWaitWareList, and Resolve_SendMsg
 * sends that list. The IsSendMsg, IsPlayEffect and IsShowMsgBox flags block repeat actions until
 * the matching reset methods clear them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;


public partial class CProcessingMachine : CUIObject
{
	/// <summary>
	/// Empties every recast material slot and hides the recast one-key button, leaving the recast
	/// view with no selection.
	/// </summary>
	private void Forging_ClearRecastData()
	{
		foreach (CProcessingMachine.DataButtonInfo current in this.g_forgingRecastDataList)
		{
			current.Clear();
		}
		this.ProcessingMachine_ForgingRecastAKey.gameObject.SetActive(false);
	}

	/// <summary>
	/// Returns the upgrade view to its idle state, making the one-key button interactable again and
	/// dropping both in-flight flags so a new upgrade can start. Forging_ClearUpgradeData runs last
	/// and hides the one-key button's object, so the button ends up enabled but not visible.
	/// </summary>
	private void Forging_UpgradeReset()
	{
		CUiApi.SetButonInteractable(this.ProcessingMachine_ForgingUpgradeAKey, true);
		this.Forging_UpgradeIsSendMsg = false;
		this.Forging_UpgradeIsPlayEffect = false;
		this.ProcessingMachine_ForgingUpgradeLevelMaxImage.gameObject.SetActive(false);
		this.Forging_ClearUpgradeNextProperty();
		this.Forging_ClearUpgradeData();
	}

	/// <summary>
	/// Hides and blanks every next-level property line so values from a previous item are not left
	/// on screen.
	/// </summary>
	private void Forging_ClearUpgradeNextProperty()
	{
		foreach (Text text in this.g_forgingUpgradeNextPropertyList)
		{
			text.gameObject.SetActive(false);
			text.text = string.Empty;
		}
	}

	/// <summary>
	/// Same pattern as the recast clear, applied to the upgrade slots and the upgrade one-key
	/// button.
	/// </summary>
	private void Forging_ClearUpgradeData()
	{
		foreach (CProcessingMachine.DataButtonInfo current in this.g_forgingUpgradeDataList)
		{
			current.Clear();
		}
		this.ProcessingMachine_ForgingUpgradeAKey.gameObject.SetActive(false);
	}

	private void Synthesis_Open()
	{
		// Turning all three tabs off first makes switching Tab0 on a real change, so Unity's
		// Toggle raises its value-changed event and the list is rebuilt even when Tab0 was already
		// on.
		this.ProcessingMachine_SynthesisTab0.isOn = false;
		this.ProcessingMachine_SynthesisTab1.isOn = false;
		this.ProcessingMachine_SynthesisTab2.isOn = false;
		this.ProcessingMachine_SynthesisTab0.isOn = true;
		this.ProcessingMachine_Synthesis.SetActive(true);
		this.ProcessingMachine_SynthesisMainPanelBK.gameObject.SetActive(true);
		// Registers Animation as the slide callback for this rectangle; Synthesis_Close later
		// passes the same method to QuitSlideResponse.
		GameApi.SetSlideResponse(new Rect(128f, 120f, 562f, 458f), false,
			new CUserControl.SlideResponseFunc(this.Animation));
	}

	/// <summary>
	/// Slide callback: true moves one page forward and false moves one page back. The guard stops
	/// page changes while this UI or the synthesis panel is not shown.
	/// </summary>
	private void Animation(bool b)
	{
		if (!base.IsVisible() || !this.ProcessingMachine_Synthesis.activeSelf)
		{
			return;
		}
		if (b)
		{
			this.Synthesis_ButtonPageClick(1);
		}
		else
		{
			this.Synthesis_ButtonPageClick(-1);
		}
	}

	/// <summary>
	/// Only the toggle being turned on acts; the one turned off in the same switch is ignored.
	/// Choosing a tab resets the list to page 1 before rebuilding it.
	/// </summary>
	private void Synthesis_TabOnValueChanged(CProcessingMachine.ETAB_TYPE type, Toggle to)
	{
		if (to.isOn)
		{
			PlaySound.Play(PlaySound.SoundType.Ui_changeLabel);
			this.m_type = type;
			this.m_iSynthesisNowPage = 1;
			// Later siblings draw on top in Unity UI, so the chosen tab's parent moves last. For
			// either outer tab, the opposite outer tab is pushed to the back, while TAB1 leaves
			// the other tabs' order unchanged.
			to.transform.parent.SetAsLastSibling();
			if (type == CProcessingMachine.ETAB_TYPE.TAB0)
			{
				this.ProcessingMachine_SynthesisTab2.transform.parent.SetAsFirstSibling();
			}
			else if (type == CProcessingMachine.ETAB_TYPE.TAB2)
			{
				this.ProcessingMachine_SynthesisTab0.transform.parent.SetAsFirstSibling();
			}
			this.Synthesis_SetContent();
		}
	}

	/// <summary>
	/// Maps the current tab to a formula type and records the matching LastOpenTab as a side
	/// effect. A tab value outside the three cases returns null, which Synthesis_SetContent treats
	/// like an empty list.
	/// </summary>
	private List<FormulaInfo> Synthesis_GetFormulaList()
	{
		List<FormulaInfo> result = new List<FormulaInfo>();
		switch (this.m_type)
		{
		case CProcessingMachine.ETAB_TYPE.TAB0:
			result = GameGlobal.g_userData.GetFormulaByTypeSort(GameDefine.FORMULA_TYPE.FORMULA_MAKE);
			this.LastOpenTab = CProcessingMachine.EPROCESSING_MACHINE.SYNTHESIS;
			break;
		case CProcessingMachine.ETAB_TYPE.TAB1:
			result = GameGlobal.g_userData.GetFormulaByTypeSort(GameDefine.FORMULA_TYPE.FORMULA_CHANGE_EQUIP);
			this.LastOpenTab = CProcessingMachine.EPROCESSING_MACHINE.SYNTHESIS_EQUIP;
			break;
		case CProcessingMachine.ETAB_TYPE.TAB2:
			result = GameGlobal.g_userData.GetFormulaByTypeSort(GameDefine.FORMULA_TYPE.FORMULA_CHANGE_DATA);
			this.LastOpenTab = CProcessingMachine.EPROCESSING_MACHINE.SYNTHESIS_DATA;
			break;
		default:
			return null;
		}
		return result;
	}

	/// <summary>
	/// Moves the page by p and ignores any step that would land below 1 or above
	/// m_iSynthesisMaxPage; the sound plays even when the step is refused. Example: on page 3 of 3,
	/// p = 1 gives 4 &gt; 3, so nothing changes.
	/// </summary>
	private void Synthesis_ButtonPageClick(int p)
	{
		PlaySound.Play(PlaySound.SoundType.Ui_page);
		if (this.m_iSynthesisNowPage + p < 1 ||
		    this.m_iSynthesisNowPage + p > this.m_iSynthesisMaxPage)
		{
			return;
		}
		this.m_iSynthesisNowPage += p;
		this.Synthesis_SetButtonPageState();
		this.Synthesis_SetContent();
	}

	/// <summary>
	/// Page-up is off at page 1 or below, and page-down is off only when the current page equals
	/// the max. After Synthesis_Reset both values are 0, so both buttons end up disabled and
	/// grayed.
	/// </summary>
	private void Synthesis_SetButtonPageState()
	{
		if (this.m_iSynthesisNowPage <= 1)
		{
			this.ProcessingMachine_SynthesisButtonPageUp.interactable = false;
			CUiShader.Inst().SetGray(this.ProcessingMachine_SynthesisButtonPageUpImage);
		}
		else
		{
			this.ProcessingMachine_SynthesisButtonPageUp.interactable = true;
			CUiShader.Inst().SetUnGray(this.ProcessingMachine_SynthesisButtonPageUpImage);
		}
		if (this.m_iSynthesisNowPage == this.m_iSynthesisMaxPage)
		{
			this.ProcessingMachine_SynthesisButtonPageDown.interactable = false;
			CUiShader.Inst().SetGray(this.ProcessingMachine_SynthesisButtonPageDownImage);
		}
		else
		{
			this.ProcessingMachine_SynthesisButtonPageDown.interactable = true;
			CUiShader.Inst().SetUnGray(this.ProcessingMachine_SynthesisButtonPageDownImage);
		}
	}

	/// <summary>
	/// Rebuilds the visible formula page: it clears the buttons, fetches the current tab's list and
	/// shows the empty tip when there is nothing to list. The max page is recomputed from the list
	/// size on every rebuild, before the page buttons are updated.
	/// </summary>
	private void Synthesis_SetContent()
	{
		this.Synthesis_ClearSynthesisFormula();
		List<FormulaInfo> list = this.Synthesis_GetFormulaList();
		if (list == null || list.Count == 0)
		{
			this.ProcessingMachine_SynthesisContentTips.gameObject.SetActive(true);
			return;
		}
		this.ProcessingMachine_SynthesisContentTips.gameObject.SetActive(false);
		// Integer ceiling division. With a page size of 6, 13 formulas give (13 - 1) / 6 + 1 = 3
		// pages, and 12 formulas give 11 / 6 + 1 = 2.
		this.m_iSynthesisMaxPage = (list.Count - 1) / SYNTHESIS_FORMULA_SUM + 1;
		this.Synthesis_SetButtonPageState();
		int showSum = SYNTHESIS_FORMULA_SUM;
		// A short last page shows only the remainder. With 13 formulas, page 3 and a page size of
		// 6, 13 < 18, so showSum = 13 - 2 * 6 = 1.
		if (list.Count < this.m_iSynthesisNowPage * SYNTHESIS_FORMULA_SUM)
		{
			showSum = list.Count - (this.m_iSynthesisNowPage - 1) * SYNTHESIS_FORMULA_SUM;
		}
		for (int i = 0; i < showSum; i++)
		{
			FormulaInfo formulaInfo = list[(this.m_iSynthesisNowPage - 1) * SYNTHESIS_FORMULA_SUM + i];
			// A formula without a ware leaves its slot cleared. A ware that fails to build returns
			// at once, so the later slots stay empty and the selection is not restored.
			if (formulaInfo._ware != null)
			{
				CWare cWare = CUserItemData.Inst().InitWare(formulaInfo._ware.m_iItemID, 1);
				if (cWare == null || cWare.template == null)
				{
					Debug.Log("创建物品失败");
					return;
				}
				else
				{
					string sText = formulaInfo._name;
					// Items with a fight-power growth template get a prefix built from system text
					// 1164, formatted with the level they need.
					if (cWare.IsFightPowerGrow())
					{
						string systemTextByKey = DataManager.Inst()
							.GetSystemTextByKey(1164, string.Empty);
						sText = "(" +
						        string.Format(systemTextByKey, cWare.fpgTmp.needLvl) +
						        ") " + sText;
					}
					int makeSum = GameApi.CalcFormulaMakeSum(formulaInfo._id);
					// isEnough only records whether at least one unit can be made now; it is
					// handed to the button as a yes/no flag.
					bool isEnough = makeSum > 0;
					List<CProcessingMachine.TextButtonInfo> buttonList =
						new List<CProcessingMachine.TextButtonInfo>();
					// Every non-null formula button is gathered, and each entry receives this
					// whole set of sibling buttons.
					foreach (CProcessingMachine.SynthesisTextButtonInfo current in this.g_synthesisFormulaList)
					{
						if (current != null)
						{
							buttonList.Add(current);
						}
					}
					// Slot i gets this formula together with Synthesis_FormulaOpen as its
					// callback, and the colour follows the ware's quality.
					this.g_synthesisFormulaList[i].SetContent(formulaInfo, sText, isEnough, buttonList,
						new Action<object>(this.Synthesis_FormulaOpen));
					this.g_synthesisFormulaList[i]
						.SetShowTextColor(GameApi.GetWareQualityColor(cWare.template.m_iQuality));
				}
			}
		}
		this.Synthesis_SetFormulaListSelect();
	}

	/// <summary>
	/// After a page rebuild, this re-highlights the button whose stored FormulaInfo has the same id
	/// as the open formula, stopping at the first match. Nothing is selected while _ware is still
	/// null, as it is after Synthesis_FormulaReset.
	/// </summary>
	public void Synthesis_SetFormulaListSelect()
	{
		if (this._SynthesisFormulaWare != null && this._SynthesisFormulaWare._ware != null)
		{
			foreach (CProcessingMachine.SynthesisTextButtonInfo current in this.g_synthesisFormulaList)
			{
				object obj = current.Obj;
				if (obj != null)
				{
					FormulaInfo formulaInfo = obj as FormulaInfo;
					if (formulaInfo != null && formulaInfo._id == this._SynthesisFormulaWare._id)
					{
						current.Select(true);
						break;
					}
				}
			}
		}
	}

	/// <summary>
	/// Opening a formula starts the count at 1. Synthesis_FormulaSetContent then fills _ware and
	/// the detail view, and only after that are the detail panel and its backdrop shown.
	/// </summary>
	private void Synthesis_FormulaOpen(object obj)
	{
		FormulaInfo formulaInfo = obj as FormulaInfo;
		if (formulaInfo == null)
		{
			Debug.Log("转换到FormulaData失败");
		}
		else
		{
			this._SynthesisFormulaWare._id = formulaInfo._id;
			this.m_iSynthesisFormulaNowWare = 1;
			this.Synthesis_FormulaSetContent();
			this.ProcessingMachine_SynthesisDerailed.SetActive(true);
			this.ProcessingMachine_SynthesisDerailedBK.gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// Sets the current page to the one holding the formula whose ware has item id tempID; 0 means
	/// no target. Example with a page size of 6: a match at index 7 gives 7 / 6 + 1 = page 2.
	/// </summary>
	private void Synthesis_FormulaSetPageByTempID(int tempID)
	{
		if (tempID == 0)
		{
			return;
		}
		int index = 0;
		List<FormulaInfo> list = this.Synthesis_GetFormulaList();
		foreach (FormulaInfo current in list)
		{
			if (current._ware.m_iItemID == tempID)
			{
				break;
			}
			index++;
		}
		this.m_iSynthesisNowPage = index / SYNTHESIS_FORMULA_SUM + 1;
	}

	/// <summary>
	/// Jumps the list to the page of tempID, rebuilds it and triggers the matching button as if it
	/// were clicked. When no button on that page carries the id, the player gets a prompt instead.
	/// </summary>
	private void Synthesis_FormulaOpenByTempID(int tempID)
	{
		if (tempID == 0)
		{
			return;
		}
		this.Synthesis_FormulaSetPageByTempID(tempID);
		this.Synthesis_SetContent();
		bool found = false;
		foreach (CProcessingMachine.SynthesisTextButtonInfo current in this.g_synthesisFormulaList)
		{
			if (current.GetItemID() == tempID)
			{
				current.ButtonClicked();
				found = true;
				break;
			}
		}
		if (!found)
		{
			CSystemPrompt.Inst()
				.ShowPrompt(CSystemPrompt.EPROMPT_TYPE.PROMPT_TYPE_UI,
					PingyingToChinese.GetTipsStr("meiyouzhizuopeifang"),
					default(Color));
			Debug.Log("想要直接打开的物品不存在制作配方");
		}
	}

	/// <summary>
	/// Steps the make count by s within 1 to 999, with the count text refreshed first when no
	/// formula is open. The range check ignores m_iSynthesisFormulaMaxWare; a count above what the
	/// materials allow is handled by Synthesis_FormulaSetContent, which disables the make button.
	/// </summary>
	private void Synthesis_ButtonAddOrCutClick(int s)
	{
		PlaySound.Play(PlaySound.SoundType.Ui_common2);
		if (this.m_iSynthesisFormulaNowWare == 0 && this.m_iSynthesisFormulaMaxWare == 0)
		{
			this.Synthesis_SetSynthesisCountText();
		}
		if (this.m_iSynthesisFormulaNowWare + s < 1 ||
		    this.m_iSynthesisFormulaNowWare + s > 999)
		{
			return;
		}
		this.m_iSynthesisFormulaNowWare += s;
		this.Synthesis_FormulaSetContent();
	}

	/// <summary>
	/// Shows the count as current/max, for example "3/6".
	/// </summary>
	private void Synthesis_SetSynthesisCountText()
	{
		this.ProcessingMachine_SynthesisCountText.text = this.m_iSynthesisFormulaNowWare + "/" +
		                                                 this.m_iSynthesisFormulaMaxWare;
	}

	/// <summary>
	/// Fills the formula detail view from the formula table: name, icon, quality frame, material
	/// slots, gold cost and make button state. It also stores the built ware in
	/// _SynthesisFormulaWare, which the make paths check.
	/// </summary>
	private void Synthesis_FormulaSetContent()
	{
		FormulaData formulaData =
			DataManager.Inst().GetFormulaData(this._SynthesisFormulaWare._id);
		if (formulaData == null)
		{
			Debug.Log("获取配方数据失败");
		}
		else
		{
			this.ProcessingMachine_SynthesisFormulaName.text = formulaData._name;
			CWare cWare = CUserItemData.Inst().InitWare(formulaData._templateId, 1);
			if (cWare == null || cWare.template == null)
			{
				Debug.Log("创建物品失败");
			}
			else
			{
				this._SynthesisFormulaWare._ware = cWare;
				this._SynthesisFormulaWare._id = formulaData._id;
				if (cWare.icoTexture == null)
				{
					Debug.Log("获取物品图片错误");
				}
				else
				{
					if (cWare.icoTexture == null)
					{
						this.ProcessingMachine_SynthesisWareIcon.gameObject
							.SetActive(false);
					}
					else
					{
						this.ProcessingMachine_SynthesisWareIconImage.sprite = cWare.icoTexture;
						this.ProcessingMachine_SynthesisWareIcon.gameObject
							.SetActive(true);
					}
					Sprite sprite = GameGlobal.g_res.Load_ItemQualityIcon(cWare.template.m_iQuality);
					if (sprite == null)
					{
						this.ProcessingMachine_SynthesisWareQuality.gameObject
							.SetActive(false);
					}
					else
					{
						this.ProcessingMachine_SynthesisWareQuality.sprite = sprite;
						this.ProcessingMachine_SynthesisWareQuality.gameObject
							.SetActive(true);
					}
					this.Synthesis_ClearSynthesisFormulaData();
					int dataIndex = 0;
					// The makeable maximum starts at the 999 cap and drops to the smallest
					// per-material quotient. Example: material A needs 4 with 25 owned, giving 6;
					// material B needs 2 with 3 owned, giving 1; so the max is 1.
					this.m_iSynthesisFormulaMaxWare = 999;
					using (Dictionary<int, int>.Enumerator enumerator =
						formulaData._dataList.GetEnumerator())
					{
						while (enumerator.MoveNext())
						{
							KeyValuePair<int, int> current = enumerator.Current;
							int allWareSum = CUserItemData.Inst()
								.GetAllWareSum(current.Key, false);
							// Integer division drops owned stock that does not cover one more full
							// unit.
							int makeSum = allWareSum / current.Value;
							if (this.m_iSynthesisFormulaMaxWare > 999)
							{
								this.m_iSynthesisFormulaMaxWare = 999;
							}
							if (this.m_iSynthesisFormulaMaxWare > makeSum)
							{
								this.m_iSynthesisFormulaMaxWare = makeSum;
							}
							// With no count chosen yet, each slot shows the single-unit amount;
							// otherwise it shows the amount times the count. Slots fill in the
							// dictionary's enumeration order.
							if (this.m_iSynthesisFormulaNowWare == 0)
							{
								this.g_synthesisFormulaDataList[dataIndex].SetContent(current.Key,
									current.Value);
							}
							else
							{
								this.g_synthesisFormulaDataList[dataIndex].SetContent(current.Key,
									current.Value * this.m_iSynthesisFormulaNowWare);
							}
							dataIndex++;
						}
					}
					long gameMoney = GameGlobal.g_userData.GetGameMoney();
					uint goldCost = 0u;
					// Cost follows the same rule as the materials: one unit's _rmb when the count
					// is 0, otherwise _rmb times the count, cast to uint.
					if (this.m_iSynthesisFormulaNowWare <= 0)
					{
						goldCost = formulaData._rmb;
					}
					else
					{
						goldCost = (uint) (formulaData._rmb * this.m_iSynthesisFormulaNowWare);
					}
					// The cost turns red when the player's game money is below it. The make flow
					// checks money again through GameApi.IsGameMoneyEnough.
					if (gameMoney >= goldCost)
					{
						this.ProcessingMachine_SynthesisConsumeGold.text =
							DataManager.Inst().GetSystemTextByKey(201, string.Empty) +
							": " + goldCost;
					}
					else
					{
						this.ProcessingMachine_SynthesisConsumeGold.text =
							DataManager.Inst().GetSystemTextByKey(201, string.Empty) +
							": <color=red>" + goldCost + "</color>";
					}
					// Slots past the formula's material count are reset to item 0 and amount 0, so
					// a shorter formula does not show leftovers.
					for (int i = dataIndex; i < this.g_synthesisFormulaDataList.Count; i++)
					{
						this.g_synthesisFormulaDataList[i].SetContent(0, 0);
					}
					// Making is blocked when the materials cover no unit or when the chosen count
					// exceeds the max; otherwise a count of 0 is raised to 1. The raise comes
					// after the material and cost text were built, and those already show
					// single-unit values for 0, so they still match.
					if (this.m_iSynthesisFormulaMaxWare == 0 ||
					    this.m_iSynthesisFormulaNowWare > this.m_iSynthesisFormulaMaxWare)
					{
						this.ProcessingMachine_SynthesisButtonMake.interactable = false;
						CUiShader.Inst()
							.SetGray(this.ProcessingMachine_SynthesisButtonMakeImage);
						this.ProcessingMachine_SynthesisTips.gameObject.SetActive(true);
					}
					else
					{
						if (this.m_iSynthesisFormulaNowWare == 0)
						{
							this.m_iSynthesisFormulaNowWare = 1;
						}
						this.ProcessingMachine_SynthesisButtonMake.interactable = true;
						CUiShader.Inst()
							.SetUnGray(this.ProcessingMachine_SynthesisButtonMakeImage);
						this.ProcessingMachine_SynthesisTips.gameObject.SetActive(false);
					}
					this.Synthesis_SetSynthesisCountText();
				}
			}
		}
	}

	/// <summary>
	/// First step of making. It refuses while a compose request is out and validates the open
	/// formula and the count. It then asks GameApi.IsGameMoneyEnough about the total gold cost,
	/// with EnterMake as the answer callback.
	/// </summary>
	public void Synthesis_ButtonMakeClick()
	{
		if (this.Synthesis_IsSendMsg)
		{
			return;
		}
		if (this._SynthesisFormulaWare == null || this._SynthesisFormulaWare._ware == null)
		{
			Debug.Log("当前制作物品为空");
		}
		else
		{
			if (this.m_iSynthesisFormulaNowWare < 1)
			{
				Debug.Log("当前制作物品数量小于1");
			}
			else
			{
				FormulaData formulaData =
					DataManager.Inst().GetFormulaData(this._SynthesisFormulaWare._id);
				if (formulaData == null)
				{
					Debug.Log("获取配方数据失败");
				}
				else
				{
					uint rmb = (uint) (formulaData._rmb * this.m_iSynthesisFormulaNowWare);
					GameApi.IsGameMoneyEnough(rmb, new MoneyEnoughMsgBox.MsgBoxBack(this.EnterMake));
				}
			}
		}
	}

	/// <summary>
	/// Money-check callback. On any answer but cancel, it creates the make effect once (only while
	/// the effect holder has no children), plays it with an effect on each material slot and locks
	/// the one-key, add and cut buttons. Sending is left to Synthesis_SendMsg, and
	/// Synthesis_FormulaReset unlocks the buttons.
	/// </summary>
	public void EnterMake(MoneyEnoughMsgBox._Mark mark)
	{
		if (mark == MoneyEnoughMsgBox._Mark._Cancel)
		{
			return;
		}
		if (this.ProcessingMachine_SynthesisWareEffect.transform.childCount == 0)
		{
			CUiApi.AddMakeEffect(this.ProcessingMachine_SynthesisWareEffect);
		}
		FormulaData formulaData =
			DataManager.Inst().GetFormulaData(this._SynthesisFormulaWare._id);
		if (formulaData == null)
		{
			Debug.Log("获取配方数据失败");
		}
		else
		{
			this.ProcessingMachine_SynthesisWareEffect.SetActive(true);
			for (int i = 0; i < formulaData._dataList.Count; i++)
			{
				this.g_synthesisFormulaDataList[i].ShowEffect();
			}
			this.Synthesis_IsPlayEffect = true;
			CUiApi.SetButonInteractable(this.ProcessingMachine_SynthesisAKey, false);
			CUiApi.SetButonInteractable(this.ProcessingMachine_SynthesisButtonAdd, false);
			CUiApi.SetButonInteractable(this.ProcessingMachine_SynthesisButtonCut, false);
		}
	}

	/// <summary>
	/// Builds a map from material item id to the needed amount, scaled by the count when one is
	/// chosen, and opens the one-key reserve window in Compose mode with it. Unlike making, a count
	/// of 0 is accepted and treated as one unit.
	/// </summary>
	private void Synthesis_AKeyClick()
	{
		if (this.Synthesis_IsSendMsg)
		{
			return;
		}
		if (this._SynthesisFormulaWare == null || this._SynthesisFormulaWare._ware == null)
		{
			Debug.Log("当前制作物品为空");
		}
		else
		{
			FormulaData formulaData =
				DataManager.Inst().GetFormulaData(this._SynthesisFormulaWare._id);
			if (formulaData == null)
			{
				Debug.Log("获取配方数据失败");
			}
			else
			{
				Dictionary<int, int> dictionary = new Dictionary<int, int>();
				if (this.m_iSynthesisFormulaNowWare == 0)
				{
					foreach (KeyValuePair<int, int> current in formulaData._dataList)
					{
						dictionary.Add(current.Key, current.Value);
					}
				}
				else
				{
					foreach (KeyValuePair<int, int> current in formulaData._dataList)
					{
						dictionary.Add(current.Key, current.Value * this.m_iSynthesisFormulaNowWare);
					}
				}
				CAKeyReserve.Inst().Open(dictionary, CAKeyReserve.EOpenType.Compose);
			}
		}
	}

	/// <summary>
	/// Sends the compose request. After the command, the packet holds the user id, formula id,
	/// count and the number of materials as a byte. Then, for each material, comes a byte with the
	/// number of instance ids, followed by those ids.
	/// </summary>
	public void Synthesis_SendMsg()
	{
		if (this.Synthesis_IsSendMsg)
		{
			return;
		}
		if (this._SynthesisFormulaWare == null)
		{
			Debug.Log("当前制作物品为空");
		}
		else
		{
			if (this._SynthesisFormulaWare._ware == null)
			{
				Debug.Log("当前制作物品为空");
			}
			else
			{
				if (this.m_iSynthesisFormulaNowWare < 1)
				{
					Debug.Log("当前制作物品数量小于1");
				}
				else
				{
					FormulaData formulaData =
						DataManager.Inst().GetFormulaData(this._SynthesisFormulaWare._id);
					if (formulaData == null)
					{
						Debug.Log("获取配方数据失败");
					}
					else
					{
						MsgPacket msgPacket = new MsgPacket();
						msgPacket.SetCmd(PUBLIC_AGREEMENT.CS_CLIENT_TO_WROLD_COMPOSE);
						msgPacket.Push('I', GameGlobal.g_userData._userID);
						msgPacket.Push('i', this._SynthesisFormulaWare._id);
						msgPacket.Push('i', this.m_iSynthesisFormulaNowWare);
						msgPacket.Push('B', (byte) formulaData._dataList.Count);
						using (Dictionary<int, int>.Enumerator enumerator =
							formulaData._dataList.GetEnumerator())
						{
							while (enumerator.MoveNext())
							{
								KeyValuePair<int, int> current = enumerator.Current;
								// Stock is checked again per material right before packing. The
								// first shortage stops the effect on the ware and on every
								// material slot and returns, so the partly built packet is never
								// sent.
								if (current.Value * this.m_iSynthesisFormulaNowWare >
								    CUserItemData.Inst().GetAllWareSum(current.Key, true))
								{
									Debug.Log("材料数量不足,templastID:" + current.Key);
									this.Synthesis_IsPlayEffect = false;
									this.ProcessingMachine_SynthesisWareEffect.SetActive(false);
									for (int i = 0; i < formulaData._dataList.Count; i++)
									{
										this.g_synthesisFormulaDataList[i].CloseEffect();
									}
									return;
								}
								// CalcUseWareInstID chooses which owned instances cover the scaled
								// amount; the packet carries those instance ids, not the amount.
								int[] instIDs = CUserItemData.Inst().CalcUseWareInstID(current.Key,
									current.Value * this.m_iSynthesisFormulaNowWare);
								msgPacket.Push('B', (byte) instIDs.Length);
								foreach (int instID in instIDs)
								{
									msgPacket.Push('i', instID);
								}
							}
						}
						GameGlobal.SendMsg(msgPacket);
						// Set only after a send; it blocks every synthesis make path until
						// Synthesis_FormulaReset clears it.
						this.Synthesis_IsSendMsg = true;
					}
				}
			}
		}
	}

	/// <summary>
	/// Ignored when the panel is already hidden. Otherwise it hides the panel, clears the detail
	/// and list state and withdraws the Animation slide callback registered by Synthesis_Open.
	/// </summary>
	private void Synthesis_Close()
	{
		if (!this.ProcessingMachine_Synthesis.activeSelf)
		{
			return;
		}
		this.ProcessingMachine_Synthesis.SetActive(false);
		this.Synthesis_FormulaClose();
		this.Synthesis_Reset();
		GameApi.QuitSlideResponse(new CUserControl.SlideResponseFunc(this.Animation));
	}

	private void Synthesis_FormulaClose()
	{
		this.ProcessingMachine_SynthesisDerailed.SetActive(false);
		this.Synthesis_FormulaReset();
	}

	/// <summary>
	/// Returns to tab 0 with page and max page set to 0, which leaves both page buttons disabled,
	/// then clears the list and the formula detail.
	/// </summary>
	private void Synthesis_Reset()
	{
		this.m_type = CProcessingMachine.ETAB_TYPE.TAB0;
		this.m_iSynthesisNowPage = 0;
		this.m_iSynthesisMaxPage = 0;
		this.Synthesis_SetButtonPageState();
		this.Synthesis_ClearSynthesisFormula();
		this.Synthesis_FormulaReset();
	}

	/// <summary>
	/// Replaces _SynthesisFormulaWare with a fresh SynthesisFormulaInfo, so later checks of _ware
	/// see null. It also zeroes both counts, clears the send and effect flags and unlocks the
	/// buttons that EnterMake locked.
	/// </summary>
	private void Synthesis_FormulaReset()
	{
		this._SynthesisFormulaWare = new CProcessingMachine.SynthesisFormulaInfo();
		this.m_iSynthesisFormulaNowWare = 0;
		this.m_iSynthesisFormulaMaxWare = 0;
		this.Synthesis_IsSendMsg = false;
		this.Synthesis_IsPlayEffect = false;
		CUiApi.SetButonInteractable(this.ProcessingMachine_SynthesisAKey, true);
		CUiApi.SetButonInteractable(this.ProcessingMachine_SynthesisButtonAdd, true);
		CUiApi.SetButonInteractable(this.ProcessingMachine_SynthesisButtonCut, true);
		this.ProcessingMachine_SynthesisWareEffect.SetActive(false);
		this.ProcessingMachine_SynthesisWareIcon.gameObject.SetActive(false);
		this.ProcessingMachine_SynthesisDerailed.SetActive(false);
		this.ProcessingMachine_SynthesisTips.gameObject.SetActive(false);
		this.Synthesis_ClearSynthesisFormulaData();
	}

	/// <summary>
	/// Full reset of both the list state and the formula detail state.
	/// </summary>
	private void Synthesis_Clear()
	{
		this.Synthesis_Reset();
		this.Synthesis_FormulaReset();
	}

	private void Synthesis_ClearSynthesisFormula()
	{
		foreach (CProcessingMachine.SynthesisTextButtonInfo current in this.g_synthesisFormulaList)
		{
			current.Clear();
		}
	}

	private void Synthesis_ClearSynthesisFormulaData()
	{
		foreach (CProcessingMachine.DataButtonInfo current in this.g_synthesisFormulaDataList)
		{
			current.Clear();
		}
	}

	/// <summary>
	/// Opens the resolve panel with the shared bag showing fight items. It shows the resolve rate
	/// as system text 537 followed by the user's breakdown percentage.
	/// </summary>
	private void Resolve_Open()
	{
		this.ProcessingMachine_Resolve.SetActive(true);
		CommonBag.Inst()
			.Show(GameDefine.EITEM_TYPE.ITEM_TYPE_FIGHT, false, 9, 6, 0);
		this.ProcessingMachine_ResolveRate.text =
			DataManager.Inst().GetSystemTextByKey(537, string.Empty) + ": " +
			GameGlobal.g_userData.GetBreakDown() + "%";
		this.ProcessingMachine_ResolveBK.gameObject.SetActive(true);
		this.ProcessingMachine_ResolveTips.gameObject.SetActive(true);
	}

	/// <summary>
	/// Both modes are ignored while a resolve request is out or a resolve has been confirmed.
	/// One-key mode only opens the quality-choice panel, and only when the fetched ware list is
	/// non-empty; otherwise system text 521 is prompted.
	/// </summary>
	public void Resolve_ButtonResolveClick(bool isAKey = false)
	{
		if (this.Resolve_IsSendMsg || this.Resolve_IsShowMsgBox)
		{
			return;
		}
		if (isAKey)
		{
			ArrayList wareList = CUserItemData.Inst()
				.GetWareList((int)GameDefine.ITEM_LOC_TYPE.ITEM_TYPE_USE, false, false, 9, 6, 0);
			if (wareList == null || wareList.Count == 0)
			{
				CSystemPrompt.Inst()
					.ShowPrompt(CSystemPrompt.EPROMPT_TYPE.PROMPT_TYPE_UI,
						DataManager.Inst().GetSystemTextByKey(521, string.Empty),
						default(Color));
			}
			else
			{
				this.ProcessingMachine_ResolveButtonAKeyResolvePanel.SetActive(true);
			}
		}
		else
		{
			if (this._resolveWare == null)
			{
				Debug.Log("当前分解物品为空");
			}
			else
			{
				if (!this._resolveWare.IsFightPowerGrow())
				{
					Debug.Log("当前物品无法分解");
				}
				else
				{
					if (this._resolveWare.template == null)
					{
						return;
					}
					// Items below quality 4 resolve at once. Quality 4 and above need the player
					// to confirm in a message box whose callback is Resolve_EnterResolve.
					if (this._resolveWare.template.m_iQuality < 4)
					{
						this.Resolve_EnterResolve(MsgBox._Mark._OK);
					}
					else
					{
						string wareName = this._resolveWare.template.m_sName;
						GameApi.GetColorToSixteenWithStr(
							GameApi.GetWareQualityColor(this._resolveWare.template.m_iQuality), wareName);
						MsgBox.Inst()
							.ShowMsgBox(string.Format(ChineseCharacter.GetSureResolve(), wareName),
								MsgBox._Mark._OK_Cancel,
								new MsgBox.MsgBoxBack(this.Resolve_EnterResolve));
					}
					// Resolve_EnterResolve only starts the effect, so filling the wait list with
					// just this ware afterwards still leaves it ready for Resolve_SendMsg, keyed
					// by instance id.
					this.ResolveWaitWareList.Clear();
					this.ResolveWaitWareList.Add(this._resolveWare.m_iInstID, this._resolveWare);
				}
			}
		}
	}

	/// <summary>
	/// Needs at least one quality toggle on, otherwise prompts system text 1055. Qualities are
	/// gathered from white up to purple into a cleared wait list, and once the cap is hit later
	/// toggles are skipped. An empty result prompts 1056. Hitting the cap prompts 1224 with
	/// RESOLVE_EQUIP_MAX but still sends the wares already gathered, then closes the panel.
	/// </summary>
	private void Resolve_AKeyEnterResolve()
	{
		if (!this.ProcessingMachine_ResolveButtonAKeyResolveToggle0.isOn &&
		    !this.ProcessingMachine_ResolveButtonAKeyResolveToggle1.isOn &&
		    !this.ProcessingMachine_ResolveButtonAKeyResolveToggle2.isOn &&
		    !this.ProcessingMachine_ResolveButtonAKeyResolveToggle3.isOn)
		{
			CSystemPrompt.Inst()
				.ShowPrompt(CSystemPrompt.EPROMPT_TYPE.PROMPT_TYPE_UI,
					DataManager.Inst().GetSystemTextByKey(1055, string.Empty), default(Color));
			return;
		}
		this.ResolveWaitWareList.Clear();
		bool isFull = false;
		if (this.ProcessingMachine_ResolveButtonAKeyResolveToggle0.isOn && !isFull)
		{
			isFull = this.AddWareListToResolveWaitWareList(
				CUserItemData.Inst()
					.GetEquipForQuality(GameDefine.EITEM_QUALITY_TYPE.ITEM_QUALITY_WHITE));
		}
		if (this.ProcessingMachine_ResolveButtonAKeyResolveToggle1.isOn && !isFull)
		{
			isFull = this.AddWareListToResolveWaitWareList(
				CUserItemData.Inst()
					.GetEquipForQuality(GameDefine.EITEM_QUALITY_TYPE.ITEM_QUALITY_GREEN));
		}
		if (this.ProcessingMachine_ResolveButtonAKeyResolveToggle2.isOn && !isFull)
		{
			isFull = this.AddWareListToResolveWaitWareList(
				CUserItemData.Inst()
					.GetEquipForQuality(GameDefine.EITEM_QUALITY_TYPE.ITEM_QUALITY_BLUE));
		}
		if (this.ProcessingMachine_ResolveButtonAKeyResolveToggle3.isOn && !isFull)
		{
			isFull = this.AddWareListToResolveWaitWareList(
				CUserItemData.Inst()
					.GetEquipForQuality(GameDefine.EITEM_QUALITY_TYPE.ITEM_QUALITY_PURPLE));
		}
		if (this.ResolveWaitWareList.Count == 0)
		{
			CSystemPrompt.Inst()
				.ShowPrompt(CSystemPrompt.EPROMPT_TYPE.PROMPT_TYPE_UI,
					DataManager.Inst().GetSystemTextByKey(1056, string.Empty), default(Color));
			return;
		}
		if (isFull)
		{
			CSystemPrompt.Inst()
				.ShowPrompt(CSystemPrompt.EPROMPT_TYPE.PROMPT_TYPE_UI,
					string.Format(DataManager.Inst().GetSystemTextByKey(1224, string.Empty),
						RESOLVE_EQUIP_MAX), default(Color));
		}
		this.Resolve_SendMsg();
		this.ProcessingMachine_ResolveButtonAKeyResolvePanel.SetActive(false);
	}

	/// <summary>
	/// Adds wares not already in the list, keyed by instance id; null input adds nothing and
	/// returns false. It returns true only when a new ware arrives while the list already holds
	/// RESOLVE_EQUIP_MAX. If the last ware fills the list exactly, it returns false, and the next
	/// quality then reports the cap on its first new ware.
	/// </summary>
	private bool AddWareListToResolveWaitWareList(List<CWare> wareList)
	{
		if (wareList == null)
		{
			return false;
		}
		foreach (CWare current in wareList)
		{
			if (!this.ResolveWaitWareList.ContainsKey(current.m_iInstID))
			{
				if (this.ResolveWaitWareList.Count >= RESOLVE_EQUIP_MAX)
				{
					return true;
				}
				this.ResolveWaitWareList.Add(current.m_iInstID, current);
			}
		}
		return false;
	}

	/// <summary>
	/// Runs for direct resolves and for the confirm box. Any non-cancel answer sets
	/// Resolve_IsShowMsgBox, even when no box was shown, and that blocks Resolve_ButtonResolveClick
	/// until Resolve_Reset clears it. The resolve effect is created once and played; sending is
	/// left to Resolve_SendMsg.
	/// </summary>
	private void Resolve_EnterResolve(MsgBox._Mark type)
	{
		if (type == MsgBox._Mark._Cancel)
		{
			return;
		}
		this.Resolve_IsShowMsgBox = true;
		if (this.Resolve_IsSendMsg)
		{
			return;
		}
		if (this._resolveWare == null)
		{
			Debug.Log("当前分解物品为空");
		}
		else
		{
			if (!this._resolveWare.IsFightPowerGrow())
			{
				Debug.Log("当前物品无法分解");
			}
			else
			{
				if (this.ProcessingMachine_ResolveWareEffect.transform.childCount == 0)
				{
					CUiApi.AddResolveEffect(this.ProcessingMachine_ResolveWareEffect);
				}
				this.ProcessingMachine_ResolveWareEffect.SetActive(true);
				this.Resolve_IsPlayEffect = true;
			}
		}
	}

	/// <summary>
	/// After the command, the packet holds the user id, the number of wares and then each ware's
	/// instance id in the dictionary's enumeration order. Resolve_IsSendMsg then blocks further
	/// sends.
	/// </summary>
	public void Resolve_SendMsg()
	{
		if (this.Resolve_IsSendMsg)
		{
			return;
		}
		if (this.ResolveWaitWareList.Count == 0)
		{
			Debug.Log("当前分解物品为空");
		}
		else
		{
			MsgPacket msgPacket = new MsgPacket();
			msgPacket.SetCmd(PUBLIC_AGREEMENT.CS_CLIENT_TO_WORLD_RESOLVE);
			msgPacket.Push('I', GameGlobal.g_userData._userID);
			msgPacket.Push('i', this.ResolveWaitWareList.Count);
			foreach (int i in this.ResolveWaitWareList.Keys)
			{
				msgPacket.Push('i', i);
			}
			GameGlobal.SendMsg(msgPacket);
			this.Resolve_IsSendMsg = true;
		}
	}

	/// <summary>
	/// Hides the panel, drops the pending wares, closes the shared bag and resets the view.
	/// </summary>
	private void Resolve_Close()
	{
		this.ProcessingMachine_Resolve.SetActive(false);
		this.ResolveWaitWareList.Clear();
		CommonBag.Inst().Close();
		this.Resolve_Reset();
	}

	/// <summary>
	/// Leaves the resolve button disabled and grayed and stops the effect. It also clears the
	/// confirm and effect flags and the chosen and result wares, and hides the one-key panel.
	/// </summary>
	private void Resolve_Reset()
	{
		this.ProcessingMachine_ResolveButtonResolve.interactable = false;
		CUiShader.Inst().SetGray(this.ProcessingMachine_ResolveButtonResolveImage);
		this.ProcessingMachine_ResolveWareEffect.SetActive(false);
		this.ProcessingMachine_ResolveTips.gameObject.SetActive(false);
		this.Resolve_IsShowMsgBox = false;
		this.Resolve_IsPlayEffect = false;
		this.Resolve_ClearNowWare();
		this.Resolve_ClearNowResultWare();
		this.ProcessingMachine_ResolveButtonAKeyResolvePanel.SetActive(false);
	}

	/// <summary>
	/// Hands the chosen ware back to the bag through ItemUnUsed before dropping the reference, then
	/// blanks its level, icon and quality.
	/// </summary>
	private void Resolve_ClearNowWare()
	{
		if (this._resolveWare != null)
		{
			CommonBag.Inst().ItemUnUsed(this._resolveWare);
			this._resolveWare = null;
		}
		this.ProcessingMachine_ResolveWareLvl.text = string.Empty;
		this.ProcessingMachine_ResolveWareIconImage.gameObject.SetActive(false);
		this.ProcessingMachine_ResolveWareQuality.gameObject.SetActive(false);
		this.ProcessingMachine_ResolveButtonResolve.interactable = false;
	}

	/// <summary>
	/// Clears every result slot.
	/// </summary>
	private void Resolve_ClearNowResultWare()
	{
		foreach (CProcessingMachine.ResolveResultDataInfo current in this.ResolveResultDataList)
		{
			current.Clear();
		}
	}
}
