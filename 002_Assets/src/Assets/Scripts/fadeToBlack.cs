/*
 * Provides iTween screen fades, a crowd sound that plays once, stopping of the main camera's
 * audio, loading of pronePositionLevel, and quitting on Escape.
 */
using UnityEngine;

public class fadeToBlack : MonoBehaviour
{

    public AudioClip crowd;

    private bool soundPlayed;



    void Start()
    {
        soundPlayed = false;
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Application.Quit();
        }
    }

    //fades the screen to black
    public void Fade()
    {
        iTween.CameraFadeAdd();
        iTween.CameraFadeTo(1f, 1f);
    }

    //causes a fade from black
    public void FromBlack()
    {
        iTween.CameraFadeAdd();
        iTween.CameraFadeFrom(1f, 1f);
    }

    public void ChangeLevel()
    {
        Application.LoadLevel("pronePositionLevel");
    }


    void CheeringCrowd()
    {
        if (!soundPlayed)
        {
            // soundPlayed is set before the clip plays, so later calls during this component's
            // lifetime stay silent.
            soundPlayed = true;
            GameObject cam = GameObject.Find("Main Camera");
            AudioSource.PlayClipAtPoint(crowd, cam.transform.position);
        }
    }

    void StopAudio()
    {
        GameObject cam = GameObject.Find("Main Camera");
        // Expects an object named "Main Camera" that carries an AudioSource.
        cam.GetComponent<AudioSource>().Stop();
    }
}
