/*
 * Shows one row of a rating list: a name, a score and a rank number in child TextMeshes, plus a
 * background plate and circle. The child references are looked up in Start, so SetUser and
 * SetVisible work only once Start has run.
 */
using UnityEngine;

public class CRatingUser : MonoBehaviour {

	private TextMesh textName;
	
	private TextMesh textScore;
	
	private TextMesh textNumber;
	
	private MeshRenderer plate;
	
	private MeshRenderer circle;
	
	// Use this for initialization
	void Start () {
	
		textName = transform.FindChild("TextName").GetComponent<TextMesh>();
	
		textScore = transform.FindChild("TextPoints").GetComponent<TextMesh>();
		
		textNumber = transform.FindChild("Number").FindChild("TextButton").GetComponent<TextMesh>();
		
		plate = transform.FindChild("NameField").GetComponent<MeshRenderer>();
		
		circle = transform.FindChild("Number").FindChild("NumberBg").GetComponent<MeshRenderer>();
		
	}
	
	public void SetUser( string name, int score, int number ) {
		
		textName.text = name;
		
		// Prefixing string.Empty turns the int into its decimal text.
		textScore.text = string.Empty + score;
		
		textNumber.text= string.Empty + number;
		
	}
	
	public void SetVisible( bool vis ) {
		
		textName.renderer.enabled = vis;
		
		textScore.renderer.enabled = vis;
		
		textNumber.renderer.enabled = vis;
		
		
		plate.renderer.enabled = vis;
		
		circle.renderer.enabled = vis;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
