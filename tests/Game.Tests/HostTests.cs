/*
 * Plays the whole game through GameHost's text commands (click on a named object, press, hold and
 * release at a point, frames, type, back) against a local highscore server, and checks the scenes,
 * dialogs, profile and score that follow from the menu, the rating and rules screens, aiming and
 * shooting, and the ends of the three levels.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

// The game started from the host, played through its commands.
public class HostTests : GameTest
{
	/// <summary>
	/// Counts the aiming circles that are drawn, which the aiming tests read as a sign of the
	/// chosen stage.
	/// </summary>
	static int Circles()
	{
		return Find<CGameCameraArrow>().circles.Count(c => c.renderer.enabled);
	}

	static string Score()
	{
		return Text(Find<CGamePanel>(), "TextScore");
	}

	// Play, and the level 1 hint closed.
	GameHost StartLevelOne(params (string, int)[] entries)
	{
		GameHost game = StartGame(entries);
		game.Run("click DialogButtonPlay");
		game.Run("click DialogButtonClose");
		return game;
	}

	/// <summary>
	/// Aims with a press and release at the given point, then clicks the ball to shoot.
	/// </summary>
	static void Shoot(GameHost game, string aim)
	{
		game.Run("press " + aim);
		game.Run("release " + aim);
		game.Run("click Ball");
	}

	/// <summary>
	/// Five clicks on the ball use up the five shots a level starts with, and the frames let the
	/// last flight end so the end-of-level dialog appears.
	/// </summary>
	static GameHost PlayToLevelEnd(GameHost game)
	{
		for (int shot = 0; shot < 5; shot++) {
			game.Run("click Ball");
		}
		game.Run("frames 30");
		return game;
	}

	[Fact]
	public void MenuStartRegistersTheManagerDownloadsTheRankingAndOpensTheStartScreen()
	{
		// Ann's posted score is what the download at start is expected to bring into the player
		// collection.
		StartGame(("Ann", 120));

		CProfilePlayersManager manager = Find<CProfilePlayersManager>();
		Assert.Same(manager, GameProfile.profileManager);
		Assert.Equal("Ann", manager.playerCollection.Players.Single().Name);
		Assert.IsType<DialogStartKopnijSobie>(TopDialog());
		AudioSource music = UnityEngine.Object.FindObjectsOfType(typeof(AudioSource)).Cast<AudioSource>().Single(s => s.loop);
		Assert.True(music.isPlaying);
		Assert.Equal("MUSIC_MENU", music.clip.name);
	}

	[Fact]
	public void PlayCreatesThePlayerProfileAndLoadsTheFirstLevel()
	{
		GameHost game = StartGame();

		game.Run("click DialogButtonPlay");

		Assert.Equal("game_main", game.Scene);
		Assert.Equal("Player", Profile().Name);
		Assert.NotNull(Find<CWelder>());
	}

	[Fact]
	public void RulesShowSixTextsAndLeadBackToTheStartScreenTheRankingOrPlay()
	{
		GameHost game = StartGame();

		game.Run("click DialogButtonRules");
		DialogRules rules = Assert.IsType<DialogRules>(TopDialog());
		for (int i = 1; i <= 6; i++) {
			Assert.NotEmpty(Text(rules.transform.FindChild("Texts"), "Text" + i));
		}
		game.Run("click DialogButtonClose");
		Assert.IsType<DialogStartKopnijSobie>(TopDialog());
		Assert.Single(InGameDialogsManager.Instance().listOfDialogs);

		game.Run("click DialogButtonRules");
		game.Run("click DialogButtonRating");
		Assert.IsType<DialogRating>(TopDialog());

		game.Run("click DialogButtonPlay");
		Assert.Equal("game_main", game.Scene);
	}

	[Fact]
	public void RatingListsEightDownloadedPlayersBestFirstAndLeadsBack()
	{
		// Nine entries P1 to P9 score 10 to 90; the list has eight rows, so P9 with 90 comes first
		// at number 1 and P2 is last, leaving P1 out.
		GameHost game = StartGame(Enumerable.Range(1, 9).Select(i => ("P" + i, i * 10)).ToArray());

		game.Run("click DialogButtonRating");
		DialogRating rating = Assert.IsType<DialogRating>(TopDialog());
		CRatingUser first = rating.ratingUsers[0], last = rating.ratingUsers[7];
		Assert.Equal(new[] { "P9", "90", "1" }, new[] { Text(first, "TextName"), Text(first, "TextPoints"), Text(first.transform.FindChild("Number"), "TextButton") });
		Assert.Equal("P2", Text(last, "TextName"));
		Assert.True(last.transform.FindChild("TextName").renderer.enabled);
		Assert.False(rating.transform.FindChild("InfoText").renderer.enabled);

		game.Run("click DialogMenu");
		Assert.IsType<DialogStartKopnijSobie>(TopDialog());
		// With the server stopped, opening the rating again must print no exception and still show
		// the list fetched before.
		server.Stop();
		Assert.DoesNotContain("Exception", Output(() => game.Run("click DialogButtonRating")));
		Assert.Equal("P9", Text(((DialogRating)TopDialog()).ratingUsers[0], "TextName"));
		game.Run("click DialogButtonRules");
		Assert.IsType<DialogRules>(TopDialog());
	}

	[Fact]
	public void RatingWithoutConnectionAsksToConnect()
	{
		// Reachability is cleared before StartGame, so the rating screen shows its info text and
		// hides the rows.
		iPhoneSettings.internetReachability = iPhoneNetworkReachability.NotReachable;
		GameHost game = StartGame(("Ann", 120));

		game.Run("click DialogButtonRating");

		DialogRating rating = Assert.IsType<DialogRating>(TopDialog());
		Assert.Contains("Internetu", Text(rating, "InfoText"));
		Assert.True(rating.transform.FindChild("InfoText").renderer.enabled);
		Assert.False(rating.ratingUsers[0].transform.FindChild("TextName").renderer.enabled);
		game.Run("click DialogButtonClose");
		Assert.IsType<DialogStartKopnijSobie>(TopDialog());
	}

	[Fact]
	public void InfoOpensTheInfoDialogAndItsCloseGoesBack()
	{
		GameHost game = StartGame();

		game.Run("click DialogButtonInfo");
		Assert.IsType<DialogInform>(TopDialog());
		game.Run("click DialogButtonClose");

		Assert.IsType<DialogStartKopnijSobie>(TopDialog());
		Assert.Null(Find<DialogInform>());
	}

	[Fact]
	public void FacebookShowsTheShareDialogAndCloseClosesTheStartScreen()
	{
		GameHost game = StartGame();
		// The share dialog is only printed, so the check reads the captured console.
		Assert.Contains("Share dialog: link=http://www.brand.example/", Output(() => game.Run("click DialogButtonFacebook")));

		game.Run("click DialogButtonClose");
		Assert.Empty(InGameDialogsManager.Instance().listOfDialogs);
		Assert.Null(Find<DialogStartKopnijSobie>());
	}

	[Fact]
	public void FirstLevelHintPausesPlayUntilClosed()
	{
		GameHost game = StartGame();
		game.Run("click DialogButtonPlay");
		Assert.IsType<DialogWait>(TopDialog());
		// While the hint is up the profile's Pause is 1 and aiming still reacts; closing the hint
		// sets Pause back to 0.
		Assert.Equal(1, Profile().Pause);

		game.Run("press 0 -0.25");
		Assert.Equal(2, Circles());
		game.Run("release 0 -0.25");
		game.Run("click DialogButtonClose");

		Assert.Equal(0, Profile().Pause);
		Assert.Empty(InGameDialogsManager.Instance().listOfDialogs);
	}

	[Fact]
	public void AimingPicksTheStageByLengthAndAMissBringsTheBallBack()
	{
		GameHost game = StartLevelOne();
		CBall ball = Find<CBall>();

		// Higher aim points pick higher stages: y -0.85 gives stage 0 with one circle, -0.55 stage
		// 1 with two and -0.25 stage 2 with three.
		game.Run("press 0 -0.85");
		Assert.Equal((0, 1), (ball.ballStage, Circles()));
		game.Run("hold 0 -0.55");
		Assert.Equal((1, 2), (ball.ballStage, Circles()));
		game.Run("hold 0 -0.25");
		Assert.Equal((2, 3), (ball.ballStage, Circles()));
		game.Run("hold -1.2 -1");
		game.Run("release -1.2 -1");
		// A second press and release at 1,-1.6 is expected to leave the arrow head where the first
		// aim put it.
		game.Run("press 1 -1.6");
		game.Run("release 1 -1.6");
		Assert.Equal(new Vector3(-1.2f, -1f, -8), ball.arrowHead.position);

		// Pressing at the ball and letting go in place fires it: it flies left as the aim at -1.2
		// set, shrinks and uses a shot, and after 30 more frames it is back at its start with no
		// points.
		game.Run("press 0 -1.8");
		EngineHost.SetMouse(Camera.main.WorldToScreenPoint(new Vector3(0, -1.8f, 0)), false);
		Frames(3);
		Assert.True(ball.isFly);
		Assert.True(ball.rigidbody.velocity.x < 0);
		Assert.True(ball.transform.localScale.x < ball.startScale.x);
		Assert.Equal("4", Text(Find<CGamePanel>(), "TextShots"));
		Frames(30);
		Assert.False(ball.isFly);
		Assert.Equal(ball.startPosition, ball.transform.position);
		Assert.Equal("0", Score());

		// Dragging from the ball to 0,1 and releasing there also fires, leaving three shots.
		game.Run("press 0 -1.8");
		game.Run("hold 0 1");
		game.Run("release 0 1");
		Assert.Equal("3", Text(Find<CGamePanel>(), "TextShots"));
	}

	[Fact]
	public void HitAddsTheTargetsPointsAndOtherStagesLetTheBallPass()
	{
		GameHost game = StartLevelOne();

		// Stage 1 hits the welder for 100 points while the goalkeeper stays active.
		Shoot(game, "0 -0.55");
		Assert.Equal("100", Score());
		Assert.Equal("100", Text(Find<CPoints>(), "PointsTextGreen"));
		Assert.False(Find<CWelder>().isActive);
		Assert.True(Find<CGoalkeeper>().isActive);
		Assert.True(Find<CTargetInfo>().renderer.enabled);
		Assert.False(Find<CBall>().isFly);

		// Stage 2 hits the bird for 250 more, 350 in all, and again the goalkeeper stays active.
		Shoot(game, "0 -0.25");
		Assert.Equal("350", Score());
		Assert.False(Find<CBird>().isActive);
		Assert.True(Find<CGoalkeeper>().isActive);
	}

	[Fact]
	public void EveryTargetClassStandsInALevelScene()
	{
		GameHost game = StartGame();
		game.Run("click DialogButtonPlay");
		var placed = new System.Collections.Generic.HashSet<Type>();
		foreach (string level in new[] { "game_main", "game_main_level2", "game_main_level3" }) {
			Application.LoadLevel(level);
			Frames(1);
			placed.UnionWith(UnityEngine.Object.FindObjectsOfType(typeof(CAnimateObject)).Select(o => o.GetType()));
		}
		Type[] targets = typeof(CAnimateObject).Assembly.GetTypes().Where(t => t.IsSubclassOf(typeof(CAnimateObject))).ToArray();
		// 26 is the expected number of CAnimateObject subclasses in the game assembly, and each
		// must be found in at least one of the three level scenes.
		Assert.Equal(26, targets.Length);
		Assert.Subset(placed, targets.ToHashSet());
	}

	[Fact]
	public void EndOfLevelOneNextLevelSavesTheScoreAndLoadsLevelTwo()
	{
		GameHost game = StartLevelOne();
		for (int shot = 0; shot < 4; shot++) {
			game.Run("click Ball");
		}
		// The fifth shot is fired by hand so the test can check that no dialog shows while the
		// ball is still in flight.
		game.Run("press 0 -1.8");
		EngineHost.SetMouse(Input.mousePosition, false);
		Frames(2);
		Assert.True(Find<CBall>().isFly);
		Assert.Null(TopDialog());
		game.Run("frames 30");

		Assert.IsType<CDialogWinLevel>(TopDialog());
		Assert.Equal(1, Profile().Pause);
		// Going on saves level 2 with the 100 points of level one and leaves the dialog stack
		// empty.
		game.Run("click DialogNextLevel");

		Assert.Equal("game_main_level2", game.Scene);
		Assert.Equal((2, 100), (Profile().Level, Profile().Score));
		Assert.Equal("100", Score());
		Assert.Empty(InGameDialogsManager.Instance().listOfDialogs);
	}

	[Fact]
	public void EndOfLevelPlayAgainReplaysAndCloseGoesToTheMenu()
	{
		GameHost game = StartLevelOne();
		PlayToLevelEnd(game);

		game.Run("click DialogPlayAgain");
		Assert.Equal("game_main", game.Scene);
		// Playing again restarts level one with the score back at 0 and five shots.
		Assert.Equal((1, 0), (Profile().Level, Profile().Score));
		Assert.Equal("5", Text(Find<CGamePanel>(), "TextShots"));

		// As at the first start, the level one hint is closed before playing again.
		game.Run("click DialogButtonClose");
		PlayToLevelEnd(game);
		game.Run("click DialogClose");
		Assert.Equal("menu_main", game.Scene);
	}

	[Fact]
	public void EndOfLevelThreePostsTheNamedScoreAndTheMenuShowsTheRanking()
	{
		GameHost game = StartLevelOne(("Bob", 50));
		PlayToLevelEnd(game).Run("click DialogNextLevel");
		PlayToLevelEnd(game).Run("click DialogNextLevel");
		PlayToLevelEnd(game);

		// After level three a profile dialog asks for a name before the score is posted.
		Assert.IsType<DialogCreateProfile>(TopDialog());
		game.Run("click DialogButtonYes");
		Assert.Equal("game_main_level3", game.Scene);
		// Ann, typed last, is the name that appears in the ranking, with 300 points above Bob's
		// 50.
		game.Run("type Annabelle Smithson");
		game.Run("type Ann");
		game.Run("click DialogButtonYes");

		Assert.Equal("menu_main", game.Scene);
		DialogRating rating = Assert.IsType<DialogRating>(TopDialog());
		Assert.Equal(new[] { "Ann", "300" }, new[] { Text(rating.ratingUsers[0], "TextName"), Text(rating.ratingUsers[0], "TextPoints") });
		Assert.Equal("Bob", Text(rating.ratingUsers[1], "TextName"));
		Assert.False(Profile().ShowRanking);
	}

	[Fact]
	public void GameCameraFollowsTheScreenHeightAndBackReturnsToTheMenu()
	{
		UnityEngine.Screen.height = 768;
		Application.platform = RuntimePlatform.Android;
		GameHost game = StartGame();
		game.Run("click DialogButtonPlay");

		// With a 768 pixel high screen the game camera is expected at orthographicSize 3.33 and
		// the panel at a matching place; with the platform set to Android, back leads to the menu.
		Assert.Equal(3.33f, Camera.main.orthographicSize);
		Assert.Equal(new Vector3(-0.045f, -0.71f, -8), Find<CGamePanel>().transform.position);
		game.Run("back");
		Assert.Equal("menu_main", game.Scene);
	}
}
