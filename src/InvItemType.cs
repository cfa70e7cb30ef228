/// <summary>
/// Kind of an inventory item; no kind is named by the code yet.
/// </summary>
public enum InvItemType
{
}
