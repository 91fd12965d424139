/*
 * Drives a drag-to-aim kick. Each unpaused frame it shows only the level objects matching the
 * profile's level. A click whose raycast hits a joystick starts aiming: horizontal mouse motion
 * turns the arrow, and the pointer's distance from the joystick picks a power stage. Releasing the
 * button launches the ball. Update does nothing while the profile's Pause equals 1.
 */
using UnityEngine;

public class CGameCamera : MonoBehaviour {

	private RaycastHit hit;
	private Vector3 startPosition;
	private Vector3 actualPosition;
	private bool startMove;
	public CArrowJoystick arrowJoystick;
	public CBall ball;
	public CPlayer player;
	public CCircle[] circles;
	public CAnimateObject[] garbevexTable;
	public int activeLevel;
	public CJoystick joystick;
	public CJoystick joystickMain;

	void Start () {
		activeLevel = GameProfile.profileManager.CurrentProfile ().Level;
		Debug.LogError("Active: " + activeLevel);
		// Clears pause so Update runs at all; a Pause of 1 would freeze every step below.
		GameProfile.profileManager.CurrentProfile().SetPause(0);
		hit = new RaycastHit ();
		startMove = false;
		circles[0].renderer.enabled = true;
		circles[1].renderer.enabled = true;
		circles[2].renderer.enabled = false;

        //sounds manager
        SoundManager.StopAll();
        SoundManager.PlayMusic(EMusicTrack.MUSIC_MENU);
	}

	void Update () {
        if (GameProfile.profileManager.CurrentProfile().Pause != 1) 
        {
		    // Renderer and collider are switched together, so objects of other levels are neither
		    // drawn nor hit by physics.
		    for (int i=0; i<garbevexTable.Length; i++)
            {
                if (garbevexTable[i].level == activeLevel)
                {
                    garbevexTable[i].renderer.enabled = true;
                    garbevexTable[i].transform.GetComponent<BoxCollider>().enabled = true;
                }
                else 
                {
                    garbevexTable[i].renderer.enabled = false;
                    garbevexTable[i].transform.GetComponent<BoxCollider>().enabled = false;
                }
            }

        if (Input.GetMouseButtonDown(0))
		{
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			if (Physics.Raycast(ray, out hit,100))
			{
		        joystick = hit.transform.gameObject.GetComponent(typeof(CJoystick)) as CJoystick;

				if(joystick!= null)
				{
					startMove = true;
					startPosition = new Vector3(joystick.transform.position.x,joystick.transform.position.y,0);
					actualPosition = new Vector3(joystick.transform.position.x,joystick.transform.position.y,0);
					Debug.Log("JOYSTICK");
				}
			}
		}

		if(startMove)
		{
			if (Input.GetAxis ("Mouse Y") != 0 || Input.GetAxis ("Mouse X") != 0  ) {
				actualPosition += new Vector3(Input.GetAxis ("Mouse X"),Input.GetAxis("Mouse Y"),0);
			}

			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			Debug.Log("Pos: " + startPosition + " " + ray.GetPoint(10));
			// Pointer point is taken 10 units along the camera ray and, like startPosition,
			// flattened to z 0; e.g. joystick at (0,0) and point at (0.2,0.1) give about 0.22.
			float distance = Vector3.Distance(startPosition,new Vector3(ray.GetPoint(10).x,ray.GetPoint(10).y,0));
			if(distance < 0.4f && distance>0)
			{
				// Stretches the arrow with the drag: distance 0.2 gives a y-scale of 1.1; at 0 or
				// from 0.4 up the last scale is kept.
				arrowJoystick.transform.localScale = new Vector3(1,(distance + 0.9f),1);
			}
			Debug.Log("Distance: " + distance);
			arrowJoystick.transform.FindChild("ArrowJoystickChild").renderer.enabled = false;

			
			arrowJoystick.transform.Rotate(0.0f,0.0f,Input.GetAxis ("Mouse X") * Time.deltaTime * 1000);
			Debug.Log("Distance: " + distance);
			// Above 0.3 and below 0.4 is stage 2 with three circles, above 0.15 and below 0.3
			// stage 1 with two, anything else stage 0 with one; e.g. 0.22 gives stage 1.
			if(distance > 0.3f && distance< 0.4f)
			{
				ball.ballStage = 2;
				circles[0].renderer.enabled = true;
				circles[1].renderer.enabled = true;
				circles[2].renderer.enabled = true;

			}
			else if(distance > 0.15f && distance< 0.3f)
			{
				ball.ballStage = 1;
				circles[0].renderer.enabled = true;
				circles[1].renderer.enabled = true;
				circles[2].renderer.enabled = false;
			}
			else
			{
				ball.ballStage = 0;
				circles[0].renderer.enabled = true;
				circles[1].renderer.enabled = false;
				circles[2].renderer.enabled = false;
			}

			// rotation.z is the quaternion's z component, not degrees; once it leaves the band the
			// arrow is snapped to -65 or 50 degrees about z, limiting how far it turns.
			if (arrowJoystick.transform.rotation.z > -0.65 && arrowJoystick.transform.rotation.z < 0.5 ) {
				arrowJoystick.transform.FindChild("ArrowJoystickChild").renderer.enabled = true;
			} else if (arrowJoystick.transform.rotation.z <= -0.65) {
				
				arrowJoystick.transform.rotation = Quaternion.Euler(0.0f,0.0f, -65.0f);
				arrowJoystick.transform.FindChild("ArrowJoystickChild").renderer.enabled = true;
			} 
			else if (arrowJoystick.transform.rotation.z >= 0.5f) {
				
				arrowJoystick.transform.rotation = Quaternion.Euler(0.0f,0.0f, 50.0f);
				arrowJoystick.transform.FindChild("ArrowJoystickChild").renderer.enabled = true;
			}

				

			// Release is only noticed while aiming, since this check sits inside the startMove
			// block.
			if(Input.GetMouseButtonUp(0))
			{
				if(startMove == true)
				{
					if(arrowJoystick!= null)
					{
						startMove = false;
						player.renderer.enabled = true;
						player.animation.Play();
						// The push follows the arrow's up direction at a fixed multiplier; drag
						// distance only changes ballStage here.
						ball.rigidbody.AddForce(arrowJoystick.transform.up * ball.forceMultiplayer);
						ball.transform.GetComponent<MeshFilter>().mesh = ball.ballMeshes[1];
						ball.gamePanel.DeleteLife();
						ball.isFly = true;
						arrowJoystick.renderer.enabled = false;
						arrowJoystick.transform.FindChild("ArrowJoystickChild").renderer.enabled = false;

					}
				}

			}

		}
        }
	}
}
