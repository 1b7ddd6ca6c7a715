// Stand-in for Ultimate Mobile's singletons and its ad manager (UM_AdManager, AdMob here): no network
// is contacted; each ad shown or hidden prints a line, and each banner gets a new id.
using UnityEngine;

public class SA_Singleton<T> where T : MonoBehaviour, new() {
	public static T instance {
		get {
			T found = Object.FindObjectOfType(typeof(T)) as T;
			return found ? found : new GameObject(typeof(T).Name).AddComponent<T>();
		}
	}
}

public class UM_AdManager : MonoBehaviour {

	public bool IsInited;

	int lastBannerId;

	public void Init(){ IsInited = true; }

	int Create(string ad, TextAnchor anchor){
		lastBannerId++;
		Debug.Log("AdMob: show " + ad + " " + lastBannerId + " at " + anchor);
		return lastBannerId;
	}

	public int CreateAdBanner(TextAnchor anchor){ return Create("banner", anchor); }
	public int CreateRectAd(TextAnchor anchor){ return Create("rectangle ad", anchor); }

	public void DestroyBanner(int id){ Debug.Log("AdMob: destroy banner " + id); }

	public void StartInterstitialAd(){ Debug.Log("AdMob: load and show interstitial"); }
}
