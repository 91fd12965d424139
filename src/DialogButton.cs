/*
 * A two-state button whose "button_normal" and "button_down" children are swapped in and out. Each
 * frame, touches and the left mouse button are raycast against the button's own collider.
 * Process_ButtonDown and Process_ButtonUp move between the down and up states and raise
 * OnButtonDown and OnButtonUp. OnButtonClick is raised when a press ends over the button. Input is
 * ignored while the base fade has events disabled, so a hiding button cannot be clicked.
 */
using UnityEngine;
using System.Collections.Generic;


	public class DialogButton : BaseGUIElement {

	// Button clicked event
	public delegate void ButtonOnClickHandler(DialogButton sender);
	
	public event ButtonOnClickHandler OnButtonClick;
	
	
	// Button down event
	public delegate void ButtonOnDownHandler( DialogButton sender);

	public event ButtonOnDownHandler OnButtonDown;
	

	// Button up event	
	public delegate void ButtonOnUpHandler( DialogButton sender);

	public event ButtonOnUpHandler OnButtonUp;
	

	private Transform buttonNormal;

		

	private Transform buttonDown;

		

	// Text on the button
	private TextMesh textMesh;

	// is down?
	public bool isButtonDown;

		

	// is up?
	public bool isButtonUp = true;

	// different materials states table
	public Material[] materials;
	
	// different meshes table
	public Mesh[] meshes;

	
	
	/// <summary>
	/// Keyed by fingerId, this holds only touches that began on this button, so a touch that
	/// started elsewhere never presses or releases it.
	/// </summary>
	private Dictionary<int, Touch> listOfActiveTouches = new Dictionary<int, Touch>();
	
		

	// Awake is called when script instance is being loaded.
	public override void Awake () {
		
		base.Awake();

		Transform transformText = transform.FindChild( "TextButton" );
		if ( transformText != null ) {
			textMesh = transformText.GetComponent<TextMesh>();
		}
				
	}
	
  	public override void Start() {
  		
  		buttonNormal = transform.FindChild("button_normal");
	
		buttonDown = transform.FindChild("button_down");
		
		if ( buttonDown != null ) {
			buttonDown.gameObject.SetActiveRecursively( false );
		}
		
		if ( buttonNormal != null ) {
			buttonNormal.gameObject.SetActiveRecursively( true );
		}
  		
  		// base.Start runs after button_down is deactivated. GetComponentsInChildren skips inactive
  		// objects, so the down child's renderer is left out of the list that gets tinted and
  		// faded.
  		base.Start();
  	}

	/// <summary>
	/// Resets the visuals to the normal child without touching isButtonDown or isButtonUp.
	/// </summary>
	public void PathStart() {
	
		if ( buttonNormal != null ) {
			buttonNormal.gameObject.SetActiveRecursively( true );
		}
		
		if ( buttonDown != null ) {
			buttonDown.gameObject.SetActiveRecursively( false );
		}
	}	
	
	public void SetMaterials( int index ) {
	
		// Both states get the same material, and neither child is checked for null here.
		buttonNormal.renderer.material = materials[index];

		buttonDown.renderer.material = materials[index];
		
	}
	
	public void SetMeshes( int index1, int index2 ) {
	
		// index1 selects the normal-state mesh and index2 the down-state mesh.
		buttonNormal.GetComponent<MeshFilter>().mesh = meshes[index1];

		buttonDown.GetComponent<MeshFilter>().mesh = meshes[index2];
		
	}
	
	// Process events when button is pressed
	private void Process_ButtonDown(){
		// Already down: nothing happens, so a held touch raises OnButtonDown only once.
		if(isButtonDown){

		}else{

			if (buttonNormal != null) {
				buttonNormal.gameObject.SetActiveRecursively(false);
			}

			if (buttonDown != null) {
				buttonDown.gameObject.SetActiveRecursively(true);
			}

			isButtonDown = true;
			
			isButtonUp = false;

			
			if (OnButtonDown != null) {
				OnButtonDown( this);
			}

		}

	}

	

	// Process events when button is released
	private void Process_ButtonUp(bool launchEvent){
		// Already up: no events, so a release after sliding off is silent, because sliding off
		// already called this with false.
		if(isButtonUp){

		}else{

			if (buttonNormal != null) {
				buttonNormal.gameObject.SetActiveRecursively(true);
			}

			

			if (buttonDown != null) {
				buttonDown.gameObject.SetActiveRecursively(false);
			}

			isButtonUp = true;
			
			isButtonDown = false;

			
			if (OnButtonUp != null) {
				OnButtonUp( this);
			}

			// OnButtonUp always fires before OnButtonClick.
			if (launchEvent) {
				if (OnButtonClick != null) {
					OnButtonClick( this);
				}
			}
		}
	}

	
	// Set text on the button
	public void SetText( string text) {

		textMesh.text = text;
	}

	public void SetTextColor( Color c ) {
		
		textMesh.renderer.material.color = c;
		
	}
	
	public void OnMouseOver() {

			if (buttonNormal != null) {
				buttonNormal.gameObject.SetActiveRecursively(false);
			}

			if (buttonDown != null) {
				buttonDown.gameObject.SetActiveRecursively(true);
			}

			
			// Hover swaps the visuals and clears isButtonUp but leaves isButtonDown as it is, so a
			// later press still raises OnButtonDown.
			isButtonUp = false;

	}


	public void OnMouseExit() {

			if (buttonNormal != null) {
				buttonNormal.gameObject.SetActiveRecursively(true);
			}

			if (buttonDown != null) {
				buttonDown.gameObject.SetActiveRecursively(false);
			}

			
			isButtonUp = true;

	}

	// Update is called once per frame
	public override void Update () {
		
		base.Update();
		
		if ( ! IsEventsDisabled() ) {
		
			// Each touch that began on the button is handled alone; a finger sliding off releases
			// the button without a click, and lifting over it clicks.
			for (var i = 0; i < Input.touchCount; i++) {
				
				Touch t = Input.GetTouch(i); 
				
				// A touch that neither begins now nor is tracked is skipped before the raycast.
				if ( t.phase != TouchPhase.Began && ! listOfActiveTouches.ContainsKey( t.fingerId ) ) {
					continue;
				}
				
				Ray ray = Camera.main.ScreenPointToRay(t.position);
				
				RaycastHit hit;
				
				// Only the first collider within 512 units counts, so another collider in front of
				// the button blocks it.
				bool itHit = Physics.Raycast(ray, out hit, 512.0f);
				
				bool collisionWithTheObject = false; 
				
				if( itHit && hit.transform == transform ){
					collisionWithTheObject = true;
				} 
				
				switch(t.phase) {
					
					case TouchPhase.Began:
						
						if ( collisionWithTheObject ) {
							listOfActiveTouches[t.fingerId] = t;
							Process_ButtonDown();
						}
							
					break;
						
					case TouchPhase.Moved:
					case TouchPhase.Stationary:
					
						if ( collisionWithTheObject ) {
							Process_ButtonDown();
						} else {
							Process_ButtonUp( false );
						}
													
					break;
						
					case TouchPhase.Ended:
					case TouchPhase.Canceled:
						
						// if touch in the button - handle event
						if ( collisionWithTheObject ) {
														
							Process_ButtonUp( true );
							
						} else {
														
							Process_ButtonUp( false );
							
						}
						
						// The entry is removed whatever the result, so a later touch with the same
						// fingerId starts fresh.
						listOfActiveTouches.Remove(t.fingerId);
						break;
				}
			}
						
			Vector3 pos = Input.mousePosition;
				
			Ray ray02 = Camera.main.ScreenPointToRay( pos );
				
			RaycastHit hit02;
			bool itHit02 =  Physics.Raycast(ray02, out hit02, 512.0f );
			
			bool collisionWithTheObject02 = false; 
			
			if( itHit02 &&  hit02.transform == transform ){
				collisionWithTheObject02 = true;
			} 
			
			// Stationary stands for no mouse activity and is skipped below. A press maps to Began,
			// a release to Ended and a held button to Moved. Unlike touches, nothing records where
			// the mouse press began.
			TouchPhase phase = TouchPhase.Stationary;
			
			if ( Input.GetMouseButtonDown(0) ) {
				// Mouse button down
				phase = TouchPhase.Began;
			
			} else if ( Input.GetMouseButtonUp(0) ) {
				// Mouse button up
				phase = TouchPhase.Ended;
			} else if ( Input.GetMouseButton(0) ) {
				phase = TouchPhase.Moved;
			}	
			
			if ( phase != TouchPhase.Stationary ) {
			switch( phase ) {
				case TouchPhase.Began:
						
						if ( collisionWithTheObject02 ) {
							Process_ButtonDown();
						}
							
					break;
						
					case TouchPhase.Moved:
					case TouchPhase.Stationary:
					
						if ( collisionWithTheObject02 ) {
							Process_ButtonDown();
						} else {
							Process_ButtonUp( false );
						}
													
					break;
						
					case TouchPhase.Ended:
					case TouchPhase.Canceled:
						
						// if touch in the button - handle event
						if ( collisionWithTheObject02 ) {
							
							Process_ButtonUp( true );
							
						} else {
														
							Process_ButtonUp( false );
							
						}
						
						break;
			}
			}
		}		
	}
}
