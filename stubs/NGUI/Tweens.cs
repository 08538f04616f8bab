// Stand-in for NGUI's TweenPosition and TweenAlpha (playing jumps straight to the end value) and NGUITools.SetActive.
using UnityEngine;

public class TweenPosition : MonoBehaviour
{
	public Vector3 from;
	public Vector3 to;

	public void PlayForward() => transform.localPosition = to;
	public void PlayReverse() => transform.localPosition = from;
}

public class TweenAlpha : MonoBehaviour
{
	public float from = 0f;
	public float to = 1f;

	public void PlayForward() => SetAlpha(to);
	public void PlayReverse() => SetAlpha(from);

	void SetAlpha(float a)
	{
		UIWidget widget = GetComponent<UIWidget>();
		if (widget != null)
		{
			widget.alpha = a;
			return;
		}
		UIPanel panel = GetComponent<UIPanel>();
		if (panel != null)
		{
			panel.alpha = a;
		}
	}
}

public static class NGUITools
{
	// Sets the object and all its children active or inactive.
	public static void SetActive(GameObject go, bool state)
	{
		if (go != null)
		{
			go.SetActiveRecursively(state);
		}
	}
}
