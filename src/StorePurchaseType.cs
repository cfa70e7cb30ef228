/// <summary>
/// What a store item gives; the currencies keep the order of E.Currency, and Permanents are the
/// one-time boosts.
/// </summary>
public enum StorePurchaseType
{
	Gold,
	EpicCoins,
	Tickets,
	PetOrbs,
	PerkPoints,
	Permanents
}
