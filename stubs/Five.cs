// Stand-in for the Five ad network's Unity SDK: no network is contacted; each ad shown, hidden or
// loaded prints a line, and an ad is ready once it is loaded.
using System.Collections.Generic;
using UnityEngine;

public enum FiveAdFormat { Fullscreen, W320H180 }

public enum FiveAdState { NotLoaded, Ready }

public class FiveAdConfig {
	public string appId;
	public HashSet<FiveAdFormat> formats;
	public bool isTest;

	public FiveAdConfig(string appId){ this.appId = appId; }
}

public static class FiveAd {
	public static void Initialize(FiveAdConfig config, GameObject listener){}
	public static void EnableLoading(bool enabled){}
	public static void EnableSound(bool enabled){}
}

public class FiveListener {}

public class FiveAdInterstitial {

	protected string slotId;
	FiveAdState state = FiveAdState.NotLoaded;

	public FiveAdInterstitial(string slotId){ this.slotId = slotId; }

	public void SetListener(FiveListener listener){}

	public void LoadAd(){
		Debug.Log("Five: load " + slotId);
		state = FiveAdState.Ready;
	}

	public FiveAdState GetState(){ return state; }

	public bool Show(){
		Debug.Log("Five: show " + slotId);
		return true;
	}
}

public class FiveAdW320H180 : FiveAdInterstitial {

	int width;

	public FiveAdW320H180(string slotId, int width) : base(slotId){ this.width = width; }

	public int GetWidth(){ return width; }
	public int GetHeight(){ return width * 180 / 320; }

	public void Add(int x, int y){ Debug.Log("Five: show " + slotId + " at " + x + "," + y); }
	public void Remove(){ Debug.Log("Five: hide " + slotId); }
}
