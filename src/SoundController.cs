/*
 * Plays game sounds by instantiating a prefab at the origin for each event, sometimes picked at
 * random from a list, and drives background music through one AudioSource. The static Instance is
 * set in Awake, so callers need it to have run first. The mute flag set by MuteSound silences
 * every effect but is not checked by the music methods. Laser sounds also need LaserEnabled, which
 * MuteLaser saves in PlayerPrefs and Start restores. A repeating checkStream poll watches the
 * music and starts another random track when playback stops.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
public class SoundController : MonoBehaviour {

	public static bool LaserEnabled = true;
	public List<GameObject> LaserList;
	public List<GameObject> ExplosionList;
	public List<AudioClip> MusicList;
	public List<GameObject> MegaKills;
	
	public GameObject Collapse;
	public GameObject Pick;
	public GameObject Upgrade;
	public GameObject Missile;

	public GameObject Shake;
	public GameObject ShieldOn;
	public GameObject ShieldOff;
	public GameObject SlowMoOn;
	public GameObject SlowMoOff;

	public GameObject BuildTurretS;
	public GameObject OutOfMoneyS;
	public GameObject RideShipS;
	public GameObject ShipBuyS;
	public GameObject HealS;
	public GameObject CrystalCounterS;
	public GameObject SellTurretS;
	public GameObject PhotoS;
	public AudioSource MusicPlayer;

	public static SoundController Instance;

	bool mute;
	public float MusicVolume = 0.7f;

	void Awake()
	{
		Instance = this;
	}
	
	void Start()
	{	
		// A stored 0, which is also the default when the key is absent, means lasers are audible;
		// the flag is mirrored into Interface.laser_enabled.
		if (PlayerPrefs.GetInt("LaserMute",0) == 0)
		{
			Interface.laser_enabled = true;
			MuteLaser(false);
		}
		else 
		{
			Interface.laser_enabled = false;
			MuteLaser(true);
		}
	}

	public void MuteLaser(bool value)
	{
		// The value is saved on every call, so the restore in Start writes the same value back.
		PlayerPrefs.SetInt("LaserMute", value ? 1 : 0);
		if (value)
		{
			LaserEnabled = false;
		}
		else
		{
			LaserEnabled = true;
		}
	}

	public void LaserSound()
	{
		if (!mute && LaserEnabled)
		{
			// Random.Range with ints excludes the max, so any index of LaserList can be picked; an
			// empty list makes the lookup throw.
			GameObject sound = LaserList[UnityEngine.Random.Range(0,LaserList.Count)];
			
			GameObject st = (GameObject)Instantiate(sound, Vector3.zero, Quaternion.identity);
		}
	}

	public void ExplosionSound()
	{
		if (!mute)
		{
			GameObject sound = ExplosionList[UnityEngine.Random.Range(0,ExplosionList.Count)];
		
			GameObject st = (GameObject)Instantiate(sound, Vector3.zero, Quaternion.identity);
		}
	}

	public void BossExplosionSound()
	{
		if (!mute)
		{
			GameObject sound = ExplosionList[UnityEngine.Random.Range(0,ExplosionList.Count)];
			
			GameObject st = (GameObject)Instantiate(sound, Vector3.zero, Quaternion.identity);
			// Same pick as ExplosionSound, but the spawned prefab must have an AudioSource, and
			// its volume is set to 0.8.
			st.GetComponent<AudioSource>().volume = 0.8f;
		}
	}

	public void MissileSound()
	{
		if (!mute)
		{
			GameObject sl = (GameObject)Instantiate(Missile, Vector3.zero, Quaternion.identity);
		}
	}

	public void CollapseSound()
	{
		if (!mute)
		{
			GameObject sl = (GameObject)Instantiate(Collapse, Vector3.zero, Quaternion.identity);
		}
	}

	public void EnableShield()
	{
		if (!mute)
		{
			GameObject sl = (GameObject)Instantiate(ShieldOn, Vector3.zero, Quaternion.identity);
		}
	}

	public void DisableShield()
	{
		if (!mute)
		{
			GameObject sl = (GameObject)Instantiate(ShieldOff, Vector3.zero, Quaternion.identity);
		}
	}

	public void ShakeSound()
	{
		if (!mute)
		{
			GameObject sl = (GameObject)Instantiate(Shake, Vector3.zero, Quaternion.identity);
		}
	}

	public void EnableSlowMo()
	{
		if (!mute)
		{
			GameObject sl = (GameObject)Instantiate(SlowMoOn, Vector3.zero, Quaternion.identity);
		}
	}
	
	public void DisableSlowMo()
	{
		if (!mute)
		{
			GameObject sl = (GameObject)Instantiate(SlowMoOff, Vector3.zero, Quaternion.identity);
		}
	}

	public void PickSound()
	{
		if (!mute)
		{
			GameObject pk = (GameObject)Instantiate(Pick, Vector3.zero, Quaternion.identity);
		}
	}
	public void BuildTurret()
	{
		if (!mute)
		{
			GameObject pk = (GameObject)Instantiate(BuildTurretS, Vector3.zero, Quaternion.identity);
		}
	}

	public void OutOfMoney()
	{
		if (!mute)
		{
			GameObject pk = (GameObject)Instantiate(OutOfMoneyS, Vector3.zero, Quaternion.identity);
		}
	}
	public void RideShip()
	{
		if (!mute)
		{
			GameObject pk = (GameObject)Instantiate(RideShipS, Vector3.zero, Quaternion.identity);
		}
	}
	public void ShipBuy()
	{
		if (!mute)
		{
			GameObject pk = (GameObject)Instantiate(ShipBuyS, Vector3.zero, Quaternion.identity);
		}
	}
	public void Heal()
	{
		if (!mute)
		{
			GameObject pk = (GameObject)Instantiate(HealS, Vector3.zero, Quaternion.identity);
		}
	}

	public void CrystalCounter()
	{
		if (!mute)
		{
			GameObject pk = (GameObject)Instantiate(CrystalCounterS, Vector3.zero, Quaternion.identity);
		}
	}

	public void SellTurret()
	{
		if (!mute)
		{
			GameObject pk = (GameObject)Instantiate(SellTurretS, Vector3.zero, Quaternion.identity);
		}
	}


	public void UpgradeSound()
	{
		if (!mute)
		{
			GameObject pk = (GameObject)Instantiate(Upgrade, Vector3.zero, Quaternion.identity);
		}
	}

	public void PhotoSound()
	{
		if (!mute)
		{
			GameObject pk = (GameObject)Instantiate(PhotoS, Vector3.zero, Quaternion.identity);
		}
	}

	/// <summary>
	/// Random.Range with ints excludes the max, so rnd is 1..Count, as the 1-based getTrack takes
	/// it. An empty MusicList throws in getTrack.
	/// </summary>
	public void PlayMusic()
	{
		int  rnd = UnityEngine.Random.Range(1,MusicList.Count+1);
		AudioClip track = Instance.getTrack(rnd);
		MusicPlayer.clip = track;
		MusicPlayer.Play();
		CancelInvoke("checkStream");
		InvokeRepeating("checkStream",10.0f,2.0f);
	}

	void checkStream()
	{
		// Polling begins 10 s after a start and repeats every 2 s. Once the clip ends, the poll is
		// cancelled before PlayMusic picks a new track and restarts it, so this path never stacks
		// a second poll.
		if (!MusicPlayer.isPlaying)
		{
			CancelInvoke("checkStream");
			PlayMusic();
		}
	}

	public AudioClip getTrack(int number)
	{
		// Numbers are 1-based, and anything outside 1..Count falls back to the first clip; for
		// example, 0 or Count+1 returns MusicList[0].
		if (number<=MusicList.Count && number>0)
		{
			return MusicList[number-1];
		}
		return MusicList[0];
	}

	public void MegaKill(int count)
	{
		// count picks the clip by position: 1 plays MegaKills[0] and 3 plays MegaKills[2]. Counts
		// below 1 or beyond the list play nothing.
		if (!mute && count>=1 && count<=MegaKills.Count)
		{
			GameObject mk = MegaKills[count-1];
			GameObject pk = (GameObject)Instantiate(mk, Vector3.zero, Quaternion.identity);
		}
	}

	public void StopMusic()
	{
		MusicPlayer.Stop();
		// Cancelling the poll keeps checkStream from seeing the stopped player and starting a new
		// track.
		CancelInvoke("checkStream");
	}

	public void MuteMusic(bool value)
	{
		// Muting pauses rather than stops the player, so unmuting resumes the same clip at
		// MusicVolume and restarts the poll.
		if (value)
		{
			MusicPlayer.volume = 0;
			MusicPlayer.Pause();
			CancelInvoke("checkStream");
		}
		else
		{
			MusicPlayer.volume = MusicVolume;
			MusicPlayer.Play();
			InvokeRepeating("checkStream",10.0f,2.0f);
		}
	}

	public void SetVolume(float value)
	{
		// Changes only the live volume; MusicVolume stays the same, so a later MuteMusic(false)
		// restores MusicVolume.
		MusicPlayer.volume =  value;
	}
	public void MuteSound(bool value)
	{
		// Only the effect methods read this flag, and it is not saved to PlayerPrefs.
		mute = value;
	}

	public bool isMute()
	{
		return mute;
	}
}
