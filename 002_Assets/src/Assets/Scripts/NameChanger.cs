/*
 * Shows an on-screen text field for editing the saved player name, and saves the name only when it
 * passes validation. Start and OnDisable reload the field from the "Username" pref, so an edit
 * that was never submitted is dropped when the object is hidden. OnGUI draws the field each frame
 * at the screen position of a world point. SubmitName checks the text with
 * Utils.CheckNameLegality. On success it stores the name and hides this object; otherwise it shows
 * a localized error on nameInvalidNotifier.
 */
using UnityEngine;

public class NameChanger : MonoBehaviour
{
		public string stringToEdit;

		public GUISkin skin;

		public Vector2 targetWorldCoordinates;

		//scaling target
		public int origFontSize;
		public float origHeight = 800;

		public TextMesh nameInvalidNotifier;

		void Start ()
		{
				stringToEdit = PlayerPrefs.GetString ("Username");

				// OnGUI assigns the same skin object and overwrites its text field font size, so
				// the starting size is read here before the first OnGUI call.
				origFontSize = skin.textField.fontSize;
		}

		void OnDisable ()
		{
				stringToEdit = PlayerPrefs.GetString ("Username");
		}

		void OnGUI ()
		{
				GUI.skin = skin;
				// The font size follows screen width: a 1920 px wide screen gives 64.
				GUI.skin.textField.fontSize = Screen.width / 30;

				var getCameraPos = (Vector3)targetWorldCoordinates;

				Vector2 textPoint = Camera.main.WorldToScreenPoint (getCameraPos);
				GUI.SetNextControlName ("NAME");
				// GUI rects measure y from the top and screen points from the bottom, so y is
				// flipped. The field is width/2.5 by width/20 (768 by 96 on a 1920 px screen) and
				// accepts at most 23 characters.
				stringToEdit = GUI.TextField (new Rect (textPoint.x, Screen.height - textPoint.y, Screen.width / 2.5f, Screen.width / 20), stringToEdit, 23);

				// The error notice is hidden again as soon as the field has focus. This is checked
				// only on repaint events.
				if (Event.current.type == EventType.repaint && GUI.GetNameOfFocusedControl () == "NAME") {
						nameInvalidNotifier.gameObject.SetActive (false);
				}
		}

		public void SubmitName ()
		{
				NameValidationResult result = Utils.CheckNameLegality (stringToEdit);
				if (result == NameValidationResult.Ok) {
						PlayerPrefs.SetString ("Username", stringToEdit);
						transform.gameObject.SetActive (false);
				} else {
						if( result != NameValidationResult.Ok){
								nameInvalidNotifier.gameObject.SetActive (true);  
						}
						// SelectedLanguage 0 picks the English text and any other value picks the
						// Finnish one. A result outside the three cases leaves the previous text
						// in place.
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
		}

}
