/*
 * Hovering tweens the object's scale to scaleSize times its start scale through iTween, and
 * leaving tweens it back. A click sends message with value to Target through SendMessage. Restore
 * stops tweens and snaps back to the start scale, captured in Start.
 */
using UnityEngine;

public class MenuObject : MonoBehaviour {

	public GameObject Target;
	public string message;
	public int value;
	public bool scaled;
	public float scaleSize = 1.2f;
	private Vector3 initScale;

	void Start () {
		initScale = transform.localScale;
	}

	void Update () {
	
	}

	void OnMouseOver(){
		iTween.ScaleTo(gameObject, initScale*scaleSize, 1f);
		scaled = true;
	}

	void OnMouseExit(){
		iTween.ScaleTo(gameObject, initScale, 1f);
	}

	public void Restore(){
		if(scaled){
			iTween.Stop(gameObject);
			transform.localScale = initScale;
			scaled = false;
		}
	}

	void OnMouseDown(){
		Target.SendMessage(message, value);
	}

}
