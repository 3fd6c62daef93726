/*
 * Draws one masked password field. When SubmitName is called, it checks the given text against the
 * stored password, or against defaultPW when no Password key exists. A match reveals the five
 * settings buttons. A mismatch shows a notice in English when SelectedLanguage is 0 and in the
 * other text otherwise, and focusing the field hides that notice.
 */
using UnityEngine;

public class pwQuestion : MonoBehaviour {
	
	public string stringToEdit;
	public GUISkin skin;
	public Vector2 targetWorldCoordinates;
	public int origFontSize;
	public float origHeight = 800f;
	public TextMesh pwInvalidNotifier;
	public Transform ResetButton;
	public Transform PWChangeButton;
	public Transform MailButton;
	public Transform MailChangeButton;
	public Transform LangChangeButton;
	public string defaultPW = "Password"; 
	
	void Awake () {
	}
	
	void Start () {
		origFontSize = skin.textField.fontSize;
	}
	void Update () {
	}

	void OnGUI(){
		GUI.skin = skin;
		GUI.skin.textField.fontSize = Screen.width/30;
	
		Vector3 worldPosition = new Vector3(targetWorldCoordinates.x, targetWorldCoordinates.y, 0.0f);
		Vector2 guiPosition = Camera.main.WorldToScreenPoint(worldPosition);

		GUI.SetNextControlName("PW");
		// Placed at the screen point of targetWorldCoordinates, with y flipped from the bottom,
		// and limited to 23 characters.
		stringToEdit = GUI.PasswordField(new Rect(guiPosition.x,Screen.height - guiPosition.y,Screen.width /2.5f, Screen.width/20),stringToEdit,"*"[0],23);

		if(Event.current.type == EventType.Repaint)
		{
			if (GUI.GetNameOfFocusedControl() == "PW"){
				pwInvalidNotifier.gameObject.SetActive(false);
			}
		}
	}

	public void SubmitName(string pw){
		string password = defaultPW;
		if(PlayerPrefs.HasKey("Password")){
			// Reverses the encoding used by pwChange: the stored string is decoded from Base64,
			// then read as UTF-8.
			password = System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(PlayerPrefs.GetString("Password")));
		}
		if(pw == password){
			pwInvalidNotifier.gameObject.SetActive(false);
			ResetButton.gameObject.SetActive(true);
			PWChangeButton.gameObject.SetActive(true);
			MailButton.gameObject.SetActive(true);
			MailChangeButton.gameObject.SetActive(true);
			LangChangeButton.gameObject.SetActive(true);
		}else{
			pwInvalidNotifier.gameObject.SetActive(true);
			if(PlayerPrefs.GetInt("SelectedLanguage") == 0){
				pwInvalidNotifier.text = "Wrong password.";
			}else{
				pwInvalidNotifier.text = "Väärä salasana.";
			}
		}
	}

	void OnApplicationQuit()
	{
	}
}
