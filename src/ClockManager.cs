using System;
using UnityEngine;

/// <summary>
/// Countdown of hours, minutes and seconds. Its end is saved, so it runs on while the game is closed
/// and finishes on the first frame after the end has passed.
/// </summary>
public class ClockManager : MonoBehaviour
{
	public int hours;
	public int minutes;
	public int seconds;

	public delegate void EventHandler();
	public event EventHandler OnFinishWait;

	public int secs
	{
		get { return hours * 3600 + minutes * 60 + seconds; }
	}

	/// <summary>
	/// UTC ticks of the running countdown's end, saved per clock object; 0 when none is running.
	/// </summary>
	long endTicks
	{
		get { return long.Parse(SerializationManager.ReadFileString("clockEnd_" + gameObject.name, "0")); }
		set { SerializationManager.SaveFile("clockEnd_" + gameObject.name, value); }
	}

	public TimeSpan timeLeft
	{
		get
		{
			TimeSpan left = new DateTime(endTicks) - DateTime.UtcNow;
			return left > TimeSpan.Zero ? left : TimeSpan.Zero;
		}
	}

	public void SetTotalTime (int _hours, int _minutes, int _seconds)
	{
		hours = _hours;
		minutes = _minutes;
		seconds = _seconds;
	}

	public void RestartTime ()
	{
		endTicks = DateTime.UtcNow.AddSeconds(secs).Ticks;
	}

	/// <summary>
	/// What is left as hh:mm:ss, or as mm:ss without the hours.
	/// </summary>
	public string GetCurrentTime (bool showHours = true)
	{
		TimeSpan left = timeLeft;
		string time = left.Minutes.ToString("00") + ":" + left.Seconds.ToString("00");
		return showHours ? ((int)left.TotalHours).ToString("00") + ":" + time : time;
	}

	void Update ()
	{
		if (endTicks == 0 || DateTime.UtcNow.Ticks < endTicks)
			return;

		endTicks = 0;

		if (OnFinishWait != null)
			OnFinishWait();
	}
}
