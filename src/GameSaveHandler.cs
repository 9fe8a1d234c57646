/*
 * Merges cloud-saved totals with the local PlayerPrefs values and keeps the higher one. Slot 0
 * holds pigs rescued and slot 1 holds wolves slain, each stored as UTF-8 decimal text.
 */
using System.Text;
using UnityEngine;
using GooglePlayGames.BasicApi;

public class GameSaveHandler: OnStateLoadedListener
{
		public static int TotalPigSlot = 0;
		public static int TotalWolfSlot = 1;
	
		public void OnStateLoaded (bool success, int slot, byte[] data)
		{
				if (success) {
						if (slot == TotalPigSlot) {

								string s = Encoding.UTF8.GetString (data, 0, data.Length);
								int totalPigs = int.Parse (s);
								int lsPigs = PlayerPrefs.GetInt ("TotalPigsRescued");
								// A cloud value of "120" against a local 95 stores 120; a failed
								// load leaves PlayerPrefs unchanged.
								totalPigs = Mathf.Max (totalPigs, lsPigs);
								PlayerPrefs.SetInt ("TotalPigsRescued", totalPigs);

						} else if (slot == TotalWolfSlot) {

								string s = Encoding.UTF8.GetString (data, 0, data.Length);
								// Same merge as the pig slot, but for the wolf total.
								int totalWolves = int.Parse (s);
								int lsWolves = PlayerPrefs.GetInt ("TotalWolvesSlain");
								totalWolves = Mathf.Max (totalWolves, lsWolves);
								PlayerPrefs.SetInt ("TotalWolvesSlain", totalWolves);
						}
				}
		}

		public byte[] OnStateConflict (int slot, byte[] localData, byte[] serverData)
		{
				// the larger total wins.
				string s1 = Encoding.UTF8.GetString (localData, 0, localData.Length);
				int localTotal = int.Parse (s1);
				string s2 = Encoding.UTF8.GetString (serverData, 0, serverData.Length);
				int serverTotal = int.Parse (s2);
				// On a tie, the local data is returned.
				if (serverTotal > localTotal)
						return serverData;
				
				return localData;

		}

		/// <summary>
		/// Nothing is done after a save completes, whether or not it succeeded.
		/// </summary>
		public void OnStateSaved (bool success, int slot)
		{
		}
}
