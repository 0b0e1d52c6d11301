/*
 * Static registry giving the whole game one shared reference to each subsystem, one client socket
 * and two flow flags. The socket is created lazily, closed on request, and all sends go through
 * it. DestroyAndClear resets every field, including the socket reference, to null or false.
 */
using UnityEngine;

public class GameGlobal 
{
    public const int RESOLUTION_X = 1360;
    public const int RESOLUTION_Y = 768;

    public static Login login;
    public static CConfig config;
    public static CCreateCharacterInit g_createInit;
    public static CSDK g_sdk;
    public static GameRes   g_res;
    public static Main  g_main;
    public static UserData      g_userData;
    public static SoundManger   g_sound;

    static ClientSocket g_clientNet;
    public static bool s_bIsMainInit = false;

    //初始化游戏后先登陆 然后创建角色
    public static bool g_bJustCreate;
    //网络断开 初始化游戏再重新连接
    public static bool g_bReloadGame;


    public static void DestroyAndClear()
    {
        s_bIsMainInit = false;

        login = null;
        config = null;
        g_createInit = null;
        g_sdk = null;
        g_res = null;
        g_main = null;
        g_userData = null;
        g_sound = null;
        g_clientNet = null;

        g_bJustCreate = false;
        g_bReloadGame = false;
    }
    /// <summary>
    /// Creates the socket only when none exists, so repeated calls keep the current one.
    /// </summary>
    public static void IniClientSocket()
    {
        if (g_clientNet != null)
        {
            return;
        }
         g_clientNet = new ClientSocket();
    }
    public static void DestroyClientSocket()
    {
        if (g_clientNet != null)
        {
            g_clientNet.Close();
            g_clientNet = null;
        }
    }

    public static void SendMsg(MsgPacket msg)
    {
        // Without a socket the message is silently dropped, so IniClientSocket must run first.
        if (g_clientNet == null)
        {
            return;
        }
        g_clientNet.SendMsg(msg);
    }
	/// <summary>
	/// Returns null before IniClientSocket or after either destroy method.
	/// </summary>
	public static ClientSocket GetClientSocket()
	{
		return g_clientNet;
	}
}
