using UnityEngine;

public class SettingsMenu : MonoBehaviour
{
		public Transform MoneyPurchases;

		public TextMesh MachinegunPrice;
		public TextMesh ShotgunPrice;

		public Transform PopUpInfo;

		public bool showPopup;
		float popupTimer;
	
	// Use this for initialization
	void Start ()
	{

	}

		public void AutoResize (int screenWidth, int screenHeight)
		{
				Vector2 resizeRatio = new Vector2 ((float)Screen.width / (float)screenWidth, (float)Screen.height / (float)screenHeight);
				GUI.matrix = Matrix4x4.TRS (Vector3.zero, Quaternion.identity, new Vector3 (resizeRatio.x, resizeRatio.y, 1));
		}
	
		// Update is called once per frame
		void Update ()
		{
				HandleGuiTouch ();

				if (showPopup) {	
						PopUpInfo.position = Vector3.MoveTowards (PopUpInfo.position, new Vector3 (PopUpInfo.position.x, -1, -2), 15 * Time.deltaTime); //up
						if (PopUpInfo.position.y == -1) {
								popupTimer = Time.time;
								showPopup = false;
						}
				} else {
						//play popup until 2 seconds of keypress
						if (popupTimer + 2 < Time.time) {
					
								PopUpInfo.position = Vector3.MoveTowards (PopUpInfo.position, new Vector3 (PopUpInfo.position.x, -6, -2), 7 * Time.deltaTime); //down
						}
				}
		}


		void HandleGuiTouch ()
		{		
		}

		void OnGUI ()
		{
				AutoResize (1920, 1080);
		}
}
