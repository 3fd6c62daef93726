/*
 * Edits and submits the recipient address stored under the "email" PlayerPrefs key, using an IMGUI
 * text field laid out for 1920x1080. OnDisable clears initialized, so Update reloads the stored
 * address after each re-enable and any unsaved edits are dropped. SubmitEmail validates the
 * address with Utils.IsEmail, saves it, and asks other components by method name to refresh and
 * close.
 */
using UnityEngine;

public class emailQuestion : MonoBehaviour
{
    public string stringToEdit;

    public float origHeight = 800f;

    public GUISkin skin;

    private bool initialized;

    public Vector2 targetWorldCoordinates;

    public int origFontSize;

    public TextMesh emailInvalidNotifier;

    public Transform sendIcon;

    public Transform sendText;

    public Transform ReceiverText;



    void Awake()
    {
    }

    void Start()
    {
        origFontSize = skin.textField.fontSize;

        if (!PlayerPrefs.HasKey("email"))
        {
            PlayerPrefs.SetString("email", string.Empty);
        }
        stringToEdit = PlayerPrefs.GetString("email");
    }

    void Update()
    {
        if (!initialized)
        {
            stringToEdit = PlayerPrefs.GetString("email");
            initialized = true;
        }


    }

    void OnDisable()
    {
        initialized = false;
    }

    public void AutoResize( int screenWidth, int screenHeight)
    {
        // Scales GUI drawing so that coordinates written for the reference size fill the real
        // screen; at 1280x720 against 1920x1080, both factors are about 0.667.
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

        GUI.SetNextControlName("EMAIL");
        // With the 1920 reference width, the font is 64, the field is 960 by 96, and input is
        // capped at 30 characters; targetWorldCoordinates is used directly as the GUI position.
        stringToEdit = GUI.TextField(new Rect(roundedTargetPosition.x, roundedTargetPosition.y + PlayerPrefs.GetFloat("scaleheight") / 3, scaleWidth / 2, (scaleWidth/ 20)), stringToEdit, 30);
        // Checking only on Repaint hides the invalid-address notice once the field has keyboard
        // focus.
        if (Event.current.type == EventType.Repaint && GUI.GetNameOfFocusedControl() == "EMAIL")
        {
            print("noes");
            emailInvalidNotifier.gameObject.SetActive(false);
        }
    }

    public void Reset()
    {
        sendIcon.gameObject.SetActive(true);
        sendText.gameObject.SetActive(false);

    }

    public void SubmitEmail()
    {
        if (Utils.IsEmail(stringToEdit))
        {
            sendIcon.gameObject.SetActive(false);
            sendText.gameObject.SetActive(true);
            PlayerPrefs.SetString("email", stringToEdit);
            // Invoke calls these methods by name after 0.1 seconds, so the strings must match
            // methods on showReceiverEmail and SettingsMenu.
            ReceiverText.GetComponent<showReceiverEmail>().Invoke("UpdateText", 0.1f);
            Camera.main.GetComponent<SettingsMenu>().Invoke("SendEmail", 0.1f);
            Camera.main.GetComponent<SettingsMenu>().Invoke("ClosePopUps", 0.1f);
        }
        else
        {
            emailInvalidNotifier.gameObject.SetActive(true);
            emailInvalidNotifier.text = "Email is not valid.";
        }
    }

    void OnApplicationQuit()
    {

    }
}
