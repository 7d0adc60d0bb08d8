/*
 * One point of a skill bar: fillPoint and emptyPoint show or hide the filled sprite, and only when
 * image_bar is set do they also toggle the empty sprite the opposite way.
 */
using UnityEngine;

public class SkillPoint : MonoBehaviour
{
	public GameObject filled_sprite;
	public GameObject empty_sprite;
	public bool image_bar;
		
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
	}

	public void fillPoint()
	{
		filled_sprite.SetActive(true);
		if (image_bar)
		{
			empty_sprite.SetActive(false);
		}
	}

	public void emptyPoint()
	{
		filled_sprite.SetActive(false);
		if (image_bar)
		{
			empty_sprite.SetActive(true);
		}
	}
}
