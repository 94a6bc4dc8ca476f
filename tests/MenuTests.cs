/*
 * These tests start the game on a fresh player with Play.Fresh, which gives it a new temporary
 * HOME and sets the language variables. They then drive it with Play.Run, which feeds
 * semicolon-separated commands and returns what the game printed. PlayerPrefs, the loaded level
 * and the scene objects outlive each Run, so assertions read the state the last Run left, and a
 * later Run continues from it. Most runs begin with a wait because the menu fades in and ignores
 * clicks until it is done.
 */
using System.Diagnostics;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The menu (menu_nouveau, where the game starts) and the parts that live everywhere.</summary>
public class MenuTests
{
	[Fact]
	public void OpeningFadesInFromWhiteThenTheCanvasIsClickable()
	{
		Play.Fresh();
		string first = Play.Run("look");
		// This look runs before any wait, so it captures the opening frame: a transparent canvas
		// over a white camera background.
		Assert.Contains("canvas Canvas alpha 0.00 not clickable", first);
		Assert.Contains("camera Main Camera background RGBA(1.000, 1.000, 1.000, 1.000)", first);
		// Half a second completes the fade, and move places the "curseur" object at the pointer.
		string later = Play.Run("wait 0.5;move 100 200;look");
		Assert.Contains("canvas Canvas alpha 1.00 clickable", later);
		Assert.Contains("background RGBA(0.400, 0.700, 1.000, 1.000)", later);
		Assert.Contains("system cursor hidden", later);
		Assert.Equal(new Vector3(100, 200, 0), GameObject.Find("curseur").transform.position);
		// HOME is new, so these values show that the menu writes its defaults on its first start.
		Assert.Equal(2, PlayerPrefs.GetInt("prefIndices"));
		Assert.True(PlayerPrefs.HasKey("prefMode"));
	}

	[Fact]
	public void TextsFollowTheSystemLanguage()
	{
		// With no Steam language set, the system LANG alone picks German.
		Play.Fresh("de_DE.UTF-8");
		Assert.Contains("text TitreGameMode: Spielart", Play.Run("wait 0.3;look"));
	}

	[Theory]
	[InlineData("fr", "Mode de jeu")]
	[InlineData("German", "Spielart")]
	[InlineData("japanese", "ゲームモード")]
	[InlineData("pt", "Game Mode")]
	public void TheSteamLanguageWinsOverTheSystemOneWithCodesNamesAndAnEnglishFallback(string steam, string title)
	{
		// The system stays Spanish, so the expected title depends on the Steam value alone, and
		// "pt" gives English.
		Play.Fresh("es_ES.UTF-8", steam);
		Assert.Contains("text TitreGameMode: " + title, Play.Run("wait 0.3;look"));
	}

	[Fact]
	public void LevelButtonsShowProgressAndOpenTheirLevel()
	{
		Play.Fresh();
		string fresh = Play.Run("wait 0.3;look");
		// Before any win, ImageC is not found active, ImageNB is, and no bonus level is printed.
		Assert.Null(GameObject.Find("scene01/ImageC"));
		Assert.NotNull(GameObject.Find("scene01/ImageNB"));
		Assert.DoesNotContain("sceneBonus01", fresh);
		Play.AllWon();
		string won = Play.Run("wait 0.3;look");
		Assert.True(GameObject.Find("scene01/ImageC").activeSelf);
		// Once won, the completed image is also the button's target graphic.
		Assert.Same(Play.Get<Image>("scene01/ImageC"), Play.Get<Button>("scene01").targetGraphic);
		Assert.Contains("image sceneBonus01", won);
		Play.Run("wait 0.3;click scene02;wait 0.1");
		Assert.Equal("scene02", Application.loadedLevelName);
	}

	[Fact]
	public void ModeButtonsStoreTheModeAndTheToggleComesBackAtTheNextStart()
	{
		Play.Fresh();
		string output = Play.Run("wait 0.3;click BoutonMode3;click ToggleNommerCouleurs;click BoutonInfo;look");
		// The third mode button stores 2, and toggling colour names off stores prefIndices 0.
		Assert.Equal(2, PlayerPrefs.GetInt("prefMode"));
		Assert.Equal(0, PlayerPrefs.GetInt("prefIndices"));
		Assert.Contains("image BoutonMode3 RGBA(1.000, 1.000, 0.000, 1.000)", output);
		Assert.Contains("image BoutonMode1 RGBA(1.000, 1.000, 1.000, 1.000)", output);
		Assert.Matches("text TexteInfo: .+", output);
		Play.Run("wait 0.3;click BoutonMode1");
		Assert.Equal(2, PlayerPrefs.GetInt("prefIndices"));
		// Registering again without Fresh keeps the same HOME, so the next start reads the saved
		// prefs.
		Scenes.Register();
		Assert.Contains("toggle ToggleNommerCouleurs on", Play.Run("wait 0.3;look"));
	}

