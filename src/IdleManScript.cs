/*
 * On start, sets the Animator's speed to 0 and its randomint to 75. After that, it plays the
 * attached AudioSource each time an object tagged Car Collider collides with it.
 */
using UnityEngine;
using System.Collections;

public class IdleManScript : MonoBehaviour {

	Animator Anim;
	bool check;
	// Use this for initialization
	void Start ()
	{
		Anim = this.gameObject.GetComponent<Animator>();
		Anim.SetFloat("speed", 0.0f);
		Anim.SetInteger("randomint",75);
		check = false;
		StartCoroutine (waitforJalvivio ());
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
	void OnCollisionEnter(Collision collision)
	{
		if(collision.gameObject.tag == "Car Collider")
		{
			this.gameObject.GetComponent<AudioSource>().Play();
		}
	}
	IEnumerator waitforJalvivio()
	{
		yield return new WaitForSeconds (5.0f);
		check = true;
	}
}
