using UnityEngine;

/// <summary>
/// Applies the server's current promotion (Game.Server.Settings.CurrentPromo). An inactive dummy
/// promo is current when none runs, so every call here is a no-op then.
/// </summary>
public static class PromoManager
{
    /// <summary>
    /// Distance already paid out by CheckGoldAndEpic, and the run (its player controller, new
    /// each run) it belongs to.
    /// </summary>
    private static int rewardedDistance;
    private static PlayerController rewardedRun;

    /// <summary>
    /// True when the promo covers the active game mode (or any mode).
    /// </summary>
    private static bool IsPromoForActiveMode(GamePromo promo)
    {
        if (promo.GameType == (int)E.GameModes.Any)
        {
            return true;
        }

        return Game.ActiveGameMode != null && (int)Game.ActiveGameMode.gameType == promo.GameType;
    }

    /// <summary>
    /// Raises the attribute's total by the promo value as a fraction, e.g. 40 with a promo of 0.5
    /// gives 60. Other attributes come back unchanged.
    /// </summary>
    public static float GetPromoValueForAttribute(E.Attribs attrib, float value)
    {
        GamePromo promo = Game.Server.Settings.CurrentPromo;
        if (promo.Active && promo.Attribute == (int)attrib && IsPromoForActiveMode(promo))
        {
            value += value * promo.Value;
        }

        return value;
    }

    /// <summary>
    /// Runs at each area end and at game over. Pays the promo's distance rewards for the metres
    /// covered since the last check of this run: promo value gold (and/or epic coins) per metre,
    /// added to the run's totals so GiveCurrency grants them.
    /// </summary>
    public static void CheckGoldAndEpic()
    {
        PlayerManager player = Game.PlayerM;
        int distance = player.GetDistance();
        if (rewardedRun != player.Controller)
        {
            rewardedRun = player.Controller;
            rewardedDistance = 0;
        }
        int newDistance = distance - rewardedDistance;
        rewardedDistance = distance;

        GamePromo promo = Game.Server.Settings.CurrentPromo;
        if (!promo.Active || !IsPromoForActiveMode(promo) || newDistance <= 0)
        {
            return;
        }

        int reward = Mathf.RoundToInt(newDistance * promo.Value);
        if (promo.IsTotalDistanceGoldReward)
        {
            player.gold += reward;
        }
        if (promo.IsBonusEpicReward)
        {
            player.currencyEpicCoins += reward;
        }
    }
}
