/*
 * Static accessors that read and write game settings and progress in Unity PlayerPrefs, one load
 * and save pair per key. Each pair uses a fixed key string, so both methods must spell it the same
 * way. Getters return the PlayerPrefs defaults when a key was never written, 0 for ints. Nothing
 * here calls PlayerPrefs.Save, so when writes reach disk is left to Unity.
 */
using UnityEngine;

public class MyPlayerPrefsManager {
	
	
	public static int loadIfTutorial(){
		return PlayerPrefs.GetInt("ifTutorial");
	}
	public static void saveIfTutorial(int value){
		PlayerPrefs.SetInt("ifTutorial",value);
	}
	
	/// <summary>
	/// This key starts with a capital I, unlike the other flag keys; renaming it would leave stored
	/// values under the old key.
	/// </summary>
	public static int loadIfShowHintDialogbox(){
		return PlayerPrefs.GetInt("IfShowHintDialogbox");
	}
	public static void saveIfShowHintDialogbox(int value){
		PlayerPrefs.SetInt("IfShowHintDialogbox" , value);
	}
	
	
	/// <summary>
	/// Date values are kept as strings; nothing here parses them.
	/// </summary>
	public static string loadLastVideoDateTime(){
		return PlayerPrefs.GetString("lastVideoDateTime");
	}
	public static void saveLastVideoDateTime(string value){
		PlayerPrefs.SetString("lastVideoDateTime" , value);
	}
	
	public static int loadVideoPlayTimes(){
		return PlayerPrefs.GetInt("videoPlayTimes");
	}
	public static void saveVideoPlayTimes(int value){
		PlayerPrefs.SetInt("videoPlayTimes" , value);
	}
	
	
	/// <summary>
	/// An unwritten key reads as 0, the same as a stored 0.
	/// </summary>
	public static int loadZeroIfFirstTimeHelp(){
		return PlayerPrefs.GetInt("zeroIfFirstTimeHelp");
	}
	public static void saveZeroIfFirstTimeHelp(int value){
		PlayerPrefs.SetInt("zeroIfFirstTimeHelp" , value);
	}
	
	
	public static int loadZeroIfFirstTime(){
		return PlayerPrefs.GetInt("zeroIfFirstTime");
	}
	public static void saveZeroIfFirstTime(int value){
		PlayerPrefs.SetInt("zeroIfFirstTime" , value);
	}
	
	
	public static string loadBundleVersion(){
		return PlayerPrefs.GetString("bundleVersion");
	}
	public static void saveBundleVersion(string value){
		PlayerPrefs.SetString("bundleVersion" , value);
	}
	
	public static string loadLastFreeCoinDateTime(){
		return PlayerPrefs.GetString("lastFreeCoinDateTime");
	}
	public static void saveLastFreeCoinDateTime(string value){
		PlayerPrefs.SetString("lastFreeCoinDateTime" , value);
	}
	
	
	/// <summary>
	/// The coin balance; the play screen needs at least one coin to run a hint and writes back the
	/// balance minus one.
	/// </summary>
	public static int loadCoin(){
		return PlayerPrefs.GetInt("coin");
	}
	public static void saveCoin(int value){
		PlayerPrefs.SetInt("coin" , value);
	}
	
	
	/// <summary>
	/// Category, stage and level are 1-based: an unset key reads as 0 and is mapped to 1, so a
	/// stored 0 also reads as 1.
	/// </summary>
	public static int loadCategoryToPlay(){
		int value= PlayerPrefs.GetInt("categoryToPlay");
		if(value==0){
			return 1;
		}
		return value;
		
	}
	public static void saveCategoryToPlay(int value){
		PlayerPrefs.SetInt("categoryToPlay" , value);
	}
	
	
	public static int loadStageToPlay(){
		int value= PlayerPrefs.GetInt("stageToPlay"); 
		if(value==0){
			return 1;
		}
		return value;
	}
	public static void saveStageToPlay(int value){
		PlayerPrefs.SetInt("stageToPlay" , value);
	}
	
	public static int loadLevelToPlay(){
		int value= PlayerPrefs.GetInt("levelToPlay");
		if(value==0){
			return 1;
		}
		return value;
	}
	public static void saveLevelToPlay(int value){
		PlayerPrefs.SetInt("levelToPlay" , value);
	}
	
	public static string loadLanguage(){
		return PlayerPrefs.GetString("userLanguage");
	}
	public static void saveLanguage(string value){
		PlayerPrefs.SetString("userLanguage" , value);
	}
	/// <summary>
	/// Stored under the key "showHint", shorter than the method name.
	/// </summary>
	public static int loadShowHintSetting(){
		return PlayerPrefs.GetInt("showHint");
	}
	public static void saveShowHintSetting(int value){
		PlayerPrefs.SetInt("showHint" , value);
	}
	public static int loadSoundVolume(){
		return PlayerPrefs.GetInt("soundVolume");
	}
	public static void saveSoundVolume(int value){
		PlayerPrefs.SetInt("soundVolume" , value);
	}
	public static int loadCountForInterstitial(){
		return PlayerPrefs.GetInt("countForInterstitial");
	}
	public static void saveCountForInterstitial(int value){
		PlayerPrefs.SetInt("countForInterstitial" , value);
	}
	
	
	public static int loadAdFree(){
		return PlayerPrefs.GetInt("adFree");
	}
	public static void saveAdFree(int value){
		PlayerPrefs.SetInt("adFree" , value);
	}
	public static int loadIfSharedAppUsingFacebook(){
		return PlayerPrefs.GetInt("ifSharedAppUsingFacebook");
	}
	public static void saveIfSharedAppUsingFacebook(int value){
		PlayerPrefs.SetInt("ifSharedAppUsingFacebook" , value);
	}
	public static int loadIfLikedUsUsingFacebook(){
		return PlayerPrefs.GetInt("ifLikedUsUsingFacebook");
	}
	public static void saveIfLikedUsUsingFacebook(int value){
		PlayerPrefs.SetInt("ifLikedUsUsingFacebook" , value);
	}
	
	/// <summary>
	/// Stored under the key "rateApp", not "ifRateApp".
	/// </summary>
	public static int loadIfRateApp(){
		return PlayerPrefs.GetInt("rateApp");
	}
	public static void saveIfRateApp(int value){
		PlayerPrefs.SetInt("rateApp" , value);
	}
	
}
