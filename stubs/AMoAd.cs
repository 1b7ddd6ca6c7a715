// Stand-in for the AMoAd ad network's Unity plugin: no network is contacted; each ad shown, hidden
// or loaded prints a line, and an interstitial is ready once it is loaded.
using System.Collections.Generic;
using UnityEngine;

public static class AMoAdUnityPlugin {

	public enum BannerSize { Size320x50 }
	public enum InlineAdSize { Size320x50 }
	public enum HorizontalAlign { Align_Left }
	public enum VerticalAlign { Align_Bottom }
	public enum AdjustMode { KeepVisible }
	public enum RotateTransition { NoAnimation }
	public enum ClickTransition { NoAnimation }
	public enum AndroidRotateTransition { OnlyDirectionChangeAndIfComponentSizesAreDifferent }
	public enum AndroidClickTransition { Fullscreen }

	static HashSet<string> loaded = new HashSet<string>();

	public static void Register(string sid, BannerSize size, HorizontalAlign horizontalAlign, VerticalAlign verticalAlign,
	                            AdjustMode adjustMode, RotateTransition rotateTransition, ClickTransition clickTransition,
	                            string imageName, int x, int y, AndroidRotateTransition androidRotateTransition,
	                            AndroidClickTransition androidClickTransition, int timeoutMillis){}

	public static void Show(string sid){ Debug.Log("AMoAd: show " + sid); }
	public static void Hide(string sid){ Debug.Log("AMoAd: hide " + sid); }

	public static void RegisterInterstitialAd(string sid, int timeoutMillis){}

	public static void LoadInterstitialAd(string sid){
		Debug.Log("AMoAd: load interstitial " + sid);
		loaded.Add(sid);
	}

	public static bool IsLoadedInterstitialAd(string sid){ return loaded.Contains(sid); }

	public static void ShowInterstitialAd(string sid){ Debug.Log("AMoAd: show interstitial " + sid); }
}
