/*
 * Loops an animation over five target Animators and draws a menu button. AnimationLoop plays
 * "pysty" on each target in turn for one second and then freezes it. It then runs all five at
 * speed -1 for a second, freezes them, waits a second and clears running. Update restarts the
 * coroutine whenever running is false, so each cycle takes about seven seconds.
 */
using UnityEngine;
using System.Collections;

public class infoMenu2 : MonoBehaviour {

    public GameObject[] targets;

    public bool running;

    public GUISkin gameStyle;

    public bool show1 = false;
    public bool show2 = true;
    public bool show3 = true;

    public Texture2D continueIcon;
    public Texture2D menuIcon;
    public Texture2D backIcon;




    public void moveCamera1()
    {
        // Both camera moves tween only x and y, and name "functionwhenfinished" as the oncomplete
        // message sent when the tween ends.
        iTween.MoveTo(gameObject, iTween.Hash("x", 0, "y", 1, "oncomplete", "functionwhenfinished"));
    }
    public void moveCamera2()
    {
        iTween.MoveTo(gameObject, iTween.Hash("x", 83.5f , "y",  1 ,"oncomplete", "functionwhenfinished"));
    }

    // Use this for initialization
    void Start ()
    {
	
	}
    IEnumerator AnimationLoop()
    {
        // running is set before the first yield, so the next frame's Update cannot start a second
        // loop.
        running = true;        
        // Indexes targets 0 to 4, so targets needs at least five entries, each with an Animator.
        for (int i = 0; i < 5; i++)
        {
            Animator test = (Animator)targets[i].GetComponent(typeof(Animator));
            test.speed = 1;
            test.Play("pysty");
            yield return new WaitForSeconds(1);
            test.speed = 0;
            
        }
        targets[0].GetComponent<Animator>().speed = -1;
        targets[0].GetComponent<Animator>().Play("pysty");
        targets[1].GetComponent<Animator>().speed = -1;
        targets[1].GetComponent<Animator>().Play("pysty");
        targets[2].GetComponent<Animator>().speed = -1;
        targets[2].GetComponent<Animator>().Play("pysty");
        targets[3].GetComponent<Animator>().speed = -1;
        targets[3].GetComponent<Animator>().Play("pysty");
        targets[4].GetComponent<Animator>().speed = -1;
        targets[4].GetComponent<Animator>().Play("pysty");
        yield return new WaitForSeconds(1);

        targets[0].GetComponent<Animator>().speed = 0;
        targets[1].GetComponent<Animator>().speed = 0;
        targets[2].GetComponent<Animator>().speed = 0;
        targets[3].GetComponent<Animator>().speed = 0;
        targets[4].GetComponent<Animator>().speed = 0;

        yield return new WaitForSeconds(1);

        running = false;
    }

    // Update is called once per frame
    void Update ()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Application.Quit();
        }

        if (running == false)
        {
            StartCoroutine("AnimationLoop");
        }
    }

    public void AutoResize(int screenWidth, int screenHeight)
    {
        Vector2 resizeRatio = new Vector2((float)Screen.width / screenWidth, (float)Screen.height / screenHeight);
        GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(resizeRatio.x, resizeRatio.y, 1));
    }

    void OnGUI()
    {
        AutoResize(1920, 1080);
        GUI.skin = gameStyle;
        if (show3 == true)
        {
            // In the 1920x1080 layout, the button is 250 by 120 at the top left, pushed down by
            // scaleheight.
            if (GUI.Button(new Rect(5, 5 + PlayerPrefs.GetFloat("scaleheight"), 250, 120), menuIcon))
            {

                Application.LoadLevel("mainMenu");
            }
        }
    }

}
