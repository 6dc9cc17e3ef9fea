/*
 * After a delay, spawns one pooled PlumeVerticle at this object's x and z, at a fixed height.
 */
using UnityEngine;
using System.Collections;

public class CreateOnDelay : MonoBehaviour {

	public GameObject PlumeVerticle;
	public float pausetime;
	public bool randomtimer;
	
	void Start () {
		if (randomtimer)
		{
			// Random.value lies in 0 to 1, so the delay falls between 0.3 and 1.3 seconds.
			pausetime = Random.value + 0.3f;
		}
		StartCoroutine(WaitAndCreate(pausetime));
	}
		
	private IEnumerator WaitAndCreate(float waitTime) {
    	yield return new WaitForSeconds(waitTime);
		ObjectPoolManager.CreatePooled(PlumeVerticle, new Vector3(transform.position.x,999.45f,transform.position.z), Quaternion.Euler(0,45,0));
	}
}
