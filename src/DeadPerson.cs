/*
 * Puts the character in an idle animator state, grows the Blood object's scale by a fixed step
 * each frame until it passes 0.05, and plays its audio when hit by the car collider.
 */
using UnityEngine;

public class DeadPerson : MonoBehaviour {

	Animator anim ;
	public GameObject Blood ;

	// Use this for initialization
	void Start () {

		anim = gameObject.GetComponent<Animator> ();
		anim.SetFloat ("speed", 0);
		anim.SetInteger ("randomint", 75);
		
	}
	
	// Update is called once per frame
	void Update () {
		if (Blood.transform.localScale.x <= 0.05f) {
			Blood.transform.localScale += new Vector3 (0.0001f, 0.0001f, 0.0001f);
		}
	}
	void OnCollisionEnter(Collision collision){
		if (collision.gameObject.tag == "Car Collider") {
			gameObject.GetComponent<AudioSource>().Play();
		}
	}
}
