using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Xunit;

// The phone path - the host on Android with a channel (CSDK, the channel SDK stand-ins of stubs/Sdk,
// TalkingData, Google Play purchases through CIAPCrossAndroid, the account result 20009) - tests/data/phone*.txt
public class PhoneTests
{
	static object Static(TestGame g, string type, string member)
	{
		Type t = g.GameType(type);
		return (object)t.GetProperty(member)?.GetValue(null) ?? t.GetField(member).GetValue(null);
	}

	static List<string> Analytics(TestGame g) { return new List<string>((IEnumerable<string>)Static(g, "TalkingDataGA", "Events")); }

	// the 40003 login request's strings after the account: platform, imei, model, brand, channel
	static List<string> LoginFields(byte[] body)
	{
		List<string> s = new List<string>();
		int i = 0;
		Func<string> str = () => { int n = body[i] << 8 | body[i + 1]; string v = Encoding.UTF8.GetString(body, i + 2, n); i += 2 + n; return v; };
		s.Add(str());   // account
		i += 1 + 1 + 4;  // B adult, b server check, i server
		for (int k = 0; k < 5; k++) s.Add(str());
		return s;
	}

	// the start of the phone: notice, the update check, then the login choice of a new phone
	static TestGame PhoneStart(string script, string dir = null)
	{
		TestGame g = TestGame.Start(script, dir, "Android", "facebook");
		Assert.True(g.RunUntil(() => g.Screen().Contains("TextDetails: ")));
		g.Command("click Board_ButtonOk");
		Assert.True(g.RunUntil(() => g.Screen().Contains("帐号登录"), 1800), g.Screen());
		return g;
	}

	[Fact]
	public void OnAPhoneTheChannelSdkStartsAndAGuestGetsItsAccountFromTheServer()
	{
		string dir = Path.Combine(Path.GetTempPath(), "phone-" + Guid.NewGuid().ToString("N"));
		using (TestGame g = PhoneStart("phone.txt", dir))
		{
			// the SDK came up through the Facebook stand-in; analytics run under the host's app id and channel
			Assert.Contains("TalkingDataGA.OnStart HostAnalytics facebook", Analytics(g));
			Assert.Contains("GetTheDeviceInfo", (IEnumerable<string>)Static(g, "AndroidActivity", "Calls"));
			Assert.Contains("http GET /update/android/dataversion.chuan", g.ServerLines());

			// the account login: the Facebook stand-in signs no one in, so the code offers to log in again
			g.Command("click 帐号登录");
			Assert.True(g.RunUntil(() => g.Screen().Contains("重新登录")));

			g.Command("click 游客登录");
			Assert.True(g.RunUntil(() => g.Screen().Contains("开始游戏")));
			g.Command("click 开始游戏");
			Assert.True(g.WaitRecv(40003, 1800));
			List<string> login = LoginFields(g.Recv(40003)[0]);
			Assert.Equal("sob", login[0]);                 // a guest
			Assert.Equal("android", login[1]);
			Assert.Equal("000000000000000", login[2]);     // the stand-in phone's IMEI
			Assert.Equal("google", login[5]);              // CSDK.GetQuDaoName of the facebook channel

			Assert.True(g.RunUntil(() => g.Screen().Contains("CreateRole_WeaponStart"), 1800));
			dynamic sdk = Static(g, "GameGlobal", "g_sdk");
			Assert.Equal("sob1001", (string)sdk.MyAccount);
			Assert.Contains("TDGAAccount.SetAccount sob1001", Analytics(g));
		}
		// the phone started again: the guest account of 20009 was kept, so it starts as that guest at once
		using (TestGame g = TestGame.Start("phone.txt", dir, "Android", "facebook"))
		{
			Assert.True(g.RunUntil(() => g.Screen().Contains("TextDetails: ")));
			g.Command("click Board_ButtonOk");
			Assert.True(g.RunUntil(() => g.Screen().Contains("开始游戏"), 1800));
			Assert.DoesNotContain("帐号登录", g.Screen());
			Assert.Contains("绑定帐号", g.Screen());    // a guest may bind an account
		}
		Directory.Delete(dir, true);
	}

	[Fact]
	public void AnAccountTheServerRefusesEndsInTheCodesMessageAndTheStartScreen()
	{
		using TestGame g = PhoneStart("phone_refused.txt");
		g.Command("click 游客登录");
		Assert.True(g.RunUntil(() => g.Screen().Contains("开始游戏")));
		g.Command("click 开始游戏");
		Assert.True(g.RunUntil(() => g.Screen().Contains("帐号验证错误，请重新登录游戏"), 1800));
		g.Command("click #0");   // the box's OK
		Assert.True(g.RunUntil(() => g.Screen().Contains("帐号登录") && !g.Screen().Contains("帐号验证错误"), 1800));
		dynamic sdk = Static(g, "GameGlobal", "g_sdk");
		Assert.Equal("", (string)sdk.MyAccount);
	}

