/*
 * Builds the scene's look from three stored prefs: season, time of day and weather. In the
 * startAnimation scene it first rolls new random values and saves them, so later scenes repeat the
 * same conditions. It then turns summer or winter terrain and background on or off, picks a
 * skybox, and may enable rain, snow, ground splashes and lightning.
 */
using UnityEngine;

public class SeasonSceneSelector : MonoBehaviour
{
		public Transform TerrainWinter;
		public Transform TerrainSummer;
		public Transform BackgroundWinter;
		public Transform BackgroundSummer;
		public Transform Rain;
		public Transform Snow;
		public Transform SceneLight;
		public Material skyboxclear;
		public Material skyboxfog;
		public Material skyboxevening;
		public Material skyboxnight;

		public Transform RainGroundEffect;
		public Transform LightningEffect;

		void Start ()
		{	
				if (Application.loadedLevelName == "startAnimation") {
						// The upper bound of the int Range is exclusive, so weather and time are 0
						// to 2 and season is 0 or 1.
						int randomWeather = Random.Range (0, 3);
						int randomTime = Random.Range (0, 3);
						int randomSeason = Random.Range (0, 2);
						//set firsttime play automatically to sunny day
						if(Counter.level == 0 && PlayerPrefs.GetInt("mediumLevel") == 0){
							randomWeather = 0;
							randomTime = 0;
							randomSeason = 1;
						}
						
						PlayerPrefs.SetInt ("weather", randomWeather);
						PlayerPrefs.SetInt ("time", randomTime);
						PlayerPrefs.SetInt ("season", randomSeason);
						print ("weather: " + randomWeather + "   time: " + randomTime + "   season: " + randomSeason);
				}

				// Clear sky is set first so that any later case can replace it.
				RenderSettings.skybox = skyboxclear;

				// Season values other than 0 and 1 leave all terrain and backgrounds as they are.
				switch (PlayerPrefs.GetInt ("season")) {
				case 0: //summer
						TerrainSummer.gameObject.SetActive (true);
						BackgroundSummer.gameObject.SetActive (true);
						TerrainWinter.gameObject.SetActive (false);
						BackgroundWinter.gameObject.SetActive (false);
						break;
				case 1: //winter
						TerrainSummer.gameObject.SetActive (false);
						BackgroundSummer.gameObject.SetActive (false);
						TerrainWinter.gameObject.SetActive (true);
						BackgroundWinter.gameObject.SetActive (true);
						break;
				}

				switch (PlayerPrefs.GetInt ("time")) {
				case 0: //morning - default
						break;
				case 1: //evening
						RenderSettings.skybox = skyboxevening;
						break;
				case 2: //night
						RenderSettings.skybox = skyboxnight;
						// Night also switches off the scene light.
						SceneLight.gameObject.SetActive (false);
						break;
				}

				switch (PlayerPrefs.GetInt ("weather")) {
				case 0: //sunny - default
						RenderSettings.fog = false;
						break;
				case 1: //rainy (or snow in winter)
						RenderSettings.fog = false;
						if (PlayerPrefs.GetInt ("season") == 0) {
								Rain.gameObject.SetActive (true);

								if (Application.loadedLevelName == "startAnimation") {
										RainGroundEffect.gameObject.SetActive (true);
										// Each value has an even chance, so thunder appears in
										// about half of the rainy summer intros.
										int randomThunder = Random.Range (0, 2); //0 ei ukkosmyrskyn ryhtiyn 1 ukkosmyrsky
										if (randomThunder == 1) {
												LightningEffect.gameObject.SetActive (true);	
										}
								}
						} else {
								Snow.gameObject.SetActive (true);
						}
						break;
				case 2:
						// Fog weather sets the skybox last, so it replaces any evening or night
						// sky chosen above.
						RenderSettings.skybox = skyboxfog; //use morning or at least less white one
						break;
				}
		}
}
