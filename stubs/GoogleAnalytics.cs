// Stand-in for the Google Analytics plug-in: no network, it prints the screens that are logged.
using UnityEngine;

public class GoogleAnalytics : MonoBehaviour {

	public static GoogleAnalytics instance;

	void Awake () {
		instance = this;
	}

	public void LogScreen (string title) {
		Debug.Log ("Analytics: screen " + title);
	}
}
