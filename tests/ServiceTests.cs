/*
 * Plays whole launches through Game.Play and reads what the game prints to its services. These are
 * banner and interstitial ads, analytics screen and button hits, music and mute, Play Games
 * sign-in and reports, and the Facebook share, plus two home-screen visuals. Several tests run a
 * second launch with NoAds=1 or with the saved prefs, to see the choice carry over.
 */
using Xunit;
using static Game;

// The services around the game but the shop, run from the start as a player runs them.
public class ServiceTests
{
	/// <summary>
	/// These commands start the level, pause and resume it, then wait with no taps until it ends.
	/// </summary>
	static readonly string[] PauseThenDie = { "tap 240 400", "click Pause", "wait 0.1", "click Resume", "wait 6" };

	[Fact]
	public void BannerShowsOutsidePlayUnlessNoAds ()
	{
		string output = Play ("", ToLevel, PauseThenDie).output;
		// Of the first five banner lines, the banner is shown before play, hidden on the tap that
		// starts it, shown on pause, hidden on resume and shown again at death.
		var banner = output.Split ('\n').Where (l => l.StartsWith ("[GoogleMobileAds] banner")).Where ((l, i) => i < 5);
		Assert.Equal (new[] { "shown", "hidden", "shown", "hidden", "shown" }, banner.Select (l => l.Split (' ').Last ()));
		Assert.DoesNotContain ("banner", Play ("NoAds=1", ToLevel, PauseThenDie).output);
	}

	[Fact]
	public void InterstitialAtLaunchThenEveryFourthDeath ()
	{
		// The first wait covers the tutorial and a death, and each Retry with 6 s more adds one,
		// so four deaths in all.
		string[] deaths = { "wait 11", "click Retry", "wait 6", "click Retry", "wait 6", "click Retry", "wait 6" };
		string output = Play ("", ToLevel, deaths).output;
		Assert.Contains ("[Chartboost] rewarded video cached", output);
		Assert.Equal (2, Count (output, "[Chartboost] interstitial shown"));
		// Two interstitials show, and all four death sounds come before the last of them: one at
		// launch, one at the fourth death.
		Assert.Equal (4, Count (output.Substring (0, output.LastIndexOf ("[Chartboost] interstitial shown")), "[AudioSource] mort"));
		Assert.DoesNotContain ("interstitial shown", Play ("NoAds=1", ToLevel, deaths).output);
	}

	[Fact]
	public void EveryScreenAndButtonIsLogged ()
	{
		string output = Play ("hardModeUnlocked=1", ToHome, new[] { "send Shop click", "send Shop chargementScene", "wait 0.1", "key escape", "wait 0.1", "send Mute click",
			"send Instructions chargementScene", "wait 0.1", "key escape", "wait 0.1", "send Hard chargementScene", "wait 0.1", "send Level1 chargementScene", "wait 0.1",
			"tap 240 400", "click Pause", "wait 0.1", "click Home", "wait 0.1" }).output;
		// The filter keeps every other analytics line plus any event line. Substring(18) strips
		// "[GoogleAnalytics] ", which is 18 characters.
		string[] hits = output.Split ('\n').Where (l => l.StartsWith ("[GoogleAnalytics]")).Where ((l, i) => i % 2 == 0 || l.Contains ("event")).ToArray ();
		Assert.Equal (new[] { "screen Home", "event Button click Shop", "screen Shop", "screen Home", "event Button click Enlever Son", "screen Instructions", "screen Home",
			"screen StageSelect Hard Mode", "screen Level1 Hard Mode", "screen Home" }, hits.Select (l => l.Substring (18)));
	}

	[Fact]
	public void MusicLoopsAndMuteSilencesTheGame ()
	{
		// With no ToHome, 7 s let the intro give way to the loop. Mute is clicked twice, so the
		// button reads MuteOn and then MuteOff.
		string output = Play ("", new[] { "wait 7", "send Mute click", "show", "send Mute click", "show" }).output;
		Assert.Contains ("[AudioSource] intro\n", output);
		Assert.Contains ("[AudioSource] boucle\n", output);
		Assert.Equal (new[] { "MuteOn", "MuteOff" }, Screens (output).Select (s => s.Split ('\n').First (l => l.StartsWith ("Mute ")).Split (' ') [1]));
		// With mute set at home, play and death print only one AudioSource line, and mute=1 is
		// saved. A relaunch with those prefs prints none and starts on MuteOn.
		var (muted, prefs) = Play ("", ToHome, new[] { "send Mute click" }, ToLevel.Skip (1), new[] { "tap 240 400" }, Rounds (20), new[] { "wait 6" });
		Assert.Equal (1, Count (muted, "[AudioSource]"));
		Assert.Contains ("mute=1", prefs);
		string relaunched = Play (prefs, ToHome, new[] { "show" }).output;
		Assert.DoesNotContain ("[AudioSource]", relaunched);
		Assert.Contains ("Mute MuteOn", relaunched);
	}

	[Fact]
	public void PlayGamesSignsInAndShowsWhatWasReported ()
	{
		string output = Play ("", ToLevel, new[] { "tap 240 400" }, Rounds (10), new[] { "wait 6", "click Home", "wait 0.1", "send Ranking click",
			"send Instructions chargementScene", "wait 0.1" }).output;
		Assert.Contains ("[GooglePlayGames] signed in", output);
		Assert.Contains ("achievement ACHIEVEMENT_DECOUVERTE_ID", output);
		// Ranking prints the leaderboard with this launch's normal-board score, whose first digit
		// is not zero.
		Assert.Matches (@"\[GooglePlayGames\] leaderboard: LEADERBOARD_NORMAL_ID [1-9]", output);
		Assert.Contains ("achievement CgkIiaKXg6kbEAIQAw", output);
	}

	[Fact]
	public void FacebookSharesTheScore ()
	{
		string output = Play ("", ToLevel, new[] { "tap 240 400" }, Rounds (10), new[] { "wait 6", "show", "click Facebook" }).output;
		// The share text ends with the score read from the death screen of the same run.
		Assert.Contains ("[Facebook] NATIVE share: http://studio.example/touch-or-die.php | Touch or Die | Touch or Die, the funniest game ! | I did "
			+ Number (Screens (output) [0], "MenuMort(Clone)/s") + " !", output);
	}

	[Fact]
	public void BackgroundFillsTheScreenAndTitleFloats ()
	{
		var screens = Screens (Play ("", ToHome, new[] { "show", "wait 0.5", "show" }).output);
		// Fond is centred and scaled by (1.50, 1.25). Two shows half a second apart print
		// different Titre lines, so the title moves.
		Assert.Contains ("Fond Fond (0.00, 0.00) x(1.50, 1.25)", screens [0]);
		Func<string, string> title = s => s.Split ('\n').First (l => l.StartsWith ("Titre"));
		Assert.NotEqual (title (screens [0]), title (screens [1]));
	}
}
