/*
 * Singleton that switches in-game hint panels and emotion popups on and off. Awake publishes the
 * instance so other scripts can reach it through HintController.Instance, and Start then calls
 * HideHeartHint. The crystal hints pop in with a scale tween, and CloseAll hides both of them. A
 * heart-hint flag tracks whether ShowHeartHint has run, so hiding touches the object only after it
 * was shown.
 */
using UnityEngine;

public class HintController : MonoBehaviour {

	public enum HintType {NeedMoreCrystalsB, NeedMoreCrystalsR, PressHeart};

	public UILabel BuildHint;
	public GameObject CrystalsHintB;
	public GameObject CrystalsHintR;
	public GameObject HeartHint;
	public GameObject AwesomeEmotion;
	public GameObject CoolEmotion;
	public GameObject GoodEmotion;
	public GameObject JackPotObject;

	public static HintController Instance;
	private bool HeartHintActive;

	void Awake(){
		Instance = this;
	}

	void Start () {
		HideHeartHint();
	}

	/// <summary>
	/// The second parameter does not affect the result; when shown, the text is always the
	/// build-mode string in the user's language.
	/// </summary>
	public void ShowBuildHint(bool value, int code){
		if(value){
			BuildHint.text = Translation.getTranslate(Translation.TextType.BuildMode, Translation.UserLanguage);
			BuildHint.gameObject.SetActive(true);
		} else {
			BuildHint.gameObject.SetActive(false);
		}
	}

	public void ShowCrystalsHint(HintType type, string text){
		if(type == HintType.NeedMoreCrystalsB){
			CrystalsHintB.SetActive(true);
			// An empty text keeps whatever text the panel already has.
			if(text != string.Empty){
				CrystalsHintB.GetComponent<HintPanel>().setText(text);
			}
			// Resetting to full scale first means scaleFrom animates from zero back up to full
			// size over 0.3 seconds, even if an earlier tween left the panel shrunk.
			CrystalsHintB.transform.localScale = Vector3.one;
			CrystalsHintB.transform.scaleFrom(0.3f, Vector3.zero);
		}
		if(type == HintType.NeedMoreCrystalsR){
			CrystalsHintR.SetActive(true);
			if(text != string.Empty){
				CrystalsHintR.GetComponent<HintPanel>().setText(text);
			}
			CrystalsHintR.transform.localScale = Vector3.one;
			CrystalsHintR.transform.scaleFrom(0.3f, Vector3.zero);
		}
	}

	public void ShowHeartHint(){
		HeartHintActive = true;
		HeartHint.SetActive(true);
	}

	public void ShowJackPot(bool value){
		JackPotObject.SetActive(value);
	}

	/// <summary>
	/// Deactivates only if ShowHeartHint set the flag; while the flag is false, including the call
	/// from Start, nothing changes.
	/// </summary>
	public void HideHeartHint(){
		if(HeartHintActive){
			HeartHint.SetActive(false);
			HeartHintActive = false;
		}
	}

	public void ShowWiz(){
		// Random.value lies in [0,1], so rand spans [0,3], and each third picks one emotion; for
		// example, 1.7 shows CoolEmotion and exactly 3 still reaches the last branch.
		float rand = Random.value*3f;

		if(rand<=1f){
			ShowEmotion1();
		} else if (rand <=2f){
			ShowEmotion2();
		} else if (rand<=3f){
			ShowEmotion3();
		}
	}

	public void ShowEmotion1(){
		GoodEmotion.SetActive(true);
	}

	public void ShowEmotion2(){
		CoolEmotion.SetActive(true);
	}

	public void ShowEmotion3(){
		AwesomeEmotion.SetActive(true);
	}

	public void CloseAll(){
		CrystalsHintB.SetActive(false);
		CrystalsHintR.SetActive(false);
	}
}
