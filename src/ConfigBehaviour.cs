/*
 * Loads startup settings into static fields that other code reads. On Start, an embedded text of
 * key=value pairs goes to ConfigManager.SetConfig, which splits it into pairs and hands each one
 * to SetValue. SetValue matches language and type against enum names and writes other keys by
 * reflection into public static fields of type string, double, bool or int. A stored "Language"
 * player preference is then applied over the parsed language.
 */
using System;
using System.Reflection;
using UnityEngine;
using LuaFramework;
using LuaFramework.Manager;

public class ConfigBehaviour : MonoBehaviour {
	void Start () {
		var configTextContent = "defaultShowHP=1\nlanguage=Chinese\ntype=China\ndiscount_shop=true\nfightPackage=true\nupdateWebUrl=http://updates.example/channel/android/\nloadServerList=true\nurlServerList=http://updates.example/channel/android/;bundleIdentifier=com.example.game";
		if (!string.IsNullOrEmpty(configTextContent)) {
			ConfigManager.SetConfig(configTextContent);
		}

		// The saved preference falls back to the language just parsed, so a stored choice wins;
		// SetValue ignores it when allowedChangedLanguage is false.
		ConfigManager.SetValue("language", ResourcesManager.PlayerPrefsGetString("Language", ConfigManager.language.ToString()));
	}
}


public class ConfigManager {
	public enum ClientType {
		Base,
		China,
		Turkey,
		DianXin,
		BanShu,
		Vietnam,
    SoutheastAsia
	}
	
	public enum LanguageType {
		Chinese, 
		Turkish,
		English,
		Vietnamese,
		Thai
	}
	
	public static string sdk = string.Empty;
	public static ClientType type;
	public static LanguageType language;
	public static bool allowedChangedLanguage = true;
	public static string bundleIdentifier = string.Empty;
	public static bool smsPay = true;
	public static bool smsPay_migu = false;
	public static bool smsPay_unipay = false;
	public static bool smsPay_dianxin = false;
	public static bool discount_shop = false;
	public static int  defaultShowHP=0;
	public static bool fightPackage=false;
	public static int serverId = 0;
	private static bool _facebook = false;
	public static double dailyExpense = 20;
	public static double monthExpense = 40;
	public static string updateWebUrl = "http://192.168.1.216:8052/Win/";
	public static string urlServerList = "http://192.168.1.179/";
	
	public static bool AdaLanguage = false;
	public static bool checking = false;
	public static bool loadServerList = false;
	public static bool downLatestVersion = false;
	
	public static bool facebook {
		// Reads as true only while the guide reports currentId 0, even after the flag has been
		// set.
		get { return _facebook && GuideHelpManager.GetInstance().currentId == 0; }
		set { _facebook = value; }
	}

	public static void SetConfig(string txt) {
		if (string.IsNullOrEmpty(txt)) {
			return;
		}
		
		// Both separators count, so "urlServerList=a;bundleIdentifier=b" on one line gives two
		// pairs.
		var values = txt.Split(new[]{'\n', ';'});
		for (var i=0; i<values.Length; i++) {
			if (string.IsNullOrEmpty(values[i]) || values[i].IndexOf("=") == -1) {
				continue;
			}
			
			values[i] = values[i].Trim();
			// Only the text between the first and second '=' becomes the value.
			var value = values[i].Split('=');
			SetValue(value[0], value[1]);
		}

    // This check runs after every pair is applied, so where the type key sits in the text does not
    // matter.
    if (type == ClientType.Vietnam || type == ClientType.Turkey) {
      ConfigManager.facebook = true;
    }
	}

	private static Type _type;
	
	public static void SetValue(string key, string value) {
		Debugger.Log("config set "+key+"="+value);
		switch (key) {
			case "language":
				if (!allowedChangedLanguage) {
					break;
				}
				// Matching is exact and case-sensitive, and an unknown name leaves the current
				// value unchanged.
				foreach (LanguageType item in Enum.GetValues(typeof(LanguageType))) {
					if (item.ToString() == value) {
						language = item;
						break;
					}
				}
				break;
			case "type":
				foreach (ClientType item in Enum.GetValues(typeof(ClientType))) {
					if (item.ToString() == value) {
						type = item;
						break;
					}
				}
				break;
			default:
				if (_type == null) {
					_type = typeof(ConfigManager);
				}
				// Only public static fields are found, so private _facebook and the facebook
				// property cannot be set through config.
				var field = _type.GetField(key, BindingFlags.Public | BindingFlags.Static);
				if (field == null) {
					Debugger.LogError("config manager no key "+key);
				} else {	
					// Fields of other types, such as the enums, are skipped silently. Parse throws
					// on malformed text, so "yes" for a bool stops SetConfig before the remaining
					// pairs are applied, while "defaultShowHP=1" becomes the int 1.
					switch (field.FieldType.ToString()) {
						case "System.String":
							field.SetValue(null, value);
							break;
						case "System.Double":
							field.SetValue(null, Double.Parse(value));
							break;
						case "System.Boolean":
							field.SetValue(null, bool.Parse(value));
							break;
						case "System.Int32":
							field.SetValue(null, int.Parse(value));
							break;
					}
				}
				break;
		}
	}
	
}
