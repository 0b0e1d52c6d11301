// Stand-in of the YunVa IM voice SDK (YunvaIM): login, channels, recording to a file, sending and playing
// voice messages and the notify events, kept in memory in this process. There is no microphone or speaker:
// a recording is an empty AMR file lasting as long as the button was held, and playing takes the clip's length.
// Every YunVaImSDK object is one user; YunVaImSDK.instance is the game's, and its notifies go to
// EventListenerManager. Another object (a test's other user) keeps what it is sent in Received.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using UnityEngine;

namespace YunvaIM
{
	public enum ProtocolEnum
	{
		IM_CHANNEL_MESSAGE_NOTIFY,
		IM_CHAT_FRIEND_NOTIFY,
	}

	public static class EventListenerManager
	{
		static readonly Dictionary<ProtocolEnum, List<Action<object>>> s_listeners = new Dictionary<ProtocolEnum, List<Action<object>>>();

		public static void AddListener(ProtocolEnum protocol, Action<object> handler)
		{
			List<Action<object>> list;
			if (!s_listeners.TryGetValue(protocol, out list))
				s_listeners.Add(protocol, list = new List<Action<object>>());
			list.Add(handler);
		}

		public static void UnInit()
		{
			s_listeners.Clear();
		}

		internal static void Dispatch(ProtocolEnum protocol, object msg)
		{
			List<Action<object>> list;
			if (s_listeners.TryGetValue(protocol, out list))
				foreach (Action<object> handler in list.ToArray())
					handler(msg);
		}
	}

	public class ImThirdLoginResp { public int result; public string msg; public int userId; public string nickName; }
	public class ImChannelLoginResp { public int result; }
	public class ImChannelMotifyResp { public int result; }
	public class ImRecordStopResp { public string strfilepath; public uint time; }
	public class ImRecordFinishPlayResp { public int result; public string ext; }
	public class ImChannelSendMsgResp { public int result; public int channel; public string url; public int voiceDurationTime; }
	public class ImChatFriendResp { public int result; public string audiourl; public int audiotime; public string ext1; }
	public class ImChannelMessageNotify { public int channel; public string wildcard; public string nickname; public string messageBody; public uint voiceDuration; public string ext1; }
	public class P2PChatMsg { public string userID; public string name; public string data; public int audioTime; public string ext1; }
	public class ImChatFriendNotify { public P2PChatMsg chatMsg; }

	public class YunVaImSDK
	{
		public static YunVaImSDK instance = new YunVaImSDK();

		// the in-process voice service: users by id, uploaded clips by url, recorded files' lengths
		static readonly Dictionary<int, YunVaImSDK> s_users = new Dictionary<int, YunVaImSDK>();
		static readonly Dictionary<string, int> s_userIds = new Dictionary<string, int>();
		static readonly Dictionary<string, int> s_clipTimes = new Dictionary<string, int>();
		static readonly Dictionary<string, int> s_fileTimes = new Dictionary<string, int>();
		static int s_nextUrl = 1;

		public readonly List<object> Received = new List<object>();
		bool m_bInit;
		int m_iUserId;
		string m_sNickName;
		readonly Dictionary<int, string> m_channels = new Dictionary<int, string>();
		string m_sRecordPath;
		readonly Stopwatch m_record = new Stopwatch();
		bool m_bPlaying;
		Action<ImRecordFinishPlayResp> m_playCallBack;
		string m_sPlayExt;
		float m_fPlayEnd;

		// answers the SDK gives from its own loop, a frame later (as the stop of a recording)
		static readonly List<Action> s_pending = new List<Action>();

		// plays out the clip that is playing, frame by frame (the SDK's own object in the scene)
		class Player : MonoBehaviour
		{
			void Update()
			{
				List<Action> due = new List<Action>(s_pending);
				s_pending.Clear();
				foreach (Action a in due) a();
				instance.UpdatePlay();
				foreach (YunVaImSDK user in new List<YunVaImSDK>(s_users.Values))
					if (user != instance) user.UpdatePlay();
			}
		}
		static Player s_player;

