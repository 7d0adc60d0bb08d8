// Stand-in for the NGUI plug-in: the widgets hold what the game sets; nothing is drawn. A scroll bar
// with a box follows a drag along it.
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

	/// <summary>Dragging along the bar's box sets the value: left (or top) 0, right (or bottom) 1.</summary>
	void OnMouseDrag()
	{
		var box = GetComponent<Collider>();
		if (box == null || Camera.main == null) return;
		var b = box.bounds;
		var p = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		bool across = b.max.x - b.min.x >= b.max.y - b.min.y;
		scrollValue = across ? (p.x - b.min.x) / (b.max.x - b.min.x) : (b.max.y - p.y) / (b.max.y - b.min.y);
	}
}

public static class NGUITools
{
	public static bool ExitFlag;
}
