// Stand-in for DOTween (DG.Tweening), which can't be had here: a local Y move that the frame loop
// runs, linear whatever the ease.
using System.Collections;
using UnityEngine;

namespace DG.Tweening {

public enum Ease { Linear }

public class Tweener {
	public Tweener SetEase(Ease ease)
	{
		return this;
	}
}

public static class ShortcutExtensions {
	public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration)
	{
		PlayerLoop.Start (target.gameObject, null, MoveY (target, endValue, duration));
		return new Tweener ();
	}

	static IEnumerator MoveY(Transform target, float endValue, float duration)
	{
		float startValue = target.localPosition.y;
		for (float elapsed = 0; elapsed < duration;) {
			yield return null;
			elapsed += Time.deltaTime;
			Vector3 position = target.localPosition;
			position.y = Mathf.Lerp (startValue, endValue, elapsed / duration);
			target.localPosition = position;
		}
	}
}

}
