/*
 * Runs one launch of the game inside the test process, with a fresh PlayerPrefs file and Console
 * output captured in a StringWriter. Tests build components on inactive GameObjects, set their
 * fields by hand and call their methods directly. Printed reads back what the game wrote and
 * empties the buffer. Every test shares this one launch and its PlayerPrefs, so a test sets first
 * the prefs it depends on.
 */
using System.Reflection;
using System.Text.RegularExpressions;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

// The rules that the game rests on, and the shop (whose paid purchase only a test can let through),
// in this process: one launch of the game, its own PlayerPrefs file, what it prints read back.
public class RulesTests
{
	static readonly StringWriter printed = new StringWriter ();

	static RulesTests ()
	{
		// This is set before Launch so the game's own prints land in printed as well.
		Console.SetOut (printed);
		Program.Launch (Path.GetTempFileName ());
		// Activate sets Social.Active to the platform, so the game's score and achievement reports
		// are printed here.
		PlayGamesPlatform.Activate ();
	}

	static T Inactive<T> () where T : Component, new()
	{
		var go = new GameObject ("test");
		go.SetActive (false);
		return go.AddComponent<T> ();
	}

	/// <summary>
	/// Builds a death menu for a mode and score, linked to a basicLevel. Its six fields
	/// panneau_niveau_debloque2 to panneau_niveau_debloque7 are filled by reflection with
	/// GameObjects named Niveau2 to Niveau7.
	/// </summary>
	static menuMort DeathMenu (bool hard, int score)
	{
		menuMort menu = Inactive<menuMort> ();
		menu.level = Inactive<basicLevel> ();
		menu.level.hardMode = hard;
		menu.score = score;
		for (int n = 2; n <= 7; n++)
			typeof(menuMort).GetField ("panneau_niveau_debloque" + n).SetValue (menu, new GameObject ("Niveau" + n).transform);
		return menu;
	}

	/// <summary>
	/// Each call returns only what was printed since the previous call, so a check never sees an
	/// earlier test's lines.
	/// </summary>
	static string Printed ()
	{
		string text = printed.ToString ();
		printed.GetStringBuilder ().Clear ();
		return text;
	}

	[Fact]
	public void CoinsEveryTenPointsByTheTableAndTenMoreInHardMode ()
	{
		basicLevel level = Inactive<basicLevel> ();
		// Each pair is a score and the coins PieceAJour gives from 0: 5 from 10 to 50, 10 from 60
		// to 100, 20 to 200, 30 to 290, 40 to 400, then 50. Hard mode adds 10 to each.
		var table = new[] { (10, 5), (50, 5), (60, 10), (100, 10), (110, 20), (200, 20), (210, 30), (290, 30), (300, 40), (400, 40), (410, 50) };
		foreach (bool hard in new[] { false, true })
			foreach (var (score, coins) in table) {
				level.hardMode = hard;
				level.Score = score;
				level.Piece = 0;
				Assert.True (level.PieceAJour ());
				Assert.Equal (coins + (hard ? 10 : 0), level.Piece);
			}
		// Score 15 is not a multiple of ten, so PieceAJour returns false.
		level.Score = 15;
		Assert.False (level.PieceAJour ());
	}

	[Fact]
	public void PaceRisesWithTheScore ()
	{
		basicLevel level = Inactive<basicLevel> ();
		FieldInfo vitMax = typeof(basicLevel).GetField ("vitMax", BindingFlags.Instance | BindingFlags.NonPublic);
		// Each row is a score, tempsEntrePhase and the private vitMax after miseAJourVitesse.
		// Score 65 gives 0.65 and 0.375, and from 185 on vitMax stays 0.1625.
		foreach (var (score, phase, max) in new[] { (5, 0.85, 0.72), (65, 0.65, 0.375), (125, 0.65, 0.225), (185, 0.48, 0.1625), (255, 0.46, 0.1625), (305, 0.43, 0.1625) }) {
			level.Score = score;
			level.miseAJourVitesse ();
			Assert.Equal (phase, level.tempsEntrePhase, 4);
			Assert.Equal (max, (float)vitMax.GetValue (level), 4);
		}
	}

