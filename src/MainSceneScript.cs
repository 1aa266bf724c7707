/*
 * Runs the main scene's settings and lifecycle. It caps the frame rate, ties the music and sound
 * sliders to the shared GameSettings singleton, and saves settings, shop and game state when the
 * app pauses or the scene is left. On pause, if notifications are enabled, it replaces all pending
 * local notifications with three reminders timed by Simulation.FirstWarning.
 */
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
        // vSync has to be off, or Unity ignores targetFrameRate.
        QualitySettings.vSyncCount = 0;
        Application.targetFrameRate = 60;
        MusicSource = GetComponent<AudioSource>();
    }

    void Start()
    {
        // The listener is added before the stored value is assigned, so a change in value runs
        // OnMusicChanged and applies the volume. A value equal to the slider's current one fires
        // nothing.
        MusicSlider.onValueChanged.AddListener(OnMusicChanged);
        MusicSlider.value = GameSettings.instance.MusicVolume;

        SoundSlider.onValueChanged.AddListener(OnSoundChanged);
        SoundSlider.value = GameSettings.instance.SoundVolume;

        GameSettings.instance.TutorialVisited = true; // Main is reached, so the tutorial is over
    }

    void OnApplicationPause(bool pauseStatus)
    {
        if (pauseStatus)
        {
            Save(); //Save when the app is pause

            // The reminders stand for the time away: the lowest need, the death warning and death.
            ISN_LocalNotificationsController.Instance.CancelAllLocalNotifications();
            // Any earlier reminders were cancelled just above, so repeated pauses don't stack
            // them. Each delay is seconds from now.
            if (GameSettings.instance.Notifications)
            {
                SimulationResult warning = Simulation.FirstWarning();
                ISN_LocalNotificationsController.Instance.ScheduleNotification(new ISN_LocalNotification(DateTime.Now.AddSeconds(warning.ParamTime), ReminderText(warning.ParamType)));
                ISN_LocalNotificationsController.Instance.ScheduleNotification(new ISN_LocalNotification(DateTime.Now.AddSeconds(warning.DeathWarningTime), "Boo is very weak, come back before it is too late !"));
                ISN_LocalNotificationsController.Instance.ScheduleNotification(new ISN_LocalNotification(DateTime.Now.AddSeconds(warning.DeathTime), "Boo can't wait any longer, come back to him now !"));
            }
        }
    }

    static string ReminderText(Simulation.ParamType type)
    {
        switch (type)
        {
            case Simulation.ParamType.Food: return "Boo is hungry, give him something tasty !";
            case Simulation.ParamType.Fashion: return "Boo needs some new clothes !";
            case Simulation.ParamType.Health: return "Boo is ill, some medicine is needed.";
            case Simulation.ParamType.Travel: return "Boo wants to travel somewhere !";
            // Any other ParamType gets the boredom reminder.
            default: return "Boo is bored, play with him for a while.";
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

        // The reset comes before Save, so the fresh state overwrites the stored one.
        GameState.ResetInstance(); //Reset the data
        Save();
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
        // The setting keeps the raw slider value, but playback is halved: a slider value of 0.8
        // gives a source volume of 0.4.
        MusicSource.volume = GameSettings.instance.MusicVolume * MusicVolumeScale;
    }

    public void OnSoundChanged(float value)
    {
        GameSettings.instance.SoundVolume = value;

        // Passing true includes inactive children, so hidden sources get the new volume too. Sound
        // effects use the unscaled value.
        AudioSource[] sfx = boo.GetComponentsInChildren<AudioSource>(true);
        foreach(AudioSource sound in sfx)
        {
            sound.volume = value;
        }
    }
}
