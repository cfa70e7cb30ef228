using System.Collections.Generic;

/// <summary>
/// Named lines of SpriteAnimMoveTo followers. The first of a line trails the player and each of the
/// others trails the one before it.
/// </summary>
public static class Gang
{
    static Dictionary<string, List<SpriteAnimMoveTo>> gangs = new Dictionary<string, List<SpriteAnimMoveTo>>();

    public static void NewFollowersList(string gangName)
    {
        gangs[gangName] = new List<SpriteAnimMoveTo>();
    }

    public static void AddFollower(string gangName, SpriteAnimMoveTo follower)
    {
        gangs[gangName].Add(follower);
    }

    public static void ApplyTheLeader(string gangName)
    {
        List<SpriteAnimMoveTo> followers = gangs[gangName];
        for (int i = 0; i < followers.Count; i++)
        {
            followers[i].leader = i == 0 ? Game.PlayerM.goPlayer.transform : followers[i - 1].transform;
        }
    }
}
