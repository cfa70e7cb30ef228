using UnityEngine;

/// <summary>
/// Coroutine host: Game hands itself over in Awake, and coroutines are run on that behaviour.
/// </summary>
public static class CR
{
    static MonoBehaviour host;

    public static void Init(MonoBehaviour _host)
    {
        host = _host;
    }
}
