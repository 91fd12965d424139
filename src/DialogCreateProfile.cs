/*
 * A dialog for entering a profile name with the iOS on-screen keyboard. Update copies the keyboard
 * text into the "Text" TextMesh. It slides the dialog up while the keyboard is open and back down
 * when it closes. Confirming a non-blank name stores it in the current profile, starts the web
 * save and loads the main menu. Tapping the name text reopens the keyboard.
 */
using UnityEngine;

public class DialogCreateProfile : BaseGUIElement {

	public delegate void OnDialogCreateProfileHandler( DialogCreateProfile dialog, int result );

	public OnDialogCreateProfileHandler OnDialogCreateProfile;
	
	private DialogButton buttonYes;
	
	private DialogButton buttonRename;

    private TextMesh textMesh;	
	
	private TextMesh dialogTitle;	
	
	private iPhoneKeyboard keyboard;
	
	private bool isAnimatingToUp;

	private float animToUpWeight;
			
	private bool isAnimToUp;
	
	public bool buttonClicked;
	
	private bool isKeyboardVisible;
	
	public Transform transparentBg;
	
	private bool mEditingMyString;

	
	public override void Awake () {
		
		base.Awake();
		
		buttonYes = transform.FindChild( "DialogButtonYes" ).GetComponent<DialogButton>();
		
		textMesh = transform.FindChild( "Text" ).GetComponent<TextMesh>();
		
		// The "Text" child carries both the TextMesh and a DialogButton, so the name itself is the
		// rename button.
		buttonRename = transform.FindChild( "Text" ).GetComponent<DialogButton>();
			
		dialogTitle = transform.FindChild( "Title" ).GetComponent<TextMesh>();
							
		ShowKeyboard();
	}
	
	public string GetProfileName() {
		return textMesh.text;
	}
	
	public override void Show() {
		
		textMesh.text = string.Empty;
		
		ShowKeyboard();
		
		base.Show();
	}
	
	public override void Start() {
		
		base.Start();
				
		buttonClicked = false;
		
		textMesh.text = string.Empty;
		
		textMesh.renderer.material.color = Color.white;
		
		buttonYes.OnButtonClick += ButtonYesClicked;
		
		buttonRename.OnButtonClick += ButtonRenameClicked;
		
	}
	
	public void ShowKeyboard() {
		
		// Reopens the keyboard when this dialog has not opened one yet, or when the system
		// keyboard has since closed.
		if ( ! isKeyboardVisible || ! iPhoneKeyboard.visible ) {
			
			// hideInput hides the keyboard's own text field, so the typed text appears only in the
			// TextMesh.
			iPhoneKeyboard.hideInput = true;
			
			keyboard = iPhoneKeyboard.Open( textMesh.text, iPhoneKeyboardType.Default, false, false, false );
			
			isAnimToUp = true;
			
			isAnimatingToUp = true;
			
			isKeyboardVisible = true;
			
		}
	}
	
	public void HideKeyboard() {
		
		isAnimToUp = false;
			
		isAnimatingToUp = true;
			
		isKeyboardVisible = false;
		
		if ( keyboard != null ) {
			keyboard.active = false;
		}
		
	}

	
	public override void Update() {
		
		base.Update();
		
		// Copies keyboard text, cut to its first 15 characters.
		if( keyboard != null && keyboard.active ) {
			
			textMesh.text = keyboard.text.Length > 15 ? keyboard.text.Substring( 0, 15 ) : keyboard.text;
		}
		
		float toUpMul = 3.0f;	
		
		// While the keyboard is open, or none exists, the weight rises by 3 per second. Once it
		// closes, the weight falls at the same rate, so each slide lasts a third of a second.
		if( keyboard != null && ! keyboard.active ) {
			toUpMul *= -1.0f;
		} 
		
		animToUpWeight += Time.deltaTime * toUpMul;
		
		animToUpWeight = Mathf.Clamp01( animToUpWeight );
		
		// E.g. a screen 960 pixels high gives 960 × 0.01 × 0.25 = 2.4 local units of lift at full
		// weight; x always lerps to 0.
		float offsetUp = Screen.height * 0.01f;

		offsetUp *= 0.25f;
		
		Vector3 localPoint = transform.localPosition;

		transform.localPosition = Vector3.Lerp( Vector3.zero, new Vector3( 0, offsetUp, localPoint.z), animToUpWeight );
		
		transform.localPosition = new Vector3( transform.localPosition.x, transform.localPosition.y, -13.0f );

	}
	
	public void ButtonYesClicked( DialogButton sender ) {
		
		// buttonClicked lets the save and scene load run only once, and a name of only whitespace
		// is refused.
		if ( textMesh.text.Trim().Length > 0 && ! buttonClicked ) {
			
			buttonClicked = true;
			
			HideKeyboard();

			InGameDialogsManager.Instance().PopDialog();
			
			GameProfile.profileManager.CurrentProfile().SetName( textMesh.text );
			GameProfile.profileManager.CurrentProfile().SetPause( 0 );
			
			Debug.Log("Save XML");
			
			// The coroutine is started on profileManager, so it runs under that object rather than
			// this dialog.
			GameProfile.profileManager.StartCoroutine( GameProfile.profileManager.SaveWeb() );
			
			
			Application.LoadLevel( "menu_main" );
			
		}
		
	}
	
	public void ButtonRenameClicked( DialogButton sender ) {
		
		ShowKeyboard();
		
	}
	
}
