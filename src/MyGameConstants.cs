/*
 * Central settings for the game: app and store identifiers, ad network keys and ad space names,
 * coin rewards and coin pack contents, fonts, languages and object name prefixes. The const
 * members are fixed at compile time, while the static fields can be changed at run time. The three
 * database connection strings stay null until MyGameManager.Start builds them from the data file
 * names.
 */
using UnityEngine;

public class MyGameConstants {
	
	public const string APP_NAME_DEFAULT = "Move the Blocks";
	public const string APP_BUNDLE_NAME = "com.dratavan.movetheblocks";
	
	public const string AD_NETWORK_SELECT_URL = "http://company.example/select_ad_network_v2.php";
	public const string IN_APP_AD_URL = "http://company.example/in_app_ad.php";
	public const string IN_APP_AD_PLATFORM = "1";
	
	public const int MAX_VIDEO_PLAY_PER_DAY = 3;
	
	public const string VUNGLE_APP_ID = "YOUR_VUNGLE_APP_ID";
	public const string UNITY_AD_ID = "YOUR_UNITY_ADS_GAME_ID";
	
	public const string FLURRY_APP_API_KEY = "YOUR_FLURRY_API_KEY";
	/// <summary>
	/// MyFlurryManager compares incoming space names with these in banner, interstitial, video
	/// order, so each must equal the name Flurry reports and they must differ from one another.
	/// </summary>
	public const string FLURRY_ID_BANNER = "Move the Blocks - Banner";
	public const string FLURRY_ID_INTERSTITIAL = "Move the Blocks - Interstitial";
	public const string FLURRY_ID_VIDEO = "Move the Blocks - Video";
	
	public const string INMOBI_ID = "YOUR_INMOBI_ID";
	
	public const string ADMOB_ID_BANNER_ANDROID = "YOUR_ADMOB_BANNER_UNIT_ID";
	public const string ADMOB_ID_INTERSTITIAL_ANDROID = "YOUR_ADMOB_INTERSTITIAL_UNIT_ID";
	public const string ADMOB_TEST_DEVICE = "YOUR_ADMOB_TEST_DEVICE_ID";
	public const int ADMOB_NUMBER_SCREENS_FOR_INTERSTITIAL = 70;
	
	public const string TAPJOY_APPID = "YOUR_TAPJOY_APP_ID";
	public const string TAPJOY_SECRETKEY = "YOUR_TAPJOY_SECRET_KEY";
	
	public const string ADCOLONY_CLIENT_OPTIONS = "version:1.00,store:google";
	public const string ADCOLONY_APPID = "YOUR_ADCOLONY_APP_ID";
	public const string ADCOLONY_ZONEID = "YOUR_ADCOLONY_ZONE_ID";
	
	public const string GOOGLE_PLAY_SECRET = "YOUR_GOOGLE_PLAY_PUBLIC_KEY";
	
	/// <summary>
	/// Pack IDs pair by their number with the COIN_PACKn_COIN_AMOUNT and COIN_PACKn_DEFAULT_PRICE
	/// fields below.
	/// </summary>
	public const string COIN_PACK1_ID = "coinpack1";
	public const string COIN_PACK2_ID = "coinpack2";
	public const string COIN_PACK3_ID = "coinpack3";
	public const string COIN_PACK4_ID = "coinpack4";
	public const string COIN_PACK5_ID = "coinpack5";
	
	/// <summary>
	/// MyGameManager saves this on first launch as the balance itself, not as an addition to a
	/// saved one.
	/// </summary>
	public const int COIN_FIRST_TIME = 20;
	public const int COIN_FREE_PER_DAY = 1;
	public const int COIN_SOLVE_LEVEL = 0;
	public const int COIN_SOLVE_STAGE = 5;
	public const int COIN_SOLVE_CATEGORY = 10;
	public const int COIN_HINT_SHOW_LETTER = 1;
	/// <summary>
	/// MyFacebookManager adds this each time its feed dialog is opened.
	/// </summary>
	public const int COIN_FACEBOOK_APP_SHARE = 10;
	public const int COIN_FACEBOOK_LIKE_US = 10;
	public const int COIN_RATE_APP = 10;
	public const int COIN_WATCH_VIDEO = 1;
	
