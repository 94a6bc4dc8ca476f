/*
 * Plays levels through Play and checks what the game's scripts do to the scene: the palette built
 * from the drawing's fill colours, the parts' fills, the three modes, tips, the in-game menu,
 * screenshots and the landscape layout of scene02. Tests that need another start state set
 * PlayerPrefs between Play.Fresh and Run, with prefMode 1 for free mode and 2 for painting, and
 * prefIndices choosing how tips show. Play.WinScene01 and Play.Red, Blue and Green are ready-made
 * scripts that the tests join with their own steps.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>A level: play and painter on the level's camera.</summary>
public class LevelTests
{
	/// <summary>
	/// Fill colours of the buttonColor objects in the order Play.Tagged gives them, so palette
	/// index 0 is the first colour.
	/// </summary>
	static Color[] Palette() => Play.Tagged("buttonColor").Select(b => b.GetComponent<RageSpline>().GetFillColor1()).ToArray();

	[Fact]
	public void TheDrawingsFillColoursMakeThePaletteAndThePartsTurnWhite()
	{
		Play.Fresh();
		Play.Run("wait 0.1", "scene01");
		// ear (0.805, 0.05, 0.05) is merged into body's red; eye (white), outline (black) and shadow (no fill) are left out
		Assert.Equal(new[] { Play.red, Play.blue, Play.green }, Palette());
		foreach (string part in new[] { "body", "ear", "sky", "grass", "eye" }) Assert.Equal(Color.white, Play.Fill(part));
		Assert.Equal(new Color(0, 0, 0), Play.Fill("outline"));
		GameObject[] buttons = Play.Tagged("buttonColor");
		// The first button sits 7 units above the second one.
		Assert.Equal(buttons[1].transform.position.y + 7, buttons[0].transform.position.y, 3);
		// The cursor starts filled with the first palette colour.
		Assert.Equal(Play.red, Play.Fill("cursor(Clone)"));
	}

	[Fact]
	public void NormalModeChecksEachPartAndTheLastRightOneWins()
	{
		Play.Fresh();
		// The first look comes after the blue click on body, so its "sound ko" falls in element 0
		// and the red click's "sound ok" in element 1; a right colour clears body's texturing to
		// None.
		string output = Play.Run(Play.Blue.Replace("click", "wait 1.6;click") + ";click body;look;" + Play.Red + ";click body;look", "scene01");
		string[] looks = output.Split("scene scene01");
		Assert.Contains("spline body RGBA(0.000, 0.320, 0.560, 1.000) textureKO", looks[1]);
		Assert.Contains("sound ko", looks[0]);
		Assert.Contains("sound ok", looks[1]);
		Assert.Equal(RageSpline.UVMapping.None, Play.Get<RageSpline>("body").GetTexturing1());
		Assert.DoesNotContain("WIN", output);

		Play.Fresh();
		// A won level removes the palette buttons, and the back button no longer shows after WIN.
		output = Play.Run(Play.WinScene01 + ";look", "scene01");
		Assert.Contains("WIN", output);
		Assert.Contains("sound win", output);
		Assert.True(Play.Get<Animation>("grass").isPlaying);
		Assert.Empty(Play.Tagged("buttonColor"));
		Assert.DoesNotContain("buttonBack(Clone)", output.Split("WIN")[1]);
		Play.Run("wait 0.5", "0");
		Assert.True(SaveLoad.savedGame.IsLevelWon("scene01"));
		Assert.NotNull(GameObject.Find("scene01/ImageC"));
		Scenes.Register();
		Play.Run("wait 0.1", "_menu");
		Assert.Equal("scene01 done", GameObject.Find("scene01").GetComponent<Renderer>().material.name);
	}

	[Fact]
	public void TheGradientPartsSecondColourPingPongsAfterTheWin()
	{
		Play.Fresh();
		Play.Run(Play.WinScene01, "scene01");
		// The sky is read right after the win and again 0.3 s into the next run; a different fill
		// shows its second colour still moving.
		Color early = Play.Fill("sky");
		Play.Run("wait 0.3", "1");
		Assert.NotEqual(early, Play.Fill("sky"));
	}

	[Fact]
	public void FreeModeTakesAnyColourAndThePlayButtonWins()
	{
		Play.Fresh();
		PlayerPrefs.SetInt("prefMode", 1);
		// Free mode keeps the blue on body with no ko sound, and the play button wins without
		// marking scene01 won in the save.
		string output = Play.Run("wait 1.6;" + Play.Blue + ";click body;click buttonPlay(Clone);wait 1", "scene01");
		Assert.Equal(Play.blue, Play.Fill("body"));
		Assert.DoesNotContain("sound ko", output);
		Assert.Contains("WIN", output);
		Assert.Contains("sound win", output);
		Assert.False(SaveLoad.savedGame.IsLevelWon("scene01"));
	}

	[Fact]
	public void PaintingModeDrawsStrokesInTheChosenColour()
	{
		Play.Fresh();
		PlayerPrefs.SetInt("prefMode", 2);
		string look = Play.Run("wait 1.6;" + Play.Green + ";down 300 400;move 320 400;move 340 420;up;move 400 400;look", "scene01");
		Assert.True(Play.Get<painter>("Main Camera").enabled);
		// the tap on the palette button, then the three points of the stroke; none once the button is up
		Assert.Equal(4, Play.Count(look, "spline brushMark(Clone)"));
		Assert.Contains("brushMark(Clone) RGBA(0.529, 0.694, 0.000, 1.000) brushMark at (340, 420)", look);
		Assert.DoesNotContain("brushMark at (400, 400)", look);
		// Marks are placed at z -1.
		Assert.Equal(-1, GameObject.Find("brushMark(Clone)").transform.position.z);
	}

	[Fact]
	public void SceneLibreHasTwentyColoursInTwoRowsThatThePaletteButtonSwaps()
	{
		Play.Fresh();
		Play.Run("wait 1.6", "sceneLibre");
		GameObject[] buttons = Play.Tagged("buttonColor");
		Assert.Equal(20, buttons.Length);
		// Ten of the twenty buttons start at x >= 0; the palette button shifts them 300 to the
		// left, bringing button 11 to x >= 0.
		Assert.Equal(10, buttons.Count(b => b.transform.position.x >= 0));
		float firstRow = buttons[1].transform.position.x;
		Play.Run("wait 1.6;click buttonPalette(Clone);wait 0.2", "sceneLibre");
		Assert.Equal(firstRow - 300, Play.Tagged("buttonColor")[1].transform.position.x, 3);
		Assert.True(Play.Tagged("buttonColor")[11].transform.position.x >= 0);
	}

	[Fact]
	public void TipsShowEachPartsRightColourOrComeWithAButton()
	{
		Play.Fresh();
		// With prefIndices 2 the four tips show from the start in their parts' right colours and
		// go on the win; with 1 none shows until the tips button, and each further press toggles
		// them.
		PlayerPrefs.SetInt("prefIndices", 2);
		Play.Run("wait 0.1", "scene01");
		Color[] tips = Play.Tagged("indice").Select(t => t.GetComponent<RageSpline>().GetFillColor1()).ToArray();
		Assert.Equal(new[] { Play.red, Play.red, Play.blue, Play.green }, tips);
		Play.Run(Play.WinScene01, "scene01");
		Assert.Empty(Play.Tagged("indice"));

		Play.Fresh();
		PlayerPrefs.SetInt("prefIndices", 1);
		Play.Run("wait 1.6", "scene01");
		Assert.Empty(Play.Tagged("indice"));
		Play.Run("wait 1.6;click buttonTips(Clone);wait 0.2", "scene01");
		Assert.Equal(4, Play.Tagged("indice").Length);
		Play.Run("wait 1.6;click buttonTips(Clone);wait 0.2;click buttonTips(Clone);wait 0.2", "scene01");
		Assert.Empty(Play.Tagged("indice"));
	}

	[Fact]
	public void BackReloadAndTheInGameMenusNext()
	{
		Play.Fresh();
		Play.Run("wait 1.6;click buttonBack(Clone);wait 1.3", "scene01");
		Assert.Equal("_menu_nouveau", Application.loadedLevelName);
		// On a won level the sky click and menuReload restart scene01, with body white again.
		Play.Run(Play.WinScene01 + ";click sky;click menuReload;wait 1.3", "scene01");
		Assert.Equal("scene01", Application.loadedLevelName);
		Assert.Equal(Color.white, Play.Fill("body"));
		// A click on body shows menuNext and the next click hides it.
		string output = Play.Run(Play.WinScene01 + ";click body;look;click body;look", "scene01");
		Assert.Contains("spline menuNext", output.Split("scene scene01")[1]);
		Assert.DoesNotContain("spline menuNext", output.Split("scene scene01")[2]);
		Play.Run(Play.WinScene01 + ";click body;click menuNext;wait 1.3", "scene01");
		Assert.Equal("scene02", Application.loadedLevelName);
	}

	[Fact]
	public void NextAfterTheLastNormalLevelOpensTheFirst()
	{
		Play.Fresh();
		// scene02 is won by screen clicks and taps on sun and leaf; menuNext after its last level
		// opens scene01.
		Play.Run("wait 1.6;click 535 95;click sun;click 608 95;click leaf;wait 1;click sun;click menuNext;wait 1.3", "scene02");
		Assert.Equal("scene01", Application.loadedLevelName);
	}

	[Fact]
	public void KeySSavesAScreenshotWithTheShutterSoundAndAFlash()
	{
		Play.Fresh();
		string output = Play.Run("wait 1.6;key s;look", "scene01");
		// Exactly one DCA_*.png must exist under Pictures in Play.Home, and it must start with the
		// PNG signature bytes.
		string picture = Directory.GetFiles(Path.Combine(Play.Home, "Pictures"), "DCA_*.png", SearchOption.AllDirectories).Single();
		Assert.Equal(new byte[] { 137, 80, 78, 71 }, File.ReadAllBytes(picture).Take(4));
		Assert.Contains("sound shutter", output);
		// The fadeOutImage spline must show up after the shutter sound in the output.
		Assert.Contains("spline fadeOutImage", output.Split("sound shutter")[1]);
	}

	[Fact]
	public void LandscapeLevelsTurnCameraCursorPaletteAndButtons()
	{
		Play.Fresh();
		Play.Run("wait 0.1", "scene02");
		// Landscape: orthographic size 75 and a 90 degree roll on z; the cursor is at 135 degrees,
		// scale 0.75, and both buttons, at x 53 and 60, turn 90 degrees.
		Assert.Equal(75, Camera.main.orthographicSize);
		Assert.Equal(90, Camera.main.transform.eulerAngles.z, 3);
		Transform cursor = GameObject.Find("cursor(Clone)").transform;
		Assert.Equal(135, cursor.eulerAngles.z, 3);
		Assert.Equal(0.75f, cursor.localScale.x);
		GameObject[] buttons = Play.Tagged("buttonColor");
		Assert.Equal(new[] { 53f, 60f }, buttons.Select(b => (float)System.Math.Round(b.transform.position.x, 3)));
		Assert.All(buttons, b => Assert.Equal(90, b.transform.eulerAngles.z, 3));
		Assert.Equal(new Vector3(-63, 87.8f, -15), GameObject.Find("buttonBack(Clone)").transform.position);
	}
}
