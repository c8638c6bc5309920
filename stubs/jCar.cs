// Stand-in for jCar, the car controller that the driving scripts set: it only moves the car along its forward.
using UnityEngine;

public class jCar : MonoBehaviour {

	public bool brakeButton;
	public bool geri;
	public float speed;
	float topSpeed = 10f;

	// speed is the throttle, 0 to 1; geri drives backwards and brakeButton holds the car.
	void FixedUpdate () {
		if (brakeButton == false) {
			transform.position += transform.forward * (geri ? -speed : speed) * topSpeed * Time.deltaTime;
		}
	}
}
