/*
 * Holds one promoted game's icon and link. SetSprite wraps the whole texture in a sprite for the
 * attached UI Image, and OpenUrl opens the link only once SetLink has set a non-empty one.
 */
using MiniJSON;
using UnityEngine;
using UnityEngine.UI;

public class GameButton : MonoBehaviour
{
    private SpriteRenderer thisSprite;

    private string GameLink = string.Empty;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void SetSprite(Texture2D tex)
    {
        Sprite TempSprite = Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), Vector2.zero);

        GetComponent<Image>().sprite= TempSprite;
    }

    public void SetLink(string text)
    {
        GameLink = text;
    }

    public void OpenUrl()
    {
        if (GameLink != string.Empty)
        {
            Application.OpenURL(GameLink);
        }
    }
}
