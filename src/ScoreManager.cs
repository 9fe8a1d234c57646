/*
 * Keeps the score for one arcade run and the lifetime totals of rescued pigs and slain wolves,
 * which Start reads from PlayerPrefs. SavePig, SlayWolf, SlayWolfAlpha and MissWolf each raise
 * their counters, refresh a counter label or the pack slider, and report achievements through
 * Unity's Social API once their thresholds are reached. KillPig ends the run: EndGame stores the
 * totals, reports progress and scores, fills the end-screen labels, freezes time and shows the end
 * screen. An alpha kill also passes through SlayWolf, so it counts toward the wolf totals and the
 * trap reward as well.
 */
using UnityEngine;
using System;

public class ScoreManager : MonoBehaviour {

    /// <summary>
    /// Per-run counters, which Start sets back to zero.
    /// </summary>
    public int PigsKilled;
    public int PigsRescued;
    public int WolvesSlain;
    public int AlphasSlain;
    public int WolvesEscaped;

    /// <summary>
    /// Used as the divisor in MissWolf, so it must not be zero or the modulo throws
    /// DivideByZeroException.
    /// </summary>
    public int WolvesToMissBeforePacksArrive;

    /// <summary>
    /// Lifetime totals; they are read in Start and written back to PlayerPrefs only in EndGame.
    /// </summary>
    private int TotalPigsRescued;
    private int TotalWolvesSlain;

    public GameObject PigCountingText;
    public GameObject WolfCountingText;
    public GameObject PackProgressIndicator;

    public GameObject	EndScreen;

    public GameObject PigsSavedLabel;
    public GameObject WolvesSlainLabel;
    public GameObject AlphaSlainLabel;

	// Use this for initialization
	void Start () {
        PigsKilled = 0;
        PigsRescued = 0;
        WolvesSlain = 0;
        WolvesEscaped = 0;
        AlphasSlain = 0;

        TotalPigsRescued = 0;
        // GetInt returns 0 for a missing key, so on the first run the total starts from zero.
        TotalPigsRescued = PlayerPrefs.GetInt("TotalPigsRescued");

        TotalWolvesSlain = 0;
        TotalWolvesSlain = PlayerPrefs.GetInt("TotalWolvesSlain");
    }

    private void EndGame()
    {
        // Save everything
        PlayerPrefs.SetInt("TotalPigsRescued", TotalPigsRescued);
        PlayerPrefs.SetInt("TotalWolvesSlain", TotalWolvesSlain);

        // Writes the totals to disk before any of the social calls below.
        PlayerPrefs.Save();


        // Lifetime rescues as a percentage of 10000, e.g. 2500 rescued gives 25.
        float progress = (float)TotalPigsRescued/10000 * 100;

        Social.ReportProgress(StaticResources.Achievement_Dodge10000Pigs,
                                (progress), this.On10000PigsAchievementUnlocked);


        PigsSavedLabel.GetComponent<UILabel>().text = "Pigs Saved: " + PigsRescued;
        WolvesSlainLabel.GetComponent<UILabel>().text = "Wolves Slain: " + WolvesSlain;
        AlphaSlainLabel.GetComponent<UILabel>().text = "Alphas Slain: " + AlphasSlain;


        // Cloud saves and leaderboard scores are sent only for a signed-in user, while the
        // PlayerPrefs save above runs in every case.
        if (Social.localUser.authenticated)
        {
            // Each total is saved as UTF-8 decimal text, as GameSaveHandler reads it.
            byte[] data_Pig = System.Text.Encoding.UTF8.GetBytes(TotalPigsRescued.ToString());
            // Needs a GooglePlayManagement component on this same GameObject.
            GetComponent<GooglePlayManagement>().SaveGame(data_Pig, GameSaveHandler.TotalPigSlot);

            byte[] data_Wolf = System.Text.Encoding.UTF8.GetBytes(TotalWolvesSlain.ToString());
            GetComponent<GooglePlayManagement>().SaveGame(data_Wolf, GameSaveHandler.TotalWolfSlot);

            // The first three boards get this run's counts and the last two get the lifetime
            // totals.
            Social.ReportScore(PigsRescued, StaticResources.PigsRescuedInOneGameLeaderBoardId,
                this.OnScoreSubmit);

            Social.ReportScore(WolvesSlain, StaticResources.WolvesSlainInOneGameLeaderBoardId,
                this.OnScoreSubmit);

            Social.ReportScore(AlphasSlain, StaticResources.WolfAlphasSlainInOnGameLeaderBoardId,
                this.OnScoreSubmit);


            Social.ReportScore(TotalPigsRescued, StaticResources.TotalPigsRescuedLeaderBoardId,
               this.OnScoreSubmit);


            Social.ReportScore(TotalWolvesSlain, StaticResources.TotalWolvesSlainLeaderBoardId,
               this.OnScoreSubmit);
        }


        // Stop the arcade mode
        Time.timeScale = 0;
        // With timeScale at 0, anything driven by scaled time stays still behind the end screen.
        EndScreen.SetActive(true);
    }


