using UnityEngine;
using UnityEngine.UI;

public class FontScale : MonoBehaviour {

    private Vector3 OriginalScale;

    public float CyrillicScale = 0.9f;

	// Use this for initialization
	void Awake () {
        // Cached once in Awake so repeated OnEnable calls scale from the original size instead of
        // shrinking the text again each time.
        OriginalScale = transform.localScale;
	}

	// Use this for initialization
	void Start () {
	
	}

    void OnEnable()
    {
        // Z is forced to 1 while x and y are scaled, e.g. an original (2, 2, 1) becomes (1.8, 1.8,
        // 1) at 0.9.
        if (Translation.UserLanguage == Translation.Language.Russian || Translation.UserLanguage == Translation.Language.Ukrainian)
            transform.localScale = new Vector3(OriginalScale.x * CyrillicScale, OriginalScale.y * CyrillicScale, 1);
        else
            transform.localScale = OriginalScale;
    }

	// Update is called once per frame
	void Update () {
	
	}
}
