// Stand-in for the save-file plug-in (Easy Save 2): real files under Application.persistentDataPath,
// each one JSON object of tag -> value, addressed as "file?tag=name" (a path with no tag is the
// whole file holding one value). Scene objects are saved as their object path and found again on load.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text.Json;
using System.Text.Json.Nodes;
using UnityEngine;

/// <summary>Files, paths and the conversion of values to and from JSON.</summary>
static class ES2Files {
	internal static void Split(string path, out string file, out string tag) {
		int q = path.IndexOf("?tag=", StringComparison.Ordinal);
		file = q < 0 ? path : path.Substring(0, q);
		tag = q < 0 ? "" : path.Substring(q + 5);
	}

	static string FullPath(string file) {
		return Path.IsPathRooted(file) ? file : Path.Combine(Application.persistentDataPath, file);
	}

	internal static bool FileExists(string file) { return File.Exists(FullPath(file)); }

	internal static void DeleteFile(string file) { File.Delete(FullPath(file)); }

	/// <summary>The file's tags; empty when there is no file.</summary>
	internal static Dictionary<string, JsonElement> Read(string file) {
		var tags = new Dictionary<string, JsonElement>();
		string full = FullPath(file);
		if(!File.Exists(full)) return tags;
		using(JsonDocument doc = JsonDocument.Parse(File.ReadAllText(full))) {
			foreach(JsonProperty p in doc.RootElement.EnumerateObject()) tags[p.Name] = p.Value.Clone();
		}
		return tags;
	}

	/// <summary>Writes the tags; with merge, the file's other tags are kept.</summary>
	internal static void Write(string file, Dictionary<string, JsonNode> tags, bool merge) {
		JsonObject root = new JsonObject();
		if(merge) {
			foreach(var pair in Read(file)) {
				if(!tags.ContainsKey(pair.Key)) root[pair.Key] = JsonNode.Parse(pair.Value.GetRawText());
			}
		}
		foreach(var pair in tags) root[pair.Key] = pair.Value == null ? null : pair.Value.DeepClone();
		string full = FullPath(file);
		string dir = Path.GetDirectoryName(full);
		if(!string.IsNullOrEmpty(dir)) Directory.CreateDirectory(dir);
		// This stub writes the file as indented JSON text, unlike Easy Save 2, which keeps its
		// saved data in its own binary format.
		File.WriteAllText(full, root.ToJsonString(new JsonSerializerOptions { WriteIndented = true }));
	}

	internal static JsonElement Tag(Dictionary<string, JsonElement> tags, string file, string tag) {
		JsonElement e;
		if(!tags.TryGetValue(tag, out e)) throw new InvalidOperationException("ES2: no tag '" + tag + "' in file '" + file + "'");
		return e;
	}

