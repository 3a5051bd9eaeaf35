/// <summary>
/// Lists fifteen character classes, numbered implicitly from Peasant at zero onward.
/// </summary>
public enum Classe{
	Peasant,
	Warrior,
	Templar,
	Sorcerer,
	Magician,
	Archer,
	Crossbowman,
	Skeleton,
	Reaper,
	Pirate,
	PirateCaptain,
	Headsman,
	Blackguard,
	Viking,
	VikingKing
}
