using UnityEngine;

	/// <summary>
	/// Horizontal slider whose thumb follows a touch and reports a value from 0 to 1 when the touch
	/// ends.
	/// </summary>
	public class DialogSlider : BaseGUIElement {
	// Value changed event
	public delegate void SliderChangeValueHandler( DialogSlider slider, float val );

	/// <summary>
	/// A public delegate field, not an event, so assigning to it replaces any existing handler.
	/// </summary>
	public SliderChangeValueHandler OnSliderChangeValue;

	private Transform sliderThumb;
	
	
	// Awake is called when script instance is being loaded.
	public override void Awake () {
		
		base.Awake();

		sliderThumb = transform.FindChild("slider_thumb");

	}

	public override void Start() {
		base.Start();
	}

	// Process events when slider is pressed	
	private void Process_SliderDown() {
		
	}

	// Process events when slider is released
	private void Process_SliderUp( bool launchEvent) {
		
		if ( launchEvent ) {
			
			BoxCollider c = (BoxCollider)collider;
			
			// Maps the thumb's local x from -size/2..size/2 to 0..size, then scaling by 1.03 undoes
			// the 0.97087383 factor in SetValue.
			Vector3 localPos = (sliderThumb.localPosition + c.size * 0.50f) * 1.03f;
					
			// E.g. a collider 2 units wide with the thumb at 0 gives (0+1)*1.03/2 = 0.515.
			float val = Mathf.Clamp01( localPos.x / c.size.x );
			
			if (launchEvent) {
				if (OnSliderChangeValue != null) {
					OnSliderChangeValue( this, val);
				}
			}
		}
	}

	public void SetValue( float val ) {
		
		BoxCollider c = (BoxCollider)collider;
		
		// coefficient take into account box collider position (HAX!!!!)
		val *= 0.97087383f;
		
		Vector3 pos = sliderThumb.localPosition;
					
		// Value 1 gives x = size*0.971 - size/2, just short of the right edge.
		pos.x = c.size.x * val - c.size.x  * 0.5f;
				
		sliderThumb.localPosition = pos;

	}

	// Update is called once per frame
	public override void Update () {
		
		base.Update();
		
		if ( ! IsEventsDisabled() ) {
			
			for (var i = 0; i < Input.touchCount; i++) {
				
				Touch t = Input.GetTouch(i); 
				
				Ray ray = Camera.main.ScreenPointToRay( t.position );
				
				RaycastHit hit;
				
				bool itHit = Physics.Raycast(ray, out hit, 512.0f);
				
				bool collisionWithTheObject = false; 
				
				if( itHit && hit.transform == transform ){
					collisionWithTheObject = true;
				} 		
				
				switch(t.phase) {
					
					case TouchPhase.Began:
						
						if ( collisionWithTheObject ) {
							Process_SliderDown();
						}
							
					break;
						
					case TouchPhase.Moved:
					case TouchPhase.Stationary:
						
					{

						Vector3 localPos = sliderThumb.localPosition;

						// hit is only meaningful when the raycast hit something; the thumb moves
						// only when that hit is this slider.
						if (hit.transform) {
							Vector3 lPos = hit.transform.InverseTransformPoint(hit.point);

							localPos.x = (lPos.x);

							if (collisionWithTheObject) {
								sliderThumb.localPosition = localPos;
							}
						}
					}
					
					if ( collisionWithTheObject ) {
							Process_SliderDown();
						} else {
							Process_SliderUp( false );
						}
													
					break;
						
					case TouchPhase.Ended:
					case TouchPhase.Canceled:
						
						if ( collisionWithTheObject ) {
							Process_SliderUp( true );
						} else {
							Process_SliderUp( false );
						}
						
						break;
				}
			}
			
		}
		
	}
}
