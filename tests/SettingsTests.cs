/*
 * Tests the settings popups end to end by typing into their IMGUI fields. Settings builds a scene
 * holding three popups under one SettingsMenu: the result receiver, the sending account with its
 * password, and the list size. Each popup's field is placed at a fixed GUI position so that TypeAt
 * can click into it. The mail test points the game's SMTP settings at a local netDumbster server
 * and counts what arrives. A send is triggered when the receiver changes, and not when no receiver
 * is stored. The other tests cover a failing send, the list size range, and the animated info
 * screen.
 */
using System.Linq;
using netDumbster.smtp;
using UnityEngine;
using Xunit;

public class SettingsTests : GameTest
{
	emailQuestion question;
	mainEmailChange change;
	listSizeChanger sizes;

	// Clicks the text field whose GUI rect starts at (x, y) and types into it.
	static void TypeAt (float x, float y, string text)
	{
		// The click lands 10 units inside the field's corner so that it hits the field rather than
		// its edge.
		Gui (x + 10, y + 10);
		Engine.Type (text);
		Engine.Frame ();
	}

	void Settings ()
	{
		// Sets the loaded scene name before the objects are built.
		Load ("Settings");
		Engine.Load (() => {
			GameObject camera = Scenes.MainCamera ();
			camera.AddComponent<LocaleManager> ();
			SettingsMenu menu = camera.AddComponent<SettingsMenu> ();
			menu.PopUpInfo = Go ("PopUp").transform;
			question = Go ("emailQuestion").AddComponent<emailQuestion> ();
			question.skin = new GUISkin ();
			// These coordinates are where TypeAt must click: 100,100 is the receiver field,
			// 100,300 the account address and 100,500 its password.
			question.targetWorldCoordinates = new Vector2 (100, 100);
			question.emailInvalidNotifier = Text ("EmailNotifier");
			question.sendIcon = Go ("SendIcon").transform;
			question.sendText = Go ("SendText").transform;
			change = Go ("mainEmailChange").AddComponent<mainEmailChange> ();
			change.skin = new GUISkin ();
			change.targetWorldCoordinates = new Vector2 (100, 300);
			change.targetWorldCoordinatesPW = new Vector2 (100, 500);
			change.ErrorText = Go ("MainEmailError").transform;
			change.ServerText = Text ("ServerText").transform;
			change.ServerText.gameObject.AddComponent<showServerEmail> ();
			question.ReceiverText = Text ("ReceiverText").transform;
			question.ReceiverText.gameObject.AddComponent<showReceiverEmail> ();
			sizes = Go ("listSizeChanger").AddComponent<listSizeChanger> ();
			sizes.skin = new GUISkin ();
			sizes.targetWorldCoordinates = new Vector2 (-3, -3);
			sizes.ErrorText = Go ("SizeError").transform;
			sizes.ErrorText2 = Go ("SizeError2").transform;
			// The menu shows and hides these three objects as its popups.
			menu.PopUps = new[] { question.transform, change.transform, sizes.transform };
		});
		Engine.Frame ();
	}

	[Fact]
	public void ResultsAreMailedFromTheServerAccountToTheReceiver ()
	{
		// A local SMTP server on a random loopback port catches every mail the game sends, so
		// nothing leaves the machine.
		using (SimpleSmtpServer server = Configuration.Configure ().WithAddress (System.Net.IPAddress.Loopback).WithRandomPort ().Build ())
		{
			// Two stored results, written as name, seconds, two counts and a date separated by
			// colons, with entries separated by semicolons.
			PlayerPrefs.SetString ("personalResults", "Ann:24.2108:3:1:1/2/2026;Ann:81.5:12:4:2/2/2026");
			PlayerPrefs.SetString ("smtpHost", "127.0.0.1");
			PlayerPrefs.SetInt ("smtpPort", server.Configuration.Port);
			// SSL is switched off because the test server speaks plain SMTP.
			PlayerPrefs.SetInt ("smtpSsl", 0);
			Settings ();
			Assert.Equal ("Not defined", GameObject.Find ("ReceiverText").GetComponent<TextMesh> ().text);

			TypeAt (100, 300, "range@example.com");
			TypeAt (100, 500, "salainen");
			change.SubmitNewEmail ();
			Engine.Run (0.2f);
			// The password is not stored as typed, but in the encoded form asserted here.
			Assert.Equal ("c2FsYWluZW4=", PlayerPrefs.GetString ("mainEmailPW"));
			Assert.Equal ("range@example.com", GameObject.Find ("ServerText").GetComponent<TextMesh> ().text);
			Assert.False (change.gameObject.activeSelf);

			question.gameObject.SetActive (true);
			Engine.Frame ();
			// Without a dot in the domain, the address is refused, the receiver label keeps
			// showing Not defined and no mail goes out.
			TypeAt (100, 100, "coach@example");
			question.SubmitEmail ();
			Assert.Equal ("Email is not valid.", question.emailInvalidNotifier.text);
			Engine.Run (0.2f);
			Assert.Equal ("Not defined", GameObject.Find ("ReceiverText").GetComponent<TextMesh> ().text);
			TypeAt (100, 100, ".com");
			question.SubmitEmail ();
			Engine.Run (0.2f);
			Assert.False (question.gameObject.activeSelf);
			Assert.Equal ("coach@example.com", GameObject.Find ("ReceiverText").GetComponent<TextMesh> ().text);
			// Accepting a receiver sends the results at once, so exactly one mail has arrived.
			Assert.Equal (1, server.ReceivedEmailCount);
			var mail = server.ReceivedEmail [0];
			Assert.Equal ("range@example.com", mail.FromAddress.Address);
			Assert.Equal ("coach@example.com", mail.ToAddresses.Single ().Address);
			Assert.Contains ("Level 1\tAnn\t0:24.21\t3\t1\t1/2/2026", mail.MessageParts [0].BodyData);
			// Each result line is tab-separated, with the time formatted like the clock: 81.5 s
			// becomes 1:21.50.
			Assert.Contains ("Level 2\tAnn\t1:21.50\t12\t4\t2/2/2026", mail.MessageParts [0].BodyData);

			question.gameObject.SetActive (true);
			Engine.Frame ();
			// One backspace per stored character clears the field before the new address is typed.
			TypeAt (100, 100, new string ('\b', question.stringToEdit.Length) + "lead@example.com");
			question.SubmitEmail ();
			Engine.Run (0.2f);
			// Changing the receiver sends the results again, so the count rises to two.
			Assert.Equal (2, server.ReceivedEmailCount);
			Assert.Equal ("lead@example.com", GameObject.Find ("ReceiverText").GetComponent<TextMesh> ().text);
			Assert.Contains (server.ReceivedEmail, sent => sent.ToAddresses.Single ().Address == "lead@example.com");

			// With no receiver stored, SendEmail sends nothing and the count stays at two.
			PlayerPrefs.SetString ("email", string.Empty);
			Camera.main.GetComponent<SettingsMenu> ().Invoke ("SendEmail", 0);
			Engine.Frame ();
			Assert.Equal (2, server.ReceivedEmailCount);
		}
	}

