/*
 * Returns this object to the pool whenever a physics step finds the HUD inactive.
 */
using UnityEngine;

public class DestroyonHUDoff : MonoBehaviour {
	
	void FixedUpdate () {
		if (!GameDataManager.HUDActive)
		{
			ObjectPoolManager.DestroyPooled(gameObject);
		}
	}
}
