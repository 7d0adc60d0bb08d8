/*
 * A turret slot the player taps to build, upgrade or sell a turret. A tap on an empty slot opens
 * three build buttons around it; a tap on a built slot toggles the upgrade display. Install and
 * Upgrade spend green crystals and store the slot's level in StatsController under ID-1.
 * ShowUpgradePoints lays out five level markers, a price tag and a sell button, all created once
 * and reused afterwards. Selling resets the slot through RefreshTurrel and refunds 150 crystals.
 */
using UnityEngine;
using System.Collections.Generic;

public class TurrelPlace : MonoBehaviour {

	/// <summary>
	/// Slot numbers start at one, since StatsController stores this slot's level at index ID-1.
	/// </summary>
	public int ID;
    private bool installed;
	public GameObject UpgradePoint;
	public GameObject PriceTag;
	private GameObject PriceButton;
	private GameObject SellButton;
	private int currentPrice;
	private Turrel InstalledTurrel;
	/// <summary>
	/// 0 when empty and 1 right after install, plus one per upgrade; the turret itself is given
	/// upgrade_level-1 as its level.
	/// </summary>
	private int upgrade_level;
	
	private List<GameObject> UpgradePoints = new List<GameObject>();
	
	private List<GameObject> InstallButtons = new List<GameObject>();
	
	/// <summary>
	/// Row 1 mirrors the button angles, the marker direction and the price offsets of row 0.
	/// </summary>
	public int TurrelRow = 0;
	private int install_price = 300;
	
	private bool showUpgrades;
	
	public GameObject LightCircle;
	private bool rotation;
	
	// Use this for initialization
	void Start () {
		
		if(LightCircle)
			rotation = true;
		
		
	}
	
	// Update is called once per frame
	void Update () {
		
		if(Application.isMobilePlatform == true)
		{	
			if(Input.touchCount>0)
			{
				Touch t = Input.GetTouch(0);
			
				
				if(t.phase == TouchPhase.Began)
				{
					Ray touchRay = Camera.main.ScreenPointToRay(t.position);
					RaycastHit hit;
				
					
					// Collider.Raycast tests only this slot's collider, so other objects lying in
					// front do not block the tap.
					if(collider.Raycast(touchRay,out hit,200f))
					{
						PressTurret();
					}
				}
			}
		}
		else
		{
			if(Input.GetMouseButtonDown(0))
			{
				Ray touchRay = Camera.main.ScreenPointToRay(Input.mousePosition);
				RaycastHit hit;
				
				if(collider.Raycast(touchRay,out hit,200f))
				{
					PressTurret();
				}
			}
		}
		
	}
	
	/// <summary>
	/// Resets the price to the first upgrade price and hides the price, sell buttons and markers;
	/// the stored slot level becomes 0 whether or not a turret exists.
	/// </summary>
	public void RefreshTurrel()
	{
		upgrade_level = 0;
		StatsController.setTurretLevel(ID-1,0);
		currentPrice = StatsController.getTurretPrice(upgrade_level);
		HideUpgrades();
		foreach(GameObject g in UpgradePoints)
			g.SetActive(false);
		
		if(installed)
		{
		Destroy(InstalledTurrel.gameObject);
			installed = false;
		}
		
	}
	private void PressTurret()
	{
		if(installed == false)
			ShowInstallMenu();
		else
		{
			if(showUpgrades == false)
			{
				ShowUpgradePoints();
				showUpgrades = true;
			}
			else
			{
				HideUpgrades();
				showUpgrades = false;
			}
		}
	}
	public void PressUpgrade()
	{
		if(installed)
			Upgrade();
	}
	public void PressSell()
	{
			RefreshTurrel();
		StatsController.addGreenCrystals(150);
		SoundController.Instance.SellTurret();
    }
	/// <summary>
	/// Type 1 builds energy, 2 fire and any other value ice; the build buttons are hidden
	/// afterwards even if the player could not pay.
	/// </summary>
	public void PressInstall(int type)
	{
		
		if(installed == false)
		{
			Install(type);
			
			ShowTurretIcons(false);
		}
	}
	
	/// <summary>
	/// Only types with a StatsController level above 0 are toggled, so a locked type's button keeps
	/// its state; list order energy, fire, ice matches ShowInstallMenu.
	/// </summary>
	public void ShowTurretIcons(bool value)
	{
		if(InstallButtons.Count>0)
		{
			if(StatsController.Instance.getTurretLevel(TurretType.energy)>0)
				InstallButtons[0].SetActive(value);
			if(StatsController.Instance.getTurretLevel(TurretType.fire)>0)
				InstallButtons[1].SetActive(value);
			if(StatsController.Instance.getTurretLevel(TurretType.freeze)>0)
				InstallButtons[2].SetActive(value);
		}
	}
	
