/*
 * Opens a fixed web page in the system browser through Application.OpenURL when About is called.
 */
using UnityEngine;

public class AboutGame : MonoBehaviour {


	void Start () {
	
	}
	
	void Update () {
	
	}

	public void About(){
		Application.OpenURL("http://game-blog.example/");
	}

}
