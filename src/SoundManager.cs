/*
 * Plays the click AudioSource whenever a button calls btnClickSound.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{
	public AudioSource click;

	public void btnClickSound ()
	{
		click.Play ();
	}
}