	public void Install(int type)
	{
		if(installed == false)
		{
			
			// With fewer than 300 crystals nothing is built; the price is still recomputed, and
			// ShowUpgradePoints returns at once because no turret exists.
			if(StatsController.GreenCrystals>= install_price)
			{
				installed = true;
				StatsController.spendGreenCrystals(install_price);
				
				GameObject model = null;
				if(type == 1)
					model=ObjectStorage.Instance.GetObject("EnergyTurrel");
				else
					if(type == 2)
					model=ObjectStorage.Instance.GetObject("FireTurrel");
				else
					model=ObjectStorage.Instance.GetObject("IceTurrel");
				
				SoundController.Instance.BuildTurret();
		
					if(model)
					{
						GameObject Bomb;
						Quaternion q = Quaternion.identity;
						// Row 1 turrets face 90 degrees about z and others 270; the angle is
						// applied as a local rotation after parenting under the game screen.
						if(TurrelRow == 1)
							q.eulerAngles = new Vector3(0,0,90f);
						else
							q.eulerAngles = new Vector3(0,0,270f);
				
					
						Bomb = (GameObject)Instantiate(model,transform.position,Quaternion.identity);
						Bomb.transform.parent = Interface.Instance.GameScreen.transform;
						Bomb.transform.localRotation = q;
						InstalledTurrel = Bomb.GetComponent<Turrel>();
						GameController.TurretCount++;
						upgrade_level++;
						StatsController.setTurretLevel(ID-1,upgrade_level);
					}
				
			}
			
			currentPrice = StatsController.getTurretPrice(upgrade_level);
			
			ShowUpgradePoints();
		}
	}
	
	public void FixedUpdate()
	{
		if(rotation == true)
			LightCircle.transform.Rotate(Vector3.back,1f);
	}
	/// <summary>
	/// Upgrading at upgrade_level n passes n to the turret and stores n+1 for the slot, so the
	/// first upgrade turns 1 into 2 and calls Upgrade(1). Without enough crystals, only the markers
	/// are redrawn.
	/// </summary>
	public void Upgrade()
	{
		
		if(StatsController.GreenCrystals>=currentPrice)
		{
			upgrade_level++;
			StatsController.setTurretLevel(ID-1,upgrade_level);
			StatsController.spendGreenCrystals(currentPrice);
			InstalledTurrel.Upgrade(upgrade_level-1);
			SoundController.Instance.UpgradeSound();
			PriceButton.SetActive(false);
			StatsController.turret_upgrades++;
		}
			ShowUpgradePoints();
	}
	/// <summary>
	/// An empty slot costs install_price. A built slot looks up the price by upgrade_level-1 while
	/// that is below the type's unlocked level, then applies the fire or ice discount: 500 with 0.2
	/// becomes 400. Otherwise currentPrice stays as it was.
	/// </summary>
	private void ShowPrice()
	{
		if(installed == false)
			currentPrice = install_price;
		else
		{
			if(upgrade_level-1 < StatsController.Instance.getTurretLevel(InstalledTurrel.Type))
			{
				currentPrice = StatsController.getTurretPrice(upgrade_level-1);
				if(InstalledTurrel != null)
				{
					if(InstalledTurrel.Type == TurretType.fire)
						currentPrice = (int)(currentPrice*(1f-StatsController.FireTurretDiscount));
					else
						if(InstalledTurrel.Type == TurretType.freeze)
						currentPrice = (int)(currentPrice*(1f-StatsController.IceTurretDiscount));
				}
			 }
        }
			
	}
	/// <summary>
	/// Acts only once the buttons exist, and leaves the level markers visible.
	/// </summary>
	public void HideUpgrades()
	{
		if(PriceButton != null)
		{
			showUpgrades = false;
			PriceButton.SetActive(false);
			SellButton.SetActive(false);
		}
	}
	
