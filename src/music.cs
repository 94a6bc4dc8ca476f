/// <summary>
/// Keeps one music object across scene loads: the first instance to wake plays its AudioSource and
/// persists, and any later duplicate destroys its own GameObject.
/// </summary>
[System.Serializable]
public class music : UnityEngine.MonoBehaviour {
    [System.NonSerialized]
    private static music instance;
    public static music GetInstance() {
        return instance;
    }
    public virtual void Awake() {
        if (instance != null && instance != this) UnityEngine.Object.Destroy(gameObject); else {
            instance = this;
            GetComponent<UnityEngine.AudioSource>().Play();
            UnityEngine.Object.DontDestroyOnLoad(gameObject);
        }
    }
}
