// Stand-in for the Chartboost ad network's Unity SDK (ChartboostSDK): no network is contacted;
// each ad shown or loaded prints a line, and an interstitial is ready once it is cached.
using System.Collections.Generic;
using UnityEngine;

namespace ChartboostSDK {

	public class CBLocation {
		public static readonly CBLocation Default = new CBLocation("Default");

		string name;

		CBLocation(string name){ this.name = name; }

		public override string ToString(){ return name; }
	}

	public static class Chartboost {

		static HashSet<CBLocation> cached = new HashSet<CBLocation>();

		public static void cacheInterstitial(CBLocation location){
			Debug.Log("Chartboost: load interstitial " + location);
			cached.Add(location);
		}

		public static bool hasInterstitial(CBLocation location){ return cached.Contains(location); }

		public static void showInterstitial(CBLocation location){ Debug.Log("Chartboost: show interstitial " + location); }
	}
}
