/// <summary>
/// The turrets a turret place can hold. The energy turret is also called machine_gun (the upgrade
/// buttons' name for it).
/// </summary>
public enum TurretType {
	energy, machine_gun = energy,
	fire,
	freeze
}
