/*
 * Tests the game's classes directly against the engine and saved prefs. Each test starts with no
 * objects, coroutines or prefs, and runs frames by hand where lifecycle methods are needed.
 */
using System.Linq;
using TMPro;
using TMPro.Examples;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine stand-in and PlayerPrefs are static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
	/// <summary>
	/// xUnit makes a new instance for each test, so this reset runs before every test.
	/// </summary>
	public GameTests()
	{
		PlayerLoop.Clear();
		PlayerPrefs.DeleteAll();
	}

	[Fact]
	public void GameDataFallsBackSavesAndDeletesOnlyProgress()
	{
		GameData data = GameData.Instance;
		Assert.Equal(0, data.GetCoins());
		Assert.Equal("Player", data.GetPlayerName());
		Assert.Equal(1f, data.GetVolum());
		Assert.Equal(3f, data.GetSenstivty());
		Assert.Equal(0, data.GetGraphicLevel());
		Assert.Equal(new[] { 0 }, data.GetPlayer());

		data.SetCoins(40);
		data.SetGuns(2);
		data.SetPurchasedItemList(new[] { 1 });
		data.SetCurrentGunIndex(1);
		data.SetPlayerName("Ann");
		data.SetVolum(0.5f);
		data.SetWatchVideo3(1);
		data.SetPlayer(new[] { 2, 1 });
		Assert.Equal(40, data.GetCoins());
		Assert.Equal(new[] { 2, 1 }, data.GetPlayer());

		// DeleteData resets coins, guns, purchases and gun index, but keeps the name, volume and
		// WatchVideo3.
		data.DeleteData();
		Assert.Equal(0, data.GetCoins());
		Assert.Equal(0, data.GetGuns());
		Assert.Equal(new[] { 0 }, data.GetPurchaseItemList());
		Assert.Equal(0, data.GetCurrentGunIndex());
		Assert.Equal("Ann", data.GetPlayerName());
		Assert.Equal(0.5f, data.GetVolum());
		Assert.Equal(1, data.GetWatchVideo3());
	}

	[Fact]
	public void MathsTurnsAnglesEvaluatesAndMapsTouches()
	{
		Vector2 left = Maths.FloatToVector2(90);
		Assert.True(left == new Vector2(-1, 0));
		Assert.Equal(90f, Maths.Vector2ToAngle(left), 3);
		Assert.Equal(3.5, Maths.Evaluate("7/2"));

		// TouchToWorld needs Camera.main, which is found by the MainCamera tag.
		new GameObject("Camera").AddComponent<Camera>().gameObject.tag = "MainCamera";
		Input.touches.Clear();
		Assert.True(Maths.TouchToWorld(5) == Vector3.zero);
		Input.touches.Add(new Touch { position = new Vector2(3, 4) });
		Assert.Equal(5f, Maths.TouchToWorld(5).z);
		Input.touches.Clear();
	}

	[Fact]
	public void Benchmark03SpawnsLabelsOfItsType()
	{
		new GameObject().AddComponent<Benchmark03>().NumberOfNPC = 3;
		var font = new Font { material = new Material() };
		var legacy = new GameObject().AddComponent<Benchmark03>();
		legacy.SpawnType = 1;
		legacy.TheFont = font;
		new GameObject().AddComponent<Benchmark03>().NumberOfNPC = 0;
		// One frame runs each Benchmark03's lifecycle. The first spawns 3 TextMeshPro labels,
		// legacy spawns 12 TextMeshes with its count unset, and the third spawns none.
		PlayerLoop.Frame();

		Assert.Equal(3, Object.FindObjectsOfType<TextMeshPro>().Count(t => t.text == "@"));
		TextMesh[] meshes = Object.FindObjectsOfType<TextMesh>();
		Assert.Equal(12, meshes.Count(t => t.text == "@" && t.font == font));
		// Each TextMesh brings a MeshRenderer through RequireComponent, and its sharedMaterial
		// must be the font's material.
		Assert.All(meshes, t => Assert.Same(font.material, t.GetComponent<Renderer>().sharedMaterial));
	}

	[Fact]
	public void ToggleSizeTextHidesItsObject()
	{
		var toggle = new GameObject().AddComponent<ToggleSizeText>();
		toggle.ToggleState();
		Assert.False(toggle.gameObject.activeSelf);
	}

	[Fact]
	public void RemoveAdsRecordsOnlyAPaidPurchaseAndRestoreRecordsOwned()
	{
		new GameObject("MyIAPManager").AddComponent<MyIAPManager>();
		var menu = new GameObject().AddComponent<Menu>();
		menu.playeNameInputField = menu.gameObject.AddComponent<InputField>();
		// This frame runs Awake and Start for the menu and the purchase manager before RemoveAds
		// is called.
		PlayerLoop.Frame();

		menu.RemoveAds();
		Assert.Equal(new[] { 0 }, GameData.Instance.GetPurchaseItemList());
		// AppStore's paid set is not cleared by the constructor, so this mark stays for the rest
		// of the run.
		AppStore.MarkPaid(MyIAPManager.purchaseIDController[0].purchaseID);
		menu.RemoveAds();
		Assert.Equal(new[] { 1 }, GameData.Instance.GetPurchaseItemList());
		GameData.Instance.DeleteData();
		menu.Restore();
		Assert.Equal(new[] { 1 }, GameData.Instance.GetPurchaseItemList());
	}

	[Fact]
	public void KillManagerGivesOnlyThePlayerTheSavedName()
	{
		GameData.Instance.SetPlayerName("Ann");
		// The player keeps the default id 0, and the bot's id 1 keeps its own name.
		var player = new GameObject().AddComponent<KillManager>();
		var bot = new GameObject().AddComponent<KillManager>();
		bot.id = 1;
		bot.name = "Max";
		PlayerLoop.Frame();
		Assert.Equal("Ann", player.name);
		Assert.Equal("Max", bot.name);
	}
}
