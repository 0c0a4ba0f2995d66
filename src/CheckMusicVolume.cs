using UnityEngine;

/// <summary>
/// Used to set the music volume according to the value set in the options menu.
/// </summary>
public class CheckMusicVolume : MonoBehaviour
{
	public void Start()
    {
        // With no saved "MusicVolume" key, GetFloat returns 0, so music starts silent.
        GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("MusicVolume");
    }

	/// <summary>
	/// Call after changing the option to apply it immediately.
	/// </summary>
	public void UpdateVolume()
    {
        GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("MusicVolume");
    }
}
