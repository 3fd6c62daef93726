/*
 * Labels five shop bundles with their bonus amounts. Each amount grows with the number of level
 * prefs the player has set.
 */
using UnityEngine;

public class ShopBonus : MonoBehaviour
{
		public TextMesh Bonus1;
		public TextMesh Bonus2;
		public TextMesh Bonus3;
		public TextMesh Bonus4;
		public TextMesh Bonus5;

	// Use this for initialization
	void Start ()
	{
				Bonus1.text = "+" + RankBonus (1);
				Bonus2.text = "+" + RankBonus (2);
				Bonus3.text = "+" + RankBonus (3);
				Bonus4.text = "+" + RankBonus (4);
				Bonus5.text = "+" + RankBonus (5);
	}

		private int RankBonus(int bundle){
			// For example, mediumLevel 1 and proLevel 1 give a multiplier of 3, so bundle 4 shows
			// +1800. A bundle outside 1 to 5 gives 0.
			int multiplier = 1 + PlayerPrefs.GetInt("mediumLevel") + PlayerPrefs.GetInt("proLevel") + PlayerPrefs.GetInt("proplusLevel") + PlayerPrefs.GetInt("masterLevel");
			switch(bundle){
				case 1: return 60 * multiplier;
				case 2: return 120 * multiplier;
				case 3: return 200 * multiplier;
				case 4: return 600 * multiplier;
				case 5: return 1200 * multiplier;
			}
			return 0;
		}
}
