// Plain stand-ins for the game's plug-ins, which are not here: the AdMob ad plug-in (AdmobAd,
// AdmobAdAgent), Google Play Games sign-in and leaderboards (GoogleGPGS), the Twitter and Facebook
// sharing plug-ins (TwitterSNS, FacebookSNS, FacebookSNSListener) and the Control Freak touch input
// (CFInput). No service is reached: each logs what it is asked and keeps it for a test to read.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>There is no ad network here: every load fails, so a show has nothing to show.</summary>
public class AdmobAd
{
	internal static AdmobAd instance;
	public static AdmobAd Instance() { return instance ??= new AdmobAd(); }
	public string unitId;
	public bool testMode = true;
	public int loads, shows;

	public void Init(string adUnitId) { unitId = adUnitId; Debug.Log("AdMob: init " + adUnitId); }
	public void SetTestMode(bool on) { testMode = on; }

	public void LoadInterstitialAd(bool showOnLoad = false)
	{
		loads++;
		Debug.Log("AdMob: interstitial requested");
		AdmobAdAgent.OnFailedToReceiveAdInterstitial?.Invoke("no ad network");
	}

	public void ShowInterstitialAd() { shows++; Debug.Log("AdMob: no interstitial loaded, nothing shown"); }
}

/// <summary>The ad plug-in's events, raised as the ad network would.</summary>
public static class AdmobAdAgent
{
	public static Action OnReceiveAd, OnPresentScreen, OnDismissScreen, OnLeaveApplication, OnReceiveAdInterstitial,
		OnPresentScreenInterstitial, OnDismissScreenInterstitial, OnLeaveApplicationInterstitial, OnAdShown, OnAdHidden;
	public static Action<string> OnFailedToReceiveAd, OnFailedToReceiveAdInterstitial;

	/// <summary>The first call keeps its object across level loads; any later one destroys its object.</summary>
	public static void RetainGameObject(ref bool found, GameObject gameObject, GameObject[] others)
	{
		if (found) UnityEngine.Object.Destroy(gameObject);
		else UnityEngine.Object.DontDestroyOnLoad(gameObject);
		found = true;
	}
}

public class GoogleGPGS
{
	internal static GoogleGPGS instance;
	public static GoogleGPGS Instance() { return instance ??= new GoogleGPGS(); }
	public bool signedIn;
	public string shownLeaderboard;
	/// <summary>The best score submitted to each leaderboard.</summary>
	public Dictionary<string, long> scores = new Dictionary<string, long>();

	public void Login() { signedIn = true; Debug.Log("GPGS: signed in"); }

	public void SubmitScore(string leaderboardId, long score)
	{
		scores[leaderboardId] = Math.Max(score, scores.GetValueOrDefault(leaderboardId, long.MinValue));
		Debug.Log("GPGS: score " + score + " submitted to " + leaderboardId);
	}

	public void ShowLeaderboard(string leaderboardId)
	{
		shownLeaderboard = leaderboardId;
		Debug.Log("GPGS: leaderboard " + leaderboardId + ": " + string.Join(", ", scores.Where(s => s.Key == leaderboardId).Select(s => s.Value)));
	}
}

public class TwitterSNS
{
	internal static TwitterSNS instance;
	public static TwitterSNS Instance() { return instance ??= new TwitterSNS(); }
	/// <summary>What would have been sent, one entry a call.</summary>
	public List<string> sent = new List<string>();
	public byte[] image;

	void Send(string what) { sent.Add(what); Debug.Log("Twitter: " + what); }
	public void Login() { Send("login"); }
	public void Logout() { Send("logout"); }
	public void PostMessage(string text, string link = null) { Send("message: " + text + (link == null ? "" : " " + link)); }
	public void PostScreenShot(string text) { Send("screenshot: " + text); }
	public void PostImage(byte[] bytes, string text) { image = bytes; Send("image of " + bytes.Length + " bytes: " + text); }
	public void FollowUser(string user) { Send("follow: " + user); }
}

public class FacebookSNS
{
	internal static FacebookSNS instance;
	public static FacebookSNS Instance() { return instance ??= new FacebookSNS(); }
	public List<string> sent = new List<string>();
	public void PostMessage(string text, string link) { sent.Add(text + " " + link); Debug.Log("Facebook: " + text + " " + link); }
}

/// <summary>The Facebook plug-in's listener type; nothing here raises its events.</summary>
public class FacebookSNSListener : MonoBehaviour { }

public static class CFInput
{
	public static bool GetButtonDown(string button) { return Input.GetButtonDown(button); }
}
