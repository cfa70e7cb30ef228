/// <summary>
/// Conditions a loot table must pass before it rolls; stored by name in the loot table XML.
/// </summary>
public enum LootTableRuleType
{
	OnlyEnviroIDs,
	OnlyLevelsSpecific,
	OnlyLevelsHigher,
	OnlyLevelsLower,
	NoStatic,
	OnlyStatic
}
