/*
 * Menu handler that switches the interface language and moves an invader marker beside the chosen
 * language's button. Each button callback changes the language through Interface and then
 * repositions the marker; OnEnable repositions it so the marker matches the stored language
 * whenever the menu opens.
 */
using UnityEngine;

public class LanguageSelect : MonoBehaviour {

    public GameObject Invader;
    public GameObject ButtonEnglish;
    public GameObject ButtonRussian;

	// Use this for initialization
	void OnEnable () {
        MoveInvader();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void English()
    {
        Interface.Instance.SetEnglish();

        MoveInvader();
    }

    public void Russian()
    {
        Interface.Instance.SetRussian();

        MoveInvader();
    }

    public void MoveInvader()
    {
        // The marker sits 300 units right of the button at the same height; for any other
        // language, such as Ukrainian, it keeps its current position.
        if (Translation.UserLanguage == Translation.Language.English)
        {
            Vector3 v = new Vector3(ButtonEnglish.transform.localPosition.x + 300, ButtonEnglish.transform.localPosition.y, 0);
            Invader.transform.localPosition = v;
        }
        else if (Translation.UserLanguage == Translation.Language.Russian)
        {
            Vector3 v = new Vector3(ButtonRussian.transform.localPosition.x + 300, ButtonRussian.transform.localPosition.y, 0);
            Invader.transform.localPosition = v;
        }
    }
}
