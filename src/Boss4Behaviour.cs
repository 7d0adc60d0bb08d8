/*
 * Drives the fourth boss. Every two seconds it asks the game controller for a type 4 escort and
 * spawns it 20 units to the left. A radio light toggles every second, and a chase lights one entry
 * at a time in two paired light arrays. Clear stops all three repeating calls.
 */
using UnityEngine;

public class Boss4Behaviour : MonoBehaviour
{

    public GameObject RadioLight;

    public GameObject[] LightArray1;
 
    public GameObject[] LightArray2;

    private int light_index;

    void Start() {
        InvokeRepeating("SpawnShip", 2f, 2f);
        InvokeRepeating("Blink", 0f, 1f);
        InvokeRepeating("LightUp", 0f, 0.2f);
    }

    void Blink() {
        if (RadioLight != null) {
            if (RadioLight.activeSelf) {
                RadioLight.SetActive(false);
            } else {
                RadioLight.SetActive(true);
            }
        }
    }

    void LightUp() {
        int index = 0;
        foreach (GameObject light in LightArray1) {
            if (light_index == index) {
                if (light != null) {
                    light.SetActive(true);
                }
                // LightArray2 is read at each LightArray1 index, so it needs at least as many
                // entries as LightArray1.
                if (LightArray2[index] != null) {
                    LightArray2[index].SetActive(true);
                }
            } else {
                if (light != null) {
                    light.SetActive(false);
                }
                if (LightArray2[index] != null) {
                    LightArray2[index].SetActive(false);
                }
            }
            index++;
        }
        light_index++;
        if (light_index >= LightArray1.Length) {
            light_index = 0;
        }
    }

    void SpawnShip() {
        var escort = GameController.Instance.GetShip(4);
        // GetShip can return null, in which case nothing spawns this round.
        if (escort != null)
        {
            Vector3 spawn_position = transform.position;
            spawn_position.x -= 20.0f;
            var spawn =  (GameObject)Instantiate (escort, spawn_position, escort.transform.localRotation);
            spawn.transform.parent = Interface.Instance.GameScreen.transform;
            GameController.Instance.AddEnemy(spawn);
        }
    }

    public void Clear() {
        CancelInvoke("Blink");
        CancelInvoke("SpawnShip");
        CancelInvoke("LightUp");
    }
}
