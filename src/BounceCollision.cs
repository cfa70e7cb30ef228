/*
 * Keeps every Collider2D on the object disabled, except on a tick where accumulated game-clock
 * time exceeds bounceTime. At a bounceTime of 1 and 60 fps, colliders are on for roughly one frame
 * per second. While paused, the colliders keep whatever state they last had.
 */
using UnityEngine;

public class BounceCollision : MonoBehaviour
{
    private Collider2D[] col;

    public float bounceTime = 1f;
    private float timer;

    void Start()
    {
        timer = 0;
        col = GetComponents<Collider2D>();
    }

    // Update is called once per frame
    void Update()
    {
        if (!Game.Clock.isPaused)
        {
            timer += Game.Clock.deltaTime;

            if (timer > bounceTime)
            {
                // They stay enabled only for this tick; the next unpaused tick takes the else
                // branch and disables them.
                for (int i = 0; i < col.Length; i++)
                {
                    col[i].enabled = true;
                }
                timer = 0;
            }
            else
            {
                for (int i = 0; i < col.Length; i++)
                {
                    col[i].enabled = false;
                }
            }
        }
    }
}
