/// <summary>The player's ships; each value is the ship's skin id.</summary>
public enum ShipType {
	Default = 1,
	FlappyFighter = 2,
	Ufo = 4,
	Miner = 5
}
