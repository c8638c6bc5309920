/*
 * Drives the game through Program: the constructor resets the shared static state and calls
 * Program.Begin, and each test passes command strings to Program.Run, then reads object states,
 * saved prefs and the captured console output. Engine, Input, PlayerPrefs and the script statics
 * are shared by every test, which is why the assembly attribute turns off parallel runs and why
 * the constructor clears what one test could leave for the next. Debug.Log writes to Console, so
 * the ad, analytics and URL messages all land in log, where Logged counts them.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

// One test a job of shared/JOBS.md, played on the scenes that example/ builds, then the rules they rest on.
public class JobTests {

	/// <summary>
	/// Holds everything written to Console for this test only, because each test gets a new
	/// instance and the constructor redirects Console to it.
	/// </summary>
	StringWriter log = new StringWriter ();

	// A fresh device: nothing saved, no ad loaded, no input, the statics of a new run; then the start.
	public JobTests ()
	{
		PlayerPrefs.saved.Clear ();
		// AdmobAd keeps its one instance in the private static field "one", so setting it to null
		// makes the next Instance() build a new one with no interstitial ready.
		typeof (AdmobAd).GetField ("one", BindingFlags.NonPublic | BindingFlags.Static).SetValue (null, null);
		Input.buttons.Clear ();
		Input.touches = new Touch[0];
		Application.quit = false;
		// A static flag that would otherwise keep its value from an earlier test.
		GameControlScript.Selection_check = false;
		// Redirected before Begin so the start-up log lines are caught; the menu test expects
		// exactly one "Analytics: screen MainMenu".
		Console.SetOut (log);
		Program.Begin ();
	}

	/// <summary>
	/// Runs the commands in order, one Program.Run each, so a later line sees the effects of the
	/// earlier ones.
	/// </summary>
	static void Play (params string[] lines)
	{
		foreach (string line in lines) {
			Program.Run (line);
		}
	}

	static bool On (string name) { return Program.Find (name).activeSelf; }
	static T Get<T> (string name) where T : class { return Program.Find (name).GetComponent<T> (); }
	static Vector3 Position (string name) { return Program.Find (name).transform.position; }
	static int Saved (string key) { return PlayerPrefs.GetInt (key); }
	/// <summary>
	/// Counts occurrences by splitting on the text: a log holding it twice splits into three
	/// pieces, giving 2.
	/// </summary>
	int Logged (string text) { return log.ToString ().Split (text).Length - 1; }

	// Aims the pistol along x (enemies at 100, 104 and 108, the Cube at 112) and fires once.
	static void Shoot (params int[] xs)
	{
		foreach (int x in xs) {
			// The wait keeps successive shots apart; the single-shot test shows that a second
			// press 0.1 s after a shot sounds only after a further 0.2 s.
			Play ("move RaycastObj " + x + " 0 0", "call GameControlScript.Fire_Fnc", "wait 0.35");
		}
	}

	[Fact]
	public void MenuStartSavesTheDefaultsOnceAndShowsWhatIsSaved ()
	{
		// Only the defaults written at start are present, since the constructor cleared saved
		// before Begin.
		Assert.Equal ("Sound:1 Music:1 Task:1 Review:0 Dollars:0 PlayCount:1", string.Join (" ", PlayerPrefs.saved.Select (p => p.Key + ":" + p.Value)));
		Assert.False (On ("Selection_Panel_1") || On ("Selection_Panel_2") || Get<Button> ("Mark2").interactable);
		Assert.Equal (1, Logged ("Analytics: screen MainMenu"));
		Play ("pref Task 6", "pref Dollars 300", "pref Sound 0", "pref Music 0", "call MainMenuScript.Loading_FNC 1", "call GameControlScript.MainMenu");
		Assert.Equal ((6, "300", "300"), (Saved ("Task"), Get<Text> ("DollarsText1").text, Get<Text> ("DollarsText2").text));
		// Mark i pairs with Locks[i - 2]: with Task 6, Mark6 is usable and Locks[4] hidden, while
		// Mark7 stays locked and Locks[5] shows.
		Assert.True (Get<Button> ("Mark6").interactable && !On ("Locks[4]") && !Get<Button> ("Mark7").interactable && On ("Locks[5]"));
		Assert.True (On ("SoundOFF_Btn") && !On ("SoundON_Btn") && !On ("Sound") && On ("MusicOFF_Btn") && !On ("MusicON_Btn") && !On ("Music"));
		Play ("call MainMenuScript.Show_Ad");
		Assert.Equal (1, Logged ("Ad: interstitial shown"));
	}

	[Fact]
	public void SoundAndMusicButtonsSwapTurnOffAndOnAndSave ()
	{
		Play ("call MainMenuScript.SoundON_FNC", "call MainMenuScript.MusicON_FNC");
		Assert.True (On ("SoundOFF_Btn") && !On ("SoundON_Btn") && !On ("Sound") && On ("MusicOFF_Btn") && !On ("MusicON_Btn") && !On ("Music"));
		Assert.Equal ((0, 0), (Saved ("Sound"), Saved ("Music")));
		int plays = Get<AudioSource> ("Music").plays;
		Play ("call MainMenuScript.SoundOFF_FNC", "call MainMenuScript.MusicOFF_FNC");
		Assert.True (On ("SoundON_Btn") && !On ("SoundOFF_Btn") && On ("Sound") && On ("MusicON_Btn") && !On ("MusicOFF_Btn") && On ("Music"));
		Assert.Equal ((1, 1, plays + 1), (Saved ("Sound"), Saved ("Music"), Get<AudioSource> ("Music").plays));
	}

	[Fact]
	public void LoadingAMissionSetsTheTaskAndLoadsTheTestScene ()
	{
		GameObject loading = Program.Find ("LoadingScreen");
		// Mission 11 leaves scene 0 and the loading screen hidden, while 10 loads scene 1 and sets
		// Task.
		Play ("call MainMenuScript.Loading_FNC 11");
		Assert.Equal (0, Application.loadedLevel);
		Assert.False (loading.activeSelf);
		Play ("call MainMenuScript.Loading_FNC 10");
		Assert.Equal ((1, 10), (Application.loadedLevel, MainMenuScript.Task));
		Assert.True (loading.activeSelf);
	}

	[Fact]
	public void StorePagesQuitSelectionBackAndAds ()
	{
		Play ("call MainMenuScript.Loading_FNC 1", "call GameControlScript.Show_Ad", "call GameControlScript.Show_Ad", "call GameControlScript.Next");
		// The ad stub prints "shown" only after a load since the last show, so two "shown" and no
		// "no interstitial" mean a load came before each show.
		Assert.Equal ((2, 0), (Logged ("Ad: interstitial shown"), Logged ("Ad: no interstitial")));
		Assert.True (On ("Selection_Panel_1"));
		Play ("call MainMenuScript.Selection_Back", "call MainMenuScript.RateUs_FNC", "call MainMenuScript.More_FNC", "key Escape");
		Assert.False (On ("Selection_Panel_1") || On ("Selection_Panel_2"));
		Assert.Equal (1, Logged ("Opening https://play.google.com/store/apps/details?id="));
		Assert.Equal (1, Logged ("Opening https://play.google.com/store/apps/developer?id="));
		Assert.True (On ("QuitPanel") && !Application.quit);
		Play ("call MainMenuScript.Yes_FNC");
		Assert.True (Application.quit);
	}

	[Fact]
	public void MissionSetUpTurnsOnOnlyTheTasksAccAndVehicle ()
	{
		Play ("call MainMenuScript.Loading_FNC 1", "call GameControlScript.Next", "call MainMenuScript.Loading_FNC 4");
		// Assert.Single with On as the filter demands that exactly one of Acc1 to Acc10 is active
		// and returns its name.
		Assert.Equal ("Acc4", Assert.Single (Enumerable.Range (1, 10).Select (i => "Acc" + i), On));
		Assert.True (On ("Car"));
		// Two, because the test loaded the gameplay scene twice, for missions 1 and 4.
		Assert.Equal (2, Logged ("Analytics: screen GamePlay"));
		Assert.False (GameControlScript.Selection_check);
	}

	[Fact]
	public void PauseFreezesResumeRestoresRestartReplaysMainMenuLeaves ()
	{
		Play ("call MainMenuScript.Loading_FNC 2", "call GameControlScript.Paused", "wait 2");
		// With timeScale 0, Frame gives zero deltaTime, so the timer's WaitForSeconds never ends
		// and sec stays at 120.
		Assert.True (Time.timeScale == 0 && !On ("Car") && On ("PausePanel"));
		Assert.Equal (120, TimerScript.sec);
		Play ("call GameControlScript.Resume", "wait 1.1");
		Assert.True (Time.timeScale == 1 && On ("Car") && !On ("PausePanel"));
		// 1.1 s rather than 1 s leaves room for float rounding in Frame, so exactly one tick
		// lands.
		Assert.Equal (119, TimerScript.sec);
		Play ("call GameControlScript.Restart");
		Assert.Equal ((1, 2, 120), (Application.loadedLevel, MainMenuScript.Task, TimerScript.sec));
		Assert.True (On ("Acc2"));
		Play ("call GameControlScript.MainMenu");
		Assert.Equal (0, Application.loadedLevel);
	}

	[Fact]
	public void GasBrakeAndDriveReverseDriveTheCar ()
	{
		Play ("call MainMenuScript.Loading_FNC 2", "touch 50 50 Began", "wait 0.5");
		jCar car = Get<jCar> ("Car");
		Assert.True (car.speed == 1 && Position ("Car").z > 0);
		Play ("touch 50 50 Ended", "wait 0.1", "call D_R_Script.D_R_Fnc");
		float z = Position ("Car").z;
		Assert.True (car.speed == 0 && car.geri);
		Assert.Equal (-64, Get<Image> ("D_R_image").rectTransform.localPosition.y);
		Play ("touch 50 50 Began", "call BrakeScript.OnBrakeBtn true", "wait 0.5");
		// geri reverses the stub car's motion, so the touch now lowers z, and OnBrakeBtn(true)
		// alone does not set brakeButton.
		Assert.True (Position ("Car").z < z && !car.brakeButton);
		Play ("hold Fire1", "wait 0.1");
		z = Position ("Car").z;
		Play ("wait 0.5");
		// The jCar stub skips its move while brakeButton is set, so z must not change at all.
		Assert.True (car.brakeButton && Position ("Car").z == z);
		Play ("call BrakeScript.OnBrakeBtn false", "call D_R_Script.D_R_Fnc", "wait 0.5");
		Assert.True (!car.brakeButton && !car.geri && Position ("Car").z > z);
		Assert.Equal (0, Get<Image> ("D_R_image").rectTransform.localPosition.y);
	}

	[Fact]
	public void APressFiresOneShotAndAnEnemyDiesOnce ()
	{
		Play ("call MainMenuScript.Loading_FNC 2", "call GameControlScript.Fire_Fnc");
		AudioSource sound = Get<AudioSource> ("PistolMesh");
		Assert.True (On ("MuzzleFlash") && Get<Light> ("MuzzleLight").enabled && Get<Animation> ("PistolMesh").playing == "Fire");
		Assert.True (On ("BulletShell(Clone)") && On ("BloodEffect(Clone)"));
		// One shot kills the Enemy and counts once in DeadEnemy.
		Assert.Equal ((1, "fire", 1), (sound.plays, sound.clip.name, FPS_Script.DeadEnemy));
		Assert.Equal (true, Get<Animator> ("Enemy").parameters ["Dead"]);
		Play ("wait 0.1", "call GameControlScript.Fire_Fnc");
		Assert.False (On ("MuzzleFlash") || Get<Light> ("MuzzleLight").enabled);
		Assert.Equal (1, sound.plays);
		Play ("wait 0.2");
		// The late shot sounds, yet DeadEnemy stays 1, because EnemyScript counts only the first
		// hit.
		Assert.Equal ((2, 1), (sound.plays, FPS_Script.DeadEnemy));
		Shoot (112);
		Assert.True (On ("BullectEffect(Clone)"));
	}

	[Fact]
	public void AnEmptyMagazineReloadsOnceAndRefillsBulletsInMag ()
	{
		Play ("call MainMenuScript.Loading_FNC 2");
		AudioSource sound = Get<AudioSource> ("PistolMesh");
		// Five shots give five plays; the sixth press plays reload, one more fire lands in the
		// next 0.2 s, four shots make 11, and the next shot reloads at 12, so each magazine holds
		// five.
		Shoot (0, 0, 0, 0, 0);
		Assert.Equal (5, sound.plays);
		Play ("call GameControlScript.Fire_Fnc", "wait 1.4");
		Assert.Equal ((6, "reload"), (sound.plays, sound.clip.name));
		Play ("wait 0.2");
		Shoot (0, 0, 0, 0);
		Assert.Equal ((11, "fire"), (sound.plays, sound.clip.name));
		Shoot (0);
		Assert.Equal ((12, "reload"), (sound.plays, sound.clip.name));
	}

	[Fact]
	public void KillingTheTargetPassesTheLevelAndPaysOnce ()
	{
		Play ("pref Dollars 100", "call MainMenuScript.Loading_FNC 4");
		Shoot (100, 104);
		// Two of the three enemies are not enough to pass mission 4.
		Play ("wait 2.5");
		Assert.False (On ("PassedPanel"));
		Shoot (108);
		Play ("wait 1.5");
		Assert.False (On ("PassedPanel"));
		Play ("wait 0.3");
		// The panel appears between 1.5 s and 1.8 s after the last kill.
		Assert.True (On ("PassedPanel") && On ("Review_Panel") && Time.timeScale == 0);
		Play ("wait 3", "call GameControlScript.Paused", "call GameControlScript.Resume", "wait 2.5");
		// Paid once: the saved 100 becomes 300 and "$200" is shown, even after the pause, resume
		// and further waits.
		Assert.Equal ((300, "$200"), (Saved ("Dollars"), Get<Text> ("Cash_Text").text));
	}

	[Fact]
	public void KillTargetsRewardsAndTheReviewOfferFollowTheTask ()
	{
		Play ("call MainMenuScript.Loading_FNC 1");
		Shoot (100);
		Play ("wait 2");
		Assert.True (On ("PassedPanel") && !On ("Review_Panel"));
		Assert.Equal ("$50", Get<Text> ("Cash_Text").text);
		Play ("call GameControlScript.MainMenu", "call MainMenuScript.Loading_FNC 3");
		Shoot (100);
		Play ("wait 2");
		Assert.False (On ("PassedPanel"));
		Shoot (104);
		Play ("wait 2");
		Assert.True (On ("PassedPanel"));
		// 0 at start, plus 50 for mission 1 and 150 for mission 3, gives the 200 saved.
		Assert.Equal ((200, "$150"), (Saved ("Dollars"), Get<Text> ("Cash_Text").text));
		Play ("call GameControlScript.MainMenu", "call MainMenuScript.Loading_FNC 5");
		Shoot (100, 104, 108);
		Play ("wait 2");
		Assert.False (On ("PassedPanel"));
		// With Review saved as 1 the review panel stays hidden on mission 6.
		Play ("pref Review 1", "call GameControlScript.MainMenu", "call MainMenuScript.Loading_FNC 6");
		Shoot (100, 104, 108);
		Play ("wait 2");
		Assert.True (On ("PassedPanel") && !On ("Review_Panel"));
	}

	[Fact]
	public void ReviewYesOpensTheStoreAndIsSavedNoHides ()
	{
		Play ("call MainMenuScript.Loading_FNC 8");
		Shoot (100, 104, 108);
		// No only hides the panel: after a restart it is offered again, while Yes saves Review and
		// opens the store once.
		Play ("wait 2", "call GameControlScript.No_review_fnv");
		Assert.False (On ("Review_Panel"));
		Play ("call GameControlScript.Restart");
		Shoot (100, 104, 108);
		Play ("wait 2");
		Assert.True (On ("Review_Panel"));
		Play ("call GameControlScript.Yes_review_fnv");
		Assert.False (On ("Review_Panel"));
		Assert.Equal ((1, 1), (Saved ("Review"), Logged ("Opening https://play.google.com/store/apps/details?id=")));
	}

	[Fact]
	public void NextOpensTheSelectionAndUnlocksTheNextMission ()
	{
		Play ("call MainMenuScript.Loading_FNC 1", "call GameControlScript.Next");
		Assert.True (On ("Selection_Panel_1") && !On ("Selection_Panel_2"));
		Assert.True (Saved ("Task") == 2 && Get<Button> ("Mark2").interactable && !On ("Locks[0]"));
	}

	[Fact]
	public void UnlocksFollowTheHighestMissionPlayed ()
	{
		Play ("pref Task 6", "call MainMenuScript.Loading_FNC 2", "call GameControlScript.Next");
		Assert.True (Saved ("Task") == 6 && On ("Selection_Panel_1") && On ("Selection_Panel_2"));
		Play ("call MainMenuScript.Loading_FNC 9", "call GameControlScript.Next");
		Assert.Equal (7, Saved ("Task"));
		Play ("pref Task 12", "call MainMenuScript.Loading_FNC 1", "call GameControlScript.MainMenu");
		// Range(2, 9) covers Mark2 to Mark10; Locks[8] pairs with Mark10.
		Assert.True (Enumerable.Range (2, 9).All (i => Get<Button> ("Mark" + i).interactable) && !On ("Locks[8]"));
	}

	[Fact]
	public void CatchingTheThiefPassesAndHisEscapeEndsTaskTwo ()
	{
		// The car, moved to x = -20, meets the thief, who dies, and the level is passed only after
		// more than 2 s.
		Play ("call MainMenuScript.Loading_FNC 2", "move Car -20 0 0", "touch 50 50 Began", "wait 2");
		Assert.Equal (true, Get<Animator> ("Thief").parameters ["Dead"]);
		Assert.False (On ("PassedPanel"));
		Play ("wait 2");
		Assert.True (On ("PassedPanel") && Time.timeScale == 0);
		// Moving the thief 20 forward past the escape line ends mission 2.
		Play ("call GameControlScript.Restart", "move Thief 0 0 20", "wait 0.1");
		Assert.True (On ("GameOver_panel") && Time.timeScale == 0);
	}

	[Fact]
	public void OnlyTasksTwoAndFiveHaveAnEscapeLine ()
	{
		// In mission 5 only a thief moved to x = -200 and z = 20 ends the game; z = 20 alone does
		// not.
		Play ("call MainMenuScript.Loading_FNC 5", "move Thief 0 0 20", "wait 0.1");
		Assert.False (On ("GameOver_panel"));
		Play ("move Thief -200 0 20", "wait 0.1");
		Assert.True (On ("GameOver_panel"));
		Play ("call GameControlScript.MainMenu", "call MainMenuScript.Loading_FNC 1", "move Thief -200 0 20", "wait 0.1", "move Thief 0 0 20", "wait 0.1");
		Assert.False (On ("GameOver_panel"));
	}

	[Fact]
	public void WaterAndPatientEndTheGameOtherHitsCostTime ()
	{
		Play ("call MainMenuScript.Loading_FNC 1", "touch 50 50 Began", "wait 1.9");
		// In 1.9 s only one tick runs, taking 120 to 119, so the other 5 seconds come from the
		// hit, shown by Dec_Text.
		Assert.True (TimerScript.sec == 114 && On ("Dec_Text") && !On ("GameOver_panel"));
		Play ("wait 2");
		Assert.False (On ("Dec_Text"));
		// Lanes 10 and 20 are the water and the patient of the test name; either ends the game at
		// once.
		foreach (int lane in new [] { 10, 20 }) {
			Play ("call GameControlScript.Restart", "move Car " + lane + " 0 0", "wait 2");
			Assert.True (On ("GameOver_panel") && !On ("InGame_panel") && !On ("Car") && Time.timeScale == 0);
		}
	}

	[Fact]
	public void TheTimerCountsDownAndEndsTheGameAtZero ()
	{
		Play ("call MainMenuScript.Loading_FNC 1", "wait 1.1");
		Assert.Equal ("119", Get<Text> ("Timer_Text").text);
		// 1.1 plus 118.8 is 119.9 s, short of the 120 s start, so the game goes on; 0.2 s more
		// passes 120.
		Play ("wait 118.8");
		Assert.False (On ("GameOver_panel"));
		Play ("wait 0.2");
		Assert.True (On ("GameOver_panel") && !On ("InGame_panel") && Time.timeScale == 0);
	}

	[Fact]
	public void PeopleWalkDieBleedAndCry ()
	{
		Play ("call MainMenuScript.Loading_FNC 1", "wait 4.9");
		Assert.True (Position ("WalkingMan").z == 0 && Position ("Civilian").z == 0);
		Play ("wait 2");
		Assert.True (On ("DeadPerson") && !On ("WalkingMan"));
		Play ("wait 2");
		Assert.Equal (10, Position ("Civilian").z);
		Assert.Equal (0f, Get<Animator> ("Civilian").parameters ["speed"]);
		Play ("wait 7", "move Car 30 0 0", "touch 50 50 Began", "wait 2", "move Car 40 0 0", "wait 2");
		// The third argument compares to 3 decimal places, allowing for float error.
		Assert.Equal (0.05, Program.Find ("Blood").transform.localScale.x, 3);
		Assert.Equal ((1, 1), (Get<AudioSource> ("IdleMan").plays, Get<AudioSource> ("DeadPerson").plays));
	}
}
