/*
 * Developer login panel that gathers test account ids, server environment, language and
 * tutorial-skip choices before continuing start-up. Show fills the inputs from Settings and
 * rebuilds the server and language popups from PlayerPrefs. It also syncs the skip toggle.
 * DebugLogin writes the choices back to Settings, NetAPI, LanguageManager and PlayerPrefs, then
 * hands control to the callback given to Show. The remaining public methods clear individual
 * caches or flip flags.
 */
using SELSAVIO.I18N;
using System;
using UnityEngine;
using SELSAVIO.APP_VERSION;
using SELSAVIO.Net;

public class DevLogin : MonoBehaviour
{
	public const string DEV = "dev";
	public const string BETA = "beta";
	public const string STAGE = "stage";
	public const string PROD = "prod";
	
	public UIPopupList popServer;
	public UIInput lblName;
	public UIInput lblUser;
	public UIPopupList popLan;
	public UIToggle localGDS;
	public UIToggle skipFTE;
	
	private Action callback;
	
	public DevLogin ()
	{
	}
	
	public void Awake ()
	{
		// Sets I18n to the current language before anything on this panel is shown.
		I18n.lang = LanguageManager.currentLanguage.ToString ();
		
		if (AppVersion.IS_ARABIC_VERSION)
			this.popLan.gameObject.SetActive (false);
	}
	
	/// <summary>
	/// Stores callback, which DebugLogin later needs in order to continue past this panel.
	/// </summary>
	public void Show (Action callback)
	{
		this.callback = callback;
		gameObject.SetActive (true);
		
		
		if (Settings.testMobileId != null)
		{
			this.lblName.value = Settings.testMobileId;
		}
	
		if (Settings.testUserId != null)
		{
			this.lblUser.value = Settings.testUserId;
		}
		
		InitServerPort ();
		InitLanguage ();
		InitSkipFTEToggle ();
	}
	
	public void Hide ()
	{
		gameObject.SetActive (false);
	}
	
	private void InitServerPort ()
	{
		popServer.Clear ();
		popServer.AddItem (DEV);
		popServer.AddItem (BETA);
		popServer.AddItem (STAGE);
		popServer.AddItem (PROD);

		if (PlayerPrefs.HasKey ("port")) {
			string port = PlayerPrefs.GetString ("port");
			// Any stored value other than the four known environments falls back to BETA, as does
			// a missing key.
			popServer.value = (port == DEV || port == BETA || port == STAGE || port == PROD) ? port : BETA;
		} else {
			popServer.value = BETA;				
		}
	}
	
	private void InitLanguage ()
	{
		popLan.Clear ();
		String[] langs = Enum.GetNames (typeof(LanguageConstants));
		foreach (string lang in langs) {
			// Each entry shows the escaped name and carries the raw enum name as data. DebugLogin
			// parses that data back into LanguageConstants.
			popLan.AddItem (LanguageManager.GetEscapeLang (lang), lang);
		}
		
		if (PlayerPrefs.HasKey ("lan")) {
			popLan.value = LanguageManager.GetEscapeLang(PlayerPrefs.GetString ("lan"));
		} else {
			popLan.value = LanguageManager.GetEscapeLang (LanguageConstants.en.ToString ());
		}		
	}
	
	public void DebugLogin ()
	{
		// If either id was edited, the stored account identity is reset.
		if (Settings.testMobileId != this.lblName.value || Settings.testUserId != this.lblUser.value) {
			AccountProxy.UserID = 0;
			AccountProxy.OrgMobileID = string.Empty;
		}
		
		Settings.testMobileId = this.lblName.value;
		Settings.testUserId = this.lblUser.value;
		
		// Without a callback, only the ids are saved. The panel stays open and no language or
		// server change is applied.
		if (callback != null) {
			gameObject.SetActive (false);
			String lan = this.popLan.data.ToString ();
			LanguageConstants lc = (LanguageConstants)Enum.Parse (typeof(LanguageConstants), lan);
			LanguageManager.currentLanguage = lc;
			I18n.lang = LanguageManager.currentLanguage.ToString ();
			NetAPI.SetEnv (popServer.value);
			// Saved so InitServerPort restores this server, and the start this language, next time.
			PlayerPrefs.SetString ("port", popServer.value);
			PlayerPrefs.SetString ("lan", lan);
			callback ();
		}
	}

	public void ClearCache ()
	{
		// Removes every PlayerPrefs key, including the saved port, lan and skipFTE choices read by
		// this panel.
		PlayerPrefs.DeleteAll ();
	}
	
	public void ClearGDS ()
	{
		FileSystem.CleanCache ();
	}
	
	public void ClearBundle()
	{
		SELSAVIO.AssetBundles.CacheManager.Instance.CleanCache();
	}
	
	public void ClearDB ()
	{
		FileSystem.CleanMessageDB ();
	}
	
	public void SwitchLocalGDS ()
	{
		// Toggle on means local data, so upgrading is turned off.
		VersionSystem.isUpgrade = !localGDS.value;
	}
	
	private void InitSkipFTEToggle ()
	{
		int skipInt = PlayerPrefs.GetInt ("skipFTE");
		// A missing key reads as 0, so tutorial skipping defaults to off. Any non-zero stored
		// value turns it on.
		bool skipBool = (skipInt == 0) ? false : true;
		skipFTE.value = skipBool;
		FTECommand.SkipFTE = skipBool;
		// Added once, however often Show runs.
		EventDelegate.Add (skipFTE.onChange, SwitchSkipFTE);
	}
	
	public void SwitchSkipFTE ()
	{
		bool value = skipFTE.value;
		FTECommand.SkipFTE = value;
		PlayerPrefs.SetInt ("skipFTE", value ? 1 : 0);
	}
}
