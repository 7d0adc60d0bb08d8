/*
 * Writes a translated string into the object's UILabel for the current user language and shrinks
 * the object for Russian or Ukrainian. Start performs the first translation, and OnEnable redoes
 * it later only when the language has changed since then. Translate always scales from the size
 * saved in Awake, so repeated calls never compound the shrink.
 */
using UnityEngine;

public class TranslateThis : MonoBehaviour {

    public Translation.TextType TextValue;

    private UILabel Label;
    private Translation.Language CurrentLanguage;


    /// <summary>
    /// Enable only when translated
    /// </summary>
    private bool translated = false;

    private Vector3 OriginalScale;

    /// <summary>
    /// Font scale
    /// </summary>
    private float CyrillicScale = 0.9f;

    public bool isSpecialScale = false;
    public float SpecialScale = 0.7f;

    void Awake()
    {
        OriginalScale = transform.localScale;
    }

    void OnEnable()
    {
        if (translated && CurrentLanguage != Translation.UserLanguage)
        {
            Translate();
        }
    }

	// Use this for initialization
	void Start () {
        // CurrentLanguage starts at the enum default, which can equal the user language, so the
        // !translated check forces the first pass.
        if (CurrentLanguage != Translation.UserLanguage || !translated) { Translate(); }
	}

    void Translate()
    {
        Label = GetComponent<UILabel>();

        if (Label != null)
        {
            Label.text = Translation.getTranslate(TextValue, Translation.UserLanguage);
            CurrentLanguage = Translation.UserLanguage;
            translated = true;

            if (CurrentLanguage == Translation.Language.Russian || CurrentLanguage == Translation.Language.Ukrainian)
            {
                // From an original scale of (2, 2, 2) this gives (1.8, 1.8, 1), or (1.4, 1.4, 1)
                // with the special scale; z is set to 1 either way.
                if (!isSpecialScale)
                    transform.localScale = new Vector3(OriginalScale.x * CyrillicScale, OriginalScale.y * CyrillicScale, 1);
                else
                    transform.localScale = new Vector3(OriginalScale.x * SpecialScale, OriginalScale.y * SpecialScale, 1);
            }
            else
                transform.localScale = OriginalScale;
        }
    }
}
