/*
 * Walks through three tips. Start shows the first, and each Next call shows the following tip. The
 * third call hides all three, tells Interface the tutorial has ended and destroys this object.
 */
using UnityEngine;

public class Tutorial : MonoBehaviour {

    public GameObject Tip1;
	public GameObject Tip2;
    public GameObject Tip3;
	private int step;

    // Use this for initialization
    void Start () {
        Tip1.SetActive(true);
        Tip2.SetActive(false);
        Tip3.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void Next() {
        if (step == 0) {
            Tip1.SetActive(false);
            Tip2.SetActive(true);
            Tip3.SetActive(false);
        }
        if (step == 1)
        {
            Tip1.SetActive(false);
            Tip2.SetActive(false);
            Tip3.SetActive(true);
        }
        if (step == 2)
        {
            Tip1.SetActive(false);
            Tip2.SetActive(false);
            Tip3.SetActive(false);

			Interface.Instance.EndTutorial();
			GameObject.Destroy(this.gameObject);
        }
		// step goes up after the checks, so each call runs exactly one of the three branches for
		// steps 0 to 2.
		step++;
    }
}
