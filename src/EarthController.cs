/*
 * Spins a planet each physics step. FinalCollapse replaces it with collapse effects and fragments
 * and then hides it, and Clean later destroys what FinalCollapse spawned. Awake publishes the
 * component through the static Instance.
 */
using UnityEngine;

public class EarthController : MonoBehaviour
{

    public Vector3 RotationAngle;

    public float RotationSpeed;

    private Transform T;

    public static EarthController Instance;

    public GameObject Fragments;

    private GameObject last_explosion;

    private GameObject parts;
    
    public bool rotate = true;

    private void Awake () {
        T = transform;
        Instance = this;
    }

    private void FixedUpdate()
    {
        if (rotate)
        {
            // Turns by RotationAngle scaled by RotationSpeed every step, at a steady rate.
            T.Rotate(RotationSpeed * RotationAngle);
        }
    }

    public void FinalCollapse()
    {
        // Guards against a second collapse: the object is deactivated at the end, so later calls
        // do nothing.
        if (gameObject.activeInHierarchy)
        {
            // Survival mode skips the collapse object, which is why Clean only destroys
            // last_explosion outside survival.
            if (!StatsController.Survival) {
                var collapse_prefab = ObjectStorage.Instance.GetObject("Collapse");
                last_explosion = (GameObject)Instantiate(collapse_prefab, T.position, Quaternion.identity);
                last_explosion.transform.parent = Interface.Instance.GameScreen.transform;
            }
            SoundController.Instance.CollapseSound();

            var ring_prefab = ObjectStorage.Instance.GetObject("RingEffect");
            var expl = (GameObject)Instantiate(ring_prefab, T.position, Quaternion.identity);
            // A larger, slower ring than the one a boss hit makes: radius 150 over 3 seconds.
            expl.GetComponent<Effect>().setScale(150.0f, 3.0f);
            if (this.Fragments != null)
            {
                this.parts = (GameObject)Instantiate(this.Fragments, T.position, this.Fragments.transform.localRotation);
                parts.transform.parent = Interface.Instance.GameScreen.transform;
            }

            gameObject.SetActive(false);
        }
    }

    public Vector3 getPosition() {
        return T.position;
    }

    public void Clean() {
      if (parts != null) {
          Destroy(parts);
      }
      if (!StatsController.Survival && last_explosion != null) {
        Destroy(last_explosion);
      }
    }
}