    /// <summary>
    /// This callback and the ones below ignore their result, so a failed report is never retried.
    /// </summary>
    private void On10000PigsAchievementUnlocked(bool success)
    {      
        
    }



    private void OnScoreSubmit(bool success)
    {
        
    }


	public void SavePig()
	{
        PigsRescued++;
        TotalPigsRescued++;

        // From the 500th rescue on, every later rescue reports the achievement again at 100
        // percent.
        if (PigsRescued >= 500)
        {
            Social.ReportProgress(StaticResources.Achievement_Rescue500PigsInOneGame,
                (100), this.On500PigsAchievementUnlocked);
        }

        // Concatenating with an empty string turns the count into the label text.
        PigCountingText.GetComponent<UILabel>().text = string.Empty + PigsRescued;
        PigCountingText.GetComponent<NumberPop>().Pop();

        Debug.Log("Piggies Recued: " + PigsRescued);
	}



    private void On500PigsAchievementUnlocked(bool unlocked)
    {
        
    }




	/// <summary>
	/// One killed pig ends the run at once.
	/// </summary>
	public void KillPig()
	{
        PigsKilled++;
        EndGame();
        Debug.Log("Piggies Killed: " + PigsKilled);
    }



    public void SlayWolf()
    {
        WolvesSlain++;
        TotalWolvesSlain++;

        // As with pigs, every slay from the 500th on reports this achievement again.
        if (WolvesSlain >= 500)
        {
            Social.ReportProgress(StaticResources.Achievement_Slay500wolves,
                (100), this.On500PigsAchievementUnlocked);
        }

        // Every 20 wolves get a trap
        if ((WolvesSlain % 20) == 0)
        {
            // Fires on the 20th, 40th, 60th slay and so on, reaching any component on this
            // GameObject that has an AddTraps method, such as TrapManager.
            SendMessage("AddTraps", 1);
        }

        WolfCountingText.GetComponent<UILabel>().text = string.Empty + WolvesSlain;
        WolfCountingText.GetComponent<NumberPop>().Pop();

        Debug.Log("Wolves Killed: " + WolvesSlain);
    }


    /// <summary>
    /// The first-pack achievement is reported on every alpha kill, and the whole-pack one on every
    /// alpha kill from the tenth on.
    /// </summary>
    public void SlayWolfAlpha()
    {
        AlphasSlain++;

        // Achievement for first wolf alpha killed
        Social.ReportProgress(StaticResources.Achievement_FirstWolfPack,
            (100), this.OnAlphaWolfAchievementUnlocked);


        if (AlphasSlain >= 10)
        {
            Social.ReportProgress(StaticResources.Achievement_SlayEntireWolfPack,
               (100), this.On10AlphasSlainAchievementUnlocked);
        }


        Debug.Log("Wolves Killed: " + AlphasSlain);

        // Called last, so the alpha also adds to WolvesSlain, TotalWolvesSlain and the every-20
        // trap reward.
        SlayWolf();
    }



    private void On10AlphasSlainAchievementUnlocked(bool unlocked)
    {
        
    }


    private void OnAlphaWolfAchievementUnlocked(bool unlocked)
    {
        
    }




	/// <summary>
	/// Each escape moves the pack slider up by 0.1.
	/// </summary>
	public void MissWolf()
	{
        // Increase wolf count

        WolvesEscaped++;


        // Update pack indicator
        UISlider indicator = PackProgressIndicator.GetComponent<UISlider>();
        indicator.sliderValue += 0.1f;

        // Trigger wolf pack
		if(WolvesEscaped % WolvesToMissBeforePacksArrive == 0)
		{
            // With a limit of 5, packs start on the 5th, 10th and 15th escape, and the slider
            // drops back to 0 each time.
            GameObject.Find("Pig Emitter").GetComponent<CreatureEmitter>().InitiateWolfPack();
            indicator.sliderValue = 0;
		}
        Debug.Log("Wolves Escaped: " + WolvesEscaped);
	}

}
