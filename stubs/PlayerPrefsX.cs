// Stand-in for the PlayerPrefsX script, which isn't here: an int array kept in PlayerPrefs as
// one comma-separated string under the same key, so PlayerPrefs.DeleteKey clears it.
using System;
using System.Linq;
using UnityEngine;

public static class PlayerPrefsX {
	public static int[] GetIntArray(string key, int defaultValue, int defaultSize)
	{
		string stored = PlayerPrefs.GetString (key, null);
		if (stored == null) {
			return Enumerable.Repeat (defaultValue, defaultSize).ToArray ();
		}
		return stored.Split (',', StringSplitOptions.RemoveEmptyEntries).Select (int.Parse).ToArray ();
	}

	public static bool SetIntArray(string key, int[] intArray)
	{
		PlayerPrefs.SetString (key, string.Join (",", intArray));
		return true;
	}
}
