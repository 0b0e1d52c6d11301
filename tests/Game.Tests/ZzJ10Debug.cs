using System.Linq;
using Xunit;
public class ZzJ10Debug
{
	static string F(TestGame g) { return string.Join("\n", g.Screen().Split('\n').Where(l => !l.Contains("mainmenuwindow") && !l.Contains("headwindow") && !l.Contains("userbuttonwindow") && !l.Contains("chatwindow"))); }
	[Fact]
	public void ZzJ10Dbg()
	{
		using TestGame g = TestGame.EnterWorld("job14_gear.txt");
		g.RunUntil(() => g.Screen().Contains("head_LV: 12"));
		g.Frames(30);
		string a = F(g);
		g.Command("click UserButtonMainButton_juese");
		g.Frames(10);
		g.Command("toggle Role_MainBoardEquip");
		g.Frames(10);
		string b = F(g);
		g.Command("click FightEquipment_YaopingGroup/FightEquipment_geziButton");
		g.Frames(10);
		string c = F(g);
		System.IO.File.WriteAllText("/tmp/j10/dbg2.txt", a + "\n=====\n" + b + "\n=====\n" + c + "\n" + g.Command("errors"));
	}
}
