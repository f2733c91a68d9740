using UnityEngine;

/// <summary>
/// Plays the scene's named sounds; each AudioSource in sounds is named by its GameObject.
/// </summary>
public class SoundManager : MonoBehaviour {

	public static SoundManager instance;

	public AudioSource[] sounds;

	void Awake () {
		instance = this;
	}

	// With checkSoundSetting, the sound plays only while "SoundValue" is 1 (absent counts as 1, as
	// the main menu saves it), as the game's other click sounds do.
	public void PlaySound(string soundName, bool checkSoundSetting) {
		if (checkSoundSetting && PlayerPrefs.GetInt ("SoundValue", 1) != 1)
			return;
		foreach (AudioSource sound in sounds) {
			if (sound.gameObject.name == soundName)
				sound.Play ();
		}
	}
}
