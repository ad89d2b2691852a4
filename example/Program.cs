// The start: does the Unity host's part for Touch or Die (this is not Unity): builds the six scenes and their
// prefabs in code, loads Chargement, then runs the player's commands from standard input, one a line.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
	static readonly Dictionary<string, Sprite> sprites = new Dictionary<string, Sprite> ();

	public static void Main ()
	{
		// The prefs file is the path in TOUCHORDIE_PREFS when that is set, otherwise
		// .touchordie-prefs in the user's home folder. Launch must run before any command, because
		// it builds the scene list and loads the first scene.
		Launch (Environment.GetEnvironmentVariable ("TOUCHORDIE_PREFS") ?? Path.Combine (Environment.GetFolderPath (Environment.SpecialFolder.UserProfile), ".touchordie-prefs"));
		for (string line; (line = Console.ReadLine ()) != null;)
			Run (line);
	}

	public static void Launch (string prefs)
	{
		// Invariant culture makes float.Parse read "0.5" with a dot whatever the machine's locale,
		// which the wait and tap commands rely on.
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		PlayerPrefs.path = prefs;
		// The order of these Add calls fixes each scene's index: Chargement is 0, which Load (0)
		// below starts, then Home 1, StageSelect 2, Level1 3, Shop 4 and Instructions 5.
		Host.scenes.Add (("Chargement", () => {
			MakeCamera ();
			Make ("Chargement", sprite: "Chargement").AddComponent<Chargement> ();
		}));
		Host.scenes.Add (("Home", Home));
		Host.scenes.Add (("StageSelect", () => {
			MakeCamera ();
			Make ("backAndroid").AddComponent<backAndroid> ();
			Analyse ("StageSelect");
			Make ("Level1", 0, 2, "Level1").AddComponent<chargerScene> ().nomScene = "Level1";
		}));
		Host.scenes.Add (("Level1", Level1));
		Host.scenes.Add (("Shop", () => {
			MakeCamera ();
			Make ("NoAds", 0, 2, "NoAds").AddComponent<BoutonNoAds> ();
			Make ("backAndroid").AddComponent<backAndroid> ();
			Analyse ("Shop");
		}));
		Host.scenes.Add (("Instructions", () => {
			MakeCamera ();
			Make ("Instructions", sprite: "Instructions").AddComponent<Instructions> ();
			Make ("backAndroid").AddComponent<backAndroid> ();
			Analyse ("Instructions");
		}));
		Host.Load (0);
	}

	public static void Run (string line)
	{
		string[] w = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		switch (w.FirstOrDefault ()) {
		case "wait":
			// Seconds become whole frames of Host.step: with a step of 0.02, "wait 0.5" runs 25
			// frames and "wait 1" runs 50, while zero or a negative time runs none.
			for (int i = (int)Math.Round (float.Parse (w [1]) / Host.step); i > 0; i--)
				Host.Frame ();
			break;
		case "tap":
			// With one argument the name is looked up; with two, the words are read as screen x
			// and y. A name not on the screen is reported by Find and taps nothing.
			GameObject touched = w.Length == 2 ? Find (w [1]) : null;
			if (touched != null || w.Length == 3) {
				// A named object is tapped at its world position turned into screen pixels, and
				// one frame runs so the game's Update can see the touch.
				Host.Touch (touched != null ? Host.ToScreen (touched.transform.position) : new Vector2 (float.Parse (w [1]), float.Parse (w [2])));
				Host.Frame ();
			}
			break;
		case "click":
			GameObject button = Find (w [1]);
			// Both messages go in the same call, with no frame run between or after them; the null
			// checks skip a name that Find did not find.
			button?.SendMessage ("OnMouseDown");
			button?.SendMessage ("OnMouseUp");
			break;
		case "send":
			Find (w [1])?.SendMessage (w [2], w.Length > 3 ? w [3] : null);
			break;
		case "key":
			// Any word after key is ignored: Escape is the only key, and it is down for the one
			// frame run next.
			Host.Key (KeyCode.Escape);
			Host.Frame ();
			break;
		case "show":
			Console.Write (Host.Show ());
			break;
		case null:
			break;
		default:
			Console.WriteLine ("? wait S | tap NAME | tap X Y | click NAME | send NAME METHOD [ARG] | key escape | show");
			break;
		}
	}

	static GameObject Find (string name)
	{
		// Host.Find gives the first active live object whose name or slash-joined path equals the
		// text, such as "Level1/Pause".
		GameObject found = Host.Find (name);
		if (found == null)
			Console.WriteLine ("? no " + name + " on the screen");
		return found;
	}

	static Sprite S (string name, float width = 1, float height = 1)
	{
		// Width and height count only on the first request for a name; later calls get the cached
		// sprite whatever size they pass.
		if (!sprites.ContainsKey (name))
			sprites [name] = new Sprite (name, width, height);
		return sprites [name];
	}

	static GameObject Make (string name, float x = 0, float y = 0, string sprite = null, Transform parent = null, string tag = "Untagged")
	{
		var go = new GameObject (name) { tag = tag };
		go.transform.parent = parent;
		go.transform.position = new Vector3 (x, y, 0);
		if (sprite != null)
			go.AddComponent<SpriteRenderer> ().sprite = S (sprite);
		return go;
	}

	static void MakeCamera ()
	{
		// Tagged MainCamera so that Camera.main finds it; Host.ToScreen, used by tap NAME, needs
		// it, so every scene here makes one.
		Make ("Main Camera", tag: "MainCamera").AddComponent<Camera> ();
	}

	static void Analyse (string scene)
	{
		Make ("AnalyseGoogleScene").AddComponent<AnalyseGoogleScene> ().scene = scene;
	}

	static T Button<T> (string name, float x, float y, Transform parent) where T : Bouton, new()
	{
		// The object and both of its sprites take their names from the button name: "Pause" gets
		// the sprites Pause and PauseAppuye.
		T button = Make (name, x, y, name, parent).AddComponent<T> ();
		button.sprite = S (name);
		button.spriteAppuye = S (name + "Appuye");
		return button;
	}

	static void Number (string type, float x, float y, Transform parent)
	{
		Nombre number = Make (type, x, y, null, parent).AddComponent<Nombre> ();
		number.type = type;
		// Seven inactive digit slots named 0 to 6 are laid out 0.4 apart to the right: for x = -2
		// they sit at -2, -1.6 and so on up to 0.4.
		number.nombres = new GameObject[7];
		for (int i = 0; i < number.nombres.Length; i++) {
			number.nombres [i] = Make (i.ToString (), x + 0.4f * i, y, null, number.transform);
			number.nombres [i].AddComponent<Image> ();
			number.nombres [i].SetActive (false);
		}
	}

	static void Digits (GameObject go)
	{
		affichageChiffre digits = go.AddComponent<affichageChiffre> ();
		// Ten sprites for each set, B0 to B9 and J0 to J9, so an array index equals its digit.
		digits.chiffreB = Enumerable.Range (0, 10).Select (i => S ("B" + i)).ToArray ();
		digits.chiffreJ = Enumerable.Range (0, 10).Select (i => S ("J" + i)).ToArray ();
	}

	static void Home ()
	{
		MakeCamera ();
		Make ("GA", tag: "GA").AddComponent<GoogleAnalyticsV4> ();
		Make ("Boutique", tag: "Boutique").AddComponent<Purchaser> ();
		Make ("banniere", tag: "banniere").AddComponent<banniere> ();
		Make ("interstitial", tag: "interstitial").AddComponent<interstitial> ();
		Make ("rewardedVideo").AddComponent<rewardedVideo> ();
		GameObject music = Make ("musique", tag: "musique");
		music.AddComponent<AudioSource> ().clip = new AudioClip ("intro", 4);
		music.AddComponent<musique> ().musique_boucle = new AudioClip ("boucle", 8);
		Make ("gamePlayServiceConnect").AddComponent<gamePlayServiceConnect> ();
		Analyse ("Home");
		// Sizes Fond as 4 by 8 before Make asks for it, since S keeps the first size given; the
		// other sprites here are 1 by 1.
		S ("Fond", 4, 8);
		Make ("Fond", sprite: "Fond").AddComponent<Fond> ();
		GameObject title = Make ("Titre", 0, 3, "Titre");
		title.AddComponent<Rigidbody2D> ();
		Up up = title.AddComponent<Up> ();
		up.speed = new Vector2 (2, 0);
		up.distance = 0.5f;
		Make ("Normal", 0, 1, "Normal").AddComponent<boutonDiff> ();
		boutonDiff hard = Make ("Hard", 0, 0, "Hard").AddComponent<boutonDiff> ();
		hard.hardMode = true;
		hard.panneauHardMode = Make ("PanneauHardMode", 0, 0, "PanneauHardMode");
		// The hard-mode panel starts inactive, so Find and Show skip it until something activates
		// it.
		hard.panneauHardMode.SetActive (false);
		GameObject mute = Make ("Mute", 2, -4);
		mute.AddComponent<Image> ();
		muteBouton muteButton = mute.AddComponent<muteBouton> ();
		muteButton.muteOn = S ("MuteOn");
		muteButton.muteOff = S ("MuteOff");
		Make ("Ranking", -2, -4, "Ranking").AddComponent<boutonRanking> ();
		foreach (string scene in new[] { "Shop", "Instructions" }) {
			// Shop sits at y -1 and Instructions at y -2; each loads the scene of its own name,
			// and its GAButton gets the same name.
			GameObject link = Make (scene, 0, scene == "Shop" ? -1 : -2, scene);
			link.AddComponent<chargerScene> ().nomScene = scene;
			link.AddComponent<GAButton> ().nomBouton = scene;
		}
	}

	static void Level1 ()
	{
		MakeCamera ();
		GameObject levelObject = Make ("Level1");
		levelObject.AddComponent<AudioSource> ();
		Digits (levelObject);
		basicLevel level = levelObject.AddComponent<basicLevel> ();
		for (int i = 0; i < 6; i++) {
			// Six windows in a 2 by 3 grid: i % 2 picks x -1.5 or 1.5, and integer i / 2 picks y
			// 2, -0.5 or -3, so Fenetre4 (i = 3) is at (1.5, -0.5).
			GameObject window = Make ("Fenetre" + (i + 1), i % 2 * 3 - 1.5f, 2 - i / 2 * 2.5f, "Phase0", levelObject.transform);
			// A 2 by 2 box means a window is hit by points up to 1 unit from its centre on each
			// axis.
			window.AddComponent<BoxCollider2D> ().size = new Vector2 (2, 2);
			window.AddComponent<basicWindows> ();
		}
		hud hud = Make ("hud", 0, 4.3f, "HUDNormal", levelObject.transform).AddComponent<hud> ();
		hud.HUDNormal = S ("HUDNormal");
		hud.HUDHard = S ("HUDHard");
		Button<boutonPause> ("Pause", 2.5f, 4.3f, levelObject.transform);
		// Three crosses, Croix1 to Croix3, at x -1.5, -0.5 and 0.5.
		level.croix = Enumerable.Range (1, 3).Select (i => Make ("Croix" + i, i - 2.5f, 3.6f, "CroixVide", levelObject.transform).transform).ToArray ();
		Number ("s", -2, -4.3f, levelObject.transform);
		Number ("g", 1, -4.3f, levelObject.transform);
		Analyse ("Level1");
		Make ("succesDecouverte").AddComponent<succesDecouverte> ().succesAndroid = "ACHIEVEMENT_DECOUVERTE_ID";

		level.phase0 = S ("Phase0");
		level.phase1 = S ("Phase1");
		level.phase2 = S ("Phase2");
		level.phase3 = S ("Phase3");
		level.croixSprite = S ("Croix");
		level.phraseMort = S ("PhraseMort");
		level.phraseMortHard = S ("PhraseMortHard");
		level.sonFermeture = new AudioClip ("fermeture", 0.3f);
		level.sonPiece = new AudioClip ("piece", 0.5f);
		level.sonMauvaiseFenetre = new AudioClip ("mauvaiseFenetre", 0.3f);
		foreach (int n in new[] { 1, 5, 10, 15, 20, 30, 40, 50, 60 }) {
			GameObject plus = Make ("Plus" + n, sprite: "Plus" + n);
			plus.AddComponent<plus> ();
			// Each number needs a public basicLevel field named plus followed by the number
			// (plus1, plus5 and so on). Host.Prefab removes the object built from the scene and
			// keeps it only as a template.
			typeof(basicLevel).GetField ("plus" + n).SetValue (level, Host.Prefab (plus));
		}
		GameObject explication = Make ("Explication", sprite: "Explication");
		explication.AddComponent<tutoTemp> ().dureeVie = 5;
		level.panneauExplication = Host.Prefab (explication);

		GameObject pause = Make ("MenuPause", sprite: "MenuPause");
		Digits (pause);
		pause.AddComponent<menu> ();
		Number ("s", -1, 1, pause.transform);
		Number ("best", -1, 0, pause.transform);
		Button<boutonResume> ("Resume", 0, -1.5f, pause.transform);
		Button<boutonScene> ("Home", 0, -3, pause.transform).nomScene = "Home";
		level.menuPause = Host.Prefab (pause);

		GameObject death = Make ("MenuMort", sprite: "MenuMort");
		Digits (death);
		menuMort deathMenu = death.AddComponent<menuMort> ();
		deathMenu.sonMort = new AudioClip ("mort", 1);
		// The unlock panels Niveau2 to Niveau7 fill the fields panneau_niveau_debloque2 to
		// panneau_niveau_debloque7 in the same way.
		for (int n = 2; n <= 7; n++)
			typeof(menuMort).GetField ("panneau_niveau_debloque" + n).SetValue (deathMenu, Host.Prefab (Make ("Niveau" + n, 0, 0, "Niveau" + n)));
		string[] numbers = { "s", "best", "g", "G", "S" };
		for (int i = 0; i < numbers.Length; i++)
			Number (numbers [i], -1, 2 - i, death.transform);
		Make ("phraseMort", 0, 3.5f, "PhraseMort", death.transform).AddComponent<phraseMort> ();
		Make ("scoreMortMenu", -2, 2, "ScoreHard", death.transform).AddComponent<scoreMortMenu> ().scoreHard = S ("ScoreHard");
		Button<boutonRetry> ("Retry", -1.5f, -3.5f, death.transform);
		Button<boutonScene> ("Home", 0, -3.5f, death.transform).nomScene = "Home";
		Button<FacebookBouton> ("Facebook", 1.5f, -3.5f, death.transform);
		level.menuMort = Host.Prefab (death);
	}
}
