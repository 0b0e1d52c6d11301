using UnityEngine;
using UnityEngine.UI;
//神器宝箱奖励奖品
public class ChestsAward
{
    //道具id
    public int id;
    //道具数量
    public int num;
    //是否展示动效
    public bool showEffect;
}
