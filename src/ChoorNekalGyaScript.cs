using UnityEngine;

public class ChoorNekalGyaScript : MonoBehaviour {


	public GameObject GameOverPanel ;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Task 2 ends the game once x passes -10 and Task 5 once x drops below -150. Other tasks
		// never end it here.
		if (MainMenuScript.Task ==2) {

		if (transform.position.x >-10f)
			{
				GameOverPanel.SetActive (true);
				Time.timeScale = 0;
			}
		} 
		else if(MainMenuScript.Task==5){
			if(transform.position.x<-150f)
			{
				GameOverPanel.SetActive (true);
				Time.timeScale = 0;
			}
		}

	}
}
