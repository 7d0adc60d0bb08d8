/// <summary>The kinds of loot an enemy drops.</summary>
public enum ItemType {
	hp,
	energy,
	rage,
	crystal
}
