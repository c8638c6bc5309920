/*
 * Compares the static kill counter FPS_Script.DeadEnemy with a target for the current task and,
 * once the target is reached, runs WaitForGame. After 2 seconds, WaitForGame freezes time, shows
 * the passed panel, adds the task's reward to the Dollars value stored in PlayerPrefs, fills the
 * reward texts, and resets the counter. Tasks 2 and 5 have no target, so they never pass here.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class LevelPassedScript : MonoBehaviour {

	public GameObject PassedPanel;
	public GameObject Review_Panel;
	/// <summary>
	/// Read once in Start and then updated in memory, so each pass adds to the last total that was
	/// saved.
	/// </summary>
	int Dollars;
	// True from a pass's start until its count is cleared, so that only one pass waits at a time.
	bool Passing;
	public Text Cash_Text;
	public Text Pat_Text;

	// Use this for initialization
	void Start () {

		Dollars = PlayerPrefs.GetInt("Dollars");
	
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Without this guard, Update would start a new coroutine every frame while the counter
		// stays at its target during the 2-second wait.
		if(Passing == true)
		{
			return;
		}
		// Targets: task 1 needs 1 kill, task 3 needs 2, and tasks 4 and 6 to 10 need 3; the
		// counter must equal the target exactly.
		if(MainMenuScript.Task == 1)
		{
			if(FPS_Script.DeadEnemy == 1)
			{
				StartCoroutine (WaitForGame ());
			}
		}
		else if(MainMenuScript.Task == 2)
		{
			
		}
		else if(MainMenuScript.Task == 3)
		{
			if(FPS_Script.DeadEnemy == 2)
			{
				StartCoroutine (WaitForGame ());
			}
		}
		else if(MainMenuScript.Task == 4)
		{
			if(FPS_Script.DeadEnemy == 3)
			{
				StartCoroutine (WaitForGame ());
			}
		}
		else if(MainMenuScript.Task == 5)
		{
			
		}
		else if(MainMenuScript.Task == 6)
		{
			if(FPS_Script.DeadEnemy == 3)
			{
				StartCoroutine (WaitForGame ());
			}
		}
		else if(MainMenuScript.Task == 7)
		{
			if(FPS_Script.DeadEnemy == 3)
			{
				StartCoroutine (WaitForGame ());
			}
		}
		else if(MainMenuScript.Task == 8)
		{
			if(FPS_Script.DeadEnemy == 3)
			{
				StartCoroutine (WaitForGame ());
			}
		}
		else if(MainMenuScript.Task == 9)
		{
			if(FPS_Script.DeadEnemy == 3)
			{
				StartCoroutine (WaitForGame ());
			}
		}
		else if(MainMenuScript.Task == 10)
		{
			if(FPS_Script.DeadEnemy == 3)
			{
				StartCoroutine (WaitForGame ());
			}
		}
	}
	IEnumerator WaitForGame()
	{
		Passing = true;
		// The delay is in scaled time, so if the game is frozen before it ends, the pass waits
		// until time runs again.
		yield return new WaitForSeconds (2.0f);
		Time.timeScale = 0.0f;
		PassedPanel.SetActive(true);
		// The review panel appears only on even tasks and only while Review is 0. Example: task 4
		// with Review 0 shows it, but task 3 does not.
		if(MainMenuScript.Task % 2 == 0 && PlayerPrefs.GetInt("Review") == 0)
		{
			Review_Panel.SetActive(true);
		}
		if(MainMenuScript.Task == 1)
		{
			// Each reward is 50 times the task number; for example, task 3 adds 150.
			Dollars = Dollars + 50;
			PlayerPrefs.SetInt("Dollars",Dollars);
			Cash_Text.text = "$50";
			Pat_Text.text = "1";
		}
		else if(MainMenuScript.Task == 2)
		{
			Dollars = Dollars + 100;
			PlayerPrefs.SetInt("Dollars",Dollars);
			Cash_Text.text = "$100";
			Pat_Text.text = "1";
		}
		else if(MainMenuScript.Task == 3)
		{
			Dollars = Dollars + 150;
			PlayerPrefs.SetInt("Dollars",Dollars);
			Cash_Text.text = "$150";
			Pat_Text.text = "2";
		}
		else if(MainMenuScript.Task == 4)
		{
			Dollars = Dollars + 200;
			PlayerPrefs.SetInt("Dollars",Dollars);
			Cash_Text.text = "$200";
			Pat_Text.text = "1";
		}
		else if(MainMenuScript.Task == 5)
		{
			Dollars = Dollars + 250;
			PlayerPrefs.SetInt("Dollars",Dollars);
			Cash_Text.text = "$250";
			Pat_Text.text = "1";
		}
		else if(MainMenuScript.Task == 6)
		{
			Dollars = Dollars + 300;
			PlayerPrefs.SetInt("Dollars",Dollars);
			Cash_Text.text = "$300";
			Pat_Text.text = "2";
		}
		else if(MainMenuScript.Task == 7)
		{
			Dollars = Dollars + 350;
			PlayerPrefs.SetInt("Dollars",Dollars);
			Cash_Text.text = "$350";
			Pat_Text.text = "1";
		}
		else if(MainMenuScript.Task == 8)
		{
			Dollars = Dollars + 400;
			PlayerPrefs.SetInt("Dollars",Dollars);
			Cash_Text.text = "$400";
			Pat_Text.text = "1";
		}
		else if(MainMenuScript.Task == 9)
		{
			Dollars = Dollars + 450;
			PlayerPrefs.SetInt("Dollars",Dollars);
			Cash_Text.text = "$450";
			Pat_Text.text = "1";
		}
		else if(MainMenuScript.Task == 10)
		{
			Dollars = Dollars + 500;
			PlayerPrefs.SetInt("Dollars",Dollars);
			Cash_Text.text = "$500";
			Pat_Text.text = "1";
		}
		// Update keeps running while time is frozen, so the counter must be cleared before Passing
		// is, or the pass would start again.
		FPS_Script.DeadEnemy = 0;
		Passing = false;
	}
}
