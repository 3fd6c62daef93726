/*
 * Builds the end-of-level results screen from the static Counter values and PlayerPrefs. Start
 * fills the localized texts, grants any first-time grade bonus and tints the background. It then
 * loads this level's leaderboard and decides whether Counter.timer qualifies: if not, the stored
 * list is drawn; if so, the player is inserted, the list re-sorted and then drawn. Last, it
 * records a per-level personal best. The field position links these steps: MakeResultList sets it,
 * DrawList highlights that row, and the personal record stores it as rank. Update tracks touch
 * drags and forwards presses to the list's ScrollableView.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System;

public class resultMenu : MonoBehaviour
{
	/// <summary>
	/// Assigned in Awake, so it refers to the most recently awakened instance.
	/// </summary>
	public static resultMenu instance;
    public Transform ResultList;
    public Transform Buttons;

	/// <summary>
	/// World-space length the accumulated drag must exceed before dragging latches on for the rest
	/// of the touch.
	/// </summary>
	public float maxDraggedMagnitude;
	public bool dragging;
    /// <summary>
    /// Latched value copied into dragging at the start of every HandleGuiTouch; only a release
    /// clears it.
    /// </summary>
    private bool draggingEarlyEnd = false;
    public bool draggingControl = false;

	public Transform listEntryPrefab;
    public Transform listEntryUserPrefab;
    public Transform listEntryHeaderPrefab;

    public List<Player> players = new List<Player>();

    public bool newHighScore;

    /// <summary>
    /// PlayerPrefs key of this level's leaderboard; Awake sets it, so Start can read it.
    /// </summary>
    public string currentList;
    /// <summary>
    /// Semicolon-separated list that DrawList reads: either the stored list or the one UpdateList
    /// rebuilt after inserting the player.
    /// </summary>
    public string newResultList;

    public TextMesh currentLevel;
    public TextMesh ExtraAmmoText1;
    public TextMesh ExtraAmmoText2;
    public TextMesh ExtraCoinText;
    public TextMesh ExtraCoinTextGrade;

    public TextMesh NextLevelInfo;
    public TextMesh NextLevelInfoGrade;

    public Transform heartIcon;
    public Transform heartIconGrade;

    public Transform BG;
    public Transform Info;
    public Transform GradeChange;
    public TextMesh GradeBonus;
    public Transform GradeTarget;

    public Vector2 draggedValue = Vector2.zero;

    /// <summary>
    /// Row index of the player in the sorted list. It keeps 51 when there is no new high score, so
    /// DrawList highlights no row unless listSize exceeds 51, and the personal record then stores
    /// rank 52.
    /// </summary>
    public int position = 51;

    void Awake()
    {
	    // For example, Counter.level 3 gives the key "fakeResults3".
	    currentList = "fakeResults" + Counter.level;
	    instance = this;
        print("Awake called.");
    }

    private void ExtraAmmoResult()
    {
        // Each fault costs one of three points, clamped at zero: 1 fault selects SHOOTINGRESULT2,
        // and 5 faults select SHOOTINGRESULT0.
        int shoot = 3 - Counter.faults;
        if (shoot < 0)
        {
            shoot = 0;
        }
        switch (shoot)
        {
            case 0:
                ExtraAmmoText1.text = Locale.GetStringByKey("SHOOTINGRESULT0"); 
                break;
            case 1:
                ExtraAmmoText1.text = Locale.GetStringByKey("SHOOTINGRESULT1"); 
                break;
            case 2:
                ExtraAmmoText1.text = Locale.GetStringByKey("SHOOTINGRESULT2"); 
                break;
            case 3:
                ExtraAmmoText1.text = Locale.GetStringByKey("SHOOTINGRESULT3"); 
                break;
        }
    }

    public bool showingInfo = true;

    /// <summary>
    /// Four independent checks, each guarded by its own PlayerPrefs flag, so each grade bonus is
    /// paid only once. If several thresholds are first reached in one run, every matching block
    /// runs. For example, at level 5 with neither flag set, 600 + 1200 coins are added, and the
    /// later block's text ("Bonus 1200") and animation (3) win. Any match hides the result list and
    /// buttons.
    /// </summary>
    void OpenDifficultyCheck()
    {
		if (Counter.level >= 2 && PlayerPrefs.GetInt("mediumLevel")==0){
            Info.gameObject.SetActive(false);
            GradeChange.gameObject.SetActive(true);
            GradeBonus.text = "Bonus 600";
			PlayerPrefs.SetInt("mediumLevel",1);
			PlayerPrefs.SetInt("goldCoins", PlayerPrefs.GetInt("goldCoins") + 600);
            ResultList.gameObject.SetActive(false);
            Buttons.gameObject.SetActive(false);

            GradeTarget.GetComponent<GradeTargetBox>().TargetAnimation(2);
		}
        if(Counter.level >= 5 && PlayerPrefs.GetInt("proLevel")==0){
            Info.gameObject.SetActive(false);
            GradeChange.gameObject.SetActive(true);
            GradeBonus.text = "Bonus 1200";
            PlayerPrefs.SetInt("proLevel", 1);
            PlayerPrefs.SetInt("goldCoins", PlayerPrefs.GetInt("goldCoins") + 1200);
            ResultList.gameObject.SetActive(false);
            Buttons.gameObject.SetActive(false);

            GradeTarget.GetComponent<GradeTargetBox>().TargetAnimation(3);
        }
        if (Counter.level >= 8 && PlayerPrefs.GetInt("proplusLevel") == 0)
        {
            Info.gameObject.SetActive(false);
            GradeChange.gameObject.SetActive(true);
            GradeBonus.text = "Bonus 2000";
            PlayerPrefs.SetInt("proplusLevel", 1);
            PlayerPrefs.SetInt("goldCoins", PlayerPrefs.GetInt("goldCoins") + 2000);
            ResultList.gameObject.SetActive(false);
            Buttons.gameObject.SetActive(false);

            GradeTarget.GetComponent<GradeTargetBox>().TargetAnimation(4);
        }
        if (Counter.level >= 12 && PlayerPrefs.GetInt("masterLevel") == 0)
        {
            Info.gameObject.SetActive(false);
            GradeChange.gameObject.SetActive(true);
            GradeBonus.text = "Bonus 6000";
            PlayerPrefs.SetInt("masterLevel", 1);
            PlayerPrefs.SetInt("goldCoins", PlayerPrefs.GetInt("goldCoins") + 6000);
            ResultList.gameObject.SetActive(false);
            Buttons.gameObject.SetActive(false);

            GradeTarget.GetComponent<GradeTargetBox>().TargetAnimation(5);
        }
	}

     void BgColor()
    {
        // The ranges do not overlap: below 3 is pale cyan, 3–5 green, 6–8 yellow, 9–12 halfway
        // between yellow and red, and 13 or above red.
        if (Counter.level < 3)
        {
            BG.GetComponent<SpriteRenderer>().color = Color.Lerp(Color.cyan, Color.white, 0.5f);
        }
        if (Counter.level >= 3 && Counter.level < 6)
        {
            BG.GetComponent<SpriteRenderer>().color = Color.green;
        }
        if (Counter.level >= 6 && Counter.level < 9)
        {
            BG.GetComponent<SpriteRenderer>().color = Color.yellow;
        }
        if (Counter.level >= 9 && Counter.level < 13)
        {
            BG.GetComponent<SpriteRenderer>().color = Color.Lerp(Color.yellow, Color.red, 0.5f);
        }
        if (Counter.level >= 13)
        {
            BG.GetComponent<SpriteRenderer>().color = Color.red;
        }
    }

    private void LevelInfo()
    {
        // From level 12 on, the "+5" heart reward is replaced by the NEXTHIGHLEVEL text and the
        // heart icons are hidden.
        if (Counter.level < 12)
        {
            NextLevelInfo.text = Locale.GetStringByKey("NEXTLEVEL") + "  +5";
            NextLevelInfoGrade.text = Locale.GetStringByKey("NEXTLEVEL") + "  +5";
        }
        else
        {
            heartIcon.gameObject.SetActive(false);
            heartIconGrade.gameObject.SetActive(false);
            NextLevelInfo.text = Locale.GetStringByKey("NEXTHIGHLEVEL");
            NextLevelInfoGrade.text = Locale.GetStringByKey("NEXTHIGHLEVEL");
        }
    }

    private void ExtraCoinResult()
    {
        ExtraCoinText.text = Locale.GetStringByKey("COINSCOLLECTED") + " " + Counter.levelCoins;
        ExtraCoinTextGrade.text = Locale.GetStringByKey("COINSCOLLECTED") + " " + Counter.levelCoins;
    }
 
	void Start()
	{
        LevelInfo();
        ExtraAmmoResult();
        ExtraCoinResult();
        OpenDifficultyCheck();
        BgColor();
        // The shown level is 1-based: Counter.level 0 displays level 1.
        currentLevel.text = Locale.GetStringByKey("LEVEL") + " " + (Counter.level + 1) + " " + Locale.GetStringByKey("RESULTS");
		players.Clear ();
		
		// On a level's first visit, creates the key with an empty list.
		if (!PlayerPrefs.HasKey(currentList)){
			PlayerPrefs.SetString(currentList, string.Empty);
		}
		newResultList = PlayerPrefs.GetString(currentList);
		
	    string openResultList = PlayerPrefs.GetString(currentList);
        // Entries are "name:time:faults" joined by ';'. Splitting an empty string yields one empty
        // entry, and the test on resultsEntries[0] then skips the loop, so an empty list gives no
        // players.
        string[] resultsEntries = openResultList.Split(';');
        for (int i = 0; i < resultsEntries.Length && resultsEntries[0].ToString () != string.Empty; i++)
		{
			
			string[] results = resultsEntries[i].Split(':');

            // The time is parsed with the current culture's decimal separator; no sign or exponent
            // is accepted.
            players.Add(new Player() { Name = results[0], Time = float.Parse(results[1], NumberStyles.AllowDecimalPoint), Faults = results[2] });
		}

        // With fewer stored entries than listSize, any time qualifies; otherwise the time must be
        // strictly below that of slot listSize-1. For example, with listSize 10 it must beat
        // players[9].Time.
        if (resultsEntries.Length < PlayerPrefs.GetInt("listSize"))
        {
            print("got in highscores, less than " + PlayerPrefs.GetInt("listSize"));
            newHighScore = true;
        }
        else
		    if (Counter.timer < players[PlayerPrefs.GetInt("listSize")-1].Time)
			{
                print ("got in highscores");
				newHighScore = true;
			}else{
                print("didnt get into highscores");
				newHighScore = false;
			}
		
		
		// Without a qualifying time, the stored list is drawn plus an extra unranked row; with
		// one, the player is inserted first.
		if (!newHighScore){
			DrawList();
		} else {
			MakeResultList();	
		}
        // Runs after the list is built, so position already holds the player's rank.
        UpdatePersonalResults();
	

    }

    /// <summary>
    /// The personalResults entries are joined by ';', and an entry's index is read as the level.
    /// Each entry holds username:time:rank:faults:day/month/year. If the list is empty, this entry
    /// starts it. If the index exists, the entry is replaced only by a faster time. Otherwise the
    /// entry is appended, which places it at the index equal to the current entry count.
    /// </summary>
    void UpdatePersonalResults()
    {
        string openResultList = PlayerPrefs.GetString("personalResults");
        string[] resultsEntries = openResultList.Split(';');
        if (resultsEntries[0].ToString() != string.Empty)
        {
            
            if (Counter.level < resultsEntries.Length)
            {
                print("suoritettu taso on listalla");
                resultsEntries[Counter.level] = CheckIfNewPersonalHighScore(resultsEntries[Counter.level].ToString());

                // Rejoins every entry with ';', producing the same string as string.Join(";",
                // resultsEntries).
                string recNewResult = string.Empty;
                for (int i = 0; i < resultsEntries.Length; i++)
                {
                    if (i == 0)
                    {
                        recNewResult = resultsEntries[0].ToString();
                    }
                    else
                    {
                        recNewResult = recNewResult + ";" + resultsEntries[i].ToString();
                    }
                }
                PlayerPrefs.SetString("personalResults", recNewResult);
            }
            else
            {
                print("ekaa kertaa suoritettu taso");

                float newTime = Counter.timer;
                string newList = PlayerPrefs.GetString("personalResults") + ";" + PlayerPrefs.GetString("Username") + ":" +
                                newTime + ":" + (position + 1) + ":" + Counter.faults + ":" + DateTime.Now.Day + "/" + DateTime.Now.Month + "/" + DateTime.Now.Year;
                PlayerPrefs.SetString("personalResults", newList);
            }
        }
        else
        {
            print("tyhja personal lista");
            PlayerPrefs.SetString("personalResults", PlayerPrefs.GetString("Username") + ":" +
                Counter.timer + ":" + (position + 1) + ":" + Counter.faults + ":" + DateTime.Now.Day + "/" + DateTime.Now.Month + "/" + DateTime.Now.Year);
        }
                    


        print (PlayerPrefs.GetString("personalResults"));
        
    }

    /// <summary>
    /// Compares the stored time field as a float. Only a strictly smaller Counter.timer replaces
    /// the entry; ties keep the old one.
    /// </summary>
    private string CheckIfNewPersonalHighScore(string oldScore)
    {
        string[] results = oldScore.Split(':');

        float oldScoreTime = float.Parse(results[1]);

        float newTime = Counter.timer;

        if (newTime < oldScoreTime)
        {
            print("updated better score");
            return PlayerPrefs.GetString("Username") + ":" + Counter.timer + ":" + (position + 1) + ":" + Counter.faults + ":" + DateTime.Now.Day + "/" + DateTime.Now.Month + "/" + DateTime.Now.Year;
        }
        else
        {
            print("old score was better");
            return oldScore;
        }
    }

	/// <summary>
	/// Joins each player's string form with ';' and leaves no trailing separator. The result goes
	/// only to newResultList; PlayerPrefs is not written here.
	/// </summary>
	void UpdateList(){
		string newList = string.Empty;
		for (int i = 0; i < players.Count; i++)
		{
			if (i+1 != players.Count){
				newList = newList + players[i] + ";";
			} else {
				newList += players[i];
			}
		}
		print(newList);
		newResultList = newList;

    }

    /// <summary>
    /// Always creates listSize rows, at local y = -(i+1). Real entries fill the first rows and
    /// blank placeholders fill the rest. Row 0 shows its absolute time; later rows show "+" and the
    /// time TimeConverter gives for that row's time and row 0's time.
    /// </summary>
    void DrawList()
    {


        string openResultList = newResultList;
        string[] resultsEntries = openResultList.Split(';');
        String previousTimeForShowingDiffence = string.Empty;
        for (int i = 0; i < PlayerPrefs.GetInt("listSize"); i++)
        {

            if (i < resultsEntries.Length && resultsEntries[0].ToString() != string.Empty)
            {
                string[] results = resultsEntries[i].Split(':');

                Transform newListEntry;
                if (i == position)
                {
                    newListEntry = Instantiate(listEntryUserPrefab) as Transform;
                }
                else
                {
                    newListEntry = Instantiate(listEntryPrefab) as Transform;
                }

                newListEntry.transform.parent = ResultList;
                newListEntry.GetComponent<listEntry>().SetRank((i + 1) + "");
                newListEntry.GetComponent<listEntry>().SetName(results[0]);
                if (i == 0)
                {
                    newListEntry.GetComponent<listEntry>().SetTime( Counter.TimeConverter( results[1]) );
                    previousTimeForShowingDiffence = results[1];
                }
                else
                {
                    newListEntry.GetComponent<listEntry>().SetTime("+" + Counter.TimeConverter(results[1], previousTimeForShowingDiffence));
                }
                newListEntry.GetComponent<listEntry>().SetFaults(results[2]);
                newListEntry.transform.localPosition = new Vector3(0, 0 - (i + 1) * 1, 0);
            }
            else
            {
                Transform newListEntry = Instantiate(listEntryPrefab) as Transform;
                newListEntry.transform.parent = ResultList;
                newListEntry.GetComponent<listEntry>().SetRank((i + 1) + "");
                newListEntry.GetComponent<listEntry>().SetName(string.Empty);
                newListEntry.GetComponent<listEntry>().SetTime(string.Empty);
                newListEntry.GetComponent<listEntry>().SetFaults(string.Empty);
                newListEntry.transform.localPosition = new Vector3(0, 0 - (i + 1) * 1, 0);
            }
            // After the last row, a non-qualifying player gets an extra row ranked "XX", placed a
            // further 1.5 units down and tagged Player. Its time is also shown relative to row 0.
            if (i == PlayerPrefs.GetInt("listSize") - 1 && !newHighScore)
            {
                Transform newListEntry = Instantiate(listEntryUserPrefab) as Transform;
                newListEntry.transform.parent = ResultList;
                newListEntry.GetComponent<listEntry>().SetRank("XX");
                newListEntry.GetComponent<listEntry>().SetName(PlayerPrefs.GetString("Username"));
                newListEntry.GetComponent<listEntry>().SetTime("+" + Counter.TimeConverter(string.Empty + Counter.timer,previousTimeForShowingDiffence));
                newListEntry.GetComponent<listEntry>().SetFaults(string.Empty + Counter.faults);
                newListEntry.transform.localPosition = new Vector3(0, 0 - (i + 1) * 1 - 1.5f, 0);
                newListEntry.tag = "Player";
            }
        }

        // Invoked by name with a 0.1 s delay, after the rows above have been parented to
        // ResultList.
        ResultList.GetComponent<ScrollableView>().Invoke("GetBoundsDelayedTest", 0.1f);
    }

	/// <summary>
	/// OrderBy is stable and the new player is added last, so on equal times the player ranks after
	/// existing entries. For example, with times 40 and 50 and a new time of 45, position becomes 1
	/// (rank 2). The list is not trimmed; DrawList shows only its first listSize entries.
	/// </summary>
	void MakeResultList(){
        Player newHighScorePlayer = new Player() { Name = PlayerPrefs.GetString("Username"), Time = Counter.timer, Faults = string.Empty + Counter.faults };
        players.Add(newHighScorePlayer);
        players = players.OrderBy(w => w.Time).ToList();
        position = players.IndexOf(newHighScorePlayer);
        print(position);

        UpdateList();

        DrawList();
	}
	void Update ()
	{
		// Input is ignored for the first half second after the scene loads.
		if (Time.timeSinceLevelLoad < 0.5f)
		return;
		HandleGuiTouch();
	}
	void HandleGuiTouch()
	{
		var input = SimpleInput.instance;
		// Each frame starts from the latched value, so dragging stays true until release once the
		// threshold is passed.
		dragging = draggingEarlyEnd;
		if (input.holdingDown)
		{
			// the finger is down


			draggedValue += input.controlPosWorldDelta;

			if (draggedValue.magnitude > maxDraggedMagnitude && !dragging)
			{
                draggingEarlyEnd = true;
				dragging = true;
			}
		}
		
		// Casts a ray up to 200 units from the main camera through the mouse position. Only hits
		// tagged "tag" react, and a press also notifies the ScrollableView.
		if (input.justClicked || input.justReleased ){
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
				RaycastHit hit;
				if (Physics.Raycast (ray, out hit,200)){
					if (hit.transform.tag == "tag"){
						if (input.justClicked){
							print("pressed");
                            draggingControl = true;
                            ResultList.GetComponent<ScrollableView>().PressedDown();
						} else if (input.justReleased) {
							print ("released");
						}
					}
				}
			

			// A release resets the drag total and both flags for the next touch.
			if ( input.justReleased ){
				
				draggedValue = Vector2.zero;
				draggingEarlyEnd = false;
                draggingControl = false;
			}
		}
    }
	void OnGUI()
	{
	}
}
