// Stand-ins for the outside services the game calls: Adman (rewarded ads), AnalyticsManager,
// GameServicesManager (sign-in games service) and NotificationsManager (the device's local
// notifications). Each logs what it is asked and keeps it for the host to read; the ad stand-in
// always has an ad ready and reports every shown ad as watched to the end, unless a test has it
// close them early.
using System.Collections.Generic;
using UnityEngine;

public class Adman
{
	public delegate void EventHandler();
	public static event EventHandler OnGetReward;

	public static readonly Adman instance = new Adman();

	/// <summary>How many rewarded ads were shown.</summary>
	public int shown;

	/// <summary>Set by a test: the ads shown are closed before their end and pay no reward.</summary>
	public bool closeEarly;

	public bool CheckRewardedAdIsReady()
	{
		return true;
	}

	public void ShowRewardedAd()
	{
		shown++;
		if (closeEarly)
		{
			Debug.Log("Adman: rewarded ad closed before its end");
			return;
		}
		Debug.Log("Adman: rewarded ad watched");
		OnGetReward?.Invoke();
	}
}

public class AnalyticsManager
{
	public static readonly AnalyticsManager instance = new AnalyticsManager();

	public readonly List<string> events = new List<string>();

	public void SendEvent(string category, string action, string label = "", long value = -1)
	{
		string line = category + "/" + action + "/" + label + "/" + value;
		events.Add(line);
		Debug.Log("Analytics: " + line);
	}
}

public class GameServicesManager
{
	public static readonly GameServicesManager instance = new GameServicesManager();

	public readonly List<string> achievements = new List<string>();
	public readonly Dictionary<string, long> scores = new Dictionary<string, long>();

	public void ReportAchievement(string id)
	{
		achievements.Add(id);
		Debug.Log("Games service: achievement " + id);
	}

	public void SubmitScore(string board, long value)
	{
		scores[board] = value;
		Debug.Log("Games service: " + board + " score " + value);
	}
}

public static class NotificationsManager
{
	/// <summary>The notifications scheduled and not cancelled: id and delay in seconds.</summary>
	public static readonly Dictionary<string, int> scheduled = new Dictionary<string, int>();

	public static void CreateNotification(string id, string title, string text, int delaySeconds)
	{
		scheduled[id] = delaySeconds;
		Debug.Log("Notification " + id + " in " + delaySeconds + " s: " + title + " - " + text);
	}

	public static void CancelNotification(string id)
	{
		scheduled.Remove(id);
		Debug.Log("Notification " + id + " cancelled");
	}
}
