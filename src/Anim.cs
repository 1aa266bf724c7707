/*
 * Holds one tween from min to max. Update advances a 0-to-1 timer by elapsed time over the
 * duration and maps it through the given easing function or Mathfx.Lerp. It reports each value to
 * onUpdate, and onFinish is called once at the end. AnimHelper creates these tweens and drives
 * them every frame.
 */
using UnityEngine;
using System;

public class Anim {

    public delegate void OnUpdate(Anim anim, float value);
    public delegate void OnFinish(Anim anim);

    private float min;
    private float max;
    private float speed;
    
    public float delay;
    public float timer;
    public float value;
    
    private Func<float, float, float, float> function;
    public OnFinish onFinish;
    public OnUpdate onUpdate;
    
    public bool finished;
    public bool canceled;

    public Anim(float min, float max, float time, float delay, Func<float, float, float, float> function, OnFinish onFinish, OnUpdate onUpdate) {
        this.min = min;
        this.max = max;
        // Speed is progress per second: a time of 2 gives 0.5, so a dt of 0.1 adds 0.05. A time of
        // zero makes the next positive dt finish the tween at once.
        if (time != 0) speed = 1f / time;
        else speed = float.MaxValue;
        this.timer = 0;
        this.function = function;
        this.delay = delay;
        this.onFinish = onFinish;
        this.onUpdate = onUpdate;
    }

    public void Cancel() {
        canceled = true;
    }
    
    /// <summary>
    /// Jumps straight to max and reports it through onUpdate before onFinish. Does nothing if the
    /// tween is already finished or canceled.
    /// </summary>
    public void Finish() {
        if (!finished && !canceled) {
            finished = true;
            if (onUpdate != null) onUpdate(this, max);
            if (onFinish != null) onFinish(this);
        }
    }

    public void Update(float dt) {
        if (!finished && !canceled) {
            // The delay counts down first; the call that uses it up does not advance the timer.
            if (delay <= 0) {
                timer += dt * speed;
                if (timer >= 1) {
                    timer = 1;
                    finished = true;
                }
                if (function != null) value = function(min, max, timer);
                else value = Mathfx.Lerp(min, max, timer);

                if (onUpdate != null) onUpdate(this, value);
                if (finished && onFinish != null) onFinish(this);
            } else {
                delay -= dt;
            }
        }
    }
}
