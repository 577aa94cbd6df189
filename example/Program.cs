// The start: does Unity's part for the game. Scene builds the game scene from the game's classes,
// as the scene's data would, and registers it as scene 0; Main runs the frame loop on the
// player's actions, read from standard input one a line.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the game scene in code. Load registers Build as the builder for index 0, and LoadLevel
/// runs it.
/// </summary>
public static class Scene
{
	/// <summary>
	/// The builder must be registered before LoadLevel(0), which invokes scenes[0] directly.
	/// LoadLevel also clears every object and coroutine first, so anything made before Load is
	/// dropped.
	/// </summary>
	public static void Load ()
	{
		PlayerLoop.scenes [0] = Build;
		Application.LoadLevel (0);
	}

	/// <summary>
	/// The GameObject constructor adds the object to the frame loop's list. An object made inactive
	/// gets no Awake, Start or Update, and is not found by FindObjectsOfType. Its children are
	/// hidden with it through activeInHierarchy.
	/// </summary>
	static GameObject Make (string name, Transform parent = null, bool active = true)
	{
		var go = new GameObject (name);
		go.transform.parent = parent;
		go.SetActive (active);
		return go;
	}

	static T Make<T> (string name, Transform parent = null, bool active = true) where T : Component
	{
		return Make (name, parent, active).AddComponent<T> ();
	}

	/// <summary>
	/// Each crown starts hidden under its competitor. The player gets id 0 and an empty name. The
	/// test KillManagerGivesOnlyThePlayerTheSavedName shows that a KillManager with id 0 takes the
	/// saved player name when frames run.
	/// </summary>
	static KillManager Competitor (string objectName, int id, string name)
	{
		var competitor = Make<KillManager> (objectName);
		competitor.id = id;
		competitor.name = name;
		competitor.crown = Make ("Crown", competitor.transform, false);
		return competitor;
	}

	static Transform Point (string name, float x, float z)
	{
		Transform point = Make (name).transform;
		point.position = new Vector3 (x, 0, z);
		return point;
	}

