using UnityEngine;

/// <summary>
/// The player's saved progress: cash, unlocked items (saved under their names, as
/// MenuScript.CheckUnlockState reads them) and the truck purchases that open tracks 1 and 2.
/// </summary>
public static class PlayerData {

	// Cash a new player starts with, before anything is saved.
	const int startingCurrency = 20000;

	public static int currency;

	public static bool secondTruckCheck {
		get { return PlayerPrefs.GetInt ("SecondTruckCheck") == 1; }
		set { PlayerPrefs.SetInt ("SecondTruckCheck", value ? 1 : 0); }
	}

	public static bool thirdTruckCheck {
		get { return PlayerPrefs.GetInt ("ThirdTruckCheck") == 1; }
		set { PlayerPrefs.SetInt ("ThirdTruckCheck", value ? 1 : 0); }
	}

	public static void LoadCurrency() {
		currency = PlayerPrefs.GetInt ("Currency", startingCurrency);
	}

	public static void AddCurrency(int amount) {
		currency += amount;
		PlayerPrefs.SetInt ("Currency", currency);
	}

	public static void DeductCurrency(int amount) {
		AddCurrency (-amount);
	}

	public static void Unlock(string itemName) {
		PlayerPrefs.SetInt (itemName, 1);
	}

	public static void ClearData() {
		PlayerPrefs.DeleteAll ();
		LoadCurrency ();
	}
}
