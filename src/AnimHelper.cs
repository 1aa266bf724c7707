/*
 * Owns every Anim it creates and advances them on unscaled time, so they keep running when
 * timeScale is zero. Finished or canceled Anims are dropped from the list.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

public class AnimHelper : Boo_Singleton<AnimHelper> {
    private List<Anim> animList;
    private List<Anim> markedForRemoval;
    private List<Anim> localList;

    void Awake() {
        animList = new List<Anim>();
        localList = new List<Anim>();
    }

    void Start() {
    }

    void Update() {
        // Iterates a copy so callbacks can add new Anims to animList; those start updating on the
        // next frame.
        localList.AddRange(animList);
        foreach (Anim anim in localList) {
            anim.Update(Time.unscaledDeltaTime);
            if (anim.finished || anim.canceled) {
                animList.Remove(anim);
            }
        }
        localList.Clear();
    }

    public Anim Anim(float from, float to, float time, float delay, Func<float, float, float, float> function, Anim.OnUpdate onUpdate, Anim.OnFinish onFinish) {
        // The Anim constructor takes onFinish before onUpdate.
        Anim anim = new Anim(from, to, time, delay, function, onFinish, onUpdate);
        animList.Add(anim);
        return anim;
    }
    
    /// <summary>
    /// Builds a 0-to-0 tween with no update callback, so only onFinish runs, after time seconds.
    /// </summary>
    public Anim Timer(float time, Anim.OnFinish onFinish) {
        Anim anim = new Anim(0, 0, time, 0, null, onFinish, null);
        animList.Add(anim);
        return anim;
    }
}
