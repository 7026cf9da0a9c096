/*
 * Runs a countdown bar for gameplay: StartTime records the level time, Pause and Resume add up
 * paused spans, and elapsed time is level time minus the start minus that total. OnGUI draws a
 * back plate, the bar and a clock icon each frame, narrowing the bar by getX(offsetx) for each
 * active second. Increment and Decrement shift the start to give or take time, and Toggle reports
 * each full duration that passes.
 */
using UnityEngine;

public class GameTimer : MonoBehaviour 
{	
	private bool isStarted = false;
	public bool isPaused = false;

	double start = -1f;	//time when the stopwatch is started

	/// <summary>
	/// Elapsed time at which Toggle last returned true.
	/// </summary>
	double startTime = -1f;

	/// <summary>
	/// Last computed elapsed time, returned unchanged while paused.
	/// </summary>
	double seconds = -1;

	float timeDelay;

	/// <summary>
	/// Level time at which the current pause began.
	/// </summary>
	double start_paused_seconds = -1;

	/// <summary>
	/// Total seconds spent paused since the last reset, subtracted from every elapsed-time reading.
	/// </summary>
	double paused_seconds = -1;

	/// <summary>
	/// Bar texture width per second of duration, set by SetTimeDuration; width 200 over 20 seconds
	/// gives 10.
	/// </summary>
	float offsetx;

	public Texture2D texture_gameplay_timebar_clock;
	public Texture2D texture_gameplay_timebar;
	public Texture2D texture_gameplay_timerbar_back;

	Rect timebar_rect;

	public GameTimer()
	{	
		texture_gameplay_timebar_clock   = (Texture2D)Resources.Load("GamePlay/timebar_clock", typeof(Texture2D));
		texture_gameplay_timebar		 = (Texture2D)Resources.Load("GamePlay/timebar", typeof(Texture2D));
		texture_gameplay_timerbar_back   = (Texture2D)Resources.Load("GamePlay/timebar_back", typeof(Texture2D));

		timebar_rect = new Rect(Utils.getX(525), Utils.getY(25), Utils.getX(texture_gameplay_timebar.width), Utils.getY(texture_gameplay_timebar.height)); 
	}

	public void ResetTime () 
	{
		timebar_rect.width = Utils.getX(texture_gameplay_timebar.width);
		start = Time.timeSinceLevelLoad;
	}

	void OnGUI()
	{		
		GUI.depth = 2;
		DrawBackground(520, 20, texture_gameplay_timerbar_back, -5, -5);
		DrawTimeBarBackground(525, 25, texture_gameplay_timebar, -5, -5);
		DrawBackground(445, 0, texture_gameplay_timebar_clock, -10, -10);
	}

	void DrawBackground(float x, float y, Texture2D texture_, float offsetX, float offsetY){

		// Only the height uses the offset: with offsetY -5 and a 40-pixel texture it is cut by 2
		// to 38 before scaling.
		offsetX = texture_.width  * (offsetX / 100);
		offsetY = texture_.height * (offsetY / 100);

		GUI.DrawTexture( new Rect(Utils.getX(x), 
								  Utils.getY(y), 
								  Utils.getX(texture_.width), 
								  Utils.getY(texture_.height + offsetY)), 
								  texture_);
	}
	void DrawTimeBarBackground(float x, float y, Texture2D texture_, float offsetX, float offsetY){
		
		offsetX = Utils.getX(texture_.width)  * (offsetX / 100);
		offsetY = Utils.getY(texture_.height) * (offsetY / 100);

		// The width is only recomputed while running, so a pause freezes the bar and the full
		// width set by reset holds until StartTime.
		if( !isPaused && isStarted  )
		{
			timebar_rect.width = Utils.getX(texture_gameplay_timebar.width) - Utils.getX(offsetx) * (float)(Time.timeSinceLevelLoad - start - paused_seconds); 
		}
		
		GUI.DrawTexture(timebar_rect, texture_);
	}

	public void reset ()
	{
		ResetTime();
		isStarted = false;
		isPaused = false;
		
		start_paused_seconds = 0;
		paused_seconds = 0;
		start = Time.timeSinceLevelLoad;
		startTime = 0f;
	}

	public void StartTime ()
	{		
		reset ();
		startTime = 0;
		start = Time.timeSinceLevelLoad;
		isStarted = true;			
	}
	public void Pause ()
	 {		
		start_paused_seconds = Time.timeSinceLevelLoad;
		isPaused = true;
	}
	public void Resume()
	 { 
		isPaused = false;
		// Adds the length of this pause, so paused time does not count as elapsed.
		paused_seconds += Time.timeSinceLevelLoad - start_paused_seconds;
	}

	public void SetTimeDuration( float t)
	{
		timeDelay = t;
		offsetx = texture_gameplay_timebar.width / timeDelay;
	}

	public void Increment( float t ){
		// Moving the start later gives time back; start 10, now 15 and Increment 7 put the start
		// at 17, past now, which resets and stops the timer.
		start +=  t;
		if( start > Time.timeSinceLevelLoad ){
			reset();
		}
	}

	public void Decrement( float t ){
		// Moving the start earlier uses up time; a start below zero resets the timer.
		start -=  t;
		if( start < 0 ){
			reset();
		}
	}
	// returns number of seconds elapsed since the timer start
	public int GetElapsedTime()
	{
		if (!isPaused) {
			seconds =  Time.timeSinceLevelLoad - start - paused_seconds;
			return (int)(seconds);
		}

		return (int)seconds;
	}
	
	// returns true if delay  of timeDelay run after timer start 
	public bool Toggle()
	{
		if (!isPaused) {			
			seconds =  Time.timeSinceLevelLoad - start - paused_seconds;
			// Fires once per timeDelay of active time: with 20 it is true near 20, startTime takes
			// that reading, and the next true comes at 40 or later.
			if( seconds - startTime >= timeDelay)
			{
				startTime = seconds;
				return true;
			}
			return false;
		}
		
		return false;
	}
}
