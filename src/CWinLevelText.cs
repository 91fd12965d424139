using UnityEngine;

public class CWinLevelText : MonoBehaviour {

	public Mesh[] levels;
	
	// Use this for initialization
	void Start () {
		
	}
	
		
	// Update is called once per frame
	void Update () {
		
		// Runs every frame; Level is 1-based, so level 1 shows levels[0] and levels needs one
		// entry per level.
		transform.GetComponent<MeshFilter>().mesh = levels[ GameProfile.profileManager.CurrentProfile().Level-1 ];
		
	}
}
