using UnityEngine;
using UnityEngine.UI;
using System.Collections;

/// <summary>
/// Mission timer: counts sec down each second and ends the game at 0. Static so GameOverScript can
/// take time off.
/// </summary>
public class TimerScript : MonoBehaviour {

	public int StartTime;
	public static int sec;
	public Text Timer_Text;
	public GameObject InGame_panel;
	public GameObject GameOver_panel;

	// Use this for initialization
	void Start ()
	{
		sec = StartTime;
		StartCoroutine (CountDown ());
	}
	
	// Update is called once per frame
	void Update ()
	{
		Timer_Text.text = sec.ToString ();
		if(sec <= 0)
		{
			Time.timeScale = 0.0f;
			InGame_panel.SetActive(false);
			GameOver_panel.SetActive(true);
		}
	}
	IEnumerator CountDown ()
	{
		// Scaled time, so pausing holds the timer.
		while(sec > 0)
		{
			yield return new WaitForSeconds (1.0f);
			sec --;
		}
	}
}
