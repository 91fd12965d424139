/*
 * Runs the start menu, with close, play, rating, rules, share and info buttons. The rating, rules
 * and info handlers follow one pattern: while buttonClicked is false they pop and destroy this
 * dialog, then load and push the matching dialog, but only if none was made yet and the manager's
 * list is empty. They then set buttonClicked. Play creates a Player profile, unloads unused assets
 * and loads game_main, and close only pops and destroys.
 */
using UnityEngine;

public class DialogStartKopnijSobie : BaseGUIElement
{
	private DialogButton buttonClose;
	private DialogButton buttonPlay;
	private DialogButton buttonRating;
	private DialogButton buttonRules;
	
	private DialogRating dialogRating;
	private DialogRules dialogRules;

	private DialogInform dialogInfo;
	
	private DialogButton buttonFacebook;
	private DialogButton buttonInfo;

	/// <summary>
	/// Set by the first navigation click. While it is true, further rating, rules or info clicks
	/// are ignored until the deferred Destroy removes this object.
	/// </summary>
	private bool buttonClicked;
	
	public override void Awake()
	{
		buttonClose = transform.FindChild( "DialogButtonClose" ).GetComponent<DialogButton>();
		buttonPlay = transform.FindChild("DialogButtonPlay").GetComponent<DialogButton>();
		buttonRating = transform.FindChild("DialogButtonRating").GetComponent<DialogButton>();
		buttonRules = transform.FindChild("DialogButtonRules").GetComponent<DialogButton>();
		buttonFacebook = transform.FindChild( "DialogButtonFacebook" ).GetComponent<DialogButton>();
		buttonInfo = transform.FindChild( "DialogButtonInfo" ).GetComponent<DialogButton>();

		// Cleared in both Awake and Start, so each instance begins with no child dialog and no
		// click recorded.
		dialogRating = null;
		dialogRules = null;
		dialogInfo = null;
		
		buttonClicked = false;
		
		base.Awake();
	}
	
	// Use this for initialization
	void Start()
	{	
		base.Start();
		
		buttonClose.OnButtonClick += new DialogButton.ButtonOnClickHandler( OnButtonCloseClicked );
		buttonPlay.OnButtonClick += new DialogButton.ButtonOnClickHandler(OnButtonPlayClicked);
		buttonRating.OnButtonClick += new DialogButton.ButtonOnClickHandler(OnButtonRatingClicked);
		buttonRules.OnButtonClick += new DialogButton.ButtonOnClickHandler(OnButtonRulesClicked);
		buttonFacebook.OnButtonClick += new DialogButton.ButtonOnClickHandler(OnButtonFacebookClicked);
		buttonInfo.OnButtonClick += new DialogButton.ButtonOnClickHandler(OnButtonInfoClicked);

		dialogRating = null;
		dialogRules = null;
		dialogInfo = null;

		buttonClicked = false;
	}
	
	// Update is called once per frame
	void Update()
	{
		base.Update();

		// Each frame, the pressed image of the play button is placed at the normal image's
		// position, shifted 0.2 along z, so the two stay aligned if the button moves.
		buttonPlay.transform.FindChild("button_down").transform.position = buttonPlay.transform.FindChild("button_normal").transform.position + new Vector3(0,0,0.2f);
	}
	
	private void OnButtonCloseClicked( DialogButton button )
	{
		InGameDialogsManager.Instance().PopDialog();
		
		Destroy( gameObject );
	}

	private void OnButtonFacebookClicked(DialogButton button)
	{
		// Initialises the plugin and then opens its post dialog with fixed link, caption, image
		// and name arguments.
		FacebookAndroid.init("YOUR_FACEBOOK_APP_ID");
		FacebookAndroid.showPostMessageDialogWithOptions("http://www.brand.example/", "Kopnij Sobie", "http://cdn.studio.example/KopnijSobie_13_02/brand_icon.jpg", "Brand Name");
	}
	
	private void OnButtonRulesClicked( DialogButton button )
	{
		if (!buttonClicked)
		{
			InGameDialogsManager.Instance().PopDialog();
			
			Destroy( gameObject );
			
			// The list is checked after PopDialog, so a count of zero means this was the only
			// dialog. If any other dialog remains, nothing new is pushed.
			if ((dialogRules == null) && (InGameDialogsManager.Instance().listOfDialogs.Count == 0))
			{
				dialogRules = (DialogRules)Instantiate(Resources.Load("DialogRules", typeof(DialogRules)));
				
				dialogRules.Hide();
	
				InGameDialogsManager.Instance().PushDialog(dialogRules);	
			}
			
			buttonClicked = true;
		}
	}
	
	private void OnButtonRatingClicked( DialogButton button )
	{
		if (!buttonClicked)
		{
			
			InGameDialogsManager.Instance().PopDialog();
		
			Destroy( gameObject );
		
			if ((dialogRating == null) && (InGameDialogsManager.Instance().listOfDialogs.Count == 0))
			{
				dialogRating = (DialogRating)Instantiate(Resources.Load("DialogRating", typeof(DialogRating)));
				
				dialogRating.Hide();
		
				InGameDialogsManager.Instance().PushDialog(dialogRating);
			}
			
			buttonClicked = true;
		}
		
	}
	
	private void OnButtonInfoClicked( DialogButton button )
	{
		if (!buttonClicked)
		{
			
			InGameDialogsManager.Instance().PopDialog();
		
			Destroy( gameObject );
		
			if ((dialogInfo == null) && (InGameDialogsManager.Instance().listOfDialogs.Count == 0))
			{
				dialogInfo = (DialogInform)Instantiate(Resources.Load("DialogInform", typeof(DialogInform)));
				
				dialogInfo.Hide();
		
				InGameDialogsManager.Instance().PushDialog(dialogInfo);
			}
			
			buttonClicked = true;
		}
		
	}
	
	private void OnButtonPlayClicked( DialogButton button )
	{
		GameProfile.profileManager.CreateProfileName("Player");
		// Frees assets that are no longer referenced before the level load.
		Resources.UnloadUnusedAssets();
		Application.LoadLevel("game_main");
	}
}
