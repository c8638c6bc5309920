/*
 * Copies the brake button state set by OnBrakeBtn into the car's brakeButton flag on each physics
 * step.
 */
using UnityEngine;

public class BrakeScript : MonoBehaviour {

	bool BrakeBtn;
	public jCar car ;
	
	
	// Use this for initialization
	void Start () {
	
	}
	
	void FixedUpdate () {
		// Without Fire1 held, neither branch runs, so brakeButton keeps its last value.
		if (Input.GetButton ("Fire1") && BrakeBtn == true) {
			car.brakeButton = true ;
			
		} else if (Input.GetButton ("Fire1") && BrakeBtn == false)
		{
			car.brakeButton =false ;
		}
	}
	public void OnBrakeBtn(bool btnIsPressed){

		BrakeBtn = btnIsPressed;
	}


}
