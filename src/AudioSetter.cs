/*
 * Mutes or unmutes this object's AudioSource from the Music or SFx flag in SettingsManager. It
 * applies the flag once on enable, then again on every matching change event until disabled.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class AudioSetter : MonoBehaviour
{
    AudioSource myAudio;
    public AudioTypes audioType;

    public enum AudioTypes
    {
        Music,
        SFx
    }

    void Awake()
    {
        myAudio = GetComponent<AudioSource>();
    }

    void OnEnable()
    {
        SetAudio();

        switch (audioType)
        {
            case AudioTypes.Music:
                SettingsManager.OnChangeMusic += SetAudio;
                break;
            case AudioTypes.SFx:
                SettingsManager.OnChangeFx += SetAudio;
                break;
        }
    }

    void OnDisable()
    {
        switch (audioType)
        {
            case AudioTypes.Music:
                SettingsManager.OnChangeMusic -= SetAudio;
                break;
            case AudioTypes.SFx:
                SettingsManager.OnChangeFx -= SetAudio;
                break;
        }
    }

    void SetAudio()
    {
        // Mute is the inverse of the flag, so a Music source is muted while SettingsManager.music
        // is false.
        myAudio.mute = audioType == AudioTypes.Music ? !SettingsManager.music : !SettingsManager.fx;
    }
}
