// Stand-in for the Steam client's manager: only the language the client reports. The host puts one in the
// menu scene when the setting STEAM_LANGUAGE is set.
using UnityEngine;

public class SteamManager : MonoBehaviour
{
	public string steamLanguage;
}
