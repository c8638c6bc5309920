/*
 * Runs the menu scene. Start preloads an ad, clears the chosen task, and reopens the level
 * selection panels only when arriving from GameControlScript.Next. It also seeds PlayerPrefs on
 * first launch, applies the stored sound and music settings, unlocks level buttons up to the
 * stored progress, and shows the saved dollars. Loading_FNC stores the chosen level in the static
 * Task, which the gameplay scene's scripts read, and loads the Test scene; the other public
 * methods toggle settings, open store pages, quit, or show ads.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainMenuScript : MonoBehaviour {

	public GameObject QuitPanel;
	public GameObject SoundON_Btn;
	public GameObject SoundOFF_Btn;
	public GameObject MusicON_Btn;
	public GameObject MusicOFF_Btn;
	public Text DollarsText1;
	public Text DollarsText2;
	public GameObject Sound;
	public GameObject Music;
	public Button Mark1;
	public Button Mark2;
	public Button Mark3;
	public Button Mark4;
	public Button Mark5;
	public Button Mark6;
	public Button Mark7;
	public Button Mark8;
	public Button Mark9;
	public Button Mark10;
	public GameObject[] Locks;
	/// <summary>
	/// Chosen level, from 1 to 10; 0 means none has been picked yet. It is static, so
	/// GameControlScript and LevelPassedScript can read it after the scene loads.
	/// </summary>
	public static int Task;
	public GameObject GUI_Canvas;
	public GameObject MainCamera;
	public GameObject Selection_Panel_1;
	public GameObject Selection_Panel_2;
	public GameObject LoadingScreen;
	
	// Use this for initialization
	void Awake ()
	{
		// The time scale may still be 0 if the player left a paused, failed or passed game.
		Time.timeScale = 1.0f;
	}
	void Start ()
	{
		
		if(GoogleAnalytics.instance)
		{
			GoogleAnalytics.instance.LogScreen("MainMenu");
		}
		AdmobAd.Instance().LoadInterstitialAd (true);
		// This clears a task from the last play, so it is not carried over before a new level is
		// picked.
		Task = 0;
		// Selection_check is true only after Next, because GameControlScript.Start resets it.
		// Stored progress up to 5 opens only the first panel; higher progress opens both, so
		// stored 7 shows panels 1 and 2.
		if(GameControlScript.Selection_check == false )
		{

			Selection_Panel_1.SetActive(false);
			Selection_Panel_2.SetActive(false);
		}
		else if(PlayerPrefs.GetInt("Task") <= 5)
		{
			Selection_Panel_1.SetActive(true);
		}
		else
		{
			Selection_Panel_1.SetActive(true);
			Selection_Panel_2.SetActive(true);
		}
		// A missing PlayCount reads as 0, which marks a first launch. Seeding happens before the
		// reads below, so a new player starts with sound and music on, only level 1 unlocked, and
		// 0 dollars.
		if(PlayerPrefs.GetInt("PlayCount") == 0)
		{
			PlayerPrefs.SetInt("Sound",1);
			PlayerPrefs.SetInt("Music",1);
			PlayerPrefs.SetInt("Task",1);
			PlayerPrefs.SetInt("Review",0);
			PlayerPrefs.SetInt("Dollars",0);
			PlayerPrefs.SetInt("PlayCount",1);
		}
		// A stored 0 means off, and the ON button is shown only while its setting is on.
		if(PlayerPrefs.GetInt("Sound") == 0)
		{
			SoundON_Btn.SetActive(false);
			SoundOFF_Btn.SetActive(true);
			Sound.SetActive(false);
		}
		else
		{
			SoundOFF_Btn.SetActive(false);
			SoundON_Btn.SetActive(true);
			Sound.SetActive(true);
		}
		
		if(PlayerPrefs.GetInt("Music") == 0)
		{
			MusicON_Btn.SetActive(false);
			MusicOFF_Btn.SetActive(true);
			Music.SetActive(false);
		}
		else
		{
			Music.GetComponent<AudioSource>().Play();
			MusicOFF_Btn.SetActive(false);
			MusicON_Btn.SetActive(true);
			Music.SetActive(true);
		} 
		// Stored progress N unlocks Mark2 to MarkN and hides Locks[0] to Locks[N-2], since
		// Locks[i] covers button i+2. Example: 4 unlocks Mark2 to Mark4 and hides Locks[0] to
		// Locks[2]. Any value of 10 or more unlocks every button, and values below 2 unlock none.
		if(PlayerPrefs.GetInt("Task") == 1)
		{
			
		}
		else if(PlayerPrefs.GetInt("Task") == 2)
		{
			Mark2.interactable = true;
			Locks[0].SetActive(false);
		}
		else if(PlayerPrefs.GetInt("Task") == 3)
		{
			Mark2.interactable = true;
			Locks[0].SetActive(false);
			Mark3.interactable = true;
			Locks[1].SetActive(false);
		}
		else if(PlayerPrefs.GetInt("Task") == 4)
		{
			Mark2.interactable = true;
			Locks[0].SetActive(false);
			Mark3.interactable = true;
			Locks[1].SetActive(false);
			Mark4.interactable = true;
			Locks[2].SetActive(false);
		}
		else if(PlayerPrefs.GetInt("Task") == 5)
		{
			Mark2.interactable = true;
			Locks[0].SetActive(false);
			Mark3.interactable = true;
			Locks[1].SetActive(false);
			Mark4.interactable = true;
			Locks[2].SetActive(false);
			Mark5.interactable = true;
			Locks[3].SetActive(false);
		}
		else if(PlayerPrefs.GetInt("Task") == 6)
		{
			Mark2.interactable = true;
			Locks[0].SetActive(false);
			Mark3.interactable = true;
			Locks[1].SetActive(false);
			Mark4.interactable = true;
			Locks[2].SetActive(false);
			Mark5.interactable = true;
			Locks[3].SetActive(false);
			Mark6.interactable = true;
			Locks[4].SetActive(false);
		}
		else if(PlayerPrefs.GetInt("Task") == 7)
		{
			Mark2.interactable = true;
			Locks[0].SetActive(false);
			Mark3.interactable = true;
			Locks[1].SetActive(false);
			Mark4.interactable = true;
			Locks[2].SetActive(false);
			Mark5.interactable = true;
			Locks[3].SetActive(false);
			Mark6.interactable = true;
			Locks[4].SetActive(false);
			Mark7.interactable = true;
			Locks[5].SetActive(false);
		}
		else if(PlayerPrefs.GetInt("Task") == 8)
		{
			Mark2.interactable = true;
			Locks[0].SetActive(false);
			Mark3.interactable = true;
			Locks[1].SetActive(false);
			Mark4.interactable = true;
			Locks[2].SetActive(false);
			Mark5.interactable = true;
			Locks[3].SetActive(false);
			Mark6.interactable = true;
			Locks[4].SetActive(false);
			Mark7.interactable = true;
			Locks[5].SetActive(false);
			Mark8.interactable = true;
			Locks[6].SetActive(false);
		}
		else if(PlayerPrefs.GetInt("Task") == 9)
		{
			Mark2.interactable = true;
			Locks[0].SetActive(false);
			Mark3.interactable = true;
			Locks[1].SetActive(false);
			Mark4.interactable = true;
			Locks[2].SetActive(false);
			Mark5.interactable = true;
			Locks[3].SetActive(false);
			Mark6.interactable = true;
			Locks[4].SetActive(false);
			Mark7.interactable = true;
			Locks[5].SetActive(false);
			Mark8.interactable = true;
			Locks[6].SetActive(false);
			Mark9.interactable = true;
			Locks[7].SetActive(false);
		}
		else if(PlayerPrefs.GetInt("Task") >= 10)
		{

			Mark2.interactable = true;
			Locks[0].SetActive(false);
			Mark3.interactable = true;
			Locks[1].SetActive(false);
			Mark4.interactable = true;
			Locks[2].SetActive(false);
			Mark5.interactable = true;
			Locks[3].SetActive(false);
			Mark6.interactable = true;
			Locks[4].SetActive(false);
			Mark7.interactable = true;
			Locks[5].SetActive(false);
			Mark8.interactable = true;
			Locks[6].SetActive(false);
			Mark9.interactable = true;
			Locks[7].SetActive(false);
			Mark10.interactable = true;
			Locks[8].SetActive(false);
		}
		// Both labels show the same saved total.
		DollarsText1.text = PlayerPrefs.GetInt("Dollars").ToString();
		DollarsText2.text = PlayerPrefs.GetInt("Dollars").ToString();
	}
	
	// Update is called once per frame
	void Update ()
	{
		// GetKey is true on every frame the key is held, so the panel is activated again each
		// frame; nothing here closes it.
		if(Input.GetKey(KeyCode.Escape))
		{
			QuitPanel.SetActive(true);
		}
	}
	
	/// <summary>
	/// This is run from the ON button, so it turns sound off: it swaps the buttons, deactivates
	/// Sound, and stores 0.
	/// </summary>
	public void SoundON_FNC()
	{
		SoundON_Btn.SetActive(false);
		SoundOFF_Btn.SetActive(true);
		Sound.SetActive(false);
		PlayerPrefs.SetInt("Sound",0);
	}
	public void SoundOFF_FNC()
	{
		SoundOFF_Btn.SetActive(false);
		SoundON_Btn.SetActive(true);
		Sound.SetActive(true);
		PlayerPrefs.SetInt("Sound",1);
	}
	public void MusicON_FNC()
	{
		MusicON_Btn.SetActive(false);
		MusicOFF_Btn.SetActive(true);
		Music.SetActive(false);
		PlayerPrefs.SetInt("Music",0);
	}
	/// <summary>
	/// This is run from the OFF button, so it turns music back on and restarts the clip from the
	/// beginning.
	/// </summary>
	public void MusicOFF_FNC()
	{
		MusicOFF_Btn.SetActive(false);
		MusicON_Btn.SetActive(true);
		Music.SetActive(true);
		Music.GetComponent<AudioSource>().Play();
		PlayerPrefs.SetInt("Music",1);
	}
	public void Loading_FNC(int Mark)
	{

		// Task must be set before the load, because the gameplay scene's Awake reads it right
		// away.
		Task = Mark;
		switch(Mark)
		{
		// Every case from 1 to 10 does the same thing. Any other Mark still sets Task but loads no
		// scene and shows no loading screen.
		case 1:
			LoadingScreen.SetActive(true);
			Application.LoadLevelAsync("Test");
			break;
		case 2:
			LoadingScreen.SetActive(true);
			Application.LoadLevelAsync("Test");
			break;
		case 3:
			LoadingScreen.SetActive(true);
			Application.LoadLevelAsync("Test");
			break;
		case 4:
			LoadingScreen.SetActive(true);
			Application.LoadLevelAsync("Test");
			break;
		case 5:
			LoadingScreen.SetActive(true);
			Application.LoadLevelAsync("Test");
			break;
		case 6:
			LoadingScreen.SetActive(true);
			Application.LoadLevelAsync("Test");
			break;
		case 7:
			LoadingScreen.SetActive(true);
			Application.LoadLevelAsync("Test");
			break;
		case 8:
			LoadingScreen.SetActive(true);
			Application.LoadLevelAsync("Test");
			break;
		case 9:
			LoadingScreen.SetActive(true);
			Application.LoadLevelAsync("Test");
			break;
		case 10:
			LoadingScreen.SetActive(true);
			Application.LoadLevelAsync("Test");
			break;
		}
	}
	public void RateUs_FNC()
	{
		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.example.missiongame&hl=en");
	}
	public void More_FNC()
	{
		Application.OpenURL ("https://play.google.com/store/apps/developer?id=Example+Studio&hl=en");
	}
	public void Yes_FNC()
	{
		Application.Quit();
	}
	public void Selection_Back()
	{
		// Both panels are hidden whichever of them is open.
		Selection_Panel_1.SetActive(false);
		Selection_Panel_2.SetActive(false);
	}

	public void Show_Ad()
	{
		// This follows the same show-then-request pattern as GameControlScript.Show_Ad.
		AdmobAd.Instance().ShowInterstitialAd();
		AdmobAd.Instance().LoadInterstitialAd (true);
	}
}
