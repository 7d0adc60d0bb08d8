/*
 * Shows one ingredient slot: both setters give the child sprite the icon name, with setEmpty
 * fading it to 30% alpha and setOpened drawing it fully opaque. setCount fills the optional label,
 * leaving it blank at zero or below.
 */
using UnityEngine;

public class Ingridient : MonoBehaviour
{
	public void setEmpty()
	{
		UISprite icon = GetComponentInChildren<UISprite>();
		icon.spriteName = this.icon_type;
		icon.color = this.Locked;
	}

	public void setOpened()
	{
		UISprite icon = GetComponentInChildren<UISprite>();
		icon.spriteName = this.icon_type;
		icon.color = this.Unlocked;
	}

	public void setCount(int c)
	{
		if (this.CountLabel != null)
		{
			if (c > 0)
			{
				this.CountLabel.text = c.ToString();
			}
			else
			{
				this.CountLabel.text = string.Empty;
			}
		}
	}

	public string type;

	public string icon_type;

	public UILabel CountLabel;

	public BarController.IngridientType IngridientType;

	private Color Locked = new Color(1f, 1f, 1f, 0.3f);

	private Color Unlocked = new Color(1f, 1f, 1f, 1f);
}