	[Fact]
	public void AFailedSendIsLoggedAndTheGameGoesOn ()
	{
		PlayerPrefs.SetString ("email", "coach@example.com");
		PlayerPrefs.SetString ("mainEmail", "range@example.com");
		PlayerPrefs.SetString ("mainEmailPW", string.Empty);
		PlayerPrefs.SetString ("smtpHost", "127.0.0.1");
		// Nothing listens on port 1 of the loopback address, so the connection fails; the test
		// only requires the game to keep running with the receiver popup active.
		PlayerPrefs.SetInt ("smtpPort", 1);
		Settings ();
		Camera.main.GetComponent<SettingsMenu> ().Invoke ("SendEmail", 0);
		Engine.Run (0.5f);
		Assert.True (question.gameObject.activeSelf);
	}

	[Fact]
	public void ListSizeIsStoredFromTenToFiftyElseItsErrorShows ()
	{
		PlayerPrefs.SetInt ("listSize", 40);
		Settings ();
		Assert.Equal ("40", sizes.stringToEdit);
		// Two backspaces clear 40 and leave 5, which is below 10 and raises the first error.
		Scenes.Type (sizes.targetWorldCoordinates, "\b\b5");
		sizes.SubmitSize ();
		Assert.True (sizes.ErrorText.gameObject.activeSelf);
		// Typing x gives 5x, which is not a number and raises the second error.
		Scenes.Type (sizes.targetWorldCoordinates, "x");
		sizes.SubmitSize ();
		Assert.True (sizes.ErrorText2.gameObject.activeSelf);
		// Replacing the x gives 50, the top of the accepted range; it is stored and the popup
		// closes.
		Scenes.Type (sizes.targetWorldCoordinates, "\b0");
		sizes.SubmitSize ();
		Engine.Run (0.2f);
		Assert.Equal (50, PlayerPrefs.GetInt ("listSize"));
		Assert.False (sizes.gameObject.activeSelf);
	}

	[Fact]
	public void InfoScreenLoopsTheTargetsMovesTheCameraAndGoesBack ()
	{
		infoMenu2 info = null;
		Engine.Load (() => {
			info = Scenes.MainCamera ().AddComponent<infoMenu2> ();
			info.targets = Enumerable.Range (1, 5).Select (i => Animated ("Target" + i).gameObject).ToArray ();
		});
		// Five targets animate in turn: after 1.5 s the second is playing and the first has
		// stopped at speed 0.
		Engine.Run (1.5f);
		Assert.True (Playing (info.targets [1].transform, "pysty"));
		Assert.Equal (0, info.targets [0].GetComponent<Animator> ().speed);
		Engine.Run (4);
		// Later the fifth runs at speed -1, backwards, and after that the first starts forward
		// again at speed 1, closing the loop.
		Assert.Equal (-1, info.targets [4].GetComponent<Animator> ().speed);
		Engine.Run (2);
		Assert.Equal (1, info.targets [0].GetComponent<Animator> ().speed);

		// Each camera move takes about a second, hence the 1.1 s waits before the positions are
		// checked.
		info.moveCamera2 ();
		Engine.Run (1.1f);
		Assert.Equal (83.5f, info.transform.position.x);
		info.moveCamera1 ();
		Engine.Run (1.1f);
		Assert.Equal (new Vector3 (0, 1, -10), info.transform.position);
		// Clicking at this GUI point is the back action that loads the main menu.
		Gui (100, 60);
		Assert.Equal ("mainMenu", Application.loadedLevelName);
	}
}
