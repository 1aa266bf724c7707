/*
 * Player settings singleton whose constructor sets the defaults: tutorial unseen, notifications
 * on, sound 0.9, music 0.5, version 0.
 */
using UnityEngine;
using System;

[Serializable]
public class GameSettings : SerializableSingleton<GameSettings> {

    public int Version;
    
    public bool TutorialVisited;


    public float MusicVolume;
    public float SoundVolume;
    public bool Notifications;

    public GameSettings() {
        TutorialVisited = false;
        Notifications = true;
        SoundVolume = 0.9f;
        MusicVolume = 0.5f;
        Version = 0;
    }



	
}
