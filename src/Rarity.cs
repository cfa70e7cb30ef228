/// <summary>
/// Rarity of an inventory item; no rarity is named by the code yet.
/// </summary>
public enum Rarity
{
}
