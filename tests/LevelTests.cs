/*
 * Plays whole launches through Game.Play, each in a fresh process with its own PlayerPrefs file,
 * and checks the printed screens. The tests cover the loading delay, scene buttons and the back
 * key, hard mode unlocking, scoring in a level, the tutorial, pause and the death menu. Command
 * lists start from ToHome or ToLevel, so every wait counts from launch. Screens cuts the output at
 * each printed screen, so its indexes follow the order of the show commands.
 */
using Xunit;
using static Game;

// The loading screen, navigation and the level, run from the start as a player runs them.
public class LevelTests
{
	[Fact]
	public void LoadingShowsThreeSecondsThenHome ()
	{
		// The first show comes at 2.9 s, still inside the three seconds of loading, so it prints
		// Chargement; 0.2 s more passes the mark, so the second prints Home.
		var screens = Screens (Play ("", new[] { "wait 2.9", "show", "wait 0.2", "show" }).output);
		Assert.StartsWith ("Chargement\nMain Camera none", screens [0]);
		Assert.StartsWith ("Home\n", screens [1]);
	}

	[Fact]
	public void SceneButtonsRetryAndBackKeyNavigate ()
	{
		// ToLevel.Skip(1) drops its first 3.1 s wait because home is already reached. The 12 s and
		// 7 s waits with no taps let the level end, so Retry and Home are clicked on its death
		// menu.
		var screens = Screens (Play ("", ToHome, new[] { "send Shop chargementScene", "wait 0.1", "show", "key escape", "wait 0.1", "show" },
			ToLevel.Skip (1), new[] { "show", "wait 12", "click Retry", "wait 0.1", "show", "wait 7", "click Home", "wait 0.1", "show" }).output);
		Assert.Equal (new[] { "Shop", "Home", "Level1", "Level1", "Home" }, screens.Select (s => s.Split ('\n') [0]));
		// Retry reloads Level1 without bringing its death menu back.
		Assert.DoesNotContain ("MenuMort", screens [3]);
	}

	[Fact]
	public void HardModeOpensOnceLevelThreeIsUnlocked ()
	{
		// With empty prefs Hard is refused: home stays on screen with PanneauHardMode showing, and
		// Normal then logs the plain StageSelect screen.
		string locked = Play ("", ToHome, new[] { "send Hard chargementScene", "wait 0.1", "show", "send Normal chargementScene", "wait 0.1" }).output;
		Assert.Contains ("PanneauHardMode PanneauHardMode", Screens (locked) [0]);
		Assert.StartsWith ("Home", Screens (locked) [0]);
		Assert.Contains ("screen StageSelect\n", locked);
		// niveau3Bloque=1 lets Hard open. It is entered twice, yet the achievement is reported
		// once, and the two entries give four Hard Mode screen lines.
		var (output, prefs) = Play ("niveau3Bloque=1", ToHome, new[] { "send Hard chargementScene", "wait 0.1", "key escape", "wait 0.1", "send Hard chargementScene", "wait 0.1" });
		Assert.Equal (1, Count (output, "achievement CgkIiaKXg6kbEAIQDQ"));
		Assert.Equal (4, Count (output, "screen StageSelect Hard Mode\n"));
		Assert.Contains ("hardModeUnlocked=1", prefs);
	}

	[Fact]
	public void TouchingOpenWindowsScoresUntilOneOpensFully ()
	{
		// One tap starts the level. Each of the 110 rounds taps Fenetre1 to Fenetre6 and prints a
		// screen. The final 6 s with no taps let a window open fully, and the game ends.
		string output = Play ("", ToLevel, new[] { "tap 240 400" }, Rounds (110, true), new[] { "wait 6", "show" }).output;
		List<string> screens = Screens (output);
		// At most four windows are in Phase1, Phase2 or Phase3 on any screen.
		Assert.All (screens, s => Assert.True (Count (s, "Phase1") + Count (s, "Phase2") + Count (s, "Phase3") <= 4));
		Assert.Contains (screens, s => s.Contains ("Plus1(Clone) Plus1"));
		Assert.Contains ("[AudioSource] fermeture", output);
		Assert.Contains ("[AudioSource] piece", output);
		Assert.Contains (screens, s => s.Contains ("Plus5(Clone) Plus5"));
		string death = screens.Last ();
		int score = Number (death, "Level1/s");
		// Keeping the score from 10 to 59 puts every coin award at 5 per ten points, so a score of
		// 37 earns coins at 10, 20 and 30, giving 3 * 5 = 15.
		Assert.InRange (score, 10, 59);
		Assert.Equal (score / 10 * 5, Number (death, "Level1/g"));
		// The last round's screen has no death menu yet; the final one has it, with the Plus1
		// popups gone.
		Assert.DoesNotContain ("MenuMort", screens [screens.Count - 2]);
		Assert.Contains ("MenuMort(Clone) MenuMort", death);
		Assert.DoesNotContain ("Plus1(Clone)", death);
	}

