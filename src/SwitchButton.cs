/*
 * Shows exactly one of three objects for codes 1, 2 and 3, hiding the other two; any other code
 * leaves all three as they are.
 */
using UnityEngine;

public class SwitchButton : MonoBehaviour {

	public GameObject State1;
	public GameObject State2;
    public GameObject State3;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

	public void SetState(int code) {

		if (code == 1) {
            State1.SetActive(true);
            State2.SetActive(false);
		    State3.SetActive(false);
		}

		if (code == 2) {
			State1.SetActive(false);
			State2.SetActive(true);
			State3.SetActive(false);
		}

		if (code == 3) {
			State1.SetActive(false);
			State2.SetActive(false);
			State3.SetActive(true);
		}

	}


}
