/*
 * End-of-level dialog with close, next-level and play-again buttons, found by child name in Awake
 * and wired to their handlers in Start. The next-level and play-again handlers update the current
 * profile once. They then load a game scene chosen by the profile's Level.
 */
using UnityEngine;

public class CDialogWinLevel : BaseGUIElement {
	
	private DialogButton buttonClose;
	
	private DialogButton buttonNextLevel;
	
	private DialogButton buttonPlayAgain;
	
	private int score;
	
	private bool buttonClicked;
	
	public override void Awake () {
		
		base.Awake();
		
		buttonClicked = false;
		
		buttonClose = transform.FindChild( "DialogClose" ).GetComponent<DialogButton>();
		
		buttonNextLevel = transform.FindChild( "DialogNextLevel" ).GetComponent<DialogButton>();
		
		buttonPlayAgain = transform.FindChild( "DialogPlayAgain" ).GetComponent<DialogButton>();
	}
	
	public override void Start() {
		
		base.Start();
				
		buttonClicked = false;
		
		buttonClose.OnButtonClick += ButtonCloseClicked;
		
		buttonNextLevel.OnButtonClick += ButtonNextLevelClicked;
		
		buttonPlayAgain.OnButtonClick += ButtonPlayAgainClicked;		
	}
	
	public void SetScore( int gameScore ) {
		
		score = gameScore;
		
	}
	
	public override void Update() {
		
		base.Update();
		
		// Pins the dialog at z = -14 every frame, wherever its x and y are.
		transform.localPosition = new Vector3( transform.localPosition.x, transform.localPosition.y, -14.0f );

	}
	
	public void ButtonCloseClicked( DialogButton sender ) {
	
		Application.LoadLevel( "menu_main" );
		
	}
	
	public void ButtonNextLevelClicked( DialogButton sender ) {
		
		// buttonClicked is shared by both buttons, so only the first of next-level or play-again
		// writes to the profile. Later clicks only load the scene.
		if ( ! buttonClicked ) {
			Debug.Log("Add Score: " + score);
			GameProfile.profileManager.CurrentProfile().SetScoreLevel( score, true  );
			buttonClicked = true;
		}
		
		// Only Levels 1 to 3 map to a scene; any other Level loads nothing.
		if ( GameProfile.profileManager.CurrentProfile().Level == 1  ) {
			
			Application.LoadLevel( "game_main" );
			
		} else if ( GameProfile.profileManager.CurrentProfile().Level == 2 ) {
		
			Application.LoadLevel( "game_main_level2" );
		
		} else if ( GameProfile.profileManager.CurrentProfile().Level == 3 ) {
		
			Application.LoadLevel( "game_main_level3" );

		}
		
	}
	
	public void ButtonPlayAgainClicked( DialogButton sender ) {

		if ( ! buttonClicked ) {
			// Sets the profile score to 0 rather than recording this level's score.
			GameProfile.profileManager.CurrentProfile().SetScore( 0, false);
			buttonClicked = true;
		}
		if ( GameProfile.profileManager.CurrentProfile().Level == 1  ) {
			
			Application.LoadLevel( "game_main" );
			
		} else if ( GameProfile.profileManager.CurrentProfile().Level == 2 ) {
		
			Application.LoadLevel( "game_main_level2" );
		
		} else if ( GameProfile.profileManager.CurrentProfile().Level == 3 ) {
		
			Application.LoadLevel( "game_main_level3" );

		}

	
	}
	
}
