/*
 * Empty component whose renderer the aiming cameras switch on and off per power stage.
 */
using UnityEngine;

public class CCircle : MonoBehaviour {

	void Start () {

	}

	void Update () {
	
	}
}
