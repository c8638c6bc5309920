/*
 * Holds the object still for 5 seconds after Start, then moves it forward by MovingSpeed units per
 * second. When it collides with an object tagged Player, it swaps itself for DeadPerson.
 */
using UnityEngine;
using System.Collections;

public class HumanMovement : MonoBehaviour {

	public float MovingSpeed;
	bool CollisionCheck;
	public GameObject DeadPerson;
	bool Walking;

	// Use this for initialization
	void Start ()
	{
		CollisionCheck = false;
		Walking = false;
		StartCoroutine(waitforJalvivio());
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(CollisionCheck == false && Walking == true)
		{
			transform.Translate(Vector3.forward * MovingSpeed *  Time.deltaTime);
		}
	}
	void OnCollisionEnter(Collision collision)
	{
		if(collision.gameObject.tag == "Player")
		{
			CollisionCheck = true;
			DeadPerson.SetActive(true);
			// Deactivating the object also stops its Update calls and its coroutine.
			this.gameObject.SetActive(false);
		}
	}
	IEnumerator waitforJalvivio()
	{
		yield return new WaitForSeconds (5.0f);
		Walking = true;
	}
}
