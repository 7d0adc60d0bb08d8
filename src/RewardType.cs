/// <summary>What a watched video pays: crystals (the free treasure) or a blessing (a revive).</summary>
public enum RewardType {
	Crystals,
	Bless
}
