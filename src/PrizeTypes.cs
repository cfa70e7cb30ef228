/// <summary>
/// What a PrizeDef gives. For Gear, Item, KeyItem, Spell, Pet and SpecialUnlock the prize value is
/// the id of the thing won; for the currencies and XP it is the amount.
/// </summary>
public enum PrizeTypes
{
	Gold,
	XP,
	Gear,
	Spell,
	Item,
	KeyItem,
	EpicCoins,
	PetOrbs,
	ChallengeTickets,
	Pet,
	SpecialUnlock,
	DungeonMap
}
