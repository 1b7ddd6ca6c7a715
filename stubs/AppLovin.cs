// Stand-in for the AppLovin ad network's Unity plugin: no network is contacted; each ad shown or
// loaded prints a line, and an interstitial is ready once it is preloaded.
using UnityEngine;

public static class AppLovin {

	static bool preloaded;

	public static void SetSdkKey(string sdkKey){}
	public static void InitializeSdk(){}

	public static void PreloadInterstitial(){
		Debug.Log("AppLovin: load interstitial");
		preloaded = true;
	}

	public static bool HasPreloadedInterstitial(){ return preloaded; }

	public static void ShowInterstitial(){ Debug.Log("AppLovin: show interstitial"); }
}
