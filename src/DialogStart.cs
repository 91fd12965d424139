/*
 * Chooses the first menu dialog when the scene starts. If a current profile exists and its
 * ShowRanking flag is set, the flag is cleared and a rating dialog is pushed; otherwise a start
 * dialog is pushed. In both cases the menu music is started.
 */
using UnityEngine;

public class DialogStart : BaseGUIElement
{
	private DialogButton buttonInfo;
	
	private DialogStartKopnijSobie dialogStartKopnijSobie;
	
	public override void Awake()
	{
		base.Awake();
	}
	
	public override void Start()
	{
		base.Start();
		
		// The null check must come first because the flag is read from that same profile. Clearing
		// the flag means the rating is pushed only once each time the flag is set.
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
	
	public override void Update()
	{
		base.Update();
	}
}
