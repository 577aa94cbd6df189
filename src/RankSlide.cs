using UnityEngine;

/// <summary>
/// One row of the game over board. kills is copied from kill at game over so the rows can be
/// sorted by it.
/// </summary>
public class RankSlide : MonoBehaviour
{
	public KillManager kill;
	public int kills;
}
