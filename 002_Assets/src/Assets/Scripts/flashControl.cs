/*
 * Every half second, Delay rolls a number and may fire the Animator trigger "zap"; ready keeps
 * only one coroutine running at a time.
 */
using UnityEngine;
using System.Collections;

public class flashControl : MonoBehaviour
{
    public bool ready = true;

    public int chance;

    void Start()
    {
    }

    void Update()
    {
        if (ready)
        {
            StartCoroutine("Delay");
        }
    }

    IEnumerator Delay()
    {
        ready = false;
        yield return new WaitForSeconds(0.5f);
        Flash();
        ready = true;
    }



    void Flash()
    {
        // The integer Random.Range excludes its max, giving 1 to 9; values 6 to 9 fire, so four
        // rolls in nine succeed.
        chance = Random.Range(1, 10);
        if (chance > 5)
        {
            GetComponent<Animator>().SetTrigger("zap");
        }
    }

}
