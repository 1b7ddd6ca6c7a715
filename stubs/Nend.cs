// Stand-in for the Nend ad network's Unity plugin (NendUnityPlugin): no network is contacted;
// each ad shown, hidden or loaded prints a line, and an interstitial is ready once it is loaded.
using System;
using UnityEngine;

namespace NendUnityPlugin.Common {

	public enum NendAdInterstitialStatusCode {
		SUCCESS,
		INVALID_RESPONSE_TYPE,
		FAILED_AD_DOWNLOAD,
		INTERNAL_SERVER_ERROR
	}

	public static class NendUtils {
		public static NendUnityPlugin.AD.NendAdBanner GetBannerComponent(string name){
			return GameObject.Find(name).GetComponent<NendUnityPlugin.AD.NendAdBanner>();
		}
	}
}

namespace NendUnityPlugin.AD {

	using NendUnityPlugin.Common;

	public class NendAdBanner : MonoBehaviour {
		public void Show(){ Debug.Log("Nend: show " + gameObject.name); }
		public void Hide(){ Debug.Log("Nend: hide " + gameObject.name); }
		public void Destroy(){ Debug.Log("Nend: destroy " + gameObject.name); }
	}

	public class NendAdInterstitialLoadEventArgs : EventArgs {
		public NendAdInterstitialStatusCode StatusCode;
	}

	public class NendAdInterstitial {

		public static readonly NendAdInterstitial Instance = new NendAdInterstitial();

		public event EventHandler<NendAdInterstitialLoadEventArgs> AdLoaded;

		public void Load(string apiKey, string spotId){
			Debug.Log("Nend: load interstitial " + spotId);
			AdLoaded?.Invoke(this, new NendAdInterstitialLoadEventArgs { StatusCode = NendAdInterstitialStatusCode.SUCCESS });
		}

		public void Show(){ Debug.Log("Nend: show interstitial"); }
	}
}
