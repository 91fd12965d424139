/*
 * Shows the rating dialog, a table of up to eight players with name, score and place, together
 * with navigation buttons. Awake and Start each test the connection through CInternet. When online
 * they sort the profile list and hide the info text; otherwise they show the offline message. Each
 * frame, Update calls ShowRating, which hides all eight rows and refills them from the player
 * collection. Close, menu and rules pop this dialog, destroy it and push a newly loaded dialog in
 * its place, while play creates a profile named Player and loads the game_main scene.
 */
using UnityEngine;

public class DialogRating : BaseGUIElement
{
	// закрытие рейтинга
	private DialogButton buttonClose;
	private DialogButton buttonPlay;
	private DialogButton buttonRating;
	private DialogButton buttonRules;
	private DialogButton buttonMenu;
	
	//ustawiam tablice z usersami
	public CRatingUser[] ratingUsers;

	CInternet internetConnection;
	TextMesh infoText;
	
	public override void Awake()
	{
		buttonClose = transform.FindChild("DialogButtonClose").GetComponent<DialogButton>();
		
		base.Awake();
		
		buttonPlay = transform.FindChild("DialogButtonPlay").GetComponent<DialogButton>();
		buttonRating = transform.FindChild("DialogButtonRating").GetComponent<DialogButton>();
		buttonRules = transform.FindChild("DialogButtonRules").GetComponent<DialogButton>();
		buttonMenu = transform.FindChild("DialogMenu").GetComponent<DialogButton>();
		
		infoText = transform.FindChild("InfoText").GetComponent<TextMesh>();
		// Creates a CInternet only if none exists yet; Start assigns a new one regardless.
		if (internetConnection == null)
		{
			internetConnection = new CInternet();
		}
		
		if (internetConnection.TestConnection())
		{
			// Sorting puts the players in the order ShowRating reads them, so index i is shown at
			// place i+1.
			GameProfile.profileManager.SortProfileList();
			infoText.renderer.enabled = false;
		}	
		else
		{
			infoText.text = "Podłącz się do Internetu, aby wyświetlić ranking.";
			infoText.renderer.enabled = true;
		}
	}
	
	// Use this for initialization
	void Start()
	{	
		base.Start();
		
		buttonClose.OnButtonClick += new DialogButton.ButtonOnClickHandler(OnButtonCloseClicked);
		buttonPlay.OnButtonClick += new DialogButton.ButtonOnClickHandler(OnButtonPlayClicked);
		buttonRating.OnButtonClick += new DialogButton.ButtonOnClickHandler(OnButtonRatingClicked);
		buttonRules.OnButtonClick += new DialogButton.ButtonOnClickHandler(OnButtonRulesClicked);
		buttonMenu.OnButtonClick += new DialogButton.ButtonOnClickHandler(OnButtonMenuClicked);
		// Mid grey for the info text, applied after base.Start.
		infoText.renderer.material.color = new Color(0.45f,0.45f,0.45f,1f);
		
		// A fresh connection object and test, so the online state is checked again when Start
		// runs.
		internetConnection = new CInternet();
		if (internetConnection.TestConnection())
		{
			GameProfile.profileManager.SortProfileList();
			infoText.renderer.enabled = false;
		}	
		else
		{
			infoText.text = "Podłącz się do Internetu, aby wyświetlić ranking.";
			infoText.renderer.enabled = true;
		}
	}
	public void ShowRating()
	{
		// All eight rows are cleared first, so rows beyond the current player count stay hidden.
		for (int i = 0; i < 8; i++)
		{
			ratingUsers[i].SetVisible(false);
		}
		if (internetConnection.TestConnection())
		{
			// size is the player count capped at eight: 5 players give 5 rows, and 12 players give
			// 8.
			int size = (GameProfile.profileManager.playerCollection.Players.Count);
			if (size > 7)
			{
				size = 8;
			}
			else
			{
				size = GameProfile.profileManager.playerCollection.Players.Count;
			}
			for (int i = 0; i < size; i++)
			{
				// A row whose name is empty or null stays hidden. The place shown is always the
				// index plus one, so a hidden row leaves a gap in the numbering.
				if ((GameProfile.profileManager.playerCollection.Players[i].Name != string.Empty) && GameProfile.profileManager.playerCollection.Players[i].Name != null)
				{
					ratingUsers[i].SetUser(GameProfile.profileManager.playerCollection.Players[i].Name, GameProfile.profileManager.playerCollection.Players[i].Score, i+1);
					ratingUsers[i].SetVisible(true);
				}
				else
				{
					ratingUsers[i].SetVisible(false);
				}
			}
		}
	}
	// Update is called once per frame
	void Update()
	{
		base.Update();
		// The table is rebuilt every frame, so it follows any change to the player list while the
		// dialog is open.
		ShowRating();
	}
	
	private void OnButtonCloseClicked( DialogButton button )
	{
		// This dialog leaves the manager's stack before the next one is pushed. Destroy takes
		// effect only at frame end, so the rest of this handler still runs.
		InGameDialogsManager IGDM = InGameDialogsManager.Instance();
		
		IGDM.PopDialog();
		
		Destroy( gameObject );
		
		// Loaded from Resources by prefab name. The cast needs that prefab to carry a
		// DialogStartKopnijSobie component.
		DialogStartKopnijSobie dialogStartKopnijSobie = (DialogStartKopnijSobie)Instantiate(Resources.Load("DialogStartKopnijSobie", typeof(DialogStartKopnijSobie)));
				
		dialogStartKopnijSobie.Hide();
		
		IGDM.PushDialog(dialogStartKopnijSobie);
		
	}
	
	/// <summary>
	/// Same steps as the close handler; both lead back to a new start dialog.
	/// </summary>
	private void OnButtonMenuClicked( DialogButton button )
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
		InGameDialogsManager IGDM = InGameDialogsManager.Instance();
		
		IGDM.PopDialog();
		
		Destroy( gameObject );
		
		DialogRules dialogRules = (DialogRules)Instantiate(Resources.Load("DialogRules", typeof(DialogRules)));
				
		dialogRules.Hide();
		
		IGDM.PushDialog(dialogRules);
	}
	
	private void OnButtonRatingClicked( DialogButton button )
	{
	}
	
	private void OnButtonPlayClicked( DialogButton button )
	{
		// Creates a profile with the fixed name Player before switching to the game scene, which
		// replaces this one.
		GameProfile.profileManager.CreateProfileName("Player");
		Application.LoadLevel("game_main");
	}
}
