/*
 * Prepares the game on launch, then starts the interface. Start grants the starting coins once,
 * builds the database connection strings, copies the data files from streaming assets into
 * persistent storage, and picks a language from the system setting when none is saved. All of this
 * runs before MyScreensLoader.StartInterface, so the screens find their data and language ready.
 */
using UnityEngine;
using System.IO;

[RequireComponent(typeof(MyScreensLoader))]
public class MyGameManager : MonoBehaviour {
	
	private void Start () {
		if(MyPlayerPrefsManager.loadZeroIfFirstTime()==0) {
			MyPlayerPrefsManager.saveCoin(MyGameConstants.COIN_FIRST_TIME);
			MyPlayerPrefsManager.saveZeroIfFirstTime(1);
		}
		
		MyGameConstants.DB_CONNECTION_STRING_FILE_QUESTION = "URI=file:" + Application.persistentDataPath + "/" + MyGameConstants.FILE_QUESTION_NAME;
		MyGameConstants.DB_CONNECTION_STRING_FILE_GAMESTATE = "URI=file:" + Application.persistentDataPath + "/" + MyGameConstants.FILE_GAMESTATE_NAME;
		MyGameConstants.DB_CONNECTION_STRING_FILE_HINT = "URI=file:" + Application.persistentDataPath + "/" + MyGameConstants.FILE_HINT_NAME;
		
		//questions are always refreshed, saved state and hints are kept
		CopyFile(MyGameConstants.FILE_QUESTION_NAME);
		CopyFileIfNoFile(MyGameConstants.FILE_GAMESTATE_NAME);
		CopyFileIfNoFile(MyGameConstants.FILE_HINT_NAME);
		
		if(MyPlayerPrefsManager.loadLanguage().Equals(string.Empty)) {
			string systemLanguage = Application.systemLanguage.ToString();
			Debug.Log(systemLanguage);
			
			int languageIndex;
			// The loop stops at the first match; if it runs past the end, languageIndex equals the
			// array length and the check below falls back, so a "German" system saves "English".
			for(languageIndex=0; languageIndex<MyGameConstants.AVAILABLE_LANGUAGES.Length; languageIndex++) {
				if(systemLanguage.Equals(MyGameConstants.AVAILABLE_LANGUAGES[languageIndex])) {
					Localization.language = MyGameConstants.AVAILABLE_LANGUAGES[languageIndex];
					MyPlayerPrefsManager.saveLanguage(MyGameConstants.AVAILABLE_LANGUAGES[languageIndex]);
					break;
				}
			}
			
			if(languageIndex>=MyGameConstants.AVAILABLE_LANGUAGES.Length) {
				Localization.language = MyGameConstants.DEFAULT_LANGUAGE;
				MyPlayerPrefsManager.saveLanguage(MyGameConstants.DEFAULT_LANGUAGE);
			}
		}
		
		GameObject.Find("GameManager").GetComponent<MyScreensLoader>().StartInterface();
	}
	
	public void CopyFileIfNoFile(string filename) {
		string targetPath = Application.persistentDataPath + "/" + filename;
		if(!File.Exists(targetPath)) {
			// Reads through WWW and spins until loading is done, so Start blocks until each file
			// is fully read before it is written.
			WWW loader = new WWW(Application.streamingAssetsPath + "/" + filename);
			while(!loader.isDone) {
			}
			File.WriteAllBytes(targetPath, loader.bytes);
		}
	}
	
	public void CopyFile(string filename) {
		string targetPath = Application.persistentDataPath + "/" + filename;
		WWW loader = new WWW(Application.streamingAssetsPath + "/" + filename);
		while(!loader.isDone) {
		}
		File.WriteAllBytes(targetPath, loader.bytes);
	}
	
}
