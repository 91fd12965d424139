/*
 * Sets the map camera's orthographic size and position for screen heights 320 and 640 in Awake;
 * Update does nothing.
 */
using UnityEngine;

public class ResolutionManagerMap : MonoBehaviour 
{
	public Camera mainCamera;

	private void Awake()
	{
		switch (Screen.height)
		{
		case 320:
			mainCamera.orthographicSize = 3.4f;
			mainCamera.transform.localPosition = new Vector3(0,0,-15f);
			break; 
		case 640:
			mainCamera.orthographicSize = 3.2f;
			mainCamera.transform.localPosition = new Vector3(0,-0.65f,-15);
			break; 
		// These heights, like unlisted ones, leave the camera unchanged.
		case 413:
		case 480:
			break; 
		case 600:
			break; 
		case 768:
			break;
		}
	}
	void Update () 
	{
	
	}
}
