/*
 * Lays out a horizontal carousel of child objects. OnLoad sorts Container by world x, and Reset
 * shifts every element so that one of them sits at local x 0: the marked one when FocusOnMarked is
 * set, otherwise the middle one. OnSlide moves all elements by pos.x * shift_speed, pushes each
 * back in z by its distance from centre divided by depth, and turns the far ones. It reports any
 * element within 10 units of centre through OnSelectChange. Sliding right is refused once the
 * first element is right of centre, and sliding left once the last element is left of it.
 */
using UnityEngine;
using System.Collections.Generic;

public class SlideContainer : MonoBehaviour {
	public List<GameObject> Container;
	public float shift_speed;
    private GameObject SelectedElement;
	private int selected_index;
	public System.Action<GameObject> OnSelectChange;
	public bool FocusOnMarked;
	private GameObject Marked;
	public float depth = 5f;
	private Quaternion q = Quaternion.identity;
	public bool LoadOnStart = true;
	private Vector3 slideVector = Vector3.zero;

	// сравнение по возрастанию X
	public static int CompareObjects(GameObject obj1, GameObject obj2) {
		if (obj1.transform.position.x > obj2.transform.position.x) {
			return 1;
		}
		if (obj1.transform.position.x < obj2.transform.position.x) {
			return -1;
		}

		return 0;
	}

	public void SetMark(GameObject item) {
		Marked = item;
	}

	// Use this for initialization
	void Start () {
		if (Application.isMobilePlatform) {
			// On mobile the inspector value is replaced by a fixed 0.05 per unit of slide.
			shift_speed = 0.05f;
		}
	}

	public void AddElement(GameObject element) {
		Container.Add(element);
		element.transform.parent = this.transform;
	}

	public void CleanAll() {
		foreach(GameObject o in Container) {
			// The elements are destroyed as well as removed from the list.
			Destroy(o);
		}
		Container.Clear();
	}

	public void OnEnable() {
		if (LoadOnStart) {
			OnLoad();
		}
	}

	public void OnLoad()
    {
		Container.Sort(CompareObjects);

		this.Reset();
    }

	public void Reset()
	{
		if (Container.Count > 0) {
			// With 5 elements, index 2 is centred; with 4 elements, index 2 is also used.
			int pos = Container.Count / 2;
			if (FocusOnMarked && Marked != null) {
				pos = Container.IndexOf(Marked);
				// IndexOf gives -1 when Marked is not in the list, so the middle element is used
				// instead.
				if (pos < 0 || pos >= Container.Count) {
					pos = Container.Count / 2;
				}
			}
			GameObject selected = Container[pos];
			float delta = - selected.transform.localPosition.x;

			foreach (GameObject o in Container) {
				// Only x keeps its value; y and z are reset to 0, and z is set again by the depth
				// pass below.
				o.transform.localPosition = new Vector3(o.transform.localPosition.x + delta, 0, 0);
			}

			SetDepth();
		}
	}

	private void SetDepth()
	{
		// The two opposite one-unit slides normally cancel out in x, while still running the
		// depth, rotation and selection pass over every element.
		OnSlide(Vector2.one);
		OnSlide(new Vector2(-1, 0));
	}

	public void OnSlide(Vector2 pos)
	{
		if (Mathf.Abs(pos.x) >= 0 && Container.Count > 0) {
			bool allow = false;
			if (pos.x > 0) {
				GameObject e1 = Container[0];
				if (e1.transform.localPosition.x <= 0) {
					allow = true;
				}
			}
			if (pos.x < 0) {
				GameObject e2 = Container[Container.Count - 1];
				if (e2.transform.localPosition.x >= 0) {
					allow = true;
				}
			}
			int idx = 0;
			if (allow) {
			foreach (GameObject o in Container)
			{
					// сложим координаты события с текущим положением объекта и применим полученные значения
				if (pos.x > 0) {
					slideVector.x = pos.x * shift_speed;
					o.transform.Translate(slideVector);
				} else {
					slideVector.x = pos.x * shift_speed;
					o.transform.Translate(slideVector);
				}

                float pos_x = Mathf.Abs(o.transform.localPosition.x);
                // At local x 40 with depth 5, z becomes 8; as 8 is over 5, the element is turned
                // -8 degrees about y, and +8 on the left side.
                float depth_z = Mathf.Abs(o.transform.localPosition.x) / depth;
				Vector3 v = o.transform.localPosition;
                v.z = depth_z;
				o.transform.localPosition = v;
				if (depth_z > 5) {
					q.eulerAngles = new Vector3(0, -depth_z * Mathf.Sign(o.transform.localPosition.x), 0);
					o.transform.localRotation = q;
				} else {
					o.transform.localRotation = Quaternion.identity;
				}

                float marginPoint = 10.0f;
                // Several elements can fall inside the margin; the callback fires for each, and
                // the last one in list order stays selected.
                if (pos_x < marginPoint) {
                    SelectedElement = o;
                    selected_index = idx;
                    if (OnSelectChange != null) {
                        OnSelectChange(SelectedElement);
                    }
                }
                idx++;
            }
            }
		}
	}
}
