/// <summary>
/// Pooled arrow of the hero's bow: a ShotLauncher that leaves from the player along the heading it
/// was handed out with.
/// </summary>
public class HerosBowLauncher : ShotLauncher
{
}
