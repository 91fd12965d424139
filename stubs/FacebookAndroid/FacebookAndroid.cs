// Stand-in for the Android share plug-in: prints the post that the share dialog would show.
public static class FacebookAndroid
{
	static string appId;

	public static bool init(string facebookAppId)
	{
		appId = facebookAppId;
		return true;
	}

	public static void showPostMessageDialogWithOptions(string link, string name, string picture, string caption)
	{
		UnityEngine.Debug.Log("Share dialog: link=" + link + ", name=" + name + ", picture=" + picture + ", caption=" + caption);
	}
}
