/*
 * Holds the leaderboard, achievement and interstitial ad identifiers as public static strings that
 * can be read without an instance; HogsAdmobManager passes InterstitialId when it creates its ad.
 */
using UnityEngine;

public class StaticResources {

	public static string PigsRescuedInOneGameLeaderBoardId = "YOUR_LEADERBOARD_ID_1";
	public static string WolvesSlainInOneGameLeaderBoardId = "YOUR_LEADERBOARD_ID_2";
	public static string TotalWolvesSlainLeaderBoardId = "YOUR_LEADERBOARD_ID_3";
	public static string TotalPigsRescuedLeaderBoardId = "YOUR_LEADERBOARD_ID_4";
	public static string WolfAlphasSlainInOnGameLeaderBoardId = "YOUR_LEADERBOARD_ID_2";

	public static string Achievement_FirstWolfPack = "YOUR_ACHIEVEMENT_ID_1";
	public static string Achievement_SlayEntireWolfPack = "YOUR_ACHIEVEMENT_ID_2";
	public static string Achievement_Slay500wolves = "YOUR_ACHIEVEMENT_ID_3";
	public static string Achievement_Rescue500PigsInOneGame = "YOUR_ACHIEVEMENT_ID_4";
	public static string Achievement_Dodge10000Pigs = "YOUR_ACHIEVEMENT_ID_5";

	/// <summary>
	/// Read once in HogsAdmobManager.Start, so it must be set before that runs.
	/// </summary>
	public static string InterstitialId = "YOUR_ADMOB_INTERSTITIAL_ID";
}
