/*
 * Gathers the game's settings in one class: store product ids and coin amounts, achievement and
 * leaderboard ids with coin rewards, ad and store-page identifiers, vehicle and episode tables,
 * per-level limits, and mutable runtime state. Const members are fixed at compile time. The static
 * fields are shared state that gameplay scripts read and change; WomanMovement, for example, reads
 * currentGate and civilianSpeed, counts escapes in CivilianEscape and decrements totalFoodPerLevel
 * in place. Static fields are not reset when a scene loads, so a value changed during play keeps
 * it until code assigns it again.
 */
using UnityEngine;

public class Constants
{
	
	public const string INAPP_KEY = "YOUR_GOOGLE_PLAY_LICENSE_KEY";
	
	/// <summary>
	/// A three-letter ISO 4217 currency code, kept as a const so every caller sees the same value.
	/// </summary>
	public const string INAPP_CURRENCY = "USD";
	//------------ Inapp Package Id's-------//
	
	public const string PACKAGE_1 = "com.brilaro.hsj.coins1000";
	public const string PACKAGE_2 = "com.brilaro.hsj.coins2500";
	public const string PACKAGE_3 = "com.brilaro.sbd.coins1800";
	public const string PACKAGE_4 = "com.brilaro.sbd.coins3500";
	
	public const string REMOVEADS = "com.brilaro.hsj.removead";
	public const string UNLOCKALLEPISODE = "com.brilaro.sbd.unlockepi";
	public const string UNLOCKALLVEHICLE = "com.brilaro.sbd.unlockveh";
	public const string UNLOCKALL = "com.brilaro.sbd.unlockall";
	
	//---------- Inapp Package Amount -----//
	
	public const int PACKAGE_1_AMOUNT = 1000;
	public const int PACKAGE_2_AMOUNT = 2500;
	public const int PACKAGE_3_AMOUNT = 1800;
	public const int PACKAGE_4_AMOUNT = 3500;
	
	//--------acheivement ids--------------//
	public const string ACIDFBFAN = "YOUR_ACHIEVEMENT_ID_FBFAN";
	public const string ACIDSUPPORTER = "YOUR_ACHIEVEMENT_ID_SUPPORTER";
	public const string ACIDTWITTERANNOUNCER = "YOUR_ACHIEVEMENT_ID_TWITTERANNOUNCER";
	public const string ACIDRIDER = "YOUR_ACHIEVEMENT_ID_RIDER";
	public const string ACIDDRIVER = "YOUR_ACHIEVEMENT_ID_DRIVER";
	public const string ACIDPARKER = "YOUR_ACHIEVEMENT_ID_PARKER";
	public const string ACIDBUSMAN = "YOUR_ACHIEVEMENT_ID_BUSMAN";
	public const string ACIDHONKER = "YOUR_ACHIEVEMENT_ID_HONKER";
	public const string ACIDLASHER = "YOUR_ACHIEVEMENT_ID_LASHER";
	public const string ACIDCHAUFFEUR = "YOUR_ACHIEVEMENT_ID_CHAUFFEUR";
	public const string ACIDCABBY = "YOUR_ACHIEVEMENT_ID_CABBY";
	public const string ACIDTHIRLLLOVER = "YOUR_ACHIEVEMENT_ID_THRILLLOVER";
	public const string ACIDMASTERBLASTER = "";
	public const string ACIDTURNKEY = "";
	public const string ACIDEXPLORER = "YOUR_ACHIEVEMENT_ID_EXPLORER";
	public const string ACIDSHOPPINGKING = "";
	public const string ACIDALLOUT = "";
	public const string ACIDMANOFMEANS = "YOUR_ACHIEVEMENT_ID_MANOFMEANS";
	
