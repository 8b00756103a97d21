using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The start: does the engine's part. It builds the scenes (Scenes), loads the title, then steps
/// frames and reads typed commands from standard input:
///   tap OBJECT METHOD [ARG]   a button's message to a component on that object (no text: the
///                             ARG is an object's name, a number or an enum value; an object
///                             whose buttons are all untouchable gets no message)
///   touch OBJECT              a pointer PRESS then TAP to that object's input delegates
///   wait SECONDS              runs frames
///   screen                    prints the texts and sprite names now visible, object by object
///   quit
/// Names with spaces are written in double quotes.
/// </summary>
public static class Program {
	public static int Main(string[] args) {
		Scenes.Boot();
		string line;
		while((line = Console.ReadLine()) != null) {
			if(!Run(line)) break;
		}
		return 0;
	}

	/// <summary>
	/// Carries out one typed command; false once the command is quit.
	/// </summary>
	public static bool Run(string line) {
		List<string> words = Split(line);
		if(words.Count == 0) return true;
		Console.WriteLine("> " + line.Trim());
		try {
			switch(words[0]) {
				case "quit":
					// Leaving sends the engine's pause message, as a device does when the app goes away.
					foreach(GameObject go in Engine.objects.Where(g => g.transform.parent == null).ToList()) go.BroadcastMessage("OnApplicationPause", true);
					return false;
				case "wait": Engine.Run(float.Parse(words[1], System.Globalization.CultureInfo.InvariantCulture), Scenes.frameStep); break;
				case "screen": Console.Write(Screen()); break;
				case "tap": Tap(Find(words[1]), words[2], words.Count > 3 ? words[3] : null); Engine.Step(Scenes.frameStep); break;
				case "touch": Touch(Find(words[1])); Engine.Step(Scenes.frameStep); break;
				default: Console.WriteLine("Program - Run: unknown command " + words[0]); break;
			}
		} catch(Exception e) {
			while(e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
			Console.WriteLine("Program - Run: " + e.GetType().Name + ": " + e.Message);
		}
		return true;
	}

	static List<string> Split(string line) {
		List<string> words = new List<string>();
		string word = null;
		bool quoted = false;
		foreach(char c in line.Trim()) {
			if(c == '"') { quoted = !quoted; word = word ?? ""; continue; }
			if(char.IsWhiteSpace(c) && !quoted) { if(word != null) words.Add(word); word = null; continue; }
			word = (word ?? "") + c;
		}
		if(word != null) words.Add(word);
		return words;
	}

	/// <summary>
	/// The active object of that name (or path Parent/Child), the newest one first.
	/// </summary>
	public static GameObject Find(string name) {
		GameObject go = Engine.objects.LastOrDefault(g => g.activeInHierarchy && !g.isPrefab && (g.name == name || Path(g) == name || Path(g).EndsWith("/" + name)));
		if(go == null) throw new ArgumentException("no active object " + name);
		return go;
	}

	static string Path(GameObject go) {
		return go.transform.parent == null ? go.name : Path(go.transform.parent.gameObject) + "/" + go.name;
	}

	/// <summary>
	/// Calls the method on the first component of the object that has it, as a button's message
	/// does; a coroutine is started on that component. A method taking a string is no button's
	/// message and is not found. Where the object has buttons and none is touchable, no message is sent.
	/// </summary>
	public static void Tap(GameObject go, string method, string arg) {
		BTButton[] buttons = go.GetComponentsInChildren<BTButton>(true);
		if(buttons.Length > 0 && !buttons.Any(b => b.isTouchable)) throw new ArgumentException(go.name + "'s buttons are untouchable");
		foreach(MonoBehaviour mb in go.GetComponents<MonoBehaviour>()) {
			MethodInfo m = mb.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
				.FirstOrDefault(x => x.Name == method && x.GetParameters().Length == (arg == null ? 0 : 1) && !x.GetParameters().Any(p => p.ParameterType == typeof(string)));
			if(m == null) continue;
			object[] args = null;
			if(arg != null) {
				Type type = m.GetParameters()[0].ParameterType;
				args = new object[] { type.IsEnum ? Enum.Parse(type, arg) : type == typeof(GameObject) ? Find(arg) : Convert.ChangeType(arg, type, System.Globalization.CultureInfo.InvariantCulture) };
			}
			object result = m.Invoke(mb, args);
			if(result is IEnumerator) mb.StartCoroutine((IEnumerator)result);
			return;
		}
		throw new ArgumentException(go.name + " has no " + method);
	}

	/// <summary>
	/// A pointer press then tap, to every GUI kit control and tk2d button on the object.
	/// </summary>
	public static void Touch(GameObject go) {
		bool touched = false;
		foreach(SpriteRoot root in go.GetComponents<SpriteRoot>()) {
			touched |= root.SendPointer(POINTER_INFO.INPUT_EVENT.PRESS);
			touched |= root.SendPointer(POINTER_INFO.INPUT_EVENT.TAP);
		}
		foreach(tk2dUIItem item in go.GetComponents<tk2dUIItem>()) touched |= item.SimulateClick();
		if(!touched) Console.WriteLine("Program - Touch: " + go.name + " takes no touch");
	}

	/// <summary>
	/// The texts and sprite names now visible, object by object.
	/// </summary>
	public static string Screen() {
		System.Text.StringBuilder text = new System.Text.StringBuilder();
		foreach(GameObject go in Engine.objects.ToList()) {
			if(!go.activeInHierarchy || go.isPrefab || go.name.StartsWith("~") || go.name == "StoreKitManager") continue;
			List<string> parts = new List<string>();
			foreach(Component c in go.GetComponents<Component>()) {
				SpriteRoot root = c as SpriteRoot;
				if(root != null && root.IsHidden()) continue;
				if(c is SpriteText && ((SpriteText)c).Text != "") parts.Add("\"" + ((SpriteText)c).Text.Replace("\n", " ") + "\"");
				else if(c is ControlBase && ((ControlBase)c).Text != "") parts.Add("\"" + ((ControlBase)c).Text + "\"");
				else if(c is tk2dTextMesh && ((tk2dTextMesh)c).text != "") parts.Add("\"" + ((tk2dTextMesh)c).text + "\"");
				else if(c is PackedSprite && ((PackedSprite)c).spriteName != "") parts.Add("[" + ((PackedSprite)c).spriteName + "]");
				else if(c is tk2dBaseSprite && ((tk2dBaseSprite)c).spriteName != "") parts.Add("[" + ((tk2dBaseSprite)c).spriteName + "]");
			}
			if(parts.Count > 0) text.AppendLine("  " + Path(go) + ": " + string.Join(" ", parts));
		}
		return text.ToString();
	}
}
