/// <summary>
/// The role of an EnviroSection in its enviro; Start is 0, so an unset section reads as Start.
/// </summary>
[System.Serializable]
public enum SectionType
{
	Start,
	End,
	Loop,
	Event,
	Boss
}