		public int YunVa_Init(int context, uint appId, string path, bool isTest)
		{
			if (s_player == null)
			{
				GameObject go = new GameObject("YunVaImSDK");
				UnityEngine.Object.DontDestroyOnLoad(go);
				s_player = go.AddComponent<Player>();
			}
			m_bInit = true;
			return 0;
		}

		public void YunVaOnLogin(string tt, string gameServerId, string[] wildcard, int readStatus, Action<ImThirdLoginResp> loginCallBack, Action<ImChannelLoginResp> channelCallBack)
		{
			ImThirdLoginResp resp = new ImThirdLoginResp();
			Dictionary<string, object> info = Facebook.MiniJSON.Json.Deserialize(tt) as Dictionary<string, object>;
			if (!m_bInit)
			{
				resp.result = -1;
				resp.msg = "YunVa_Init has not been called";
			}
			else if (info == null || !info.ContainsKey("uid"))
			{
				resp.result = -1;
				resp.msg = "bad login info";
			}
			else
			{
				string uid = Convert.ToString(info["uid"]);
				if (!s_userIds.TryGetValue(uid, out m_iUserId))
					s_userIds.Add(uid, m_iUserId = 100000 + s_userIds.Count + 1);
				m_sNickName = info.ContainsKey("nickname") ? Convert.ToString(info["nickname"]) : uid;
				s_users[m_iUserId] = this;
				m_channels.Clear();
				for (int i = 0; i < wildcard.Length; i++)
					m_channels[i] = wildcard[i];
				resp.userId = m_iUserId;
				resp.nickName = m_sNickName;
			}
			if (loginCallBack != null)
				loginCallBack(resp);
			if (resp.result == 0 && channelCallBack != null)
				channelCallBack(new ImChannelLoginResp());
		}

		// puts the user into one channel slot; a new wildcard in a slot leaves the old one
		public void LoginChannel(int channel, string wildcard, Action<ImChannelMotifyResp> callBack)
		{
			bool bLogin = IsLoggedIn();
			if (bLogin)
				m_channels[channel] = wildcard;
			if (callBack != null)
				callBack(new ImChannelMotifyResp { result = bLogin ? 0 : -1 });
		}

		public void RecordStartRequest(string filePath, string ext)
		{
			m_sRecordPath = filePath;
			m_record.Restart();
		}

