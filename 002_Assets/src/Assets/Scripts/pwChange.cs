/*
 * Draws two masked password fields at screen points taken from world coordinates and, on submit,
 * stores the entry when both fields match. The text is UTF-8 encoded and saved as Base64 under the
 * Password key, which pwQuestion decodes when checking. A mismatch shows ErrorText, and focusing
 * either field hides it again.
 */
using UnityEngine;
using System;
using System.Text;

public class pwChange : MonoBehaviour {
	
	public string stringToEdit;
	public string stringToEditAgain = string.Empty;
	public GUISkin skin;
	public Vector2 targetWorldCoordinates;
	public Vector2 targetWorldCoordinatesAgain;
	public int origFontSize;
	public float origHeight = 800f;
	public Transform ErrorText;
	
	void Awake () {
	}
	
	void Start () {
		origFontSize = skin.textField.fontSize;
	}
	void Update () {
	}

	void OnGUI(){
		GUI.skin = skin;
		// The font scales with screen width; a 1920-wide screen gives 64.
		GUI.skin.textField.fontSize = Screen.width/30;
	
		Vector3 worldPosition = new Vector3(targetWorldCoordinates.x, targetWorldCoordinates.y, 0.0f);
		// Screen points count y from the bottom, so the field rects use Screen.height minus y.
		Vector2 guiPosition = Camera.main.WorldToScreenPoint(worldPosition);

		Vector3 worldPositionAgain = new Vector3(targetWorldCoordinatesAgain.x, targetWorldCoordinatesAgain.y, 0.0f);
		Vector2 guiPositionAgain = Camera.main.WorldToScreenPoint(worldPositionAgain);

		GUI.SetNextControlName("PW");
		// Masked with asterisks and limited to 23 characters.
		stringToEdit = GUI.PasswordField(new Rect(guiPosition.x,Screen.height - guiPosition.y,Screen.width /2.5f, Screen.width/20),stringToEdit,"*"[0],23);
		GUI.SetNextControlName("PWAgain");
		stringToEditAgain = GUI.PasswordField(new Rect(guiPositionAgain.x,Screen.height - guiPositionAgain.y,Screen.width /2.5f, Screen.width/20),stringToEditAgain,"*"[0],23);

		if(Event.current.type == EventType.Repaint)
		{
			if (GUI.GetNameOfFocusedControl() == "PW"){
				ErrorText.gameObject.SetActive(false);
			}
			if (GUI.GetNameOfFocusedControl() == "PWAgain"){
				ErrorText.gameObject.SetActive(false);
			}
		}

	}

	public void SubmitPW(){
		if(stringToEdit == stringToEditAgain){
			byte[] plainTextBytes = System.Text.Encoding.UTF8.GetBytes(stringToEdit);
			string newPW = System.Convert.ToBase64String(plainTextBytes);
			PlayerPrefs.SetString("Password", newPW);
			print("uusi salasana asetettu");
			// Closes the settings pop-ups through SettingsMenu after 0.1 s.
			Camera.main.GetComponent<SettingsMenu>().Invoke("ClosePopUps", 0.1f);
		}else{
			ErrorText.gameObject.SetActive(true);
		}
	}
}