	static void Build ()
	{
		// Looking down, so that the stick's up is the world's forward.
		var camera = Make<Camera> ("Main Camera");
		// Camera.main finds the camera by this tag.
		camera.gameObject.tag = "MainCamera";
		camera.transform.position = new Vector3 (0, 50, 0);
		// The turn maps screen (x, y, depth) to world (x, −depth, y) around (0, 50, 0). For
		// example, ScreenToWorldPoint of (3, 4, 5) gives (3, 45, 4).
		camera.transform.rotation = Quaternion.AngleAxis (90, Vector3.right);
		Make<MyIAPManager> ("MyIAPManager");
		var sound = Make<SoundManager> ("SoundManager");
		// btnClickSound plays this source.
		sound.click = sound.gameObject.AddComponent<AudioSource> ();

		KillManager player = Competitor ("Block", 0, "");
		player.gameObject.AddComponent<Block> ().playerName = Make<Text> ("Name", player.transform);
		var car = player.gameObject.AddComponent<ThidPersonExampleController> ();
		car.controll = ThidPersonExampleController.Controll.Mobile;
		player.gameObject.AddComponent<AudioSource> ();
		car.CarEngineSound = Make<AudioSource> ("Engine", player.transform);
		car.Tire1 = Make<TrailRenderer> ("Tire1", player.transform);
		car.Tire2 = Make<TrailRenderer> ("Tire2", player.transform);
		car.Dust1 = Make<ParticleSystem> ("Dust1", player.transform);
		car.Dust2 = Make<ParticleSystem> ("Dust2", player.transform);
		// The player comes first, then Bot1 to Bot4 with ids 1 to 4. For example, the name at
		// index 0, Max, becomes Bot1 with id 1. This order is kept by manager.bots, which skips
		// the player, and by the rank slides.
		KillManager[] competitors = new[] { player }.Concat (new[] { "Max", "Zoe", "Kai", "Ivy" }
			.Select ((name, i) => Competitor ("Bot" + (i + 1), i + 1, name))).ToArray ();

		var menuPanel = Make ("Menu");
		var menu = menuPanel.AddComponent<Menu> ();
		menu.menu = menuPanel;
		menu.soundmanager = sound;
		menu.inputField = Make ("NameField", menuPanel.transform);
		menu.playeNameInputField = menu.inputField.AddComponent<InputField> ();
		// The typed text is ignored here. InputField.text fires this only when the text changes.
		menu.playeNameInputField.onValueChanged = text => menu.OnValueChangedOfPlayer ();
		menu.btnPlay = Make ("Play", menuPanel.transform);
		menu.playerSelection = Make ("PlayerSelection", menuPanel.transform, false);
		// GamePlay has no parent and starts inactive, so all its children stay out of the loop
		// until it is activated.
		menu.gamePlay = Make ("GamePlay", null, false);
		var gamePlay = menu.gamePlay.AddComponent<GamePlay> ();
		gamePlay.readyBG = Make ("ReadyBG", menu.gamePlay.transform);
		gamePlay.readyText = Make<Text> ("Ready", gamePlay.readyBG.transform);
		gamePlay.tutorial = Make ("Tutorial", menu.gamePlay.transform);
		gamePlay.rankPannel = Make ("RankPanel", menu.gamePlay.transform, false);
		gamePlay.timeBar = Make ("TimeBar", menu.gamePlay.transform, false);
		gamePlay.killBar = Make ("KillBar", menu.gamePlay.transform, false);
		gamePlay.timeToToggleTutorial = 3;

		var manager = Make<GameManager> ("GameManager");
		manager.soundmanager = sound;
		manager.player = player.gameObject;
		// Two skins are added as hidden children of the player.
		manager.blocks = new[] { Make ("Skin0", player.transform, false), Make ("Skin1", player.transform, false) };
		manager.bots = competitors.Skip (1).Select (bot => bot.gameObject).ToArray ();
		manager.blockPositions = new Transform[3];
		// There are three spawn sets, 20 apart on x. In set s the player spawns at (20s, 0, 0) and
		// bot i at x = 20s + 5i − 8, z = 10. For example, set 1 gives the player (20, 0, 0) and
		// bots at x 12, 17, 22 and 27.
		for (int set = 0; set < 3; set++) {
			manager.blockPositions [set] = Point ("Spawn" + set, set * 20, 0);
			var bots = new GameManager.BotPositions ();
			for (int i = 0; i < 4; i++) {
				bots.bot.Add (Point ("BotSpawn" + set + i, set * 20 + i * 5 - 8, 10));
			}
			manager.botPositions.Add (bots);
		}
		// Four rank rows, Rank1 to Rank4, go under the hidden RankPanel.
		for (int i = 1; i <= 4; i++) {
			manager.gamePlayRanks.Add (new GameManager.GamePlayRanks {
				name = Make<Text> ("Rank" + i, gamePlay.rankPannel.transform),
				score = Make<Text> ("Score" + i, gamePlay.rankPannel.transform)
			});
		}
		manager.gamePlayTimer = Make<Text> ("Clock", gamePlay.timeBar.transform);
		// This text and gameOverCoins are both named Coins, so a wait printout can show two Coins
		// lines.
		manager.playerKills = Make<Text> ("Coins", gamePlay.killBar.transform);
		manager.alert = Make ("Alert", menu.gamePlay.transform, false);
		manager.alertTimer = Make<Text> ("AlertClock", manager.alert.transform);
		manager.gamePlayPannel = menu.gamePlay;
		manager.gameOverPannel = Make ("GameOver", null, false);
		manager.playerPos = Make<Text> ("Place", manager.gameOverPannel.transform);
		manager.gameOverCoins = Make<Text> ("Coins", manager.gameOverPannel.transform);
		manager.spinPannel = Make ("SpinPanel", null, false);
		manager.winBar = new Sprite ();
		manager.otherBar = new Sprite ();
		// One slide is made for each of the five competitors, in competitor order. Each has a Bar
		// image with Name and Kills texts.
		foreach (KillManager competitor in competitors) {
			var slide = Make<RankSlide> ("Slide", manager.gameOverPannel.transform);
			slide.kill = competitor;
			Transform bar = Make<Image> ("Bar", slide.transform).transform;
			Make<Text> ("Name", bar);
			Make<Text> ("Kills", bar);
			manager.rankSlides.Add (slide);
		}
		// Five heights, 100 apart, one for each of the five slides.
		manager.gameOverSlidePosY = new float[] { 200, 100, 0, -100, -200 };
	}
}

