/*
 * Returns this object to the pool once timer seconds pass, or at once when the HUD is off.
 */
using UnityEngine;

public class DestroyTimer : MonoBehaviour {

	public float timer;
	private float countdown;

	void Start () {
		countdown = timer;
	}
	void FixedUpdate () {
		if (!GameDataManager.HUDActive)
		{
			countdown =-1;
		}
		if (countdown > 0){
			countdown -= Time.deltaTime;
		} else {
			ObjectPoolManager.DestroyPooled(gameObject);
		}
	}
}
