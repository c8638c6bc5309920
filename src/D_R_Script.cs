/*
 * Toggles the car's geri flag from a UI call, sliding an indicator image 64 units down when the
 * flag is set and back up when it is cleared.
 */
using UnityEngine;
using UnityEngine.UI;

public class D_R_Script : MonoBehaviour {

	public Image D_R_image ;
	public jCar car;
	bool DriveCheck ;
	// Use this for initialization
	void Start () {
		

	}
	
	// Update is called once per frame
	void Update () {

	}

	public void D_R_Fnc(){

		Vector3 direction = new Vector3(0, 64, 0);

		if (car.geri == false) 
		{
			car.geri = true;
			D_R_image.rectTransform.localPosition = D_R_image.rectTransform.localPosition - direction ;
		} 
		else {
			car.geri = false;
			D_R_image.rectTransform.localPosition = D_R_image.rectTransform.localPosition + direction ;
		}
	}
}
