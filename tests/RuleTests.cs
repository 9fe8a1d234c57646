/*
 * Calls GameSaveHandler and PreferenceManager directly, without a scene, to pin the rules for
 * merging totals and caching preferences.
 */
using UnityEngine;
using Xunit;

public class RuleTests : Play
{
	[Fact]
	public void CloudLoadKeepsTheLargerTotalPerSlotAndIgnoresFailuresAndOtherSlots()
	{
		var handler = new GameSaveHandler();
		PlayerPrefs.SetInt("TotalPigsRescued", 55);
		PlayerPrefs.SetInt("TotalWolvesSlain", 5);
		handler.OnStateLoaded(true, GameSaveHandler.TotalPigSlot, Utf8("40"));
		handler.OnStateLoaded(true, GameSaveHandler.TotalWolfSlot, Utf8("70"));
		// Slot 7 is neither total slot and is ignored, and a failed load with null data changes
		// nothing.
		handler.OnStateLoaded(true, 7, Utf8("900"));
		handler.OnStateLoaded(false, GameSaveHandler.TotalPigSlot, null);
		Assert.Equal(55, PlayerPrefs.GetInt("TotalPigsRescued"));
		Assert.Equal(70, PlayerPrefs.GetInt("TotalWolvesSlain"));
	}

	[Fact]
	public void ConflictKeepsTheLargerTotalAndTheLocalCopyOnATie()
	{
		var handler = new GameSaveHandler();
		byte[] low = Utf8("40"), high = Utf8("70"), tie = Utf8("40");
		Assert.Same(high, handler.OnStateConflict(0, low, high));
		Assert.Same(high, handler.OnStateConflict(0, high, low));
		// On a tie the first (local) array itself is returned, and Assert.Same checks that
		// identity.
		Assert.Same(low, handler.OnStateConflict(0, low, tie));
	}

	[Fact]
	public void PreferencesDefaultAreCachedAndClampTheVolumeOnRead()
	{
		// Quality -3 reads as 0 and volume 1.5 as 1. Later changes are not seen because the first
		// reads are cached until NewRun.
		PlayerPrefs.SetInt("UnityQualitySetting", -3);
		PlayerPrefs.SetFloat("VolumeSetting", 1.5f);
		Assert.Equal(0, PreferenceManager.GetInstance().GetPrefQualitySetting());
		Assert.Equal(1f, PreferenceManager.GetInstance().GetPrefSoundSetting());
		PlayerPrefs.SetInt("UnityQualitySetting", 4);
		PlayerPrefs.SetFloat("VolumeSetting", .2f);
		Assert.Equal(0, PreferenceManager.GetInstance().GetPrefQualitySetting());
		Assert.Equal(1f, PreferenceManager.GetInstance().GetPrefSoundSetting());
	}
}
