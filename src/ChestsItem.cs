/*
 * Groups one item slot's button, icon, quality image, name and count texts, and effect object.
 */
using UnityEngine.UI;
using UnityEngine;

public class ChestsItem
{
    public Button btn;
    //展示物品ico
    public Image ico;
    //展示物品品质图
    public Image qua;
    //物品名字
    public Text name;
    //物品数量
    public Text num;
    public CWare ware;
    //物品特效
    public GameObject eff;
}
