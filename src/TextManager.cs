/*
 * Loads a language file from Resources into a static key-to-text table and looks up translated
 * strings by key. SetLanguage or LoadLanguage fill the table, first making sure a host object
 * exists. Any tx_LOC objects in the scene are then re-enabled, and GetText falls back to the key
 * itself when no text is found.
 */
using UnityEngine;
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// TextManager
/// Handles language resources.
/// </summary>
public class TextManager: MonoBehaviour {
	private static TextManager instance = null;  
    private static System.Collections.Hashtable textTable;
    private static string tmpJez;

    private TextManager() {}	
	
	public void SetLanguage(string lang) {
        tmpJez = "set-" + lang;
        // If the requested language file can't be found, English is loaded instead.
        if (!TextManager.LoadLanguage (lang))
            TextManager.LoadLanguage ("local_en");
	}
	
	// Property
	
	static private TextManager Instance {
		get {
			// Created lazily on a new "_LNG" object, because a MonoBehaviour can only be made
			// through AddComponent.
			if (instance == null) {
				GameObject go = new GameObject( "_LNG" );
				instance = (TextManager) go.AddComponent(typeof(TextManager));
			}
			return instance;
		}
	}
	
	public static TextManager GetInstance() {
		return Instance;
	}
	
	// Methods
	public static bool LoadLanguage(string filename) {
        tmpJez = "Load-" + filename;
		TextManager.GetInstance();  // for initialize.
		
		if (filename == null) {
			textTable = null;
			return false;
		}
		
		// searching resource
		string path = "Languages/" + filename + string.Empty;
        TextAsset textAsset  = (TextAsset) Resources.Load(path, typeof(TextAsset));
		if (textAsset == null) {
            return false;
		}
		
		// loading
		if (textTable == null)
            textTable = new System.Collections.Hashtable();
		// Clearing first means a new language replaces the old one rather than merging with it.
		textTable.Clear();
		
		StringReader reader = new StringReader(textAsset.text);
		string msgid = null; 
		string msgstr = null;
		string fullKey = null;  // entire string; to remove obsolete key
		while(true) {
			string str = reader.ReadLine();
            
			if (str == null) break;
			
			// a part of PO format
			if (str.StartsWith("msgid \"")) {
                // Strips the prefix and the closing quote: `msgid "Hello"` (13 chars) gives
                // Substring(7, 5) = Hello.
                msgid = str.Substring(7, str.Length-8);
				fullKey = msgid;
			} else if (str.StartsWith("msgstr \"")) {
				msgstr = str.Substring(8, str.Length-9);
			} else if (msgid != null && msgstr != null) {
				// A non-entry line ends a complete pair; Hashtable.Add throws if the key is
				// already present.
				textTable.Add(msgid, msgstr);
				msgstr = null; 
				msgid = null;
			} else if (msgid == null && msgstr == null) {
				// a blank or comment line outside an entry
			} else if (msgstr == null) {
				//continuous line
				msgstr = str;
				// A plain line between msgid and msgstr becomes the value stored under fullKey,
				// replacing any earlier entry.
				textTable.Remove(fullKey);
                    textTable.Add(fullKey, msgstr);
            } else {
				// Appended lines are joined with newlines into the value under fullKey.
				msgstr += "\n" + str;
				textTable.Remove(fullKey);
                textTable.Add(fullKey, msgstr);
			}
		}
		// Stores the last pair when the file ends without a trailing line.
		if (msgid != null && msgstr != null)
			textTable.Add(msgid, msgstr);
        
        tx_LOC[] res = (tx_LOC[]) GameObject.FindObjectsOfType (typeof(tx_LOC));
        foreach (tx_LOC t in res) {
            // Switching each parent off and on makes its components get OnDisable and OnEnable
            // again after the table changes.
            t.transform.parent.gameObject.SetActive(false);
            t.transform.parent.gameObject.SetActive(true);
        }
		reader.Close();

        return true;
	}
	
	public static string GetText(string key) {
		if (key != null) {
			if (textTable != null && textTable.ContainsKey(key)) {
				string str = (string) textTable[key];
				// Empty translations fall back to the key; a null key comes back as null.
				if (str.Length > 0)
					key = str;
			}
		}

		return key;
	}
}
