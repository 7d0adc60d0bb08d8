/*
 * Makes the first boss fire a homing missile every five seconds, after two seconds of flickering
 * lights. PrepareFire starts both the flicker and a delayed Bomb, and LightUp cancels itself once
 * the two seconds are up. Clear only stops new rounds from being scheduled.
 */
using System;
using UnityEngine;

public class Boss1Behaviour : MonoBehaviour
{

    public GameObject[] LightArray;

    private float fire_time;

    void Start() {
        InvokeRepeating("PrepareFire", 5f, 5f);
    }

	void Update () {
	}

    public void PrepareFire() {
        fire_time = Time.time;
        InvokeRepeating("LightUp", 0f, 0.1f);
        Invoke("Bomb", 2f);
    }

    void LightUp() {
        if ((Time.time - fire_time) < 2f) {
            // Picks index 0, 1 or 2, so LightArray entries past the third stay dark during the
            // flicker.
            int rand = UnityEngine.Random.Range(0, 3);
            int index = 0;
            foreach (GameObject light in LightArray) {
                if (rand == index) {
                    if (light != null) {
                        light.SetActive(true);
                    }
                } else {
                    if (light != null) {
                        light.SetActive(false);
                    }
                }
                index++;
            }
        } else {
            // The flicker ends with every light on, at the same moment Bomb fires.
            CancelInvoke("LightUp");
            foreach (GameObject light in LightArray) {
                if (light != null) {
                    light.SetActive(true);
                }
            }
        }
    }

    public void Bomb()
    {
        Vector3 position = new Vector3(transform.position.x, transform.position.y, 0);
        var bomb = ObjectStorage.Instance.GetObject("boss_missile");
        var shot = (GameObject)Instantiate(bomb, position, transform.localRotation);
        shot.transform.parent = Interface.Instance.GameScreen.transform;
        GameController.Instance.AddExplosion(shot);
        Missile missile = shot.GetComponent<Missile>();
        // Passed along with the player as target; this point lies 50 units left of the boss at the
        // same height.
        Vector3 direction = new Vector3(transform.position.x - 50f, transform.position.y, 0f);
        missile.SetTarget(PlayerController.Instance.gameObject);
        missile.SetDirection(direction);
    }

    public void Clear() {
        CancelInvoke("PrepareFire");
    }
}
