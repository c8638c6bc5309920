/*
 * On each physics step, a touch over the gas pedal texture sets car.speed to 1 while it is held
 * and to 0 when it ends; touches elsewhere leave the speed unchanged.
 */
using UnityEngine;

public class GasScript : MonoBehaviour {

	public GUITexture gasPedal;
	public jCar car;

	
	// Use this for initialization
	void Start () {
	
	}
	
	
	void FixedUpdate () {
	
		foreach(Touch touch in Input.touches)
		{
			if(gasPedal.guiTexture.HitTest(touch.position) && touch.phase != TouchPhase.Ended)
			{
				car.speed = 1;
			}
			else if(gasPedal.guiTexture.HitTest(touch.position) && touch.phase == TouchPhase.Ended)
			{
				car.speed = 0;
			}
		}
	
	}
}