	internal static JsonNode ToNode(object v) {
		if(v == null) return null;
		var uo = v as UnityEngine.Object;
		if(!ReferenceEquals(uo, null)) return uo == null ? null : RefNode(uo);
		if(v is string) return JsonValue.Create((string)v);
		if(v is bool) return JsonValue.Create((bool)v);
		if(v is Enum) return JsonValue.Create(Convert.ToInt64(v));
		if(v is int) return JsonValue.Create((int)v);
		if(v is long) return JsonValue.Create((long)v);
		if(v is float) return JsonValue.Create((float)v);
		if(v is double) return JsonValue.Create((double)v);
		if(v.GetType().IsPrimitive || v is decimal) return JsonValue.Create(Convert.ToDouble(v));
		if(v is IDictionary) {
			JsonArray pairs = new JsonArray();
			foreach(DictionaryEntry e in (IDictionary)v) pairs.Add(new JsonArray(ToNode(e.Key), ToNode(e.Value)));
			return pairs;
		}
		if(v is IEnumerable) {
			JsonArray items = new JsonArray();
			foreach(object item in (IEnumerable)v) items.Add(ToNode(item));
			return items;
		}
		JsonObject obj = new JsonObject();
		foreach(FieldInfo f in v.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance)) obj[f.Name] = ToNode(f.GetValue(v));
		return obj;
	}

	internal static object FromElement(JsonElement e, Type t) {
		if(e.ValueKind == JsonValueKind.Null) return t.IsValueType ? Activator.CreateInstance(t) : null;
		if(typeof(UnityEngine.Object).IsAssignableFrom(t)) return FindRef(e, t);
		if(t == typeof(string)) return e.ValueKind == JsonValueKind.String ? e.GetString() : e.GetRawText();
		if(t == typeof(bool)) return e.ValueKind == JsonValueKind.String ? bool.Parse(e.GetString()) : e.ValueKind == JsonValueKind.True || (e.ValueKind == JsonValueKind.Number && e.GetDouble() != 0);
		if(t.IsEnum) return e.ValueKind == JsonValueKind.String ? Enum.Parse(t, e.GetString()) : Enum.ToObject(t, e.GetInt64());
		if(t.IsPrimitive || t == typeof(decimal)) {
			if(e.ValueKind == JsonValueKind.String) return Convert.ChangeType(e.GetString(), t, System.Globalization.CultureInfo.InvariantCulture);
			if(t == typeof(float)) return e.GetSingle();
			if(t == typeof(double)) return e.GetDouble();
			return Convert.ChangeType(e.GetDecimal(), t);
		}
		if(t == typeof(object)) {
			switch(e.ValueKind) {
				case JsonValueKind.String: return e.GetString();
				case JsonValueKind.Number: return e.GetDouble();
				case JsonValueKind.True: return true;
				case JsonValueKind.False: return false;
				default: return e.GetRawText();
			}
		}
		if(t.IsArray) {
			Type itemType = t.GetElementType();
			JsonElement[] items = e.EnumerateArray().ToArray();
			Array arr = Array.CreateInstance(itemType, items.Length);
			for(int i = 0; i < items.Length; i++) arr.SetValue(FromElement(items[i], itemType), i);
			return arr;
		}
		if(typeof(IDictionary).IsAssignableFrom(t)) {
			Type[] kv = t.GetGenericArguments();
			IDictionary dict = (IDictionary)Activator.CreateInstance(t);
			foreach(JsonElement pair in e.EnumerateArray()) dict[FromElement(pair[0], kv[0])] = FromElement(pair[1], kv[1]);
			return dict;
		}
		if(typeof(IEnumerable).IsAssignableFrom(t) && t.IsGenericType) {
			Type itemType = t.GetGenericArguments()[0];
			object coll = Activator.CreateInstance(t);
			MethodInfo add = t.GetMethod("Add", new[] { itemType });
			foreach(JsonElement item in e.EnumerateArray()) add.Invoke(coll, new[] { FromElement(item, itemType) });
			return coll;
		}
		object inst = t.IsValueType || t.GetConstructor(Type.EmptyTypes) != null ? Activator.CreateInstance(t) : RuntimeHelpers.GetUninitializedObject(t);
		foreach(FieldInfo f in t.GetFields(BindingFlags.Public | BindingFlags.Instance)) {
			JsonElement fe;
			if(e.TryGetProperty(f.Name, out fe)) f.SetValue(inst, FromElement(fe, f.FieldType));
		}
		return inst;
	}

	static string PathOf(UnityEngine.Object o) {
		GameObject go = o is Component ? ((Component)o).gameObject : o as GameObject;
		if(go == null) return o.name;
		string path = go.name;
		for(Transform t = go.transform.parent; t != null; t = t.parent) path = t.gameObject.name + "/" + path;
		return path;
	}

	/// <summary>A scene object: its object path, and which one it is of the same type at that path.</summary>
	static JsonNode RefNode(UnityEngine.Object o) {
		string path = PathOf(o);
		UnityEngine.Object[] same = UnityEngine.Object.FindObjectsOfType(o.GetType()).Where(x => PathOf(x) == path).ToArray();
		return new JsonObject { ["$path"] = path, ["$index"] = Math.Max(0, Array.IndexOf(same, o)) };
	}

	static object FindRef(JsonElement e, Type t) {
		string path = e.GetProperty("$path").GetString();
		int index = e.GetProperty("$index").GetInt32();
		UnityEngine.Object[] same = UnityEngine.Object.FindObjectsOfType(t).Where(x => PathOf(x) == path).ToArray();
		if(same.Length == 0) return null;
		return same[Math.Min(index, same.Length - 1)];
	}
}

