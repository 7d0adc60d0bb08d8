/// <summary>Who fired a missile: the player's homing missile, a boss's, or a mine.</summary>
public enum MissileType {
	player,
	boss,
	mine
}
