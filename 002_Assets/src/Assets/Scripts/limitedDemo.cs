/*
 * Gates the app on a trial end set by the expiration fields. While local time is before that year,
 * month, day and hour, Start loads "mainMenu"; otherwise it loads "trialOver". Once the
 * "Expiration Date" PlayerPrefs value is "Expired", later runs go straight to "trialOver" without
 * reading the clock. Any other value, "Access Granted" included, causes the date to be checked
 * again.
 */
using System;
using UnityEngine;

public class limitedDemo : MonoBehaviour
{
    //set expiration date here
    public int expirationYear;
    public int expirationMonth;
    public int expirationDay;
    public int expirationHour;    
    // Use this for initialization
    void Start ()
    {
        string expirationState = PlayerPrefs.GetString("Expiration Date");

        if (expirationState == "Expired")
        {
            Application.LoadLevel("trialOver");
        }

        else
        {
            // Compares one unit at a time: an earlier year, month or day grants access at once, an
            // equal unit moves on to the next one, and a later unit expires the trial.
            if (DateTime.Now.Year <= expirationYear)
            {
                if (DateTime.Now.Year < expirationYear)
                {
                    print("vuosi alle");
                    setExpiration(true);
                    return;
                }
                    print("vuosi ok");

                if (DateTime.Now.Month <= expirationMonth)
                {
                    if (DateTime.Now.Month < expirationMonth)
                    {
                        print("kuukausi alle");
                        setExpiration(true);
                        return;
                    }
                        print("kuukausi ok");
                    if (DateTime.Now.Day <= expirationDay)
                    {
                        if (DateTime.Now.Day < expirationDay)
                        {
                            print("paiva alle");
                            setExpiration(true);
                            return;
                        }

                        else
                        { print("paiva ok");
                            // Reached only on the exact expiration day. With expirationHour 12, an
                            // hour of 11 passes and 12 expires.
                            if(DateTime.Now.TimeOfDay.Hours < expirationHour)
                            {
                                print("tunti ok, app on voimassa");
                                setExpiration(true);
                            }
                            else
                            {
                                print("tunti yli");
                                setExpiration(false);
                            }
                        }
                    }
                    else
                    {
                        print("paiva yli");
                        setExpiration(false);
                    }
                }
                else
                {
                    print("kuukausi yli");
                    setExpiration(false);
                }
            }
            else
            {
                print("vuosi yli");
                setExpiration(false);
            }
        }
    }

    void setExpiration(bool value)
    {
        // The state is written before the level loads, so the "Expired" flag is kept for the next
        // start.
        if (value)
        {
            PlayerPrefs.SetString("Expiration Date", "Access Granted");
            Application.LoadLevel("mainMenu");
        }
        else
        {
            PlayerPrefs.SetString("Expiration Date", "Expired");
            Application.LoadLevel("trialOver");
        }
    }
}
