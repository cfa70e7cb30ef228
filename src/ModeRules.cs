/// <summary>
/// Game mode rules. A mode's modeRules array is indexed by these values and sized to END, so END
/// stays last; GameDetails.conditionsText follows the same order.
/// </summary>
[System.Serializable]
public enum ModeRules
{
	NoBlock,
	NoCharge,
	NoAttack,
	NoArmor,
	PlayerTakeDoubleDamage,
	PlayerDealsHalfDamage,
	PainfulMagic,
	EnvironDamageUp,
	PetStatic,
	END
}
