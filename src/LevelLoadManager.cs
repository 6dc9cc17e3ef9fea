using UnityEngine;

public class LevelLoadManager : MonoBehaviour {

	public GameDataManager gamedatamanager;
	public Camera backgroundCamera;
	public Transform levelList;
	// Distance between two levels in the list.
	public float spacing;

	// Switches the 3D background behind the shipyard on or off.
	public void Background3DRender (bool render) {
		backgroundCamera.enabled = render;
	}

	// Makes the level current and slides the list so that it sits in the centre.
	public void CentreLevel (int level) {
		gamedatamanager.currentLevel = level;
		levelList.localPosition = new Vector3(-level * spacing, levelList.localPosition.y, levelList.localPosition.z);
	}
}
