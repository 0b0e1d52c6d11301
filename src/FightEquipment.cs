/*
 * Holds the UI control references for equipment bag slots, the equipment main slots and toggles,
 * with one small method that creates the equip marker lazily.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

class FightEquipBagItemObject
{
    public Button button;
    public Image image;
    public Image Quality;
    public GameObject EquipSign;
    public Text Level;
    public int m_iIndex;

    public void SetEquipSign(bool b)
    {
        // The equip marker child is created only the first time it is turned on, when the
        // container has no children; later calls only show or hide it.
        if (b && (EquipSign.transform.childCount == 0))
        {
            CUiApi.AddEquipSign(EquipSign);
        }
        EquipSign.SetActive(b);
    }
}

class FightEquipMainItemObject
{
    public Text NameText;
    public Text LevelText;
    public Image Quality;
    public Button button;
    public Image buttonImage;
    public Image light;

    /// <summary>
    /// Looks up the slot object by name under the given transform, then takes all its controls from
    /// that object. The button and buttonImage come from the same child, and the name label is set
    /// from the equipment type.
    /// </summary>
    public FightEquipMainItemObject(string name, int type,Transform transform)
    {
        GameObject go = CUiApi.FindGameObject(name, transform);
        NameText = CUiApi.FindText("FightEquipment_geziNameText", go.transform);
        LevelText = CUiApi.FindText("FightEquipment_gezilLevel", go.transform);
        Quality = CUiApi.FindImage("FightEquipment_geziQuality", go.transform);
        button = CUiApi.FindButton("FightEquipment_geziButton", go.transform);
        buttonImage = CUiApi.FindImage("FightEquipment_geziButton", go.transform);
        light = CUiApi.FindImage("FightEquipment_gezilight", go.transform);
        NameText.text = ChineseCharacter.GetEquipmentTypeNameByType(type);
    }
}

class ToggleButton
{
    public Toggle toggle;
    public Text text;
    public Animator animator;
}
