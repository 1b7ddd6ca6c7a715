/*
 * Runs the menu and tournament flow of a Unity scene: it reads saved premium, sound and best-score
 * settings, caches scene widgets by name, builds the teams, sets up the ad SDKs and then drives
 * everything from PlayNext. PlayNext steps a state machine from Menu through ChooseTeam, Groups,
 * Round16, Quarter, Semi and Final, using bShowResults to alternate between a results view and a
 * next-matches view. It sets bPlayMatch so that the following press hides the panels and loads the
 * Game scene through ShowMatch. Teams, Groups, Matches, m_MyTeam and m_MyMatch are shared state:
 * SetGroups and SetMatches build 8 groups and fill 48 group matches, each of SetRound16,
 * SetQuarter, SetSemi and SetFinal replaces Matches with the next round, and SetMatchScore and the
 * PlayOtherTeams methods record results. Each ad show or hide method returns early once bPremium
 * is set, and most of them move a state field on to another provider for the next call.
 */
using UnityEngine;
using System.Collections;
using System;
using NendUnityPlugin.AD;
using NendUnityPlugin.Common;
using UnionAssets.FLE;

/// <summary>
/// Most widget fields below are overwritten in InitGUI by GameObject.Find lookups, so inspector
/// values for them are replaced at Start; Instance gives other scripts a shared reference to the
/// one in the scene.
/// </summary>
public class MainManager : MonoBehaviour {

	//--------------------------------
	
	public bool bForJapan = false;
	
	/// <summary>
	/// Holds the Application.systemLanguage name once DoLocalization runs; Init compares it to
	/// "Turkish" to pick the team-name table, and DoLocalization builds sprite names such as
	/// "menu_Turkish" from it.
	/// </summary>
	public string strLang;

	public string strShare;
	public string strScore;
	public string strBestScore;

	public string strGroup;
	public string strRound16;
	public string strQuarter;
	public string strSemi;
	public string strFinal;

	public string strWin;
	public string strLost;

	public string strResult;
	public string strResults;
	
	public string strLastResult;
	public string strNextMatches;

	public GameObject m_Black;
	public GameObject btnPause;
	public GameObject btnPlay;
	public GameObject m_TutorialPopup;

	public AudioClip m_ClickSound;
	public AudioClip m_EndSound;
	
	public AudioSource m_MusicSource;
	public AudioSource m_SoundSource;

    /// <summary>
    /// Running score for the current tournament: SetMatchScore adds to it, GameOver adds the 1000
    /// win bonus, clamps it at 0 and casts it to int when saving it under HIGHSCORE.
    /// </summary>
    public long iScore;
	/// <summary>
	/// Loaded from PlayerPrefs in Init; GameOver writes a new best to PlayerPrefs but leaves this
	/// field at its loaded value until Init runs again.
	/// </summary>
	public long iHighScore;
	
	/// <summary>
	/// Once true, the ad methods return at once and Start registers no billing listeners; it comes
	/// from the PREMIUM pref or from a successful purchase in OnPurchaseFinished.
	/// </summary>
	public bool bPremium;

    public int iShowAd;

	/// <summary>
	/// Handle from UM_AdManager for whichever banner or rectangle ad was created last, because
	/// ShowBanner and ShowRectangleAd both write it; HideBanner and HideRectAd destroy the handle
	/// held here.
	/// </summary>
	public int iBannerID;
	
	/// <summary>
	/// Set by both ShowBanner (the "NendAdBanner" component) and ShowRectangleAd (the "NendRectAd"
	/// component), so it refers to whichever of the two was looked up last.
	/// </summary>
	public NendAdBanner m_NendBanner;

	public FiveAdW320H180 m_FiveBanner;
	
    /// <summary>
    /// Id returned by IMobileSdkAdsUnityPlugin.show, written by both ShowBanner and ShowRectangleAd
    /// and passed to setVisibility when either is hidden.
    /// </summary>
    public int iMobileAd;

	/// <summary>
	/// The order matters: InitGUI runs DoLocalization, which sets strLang and bForJapan, and the
	/// flag sprites have to be read before Init copies them into the teams; only after that do
	/// InitAds and ShowBanner see the final language flag.
	/// </summary>
	void Start(){
		Debug.Log("MainManager Start");

        // A value of 1 marks a completed no-ads purchase; a missing key reads as 0, so a fresh
        // install starts without premium.
        if (PlayerPrefs.GetInt("PREMIUM", 0) == 1){
			Debug.Log("PREMIUM OK");
			bPremium = true;
		}

        // Billing is set up only for non-premium users; both the string-event listeners and the
        // static action are attached before Init so that the connection result is not missed.
        if (!bPremium){
			SA_Singleton<UM_InAppPurchaseManager>.instance.addEventListener("on_purchase_flow_finished", OnPurchaseFinished);
			SA_Singleton<UM_InAppPurchaseManager>.instance.addEventListener("on_billing_connect_finished", OnConnectFinished);

			UM_InAppPurchaseManager.OnBillingConnectFinishedAction += OnBillingConnectFinishedAction;
			SA_Singleton<UM_InAppPurchaseManager>.instance.Init();
        }

		InitGUI();

		// Flag sprite names are read from the scene objects "Team1" to "TeamN", so index i here
		// lines up with index i of the team-name tables used in Init.
		TeamFlags = new string[Constants.TEAM_COUNT];

		for (int i = 0; i < Constants.TEAM_COUNT; i++){
			TeamFlags[i] = GameObject.Find("Team" + (i + 1)).GetComponent<UISprite>().spriteName;
		}

		Init();

		InitAds();

		ShowBanner();
	}
	
	/// <summary>
	/// Resets the whole tournament: match flags, matchday index and score are cleared, the best
	/// score is reloaded, Teams is rebuilt from scratch, and the view returns to the menu.
	/// TeamFlags must already be filled.
	/// </summary>
	public void Init(){
		
		bPlayMatch = false;
		// Starts true so that the first PlayNext call in the Groups state, made after the first
		// match, goes to the results branch.
		bShowResults = true;
		bPlayoff = false;

		iMatchIndex = 0;

		iScore = 0;

		iHighScore = PlayerPrefs.GetInt("HIGHSCORE", 0);

		Debug.Log("Highscore: " + iHighScore);
		
		// A new array of fresh Team objects, so any standings from an earlier run are discarded;
		// SetGroups later shuffles this array in place.
		Teams = new Types.Team[Constants.TEAM_COUNT];

		for (int i = 0; i < Constants.TEAM_COUNT; i++){
			Teams[i] = new Types.Team();
			Teams[i].idx = i;
			// Works only after DoLocalization has set strLang; any language other than Turkish,
			// including Japanese, gets the English names.
			if (strLang == "Turkish") {
				Teams[i].name = Constants.Teams_tr[i];
			} else {
				Teams[i].name = Constants.Teams_en[i];
			}
			// Team i receives flag i, pairing names and flags by their original index before the
			// shuffle in SetGroups breaks the link between array position and idx.
			Teams[i].flag = TeamFlags[i];
		}
		
		// SetView then shows only the Menu panel, because bPlayMatch was cleared above.
		m_GameState = GameState.Menu;

		SetView();
	}
	
	/// <summary>
	/// Caches scene objects by name. GameObject.Find returns only active objects, so the order of
	/// SetActive calls here decides which object each name resolves to.
	/// </summary>
	public void InitGUI(){
		
		//--------------------------------------
		
		AudioListener.volume = 1;


		m_MusicSource = GameObject.Find("MusicSource").GetComponent<AudioSource>();
		
		m_SoundSource = GameObject.Find("MenuScript").GetComponent<AudioSource>();
		
		// Runs after both audio sources are found so that the saved MUSIC and SOUND settings can
		// be applied to their volumes.
		CheckSound();

		// Sent after CheckSound, so both toggles are refreshed once bMusic and bSound hold the
		// saved values.
		GameObject.Find("toggle_on").GetComponent<ToggleButton>().SendMessage("UpdateButton");
		GameObject.Find("toggle_on2").GetComponent<ToggleButton>().SendMessage("UpdateButton");
		
		//--------------------------------------
		
		m_Menu = GameObject.Find("Menu");
		
		m_Teams = GameObject.Find("Teams");
		
		m_Round16 = GameObject.Find("Round16");
		m_Quarter = GameObject.Find("Quarter");
		m_Semi = GameObject.Find("Semi");
		m_Final = GameObject.Find("Final");

		m_Match = GameObject.Find("Match");
		
		// With the four knockout panels inactive, names such as "Match1_Flag1" and "Label -
		// Match1" below can only resolve to objects outside those panels; they are switched back
		// on once the lookups are done.
		m_Round16.SetActive(false);
		m_Quarter.SetActive(false);
		m_Semi.SetActive(false);
		m_Final.SetActive(false);

		m_Endpopup = GameObject.Find("Endpopup");
		lblEndScore = GameObject.Find("Label - End Score").GetComponent<UILabel>();
		// Cleared here so that the end popup does not show a stale value before GameOver sets the
		// real score.
		lblEndScore.text = "0";
		lblBestScore = GameObject.Find("Label - Best Score").GetComponent<UILabel>();
		
		lblEndResult = GameObject.Find("Label - End Result").GetComponent<UILabel>();

		// Same object as the one lblBestScore reads from; it is looked up while still active,
		// because Find cannot reach it once it is hidden.
		m_BestscoreObject = GameObject.Find("Label - Best Score");
		m_BestscoreObject.SetActive(false);
		
		// Hidden until GameOver(true) turns it on for a win.
		m_EndEffectObject = GameObject.Find("fx_effect");
		m_EndEffectObject.SetActive(false);
		
		//--------------------------------------

		m_Groups = GameObject.Find("Groups");

		lblGroup = GameObject.Find("Label - Group").GetComponent<UILabel>();

		lblTeam1 = GameObject.Find("Label - Team1").GetComponent<UILabel>();
		lblTeam2 = GameObject.Find("Label - Team2").GetComponent<UILabel>();
		lblTeam3 = GameObject.Find("Label - Team3").GetComponent<UILabel>();
		lblTeam4 = GameObject.Find("Label - Team4").GetComponent<UILabel>();
		
		sFlag1 = GameObject.Find("Flag1").GetComponent<UISprite>();
		sFlag2 = GameObject.Find("Flag2").GetComponent<UISprite>();
		sFlag3 = GameObject.Find("Flag3").GetComponent<UISprite>();
		sFlag4 = GameObject.Find("Flag4").GetComponent<UISprite>();

		lblPoint = GameObject.Find("Label - Point").GetComponent<UILabel>();
		lblPoint1 = GameObject.Find("Label - Point1").GetComponent<UILabel>();
		lblPoint2 = GameObject.Find("Label - Point2").GetComponent<UILabel>();
		lblPoint3 = GameObject.Find("Label - Point3").GetComponent<UILabel>();
		lblPoint4 = GameObject.Find("Label - Point4").GetComponent<UILabel>();

		lblWin = GameObject.Find("Label - Win").GetComponent<UILabel>();
		lblWin1 = GameObject.Find("Label - Win1").GetComponent<UILabel>();
		lblWin2 = GameObject.Find("Label - Win2").GetComponent<UILabel>();
		lblWin3 = GameObject.Find("Label - Win3").GetComponent<UILabel>();
		lblWin4 = GameObject.Find("Label - Win4").GetComponent<UILabel>();

		lblDraw = GameObject.Find("Label - Draw").GetComponent<UILabel>();
		lblDraw1 = GameObject.Find("Label - Draw1").GetComponent<UILabel>();
		lblDraw2 = GameObject.Find("Label - Draw2").GetComponent<UILabel>();
		lblDraw3 = GameObject.Find("Label - Draw3").GetComponent<UILabel>();
		lblDraw4 = GameObject.Find("Label - Draw4").GetComponent<UILabel>();
		
		lblLose = GameObject.Find("Label - Lose").GetComponent<UILabel>();
		lblLose1 = GameObject.Find("Label - Lose1").GetComponent<UILabel>();
		lblLose2 = GameObject.Find("Label - Lose2").GetComponent<UILabel>();
		lblLose3 = GameObject.Find("Label - Lose3").GetComponent<UILabel>();
		lblLose4 = GameObject.Find("Label - Lose4").GetComponent<UILabel>();

		lblAdv = GameObject.Find("Label - Adv").GetComponent<UILabel>();
		lblAdv1 = GameObject.Find("Label - Adv1").GetComponent<UILabel>();
		lblAdv2 = GameObject.Find("Label - Adv2").GetComponent<UILabel>();
		lblAdv3 = GameObject.Find("Label - Adv3").GetComponent<UILabel>();
		lblAdv4 = GameObject.Find("Label - Adv4").GetComponent<UILabel>();

		lblNext = GameObject.Find("Label - Next").GetComponent<UILabel>();

		sMatch1_Flag1 = GameObject.Find("Match1_Flag1").GetComponent<UISprite>();
		sMatch1_Flag2 = GameObject.Find("Match1_Flag2").GetComponent<UISprite>();
		// The label names contain two spaces after the dash, and Find needs the exact name.
		lblMatch1 = GameObject.Find("Label -  Match1").GetComponent<UILabel>();
		
		sMatch2_Flag1 = GameObject.Find("Match2_Flag1").GetComponent<UISprite>();
		sMatch2_Flag2 = GameObject.Find("Match2_Flag2").GetComponent<UISprite>();
		lblMatch2 = GameObject.Find("Label -  Match2").GetComponent<UILabel>();
		
		// Reactivated so that SetView starts from a known state and the later Show methods can
		// find their widgets by name.
		m_Round16.SetActive(true);
		m_Quarter.SetActive(true);
		m_Semi.SetActive(true);
		m_Final.SetActive(true);
		
		m_Title = GameObject.Find ("title");
        btnStart = GameObject.Find ("btn_start");
        m_Settings = GameObject.Find("Settings");
		btnMore = GameObject.Find ("btn_more");
        btnSettings = GameObject.Find("btn_settings");
		
		btnRestore = GameObject.Find ("btn_restore"); 
		btnNoAds = GameObject.Find ("btn_noads");
		m_RestoreCover = GameObject.Find("restore_cover");
		
		//--------------------------------------------------------
		
		DoLocalization ();
		
		//---------------------------------------------------------
		
		m_Endpopup.SetActive(false);
		m_Settings.SetActive(false);
		
		// The restore button and its cover are hidden in both branches; premium users also lose
		// the no-ads button, since there is nothing left to buy.
		if (bPremium){
			btnNoAds.SetActive(false);
			btnRestore.SetActive(false);
			m_RestoreCover.SetActive(false);
		} else {
			btnRestore.SetActive(false);
			m_RestoreCover.SetActive(false);
		}
	}
	
