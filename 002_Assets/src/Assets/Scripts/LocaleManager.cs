/*
 * Sets up and switches the UI language through the static Locale table. Awake stores this object
 * as the shared instance, restores the saved language index (0 if none), loads the "UITexts"
 * resource and fills each configured TextMesh. Pressing L cycles languages. ChangeLanguage
 * refreshes the texts through the instance and saves the choice, so Awake must have run first.
 */
using UnityEngine;

public class LocaleManager : MonoBehaviour
{
    #region Fields

    public LocalizedGuiText[] LocalizedTexts;

    public static LocaleManager instance;

    #endregion


    #region Methods

    // Use this for initialization
    void Awake()
    {
        instance = this;

        if (PlayerPrefs.HasKey("SelectedLanguage"))
        {
            Locale.CurrentLanguage = PlayerPrefs.GetInt("SelectedLanguage");
        }
        else
        {
            Locale.CurrentLanguage = 0;
        }

        Locale.LoadLocalization("UITexts");
        ReloadLang();
    }

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.L))
        {
            RotateLanguage();
        }
    }

    public void RotateLanguage()
    {
        // The index wraps to the first language. With 3 languages, index 2 goes to 3, which is not
        // below 3, so it becomes 0.
        int nextlangaugeID = Locale.CurrentLanguage + 1;
        if (nextlangaugeID >= Locale.NumOfLangs)
        {
            nextlangaugeID = 0;
        }

        ChangeLanguage(nextlangaugeID);

        print("Rotating to next language: " + Locale.GetLanguages()[nextlangaugeID]);
    }

    public static void ChangeLanguage(int id)
    {
        Locale.CurrentLanguage = id;
        instance.ReloadLang();

        PlayerPrefs.SetInt("SelectedLanguage", id);
    }

    private void ReloadLang()
    {
        for (int i = 0; i < LocalizedTexts.Length; i++)
        {
            // Entries with no TextMesh assigned are skipped instead of failing.
            if (LocalizedTexts[i].GuiText == null)
            {
                continue;
            }

            string value = Locale.GetStringByKey(LocalizedTexts[i].StringKey);
            if (LocalizedTexts[i].allUpperCase)
            {
                value = value.ToUpper();
            }

            LocalizedTexts[i].GuiText.text = value;
        }
    }

    #endregion
}
