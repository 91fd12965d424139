/*
 * Fits the game camera to the exact screen height in Awake and moves the game panel for some
 * heights. On Android, pressing Escape loads the menu_main scene.
 */
using UnityEngine;

public class ResolutionManagerGame : MonoBehaviour 
{
    public Camera mainCamera;
		public CGamePanel gamePanel;

		private void Awake()
		{
				// Heights not listed keep the camera's existing size. 320 and 640 share one
				// setting, as do 413 and 480.
				switch (Screen.height)
				{
				case 320:
				case 640:
						mainCamera.orthographicSize = 2.745f;
						gamePanel.transform.position = new Vector3(-0.26f,-0.1f,-8.0f);
						break; 
				case 413:
				case 480:
						mainCamera.orthographicSize = 2.715f;
						break; 
				case 600:
						mainCamera.orthographicSize = 2.645f;
						break; 
				case 768:
						mainCamera.orthographicSize = 3.33f;
						gamePanel.transform.position = new Vector3(-0.045f,-0.71f,-8.0f);
						break;
				case 547:
						mainCamera.orthographicSize = 2.715f;
						break; 
				}
		}
		void Update () 
		{
				if (Application.platform == RuntimePlatform.Android && Input.GetKey(KeyCode.Escape))
				{
						Application.LoadLevel("menu_main");
						return;
				}
		}
}
