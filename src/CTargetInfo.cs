/*
 * Picks one of infoMeshes by a point value and plays the object's default animation.
 */
using UnityEngine;

public class CTargetInfo : MonoBehaviour {
	
	public Mesh[] infoMeshes;
	
	// Use this for initialization
	void Start () {
		
	}
	
	public void SetActualMesh( int points ) {
		
		// 0 uses index 1, 1–50 index 4, 51–100 index 2, above 100 index 3 and negatives index 0,
		// so infoMeshes needs five entries.
		if ( points == 0 ) {
			
			transform.GetComponent<MeshFilter>().mesh = infoMeshes[1];
			
		}  else if ( points > 0 && points <= 50 ) {
		
			transform.GetComponent<MeshFilter>().mesh = infoMeshes[4];

		}  else if ( points > 50 && points <= 100 ) {
		
			transform.GetComponent<MeshFilter>().mesh = infoMeshes[2];

		} else if ( points > 100 ) {
			
			transform.GetComponent<MeshFilter>().mesh = infoMeshes[3];

		} else {
		
		 	transform.GetComponent<MeshFilter>().mesh = infoMeshes[0];

		}
		
		animation.Play();
		
	}
	
		
	// Update is called once per frame
	void Update () {
	
	}
}
