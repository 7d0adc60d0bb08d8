using UnityEngine;

/// <summary>
/// An asteroid of the space flood (tag "trash"). It crosses the field from right to left, hurts the
/// ships it meets by its kind (ice, fire or agressive) and the player, and breaks under fire.
/// </summary>
public class Asteroid : MonoBehaviour {

	public bool Ice = false;
	public bool Fire = false;
	public bool Agressive = false;
	public int Health = 60;
	public float Speed = 25f;

	bool broken;

	void Update () {
		transform.position += new Vector3(-Speed * Time.deltaTime, 0f, 0f);
		if(transform.position.x <= -100f){
			GameController.Instance.RemoverAsteroid(gameObject);
			Destroy(gameObject);
		}
	}

	public bool isIce(){
		return Ice;
	}

	public bool isFire(){
		return Fire;
	}

	public bool isAgressive(){
		return Agressive;
	}

	void OnTriggerEnter(Collider col){
		if(col.tag == "bullet"){
			col.gameObject.SetActive(false);
			Damage(StatsController.RageMode ? StatsController.missilePower : (int)(StatsController.Instance.Damage * PlayerController.bonus_attack));
		}else if(col.tag == "bomb" && col.GetComponent<Missile>().TypeOfMissile == MissileType.player){
			Damage(Health);
		}
	}

	void Damage(int damage){
		if(broken){
			return;
		}
		Health -= damage;
		if(Health <= 0){
			broken = true;
			GameController.AsteroidKilled++;
			GameObject boom = (GameObject)Instantiate(ObjectStorage.Instance.GetObject("ExplosionE"), transform.position, Quaternion.identity);
			GameController.Instance.AddExplosion(boom);
			SoundController.Instance.ExplosionSound();
			GameController.Instance.RemoverAsteroid(gameObject);
			Destroy(gameObject);
		}
	}
}
