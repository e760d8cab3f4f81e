/*
 * Loads one language file from Resources/Languages into a static key-to-text table and answers
 * lookups from it. The table and the lazily created "_LNG" component are static, so every caller
 * shares them. SetLanguage falls back to "local_en" when a load fails.
 */
using System;
using System.Collections; 
using System.IO; 
using UnityEngine; 
 
 
public class TextManager : MonoBehaviour 
{ 
	private static TextManager instance; 
	private static Hashtable textTable; 
	private static string tmpJez;

	private TextManager() 
	{ 
	} 

	private void OnEnable()
	{
		DontDestroyOnLoad(gameObject);
	}

	public void SetLanguage(string lang)
	{
		tmpJez = "set-"+lang;
		if(LoadLanguage(lang)==false){
			LoadLanguage("local_en");
		}
	}
	/// <summary>
	/// The first call creates the "_LNG" GameObject; its OnEnable then keeps it across scene loads.
	/// </summary>
	private static TextManager Instance 
	{ 
		get 
		{ 
			if (instance == null) 
			{ 
				GameObject gameObject = new GameObject("_LNG"); 
				instance = gameObject.AddComponent<TextManager>(); 
			} 
 
			return instance; 
		} 
	} 
 
	public static TextManager GetInstance() 
	{ 
		return Instance; 
	} 

	public static bool LoadLanguage(string filename) 
	{
		tmpJez = "Load-"+filename;
		GetInstance(); 
 
		// A null name empties the table, so GetText then returns keys unchanged; a missing asset
		// returns false but keeps the previous table.
		if (filename == null) 
		{ 
			textTable = null; 
			return false; 
		} 
 
		string path = "Languages/" + filename; 
		TextAsset textAsset = (TextAsset)Resources.Load(path, typeof(TextAsset)); 
		if (textAsset == null) 
		{ 
			return false; 
		} 
 
		if (textTable == null) 
		{ 
			textTable = new Hashtable(); 
		} 
		textTable.Clear(); 
 
		StringReader sr = new StringReader(textAsset.text); 
		string key = null; 
		string lastKey = null; 
		string s = null; 
		string value = null; 
		while ((s = sr.ReadLine()) != null) 
		{ 
			if (s.StartsWith("msgid \"")) 
			{ 
				// Drops the prefix and the closing quote: msgid "Hi" (10 chars) gives Substring(7,
				// 2) = Hi.
				key = s.Substring(7, s.Length - 8); 
				lastKey = key; 
			} 
			else if (s.StartsWith("msgstr \"")) 
			{ 
				value = s.Substring(8, s.Length - 9); 
			} 
			else if (key != null && value != null) 
			{ 
				// The first line after a msgstr stores the pair; a msgid already stored makes
				// Hashtable.Add throw.
				textTable.Add(key, value); 
				value = null; 
				key = null; 
			} 
			else if (value == null) 
			{ 
				// Unprefixed lines after a stored pair replace the last key's text, and each
				// further one is appended after a newline.
				value = s; 
				textTable.Remove(lastKey); 
				textTable.Add(lastKey, value); 
			} 
			else 
			{ 
				value = value + "\n" + s; 
				textTable.Remove(lastKey); 
				textTable.Add(lastKey, value); 
			} 
		} 
		// Stores the last pair when the file ends right after its msgstr line.
		if (key != null && value != null) 
		{ 
			textTable.Add(key, value); 
		} 
 
		// Switching each parent off and on runs OnDisable and OnEnable again on the tx_LOC objects
		// under it.
		tx_LOC[] array = FindObjectsOfType(typeof(tx_LOC)) as tx_LOC[]; 
		foreach (tx_LOC text in array) 
		{ 
			text.transform.parent.gameObject.SetActive(false); 
			text.transform.parent.gameObject.SetActive(true); 
		} 
 
		sr.Close(); 
 
		return true; 
	} 

	public static string GetText(string key) 
	{ 
		// A null key, an unloaded table, an absent key or an empty text all return the key itself.
		if (key != null && textTable != null && textTable.ContainsKey(key)) 
		{ 
			string text = (string)textTable[key]; 
			if (text.Length > 0) 
			{ 
				key = text; 
			} 
		} 
 
		return key; 
	}
}
