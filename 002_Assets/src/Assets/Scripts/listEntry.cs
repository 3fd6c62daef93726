/*
 * Fills the nimi, aika, virheet and sija TextMesh fields of one list row from strings passed in by
 * the caller.
 */
using UnityEngine;

public class listEntry : MonoBehaviour
{
    public TextMesh nimi;
    public TextMesh aika;
    public TextMesh virheet;
    public TextMesh sija;
    public void SetName(string name)
    {
        nimi.text = name;
    }
    public void SetTime(string time)
    {
        aika.text = time;
    }
    public void SetFaults(string faults)
    {
        virheet.text = faults;
    }
    public void SetRank(string rank)
    {
        sija.text = rank;
    }

}
