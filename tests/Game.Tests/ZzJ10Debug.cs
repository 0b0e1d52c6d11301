using System.Linq;
using Xunit;
public class ZzJ10Debug
{
	[Fact]
	public void ZzJ10Dbg()
	{
		using TestGame g = TestGame.EnterWorld("job15_machine.txt");
		g.RunUntil(() => g.Screen().Contains("head_LV: 20"));
		g.Frames(10);
		var sw = new System.IO.StringWriter();
		var old = System.Console.Out;
		System.Console.SetOut(sw);
		object pm = g.GameType("CProcessingMachine").GetMethod("Inst").Invoke(null, null);
		string r = "";
		try { g.Command("click UserButtonMainButton_zhizao"); } catch (System.Exception e) { r = e.ToString(); }
		g.Frames(5);
		System.Console.SetOut(old);
		System.IO.File.WriteAllText("/tmp/j10/dbg2.txt", r + " vis=" + pm.GetType().GetMethod("IsVisible").Invoke(pm, null) + " ini=" + pm.GetType().GetMethod("IsIni").Invoke(pm, null) + "\n" + sw.ToString() + g.Command("errors"));
	}
}
