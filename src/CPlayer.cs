using UnityEngine;

/// <summary>
/// The kicker: the cameras show it and play its animation when the ball is kicked.
/// </summary>
public class CPlayer : MonoBehaviour {

	void Start () {
	
	}

	void Update () {
	
	}
}
