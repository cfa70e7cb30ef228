/// <summary>
/// Kind of a loot table, stored in the loot table XML; no kind is named by the code yet, so there
/// is one (XmlSerializer needs a member).
/// </summary>
public enum TableType
{
	Normal
}
