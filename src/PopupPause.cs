/*
 * Pauses Game.Clock when the popup starts; the first mouse press afterwards resumes the clock and
 * closes the popup.
 */
using UnityEngine;

public class PopupPause : NGUIPopup
{
    public PopupPause()
    {
    }

    public override void Start()
    {
        base.Start();
        Game.Clock.Pause();
    }

    private void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            Game.Clock.Resume();
            Game.PopupM.RemoveActivePopup(false);
        }
    }
}
