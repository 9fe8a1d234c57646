using UnityEngine;
using GooglePlayGames;
using GooglePlayGames.BasicApi;

/// <summary>
/// Activates the Play Games platform and routes sign-in and saves through one shared save handler.
/// </summary>
public class GooglePlayManagement : MonoBehaviour {

	private GameSaveHandler stateHandler;

	// Use this for initialization
	void Start () {
		PlayGamesPlatform.Activate ();
		stateHandler = new GameSaveHandler ();

	}

	void SignIn(){

		// Both slots are requested once sign-in succeeds, so the local totals merge with the
		// cloud ones.
		Social.localUser.Authenticate ((bool success) => {
			if (!success) return;
			((PlayGamesPlatform)Social.Active).LoadState(GameSaveHandler.TotalPigSlot, stateHandler);
			((PlayGamesPlatform)Social.Active).LoadState(GameSaveHandler.TotalWolfSlot, stateHandler);
		});
	}

	/// <summary>
	/// Slot should be GameSaveHandler.TotalPigSlot or TotalWolfSlot, and data UTF-8 decimal text so
	/// the handler can parse it.
	/// </summary>
	public void SaveGame(byte[] data, int slot){
		
		((PlayGamesPlatform)Social.Active).UpdateState (slot, data, stateHandler);
		
	}
}