	/// <summary>
	/// Runs only for non-premium users. bAdInited keeps the provider rotation fields from being
	/// reset on a repeat call, while the SDK setup calls below run on every call.
	/// </summary>
	public void InitAds(){
		
		if (!bPremium){

			// The ad manager is initialised once; later calls see IsInited and skip it.
			if (!SA_Singleton<UM_AdManager>.instance.IsInited){
				SA_Singleton<UM_AdManager>.instance.Init();
			}
			
			// The provider group is chosen by the language flag: non-Japanese systems start every
			// ad kind at ADMOB, and Japanese systems start banners at NEND and the rectangle and
			// full-screen ads at IMOBILE.
			if (!bForJapan){

				if (!bAdInited){
					banner_state = BannerState.ADMOB;
					rect_ad_state = RectAdState.ADMOB;
					full_banner_state = FullBannerState.ADMOB;
				}
				
				// The interstitials are cached and preloaded here so that the CHARTBOOST and
				// APPLOVIN turns of ShowFullAd have something ready to show.
				ChartboostSDK.Chartboost.cacheInterstitial(ChartboostSDK.CBLocation.Default);
				
				AppLovin.SetSdkKey("YOUR_APPLOVIN_SDK_KEY");
				AppLovin.InitializeSdk();
				AppLovin.PreloadInterstitial();
			}
			else if (bForJapan) {
				if (!bAdInited){
					banner_state = BannerState.NEND;
					rect_ad_state = RectAdState.IMOBILE;
					full_banner_state = FullBannerState.IMOBILE;
				}

				// The Five SDK is set up only when a "FiveAdObject" exists in the scene; that
				// object is passed to FiveAd.Initialize with the full-screen and 320x180 formats
				// enabled.
				if (GameObject.Find ("FiveAdObject") != null) {
					FiveAdConfig config = new FiveAdConfig (FIVE_ANDROID_APP_ID);
					config.formats = new System.Collections.Generic.HashSet<FiveAdFormat> ();
					config.formats.Add (FiveAdFormat.Fullscreen);
					config.formats.Add (FiveAdFormat.W320H180);
					config.isTest = false;
					FiveAd.Initialize (config, GameObject.Find ("FiveAdObject"));
					FiveAd.EnableLoading (true);
				}

				// Each i-mobile spot is registered with the partner and media ids and then
				// started: the full-screen spot, the inline banner spot and the inline rectangle
				// spot, in that order.
				IMobileSdkAdsUnityPlugin.registerFullScreen(IMOBILE_PARTNER_ID, IMOBILE_ANDROID_MEDIA_ID, IMOBILE_ANDROID_FULL_AD_ID);
				IMobileSdkAdsUnityPlugin.start(IMOBILE_ANDROID_FULL_AD_ID);
				
				IMobileSdkAdsUnityPlugin.registerInline(IMOBILE_PARTNER_ID, IMOBILE_ANDROID_MEDIA_ID, IMOBILE_ANDROID_BANNER_ID);
				IMobileSdkAdsUnityPlugin.start(IMOBILE_ANDROID_BANNER_ID);

				IMobileSdkAdsUnityPlugin.registerInline(IMOBILE_PARTNER_ID, IMOBILE_ANDROID_MEDIA_ID, IMOBILE_ANDROID_RECT_AD_ID);
				IMobileSdkAdsUnityPlugin.start(IMOBILE_ANDROID_RECT_AD_ID);

				// The AMoAd interstitial is registered and loaded up front so that the AMOAD
				// branch of ShowFullAd can report IsLoadedInterstitialAd and show it.
				AMoAdUnityPlugin.RegisterInterstitialAd(AMOAD_ANDROID_FULL_AD_SID, 30000);
				AMoAdUnityPlugin.LoadInterstitialAd(AMOAD_ANDROID_FULL_AD_SID);
				
				// Registers the AMoAd banner at the bottom left, with no transition animations;
				// ShowBanner and HideBanner later refer to it only by AMOAD_ANDROID_BANNER_SID.
				AMoAdUnityPlugin.Register(AMOAD_ANDROID_BANNER_SID, (AMoAdUnityPlugin.BannerSize)AMoAdUnityPlugin.InlineAdSize.Size320x50,
				                          AMoAdUnityPlugin.HorizontalAlign.Align_Left,
				                          AMoAdUnityPlugin.VerticalAlign.Align_Bottom,
				                          AMoAdUnityPlugin.AdjustMode.KeepVisible,
				                          AMoAdUnityPlugin.RotateTransition.NoAnimation,
				                          AMoAdUnityPlugin.ClickTransition.NoAnimation,
				                          "banner.gif",
				                          0,
				                          0,
				                          AMoAdUnityPlugin.AndroidRotateTransition.OnlyDirectionChangeAndIfComponentSizesAreDifferent,
				                          AMoAdUnityPlugin.AndroidClickTransition.Fullscreen,
				                          30000
				                          );
			}
			
			// Set after the first successful pass so that later calls keep the current rotation
			// positions.
			bAdInited = true;
		}
	}
	
	/// <summary>
	/// Fills the English strings first and then overrides them by system language. Japanese changes
	/// only the share text and the ad flag, Turkish replaces every string and two labels, and any
	/// other language returns before the sprite names are changed.
	/// </summary>
	public void DoLocalization(){
		
		// The SystemLanguage enum name, e.g. "Japanese", "Turkish" or "English"; the comparisons
		// below and the sprite names depend on this exact spelling.
		strLang = Application.systemLanguage.ToString();
		// Short code used only for the "more games" sprite, e.g. "moregames_ja" or "moregames_tr",
		// while the other sprites use the full language name.
		string lang = "en";
		
		//--------------------------------
		
		strShare = "I got [POINT] points in Head Basketball Tournament! [LINK]";
		strScore = "SCORE";
		strBestScore = "BEST SCORE: ";
		
		strGroup = "GROUP ";
		strRound16 = "ROUND OF 16";
		strQuarter = "QUARTER-FINAL";
		strSemi = "SEMI-FINAL";
		strFinal = "FINAL MATCH";

		strWin = "YOU WIN!";
		strLost = "YOU LOST";
		
		strResult = "RESULT";
		strResults = "RESULTS";
		
		strLastResult = "LAST RESULTS";
		strNextMatches = "NEXT MATCHES";
		
		// These labels are set to English first, so a non-listed language keeps English text even
		// though it returns early.
		UILabel lblScore = GameObject.Find("Label - Score Text").GetComponent<UILabel>();
		lblScore.text = "SCORE";
		UILabel lblChooseTeam = GameObject.Find("Label - Choose Team").GetComponent<UILabel>();
		lblChooseTeam.text = "CHOOSE TEAM";
		UILabel lblNextMatches = GameObject.Find("Label - Next").GetComponent<UILabel>();
		lblNextMatches.text = strNextMatches;
		
		// Cleared before the language test so that only a Japanese system ends up with the flag
		// set.
		bForJapan = false;
		
		//--------------------------------------------------
		if (strLang == "Japanese") {
			
			bForJapan = true;
			lang = "ja";
			strShare = "ヘッド バスケットボール トーナメントで[POINT]ポイントを獲得しました！ [LINK]";
			
		} else if (strLang == "Turkish") {
			
			lang = "tr";
			strShare = "Kafa Basketbolu Turnuvası oyununda [POINT] puan aldım! [LINK]";
			
			strScore = "SKOR";
			strBestScore = "EN IYI SKOR: ";
			
			strGroup = "GRUP ";
			strRound16 = "SON 16";
			strQuarter = "CEYREK FINAL";
			strSemi = "YARI FINAL";
			strFinal = "FINAL";

			strWin = "KAZANDIN!";
			strLost = "KAYBETTIN";
			
			strResult = "SONUC";
			strResults = "SONUCLAR";
			
			strLastResult = "SON SONUCLAR";
			strNextMatches = "SONRAKI MACLAR";

			lblScore.text = "SKOR";
			lblChooseTeam.text = "TAKIM SEC";
			lblNextMatches.text = strNextMatches;
		}
		else {
			// Other languages keep the default sprites: only Japanese and Turkish reach the sprite
			// renaming below.
			return;
		}
		
		UISprite sTitle 		= GameObject.Find("title").GetComponent<UISprite>();
		// For a Turkish system this gives "menu_Turkish"; a sprite with that exact name must exist
		// in the atlas.
		sTitle.spriteName 		= "menu_" + strLang;

		UISprite sLoading 		= GameObject.Find("loading").GetComponent<UISprite>();
		sLoading.spriteName 		= "loading_" + strLang;

		UISprite sTitle2 		= GameObject.Find("title2").GetComponent<UISprite>();
		sTitle2.spriteName 		= "menu_" + strLang;
		
		UISprite sBtnStart 		= GameObject.Find("btn_start").GetComponent<UISprite>();
		sBtnStart.spriteName 	= "start_" + strLang;
		
		UISprite sBtnMore 		= GameObject.Find("btn_more").GetComponent<UISprite>();
		sBtnMore.spriteName 	= "moregames_" + lang;
		
		UISprite sRestoreCover 		= GameObject.Find("restore_cover").GetComponent<UISprite>();
		sRestoreCover.spriteName 	= "restore_" + strLang;
		
		UISprite sSettingsBG 		= GameObject.Find("settings_bg").GetComponent<UISprite>();
		// This one has an "@sprite" suffix, e.g. "settings_Japanese@sprite", unlike the other
		// sprite names.
		sSettingsBG.spriteName 	    = "settings_" + strLang + "@sprite";
	}
	
