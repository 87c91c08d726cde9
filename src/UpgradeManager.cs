/*
 * Runs a timed stat upgrade for the selected car. StartUpgrade checks the coin price and player
 * level, charges the coins, and starts a countdown on the ClockManager attached to the same
 * GameObject. The car id and stat are saved through SerializationManager. When the clock raises
 * OnFinishWait, or FinishUpgrade is paid with hard coins, CompleteUpgrade raises that car's stat
 * by one level, clears the saved car id and raises OnCompleteUpgrade. A local notification is
 * scheduled for the end and cancelled on completion.
 */
using UnityEngine;
using UnityEngine.UI;

public class UpgradeManager : MonoBehaviour
{
    ClockManager clock;

    public enum stats { SPEED, BRAKES, ACCEL }

    public delegate void EventHandler();
    public static EventHandler OnCompleteUpgrade;

    /// <summary>
    /// The stat the UI picked for the next StartUpgrade. The stat of the upgrade already running is
    /// the saved stat property.
    /// </summary>
    public static stats currentStat;

    public static UpgradeManager instance = null;

    public static string carId
    {
        // An empty string means no upgrade is running, which is the check CompleteUpgrade relies
        // on.
        get { return SerializationManager.ReadFileString("upgradeCarId", string.Empty); }
        set { SerializationManager.SaveFile("upgradeCarId", value); }
    }

    public static stats stat
    {
        // Enum.Parse throws when the stored text is not one of the stats names.
        get { return (stats)System.Enum.Parse(typeof(stats), SerializationManager.ReadFileString("upgradeStat", "SPEED")); }
        set { SerializationManager.SaveFile("upgradeStat", value.ToString()); }
    }

    void NotifyCompleteUpgrade()
    {
        if (OnCompleteUpgrade != null)
            OnCompleteUpgrade();
    }

    void Awake()
    {
        instance = this;

        clock = GetComponent<ClockManager>();
    }

    void OnEnable()
    {
        clock.OnFinishWait += CompleteUpgrade;
    }

    void OnDisable()
    {
        clock.OnFinishWait -= CompleteUpgrade;
    }

    public void StartUpgrade()
    {
        ItemInfo item = CarSelection.instance.GetCurrentItem();

        int upgradePrice = 0;
        int upgradeLevelRequired = 0;

        switch(currentStat)
        {
            case stats.SPEED:
                upgradeLevelRequired = item.speedLevel;
                break;
            case stats.BRAKES:
                upgradeLevelRequired = item.brakesLevel;
                break;
            case stats.ACCEL:
                upgradeLevelRequired = item.accelLevel;
                break;
        }

        // The required player level equals the stat's next level, so a car at speed level 2 needs
        // player level 3.
        upgradeLevelRequired++;

        switch (currentStat)
        {
            case stats.SPEED:
                // Indexed by the next level, so a car at level 2 pays priceTable[3], and the table
                // needs an entry for every reachable level.
                upgradePrice = item.priceTable[item.speedLevel + 1];
                break;
            case stats.BRAKES:
                upgradePrice = item.priceTable[item.brakesLevel + 1];
                break;
            case stats.ACCEL:
                upgradePrice = item.priceTable[item.accelLevel + 1];
                break;
        }

        // Coins are checked before the level, so a player short of both sees only the coins popup.
        if (GuiManager.coins < upgradePrice)
        {
            PopUpManager.OpenCoins();
            return;
        }

        if(GuiManager.playerLevel < upgradeLevelRequired)
        {
            // Translation 19 holds the placeholder "VAR", which is replaced with the required
            // level.
            MsgManager.SendMsg(SentencesReader.instance.Translation(19).Replace("VAR", upgradeLevelRequired.ToString()));
            return;
        }

        // Coins are taken only after both checks pass.
        GuiManager.coins -= upgradePrice;

        InitUpgrade(currentStat);

    }

    void InitUpgrade(stats upgradeStat)
    {
        ItemInfo item = CarSelection.instance.GetCurrentItem();

        carId = item.id;
        stat = upgradeStat;

        switch (stat)
        {
            case stats.SPEED:
                // The duration comes from timeTable at the next level and is passed as the third
                // SetTotalTime argument.
                clock.SetTotalTime(0, 0, item.timeTable[item.speedLevel + 1]);
                break;
            case stats.BRAKES:
                clock.SetTotalTime(0, 0, item.timeTable[item.brakesLevel + 1]);
                break;
            case stats.ACCEL:
                clock.SetTotalTime(0, 0, item.timeTable[item.accelLevel + 1]);
                break;
        }

        clock.RestartTime();

        // Scheduled for clock.secs plus 5 after the timer is restarted.
        NotificationsManager.CreateNotification("upgrade", "Upgrade completed", "Visit your garage to check it.", clock.secs + 5);
    }

    void CompleteUpgrade()
    {
        // Once CleanUpgrade has emptied carId, a later OnFinishWait or FinishUpgrade call changes
        // no stat level.
        if(carId != string.Empty)
        {
            ItemInfo item = GuiManager.GetItemById(carId);

            switch(stat)
            {
                case stats.SPEED:
                    item.speedLevel++;
                    break;
                case stats.BRAKES:
                    item.brakesLevel++;
                    break;
                case stats.ACCEL:
                    item.accelLevel++;
                    break;
            }

            CleanUpgrade();
            MsgManager.SendMsg(SentencesReader.instance.Translation(20));

            NotificationsManager.CancelNotification("upgrade");
        }

    }

    void CleanUpgrade()
    {
        carId = string.Empty;

        NotifyCompleteUpgrade();
    }

    public int GetCurrentFinishPrice()
    {
        // One hard coin for every 20 whole seconds left, plus one. For example, 45 seconds gives
        // 45 / 20 + 1 = 3.
        return (int)clock.timeLeft.TotalSeconds / 20 + 1;
    }

    public void FinishUpgrade()
    {        
        // The price drops as time runs out, and even with 0 seconds left it is 1.
        if(GuiManager.hardCoins < GetCurrentFinishPrice())
        {
            PopUpManager.OpenHardCoins();
            return;
        }

        GuiManager.hardCoins -= GetCurrentFinishPrice();

        CompleteUpgrade();
    }
}
