/*
 * Drives the sixth boss. Every three seconds it fires a horizontal laser from each enabled cannon
 * position. As Boss sends ChangeBehaviour with rising damage levels, cannons are switched off one
 * by one. A radio light blinks each second, and a dark gap steps through the light array every 0.3
 * s.
 */
using UnityEngine;

public class Boss6Behaviour : MonoBehaviour
{

    private int cannon_number;

    public GameObject Lazer;

    public GameObject[] LightArray1;

    private int light_index;

    public GameObject RadioLight;

    public Vector3[] LazerPositions = new Vector3[4];

    /// <summary>
    /// Six on/off cannon flags; Start sets all of them true and ChangeBehaviour clears them.
    /// </summary>
    private bool[] LazerState = new bool[6];

    private void Start()
    {
        InvokeRepeating("PrepareLazer", 1f, 3f);
        InvokeRepeating("LightUp", 0f, 0.3f);
        InvokeRepeating("Blink", 1f, 1f);
        for (int i = 0; i < 6; i++)
        {
            LazerState[i] = true;
        }
    }

    private void Update()
    {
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

    private void PrepareLazer()
    {
        float time = 0f;
        // Only indices below LazerPositions.Length are tried, so clearing flag 4 or 5 has an
        // effect only when at least five or six positions are set.
        for (int i = 0; i < LazerPositions.Length; i++)
        {
            if (LazerState [i])
            {
                  Fire(i);
                  time+=0.1f;
            }
        }
    }

    public void ChangeBehaviour (int i)
    {
        // Damage levels 1 to 4 clear flags 5, 0, 1 and 4 in turn. Other values change nothing, and
        // a repeated level is harmless.
        if (i == 1)
        {
            LazerState [5] = false;
        }
        if (i == 2)
        {
            LazerState [0] = false;
        }
        if (i == 3)
        {
            LazerState [1] = false;
        }
        if (i == 4)
        {
            LazerState [4] = false;
        }
    }

    private void LightUp() {
        int index = 0;
        foreach (GameObject light in LightArray1) {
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

    private void Fire(int i)
    {
        Vector3 position = transform.position;
        var boss_lazer = (GameObject)Instantiate (Lazer, position, transform.localRotation);
        // Parented to the boss, so the beam starts at the cannon's offset and moves with the boss.
        boss_lazer.transform.parent = transform;
        boss_lazer.transform.localPosition = LazerPositions [i];
        Bullet beam = boss_lazer.GetComponent<Bullet> ();
        // Aims 200 units to the left at the beam's own height, so every beam is horizontal.
        Vector3 target = new Vector3 (transform.position.x - 200f, boss_lazer.transform.position.y, 0f);
        beam.setTarget (target);
    }
}
