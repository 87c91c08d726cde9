/*
 * Stores the music and sound-effects switches through SerializationManager and raises a static
 * event whenever either one is written. The two toggles are filled from storage on enable, and
 * ChangeMusic and ChangeFx write their states back.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System;

public class SettingsManager : MonoBehaviour
{

    public delegate void EventHandler();
    public static event EventHandler OnChangeMusic;
    public static event EventHandler OnChangeFx;

    public Toggle musicToggle;
    public Toggle fxToggle;

    public static bool music
    {
        // Read from storage on every access, and true when nothing has been saved.
        get { return SerializationManager.ReadFileBool("music", true); }
        set
        {
            SerializationManager.SaveFile("music", value);
            // Raises the event on every write, even when the value is the same as the one already
            // stored.
            NotifyChangeMusic();
        }
    }

    public static bool fx
    {
        get { return SerializationManager.ReadFileBool("fx", true); }
        set
        {
            SerializationManager.SaveFile("fx", value);
            NotifyChangeFx();
        }
    }


    void OnEnable()
    {
        SetSkin();
    }

    void SetSkin()
    {
        musicToggle.isOn = music;
        fxToggle.isOn = fx;
    }

    static void NotifyChangeMusic()
    {
        if (OnChangeMusic != null)
            OnChangeMusic();
    }

    static void NotifyChangeFx()
    {
		if (OnChangeFx != null)
            OnChangeFx();
    }

    public void ChangeMusic()
    {
        // Storing the value also raises OnChangeMusic, so listeners such as SettingsSetter refresh
        // straight away.
        music = musicToggle.isOn;
        Debug.Log("ChangeMUSIC");
    }

    public void ChangeFx()
    {
        fx = fxToggle.isOn;
        Debug.Log("ChangeFX");
    }

}