	//--------------------------------------------
	
	public bool bAdInited;
	
	public bool bMusic = true;
	public bool bSound = true;
	public bool bShowResults = true;
	
	public enum BannerState {
		ADMOB,
		NEND,
		IMOBILE,
		AMOAD
	}
	
	/// <summary>
	/// The starting value is replaced by InitAds on its first call; outside Japan ShowBanner forces
	/// ADMOB on every call anyway.
	/// </summary>
	public BannerState banner_state = BannerState.NEND;
	
	public enum RectAdState {
		ADMOB,
		FIVE,
		NEND,
		IMOBILE
	}
	
	/// <summary>
	/// Stepped ADMOB, FIVE, NEND, IMOBILE and back by HideRectAd; ShowRectangleAd forces ADMOB
	/// outside Japan.
	/// </summary>
	public RectAdState rect_ad_state;
	
	public enum FullBannerState {
		ADMOB,
		FIVE,
		NEND,
		IMOBILE,
		CHARTBOOST,
		APPLOVIN,
		AMOAD
	}
	
	/// <summary>
	/// Stepped by ShowFullAd after each show, through one cycle for Japan and another for other
	/// languages.
	/// </summary>
	public FullBannerState full_banner_state = FullBannerState.IMOBILE;

	/// <summary>
	/// Identifiers handed to the ad and billing SDKs; the SDK calls in this class pass the ANDROID
	/// variants.
	/// </summary>
	public static readonly string FIVE_IOS_APP_ID 			= "YOUR_FIVE_IOS_APP_ID";
	public static readonly string FIVE_IOS_RECT_AD_ID 		= "YOUR_FIVE_IOS_RECT_AD_ID";
	public static readonly string FIVE_IOS_FULL_AD_ID 		= "YOUR_FIVE_IOS_FULL_AD_ID";

	public static readonly string FIVE_ANDROID_APP_ID 		= "YOUR_FIVE_ANDROID_APP_ID";
	public static readonly string FIVE_ANDROID_RECT_AD_ID 	= "YOUR_FIVE_ANDROID_RECT_AD_ID";
	public static readonly string FIVE_ANDROID_FULL_AD_ID 	= "YOUR_FIVE_ANDROID_FULL_AD_ID";

	public static readonly string IMOBILE_PARTNER_ID 		= "YOUR_IMOBILE_PARTNER_ID";
	public static readonly string IMOBILE_IOS_MEDIA_ID 		= "YOUR_IMOBILE_IOS_MEDIA_ID";
	public static readonly string IMOBILE_IOS_BANNER_ID 	= "YOUR_IMOBILE_IOS_BANNER_ID";
	public static readonly string IMOBILE_IOS_RECT_AD_ID 	= "YOUR_IMOBILE_IOS_RECT_AD_ID";
	public static readonly string IMOBILE_IOS_FULL_AD_ID 	= "YOUR_IMOBILE_IOS_FULL_AD_ID";

	public static readonly string IMOBILE_ANDROID_MEDIA_ID 		= "YOUR_IMOBILE_ANDROID_MEDIA_ID";
	public static readonly string IMOBILE_ANDROID_BANNER_ID		= "YOUR_IMOBILE_ANDROID_BANNER_ID";
	public static readonly string IMOBILE_ANDROID_RECT_AD_ID 	= "YOUR_IMOBILE_ANDROID_RECT_AD_ID";
	public static readonly string IMOBILE_ANDROID_FULL_AD_ID 	= "YOUR_IMOBILE_ANDROID_FULL_AD_ID";

	public static readonly string NEND_IOS_FULL_AD_API_KEY 	= "YOUR_NEND_IOS_FULL_AD_API_KEY";
	public static readonly string NEND_IOS_FULL_AD_SPOT_ID 	= "YOUR_NEND_IOS_FULL_AD_SPOT_ID";
	
	public static readonly string NEND_ANDROID_FULL_AD_API_KEY 		= "YOUR_NEND_ANDROID_FULL_AD_API_KEY";
	public static readonly string NEND_ANDROID_FULL_AD_SPOT_ID 		= "YOUR_NEND_ANDROID_FULL_AD_SPOT_ID";

	public static readonly string AMOAD_IOS_BANNER_SID 		= "YOUR_AMOAD_IOS_BANNER_SID";
	public static readonly string AMOAD_IOS_FULL_AD_SID 	= "YOUR_AMOAD_IOS_FULL_AD_SID";

	public static readonly string AMOAD_ANDROID_BANNER_SID 		= "YOUR_AMOAD_ANDROID_BANNER_SID";
	public static readonly string AMOAD_ANDROID_FULL_AD_SID		= "YOUR_AMOAD_ANDROID_FULL_AD_SID";

	public static readonly string NOADS_PRODUCT_ID 		= "YOUR_NOADS_PRODUCT_ID";
	
	//--------------------------------------------
	
	public enum GameState{
		Menu,
		ChooseTeam,
		Groups,
		Round16,
		Quarter,
		Semi,
		Final,
		End
	}
	
	static public MainManager _instance;
	
	/// <summary>
	/// Returns the cached instance, else the first MainManager found in the loaded scenes, else a
	/// new one on a fresh "Main Manager" object that is kept across scene loads by
	/// DontDestroyOnLoad.
	/// </summary>
	static public MainManager Instance
	{
		get {
			if(_instance == null) {
				_instance = UnityEngine.Object.FindObjectOfType(typeof(MainManager)) as MainManager;
				
				if(_instance == null) {
					GameObject container = new GameObject("Main Manager");
					_instance = container.AddComponent<MainManager>();
					UnityEngine.Object.DontDestroyOnLoad(container);
				}
			}

			return _instance;
		}
	}
	
	//--------------------------------------------
	
	void OnPlayerConnected() {
		Debug.Log("Player Connected");
	}
	
	void OnPlayerDisconnected() {
		Debug.Log("Player Disconnected");
	}

	/// <summary>
	/// A missing MUSIC or SOUND key counts as on. Music plays at volume 0.5 when on and sound
	/// effects at 1; "off" sets the volume to 0 and does not stop the source.
	/// </summary>
	public void CheckSound(){

		if(PlayerPrefs.HasKey("MUSIC")){
			
			// Only the value 1 means on; any other stored value counts as off.
			if(PlayerPrefs.GetInt("MUSIC", 0) == 1){
				Debug.Log("MUSIC ON");
				bMusic = true;
				if (m_MusicSource){
					m_MusicSource.volume = 0.5f;
					m_MusicSource.Play();
				}
			} else {
				Debug.Log("MUSIC OFF");
				bMusic = false;
				if (m_MusicSource){
					m_MusicSource.volume = 0;
				}
			}
			
		} else {
			
			Debug.Log("MUSIC NOT EXIST");
			bMusic = true;
			if (m_MusicSource){
				m_MusicSource.volume = 0.5f;
				m_MusicSource.Play();
			}
		}
		
		if(PlayerPrefs.HasKey("SOUND")){
			
			if(PlayerPrefs.GetInt("SOUND", 0) == 1){
				Debug.Log("SOUND ON");
				bSound = true;
				if (m_SoundSource){
					m_SoundSource.volume = 1;
				}
			} else {
				Debug.Log("SOUND OFF");
				bSound = false;
				if (m_SoundSource){
                    m_SoundSource.volume = 0;
                }
			}
			
		} else {
			
			Debug.Log("SOUND NOT EXIST");
			bSound = true;
			if (m_SoundSource){
                m_SoundSource.volume = 1;
            }
		}
		
		Debug.Log("Check Sound: " + bSound + " " + bMusic);
	}
	
	/// <summary>
	/// Hides whichever banner provider is current, then advances banner_state around NEND, IMOBILE,
	/// AMOAD, ADMOB, so the next ShowBanner in Japan uses the next provider. E.g. after a NEND
	/// banner, the next banner is IMOBILE.
	/// </summary>
	public void HideBanner(){
		
		if (bPremium) return;
		
		if (banner_state == BannerState.ADMOB){
			SA_Singleton<UM_AdManager>.instance.DestroyBanner(iBannerID);
		}
		else if (banner_state == BannerState.NEND){
			if (m_NendBanner != null){
				// The banner component is destroyed here, while HideRectAd only hides its Nend
				// component.
				m_NendBanner.Destroy();
			}
		} else if (banner_state == BannerState.IMOBILE){
			
			Debug.Log("HideBanner IMobile: " + iMobileAd);
			
			IMobileSdkAdsUnityPlugin.setVisibility(iMobileAd, false);
		} else if (banner_state == BannerState.AMOAD){
			
			AMoAdUnityPlugin.Hide(AMOAD_ANDROID_BANNER_SID);
		}
		
		// Rotation runs after the hide so the hide targets the provider that was shown; outside
		// Japan the result is overridden because ShowBanner resets the state to ADMOB.
		if (banner_state == BannerState.NEND){
			banner_state = BannerState.IMOBILE;
		}
		else if (banner_state == BannerState.IMOBILE){
			banner_state = BannerState.AMOAD;
		}
		else if (banner_state == BannerState.AMOAD){
			banner_state = BannerState.ADMOB;
		}
		else if (banner_state == BannerState.ADMOB){
			banner_state = BannerState.NEND;
		}
	}
	
