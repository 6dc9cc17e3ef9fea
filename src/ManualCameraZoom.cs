using UnityEngine;

public class ManualCameraZoom : MonoBehaviour {

	// Yaw and pitch of the camera, in degrees.
	public static float x;
	public static float y;
	// Degrees turned per unit of mouse movement.
	public float speed;

	void Update () {
		if (Input.GetMouseButton(0))
		{
			x += Input.GetAxis("Mouse X") * speed;
			y -= Input.GetAxis("Mouse Y") * speed;
		}
		transform.rotation = Quaternion.Euler(y, x, 0f);
	}
}
