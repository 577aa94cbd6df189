// Stand-in for Unity UI (UnityEngine.UI), which can't be had here: the text, image and input field
// that the game sets, with nothing drawn.
using System;

namespace UnityEngine.UI {

public class Text : Behaviour {
	public string text = "";
}

public class Image : Behaviour {
	public Sprite sprite;
}

public class InputField : Behaviour {
	string value = "";
	public Action<string> onValueChanged;

	/// <summary>
	/// Setting a new text fires onValueChanged, as Unity does.
	/// </summary>
	public string text {
		get { return value; }
		set {
			if (this.value == value) {
				return;
			}
			this.value = value;
			onValueChanged?.Invoke (value);
		}
	}
}

}
