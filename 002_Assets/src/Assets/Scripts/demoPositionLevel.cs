/*
 * Runs a scripted shooting demo. Start fades the camera in and zeroes the shared Counter values.
 * Update then fires five timed shots, one every three seconds starting at the third, and destroys
 * the "Demo" object after about 20 seconds. Each shot calls shootBullets for the sound and the
 * ammo count, raises Counter.shots (which gates the next shot), and calls
 * raycastShootDemo.instance.shootRay.
 */
using UnityEngine;

public class demoPositionLevel : MonoBehaviour
{
    public Texture2D shootButton;
    public AudioClip shotClip;
    public int shotCount;
    public SpriteRenderer bulletSprite;
    public Sprite[] bulletSprites;
    public int maxShots = 5;
    /// <summary>
    /// bulletAmt indexes bulletSprites every frame and drops by one per shot, from 5 to 0, so
    /// bulletSprites needs at least six entries.
    /// </summary>
    public int bulletAmt = 5;

    public float reloadTime = 1.5f;

    //drawn in inspector
    public Texture2D pronePosIcon;

    //timer for system
    public float timer = 0.0f;

    public Texture2D[] shootingStage;

    // is wait time expired
    public bool waitTimeExpired = false;

    //continue icon
    public Texture2D continueIcon;


    public GUISkin gameStyle;

    public float demoTimer;



    private void Start()
    {
        // Fade in
        iTween.CameraFadeAdd(shootingStage[Counter.roundCounter], 100);
        iTween.CameraFadeFrom(2, 2);
        findAndChangeCameraFadeObjectLayer();


        Counter.roundCounter = 0;
        Counter.score = 0;
        // Counter.shots must start at 0 here, because Update uses it as the index of the next
        // scripted shot.
        Counter.shots = 0;
        Counter.timer = 0;
        Counter.faults = 0;

        demoTimer = 0;

        Rect pos = GetComponent<Camera>().rect;
        // Shifts the viewport down by the stored scaleheight as a fraction of 1080; a scaleheight
        // of 108 lowers rect.y by 0.1.
        pos.y -= PlayerPrefs.GetFloat("scaleheight") / 1080;
        GetComponent<Camera>().rect = pos;

    }


    private void findAndChangeCameraFadeObjectLayer()
    {
        //change iTween object layer, otherwise fade effect is on top of everything because of it's camera depth.
        GameObject fade = GameObject.Find("iTween Camera Fade");
        if (fade)
        {
            fade.layer = 5; //move camera fade object to UI (5) layer
        }
    }


    //update is called once per frame
    private void Update()
    {
        timer = timer + Time.deltaTime;
        bulletSprite.sprite = bulletSprites[bulletAmt];

        demoTimer += Time.deltaTime;

        // These blocks are not exclusive. If one frame carries demoTimer from 2.9 to 6.1, the
        // first block raises Counter.shots to 1 and the second block fires in that same frame.
        if (demoTimer > 3)
        {
            if (Counter.shots == 0)
            {
                shootBullets();
                Counter.shots++;
                raycastShootDemo.instance.shootRay();
                timer = 0;
            }
        }
        if (demoTimer > 6)
        {
            if (Counter.shots == 1)
            {
                shootBullets();
                Counter.shots++;
                raycastShootDemo.instance.shootRay();
                timer = 0;
            }
        }
        if (demoTimer > 9)
        {
            if (Counter.shots == 2)
            {
                shootBullets();
                Counter.shots++;
                raycastShootDemo.instance.shootRay();
                timer = 0;
            }
        }
        if (demoTimer > 12)
        {
            if (Counter.shots == 3)
            {
                shootBullets();
                Counter.shots++;
                raycastShootDemo.instance.shootRay();
                timer = 0;
            }
        }
        if (demoTimer > 15)
        {
            if (Counter.shots == 4)
            {
                shootBullets();
                Counter.shots++;
                raycastShootDemo.instance.shootRay();
                timer = 0;
            }
        }




        // Runs every frame once 20.2 seconds have passed, looking up "Demo" by name each time.
        if (demoTimer > 20.2f)
        {
            GameObject demo = GameObject.Find("Demo");
            Destroy(demo);
        }
    }



    private void OnGUI()
    {
        GUI.skin = gameStyle;
    }





    private void shootBullets()
    {
        // Expects an object named "spawnPoint"; the shot clip plays at its position.
        GameObject spawn = GameObject.Find("spawnPoint");
        AudioSource.PlayClipAtPoint(shotClip, spawn.transform.position);
        bulletAmt--;
        shotCount++;
    }

}
