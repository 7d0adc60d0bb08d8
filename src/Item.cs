using UnityEngine;

/// <summary>
/// Loot (tag "item"): flies to the player once magnetised and is picked up by the player's
/// trigger. It is known to GameController from Start to OnDestroy.
/// </summary>
public class Item : MonoBehaviour {

	public ItemType Type;
	public bool magnited = false;
	public float MagnetSpeed = 60f;
	public float LifeTime = 15f;

	void Start () {
		GameController.Instance.AddLoot(gameObject);
		Destroy(gameObject, LifeTime);
	}

	void Update () {
		if(magnited && PlayerController.Instance != null && !PlayerController.Instance.isDead()){
			Vector3 target = PlayerController.Instance.GetPosition();
			Vector3 way = target - transform.position;
			float step = MagnetSpeed * Time.deltaTime;
			transform.position = way.magnitude <= step ? target : transform.position + way.normalized * step;
		}
	}

	public void EnableMagnet(){
		magnited = true;
	}

	void OnDestroy(){
		if(GameController.Instance != null){
			GameController.Instance.RemoveLoot(gameObject);
		}
	}
}
