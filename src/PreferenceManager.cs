using UnityEngine;

/// <summary>
/// Lazy singleton caching quality and volume prefs so each is read from PlayerPrefs only once.
/// </summary>
public class PreferenceManager {
	private static PreferenceManager instance;

	private CachedSettings cache;

	private PreferenceManager() {
		cache = new CachedSettings();
	}

	public static PreferenceManager GetInstance() {
		if (instance == null) {
			instance = new PreferenceManager();
		}

		return instance;
	}

	public int GetPrefQualitySetting() {
		int setting = cache.qualitySetting; 
		// -1 marks the cache as unread; a saved -1 is read again on every call.
		if (setting == -1) {
			//Get value and cache it.
			setting = PlayerPrefs.GetInt("UnityQualitySetting");
		} else {
			//Return the already cached value. 
			return setting;
		}
		//Set default value if unset
		if (setting < 0) setting = 0;

		//Update cached value:
		cache.qualitySetting = setting;
		return setting;
	}

	public void SavePrefQualitySetting(int setting) {
		//Update cache
		cache.qualitySetting = setting;
		PlayerPrefs.SetInt("UnityQualitySetting", setting);
	}

	public float GetPrefSoundSetting() {
		float setting = cache.volumeSetting; 
		if (setting == -1) {
			//Get value and cache it.
			setting = PlayerPrefs.GetFloat("VolumeSetting");
		} else {
			//Return the already cached value. 
			return setting;
		}
		
		//Set default value if unset
		setting = Mathf.Clamp(setting, 0f, 1f);

		//Update cached value:
		cache.volumeSetting = setting;
		return setting;
	}

	/// <summary>
	/// The value goes into the cache and the listener unclamped; only the read path clamps.
	/// </summary>
	public void SavePrefSoundSetting(float volume) {
		//Update cache
		cache.volumeSetting = volume;
		AudioListener.volume = volume;
		PlayerPrefs.SetFloat("VolumeSetting", volume);
	}

	private class CachedSettings {
		public int qualitySetting = -1;
		public float volumeSetting = -1f;

		public CachedSettings() {
		}
	}
}
