/*
 * When a trigger touches an object tagged Choor, this plays its death animation, then after two
 * seconds shows the level-passed panel and pauses the game.
 */
using UnityEngine;
using System.Collections;

public class ChoorHitScript : MonoBehaviour {

	Animator Anim ;

	public GameObject LevelPassed;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	void OnTriggerEnter(Collider other){
		if (other.gameObject.tag =="Choor") {
			Anim = other.gameObject.GetComponent<Animator> ();
			Anim.SetBool ("Dead", true);
			StartCoroutine (WaitForDead ());
		}
	}
	IEnumerator WaitForDead() {
		
		yield return new WaitForSeconds (2f);
		LevelPassed.SetActive (true);
		// A zero timeScale stops scaled time for the whole game.
		Time.timeScale = 0;
	
	}

}
