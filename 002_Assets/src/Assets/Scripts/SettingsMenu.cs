/*
 * Settings screen logic. Update slides an info popup up and then back down after two seconds. The
 * other methods open the name-change object, close the listed popups, and email the personal
 * results stored in prefs over SMTP. OnGUI scales immediate-mode GUI from a 1920x1080 layout.
 */
using UnityEngine;
using System;
using System.Net;
using System.Net.Mail;

public class SettingsMenu : MonoBehaviour
{
		public Transform MoneyPurchases;

		public TextMesh MachinegunPrice;
		public TextMesh ShotgunPrice;

		public Transform PopUpInfo;

		public Transform nameChange;
		public Transform[] PopUps;

		public bool showPopup;
		/// <summary>
		/// Time when the popup reached its top position. At 0 it lets the popup slide down as soon
		/// as two seconds have passed since startup.
		/// </summary>
		float popupTimer;
	
	// Use this for initialization
	void Start ()
	{

	}

		public void AutoResize (int screenWidth, int screenHeight)
		{
				// For example, a 960x540 screen gives a ratio of 0.5 on both axes, so GUI drawn
				// for 1920x1080 fills it.
				Vector2 resizeRatio = new Vector2 ((float)Screen.width / screenWidth, (float)Screen.height / screenHeight);
				GUI.matrix = Matrix4x4.TRS (Vector3.zero, Quaternion.identity, new Vector3 (resizeRatio.x, resizeRatio.y, 1));
		}
	
		// Update is called once per frame
		void Update ()
		{
				HandleGuiTouch ();

				if (showPopup) {	
						// MoveTowards lands exactly on its target, so the equality test below does
						// become true once y is -1.
						PopUpInfo.position = Vector3.MoveTowards (PopUpInfo.position, new Vector3 (PopUpInfo.position.x, -1, -2), 15 * Time.deltaTime); //up
						if (PopUpInfo.position.y == -1) {
								popupTimer = Time.time;
								showPopup = false;
						}
				} else {
						//play popup until 2 seconds of keypress
						if (popupTimer + 2 < Time.time) {
					
								// The popup moves down to y -6 at 7 units per second, slower than
								// the 15 units per second used on the way up.
								PopUpInfo.position = Vector3.MoveTowards (PopUpInfo.position, new Vector3 (PopUpInfo.position.x, -6, -2), 7 * Time.deltaTime); //down
						}
				}
		}


		void HandleGuiTouch ()
		{		
		}

		void ChangeName ()
		{
				nameChange.gameObject.SetActive (true);
		}

		void ClosePopUps ()
		{
				foreach (Transform popUp in PopUps) {
						popUp.gameObject.SetActive (false);
				}
		}

		//mails the personal results from the server account to the receiver
		void SendEmail ()
		{
				string receiver = PlayerPrefs.GetString ("email");
				string server = PlayerPrefs.GetString ("mainEmail");
				// If either address is missing, nothing is sent.
				if (receiver == string.Empty || server == string.Empty) {
						return;
				}

				string body = string.Empty;
				// Entries are separated by ';' and their fields by ':'. Each entry needs at least
				// five fields, and the second field is passed through Counter.TimeConverter. An
				// empty pref splits into one empty entry, and the resultsEntries[0] test then
				// skips the loop.
				string[] resultsEntries = PlayerPrefs.GetString ("personalResults").Split (';');
				for (int i = 0; i < resultsEntries.Length && resultsEntries [0] != string.Empty; i++) {
						string[] results = resultsEntries [i].Split (':');
						body += Locale.GetStringByKey ("LEVEL") + " " + (i + 1) + "\t" + results [0] + "\t" + Counter.TimeConverter (results [1]) + "\t" + results [2] + "\t" + results [3] + "\t" + results [4] + "\n";
				}

				// The password pref is stored as Base64 of UTF-8 text.
				string password = System.Text.Encoding.UTF8.GetString (Convert.FromBase64String (PlayerPrefs.GetString ("mainEmailPW")));
				// Without an smtpHost pref, the host is "smtp." plus the part of the sender
				// address after '@'. The port defaults to 587 and SSL to on.
				string host = PlayerPrefs.GetString ("smtpHost", "smtp." + server.Substring (server.IndexOf ('@') + 1));
				try {
						using (SmtpClient client = new SmtpClient (host, PlayerPrefs.GetInt ("smtpPort", 587)))
						using (MailMessage message = new MailMessage (server, receiver, PlayerPrefs.GetString ("Username") + " " + Locale.GetStringByKey ("RESULTS"), body)) {
								client.EnableSsl = PlayerPrefs.GetInt ("smtpSsl", 1) == 1;
								client.Credentials = new NetworkCredential (server, password);
								client.Send (message);
						}
				} catch (Exception e) {
						Debug.LogWarning ("Sending results failed: " + e.Message);
				}
		}

		void OnGUI ()
		{
				AutoResize (1920, 1080);
		}
}