	private void ShowInstallMenu()
	{
		GameController.Instance.RefreshBuildInterface(ID);
		if(InstallButtons.Count == 0)
		{
		float radius = 20f;
		
				Vector3 position = transform.position;
				position.z = -5f;
		
			// Buttons sit on a radius-20 circle, with x from sine and y from cosine. Row 0 uses
			// 240, 180 and 120 degrees, placing them below the slot; row 1 uses -60, 0 and 60,
			// placing them above with their price labels 11 units higher.
			float start_angle = 180F;
			float delta_angle = 60f;
			if(TurrelRow == 1)
			{
				start_angle = 0;
				delta_angle = -60;
			}
			position.x = transform.position.x + radius*Mathf.Sin(Mathf.Deg2Rad*(start_angle+delta_angle));
			position.y = transform.position.y + radius*Mathf.Cos(Mathf.Deg2Rad*(start_angle+delta_angle));
			
			GameObject b1 =ObjectStorage.Instance.GetObject("BuildEnergy");
			
			GameObject button1 = (GameObject)Instantiate(b1,position,Quaternion.identity);
			if(TurrelRow == 1)
				button1.GetComponent<UpgradeButton>().SetPricePosition(position + new Vector3(0,11,0));
			button1.transform.parent = transform;
			InstallButtons.Add(button1);
			button1.SetActive(false);
			
			
			
			
				position.x = transform.position.x + radius*Mathf.Sin(Mathf.Deg2Rad*(start_angle));
				position.y = transform.position.y + radius*Mathf.Cos(Mathf.Deg2Rad*(start_angle));
			
			GameObject b2 =ObjectStorage.Instance.GetObject("BuildFire");
			
			GameObject button2 = (GameObject)Instantiate(b2,position,Quaternion.identity);
			if(TurrelRow == 1)
				button2.GetComponent<UpgradeButton>().SetPricePosition(position + new Vector3(0,11,0));
			button2.transform.parent = transform;
			InstallButtons.Add(button2);
			button2.SetActive(false);
			
			
			
			
				position.x = transform.position.x + radius*Mathf.Sin(Mathf.Deg2Rad*(start_angle-delta_angle));
				position.y = transform.position.y + radius*Mathf.Cos(Mathf.Deg2Rad*(start_angle-delta_angle));
			
			GameObject b3 =ObjectStorage.Instance.GetObject("BuildIce");
			
			GameObject button3 = (GameObject)Instantiate(b3,position,Quaternion.identity);
			if(TurrelRow == 1)
				button3.GetComponent<UpgradeButton>().SetPricePosition(position + new Vector3(0,11,0));
			button3.transform.parent = transform;
			InstallButtons.Add(button3);
			button3.SetActive(false);
		}
			
		ShowTurretIcons(true);
	}
	
	/// <summary>
	/// Needs an installed turret, and refreshes currentPrice before any marker or price tag is
	/// placed.
	/// </summary>
	private void ShowUpgradePoints()
	{
		if(InstalledTurrel == null)
			return;
		ShowPrice();
		if(UpgradePoints.Count == 0)
		{
			Vector3 position = transform.position;
			position.z = -5f;
			
			float radius = 15f;
			
			// Markers start at 270 degrees, left of the slot, and step 25 degrees, downward for
			// row 0 and upward for row 1.
			float start_angle = 270F;
			
			for(int i = 0;i<5;i++)
			{
				position.x = transform.position.x + radius*Mathf.Sin(Mathf.Deg2Rad*start_angle);
				position.y = transform.position.y + radius*Mathf.Cos(Mathf.Deg2Rad*start_angle);
				
				GameObject point = (GameObject)Instantiate(this.UpgradePoint,position,Quaternion.identity);
				point.transform.parent = transform;
				UpgradePoints.Add(point);
				if(TurrelRow == 0)
					start_angle-=25f;
				else
					start_angle+=25f;
			}
		}
		
		
		
			Vector3 priceTagPosition = transform.position;
			priceTagPosition.z = -5f;
		
		if(PriceButton == null)
		{
			PriceButton = (GameObject)Instantiate(PriceTag,priceTagPosition-new Vector3(28f,0f,0f),Quaternion.identity);
			PriceButton.SetActive(false);
			PriceButton.transform.parent = transform;
		}
        if(SellButton == null)
        {
			SellButton = (GameObject)Instantiate(Interface.Instance.SellTag,priceTagPosition-new Vector3(28f,0f,0f),Quaternion.identity);
			SellButton.transform.parent = transform;
		}
		SellButton.SetActive(true);
		
            // Markers up to upgrade_level that are also unlocked for the type are shown: lower
            // ones filled, the one at upgrade_level emptied and given the price tag. With level 2
            // and unlock 4, markers 0-1 are filled, 2 holds the price, and 3-4 are hidden.
            for(int i = 0;i<UpgradePoints.Count;i++)
			{
				GameObject point = UpgradePoints[i];
				
				if(i<=upgrade_level && i<=StatsController.Instance.getTurretLevel(InstalledTurrel.Type))
				{
					point.SetActive(true);
					if(i==upgrade_level)
					{
					
						// Markers 0 to 3 put the tag 14-i units left and 2i units further out,
						// marker 4 puts it 10 right and 6 out; for i = 2 on row 0 that is 12 left
						// and 4 down.
						if(i<4)
						{
							priceTagPosition.x = point.transform.position.x-14+i;
							if(TurrelRow == 0)
								priceTagPosition.y = point.transform.position.y-i*2;
							else
								priceTagPosition.y = point.transform.position.y+i*2;
						}
						else
						{
							priceTagPosition.x = point.transform.position.x+14-i;
							if(TurrelRow == 0)
								priceTagPosition.y = point.transform.position.y-(7-i)*2;
							else
								priceTagPosition.y = point.transform.position.y+(7-i)*2;
						}
						point.GetComponent<UpgradePoint>().Clean();
						PriceButton.transform.position = priceTagPosition;
						PriceButton.GetComponent<UpgradeButton>().SetPrice(currentPrice);
						PriceButton.SetActive(true);
					}
					else
						point.GetComponent<UpgradePoint>().Fill();
				}
				else
					point.SetActive(false);
			}
		
	}
}