	public const string APP_MARKET_URL = "market://details?id=com.dratavan.movetheblocks";
	public const string APP_WEB_URL = "http://play.google.com/store/apps/details?id=com.dratavan.movetheblocks";
	public const string COMPANY_NAME = "DrataVan";
	public const string COMPANY_URL = "www.company.example";
	public const string WEBSITE_URL = "market://search?q=pub:DrataVan";
	public const string FACEBOOK_PAGE_URL = "http://www.facebook.com/dratavan";
	public const string FACEBOOK_MARKET_URL = "fb://page/YOUR_FACEBOOK_PAGE_ID";
	
	public const bool USE_CHOOSE_CATEGORY = true;
	public const bool USE_CHOOSE_STAGE = true;
	public const bool USE_CHOOSE_LEVEL = true;
	public const bool USE_IMAGE_IN_LEVEL_BUTTON = false;
	
	public const bool ONLY_USE_DEFAULT_LANGUAGE = false;
	public const string DEFAULT_LANGUAGE = "English";
	public const bool SUPPORT_KOREAN = true;
	
	/// <summary>
	/// A prefix is added to an index to name generated objects; the in-app ad with index 2 is named
	/// "7002", and names of two kinds stay apart only while indexes stay below 1000.
	/// </summary>
	public const int PREFIX_ANSWER_ID = 1000;
	public const int PREFIX_OPTION_ID = 2000;
	public const int PREFIX_OPTION_BACK_ID = 3000;
	public const int PREFIX_ANSWER_BLANK_SPACE_ID = 4000;
	public const int PREFIX_STAGE_BUTTON_ID = 5000;
	public const int PREFIX_LEVEL_BUTTON_ID = 6000;
	public const int PREFIX_IN_APP_AD_ID = 7000;
	
	/// <summary>
	/// MyGameManager.Start sets each to "URI=file:" plus the persistent data path, a slash and the
	/// matching file name below.
	/// </summary>
	public static string DB_CONNECTION_STRING_FILE_QUESTION;
	public static string DB_CONNECTION_STRING_FILE_GAMESTATE;
	public static string DB_CONNECTION_STRING_FILE_HINT;
	
	public static int COIN_PACK1_COIN_AMOUNT = 20;
	public static int COIN_PACK2_COIN_AMOUNT = 50;
	public static int COIN_PACK3_COIN_AMOUNT = 150;
	public static int COIN_PACK4_COIN_AMOUNT = 400;
	public static int COIN_PACK5_COIN_AMOUNT = 1000;
	
	public static string COIN_PACK1_DEFAULT_PRICE = "$0.99";
	public static string COIN_PACK2_DEFAULT_PRICE = "$1.99";
	public static string COIN_PACK3_DEFAULT_PRICE = "$4.99";
	public static string COIN_PACK4_DEFAULT_PRICE = "$9.99";
	public static string COIN_PACK5_DEFAULT_PRICE = "$19.99";
	
	/// <summary>
	/// MyGameManager copies these from streaming assets to persistent data; the question file is
	/// overwritten on every start, the other two only when missing.
	/// </summary>
	public static string FILE_QUESTION_NAME = "libquest.dll";
	public static string FILE_GAMESTATE_NAME = "libgamestate.dll";
	public static string FILE_HINT_NAME = "libhint.dll";
	
	public static string FONT_TITLE_KOREAN = "Fonts/aHanuiM";
	public static string FONT_TITLE_LATIN = "Fonts/Cabin-Bold-TTF";
	public static string FONT_MESSAGE_LATIN = "Fonts/MICROSS";
	public static string FONT_MESSAGE_KOREAN = "Fonts/aHanuiL";
	public static string FONT_OTHER_LATIN = "Fonts/Broadway_latin";
	public static string FONT_OTHER_KOREAN = "Fonts/aHanuiM";
	
	public static float FONT_TITLE_KOREAN_Y_CHANGE = 0.03f;
	public static float FONT_MESSAGE_KOREAN_Y_CHANGE = 0.05f;
	public static float FONT_OTHER_KOREAN_Y_CHANGE = 0.03f;
	
	/// <summary>
	/// MyGameManager compares Application.systemLanguage names with these entries exactly, so each
	/// must be spelled as that enum value; an unmatched system language falls back to
	/// DEFAULT_LANGUAGE.
	/// </summary>
	public static string[] AVAILABLE_LANGUAGES = new string[] {"English", "Spanish", "Korean", "Portuguese"};
	
	/// <summary>
	/// Only ids 1 to 3 have names; 0, negative or higher ids all return "No category".
	/// </summary>
	public static string GetCategoryName(int categoryId) {
		switch(categoryId) {
			case 1:
				return "Category1";
			case 2:
				return "Category2";
			case 3:
				return "Category3";
			default:
				return "No category";
		}
	}
}
