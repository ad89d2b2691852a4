// Stand-in for the Google Analytics v4 Unity plug-in (not the real one): prints each hit it is given.
using UnityEngine;

public class GoogleAnalyticsV4 : MonoBehaviour
{
	static GoogleAnalyticsV4 instance;

	void Awake ()
	{
		if (instance != null) {
			Destroy (gameObject);
			return;
		}
		instance = this;
		DontDestroyOnLoad (gameObject);
	}

	/// <summary>
	/// Prints the screen name to the console instead of sending a hit to Google Analytics, as the
	/// plug-in does.
	/// </summary>
	public void LogScreen (string title)
	{
		Debug.Log ("[GoogleAnalytics] screen " + title);
	}

	public void LogScreen (AppViewHitBuilder builder)
	{
		LogScreen (builder.screenName);
	}

	public void LogEvent (EventHitBuilder builder)
	{
		Debug.Log ("[GoogleAnalytics] event " + builder.category + " " + builder.action + " " + builder.label);
	}
}

public class AppViewHitBuilder
{
	internal string screenName;

	public AppViewHitBuilder SetScreenName (string screenName)
	{
		this.screenName = screenName;
		return this;
	}
}

public class EventHitBuilder
{
	internal string category, label, action;

	public EventHitBuilder SetEventCategory (string category)
	{
		this.category = category;
		return this;
	}

	public EventHitBuilder SetEventLabel (string label)
	{
		this.label = label;
		return this;
	}

	public EventHitBuilder SetEventAction (string action)
	{
		this.action = action;
		return this;
	}
}