public static class Program
{
	/// <summary>
	/// click accepts only these names, spelled as they stand.
	/// </summary>
	static readonly string[] buttons = { "Play", "Skins", "MoreGames", "RateUs", "RemoveAds", "Restore", "Spin", "Contnue" };

	public static void Main ()
	{
		Scene.Load ();
		// One frame before any input runs Awake, OnEnable and Start for every active behaviour.
		PlayerLoop.Frame ();
		string line;
		while ((line = Console.ReadLine ()) != null) {
			// The line splits at its first space. For example, "stick 0.5 1" gives the action
			// "stick" and the argument "0.5 1". An empty line gives the action "" and is reported
			// as unknown.
			string[] words = line.Trim ().Split (' ', 2);
			if (!Act (words [0], words.Length > 1 ? words [1].Trim () : "")) {
				Console.WriteLine ("unknown action: " + line);
			}
		}
	}

	/// <summary>
	/// Every action but wait takes one frame, as input arrives in a frame.
	/// </summary>
	static bool Act (string action, string argument)
	{
		// Any word that is not a number becomes NaN, which makes numeric false.
		float[] numbers = argument.Split (' ', StringSplitOptions.RemoveEmptyEntries)
			.Select (s => float.TryParse (s, NumberStyles.Float, CultureInfo.InvariantCulture, out float n) ? n : float.NaN).ToArray ();
		bool numeric = !numbers.Any (float.IsNaN);
		InputField field;
		MonoBehaviour button;
		if (action == "wait" && numbers.Length == 1 && numeric) {
			// The seconds are rounded to whole frames of Time.deltaTime. For example, wait 1.5
			// runs 75 frames of 0.02.
			PlayerLoop.Run (numbers [0]);
			foreach (Text text in UnityEngine.Object.FindObjectsOfType<Text> ()) {
				Console.WriteLine (text.gameObject.name + ": " + text.text);
			}
			Console.WriteLine ("Block at " + Block.Instance.transform.position);
			return true;
		}
		// With no active InputField the chain falls through to return false, so "type" is reported
		// as unknown.
		if (action == "type" && (field = UnityEngine.Object.FindObjectsOfType<InputField> ().FirstOrDefault ()) != null) {
			field.text = argument;
		} else if (action == "click" && buttons.Contains (argument) && (button = UnityEngine.Object.FindObjectsOfType<MonoBehaviour> ()
			.FirstOrDefault (b => b.enabled && b.GetType ().GetMethod (argument) != null)) != null) {
			button.GetType ().GetMethod (argument).Invoke (button, null);
		} else if (action == "stick" && numbers.Length == 2 && numeric) {
			// The axes keep their values across frames until the next stick action. Stick up is
			// world forward under the camera.
			CFInput.axes ["Horizontal"] = numbers [0];
			CFInput.axes ["Vertical"] = numbers [1];
		} else if (action == "press" || action == "release") {
			// Any argument is ignored. Frame clears both flags at its end, so a press lasts one
			// frame.
			Input.buttonDown = action == "press";
			Input.buttonUp = action == "release";
		} else {
			return false;
		}
		// The one frame lets this frame's Update see the input.
		PlayerLoop.Frame ();
		return true;
	}
}
