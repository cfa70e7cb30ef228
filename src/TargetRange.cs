using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The target range minigame, on the target in enviro 7. Each tap shoots an arrow from the player
/// toward the tap; an arrow that reaches the target scores. The round ends when the time runs out,
/// or when no arrows are left and none is still flying, and then the mode is over.
/// </summary>
public class TargetRange : MonoBehaviour
{
    public TargetRangeArrow arrowPrefab;
    public int totalArrows = 20;
    public int totalTime = 30;
    public float arrowSpeed = 12f;
    public int pointsPerHit = 1;

    private CmpArrowGame cmp;
    private List<TargetRangeArrow> flyingArrows = new List<TargetRangeArrow>();
    private int arrowsLeft;
    private float timeLeft;
    private int shownTime;
    private bool running;

    public void RestartGame()
    {
        cmp = Game.UI.panelMinigame.cmpArrowGame;

        // Arrows still flying from an earlier round are cleared.
        for (int i = 0; i < flyingArrows.Count; i++)
        {
            if (flyingArrows[i] != null)
            {
                flyingArrows[i].Terminate();
            }
        }
        flyingArrows.Clear();

        arrowsLeft = totalArrows;
        timeLeft = totalTime;
        shownTime = totalTime;
        Game.PlayerM.ModifyScore(0, true);

        cmp.ResetText();
        cmp.SetArrowValue(arrowsLeft);
        cmp.SetTimeValue(totalTime, totalTime);
        cmp.SetScoreValue(0);
        cmp.SetTextForPeriod("Ready?", 1.5f);

        running = true;
    }

    void Update()
    {
        if (!running || Game.Clock.isPaused)
        {
            return;
        }

        timeLeft -= Game.Clock.deltaTime;
        int seconds = Mathf.Max(Mathf.CeilToInt(timeLeft), 0);
        if (seconds != shownTime)
        {
            shownTime = seconds;
            cmp.SetTimeValue(seconds, totalTime);
            // The last five seconds are flagged.
            if (seconds <= 5)
            {
                cmp.PopTimeLabel();
                cmp.SetTimeColorForPeriod(0.5f, Color.red);
            }
        }

        if (Input.GetMouseButtonDown(0))
        {
            if (arrowsLeft > 0)
            {
                Shoot();
            }
            else
            {
                cmp.SetArrowsColorForPeriod(0.5f, Color.red);
            }
        }

        if (timeLeft <= 0f)
        {
            EndGame("Time's up!");
        }
        else if (arrowsLeft == 0 && flyingArrows.Count == 0)
        {
            EndGame("Out of arrows!");
        }
    }

    private void Shoot()
    {
        Vector3 from = Game.PlayerPos;
        Vector3 to = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        to.z = from.z;

        TargetRangeArrow arrow = Instantiate(arrowPrefab, from, Quaternion.identity);
        arrow.Velocity = (to - from).normalized * arrowSpeed;
        arrow.OnDead = OnArrowDead;
        flyingArrows.Add(arrow);

        arrowsLeft--;
        cmp.SetArrowValue(arrowsLeft);
        cmp.PopArrowLabel();
    }

    private void OnArrowDead(TargetRangeArrow arrow)
    {
        flyingArrows.Remove(arrow);
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        TargetRangeArrow arrow = other.GetComponent<TargetRangeArrow>();
        if (arrow != null && running)
        {
            Game.PlayerM.ModifyScore(pointsPerHit);
            cmp.SetScoreValue(Game.PlayerM.GetScore());
            cmp.PopScoreLabel();

            // An arrow that does not pass through sticks in the target and drops out shortly.
            if (!arrow.PassThrough)
            {
                arrow.Velocity = Vector3.zero;
                arrow.SmoothRotate();
                arrow.SetLifetime(1f);
            }
        }
    }

    private void EndGame(string text)
    {
        running = false;
        cmp.SetTextForPeriod(text, 2f);
        Game.StopGame(true, Game.ActiveGameMode.finishStatus);
    }
}
