using System;
using UnityEngine;

public class IceZone : MonoBehaviour
{
	private void Start()
	{
		// Always 3 seconds, so the field's 5-second initializer never takes effect here.
		this.freezetime = this.getZoneTime();
		if (!this.permanent)
		{
			// Non-permanent zones destroy themselves after that delay.
			base.Invoke("Hide", this.freezetime);
		}
	}

	private void Update()
	{
	}

	/// <summary>
	/// Levels outside -1..4 keep the default scale of 50, same as level 0.
	/// </summary>
	public void setLevel(int l)
	{
		this.level = l;
		float num = 50f;
		if (this.level == -1)
		{
			num = 30f;
		}
		else if (this.level == 0)
		{
			num = 50f;
		}
		else if (this.level == 1)
		{
			num = 60f;
		}
		else if (this.level == 2)
		{
			num = 70f;
		}
		else if (this.level == 3)
		{
			num = 80f;
		}
		else if (this.level == 4)
		{
			num = 90f;
		}
		// Only zones tagged "hell" get damage; others keep 0.
		if (base.gameObject.tag == "hell")
		{
			this.Damage = StatsController.Instance.getFireDamage(this.level);
		}
		base.transform.localScale = new Vector3(num, num, num);
	}

	public float getDamage()
	{
		return this.Damage;
	}

	/// <summary>
	/// Unlike setLevel, level 5 is handled here (7s); other levels give 2s. Freeze zones multiply
	/// by IceTurretPower, e.g. level 2 with power 1.5 gives 6s.
	/// </summary>
	public float getTime()
	{
		float num = 2f;
		if (this.level == 1)
		{
			num = 3f;
		}
		else if (this.level == 2)
		{
			num = 4f;
		}
		else if (this.level == 3)
		{
			num = 5f;
		}
		else if (this.level == 4)
		{
			num = 6f;
		}
		else if (this.level == 5)
		{
			num = 7f;
		}
		if (base.gameObject.tag == "freeze")
		{
			num *= StatsController.IceTurretPower;
		}
		return num;
	}

	public float getZoneTime()
	{
		return 3f;
	}

	public void Hide()
	{
		UnityEngine.Object.Destroy(base.gameObject);
	}

	private int level;

	private float Damage;

	private float freezetime = 5f;

	public bool permanent;
}
