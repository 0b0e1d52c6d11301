using System;
using System.IO;
using Xunit;

public class Job28_GuildTests
{
	static void Dump(TestGame g, string n) { File.WriteAllText("/tmp/j28/" + n + ".txt", g.Screen() + "\n----\n" + g.Command("errors")); }
	static void Slide(TestGame g, string path, float v)
	{
		dynamic go = g.GameType("GameHost").GetMethod("FindObject").Invoke(null, new object[] { path });
		dynamic slider = go.GetComponent(g.GameType("UnityEngine.UI.Slider"));
		slider.value = v;
	}
	[Fact]
	public void Job28_Probe()
	{
		using TestGame g = TestGame.EnterWorld("job28_member.txt");
		g.Command("click UserButtonMainButton_gonghui");
		g.WaitRecv(41112); g.Frames(20);
		Dump(g, "p1");
		g.Command("click #1"); g.Frames(10);
		Dump(g, "p2");
		g.Command("click #0"); g.Frames(20);
		Dump(g, "p3");
		g.Command("click UserButtonMainButton_gonghui");
		g.WaitRecv(41106); g.WaitRecv(41107); g.Frames(20);
		Dump(g, "p4");
		g.Command("click Right/OrganizationManage"); g.Frames(10);
		g.Command("click OrganizationImpeachment"); g.Frames(5);
		Dump(g, "p5");
		g.Command("click Right/OrganizationSkill");
		g.WaitRecv(41108); g.Frames(20);
		g.Command("click OrganizationPropertyAttack/NotUse"); g.Frames(5);
		Dump(g, "p6");
		g.Command("click Right/OrganizationWar");
		g.WaitRecv(41110); g.Frames(20);
		g.Command("click Plunder"); g.Frames(5);
		g.Command("click SendGifts"); g.Frames(5);
		g.Command("toggle OrganizationWarMachine"); g.Frames(5);
		g.Command("click OrganizationMachineProperty/Upgrade"); g.Frames(5);
		Dump(g, "p7");
		g.Command("click Right/OrganizationManage"); g.Frames(10);
		g.Command("click OrganizationExit"); g.Frames(5);
		g.Command("click #0");
		g.WaitRecv(41115); g.Frames(20);
		Dump(g, "p8");
		File.WriteAllText("/tmp/j28/plog.txt", string.Join("\n", g.ServerLines()));
	}
	[Fact]
	public void Job28_Probe2()
	{
		using TestGame g = TestGame.EnterWorld("job28_guild.txt");
		g.Command("click UserButtonMainButton_gonghui");
		g.WaitRecv(41112);
		g.Frames(20);
		g.Command("click GuildCreateButton");
		g.Frames(5);
		g.Command("type GuildCreateInput Falcons");
		g.Command("click GuildCreateCreateButton");
		g.WaitRecv(41113); g.WaitRecv(41106); g.WaitRecv(41107);
		g.Frames(30);
		g.Command("click Down/OrganizationClose"); g.Frames(5);
		g.Command("click UserButtonBottomButton_moshi"); g.Frames(10);
		g.Command("click WorldMap_ButtonRight"); g.Frames(5);
		g.Command("click WorldMap_ButtonRight"); g.Frames(5);
		Dump(g, "t0");
		g.Command("click Button_GuildPlace");
		g.WaitRecv(41135); g.Frames(20);
		Dump(g, "t1");
		g.Command("click Join");
		g.WaitRecv(41134); g.Frames(20);
		Dump(g, "t2");
		g.Command("click areaItem(Clone)/transfor"); g.Frames(5);
		Dump(g, "t3");
		File.WriteAllText("/tmp/j28/rlog.txt", string.Join("\n", g.ServerLines()));
	}
}
