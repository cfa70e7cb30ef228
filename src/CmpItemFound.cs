/// <summary>
/// Banner announcing found items, one at a time, as CmpAchievementUnlocked announces achievements.
/// </summary>
public class CmpItemFound : CmpAchievementUnlocked
{
	public void AddItemFound(UseItemDef def)
	{
		Enqueue(() =>
		{
			labelName.text = def.name;
			// Item icons are named by id, as on the HUD item buttons.
			spriteIcon.spriteName = "itemIcon_" + def.id.ToString();
		});
	}
}
