using UnityEngine;

public class Windmeter : MonoBehaviour {
	public bool xrotation;
	public bool yrotation;
	public UIButton windmeter;
	public static bool windmeterenabled;

	public static float winddirection;
	public static Color windcolor;
// Use this for initialization
	public void Start () {
		// Visibility follows the static flag as it stands when Start runs.
		gameObject.SetActive(Windmeter.windmeterenabled);
		}
	// Update is called once per frame
	void Update () {
		if (GameDataManager.HUDActive == true)
		{
		if (yrotation) {
			float pitch = ManualCameraZoom.y;
			// Pitch below 10 degrees is raised to 10.
			if (pitch < 10f){pitch = 10f;}
			this.transform.rotation = Quaternion.Euler (-pitch,0f,0f);
			}
		if (xrotation)
		{
		windmeter.Color = windcolor;
		// Yaw is -90 minus camera yaw minus winddirection, e.g. 30 and 45 give -165.
		this.transform.localRotation = Quaternion.Euler (0f,-90-ManualCameraZoom.x-winddirection,0f);
		}
		}

	}
}
