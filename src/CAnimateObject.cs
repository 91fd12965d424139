using UnityEngine;

/// <summary>
/// Base of every target: a ball of the same stage scores its points on the level it stands in,
/// and the object plays a frame animation from its mesh table.
/// </summary>
public class CAnimateObject : MonoBehaviour {

	public int pointsFromObject = 50;
	public int stage = 0;
	public int level = 1;
	public ESoundType sound;
	public bool isActive;
	public CGamePanel gamePanel;
	public Vector3 startPosition;
	public int actualFrame;
	public float frameTime;

	private Mesh[] meshTable;
	private bool loopAnimation;
	private bool isAnimating;
	private float timePerFrame;

	public virtual void Start () {
		isActive = true;
		startPosition = transform.position;
		gamePanel = (CGamePanel)FindObjectOfType(typeof(CGamePanel));
		
		// A target that names no sound plays the one of its level.
		if (level == 3) {
			sound = ESoundType.SOUND_LEVEL3_OTHERS;
		} else if (level == 2) {
			sound = ESoundType.SOUND_LEVEL2_OTHERS;
		} else {
			sound = ESoundType.SOUND_LEVEL1_OTHERS;
		}
	}

	/// <summary>
	/// Steps through the mesh table at the rate given to StartAnimation, from the first frame again
	/// when looping, otherwise stopping on the last one.
	/// </summary>
	public virtual void Update () {
		if (isAnimating) {
			frameTime += Time.deltaTime;
			if (frameTime >= timePerFrame) {
				frameTime = 0;
				actualFrame++;
				if (meshTable != null && meshTable.Length > 0) {
					if (actualFrame >= meshTable.Length) {
						if (loopAnimation) {
							actualFrame = 0;
						} else {
							actualFrame = meshTable.Length - 1;
							isAnimating = false;
						}
					}
					transform.GetComponent<MeshFilter>().mesh = meshTable[actualFrame];
				}
			}
		}
	}

	/// <summary>
	/// With resetFrame the animation starts again from the first frame of the new table.
	/// </summary>
	public void SetMeshTable( Mesh[] meshes, bool resetFrame ) {
		meshTable = meshes;
		if (resetFrame) {
			actualFrame = 0;
			frameTime = 0;
		}
	}

	public void StartAnimation( bool loop, bool reverse, int framesPerSecond ) {
		loopAnimation = loop;
		timePerFrame = 1.0f / framesPerSecond;
		isAnimating = true;
	}
}
