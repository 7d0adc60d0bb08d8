/*
 * Each time the object is enabled, it starts a one-second scaleFrom tween from 0.1.
 */
using UnityEngine;

public class TweenTo : MonoBehaviour
{
	public Vector3 Target;

    void OnEnable() {
        this.transform.scaleFrom(1, new Vector3(0.1f, 0.1f, 0.1f));
    }
}
