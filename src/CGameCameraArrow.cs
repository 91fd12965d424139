/*
 * Handles aiming with a stretchable line arrow and kicking the ball. While the button is held, the
 * point 10 units along the camera ray sets the arrow end: between 0.8 and 1.7 from the ball's
 * start it follows the pointer, otherwise it is pulled onto that ring in the same direction, and
 * the distance picks a power stage. Holding over a joystick arms the kick, and release fires it.
 * Everything waits while the profile's Pause is 1.
 */
using UnityEngine;

public class CGameCameraArrow : MonoBehaviour {

	public CArrowLine arrowLine;
	public CArrowLineShadow arrowLineShadow;
	public Transform arrowHead;
	public CBall ball;
	public CPlayer player;
	public CCircle[] circles;
	public CAnimateObject[] garbevexTable;
	public int activeLevel;
	private bool startMove;
	private RaycastHit hit;
    private CJoystick joystick;

    public void Start()
    {
		Resources.UnloadUnusedAssets ();

		activeLevel = GameProfile.profileManager.CurrentProfile ().Level;
		hit = new RaycastHit ();
        startMove = false;
		circles [0].renderer.enabled = true;
		circles [1].renderer.enabled = true;
		circles [2].renderer.enabled = false;

		// On level 1 a wait dialog is created hidden and pushed to the dialog manager, and the
		// game is paused so Update ignores input.
		if (activeLevel == 1) 
		{
			DialogWait dialog = (DialogWait) GameObject.Instantiate (Resources.Load("DialogWait",typeof(DialogWait)));
			dialog.Hide();
			InGameDialogsManager.Instance().PushDialog(dialog);
			GameProfile.profileManager.CurrentProfile().SetPause(1);
		}

		else 
		{
			GameProfile.profileManager.CurrentProfile().SetPause(0);
		}

        //sounds manager
        SoundManager.StopAll();
        SoundManager.PlayMusic(EMusicTrack.MUSIC_STORY);
        CSoundsList.Instance().PlayEvent(ESoundType.SOUND_GAME_START);
    }

    /// <summary>
    /// The result's sign tells on which side of fwd the target lies relative to up; it is zero when
    /// fwd and targetDir are parallel.
    /// </summary>
    public float AngleDir(Vector3 fwd, Vector3 targetDir, Vector3 up)
    {
		Vector3 perp = Vector3.Cross(fwd, targetDir);
		float dir = Vector3.Dot(perp, up);

		return dir;
    }
    /// <summary>
    /// Measures from the ball's current position. Point straight above the ball: difference (0,-1),
    /// atan2 gives -90, result 0; straight below gives -180. Callers rotate by the negated value.
    /// </summary>
    public float GetTargetAngle(Vector3 position)
    {
		float angle = Mathf.Atan2(ball.transform.position.y - position.y, ball.transform.position.x - position.x)*Mathf.Rad2Deg;
		Debug.Log ("Angle2: " + (angle + 90));
        return  -(angle+90);
    }
    /// <summary>
    /// Angle is in degrees counterclockwise from +x, and z is forced to 0; e.g. origin (0,0),
    /// distance 1.7, angle 90 gives about (0,1.7).
    /// </summary>
    public Vector3 PolarOffset(Vector3 origin, float distance, float angle)
    {
		float posX = origin.x + distance * Mathf.Cos(angle * Mathf.Deg2Rad);
		float posY = origin.y + distance * Mathf.Sin(angle * Mathf.Deg2Rad);
		return new Vector3(posX, posY, 0);
    }

