/*
 * Xunit tests that load the scene, drive it with PlayerLoop.Frame or PlayerLoop.Run for a number
 * of seconds, and check the menu, the round countdown and clock, the kill board, the game-over
 * payouts, the car controls and a console-scripted run of Program.Main. State is shared through
 * static singletons, PlayerPrefs and CFInput.axes, so each test begins from a reset.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class SceneTests
{
	readonly Menu menu;
	readonly GamePlay gamePlay;

	/// <summary>
	/// Xunit builds a new instance for each test, so this reset runs before every one. The name is
	/// stored before Scene.Load, and the first test expects the menu field to show it after one
	/// frame.
	/// </summary>
	public SceneTests()
	{
		PlayerPrefs.DeleteAll();
		GameData.Instance.SetPlayerName("Ann");
		CFInput.axes.Clear();
		Scene.Load();
		menu = UnityEngine.Object.FindObjectsOfType<Menu>()[0];
		gamePlay = menu.gamePlay.GetComponent<GamePlay>();
	}

	static GameManager Manager => GameManager.Instance;

	// Before the first frame, so that no board has been drawn yet; the bots follow the player.
	static void SetKills(params int[] kills)
	{
		// Index i + 1 skips the first KillManager. For example, SetKills(1, 4, 3, 2) sets the next
		// four kill counts to 1, 4, 3 and 2.
		for (int i = 0; i < kills.Length; i++)
			UnityEngine.Object.FindObjectsOfType<KillManager>()[i + 1].kills = kills[i];
	}

	[Fact]
	public void MenuShowsAndSavesTheNameAndOpensTheRoundOrTheSkins()
	{
		PlayerLoop.Frame();
		Assert.Equal("Ann", menu.playeNameInputField.text);
		Assert.Equal("Ann", Block.Instance.playerName.text);
		// Setting the field's text is expected to update GameData and the player's KillManager
		// name at once, with no frame run in between.
		menu.playeNameInputField.text = "Bob";
		Assert.Equal("Bob", GameData.Instance.GetPlayerName());
		Assert.Equal("Bob", Block.Instance.GetComponent<KillManager>().name);

		menu.Skins();
		Assert.True(menu.playerSelection.activeSelf);
		Assert.False(menu.btnPlay.activeSelf);
		menu.Play();
		Assert.True(menu.gamePlay.activeSelf);
		Assert.False(menu.menu.activeSelf);
	}

	[Fact]
	public void RoundCountsDownThenShowsTheHudAndRunsTheClock()
	{
		menu.Play();
		// Times add up: "1" at 0.5 s, "Go" at 1.5 s, and the HUD without tutorial at 3.2 s.
		PlayerLoop.Run(0.5f);
		Assert.Equal("1", gamePlay.readyText.text);
		PlayerLoop.Run(1);
		Assert.Equal("Go", gamePlay.readyText.text);
		Assert.False(gamePlay.rankPannel.activeSelf);
		PlayerLoop.Run(1.7f);
		Assert.True(gamePlay.rankPannel.activeSelf && gamePlay.timeBar.activeSelf && gamePlay.killBar.activeSelf);
		Assert.False(gamePlay.readyBG.activeSelf || gamePlay.tutorial.activeSelf);
		PlayerLoop.Run(15);
		// Seconds are not zero-padded, as "1 : 0" shows.
		Assert.Equal("1 : 15", Manager.gamePlayTimer.text);
		PlayerLoop.Run(15.3f);
		Assert.Equal("1 : 0", Manager.gamePlayTimer.text);
	}

	[Fact]
	public void BoardListsTheTopThreeAndThePlayerCrownsTheLeaderAndAlertsAtTwentySeconds()
	{
		// The player keeps 0 kills. The board lists Zoe 4, Kai 3 and Ivy 2, then Ann with 0, even
		// though a bot with 1 kill outranks her.
		SetKills(1, 4, 3, 2);
		menu.Play();
		PlayerLoop.Run(3.2f);
		Assert.Equal(new[] { "Zoe", "Kai", "Ivy", "Ann" }, Manager.gamePlayRanks.Select(r => r.name.text));
		Assert.Equal(new[] { "4", "3", "2", "0" }, Manager.gamePlayRanks.Select(r => r.score.text));
		Assert.Equal("Zoe", Assert.Single(Manager.botsBlockList, k => k.crown.activeSelf).name);

		// The alert is on at 73.7 s and still on at 77.7 s, and it is off by 78.7 s.
		PlayerLoop.Run(70.5f);
		Assert.True(Manager.alert.activeSelf);
		PlayerLoop.Run(4);
		Assert.True(Manager.alert.activeSelf);
		PlayerLoop.Run(1);
		Assert.False(Manager.alert.activeSelf);
	}

	[Fact]
	public void GameOverPaysThePlaceSortsTheSlidesAndContinuesToAFreshRound()
	{
		// Each tuple holds the bots' kills, then the player's expected place and coin text. With
		// no bot kills the player is 1st and gets 150.
		var places = new[] { (new[] { 5 }, "2nd", "100"), (new[] { 5, 4 }, "3rd", "50"), (new[] { 5, 4, 3, 2 }, "5th", "0"), (new int[0], "1st", "150") };
		foreach (var (kills, place, coins) in places) {
			PlayerPrefs.DeleteKey("coins");
			Scene.Load();
			SetKills(kills);
			UnityEngine.Object.FindObjectsOfType<Menu>()[0].Play();
			PlayerLoop.Run(94);
			Assert.Equal(place, Manager.playerPos.text);
			Assert.Equal(coins, Manager.gameOverCoins.text);
			// Kills are padded with zeros to five slides and expected in descending order. Only
			// the first slide uses winBar.
			Assert.Equal(kills.Concat(new int[5 - kills.Length]).OrderDescending(), Manager.rankSlides.Select(s => s.kills));
			Assert.Equal(new[] { Manager.winBar, Manager.otherBar, Manager.otherBar, Manager.otherBar, Manager.otherBar },
				Manager.rankSlides.Select(s => s.transform.GetChild(0).GetComponent<UnityEngine.UI.Image>().sprite));
		}

		PlayerPrefs.DeleteKey("coins");
		Scene.Load();
		// With the object renamed, the player is still 1st but is paid 0 coins.
		GameObject.Find("Block").name = "Other";
		UnityEngine.Object.FindObjectsOfType<Menu>()[0].Play();
		PlayerLoop.Run(94);
		Assert.Equal("1st", Manager.playerPos.text);
		Assert.Equal("0", Manager.gameOverCoins.text);

		Manager.Spin();
		Assert.True(Manager.spinPannel.activeSelf);
		Assert.False(Manager.gameOverPannel.activeSelf);
		// One frame after Contnue, the clock shows a fresh round of 1 : 30.
		Manager.Contnue();
		PlayerLoop.Frame();
		Assert.Equal("1 : 30", Manager.gamePlayTimer.text);
		Assert.False(Manager.gameOverPannel.activeSelf);
	}

	[Fact]
	public void CarDrivesWithTheStickSkidsOnTurnsAndFadesTheEngine()
	{
		menu.Play();
		PlayerLoop.Run(3.2f);
		var car = ThidPersonExampleController.Instance;
		Vector3 start = car.transform.position;
		// Full forward stick moves the car 0.2 units along world forward in one frame. Tire1 and
		// Dust1 are on that frame and off the next.
		CFInput.axes["Vertical"] = 1;
		PlayerLoop.Frame();
		Assert.True(car.transform.position == start + Vector3.forward * 0.2f, car.transform.position.ToString());
		Assert.Equal(3, car.Tire1.time);
		Assert.True(car.Dust1.isPlaying);
		PlayerLoop.Frame();
		Assert.Equal(0, car.Tire1.time);
		Assert.False(car.Dust1.isPlaying);

		// A stick value of 0.01 is expected to leave both position and heading unchanged.
		CFInput.axes["Vertical"] = 0.01f;
		start = car.transform.position;
		PlayerLoop.Frame();
		Assert.True(car.transform.forward == Vector3.forward && car.transform.position == start);

		// After one second held, the engine volume is 0.05 to two decimals. One second after
		// release it is 0.
		Input.buttonDown = true;
		PlayerLoop.Run(1);
		Assert.Equal(0.05f, car.CarEngineSound.volume, 2);
		Input.buttonUp = true;
		PlayerLoop.Run(1);
		Assert.Equal(0f, car.CarEngineSound.volume, 2);
	}

	[Fact]
	public void StartPlaysTypedActionsFromTheMenuToTheGameOver()
	{
		var output = new StringWriter();
		// Each line is one action. The unknown "fly" is reported and the script carries on.
		Console.SetIn(new StringReader("type Alice\nclick Play\nstick 0 1\nwait 5\nfly\nwait 90\n"));
		Console.SetOut(output);
		Program.Main();
		// Restores real stdout so that output from later tests does not go into the captured
		// writer.
		Console.SetOut(new StreamWriter(Console.OpenStandardOutput()) { AutoFlush = true });
		Assert.Contains("Clock: 1 : 28", output.ToString());
		Assert.Contains("unknown action: fly", output.ToString());
		Assert.Contains("Place: 1st\nCoins: 150", output.ToString());
	}
}
