/*
 * Fades a GUI element and its child mesh renderers in and out by writing visibleWeight into the
 * material alpha. Show and Hide only set flags. Each Update then moves visibleWeight by 2 per
 * second, so a full fade lasts half a second. When the fade ends, input is turned back on or the
 * object is deactivated. Subclasses call the base Awake, Start and Update, and check
 * IsEventsDisabled before they handle input.
 */
using UnityEngine;

public class BaseGUIElement : MonoBehaviour {
	
	private bool isAnimating;
	
	private bool isShow;
				public float visibleWeight;
				private bool isAnimatingUp;
				
				public Color color = Color.white;
	
				private bool disableEvents;
						
				public Color colorToSetup = Color.white;
	
				MeshRenderer[] meshRenderers;
	
				BaseGUIElement[] elements;
				
				BoxCollider[] colliders;
			
				public virtual void Show() {
					isAnimating = true;
					isAnimatingUp = true;
					isShow = true;
					disableEvents = false;
				
					if(gameObject != null) {
						gameObject.SetActiveRecursively(true);
					}		
				}
				
				public void Hide() {
					isAnimating = true;
					isAnimatingUp = false;
					isShow = false;
					// Input is cut off as soon as the fade-out starts, while Show turns it back on
					// at once.
					SetEventsDisabled( true );
				}
				
				public bool IsEventsDisabled() {
					return disableEvents;
				}
				
				public bool IsShow() {
					return isShow;
				}
				
				private void SetEventsDisabled( bool disabled ) {
					disableEvents = disabled;
				}
				
  public virtual void Awake () {
	isAnimating = false;
	
	meshRenderers = GetComponentsInChildren<MeshRenderer>();
	
	elements = GetComponentsInChildren<BaseGUIElement>();
	
	colliders = GetComponentsInChildren<BoxCollider>();
	
	if( gameObject != null ) {
		gameObject.SetActiveRecursively( true );
	}
  }
  
  public virtual void Start() {
  	
  	// Only the RGB of colorToSetup is copied into each material, so the alpha is kept.
  	// colorToSetup is read nowhere else, so SetColor changes the tint only if it is called before
  	// Start.
  	meshRenderers = GetComponentsInChildren<MeshRenderer>();
	
	Color desiredColor = colorToSetup;
	
	foreach( MeshRenderer mesh in meshRenderers ) {
	
		Color c = mesh.material.color;
		
		c.r = desiredColor.r;
		
		c.g = desiredColor.g;
		
		c.b = desiredColor.b;
		
		mesh.material.color = c;
				
	}
  }
	
  // Update is called once per frame
  	public virtual void Update () {
  		
  		if ( isAnimating ) {
    		if ( isAnimatingUp ) {
    			visibleWeight +=  Time.deltaTime * 2.0f;
    		} else {
    			visibleWeight -=  Time.deltaTime * 2.0f;
    		}
    		
    		// E.g. going up at weight 0.98 with a 0.02 s frame gives 0.98 + 0.04 = 1.02, which
    		// ends the fade; the clamp below then stores 1.0.
    		if ( visibleWeight >= 1.0f || visibleWeight <= 0.0f ) {
    			isAnimating = false;
    			
    			if ( isAnimatingUp ) {
    			
    				disableEvents = false;
    				
    				SetEventsDisabled( false );
    				
    			} else {
    				
    				disableEvents = true;
    				
    				// The final alpha write below still runs in this same frame, so the materials
    				// are left at alpha 0.
    				gameObject.SetActiveRecursively( false );
    				
    				// if visibleWeight == 0 - its mean that we can remove other resources
    				if ( visibleWeight <= 0.0f ) {
    					Resources.UnloadUnusedAssets();
    				}
    			}
    		}
    	
    		visibleWeight = Mathf.Clamp01( visibleWeight );
    		
    		color.a = visibleWeight;
    	
    		foreach( MeshRenderer mesh in meshRenderers ) {
				
				Color c = mesh.material.color;
		
				c.a = visibleWeight;
								
				mesh.material.color = c;
				
			}
  		}
	}
	
	public void SetColor( Color color ) {
	
		colorToSetup = color;
		
	}
	
	public void SetVisible( bool visible ) {
		
		foreach( MeshRenderer mesh in meshRenderers ) {
				
				// This sets this object's own BoxCollider, not the mesh's, once per child
				// renderer.
				mesh.renderer.enabled = visible;
				
				transform.GetComponent<BoxCollider>().enabled = visible;
				
		}
		
	}
}