    public void Update()
    {
        if (GameProfile.profileManager.CurrentProfile().Pause != 1) 
        {
		Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		if (Input.GetMouseButton (0)) 
        {
			// Aiming only updates while the pointer is more than 0.3 above the ball's start and
			// right of x -4.2; elsewhere the arrow keeps its last pose.
			if (ray.GetPoint (10).y > ball.startPosition.y + 0.3f) 
            {
				if (ray.GetPoint (10).x > -4.2f) 
                {
                    float distance = Vector3.Distance(new Vector3(ball.startPosition.x, ball.startPosition.y, 0), new Vector3(ray.GetPoint(10).x, ray.GetPoint(10).y, 0));
                    if (distance > 0.8f && distance < 1.7f)
                    {
						arrowLine.transform.GetComponent<LineRenderer>().SetPosition(1, new Vector3(ray.GetPoint(10).x, ray.GetPoint(10).y,-7.8f));
                        // The shadow end sits 0.7 below the line end and at z -7, the line at z
                        // -7.8 and the head at z -8.
                        arrowLineShadow.transform.GetComponent<LineRenderer>().SetPosition(1, new Vector3(ray.GetPoint(10).x, ray.GetPoint(10).y-0.7f, -7f));

                        arrowHead.transform.position = new Vector3(ray.GetPoint(10).x, ray.GetPoint(10).y, -8);
                        float angle = GetTargetAngle(arrowHead.transform.position);
						Debug.Log ("Angle: " + angle);
                        arrowHead.transform.rotation = Quaternion.Euler(0.0f, 0.0f, -angle);

						// Above 1.4 is stage 2 with three circles, above 1.1 stage 1 with two,
						// otherwise stage 0 with one; e.g. 1.25 gives stage 1.
						if(distance>1.4f && distance<1.7f)
						{
							ball.ballStage = 2;
							circles[0].renderer.enabled = true;
							circles[1].renderer.enabled = true;
							circles[2].renderer.enabled = true;
						}
						else if(distance>1.1f && distance<1.4f)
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
                    }
                    else 
                    {
                        Vector3 pos = new Vector3(ray.GetPoint(10).x, ray.GetPoint(10).y, -8);
                        // GetTargetAngle returns -(a+90), so this equals a+180, the direction from
                        // ball toward pointer; a pointer straight above gives a = -90 and an angle
                        // of 90.
                        float angle = 90 - GetTargetAngle(pos);

                        Vector3 arrowEnd = new Vector3(0,0,0);

                        // A pointer 2.5 away straight above puts the arrow end 1.7 above the
                        // start.
                        if (distance > 1.7f)
                        {
							arrowEnd = PolarOffset(new Vector3(ball.startPosition.x, ball.startPosition.y, 0), 1.7f, angle);
                        }
                        else if (distance < 0.8f)
                        {
							arrowEnd = PolarOffset(new Vector3(ball.startPosition.x, ball.startPosition.y, 0), 0.8f, angle);
                        }

						arrowLine.transform.GetComponent<LineRenderer>().SetPosition(1, new Vector3(arrowEnd.x, arrowEnd.y,-7.8f));
                        arrowLineShadow.transform.GetComponent<LineRenderer>().SetPosition(1, new Vector3(arrowEnd.x, arrowEnd.y -0.7f, -7));
                        arrowHead.transform.position = new Vector3(arrowEnd.x, arrowEnd.y, -8);
                        float angle2 = GetTargetAngle(arrowHead.transform.position);
                        arrowHead.transform.rotation = Quaternion.Euler(0.0f, 0.0f, -angle2);
                    }
				}
			}
		}

        if (Input.GetMouseButton (0))
        {
			// Holding over any object with a CJoystick within 100 units arms the kick and keeps
			// that joystick for the release.
			if (Physics.Raycast (ray, out hit, 100)) 
			{
				CJoystick hitJoystick = hit.transform.gameObject.GetComponent (typeof(CJoystick)) as CJoystick;
				if (hitJoystick != null) 
				{
					joystick = hitJoystick;
					startMove = true;
				}
			}
		}

		if (Input.GetMouseButtonUp (0)) 
		{
			if (startMove == true) 
			{
				startMove = false;
				// Turning off the joystick's collider stops later raycasts from arming another
				// kick through it.
				joystick.GetComponent<BoxCollider>().enabled = false;
				player.renderer.enabled = true;
				player.animation.Play ();



                CSoundsList.Instance().PlayEvent(ESoundType.SOUND_BALL_KICK);
				// The direction from start to arrow head is normalised, so the impulse does not
				// grow with arrow length; distance only sets ballStage.
				Vector3 direct = new Vector3( arrowHead.transform.position.x, arrowHead.transform.position.y,0) - new Vector3(ball.startPosition.x, ball.startPosition.y, 0);
				ball.rigidbody.AddForce (direct.normalized * ball.forceMultiplayer, ForceMode.Impulse);
				ball.transform.GetComponent<MeshFilter> ().mesh = ball.ballMeshes [1];
				ball.gamePanel.DeleteLife ();
				ball.isFly = true;
				arrowLine.transform.GetComponent<LineRenderer>().enabled = false;
				arrowLineShadow.transform.GetComponent<LineRenderer>().enabled = false;
				arrowHead.renderer.enabled = false;
			}
		}
        }
    }
}
