/*
 * Runs the main menu. Start applies the stored quality level and sound volume. The settings panel
 * lets a slider change the quality, and Cancel or Accept then restore or keep that change. The
 * achievement and leaderboard buttons open the Social UI for a signed-in user and show a sign-in
 * prompt otherwise. Other handlers load scenes through the LoadScreen on the "UI Root" object, or
 * quit on Escape. None of the private handlers are called from within this class.
 */
using UnityEngine;

public class UIManager_MainMenu : MonoBehaviour {

    public GameObject settingsPanel;
    public GameObject menuPanel;

    public GameObject achievementPanel;
    public GameObject leaderboardPanel;

    // For showing a list of achievements
    public GameObject achievementContainer;
    public GameObject achievementPrototype;

    // Leaderboard elements
    public GameObject leaderboardContainer;
    public GameObject leaderboardPrototype;

    public GameObject PleaseSignInPanel;

    /// <summary>
    /// Taken when settings open and restored by CancelChanges.
    /// </summary>
    int graphicsSettingBeforeSettingsMenuShown;


    public UISlider graphicsSlider;
    public UISlider volumeSlider;

    /// <summary>
    /// Lets the first slider event pass without changing anything.
    /// </summary>
    bool firstChange = true;

    void Start()
    {
        // Passing false for applyExpensiveChanges skips settings that are costly to switch, such
        // as anti-aliasing.
        QualitySettings.SetQualityLevel(PreferenceManager.GetInstance().GetPrefQualitySetting(), false);
        // IF the game starts for the first time, set the volume to 100%
        int first = PlayerPrefs.GetInt("first");

        // Save setting
        if (first == 0)
        {
            AudioListener.volume = 1.0f;
            // GetInt returns 0 for a missing key, so only the first launch takes this branch; the
            // flag stops it from running again.
            PlayerPrefs.SetInt("first", 1);
            PreferenceManager.GetInstance().SavePrefSoundSetting(1.0f);
        }
        else
        {
            AudioListener.volume = PreferenceManager.GetInstance().GetPrefSoundSetting();
        }
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // On Android the back button arrives as Escape, so it closes the app from the menu.
            Application.Quit();
        }
    }

    private void OnGraphisSliderChange(float _value)
    {
        // For some reason there's a random 1.0 value, this stops that from changing
        // the settings.
        if (firstChange)
        {
            firstChange = false;
            return;
        }

        Debug.Log(_value);

        // The slider runs in steps of 0.2, so 0.6 becomes option 6 and quality level 3. An odd
        // option, such as 3 from 0.3, matches no case and leaves the quality as it is.
        int option = (int)(_value * 10);

        switch (option)
        {
            case 0:
                QualitySettings.SetQualityLevel(0, false);
                break;
            case 2:
                QualitySettings.SetQualityLevel(1, false);
                break;
            case 4:
                QualitySettings.SetQualityLevel(2, false);
                break;
            case 6:
                QualitySettings.SetQualityLevel(3, false);
                break;
            case 8:
                QualitySettings.SetQualityLevel(4, false);
                break;
            case 10:
                QualitySettings.SetQualityLevel(5, false);
                break;
        }
    }

    private void CancelChanges()
    {
        // Sets the snapshot back and saves it, so the stored preference matches the level now in
        // use.
        QualitySettings.SetQualityLevel(graphicsSettingBeforeSettingsMenuShown, false);
        PreferenceManager.GetInstance().SavePrefQualitySetting(QualitySettings.GetQualityLevel());
        settingsPanel.SetActive(false);
        menuPanel.SetActive(true);
        // Writes the preferences to disk right away.
        PlayerPrefs.Save();

    }

    private void AcceptChanges()
    {
        PreferenceManager.GetInstance().SavePrefQualitySetting(QualitySettings.GetQualityLevel());
        settingsPanel.SetActive(false);
        menuPanel.SetActive(true);
        PlayerPrefs.Save();
    }

    private void ShowSettings()
    {
        volumeSlider.sliderValue = PreferenceManager.GetInstance().GetPrefSoundSetting();
        // The inverse of the slider mapping, for example level 3 gives 0.6.
        graphicsSlider.sliderValue = QualitySettings.GetQualityLevel() * 0.2f;
        graphicsSettingBeforeSettingsMenuShown = QualitySettings.GetQualityLevel();
        settingsPanel.SetActive(true);
        menuPanel.SetActive(false);
    }

    private void ShowAchievementPanel()
    {
        if (Social.localUser.authenticated)
        {
            // Shows the platform's own achievement UI instead of this panel.
            Social.ShowAchievementsUI();
        }
        else
        {
            // Without sign-in, the prompt replaces the menu.
            PleaseSignInPanel.SetActive(true);
            menuPanel.SetActive(false);
        }
    }

    private void ShowLeaderBoard()
    {
        if (Social.localUser.authenticated)
        {
            Social.ShowLeaderboardUI();
        }
        else
        {
            PleaseSignInPanel.SetActive(true);
            menuPanel.SetActive(false);
        }
    }

    private void HideAchievementPanel()
    {
        // Removes entries from the last child down to the first, which empties the container
        // before it is hidden.
        for (int i = achievementContainer.transform.childCount - 1; i >= 0; --i)
        {
            GameObject.Destroy(achievementContainer.transform.GetChild(i).gameObject);
        }

        achievementPanel.SetActive(false);
        menuPanel.SetActive(true);
    }

    private void HideLeaderBoard()
    {
        for (int i = leaderboardContainer.transform.childCount - 1; i >= 0; --i)
        {
            GameObject.Destroy(leaderboardContainer.transform.GetChild(i).gameObject);
        }

        leaderboardPanel.SetActive(false);
        // Closes the achievement panel as well, so the menu is the only panel left showing.
        achievementPanel.SetActive(false);
        menuPanel.SetActive(true);
    }

    private void VolumeSliderChanged(float _volume)
    {
        // Stores the slider value at once, but it is applied to AudioListener only in Start.
        PreferenceManager.GetInstance().SavePrefSoundSetting(_volume);
        PlayerPrefs.Save();
    }

    private void LoadArcade()
    {
        // Needs an object named "UI Root" in the scene that carries a LoadScreen.
        GameObject.Find("UI Root").GetComponent<LoadScreen>().LoadLevel("Level1");
    }

    private void LoadTutorial()
    {
        GameObject.Find("UI Root").GetComponent<LoadScreen>().LoadLevel("Tutorial");
    }

    private void ClosePleaseSignInPanel()
    {
        PleaseSignInPanel.SetActive(false);
        menuPanel.SetActive(true);
    }

    private void RateUs()
    {
        // Only Android and iPhone open a page; on other platforms nothing happens.
        if (Application.platform == RuntimePlatform.Android)
        {
            Application.OpenURL("https://play.google.com/store/apps/details?id=com.valsavio.hogsndogs");
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            Application.OpenURL("http://www.valsavio.co.za/portfolio/hogs-n-dogs/");
        }
    }

    /// <summary>
    /// Only closes the prompt and brings back the menu.
    /// </summary>
    private void SignIn()
    {
        PleaseSignInPanel.SetActive(false);
        menuPanel.SetActive(true);
    }
}
