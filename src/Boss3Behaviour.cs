/*
 * Drives the third boss. At Start it places one ice zone at each ZonesPoint. Every six seconds
 * after a five-second delay it drops a homing mine while the player is active, and a light chase
 * runs every 0.2 s. Clear stops both repeating calls.
 */
using UnityEngine;

public class Boss3Behaviour : MonoBehaviour
{

    public GameObject IceZone;

    public GameObject[] LightArray1;

    public Vector3[] ZonesPoint = new Vector3[7];

    private int light_index;

    void Start() {
        InvokeRepeating("Bomb", 5f, 6f);
        InvokeRepeating("LightUp", 0f, 0.2f);
        for (int i = 0; i < this.ZonesPoint.Length; i++)
        {
          // Zones are parented to the game screen, not the boss, so they stay in place as the boss
          // moves.
          var zone = (GameObject)Instantiate (IceZone, ZonesPoint [i], Quaternion.identity);
          zone.transform.parent = Interface.Instance.GameScreen.transform;
          GameController.Instance.AddExplosion(zone);
        }
    }

    void Update () {
    }

    void LightUp() {
        int index = 0;
        foreach (GameObject light in LightArray1) {
            // Every light is on except the one at light_index, so a dark gap steps along the array
            // and wraps back to the start.
            if (light_index != index) {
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
        light_index++;
        if (light_index >= LightArray1.Length) {
            light_index = 0;
        }
    }

    public void Bomb()
    {

        // No mine is released while the player object is inactive, though the repeating call keeps
        // running.
        if (PlayerController.Instance.gameObject.activeSelf)
        {
            Vector3 position = new Vector3 (transform.position.x, transform.position.y, 0f);
            var bomb = ObjectStorage.Instance.GetObject ("BossMine");
            var shot = (GameObject)Instantiate (bomb, position, transform.localRotation);
            shot.transform.parent = Interface.Instance.GameScreen.transform;
            GameController.Instance.AddExplosion(shot);
            Missile missile = shot.GetComponent<Missile> ();
            Vector3 direction = new Vector3 (transform.position.x - 50f, transform.position.y, 0f);
            missile.SetTarget (PlayerController.Instance.gameObject);
            missile.SetDirection (direction);
        }
    }

    public void Clear() {
        CancelInvoke("Bomb");
        CancelInvoke("LightUp");
    }
}
