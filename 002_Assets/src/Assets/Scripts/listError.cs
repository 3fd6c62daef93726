/*
 * Shows one row of the error list and hands the row's index and results to an ErrorListPosition
 * component on pos.
 */
using UnityEngine;

public class listError : MonoBehaviour
{
    public TextMesh aika;
    public TextMesh maara;

    public Transform pos;


    public void SetTime(string time)
    {
        // Expects six parts separated by '/': "1/2/3/4/5/6" becomes "1/2/3    4:5:6"; fewer parts
        // throw IndexOutOfRangeException.
        string[] aikaAutoExpl = time.Split('/');
        aika.text = aikaAutoExpl[0] + "/" + aikaAutoExpl[1] + "/" + aikaAutoExpl[2] + "    " + aikaAutoExpl[3] + ":" + aikaAutoExpl[4] + ":" + aikaAutoExpl[5];
    }
    public void SetAmount(string amount)
    {
        maara.text = Locale.GetStringByKey("RESULTAMOUNT")+" " + amount;
    }

    public void SetPos(int sija, string[] tulokset)
    {
        pos.GetComponent<ErrorListPosition>().position = sija;
        pos.GetComponent<ErrorListPosition>().results = tulokset;
    }

}
