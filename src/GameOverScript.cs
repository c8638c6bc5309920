/*
 * Ends the run when the attached body hits an object tagged Water or Patient: time freezes, the
 * in-game panel is swapped for the game-over panel and Vehicle is hidden. Any other collision,
 * except with objects tagged Hosp, Accd or Terrain, takes 5 from TimerScript.sec and shows
 * Dec_Text for 2 seconds.
 */
using UnityEngine;
using System.Collections;

public class GameOverScript : MonoBehaviour {

	public GameObject InGame_panel;
	public GameObject GameOver_panel;
	public GameObject Dec_Text;
	public GameObject Vehicle;
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
	void OnCollisionEnter(Collision collision)
	{
		if(collision.gameObject.tag == "Water")
		{
			Time.timeScale = 0.0f;
			InGame_panel.SetActive(false);
			GameOver_panel.SetActive(true);
			Vehicle.SetActive(false);
		}
		else if(collision.gameObject.tag == "Patient")
		{
			Time.timeScale = 0.0f;
			InGame_panel.SetActive(false);
			GameOver_panel.SetActive(true);
			Vehicle.SetActive(false);
		}
		else if(collision.gameObject.tag != "Hosp" && collision.gameObject.tag != "Accd" && collision.gameObject.tag != "Water" && collision.gameObject.tag != "Patient" && collision.gameObject.tag != "Terrain")
		{
			// Each such collision costs 5 seconds, so two hits in a row take off 10.
			TimerScript.sec -= 5;
			Dec_Text.SetActive(true);
			StartCoroutine(WaitForDec());
		}
	}
	IEnumerator WaitForDec()
	{
		// WaitForSeconds uses scaled time, so if time is frozen in the meantime the text stays
		// visible until time runs again.
		yield return new WaitForSeconds (2.0f);
		Dec_Text.SetActive(false);
	}
}
