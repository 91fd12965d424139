/*
 * Empty component; the arrow aiming camera reaches its LineRenderer through it.
 */
using UnityEngine;

public class CArrowLineShadow : MonoBehaviour {

	void Start () {
	
	}

	void Update () {
	
	}
}
