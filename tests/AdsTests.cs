/*
 * Checks which ad network each ad slot reaches, call after call, on a Japanese device and
 * elsewhere, and how the no-ads purchase stops every ad; the evidence is the lines that the stub
 * networks print.
 */
using NendUnityPlugin.AD;
using NendUnityPlugin.Common;
using UnityEngine;
using Xunit;

public class AdsTests {

	// Each line is sent once more and must reach the next network, in MainManager's order.
	static void Rotates(string[] lines, params string[] networks){
		// Menu.Do runs every line and then returns only what was printed since the last read, so
		// each network is looked for in one pass's output alone.
		foreach (string network in networks){
			Assert.Contains(network, Menu.Do(lines));
		}
	}

	[Fact]
	public void TheBannerRotatesOnAJapaneseDeviceAndIsAdMobElsewhere(){
		Menu.Start(SystemLanguage.Japanese);
		Assert.Contains("Nend: show NendAdBanner", Menu.Output());
		// After i-mobile, AMoAd and AdMob, the turn comes back to Nend, the network shown at
		// start.
		Rotates(new[] { "HideBanner", "ShowBanner" }, "i-mobile: show YOUR_IMOBILE_ANDROID_BANNER_ID", "AMoAd: show", "AdMob: show banner", "Nend: show NendAdBanner");

		Menu.Start();
		Assert.Contains("AdMob: show banner", Menu.Output());
		Rotates(new[] { "HideBanner", "ShowBanner" }, "AdMob: show banner", "AdMob: show banner");
	}

	[Fact]
	public void TheRectangleAdRotatesOnAJapaneseDeviceAndIsAdMobElsewhere(){
		Menu.Start(SystemLanguage.Japanese);
		// Five passes over four networks: the fifth comes back round to i-mobile.
		Rotates(new[] { "ShowRectangleAd", "HideRectAd" }, "i-mobile: show YOUR_IMOBILE_ANDROID_RECT_AD_ID", "AdMob: show rectangle ad", "Five: show", "Nend: show NendRectAd", "i-mobile: show YOUR_IMOBILE_ANDROID_RECT_AD_ID");

		Menu.Start();
		Rotates(new[] { "ShowRectangleAd", "HideRectAd" }, "AdMob: show rectangle ad", "AdMob: show rectangle ad");
	}

	[Fact]
	public void TheFullScreenAdRotatesByRegion(){
		Menu.Start(SystemLanguage.Japanese);
		Rotates(new[] { "ShowFullAd" }, "i-mobile: show YOUR_IMOBILE_ANDROID_FULL_AD_ID", "Nend: show interstitial", "AdMob: load and show interstitial", "i-mobile: show");

		Menu.Start();
		// Outside Japan, three networks take turns: AdMob, AppLovin, Chartboost, and then AdMob
		// again.
		Rotates(new[] { "ShowFullAd" }, "AdMob: load and show interstitial", "AppLovin: show interstitial", "Chartboost: show interstitial", "AdMob: load and show interstitial");
	}

	[Fact]
	public void TheNendInterstitialIsShownOnlyWhenItLoaded(){
		MainManager manager = Menu.Start(SystemLanguage.Japanese);
		// The first full ad goes to i-mobile, so the second reaches Nend; its stub fires AdLoaded
		// with SUCCESS inside Load, so the load and the show print in the same call.
		Menu.Do("ShowFullAd");
		string said = Menu.Do("ShowFullAd");
		Assert.Contains("Nend: load interstitial", said);
		Assert.Contains("Nend: show interstitial", said);

		// When the handler is called by hand with a failed status, it must print FAILURE and show
		// nothing.
		manager.OnFinishLoadInterstitialAd(NendAdInterstitial.Instance, new NendAdInterstitialLoadEventArgs { StatusCode = NendAdInterstitialStatusCode.FAILED_AD_DOWNLOAD });
		said = Menu.Output();
		Assert.Contains("FAILURE", said);
		Assert.DoesNotContain("Nend: show", said);
	}

	[Fact]
	public void TheNoAdsPurchaseFailsUnlessTheStoreSaysPaidAndThenTheAdsStop(){
		MainManager manager = Menu.Start();
		Assert.Contains("Billing init Success", Menu.Output());

		// The billing stub fails every purchase by default, so nothing is stored and the ads go
		// on.
		Assert.Contains("purchase Failed", Menu.Do("BuyNoAds"));
		Assert.False(PlayerPrefs.HasKey("PREMIUM"));
		Assert.True(Menu.Shown("btn_noads"));
		Assert.Contains("AdMob: load and show interstitial", Menu.Do("ShowFullAd"));

		// SA_Singleton hands back the UM_InAppPurchaseManager already in the scene, if there is
		// one, so the switch reaches that one.
		SA_Singleton<UM_InAppPurchaseManager>.instance.SetPurchasesSucceed(true);
		string said = Menu.Do("BuyNoAds");
		Assert.Contains("AdMob: destroy banner", said);
		Assert.Equal(1, PlayerPrefs.GetInt("PREMIUM", 0));
		Assert.True(manager.bPremium);
		Assert.False(Menu.Shown("btn_noads"));
		Assert.False(Menu.Shown("btn_restore"));

		// Keeping the prefs carries PREMIUM into a new run. The asserts then require no billing
		// connect and no ad, since every stub network prints ': show' or ': load'.
		Menu.Start(SystemLanguage.Japanese, true);
		said = Menu.Output() + Menu.Do("ShowBanner", "ShowRectangleAd", "ShowFullAd");
		Assert.DoesNotContain("Billing", said);
		Assert.DoesNotContain(": show", said);
		Assert.DoesNotContain(": load", said);
		Assert.False(Menu.Shown("btn_noads"));
	}
}
