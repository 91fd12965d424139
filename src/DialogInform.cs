/*
 * An information dialog whose close button replaces it on the in-game dialog stack with a new
 * DialogStartKopnijSobie, which is hidden before it is pushed.
 */
using UnityEngine;

public class DialogInform : BaseGUIElement {

	private DialogButton buttonClose;
	

	public void Awake() {
		
		// The button is looked up before base.Awake collects child components.
		buttonClose = transform.FindChild("DialogButtonClose").GetComponent<DialogButton>();
		
		base.Awake();
	}

	public void Start() {
		
		base.Start();
		
		buttonClose.OnButtonClick += OnButtonCloseClicked;
		
	}
	
	public void OnButtonCloseClicked( DialogButton button ) {
		
		InGameDialogsManager.Instance().PopDialog();
		
		// Destroy takes effect at the end of the frame, so the rest of this handler still runs.
		Destroy( gameObject );
		
		DialogStartKopnijSobie dialog = (DialogStartKopnijSobie)Instantiate( Resources.Load( "DialogStartKopnijSobie", typeof(DialogStartKopnijSobie) ) );

		dialog.Hide();
		
		InGameDialogsManager.Instance().PushDialog( dialog );
	}
	
	public void Update() {
		
		base.Update();
	}
}
