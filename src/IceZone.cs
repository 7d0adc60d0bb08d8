/*
 * Runs a timed area effect: Start takes a lifetime from getZoneTime and, unless permanent,
 * schedules Hide to destroy the object then. setLevel sizes the zone and, for objects tagged
 * "hell", sets fire damage; getTime gives an effect length.
 */
using UnityEngine;

public class IceZone : MonoBehaviour
{
	private void Start()
	{
		this.freezetime = this.getZoneTime();
		if (!this.permanent)
		{
			Invoke("Hide", this.freezetime);
		}
	}

	private void Update()
	{
	}

	public void setLevel(int l)
	{
		this.level = l;
		// Levels outside -1 to 4 keep this default scale of 50.
		float scale = 50f;
		if (this.level == -1)
		{
			scale = 30f;
		}
		else if (this.level == 0)
		{
			scale = 50f;
		}
		else if (this.level == 1)
		{
			scale = 60f;
		}
		else if (this.level == 2)
		{
			scale = 70f;
		}
		else if (this.level == 3)
		{
			scale = 80f;
		}
		else if (this.level == 4)
		{
			scale = 90f;
		}
		if (gameObject.tag == "hell")
		{
			this.Damage = StatsController.Instance.getFireDamage(this.level);
		}
		transform.localScale = new Vector3(scale, scale, scale);
	}

	public float getDamage()
	{
		return this.Damage;
	}

	public float getTime()
	{
		float time = 2f;
		// Level 3 gives 5 seconds; level 0, -1 or anything above 5 stays at 2.
		if (this.level == 1)
		{
			time = 3f;
		}
		else if (this.level == 2)
		{
			time = 4f;
		}
		else if (this.level == 3)
		{
			time = 5f;
		}
		else if (this.level == 4)
		{
			time = 6f;
		}
		else if (this.level == 5)
		{
			time = 7f;
		}
		if (gameObject.tag == "freeze")
		{
			time *= StatsController.IceTurretPower;
		}
		return time;
	}

	public float getZoneTime()
	{
		return 3f;
	}

	public void Hide()
	{
		Destroy(gameObject);
	}

	private int level;

	private float Damage;

	private float freezetime = 5f;

	public bool permanent;
}
