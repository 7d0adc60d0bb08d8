/*
 * Start-up screen that sets a frame-rate target of 50 on mobile and 60 elsewhere and picks the
 * text language from the system language. It also shows a tip. After a 0.1 s wait it loads scene
 * index 1 asynchronously, and a repeating ShowProgress fills the loading bar every 0.1 s.
 */
using UnityEngine;
using System.Collections;

public class LoginScreen : MonoBehaviour {

	private AsyncOperation async;
	public UISprite LoadingBar;
	private bool loading;
	public UILabel HintLabel;
	
	IEnumerator Start () {

		if(Application.isMobilePlatform){
			Application.targetFrameRate = 50;
		} else {
			Application.targetFrameRate = 60;
		}

		DefineRegion();
		Translation.LoadTranslations();

		ShowHint();

		yield return new WaitForSeconds(0.1f);
		InvokeRepeating("ShowProgress", 0, 0.1f);
		async = Application.LoadLevelAsync(1);
		loading = true;

		yield return async;

	}

	private void DefineRegion(){
		// Russian, Ukrainian and Belarusian systems get Russian and all others get English;
		// Chinese additionally sets isChina while keeping English.
		if(Application.systemLanguage == SystemLanguage.Russian ||
		   Application.systemLanguage == SystemLanguage.Ukrainian ||
		   Application.systemLanguage == SystemLanguage.Belarusian){
			Translation.UserLanguage = Translation.Language.Russian;
		} else {
			Translation.UserLanguage = Translation.Language.English;
		}
		if(Application.systemLanguage == SystemLanguage.Chinese){
			Translation.isChina = true;
		}
	}

	

	private void ShowHint(){
		if(HintLabel != null){
			HintLabel.text = Translation.GetTip();
		}
	}

	private void ShowProgress(){
		if(loading){
			// AsyncOperation.progress runs from 0 to 1 and feeds fillAmount directly; clearing the
			// flag stops updates once loading reaches 1.
			LoadingBar.fillAmount = async.progress;
			if(async.progress >=1)  loading = false;
		}

	}
	
}
