/*
 * Edits the "mainEmail" address and its password in two IMGUI fields laid out for 1920x1080.
 * OnDisable resets initialized, so Update clears the password once after each enable.
 * SubmitNewEmail checks the address with Utils.IsEmail and stores it with the Base64-encoded
 * password in PlayerPrefs. It then, by method name, closes the settings pop-ups and refreshes
 * showServerEmail.
 */
using UnityEngine;

public class mainEmailChange : MonoBehaviour
{
    public string stringToEdit;

    public string defaultEmail = "Email";

    public string defaultPassword = "Password";

    public string stringToEditPW = string.Empty;

    public float origHeight = 800f;

    public GUISkin skin;

    private bool initialized;

    public Vector2 targetWorldCoordinates;

    public Vector2 targetWorldCoordinatesPW;

    public int origFontSize;

    public Transform ErrorText;

    public Transform ServerText;


    void Awake()
    {
    }

    void Start()
    {
        origFontSize = skin.textField.fontSize;
        stringToEdit = PlayerPrefs.GetString("mainEmail");
    }

    void Update()
    {
        if (!initialized)
        {
            stringToEditPW = string.Empty;
            initialized = true;
        }
    }

    void OnDisable()
    {
        initialized = false;
    }

    public void AutoResize(int screenWidth, int screenHeight)
    {
        Vector2 resizeRatio = new Vector2((float)Screen.width / screenWidth, (float)Screen.height / screenHeight);
        GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(resizeRatio.x, resizeRatio.y, 1));
    }

    void OnGUI()
    {
        AutoResize(1920, 1080);
        int scaleWidth = 1920;
        GUI.skin = skin;
        GUI.skin.textField.fontSize = scaleWidth / 30;
        Vector3 roundedTargetPosition = targetWorldCoordinates;
        Vector3 roundedTargetPositionPW = targetWorldCoordinatesPW;
        GUI.SetNextControlName("EMAIL");
        // Capped at 28 characters and offset down by a third of scaleheight. The password field
        // below has no offset, caps input at 23 characters and masks it with '*'.
        stringToEdit = GUI.TextField(new Rect(roundedTargetPosition.x, roundedTargetPosition.y + PlayerPrefs.GetFloat("scaleheight") / 3, scaleWidth / 2, (scaleWidth / 20)), stringToEdit, 28);

        GUI.SetNextControlName("PW");
        stringToEditPW = GUI.PasswordField(new Rect(roundedTargetPositionPW.x, roundedTargetPositionPW.y, scaleWidth / 2, (scaleWidth / 20)), stringToEditPW,"*"[0],23); 

        if (Event.current.type == EventType.Repaint)
        {
            
            if (GUI.GetNameOfFocusedControl() == "EMAIL")
            {
                ErrorText.gameObject.SetActive(false);
                // Focusing the email field clears it while it still holds the defaultEmail
                // placeholder, "Email" unless changed.
                if (stringToEdit == defaultEmail)
                {
                    stringToEdit = string.Empty;
                }
                print("noes");
                
            }
            if (GUI.GetNameOfFocusedControl() == "PW")
            {
                ErrorText.gameObject.SetActive(false);
            }
        }
    }

    
    public void SubmitNewEmail()
    {
        if (Utils.IsEmail(stringToEdit))
        {
            PlayerPrefs.SetString("mainEmail", stringToEdit);
            // The password's UTF-8 bytes are Base64-encoded before saving, so "abc" is stored as
            // "YWJj".
            var plainTextBytes = System.Text.Encoding.UTF8.GetBytes(stringToEditPW);
            string encryToReturn = System.Convert.ToBase64String(plainTextBytes);
            PlayerPrefs.SetString("mainEmailPW", encryToReturn);
            print("uusi email: "+stringToEdit);
            // Both methods run by name after 0.1 seconds, so these strings must match methods on
            // SettingsMenu and showServerEmail.
            Camera.main.GetComponent<SettingsMenu>().Invoke("ClosePopUps",0.1f);
            ServerText.GetComponent<showServerEmail>().Invoke("UpdateText", 0.1f);
        }
        else
        {
            // An invalid address leaves PlayerPrefs unchanged and shows ErrorText until either
            // field regains focus.
            ErrorText.gameObject.SetActive(true);
        }
    }
}
