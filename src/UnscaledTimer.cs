/*
 * Works like the scene timer but reads Time.unscaledTime, which ignores Time.timeScale, so elapsed
 * time keeps counting when the time scale is slowed or set to zero. Toggle ticks every timeDelay
 * elapsed seconds but keeps no tick count. The getters return the last stored value while the
 * timer is stopped or paused.
 */
using UnityEngine;

public class UnscaledTimer : MonoBehaviour {
    private double start = -1, seconds = -1, startTime = -1, start_paused_seconds = -1, paused_seconds = -1;
    public bool isStarted = false, isPaused = false;
    private float timeDelay = 0;
    public void reset() {
        isStarted = false;
        start_paused_seconds = paused_seconds = 0;
        isPaused = false;
        start = Time.unscaledTime;
        startTime = 0;
    }

    public void Stop() {
        reset();

        isPaused = false;
        isStarted = false;
    }

    public void StartTimer() {
        if (isStarted)
            return;
        reset();
        startTime = 0;
        start = Time.unscaledTime;
        isStarted = true;
        isPaused = false;
    }

    public void pause() {
        start_paused_seconds = Time.unscaledTime;
        isPaused = true;

    }

    public void resume() {
        isPaused = false;
        // Adds the length of the pause that began at start_paused_seconds to the running total.
        paused_seconds = (paused_seconds + (Time.unscaledTime - start_paused_seconds));

    }

    public void SetTimeDuration(float t) {
        timeDelay = t;
    }


    public void Increment(float t) {
        start = start + t;
        // Shifting start past the current unscaled time resets and stops the timer.
        if (start > Time.unscaledTime)
            reset();
    }
    public void Decrement(float t) {
        start = start - t;
        if (start > Time.unscaledTime)
            reset();
    }

    public int GetElapsedTime() {
        if (!isPaused && isStarted) {
            seconds = (Time.unscaledTime - start) - paused_seconds;
            return (int)seconds;
        } else
            return (int)seconds;
    }

    public float GetElapsedSeconds() {
        if (!isPaused && isStarted) {
            seconds = (Time.unscaledTime - start) - paused_seconds;
            return (float)seconds;
        } else
            return (float)seconds;
    }
    public bool Toggle() {
        if (!isPaused && isStarted) {
            seconds = (Time.unscaledTime - start) - paused_seconds;
            // startTime keeps the elapsed value at the last true result, so each tick is measured
            // from the previous tick, not from the start.
            if ((seconds - startTime) >= timeDelay) {
                startTime = seconds;
                return true;
            } else
                return false;
        } else
            return false;
    }

}
