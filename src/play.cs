/*
 * Runs one level of a coloring game in Unity. Start reads player preferences and calls loadGame,
 * which builds the palette, whitens the paintable RageSpline shapes under the object tagged
 * "scene_current" and lays out the color and control buttons. Update moves a custom cursor with
 * the mouse; on each click it raycasts and starts the touch coroutine, which dispatches on the hit
 * object's tag. A click on a shape paints it with the selected color, and in prefMode 0 it is
 * checked against its recorded original, leading to winAnimation once every recorded shape
 * matches. The objectsToColor records made by loadSceneColors are the shared state that
 * touchObject, isThisAWin, displayTips and winAnimation read, so loadSceneColors must run before
 * any of them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;

using UnityScript.Lang;

[Serializable]
public class play : MonoBehaviour
{
	/// <summary>
	/// When set, tips are shown at load even if the preference does not ask for them, unless
	/// optionLibre is also set.
	/// </summary>
	public bool optionIndices = false;
	/// <summary>
	/// Landscape layout: the camera is turned 90 degrees with orthographic size 75, and buttons,
	/// overlays and cursor are rotated and scaled to 0.75.
	/// </summary>
	public bool optionPaysage = false;
	/// <summary>
	/// Free mode: enables the painter component, uses the fixed 20-color palette, skips shape
	/// records and color checks, adds the palette button and runs at 60 frames per second.
	/// </summary>
	public bool optionLibre = false;
	public Color cameraFadeColor = new Color(0.672f, 0.2f, 0.2f, 1.0f);
	public GameObject buttonColorUniversal;
	public GameObject buttonBack;
	public GameObject buttonReload;
	public GameObject buttonTips;
	public GameObject buttonTipsOff;
	public GameObject buttonPlay;
	public GameObject buttonPalette;
	public GameObject inGameMenu;
	public GameObject indice;
	public GameObject loadingFadeToMenu;
	public GameObject loadingFadeIn;
	public GameObject loadingFadeOut;
	public GameObject cacheGrayRetangle;
	public GameObject cacheBlackRetangle;
	public GameObject cursor;
	public AudioClip soundOk;
	public AudioClip soundKo;
	public AudioClip soundWin;
	public AudioClip soundScreenshot;
	public Material textureKO;

	/// <summary>
	/// Width divided by height; only the optionLibre branch for a non-computer screenType uses it,
	/// to push buttons along x.
	/// </summary>
	float screenRatio;
	/// <summary>
	/// Set to "computer" in Start; every layout branch in loadGame and touchButton keys off this
	/// string.
	/// </summary>
	string screenType;
	GameObject sceneCurrent;
	GameObject myCursor;
	RageSpline myCursorSplineObject;

	/// <summary>
	/// Read from PlayerPrefs, which returns 0 for a missing key: 1 adds the tips toggle buttons, 2
	/// shows tips at load.
	/// </summary>
	int prefIndices;
	/// <summary>
	/// Also from PlayerPrefs: 0 checks each painted shape against its original color, 1 paints
	/// without checking and adds a play button to end the level, 2 enables the painter component.
	/// </summary>
	int prefMode;
	/// <summary>
	/// Becomes false when the level ends; after that, clicks on anything but a button toggle the
	/// in-game menu instead of painting.
	/// </summary>
	bool playing;
	bool displayMenu;
	bool displayingTips;
	/// <summary>
	/// Palette colors, in the same order as the GameObjects pushed into colorsButtons by loadGame.
	/// </summary>
	UnityScript.Lang.Array colors = new UnityScript.Lang.Array();
	UnityScript.Lang.Array colorsButtons = new UnityScript.Lang.Array();
	/// <summary>
	/// Color.white means nothing is selected: touchObject ignores clicks while it is white.
	/// </summary>
	Color selectedColor;
	/// <summary>
	/// One ObjectToColor per paintable shape, holding its original fill, border and emboss size and
	/// the color the player gave it.
	/// </summary>
	UnityScript.Lang.Array objectsToColor = new UnityScript.Lang.Array();
	sons_couleurs sonsCouleurs;
	bool nommerLesCouleurs;
	GameObject guiButtonBack;
	GameObject guiButtonReload;
	GameObject guiButtonTips;
	GameObject guiButtonTipsOff;
	GameObject guiButtonPlay;
	GameObject guiButtonPalette;
	GameObject guiInGameMenu;
	/// <summary>
	/// Indexed by the height field of the Rect that iTween passes to changeColorAnimation.
	/// </summary>
	ObjectToColor[] animObjectsColor;
	ObjectToColor[] animObjectsEmboss;

	public virtual void Awake()
	{
		// Skips Unity's GUI layout pass for this behaviour.
		useGUILayout = false;
	}

	/// <summary>
	/// Runs once as a coroutine. sonsCouleurs, nommerLesCouleurs and myCursorSplineObject are set
	/// before loadGame because loadGame ends by calling touchButton, which recolors the cursor and
	/// may play a color sound. The load overlay fades over the scene for 1.5 seconds before it is
	/// destroyed and the frame rate is fixed.
	/// </summary>
	public virtual IEnumerator Start()
	{
		// Floating-point ratio, e.g. 1920 by 1080 gives about 1.778; integer division would give
		// 1.
		screenRatio = (Screen.width * 1.0f) / (Screen.height * 1.0f);
		screenType = "computer";
		DebugLog("Screen.width: " + Screen.width);
		DebugLog("Screen.height: " + Screen.height);
		DebugLog("screenRatio: " + screenRatio);
		DebugLog("screenType: " + screenType);
		if (optionPaysage) Camera.main.orthographicSize = 75;
		iTween.Init(gameObject);
		prefIndices = PlayerPrefs.GetInt("prefIndices");
		prefMode = PlayerPrefs.GetInt("prefMode");
		if (prefMode == 2 || optionLibre) ((MonoBehaviour)GetComponent("painter")).enabled = true;
		// Placed 5 units in front of the camera; Update moves only its x and y, so this depth
		// stays.
		myCursor = Instantiate(cursor, new Vector3(0, 0, Camera.main.transform.position.z + 5), Quaternion.identity);
		if (optionPaysage)
		{
			myCursor.transform.rotation = Quaternion.Euler(0, 0, 135);
			myCursor.transform.localScale = new Vector3(0.75f, 0.75f, 0.75f);
		}
		else myCursor.transform.rotation = Quaternion.Euler(0, 0, 45);
		myCursorSplineObject = myCursor.GetComponent<RageSpline>();
		Cursor.visible = false;
		sonsCouleurs = (sons_couleurs)FindObjectOfType(typeof(sons_couleurs));
		if (PlayerPrefs.GetInt("prefNommerCouleurs") == 1) nommerLesCouleurs = true;
		else nommerLesCouleurs = false;
		loadGame();
		// The overlay is offset from the camera by (9, 7, 1); the same offset is used for every
		// fade overlay in the class.
		GameObject loadingImage = Instantiate(loadingFadeOut, new Vector3(Camera.main.transform.position.x + 9, Camera.main.transform.position.y + 7, Camera.main.transform.position.z + 1.0f), Quaternion.identity);
		if (optionPaysage)
		{
			loadingImage.transform.rotation = Quaternion.AngleAxis(90, Vector3.forward);
			loadingImage.transform.localScale = new Vector3(0.75f, 0.75f, 0.75f);
		}
		RageGroupFader loadingRG = loadingImage.GetComponentInChildren<RageGroupFader>();
		loadingRG.Fade();
		yield return new WaitForSeconds(1.5f);
		Destroy(loadingImage);
		if (optionLibre) Application.targetFrameRate = 60;
		else Application.targetFrameRate = 30;
	}

	/// <summary>
	/// Builds the level on screen. loadSceneColors comes first because the button layout needs
	/// colors.length and displayTips needs objectsToColor. Then come the palette buttons, back,
	/// tips and play buttons, and the hidden in-game menu; scene animations and particles are
	/// stopped, and the first palette button is selected.
	/// </summary>
	public virtual void loadGame()
	{
		sceneCurrent = GameObject.FindWithTag("scene_current");
		DebugLog("Current scene loaded: " + sceneCurrent.name);
		if (optionPaysage)
		{
			Camera.main.transform.rotation = Quaternion.AngleAxis(90, Vector3.forward);
			// Gray rectangles frame the play area: four in landscape, left and right only in
			// portrait.
			Instantiate(cacheGrayRetangle, new Vector3(0, 298, Camera.main.transform.position.z + 10), Quaternion.AngleAxis(90, Vector3.forward));
			Instantiate(cacheGrayRetangle, new Vector3(0, -298, Camera.main.transform.position.z + 10), Quaternion.AngleAxis(90, Vector3.forward));
			Instantiate(cacheGrayRetangle, new Vector3(275, 0, Camera.main.transform.position.z + 10), Quaternion.identity);
			Instantiate(cacheGrayRetangle, new Vector3(-275, 0, Camera.main.transform.position.z + 10), Quaternion.identity);
		}
		else
		{
			Instantiate(cacheGrayRetangle, new Vector3(275, 0, Camera.main.transform.position.z + 10), Quaternion.identity);
			Instantiate(cacheGrayRetangle, new Vector3(-275, 0, Camera.main.transform.position.z + 10), Quaternion.identity);
		}
		loadSceneColors();
		if (optionIndices && !optionLibre) displayTips();
		else if (prefIndices == 2 && !optionLibre) displayTips();
		float btn_Z = Camera.main.transform.position.z + 15;
		int i = 0;
		colorsButtons = new UnityScript.Lang.Array();
		float startX;
		// Centers up to six buttons spaced 20 apart: with 4 colors in portrait, startX = -49.9 + 2
		// * 10.065 = -29.77, giving x = -29.77, -9.77, 10.23 and 30.23. With more than six colors
		// the term goes negative and the row starts further left.
		if (optionLibre) startX = (-62.8f);
		else if (optionPaysage && screenType == "computer") startX = (-35.8f) + ((6 - colors.length) * 10.065f);
		else startX = (-49.9f) + ((6 - colors.length) * 10.065f);
		float startY;
		if (optionLibre && screenType != "computer") startY = 47;
		else if (optionPaysage && screenType == "computer") startY = 60;
		else startY = -79;
		int offsetY = 0;
		Debug.Log("startX " + startX + " startY " + startY);
		GameObject firstColorButtonGO = null;
		foreach (Color cColor in colors)
		{
			// The fixed palette has 20 colors: from the eleventh, the row moves 300 units away and
			// offsetY -10 restarts the spacing at 0. In landscape on computer the first row sits
			// at x = 60 and the second at x = -240, which the palette button swaps.
			if (optionLibre && i == 10)
			{
				startY -= 300;
				offsetY = -10;
			}
			GameObject cColorButton = null;
			if (optionLibre && screenType != "computer")
			{
				cColorButton = Instantiate(buttonColorUniversal, new Vector3((startY + ((screenRatio - 0.6f) * 60)), startX + ((i + offsetY) * 14.3f), btn_Z), Quaternion.AngleAxis(90, Vector3.forward));
				cColorButton.transform.localScale = new Vector3(0.75f, 0.75f, 0.75f);
			}
			else if (screenType == "computer")
			{
				if (optionPaysage)
				{
					cColorButton = Instantiate(buttonColorUniversal, new Vector3(startY, startX + ((i + offsetY) * 14.3f), btn_Z), Quaternion.AngleAxis(90, Vector3.forward));
					cColorButton.transform.localScale = new Vector3(0.75f, 0.75f, 0.75f);
				}
				else cColorButton = Instantiate(buttonColorUniversal, new Vector3(startX + ((i + offsetY) * 20), startY, btn_Z), Quaternion.identity);
			}
			else if (screenType == "padandoldiphone" || screenType == "newiphone")
			{
				if (optionPaysage) cColorButton = Instantiate(buttonColorUniversal, new Vector3(startX + ((i + offsetY) * 20), startY, btn_Z), Quaternion.identity);
				else cColorButton = Instantiate(buttonColorUniversal, new Vector3((startX + ((i + offsetY) * 20)), startY, -5), Quaternion.identity);
			}
			// The button's fill color is the only link to its palette entry; touchButton reads it
			// back to find which color a button stands for.
			RageSpline cColorButtonRageSpline = (RageSpline)cColorButton.GetComponent(typeof(RageSpline));
			cColorButtonRageSpline.SetFillColor1(cColor);
			cColorButtonRageSpline.RefreshMesh(false, false, false);
			colorsButtons.Push(cColorButton);
			if (i == 0) firstColorButtonGO = cColorButton;
			i++;
		}
		if (screenType == "computer")
		{
			if (optionPaysage)
			{
				guiButtonBack = Instantiate(buttonBack, new Vector3(-63, 87.8f, btn_Z), Quaternion.AngleAxis(90, Vector3.forward));
			}
			else guiButtonBack = Instantiate(buttonBack, new Vector3(56.5f, 87.8f, btn_Z), Quaternion.identity);
		}
		else if (screenType == "padandoldiphone")
		{
			if (optionPaysage)
			{
				guiButtonBack = Instantiate(buttonBack, new Vector3(-54.3f, 86, btn_Z), Quaternion.AngleAxis(90, Vector3.forward));
			}
			else guiButtonBack = Instantiate(buttonBack, new Vector3(52.5f, 85, btn_Z), Quaternion.identity);
		}
		else if (screenType == "newiphone")
		{
			if (optionPaysage)
			{
				guiButtonBack = Instantiate(buttonBack, new Vector3(-52, 87.8f, btn_Z), Quaternion.AngleAxis(90, Vector3.forward));
			}
			else guiButtonBack = Instantiate(buttonBack, new Vector3(48.9f, 87.8f, btn_Z), Quaternion.identity);
		}
		// The tips button and its off variant share a position, with the off variant one unit
		// further along z.
		if (prefIndices == 1 && !optionLibre)
		{
			if (screenType == "computer")
			{
				if (optionPaysage)
				{
					guiButtonTips = Instantiate(buttonTips, new Vector3(-63, 67.0f, btn_Z), Quaternion.AngleAxis(90, Vector3.forward));
					guiButtonTipsOff = Instantiate(buttonTipsOff, new Vector3(-63, 67.0f, btn_Z + 1), Quaternion.AngleAxis(90, Vector3.forward));
				}
				else
				{
					guiButtonTips = Instantiate(buttonTips, new Vector3(36.5f, 87.8f, btn_Z), Quaternion.identity);
					guiButtonTipsOff = Instantiate(buttonTipsOff, new Vector3(36.5f, 87.8f, btn_Z + 1), Quaternion.identity);
				}
			}
			else if (screenType == "padandoldiphone" || screenType == "newiphone")
			{
				if (optionPaysage)
				{
					guiButtonTips = Instantiate(buttonTips, new Vector3(-55, 67.0f, btn_Z), Quaternion.AngleAxis(90, Vector3.forward));
					guiButtonTipsOff = Instantiate(buttonTipsOff, new Vector3(-55, 67.0f, btn_Z + 1), Quaternion.AngleAxis(90, Vector3.forward));
				}
				else
				{
					guiButtonTips = Instantiate(buttonTips, new Vector3(28.9f, 87.8f, btn_Z), Quaternion.identity);
					guiButtonTipsOff = Instantiate(buttonTipsOff, new Vector3(28.9f, 87.8f, btn_Z + 1), Quaternion.identity);
				}
			}
		}
		if (prefMode == 1 && !optionLibre)
		{
			float offsetX = 0;
			// With a tips button present the play button moves 20 units to make room, e.g.
			// computer portrait: tips at x 36.5, play at 16.5; landscape moves along y instead.
			if (prefIndices == 1) offsetX = -20.0f;
			if (screenType == "computer")
			{
				if (optionPaysage)
				{
					guiButtonPlay = Instantiate(buttonPlay, new Vector3(-63, (67 + offsetX), btn_Z), Quaternion.AngleAxis(90, Vector3.forward));
				}
				else guiButtonPlay = Instantiate(buttonPlay, new Vector3((36.5f + offsetX), 87.8f, btn_Z), Quaternion.identity);
			}
			else if (screenType == "padandoldiphone")
			{
				if (optionPaysage)
				{
					guiButtonPlay = Instantiate(buttonPlay, new Vector3(-54.3f, (68 + offsetX), btn_Z), Quaternion.AngleAxis(90, Vector3.forward));
				}
				else guiButtonPlay = Instantiate(buttonPlay, new Vector3((33f + offsetX), 85f, btn_Z), Quaternion.identity);
			}
			else if (screenType == "newiphone")
			{
				if (optionPaysage)
				{
					guiButtonPlay = Instantiate(buttonPlay, new Vector3(-52, (70 + offsetX), btn_Z), Quaternion.AngleAxis(90, Vector3.forward));
				}
				else guiButtonPlay = Instantiate(buttonPlay, new Vector3((28.9f + offsetX), 87.8f, btn_Z), Quaternion.identity);
			}
		}
		if (optionLibre)
		{
			if (screenType == "computer") guiButtonPalette = Instantiate(buttonPalette, new Vector3(66.4f, -80.4f, btn_Z), Quaternion.AngleAxis(90, Vector3.forward));
			else if (screenType == "padandoldiphone" || screenType == "newiphone") guiButtonPalette = Instantiate(buttonPalette, new Vector3(66.4f, -80.4f, btn_Z), Quaternion.AngleAxis(90, Vector3.forward));
		}
		if (optionPaysage) guiInGameMenu = Instantiate(inGameMenu, new Vector3(0, 0, Camera.main.transform.position.z + 7), Quaternion.AngleAxis(90, Vector3.forward));
		else guiInGameMenu = Instantiate(inGameMenu, new Vector3(0, 0, Camera.main.transform.position.z + 7), Quaternion.identity);
		// The menu is made once and kept off screen; menuVisibility moves it in and out.
		menuVisibility(false);
		// Scene animations are stopped here so that they run only when winAnimation plays them.
		Animation[] animations = sceneCurrent.GetComponentsInChildren<Animation>();
		foreach (Animation cAnimation in animations) cAnimation.Stop();
		ParticleSystem[] partSystem = sceneCurrent.GetComponentsInChildren<ParticleSystem>();
		foreach (ParticleSystem cParticleSystem in partSystem) cParticleSystem.Stop();
		// Starting from white lets the touchButton call below pass its "different color" test for
		// the first button, which then becomes selected.
		selectedColor = Color.white;
		playing = true;
		displayMenu = false;
		// Null when the palette is empty, e.g. a scene with no paintable shapes.
		if (firstColorButtonGO != null) touchButton(firstColorButtonGO);
	}

	public virtual void Update()
	{
		// Uses the Camera on this GameObject, while the raycast below uses Camera.main.
		Vector3 mouseWorldPos = GetComponent<Camera>().ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, GetComponent<Camera>().nearClipPlane));
		myCursor.transform.position = new Vector3(mouseWorldPos.x, mouseWorldPos.y, myCursor.transform.position.z);
		if (Input.GetMouseButtonDown(0))
		{
			// The cursor outline stays dark gray while the button is held and returns to black on
			// release.
			myCursorSplineObject.SetOutlineColor1(new Color(0.22f, 0.22f, 0.22f, 0.9f));
			myCursorSplineObject.RefreshMesh(true, true, true);
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			Debug.DrawRay(ray.origin, ray.direction * 1000, Color.yellow, 2);
			RaycastHit hit = default(RaycastHit);
			// Only objects with colliders within 1000 units are reached; touch is a coroutine
			// because several of its branches wait between steps.
			if (Physics.Raycast(ray, out hit, 1000)) StartCoroutine(touch(hit.collider.gameObject));
		}
		if (Input.GetMouseButtonUp(0))
		{
			myCursorSplineObject.SetOutlineColor1(Color.black);
			myCursorSplineObject.RefreshMesh(true, true, true);
		}
	}

	public virtual void LateUpdate()
	{
		if (Input.GetKeyDown("s")) StartCoroutine(takeScreenshot());
	}

	/// <summary>
	/// Writes a PNG named by date and time to a folder under the user's Pictures directory,
	/// creating the folder when needed.
	/// </summary>
	public virtual IEnumerator takeScreenshot()
	{
		string screenshotDirectoryPath = string.Format("{0}/Discovering Colors", Environment.GetFolderPath(Environment.SpecialFolder.MyPictures));
		if (!Directory.Exists(screenshotDirectoryPath)) Directory.CreateDirectory(screenshotDirectoryPath);
		Application.CaptureScreenshot(screenshotDirectoryPath + string.Format("/DCA_{0}.png", DateTime.Now.ToString("yyyy-MM-dd_HH-mm-ss")));
		// Unity takes the capture at the end of the frame, so waiting one frame keeps the flash
		// overlay created below out of the image.
		yield return null;
		GetComponent<AudioSource>().PlayOneShot(soundScreenshot, 1);
		GameObject loadingImage = Instantiate(loadingFadeOut, new Vector3(Camera.main.transform.position.x + 9, Camera.main.transform.position.y + 7, Camera.main.transform.position.z + 1.0f), Quaternion.identity);
		RageGroupFader loadingRG = loadingImage.GetComponentInChildren<RageGroupFader>();
		loadingRG.Fade();
		yield return new WaitForSeconds(0.8f);
		Destroy(loadingImage);
	}

	/// <summary>
	/// Dispatches a clicked object by tag. Most control buttons are tinted as pressed and given 0.1
	/// seconds before acting. Back and reload fade for 1 second and then load a scene. Objects with
	/// no known tag go to touchObject while playing, or toggle the menu once the level has ended.
	/// </summary>
	public virtual IEnumerator touch(GameObject @object)
	{
		Debug.Log("touch: " + @object.name);
		if (@object.tag == "buttonColor")
		{
			touchButton(@object);
		}
		else if (@object.tag == "buttonBack")
		{
			ButtonPressed(@object, true);
			yield return new WaitForSeconds(0.1f);
			GameObject loadingImage1 = Instantiate(loadingFadeToMenu, new Vector3(Camera.main.transform.position.x + 9, Camera.main.transform.position.y + 7, Camera.main.transform.position.z + 1.0f), Quaternion.identity);
			if (optionPaysage)
			{
				loadingImage1.transform.rotation = Quaternion.AngleAxis(90, Vector3.forward);
				loadingImage1.transform.localScale = new Vector3(0.75f, 0.75f, 0.75f);
			}
			RageGroupFaderIn loadingRG1 = loadingImage1.GetComponentInChildren<RageGroupFaderIn>();
			loadingRG1.Fade();
			yield return new WaitForSeconds(1.0f);
			SceneManager.LoadScene("_menu_nouveau");
		}
		else if (@object.tag == "buttonReload")
		{
			ButtonPressed(@object, true);
			yield return new WaitForSeconds(0.1f);
			GameObject loadingImage2 = Instantiate(loadingFadeIn, new Vector3(Camera.main.transform.position.x + 9, Camera.main.transform.position.y + 7, Camera.main.transform.position.z + 1.0f), Quaternion.identity);
			if (optionPaysage)
			{
				loadingImage2.transform.rotation = Quaternion.AngleAxis(90, Vector3.forward);
				loadingImage2.transform.localScale = new Vector3(0.75f, 0.75f, 0.75f);
			}
			RageGroupFaderIn loadingRG2 = loadingImage2.GetComponentInChildren<RageGroupFaderIn>();
			loadingRG2.Fade();
			yield return new WaitForSeconds(1.0f);
			SceneManager.LoadScene(Application.loadedLevelName);
		}
		else if (@object.tag == "buttonTips")
		{
			ButtonPressed(@object, true);
			// displayingTips tracks which of the two actions the same button performs next.
			if (displayingTips) removeTips();
			else displayTips();
			yield return new WaitForSeconds(0.1f);
			ButtonPressed(@object, false);
		}
		else if (@object.tag == "buttonPlay")
		{
			ButtonPressed(@object, true);
			yield return new WaitForSeconds(0.1f);
			// Ends the level without checking colors and without saving progress, unlike a win
			// found by touchObject.
			playing = false;
			StartCoroutine(winAnimation());
			DebugLog("WIN");
		}
		else if (@object.tag == "buttonNextScene")
		{
			ButtonPressed(@object, true);
			yield return new WaitForSeconds(0.1f);
			int nextLevelId = 1;
			// Example with levelCount 20: from build index 5 the next is 6, but from 15 the next
			// is 16, which is at least 20 - 4, so it wraps to index 1; the last four build indices
			// are never reached this way.
			if (Application.loadedLevel < Application.levelCount) nextLevelId = Application.loadedLevel + 1;
			if (nextLevelId >= (Application.levelCount - 4)) nextLevelId = 1;
			GameObject loadingImage3 = Instantiate(loadingFadeIn, new Vector3(Camera.main.transform.position.x + 9, Camera.main.transform.position.y + 7, Camera.main.transform.position.z + 1.0f), Quaternion.identity);
			RageGroupFaderIn loadingRG3 = loadingImage3.GetComponentInChildren<RageGroupFaderIn>();
			loadingRG3.Fade();
			yield return new WaitForSeconds(1.0f);
			SceneManager.LoadScene(nextLevelId);
		}
		else if (@object.tag == "buttonPalette")
		{
			ButtonPressed(@object, true);
			yield return new WaitForSeconds(0.1f);
			ButtonPressed(@object, false);
			// Each button moves 300 units along x toward the other side of zero, which swaps the
			// two rows of the free-mode palette.
			foreach (GameObject cColorsButton in colorsButtons)
			{
				if (!(cColorsButton.transform.position.x >= 0))
				{
					float newX = cColorsButton.transform.position.x + 300;
					Vector3 newPosition = cColorsButton.transform.position;
					newPosition.x = newX;
					cColorsButton.transform.position = newPosition;
				}
				else
				{
					float newX = cColorsButton.transform.position.x - 300;
					Vector3 newPosition = cColorsButton.transform.position;
					newPosition.x = newX;
					cColorsButton.transform.position = newPosition;
				}
			}
		}
		else
			if (!playing) menuVisibility(!displayMenu);
		else touchObject(@object);
	}

	/// <summary>
	/// Clicking the button of the color already selected does nothing. Otherwise the previously
	/// selected button, found by comparing fill colors, goes back to depth +15 and is moved 7 units
	/// back. The clicked button comes forward to +14 and moves 7 units toward the play area. The
	/// new color then goes to the cursor, to every component on this object through setBrushColor,
	/// and to the color sound when that preference is on.
	/// </summary>
	public virtual void touchButton(GameObject button)
	{
		RageSpline buttonRageSpline = (RageSpline)button.GetComponent(typeof(RageSpline));
		if (selectedColor != buttonRageSpline.GetFillColor1())
		{
			foreach (GameObject cColorsButton in colorsButtons)
			{
				RageSpline cColorsButtonRageSpline = (RageSpline)cColorsButton.GetComponent(typeof(RageSpline));
				// Any button sharing the old color is reset, which is why loadSceneColors merges
				// near-identical colors into one palette entry.
				if (selectedColor == cColorsButtonRageSpline.GetFillColor1())
				{
					float idleBtn_Z = Camera.main.transform.position.z + 15;
					Vector3 idlePosition = cColorsButton.transform.position;
					idlePosition.z = idleBtn_Z;
					cColorsButton.transform.position = idlePosition;
					// In landscape on computer, or in free mode, the buttons are rotated, so the
					// shift is along x instead of y.
					if (optionPaysage && (screenType == "computer" || optionLibre))
					{
						float newX = cColorsButton.transform.position.x + 7;
						Vector3 shiftedPosition = cColorsButton.transform.position;
						shiftedPosition.x = newX;
						cColorsButton.transform.position = shiftedPosition;
					}
					else
					{
						float newY = cColorsButton.transform.position.y - 7;
						Vector3 shiftedPosition = cColorsButton.transform.position;
						shiftedPosition.y = newY;
						cColorsButton.transform.position = shiftedPosition;
					}
				}
			}
			float btn_Z = Camera.main.transform.position.z + 14;
			Vector3 buttonPosition = button.transform.position;
			buttonPosition.z = btn_Z;
			button.transform.position = buttonPosition;
			if (optionPaysage && (screenType == "computer" || optionLibre))
			{
				float newX = button.transform.position.x - 7;
				Vector3 shiftedPosition = button.transform.position;
				shiftedPosition.x = newX;
				button.transform.position = shiftedPosition;
			}
			else
			{
				float newY = button.transform.position.y + 7;
				Vector3 shiftedPosition = button.transform.position;
				shiftedPosition.y = newY;
				button.transform.position = shiftedPosition;
			}
			selectedColor = buttonRageSpline.GetFillColor1();
			myCursorSplineObject.SetFillColor1(selectedColor);
			myCursorSplineObject.RefreshMesh(false, false, false);
			Debug.Log("selectedColor " + selectedColor);
			SendMessage("setBrushColor", selectedColor);
			// Plays only when a sons_couleurs object exists and the prefNommerCouleurs preference
			// equals 1.
			if (sonsCouleurs && nommerLesCouleurs) sonsCouleurs.playSon(selectedColor);
			DebugLog("New selected color " + selectedColor);
		}
	}

	/// <summary>
	/// Ignores clicks while no color is selected, after the level ends, and in free mode. In modes
	/// 0 and 1 the clicked shape's fill becomes the selected color. Mode 0 also finds the shape's
	/// record by RageSpline reference and compares the new color with the original.
	/// </summary>
	public virtual void touchObject(GameObject @object)
	{
		RageSpline objectRageSpline = default(RageSpline);
		if (selectedColor != Color.white && playing && !optionLibre)
		{
			if (prefMode == 0 || prefMode == 1)
			{
				DebugLog("Touching " + @object.name);
				objectRageSpline = (RageSpline)@object.GetComponent(typeof(RageSpline));
				if (objectRageSpline != null) objectRageSpline.SetFillColor1(selectedColor);
			}
			if (prefMode == 0)
			{
				foreach (ObjectToColor cObjectToColor in objectsToColor)
				{
					if (objectRageSpline == cObjectToColor.objectRS)
					{
						cObjectToColor.currentColor = selectedColor;
						// Both colors are exact palette values because loadSceneColors snapped
						// each original to a palette entry, so picking the right button always
						// matches.
						if (cObjectToColor.originalColor == cObjectToColor.currentColor)
						{
							objectRageSpline.SetTexturing1(RageSpline.UVMapping.None);
							objectRageSpline.RefreshMesh(false, false, false);
							GetComponent<AudioSource>().PlayOneShot(soundOk, 2);
							// Checked only after a correct match, so a win is seen on the click
							// that fixes the last shape.
							if (isThisAWin())
							{
								playing = false;
								StartCoroutine(winAnimation());
								DebugLog("WIN");
								SaveLoad.savedGame.WinLevel(Application.loadedLevelName);
								SaveLoad.Save();
							}
						}
						else
						{
							// A wrong color shows the textureKO material mapped over the fill and
							// turned with the object; landscape adds 90 degrees to follow the
							// rotated camera.
							@object.GetComponent<Renderer>().material = textureKO;
							objectRageSpline.SetTexturing1(RageSpline.UVMapping.Fill);
							if (optionPaysage) objectRageSpline.SetTextureAngleDeg(@object.transform.eulerAngles.z + 90);
							else objectRageSpline.SetTextureAngleDeg(@object.transform.eulerAngles.z);
							objectRageSpline.RefreshMesh(false, false, false);
							Debug.Log(@object.transform.eulerAngles.z + " RS:" + objectRageSpline.GetTextureAngleDeg() + " RSscale:" + objectRageSpline.GetTextureScaleInv());
							GetComponent<AudioSource>().PlayOneShot(soundKo, 2);
						}
					}
				}
			}
			else if (prefMode == 1 && objectRageSpline != null)
			{
				// A tapped object without a RageSpline component is ignored.
				objectRageSpline.RefreshMesh(false, false, false);
				GetComponent<AudioSource>().PlayOneShot(soundOk, 2);
			}
		}
	}

	/// <summary>
	/// In free mode it fills the fixed palette and returns without touching the scene. Otherwise it
	/// collects one palette entry per distinct fill color among the scene's RageSplines and records
	/// each paintable shape in objectsToColor. It then turns those shapes white, removing their
	/// emboss and, where needed, setting a solid white second fill color.
	/// </summary>
	public virtual void loadSceneColors()
	{
		colors = new UnityScript.Lang.Array();
		if (optionLibre)
		{
			colors.Push(new Color(1.000f, 0.441f, 0.000f, 1.0f));
			colors.Push(new Color(0.192f, 0.325f, 0.773f, 1.0f));
			colors.Push(new Color(0.940f, 0.773f, 0.196f, 1.0f));
			colors.Push(new Color(0.529f, 0.694f, 0.000f, 1.0f));
			colors.Push(new Color(0.867f, 0.475f, 0.694f, 1.0f));
			colors.Push(new Color(0.000f, 0.824f, 0.859f, 1.0f));
			colors.Push(new Color(0.746f, 0.234f, 0.268f, 1.0f));
			colors.Push(new Color(0.843f, 0.914f, 0.863f, 1.0f));
			colors.Push(new Color(0.999f, 1.000f, 1.000f, 1.0f));
			colors.Push(new Color(0.000f, 0.000f, 0.000f, 1.0f));
			colors.Push(new Color(0.600f, 0.320f, 0.000f, 1.0f));
			colors.Push(new Color(0.000f, 0.320f, 0.560f, 1.0f));
			colors.Push(new Color(1.000f, 0.840f, 0.320f, 1.0f));
			colors.Push(new Color(0.000f, 0.320f, 0.000f, 1.0f));
			colors.Push(new Color(0.900f, 0.680f, 0.910f, 1.0f));
			colors.Push(new Color(0.350f, 0.180f, 0.420f, 1.0f));
			colors.Push(new Color(0.800f, 0.050f, 0.050f, 1.0f));
			colors.Push(new Color(0.500f, 0.500f, 0.500f, 1.0f));
			colors.Push(new Color(0.998f, 0.998f, 0.998f, 1.0f));
			colors.Push(new Color(0.002f, 0.002f, 0.002f, 1.0f));
			return;
		}
		RageSpline[] RageSplineSceneArray = sceneCurrent.GetComponentsInChildren<RageSpline>();
		if (RageSplineSceneArray == null)
		{
			DebugLog("no spline objects found...");
			return;
		}
		DebugLog("RS objects count: " + RageSplineSceneArray.Length);
		foreach (RageSpline cRageSpline in RageSplineSceneArray)
		{
			Color origResColor = cRageSpline.GetFillColor1();
			Color origResColorBorder = cRageSpline.GetFillColor2();
			float origResEmbossSize = cRageSpline.GetEmbossSize();
			// Shapes whose fill is pure white or pure black in r, g and b, or that have no fill,
			// are left unchanged and never recorded; alpha is ignored here.
			if (origResColor.r != 1 || origResColor.g != 1 || origResColor.b != 1)
				if (origResColor.r != 0 || origResColor.g != 0 || origResColor.b != 0)
				if (cRageSpline.GetFill() != RageSpline.Fill.None)
			{
				DebugLog("RS object: " + cRageSpline.name + " - color:" + origResColor);
				bool exist = false;
				// Colors within 0.01 on each channel count as one: a shape of (0.500, 0.200,
				// 0.100) next to a palette entry of (0.505, 0.200, 0.100) gets that entry as its
				// original color and adds none.
				foreach (Color cColor in colors)
				{
					if (origResColor == cColor) exist = true;
					else
					{
						Color gap = origResColor - cColor;
						if (gap.r > -.01f && gap.r < .01f && gap.g > -.01f && gap.g < .01f && gap.b > -.01f && gap.b < .01f)
						{
							Debug.Log("couleurs tres similaire !");
							origResColor = cColor;
							exist = true;
						}
					}
				}
				if (!exist)
				{
					colors.Push(origResColor);
					DebugLog("New color : " + origResColor);
				}
				// The second fill color is saved and reset only when it is not exactly (0, 0, 1,
				// 1) and the fill is not already Solid; otherwise white is recorded as the border.
				if (origResColorBorder != new Color(0, 0, 1, 1) && cRageSpline.GetFill() != RageSpline.Fill.Solid)
				{
					cRageSpline.SetFill(RageSpline.Fill.Solid);
					cRageSpline.SetFillColor2(Color.white);
				}
				else origResColorBorder = Color.white;
				// The emboss is cleared while playing; its original size is kept in the record.
				if (origResEmbossSize != 0) cRageSpline.SetEmbossSize(0);
				objectsToColor.Push(new ObjectToColor(cRageSpline.gameObject, cRageSpline, origResColor, origResColorBorder, Color.white, origResEmbossSize));
				cRageSpline.SetFillColor1(Color.white);
				cRageSpline.RefreshMesh(false, false, false);
			}
		}
	}

	/// <summary>
	/// True when every record's current color equals its original; an empty list also gives true.
	/// </summary>
	public virtual bool isThisAWin()
	{
		bool yep = true;
		foreach (ObjectToColor cObjectToColor in objectsToColor)
		{
			if (cObjectToColor.originalColor != cObjectToColor.currentColor)
				yep = false;
		}
		return yep;
	}

	/// <summary>
	/// Raises the frame rate, hides the back, tips and play buttons, removes the tips and destroys
	/// the palette buttons, then starts the scene animations one per frame and plays the win sound.
	/// Last, each record whose animation color is not white gets an endless iTween ping-pong
	/// between its original and animation colors, lasting 1 to 2 seconds per leg.
	/// </summary>
	public virtual IEnumerator winAnimation()
	{
		Application.targetFrameRate = 60;
		// ToggleVisibility flips the current state and skips null objects, so buttons that were
		// never created are ignored.
		ToggleVisibility(guiButtonBack);
		ToggleVisibility(guiButtonTips);
		ToggleVisibility(guiButtonTipsOff);
		ToggleVisibility(guiButtonPlay);
		removeTips();
		yield return null;
		foreach (GameObject cColorsButton in colorsButtons)
		{
			Destroy(cColorsButton);
		}
		// A new empty list means touchButton no longer loops over the destroyed buttons.
		colorsButtons = new UnityScript.Lang.Array();
		yield return null;
		Animation[] animations = sceneCurrent.GetComponentsInChildren<Animation>();
		foreach (Animation cAnimation in animations)
		{
			cAnimation.Play();
			yield return null;
		}
		GetComponent<AudioSource>().PlayOneShot(soundWin, 1);
		yield return null;
		int nbAnimObjectsColor = 0;
		foreach (ObjectToColor cObjectToColor in objectsToColor)
		{
			if (cObjectToColor.animationColor != Color.white) nbAnimObjectsColor++;
		}
		// Counting first sizes the array so the indices 0 to n-1 given out below line up with the
		// records.
		animObjectsColor = new ObjectToColor[nbAnimObjectsColor];
		int currentAnimObjectColor = 0;
		foreach (ObjectToColor cObjectToColor in objectsToColor)
		{
			if (cObjectToColor.animationColor != Color.white)
			{
				animObjectsColor[currentAnimObjectColor] = cObjectToColor;
				Hashtable iTweenArg = new Hashtable();
				// iTween interpolates a Rect, so r, g and b travel in x, y and width, and the
				// record's index rides in height, which stays constant because from and to carry
				// the same value.
				iTweenArg.Add("from", new Rect(cObjectToColor.originalColor.r, cObjectToColor.originalColor.g, cObjectToColor.originalColor.b, currentAnimObjectColor));
				iTweenArg.Add("to", new Rect(cObjectToColor.animationColor.r, cObjectToColor.animationColor.g, cObjectToColor.animationColor.b, currentAnimObjectColor));
				iTweenArg.Add("time", UnityEngine.Random.Range(1.0f, 2.0f));
				iTweenArg.Add("looptype", iTween.LoopType.pingPong);
				iTweenArg.Add("onupdate", "changeColorAnimation");
				iTween.ValueTo(gameObject, iTweenArg);
				currentAnimObjectColor++;
			}
		}
	}

	/// <summary>
	/// Places one copy of the indice prefab over each recorded shape, 20 units in front of the
	/// camera, filled with that shape's original color. removeTips finds the copies by the "indice"
	/// tag, so the prefab must carry it. A second call without removeTips in between stacks new
	/// copies.
	/// </summary>
	public virtual void displayTips()
	{
		float btn_Z = Camera.main.transform.position.z + 20;
		foreach (ObjectToColor cObjectToColor in objectsToColor)
		{
			GameObject cGO = Instantiate(indice, new Vector3(cObjectToColor.objectGO.transform.position.x, cObjectToColor.objectGO.transform.position.y
				, btn_Z), Quaternion.identity);
			RageSpline cGORageSpline = (RageSpline)cGO.GetComponent(typeof(RageSpline));
			cGORageSpline.SetFillColor1(cObjectToColor.originalColor);
			cGORageSpline.RefreshMesh(false, false, false);
		}
		displayingTips = true;
	}

	public virtual void removeTips()
	{
		foreach (GameObject cGO in GameObject.FindGameObjectsWithTag("indice"))
		{
			Destroy(cGO);
		}
		displayingTips = false;
	}

	/// <summary>
	/// The menu is moved along x to 0 or 2000 rather than deactivated, so its colliders stay
	/// enabled while it is off screen.
	/// </summary>
	public virtual void menuVisibility(bool display)
	{
		if (display)
		{
			Vector3 menuPosition = guiInGameMenu.transform.position;
			menuPosition.x = 0;
			guiInGameMenu.transform.position = menuPosition;
			displayMenu = true;
		}
		else
		{
			Vector3 menuPosition = guiInGameMenu.transform.position;
			menuPosition.x = 2000;
			guiInGameMenu.transform.position = menuPosition;
			displayMenu = false;
		}
	}

	/// <summary>
	/// Flips every renderer and collider under the object, so calling it twice shows the object
	/// again.
	/// </summary>
	public virtual void ToggleVisibility(GameObject @object)
	{
		if (@object)
		{
			Renderer[] objectRenderer = @object.GetComponentsInChildren<Renderer>();
			foreach (Renderer cRenderer in objectRenderer) cRenderer.enabled = !cRenderer.enabled;
			Collider[] objectCollider = @object.GetComponentsInChildren<Collider>();
			foreach (Collider cCollider in objectCollider) cCollider.enabled = !cCollider.enabled;
		}
	}

	/// <summary>
	/// Pressed buttons get a bluish tint and released ones go back to white; null buttons, such as
	/// a tips button not created for this preference, are skipped.
	/// </summary>
	public virtual void ButtonPressed(GameObject button, bool pressed)
	{
		if (button)
		{
			RageSpline buttonRS = (RageSpline)button.GetComponent(typeof(RageSpline));
			if (pressed) buttonRS.SetFillColor1(new Color(0.6f, 0.6f, 0.8f, 1.0f));
			else buttonRS.SetFillColor1(Color.white);
			buttonRS.RefreshMesh();
		}
	}

	/// <summary>
	/// Called by iTween on each update: e.g. Rect(0.2, 0.4, 0.6, 3) gives record 3 the fill (0.2,
	/// 0.4, 0.6) with alpha 1.
	/// </summary>
	public virtual void changeColorAnimation(Rect @params)
	{
		animObjectsColor[((int)@params.height)].objectRS.SetFillColor1(new Color(@params.x, @params.y, @params.width));
		animObjectsColor[((int)@params.height)].objectRS.RefreshMesh(false, false, false);
	}

	/// <summary>
	/// Same packing as changeColorAnimation, with x carrying the emboss size and height the index
	/// into animObjectsEmboss.
	/// </summary>
	public virtual void changeEmbossAnimation(Rect @params)
	{
		animObjectsEmboss[((int)@params.height)].objectRS.SetEmbossSize(@params.x);
		animObjectsEmboss[((int)@params.height)].objectRS.RefreshMesh(false, false, false);
	}

	public virtual void DebugLog(string text)
	{
		Debug.Log(text);
	}
}