	/// <summary>
	/// Same pattern as HideBanner for the rectangle slot, cycling ADMOB, FIVE, NEND, IMOBILE;
	/// starting from IMOBILE in Japan, the next rectangle ad is ADMOB, then FIVE, then NEND.
	/// </summary>
	public void HideRectAd(){
		
		if (bPremium) return;
		
		if (rect_ad_state == RectAdState.ADMOB){
			SA_Singleton<UM_AdManager>.instance.DestroyBanner(iBannerID);
		}
		else if(rect_ad_state == RectAdState.NEND) {
			if (m_NendBanner != null){
				m_NendBanner.Hide();
			}
		}
		else if(rect_ad_state == RectAdState.FIVE) {
			if (m_FiveBanner != null){
				// The Five rectangle is removed only if ShowRectangleAd created one; it was added
				// to the screen only if it was ready at once.
				m_FiveBanner.Remove();
			}
		}
		else if(rect_ad_state == RectAdState.IMOBILE) {
			
			Debug.Log("HideRectAd IMobile: " + iMobileAd);
			
			IMobileSdkAdsUnityPlugin.setVisibility(iMobileAd, false);
		}
		
		if (rect_ad_state == RectAdState.ADMOB){
			rect_ad_state = RectAdState.FIVE;
		}
		else if (rect_ad_state == RectAdState.FIVE){
			rect_ad_state = RectAdState.NEND;
		}
		else if (rect_ad_state == RectAdState.NEND){
			rect_ad_state = RectAdState.IMOBILE;
		}
		else if (rect_ad_state == RectAdState.IMOBILE){
			rect_ad_state = RectAdState.ADMOB;
		}
	}
	
	/// <summary>
	/// Outside Japan the banner is always ADMOB; in Japan it is whatever HideBanner last rotated
	/// to, and the provider handle is stored so that HideBanner can remove it.
	/// </summary>
	public void ShowBanner(){	

		if (bPremium) return;
		
		if (!bForJapan){
			banner_state = BannerState.ADMOB;
		}

		if (banner_state == BannerState.ADMOB){

			// Anchored at the bottom centre; the returned id replaces any id a rectangle ad stored
			// before.
			iBannerID = SA_Singleton<UM_AdManager>.instance.CreateAdBanner( TextAnchor.LowerCenter );
		}
		else if (banner_state == BannerState.NEND){
			// Looked up by component name each time and kept in m_NendBanner for HideBanner to
			// destroy.
			m_NendBanner = NendUtils.GetBannerComponent ("NendAdBanner");
			m_NendBanner.Show();
		}
		else if (banner_state == BannerState.IMOBILE){
			// The returned id is kept for setVisibility in HideBanner and logged for tracing.
			iMobileAd = IMobileSdkAdsUnityPlugin.show(IMOBILE_ANDROID_BANNER_ID, IMobileSdkAdsUnityPlugin.AdType.AdTypeInterstitial, IMobileSdkAdsUnityPlugin.AdAlignPosition.AdAlignCenter, IMobileSdkAdsUnityPlugin.AdValignPosition.AdValignBottom, true);
			Debug.Log("ShowBanner IMobile: " + iMobileAd);
		}
		else if (banner_state == BannerState.AMOAD){
            AMoAdUnityPlugin.Show(AMOAD_ANDROID_BANNER_SID);
		}
	}
	
	/// <summary>
	/// Outside Japan this always creates the ADMOB rectangle on the middle right; in Japan it uses
	/// the provider HideRectAd left in rect_ad_state.
	/// </summary>
	public void ShowRectangleAd(){
		
		if (bPremium) return;
		
		if (!bForJapan){
			rect_ad_state = RectAdState.ADMOB;
		}
		
		if (rect_ad_state == RectAdState.ADMOB){
			iBannerID = SA_Singleton<UM_AdManager>.instance.CreateRectAd( TextAnchor.MiddleRight );
		}
		else if (rect_ad_state == RectAdState.NEND){
			m_NendBanner = NendUtils.GetBannerComponent ("NendRectAd");
			m_NendBanner.Show();
		}
		else if (rect_ad_state == RectAdState.FIVE){
			// Sound is muted for the Five rectangle, while ShowFullAd turns it back on for the
			// full-screen Five ad.
			FiveAd.EnableSound (false);
			
			// The second argument is the smaller screen side, e.g. 720 on a 1280x720 screen,
			// whatever the orientation.
			m_FiveBanner = new FiveAdW320H180 (FIVE_ANDROID_RECT_AD_ID, Math.Min (Screen.width, Screen.height));
			m_FiveBanner.SetListener (new FiveListener ());
			m_FiveBanner.LoadAd ();
			// Placed only if the ad reports Ready right after LoadAd, at the right edge and
			// vertically centred: on 1280x720 with a 320x180 ad the position is (960, 270).
			if (m_FiveBanner.GetState () == FiveAdState.Ready) {
				m_FiveBanner.Add (Screen.width - m_FiveBanner.GetWidth (), Screen.height/2 - m_FiveBanner.GetHeight () / 2);
			}
		}
		else if (rect_ad_state == RectAdState.IMOBILE){
			iMobileAd = IMobileSdkAdsUnityPlugin.show(IMOBILE_ANDROID_RECT_AD_ID, IMobileSdkAdsUnityPlugin.AdType.AdTypeVideoReward, IMobileSdkAdsUnityPlugin.AdAlignPosition.AdAlignRight, IMobileSdkAdsUnityPlugin.AdValignPosition.AdValignMiddle, false);
			Debug.Log("ShowRectangleAd IMobile: " + iMobileAd);
		}
	}
	
	/// <summary>
	/// Shows a full-screen ad from the current provider, then rotates: in Japan IMOBILE, NEND,
	/// ADMOB and back; elsewhere ADMOB, APPLOVIN, CHARTBOOST and back. A state outside the active
	/// cycle, such as FIVE or AMOAD, is left unchanged.
	/// </summary>
	public void ShowFullAd(){
		
		Debug.Log("ShowFullAd");
		
		if (bPremium) return;
		
		if (full_banner_state == FullBannerState.ADMOB){
			
			SA_Singleton<UM_AdManager>.instance.StartInterstitialAd();
		}
		else if (full_banner_state == FullBannerState.NEND){
			// The handler is attached on every NEND turn and detaches itself only after a
			// successful load, so after a failed load it stays attached.
			NendAdInterstitial.Instance.AdLoaded += OnFinishLoadInterstitialAd;
			// Load is called from a coroutine that yields once first, after the AdLoaded handler
			// is attached; the ad is shown from that handler, not here.
			StartCoroutine (LoadNendInterstitialAd ());
		}
		else if (full_banner_state == FullBannerState.FIVE){
			FiveAd.EnableSound (true);
			
			// A new interstitial object is made per call; it is shown only if it is Ready straight
			// after LoadAd, otherwise "Not Ready" is logged and nothing is shown.
			FiveAdInterstitial interstitial = new FiveAdInterstitial (FIVE_ANDROID_FULL_AD_ID);
			interstitial.SetListener (new FiveListener ());
			interstitial.LoadAd ();
			if (interstitial.GetState () == FiveAdState.Ready) {
				if (interstitial.Show ()) {
					Debug.Log ("success");
				}
			} else {
				Debug.Log ("Not Ready");
			}
		}
		else if (full_banner_state == FullBannerState.IMOBILE){
			IMobileSdkAdsUnityPlugin.show(IMOBILE_ANDROID_FULL_AD_ID);
		}
		else if (full_banner_state == FullBannerState.CHARTBOOST){
			// Availability is only logged: showInterstitial is called whether or not an
			// interstitial is cached.
			Debug.Log ("CHARTBOOST: " + ChartboostSDK.Chartboost.hasInterstitial(ChartboostSDK.CBLocation.Default));
			ChartboostSDK.Chartboost.showInterstitial(ChartboostSDK.CBLocation.Default);
		}
		else if (full_banner_state == FullBannerState.APPLOVIN){
			Debug.Log ("APPLOVIN: " + AppLovin.HasPreloadedInterstitial());
			AppLovin.ShowInterstitial();
		}
		else if (full_banner_state == FullBannerState.AMOAD){
			Debug.Log ("AMOAD: " + AMoAdUnityPlugin.IsLoadedInterstitialAd(AMOAD_ANDROID_FULL_AD_SID));
			AMoAdUnityPlugin.ShowInterstitialAd(AMOAD_ANDROID_FULL_AD_SID);
		}
		
		if (bForJapan){
			if (full_banner_state == FullBannerState.IMOBILE){
				full_banner_state = FullBannerState.NEND;
			}
			else if (full_banner_state == FullBannerState.NEND){
				full_banner_state = FullBannerState.ADMOB;
			}
			else if (full_banner_state == FullBannerState.ADMOB){
				full_banner_state = FullBannerState.IMOBILE;
			}
		} else {
			if (full_banner_state == FullBannerState.ADMOB){
				full_banner_state = FullBannerState.APPLOVIN;
			}
			else if (full_banner_state == FullBannerState.APPLOVIN){
				full_banner_state = FullBannerState.CHARTBOOST;
			}
			else if (full_banner_state == FullBannerState.CHARTBOOST){
				full_banner_state = FullBannerState.ADMOB;
			}
		}
	}

	/// <summary>
	/// Waits one yield before loading so that the load request comes after ShowFullAd has returned.
	/// </summary>
	private IEnumerator LoadNendInterstitialAd(){

		yield return new WaitForSeconds(0.0f);
		NendAdInterstitial.Instance.Load (NEND_ANDROID_FULL_AD_API_KEY, NEND_ANDROID_FULL_AD_SPOT_ID);
		
	}
	
	/// <summary>
	/// Handles the Nend load result: on success the handler detaches itself and shows the
	/// interstitial; every failure code falls through to the logging default and leaves the handler
	/// attached.
	/// </summary>
	public void OnFinishLoadInterstitialAd(System.Object sender, NendAdInterstitialLoadEventArgs args) {
		
		switch (args.StatusCode) {
		case NendAdInterstitialStatusCode.SUCCESS: //広告の取得に成功した場合
			Debug.Log(">> OnFinishLoadInterstitialAd: SUCCESS");
			NendAdInterstitial.Instance.AdLoaded -= OnFinishLoadInterstitialAd;
			NendAdInterstitial.Instance.Show(); //広告表示
			break;
		case NendAdInterstitialStatusCode.INVALID_RESPONSE_TYPE: //サーバー側からのレスポンスにてエラーが発生した場合
		case NendAdInterstitialStatusCode.FAILED_AD_DOWNLOAD: //広告の取得に失敗した場合
		case NendAdInterstitialStatusCode.INTERNAL_SERVER_ERROR: //ネットワークに関する何らかのエラーが発生した場合
		default: //その他のエラーが発生した場合
			Debug.Log(">> OnFinishLoadInterstitialAd: FAILURE");
			break;
		}
	}

    /// <summary>
    /// Shuffled in place by SetGroups, so after that an index in this array no longer matches
    /// Team.idx.
    /// </summary>
    public Types.Team[] Teams;
    /// <summary>
    /// Holds 48 group matches after SetMatches, then 8, 4, 2 and finally 1 match as each knockout
    /// round replaces it.
    /// </summary>
    public Types.Match[] Matches;
    /// <summary>
    /// Eight groups whose team1 to team4 slots are reordered by SortGroup, so after sorting team1
    /// and team2 are the two teams SetRound16 takes forward.
    /// </summary>
    public Types.Group[] Groups;

    /// <summary>
    /// Position, within each group's six matches, of the first of the current pair; PlayNext raises
    /// it by 2 per matchday, so it takes 0, 2 and 4.
    /// </summary>
    public int iMatchIndex;

    /// <summary>
    /// Found in SetGroups by comparing names with strSelectedTeam; if no name matches it keeps its
    /// previous value.
    /// </summary>
    public Types.Team m_MyTeam;
    /// <summary>
    /// The player's current match; the Show methods set it from the displayed matches, and
    /// ShowMatch may swap its teams so that the player is team1.
    /// </summary>
    public Types.Match m_MyMatch;

