// Runs the game as a player would: a fresh launch in its own process, its own PlayerPrefs file, commands in.
using System.Diagnostics;
using System.Text.RegularExpressions;
using Xunit;

static class Game
{
	/// <summary>
	/// The loading screen lasts three seconds, so 3.1 lands on Home.
	/// </summary>
	public static readonly string[] ToHome = { "wait 3.1" };
	public static readonly string[] ToLevel = { "wait 3.1", "send Normal chargementScene", "wait 0.1", "send Level1 chargementScene", "wait 0.1" };

	public static (string output, string prefs) Play (string prefs, params IEnumerable<string>[] commands)
	{
		// The game reads and writes this prefs file, which is returned after exit so tests can
		// check what was saved.
		string path = Path.GetTempFileName ();
		File.WriteAllText (path, prefs);
		var start = new ProcessStartInfo ("dotnet", Path.Combine (AppContext.BaseDirectory, "TouchOrDie.dll")) { RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true };
		start.Environment ["TOUCHORDIE_PREFS"] = path;
		using Process game = Process.Start (start);
		// Both streams are drained asynchronously before commands are written, so a full pipe
		// cannot stall the game.
		Task<string> output = game.StandardOutput.ReadToEndAsync (), errors = game.StandardError.ReadToEndAsync ();
		foreach (string command in commands.SelectMany (c => c))
			game.StandardInput.WriteLine (command);
		game.StandardInput.Close ();
		game.WaitForExit ();
		// Anything written to standard error fails the test.
		Assert.Equal ("", errors.Result);
		return (output.Result, File.ReadAllText (path));
	}

	// Touches every window in turn, again and again; a show after each round if asked.
	public static IEnumerable<string> Rounds (int count, bool show = false)
	{
		for (int i = 0; i < count; i++)
			foreach (string command in Enumerable.Range (1, 6).Select (w => "tap Fenetre" + w).Append (show ? "show" : null).OfType<string> ())
				yield return command;
	}

	// The screens that show printed, each from its "== scene" line.
	public static List<string> Screens (string output)
	{
		// A screen is its "== " header line plus the lines that follow it ending in ")"; it stops
		// at the first line that does not.
		return output.Split ("== ").Skip (1).Select (s => string.Join ("\n", s.Split ('\n').TakeWhile ((l, i) => i == 0 || l.EndsWith (")")))).ToList ();
	}

	// The number that the digit images under path show.
	public static int Number (string screen, string path)
	{
		// Digit images are matched in order and their digits joined: images showing 3, 0 and 5
		// read as 305.
		return int.Parse (string.Concat (Regex.Matches (screen, "^" + Regex.Escape (path) + @"/\d [BJ](\d) ", RegexOptions.Multiline).Select (m => m.Groups [1].Value)));
	}

	public static int Count (string text, string part)
	{
		return Regex.Matches (text, Regex.Escape (part)).Count;
	}
}
