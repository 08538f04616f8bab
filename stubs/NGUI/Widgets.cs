// Stand-in for NGUI's widgets, panel, slider/scroll bar and scroll view: plain state, nothing is drawn.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public float alpha = 1f;
	public Color color = Color.white;
	public int width = 100;
	public int height = 100;

	public void SetDimensions(int w, int h)
	{
		width = w;
		height = h;
	}
}

public class UISprite : UIWidget
{
	public string spriteName;
	public float fillAmount = 1f;
}

public class UILabel : UIWidget
{
	public string text = "";
}

public class UIPanel : MonoBehaviour
{
	public float alpha = 1f;
}

// Like NGUI's progress bars, value stays within 0..1, and onChange is told on start and whenever the value moves.
public class UISlider : MonoBehaviour
{
	float current;
	public System.Action onChange;

	public float value
	{
		get => current;
		set
		{
			float v = Mathf.Clamp01(value);
			if (v != current)
			{
				current = v;
				onChange?.Invoke();
			}
		}
	}

	void Start() => onChange?.Invoke();
}

public class UIScrollBar : UISlider
{
}

public class UIScrollView : MonoBehaviour
{
	public bool isbepress;

	public void ResetPosition()
	{
	}
}
