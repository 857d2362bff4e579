/*
 * Loads localized text from a Resources text asset named after a SystemLanguage and returns
 * entries by key. The single instance is created on first use and loads the system language;
 * setLanguage can load another language later.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;

public class LanguageManager {
	//-------------------------------------------
	private LanguageManager() {
		mEntries = new Dictionary<string, string>();
		init ();
	}

	//-------------------------------------------
	public static LanguageManager getInstance() {
		if (mInstance == null) {
			mInstance = new LanguageManager();
		}
		return mInstance;
	}
	
	//-------------------------------------------
	public bool init() {
		setLanguage (Application.systemLanguage);

		return true;
	}

	//-------------------------------------------
	public void setLanguage(SystemLanguage language) {
		mCurrentLanguage = language;
		TextAsset textAsset = Resources.Load<TextAsset>("languages/"+language.ToString());
		// Languages without an asset fall back to English.
		if (textAsset == null) {
			mCurrentLanguage = SystemLanguage.English;
			textAsset = Resources.Load<TextAsset>("languages/"+mCurrentLanguage.ToString());
		} //if default
		
		StringReader reader = new StringReader (textAsset.text);
		string line = null;
		while ((line = reader.ReadLine()) != null) {
			// Splits at the first colon only, so "title:A:B" gives key "title" and entry "A:B";
			// lines with no colon are skipped.
			int seperatorIndex = line.IndexOf(':');
			if (seperatorIndex < 0) {
				continue;
			} //if no separator
			string key = line.Substring(0, seperatorIndex);
			string entry = line.Substring(seperatorIndex + 1);
			
			// Entries are never cleared, so loading another language overwrites matching keys and
			// keeps keys it lacks.
			mEntries [key] = entry;
		} //while line
	}

	//-------------------------------------------
	public string getText(string tag) {
		if (mEntries.ContainsKey (tag)) {
			return mEntries [tag];
		} //if tag exists

		// Missing keys come back in angle brackets, such as "<menu_start>".
		return "<" + tag + ">";
	}

	//-------------------------------------------
	private static LanguageManager mInstance = null;		// The one instance.
	private Dictionary<string, string> mEntries;
	private SystemLanguage mCurrentLanguage;
}
