/*
 * Shows a sublevel button in one of three states, each with its own crystal prefab from
 * ObjectStorage. State 0 disables the collider, and state 1 enables it. State 2 enables it, spins
 * the crystal every physics step and adds a Play label. setStatus destroys the previous label, and
 * the previous crystal for valid states, before building new ones.
 */
using UnityEngine;

public class LevelButton : MonoBehaviour {

	public int status;
	private GameObject Crystal;
	private GameObject PlayLabel;

	private Quaternion initRotation = Quaternion.identity;

	void Start () {
	
	}

	public void setStatus(int state){
		// An out-of-range state keeps the old crystal and status but still loses the Play label.
		if(state>=0 && state <=2){
			if(Crystal!=null) Destroy(Crystal);
		}
		if(PlayLabel != null) Destroy(PlayLabel);
		if(state == 0){
			status = state;
			CreateButton ("crystal_2");
			collider.enabled = false;
			// States 0 and 1 reset the tilt to 90 degrees about x; state 2 leaves the current
			// rotation alone.
			initRotation.eulerAngles = new Vector3 (90, 0, 0);
			transform.localRotation = initRotation;
		}
		if(state == 1){
			status = state;
			CreateButton ("crystal_1");
			collider.enabled = true;
			initRotation.eulerAngles = new Vector3 (90, 0, 0);
			transform.localRotation = initRotation;
		}
		if(state == 2){
			status = state;
			CreateButton ("crystal_0");
			collider.enabled = true;
			GameObject PlayLabelPrefab = ObjectStorage.Instance.GetObject("Play");
			// The label is placed 12 units up and 3 units back in z from the button, then parented
			// so it follows the button.
			PlayLabel = (GameObject)Instantiate(PlayLabelPrefab, transform.position+new Vector3(0,12f,-3f), Quaternion.identity);
			PlayLabel.transform.parent = transform;
			MenuObject level = gameObject.GetComponent<MenuObject>();
			MenuObject play =  PlayLabel.GetComponent<MenuObject>();
			// Copying Target, message and value makes clicking the label send the same message as
			// clicking the button.
			play.Target = level.Target;
			play.message = level.message;
			play.value = level.value;

		}
	}

	public void CreateButton(string name){
		GameObject Prefab = ObjectStorage.Instance.GetObject(name);
		// The crystal is instantiated at the origin and then given local values, so it sits 1 unit
		// below the button's pivot wherever the button is.
		Crystal = (GameObject)Instantiate(Prefab, Vector3.zero, Quaternion.identity);
		Crystal.transform.parent = transform;
		Crystal.transform.localScale = Vector3.one;
		Crystal.transform.localRotation = Quaternion.identity;
		Crystal.transform.localPosition = new Vector3(0,-1f, 0);
	}
	
	void FixedUpdate(){
		if(status == 2 && Crystal!=null)	Crystal.transform.Rotate(0, 0, -2f);
	}

}
