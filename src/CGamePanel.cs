using UnityEngine;

/// <summary>
/// The level's scoreboard: five shots, the score from the profile's total so far, and the end of
/// the level once the last shot is back.
/// </summary>
public class CGamePanel : MonoBehaviour {

	private TextMesh textScore;
	private TextMesh textShots;
	private CPoints points;
	private CBall ball;
	private int score;
	private int shots;
	private bool levelEnded;

	void Start () {
		textScore = transform.FindChild("TextScore").GetComponent<TextMesh>();
		textShots = transform.FindChild("TextShots").GetComponent<TextMesh>();
		points = (CPoints)FindObjectOfType(typeof(CPoints));
		ball = (CBall)FindObjectOfType(typeof(CBall));
		score = GameProfile.profileManager.CurrentProfile().Score;
		shots = 5;
		levelEnded = false;
		ShowTexts();
	}

	void Update () {
		if (!levelEnded && shots == 0 && !ball.isFly) {
			levelEnded = true;
			EndLevel();
		}
	}

	public void DeleteLife() {
		shots--;
		ShowTexts();
	}

	public void AddPoints( int pointsFromObject, Vector3 position ) {
		score += pointsFromObject;
		points.transform.position = position;
		points.StartAnimation(pointsFromObject);
		ShowTexts();
	}

	private void ShowTexts() {
		textScore.text = "" + score;
		textShots.text = "" + shots;
	}

	/// <summary>
	/// Levels 1 and 2 open the win dialog; after level 3, the last, the name dialog takes the score
	/// to the ranking.
	/// </summary>
	private void EndLevel() {
		Player profile = GameProfile.profileManager.CurrentProfile();
		profile.SetPause(1);
		
		if (profile.Level < 3) {
			CDialogWinLevel dialogWinLevel = (CDialogWinLevel)Instantiate(Resources.Load("CDialogWinLevel", typeof(CDialogWinLevel)));
			dialogWinLevel.SetScore(score);
			dialogWinLevel.Hide();
			InGameDialogsManager.Instance().PushDialog(dialogWinLevel);
		} else {
			profile.SetLastScore(score, false);
			profile.SetRanking(true);
			DialogCreateProfile dialogCreateProfile = (DialogCreateProfile)Instantiate(Resources.Load("DialogCreateProfile", typeof(DialogCreateProfile)));
			dialogCreateProfile.Hide();
			InGameDialogsManager.Instance().PushDialog(dialogCreateProfile);
		}
	}
}