	//--------leaderboard ids--------------//
	public const string LIDTHEBENEFACTOR = "YOUR_LEADERBOARD_ID_THEBENEFACTOR";
	public const string LIDMASTERBLASTER = "YOUR_LEADERBOARD_ID_MASTERBLASTER";
	//-------- Admob , Revmob , Vungle-----//
	public const string INTERSTITIAL_ID_IOS = "YOUR_INTERSTITIAL_ID_IOS";
	public const string INTERSTITIAL_ID_ANDROID = "YOUR_INTERSTITIAL_ID_ANDROID";
	public const string BANNER_ID_IOS = "";
	public const string BANNER_ID_ANDROID = "";
	public const string GAME_NAME = "com.brilaro.angry.attack3d.elephant";
	
	//----------URL's--------------//
	public const string FACEBOOK_LINK = "http://www.facebook.com/YOUR_PAGE_ID";
	public const string TWITTER_LINK = "http://www.twitter.com/Brilaro";
	public const string AMAZON_RATEUS_LINK = "http://www.amazon.com/s/ref=nb_sb_noss?url=search-alias%3Daps&field-keywords=brilaro";
	public const string ANDROID_RATEUS_LINK = "market://details?id=com.brilaro.simulator.angry.bull";
    /// <summary>
    /// Unlike the links above, the two iOS store strings are static fields rather than consts, so
    /// they can be reassigned at run time.
    /// </summary>
    public static string iOS7AppStoreURLFormat = "itms-apps://itunes.apple.com/app/idYOUR_APP_ID?at=YOUR_AFFILIATE_TOKEN";
    public static string iOSAppStoreURLFormat = "itms-apps://ax.itunes.apple.com/WebObjects/MZStore.woa/wa/viewContentsUserReviews?type=Purple+Software&id=YOUR_APP_ID";
    //----------------------------------//
    public static float civilianSpeed = 950f;
    public static float bikerSpeed = 480f;
    public const int COINSTOSKIPLEVEL = 50;			
    public const int LEVELCOMPLETEREWARD = 50;
    /// <summary>
    /// Shared by every civilian: each one that reaches the last waypoint of its path adds one, so
    /// the total covers all civilians since the field was last assigned.
    /// </summary>
    public static int CivilianEscape = 0;
	
	//------------pricing-------------------------//
	public static string[] vehicleNameArray = {"kkkkV", "kkkk", "vehicle", "vehiclea", "vehicle ", "monster vehicle"};
	/// <summary>
	/// The stat tables are indexed by vehicle but differ in length: speed, acceleration, selection,
	/// fuel and strength have five entries, handling, braking and resistance four, and names and
	/// prices six. An index that is valid in one table may be out of range in another.
	/// </summary>
	public static int[] vehicleSpeedArray = {10,13,15,12,15};
	public static int[] vehicleHandlingArray = {10,13,15,15};
	public static int[] vehicleBrakingArray = {10,13,15,15};
	public static int[] vehicleResistanceArray = {10,13,15,15};
	public static int[] vehicleAccelerationArray = {10,13,15,12,15};
	public static float[] vehicleSelectionArray = { 0.2f, 0.4f, 0.6f, 0.8f, 1.0f};
	public static int[] vehicleFuelArray = {3,3,7,9,15};
	public static int[] vehicleStrengthArray = {5,5,7,8,15};
	/// <summary>
	/// The first entry here and in episodePriceArray is 0, so index 0 costs nothing; later entries
	/// rise, for example 300 for index 1.
	/// </summary>
	public static int[] vehiclePriceArray = {0, 300, 500, 2500, 4000, 6000};
	public static int[] episodePriceArray = {0, 1000 , 2000 , 2400};
	public static string[] episodeNameArray = {"Episode 1", "Episode 2", "Episode 3" , "Episode 4"};
	public static bool ChallengeState = false;
	public static int ChallengeReward = 20;
	public static bool CameraChange = false;
	/// <summary>
	/// Only row 0 exists, indexed as [episode - 1, level - 1], so any episode other than 1
	/// throws. Each row needs levelsPerEpisode (18) entries.
	/// </summary>
	public static float [,]  timePerLevel = new float[,] {{ 13000f, 360f, 420f, 480f, 540f, 600f, 660f, 720f, 780f, 840f, 900f, 960f, 1020f, 1080f, 1120f, 1180f, 1240f, 1300f}};
	/// <summary>
	/// Indexed like timePerLevel, but also used as a live counter: WomanMovement.CivilianDestroy
	/// decrements the current level's entry and ends the game once it reaches 0. For example, level
	/// 3 starts at 5, so the fifth civilian to finish its path ends the level. The entry stays
	/// lowered afterwards unless something assigns it again.
	/// </summary>
	public static int [,]  totalFoodPerLevel = new int[,] {{ 4, 4, 5, 6, 7, 8, 8, 9, 10, 10, 11, 11, 12, 12, 13, 15, 16, 17}};
	public static float walkSpeed = 31f;
	public static int roarCount = 0;
	public static float turnSpeed = 50f;
	public static float runMotorMax = 0.65f;
	public static int scorePerHurdle = 5;
	public static int timescale = 60;
	public static bool timedOut = false;
	public static bool isWhip = false;
	public static string hudrlParentName = null;
	public static float cameraDistance = 0f;
	public static float cameraHeight = 0f;
	
