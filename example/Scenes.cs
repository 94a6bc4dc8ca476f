// The host's part, where Unity would load the scenes made in its editor: the scenes in build order, the prefabs
// and the Resources, each with only the objects that the scripts look up, are handed or click on. The art is
// blank placeholders: a RageSpline shape with a colour, a renderer with named materials, a box collider where
// it is tapped, an AudioClip with a name.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Register fills the static prefab fields below once, and every level builder made by Level reads
/// them later, so Register must run before any scene is loaded; each scene build hands out these
/// same shared prefab objects, not fresh copies.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// Lists only the four playable levels: FirstMenu lays out one button per entry in this order,
	/// and NewMenu adds sceneLibre after them; the build order itself comes from the Player.Scene
	/// calls in Register, where sceneBonus02 is index 4.
	/// </summary>
	public static readonly string[] Levels = { "scene01", "scene02", "sceneBonus01", "sceneBonus02" };
	static GameObject buttonColor, buttonBack, buttonReload, buttonTips, buttonTipsOff, buttonPlay, buttonPalette, inGameMenu, indice;
	static GameObject fadeToMenu, fadeIn, fadeOut, cacheGray, cacheBlack, cursor, brush;

	/// <summary>A fresh player with every scene, prefab and Resource registered.</summary>
	public static void Register()
	{
		// Reset empties the scene list before the Scene calls append to it; without it, a second
		// Register would add a second copy of every scene and shift the build indices.
		Player.Reset();
		// A desktop has a Pictures folder, where play.cs saves its screenshots.
		Environment.GetFolderPath(Environment.SpecialFolder.MyPictures, Environment.SpecialFolderOption.Create);
		// Each text class is registered as a Resource on an object named after its type minus its
		// first seven characters, e.g. textes_fr gives "textesObject_fr", so scripts can load the
		// texts of one language by that name.
		foreach (Type texts in new[] { typeof(textes_en), typeof(textes_fr), typeof(textes_de), typeof(textes_es), typeof(textes_jp) })
		{
			GameObject g = new GameObject("textesObject_" + texts.Name.Substring(7));
			g.AddComponent(texts);
			Player.Resource(g.name, g);
		}
		// The third argument is the side of the square collider; 0 gives no collider, so
		// buttonTipsOff, indice, the two caches, the cursor and the brush mark cannot be hit by a
		// tap.
		buttonColor = Prefab("buttonColor", "buttonColor", 14);
		buttonBack = Prefab("buttonBack", "buttonBack", 16);
		buttonReload = Prefab("buttonReload", "buttonReload", 16);
		buttonTips = Prefab("buttonTips", "buttonTips", 16);
		buttonTipsOff = Prefab("buttonTipsOff", "Untagged", 0);
		buttonPlay = Prefab("buttonPlay", "buttonPlay", 16);
		buttonPalette = Prefab("buttonPalette", "buttonPalette", 16);
		indice = Prefab("indice", "indice", 0);
		cacheGray = Prefab("cacheGray", "Untagged", 0);
		cacheBlack = Prefab("cacheBlack", "Untagged", 0);
		cursor = Prefab("cursor", "Untagged", 0);
		brush = Prefab("brushMark", "Untagged", 0);
		// The menu root is made an asset only after its three buttons are parented, because Asset
		// marks the tree as it stands then; a child added afterwards would stay among the scene
		// objects.
		inGameMenu = new GameObject("inGameMenu");
		Shape("menuBack", Color.white, -30, 0, 20, inGameMenu.transform, "buttonBack");
		Shape("menuReload", Color.white, 0, 0, 20, inGameMenu.transform, "buttonReload");
		Shape("menuNext", Color.white, 30, 0, 20, inGameMenu.transform, "buttonNextScene");
		Player.Asset(inGameMenu);
		// fadeToMenu and fadeIn take their children's alpha from 0 to 1, and fadeOut, the base
		// fader, from 1 to 0.
		fadeToMenu = Fade<RageGroupFaderIn>("fadeToMenu");
		fadeIn = Fade<RageGroupFaderIn>("fadeIn");
		fadeOut = Fade<RageGroupFader>("fadeOut");

		// The order of these calls is the build order: _menu_nouveau is index 0, the default
		// start, the levels are 1 to 4, sceneLibre is 5 and _menu is 6.
		Player.Scene("_menu_nouveau", NewMenu);
		Player.Scene("scene01", Level(false, false, drawing =>
		{
			Shape("body", new Color(0.8f, 0.05f, 0.05f), -40, 20, 30, drawing);
			Shape("ear", new Color(0.805f, 0.05f, 0.05f), 40, 20, 30, drawing);
			RageSpline sky = Shape("sky", new Color(0.0f, 0.32f, 0.56f), 0, 60, 30, drawing).GetComponent<RageSpline>();
			sky.fill = RageSpline.Fill.Gradient;
			sky.fillColor2 = new Color(0.5f, 0.8f, 1f);
			Shape("grass", new Color(0.529f, 0.694f, 0f), 0, -30, 30, drawing).AddComponent<Animation>();
			Shape("eye", Color.white, -40, 50, 10, drawing);
			Shape("outline", new Color(0, 0, 0), 40, 50, 10, drawing);
			// Size 0 gives the shadow no collider, and its fill is None, so it can't be tapped.
			Shape("shadow", new Color(0.5f, 0.5f, 0.5f), 0, 20, 0, drawing).GetComponent<RageSpline>().fill = RageSpline.Fill.None;
		}));
		Player.Scene("scene02", Level(true, false, drawing =>
		{
			Shape("sun", new Color(0.94f, 0.773f, 0.196f), -20, 40, 25, drawing);
			Shape("leaf", new Color(0f, 0.32f, 0f), -20, -40, 25, drawing);
		}));
		Player.Scene("sceneBonus01", Level(false, false, drawing => Shape("fish", new Color(1f, 0.441f, 0f), 0, 20, 30, drawing)));
		Player.Scene("sceneBonus02", Level(false, false, drawing => Shape("bird", new Color(0.867f, 0.475f, 0.694f), 0, 20, 30, drawing)));
		// The only scene built with both options on: paysage and libre are true, and its single
		// paper shape has no collider.
		Player.Scene("sceneLibre", Level(true, true, drawing => Shape("paper", Color.white, 0, 0, 0, drawing)));
		Player.Scene("_menu", FirstMenu);
	}

	/// <summary>
	/// Every shape gets a RageSpline with the given fill, and a renderer with one material named
	/// after the object; a positive size adds a size × size collider, 1 deep, centred on the
	/// object. For example, ("sun", …, -20, 40, 25) makes a 25 × 25 box at local (-20, 40).
	/// </summary>
	static GameObject Shape(string name, Color fill, float x, float y, float size, Transform parent = null, string tag = "Untagged")
	{
		GameObject g = new GameObject(name) { tag = tag };
		g.transform.SetParent(parent);
		g.transform.localPosition = new Vector3(x, y, 0);
		g.AddComponent<RageSpline>().fillColor1 = fill;
		g.AddComponent<Renderer>().sharedMaterials = new[] { new Material(name) };
		if (size > 0) g.AddComponent<BoxCollider>().size = new Vector3(size, size, 1);
		return g;
	}

	/// <summary>
	/// Player.Asset marks the shape's whole tree as an asset and drops it from the scene's objects,
	/// so a level load neither destroys nor updates these shared prefabs.
	/// </summary>
	static GameObject Prefab(string name, string tag, float size) => Player.Asset(Shape(name, Color.white, 0, 0, size, null, tag));

	/// <summary>
	/// The fader T sits on the root and the image is a child, so the fader's search for RageSplines
	/// below its object reaches the image.
	/// </summary>
	static GameObject Fade<T>(string name) where T : RageGroupFader
	{
		GameObject g = new GameObject(name);
		g.AddComponent<T>();
		Shape(name + "Image", Color.white, 0, 0, 0, g.transform);
		return Player.Asset(g);
	}

	/// <summary>
	/// At z = -30 the camera sits in front of the drawings built at z = 0; y shifts the view up,
	/// and FirstMenu passes 1.
	/// </summary>
	static GameObject MainCamera(float y)
	{
		GameObject cam = new GameObject("Main Camera") { tag = "MainCamera" };
		cam.transform.localPosition = new Vector3(0, y, -30);
		cam.AddComponent<Camera>();
		return cam;
	}

	/// <summary>
	/// Returns a builder rather than building now, so each load of the scene makes fresh objects,
	/// while the prefab fields it hands to play are the shared ones that Register set.
	/// </summary>
	static Action Level(bool paysage, bool libre, Action<Transform> drawing) => () =>
	{
		GameObject cam = MainCamera(0);
		cam.AddComponent<AudioSource>();
		play p = cam.AddComponent<play>();
		p.optionPaysage = paysage;
		p.optionLibre = libre;
		p.buttonColorUniversal = buttonColor;
		p.buttonBack = buttonBack;
		p.buttonReload = buttonReload;
		p.buttonTips = buttonTips;
		p.buttonTipsOff = buttonTipsOff;
		p.buttonPlay = buttonPlay;
		p.buttonPalette = buttonPalette;
		p.inGameMenu = inGameMenu;
		p.indice = indice;
		p.loadingFadeToMenu = fadeToMenu;
		p.loadingFadeIn = fadeIn;
		p.loadingFadeOut = fadeOut;
		p.cacheGrayRetangle = cacheGray;
		p.cacheBlackRetangle = cacheBlack;
		p.cursor = cursor;
		p.soundOk = new AudioClip("ok");
		p.soundKo = new AudioClip("ko");
		p.soundWin = new AudioClip("win");
		p.soundScreenshot = new AudioClip("shutter");
		p.textureKO = new Material("textureKO");
		// The painter starts disabled, so nothing is painted until it is turned on; it is given
		// the brushMark prefab to copy.
		painter brushPainter = cam.AddComponent<painter>();
		brushPainter.enabled = false;
		brushPainter.brush = brush;
		// The drawing root carries the scene_current tag that painter looks up to place each brush
		// mark one unit in front of it; the level's shapes are built as its children.
		drawing(new GameObject("drawing") { tag = "scene_current" }.transform);
	};

	static void NewMenu()
	{
		MainCamera(0).GetComponent<Camera>().backgroundColor = new Color(0.4f, 0.7f, 1f);
		menu_nouveau m = GameObject.Find("Main Camera").AddComponent<menu_nouveau>();
		Transform canvas = new GameObject("Canvas").transform;
		canvas.gameObject.AddComponent<CanvasGroup>();
		T UI<T>(string name, Transform parent) where T : Component
		{
			GameObject g = new GameObject(name);
			g.transform.SetParent(parent);
			return g.AddComponent<T>();
		}
		// Each button gets an Image, and its listener calls click only when the button is pressed,
		// not while the menu is built.
		Button Press(string name, Action click)
		{
			Button b = UI<Button>(name, canvas);
			b.gameObject.AddComponent<Image>();
			b.onClick.AddListener(() => click());
			return b;
		}
		m.TitreGameMode = UI<Text>("TitreGameMode", canvas);
		m.TexteTitreModeNormal = UI<Text>("TexteTitreModeNormal", canvas);
		m.TexteModeNormal = UI<Text>("TexteModeNormal", canvas);
		m.TexteTitreModeFree = UI<Text>("TexteTitreModeFree", canvas);
		m.TexteModeFree = UI<Text>("TexteModeFree", canvas);
		m.TexteTitreModePaint = UI<Text>("TexteTitreModePaint", canvas);
		m.TexteModePaint = UI<Text>("TexteModePaint", canvas);
		m.TexteNomsCouleurs = UI<Text>("TexteNomsCouleurs", canvas);
		m.TexteBoutonInfo = UI<Text>("TexteBoutonInfo", canvas);
		m.TexteInfo = UI<Text>("TexteInfo", canvas);
		// The info text starts hidden; pressing BoutonInfo shows it.
		m.TexteInfo.gameObject.SetActive(false);
		m.TexteBoutonQuitter = UI<Text>("TexteBoutonQuitter", canvas);
		m.BoutonMode1 = Press("BoutonMode1", () => m.SetGameMode(0));
		m.BoutonMode2 = Press("BoutonMode2", () => m.SetGameMode(1));
		m.BoutonMode3 = Press("BoutonMode3", () => m.SetGameMode(2));
		Press("BoutonInfo", () => m.TexteInfo.gameObject.SetActive(true));
		Press("BoutonQuitter", m.Quitter);
		m.ToggleNommerCouleurs = UI<Toggle>("ToggleNommerCouleurs", canvas);
		m.ToggleNommerCouleurs.onValueChanged.AddListener(m.ChoixNomsCouleurs);
		// One button per level, plus sceneLibre. b is declared before Press so the click lambda
		// can capture it; it is assigned before any click can happen, so OpenLevel receives this
		// button's own object.
		foreach (string level in Levels.Append("sceneLibre"))
		{
			Button b = null;
			b = Press(level, () => m.OpenLevel(b.gameObject));
			// The sceneLibre button gets neither the buttonScene tag nor the ImageC/ImageNB
			// children, so it is left out of any lookup of objects tagged buttonScene.
			if (level == "sceneLibre") continue;
			b.gameObject.tag = "buttonScene";
			UI<Image>("ImageC", b.transform);
			UI<Image>("ImageNB", b.transform);
		}
		UI<Image>("curseur", canvas);
		new GameObject("Soleil_Particles").AddComponent<ParticleSystem>().startColor = new Color(1f, 0.8f, 0.2f);
		GameObject sounds = new GameObject("sons_couleurs");
		sounds.AddComponent<AudioSource>();
		sons_couleurs s = sounds.AddComponent<sons_couleurs>();
		// 19 clips per language, named from e.g. "en_colour0" to "en_colour18"; the Spanish list
		// uses the prefix "es" but goes into sonsSP.
		AudioClip[] Clips(string lang) => Enumerable.Range(0, 19).Select(i => new AudioClip(lang + "_colour" + i)).ToArray();
		s.sonsEN = Clips("en");
		s.sonsFR = Clips("fr");
		s.sonsDE = Clips("de");
		s.sonsSP = Clips("es");
		s.sonsJP = Clips("jp");
		GameObject tune = new GameObject("music");
		tune.AddComponent<AudioSource>().clip = new AudioClip("music");
		tune.AddComponent<music>();
		GameObject fps = new GameObject("FPS");
		fps.AddComponent<GUIText>();
		fps.AddComponent<FPS>();
		new GameObject("bugRetinaMac").AddComponent<bugRetinaMac>();
		string steam = Environment.GetEnvironmentVariable("STEAM_LANGUAGE");
		// A SteamManager exists only when STEAM_LANGUAGE is set and not empty; otherwise the menu
		// scene has none.
		if (!string.IsNullOrEmpty(steam)) new GameObject("SteamManager").AddComponent<SteamManager>().steamLanguage = steam;
	}

	static void FirstMenu()
	{
		menu m = MainCamera(1).AddComponent<menu>();
		m.GUIskin = new GUISkin();
		m.GUIskinJP = new GUISkin();
		m.logoVelvolio = new Texture { name = "logo" };
		m.cacheBlackRetangle = cacheBlack;
		m.cursor = cursor;
		m.loadingFadeIn = fadeIn;
		m.loadingFadeOut = fadeOut;
		for (int i = 0; i < Levels.Length; i++)
		{
			// Two columns and two rows from the index: even indexes go to x = -60 and odd ones to
			// x = 60; 0 and 1 sit at y = 50, 2 and 3 at y = 0. So sceneBonus02 (i = 3) lands at
			// (60, 0).
			GameObject b = Shape(Levels[i], Color.white, i % 2 == 0 ? -60 : 60, i < 2 ? 50 : 0, 30, null, "buttonScene");
			Material[] looks = { new Material(Levels[i] + " done"), new Material("outline"), new Material(Levels[i] + " undone"), new Material(Levels[i] + " locked") };
			// The first two levels keep three materials (done, outline, undone); the two bonus
			// levels also get the fourth, "locked".
			b.GetComponent<Renderer>().sharedMaterials = looks.Take(i < 2 ? 3 : 4).ToArray();
		}
		// The arrow is turned 90° about z and tagged buttonMove, with a 20 × 20 collider at (0,
		// -75).
		Shape("arrow", Color.white, 0, -75, 20, null, "buttonMove").transform.localRotation = Quaternion.Euler(0, 0, 90);
		m.eeSky = Shape("sky", new Color(0.4f, 0.7f, 1f), 0, 0, 0);
		m.eeSun = Shape("sun", new Color(1f, 0.8f, 0.2f), 100, 80, 30);
		m.eeCollineFront = Shape("collineFront", new Color(0.3f, 0.7f, 0.2f), 0, -60, 0);
		m.eeCollineBack1 = Shape("collineBack1", new Color(0.2f, 0.5f, 0.1f), -80, -50, 0);
		m.eeCollineBack2 = Shape("collineBack2", new Color(0.2f, 0.5f, 0.1f), 80, -50, 0);
		m.eeDecors = new GameObject("decors");
		Shape("flower", new Color(0.9f, 0.4f, 0.6f), -110, -40, 10, m.eeDecors.transform);
		// Two palettes: the first repeats the starting sky, sun and hill colours with flowers; the
		// second has a dark sky and no flowers.
		m.easterEggs = new[]
		{
			new easterEgg { sunColor = new Color(1f, 0.8f, 0.2f), skyColor1 = new Color(0.4f, 0.7f, 1f), skyColor2 = Color.white, collineFrontColor = new Color(0.3f, 0.7f, 0.2f), collineBackColor = new Color(0.2f, 0.5f, 0.1f), flowers = true },
			new easterEgg { sunColor = new Color(0.9f, 0.9f, 0.8f), skyColor1 = new Color(0.05f, 0.05f, 0.2f), skyColor2 = new Color(0.1f, 0.1f, 0.3f), collineFrontColor = new Color(0.1f, 0.2f, 0.1f), collineBackColor = new Color(0.05f, 0.1f, 0.05f), flowers = false },
		};
	}
}
