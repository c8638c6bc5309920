using UnityEngine;
using System.Collections;

/// <summary>
/// Handles the pistol: one shot per fire-button press, BulletsInMag shots per magazine, then a
/// reload.
/// </summary>
public class FPS_Script : MonoBehaviour {

	public GameObject PistolMesh;
	public GameObject MuzzleFlash;
	public GameObject MuzzleLight;
	public GameObject ShellEjectPos;
	public GameObject BulletShell;
	public GameObject RaycastObj;
	public GameObject BullectEffect;
	public GameObject BloodEffect;
	bool Fire;
	public int BulletsInMag;
	int ShootCount;
	public AudioClip fireSnd;
	public AudioClip reloadSnd;
	RaycastHit hit;
	/// <summary>
	/// Static so LevelPassedScript can read the kill count. It is reset to zero on Start and after
	/// a level is passed.
	/// </summary>
	public static int DeadEnemy;
	// Use this for initialization
	void Start ()
	{
		Fire = true;
		ShootCount = 0;
		DeadEnemy = 0;
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Fire is false while a shot or a reload is still in progress. The button flag is cleared
		// only when a shot actually fires, so a press made during the cooldown or the reload fires
		// once Fire is true again.
		if(GameControlScript.Fire_Btn == true && Fire == true)
		{
			if(ShootCount < BulletsInMag)
			{
				ShootCount ++;
				PistolMesh.GetComponent<Animation>().Play("Fire");
				Instantiate(BulletShell, ShellEjectPos.transform.position, Quaternion.identity);
				
				PistolMesh.GetComponent<AudioSource>().clip = fireSnd;
				PistolMesh.GetComponent<AudioSource>().Play();
				
				MuzzleFlash.SetActive(true);
				MuzzleLight.GetComponent<Light>().enabled = true;
				Fire = false;
				GameControlScript.Fire_Btn = false;
				// The ray runs along the negative forward axis of RaycastObj, up to 100 units.
				// Effects depend on the exact object names.
				if (Physics.Raycast(RaycastObj.transform.position, -RaycastObj.transform.forward, out hit, 100))
				{
					if(hit.transform.name == "Cube")
					{
						Instantiate(BullectEffect, hit.point, Quaternion.identity);
					}
					if(hit.transform.name == "Enemy")
					{
						Instantiate(BloodEffect, hit.point, Quaternion.identity);
						hit.transform.gameObject.GetComponent<EnemyScript>().Enemy_Hits();
					}
				}
				StartCoroutine(WaitForFire());
			}
			else
			{
				PistolMesh.GetComponent<Animation>().Play("Reload");
				PistolMesh.GetComponent<AudioSource>().clip = reloadSnd;
				PistolMesh.GetComponent<AudioSource>().Play();
				Fire = false;
				StartCoroutine(WaitForReload());
			}
		}
	}
	
	IEnumerator WaitForFire()
	{
		// Muzzle flash shows for 0.05 s, and the next shot is allowed after 0.3 s in total.
		yield return new WaitForSeconds(0.05f);
		MuzzleFlash.SetActive(false);
		MuzzleLight.GetComponent<Light>().enabled = false;
		yield return new WaitForSeconds(0.25f);
		PistolMesh.GetComponent<Animation>().Stop("Fire");
		Fire = true;
	}
	
	IEnumerator WaitForReload()
	{
		// The magazine refills 1.5 s after the reload starts.
		yield return new WaitForSeconds(1.5f);
		ShootCount = 0;
		Fire = true;
	}
}
