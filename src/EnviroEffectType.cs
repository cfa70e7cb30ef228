/// <summary>
/// Serializable effect kinds numbered from 1, so the default 0 of an unset field matches no member.
/// </summary>
[System.Serializable]
public enum EnviroEffectType
{
	Freeze = 1,
	Dehydrate = 2
}
