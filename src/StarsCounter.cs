/*
 * Adds up the stars earned across all stages, reports the total as a game-services score, and
 * unlocks an achievement once every available star is collected.
 */
using UnityEngine;

public static class StarsCounter
{
    public static int starsAmount
    {
        get
        {
            int amount = 0;
            // Computed again on every read by summing each stage's starAmount.
            foreach (StageInfo stage in GuiManager.stages)
                amount += stage.starAmount;

            return amount;
        }

        private set
        { }
    }

    public static int totalStarsAmount
    {
        // Three stars per stage, so 10 stages give 30.
        get { return GuiManager.stages.Count * 3; }

        private set
        { }
    }

    public static void CheckAllStarsFirstSeason()
    {
        if (starsAmount >= totalStarsAmount)
            GameServicesManager.instance.ReportAchievement("allstars");
    }

    public static void SubmitStarsScore()
    {
        GameServicesManager.instance.SubmitScore("stars", starsAmount);
    }
}
