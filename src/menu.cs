/*
 * Runs the game's title menu: Start scales the GUI to the screen, loads the localized texts, marks
 * scene buttons from PlayerPrefs "_done" flags, creates the custom cursor, and fades the loading
 * image out. Update moves that cursor and raycasts each click into touch. touch either loads the
 * scene named after the button, slides the camera to a preferences panel drawn by OnGUI, or cycles
 * the landscape colours. The "_done" flags, the prefIndices and prefMode keys, and the
 * loadingScene, watchingInfo and displayPrefs flags tie these paths together.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class menu : MonoBehaviour
{
	public GUISkin GUIskin;
	public GUISkin GUIskinJP;
	public Texture logoVelvolio;
	public GameObject cacheBlackRetangle;
	public GameObject cursor;
	/// <summary>
	/// Colour sets cycled by clicks on the sun; the array needs at least one entry for touch to
	/// index it.
	/// </summary>
	public easterEgg[] easterEggs;
	public GameObject eeSun;
	public GameObject eeSky;
	public GameObject eeCollineFront;
	public GameObject eeCollineBack1;
	public GameObject eeCollineBack2;
	public GameObject eeDecors;
	public GameObject loadingFadeIn;
	public GameObject loadingFadeOut;
	/// <summary>
	/// Both factors are Screen.height / 1024, so the GUI scales uniformly from a 1024-high design.
	/// </summary>
	private float GUIFacteurX;
	private float GUIFacteurY;
	/// <summary>
	/// Left offset that centres the 768-wide design column on screen.
	/// </summary>
	private float GUIDecalageX;
	private string screenType;
	private string currentLanguage;
	/// <summary>
	/// Read by key for every label and toolbar choice; a missing key yields null through the "as
	/// string" cast.
	/// </summary>
	public Hashtable textesLocalises = new Hashtable();
	private GameObject myCursor;
	private RageSpline myCursorSplineObject;
	/// <summary>
	/// Set once a scene load starts, so touch ignores every later click.
	/// </summary>
	private bool loadingScene;
	private bool watchingInfo;
	private bool displayPrefs;
	private RageSpline paysageRScache;
	private RageSpline paysageLine1RScache;
	private int easterEggsCurrent;
	/// <summary>
	/// Toolbar index 0..2 with the same default as the one written to PlayerPrefs in Start.
	/// </summary>
	private int prefIndices = 2;
	private string[] prefIndicesStrings = new string[3];
	private int prefMode;
	private string[] prefModeStrings = new string[3];

	public virtual void Awake()
	{
		useGUILayout = false;
	}

	public virtual IEnumerator Start()
	{
		// Example at 1366 x 768: factor 0.75 and offset 683 - 288 = 395. Screen.width / 2 is
		// integer division.
		GUIFacteurX = Screen.height / 1024f;
		GUIFacteurY = Screen.height / 1024f;
		GUIDecalageX = Screen.width / 2 - 768 * GUIFacteurX / 2;
		screenType = "computer";
		DebugLog("screenType: " + screenType + " - Resolution : " + Screen.width + " x " + Screen.height + " GUIFacteur utilise : " + GUIFacteurX + "x" + GUIFacteurY);
		currentLanguage = Application.systemLanguage.ToString();
		StartCoroutine(loadLocalization(currentLanguage));
		loadingScene = false;
		watchingInfo = false;
		displayPrefs = false;
		Application.targetFrameRate = 60;
		iTween.Init(gameObject);
		// Becomes false if any non-bonus button still has a "_done" value of 0. Only then do the
		// bonus buttons stay in their first material state.
		bool touchAllPlayed = true;
		GameObject[] buttonScene1 = GameObject.FindGameObjectsWithTag("buttonScene");
		int counterScene1 = 0;
		int buttonScene1Length = buttonScene1.Length;
		while (counterScene1 < buttonScene1Length)
		{
			// The length test comes first so Substring never throws on short names. A name of
			// exactly "sceneBonus" counts as a normal button.
			if (buttonScene1[counterScene1].name.Length <= 10 || buttonScene1[counterScene1].name.Substring(0, 10) != "sceneBonus")
			{
				if (PlayerPrefs.GetInt(buttonScene1[counterScene1].name + "_done") == 0)
				{
					touchAllPlayed = false;
				}
			}
			counterScene1++;
		}
		GameObject[] buttonScene = GameObject.FindGameObjectsWithTag("buttonScene");
		int counter = 0;
		for (int buttonSceneLength = buttonScene.Length; counter < buttonSceneLength; counter++)
		{
			RageSpline rsButton = buttonScene[counter].GetComponent(typeof(RageSpline)) as RageSpline;
			// A locked bonus button with four materials gets material 3 copied into slot 0.
			if (buttonScene[counter].name.Length > 10 && buttonScene[counter].name.Substring(0, 10) == "sceneBonus" && !touchAllPlayed && buttonScene[counter].GetComponent<Renderer>().materials.Length == 4)
			{
				rsButton.GetComponent<Renderer>().materials = (new Material[]
				{
					rsButton.GetComponent<Renderer>().materials[3],
					rsButton.GetComponent<Renderer>().materials[1],
					rsButton.GetComponent<Renderer>().materials[2],
					rsButton.GetComponent<Renderer>().materials[3]
				});
				rsButton.RefreshMesh(false, false, false);
			}
			int PlayerPrefDone = PlayerPrefs.GetInt(buttonScene[counter].name + "_done");
			if (PlayerPrefDone == 0)
			{
				// For an unplayed three-material button, slot 0 takes material 2.
				if (buttonScene[counter].GetComponent<Renderer>().materials.Length == 3)
				{
					rsButton.GetComponent<Renderer>().materials = (new Material[]
					{
						rsButton.GetComponent<Renderer>().materials[2],
						rsButton.GetComponent<Renderer>().materials[1],
						rsButton.GetComponent<Renderer>().materials[2]
					});
					rsButton.RefreshMesh(false, false, false);
				}
				// Once all normal scenes are done, an unplayed bonus button takes material 2 in
				// slot 0 instead of the locked material 3.
				if (buttonScene[counter].name.Length > 10 && buttonScene[counter].name.Substring(0, 10) == "sceneBonus" && touchAllPlayed && buttonScene[counter].GetComponent<Renderer>().materials.Length == 4)
				{
					rsButton.GetComponent<Renderer>().materials = (new Material[]
					{
						rsButton.GetComponent<Renderer>().materials[2],
						rsButton.GetComponent<Renderer>().materials[1],
						rsButton.GetComponent<Renderer>().materials[2],
						rsButton.GetComponent<Renderer>().materials[3]
					});
					rsButton.RefreshMesh(false, false, false);
				}
			}
		}
		
		// On first run both preferences are written with defaults and saved. The coroutine then
		// waits one frame before reading them back.
		if (!PlayerPrefs.HasKey("prefIndices"))
		{
			PlayerPrefs.SetInt("prefIndices", 2);
			PlayerPrefs.SetInt("prefMode", 0);
			PlayerPrefs.Save();
			yield return null;
		}
		prefIndices = PlayerPrefs.GetInt("prefIndices");
		prefMode = PlayerPrefs.GetInt("prefMode");
		// Two copies placed at x = 360 and x = -360, just behind the cursor's depth.
		Instantiate(cacheBlackRetangle, new Vector3(360, 0, Camera.main.transform.position.z + 14), Quaternion.identity);
		Instantiate(cacheBlackRetangle, new Vector3(-360, 0, Camera.main.transform.position.z + 14), Quaternion.identity);
		myCursor = Instantiate(cursor, new Vector3(0, 0, Camera.main.transform.position.z + 13), Quaternion.identity);
		myCursor.transform.rotation = Quaternion.Euler(0, 0, 45);
		myCursorSplineObject = myCursor.GetComponent(typeof(RageSpline)) as RageSpline;
		Cursor.visible = false;
		// The fade-out object is destroyed after a fixed two-second wait.
		GameObject loadingImage = Instantiate(loadingFadeOut, new Vector3(Camera.main.transform.position.x + 15, Camera.main.transform.position.y + 7, Camera.main.transform.position.z + 1f), Quaternion.identity);
		RageGroupFader fadeout = (RageGroupFader)loadingImage.GetComponentInChildren(typeof(RageGroupFader));
		fadeout.Fade();
		yield return new WaitForSeconds(2f);
		
		Destroy(loadingImage);
	}

	public virtual void Update()
	{
		// Uses the Camera on this GameObject, while the raycast below uses Camera.main.
		Vector3 p2w = GetComponent<Camera>().ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, GetComponent<Camera>().nearClipPlane));
		if (myCursor) myCursor.transform.position = new Vector3(p2w.x, p2w.y, myCursor.transform.position.z);
		if (Input.GetMouseButtonDown(0))
		{
			// While the button is held, the cursor outline stays dark grey; the mouse-up branch
			// restores black.
			myCursorSplineObject.SetOutlineColor1(new Color(0.22f, 0.22f, 0.22f, 0.9f));
			myCursorSplineObject.RefreshMesh(true, true, true);
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			Debug.DrawRay(ray.origin, ray.direction * 200, Color.yellow, 2);
			RaycastHit hit = default(RaycastHit);
			// Only colliders within 200 units are hit, so disabled decor colliders cannot receive
			// clicks.
			if (Physics.Raycast(ray, out hit, 200))
			{
				StartCoroutine(touch(hit.collider.gameObject));
			}
		}
		if (Input.GetMouseButtonUp(0))
		{
			myCursorSplineObject.SetOutlineColor1(Color.black);
			myCursorSplineObject.RefreshMesh(true, true, true);
		}
		if (Input.GetKey("escape")) 
			Application.Quit();
	}

	public virtual void OnGUI()
	{
		// The panel is drawn only after the camera has reached the preferences view; touch sets
		// this flag.
		if (displayPrefs)
		{
			// The scaling matrix is skipped only when the factor is 0. At a factor of 1 it still
			// centres the panel with the horizontal offset.
			if (GUIFacteurX != 0f)
			{
				GUI.matrix = Matrix4x4.TRS(new Vector3(0f + GUIDecalageX, 0, 0), Quaternion.identity, new Vector3(GUIFacteurX, GUIFacteurY, 1));
			}
			if (currentLanguage == "jp" || currentLanguage == "Japanese" || currentLanguage == "japanese")
			{
				GUI.skin = GUIskinJP;
			}
			else
			{
				GUI.skin = GUIskin;
			}
			GUI.Label(new Rect(150, 280, 500, 50), textesLocalises["menu_displaytips_text"] as string);
			prefIndices = GUI.Toolbar(new Rect(150, 320, 450, 64), prefIndices, prefIndicesStrings);
			GUI.Label(new Rect(150, 420, 400, 50), textesLocalises["menu_gamemode_text"] as string);
			prefMode = GUI.Toolbar(new Rect(150, 460, 450, 64), prefMode, prefModeStrings);
			GUI.Label(new Rect(150, 550, 500, 240), textesLocalises["menu_gamemode_text2"] as string);
			GUI.Label(new Rect(150, 800, 500, 50), textesLocalises["menu_reset_text"] as string);
			// Resets every "_done" flag to 0 and swaps materials the same way Start does for
			// unplayed buttons. Four-material buttons go back to the locked material 3.
			if (GUI.Button(new Rect(150, 840, 150, 64), textesLocalises["menu_reset_button"] as string))
			{
				GameObject[] buttonScene = GameObject.FindGameObjectsWithTag("buttonScene");
				int buttonSceneLength = buttonScene.Length;
				for (int i = 0; i < buttonSceneLength; i++)
				{
					PlayerPrefs.SetInt(buttonScene[i].name + "_done", 0);
					RageSpline rsButton = buttonScene[i].GetComponent(typeof(RageSpline)) as RageSpline;
					if (buttonScene[i].GetComponent<Renderer>().materials.Length == 3)
					{
						rsButton.GetComponent<Renderer>().materials = (new Material[]
						{
							rsButton.GetComponent<Renderer>().materials[2],
							rsButton.GetComponent<Renderer>().materials[1],
							rsButton.GetComponent<Renderer>().materials[2]
						});
						rsButton.RefreshMesh(false, false, false);
					}
					if (buttonScene[i].GetComponent<Renderer>().materials.Length == 4)
					{
						rsButton.GetComponent<Renderer>().materials = (new Material[]
						{
							rsButton.GetComponent<Renderer>().materials[3],
							rsButton.GetComponent<Renderer>().materials[1],
							rsButton.GetComponent<Renderer>().materials[2],
							rsButton.GetComponent<Renderer>().materials[3]
						});
						rsButton.RefreshMesh(false, false, false);
					}
				}
			}
			// RepeatButton is true only while held, so the information box shows just during the
			// press.
			if (GUI.RepeatButton(new Rect(50, 930, 250, 64), textesLocalises["menu_more_information"] as string))
			{
				GUI.Box(new Rect(30, 30, 708, 880), textesLocalises["menu_more_information"] as string);
				GUI.Label(new Rect(80, 100, 608, 880), textesLocalises["menu_more_information_text"] as string);
			}
			// Stores both toolbar choices whenever any control changes in this pass; no
			// PlayerPrefs.Save is called here.
			if (GUI.changed)
			{
				PlayerPrefs.SetInt("prefIndices", prefIndices);
				PlayerPrefs.SetInt("prefMode", prefMode);
			}
			if (GUI.Button(new Rect(500 + 130 - 15, 825, 100, 100), logoVelvolio, "none"))
			{
				Application.OpenURL("http://little.velvolio.com");
			}
			if (GUI.Button(new Rect(500 + 20, 930, 200, 64), "Quit")) Application.Quit();
		}
	}

	/// <summary>
	/// Dispatches on the clicked object's tag or name. Scene buttons may start a level load, move
	/// buttons toggle the camera between the menu and the preferences view, and the sun cycles the
	/// easter-egg colours.
	/// </summary>
	public virtual IEnumerator touch(GameObject @object)
	{
		if (@object.tag == "buttonScene" && !loadingScene)
		{
			bool allTouched = true;
			// A bonus scene opens only if every normal scene is done. Otherwise each unplayed
			// normal button is tinted reddish and shaken for 1.5 s.
			if (@object.name.Length > 10 && @object.name.Substring(0, 10) == "sceneBonus")
			{
				GameObject[] buttonScene = GameObject.FindGameObjectsWithTag("buttonScene");
				int counter = 0;
				int buttonSceneLength = buttonScene.Length;
				while (counter < buttonSceneLength)
				{
					if (buttonScene[counter].name.Length <= 10 || buttonScene[counter].name.Substring(0, 10) != "sceneBonus")
					{
						if (PlayerPrefs.GetInt(buttonScene[counter].name + "_done") == 0)
						{
							allTouched = false;
							RageSpline[] childrenRS = buttonScene[counter].GetComponentsInChildren<RageSpline>();
							int counter2 = 0;
							for (int childrenRSLength = childrenRS.Length; counter2 < childrenRSLength; counter2++)
							{
								childrenRS[counter2].SetFillColor1(new Color(0.8f, 0.3f, 0.3f, 0.8f));
								childrenRS[counter2].RefreshMesh(false, false, false);
							}
							Hashtable hashtable = new Hashtable();
							hashtable.Add("amount", new Vector3(0.06f, 0.06f, 0f));
							hashtable.Add("time", 1.5f);
							// When the shake ends, iTween calls backtoblack on this GameObject
							// with the shaken button, which resets its children to white.
							hashtable.Add("oncomplete", "backtoblack");
							hashtable.Add("oncompletetarget", gameObject);
							hashtable.Add("oncompleteparams", buttonScene[counter]);
							iTween.ShakeScale(buttonScene[counter], hashtable);
						}
					}
					counter++;
				}
			}
			// Always true for normal buttons, so they load at once.
			if (allTouched)
			{
				// Set before the first yield so clicks during the about 1.1 s of waiting and
				// fading are ignored.
				loadingScene = true;
				ButtonPressed(@object, true);
				yield return new WaitForSeconds(0.1f);
				GameObject loadingFade = Instantiate(loadingFadeIn, new Vector3(Camera.main.transform.position.x + 9, Camera.main.transform.position.y + 7, Camera.main.transform.position.z + 1f), Quaternion.identity);
				RageGroupFaderIn fade = (RageGroupFaderIn)loadingFade.GetComponentInChildren(typeof(RageGroupFaderIn));
				fade.Fade();
				yield return new WaitForSeconds(1f);
				// The scene to load is the button's GameObject name, so button names must match
				// scene names.
				Application.LoadLevel(@object.name);
			}
		}
		else if (@object.tag == "buttonMove" && !loadingScene)
		{
			// watchingInfo flips before the wait, so a second click during the 1.3 s runs the
			// opposite branch.
			if (!watchingInfo)
			{
				ButtonPressed(@object, true);
				Application.targetFrameRate = 60;
				// Camera slides down to y = -150 over 2 s; the frame rate is raised to 60 only for
				// the motion and dropped to 30 afterwards.
				iTween.MoveTo(Camera.main.gameObject, new Hashtable
				{
					{ "y", -150 },
					{ "time", 2 },
					{ "delay", 0.1f }
				});
				watchingInfo = true;
				yield return new WaitForSeconds(1.3f);
				displayPrefs = true;
				// The button is rotated to 270 here and to 90 on the way back.
				@object.transform.rotation = Quaternion.Euler(0, 0, 270);
				Application.targetFrameRate = 30;
				ButtonPressed(@object, false);
				// In the preferences view the custom cursor is hidden and the system cursor is
				// shown, so the IMGUI controls can be used.
				myCursor.SetActiveRecursively(false);
				Cursor.visible = true;
			}
			else
			{
				ButtonPressed(@object, true);
				Application.targetFrameRate = 60;
				iTween.MoveTo(Camera.main.gameObject, new Hashtable
				{
					{ "y", 1 },
					{ "time", 2 },
					{ "delay", 0.1f }
				});
				watchingInfo = false;
				// The panel is hidden at once on the way back, but shown only after the wait on
				// the way down.
				displayPrefs = false;
				yield return new WaitForSeconds(1.3f);
				@object.transform.rotation = Quaternion.Euler(0, 0, 90);
				Application.targetFrameRate = 30;
				ButtonPressed(@object, false);
				myCursor.SetActiveRecursively(true);
				Cursor.visible = false;
			}
		}
		else if (@object.name == "sun" && !loadingScene)
		{
			// Wraps around: with three entries the index runs 1, 2, 0, 1. Because it starts at 0,
			// the first click shows entry 1.
			easterEggsCurrent++;
			if (easterEggsCurrent >= easterEggs.Length) easterEggsCurrent = 0;
			RageSpline eeSunRS = (RageSpline)eeSun.GetComponent(typeof(RageSpline));
			eeSunRS.SetFillColor1(easterEggs[easterEggsCurrent].sunColor);
			eeSunRS.RefreshMesh();
			RageSpline eeSkyRS = (RageSpline)eeSky.GetComponent(typeof(RageSpline));
			eeSkyRS.SetFillColor1(easterEggs[easterEggsCurrent].skyColor1);
			eeSkyRS.SetFillColor2(easterEggs[easterEggsCurrent].skyColor2);
			eeSkyRS.RefreshMesh();
			RageSpline eeCollineFrontRS = (RageSpline)eeCollineFront.GetComponent(typeof(RageSpline));
			eeCollineFrontRS.SetFillColor1(easterEggs[easterEggsCurrent].collineFrontColor);
			eeCollineFrontRS.RefreshMesh();
			RageSpline eeCollineBack1RS = (RageSpline)eeCollineBack1.GetComponent(typeof(RageSpline));
			eeCollineBack1RS.SetFillColor1(easterEggs[easterEggsCurrent].collineBackColor);
			eeCollineBack1RS.RefreshMesh();
			// Both back hills share collineBackColor.
			RageSpline eeCollineBack2RS = (RageSpline)eeCollineBack2.GetComponent(typeof(RageSpline));
			eeCollineBack2RS.SetFillColor1(easterEggs[easterEggsCurrent].collineBackColor);
			eeCollineBack2RS.RefreshMesh();
			DecorsVisibility(easterEggs[easterEggsCurrent].flowers);
		}
		
	}

	/// <summary>
	/// The parameter hides the field of the same name. Both the short codes and the English
	/// SystemLanguage names are accepted, and any other language falls back to English.
	/// </summary>
	public virtual IEnumerator loadLocalization(string currentLanguage)
	{
		GameObject textesObject = null;
		if (currentLanguage == "fr" || currentLanguage == "French" || currentLanguage == "french")
		{
			textesObject = (GameObject)Instantiate(Resources.Load("textesObject_fr", typeof(GameObject)));
		}
		else if (currentLanguage == "de" || currentLanguage == "German" || currentLanguage == "german")
		{
			textesObject = (GameObject)Instantiate(Resources.Load("textesObject_de", typeof(GameObject)));
		}
		else if (currentLanguage == "es" || currentLanguage == "Spanish" || currentLanguage == "spanish")
		{
			textesObject = (GameObject)Instantiate(Resources.Load("textesObject_es", typeof(GameObject)));
		}
		else if (currentLanguage == "jp" || currentLanguage == "Japanese" || currentLanguage == "japanese")
		{
			textesObject = (GameObject)Instantiate(Resources.Load("textesObject_jp", typeof(GameObject)));
		}
		else
		{
			textesObject = (GameObject)Instantiate(Resources.Load("textesObject_en", typeof(GameObject)));
		}
		// Waits one frame after instantiating the text object before reading textesLocalises, then
		// destroys that object.
		yield return null;
		// The order matters: the stored prefIndices is an index into these three choices.
		prefIndicesStrings = (new string[]
		{
			textesLocalises["menu_displaytips_choice_never"] as string,
			textesLocalises["menu_displaytips_choice_decide"] as string,
			textesLocalises["menu_displaytips_choice_always"] as string
		});
		prefModeStrings = (new string[]
		{
			textesLocalises["menu_gamemode_choice_normal"] as string,
			textesLocalises["menu_gamemode_choice_free"] as string,
			textesLocalises["menu_gamemode_choice_paint"] as string
		});
		Destroy(textesObject);
	}

	public virtual void DecorsVisibility(bool visible)
	{
		// Renderers and colliders are switched together, so hidden decorations also stop catching
		// raycasts.
		if (eeDecors)
		{
			Renderer[] decorsMesh = eeDecors.GetComponentsInChildren<Renderer>();
			int counter = 0;
			for (int decorsMeshLength = decorsMesh.Length; counter < decorsMeshLength; counter++)
			{
				decorsMesh[counter].enabled = visible;
			}
			Collider[] decorsCollider = eeDecors.GetComponentsInChildren<Collider>();
			int counter2 = 0;
			for (int decorsColliderLength = decorsCollider.Length; counter2 < decorsColliderLength; counter2++)
			{
				decorsCollider[counter2].enabled = visible;
			}
		}
	}

	/// <summary>
	/// Tints a button's fill bluish while pressed and back to white otherwise; a null or destroyed
	/// button is skipped.
	/// </summary>
	public virtual void ButtonPressed(GameObject button, bool pressed)
	{
		if (button)
		{
			RageSpline rs = (RageSpline)button.GetComponent(typeof(RageSpline));
			if (pressed)
			{
				rs.SetFillColor1(new Color(0.6f, 0.6f, 0.8f, 1));
			}
			else
			{
				rs.SetFillColor1(Color.white);
			}
			rs.RefreshMesh();
		}
	}

	public virtual void DebugLog(string text)
	{
		Debug.Log(text);
	}

	/// <summary>
	/// Applies the same emboss size to both cached landscape splines and rebuilds their meshes.
	/// </summary>
	public virtual void changeEmbossPaysageAnimation(float val)
	{
		paysageRScache.SetEmbossSize(val);
		paysageRScache.RefreshMesh(false, false, false);
		paysageLine1RScache.SetEmbossSize(val);
		paysageLine1RScache.RefreshMesh(false, false, false);
	}

	/// <summary>
	/// iTween shake callback: restores the fill of every RageSpline under the button to white.
	/// </summary>
	public virtual void backtoblack(GameObject @object)
	{
		RageSpline[] childrenRS = @object.GetComponentsInChildren<RageSpline>();
		int counter2 = 0;
		for (int childrenRSLength = childrenRS.Length; counter2 < childrenRSLength; counter2++)
		{
			childrenRS[counter2].SetFillColor1(Color.white);
			childrenRS[counter2].RefreshMesh(false, false, false);
		}
	}

	public virtual void Main()
	{
	}
}
