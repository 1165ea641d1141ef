// Plain stand-ins for outside services that are not rebuilt here: the social SDK (Facebook.Unity.FB),
// in-app billing (UnityEngine.Purchasing.ProductType), ads (AdsManager), sign-in (AppUsers) and
// localisation (Localization). They print what a player would see and let the game's code run.
using System;
using UnityEngine;

namespace Facebook.Unity
{
	public static class FB
	{
		/// <summary>Nothing starts the SDK here.</summary>
		public static bool IsInitialized { get { return false; } }
		public static void LogAppEvent(string name) { }
	}
}

namespace UnityEngine.Purchasing
{
	/// <summary>INAPP items are never sold here.</summary>
	public enum ProductType { Consumable, NonConsumable, Subscription }
}

public class AdsManager : MonoBehaviour
{
	public static AdsManager Instance;
	void Awake() { Instance = this; }
	public void ShowInterstitial() { Console.WriteLine("Ad: interstitial shown"); }

	public void ShowRewardedVideo(Action reward)
	{
		Console.WriteLine("Ad: rewarded video watched to its end");
		reward();
	}
}

public class AppUsers : MonoBehaviour
{
	public static AppUsers Instance;
	void Awake() { Instance = this; }
	public static bool IsRegistered { get { return PlayerPrefs.GetString("AppUser") != ""; } }

	public void LoginFBAndRegisterUser(Action success, Action fail) { Register("facebook", success); }
	public void LoginEmailAndRegisterUser(string email, Action success, Action fail) { Register(email, success); }

	void Register(string user, Action success)
	{
		PlayerPrefs.SetString("AppUser", user);
		Console.WriteLine("Signed up: " + user);
		success();
	}
}

public static class Localization
{
	public static string dictionary, language;
	public static void setDictionary(string path) { dictionary = path; }
	public static void setLanguage(string name) { language = name; }
}
