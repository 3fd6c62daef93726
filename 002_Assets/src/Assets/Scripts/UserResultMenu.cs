/*
 * On start, fills the results panel with one row per entry of the saved "personalResults" string.
 * StatisticsView swaps in the statistics panel instead, showing all-time shot totals from
 * PlayerPrefs and today's totals from ShotCounterToday. Only one of the two panels is active at a
 * time.
 */
using UnityEngine;

// The player's own results per level and the shot statistics (UserResults scene).
public class UserResultMenu : MonoBehaviour
{
	public Transform ResultPanel;
	public Transform StatisticsPanel;
	public Transform ResultList;
	public Transform listEntryPrefab;

	public TextMesh AllShots;
	public TextMesh AllHits;
	public TextMesh AllPercentage;
	public TextMesh TodayShots;
	public TextMesh TodayHits;
	public TextMesh TodayPercentage;

	void Start ()
	{
		ResultView ();
	}

	//"personalResults": one "name:time:position:faults:day/month/year" a level
	void ResultView ()
	{
		ResultPanel.gameObject.SetActive (true);
		StatisticsPanel.gameObject.SetActive (false);

		// Removes the rows from any earlier fill before new ones are added.
		for (int i = ResultList.childCount - 1; i >= 0; i--)
			Destroy (ResultList.GetChild (i).gameObject);

		string[] resultsEntries = PlayerPrefs.GetString ("personalResults").Split (';');
		// Split turns an empty saved string into one empty entry, so checking the first entry
		// keeps that case from making a row. Each entry needs at least four ':' fields, because
		// field 3 is read.
		for (int i = 0; i < resultsEntries.Length && resultsEntries [0] != string.Empty; i++) {
			string[] results = resultsEntries [i].Split (':');
			Transform newListEntry = Instantiate (listEntryPrefab) as Transform;
			newListEntry.parent = ResultList;
			newListEntry.GetComponent<listEntry> ().SetRank ((i + 1) + string.Empty);
			newListEntry.GetComponent<listEntry> ().SetName (results [0]);
			// Field 1 holds seconds, so "84.216" is shown as "1:24.22".
			newListEntry.GetComponent<listEntry> ().SetTime (Counter.TimeConverter (results [1]));
			newListEntry.GetComponent<listEntry> ().SetFaults (results [3]);
			// Rows stack one unit apart downwards under the list root, with rank 1 at y = -1.
			newListEntry.localPosition = new Vector3 (0, -(i + 1), 0);
		}
	}

	void StatisticsView ()
	{
		ResultPanel.gameObject.SetActive (false);
		StatisticsPanel.gameObject.SetActive (true);

		ShowStatistics (PlayerPrefs.GetInt ("shots"), PlayerPrefs.GetInt ("shotsHit"), AllShots, AllHits, AllPercentage);
		ShowStatistics (ShotCounterToday.shots, ShotCounterToday.shotsHit, TodayShots, TodayHits, TodayPercentage);
	}

	void ShowStatistics (int shots, int hits, TextMesh shotsText, TextMesh hitsText, TextMesh percentageText)
	{
		shotsText.text = shots + string.Empty;
		hitsText.text = hits + string.Empty;
		// The integer division truncates, so 7 hits in 9 shots show "77 %". Zero shots show 0
		// rather than dividing by zero.
		percentageText.text = (shots > 0 ? hits * 100 / shots : 0) + " %";
	}
}
