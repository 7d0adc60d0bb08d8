/*
 * On start, moves its object to Target over MoveTime seconds with the chosen iTween easing.
 */
using UnityEngine;
using System.Collections;

public class TweenScript : MonoBehaviour {

	public Vector3 Target;
	public float MoveTime;
	public iTween.EaseType TweenType;
	// Use this for initialization
	void Start () {
		Hashtable table = iTween.Hash("position",Target,"time",MoveTime,"easetype",TweenType);
		iTween.MoveTo(gameObject,table);
	}
	
}
