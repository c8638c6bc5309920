using UnityEngine;

/// <summary>
/// An enemy that the pistol kills. FPS_Script calls Enemy_Hits on the "Enemy" it hits; the first hit
/// counts the kill for LevelPassedScript, later hits add nothing.
/// </summary>
public class EnemyScript : MonoBehaviour {

	bool Dead;

	public void Enemy_Hits ()
	{
		if(Dead == false)
		{
			Dead = true;
			gameObject.GetComponent<Animator> ().SetBool ("Dead", true);
			FPS_Script.DeadEnemy ++;
		}
	}
}