    /// <summary>
    /// When true, the next PlayNext hides the panels and starts the match scene instead of
    /// advancing the tournament.
    /// </summary>
    public bool bPlayMatch;
    /// <summary>
    /// Set by SetRound16 only when the selected team is among the 16 qualifiers; PlayNext ends the
    /// run when it is false.
    /// </summary>
    public bool bPlayoff;

    public GameState m_GameState;

    //--------------------------

    public int iSelectedTeam;
	/// <summary>
	/// The player's team is identified only by this name, so every comparison in this class depends
	/// on it exactly matching a team name.
	/// </summary>
	public string strSelectedTeam;

	public GameObject m_Title;
	public GameObject btnStart;
	
	public GameObject m_Settings;
	public GameObject btnMore;
	public GameObject btnSettings;

	public GameObject btnNoAds;
	public GameObject btnRestore;
	public GameObject m_RestoreCover;

	public GameObject m_Menu;
    
    //--------------------------

    public GameObject m_Teams;

    /// <summary>
    /// Sprite names read from the scene in Start, one per team index.
    /// </summary>
    public string[] TeamFlags;

    //--------------------------

    public GameObject m_Groups;
    
    public GameObject m_Round16;
    public GameObject m_Quarter;
    public GameObject m_Semi;
    public GameObject m_Final;
    
    public GameObject m_Match;
    
    //--------------------------

    public GameObject m_Endpopup;
	public GameObject m_BestscoreObject;
	public GameObject m_EndEffectObject;
	public UILabel lblEndScore;
	public UILabel lblEndResult;
	public UILabel lblBestScore;
	
	//--------------------------

    public UILabel lblGroup;

    public UILabel lblTeam1;
    public UILabel lblTeam2;
    public UILabel lblTeam3;
    public UILabel lblTeam4;

    public UISprite sFlag1;
    public UISprite sFlag2;
    public UISprite sFlag3;
    public UISprite sFlag4;

    public UILabel lblPoint;
    public UILabel lblPoint1;
    public UILabel lblPoint2;
    public UILabel lblPoint3;
    public UILabel lblPoint4;

    public UILabel lblWin;
    public UILabel lblWin1;
    public UILabel lblWin2;
    public UILabel lblWin3;
    public UILabel lblWin4;

    public UILabel lblDraw;
    public UILabel lblDraw1;
    public UILabel lblDraw2;
    public UILabel lblDraw3;
    public UILabel lblDraw4;

    public UILabel lblLose;
    public UILabel lblLose1;
    public UILabel lblLose2;
    public UILabel lblLose3;
    public UILabel lblLose4;

    public UILabel lblAdv;
    public UILabel lblAdv1;
    public UILabel lblAdv2;
    public UILabel lblAdv3;
    public UILabel lblAdv4;

    public UILabel lblNext;

    public UISprite sMatch1_Flag1;
    public UISprite sMatch1_Flag2;
    public UILabel lblMatch1;

    public UISprite sMatch2_Flag1;
    public UISprite sMatch2_Flag2;
    public UILabel lblMatch2;

    public UISprite sMatch3_Flag1;
    public UISprite sMatch3_Flag2;
    public UILabel lblMatch3;

    public UISprite sMatch4_Flag1;
    public UISprite sMatch4_Flag2;
    public UILabel lblMatch4;

    public UISprite sMatch5_Flag1;
    public UISprite sMatch5_Flag2;
    public UILabel lblMatch5;

    public UISprite sMatch6_Flag1;
    public UISprite sMatch6_Flag2;
    public UILabel lblMatch6;

    public UISprite sMatch7_Flag1;
    public UISprite sMatch7_Flag2;
    public UILabel lblMatch7;

    public UISprite sMatch8_Flag1;
    public UISprite sMatch8_Flag2;
    public UILabel lblMatch8;

    //------------------------------------------------------

    public void SetGroups(){

        // Shuffle Teams

        for (int i = 0; i < Teams.Length; i++){
			Types.Team temp = Teams[i];
			int rand = UnityEngine.Random.Range(i, Teams.Length);
			Teams[i] = Teams[rand];
			Teams[rand] = temp;
		}
		
		// Create Groups
		
		int group_index = -1;
		int team_index = -1;

		// Fixed at 8 groups of 4, so this relies on Teams.Length being 32; with more teams
		// group_index would run past the array.
		Groups = new Types.Group[8];
		
		for (int i = 0; i < Teams.Length; i++){
			
			// Every fourth team opens a new group: e.g. i = 5 goes into group 1 as team2
			// (team_index 1).
			if (i%4 == 0){
				group_index++;
				Groups[group_index] = new Types.Group();
				team_index = 0;
			}
			
			Teams[i].group = group_index;
			
			if (team_index == 0){
				Groups[group_index].team1 = Teams[i];
			}
			else if (team_index == 1){
				Groups[group_index].team2 = Teams[i];
			}
			else if (team_index == 2){
				Groups[group_index].team3 = Teams[i];
			}
			else if (team_index == 3){
				Groups[group_index].team4 = Teams[i];
			}
			
			// The player's team is matched by name here so that ShowGroups knows which group to
			// show.
			if (Teams[i].name == strSelectedTeam){
				m_MyTeam = Teams[i];
			}
			
			team_index++;
		}

		// Must follow the group assignment above, because SetMatches selects teams by their group
		// field.
		SetMatches();

        //--------------------------------

        ShowGroups();

		//--------------------------------
	}
	
	/// <summary>
	/// For each of the 8 groups, gathers its four teams in Teams order, the same order SetGroups
	/// used for team1 to team4, and writes six matches, so group i occupies Matches[6i] to
	/// Matches[6i+5].
	/// </summary>
	public void SetMatches(){
		// Create Matches
		
		Matches = new Types.Match[Constants.MATCH_COUNT]; // 8*6 = 48 Matches
		
		int match_index = 0;
		
		for (int i = 0; i < 8; i++){
			
			Types.Team team1 = null;
			Types.Team team2 = null;
			Types.Team team3 = null;
			Types.Team team4 = null;
			
			int team_index = 0;

			// Scans the whole Teams array per group; this relies on every group having four
			// members, or some of team1 to team4 stay null.
			for (int p = 0; p < Teams.Length; p++){
				
				if (Teams[p].group == i){
					
					if (team_index == 0){
						team1 = Teams[p];
					}
					else if (team_index == 1){
						team2 = Teams[p];
					}
					else if (team_index == 2){
						team3 = Teams[p];
					}
					else if (team_index == 3){
						team4 = Teams[p];
					}
					
					team_index++;
				}
			}
			
			// The six matches cover every pair once (1-2, 3-4, 1-3, 4-2, 4-1, 2-3), and each
			// consecutive pair forms a matchday in which all four teams play, which ShowGroups and
			// PlayOtherTeams rely on.
			Matches[match_index] = new Types.Match(i, team1, team2);
			match_index++;
			
			Matches[match_index] = new Types.Match(i, team3, team4);
			match_index++;
			
			Matches[match_index] = new Types.Match(i, team1, team3);
			match_index++;
			
			Matches[match_index] = new Types.Match(i, team4, team2);
			match_index++;
			
			Matches[match_index] = new Types.Match(i, team4, team1);
			match_index++;
			
			Matches[match_index] = new Types.Match(i, team2, team3);
			match_index++;
		}
	}

    /// <summary>
    /// Caps a name at 9 characters plus a dot: "Netherlands" (11) becomes "Netherlan.", while a
    /// name of 9 or fewer characters is returned unchanged.
    /// </summary>
    public string LimitString(string value){

        int limit = 9;

        if (value.Length > limit){
            value = value.Substring(0, limit) + ".";
        }

        return value;
    }

	/// <summary>
	/// Fills the group panel for the player's group: the standings come from Groups in their
	/// current slot order, and the two fixtures come from that group's matches at positions
	/// iMatchIndex and iMatchIndex + 1.
	/// </summary>
	public void ShowGroups(){
		
		// Constants.Groups is indexed by group number, so m_MyTeam must already be set by
		// SetGroups.
		lblGroup.text = strGroup + Constants.Groups[m_MyTeam.group];
		
		Debug.Log("Team1: " + Groups[m_MyTeam.group].team1.name);
		Debug.Log("Team2: " + Groups[m_MyTeam.group].team2.name);
		Debug.Log("Team3: " + Groups[m_MyTeam.group].team3.name);
		Debug.Log("Team4: " + Groups[m_MyTeam.group].team4.name);
		
		//-----------------------------------
		
		Types.Team team1 = Groups[m_MyTeam.group].team1;
		
		lblTeam1.text = LimitString(team1.name);
		// Grey by default and switched to blue when the row belongs to the selected team; each row
		// is reset first, because SortGroup can move teams between rows.
		lblTeam1.color = new Color32(75, 75, 75, 255);
		
		if (team1.name == strSelectedTeam){
			lblTeam1.color = new Color32(55, 110, 181, 255);
		}
		
		lblPoint1.text = team1.point.ToString();
		lblWin1.text = team1.win.ToString();
		lblDraw1.text = team1.draw.ToString();
		lblLose1.text = team1.lose.ToString();
		lblAdv1.text = team1.adv.ToString();
		
		sFlag1.spriteName = team1.flag;

        //-----------------------------------
        
        Types.Team team2 = Groups[m_MyTeam.group].team2;
		
		lblTeam2.text = LimitString(team2.name);
		lblTeam2.color = new Color32(75, 75, 75, 255);
		
		if (team2.name == strSelectedTeam){
			lblTeam2.color = new Color32(55, 110, 181, 255);
		}

		lblPoint2.text = team2.point.ToString();
		lblWin2.text = team2.win.ToString();
		lblDraw2.text = team2.draw.ToString();
		lblLose2.text = team2.lose.ToString();
		lblAdv2.text = team2.adv.ToString();
		
		sFlag2.spriteName = team2.flag;

        //-----------------------------------
        
        Types.Team team3 = Groups[m_MyTeam.group].team3;
		lblTeam3.text = LimitString(team3.name);
		lblTeam3.color = new Color32(75, 75, 75, 255);
		
		if (team3.name == strSelectedTeam){
			lblTeam3.color = new Color32(55, 110, 181, 255);
		}

		lblPoint3.text = team3.point.ToString();
		lblWin3.text = team3.win.ToString();
		lblDraw3.text = team3.draw.ToString();
		lblLose3.text = team3.lose.ToString();
		lblAdv3.text = team3.adv.ToString();
		
		sFlag3.spriteName = team3.flag;

        //-----------------------------------
        
        Types.Team team4 = Groups[m_MyTeam.group].team4;
		lblTeam4.text = LimitString(team4.name);
		lblTeam4.color = new Color32(75, 75, 75, 255);
		
		if (team4.name == strSelectedTeam){
			lblTeam4.color = new Color32(55, 110, 181, 255);
		}
		
		lblPoint4.text = team4.point.ToString();
		lblWin4.text = team4.win.ToString();
		lblDraw4.text = team4.draw.ToString();
		lblLose4.text = team4.lose.ToString();
		lblAdv4.text = team4.adv.ToString();
		
		sFlag4.spriteName = team4.flag;

        //-----------------------------------

        int match_index = 0;

        // match_index counts only this group's matches, so with iMatchIndex 2 the third and fourth
        // group matches (1-3 and 4-2 in SetMatches order) are shown.
        for (int p = 0; p < Matches.Length; p++){

            if (Matches[p].group == m_MyTeam.group){

                if (match_index == iMatchIndex){

                    Debug.Log("Match1: " + Matches[p].team1.name + " " + Matches[p].team2.name);
                    Debug.Log("Check: " + strSelectedTeam + " " + sMatch1_Flag1 + " " + lblMatch1);

                    // One of the two matches on a matchday always includes the selected team, so
                    // m_MyMatch is set by one of the two slots.
                    if (Matches[p].team1.name == strSelectedTeam || Matches[p].team2.name == strSelectedTeam){
                        m_MyMatch = Matches[p];
                    }

                    // A goal value of -1 is treated as not yet played and shown as a blank, e.g.
                    // "Spain   -   Italy" before the match.
                    string goal1 = " ";
                    if (Matches[p].team1_goal != -1) {
                        goal1 = Matches[p].team1_goal.ToString();
                    }

                    string goal2 = " ";
                    if (Matches[p].team2_goal != -1) {
                        goal2 = Matches[p].team2_goal.ToString();
                    }

                    sMatch1_Flag1.spriteName = Matches[p].team1.flag;
                    sMatch1_Flag2.spriteName = Matches[p].team2.flag;

                    lblMatch1.text = LimitString(Matches[p].team1.name) + "  " + goal1 + "-" + goal2 + "  " + LimitString(Matches[p].team2.name);

                    if (Matches[p].team1.name == strSelectedTeam || Matches[p].team2.name == strSelectedTeam){
                        lblMatch1.color = new Color32(55, 110, 181, 255);
                    } else {
                        lblMatch1.color = new Color32(75, 75, 75, 255);
                    }
                }
                else if (match_index == (iMatchIndex + 1)){

                    Debug.Log("Match2: " + Matches[p].team1.name + " " + Matches[p].team2.name);

                    if (Matches[p].team1.name == strSelectedTeam || Matches[p].team2.name == strSelectedTeam){
                        m_MyMatch = Matches[p];
                    }

                    string goal1 = " ";
                    if (Matches[p].team1_goal != -1) {
                        goal1 = Matches[p].team1_goal.ToString();
                    }

                    string goal2 = " ";
                    if (Matches[p].team2_goal != -1) {
                        goal2 = Matches[p].team2_goal.ToString();
                    }

                    sMatch2_Flag1.spriteName = Matches[p].team1.flag;
                    sMatch2_Flag2.spriteName = Matches[p].team2.flag;

                    lblMatch2.text = LimitString(Matches[p].team1.name) + "  " + goal1 + "-" + goal2 + "  " + LimitString(Matches[p].team2.name);

                    if (Matches[p].team1.name == strSelectedTeam || Matches[p].team2.name == strSelectedTeam){
                        lblMatch2.color = new Color32(55, 110, 181, 255);
                    } else {
                        lblMatch2.color = new Color32(75, 75, 75, 255);
                    }
                }

                match_index++;
            }
        }

        Debug.Log("My Match: " + m_MyMatch.team1.name + " " + m_MyMatch.team2.name);
    }

