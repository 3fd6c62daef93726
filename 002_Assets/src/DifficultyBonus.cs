/*
 * Hides the bonus object for each difficulty whose level pref equals 1, and hides the header as
 * well when all four are unlocked.
 */
using UnityEngine;

public class DifficultyBonus : MonoBehaviour {
	public Transform Header;
	public Transform ChallengerBonus;
	public Transform ProBonus;
	public Transform ProPlusBonus;
	public Transform MasterBonus;

	/// <summary>
	/// Each flag is true while its level is still locked and its bonus stays visible; only Start
	/// reads them.
	/// </summary>
	bool showChallenger = false;
	bool showPro = false;
	bool showProPlus = false;
	bool showMaster = false;

	// Use this for initialization
	void Start () {
		if(PlayerPrefs.GetInt("mediumLevel") == 1)
		{
			ChallengerBonus.gameObject.SetActive(false);
		}
		else
			showChallenger = true;
		
		if(PlayerPrefs.GetInt("proLevel") == 1)
		{
			ProBonus.gameObject.SetActive(false);
		}
		else
			showPro = true;

		if(PlayerPrefs.GetInt("proplusLevel") == 1)
		{
			ProPlusBonus.gameObject.SetActive(false);
		}
		else
			showProPlus = true;
		
		if(PlayerPrefs.GetInt("masterLevel") == 1)
		{
			MasterBonus.gameObject.SetActive(false);
		}
		else
			showMaster = true;
		
		if(!showChallenger && !showPro && !showProPlus && !showMaster)
		{
			Header.gameObject.SetActive(false);
		}
	
	}
	

}
