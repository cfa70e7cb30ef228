/// <summary>
/// Kind of a loot table, stored in the loot table XML; no kind is named by the code yet.
/// </summary>
public enum TableType
{
}
