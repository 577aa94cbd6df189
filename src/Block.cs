using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The player's block. The menu writes the player's name onto playerName.
/// </summary>
public class Block : MonoBehaviour
{
	public static Block Instance;
	public Text playerName;

	void Awake ()
	{
		Instance = this;
	}
}
