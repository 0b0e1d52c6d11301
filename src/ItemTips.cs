/*
 * Two tooltip singletons built on ItemTipsBase: ItemTips shows an item and, when the item reports
 * fight power growth and a different comparison item is found, puts an ItemTipsContrast panel
 * beside it. Clear and Close on ItemTips cascade to the contrast panel.
 */
using UnityEngine;

// 物品属性面板 & 当前武器面板
public class ItemTipsContrast : ItemTipsBase
{
    private static ItemTipsContrast self = null;
    public static ItemTipsContrast Inst()
    {
        if (self == null)
        {
            self = new ItemTipsContrast();
        }
        return self;
    }    
}

public class ItemTips : ItemTipsBase
{
    private static ItemTips self = null;
    public static ItemTips Inst()
    {
        if (self == null)
        {
            self = new ItemTips();
        }
        return self;
    }

    public override void ShowTips(CWare ware, SHOW_BUTTON_TYPE type = SHOW_BUTTON_TYPE.NULL, CWare contrastWare = null, SHOW_BUTTON_TYPE contrastType = SHOW_BUTTON_TYPE.NULL)
    {
        if (ware == null)
        {
            return;
        }
        PlaySound.Play(PlaySound.SoundType.Ui_OpenUI);
        if (ware.IsFightPowerGrow())
        {
            CWare compWare = null;
            // The comparison source depends on the caller: the fight-equipment panel's chosen
            // ware, the new-equipment box's current ware, or otherwise the item at the index
            // ShowNewEquipBox returns, where -1 means none.
            if(type != SHOW_BUTTON_TYPE.FIGHT && type != SHOW_BUTTON_TYPE.NewEquipBox)
            {
                int index = GameApi.ShowNewEquipBox(ware, true);
                if (index != -1)
                {
                    compWare = CUserItemData.Inst().GetFightPowerGrowItemByIndex((uint)index);
                }
            }
            else if(type == SHOW_BUTTON_TYPE.FIGHT)
            {
                compWare = CFightEquipment.Inst().GetChooseWare();
            }
            else if(type == SHOW_BUTTON_TYPE.NewEquipBox)
            {
                compWare = NewEquipBox.Inst().GetNowWare();
            }
            // Comparison needs a different instance and an item not being worn; the two panels
            // then list each other as contrast and sit at x 255 and -255.
            if (compWare != null && ware != null && compWare.m_iInstID != ware.m_iInstID && !ware.IsWear())
            {
                base.ShowTips(ware, type, compWare, SHOW_BUTTON_TYPE.CONTRASTL);
                ItemTipsContrast.Inst().ShowTips(compWare, type, ware, SHOW_BUTTON_TYPE.CONTRASTR);
                SetPosition(new Vector2(255, 0));
                ItemTipsContrast.Inst().SetPosition(new Vector2(-255, 0));
            }
            else
            {
                // Otherwise a single panel is shown at the origin.
                base.ShowTips(ware, type);
                SetPosition(new Vector2(0, 0));
            }
        }
        else
        {
            base.ShowTips(ware, type);
            SetPosition(new Vector2(0, 0));
        }
    }

    public override void Clear()
    {
        base.Clear();
        ItemTipsContrast.Inst().Clear();
    }

    public override void Close()
    {
        base.Close();
        ItemTipsContrast.Inst().Close();
    }
}
