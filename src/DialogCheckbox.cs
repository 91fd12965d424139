/*
 * A toggle whose "checkbox_off" and "checkbox_on" children show its state. A touch ending over its
 * own collider flips checboxSelected and raises OnCheckboxSelected. SetCheckboxSelected changes
 * the state and visuals without raising the event. Only touches are read, and they are ignored
 * while the base fade has events disabled.
 */
using UnityEngine;

public class DialogCheckbox : BaseGUIElement {

	public delegate void CheckboxSelectedHandler( DialogCheckbox sender );
	
	public event CheckboxSelectedHandler OnCheckboxSelected;
		
	private Transform buttonNormal;
	
	private Transform buttonDown;

	private TextMesh textMesh;

	public bool checboxSelected;
	
	private MeshRenderer[] meshRenderersTable;
	
	private BoxCollider[] boxCollidersTable;
	
	public override void Awake () {
		
		base.Awake();

		buttonNormal = transform.FindChild( "checkbox_off" );
		
		buttonDown = transform.FindChild( "checkbox_on" );
		
		textMesh = transform.FindChild( "Label" ).GetComponent<TextMesh>();
		
		// Starts with the unchecked look, whatever value checboxSelected was given in the
		// inspector.
		buttonNormal.gameObject.SetActiveRecursively( true );
		buttonDown.gameObject.SetActiveRecursively( false );

		meshRenderersTable = GetComponentsInChildren<MeshRenderer>();
		
		boxCollidersTable = GetComponentsInChildren<BoxCollider>();
		
	}
	
  	public override void Start() {
  		
  		base.Start();
  		
  	}
  	
  	public void SetCheckboxSelected( bool selected ) {
  		
  		checboxSelected = selected;
	
		// Exactly one of the two children is active after this.
		buttonNormal.gameObject.SetActiveRecursively( !checboxSelected ) ;
		
		buttonDown.gameObject.SetActiveRecursively( checboxSelected );
  		
	}

	// Process events when button is released
	private void Process_CheckboxUp() {
	
		// Flips the flag; SetCheckboxSelected then shows the new state.
		checboxSelected = !checboxSelected;
		
		SetCheckboxSelected( checboxSelected );
				
		if (OnCheckboxSelected != null) {
			OnCheckboxSelected( this );
		}

	}

	// Set text on the button
	public void SetText( string text) {

		textMesh.text = text;
	}

	public void SetTextColor( Color c ) {
		
		textMesh.renderer.material.color = c;
		
	}

	// Update is called once per frame
	public override void Update () {
		
		base.Update();
		
		if ( ! IsEventsDisabled() ) {
		
			for (var i = 0; i < Input.touchCount; i++) {
				
				Touch t = Input.GetTouch(i); 
				
				Ray ray = Camera.main.ScreenPointToRay(t.position);
				
				RaycastHit hit;
				
				bool itHit = Physics.Raycast(ray, out hit, 512.0f);
				
				bool collisionWithTheObject = false; 
				
				if( itHit && hit.transform == transform ){
					collisionWithTheObject = true;
				} 
				
				switch(t.phase) {
					
					// Began and Moved do nothing, so a touch only has to end over the checkbox,
					// wherever it started.
					case TouchPhase.Began:
							
					break;
						
					case TouchPhase.Moved:
					case TouchPhase.Stationary:
													
					break;
						
					case TouchPhase.Ended:
					case TouchPhase.Canceled:
						
						// if touch in the button - handle event
						if ( collisionWithTheObject ) {
														
							// Each touch that ends over it flips the state, so two touches ending
							// in the same frame cancel out.
							Process_CheckboxUp();
							
						}
						
						break;
				}
			}
			
		}
	}
}
