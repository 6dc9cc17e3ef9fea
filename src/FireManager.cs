using UnityEngine;

public class FireManager : MonoBehaviour {


	public ParticleEmitter smokeEmitter;
		
	void FixedUpdate () {
		if (!GameDataManager.HUDActive)
		{
			smokeEmitter.emit = false;
		}
		// Positions below 999.9 count as under the surface, so emission is switched off there.
		if (transform.position.y < 999.9f)
		{
			if (smokeEmitter.emit)
			{
				smokeEmitter.emit = false;
				return; //clear the emitter if we are below the surface.
			}
		}
	}
}
