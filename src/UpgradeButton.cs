/*
 * Works as a button by casting a ray against its own collider on the press frame: a began touch on
 * mobile, a left click elsewhere. On a hit it sends PressInstall with a turret code, PressSell or
 * PressUpgrade up the hierarchy. The other methods update the price label's text and position.
 */
using UnityEngine;

public class UpgradeButton : MonoBehaviour {

	public UILabel Price;
	public bool install_button;
	public bool sell_button;
	public TurretType InstallType;
	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
		if (Application.isMobilePlatform) {
			if (Input.touchCount > 0) {
				Touch touch = Input.GetTouch(0);
				if (touch.phase == TouchPhase.Began) {
					Ray R = Camera.main.ScreenPointToRay(touch.position);
					RaycastHit Hit;
					// The ray is tested against this collider only, so overlapping colliders in
					// front of it do not block the press.
					if (collider.Raycast(R, out Hit, 200.0f)) {
						PressButton();
					}
				}
			}
		} else {
			if (Input.GetMouseButtonDown(0)) {
				Ray R = Camera.main.ScreenPointToRay(Input.mousePosition);
				RaycastHit Hit;
				if (collider.Raycast(R, out Hit, 200.0f)) {
					PressButton();
				}
			}
		}
	}

	public void SetPrice(int price)
	{
		if (Price != null) {
			Price.text = price.ToString();
		}
	}

	public void SetText(string text)
	{
		Price.text = text;
	}

	public void SetPricePosition(Vector3 pos)
	{
		if (Price != null) {
			Price.transform.position = pos;
		}
	}

	private void PressButton()
	{
		// Install takes priority over sell, and sell over upgrade, when several flags are set.
		if (install_button) {
			if (InstallType == TurretType.machine_gun) {
				// machine_gun, fire and freeze map to codes 1, 2 and 3; any other turret type
				// sends nothing.
				SendMessageUpwards("PressInstall", 1, SendMessageOptions.DontRequireReceiver);
			} else  if (InstallType == TurretType.fire) {
				SendMessageUpwards("PressInstall", 2, SendMessageOptions.DontRequireReceiver);
			} else if (InstallType == TurretType.freeze) {
				SendMessageUpwards("PressInstall", 3, SendMessageOptions.DontRequireReceiver);
			}
		} else if (sell_button) {
			SendMessageUpwards("PressSell", SendMessageOptions.DontRequireReceiver);
		} else {
			SendMessageUpwards("PressUpgrade", SendMessageOptions.DontRequireReceiver);
		}
	}
}
