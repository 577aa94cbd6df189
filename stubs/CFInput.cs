// Stand-in for Control Freak's CFInput, the on-screen stick, which can't be had here: an axis
// reads what the host has set in axes, or 0.
using System.Collections.Generic;

public static class CFInput {
	public static readonly Dictionary<string, float> axes = new Dictionary<string, float> ();

	public static float GetAxis(string axisName)
	{
		float value;
		return axes.TryGetValue (axisName, out value) ? value : 0;
	}
}
