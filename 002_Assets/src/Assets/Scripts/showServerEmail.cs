/*
 * Shows the stored "mainEmail" preference in this object's TextMesh. Start falls back to the
 * localized NOTDEFINED text when the value is empty; UpdateText does not.
 */
using UnityEngine;

public class showServerEmail : MonoBehaviour {

	void Start(){
        transform.GetComponent<TextMesh>().text = PlayerPrefs.GetString("mainEmail");
        if (transform.GetComponent<TextMesh>().text == string.Empty)
        {
            transform.GetComponent<TextMesh>().text = Locale.GetStringByKey("NOTDEFINED");
        }
	}
	void UpdateText(){
        transform.GetComponent<TextMesh>().text = PlayerPrefs.GetString("mainEmail");
	}
}
