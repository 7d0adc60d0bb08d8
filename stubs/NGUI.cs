// Stand-in for the NGUI plug-in: the widgets hold what the game sets; nothing is drawn.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;
}

public class UILabel : UIWidget
{
	public string text = "";
}

public class UISprite : UIWidget
{
	public string spriteName = "";
	public float fillAmount = 1;
}

public class UIButton : MonoBehaviour
{
	public bool isEnabled = true;
}

public class UIScrollBar : MonoBehaviour
{
	public delegate void OnScrollBarChange(UIScrollBar sb);
	public OnScrollBarChange onChange;
	float value;
	/// <summary>Setting the value tells onChange, as dragging the bar does.</summary>
	public float scrollValue
	{
		get { return value; }
		set { this.value = Mathf.Clamp01(value); if (onChange != null) onChange(this); }
	}
}

public static class NGUITools
{
	public static bool ExitFlag;
}
