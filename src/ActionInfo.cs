/******************************************************
*模块名 :ActionInfo
*所属项目/空间 : Assembly-CSharp/ 
*功能简述 : 技能信息
******************************************************/
public class ActionInfo
{
    ///<summary>
    ///状态
    ///</summary>
	public uint _state;
    ///<summary>
    ///技能ID
    ///</summary>
    public int _skillActID;

    ///<summary>
    ///期望蓄力时间
    ///</summary>
    public uint _castTime;
    ///<summary>
    ///当前蓄力过了的时间
    ///</summary>
    public float _castTimeCount;
    ///<summary>
    ///加载好后的cast数据
    ///</summary>
    public float _fCast;

    /******************************************************
    *函数名 : ActionInfo
    *所属模块/类名 : Assembly-CSharp/ActionInfo
    *函数简述 : 构造
    ******************************************************/
    public ActionInfo()
    {
        // A new instance starts from the same all-zero state that Clear gives, so a reused
        // instance and a fresh one match.
        Clear();
    }

    /******************************************************
    *函数名 : Clear
    *所属模块/类名 : Assembly-CSharp/ActionInfo
    *函数简述 : 默认属性
    ******************************************************/
    public void Clear()
    {
        _state = 0;
        _skillActID = 0;
        _castTime = 0;
        _castTimeCount = 0;
        _fCast = 0;
    }

    /******************************************************
    *函数名 : Copy
    *所属模块/类名 : Assembly-CSharp/ActionInfo
    *函数简述 : 拷贝数据
    *参数1 : src
    ******************************************************/
    public void Copy(ActionInfo src)
    {
        // src must not be null. _castTimeCount is not copied, so this instance keeps its own
        // elapsed charge time.
        _state = src._state;
        _skillActID = src._skillActID;
        _castTime = src._castTime;
        _fCast = src._fCast;
    }
}
