/*
 * Sets up and controls a gameplay scene from the static MainMenuScript.Task, which must hold a
 * value from 1 to 10 for anything to appear. Awake shows the Acc and Vehicle object of that index,
 * and Start clears the static flags so that stale values from an earlier scene are not kept. The
 * public methods have no caller in these files: they pause or resume the game, reload or change
 * the scene, advance stored progress, and set Fire_Btn, which FPS_Script reads and clears when a
 * shot fires.
 */
using UnityEngine;

public class GameControlScript : MonoBehaviour {

	public GameObject Acc1;
	public GameObject Acc2;
	public GameObject Acc3;
	public GameObject Acc4;
	public GameObject Acc5;
	public GameObject Acc6;
	public GameObject Acc7;
	public GameObject Acc8;
	public GameObject Acc9;
	public GameObject Acc10;
	public GameObject MissionPanel;
	public GameObject Review_Panel;

	public GameObject Vehicle;
	public GameObject P_Img;
	public GameObject P_Sld;
	public GameObject PausePanel;
	public static bool check;
	/// <summary>
	/// Set by Fire_Fnc and read each frame by FPS_Script, which clears it only when a shot actually
	/// fires, so one press is never spent on a reload.
	/// </summary>
	public static bool Fire_Btn;
	/// <summary>
	/// Static, so the value set by Next is still there when MainMenuScript.Start runs in the next
	/// scene.
	/// </summary>
	public static bool Selection_check; //only for selection panel.
	public GameObject Vehicle1;
	public GameObject Vehicle2;
	public GameObject Vehicle3;
	public GameObject Vehicle4;
	public GameObject Vehicle5;
	public GameObject Vehicle6;
	public GameObject Vehicle7;
	public GameObject Vehicle8;
	public GameObject Vehicle9;
	public GameObject Vehicle10;
	
	// Use this for initialization
	void Awake ()
	{
		// Time.timeScale is global and lasts across scene loads, so a restart from the pause panel
		// would otherwise begin frozen.
		Time.timeScale = 1.0f;
	
		// Any other Task value, such as the 0 that MainMenuScript.Start sets, activates nothing,
		// and the scene stays empty.
		if(MainMenuScript.Task == 1)
		{
			Acc1.SetActive(true);
			Vehicle1.SetActive(true);
		}
		else if(MainMenuScript.Task == 2)
		{
			Acc2.SetActive(true);
			Vehicle2.SetActive(true);
		}
		else if(MainMenuScript.Task == 3)
		{
			Acc3.SetActive(true);
			Vehicle3.SetActive(true);
		}
		else if(MainMenuScript.Task == 4)
		{
			Acc4.SetActive(true);
			Vehicle4.SetActive(true);
		}
		else if(MainMenuScript.Task == 5)
		{
			Acc5.SetActive(true);
			Vehicle5.SetActive(true);
		}
		else if(MainMenuScript.Task == 6)
		{
			Acc6.SetActive(true);
			Vehicle6.SetActive(true);
		}
		else if(MainMenuScript.Task == 7)
		{
			Acc7.SetActive(true);
			Vehicle7.SetActive(true);
		}
		else if(MainMenuScript.Task == 8)
		{
			Acc8.SetActive(true);
			Vehicle8.SetActive(true);
		}
		else if(MainMenuScript.Task == 9)
		{
			Acc9.SetActive(true);
			Vehicle9.SetActive(true);
		}
		else if(MainMenuScript.Task == 10)
		{
			Acc10.SetActive(true);
			Vehicle10.SetActive(true);
		}
	}
	
