/*
 * StartAnimation sets the number and starts a rise while the child text fades out; afterwards the
 * object returns to its start.
 */
using UnityEngine;

public class CPoints : MonoBehaviour {

	private bool animationStart;
	private float visibleWeight;
	private Vector3 startPosition;
	
	void Start () {
		animationStart = false;
		visibleWeight = 1.0F;
		startPosition = transform.localPosition;
	}

	void Update () {
		if (animationStart ==true) {
			transform.localPosition += new Vector3(0,0.01f,0);
			// Fades at 0.8 per second, so a full fade takes 1.25 seconds; the rise is 0.01 per
			// frame.
			visibleWeight -= Time.deltaTime * 0.8f;

			if(visibleWeight <= 0)
			{
				animationStart = false;
				// After this reset the alpha written below is 1, so the text reappears fully
				// opaque at its start.
				visibleWeight = 1.0F;
				transform.localPosition = startPosition;
			}

			visibleWeight = Mathf.Clamp01(visibleWeight);
			
			Color newAlpha = transform.FindChild("PointsTextGreen").renderer.material.color;
			newAlpha.a = visibleWeight;
			transform.FindChild("PointsTextGreen").renderer.material.color = newAlpha;
		}
	}

	public void StartAnimation(int points)
	{
		animationStart = true;
		transform.FindChild ("PointsTextGreen").GetComponent<TextMesh> ().text = "" + points;
	}
}
