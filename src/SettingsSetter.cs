/*
 * Shows the music, sound-effects and steering-assist settings as buttons, each with a good or bad
 * sprite and an On/Off label. A press flips the stored value through SettingsManager or
 * WaypointSeeker. The change events those classes raise call SetSkin again, so the display is
 * refreshed by the events, not by the button handlers.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class SettingsSetter : MonoBehaviour
{
    [Header("UI References")]
    public Image musicButton;
    public Text musicText;
    public Image sFxButton;
    public Text sFxText;
    public Image steerHandlerButton;
    public Text steerHandlerText;

    void Start()
    {
        // Each of these Image fields needs a Button component on the same GameObject.
        musicButton.GetComponent<Button>().onClick.AddListener(ButtonMusic);
        sFxButton.GetComponent<Button>().onClick.AddListener(ButtonSFx);
        steerHandlerButton.GetComponent<Button>().onClick.AddListener(ButtonSteerHandler);
    }

    void OnEnable()
    {
        // Refreshed on enable because changes made while this was disabled reached no subscribed
        // SetSkin.
        SetSkin();

        SettingsManager.OnChangeMusic += SetSkin;
        SettingsManager.OnChangeFx += SetSkin;
        WaypointSeeker.OnChangeMode += SetSkin;
    }

    void OnDisable()
    {
        SettingsManager.OnChangeMusic -= SetSkin;
        SettingsManager.OnChangeFx -= SetSkin;
        WaypointSeeker.OnChangeMode -= SetSkin;

    }

    void SetSkin()
    {
        // Sprites load from Resources/UIReferences, and Resources.Load returns null when the asset
        // is missing.
        musicButton.sprite = Resources.Load<Sprite>("UIReferences/" + (SettingsManager.music ? "ButtonGood" : "ButtonBad"));
        musicText.text = SettingsManager.music ? "On" : "Off";

        sFxButton.sprite = Resources.Load<Sprite>("UIReferences/" + (SettingsManager.fx ? "ButtonGood" : "ButtonBad"));
        sFxText.text = SettingsManager.fx ? "On" : "Off";

        steerHandlerButton.sprite = Resources.Load<Sprite>("UIReferences/" + (WaypointSeeker.isEnabled ? "ButtonGood" : "ButtonBad"));
        steerHandlerText.text = WaypointSeeker.isEnabled ? "On" : "Off";
    }

    void ButtonMusic()
    {
        SettingsManager.music = !SettingsManager.music;
    }

    void ButtonSFx()
    {
        SettingsManager.fx = !SettingsManager.fx;
    }

    void ButtonSteerHandler()
    {
        WaypointSeeker.isEnabled = !WaypointSeeker.isEnabled;
    }


}
