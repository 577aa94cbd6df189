/*
 * Wraps PlayerPrefs so the rest of the game reads and writes saved progress and settings through
 * one shared object: coins, player name and selection, purchases, gun choices, per-video reward
 * flags, and graphics, volume and sensitivity settings. Each getter and setter pair uses the same
 * key, so a value written by one is read back by the other in later sessions. Instance builds the
 * object on first access and returns that same object afterward.
 */
using UnityEngine;
public class GameData : MonoBehaviour {

	/// <summary>
	/// Holds the object returned by Instance; it stays null until Instance is first read.
	/// </summary>
	private static GameData instance;

	GameData()
	{}

	public static GameData Instance
	{
		get {if (instance == null) {instance = new GameData ();} return instance;}
	}
		
	/// <summary>
	/// Clears only coins, gun choices and purchases. The player name, the Player array, the
	/// watch-video flags and the graphics, volume and sensitivity settings are kept.
	/// </summary>
	public void DeleteData(){
		PlayerPrefs.DeleteKey ("coins");
		PlayerPrefs.DeleteKey ("Guns");
		PlayerPrefs.DeleteKey ("PurchasedItem");
		PlayerPrefs.DeleteKey ("currentGun");
	}

	public int GetCoins(){
		return PlayerPrefs.GetInt ("coins", 0);
	}

	public void SetCoins(int coins){
		PlayerPrefs.SetInt ("coins",coins);
		return ;
	}

	public int[] GetPlayer(){
		return PlayerPrefsX.GetIntArray ("Player", 0, 1);
	}

	public void SetPlayer(int[] playerIndex){
		PlayerPrefsX.SetIntArray ("Player",playerIndex);
		return ;
	}

	public string GetPlayerName(){
		return PlayerPrefs.GetString ("playerName","Player");
	}

	public void SetPlayerName(string playerName){
		PlayerPrefs.SetString ("playerName",playerName);
		return ;
	}

	//Purchase
	public int[] GetPurchaseItemList(){
		return PlayerPrefsX.GetIntArray ("PurchasedItem", 0, 1);
	}

	public void SetPurchasedItemList(int[] items){
		PlayerPrefsX.SetIntArray ("PurchasedItem",items);
	}

	public int GetCurrentGunIndex(){
		// With no saved key, PlayerPrefs.GetInt returns 0, so index 0 is selected by default.
		return PlayerPrefs.GetInt ("currentGun");
	}

	public void SetCurrentGunIndex(int gunIdex){
		PlayerPrefs.SetInt ("currentGun", gunIdex);
	}

	public int GetGuns(){
		// GameManager uses this value to pick which entry of its blocks array to activate, so it
		// must stay within that array's range.
		return PlayerPrefs.GetInt ("Guns");
	}

	public void SetGuns(int GunIndex){
		PlayerPrefs.SetInt ("Guns", GunIndex);
	}

	public int GetWatchVideo1(){
		// Keys begin with "GetWatchVideo" in both the getters and the setters. Renaming one side
		// alone would split the stored value from the one read back.
		return PlayerPrefs.GetInt ("GetWatchVideo1");
	}
	public int GetWatchVideo2(){
		return PlayerPrefs.GetInt ("GetWatchVideo2");
	}
	public int GetWatchVideo3(){
		return PlayerPrefs.GetInt ("GetWatchVideo3");
	}
	public int GetWatchVideo4(){
		return PlayerPrefs.GetInt ("GetWatchVideo4");
	}
	public int GetWatchVideo5(){
		return PlayerPrefs.GetInt ("GetWatchVideo5");
	}
	public int GetWatchVideo6(){
		return PlayerPrefs.GetInt ("GetWatchVideo6");
	}
	public int GetWatchVideo7(){
		return PlayerPrefs.GetInt ("GetWatchVideo7");
	}
	public int GetWatchVideo8(){
		return PlayerPrefs.GetInt ("GetWatchVideo8");
	}
	public int GetWatchVideo9(){
		return PlayerPrefs.GetInt ("GetWatchVideo9");
	}
	public int GetWatchVideo10(){
		return PlayerPrefs.GetInt ("GetWatchVideo10");
	}

	public void SetWatchVideo1(int value){
		PlayerPrefs.SetInt ("GetWatchVideo1",value);
	}
	public void SetWatchVideo2(int value){
		PlayerPrefs.SetInt ("GetWatchVideo2",value);
	}
	public void SetWatchVideo3(int value){
		PlayerPrefs.SetInt ("GetWatchVideo3",value);
	}
	public void SetWatchVideo4(int value){
		PlayerPrefs.SetInt ("GetWatchVideo4",value);
	}
	public void SetWatchVideo5(int value){
		PlayerPrefs.SetInt ("GetWatchVideo5",value);
	}
	public void SetWatchVideo6(int value){
		PlayerPrefs.SetInt ("GetWatchVideo6",value);
	}
	public void SetWatchVideo7(int value){
		PlayerPrefs.SetInt ("GetWatchVideo7",value);
	}
	public void SetWatchVideo8(int value){
		PlayerPrefs.SetInt ("GetWatchVideo8",value);
	}
	public void SetWatchVideo9(int value){
		PlayerPrefs.SetInt ("GetWatchVideo9",value);
	}
	public void SetWatchVideo10(int value){
		PlayerPrefs.SetInt ("GetWatchVideo10",value);
	}

	public int GetGraphicLevel(){
		return PlayerPrefs.GetInt ("GraphicSetting",0);
	}

	public void SetGraphicLevel(int num){
		PlayerPrefs.SetInt ("GraphicSetting",num);
		return ;
	}

	public float GetVolum(){
		// An unset volume reads back as 1f, and an unset sensitivity below reads back as 3f.
		return PlayerPrefs.GetFloat ("SoundVolume",1f) ;
	}

	public void SetVolum(float num){
		PlayerPrefs.SetFloat ("SoundVolume",num);
		return ;
	}

	public float GetSenstivty(){
		return PlayerPrefs.GetFloat ("senstivity",3f) ;
	}

	public void SetSenstivty(float value){
		PlayerPrefs.SetFloat ("senstivity",value);
		return ;
	}

}