	[Fact]
	public void TutorialHoldsTheFirstLevelOnly ()
	{
		// Three seconds in, the Explication overlay is up and no window has started a phase. At
		// 5.5 s it is gone, and it stays away after a Retry.
		var screens = Screens (Play ("", ToLevel, new[] { "wait 3", "show", "wait 2.5", "show", "wait 6", "click Retry", "wait 0.1", "show" }).output);
		Assert.Contains ("Explication(Clone)", screens [0]);
		Assert.DoesNotContain ("Phase1", screens [0]);
		Assert.DoesNotContain ("Explication", screens [1]);
		Assert.DoesNotContain ("Explication", screens [2]);
	}

	[Fact]
	public void PauseStopsTimeAndShowsTheBestOfTheMode ()
	{
		// Hight Score=42 is the normal-mode best. Two shows are two seconds apart while paused,
		// and matching window lines between them prove time stopped.
		string output = Play ("Hight Score=42", ToLevel, new[] { "tap 240 400", "wait 1.5", "click Pause", "wait 0.1", "show", "wait 2", "show",
			"click Resume", "wait 0.1", "show", "key escape", "wait 0.1", "show", "key escape", "wait 0.1", "show" }).output;
		var screens = Screens (output);
		Func<string, string> windows = s => string.Join ("\n", s.Split ('\n').Where (l => l.Contains ("Fenetre")));
		Assert.Equal (windows (screens [0]), windows (screens [1]));
		Assert.Equal (42, Number (screens [0], "MenuPause(Clone)/best"));
		Assert.Equal (0, Number (screens [0], "MenuPause(Clone)/s"));
		// The menu is up while paused, gone after Resume, back after the first escape and gone
		// after the second, so escape toggles pause.
		Assert.Equal (new[] { true, true, false, true, false }, screens.Select (s => s.Contains ("MenuPause(Clone)")));
		Assert.Contains ("Pause\n[GoogleMobileAds] banner shown", output);
	}

	[Fact]
	public void HardModeCrossesEndTheGame ()
	{
		// Hard mode is unlocked by the pref, with a best of 7. After Resume, each tap on a window
		// that is not open counts against the player.
		string output = Play ("hardModeUnlocked=1\nHight Score Hard=7", ToHome, new[] { "send Hard chargementScene", "wait 0.1", "send Level1 chargementScene", "wait 0.1",
			"tap 240 400", "click Pause", "wait 0.1", "show", "click Resume", "tap Fenetre1", "show", "tap Fenetre2", "tap Fenetre3", "wait 1.2", "show" }).output;
		var screens = Screens (output);
		Assert.Equal (7, Number (screens [0], "MenuPause(Clone)/best"));
		// One bad tap fills Croix1 on the hard HUD and leaves Croix2 empty.
		Assert.Contains ("Level1/hud HUDHard", screens [1]);
		Assert.Contains ("Level1/Croix1 Croix ", screens [1]);
		Assert.Contains ("Level1/Croix2 CroixVide", screens [1]);
		// Three bad taps give three mauvaiseFenetre sounds, and 1.2 s later the hard-mode death
		// texts appear.
		Assert.Equal (3, Count (output, "[AudioSource] mauvaiseFenetre"));
		Assert.Contains ("MenuMort(Clone)/phraseMort PhraseMortHard", screens [2]);
		Assert.Contains ("MenuMort(Clone)/scoreMortMenu ScoreHard", screens [2]);
	}

	[Fact]
	public void DeathMenuSavesAndShowsTheTotals ()
	{
		// The running total starts at 1999 and the coins at 100. Twenty-five rounds score, the
		// first death follows, and then Retry with no taps brings a second death.
		var (output, prefs) = Play ("scoreCumule=1999\nTotalCoins=100", ToLevel, new[] { "tap 240 400" }, Rounds (25), new[] { "wait 6", "show", "click Retry", "wait 7", "show" });
		var screens = Screens (output);
		int score = Number (screens [0], "MenuMort(Clone)/s");
		Assert.True (score > 0);
		Assert.Equal (score, Number (screens [0], "MenuMort(Clone)/best"));
		// The total shown is 1999 plus this score, which reaches 2000, so Niveau2 unlocks and
		// niveau2Bloque=1 is saved.
		Assert.Equal (1999 + score, Number (screens [0], "MenuMort(Clone)/S"));
		Assert.Equal (100, Number (screens [0], "MenuMort(Clone)/G"));
		Assert.Contains ("Niveau2(Clone) Niveau2", screens [0]);
		Assert.Equal (1, Count (output, "score " + score + " on LEADERBOARD_NORMAL_ID"));
		Assert.Equal (2, Count (output, "[AudioSource] mort"));
		Assert.Contains ("achievement ACHIEVEMENT_SCORE_ZERO_ID", output);
		// The second death scores 0, which reports SCORE_ZERO and adds nothing to the total. Best
		// holds, and Niveau2 is not offered again.
		Assert.Equal (1999 + score, Number (screens [1], "MenuMort(Clone)/S"));
		Assert.Equal (score, Number (screens [1], "MenuMort(Clone)/best"));
		Assert.DoesNotContain ("Niveau2", screens [1]);
		Assert.Contains ("Hight Score=" + score + "\n", prefs);
		Assert.Contains ("niveau2Bloque=1", prefs);
	}
}
