/*
 * Tints both side picture materials by Counter.level. Below 3 gives a cyan-white mix, 3 to 5
 * green, 6 to 8 yellow, 9 to 12 a half yellow, half red mix, and 13 or more red. Exactly one range
 * matches each level.
 */
using UnityEngine;

public class ShootingDifficultyColor : MonoBehaviour
{
		public Material sidePicture1;
		public Material sidePicture2;


		// Use this for initialization
		void Start ()
		{
		if (Counter.level < 3) {
			sidePicture1.color = Color.Lerp (Color.cyan, Color.white, .5f);
			sidePicture2.color = Color.Lerp (Color.cyan, Color.white, .5f);
		}

				if (Counter.level >= 3 && Counter.level < 6) {
						sidePicture1.color = Color.green;
						sidePicture2.color = Color.green;
				}

				if (Counter.level >= 6 && Counter.level < 9) {
						sidePicture1.color = Color.yellow;
						sidePicture2.color = Color.yellow;
				}

			if (Counter.level >= 9 && Counter.level < 13) {
				sidePicture1.color = Color.Lerp (Color.yellow, Color.red, .5f);
				sidePicture2.color = Color.Lerp (Color.yellow, Color.red, .5f);
		}

			if (Counter.level >= 13) {
				sidePicture1.color = Color.red;
				sidePicture2.color = Color.red;
		}
		}
}
