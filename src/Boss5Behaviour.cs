/*
 * Drives the fifth boss. Every six seconds after a five-second delay, while the player is active,
 * it hides its Orb, launches a homing EnergyOrb from its position and shows the Orb again one
 * second later. A chase lights one light at a time every 0.1 s.
 */
using UnityEngine;

public class Boss5Behaviour : MonoBehaviour
{

    public GameObject Orb;

    public GameObject[] LightArray1;

    private int light_index;

    void Start() {
        InvokeRepeating("Bomb", 5f, 6f);
        InvokeRepeating("LightUp", 0f, 0.1f);
    }

    void Update() {
    }

    void LightUp() {
        int index = 0;
        foreach (GameObject light in LightArray1) {
            // Exactly one light is lit, the one at light_index, which advances on each call and
            // wraps to zero.
            if (light_index == index) {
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
        if (PlayerController.Instance.gameObject.activeSelf)
        {
            Orb.SetActive(false);
            Vector3 position = new Vector3(transform.position.x, transform.position.y, 0f);
            var bomb = ObjectStorage.Instance.GetObject("EnergyOrb");
            var shot = (GameObject)Instantiate(bomb, position, transform.localRotation);
            shot.transform.parent = Interface.Instance.GameScreen.transform;
            GameController.Instance.AddExplosion(shot);
            Missile missile = shot.GetComponent<Missile>();
            Vector3 direction = new Vector3(transform.position.x - 50f, transform.position.y, 0f);
            missile.SetTarget(PlayerController.Instance.gameObject);
            missile.SetDirection(direction);
            // Re-enables the hidden Orb one second after the launch.
            Invoke ("CreateOrb", 1.0f);
        }
    }

    public void CreateOrb() {
        Orb.SetActive(true);
    }
}
