/*
 * A single persistent component that plays a sound clip for a given color in the selected
 * language. loadSons points the shared sons array at one of five per-language arrays set in the
 * Inspector. playSon then tests the color against a fixed chain of RGB boxes using isColorWithin
 * and plays the clip index of the first box that matches, through the AudioSource fetched in
 * Start. Nothing plays until loadSons has run, because sons starts empty.
 */
using UnityEngine;

[System.Serializable]
public class sons_couleurs : MonoBehaviour {
    
    private AudioSource audiosource;
    /// <summary>
    /// Starts as an empty array so that playSon's length check fails until loadSons assigns one of
    /// the language arrays; after that it refers to that same array object.
    /// </summary>
    private AudioClip[] sons = new AudioClip[0];
    /// <summary>
    /// playSon indexes these arrays from 0 up to 18, so each one needs 19 clips. The guard in
    /// playSon only checks that the array is non-empty, so an array shorter than 19 makes any
    /// branch with a higher index throw IndexOutOfRangeException.
    /// </summary>
    public AudioClip[] sonsDE;
    public AudioClip[] sonsEN;
    public AudioClip[] sonsFR;
    public AudioClip[] sonsJP;
    public AudioClip[] sonsSP;
    [System.NonSerialized]
    private static sons_couleurs instance;
    public static sons_couleurs GetInstance() {
        return instance;
    }
    public void Awake() {
        // A later copy, for example one in a scene loaded afterwards, destroys its whole
        // GameObject, so the first instance stays the one that DontDestroyOnLoad keeps alive
        // across scene loads.
        if(instance != null && instance != this) {
            Destroy(this.gameObject);
        } else {
            instance = this;
            DontDestroyOnLoad(this.gameObject);
        }
    }
    public void Start () {
        // Start runs after Awake, and GetComponent returns null when the object has no
        // AudioSource, so in that case the first matching color in playSon fails on the
        // PlayOneShot call.
        audiosource = GetComponent<AudioSource>();
    }
    
    /// <summary>
    /// Comparisons are exact and case-sensitive: "Spanish" selects sonsSP, but "FR", "Deutsch" or
    /// an empty string all fall through to sonsEN.
    /// </summary>
    public void loadSons(string langue){
        if (langue == "fr" || langue == "French" || langue == "french"){
            sons = sonsFR;
        }
        else if (langue == "de" || langue == "German" || langue == "german"){
            sons = sonsDE;
        }
        else if (langue == "es" || langue == "Spanish" || langue == "spanish"){
            sons = sonsSP;
        }
        else if (langue == "jp" || langue == "Japanese" || langue == "japanese"){
            sons = sonsJP;
        }
        else{
            sons = sonsEN;
        }
    }
    
    
    
