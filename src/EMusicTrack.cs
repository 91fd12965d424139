/// <summary>
/// Enumerates three music tracks: MUSIC_MENU, MUSIC_STORY and MUSIC_LAST15.
/// </summary>
public enum EMusicTrack
{
	MUSIC_MENU,
	MUSIC_STORY,
	MUSIC_LAST15,
}
