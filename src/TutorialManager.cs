/*
 * Runs a four-step tutorial (quick race, garage, season mode, completed) and stores the current
 * step through SerializationManager. Any write to currentState that changes its value raises
 * OnChangeState, which calls SetTutorial to show only the current step's masks. The UI advances
 * the steps through PlayQuickRace, OpenGarage, BuyCar and PlaySeason. After the tutorial quick
 * race, enabling this screen again moves the step to garage and grants hard coins equal to the
 * basic car's price.
 */
using UnityEngine;
using UnityEngine.UI;

public class TutorialManager : MonoBehaviour
{
    public enum states
    {
        quickRace,
        garage,
        seasonMode,
        completed
    }

    public delegate void EventHandler();

    public static event EventHandler OnChangeState;

    [Header("UI References")]
    public GameObject maskQuickRace;
    public GameObject maskGarage;
    public GameObject maskBuyCar;
    public GameObject maskBack;
    public GameObject maskSeason;

    public GameObject mainPanel;
    public GameObject garagePanel;

    public Text basicCarPrice;

    public ItemInfo basicCar;
    public ItemInfo proCar;

    public QuickRaceSetter quickRace;

    public static states currentState
    {
        // Saved as the enum's integer, so reordering the states changes what existing saved values
        // mean.
        get { return (states)SerializationManager.ReadFileInt("tutorial_currentState"); }
        set
        {
            // Compared before saving, so the event fires only when the step actually changes.
            bool fireEvent = currentState != value;

            SerializationManager.SaveFile("tutorial_currentState", (int)value);

            if (fireEvent)
                NotifyChangeState();
        }
    }

    bool changeToGarage
    {
        get { return SerializationManager.ReadFileBool("tutorial_changeToGarage"); }
        set { SerializationManager.SaveFile("tutorial_changeToGarage", value); }
    }

    public static void NotifyChangeState()
    {
        if (OnChangeState != null)
            OnChangeState();
    }

    void OnEnable()
    {
        //Recalcular precio coches sin comprar vendidos.
        if(currentState == states.quickRace && changeToGarage)
        {
            // changeToGarage is set by PlayQuickRace, so this branch runs on the first enable
            // after the tutorial race.
            currentState = states.garage;
            GuiManager.hardCoins += basicCar.priceInHardCoins;
        }

        SetTutorial();

        OnChangeState += SetTutorial;
    }

    void OnDisable()
    {
        OnChangeState -= SetTutorial;
    }

    void SetTutorial()
    {
        OffMasks();

        // OffMasks has already hidden everything, so the completed state shows no masks.
        if (currentState == states.completed)
            return;

        switch (currentState)
        {
            case states.quickRace:

                maskQuickRace.SetActive(true);

                break;
            case states.garage:

                maskGarage.SetActive(true);
                maskBuyCar.SetActive(true);
                break;
            case states.seasonMode:

                maskSeason.SetActive(true);

                break;
        }
    }

    public void PlayQuickRace()
    {
        // The pro car is unlocked and selected only for the tutorial race. OpenGarage locks it
        // again and selects the basic car.
        proCar.unlocked = true;
        proCar.SelectItem();

        changeToGarage = true;

        quickRace.OpenPoleReward();
    }

    public void OpenGarage()
    {
        mainPanel.SetActive(false);

        basicCar.SelectItem();
        proCar.unlocked = false;

        basicCarPrice.text = basicCar.priceInHardCoins.ToString();

        // PostOpenGarage is called by its name as a string after 0.75 seconds.
        Invoke("PostOpenGarage", 0.75f);
    }

    void PostOpenGarage()
    {
        garagePanel.SetActive(true);
    }

    public void BuyCar()
    {
        maskBuyCar.SetActive(false);
        // Changing state runs SetTutorial, whose OffMasks also hides maskBack, so maskBack is
        // switched on only after the state is set.
        currentState = states.seasonMode;

        maskBack.SetActive(true);
    }

    public void PlaySeason()
    {
        currentState = states.completed;
    }

    public void OffMasks()
    {
        maskQuickRace.SetActive(false);
        maskGarage.SetActive(false);
        maskBuyCar.SetActive(false);
        maskBack.SetActive(false);
        maskSeason.SetActive(false);
    }


}
