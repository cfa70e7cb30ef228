using UnityEngine;

/// <summary>
/// Keeps an object on the scrolling ground: it moves down with the player's run and is destroyed
/// once it passes the death line.
/// </summary>
public class StayOnGround : MonoBehaviour
{
    void Update()
    {
        if (!Game.Clock.isPaused && !DQUtils.StayOnGround(transform))
        {
            Destroy(gameObject);
        }
    }
}
