/*
 * Edits the stored "listSize" setting in an IMGUI text field placed at a world point projected to
 * the screen. SubmitSize accepts whole numbers from 10 to 50, saves them and closes the settings
 * pop-ups.
 */
using UnityEngine;


public class listSizeChanger : MonoBehaviour
{
    public string stringToEdit;

    public float origHeight = 800f;

    private int sizeValue;

    public GUISkin skin;

    public Vector2 targetWorldCoordinates;

    public int origFontSize;

    public Transform ErrorText;

    public Transform ErrorText2;



    void Awake()
    {
    }

    void Start()
    {
        stringToEdit = PlayerPrefs.GetInt("listSize").ToString();
        origFontSize = skin.textField.fontSize;
    }

    void Update()
    {


    }


    void OnGUI()
    {
        GUI.skin = skin;
        GUI.skin.textField.fontSize = Screen.width / 30;
        Vector3 roundedTargetPosition = targetWorldCoordinates;
        // Screen y runs upward while GUI y runs downward, so the field's rect uses Screen.height
        // minus the projected y.
        Vector2 targetScreenCoordinates = (Vector2)Camera.main.WorldToScreenPoint(roundedTargetPosition);

        GUI.SetNextControlName("SIZE");
        // Sizes come from the real screen width: at 1920 wide, the font is 64 and the field is
        // about 183 by 96, holding up to 23 characters.
        stringToEdit = GUI.TextField(new Rect(targetScreenCoordinates.x,Screen.height - targetScreenCoordinates.y, Screen.width / 10.5f, (Screen.width / 20)), stringToEdit, 23);
        if (Event.current.type == EventType.Repaint && GUI.GetNameOfFocusedControl() == "SIZE")
        {
            ErrorText.gameObject.SetActive(false);
            ErrorText2.gameObject.SetActive(false);
        }
    }

    bool TestNumber(string value)
    {
        int number;
        // "5" or "60" shows ErrorText and "abc" shows ErrorText2; "25" is kept in sizeValue for
        // SubmitSize to save.
        if (int.TryParse(value, out number))
        {
            if (number >= 10 && number <= 50)
            {
                sizeValue = number;
                return true;
            }
            else
            {
                ErrorText.gameObject.SetActive(true);
                return false;
            }
        }
        else
        {
            ErrorText2.gameObject.SetActive(true);
            return false;
        }
    }

    public void SubmitSize()
    {
        bool result = TestNumber(stringToEdit);

        if (result)
        {
            PlayerPrefs.SetInt("listSize", sizeValue);
            Camera.main.GetComponent<SettingsMenu>().Invoke("ClosePopUps", 0.1f);
        }
    }
}
