/*
 * Checks single game rules in small offline scenes built from view texts: each test loads a
 * PlainScene, finds its components and drives them by direct calls, engine steps or frames, then
 * asserts on the meshes, frames, defaults, dialog stack and audio sources that result.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The rules that the game rests on: score badges, frame animations, target defaults, the dialog
// stack and the sounds.
public class GameRulesTests : GameTest
{
	[Fact]
	public void ScoreBadgeIsPickedByScoreBand()
	{
		// infoMeshes=5 creates five blank meshes, and the index of the filter's current mesh among
		// them tells which badge SetActualMesh picked.
		PlainScene("Info CTargetInfo MeshFilter MeshRenderer Animation infoMeshes=5");
		CTargetInfo info = Find<CTargetInfo>();

		int[] shown = new[] { -1, 0, 50, 51, 100, 101 }.Select(points => {
			info.SetActualMesh(points);
			return System.Array.IndexOf(info.infoMeshes, info.GetComponent<MeshFilter>().mesh);
		}).ToArray();

		// Read pairwise: -1 gives badge 0, 0 gives 1, 50 gives 4, 51 and 100 give 2, and 101 gives
		// 3.
		Assert.Equal(new[] { 0, 1, 4, 2, 2, 3 }, shown);
	}

	[Fact]
	public void FloatingPointsRiseAndComeBackToTheirPlaceUnderAParent()
	{
		// The Points object sits under a Panel placed at 1,1,0, so the checks on localPosition
		// show the rise is measured in the parent's space, not in world space.
		PlainScene("Panel pos=1,1,0\n\tPoints CPoints\n\t\tPointsTextGreen TextMesh");
		CPoints points = Find<CPoints>();

		points.StartAnimation(100);
		Frames(2);
		Assert.True(points.transform.localPosition.y > 0);
		// After 47 frames in all, the points are expected back exactly at their local origin.
		Frames(45);
		Assert.Equal(Vector3.zero, points.transform.localPosition);
	}

	[Fact]
	public void FrameAnimationLoopsOrStopsOnTheLastFrame()
	{
		PlainScene("Keeper CGoalkeeper MeshFilter MeshRenderer BoxCollider meshGoalkeeperObject=3 meshAnimateObject=2 goalkeeperMaterials=2\nLights CLights MeshRenderer BoxCollider");
		CGoalkeeper keeper = Find<CGoalkeeper>();
		MeshFilter filter = keeper.GetComponent<MeshFilter>();

		// With three meshes in the table, two steps of 0.1 s show the third one and a third step
		// wraps back to the first, so this table loops.
		EngineHost.Step(0.1f);
		EngineHost.Step(0.1f);
		Assert.Same(keeper.meshGoalkeeperObject[2], filter.mesh);
		EngineHost.Step(0.1f);
		Assert.Same(keeper.meshGoalkeeperObject[0], filter.mesh);

		keeper.SetMeshTable(keeper.meshAnimateObject, true);
		// A run over the two-mesh table started with false as its first argument and 5 as its
		// third: after six steps of 0.2 s it rests on the last frame, index 1, instead of
		// wrapping.
		keeper.StartAnimation(false, false, 5);
		for (int i = 0; i < 6; i++) {
			EngineHost.Step(0.2f);
		}
		Assert.Same(keeper.meshAnimateObject[1], filter.mesh);
		Assert.Equal(1, keeper.actualFrame);

		CLights lights = Find<CLights>();
		// Started with true as its first argument, the lights reach frame 1 after a single 0.2 s
		// step.
		lights.StartAnimation(true, false, 5);
		EngineHost.Step(0.2f);
		Assert.Equal(1, lights.actualFrame);
	}

	[Fact]
	public void TargetThatNamesNoSoundPlaysTheOneOfItsLevel()
	{
		// Neither target names a sound in its view, so the level 2 head falls back to its level's
		// sound while the judge gets its own.
		PlainScene("Head CBallhead MeshFilter MeshRenderer BoxCollider level=2 meshStaticObject=1 meshAnimateObject=1 tictacMaterials=2\nJudge CJudge MeshFilter MeshRenderer BoxCollider level=3 meshJudgeObject=1 meshAnimateObject=1 judgeMaterials=2");

		Assert.Equal(ESoundType.SOUND_LEVEL2_OTHERS, Find<CBallhead>().sound);
		Assert.Equal(ESoundType.SOUND_JUDGE, Find<CJudge>().sound);
		Assert.Equal(0, Find<CJudge>().stage);
		Assert.True(Find<CJudge>().isActive);
	}

	[Fact]
	public void DialogStackShowsTheTopDialogOnlyAndStartsEmptyInANewScene()
	{
		PlainScene("");
		InGameDialogsManager dialogs = InGameDialogsManager.Instance();
		// Both dialogs are copies of Resources prefabs and are hidden before they are pushed, so
		// the stack alone decides which one is shown.
		DialogInform below = (DialogInform)UnityEngine.Object.Instantiate(Resources.Load("DialogInform", typeof(DialogInform)));
		DialogWait top = (DialogWait)UnityEngine.Object.Instantiate(Resources.Load("DialogWait", typeof(DialogWait)));
		below.Hide();
		dialogs.PushDialog(below);
		top.Hide();
		dialogs.PushDialog(top);
		// Twenty frames give the top dialog's show transition time to reach a visibleWeight of 1.
		Frames(20);

		Assert.False(below.gameObject.activeInHierarchy);
		Assert.True(top.IsShow() && top.visibleWeight == 1);
		dialogs.PopDialog();
		Assert.True(below.IsShow());
		Assert.Same(below, dialogs.listOfDialogs.Single());

		// The host's scene loader is swapped for one that does nothing, so LoadLevel only runs the
		// switch and the check sees whether the dialog list starts empty.
		EngineHost.SceneLoader = name => { };
		Application.LoadLevel("next");
		Frames(1);
		Assert.Empty(InGameDialogsManager.Instance().listOfDialogs);
	}

	[Fact]
	public void MusicLoopsOneTrackAtATimeAndEventSoundsPlayOnce()
	{
		PlainScene("");
		SoundManager.PlayMusic(EMusicTrack.MUSIC_MENU);
		SoundManager.PlayMusic(EMusicTrack.MUSIC_STORY);
		CSoundsList.Instance().PlayEvent(ESoundType.SOUND_BALL_KICK);

		AudioSource[] sources = UnityEngine.Object.FindObjectsOfType(typeof(AudioSource)).Cast<AudioSource>().ToArray();
		// Sorting the clip:loop strings makes the check independent of the order FindObjectsOfType
		// returns; only the last music track remains, looping, beside the kick that plays once.
		Assert.Equal(new[] { "MUSIC_STORY:True", "SOUND_BALL_KICK:False" }, sources.Select(s => s.clip.name + ":" + s.loop).OrderBy(s => s));
		Assert.All(sources, s => Assert.True(s.isPlaying));
		SoundManager.StopAll();
		Assert.All(sources, s => Assert.False(s.isPlaying));
	}
}
