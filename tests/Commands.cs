using System.IO;
using Xunit;

/// <summary>The start's commands, as a user types them.</summary>
static class Commands
{
	/// <summary>Runs each line through the start; a script's error fails the test. Returns what was printed.</summary>
	public static string Exec(params string[] lines)
	{
		var output = new StringWriter();
		foreach (var line in lines) Host.Exec(line, output);
		Assert.DoesNotContain("error:", output.ToString());
		return output.ToString();
	}

	/// <summary>Loads the game level and clicks Play.</summary>
	public static void Play()
	{
		Host.Start("game");
		Exec("click PlayButton", "run 1");
	}
}
