/*
 * Builds one daily-task row from the dailytask_item prefab. The constructor instantiates the
 * prefab, finds its child widgets by path, fills the fixed labels and wires two click handlers;
 * DailyTask fills in the task data afterwards. A click on the row moves a single highlight across
 * DailyTask's row list, and the go button passes the row's map and task IDs to DailyTask.GoTo.
 */
using UnityEngine;
using UnityEngine.UI;

public class DailyTaskItem
{
    public Button Item;
    public Image Select;
    public Image Icon;
    public Text Title;
    public Text Info;
    public Button ItemButton;
    public Text ItemButtonText;
    public Text RWJL;
    public Image EXPIcon;
    public Text EXPText;
    public Image RMBIcon;
    public Text RMBText;
    public Image GameMoneyIcon;
    public Text GameMoneyText;
    public Image Done;

    /// <summary>
    /// The constructor sets TaskID from its argument; MapID stays 0 until DailyTask writes it after
    /// construction.
    /// </summary>
    public int TaskID;
    public int MapID;

    /// <summary>
    /// Instantiated copy of the prefab, owned by this row and removed by Destroy.
    /// </summary>
    public GameObject go;

    public DailyTaskItem(int id)
    {
        TaskID = id;
        Object obj = new Object();
        obj = GameGlobal.g_res.Load_UIPerfab("dailytask_item");
        if (obj == null)
        {
            Debug.Log("加载 dailytask_item 失败");

        }

        go = (GameObject)MonoBehaviour.Instantiate(obj);
        if (go == null)
        {
            Debug.Log("加载perfab副本失败");
        }
        Transform tran = null;

        tran = go.transform;

        Item = tran.GetComponent<Button>();
        Select = CUiApi.FindImage("DailyTask_ItemSelect", Item.transform);
        Icon = CUiApi.FindImage("DailyTask_ItemImg", Item.transform);
        Title = CUiApi.FindText("DailyTask_ItemTitleBK/DailyTask_ItemTitle", Item.transform);
        Info = CUiApi.FindText("DailyTask_ItemInfo", Item.transform);
        ItemButton = CUiApi.FindButton("DailyTask_ItemButton", Item.transform);
        ItemButtonText = CUiApi.FindText("DailyTask_ItemButtonText", ItemButton.transform);
        RWJL = CUiApi.FindText("DailyTask_ItemRWJL", Item.transform);
        EXPIcon = CUiApi.FindImage("DailyTask_ItemExpIcon", Item.transform);
        EXPText = CUiApi.FindText("DailyTask_ItemExpText", EXPIcon.transform);
        RMBIcon = CUiApi.FindImage("DailyTask_ItemRMBIcon", Item.transform);
        RMBText = CUiApi.FindText("DailyTask_ItemRMBText", RMBIcon.transform);
        GameMoneyIcon = CUiApi.FindImage("DailyTask_ItemGameMoneyIcon", Item.transform);
        GameMoneyText = CUiApi.FindText("DailyTask_ItemGameMoneyText", GameMoneyIcon.transform);
        Done = CUiApi.FindImage("DailyTask_ItemDone", Item.transform);

        ItemButtonText.text = DataManager.Inst().GetSystemTextByKey(969, string.Empty);
        RWJL.text = PingyingToChinese.GetUiText("renwujiangli");

        // Turns off the highlight on every row in DailyTask's list, then turns on this one, so at
        // most one row is highlighted.
        Item.onClick.AddListener(() => 
        {
            PlaySound.Play(PlaySound.SoundType.Ui_common2);
            foreach (var i in DailyTask.Inst().ItemList)
            {
                i.Select.enabled = false;
            }

            Select.enabled = true;
        });

        // The lambda reads MapID and TaskID when clicked, so it sees the MapID written after
        // construction.
        ItemButton.onClick.AddListener(() =>
        {
            PlaySound.Play(PlaySound.SoundType.Ui_OpenUI);

            DailyTask.Inst().GoTo(MapID, TaskID);
        });
    }

    /// <summary>
    /// DestroyImmediate removes the object at once rather than at frame end, so a rebuild in the
    /// same frame finds no old rows left under the grid.
    /// </summary>
    public void Destroy()
    {
        Object.DestroyImmediate(go);
    }
}
