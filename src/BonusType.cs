/// <summary>
/// The effects of the bar's cocktails. The recipes and Translation use the first name of each
/// effect, PlayerController.LoadBoosters the second; both name the same member.
/// </summary>
public enum BonusType {
	AutoLoot,
	ShieldRadius,
	ShipSpeed, SpeedUp = ShipSpeed,
	LaserPower1, DamageUp1 = LaserPower1,
	LaserPower2, DamageUp2 = LaserPower2,
	CriticalPower, CriticalDamage = CriticalPower,
	RageTime, RageUp = RageTime,
	CriticalChance1, Critical1 = CriticalChance1,
	CriticalChance2, Critical2 = CriticalChance2,
	MissilePower, MissileDamage = MissilePower,
	MissileRange, Armagedon = MissileRange,
	SlowMo, EffectSlowMo = SlowMo,
	CrystalCost1, CrystalsBonus = CrystalCost1,
	HealPower1, HealBonus = HealPower1,
	HealPower2, HealUp = HealPower2,
	BonusHealth, HpUp = BonusHealth,
	FireCost1, FireCost = FireCost1,
	FirePower1, FireDamage = FirePower1,
	IceCost1, IceCost = IceCost1,
	IcePower1, IceDamage = IcePower1,
	RewardBonus1, CrystalsRew = RewardBonus1,
	EnergyGeneration, EnergyTurrel = EnergyGeneration, TurrelGeneration = EnergyGeneration,
	Kamikadze,
	RocketMaster,
	Critical3
}
