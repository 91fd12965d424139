/*
 * Runs the welcome screen with five game title buttons. Start hooks all five, then pushes either a
 * rating dialog, clearing the profile's ShowRanking flag, or a start dialog, and starts the menu
 * music, in the same way as DialogStart. Only the first title button acts: it pushes a start
 * dialog when this screen has not made one and the manager's list is empty. Every frame, Update
 * recolours each button's TextButton child green while isButtonUp is true and white otherwise.
 */
using UnityEngine;

public class DialogWelcome : BaseGUIElement
{
	private DialogButton buttonGameTitle1;
	private DialogButton buttonGameTitle2;
	private DialogButton buttonGameTitle3;
	private DialogButton buttonGameTitle4;
	private DialogButton buttonGameTitle5;
	
	private DialogStartKopnijSobie dialogStartKopnijSobie;
	
	public DialogCreateProfile dialogCreateProfile;
	
	public override void Awake()
	{
		buttonGameTitle1 = transform.FindChild( "ButtonGameTitle1" ).GetComponent<DialogButton>();
		buttonGameTitle2 = transform.FindChild( "ButtonGameTitle2" ).GetComponent<DialogButton>();
		buttonGameTitle3 = transform.FindChild( "ButtonGameTitle3" ).GetComponent<DialogButton>();
		buttonGameTitle4 = transform.FindChild( "ButtonGameTitle4" ).GetComponent<DialogButton>();
		buttonGameTitle5 = transform.FindChild( "ButtonGameTitle5" ).GetComponent<DialogButton>();
		
		base.Awake();
	}
	
	// Use this for initialization
	public override void Start()
	{
		base.Start();
		
		buttonGameTitle1.OnButtonClick +=
			new DialogButton.ButtonOnClickHandler( OnButtonGameTitle1Clicked );
		
		buttonGameTitle2.OnButtonClick +=
			new DialogButton.ButtonOnClickHandler( OnButtonGameTitle2Clicked );
		
		buttonGameTitle3.OnButtonClick +=
			new DialogButton.ButtonOnClickHandler( OnButtonGameTitle3Clicked );
		
		buttonGameTitle4.OnButtonClick +=
			new DialogButton.ButtonOnClickHandler( OnButtonGameTitle4Clicked );
		
		buttonGameTitle5.OnButtonClick +=
			new DialogButton.ButtonOnClickHandler( OnButtonGameTitle5Clicked );
		
		if (GameProfile.profileManager.CurrentProfile() != null && GameProfile.profileManager.CurrentProfile().ShowRanking)
		{
			Debug.Log("ShowRanking: "+GameProfile.profileManager.CurrentProfile()+" "+GameProfile.profileManager.CurrentProfile().ShowRanking);
			GameProfile.profileManager.CurrentProfile().SetRanking(false);
		
			DialogRating dialogRating = (DialogRating)Instantiate(Resources.Load("DialogRating", typeof(DialogRating)));
			
			dialogRating.Hide();
	
			InGameDialogsManager.Instance().PushDialog(dialogRating);
		}
		else
		{
			//start-screen
			DialogStartKopnijSobie dialogStartKopnijSobie = (DialogStartKopnijSobie)Instantiate(Resources.Load("DialogStartKopnijSobie", typeof(DialogStartKopnijSobie)));
				
			dialogStartKopnijSobie.Hide();
		
			InGameDialogsManager.Instance().PushDialog(dialogStartKopnijSobie);
		}
		SoundManager.PlayMusic(EMusicTrack.MUSIC_MENU);
	}
	
	private void OnButtonGameTitle1Clicked( DialogButton button )
	{
		// Both guards must hold: the field stays null until the first successful click, and a
		// non-empty list, such as one still holding the dialog pushed in Start, blocks a second
		// push.
		if ((dialogStartKopnijSobie == null) && (InGameDialogsManager.Instance().listOfDialogs.Count == 0))
		{
			dialogStartKopnijSobie = (DialogStartKopnijSobie)Instantiate(Resources.Load("DialogStartKopnijSobie", typeof(DialogStartKopnijSobie)));
			
			dialogStartKopnijSobie.Hide();
	
			InGameDialogsManager.Instance().PushDialog(dialogStartKopnijSobie);
		}
	}
	
	private void OnButtonGameTitle2Clicked( DialogButton button )
	{
	}
	
	private void OnButtonGameTitle3Clicked( DialogButton button )
	{
	}
	
	private void OnButtonGameTitle4Clicked( DialogButton button )
	{
	}
	
	private void OnButtonGameTitle5Clicked( DialogButton button )
	{
	}
	
	// Update is called once per frame
	public override void Update()
	{
		base.Update();
		// The colour (0, 0.55, 0.23) is a green. The FindChild and GetComponent lookups run again
		// every frame.
		if (buttonGameTitle1.isButtonUp)
		{
			// Assigning through renderer.material gives each button its own material instance, so
			// one button's colour does not change the others.
			buttonGameTitle1.transform.FindChild("TextButton").GetComponent<MeshRenderer>().material.color  = new Color(0.0f, 0.55f, 0.23f, 1);
		}
		else
		{
			buttonGameTitle1.transform.FindChild("TextButton").GetComponent<MeshRenderer>().material.color  = Color.white;
		}
		if (buttonGameTitle2.isButtonUp)
		{
			buttonGameTitle2.transform.FindChild("TextButton").GetComponent<MeshRenderer>().material.color  = new Color(0.0f, 0.55f, 0.23f, 1);
		}
		else
		{
			buttonGameTitle2.transform.FindChild("TextButton").GetComponent<MeshRenderer>().material.color  = Color.white;
		}
		if (buttonGameTitle2.isButtonUp)
		{
			buttonGameTitle2.transform.FindChild("TextButton").GetComponent<MeshRenderer>().material.color  = new Color(0.0f, 0.55f, 0.23f, 1);
		}
		else
		{
			buttonGameTitle2.transform.FindChild("TextButton").GetComponent<MeshRenderer>().material.color  = Color.white;
		}
		if (buttonGameTitle3.isButtonUp)
		{
			buttonGameTitle3.transform.FindChild("TextButton").GetComponent<MeshRenderer>().material.color  = new Color(0.0f, 0.55f, 0.23f, 1);
		}
		else
		{
			buttonGameTitle3.transform.FindChild("TextButton").GetComponent<MeshRenderer>().material.color  = Color.white;
		}
		if (buttonGameTitle4.isButtonUp)
		{
			buttonGameTitle4.transform.FindChild("TextButton").GetComponent<MeshRenderer>().material.color  = new Color(0.0f, 0.55f, 0.23f, 1);
		}
		else
		{
			buttonGameTitle4.transform.FindChild("TextButton").GetComponent<MeshRenderer>().material.color  = Color.white;
		}
		if (buttonGameTitle5.isButtonUp)
		{
			buttonGameTitle5.transform.FindChild("TextButton").GetComponent<MeshRenderer>().material.color  = new Color(0.0f, 0.55f, 0.23f, 1);
		}
		else
		{
			buttonGameTitle5.transform.FindChild("TextButton").GetComponent<MeshRenderer>().material.color  = Color.white;
		}
	}
}