	/// <summary>
	/// All three episode scene constants hold the same value, so whichever one is used yields the
	/// same scene name.
	/// </summary>
	public const string SCENE_EPISODE1 = "Episode01";
	public const string SCENE_EPISODE2 = "Episode01";
	public const string SCENE_EPISODE3 = "Episode01";
	public const string SCENE_MENU = "MenuScene";
	
	
	/// <summary>
	/// Matches the 18 columns of timePerLevel and totalFoodPerLevel; totalLevels below holds the
	/// same count.
	/// </summary>
	public const int levelsPerEpisode = 18;
	public const int numOfPaths = 1;
	/// <summary>
	/// Gates, and their paths, are numbered 0 to 8; Random.Range(0, totalNumOfGates) picks one,
	/// since its upper bound is exclusive.
	/// </summary>
	public const int totalNumOfGates = 9;
	public const int numoffighterpositions = 5;
	public const int numofcameraflashpositions = 8;
	public const int totalLevels = 18;
	
	//--------achievement rewards--------------//
	public const int ACIDFBFANCOMPLETEDREWARD = 10;
	public const int ACIDSUPPORTERCOMPLETEDREWARD = 10;
	public const int ACIDTWITTERANNOUNCERCOMPLETEDREWARD = 10;
	public const int ACIDRIDERCOMPLETEDREWARD = 5;
	public const int ACIDDRIVERCOMPLETEDREWARD = 10;
	public const int ACIDPARKERCOMPLETEDREWARD = 20;
	public const int ACIDBUSMANCOMPLETEDREWARD = 40;
	public const int ACIDHONKERCOMPLETEDREWARD = 5;
	public const int ACIDLASHERCOMPLETEDREWARD = 10;
	public const int ACIDCHAUFFEURCOMPLETEDREWARD = 15;
	public const int ACIDCABBYCOMPLETEDREWARD = 20;
	public const int ACIDTHIRLLLOVERCOMPLETEDREWARD = 0;
	public const int ACIDMASTERBLASTERCOMPLETEDREWARD = 50;
	public const int ACIDTURNKEYCOMPLETEDREWARD = 75;
	public const int ACIDEXPLORERCOMPLETEDREWARD = 0;
	public const int ACIDSHOPPINGKINGCOMPLETEDREWARD = 50;
	public const int ACIDALLOUTCOMPLETEDREWARD = 75;
	public const int ACIDMANOFMEANSCOMPLETEDREWARD = 0;
	/// <summary>
	/// Starts at 0 as a static int. WomanMovement.Awake reads it to pick which path a new civilian
	/// follows, so it must be set before that civilian is instantiated.
	/// </summary>
	public static int currentGate ;
	
	public const string PUBLISHER_ID = "YOUR_PUBLISHER_ID";
	public const string CROSSPROMOTION_ID_ANDROID = "YOUR_CROSSPROMOTION_AD_UNIT_ID";
	public const string Deer = "Deer";
	public const string Zebra = "Zebra";
	public const string Buffalo = "Bufallo";
    public const string BundleID = "com.brilaro.simulator.angry.bull";
}
