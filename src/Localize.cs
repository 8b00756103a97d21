using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Looks up display strings by key in the strings table; an unknown key is shown as it is.
/// </summary>
public static class Localize {
	private static Dictionary<string, string> _strings;

	public static string text(string key) {
		if(_strings == null) {
			_strings = new Dictionary<string, string>();
			TextAsset asset = Resources.Load("strings") as TextAsset;
			if(asset != null) {
				foreach(string line in asset.text.Split('\n')) {
					int comma = line.IndexOf(',');
					if(comma > 0) _strings[line.Substring(0, comma)] = line.Substring(comma + 1).Trim().Trim('"');
				}
			}
		}
		return _strings.ContainsKey(key) ? _strings[key] : key;
	}
}
