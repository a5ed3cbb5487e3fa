/*
 * Draws a shrinking time bar with IMGUI and measures elapsed level time with pauses excluded.
 * Awake loads the textures, SetTimeDuration sets the duration and shrink rate, and StartTime
 * starts the count. Pause and Resume add the paused span to paused_seconds, which GetElapsedTime,
 * Toggle and the bar width all subtract. All times come from Time.timeSinceLevelLoad, so the base
 * resets when a level loads.
 */
using UnityEngine;

public class GameTimer : MonoBehaviour {

	private bool isStarted = false;
	public bool isPaused = false;
	Rect timebar_rect;
	float timeDelay=0;

	/// <summary>
	/// start is the level time from which elapsed time is measured. Moving it forward gives time
	/// back, and moving it back takes time away.
	/// </summary>
	double start=-1;
	double startTime=-1;
	double seconds=-1;
	
	/// <summary>
	/// start_paused_seconds marks when the current pause began. paused_seconds is the total paused
	/// time, subtracted from every elapsed reading.
	/// </summary>
	double start_paused_seconds=-1;
	double paused_seconds=-1;


    public Texture2D texture_gameplay_timebar_clock;
    public Texture2D texture_gameplay_timebar;
    public Texture2D texture_gameplay_timerbar_back;
    /// <summary>
    /// Shrink rate in texture pixels per second. For example, a 400-pixel bar over 20 seconds gives
    /// 20.
    /// </summary>
    float shrinkPerSecond=0;
    /// <summary>
    /// Textures load in Awake, so a missing resource fails when the component wakes.
    /// </summary>
    void Awake()
    {
        texture_gameplay_timebar_clock = (Texture2D)Resources.Load("GamePlay/timebar_clock", typeof(Texture2D));
        texture_gameplay_timebar = (Texture2D)Resources.Load("GamePlay/timebar", typeof(Texture2D));
        texture_gameplay_timerbar_back = (Texture2D)Resources.Load("GamePlay/timebar_back", typeof(Texture2D));

        // Placed at reference position (525, 25), the same spot OnGUI draws the bar at.
        timebar_rect = new Rect(Ninja.Utils.getX(525), Ninja.Utils.getY(25), Ninja.Utils.getX(texture_gameplay_timebar.width), Ninja.Utils.getX(texture_gameplay_timebar.height));
    }
    public void ResetTime()
    {
        timebar_rect.width = Ninja.Utils.getX(texture_gameplay_timebar.width);
        start = Time.timeSinceLevelLoad;
    }
    void OnGUI()
    {
        GUI.depth = 2;
        // IMGUI draws in call order, so the backing goes first, then the bar, then the clock on
        // top.
        DrawBackground(520, 20, texture_gameplay_timerbar_back, -5, -5);
        DrawTimeBarBackground(525, 25, texture_gameplay_timebar, -5, -5);
        DrawBackground(445, 0, texture_gameplay_timebar_clock, -10, -10);

    }
    void DrawBackground(float x, float y, Texture2D texture_, float offsetX, float offsetY)
    {
        offsetX = texture_.width * (offsetX / 100);
        // offsetY is a percentage of texture height. For example, -5 on a 40-pixel texture gives
        // -2, so the drawn height is getY(38).
        offsetY = texture_.height * (offsetY / 100);
        GUI.DrawTexture(new Rect(Ninja.Utils.getX(x), Ninja.Utils.getY(y), Ninja.Utils.getX(texture_.width), Ninja.Utils.getY(texture_.height + offsetY)), texture_);
    }
    void DrawTimeBarBackground(float x, float y, Texture2D texture_, float offsetX, float offsetY)
    {
        offsetX = Ninja.Utils.getX(texture_.width) * (offsetX / 100);
        offsetY = Ninja.Utils.getY(texture_.height) * (offsetY / 100);
        // While the timer is stopped or paused, the width keeps its last value.
        if (isStarted && !isPaused)
        {
            // The bar shrinks by shrinkPerSecond units per second. After timeDelay seconds it
            // reaches zero width.
            timebar_rect.width = Ninja.Utils.getX(texture_gameplay_timebar.width) - Ninja.Utils.getX(shrinkPerSecond) * ((float)(Time.timeSinceLevelLoad - start - paused_seconds));
        }

        GUI.DrawTexture(timebar_rect, texture_);
    }

	/// <summary>
	/// Restores the full bar width, clears pause totals and leaves the timer stopped.
	/// </summary>
	public void reset()
	{
        ResetTime();
		isStarted=false;
		isPaused=false;
		start_paused_seconds=0;
		paused_seconds=0;
		start=Time.timeSinceLevelLoad;
		startTime=0;
	}
	
	/// <summary>
	/// reset() clears the state first, then marks the timer started from the current level time.
	/// </summary>
	public void StartTime()
	{
        reset();
		startTime=0;
		start=Time.timeSinceLevelLoad;
		isStarted=true;
	}
	
	public void Pause()
	{
		// Resume adds the time since this mark to paused_seconds.
		start_paused_seconds=Time.timeSinceLevelLoad;
		isPaused=true;
	}
	
	public void Resume()
	{
		isPaused=false;
		paused_seconds+=Time.timeSinceLevelLoad-start_paused_seconds;
	}
	
	/// <summary>
	/// Needs the textures loaded by Awake. t must be positive, because zero makes the rate
	/// infinite.
	/// </summary>
	public void SetTimeDuration(float t)
	{
		timeDelay=t;
        shrinkPerSecond = texture_gameplay_timebar.width / timeDelay;
	}


	/// <summary>
	/// For example, with 15 seconds elapsed, Increment(5) makes it 10. If start passes the present,
	/// the timer resets and stops.
	/// </summary>
	public void Increment(float t)
	{
		start+=t;
		if(start>Time.timeSinceLevelLoad)
		{
			reset();
		}
	}
	public void Decrement(float t)
	{
		// Moving start back takes time away. A negative t past the present restarts the timer, as
		// in Increment.
		start-=t;
        if (start > Time.timeSinceLevelLoad)
		{
			reset();
		}

    }
	
	/// <summary>
	/// While paused it returns the value cached by the last unpaused call, truncated toward zero.
	/// </summary>
	public int GetElapsedTime()
	{
		if(!isPaused)
		{
			seconds=Time.timeSinceLevelLoad-start-paused_seconds;
			return (int)seconds;
		}
		return (int)seconds;
	}
	
	/// <summary>
	/// startTime holds the elapsed time at the last trigger. With timeDelay 20, a call at 20.3
	/// seconds returns true and the next true comes at 40.3 or later.
	/// </summary>
	public bool Toggle()
	{
		if(!isPaused)
		{
			seconds=Time.timeSinceLevelLoad-start-paused_seconds;
			if(seconds-startTime>=timeDelay)
			{
				startTime=seconds;
				return true;
			}
			return false;
		}
		return false;
	}
}
