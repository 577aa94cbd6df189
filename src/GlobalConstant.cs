/*
 * Static flags shared by scripts. They outlive scene reloads, so GameManager.Start resets two of
 * them.
 */
using UnityEngine;

public class GlobalConstant : MonoBehaviour {
	public static bool isGameOver;
	public static bool isGameStarted;
	public static bool isbuyItem;
	public static bool isGunStor;
	public static bool isPause;
	public static int watchVideo=1;
}
