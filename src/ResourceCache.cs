using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Loads a resource once and hands out the same object afterwards.
/// </summary>
public static class ResourceCache {
	private static Dictionary<string, Object> _cache = new Dictionary<string, Object>();

	public static Object ResourceWith(string path) {
		if(!_cache.ContainsKey(path) || _cache[path] == null) _cache[path] = Resources.Load(path);
		return _cache[path];
	}
}
