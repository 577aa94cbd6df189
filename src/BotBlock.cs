using UnityEngine;

/// <summary>
/// A bot's block. The blast values are shared by every bot; the menu resets them.
/// </summary>
public class BotBlock : MonoBehaviour
{
	public static float blastSize;
	public static float blastSpeed;
}
