/*
 * These tests build small scenes from text, or none at all, for classes that no game scene holds,
 * and drive them with simulated frames, mouse and touches. They cover dialogs, the kick camera,
 * sprite atlases, profile storage and the map camera. Open<T> is shared by the dialog tests: it
 * loads a prefab named after the type and pushes it onto the dialog manager's stack. Some tests
 * change shared state (the resource folder, saved profiles, screen height), and the atlas test
 * puts the folder back in a finally block.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The classes that no scene of the game holds, each put into a plain scene.
public class PlainSceneTests : GameTest
{
	/// <summary>
	/// The prefab is looked up by the class's own name, so T needs a resource of that exact name.
	/// The dialog is hidden, pushed, and given two frames before the caller touches it.
	/// </summary>
	static T Open<T>() where T : BaseGUIElement
	{
		T dialog = (T)UnityEngine.Object.Instantiate(Resources.Load(typeof(T).Name, typeof(T)));
		dialog.Hide();
		InGameDialogsManager.Instance().PushDialog(dialog);
		Frames(2);
		return dialog;
	}

	[Fact]
	public void WelcomeTitleOneOpensTheStartScreenAndTitlesAreTintedByButtonState()
	{
		// Creating the welcome dialog puts another dialog on top of it. That one is closed first,
		// so the stack is empty before the title buttons are tried.
		PlainScene("");
		DialogWelcome welcome = (DialogWelcome)UnityEngine.Object.Instantiate(Resources.Load("DialogWelcome", typeof(DialogWelcome)));
		Frames(2);
		Click(TopDialog().transform.FindChild("DialogButtonClose"));
		Assert.Empty(InGameDialogsManager.Instance().listOfDialogs);

		Transform title = welcome.transform.FindChild("ButtonGameTitle1");
		Click(title);
		Assert.IsType<DialogStartKopnijSobie>(TopDialog());

		Transform other = welcome.transform.FindChild("ButtonGameTitle3");
		// The title's text starts in the asserted colour. One frame of the mouse resting over the
		// button, not pressed, must turn it white.
		Material text = other.FindChild("TextButton").renderer.material;
		Assert.Equal(new Color(0, 0.55f, 0.23f, 1).ToString(), text.color.ToString());
		EngineHost.SetMouse(Camera.main.WorldToScreenPoint(other.position), false);
		Frames(1);
		Assert.Equal(Color.white.ToString(), text.color.ToString());
	}

	[Fact]
	public void OptionsSliderReportsItsValueCheckboxTogglesAndOkCloses()
	{
		PlainScene("");
		DialogOptions options = Open<DialogOptions>();
		DialogSlider slider = options.transform.FindChild("DialogSliderMusicVolume").GetComponent<DialogSlider>();
		// -1 cannot be a slider value, so a missing change event fails the next assertion.
		float reported = -1;
		slider.OnSliderChangeValue += (sender, value) => reported = value;
		DialogCheckbox checkbox = options.transform.FindChild("Checkbox1").GetComponent<DialogCheckbox>();

		Touch(slider.transform.position + new Vector3(0.5f, 0, 0), TouchPhase.Began, TouchPhase.Moved, TouchPhase.Ended);
		// The expected value is the assertion's own formula for a touch half a unit right of the
		// slider's centre: (0.5 + 1) * 1.03 / 2 = 0.7725, within 0.001.
		Assert.Equal((0.5f + 1) * 1.03f / 2, reported, 0.001f);
		Touch(checkbox.transform.position, TouchPhase.Began, TouchPhase.Ended);
		Assert.True(checkbox.checboxSelected);
		Assert.True(checkbox.transform.FindChild("checkbox_on").gameObject.activeInHierarchy);
		// A second tap must turn the checkbox off again, so each tap toggles it.
		Touch(checkbox.transform.position, TouchPhase.Began, TouchPhase.Ended);
		Assert.False(checkbox.checboxSelected);

		// A tap whose touch also raises the mouse's events clicks OK once.
		Vector3 point = Camera.main.WorldToScreenPoint(options.transform.FindChild("DialogButtonOK").position);
		// Each frame sets the touch and the mouse together: pressed on Began, released on Ended.
		// Any logged "Exception" fails the test, and the dialog must then be gone from the stack
		// and the scene.
		Assert.DoesNotContain("Exception", Output(() => {
			foreach ((TouchPhase phase, bool held) in new[] { (TouchPhase.Began, true), (TouchPhase.Ended, false) }) {
				EngineHost.SetTouches(new Touch { position = point, phase = phase });
				EngineHost.SetMouse(point, held);
				Frames(1);
			}
		}));
		Assert.Empty(InGameDialogsManager.Instance().listOfDialogs);
		Assert.Null(Find<DialogOptions>());
	}

	[Fact]
	public void JoystickCameraPicksTheStageKicksAndShowsOnlyTheActiveLevel()
	{
		// The shared game view is used without its first line and gets a camera, an arrow joystick
		// and two goalkeepers. "Far" is given level=2, and only it must stay hidden and without a
		// working collider.
		string[] game = File.ReadAllLines(Path.Combine(System.AppContext.BaseDirectory, "Scenes", "game_common.view"));
		string target = " MeshFilter MeshRenderer BoxCollider meshGoalkeeperObject=1 meshAnimateObject=1 goalkeeperMaterials=2";
		PlainScene(string.Join("\n", game.Skip(1)) + "\n"
			+ "Camera2 Camera CGameCamera pos=0,0,-20 orthographicSize=2.7 arrowJoystick=Arrow ball=Ball player=Player circles=Circle1,Circle2,Circle3 garbevexTable=Near,Far\n"
			+ "Arrow CArrowJoystick MeshRenderer pos=0,-1.8,-8\n\tArrowJoystickChild MeshRenderer\n"
			+ "Near CGoalkeeper" + target + " pos=3,2,0\nFar CGoalkeeper" + target + " pos=-3,2,0 level=2");
		CBall ball = Find<CBall>();
		Frames(1);
		Assert.True(Find<CGoalkeeper>().renderer.enabled);
		Assert.False(GameObject_("Far").renderer.enabled);
		Assert.False(GameObject_("Far").GetComponent<BoxCollider>().enabled);

		// Pressing on the ball and dragging 0.2 to the right over two frames should reach ball
		// stage 1 and light the first two of the three circles.
		EngineHost.SetMouse(Camera.main.WorldToScreenPoint(ball.transform.position), true);
		Frames(1);
		EngineHost.SetMouse(Camera.main.WorldToScreenPoint(ball.transform.position + new Vector3(0.2f, 0, 0)), true);
		Frames(1);
		Assert.Equal(1, ball.ballStage);
		Assert.Equal(new[] { true, true, false }, Find<CGameCamera>().circles.Select(c => c.renderer.enabled));
		// Releasing at the current mouse position makes the kick. The ball then flies, the player
		// is shown, and the panel's shot counter reads "4".
		EngineHost.SetMouse(Input.mousePosition, false);
		Frames(1);

		Assert.True(ball.isFly);
		Assert.True(ball.player.renderer.enabled);
		Assert.Equal("4", Text(Find<CGamePanel>(), "TextShots"));
	}

	static GameObject GameObject_(string name)
	{
		// Single throws unless exactly one object has this name.
		return EngineHost.Objects().Single(go => go.name == name);
	}

	[Fact]
	public void SpriteAtlasesLoadAndAFramePutsItsTilingOffsetAndSizeOnARenderer()
	{
		PlainScene("Sprite CSpriteHelper MeshRenderer fileName=tea spriteName=frame autoSetup=True");

		Assert.Equal(32, CSpriteManager.Get().GetDictionaryOfSprites().Count);
		Assert.Same(CSpriteManager.Get(), CSpriteManager.Get());
		Transform sprite = GameObject_("Sprite").transform;
		Assert.Equal(new Vector3(0.64f, 0.64f, 1), sprite.localScale);
		CSprite frame = CSpriteManager.Get().GetSprite("tea", "frame");
		frame.tiling = new Vector2(0.25f, 0.5f);
		frame.ApplyToGameObject(sprite.gameObject, 0);
		Assert.Equal(0.25f, sprite.renderer.materials[0].mainTextureScale.x);

		Vector2 tiling = Vector2.zero, offset = Vector2.zero;
		// Each cell is 64 / 256 = 0.25 of the texture in both directions. With these arguments the
		// offset is (0.5, 0.5).
		UVCutter.GetUVFromID(new Texture2D(256, 256), 2, 1, 64, 64, ref tiling, ref offset);
		Assert.Equal((0.25f, 0.25f, 0.5f, 0.5f), (tiling.x, tiling.y, offset.x, offset.y));
		// Tiling is 64/256 = 0.25 by 128/256 = 0.5. The y offset counts up from the bottom: 1 -
		// 128/256 = 0.5.
		UVCutter.ConvertRectToUV(new Rect(0, 0, 64, 128), new Vector2(256, 256), ref tiling, ref offset);
		Assert.Equal((0.25f, 0.5f, 0f, 0.5f), (tiling.x, tiling.y, offset.x, offset.y));
	}

	[Fact]
	public void TrimmedAtlasFramesGetAMeshOffsetAndFlippedUvs()
	{
		string folder = Resources.folder;
		// Atlases are read from a fresh temporary folder, so the real resources stay untouched.
		// The finally block restores the folder for the other tests.
		Resources.folder = Directory.CreateTempSubdirectory().FullName;
		File.WriteAllText(Path.Combine(Resources.folder, "trim.xml"), "<sprites><SubTexture name=\"t\" x=\"0\" y=\"0\" width=\"64\" height=\"64\" tw=\"256\" th=\"256\" sw=\"200\" sh=\"100\" scx=\"40\" scy=\"20\" scw=\"64\" sch=\"64\"/><SubTexture name=\"p\" x=\"64\" y=\"0\" width=\"64\" height=\"64\" tw=\"256\" th=\"256\"/></sprites>");
		try {
			CSpriteManager manager = new CSpriteManager();
			manager.LoadSprites("trim");
			CSprite trimmed = manager.GetSprite("trim", "t"), plain = manager.GetSprite("trim", "p");

			Assert.True(trimmed.IsTrimmed);
			Assert.Equal(new Vector3(-1.2f, -0.6f, 0), trimmed.meshOffset);
			// V is flipped: the frame's rows 0 to 64 of 256 become 1 - 64/256 = 0.75 up to 1.
			Assert.Equal((0.75f, 1f), (trimmed.uvFrom.y, trimmed.uvTo.y));
			Assert.False(plain.IsTrimmed);
			Assert.Equal(Vector3.zero, plain.meshOffset);
			// The untrimmed frame spans x 64 to 128, which is 0.25 to 0.5 of the width, and it
			// gets no mesh offset.
			Assert.Equal((0.25f, 0.5f), (plain.uvFrom.x, plain.uvTo.x));
		} finally {
			Resources.folder = folder;
		}
	}

	[Fact]
	public void BinaryProfilesAreSavedLoadedSortedByScoreAndRemoved()
	{
		CProfileManager profiles = new CProfileManager();
		profiles.CreateProfileName("Ann");
		profiles.CreateProfileName(string.Empty);
		profiles.CreateProfileName("Cy");
		profiles.GetProfile(0).SetScore(10, false);
		profiles.GetProfile(1).SetScore(30, true);
		profiles.GetProfile(2).SetScore(20, false);
		profiles.Save();

		// A second manager has to read back what Save wrote. The empty name comes back as
		// "Player", and the last profile created stays current.
		CProfileManager loaded = new CProfileManager();
		Assert.Equal(new[] { "Ann", "Player", "Cy" }, loaded.ProfilesList().Select(p => p.Name));
		Assert.Equal((2, 30), (loaded.GetProfile(1).Level, loaded.GetProfile(1).Score));
		Assert.Equal("Cy", loaded.CurrentProfile().Name);
		// Sorting orders by score, highest first (30, 20, 10), and leaves the current profile
		// unchanged.
		loaded.SortProfileList();
		Assert.Equal(new[] { "Player", "Cy", "Ann" }, Enumerable.Range(0, 3).Select(i => loaded.GetSortedProfile(i).Name));
		Assert.Equal("Cy", loaded.CurrentProfile().Name);
		loaded.SetCurrentProfileNumber(1);
		// Removing index 2 ("Cy") leaves "Player" current. Removing index 0 then shifts the
		// current index down to 0 with one profile left.
		loaded.RemoveProfile(2);
		Assert.Equal("Player", loaded.CurrentProfile().Name);
		loaded.RemoveProfile(0);
		Assert.Equal((1, 0), (loaded.GetProfilesCount(), loaded.GetCurrentProfileNumber()));
	}

	[Fact]
	public void XmlProfilesAreSavedAndLoadedFromFileAndText()
	{
		PlainScene("");
		GameProfile.profileManager.CurrentProfile().SetScore(40, true);
		GameProfile.profileManager.Save();

		string path = Path.Combine(Application.persistentDataPath, "kopnijsobie.xml");
		Player loaded = PlayerContainer.Load(path).Players.Single();
		Assert.Equal(("Player", 2, 40), (loaded.Name, loaded.Level, loaded.Score));
		Assert.Equal("Player", PlayerContainer.LoadFromText(File.ReadAllText(path)).Players.Single().Name);
		Assert.Equal(0, PlayerPrefs.GetInt("CurrentProfileNumber"));

		// With the manager cleared, loading a scene that holds CProfilePlayersManager must rebuild
		// it from the saved XML, so the score of 40 comes back.
		GameProfile.profileManager = null;
		EngineHost.LoadScene("NextStart CProfilePlayersManager");
		Frames(1);
		Assert.Equal(40, GameProfile.profileManager.playerCollection.Players.Single().Score);
	}

	[Fact]
	public void MapCameraSizeFollowsTheScreenHeight()
	{
		// With a screen 320 pixels high, the map camera's size and position must come out as the
		// asserted values.
		UnityEngine.Screen.height = 320;
		EngineHost.LoadScene("Camera Camera ResolutionManagerMap pos=0,0,-20 mainCamera=Camera");

		Assert.Equal(3.4f, Camera.main.orthographicSize);
		Assert.Equal(new Vector3(0, 0, -15), Camera.main.transform.localPosition);
	}
}
