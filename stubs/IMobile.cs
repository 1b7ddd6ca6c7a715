// Stand-in for the i-mobile ad network's Unity plugin: no network is contacted; each ad shown,
// hidden or loaded prints a line, and each ad shown in place gets a new id.
using UnityEngine;

public static class IMobileSdkAdsUnityPlugin {

	public enum AdType { AdTypeInterstitial, AdTypeVideoReward }
	public enum AdAlignPosition { AdAlignCenter, AdAlignRight }
	public enum AdValignPosition { AdValignBottom, AdValignMiddle }

	static int lastAdViewId;

	public static void registerFullScreen(string partnerId, string mediaId, string spotId){}
	public static void registerInline(string partnerId, string mediaId, string spotId){}

	public static void start(string spotId){ Debug.Log("i-mobile: load " + spotId); }

	public static void show(string spotId){ Debug.Log("i-mobile: show " + spotId); }

	public static int show(string spotId, AdType type, AdAlignPosition align, AdValignPosition valign, bool sizeAdjust){
		lastAdViewId++;
		Debug.Log("i-mobile: show " + spotId + " as ad " + lastAdViewId);
		return lastAdViewId;
	}

	public static void setVisibility(int adViewId, bool visible){
		Debug.Log("i-mobile: " + (visible ? "show" : "hide") + " ad " + adViewId);
	}
}