    /// <summary>
    /// Boxes are tested top to bottom and only the first match plays, at volume scale 0.7. Alpha is
    /// ignored, and a color outside every box plays nothing. The order decides the result where
    /// boxes overlap.
    /// </summary>
    public void playSon(Color couleur) {
        if (sons.Length >= 1){
            // Turquoise and blue are separate boxes but share clip 0.
            if(isColorWithin(couleur, new Color(0.1f, 0.88f, 0.82f), new Color(0.14f, 0.93f, 0.88f))){//turquoise
                audiosource.PlayOneShot(sons[0],0.7f);
            }
            
            else if(isColorWithin(couleur, new Color(0.0f, 0.32f, 0.56f), new Color(0.05f, 0.37f, 0.60f))){//blue
                audiosource.PlayOneShot(sons[0],0.7f);
            }
            
            else if(isColorWithin(couleur, new Color(0.0f, 0.8f, 0.8f), new Color(0.1f, 0.85f, 0.9f))){//cyan
                audiosource.PlayOneShot(sons[1],0.7f);
            }
            
            else if(isColorWithin(couleur, new Color(0.17f, 0.3f, 0.6f), new Color(0.26f, 0.4f, 0.78f))){//bleu Marin
                audiosource.PlayOneShot(sons[2],0.7f);
            }
            
            else if(isColorWithin(couleur, new Color(0.2f, 0.42f, 0.1f), new Color(0.31f, 0.53f, 0.22f))){//vert sapin
                audiosource.PlayOneShot(sons[3],0.7f);
            }
            
            else if(isColorWithin(couleur, new Color(0.38f, 0.6f, 0.0f), new Color(0.53f, 0.68f, 0.15f))){//vert tomate pourrie
                audiosource.PlayOneShot(sons[3],0.7f);
            }
            
            else if(isColorWithin(couleur, new Color(0.22f, 0.7f, 0.22f), new Color(0.30f, 0.76f, 0.30f))){//vert
                audiosource.PlayOneShot(sons[3],0.7f);
            }
            
            else if(isColorWithin(couleur, new Color(0.0f, 0.64f, 0.05f), new Color(0.05f, 0.7f, 0.11f))){//vert ténèbre
                audiosource.PlayOneShot(sons[3],0.7f);
            }
            
            else if(isColorWithin(couleur, new Color(0.45f, 0.83f, 0.36f), new Color(0.50f, 0.88f, 0.42f))){//vert pastel	
                audiosource.PlayOneShot(sons[4],0.7f);
            }
            
            else if(isColorWithin(couleur, new Color(0.44f, 0.65f, 0.0f), new Color(0.58f, 0.74f, 0.08f))){//vert olive
                audiosource.PlayOneShot(sons[4],0.7f);
            }
            
            else if(isColorWithin(couleur, new Color(0.60f, 0.75f, 0.32f), new Color(0.70f, 0.82f, 0.5f))){//vert olive
                audiosource.PlayOneShot(sons[4],0.7f);
            }
            
            else if(isColorWithin(couleur, new Color(0.0f, 0.32f, 0.0f), new Color(0.31f, 0.50f, 0.25f))){//vert foncé
                audiosource.PlayOneShot(sons[5],0.7f);
            }
            
            else if(isColorWithin(couleur, new Color(0.48f, 0.34f, 0.21f), new Color(0.72f, 0.44f, 0.32f))){//Brun
                audiosource.PlayOneShot(sons[6],0.7f);
            }
            
            else if(isColorWithin(couleur, new Color(0.35f, 0.15f, 0.0f), new Color(0.41f, 0.2f, 0.05f))){//Marron
                audiosource.PlayOneShot(sons[6],0.7f);
            }
            
            else if(isColorWithin(couleur, new Color(0.60f, 0.32f, 0.0f), new Color(0.71f, 0.43f, 0.10f))){//orange
                audiosource.PlayOneShot(sons[7],0.7f);
            }
            
            else if(isColorWithin(couleur, new Color(0.80f, 0.44f, 0.18f), new Color(0.85f, 0.52f, 0.25f))){//orange clair
                audiosource.PlayOneShot(sons[7],0.7f);
            }
            
            else if(isColorWithin(couleur, new Color(0.25f, 0.09f, 0.0f), new Color(0.38f, 0.20f, 0.10f))){//puce
                audiosource.PlayOneShot(sons[8],0.7f);
            }
            
            else if(isColorWithin(couleur, new Color(0.81f, 0.81f, 0.82f), new Color(0.9f, 0.92f, 0.92f))){//gris clair
                audiosource.PlayOneShot(sons[9],0.7f);
            }
            
            else if(isColorWithin(couleur, new Color(0.44f, 0.44f, 0.44f), new Color(0.52f, 0.52f, 0.52f))){//gris 
                audiosource.PlayOneShot(sons[10],0.7f);
            }
            
            else if(isColorWithin(couleur, new Color(0.0f, 0.05f, 0.05f), new Color(0.05f, 0.17f, 0.19f))){//gris foncé
                audiosource.PlayOneShot(sons[11],0.7f);
            }
            
            else if(isColorWithin(couleur, new Color(0.7f, 0.19f, 0.20f), new Color(1.0f, 0.27f, 0.31f))){//rouge 
                audiosource.PlayOneShot(sons[12],0.7f);
            }
            

            else if(isColorWithin(couleur, new Color(0.7f, 0.0f, 0.0f), new Color(1.0f, 0.1f, 0.10f))){//rouge vif/coquelicot
                audiosource.PlayOneShot(sons[12],0.7f);
            }
            
            else if(isColorWithin(couleur, new Color(0.85f, 0.15f, 0.05f), new Color(1.0f, 0.32f, 0.15f))){//rouge orangé
                audiosource.PlayOneShot(sons[12],0.7f);
            }
            
            else if(isColorWithin(couleur, new Color(0.84f, 0.57f, 0.57f), new Color(1.00f, 0.66f, 0.66f))){//rose
                audiosource.PlayOneShot(sons[13],0.7f);
            }
            
            else if(isColorWithin(couleur, new Color(0.84f, 0.32f, 0.35f), new Color(0.90f, 0.40f, 0.42f))){//rose foncé
                audiosource.PlayOneShot(sons[13],0.7f);
            }
            
            else if(isColorWithin(couleur, new Color(0.90f, 0.68f, 0.9f), new Color(1.0f, 0.85f, 1.0f))){//rose clair
                audiosource.PlayOneShot(sons[13],0.7f);
            }
            
            else if(isColorWithin(couleur, new Color(0.84f, 0.44f, 0.65f), new Color(0.90f, 0.52f, 0.73f))){//rose fuchsia
                audiosource.PlayOneShot(sons[13],0.7f);
            }
            
            else if(isColorWithin(couleur, new Color(0.35f, 0.18f, 0.42f), new Color(0.45f, 0.29f, 0.54f))){//mauve
                audiosource.PlayOneShot(sons[14],0.7f);
            }
            
            else if(isColorWithin(couleur, new Color(0.60f, 0.31f, 0.8f), new Color(0.70f, 0.61f, 0.9f))){//mauve clair
                audiosource.PlayOneShot(sons[14],0.7f);
            }
            
            else if(isColorWithin(couleur, new Color(0.58f, 0.32f, 0.68f), new Color(0.62f, 0.37f, 0.73f))){//mauve moyen
                audiosource.PlayOneShot(sons[14],0.7f);
            }
            
            else if(isColorWithin(couleur, new Color(0.92f, 0.26f, 0.0f), new Color(1.0f, 0.66f, 0.16f))){//violet
                audiosource.PlayOneShot(sons[15],0.7f);
            }
            
            else if(isColorWithin(couleur, new Color(0.94f, 0.41f, 0.22f), new Color(1.0f, 0.45f, 0.26f))){//violet clair
                audiosource.PlayOneShot(sons[15],0.7f);
            }
            
            else if(isColorWithin(couleur, new Color(0.93f, 0.56f, 0.0f), new Color(1.0f, 0.84f, 0.1f))){//violet foncé
                audiosource.PlayOneShot(sons[16],0.7f);
            }

            else if(isColorWithin(couleur, new Color(0.92f, 0.75f, 0.16f), new Color(0.97f, 0.8f, 0.22f))){//oriflamme
                audiosource.PlayOneShot(sons[16],0.7f);
            }

            else if(isColorWithin(couleur, new Color(0.95f, 0.8f, 0.2f), new Color(1.0f, 0.86f, 0.38f))){//mandarine
                audiosource.PlayOneShot(sons[16],0.7f);
            }

            else if(isColorWithin(couleur, new Color(0.95f, 0.95f, 0.95f), new Color(1.0f, 1.0f, 1.0f))){//blanc
                audiosource.PlayOneShot(sons[17],0.7f);
            }
            
            else if(isColorWithin(couleur, new Color(0.0f, 0.0f, 0.0f), new Color(0.1f, 0.1f, 0.1f))){//noir
                audiosource.PlayOneShot(sons[18],0.7f);
            }
        }
    }
    
    /// <summary>
    /// The check is inclusive at both ends on each of r, g and b, and ignores alpha. If any min
    /// channel is greater than its max channel, no color can match.
    /// </summary>
    public bool isColorWithin(Color checkedColor, Color colorMin, Color colorMax) {
        if (checkedColor.r >= colorMin.r 
                && checkedColor.r <= colorMax.r
                && checkedColor.g >= colorMin.g 
                && checkedColor.g <= colorMax.g
                && checkedColor.b >= colorMin.b 
                && checkedColor.b <= colorMax.b)
            return true;
        return false;
    }

}
