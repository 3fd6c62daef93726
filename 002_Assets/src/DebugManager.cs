/*
 * Draws an on-screen debug window that the D key or a touch with more than three fingers toggles
 * on and off. The GUI is laid out in a fixed 1920x1080 space and scaled to the real screen through
 * GUI.matrix on each OnGUI. The window edits the sight's amplitude and tick rate directly. Its
 * weapon buttons write the selectedGun pref, refresh the GunSelecter on the object named
 * etuTahtain, and set the reload time and shooting type on the main camera's level component.
 */
using UnityEngine;



public class DebugManager : MonoBehaviour {
	
	public Sight GunSight;
	

	private Rect DebugWindowRect;
	public bool debugEnabled = false;
	
	/// <summary>
	/// These are seconds since the last toggle; requiring more than one second stops a held touch,
	/// which passes the check every frame, from flipping the window repeatedly.
	/// </summary>
	float waitTime;
	readonly int ScreenW = 1920;
	readonly int ScreenH = 1080;

	// Use this for initialization
	void Start () {
	// This is in reference units: x 120, y 570, width 1800, height 600.
	DebugWindowRect = new Rect(120,ScreenH-510, ScreenW-120, 600);
	}
	
	// Update is called once per frame
	void Update () {
	
		waitTime+=Time.deltaTime;
		
		if(Input.GetKeyDown(KeyCode.D) || Input.touchCount>3)
		{
			
			if(waitTime>1)
			{
				
			debugEnabled = !debugEnabled;
			waitTime = 0;
			}
		}
	}
	
	public void AutoResize(int screenWidth, int screenHeight) {

// Example: on a 960x540 screen both scales are 0.5, so every rect below draws at half size.
Vector2 screenScale = new Vector2((float)Screen.width / screenWidth, (float)Screen.height / screenHeight);
GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(screenScale.x, screenScale.y, 1.0f));
}
	
	void OnGUI()	
	{
		AutoResize(ScreenW,ScreenH);
		
		if(debugEnabled == false) 
		return;
		
// GUI.Window returns the dragged rect, and storing it keeps the new position for the next frame.
DebugWindowRect=GUI.Window(0, DebugWindowRect, DoDebugWindow, "Debug / Testing");
		
	}

	void DoDebugWindow(int windowID)
	{
	GUI.skin.label.fontSize = 60;
	GUI.skin.button.fontSize = 60;

	Rect Temp = new Rect();

	float invisibleObst=50;
// Only the top 40 units act as the drag handle, which leaves the controls below usable.
GUI.DragWindow(new Rect(0,0, ScreenW - 40,40));
		
// Rows advance in invisibleObst steps of 50, so this label sits at y 120 and its slider at x 130,
// y 125.
Rect AmplitudeLabelPos = new Rect(10,20,ScreenW-20,200);
		AmplitudeLabelPos.y+=invisibleObst;
		AmplitudeLabelPos.y+=invisibleObst;
GUI.Label(AmplitudeLabelPos, "Amplitude: "+GunSight.Amplitude);
Rect AmplitudeSliderPos = AmplitudeLabelPos;
AmplitudeSliderPos.width=300;
AmplitudeSliderPos.x+=120;
AmplitudeSliderPos.y+=5;
AmplitudeSliderPos.height=75;
// The float from the slider is truncated to int, within the range 0 to 2000.
GunSight.Amplitude = (int)GUI.HorizontalSlider(AmplitudeSliderPos ,GunSight.Amplitude, 0, 2000);

AmplitudeLabelPos.y+=invisibleObst;
AmplitudeSliderPos.y+=invisibleObst;
		
		AmplitudeLabelPos.y+=invisibleObst*1;
Temp = AmplitudeLabelPos;
		Temp.width=550;
		Temp.height=100;
if(GUI.Button(Temp, "Initialize Sight"))
		{
			GunSight.InitSight();
		}
		
		Temp.y+=50;
		Temp.x+=210;
		
		
		AmplitudeLabelPos.y+=invisibleObst*3;
		AmplitudeSliderPos.y+=invisibleObst*4;

		AmplitudeLabelPos.y+=invisibleObst*1;
			// After the further steps, this label sits at y 420 and its slider at y 425; the tick
			// rate runs from 10 to 100.
			GUI.Label(AmplitudeLabelPos, "Sight frequency:"+Sight.instance.timerTickPerSec+"");
		AmplitudeSliderPos.y+=invisibleObst*1;
		Sight.instance.timerTickPerSec = GUI.HorizontalSlider(AmplitudeSliderPos,Sight.instance.timerTickPerSec, 10, 100);

		// Each weapon button saves selectedGun (1 here, 2 for shotgun, 0 for rifle) and refreshes
		// the sight. In pronePositionLevel it sets the prone component on the main camera; in any
		// other scene it sets standPositionLevel.
		if(GUI.Button(new Rect(ScreenW/2-350,50,500,70), "machinegun"))
		{
			PlayerPrefs.SetInt("selectedGun", 1);
			GameObject findTahtain = GameObject.Find("etuTahtain");
			findTahtain.GetComponent<GunSelecter>().updateGunSight();
			if(Application.loadedLevelName == "pronePositionLevel")
			{
				Camera.main.GetComponent<pronePositionLevel>().reloadTime = 0;
				Camera.main.GetComponent<pronePositionLevel>().shootingType = GunType.Machinegun;
			}
			else
			{
				Camera.main.GetComponent<standPositionLevel>().reloadTime = 0;
				Camera.main.GetComponent<standPositionLevel>().shootingType = GunType.Machinegun;
			}
		}

		if(GUI.Button(new Rect(ScreenW-700,50,500,70), "remove coins"))
		{
			PlayerPrefs.SetInt("goldCoins", 0);
		}

		
		if(GUI.Button(new Rect(ScreenW-700,150,500,70), "add 10k coins"))
		{
			// This adds to the stored value, so repeated presses accumulate.
			PlayerPrefs.SetInt("goldCoins", PlayerPrefs.GetInt("goldCoins")+10000);
		}

		if(GUI.Button(new Rect(ScreenW/2-350,150,500,70), "shotgun"))
		{
			PlayerPrefs.SetInt("selectedGun", 2);
			GameObject findTahtain = GameObject.Find("etuTahtain");
			findTahtain.GetComponent<GunSelecter>().updateGunSight();
			if(Application.loadedLevelName == "pronePositionLevel")
			{
				Camera.main.GetComponent<pronePositionLevel>().reloadTime = 1.5f;
				Camera.main.GetComponent<pronePositionLevel>().shootingType = GunType.Shotgun;
			}
			else
			{
				Camera.main.GetComponent<standPositionLevel>().reloadTime = 1.5f;
				Camera.main.GetComponent<standPositionLevel>().shootingType = GunType.Shotgun;
			}
		}

		if(GUI.Button(new Rect(ScreenW/2-350,250,500,70), "rifle"))
		{
			PlayerPrefs.SetInt("selectedGun", 0);
			GameObject findTahtain = GameObject.Find("etuTahtain");
			findTahtain.GetComponent<GunSelecter>().updateGunSight();
			if(Application.loadedLevelName == "pronePositionLevel")
			{
				Camera.main.GetComponent<pronePositionLevel>().reloadTime = 1.5f;
				Camera.main.GetComponent<pronePositionLevel>().shootingType = GunType.Machinegun;
			}
			else
			{
				Camera.main.GetComponent<standPositionLevel>().reloadTime = 1.5f;
				Camera.main.GetComponent<standPositionLevel>().shootingType = GunType.Machinegun;
			}
		}

	}
}