	[Fact]
	public void LevelsUnlockOnceEachPastTheirThresholds ()
	{
		for (int n = 2; n <= 7; n++)
			PlayerPrefs.SetInt ("niveau" + n + "Bloque", 0);
		menuMort menu = DeathMenu (false, 0);
		// Each row is a total, a best and the level expected to unlock on that call, with 0 for
		// none. State carries over, so the repeated 2000 row unlocks nothing, 149 is one short of
		// the 150 needed at 6500, and 99999 finds every level open.
		foreach (var (total, best, unlocked) in new[] { (1999, 0, 0), (2000, 0, 2), (2000, 0, 0), (4500, 0, 3), (6500, 149, 0), (6500, 150, 4),
			(10000, 175, 5), (15000, 200, 6), (19999, 250, 0), (20000, 250, 7), (99999, 999, 0) }) {
			var before = Enumerable.Range (2, 6).Where (n => PlayerPrefs.GetInt ("niveau" + n + "Bloque") == 1).ToList ();
			menu.total_cumule = total;
			menu.best = best;
			menu.NiveauDebloque ();
			Assert.Equal (before.Concat (new[] { unlocked }.Where (n => n > 0)), Enumerable.Range (2, 6).Where (n => PlayerPrefs.GetInt ("niveau" + n + "Bloque") == 1));
			// A clone of a level's panel appears only when that level unlocks.
			Assert.Equal (unlocked > 0, Host.Find ("Niveau" + unlocked + "(Clone)") != null);
		}
	}

	[Fact]
	public void AchievementsFollowTheBest ()
	{
		menuMort menu = DeathMenu (false, 0);
		Printed ();
		// Each row is a score, a best and the ids reported. Score 0 reports SCORE_ZERO whatever
		// the best; otherwise there is one id per hundred of best, up to 500, so 350 gives 100,
		// 200 and 300.
		foreach (var (score, best, reported) in new[] { (0, 500, "SCORE_ZERO"), (5, 99, ""), (150, 150, "100"), (350, 350, "100 200 300"), (500, 600, "100 200 300 400 500") }) {
			menu.score = score;
			menu.best = best;
			menu.ReportReussite ();
			Assert.Equal (reported, string.Join (" ", Regex.Matches (Printed (), @"ACHIEVEMENT_(\w+?)_ID").Select (m => m.Groups [1].Value)));
		}
	}

	[Fact]
	public void BestScoreIsKeptAndReportedPerMode ()
	{
		PlayerPrefs.SetInt ("Hight Score", 20);
		PlayerPrefs.SetInt ("Hight Score Hard", 5);
		Printed ();
		DeathMenu (true, 7).ReportScore ();
		DeathMenu (false, 7).ReportScore ();
		Assert.Equal (7, PlayerPrefs.GetInt ("Hight Score Hard"));
		Assert.Equal (20, PlayerPrefs.GetInt ("Hight Score"));
		// A score of 7 beats only the hard best of 5, and the first print is that hard-board
		// score.
		Assert.Equal ("[GooglePlayGames] score 7 on LEADERBOARD_HARD_ID\n", Printed ().Split ("Reported") [0]);
	}

	[Fact]
	public void DigitsOfANumber ()
	{
		// A digit count treats 0 as one digit. Digits are taken from the units up, so ranks 0 to 2
		// of 305 are 5, 0 and 3.
		Assert.Equal (new[] { 1, 1, 2, 7 }, new[] { 0, 9, 10, 1234567 }.Select (affichageChiffre.NombreChiffre));
		Assert.Equal (new[] { 5, 0, 3 }, Enumerable.Range (0, 3).Select (rank => affichageChiffre.ChoisirChiffre (rank, 305)));
	}

	[Fact]
	public void ShopAsksTheStoreAndOnlyAPaidPurchaseCounts ()
	{
		foreach (string command in new[] { "wait 3.1", "send Shop chargementScene", "wait 0.1", "send NoAds OnClick", "send Boutique OnPurchaseClicked 800Coins" })
			Program.Run (command);
		int coins = PlayerPrefs.GetInt ("TotalCoins");
		string unpaid = Printed ();
		Assert.Contains ("Boutique is initialized", unpaid);
		Assert.Contains ("[Purchasing] no.ads unpaid\n", unpaid);
		Assert.Contains ("[Purchasing] 800Coins unpaid\n", unpaid);
		Assert.Equal (0, PlayerPrefs.GetInt ("NoAds"));
		// The call comes before each purchase meant to be paid; the earlier asks print unpaid and
		// change nothing.
		UnityPurchasing.LetNextPurchaseThrough ();
		Program.Run ("send Boutique OnPurchaseClicked 800Coins");
		Assert.Equal (coins + 800, PlayerPrefs.GetInt ("TotalCoins"));
		UnityPurchasing.LetNextPurchaseThrough ();
		Program.Run ("send NoAds OnClick");
		Assert.Equal (1, PlayerPrefs.GetInt ("NoAds"));
		// Paying for No Ads hides the banner at once.
		Assert.EndsWith ("[GoogleMobileAds] banner hidden\n", Printed ());
		// A whole level is then played to its death, and with NoAds set no banner is shown.
		foreach (string command in new[] { "key escape", "wait 0.1", "send Normal chargementScene", "wait 0.1", "send Level1 chargementScene", "wait 0.1", "tap 240 400", "wait 6" })
			Program.Run (command);
		string played = Printed ();
		Assert.Contains ("[AudioSource] mort", played);
		Assert.DoesNotContain ("banner shown", played);
	}
}
