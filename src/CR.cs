using UnityEngine;

/// <summary>
/// Coroutine host: Game hands itself over in Awake; no code runs coroutines through CR, so nothing is kept.
/// </summary>
public static class CR
{
    public static void Init(MonoBehaviour _host)
    {
    }
}
