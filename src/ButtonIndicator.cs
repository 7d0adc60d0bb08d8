/*
 * Polls once a second whether a turret upgrade is available, tinting the button sprite green while
 * it is and white otherwise.
 */
using UnityEngine;

public class ButtonIndicator : MonoBehaviour {

	public UISprite SpriteButton;
	private bool on;

	void Start () {
		InvokeRepeating("checkStatus", 0, 1f);
	}
	
	/// <summary>
	/// The on flag makes the colour change only on a transition rather than on every poll.
	/// </summary>
	private void checkStatus() {
		if(!on){
			if(StatsController.Instance.isTurretUpgradable()){
				SpriteButton.color = Color.green;
				on = true;
			}
		} else {
			if(!StatsController.Instance.isTurretUpgradable()){
				SpriteButton.color =  Color.white;
				on = false;
			}
		}
	}


}