    /// <summary>
    /// Records a result for both teams, recomputes their points, and scores only when the selected
    /// team is team1: +300 for a win, +100 for a draw, then 10 times team1's cumulative goal
    /// difference. E.g. a 2-0 win gives 300 + 20; a following 1-1 draw gives 100 + (3 - 1)*10, for
    /// 440 in total.
    /// </summary>
    public void SetMatchScore(Types.Match match){

        // A loss by team1 adds nothing, but the goal-difference term below can still lower the
        // score, which GameOver clamps at 0.
        if (match.team1_goal > match.team2_goal){
            match.team1.win += 1;
            match.team2.lose += 1;

			if (match.team1.name == strSelectedTeam){
				iScore += 300;
			}
        }
        else if (match.team1_goal < match.team2_goal){
            match.team2.win += 1;
            match.team1.lose += 1;
        }
        else if (match.team1_goal == match.team2_goal){
            match.team1.draw += 1;
            match.team2.draw += 1;

			if (match.team1.name == strSelectedTeam){
				iScore += 100;
			}
        }

        // The goal totals are cumulative over every match a team plays, so the score term below
        // uses the whole running difference rather than this match alone.
        match.team1.gf += match.team1_goal;
        match.team1.ga += match.team2_goal;

        match.team2.gf += match.team2_goal;
        match.team2.ga += match.team1_goal;

        match.team1.CalculatePoint();
        match.team2.CalculatePoint();

		if (match.team1.name == strSelectedTeam){
			iScore += (match.team1.gf - match.team1.ga) * 10;
		}

		Debug.Log("SCORE: " + iScore);
    }

    /// <summary>
    /// Reorders a group's four slots by descending value with a bubble sort that stops early after
    /// a pass with no swaps; only a strictly greater value causes a swap, so teams with equal value
    /// keep their current order.
    /// </summary>
    public void SortGroup(Types.Group group){

        Types.Team[] arr = new Types.Team[4];

        arr[0] = group.team1;
        arr[1] = group.team2;
        arr[2] = group.team3;
        arr[3] = group.team4;

        Types.Team temp;
        bool flg = true;
        // At most 3 passes for 4 teams; flg ends the loop as soon as a pass makes no swap.
        for (int i = 1; i <= arr.Length - 1 && flg; i++) {
            flg = false;
            for (int j = 0; j < (arr.Length - 1); j++) {
                // 降順にならんでなかったら入れ替える
                if (arr[j + 1].value > arr[j].value) {
                    temp = arr[j];
                    arr[j] = arr[j + 1];
                    arr[j + 1] = temp;
                    flg = true;
                }
            }
        }

        group.team1 = arr[0];
        group.team2 = arr[1];
        group.team3 = arr[2];
        group.team4 = arr[3];
    }

	/// <summary>
	/// Simulates the current matchday in all 8 groups, skipping m_MyMatch, which PlayNext has
	/// already scored, and then re-sorts each group so the standings reflect the new results.
	/// </summary>
	public void PlayOtherTeams(){

        int match_index = 0;

        for (int i = 0; i < 8; i++){

            Debug.Log("GROUP: " + i);

            // Reset per group, because the iMatchIndex positions count within one group's matches.
            match_index = 0;

            for (int p = 0; p < Matches.Length; p++){

                if (Matches[p].group == i){

                    if (match_index == iMatchIndex){

                        if (Matches[p] != m_MyMatch){
                            // Random.Range(0,5) excludes 5, so each side scores 0 to 4 goals.
                            Matches[p].team1_goal = UnityEngine.Random.Range(0,5);
							Matches[p].team2_goal = UnityEngine.Random.Range(0,5);

							Debug.Log("Match1: " + Matches[p].team1.name + " " + Matches[p].team1_goal + "-" + Matches[p].team2_goal + " " + Matches[p].team2.name);

							SetMatchScore(Matches[p]);
						}
					}
                    else if (match_index == (iMatchIndex + 1)){
                        if (Matches[p] != m_MyMatch){
                            Matches[p].team1_goal = UnityEngine.Random.Range(0,5);
							Matches[p].team2_goal = UnityEngine.Random.Range(0,5);

							Debug.Log("Match2: " + Matches[p].team1.name + " " + Matches[p].team1_goal + "-" + Matches[p].team2_goal + " " + Matches[p].team2.name);

							SetMatchScore(Matches[p]);
						}
					}
                    match_index++;
                }
            }

            // Groups is sorted here after every matchday, so when the group stage ends team1 and
            // team2 of each group are the teams SetRound16 takes forward.
            SortGroup(Groups[i]);
        }
    }

    /// <summary>
    /// Simulates every match in the current knockout round except the player's; draws are possible,
    /// and the Set methods for the next round then advance team1.
    /// </summary>
    public void PlayOtherTeams2(){

        for (int p = 0; p < Matches.Length; p++){

            if (Matches[p] != m_MyMatch){
                Matches[p].team1_goal = UnityEngine.Random.Range(0,5);
                Matches[p].team2_goal = UnityEngine.Random.Range(0,5);

                Debug.Log("Match: " + Matches[p].team1.name + " " + Matches[p].team1_goal + "-" + Matches[p].team2_goal + " " + Matches[p].team2.name);

                SetMatchScore(Matches[p]);
            }
        }
    }

	/// <summary>
	/// Takes the first two teams of each sorted group and pairs group winners with the runners-up
	/// of the neighbouring group, placing A1-B2, C1-D2, E1-F2 and G1-H2 first and B1-A2, D1-C2,
	/// F1-E2 and H1-G2 after, so SetQuarter's adjacent pairing keeps the halves apart.
	/// </summary>
	public void SetRound16(){
		
		Debug.Log("SetRound16");

        Types.Team group1_team1 = Groups[0].team1;
		Types.Team group1_team2 = Groups[0].team2;
		
		Types.Team group2_team1 = Groups[1].team1;
		Types.Team group2_team2 = Groups[1].team2;
		
		Types.Team group3_team1 = Groups[2].team1;
		Types.Team group3_team2 = Groups[2].team2;
		
		Types.Team group4_team1 = Groups[3].team1;
		Types.Team group4_team2 = Groups[3].team2;
		
		Types.Team group5_team1 = Groups[4].team1;
		Types.Team group5_team2 = Groups[4].team2;
		
		Types.Team group6_team1 = Groups[5].team1;
		Types.Team group6_team2 = Groups[5].team2;
		
		Types.Team group7_team1 = Groups[6].team1;
		Types.Team group7_team2 = Groups[6].team2;
		
		Types.Team group8_team1 = Groups[7].team1;
		Types.Team group8_team2 = Groups[7].team2;

        // The group-stage matches are dropped here; from now on Matches holds only the current
        // round.
        Matches = new Types.Match[8];

        int index = 0;

        Matches[index] = new Types.Match(0, group1_team1, group2_team2);
        index++;

        Matches[index] = new Types.Match(0, group3_team1, group4_team2);
        index++;

        Matches[index] = new Types.Match(0, group5_team1, group6_team2);
        index++;

        Matches[index] = new Types.Match(0, group7_team1, group8_team2);
        index++;

        Matches[index] = new Types.Match(0, group2_team1, group1_team2);
        index++;

        Matches[index] = new Types.Match(0, group4_team1, group3_team2);
        index++;

        Matches[index] = new Types.Match(0, group6_team1, group5_team2);
        index++;

        Matches[index] = new Types.Match(0, group8_team1, group7_team2);
        index++;

        // Cleared first so a leftover value from an earlier run does not count.
        bPlayoff = false;

        for (int i = 0; i < Matches.Length; i++){

            if (Matches[i].team1.name == strSelectedTeam || Matches[i].team2.name == strSelectedTeam){
                bPlayoff = true;
            }
        }
    }

    /// <summary>
    /// Pairs adjacent matches: winners of 0 and 1 meet, then 2 and 3, and so on. Equal goals count
    /// as a win for team1, e.g. 2-2 sends team1 through.
    /// </summary>
    public void SetQuarter(){

        Types.Match[] NewMatches = new Types.Match[4];

        int index = 0;

        for (int i = 0; i < Matches.Length; i += 2){

            Types.Team winner1 = null;
            Types.Team winner2 = null;

            if (Matches[i].team1_goal >= Matches[i].team2_goal){
                winner1 = Matches[i].team1;
            } else {
                winner1 = Matches[i].team2;
            }

            if (Matches[i+1].team1_goal >= Matches[i+1].team2_goal){
                winner2 = Matches[i + 1].team1;
            } else {
                winner2 = Matches[i + 1].team2;
            }

            NewMatches[index] = new Types.Match(0, winner1, winner2);
            index++;
        }

        // Matches is replaced by a new four-element array holding the new quarter-final pairings.
        Matches = new Types.Match[4];

        for (int i = 0; i < 4; i++){
            Matches[i] = NewMatches[i];
        }
    }

