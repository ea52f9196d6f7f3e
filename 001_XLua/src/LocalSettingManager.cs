/*
 * Stores the music, sound and language settings in PlayerPrefs, with every key prefixed by the
 * current user id, or by the device id when no user id is set, so each account keeps its own
 * values. Awake loads the two audio flags into fields. The property setters update the field and
 * the stored value, and MusicOn also broadcasts "SwitchMusic". ChangeUserId moves the current
 * settings onto the new user's keys and then saves.
 */
using UnityEngine;

public class LocalSettingManager : MonoSingleton<LocalSettingManager> {
	private string language;

	private bool musicOn = true;
	private bool soundOn = true;

	private void Awake() {
		musicOn = GetBool("MusicOn", true);
		soundOn = GetBool("SoundOn", true);
	}

	public bool MusicOn {
		get { return musicOn; }
		set {
			musicOn = value;
			Messenger<bool>.Broadcast("SwitchMusic", musicOn);
			SetBool("MusicOn", musicOn);
		}
	}

	public bool SoundOn {
		get { return soundOn; }
		set {
			soundOn = value;
			SetBool("SoundOn", soundOn);
		}
	}

	public bool IsLanguageSet {
		get {
			return HasKey("Language");
		}
	}

	public string Language {
		get {
			// The language is read from storage on every get, and GetString writes "English" when
			// the key is missing, so IsLanguageSet is true after the first read.
			language = GetString("Language", "English");
			return language;
		}
		set {
			language = value;
			SetString("Language", language);
		}
	}

	private string GetString(string key, string defaultValue) {
		key = MakeKey(key);
		if (PlayerPrefs.HasKey(key)) {
			return PlayerPrefs.GetString(key, defaultValue);
		}
		PlayerPrefs.SetString(key, defaultValue);
		return defaultValue;
	}

	private bool GetBool(string key, bool defaultValue) {
		key = MakeKey(key);
		if (PlayerPrefs.HasKey(key)) {
			// Only a stored 0 reads as false; any other stored number reads as true.
			return PlayerPrefs.GetInt(key, 1) == 0 ? false : true;
		}
		PlayerPrefs.SetInt(key, defaultValue ? 1 : 0);
		return defaultValue;
	}

	private void SetBool(string key, bool value) {
		key = MakeKey(key);
		PlayerPrefs.SetInt(key, value ? 1 : 0);
	}

	private bool HasKey(string key) {
		key = MakeKey(key);
		return PlayerPrefs.HasKey(key);
	}

	private void SetString(string key, string value) {
		key = MakeKey(key);
		PlayerPrefs.SetString(key, value);
	}

	private string MakeKey(string key) {
		// Example: with UserId "42" the key "MusicOn" becomes "42_MusicOn"; with an empty or null
		// UserId the device id is used as the prefix instead.
		if (string.IsNullOrEmpty(Identifys.UserId)) {
			return Identifys.DeviceId + "_" + key;
		} else {
			return Identifys.UserId + "_" + key;
		}
	}

	private void DeleteKey(string key) {
		key = MakeKey(key);
		PlayerPrefs.DeleteKey(key);
	}

	public void ChangeUserId(string newUserId) {
		// Read under the old user's keys, before they are deleted.
		string chosenLanguage = IsLanguageSet ? Language : null;
		DeleteKey("Language");
		DeleteKey("MusicOn");
		DeleteKey("SoundOn");
		Identifys.UserId = newUserId;

		// Assigning the cached fields through their setters writes them under the new user's
		// prefix, because MakeKey now reads the new UserId; MusicOn also broadcasts "SwitchMusic"
		// again.
		MusicOn = musicOn;
		SoundOn = soundOn;
		// Language is copied only if the old user had chosen one; otherwise the new user falls back
		// to the default.
		if (chosenLanguage != null) {
			Language = chosenLanguage;
		}

		PlayerPrefs.Save();
	}

	public override void Release() {}
}
