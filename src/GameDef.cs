/*
 * Shared enums and a small struct: gender, reward key/value pairs, cloud message kinds, and the
 * internal connection-event codes that ClientSocket posts through EventManager.
 */
#region 平台返回类型
public enum Gender
{
    UNKNOW = 0,			/*< 不设定*/
    MALE = 1,			/*< 男*/
    FEMALE = 2,			/*< 女*/
};
#endregion

#region FubenInfo.lua

public struct FubenInfoReward
{
    public int key;
    public int val;
};

#endregion

#region Cloud.lua
public enum CloudMessageType
{
    Invalid = 0,
    SYSTEM = 1,      /*< 系统 */
    PUSH = 2,        /*< 系统推送 */
    P2P = 3,         /*< 私聊 */
    GROUP = 4,       /*< 组聊 */
    Max
};
#endregion
#region BaseSocket
public enum INSIDE_MSG_AGREEMENT : ushort
{
    SC_BEGIN = 0,		//声明 SC开头的为逻辑层返回
    SERVER_CONNET_LOST,	//服务器连接丢失信息
    CONNET_SERVER_FAIL,	//服务器连接失败
    /// <summary>
    /// An alias with the same value as CONNET_SERVER_FAIL (2), so binding either name uses the same
    /// handler slot.
    /// </summary>
    CONNECT_FAIL = CONNET_SERVER_FAIL,
};

#endregion