public static class ES2 {
	public static void Save<T>(T value, string path) {
		string file, tag;
		ES2Files.Split(path, out file, out tag);
		ES2Files.Write(file, new Dictionary<string, JsonNode> { { tag, ES2Files.ToNode(value) } }, tag != "");
	}

	/// <summary>Fails, as the plug-in does, when the file or tag is not there.</summary>
	public static T Load<T>(string path) {
		string file, tag;
		ES2Files.Split(path, out file, out tag);
		return (T)ES2Files.FromElement(ES2Files.Tag(ES2Files.Read(file), file, tag), typeof(T));
	}

	/// <summary>Null when the file or tag is not there.</summary>
	public static List<T> LoadList<T>(string path) {
		return Exists(path) ? Load<List<T>>(path) : null;
	}

	public static bool Exists(string path) {
		string file, tag;
		ES2Files.Split(path, out file, out tag);
		if(tag == "") return ES2Files.FileExists(file);
		return ES2Files.Read(file).ContainsKey(tag);
	}

	/// <summary>Deletes the file, or only the tag when the path has one.</summary>
	public static void Delete(string path) {
		string file, tag;
		ES2Files.Split(path, out file, out tag);
		if(tag == "") { ES2Files.DeleteFile(file); return; }
		var tags = ES2Files.Read(file);
		if(!tags.Remove(tag)) return;
		var kept = tags.ToDictionary(p => p.Key, p => JsonNode.Parse(p.Value.GetRawText()));
		ES2Files.Write(file, kept, false);
	}
}

/// <summary>Collects tagged values; nothing reaches the file until Save.</summary>
public class ES2Writer : IDisposable {
	readonly string _file;
	readonly Dictionary<string, JsonNode> _tags = new Dictionary<string, JsonNode>();

	ES2Writer(string file) { _file = file; }

	public static ES2Writer Create(string path) {
		string file, tag;
		ES2Files.Split(path, out file, out tag);
		return new ES2Writer(file);
	}

	public void Write<T>(T value, string tag) { _tags[tag] = ES2Files.ToNode(value); }

	/// <summary>The value is stored as what it is; the type is only the plug-in's hint.</summary>
	public void Write(object value, Type type, string tag) { _tags[tag] = ES2Files.ToNode(value); }

	/// <summary>With false, the file is written afresh with only this writer's tags.</summary>
	public void Save(bool checkForOverwrite) { ES2Files.Write(_file, _tags, checkForOverwrite); }

	public void Dispose() {}
}

/// <summary>Reads a whole file once; a tag that is not there fails, as in the plug-in.</summary>
public class ES2Reader : IDisposable {
	readonly string _file;
	readonly Dictionary<string, JsonElement> _tags;

	ES2Reader(string file) {
		if(!ES2Files.FileExists(file)) throw new FileNotFoundException("ES2: no file '" + file + "'");
		_file = file;
		_tags = ES2Files.Read(file);
	}

	public static ES2Reader Create(string path) {
		string file, tag;
		ES2Files.Split(path, out file, out tag);
		return new ES2Reader(file);
	}

	public bool TagExists(string tag) { return _tags.ContainsKey(tag); }

	public T Read<T>(string tag) { return (T)ES2Files.FromElement(ES2Files.Tag(_tags, _file, tag), typeof(T)); }
	public T[] ReadArray<T>(string tag) { return Read<T[]>(tag); }

	public void Dispose() {}
}
