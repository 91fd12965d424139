/*
 * Sets the attached line's width to taper from 0.5 at its start to 0.25 at its end.
 */
using UnityEngine;

public class CArrowLine : MonoBehaviour {

	void Start () {
		transform.GetComponent<LineRenderer>().SetWidth(0.5F, 0.25F);
	}

	void Update () {
	
	}
}
