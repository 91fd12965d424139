/*
 * Controls the thrown ball. Start stores its resting position and scale and works out the screen
 * borders from the main camera. Update shrinks the ball in flight and resets it once it leaves
 * those borders. SetStartPosition puts it back at rest and re-enables the aiming line, arrow head
 * and joystick collider. A hit on a target and a miss both end in that same reset.
 */
using UnityEngine;

public class CBall : MonoBehaviour
{
    public GameObject arrowPrefab;
    private GameObject arrowInstance;

    public CGamePanel gamePanel;
    public Vector3 startPosition = new Vector3();
    public Vector3 startScale = new Vector3();
    private int speed;
    public float forceMultiplayer;

    public bool isShooting;
    public bool isFly;
    public Vector3 startMouse;
    public Vector3 actualPosition;
    public Vector3 startArrowScale;
    public float lastDiffY;
    public CPlayer player;
    public Mesh[] ballMeshes;

    private float leftBorder;
    private float rightBorder;
    private float topBorder;
    private float bottomBorder;

    public CArrowJoystick arrowJoystick;
    public CJoystick joystick;

    public CArrowLine arrowLine;
    public CArrowLineShadow arrowLineShadow;

    public Transform arrowHead;

    public int ballStage;

    public CTargetInfo targetInfo;

    void Start()
    {
        startPosition = transform.position;
        startScale = transform.localScale;
        forceMultiplayer = 6.0f;
        speed = 1000;
        isShooting = false;
        isFly = false;
        ballStage = 1;
        player.renderer.enabled = false;
        gamePanel = (CGamePanel)FindObjectOfType(typeof(CGamePanel));
        player.animation.Stop();

        // The borders lie in the plane at the ball's depth from the camera: viewport x 0 and 1
        // give left and right, and viewport y 1 and 0 give top and bottom.
        float fromZDistance = (transform.position - Camera.main.transform.position).z;
        leftBorder = Camera.main.ViewportToWorldPoint(new Vector3(0, 0, fromZDistance)).x;
        rightBorder = Camera.main.ViewportToWorldPoint(new Vector3(1, 0, fromZDistance)).x;
        topBorder = Camera.main.ViewportToWorldPoint(new Vector3(0, 1, fromZDistance)).y;
        bottomBorder = Camera.main.ViewportToWorldPoint(new Vector3(0, 0, fromZDistance)).y;
    }

    /// <summary>
    /// Also shows targetInfo with the mesh for the given points, which is -1 when Update detects a
    /// miss. Velocity is zeroed so the body does not keep moving from the reset spot.
    /// </summary>
    public void SetStartPosition(int points)
    {
        targetInfo.renderer.enabled = true;
        targetInfo.SetActualMesh(points);
        targetInfo.animation.Play();
        transform.position = startPosition;
        transform.localScale = startScale;
        rigidbody.velocity = new Vector3(0,0,0);
        isFly = false;
        transform.GetComponent<MeshFilter>().mesh = ballMeshes[0];
        arrowLine.transform.GetComponent<LineRenderer>().enabled = true;
        arrowLineShadow.transform.GetComponent<LineRenderer>().enabled = true;
        arrowHead.renderer.enabled = true;
        joystick.GetComponent<BoxCollider>().enabled = true;
    }

    public void Update()
    {
        // Flight is frozen while the current profile's Pause is nonzero.
        if (GameProfile.profileManager.CurrentProfile().Pause == 0)
        {
            if (isFly)
            {
                // Shrinks x and y by 0.45 per second of frame time, so a scale of 1 drops to about
                // 0.55 after one second of flight. z is left alone.
                transform.localScale = new Vector3(transform.localScale.x - Time.deltaTime*.45f, transform.localScale.y - Time.deltaTime*.45f, transform.localScale.z);
            if (transform.position.x < leftBorder || transform.position.x > rightBorder || transform.position.y > topBorder || transform.position.y < bottomBorder)
            {
                SetStartPosition(-1);
                isShooting = false;
            }
            }
        }
    }
}
