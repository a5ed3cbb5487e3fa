/*
 * Measures elapsed scene time from StartTimer on the scaled Time.timeSinceLevelLoad clock, with
 * time spent paused left out. GetElapsedTime, GetElapsedSeconds and Toggle recompute the shared
 * seconds field only while the timer is started and not paused. Otherwise they return its last
 * value, which is -1 before any reading. Toggle also counts how many periodic ticks have fired.
 */
using UnityEngine;

public class Timer : MonoBehaviour {
    private double start = -1, seconds = -1, startTime = -1, start_paused_seconds = -1, paused_seconds = -1;
    public bool isStarted = false, isPaused = false;
    private float timeDelay = 0;
    private int toggleCounter = 0;

    public void ResetTimer() {
        isStarted = false;
        start_paused_seconds = paused_seconds = 0;
        isPaused = false;
        start = Time.timeSinceLevelLoad;
        startTime = 0;
        toggleCounter = 0;
    }

    public void ResetToggleCounter() {
        toggleCounter = 0;
    }
    public void Stop() {
        ResetTimer();

        isPaused = false;
        isStarted = false;
    }
    public int GetToggleCount() {
        return toggleCounter;
    }

    public void StartTimer() {
        if (isStarted)
            return;

        ResetTimer();
        startTime = 0;
        start = Time.timeSinceLevelLoad;
        isStarted = true;
        isPaused = false;
    }

    public void pause() {
        start_paused_seconds = Time.timeSinceLevelLoad;
        isPaused = true;
    }

    public void resume() {
        isPaused = false;
        // Paused spans add up, so time from several pause and resume cycles is all taken off the
        // elapsed time.
        paused_seconds = paused_seconds + (Time.timeSinceLevelLoad - start_paused_seconds);
    }

    public void SetTimeDuration(float t) {
        timeDelay = t;
    }

    public float GetTimeDuration() {
        return timeDelay;
    }
    public void Increment(float t) {
        start = start + t;
        // Moving start forward shortens elapsed time. If start lands after the current time, the
        // timer is reset and stopped, because ResetTimer clears isStarted.
        if (start > Time.timeSinceLevelLoad)
            ResetTimer();
    }
    public void Decrement(float t) {
        // Moving start back lengthens elapsed time; past the current time (a negative t) it is
        // reset, as in Increment.
        start = start - t;
        if (start > Time.timeSinceLevelLoad)
            ResetTimer();
    }

    public int GetElapsedTime() {
        if (!isPaused && isStarted) {
            // Example: a timer started at 10, paused at 15 and resumed at 18 has paused_seconds 3,
            // so at 20 seconds is 20 - 10 - 3 = 7.
            seconds = (Time.timeSinceLevelLoad - start) - paused_seconds;
            return (int)seconds;
        }
        else
            return (int)seconds;
    }

    public float GetElapsedSeconds() {
        if (!isPaused && isStarted) {
            seconds = (Time.timeSinceLevelLoad - start) - paused_seconds;
            return (float)seconds;
        }
        else
            return (float)seconds;
    }
    public bool Toggle() {
        if (!isPaused && isStarted) {
            seconds = (Time.timeSinceLevelLoad - start) - paused_seconds;
            // startTime holds the elapsed value at the last tick. With timeDelay 2, a first call
            // at elapsed 2.3 returns true, and the next true needs elapsed 4.3 or more; calls in
            // between return false.
            if ((seconds - startTime) >= timeDelay) {
                startTime = seconds;
                toggleCounter++;
                return true;
            }
            else
                return false;
        }
        else
            return false;
    }
}
