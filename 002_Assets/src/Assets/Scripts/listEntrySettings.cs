/*
 * Sets the text of the row's nimi, aika and puh TextMesh fields from strings passed in by the
 * caller.
 */
using UnityEngine;

public class listEntrySettings : MonoBehaviour
{    
    public TextMesh nimi;
    public TextMesh aika;
    public TextMesh puh;
    public void SetName(string name)
    {
        nimi.text = name;
    }
    public void SetTime(string time)
    {
        aika.text = time;
    }
    public void SetPhone(string number)
    {
        puh.text = number;
    }
}