	[Fact]
	public void TheMenuIsNotClickableWhileItFadesIn()
	{
		Play.Fresh();
		// Without a wait, the click lands during the fade and the default mode 0 stays.
		Play.Run("click BoutonMode2");
		Assert.Equal(0, PlayerPrefs.GetInt("prefMode"));
	}

	[Fact]
	public void WithColourNamesOnPickingAColourSaysItsNameInTheMenusLanguage()
	{
		Play.Fresh("fr_FR.UTF-8");
		// The 1.6-second wait lets scene01 load before the blue swatch is clicked.
		string output = Play.Run("wait 0.3;click ToggleNommerCouleurs;click scene01;wait 1.6;" + Play.Blue);
		Assert.Contains("sound fr_colour0", output);
	}

	[Fact]
	public void TheFirstMatchingRangeNamesTheColourOthersStaySilentAndNothingPlaysBeforeALanguage()
	{
		Play.Fresh();
		Play.Run("wait 0.1");
		sons_couleurs sons = (sons_couleurs)Object.FindObjectOfType(typeof(sons_couleurs));
		sons.playSon(new Color(0.25f, 0.45f, 0.15f));
		sons.playSon(new Color(0.3f, 0.3f, 0.9f));
		Assert.EndsWith("sound en_colour3\n", Play.Output.ToString());
		// Grey names clip 10, the clip of the first range in order that contains it.
		sons.playSon(new Color(0.5f, 0.5f, 0.5f));
		Assert.EndsWith("sound en_colour10\n", Play.Output.ToString());
		// This component holds the English clips but has no language loaded, so the output still
		// ends with the previous clip.
		sons_couleurs unloaded = new GameObject("unloaded").AddComponent<sons_couleurs>();
		unloaded.sonsEN = sons.sonsEN;
		unloaded.playSon(new Color(0.25f, 0.45f, 0.15f));
		Assert.EndsWith("sound en_colour10\n", Play.Output.ToString());
	}

	[Fact]
	public void EscapeOrQuitEndsTheProgramAtOnce()
	{
		foreach (string quit in new[] { "key escape", "click BoutonQuitter" })
		{
			// Quitting ends the process, so the game runs as its own dotnet process with a private
			// HOME. Closing its input ends the command list.
			ProcessStartInfo start = new ProcessStartInfo("dotnet", typeof(Scenes).Assembly.Location) { RedirectStandardInput = true, RedirectStandardOutput = true };
			start.Environment["HOME"] = Directory.CreateTempSubdirectory().FullName;
			Process game = Process.Start(start);
			game.StandardInput.Write("wait 0.3\n" + quit + "\nlook\n");
			game.StandardInput.Close();
			string output = game.StandardOutput.ReadToEnd();
			Assert.True(game.WaitForExit(20000));
			// The look after quitting never runs, so no cursor line is printed.
			Assert.DoesNotContain("system cursor", output);
		}
	}

	[Fact]
	public void TheMusicStartsOnceAndGoesOnAcrossScenes()
	{
		Play.Fresh();
		string output = Play.Run("wait 0.3;click scene01;wait 1.6;click buttonBack(Clone);wait 1.5");
		Assert.Equal("_menu_nouveau", Application.loadedLevelName);
		// Going into scene01 and back through the cloned back button prints the music only once.
		Assert.Equal(1, Play.Count(output, "sound music"));
		Assert.True(music.GetInstance());
	}

	[Fact]
	public void FpsShowsTheAverageFrameRateOrTurnsItselfOffWithoutAGuiText()
	{
		Play.Fresh();
		Play.Run("wait 0.6");
		// After 0.6 seconds, the average frame rate shown is 60.
		Assert.Equal("60", Play.Get<GUIText>("FPS").text);
		// An FPS with no GUIText logs its message and disables itself.
		Player.Scene("noText", () => new GameObject("bare").AddComponent<FPS>());
		Assert.Contains("FramesPerSecond needs a GUIText component!", Play.Run("wait 0.1", "noText"));
		Assert.False(Play.Get<FPS>("bare").enabled);
	}

	[Fact]
	public void OnlyTheFirstBugRetinaMacLives()
	{
		Play.Fresh();
		// Two bugRetinaMac components in one scene: only the first one created stays.
		Player.Scene("twice", () =>
		{
			new GameObject("first").AddComponent<bugRetinaMac>();
			new GameObject("second").AddComponent<bugRetinaMac>();
		});
		Play.Run("wait 0.1", "twice");
		Assert.True(GameObject.Find("first"));
		Assert.Null(GameObject.Find("second"));
	}
}
