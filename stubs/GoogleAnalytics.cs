// Plain stand-in for the analytics plug-in: logs the screens that it is told of.
using UnityEngine;

public class GoogleAnalytics : MonoBehaviour
{
	public static GoogleAnalytics instance;

	void Awake() => instance = this;

	public void LogScreen(string title) => Debug.Log("Analytics screen: " + title);
}
