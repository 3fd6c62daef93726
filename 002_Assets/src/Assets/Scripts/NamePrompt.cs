/*
 * Draws name and phone text fields at two world points projected to the screen, with placeholder
 * text that disappears while a field has focus. SubmitName validates the name and phone strings
 * passed in. If both pass, it saves only the name and loads the main menu. Otherwise it shows a
 * localized error for each field that failed.
 */
using UnityEngine;

public class NamePrompt : MonoBehaviour
{
		public string stringToEdit;
		public string stringToEditPhone;

		public GUISkin skin;

		public Vector2 targetWorldCoordinates;
		public Vector2 targetWorldCoordinatesPhone;

		//scaling target
		public int origFontSize;
		public float origHeight = 800;
		
		public TextMesh nameInvalidNotifier;
		public TextMesh nameInvalidNotifierPhone;

		/// <summary>
		/// Placeholder values. A field that holds its placeholder is emptied when it gains focus,
		/// and an empty field gets its placeholder back once focus moves away.
		/// </summary>
		public string defaultName = "Anonymous";
		public string defaultPhone = "+358";



		void Awake ()
		{
		}


		void Start ()
		{
				// Captured before OnGUI overwrites the shared skin's font size.
				origFontSize = skin.textField.fontSize;
		}

		void Update ()
		{
		}

		void OnGUI ()
		{
				GUI.skin = skin;
				// The font size scales with screen width: 1920 px gives 64.
				GUI.skin.textField.fontSize = Screen.width / 30;

				var getCameraPos = (Vector3)targetWorldCoordinates;
				var getCameraPosPhone = (Vector3)targetWorldCoordinatesPhone;

				Vector2 textPoint = Camera.main.WorldToScreenPoint (getCameraPos);
				Vector2 testTextPointPhone = Camera.main.WorldToScreenPoint (getCameraPosPhone);

				GUI.SetNextControlName ("PLAYERNAME");
				// y is flipped from screen coordinates (bottom origin) to GUI coordinates (top
				// origin). Both fields are width/2.5 by width/20 and take at most 15 characters.
				stringToEdit = GUI.TextField (new Rect (textPoint.x, Screen.height - textPoint.y, Screen.width / 2.5f, Screen.width / 20), stringToEdit, 15);
		
				GUI.SetNextControlName ("PLAYERPHONE");
				stringToEditPhone = GUI.TextField (new Rect (testTextPointPhone.x, Screen.height - testTextPointPhone.y, Screen.width / 2.5f, Screen.width / 20), stringToEditPhone, 15);


				// The placeholder swap runs only on repaint events, once per drawn frame.
				if (Event.current.type == EventType.repaint) {
						if (GUI.GetNameOfFocusedControl () == "PLAYERNAME") {
								// For example, focusing a name field that reads "Anonymous" clears
								// it. Leaving it empty and clicking elsewhere puts "Anonymous"
								// back. Focusing either field hides both error notices.
								if (stringToEdit == defaultName) {
										stringToEdit = string.Empty;
								}

								print ("noes");
								nameInvalidNotifier.gameObject.SetActive (false);
								nameInvalidNotifierPhone.gameObject.SetActive (false);

						} else {
								if (stringToEdit == string.Empty) {
										stringToEdit = defaultName;
								}
						}

						if (GUI.GetNameOfFocusedControl () == "PLAYERPHONE") {
								if (stringToEditPhone == defaultPhone) {
										stringToEditPhone = string.Empty;
								}
								print ("noes2");
								nameInvalidNotifier.gameObject.SetActive (false);
								nameInvalidNotifierPhone.gameObject.SetActive (false);
						} else {
								if (stringToEditPhone == string.Empty) {
										stringToEditPhone = defaultPhone;
								}
						}
						
				}


		}

		/// <summary>
		/// Validates the arguments rather than stringToEdit and stringToEditPhone, so the caller
		/// decides which text is checked.
		/// </summary>
		public void SubmitName (string name, string phone)
		{
				NameValidationResult result = Utils.CheckNameLegality (name);
				NameValidationResult resultPhone = Utils.CheckPhoneLegality (phone);
				if (result == NameValidationResult.Ok && resultPhone == NameValidationResult.Ok) {
						// Only the name is written to prefs; the phone number is validated but not
						// stored here.
						PlayerPrefs.SetString ("Username", name);
						Application.LoadLevel ("mainMenu");
				} else {
						if (result != NameValidationResult.Ok) {
								nameInvalidNotifier.gameObject.SetActive (true);	
						}
						// SelectedLanguage 0 gives English text and any other value gives Finnish.
						// A result outside the three cases leaves the notifier text unchanged.
						switch (result) {
						case NameValidationResult.TooShort:
								if (PlayerPrefs.GetInt ("SelectedLanguage") == 0) {
										nameInvalidNotifier.text = "Name is too short.";	
								} else {
										nameInvalidNotifier.text = "Nimi on liian lyhyt.";	
								}
								break;
						case NameValidationResult.TooLong:
								if (PlayerPrefs.GetInt ("SelectedLanguage") == 0) {
										nameInvalidNotifier.text = "Name is too long.";	
								} else {
										nameInvalidNotifier.text = "Nimi on liian pitkä.";	
								}	

								break;
						case NameValidationResult.IllegalCharacters:
								if (PlayerPrefs.GetInt ("SelectedLanguage") == 0) {
										nameInvalidNotifier.text = "Name has illegal characters.";	
								} else {
										nameInvalidNotifier.text = "Nimessä on kiellettyjä kirjaimia.";	
								}					
								break;
						}
				}

				// This check runs whatever the name result was, so name and phone errors can both
				// show after one submit.
				if (resultPhone != NameValidationResult.Ok) {
						nameInvalidNotifierPhone.gameObject.SetActive (true);
				}
				switch (resultPhone) {
				case NameValidationResult.TooShort:
						if (PlayerPrefs.GetInt ("SelectedLanguage") == 0) {
								nameInvalidNotifierPhone.text = "Phone number is too short.";	
						} else {
								nameInvalidNotifierPhone.text = "Puhelinnumero on liian lyhyt.";	
						}
						break;
				case NameValidationResult.TooLong:
						if (PlayerPrefs.GetInt ("SelectedLanguage") == 0) {
								nameInvalidNotifierPhone.text = "Phone number is too long.";	
						} else {
								nameInvalidNotifierPhone.text = "Puhelinnumero on liian pitkä.";	
						}
						break;
				case NameValidationResult.IllegalCharacters:
						if (PlayerPrefs.GetInt ("SelectedLanguage") == 0) {
								nameInvalidNotifierPhone.text = "Phone number has illegal characters.";	
						} else {
								nameInvalidNotifierPhone.text = "Puhelinnumerossa on vääriä merkkejä.";	
						}
						break;
				}
				print ("switch testi");

		}

		void OnApplicationQuit ()
		{
		}
}
