/*
 * Waits five seconds after Start, then moves the object toward Point1 at 3.5 units per second and
 * sets idle animator values on arrival.
 */
using UnityEngine;
using System.Collections;

public class CivilianMovement : MonoBehaviour {

	public GameObject Point1 ; 
	Animator anim ;
	bool Walking ;

	// Use this for initialization
	void Start () {

		anim = gameObject.GetComponent<Animator> ();
		Walking = false;

		StartCoroutine (waitforFaheem ());
	
	}
	
	// Update is called once per frame
	void Update () {
		if (Walking == true) {
			transform.position = Vector3.MoveTowards (transform.position, Point1.transform.position, 3.5f * Time.deltaTime);
			// Arrival is judged by z alone; MoveTowards lands exactly on the target on its last
			// step.
			if (transform.position.z == Point1.transform.position.z) {

				anim.SetFloat ("speed", 0);
				anim.SetInteger ("randomint", 75);

			}
		}
	}
	IEnumerator waitforFaheem()
	{
		yield return new WaitForSeconds (5f);
		Walking =true;
		
	}
}
