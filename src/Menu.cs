/*
 * Handles the main-menu buttons: starting play, opening skins, store links, the ad-removal
 * purchase and restore, and saving the typed player name.
 */
using UnityEngine;
using UnityEngine.UI;

public class Menu : MonoBehaviour 
{
	[Header("References")]
	public GameObject menu;
	public GameObject gamePlay;
	public GameObject btnPlay;
	public GameObject playerSelection;
	public GameObject inputField;
	public InputField playeNameInputField;
	public SoundManager soundmanager;
	MyIAPManager inAppScript;
	void Start ()
	{	
		// Needs a scene object named exactly "MyIAPManager" that carries this component, or the
		// purchase buttons cannot reach it.
		inAppScript = GameObject.Find("MyIAPManager").GetComponent<MyIAPManager>();
		// Assigns BotBlock's static blastSize and blastSpeed each time the menu starts.
		BotBlock.blastSize = 2.5f;
		BotBlock.blastSpeed = 8;
		playeNameInputField.text = GameData.Instance.GetPlayerName ();
	}

	public void Play ()
	{	
		gamePlay.SetActive (true);
		menu.SetActive (false);
		soundmanager.btnClickSound ();
	}
	public void Skins ()
	{	
		btnPlay.SetActive(false);
		inputField.SetActive(false);
		playerSelection.SetActive (true);
		soundmanager.btnClickSound ();
	}

	public void MoreGames ()
	{
		Application.OpenURL ("https://play.google.com/store/apps/developer?id=ExampleStudio&hl=en");
		soundmanager.btnClickSound ();
	}

	public void RateUs ()
	{			
		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.example.blockarena");
		soundmanager.btnClickSound ();
	}

	public void RemoveAds ()
	{
		//0 is number of removeads class
		inAppScript.BuyProductID (MyIAPManager.purchaseIDController [0].purchaseID, 0);
	}

	public void Restore ()
	{
		inAppScript.RestorePurchases ();
	}

	/// <summary>
	/// Saves the typed name, then copies it to Block.Instance's label and to its KillManager name,
	/// so the name shown in play updates without a reload.
	/// </summary>
	public void OnValueChangedOfPlayer(){
		GameData.Instance.SetPlayerName (playeNameInputField.text);
		Block.Instance.playerName.text = GameData.Instance.GetPlayerName ();
		Block.Instance.GetComponent<KillManager> ().name = GameData.Instance.GetPlayerName ();

	}
}
