/*
 * Shows the rules dialog. Awake finds six rule text meshes under a Texts child, along with four
 * buttons. Start fills the texts with fixed strings, tints them dark grey and hooks the button
 * events. Close replaces this dialog with a new start dialog, and rating replaces it with a new
 * rating dialog; both pop, destroy and push through InGameDialogsManager. Play creates a profile
 * named Player and loads the game_main scene, and the rules button has no action.
 */
using UnityEngine;

public class DialogRules : BaseGUIElement
{	
	//вiкно з pravilamy rejtingu
	DialogButton buttonClose;
	TextMesh ruleText1;
	TextMesh ruleText2;
	TextMesh ruleText3;
	TextMesh ruleText4;
	TextMesh ruleText5;
	TextMesh ruleText6;
	
	private DialogButton buttonPlay;
	private DialogButton buttonRating;
	private DialogButton buttonRules;
	
	public override void Awake()
	{
		buttonClose = transform.FindChild("DialogButtonClose").GetComponent<DialogButton>();
		// Each text is reached through the Texts child; a missing name makes the GetComponent call
		// throw.
		ruleText1 = transform.FindChild("Texts").FindChild("Text1").GetComponent<TextMesh>();
		ruleText2 = transform.FindChild("Texts").FindChild("Text2").GetComponent<TextMesh>();
		ruleText3 = transform.FindChild("Texts").FindChild("Text3").GetComponent<TextMesh>();
		ruleText4 = transform.FindChild("Texts").FindChild("Text4").GetComponent<TextMesh>();
		ruleText5 = transform.FindChild("Texts").FindChild("Text5").GetComponent<TextMesh>();
		ruleText6 = transform.FindChild("Texts").FindChild("Text6").GetComponent<TextMesh>();
		
		buttonPlay = transform.FindChild("DialogButtonPlay").GetComponent<DialogButton>();
		buttonRating = transform.FindChild("DialogButtonRating").GetComponent<DialogButton>();
		buttonRules = transform.FindChild("DialogButtonRules").GetComponent<DialogButton>();
		
		base.Awake();
	}
	
	// Use this for initialization
	void Start()
	{
		base.Start();
		
		// The texts are written in Start after base.Start, so they replace whatever the meshes
		// held in the prefab.
		ruleText1.text = "W ka¿dej grze masz do oddania 5 strza³ów.";
		ruleText2.text = "Ca³a rozgrywka trwa 90 sekund.";
		// The \n escapes split this rule across three lines in the text mesh.
		ruleText3.text = "Zanim strzelisz, ustaw za pomoc¹ kursora strza³kê wychodz¹c¹ z pi³ki. \nWyd³u¿aj¹c j¹ zwiêkszasz si³ê strza³u. Kierunek strza³u okreœlasz obracaj¹c j¹ na boki. \n£eby oddaæ strza³, kliknij w pi³kê.";
		ruleText4.text = "Pamiêtaj, ¿e to wcale nie bramka jest najlepiej punktowana!";
		ruleText5.text = "Im szybciej oddasz strza³, tym wiêcej punktów za niego otrzymasz.";
		ruleText6.text = "Baw siê dobrze i bij rekordy, ¿eby trafiæ do rankingu!";
		
		// Each of the six meshes gets the same dark grey, set per renderer.
		ruleText1.renderer.material.color = new Color(0.25f,0.25f,0.25f,1f);
		ruleText2.renderer.material.color = new Color(0.25f,0.25f,0.25f,1f);
		ruleText3.renderer.material.color = new Color(0.25f,0.25f,0.25f,1f);
		ruleText4.renderer.material.color = new Color(0.25f,0.25f,0.25f,1f);
		ruleText5.renderer.material.color = new Color(0.25f,0.25f,0.25f,1f);
		ruleText6.renderer.material.color = new Color(0.25f,0.25f,0.25f,1f);
		
		// The handlers are hooked in Start, so a click raised before Start runs does not reach
		// them.
		buttonClose.OnButtonClick += new DialogButton.ButtonOnClickHandler(OnButtonCloseClicked);
		buttonPlay.OnButtonClick += new DialogButton.ButtonOnClickHandler(OnButtonPlayClicked);
		buttonRating.OnButtonClick += new DialogButton.ButtonOnClickHandler(OnButtonRatingClicked);
		buttonRules.OnButtonClick += new DialogButton.ButtonOnClickHandler(OnButtonRulesClicked);
	}
	
	// Update is called once per frame
	void Update()
	{
		base.Update();
	}
	private void OnButtonCloseClicked( DialogButton button )
	{
		InGameDialogsManager IGDM = InGameDialogsManager.Instance();
		
		IGDM.PopDialog();
		
		Destroy( gameObject );
		
		DialogStartKopnijSobie dialogStartKopnijSobie = (DialogStartKopnijSobie)Instantiate(Resources.Load("DialogStartKopnijSobie", typeof(DialogStartKopnijSobie)));
				
		dialogStartKopnijSobie.Hide();
		
		IGDM.PushDialog(dialogStartKopnijSobie);
	}
	
	private void OnButtonRulesClicked( DialogButton button )
	{
	}
	
	private void OnButtonRatingClicked( DialogButton button )
	{
		
		// This dialog is popped and destroyed before the rating prefab is loaded, so it is off the
		// stack before the rating dialog goes on.
		InGameDialogsManager IGDM = InGameDialogsManager.Instance();
		
		IGDM.PopDialog();
		
		Destroy( gameObject );
		
		DialogRating dialogRating = (DialogRating)Instantiate(Resources.Load("DialogRating", typeof(DialogRating)));
			
		dialogRating.Hide();
	
		IGDM.PushDialog(dialogRating);
	}
	
	private void OnButtonPlayClicked( DialogButton button )
	{
		// Same as the play buttons in the other dialogs: a Player profile, then the game_main
		// scene.
		GameProfile.profileManager.CreateProfileName("Player");
		Application.LoadLevel("game_main");
	}
}