    /// <summary>
    /// Same pairing as SetQuarter, reducing four matches to two; equal goals again favour team1.
    /// </summary>
    public void SetSemi(){

        Types.Match[] NewMatches = new Types.Match[2];

        int index = 0;

        for (int i = 0; i < Matches.Length; i += 2){

            Types.Team winner1 = null;
            Types.Team winner2 = null;

            if (Matches[i].team1_goal >= Matches[i].team2_goal){
                winner1 = Matches[i].team1;
            } else {
                winner1 = Matches[i].team2;
            }

            if (Matches[i+1].team1_goal >= Matches[i+1].team2_goal){
                winner2 = Matches[i + 1].team1;
            } else {
                winner2 = Matches[i + 1].team2;
            }

            NewMatches[index] = new Types.Match(0, winner1, winner2);
            index++;
        }

        Matches = new Types.Match[2];

        for (int i = 0; i < 2; i++){
            Matches[i] = NewMatches[i];
        }
    }

    /// <summary>
    /// Builds the single final from the two semi-finals, with team1 advancing on equal goals.
    /// </summary>
    public void SetFinal(){

        Types.Match NewMatch;

        Types.Team winner1 = null;
        Types.Team winner2 = null;

        if (Matches[0].team1_goal >= Matches[0].team2_goal){
            winner1 = Matches[0].team1;
        } else {
            winner1 = Matches[0].team2;
        }

        if (Matches[1].team1_goal >= Matches[1].team2_goal){
            winner2 = Matches[1].team1;
        } else {
            winner2 = Matches[1].team2;
        }

        NewMatch = new Types.Match(0, winner1, winner2);

        Matches = new Types.Match[1];

        Matches[0] = NewMatch;
    }

    /// <summary>
    /// Re-finds the round title each time: with the groups panel hidden by SetView, the name "Label
    /// - Group" resolves to the label in the active round panel, and lblGroup now points there.
    /// </summary>
    public void ShowRound16(){

        lblGroup = GameObject.Find("Label - Group").GetComponent<UILabel>();
        lblGroup.text = strRound16;

        for (int i = 0; i < 8; i++){

            // Picks the player's match from this round; if the player is not in it, m_MyMatch
            // keeps its previous match.
            if (Matches[i].team1.name == strSelectedTeam || Matches[i].team2.name == strSelectedTeam){
                m_MyMatch = Matches[i];
            }

            string goal1 = " ";
            if (Matches[i].team1_goal != -1){
                goal1 = Matches[i].team1_goal.ToString();
            }

            string goal2 = " ";
            if (Matches[i].team2_goal != -1){
                goal2 = Matches[i].team2_goal.ToString();
            }

            // Widgets are looked up by building their names, "Match1_Flag1" to "Match8_Flag1",
            // inside the active panel.
            UISprite match_flag1 = GameObject.Find("Match" + (i+1) + "_Flag1").GetComponent<UISprite>();
            UISprite match_flag2 = GameObject.Find("Match" + (i+1) + "_Flag2").GetComponent<UISprite>();

            match_flag1.spriteName = Matches[i].team1.flag;

            match_flag2.spriteName = Matches[i].team2.flag;

            UILabel lbl_Match = GameObject.Find("Label -  Match" + (i+1)).GetComponent<UILabel>();

            lbl_Match.text = LimitString(Matches[i].team1.name) + "  " + goal1 + "-" + goal2 + "  " + LimitString(Matches[i].team2.name);

            if (Matches[i].team1.name == strSelectedTeam || Matches[i].team2.name == strSelectedTeam){
                lbl_Match.color = new Color32(55, 110, 181, 255);
            } else {
                lbl_Match.color = new Color32(75, 75, 75, 255);
            }
        }
    }

    /// <summary>
    /// Same display as ShowRound16 for the four quarter-final matches.
    /// </summary>
    public void ShowQuarter(){

        lblGroup = GameObject.Find("Label - Group").GetComponent<UILabel>();
        lblGroup.text = strQuarter;

        for (int i = 0; i < 4; i++){

            if (Matches[i].team1.name == strSelectedTeam || Matches[i].team2.name == strSelectedTeam){
                m_MyMatch = Matches[i];
            }

            string goal1 = " ";
            if (Matches[i].team1_goal != -1){
                goal1 = Matches[i].team1_goal.ToString();
            }

            string goal2 = " ";
            if (Matches[i].team2_goal != -1){
                goal2 = Matches[i].team2_goal.ToString();
            }

            UISprite match_flag1 = GameObject.Find("Match" + (i+1) + "_Flag1").GetComponent<UISprite>();
            UISprite match_flag2 = GameObject.Find("Match" + (i+1) + "_Flag2").GetComponent<UISprite>();

            match_flag1.spriteName = Matches[i].team1.flag;

            match_flag2.spriteName = Matches[i].team2.flag;

            UILabel lbl_Match = GameObject.Find("Label -  Match" + (i+1)).GetComponent<UILabel>();
            lbl_Match.text = LimitString(Matches[i].team1.name) + "  " + goal1 + "-" + goal2 + "  " + LimitString(Matches[i].team2.name);

            if (Matches[i].team1.name == strSelectedTeam || Matches[i].team2.name == strSelectedTeam){
                lbl_Match.color = new Color32(55, 110, 181, 255);
            } else {
                lbl_Match.color = new Color32(75, 75, 75, 255);
            }
        }
    }

    /// <summary>
    /// Same display for the two semi-finals.
    /// </summary>
    public void ShowSemi(){

        lblGroup = GameObject.Find("Label - Group").GetComponent<UILabel>();
        lblGroup.text = strSemi;

        for (int i = 0; i < 2; i++){

            if (Matches[i].team1.name == strSelectedTeam || Matches[i].team2.name == strSelectedTeam){
                m_MyMatch = Matches[i];
            }

            string goal1 = " ";
            if (Matches[i].team1_goal != -1){
                goal1 = Matches[i].team1_goal.ToString();
            }

            string goal2 = " ";
            if (Matches[i].team2_goal != -1){
                goal2 = Matches[i].team2_goal.ToString();
            }

            UISprite match_flag1 = GameObject.Find("Match" + (i+1) + "_Flag1").GetComponent<UISprite>();
            UISprite match_flag2 = GameObject.Find("Match" + (i+1) + "_Flag2").GetComponent<UISprite>();

            match_flag1.spriteName = Matches[i].team1.flag;

            match_flag2.spriteName = Matches[i].team2.flag;

            UILabel lbl_Match = GameObject.Find("Label -  Match" + (i+1)).GetComponent<UILabel>();
            lbl_Match.text = LimitString(Matches[i].team1.name) + "  " + goal1 + "-" + goal2 + "  " + LimitString(Matches[i].team2.name);

            if (Matches[i].team1.name == strSelectedTeam || Matches[i].team2.name == strSelectedTeam){
                lbl_Match.color = new Color32(55, 110, 181, 255);
            } else {
                lbl_Match.color = new Color32(75, 75, 75, 255);
            }
        }
    }

    /// <summary>
    /// The player's match is taken as the only final without a name check; PlayNext ends the run on
    /// a semi-final loss, so the final is reached only by advancing.
    /// </summary>
    public void ShowFinal(){
        
        lblGroup = GameObject.Find("Label - Group").GetComponent<UILabel>();
        lblGroup.text = strFinal;

        m_MyMatch = Matches[0];

        string goal1 = " ";
        if (Matches[0].team1_goal != -1){
            goal1 = Matches[0].team1_goal.ToString();
        }

        string goal2 = " ";
        if (Matches[0].team2_goal != -1){
            goal2 = Matches[0].team2_goal.ToString();
        }

        UISprite match_flag1 = GameObject.Find("Match1_Flag1").GetComponent<UISprite>();
        UISprite match_flag2 = GameObject.Find("Match1_Flag2").GetComponent<UISprite>();

        match_flag1.spriteName = Matches[0].team1.flag;

        match_flag2.spriteName = Matches[0].team2.flag;

        UILabel lbl_Match = GameObject.Find("Label -  Match1").GetComponent<UILabel>();
        lbl_Match.text = LimitString(Matches[0].team1.name) + "  " + goal1 + "-" + goal2 + "  " + LimitString(Matches[0].team2.name);
        // The single final is always highlighted.
        lbl_Match.color = new Color32(55, 110, 181, 255);
    }

    /// <summary>
    /// Shows the match panel, puts the player's team in team1, and loads the Game scene one second
    /// later. The swap matters because SetMatchScore scores only team1 and PlayNext treats
    /// team1_goal &lt; team2_goal as the player's loss, so a draw counts as not losing.
    /// </summary>
    public void ShowMatch(){
        
        m_Match.SetActive(true);

        if (m_MyMatch.team2.name == strSelectedTeam){
            Types.Team temp = m_MyMatch.team1;
            m_MyMatch.team1 = m_MyMatch.team2;
            m_MyMatch.team2 = temp;
        }

        UISprite match_flag1 = GameObject.Find("Match1_Flag1").GetComponent<UISprite>();
        UISprite match_flag2 = GameObject.Find("Match1_Flag2").GetComponent<UISprite>();

        match_flag1.spriteName = m_MyMatch.team1.flag;

        match_flag2.spriteName = m_MyMatch.team2.flag;

        UILabel lbl_Match = GameObject.Find("Label -  Match1").GetComponent<UILabel>();
        lbl_Match.text = LimitString(m_MyMatch.team1.name) + "   -   " + LimitString(m_MyMatch.team2.name);

        // Invoke calls the method by its string name, so renaming LoadGame without updating this
        // string stops the scene load.
        Invoke("LoadGame", 1f);
    }

    public void LoadGame(){
        // Loads the scene named "Game" asynchronously; that scene must be included in the build.
        Application.LoadLevelAsync("Game");
    }

    /// <summary>
    /// Hides every tournament panel and then shows the one for m_GameState, unless a match is about
    /// to start, when everything stays hidden so that ShowMatch can show only the match panel. The
    /// null checks skip panels that could not be found.
    /// </summary>
    public void SetView(){	
		
		Debug.Log("SetView: " + m_GameState + " " + bPlayMatch);

		// The menu is hidden only when leaving the Menu state, so staying in Menu does not switch
		// it off and on.
		if (m_Menu && m_GameState != GameState.Menu){
			m_Menu.SetActive(false);
		}
		
        if (m_Teams){
            m_Teams.SetActive(false);
        }

        if (m_Groups){
            m_Groups.SetActive(false);
        }

        if (m_Round16){
            m_Round16.SetActive(false);
        }

        if (m_Quarter){
            m_Quarter.SetActive(false);
        }

        if (m_Semi){
            m_Semi.SetActive(false);
        }

        if (m_Final){
            m_Final.SetActive(false);
        }

        if (m_Match){
            m_Match.SetActive(false);
        }

        // PlayNext calls SetView while bPlayMatch is still true, so this return leaves all panels
        // hidden before ShowMatch runs.
        if (bPlayMatch){
            return;
        }

        // End has no panel branch, so in that state every panel stays hidden.
        if (m_Menu && m_GameState == GameState.Menu){
			m_Menu.SetActive(true);
		}
		else if (m_Teams && m_GameState == GameState.ChooseTeam){
			m_Teams.SetActive(true);
		}
        else if (m_Groups && m_GameState == GameState.Groups){
            m_Groups.SetActive(true);
        }
        else if (m_Round16 && m_GameState == GameState.Round16){
            m_Round16.SetActive(true);
        }
        else if (m_Quarter && m_GameState == GameState.Quarter){
            m_Quarter.SetActive(true);
        }
        else if (m_Semi && m_GameState == GameState.Semi){
            m_Semi.SetActive(true);
        }
        else if (m_Final && m_GameState == GameState.Final){
            m_Final.SetActive(true);
        }
    }

