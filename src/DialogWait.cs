/*
 * Shows a hint dialog with a fixed grey instruction text and a close button. Closing pops the
 * dialog from InGameDialogsManager, destroys it and calls SetPause(0) on the current profile.
 */
using UnityEngine;

public class DialogWait : BaseGUIElement
{
	// закрытие 
	private DialogButton buttonClose;
	TextMesh infoText;
	public void Awake()
	{
		buttonClose = transform.FindChild("DialogButtonClose").GetComponent<DialogButton>();
		infoText = transform.FindChild("InfoText").GetComponent<TextMesh>();
		base.Awake();
	}
	

	public void Start()
	{
		base.Start();
	
		infoText.text = "Ustaw siłę i kierunek strzału \nza pomocą strzałki i kliknij piłkę.";
		infoText.renderer.material.color = new Color(0.45f,0.45f,0.45f,1f);

		buttonClose.OnButtonClick += new DialogButton.ButtonOnClickHandler(OnButtonCloseClicked);
	}
	
	public void OnButtonCloseClicked( DialogButton button )
	{
		InGameDialogsManager.Instance().PopDialog();
		
		Destroy( gameObject );
		
		// This still runs after Destroy because Destroy is deferred to the end of the frame.
		// CurrentProfile must not be null here.
		GameProfile.profileManager.CurrentProfile().SetPause(0);
	}
	
	// Update is called once per frame
	public void Update()
	{
		base.Update();
	}
}
