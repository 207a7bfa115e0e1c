/*
 * Exercises the menu, town, ad-listener and sharing scripts by building objects with SceneTest's
 * Make, then driving them with Engine.Frame, simulated key presses and clicks, direct SendMessage
 * calls and the static AdmobAdAgent event delegates. Each test checks what the ad, games-service
 * and sharing singletons recorded, or what the Application and Debug log state show. Tests run one
 * at a time because SceneTest disables parallelization and they all share static engine state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

public class MenuTests : SceneTest
{
	/// <summary>
	/// A leaderboard submission is counted by its log prefix, so one that writes no log line is not
	/// seen here.
	/// </summary>
	static int Submissions() { return Debug.logs.Count(l => l.StartsWith("GPGS: score")); }

	[Fact]
	public void BackButtonRequestsAnAdSignsInAndQuitsOnEscape()
	{
		Make<BackButton>("menu");
		// After one frame the ad must be loaded once and sign-in done, while quitting still waits
		// for Escape.
		Engine.Frame();
		Assert.Equal(1, AdmobAd.Instance().loads);
		Assert.True(GoogleGPGS.Instance().signedIn);
		Assert.False(Application.quitting);
		Input.Press("Escape");
		Engine.Frame();
		Assert.True(Application.quitting);
	}

	[Fact]
	public void ClickOnChangeSceneLoadsTown()
	{
		// OnMouseDown is sent directly, so the level changes with no click input or frame.
		Make<ChangeScene>("play").gameObject.SendMessage("OnMouseDown");
		Assert.Equal("town", Application.loadedLevelName);
	}

	[Fact]
	public void AdLoadingSetsUpAndShowsAnInterstitialBeforeStartLogs()
	{
		Make<AdLoading>("ads");
		var ad = AdmobAd.Instance();
		// The ad is set up and shown as soon as the component is added, before any frame; only the
		// start log needs the first frame.
		Assert.Equal(("YOUR_ADMOB_AD_UNIT_ID", false, 1, 1), (ad.unitId, ad.testMode, ad.loads, ad.shows));
		Assert.DoesNotContain("ADMOB_TOWN_ONSTART", Debug.logs);
		Engine.Frame();
		Assert.Contains("ADMOB_TOWN_ONSTART", Debug.logs);
	}

	/// <summary>
	/// Level 3 is "town" in SceneTest's list, so there both ad events submit the saved 12, giving
	/// two submissions; level 1 gives none.
	/// </summary>
	[Theory]
	[InlineData(3, 2)]
	[InlineData(1, 0)]
	public void ListenerSubmitsTheHighScoreOnLevel3Only(int level, int submissions)
	{
		score.addScore(12);
		score.saveScore();
		Make<AdmobAdListener>("ads");
		Application.loadedLevel = level;
		AdmobAdAgent.OnFailedToReceiveAdInterstitial("no fill");
		AdmobAdAgent.OnDismissScreenInterstitial();
		Assert.Equal(submissions, Submissions());
		Assert.Equal(submissions > 0, GoogleGPGS.Instance().scores.GetValueOrDefault("YOUR_LEADERBOARD_ID") == 12);
	}

	[Fact]
	public void ListenerLogsEachAdEventOnlyWhileDebug()
	{
		var listener = Make<AdmobAdListener>("ads");
		// Every public static field of AdmobAdAgent is invoked as a delegate, with no argument for
		// plain Action fields and one "err" string for the others.
		Action raiseAll = () => typeof(AdmobAdAgent).GetFields().ToList().ForEach(f =>
			((Delegate)f.GetValue(null)).DynamicInvoke(f.FieldType == typeof(Action) ? new object[0] : new object[] { "err" }));
		raiseAll();
		Assert.Equal(12, Debug.logs.Count(l => l.StartsWith("AdmobAdListener - ")));
		listener.debug = false;
		raiseAll();
		// The count stays at 12 because the listener stops logging once debug is off.
		Assert.Equal(12, Debug.logs.Count(l => l.StartsWith("AdmobAdListener - ")));
	}

	[Fact]
	public void OneListenerSurvivesLevelLoadsAndADisabledOneHearsNothing()
	{
		var first = Make<AdmobAdListener>("ads");
		Make<AdmobAdListener>("ads2");
		// The second listener is destroyed on the first frame, so only the first one survives the
		// load of "town".
		Engine.Frame();
		Assert.Null(GameObject.Find("ads2"));
		Application.LoadLevel("town");
		Assert.Same(first.gameObject, GameObject.Find("ads"));
		AdmobAdAgent.OnDismissScreenInterstitial();
		Assert.Equal(1, Submissions());
		first.enabled = false;
		// With the survivor disabled, raising the event again must not add a submission.
		AdmobAdAgent.OnDismissScreenInterstitial?.Invoke();
		Assert.Equal(1, Submissions());
	}

	[Fact]
	public void BackButtonInTownRequestsAnAdAndLoadsStart()
	{
		Make<backButtonTown>("back");
		// Escape is pressed before the first frame, so the ad request and the level load both
		// happen in that frame.
		Input.Press("Escape");
		Engine.Frame();
		Assert.Equal(1, AdmobAd.Instance().loads);
		Assert.Equal("start", Application.loadedLevelName);
	}

	[Fact]
	public void MainBackButtonRequestsAnAdOnStartAndLoadsStartOnEscape()
	{
		Make<backbuttonMain>("back");
		Engine.Frame();
		Assert.Equal(1, AdmobAd.Instance().loads);
		// Start only requests the ad, so no level has been loaded until Escape.
		Assert.Null(Application.loadedLevelName);
		Input.Press("Escape");
		Engine.Frame();
		Assert.Equal("start", Application.loadedLevelName);
	}

	[Fact]
	public void HighScoreScalesItsFontAndShowsTheLeaderboardOnClick()
	{
		var text = Make<GUIText>("highscore");
		text.gameObject.AddComponent<HighScore>();
		Engine.Frame();
		// 800 / 12 is integer division, so the expected size is 66.
		Assert.Equal(800 / 12, text.fontSize);
		text.gameObject.SendMessage("OnMouseDown");
		Assert.Equal("YOUR_LEADERBOARD_ID", GoogleGPGS.Instance().shownLeaderboard);
	}

	[Fact]
	public void FacebookButtonIsSizedAndPostsTheCurrentScore()
	{
		var button = Make<GUITexture>("facebook");
		button.gameObject.AddComponent<facebookShareScore>();
		Engine.Frame();
		Assert.Equal(new Rect(0, 0, 100, 100), button.pixelInset);
		score.addScore(42);
		button.gameObject.SendMessage("OnMouseDown");
		Assert.Equal("I just scored 42 Points playing Goat Destruction Simulator for iOS and Android! How crazy can you perform? "
			+ "https://play.google.com/store/apps/details?id=com.selreza.goatsimulator", FacebookSNS.Instance().sent.Single());
	}

	[Fact]
	public void EachTwitterButtonDoesItsCallAndEscapeQuits()
	{
		// The grid has three columns over 440 pixels, so w is about 146.67; column 2, row 1 is
		// clicked at about (328.3, 85).
		float w = (480 - 40) / 3f;
		Make<TwitterSNSTest>("twitter");
		// Six cells each add one send; (5, 5) lies outside the grid and adds nothing.
		foreach (var (column, row) in new[] { (0, 0), (1, 0), (2, 0), (1, 1), (2, 1), (0, 2), (5, 5) })
		{
			Input.Click(15 + column * (w + 10), 15 + row * 70);
			Engine.Frame();
		}
		var sent = TwitterSNS.Instance().sent;
		Assert.Equal(6, sent.Count);
		// The message id only has to match digits, dots, an exponent or a minus sign, so its value
		// is not fixed.
		Assert.Matches(@"^message: This is a test message\. \(TEST MSGID: [\d.E-]+\)$", sent[0]);
		Assert.Matches(@"^message: Cool unity3d plugins here\. \(TEST MSGID: [\d.E-]+\) http://www\.neatplug\.com$", sent[1]);
		Assert.Equal(new[] { "screenshot: ScreenShot Description", "follow: neatplug", "login", "logout" }, sent.Skip(2));
		Input.Press("Escape");
		Engine.Frame();
		Assert.True(Application.quitting);
	}

	[Fact]
	public void PostImageDownloadsTheImageAndPostsExactlyItsBytes()
	{
		// Port 0 lets the system choose a free port; the default proxy then sends the image
		// download to this listener.
		var server = new TcpListener(IPAddress.Loopback, 0);
		server.Start();
		HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:" + ((IPEndPoint)server.LocalEndpoint).Port);
		var body = new byte[] { 137, 80, 78, 71, 0, 255, 7 };
		string request = null;
		Task.Run(() =>
		{
			using var client = server.AcceptTcpClient();
			var stream = client.GetStream();
			var buffer = new byte[4096];
			request = Encoding.ASCII.GetString(buffer, 0, stream.Read(buffer));
			// Content-Length and Connection: close make the client read exactly the body bytes.
			stream.Write(Encoding.ASCII.GetBytes($"HTTP/1.1 200 OK\r\nContent-Length: {body.Length}\r\nConnection: close\r\n\r\n"));
			stream.Write(body);
		});
		Make<TwitterSNSTest>("twitter");
		Input.Click(15, 85);
		// This polls for up to 500 frames with 10 ms sleeps, about five seconds, until the image
		// arrives.
		for (int i = 0; i < 500 && TwitterSNS.Instance().image == null; i++)
		{
			Engine.Frame();
			Thread.Sleep(10);
		}
		server.Stop();
		Assert.Equal(body, TwitterSNS.Instance().image);
		// Through a proxy the request line carries the absolute URL, so it begins with "GET http".
		Assert.StartsWith("GET http://www.neatplug.com/img/neatplug-app-icon.png ", request);
	}
}
