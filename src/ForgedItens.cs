/// <summary>
/// Lists ten forgeable items, numbered implicitly from GoldIngot at zero onward.
/// </summary>
public enum ForgedItens{
	GoldIngot,
	LuckyAmuletOfSword,
	LuckyAmuletOfStaff,
	LuckyAmuletOfBow,
	SpiritRing,
	FortitudeRing,
	MasterRing,
	LuckyAmuletOfCutless,
	LuckyAmuletOfBardiche,
	LuckyAmuletOfAxe
}
