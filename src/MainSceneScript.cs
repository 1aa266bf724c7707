using System;
using SA.Common.Pattern;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

[RequireComponent(typeof(AudioSource))]
public class MainSceneScript : MonoBehaviour
{
    private const float MusicVolumeScale = 0.5f;

    private DateTime onResumed;

    private AudioSource MusicSource;

    public Slider MusicSlider;

    public Slider SoundSlider;

    public GameObject boo;
    // Use this for initialization
    void Awake()
    {
        // Unity ignores targetFrameRate while vSync is on.
        QualitySettings.vSyncCount = 0;
        Application.targetFrameRate = 60;
        MusicSource = GetComponent<AudioSource>();
    }

    void Start()
    {
        // The listener is added before the saved value is assigned, so setting the slider runs the
        // handler and applies the stored volume.
        MusicSlider.onValueChanged.AddListener(OnMusicChanged);
        MusicSlider.value = GameSettings.instance.MusicVolume;

        SoundSlider.onValueChanged.AddListener(OnSoundChanged);
        SoundSlider.value = GameSettings.instance.SoundVolume;

    }

    void OnApplicationPause(bool pauseStatus)
    {
        if (pauseStatus)
        {
            Save(); //Save when the app is pause
        }
    }

    public void Save()
    {
        GameSettings.instance.Save();
        ShopState.instance.Save();
        GameState.instance.Save();
    }

    public void Restart()
    {
        ISN_LocalNotificationsController.Instance.CancelAllLocalNotifications(); //Get rid of all notifications

        // Progress is reset before Save, so the cleared state is what gets written.
        GameState.ResetInstance(); //Reset the data
        Save();
        // timeScale carries across scene loads.
        Time.timeScale = 1;
        SceneManager.LoadScene("Landing");
    }

    public void Login()
    {
        Save();

        SceneManager.LoadScene("LoginScene");
    }

    public void OnMusicChanged(float value)
    {
        GameSettings.instance.MusicVolume = value;
        // A slider value of 0.8 gives 0.4.
        MusicSource.volume = GameSettings.instance.MusicVolume * MusicVolumeScale;
    }

    public void OnSoundChanged(float value)
    {
        GameSettings.instance.SoundVolume = value;

        // Inactive sources are included, so they start at this volume when enabled.
        AudioSource[] sfx = boo.GetComponentsInChildren<AudioSource>(true);
        foreach(AudioSource sound in sfx)
        {
            sound.volume = value;
        }
    }
}