	void Start()
	{

		// Logging is skipped when the analytics instance is absent.
		if(GoogleAnalytics.instance)
		{
			GoogleAnalytics.instance.LogScreen("GamePlay");
		}
		
		// Static fields keep their values across scene loads, so each gameplay scene starts from
		// false here.
		check = false;
		Fire_Btn = false;
		Selection_check = false;
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
	
	public void Paused()
	{
		// A time scale of 0 stops physics and every WaitForSeconds coroutine, and the active
		// task's vehicle is also switched off until Resume.
		Time.timeScale = 0.0f;
		if(MainMenuScript.Task == 1)
		{
			Vehicle1.SetActive(false);
		}
		else if(MainMenuScript.Task == 2)
		{
			Vehicle2.SetActive(false);
		}
		else if(MainMenuScript.Task == 3)
		{
			Vehicle3.SetActive(false);
		}
		else if(MainMenuScript.Task == 4)
		{
			Vehicle4.SetActive(false);
		}
		else if(MainMenuScript.Task == 5)
		{
			Vehicle5.SetActive(false);
		}
		else if(MainMenuScript.Task == 6)
		{
			Vehicle6.SetActive(false);
		}
		else if(MainMenuScript.Task == 7)
		{
			Vehicle7.SetActive(false);
		}
		else if(MainMenuScript.Task == 8)
		{
			Vehicle8.SetActive(false);
		}
		else if(MainMenuScript.Task == 9)
		{
			Vehicle9.SetActive(false);
		}
		else if(MainMenuScript.Task == 10)
		{
			Vehicle10.SetActive(false);
		}
		PausePanel.SetActive(true);
	}
	public void Resume()
	{
		PausePanel.SetActive(false);
		// This mirrors Paused, and the time scale is restored only after the vehicle is active
		// again.
		if(MainMenuScript.Task == 1)
		{
			Vehicle1.SetActive(true);
		}
		else if(MainMenuScript.Task == 2)
		{
			Vehicle2.SetActive(true);
		}
		else if(MainMenuScript.Task == 3)
		{
			Vehicle3.SetActive(true);
		}
		else if(MainMenuScript.Task == 4)
		{
			Vehicle4.SetActive(true);
		}
		else if(MainMenuScript.Task == 5)
		{
			Vehicle5.SetActive(true);
		}
		else if(MainMenuScript.Task == 6)
		{
			Vehicle6.SetActive(true);
		}
		else if(MainMenuScript.Task == 7)
		{
			Vehicle7.SetActive(true);
		}
		else if(MainMenuScript.Task == 8)
		{
			Vehicle8.SetActive(true);
		}
		else if(MainMenuScript.Task == 9)
		{
			Vehicle9.SetActive(true);
		}
		else if(MainMenuScript.Task == 10)
		{
			Vehicle10.SetActive(true);
		}
		Time.timeScale = 1.0f;
	}
	public void Restart()
	{
		// Reloading runs Awake again, which restores the time scale to 1.
		Application.LoadLevel(Application.loadedLevel);
	}
	
	public void MainMenu()
	{
		Application.LoadLevel("MainMenu");
	}
	
	public void Next()
	{
		// This makes the menu's Start reopen the level selection panels instead of the title
		// screen.
		Selection_check = true;
		// Progress goes up only when the stored value is not ahead of the task just played.
		// Example: stored 3 after playing task 3 becomes 4, but replaying task 2 with 3 stored
		// leaves it at 3.
		if(PlayerPrefs.GetInt("Task") <= MainMenuScript.Task )
		{
			PlayerPrefs.SetInt("Task",PlayerPrefs.GetInt("Task") + 1);
		}
		
		Application.LoadLevel("MainMenu");
	}
	public void No_review_fnv()
	{
		Review_Panel.SetActive(false);
	}
	public void Yes_review_fnv()
	{
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.missiongame&hl=en");
		// A stored 1 stops LevelPassedScript from showing the review panel again.
		PlayerPrefs.SetInt("Review",1);
		Review_Panel.SetActive(false);
	}
	public void Show_Ad()
	{
		// A new interstitial is requested right after showing one, so that one is ready for the
		// next call.
		AdmobAd.Instance().ShowInterstitialAd ();
		AdmobAd.Instance().LoadInterstitialAd (true);
	}
	public void Fire_Fnc()
	{
		// Only the flag is set here, and FPS_Script fires on its next Update once its cooldown or
		// reload is over.
		Fire_Btn = true;
	}

}
