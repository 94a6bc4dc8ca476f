/// <summary>
/// Runs the main menu scene. Awake blanks the canvas, sky and sun particles to white. Start then
/// loads the save, picks a language, localizes texts and sounds, and shows each level button in
/// color or black and white before FadeIn restores colors and enables input. Preferences live in
/// PlayerPrefs under prefMode, prefIndices and prefNommerCouleurs, which SetGameMode,
/// ChoixNomsCouleurs and SetPrefButtonColor write or read. Update watches Escape, and the remaining
/// public methods act on a button or scene object passed in.
/// </summary>
[System.Serializable]
public class menu_nouveau : UnityEngine.MonoBehaviour {
    private string currentLanguage;
    public System.Collections.Hashtable textesLocalises = new System.Collections.Hashtable();
    private UnityEngine.GameObject myCursor;
    private bool watchingInfo;
    private bool displayPrefs;
    private float screenRatio;
    /// <summary>
    /// FadeIn adds deltaTime times this to the canvas alpha each frame; at 60 frames per second
    /// that is about 0.083 per frame, so the fade lasts about a dozen frames.
    /// </summary>
    private float FadeInSpeed = 5;
    private UnityEngine.CanvasGroup canvasGroup;
    private UnityEngine.ParticleSystem soleilParts;
    private UnityEngine.Color cielStartColor;
    private UnityEngine.Color soleilStartColor;
    /// <summary>
    /// The default of 2 matches what Start writes on a first run and what SetGameMode stores for
    /// mode 0; Start overwrites it from PlayerPrefs.
    /// </summary>
    private int prefIndices = 2;
    private int prefMode;
    public UnityEngine.UI.Text TitreGameMode;
    public UnityEngine.UI.Text TexteTitreModeNormal;
    public UnityEngine.UI.Text TexteModeNormal;
    public UnityEngine.UI.Text TexteTitreModeFree;
    public UnityEngine.UI.Text TexteModeFree;
    public UnityEngine.UI.Text TexteTitreModePaint;
    public UnityEngine.UI.Text TexteModePaint;
    public UnityEngine.UI.Text TexteNomsCouleurs;
    public UnityEngine.UI.Text TexteBoutonInfo;
    public UnityEngine.UI.Text TexteInfo;
    public UnityEngine.UI.Text TexteBoutonQuitter;
    public UnityEngine.UI.Button BoutonMode1;
    public UnityEngine.UI.Button BoutonMode2;
    public UnityEngine.UI.Button BoutonMode3;
    public UnityEngine.UI.Toggle ToggleNommerCouleurs;
    /// <summary>
    /// Hides the menu before its first frame: the canvas gets zero alpha and no input, and the
    /// camera background and sun particles turn white once their scene colors are stored for FadeIn
    /// to blend back toward.
    /// </summary>
    public virtual void Awake() {
        useGUILayout = false;
        UnityEngine.Cursor.lockState = UnityEngine.CursorLockMode.Confined;
        canvasGroup = UnityEngine.GameObject.Find("Canvas").GetComponent<UnityEngine.CanvasGroup>();
        soleilParts = UnityEngine.GameObject.Find("Soleil_Particles").GetComponent<UnityEngine.ParticleSystem>();
        cielStartColor = UnityEngine.Camera.main.backgroundColor;
        soleilStartColor = soleilParts.startColor;
        canvasGroup.interactable = false;
        canvasGroup.alpha = 0;
        soleilParts.startColor = UnityEngine.Color.white;
        UnityEngine.Camera.main.backgroundColor = UnityEngine.Color.white;
    }
    public virtual System.Collections.IEnumerator Start() { {
            // Multiplying by 1f makes the division floating point, so 1920 by 1080 gives about
            // 1.78 rather than 1.
            screenRatio = UnityEngine.Screen.width*1f / (UnityEngine.Screen.height*1f);
            SetPrefButtonColor();
            // GetInt gives 0 for a missing key, so the toggle starts off until ChoixNomsCouleurs
            // has stored 1.
            if (UnityEngine.PlayerPrefs.GetInt("prefNommerCouleurs") == 1) ToggleNommerCouleurs.isOn = true; else ToggleNommerCouleurs.isOn = false;
            // Loads before the button loops below, which read SaveLoad.savedGame.
            SaveLoad.Load();
            UnityEngine.GameObject steamManager = UnityEngine.GameObject.Find("SteamManager");
            // A SteamManager object in the scene supplies the language; otherwise the
            // SystemLanguage enum name, such as French, is used, and loadLocalization accepts both
            // forms.
            if (steamManager != null) {
                currentLanguage = ((SteamManager)steamManager.GetComponent(typeof(SteamManager))).steamLanguage;
                UnityEngine.Debug.Log("currentLanguage (from Steam) : "+(currentLanguage));
            } else {
                currentLanguage = UnityEngine.Application.systemLanguage.ToString();
                UnityEngine.Debug.Log("currentLanguage (from System) : "+(currentLanguage));
            }
            // Runs as its own coroutine, so the labels are filled a frame later while Start
            // carries on.
            StartCoroutine(loadLocalization(currentLanguage));
            sons_couleurs SoundsObject = (sons_couleurs)UnityEngine.Object.FindObjectOfType(typeof(sons_couleurs));
            // The sound object is found by type and given the same language string as the texts.
            SoundsObject.loadSons(currentLanguage);
            watchingInfo = false;
            displayPrefs = false;
            UnityEngine.Application.targetFrameRate = 60;
            bool bonusLocked = true;
            UnityEngine.GameObject[] gos;
            gos = UnityEngine.GameObject.FindGameObjectsWithTag("buttonScene");
            // Leaves bonusLocked true only when every level button not named with the ten-letter
            // sceneBonus prefix has its level won; a name of exactly sceneBonus is not longer than
            // ten characters and so counts as an ordinary level.
            foreach (UnityEngine.GameObject go in gos) if ((go.name.Length > 10 && go.name.Substring(0, 10) != "sceneBonus") || go.name.Length <= 10) if (!SaveLoad.savedGame.IsLevelWon(go.name)) bonusLocked = false;
            UnityEngine.GameObject[] gos2;
            gos2 = UnityEngine.GameObject.FindGameObjectsWithTag("buttonScene");
            foreach (UnityEngine.GameObject go in gos2) {
                // The sceneLibre button keeps whatever state and images it has in the scene.
                if (go.name == "sceneLibre") continue;
                UnityEngine.GameObject ImageCGO = UnityEngine.GameObject.Find((go.name+"/ImageC"));
                UnityEngine.GameObject ImageNBGO = UnityEngine.GameObject.Find((go.name+"/ImageNB"));
                // Bonus buttons are shown only when bonusLocked stayed true above, meaning every
                // ordinary level is won; otherwise they are hidden.
                if (go.name.Length > 10 && go.name.Substring(0, 10) == "sceneBonus") if (!bonusLocked) go.SetActive(false); else go.SetActive(true);
                // A won level shows its color image and an unwon one its black-and-white image,
                // and the button's targetGraphic follows so its press tint lands on the visible
                // image.
                bool isColor = SaveLoad.savedGame.IsLevelWon(go.name);
                if (isColor) {
                    if (ImageCGO != null) ImageCGO.SetActive(true);
                    if (ImageNBGO != null) ImageNBGO.SetActive(false);
                    go.GetComponent<UnityEngine.UI.Button>().targetGraphic = ImageCGO.GetComponent<UnityEngine.UI.Image>();
                } else {
                    if (ImageCGO != null) ImageCGO.SetActive(false);
                    if (ImageNBGO != null) ImageNBGO.SetActive(true);
                    go.GetComponent<UnityEngine.UI.Button>().targetGraphic = ImageNBGO.GetComponent<UnityEngine.UI.Image>();
                }
            }
            // On a first run the mode preferences are written with the mode 0 defaults and saved,
            // then Start waits one frame before reading them back.
            if (!UnityEngine.PlayerPrefs.HasKey("prefIndices")) {
                UnityEngine.PlayerPrefs.SetInt("prefIndices", 2);
                UnityEngine.PlayerPrefs.SetInt("prefMode", 0);
                UnityEngine.PlayerPrefs.Save();
                yield return null;
            }
            prefIndices = UnityEngine.PlayerPrefs.GetInt("prefIndices");
            prefMode = UnityEngine.PlayerPrefs.GetInt("prefMode");
            myCursor = UnityEngine.GameObject.Find("curseur");
            UnityEngine.Cursor.visible = false;
            // The canvas stays non-interactive until this fade has finished.
            StartCoroutine(FadeIn());
            yield break;
        }
    }
    public virtual System.Collections.IEnumerator FadeIn() {
        // The same alpha drives both color blends from white to the stored colors, and Color.Lerp
        // clamps it at 1 on the final step.
        while (canvasGroup.alpha < 1) {
            canvasGroup.alpha = canvasGroup.alpha + UnityEngine.Time.deltaTime*FadeInSpeed;
            soleilParts.startColor = UnityEngine.Color.Lerp(UnityEngine.Color.white, soleilStartColor, canvasGroup.alpha);
            UnityEngine.Camera.main.backgroundColor = UnityEngine.Color.Lerp(UnityEngine.Color.white, cielStartColor, canvasGroup.alpha);
            yield return null;
        }
        canvasGroup.interactable = true;
    }
    public virtual void Update() {
        // GetKey is true on every frame the key is held, and Quitter ends the process on the first
        // of them.
        if (UnityEngine.Input.GetKey("escape")) Quitter();
    }
    /// <summary>
    /// The hardware cursor is hidden in Start, so the curseur object follows the mouse after all
    /// other updates. Until Start reaches that point myCursor is null and nothing moves.
    /// </summary>
    public virtual void LateUpdate() {
        if (myCursor) myCursor.transform.position = UnityEngine.Input.mousePosition;
    }
    public virtual System.Collections.IEnumerator loadLocalization(System.String currentLanguage) {
        UnityEngine.GameObject textesObject = null;
        // Each language accepts a short code and both capitalizations of its English name;
        // anything else, including an unmatched Steam code, loads the English text object.
        if (currentLanguage == "fr" || currentLanguage == "French" || currentLanguage == "french") textesObject = UnityEngine.Object.Instantiate((UnityEngine.GameObject)UnityEngine.Resources.Load("textesObject_fr", typeof(UnityEngine.GameObject))); else if (currentLanguage == "de" || currentLanguage == "German" || currentLanguage == "german") textesObject = UnityEngine.Object.Instantiate((UnityEngine.GameObject)UnityEngine.Resources.Load("textesObject_de", typeof(UnityEngine.GameObject))); else if (currentLanguage == "es" || currentLanguage == "Spanish" || currentLanguage == "spanish") textesObject = UnityEngine.Object.Instantiate((UnityEngine.GameObject)UnityEngine.Resources.Load("textesObject_es", typeof(UnityEngine.GameObject))); else if (currentLanguage == "jp" || currentLanguage == "Japanese" || currentLanguage == "japanese") textesObject = UnityEngine.Object.Instantiate((UnityEngine.GameObject)UnityEngine.Resources.Load("textesObject_jp", typeof(UnityEngine.GameObject))); else textesObject = UnityEngine.Object.Instantiate((UnityEngine.GameObject)UnityEngine.Resources.Load("textesObject_en", typeof(UnityEngine.GameObject)));
        // The instantiated text object exists for one frame before it is destroyed, and only then
        // are the labels read from textesLocalises.
        yield return null;
        UnityEngine.Object.Destroy(textesObject);
        // The Hashtable indexer returns null for a missing key and the as cast gives null for a
        // non-string value, so such a label gets null text.
        TitreGameMode.text = textesLocalises["menu_gamemode_text"] as System.String;
        TexteTitreModeNormal.text = textesLocalises["menu_gamemode_choice_normal"] as System.String;
        TexteModeNormal.text = textesLocalises["menu_gamemode_normal_Desc"] as System.String;
        TexteTitreModeFree.text = textesLocalises["menu_gamemode_choice_free"] as System.String;
        TexteModeFree.text = textesLocalises["menu_gamemode_free_Desc"] as System.String;
        TexteTitreModePaint.text = textesLocalises["menu_gamemode_choice_paint"] as System.String;
        TexteModePaint.text = textesLocalises["menu_gamemode_paint_Desc"] as System.String;
        TexteNomsCouleurs.text = textesLocalises["menu_noms_couleurs"] as System.String;
        TexteBoutonInfo.text = textesLocalises["menu_more_information"] as System.String;
        TexteInfo.text = textesLocalises["menu_more_information_text"] as System.String;
        TexteBoutonQuitter.text = textesLocalises["menu_bouton_quitter"] as System.String;
    }
    /// <summary>
    /// Tints the button's RageSpline fill light blue while pressed and white when released, then
    /// rebuilds the mesh so the new color shows; a null button does nothing.
    /// </summary>
    public virtual void ButtonPressed(UnityEngine.GameObject button, bool pressed) {
        if (button) {
            RageSpline o = (RageSpline)button.GetComponent(typeof(RageSpline));
            if (pressed) o.SetFillColor1(new UnityEngine.Color(0.6f, 0.6f, 0.8f, 1)); else o.SetFillColor1(UnityEngine.Color.white);
            o.RefreshMesh();
        }
    }
    /// <summary>
    /// A level button opens the scene named after it, as the first menu does.
    /// </summary>
    public virtual void OpenLevel(UnityEngine.GameObject button) {
        UnityEngine.Application.LoadLevel(button.name);
    }
    public virtual void ChoixNomsCouleurs(bool toggleselected) {
        // Stores 1 when the toggle is on and 0 when off, the values Start checks for.
        UnityEngine.PlayerPrefs.SetInt("prefNommerCouleurs", (!toggleselected ? 0 : 1));
        UnityEngine.PlayerPrefs.Save();
    }
    public virtual void DebugLog(System.String text) {
        UnityEngine.Debug.Log(text);
    }
    public virtual void backtoblack(UnityEngine.GameObject sceneObject) {
        // Gathers RageSplines on sceneObject and all its children, sets each fill to white and
        // refreshes each mesh with all three flags false.
        RageSpline[] rs = sceneObject.GetComponentsInChildren<RageSpline>();
        foreach (RageSpline o in rs) {
            o.SetFillColor1(UnityEngine.Color.white);
            o.RefreshMesh(false, false, false);
        }
    }
    public virtual void SetGameMode(int mode) {
        // Only PlayerPrefs change here, and the prefMode and prefIndices fields keep the values
        // Start read.
        UnityEngine.PlayerPrefs.SetInt("prefMode", mode);
        // Mode 0 stores prefIndices 2 and every other mode stores 0.
        if (mode == 0) UnityEngine.PlayerPrefs.SetInt("prefIndices", 2); else UnityEngine.PlayerPrefs.SetInt("prefIndices", 0);
        UnityEngine.PlayerPrefs.Save();
        // Recolors the mode buttons so the chosen one is highlighted at once.
        SetPrefButtonColor();
    }
    public virtual void SetPrefButtonColor() {
        // All three mode buttons go white first, so only the one matching the saved prefMode ends
        // up yellow.
        BoutonMode1.GetComponent<UnityEngine.UI.Image>().color = UnityEngine.Color.white;
        BoutonMode2.GetComponent<UnityEngine.UI.Image>().color = UnityEngine.Color.white;
        BoutonMode3.GetComponent<UnityEngine.UI.Image>().color = UnityEngine.Color.white;
        // A saved value other than 0, 1 or 2 leaves all three buttons white.
        if (UnityEngine.PlayerPrefs.GetInt("prefMode") == 0) BoutonMode1.GetComponent<UnityEngine.UI.Image>().color = new UnityEngine.Color(1, 1, 0, 1); else if (UnityEngine.PlayerPrefs.GetInt("prefMode") == 1) BoutonMode2.GetComponent<UnityEngine.UI.Image>().color = new UnityEngine.Color(1, 1, 0, 1); else if (UnityEngine.PlayerPrefs.GetInt("prefMode") == 2) BoutonMode3.GetComponent<UnityEngine.UI.Image>().color = new UnityEngine.Color(1, 1, 0, 1);
    }
    public virtual void Quitter() {
        // Kills the current process at once, so no further script code runs after this call.
        System.Diagnostics.Process.GetCurrentProcess().Kill();
    }
}
