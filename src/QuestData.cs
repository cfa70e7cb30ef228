using UnityEngine;

public class QuestData
{
	/// <summary>
	/// Quests the quest manager picks from. questType is an E.QuestType value, rewardType an
	/// E.Currency value; "[value]" in desc stands for the quest's target value.
	/// </summary>
	public QuestDef[] questData = new QuestDef[3];

	public QuestData()
	{
		questData[0] = new QuestDef("Long Dash", "Dash [value] meters in a single run.", (int)E.QuestType.Distance, 500, 100);
		questData[0].SetReward((int)E.Currency.Gold, 250);

		questData[1] = new QuestDef("Monster Hunter", "Defeat [value] monsters.", (int)E.QuestType.EnemyKill, 50, 10);
		questData[1].SetReward((int)E.Currency.Gold, 300);

		questData[2] = new QuestDef("Spell Slinger", "Cast [value] spells.", (int)E.QuestType.SpellUse, 10, 2);
		questData[2].SetReward((int)E.Currency.Epic, 5);
	}
}
