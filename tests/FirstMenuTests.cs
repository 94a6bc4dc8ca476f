/*
 * Drives the first menu through Play: each test sets up a start state with Play.Fresh or
 * Play.AllWon, runs a semicolon-separated script of waits, clicks, presses, keys and looks in the
 * scene "_menu", then checks the loaded level, material names, spline colours, PlayerPrefs and the
 * text that Run returns. Splitting that text on "scene _menu" separates the looks, so elements 1
 * and 2 hold the first and second look and element 0 what came before them.
 */
using UnityEngine;
using Xunit;

/// <summary>The first menu (menu, scene _menu).</summary>
public class FirstMenuTests
{
	/// <summary>
	/// Level buttons show their state in the material name, in the form "&lt;level&gt; done",
	/// "undone" or "locked".
	/// </summary>
	static string Material(string name) => Play.Get<Renderer>(name).material.name;

	[Fact]
	public void UndoneLevelsLockedBonusAndTheShakeOfUndoneLevels()
	{
		Play.Fresh();
		string output = Play.Run("wait 0.5;click sceneBonus01;look;wait 1.6;look", "_menu");
		Assert.Equal("scene01 undone", Material("scene01"));
		Assert.Equal("sceneBonus01 locked", Material("sceneBonus01"));
		string[] looks = output.Split("scene _menu");
		// After the click on the locked sceneBonus01 the first look finds scene01 tinted reddish,
		// and 1.6 s later the second look finds it white again.
		Assert.Contains("spline scene01 RGBA(0.800, 0.300, 0.300, 0.800)", looks[1]);
		Assert.Contains("spline scene01 RGBA(1.000, 1.000, 1.000, 1.000)", looks[2]);
		Assert.Equal("_menu", Application.loadedLevelName);
		// The locked bonus click left the menu loaded; a click on scene02 followed by 1.2 s of
		// play loads that level.
		Play.Run("wait 0.5;click scene02;wait 1.2", "_menu");
		Assert.Equal("scene02", Application.loadedLevelName);
	}

	[Fact]
	public void BonusUnlocksOnceEveryNormalLevelIsDone()
	{
		Play.AllWon();
		Play.Run("wait 0.5;click sceneBonus02;wait 0.5", "_menu");
		Assert.Equal("scene01 done", Material("scene01"));
		Assert.Equal("sceneBonus01 undone", Material("sceneBonus01"));
		// With only 0.5 s after the click the first run still checks the menu; the same click
		// given 1.2 s loads the bonus level.
		Play.Run("wait 0.5;click sceneBonus02;wait 1.2", "_menu");
		Assert.Equal("sceneBonus02", Application.loadedLevelName);
	}

	[Fact]
	public void ThePanelStoresTipsAndModeShowsInformationWhileHeldInTheSystemLanguage()
	{
		Play.Fresh("fr_FR.UTF-8");
		// The arrow moves the camera to y -150; the screen clicks set prefIndices to 0 and
		// prefMode to 2, and the press held at 355 46 shows the information box until up.
		string output = Play.Run("wait 0.5;click arrow;wait 2.5;click 393 504;click 618 399;down 355 46;look;up;look", "_menu");
		// The third argument is the number of decimal places xUnit compares to.
		Assert.Equal(-150, Camera.main.transform.position.y, 3);
		Assert.Equal(0, PlayerPrefs.GetInt("prefIndices"));
		Assert.Equal(2, PlayerPrefs.GetInt("prefMode"));
		string[] looks = output.Split("scene _menu");
		Assert.Contains("label \"Est-ce qu'on affiche l'aide ?\"", looks[1]);
		Assert.Contains("toolbar (chosen) \"Peinture\"", looks[1]);
		Assert.Contains("box \"Plus d'informations\"", looks[1]);
		Assert.DoesNotContain("box ", looks[2]);
		Assert.Contains("system cursor shown", looks[2]);
		// A second arrow click brings the camera back to y 1, with the system cursor hidden again.
		Play.Run("wait 0.5;click arrow;wait 2.5;click arrow;wait 2.5", "_menu");
		Assert.Equal(1, Camera.main.transform.position.y, 3);
		Assert.False(Cursor.visible);
	}

	[Fact]
	public void ResetClearsEveryLevelTheLogoOpensTheSiteAndQuitEnds()
	{
		Play.AllWon();
		string output = Play.Run("wait 0.5;click arrow;wait 2.5;click 393 114;click 723 112;click 689 46;look", "_menu");
		Assert.False(SaveLoad.savedGame.IsLevelWon("scene01"));
		Assert.Equal("scene01 undone", Material("scene01"));
		Assert.Equal("sceneBonus01 locked", Material("sceneBonus01"));
		Assert.Contains("open http://", output);
		// No look output after the last click shows the run ended before the look.
		Assert.DoesNotContain("scene _menu", output);
		Scenes.Register();
		Assert.False(SaveLoad.savedGame.IsLevelWon("scene02"));
	}

	[Fact]
	public void EachTapOnTheSunStepsToTheNextColourSet()
	{
		Play.Fresh();
		Play.Run("wait 0.5;click sun", "_menu");
		// One tap sets the dark sky and hills and hides the flower's renderer and collider; the
		// second run's two taps end on the light blue sky with the flower shown.
		Assert.Equal(new Color(0.05f, 0.05f, 0.2f), Play.Fill("sky"));
		Assert.Equal(new Color(0.1f, 0.2f, 0.1f), Play.Fill("collineFront"));
		Assert.False(Play.Get<Renderer>("decors/flower").enabled);
		Assert.False(Play.Get<Collider>("decors/flower").enabled);
		Play.Run("wait 0.5;click sun;click sun", "_menu");
		Assert.Equal(new Color(0.4f, 0.7f, 1f), Play.Fill("sky"));
		Assert.True(Play.Get<Renderer>("decors/flower").enabled);
	}

	[Fact]
	public void TheSplineCursorFollowsTheMouseAndDarkensWhilePressedAndEscapeQuits()
	{
		Play.Fresh();
		Play.Run("wait 0.5;down 300 200", "_menu");
		RageSpline cursor = Play.Get<RageSpline>("cursor(Clone)");
		// The cursor follows the mouse's world position in x and y and stays at z -17.
		Vector3 mouse = Camera.main.ScreenToWorldPoint(new Vector3(300, 200, 0));
		Assert.Equal(new Vector3(mouse.x, mouse.y, -17), cursor.transform.position);
		Assert.Equal(new Color(0.22f, 0.22f, 0.22f, 0.9f), cursor.GetOutlineColor1());
		// Once released the outline turns black, and escape ends the run before the look prints
		// anything.
		string output = Play.Run("wait 0.5;down 300 200;up;key escape;look", "_menu");
		Assert.Equal(new Color(0, 0, 0, 1), Play.Get<RageSpline>("cursor(Clone)").GetOutlineColor1());
		Assert.DoesNotContain("scene _menu", output);
	}
}
