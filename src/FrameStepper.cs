using UnityEngine;

/// <summary>
/// Debug aid (added by Game in debug builds): F holds the game clock, and while held N lets one
/// frame run.
/// </summary>
public class FrameStepper : MonoBehaviour
{
    private bool stepping;
    private bool ranStep;

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.F))
        {
            stepping = !stepping;
            ranStep = false;
            if (stepping)
            {
                Game.Clock.Pause();
            }
            else
            {
                Game.Clock.Resume();
            }
        }

        if (stepping)
        {
            // The frame let through has run by now, so the clock is held again.
            if (ranStep)
            {
                Game.Clock.Pause();
                ranStep = false;
            }

            if (Input.GetKeyDown(KeyCode.N))
            {
                Game.Clock.Resume();
                ranStep = true;
            }
        }
    }
}
