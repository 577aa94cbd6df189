/*
 * Holds the kill count and display name for each combatant. Id 0 marks the player, whose name
 * comes from saved data.
 */
using UnityEngine;
using UnityEngine.UI;

public class KillManager : MonoBehaviour 
{
	
	public GameObject crown;
	public int kills;
	public int id;
	public string name;

	void Start ()
	{
		if (id == 0){
			name = GameData.Instance.GetPlayerName ();
		}
	}
}
