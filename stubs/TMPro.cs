// Stand-in for TextMesh Pro (TMPro), which can't be had here: the label's settings, with nothing
// drawn.
using UnityEngine;

namespace TMPro {

public enum TextAlignmentOptions { Center }

public class TextMeshPro : Component {
	public TextAlignmentOptions alignment;
	public float fontSize;
	public string text;
	public Color32 color;
}

}
