/*
 * Runs one timed match. It places the player and bots at one of three spawn sets, refreshes a kill
 * leaderboard and countdown every frame, and when time runs out shows ranked game-over slides and
 * coin rewards. The countdown advances only while GlobalConstant.isGameStarted is true, and
 * GameOver runs once because isGameOver guards it. Every KillManager in the scene takes part, and
 * the one with id 0 counts as the player.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Linq;
using System;
using DG.Tweening;


public class GameManager : MonoBehaviour {

	public static GameManager Instance;

	[Serializable]
	public class GamePlayRanks
	{
		public Text score;
		public Text name;
	}

	[Serializable]
	public class BotPositions
	{
		public List<Transform> bot = new List<Transform>();
	}

	float gameTimer=90f;
	public List<RankSlide> rankSlides = new List<RankSlide>();
	public List<KillManager> botsBlockList = new List<KillManager>();
	public List<KillManager> OrderList = new List<KillManager>();
	public List<GamePlayRanks> gamePlayRanks = new List<GamePlayRanks>();
	public List<BotPositions> botPositions = new List<BotPositions>();
	[Header("Attributes")]
	[Header("References")]
	public GameObject player;
	public GameObject spinPannel;
	public GameObject gameOverPannel;
	public GameObject gamePlayPannel;
	public GameObject[] blocks;
	public GameObject[] bots;
	public Transform[] blockPositions;
	public Sprite winBar;
	public Sprite otherBar;
	public GameObject alert;
	public float[] gameOverSlidePosY;
	public Text gamePlayTimer;
	public Text alertTimer;
	public Text playerKills;
	public Text playerPos;
	public Text gameOverCoins;
	public SoundManager soundmanager;
	float startTimer;
	int randPosNum;
	string minutes;
	string Seconds;

	void Awake ()
	{
		Instance = this;
        // Random.Range with ints excludes its upper bound, so randPosNum is 0, 1 or 2.
        // blockPositions and botPositions therefore need at least three entries, and each bot list
        // needs at least bots.Length entries.
        randPosNum = UnityEngine.Random.Range(0, 3);
		player.transform.position = blockPositions [randPosNum].position;
		player.transform.rotation = blockPositions [randPosNum].rotation;
		for (int i = 0; i < bots.Length; i++) {
			bots [i].transform.position = botPositions [randPosNum].bot [i].position;
		}
		// The saved gun index chooses which block object is shown, so it must be a valid index
		// into blocks.
		blocks [GameData.Instance.GetGuns ()].SetActive (true);
	}

	void Start (){
		playerKills.text = PlayerPrefs.GetInt ("coins").ToString ();
		GlobalConstant.isGameOver = false;
		GlobalConstant.isGameStarted = false;
		botsBlockList = FindObjectsOfType<KillManager>().ToList();
		startTimer = Time.time;
	}
	void Update ()
	{	
		// The list is re-sorted every frame by kills, highest first. At least four combatants are
		// needed for the indexes below.
		OrderList = botsBlockList.OrderByDescending(e => e.kills).ToList();

		// When the player (id 0) is outside the top four, the last row shows the player in place
		// of the fourth-ranked combatant. This keeps the player's own score on screen.
		if (OrderList [0].id != 0 && OrderList [1].id != 0 && OrderList [2].id != 0 && OrderList [3].id != 0) {
			gamePlayRanks [0].name.text = OrderList [0].name;
			gamePlayRanks [0].score.text = OrderList [0].kills.ToString();
			gamePlayRanks [1].name.text = OrderList [1].name;
			gamePlayRanks [1].score.text = OrderList [1].kills.ToString();
			gamePlayRanks [2].name.text = OrderList [2].name;
			gamePlayRanks [2].score.text = OrderList [2].kills.ToString();
			gamePlayRanks [3].name.text = player.GetComponent<KillManager> ().name;
			gamePlayRanks [3].score.text = player.GetComponent<KillManager> ().kills.ToString();
		} else {
			gamePlayRanks [0].name.text = OrderList [0].name;
			gamePlayRanks [0].score.text = OrderList [0].kills.ToString();
			gamePlayRanks [1].name.text = OrderList [1].name;
			gamePlayRanks [1].score.text = OrderList [1].kills.ToString();
			gamePlayRanks [2].name.text = OrderList [2].name;
			gamePlayRanks [2].score.text = OrderList [2].kills.ToString();
			gamePlayRanks [3].name.text = OrderList [3].name;
			gamePlayRanks [3].score.text = OrderList [3].kills.ToString();
		}

		// Only the leader wears a crown. Because the sort is stable, tied combatants keep their
		// order from botsBlockList.
		OrderList [0].crown.SetActive (true);
		OrderList [1].crown.SetActive (false);
		OrderList [2].crown.SetActive (false);
		OrderList [3].crown.SetActive (false);
		// For example, 75.4 seconds left rounds to 75 and displays as "1 : 15". That is 75 / 60 = 1 minute,
		// then 75 % 60 = 15.
		minutes = (Mathf.RoundToInt (gameTimer) / 60).ToString();
		Seconds = (Mathf.RoundToInt (gameTimer) % 60).ToString();
		gamePlayTimer.text = minutes + " : " + Seconds;
		alertTimer.text = minutes + " : " + Seconds;
			if (GlobalConstant.isGameStarted && !GlobalConstant.isGameOver && gameTimer > 0) {
				gameTimer -= Time.deltaTime;
			}
		// Setting isGameOver before calling GameOver stops this branch from firing again on later
		// frames.
		if (gameTimer <= 0 && !GlobalConstant.isGameOver) {
			GlobalConstant.isGameOver = true;
			GameOver();
		}
		// This window spans about a second of frames, and each frame starts another coroutine. The
		// first coroutine to finish hides the alert about five seconds after it appeared, and the
		// later ones hide it again.
		if (gameTimer <= 20 && gameTimer > 19) {
			alert.SetActive (true);
			StartCoroutine (toggleAlertTimer());
		}
	}

	IEnumerator toggleAlertTimer(){
		yield return new WaitForSeconds (5f);
		alert.SetActive (false);

	}

	void GameOver()
	{	
		gameOverCoins.text = GameData.Instance.GetCoins ().ToString ();
		// OrderList still holds the sort from the last Update, and rankSlides.Count must not
		// exceed its length. The index of the id 0 entry gives the place and the reward. For
		// example, index 1 prints "2nd" and adds 100 coins if that object is named "Block".
		for (int i = 0; i < rankSlides.Count; i++) {
			if (OrderList [i].id == 0) {
				switch (i) {
				case 0:
					playerPos.text = (i + 1) + "st";// Block of First should name Block
					if (OrderList [0].gameObject.name == "Block") { 
						GameData.Instance.SetCoins (PlayerPrefs.GetInt ("coins") + 150);
						gameOverCoins.text = PlayerPrefs.GetInt ("coins").ToString ();
					}
					break;
				case 1:
					playerPos.text = (i + 1) + "nd";
					if (OrderList [1].gameObject.name == "Block") { 
						GameData.Instance.SetCoins (PlayerPrefs.GetInt ("coins") + 100);
						gameOverCoins.text = PlayerPrefs.GetInt ("coins").ToString ();
					}
					break;
				case 2:
					playerPos.text = (i + 1) + "rd";
					if (OrderList [2].gameObject.name == "Block") {
						GameData.Instance.SetCoins (PlayerPrefs.GetInt ("coins") + 50);
						gameOverCoins.text = PlayerPrefs.GetInt ("coins").ToString ();
					}
					break;
				default:
					playerPos.text = (i + 1) + "th";
					break;
				}
			}

			// Each slide copies kills from its linked KillManager, then writes the name and the
			// score into the first and second children of its own first child.
			rankSlides [i].kills = rankSlides [i].kill.kills;
			rankSlides [i].transform.GetChild (0).GetChild (0).GetComponent<Text> ().text =
				 rankSlides [i].kill.name;

			rankSlides [i].transform.GetChild (0).GetChild (1).GetComponent<Text> ().text =
				 rankSlides [i].kill.kills.ToString ();

		}

		// Sorting after the copy lets the slides tween into the gameOverSlidePosY positions in
		// rank order. That array needs one entry per slide.
		rankSlides = rankSlides.OrderByDescending (e => e.kills).ToList ();
		gamePlayPannel.SetActive (false);
		gameOverPannel.SetActive (true);
		rankSlides [0].transform.GetChild (0).GetComponent<Image>().sprite = winBar;
		for (int i = 0; i < rankSlides.Count; i++) {
			if (i != 0) {
				rankSlides [i].transform.GetChild (0).GetComponent<Image>().sprite = otherBar;
			}
			rankSlides [i].transform.DOLocalMoveY (gameOverSlidePosY [i], 0.7f).SetEase (Ease.Linear);
		}
	}
	public void Spin(){
		gameOverPannel.SetActive (false);
		spinPannel.SetActive (true);
	}

	public void Contnue(){
		Application.LoadLevel(Application.loadedLevel);
		soundmanager.btnClickSound();
	}
	IEnumerator ReloadScene()
	{
		yield return new WaitForSeconds(1f);
		// Waits one second, shows an interstitial only if one is ready, then reloads the current
		// scene.
		if (AdMob.IsInterstitialReady ()) {
			AdMob.ShowInterstitial ();
		}
		Application.LoadLevel(Application.loadedLevel);
	}
}
