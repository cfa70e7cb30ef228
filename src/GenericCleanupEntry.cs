using UnityEngine;

/// <summary>
/// A pooled object handed out by Game.GetGeneric and the pool name it goes back to at CleanUp.
/// </summary>
public struct GenericCleanupEntry
{
    public Component Value;
    public string Name;
}