	[Fact]
	public void AChannelLoginTakesOnlyTheAccountATestSignsIn()
	{
		// the UC channel: its SDK is the app's Java side (stubs/Sdk/Android.cs), which signs no one in by itself
		using TestGame g = TestGame.Start("phone.txt", null, "Android", "uc");
		Assert.True(g.RunUntil(() => g.Screen().Contains("TextDetails: ")));
		Assert.Contains("UCSDK_Create", (IEnumerable<string>)Static(g, "AndroidActivity", "Calls"));
		g.Command("click Board_ButtonOk");
		Assert.True(g.RunUntil(() => g.Screen().Contains("帐号登录"), 1800));
		g.Command("click 帐号登录");
		Assert.True(g.RunUntil(() => g.Screen().Contains("重新登录")));

		g.GameType("AndroidActivity").GetMethod("TestOnly_NextLoginAs").Invoke(null, new object[] { "uc_4242" });
		g.Command("click 重新登录");
		Assert.True(g.RunUntil(() => g.Screen().Contains("开始游戏")));
		g.Command("click 开始游戏");
		Assert.True(g.WaitRecv(40003, 1800));
		byte[] body = g.Recv(40003)[0];
		Assert.Equal("uc_4242", LoginFields(body)[0]);
		Assert.Equal(1, body[2 + 7 + 1]);   // the server checks a UC account (CSDK.IsServerCheckAccount)
		Assert.Equal("UC", LoginFields(body)[5]);
	}

	// the phone's way into the camp: a guest, the defaults of character creation
	static TestGame PhoneCamp(string script)
	{
		TestGame g = PhoneStart(script);
		g.Command("click 游客登录");
		Assert.True(g.RunUntil(() => g.Screen().Contains("开始游戏")));
		g.Command("click 开始游戏");
		Assert.True(g.RunUntil(() => g.Screen().Contains("CreateRole_WeaponStart") && g.Screen().Contains("gui textfield"), 1800));
		g.Command("type 0 Alice");
		g.Frames(2);
		g.Command("click CreateRole_RoleNext");
		Assert.True(g.WaitRecv(40006));
		g.Frames(30);
		g.Command("click CreateRole_WeaponStart");
		Assert.True(g.WaitRecv(43002, 1800) && g.RunUntil(() => g.Screen().Contains("head_Name: Tester")), g.Screen());
		return g;
	}

	static string Md5(string s)
	{
		using System.Security.Cryptography.MD5 md5 = System.Security.Cryptography.MD5.Create();
		return string.Concat(md5.ComputeHash(Encoding.UTF8.GetBytes(s)).Select(b => b.ToString("x2")));
	}

	[Fact]
	public void APurchaseGoesToGooglePlayWhichTakesNoPaymentUnlessATestBuysIt()
	{
		using TestGame g = PhoneCamp("phone.txt");
		// the offers of 21180 connected the billing with one product a gold amount
		dynamic iap = g.GameType("IAPC.Android.Core.IAPCross").GetField("Instance").GetValue(null);
		Assert.True(g.RunUntil(() => (bool)iap.IsInventoryLoaded));
		const string ROW = "rechargewindow(Clone)/Content2/Content/RechargeGroup/RechargeMod(Clone)/Buy";
		g.Command("click MainMenu_RMBBG");
		Assert.True(g.RunUntil(() => g.Screen().Contains("RechargeMod(Clone)/Title: 60 gold")));

		// the player buys 60 gold: the billing stand-in ends the purchase unpaid, nothing reaches the server
		g.Command("click " + ROW);
		g.Frames(30);
		Assert.DoesNotContain(g.ServerLines(), l => l.StartsWith("http GET /pay_google"));
		Assert.DoesNotContain(Analytics(g), e => e.StartsWith("TDGAVirtualCurrency.OnChargeRequest"));
		Assert.Contains("MainMenu_RMBNum: 678", g.Screen());

		// a test's own call makes the next purchase of the product end bought
		g.GameType("IAPC.Android.Core.IAPCross").GetMethod("TestOnly_CompleteNextPurchase").Invoke(null, new object[] { "mutagious.gold.60", "GPA.0001", "tok-1" });
		g.Command("click " + ROW);
		Assert.True(g.RunUntil(() => g.ServerLines().Any(l => l.StartsWith("http GET /pay_google"))));
		string query = g.ServerLines().First(l => l.StartsWith("http GET /pay_google"));
		string sign = Md5("YOUR_GOOGLE_APP_IDGPA.000160goldmutagious.gold.600.99sob1001YOUR_API_KEY");
		Assert.Equal("http GET /pay_google?appid=YOUR_GOOGLE_APP_ID&orderID=GPA.0001&productName=60gold&productID=mutagious.gold.60"
			+ "&money=0.99&account=sob1001&token=tok-1&sign=" + sign, query);
		Assert.Contains(Analytics(g), e => e.StartsWith("TDGAVirtualCurrency.OnChargeRequest GPA.0001 mutagious.gold.60 0.99") && e.EndsWith(" USD 60 google"));
		// the recharge server said SUCCESS: the purchase was consumed
		Assert.True(g.RunUntil(() => !(bool)iap.IsConnectInProgress && ((System.Collections.IList)g.GameType("IAPC.Android.Core.IAPCross").GetField("m_owned", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(iap)).Count == 0));

		// the game server tells of the paid order with its next answer (the ping)
		g.GameType("UnityEngine.EngineHost").GetMethod("SkipTime").Invoke(null, new object[] { 31f });
		Assert.True(g.WaitRecv(40005));
		Assert.True(g.RunUntil(() => g.Screen().Contains("(60 gold)  充值成功，请查收。")));
		Assert.Contains("TDGAVirtualCurrency.OnChargeSuccess GPA.0001", Analytics(g));
		// the price is cut to whole cents in float (0.99 comes out as 0.98999995)
		Assert.Contains((IEnumerable<string>)Static(g, "AndroidActivity", "Calls"), c => c.StartsWith("FaceBook_Purchase 0.98") && c.EndsWith(" 60 gold"));
		Assert.True(g.RunUntil(() => g.Screen().Contains("MainMenu_RMBNum: 738")));
	}
}