	/// <summary>
	/// Closes the tournament: hides the round panels, shows the end popup, adds 1000 for a win,
	/// clamps the score at 0 and compares it with the best. E.g. best 800 and score 1240 saves 1240
	/// and hides the best line; score 500 shows "BEST SCORE: 800".
	/// </summary>
	public void GameOver(bool win){
		
		if (m_Groups){
			m_Groups.SetActive(false);
		}
		if (m_Round16){
			m_Round16.SetActive(false);
		}
		if (m_Quarter){
			m_Quarter.SetActive(false);
		}
		if (m_Semi){
			m_Semi.SetActive(false);
		}
		if (m_Final){
			m_Final.SetActive(false);
		}
		
		m_Endpopup.SetActive(true);
		
		// Found by name, so these two objects must still be active when GameOver runs.
		GameObject.Find("01_share").SetActive(false);
		GameObject.Find("03_score").SetActive(false);

		if (win){
			iScore += 1000;
			lblEndResult.text = strWin;
			m_EndEffectObject.SetActive(true);
		} else {
			lblEndResult.text = strLost;
		}

		if (iScore < 0){
			iScore = 0;
		}
		
		lblEndScore.text = "" + iScore;
				
		// A zero score never becomes a best, and an equal score counts as a new best and is saved
		// again.
		if (iScore >= iHighScore && iScore != 0){
			m_BestscoreObject.SetActive(false);
			PlayerPrefs.SetInt("HIGHSCORE", (int)iScore);
		} else {
			// With no earlier best, the best-score line stays hidden.
			if (iHighScore != 0){
				m_BestscoreObject.SetActive(true);
				lblBestScore.text = strBestScore + iHighScore;
			}
		}
	}

	/// <summary>
	/// A parameterless wrapper so that Invoke, which cannot pass arguments, can end the run as a
	/// loss after a delay.
	/// </summary>
	public void ShowGameOver(){
		GameOver(false);
	}

	/// <summary>
	/// Advances the tournament on each press. If a match is pending it starts it; otherwise, in
	/// each stage, a results press scores the player's match and simulates the rest, and the
	/// following press builds and shows the next fixtures and sets bPlayMatch.
	/// </summary>
	public void PlayNext(){
        Debug.Log("PlayNext: " + iMatchIndex);

		if (m_SoundSource){
			m_SoundSource.PlayOneShot(m_ClickSound);
		}
		
		if (bPlayMatch){
			
			// Hiding the banner also rotates its provider, and SetView must run before bPlayMatch
			// is cleared so that it returns with every panel hidden.
			HideBanner();

			SetView();

			bPlayMatch = false;
			
			ShowMatch();
		}
        else {

            if (m_GameState == GameState.Menu){
                // From the menu the first press only opens team selection; strSelectedTeam must be
                // set before the next press.
                m_GameState = GameState.ChooseTeam;
                SetView();
            }
            else if (m_GameState == GameState.ChooseTeam){
                m_GameState = GameState.Groups;
                SetView();
                // Builds the groups and shows matchday 0 for the selected team; bPlayMatch makes
                // the next press start the first match.
                SetGroups();

                bPlayMatch = true;
            }
			else if (m_GameState == GameState.Final){
				
				if (bShowResults){

					UILabel lbl_Result = GameObject.Find ("Label - Group").GetComponent<UILabel>();
					lbl_Result.text = strResult;

					// In the final only the player's match is scored; there are no other matches
					// to simulate.
					SetMatchScore(m_MyMatch);

					if (m_MyMatch.team1_goal < m_MyMatch.team2_goal){
						ShowFinal();
						GameObject.Find("btn_play").SetActive(false);
						// On a lost final the result stays on screen for two seconds with the play
						// button removed before the loss popup.
						Invoke("ShowGameOver", 2f);
					} else {
						// A win or a draw in the final ends the run as a win straight away, adding
						// the 1000 bonus.
						GameOver(true);
					}
				} else {
					// Reached with bShowResults false, which the semi-final results press sets
					// after advancing the state to Final.
					SetFinal();

					SetView();

					bPlayMatch = true;
					bShowResults = true;

					ShowFinal();
				}
			}
            else if (m_GameState == GameState.Semi){

                if (bShowResults){

					UILabel lbl_Result = GameObject.Find ("Label - Group").GetComponent<UILabel>();
					lbl_Result.text = strResults;

					SetMatchScore(m_MyMatch);

					PlayOtherTeams2();

					// A loss shows the round's results for two seconds and then the loss popup;
					// return skips the ShowSemi call at the end of the branch.
					if (m_MyMatch.team1_goal < m_MyMatch.team2_goal){
						ShowSemi();
						GameObject.Find("btn_play").SetActive(false);
						Invoke("ShowGameOver", 2f);
						return;
					} else {
						// On advancing, the state moves to Final but the semi results stay on
						// screen, and the next press reaches the Final else-branch to build the
						// final.
						bShowResults = false;
						m_GameState = GameState.Final;
					}
                } else {
                    // Builds the two semi-finals from the quarter-final results before they are
                    // shown.
                    SetSemi();

                    SetView();

                    bPlayMatch = true;
                    bShowResults = true;
                }

				ShowSemi();
            }
            else if (m_GameState == GameState.Quarter){

                if (bShowResults){

					UILabel lbl_Result = GameObject.Find ("Label - Group").GetComponent<UILabel>();
					lbl_Result.text = strResults;

					SetMatchScore(m_MyMatch);

					PlayOtherTeams2();

					if (m_MyMatch.team1_goal < m_MyMatch.team2_goal){
						ShowQuarter();
						GameObject.Find("btn_play").SetActive(false);
						Invoke("ShowGameOver", 2f);
						return;
					} else {
						// The state moves to Semi while the quarter-final results are still shown;
						// the next press builds the semis.
						bShowResults = false;
						m_GameState = GameState.Semi;
					}
                } else {
                    SetQuarter();

					SetView();

					bPlayMatch = true;
                    bShowResults = true;
                }

				ShowQuarter();
            }
            else if (m_GameState == GameState.Round16){

                if (bShowResults){

					UILabel lbl_Result = GameObject.Find ("Label - Group").GetComponent<UILabel>();
					lbl_Result.text = strResults;

					SetMatchScore(m_MyMatch);

					PlayOtherTeams2();

					if (m_MyMatch.team1_goal < m_MyMatch.team2_goal){
						ShowRound16();
						GameObject.Find("btn_play").SetActive(false);
						Invoke("ShowGameOver", 2f);
						return;
					} else {
						bShowResults = false;
						m_GameState = GameState.Quarter;
					}
                } else {
                    // First press after the group stage: the knockout bracket is built from the
                    // sorted groups, and the run ends at once if the selected team did not
                    // qualify.
                    SetRound16();

                    if (bPlayoff){

                        SetView();

						bPlayMatch = true;
                        bShowResults = true;

                    } else {

                        Debug.Log("GameOver!");
						// Not qualifying ends the run as a loss, so the score gets no win bonus.
						GameOver(false);

                        return;
                    }
                }

				ShowRound16();
            }
            else if (m_GameState == GameState.Groups){

                if (bShowResults){

                    // Results view: the player's match has been played, so it is scored, the rest
                    // of the matchday is simulated and the groups are re-sorted before the table
                    // is redrawn.
                    lblNext.text = strLastResult;

                    SetMatchScore(m_MyMatch);

                    PlayOtherTeams();

                    bShowResults = false;

                    // After the third matchday, which starts at iMatchIndex 4, the state moves to
                    // Round16, so the next press enters the Round16 else-branch with bShowResults
                    // already false.
                    if (iMatchIndex == 4){
                        Debug.Log("END OF GROUP MATCHES");

                        m_GameState = GameState.Round16;
                    }
                } else {
                    lblNext.text = strNextMatches;

                    // Moves to the next matchday, 0 to 2 to 4, and sets up the next match;
                    // ShowGroups then shows the new fixtures and picks m_MyMatch from them.
                    iMatchIndex += 2;

                    bPlayMatch = true;
                    bShowResults = true;
                }

                ShowGroups();
            }
        }
    }

	/// <summary>
	/// Attaches a one-shot result handler and starts the purchase; granting premium is done by
	/// OnPurchaseFinished through the listener Start registered.
	/// </summary>
	public void BuyNoAds(){
		UM_InAppPurchaseManager.OnPurchaseFlowFinishedAction += OnPurchaseFlowFinishedAction;
		SA_Singleton<UM_InAppPurchaseManager>.instance.Purchase(NOADS_PRODUCT_ID);
	}

	/// <summary>
	/// Grants premium on a successful purchase: the banner is hidden, the flag is saved and the
	/// purchase buttons are removed; a failed purchase is only logged.
	/// </summary>
	private void OnPurchaseFinished(CEvent e) {
        UM_PurchaseResult result = e.data as UM_PurchaseResult;
        if (result.isSuccess) {
            Debug.Log("Product " + result.product.id + " purchase Success");

			// HideBanner runs before bPremium is set, because it returns at once for premium users
			// and the current banner would stay up.
			HideBanner();
			bPremium = true;
			PlayerPrefs.SetInt("PREMIUM", 1);
			// Saved at once so that Start finds PREMIUM set to 1 on the next launch.
			PlayerPrefs.Save();
			btnNoAds.SetActive(false);
			btnRestore.SetActive(false);
			m_RestoreCover.SetActive(false);
        } else {
            Debug.Log("Product " + result.product.id + " purchase Failed");
        }
    }
    
    
    private void OnConnectFinished(CEvent e) {
        UM_BillingConnectionResult result = e.data as UM_BillingConnectionResult;
        if (result.isSuccess) {
            Debug.Log("Billing init Success");
        } else {
            Debug.Log("Billing init Failed");
        }
    }

    
    /// <summary>
    /// Detaches itself first, so each BuyNoAds call gets exactly one logged result.
    /// </summary>
    private void OnPurchaseFlowFinishedAction(UM_PurchaseResult result) {
        UM_InAppPurchaseManager.OnPurchaseFlowFinishedAction -= OnPurchaseFlowFinishedAction;
        
        
        if (result.isSuccess) {
            Debug.Log("Product2 " + result.product.id + " purchase Success");
        } else {
            Debug.Log("Product2 " + result.product.id + " purchase Failed");
        }
    }
    
    /// <summary>
    /// Detaches after the first connection result, so later reconnects are not logged by this
    /// handler.
    /// </summary>
    private void OnBillingConnectFinishedAction(UM_BillingConnectionResult result) {
        UM_InAppPurchaseManager.OnBillingConnectFinishedAction -= OnBillingConnectFinishedAction;
        
        if (result.isSuccess) {
            Debug.Log("Connected");
        } else {
            Debug.Log("Failed to connect");
        }
    }
}
