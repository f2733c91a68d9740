/*
 * Keeps the race options on the same object as MenuScript: race type 1 to 3, laps 1 to 6 and
 * opponents 0 to maxOpponents. Buttons change them, Update shows them in the input fields every
 * frame, and MenuScript.LoadTrack saves them before a race.
 */
using UnityEngine;
using UnityEngine.UI; // Needed to work with UI

[RequireComponent(typeof(MenuScript))]
public class Menu_RaceTypeSelection : MonoBehaviour {

	private MenuScript ms;

	[HideInInspector]
	public int raceType = 1;

	[HideInInspector]
	public int laps = 3;

	[HideInInspector]
	public int opponents = 5;

	public int maxOpponents = 5;
	
	public InputField raceTypeField;
	public InputField lapField;
	public InputField opponentField;
	
	// Use this for initialization
	void Start () {

		ms = GetComponent<MenuScript> ();
	}
	
	// Update is called once per frame
	void Update () 
	{
		// race Type
		raceType = Mathf.Clamp (raceType, 1, 3);

		if (ms.menuState == MenuScript.MenuState.TrackSelection) {
		
			switch (raceType) 
			{
			case 1:
				raceTypeField.text = "Circuit";
				
				break;

			case 2:
				raceTypeField.text = "Lap KO";
				
				break;
				
			case 3:
				raceTypeField.text = "Time Trial";
				
				break;
			}
		}

		// laps
		lapField.text = laps.ToString ();


		// opponents
		opponentField.text = opponents.ToString ();
	}

	public void NextRaceType()
	{
		ms.PlayButtonSFX ();

		raceType++;
	}

	public void PrevRaceType()
	{
		ms.PlayButtonSFX ();

		raceType--;
	}

	public void AddLap()
	{
		ms.PlayButtonSFX ();

		if (laps < 6)
			laps++;
	}

	public void MinusLap()
	{
		ms.PlayButtonSFX ();

		if (laps > 1)
			laps--;
	}

	public void AddOpponent()
	{
		ms.PlayButtonSFX ();
		
		// Uses the inspector limit, unlike laps, which has a fixed cap of 6.
		if (opponents < maxOpponents)
			opponents++;
	}

	public void MinusOpponent()
	{
		ms.PlayButtonSFX ();
		
		if (opponents > 0)
			opponents--;
	}

}