		public void RecordStopRequest(Action<ImRecordStopResp> callBack)
		{
			ImRecordStopResp resp = new ImRecordStopResp { strfilepath = string.Empty };
			if (m_record.IsRunning)
			{
				m_record.Stop();
				resp.time = (uint)m_record.ElapsedMilliseconds;
				Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(m_sRecordPath)));
				File.WriteAllBytes(m_sRecordPath, new byte[] { 0x23, 0x21, 0x41, 0x4D, 0x52, 0x0A });	// "#!AMR\n", no frames
				s_fileTimes[Path.GetFullPath(m_sRecordPath)] = (int)resp.time;
				resp.strfilepath = m_sRecordPath;
			}
			if (callBack != null)
			{
				if (s_player != null) s_pending.Add(() => callBack(resp));
				else callBack(resp);
			}
		}

		// plays a local file or a sent clip's url; the callback comes when it has played out or is stopped
		public void RecordStartPlayRequest(string filePath, string url, string ext, Action<ImRecordFinishPlayResp> callBack)
		{
			while (m_bPlaying)
				RecordStopPlayRequest();
			int time = 0;
			bool bFound = !string.IsNullOrEmpty(url) ? s_clipTimes.TryGetValue(url, out time)
				: !string.IsNullOrEmpty(filePath) && File.Exists(filePath) && s_fileTimes.TryGetValue(Path.GetFullPath(filePath), out time);
			if (!bFound || s_player == null)
			{
				if (callBack != null)
					callBack(new ImRecordFinishPlayResp { result = -1, ext = ext });
				return;
			}
			m_bPlaying = true;
			m_playCallBack = callBack;
			m_sPlayExt = ext;
			m_fPlayEnd = Time.realtimeSinceStartup + time / 1000f;
		}

		public void RecordStopPlayRequest()
		{
			FinishPlay();
		}

		void UpdatePlay()
		{
			if (m_bPlaying && Time.realtimeSinceStartup >= m_fPlayEnd)
				FinishPlay();
		}

		void FinishPlay()
		{
			Action<ImRecordFinishPlayResp> callBack = m_playCallBack;
			bool bPlaying = m_bPlaying;
			m_bPlaying = false;
			m_playCallBack = null;
			if (bPlaying && callBack != null)
				callBack(new ImRecordFinishPlayResp { result = 0, ext = m_sPlayExt });
		}

		public int SendChannelVoiceMessage(string filePath, int voiceDurationTime, string wildcard, string text, Action<ImChannelSendMsgResp> callBack, string ext1, string expand)
		{
			ImChannelSendMsgResp resp = new ImChannelSendMsgResp { result = -1, voiceDurationTime = voiceDurationTime };
			int channel = SlotOf(wildcard);
			if (IsLoggedIn() && channel >= 0 && File.Exists(filePath))
			{
				resp.result = 0;
				resp.channel = channel;
				resp.url = Upload(voiceDurationTime);
			}
			if (callBack != null)
				callBack(resp);
			if (resp.result != 0)
				return resp.result;
			foreach (YunVaImSDK user in new List<YunVaImSDK>(s_users.Values))
			{
				int slot = user.SlotOf(wildcard);
				if (user != this && slot >= 0)
					user.Notify(ProtocolEnum.IM_CHANNEL_MESSAGE_NOTIFY, new ImChannelMessageNotify { channel = slot, wildcard = wildcard,
						nickname = m_sNickName, messageBody = resp.url, voiceDuration = (uint)voiceDurationTime, ext1 = ext1 });
			}
			return 0;
		}

		public void SendP2PVoiceMessage(int userId, string filePath, int voiceDurationTime, string text, Action<ImChatFriendResp> callBack, string ext, string ext1)
		{
			ImChatFriendResp resp = new ImChatFriendResp { result = -1, audiotime = voiceDurationTime, ext1 = ext1 };
			YunVaImSDK target;
			bool bSend = IsLoggedIn() && s_users.TryGetValue(userId, out target) && File.Exists(filePath);
			if (bSend)
			{
				resp.result = 0;
				resp.audiourl = Upload(voiceDurationTime);
			}
			if (callBack != null)
				callBack(resp);
			if (bSend)
				s_users[userId].Notify(ProtocolEnum.IM_CHAT_FRIEND_NOTIFY, new ImChatFriendNotify { chatMsg = new P2PChatMsg { userID = m_iUserId.ToString(),
					name = m_sNickName, data = resp.audiourl, audioTime = voiceDurationTime, ext1 = ext1 } });
		}

		bool IsLoggedIn()
		{
			return m_iUserId != 0 && s_users.ContainsKey(m_iUserId);
		}

		int SlotOf(string wildcard)
		{
			foreach (KeyValuePair<int, string> kv in m_channels)
				if (kv.Value == wildcard)
					return kv.Key;
			return -1;
		}

		static string Upload(int voiceDurationTime)
		{
			string url = "yunva://voice/" + (s_nextUrl++) + ".amr";
			s_clipTimes.Add(url, voiceDurationTime);
			return url;
		}

		void Notify(ProtocolEnum protocol, object msg)
		{
			if (this == instance)
				EventListenerManager.Dispatch(protocol, msg);
			else
				Received.Add(msg);
		}
	}
}
