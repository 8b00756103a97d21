// Stand-in for the game engine (UnityEngine): an object tree with components, lifecycle calls,
// coroutines, messages, a frame clock, scenes that the start program registers, and Resources.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	/// <summary>Runs the frames: lifecycle calls, coroutines, scene loads.</summary>
	public static class Engine {
		public static readonly List<GameObject> objects = new List<GameObject>();
		public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		public static readonly Dictionary<string, Object> prefabs = new Dictionary<string, Object>();
		public static string loadedLevelName = "";
		static string _pendingLevel;
		static readonly List<MonoBehaviour> _awakePending = new List<MonoBehaviour>();
		static readonly List<MonoBehaviour> _startPending = new List<MonoBehaviour>();
		static int _building;
		static bool _prefabMode;

		/// <summary>Registers a prefab for Resources.Load and pools: a template tree kept out of the scene.</summary>
		public static GameObject MakePrefab(string path, Action<GameObject> fill) {
			_prefabMode = true;
			var go = new GameObject(path.Substring(path.LastIndexOf('/') + 1));
			try { fill(go); } finally { _prefabMode = false; }
			prefabs[path] = go;
			return go;
		}
		internal static bool prefabMode { get { return _prefabMode; } }

		/// <summary>
		/// Set by tests so that an exception in a script fails them instead of going to the log.
		/// </summary>
		public static bool throwExceptions;

		public static void LogException(Exception e, string where) {
			if(throwExceptions) throw new Exception(where + ": " + e.Message, e);
			Log("Exception in " + where + ": " + e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
		}

		public static void Log(string line) {
			Console.WriteLine(line);
		}

		/// <summary>Clears every object and static clock; a test starts from here.</summary>
		public static void Reset() {
			foreach(var go in objects.ToList()) if(go.transform.parent == null) Object.DestroyImmediate(go);
			objects.Clear(); _awakePending.Clear(); _startPending.Clear(); prefabs.Clear();
			Time.time = 0; Time.frameCount = 0; _pendingLevel = null; loadedLevelName = "";
		}

		/// <summary>Objects made inside a build get their fields set before Awake, as a loaded scene's do.</summary>
		public static void Build(Action builder) {
			_building++;
			try { builder(); } finally { _building--; }
			if(_building == 0) FlushAwake();
		}

		internal static void Added(MonoBehaviour mb) {
			_awakePending.Add(mb);
			if(_building == 0) FlushAwake();
		}

		static void FlushAwake() {
			while(_awakePending.Count > 0) {
				var list = _awakePending.ToList();
				_awakePending.Clear();
				foreach(var mb in list) {
					if(mb == null || !mb.gameObject.activeInHierarchy) { if(mb != null) mb._awakeDeferred = true; continue; }
					mb.RunAwake();
				}
			}
		}

		internal static void Activated(GameObject go) {
			foreach(var mb in go.GetComponentsInChildren<MonoBehaviour>(true)) {
				if(!mb.gameObject.activeInHierarchy) continue;
				if(mb._awakeDeferred) { mb._awakeDeferred = false; mb.RunAwake(); }
				else if(mb._awoken && mb.enabled) mb.Call("OnEnable");
			}
		}

		internal static void StartLater(MonoBehaviour mb) { _startPending.Add(mb); }

		public static void LoadLevel(string name) { _pendingLevel = name; }

		static void DoLoadLevel(string name) {
			if(!scenes.ContainsKey(name)) { Log("Engine - LoadLevel: no scene " + name); return; }
			foreach(var go in objects.ToList()) {
				if(go.transform.parent == null && !go.keepOnLoad) Object.DestroyImmediate(go);
			}
			loadedLevelName = name;
			Build(scenes[name]);
		}

		/// <summary>One frame: Start for new behaviours, Update, coroutines, then destroys.</summary>
		public static void Step(float dt) {
			if(_pendingLevel != null) { var l = _pendingLevel; _pendingLevel = null; DoLoadLevel(l); }
			Time.deltaTime = dt;
			// Time.timeScale is ignored here, while Unity scales deltaTime and time by it, so a
			// timeScale of 0 does not pause this clock.
			Time.time += dt;
			Time.frameCount++;
			var starts = _startPending.ToList();
			_startPending.Clear();
			foreach(var mb in starts) {
				if(mb == null) continue;
				if(!mb.gameObject.activeInHierarchy || !mb.enabled) { _startPending.Add(mb); continue; }
				mb._started = true;
				mb.Call("Start");
			}
			foreach(var go in objects.ToList()) {
				if(go.destroyed || !go.activeInHierarchy) continue;
				foreach(var c in go.components.ToList()) {
					var mb = c as MonoBehaviour;
					if(mb == null || mb.destroyed || !mb.enabled || !mb._started) continue;
					mb.Call("Update");
				}
			}
			foreach(var go in objects.ToList()) {
				if(go.destroyed || !go.activeInHierarchy) continue;
				foreach(var c in go.components.ToList()) {
					var mb = c as MonoBehaviour;
					if(mb != null && !mb.destroyed) mb.StepCoroutines();
				}
			}
		}

		/// <summary>Runs frames for the given seconds of game time.</summary>
		public static void Run(float seconds, float dt = 0.05f) {
			for(float t = 0; t < seconds - 0.0001f; t += dt) Step(dt);
		}

		public static GameObject Find(string name) {
			return objects.FirstOrDefault(g => !g.destroyed && !g.isPrefab && g.activeInHierarchy && g.name == name);
		}
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public class Object {
		internal bool destroyed;
		string _name;
		public virtual string name { get { return _name; } set { _name = value; } }

		public static bool operator ==(Object a, Object b) {
			bool an = ReferenceEquals(a, null) || a.destroyed, bn = ReferenceEquals(b, null) || b.destroyed;
			if(an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return o != null; }
		public override bool Equals(object o) { return o is Object ? this == (Object)o : (o == null && destroyed); }
		public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }
		public override string ToString() { return name + " (" + GetType().Name + ")"; }

		/// <summary>
		/// Unlike Unity, where Destroy waits until the end of the current frame, this stub destroys
		/// at once, so the object already compares equal to null on the next line and its OnDestroy
		/// has already run.
		/// </summary>
		public static void Destroy(Object o) { DestroyImmediate(o); }
		public static void DestroyObject(Object o) { DestroyImmediate(o); }
		public static void DestroyImmediate(Object o) {
			if(o == null) return;
			var go = o as GameObject;
			if(go != null) {
				foreach(var c in go.components.ToList()) c.OnDestroyed();
				foreach(Transform child in go.transform.children.ToList()) DestroyImmediate(child.gameObject);
				go.destroyed = true;
				if(go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
				Engine.objects.Remove(go);
			} else if(o is Transform) {
				DestroyImmediate(((Transform)o).gameObject);
			} else if(o is Component) {
				var c = (Component)o;
				c.OnDestroyed();
				c.gameObject.components.Remove(c);
			}
			o.destroyed = true;
		}
		public static void DontDestroyOnLoad(Object o) {
			var go = o is Component ? ((Component)o).gameObject : o as GameObject;
			if(go != null) go.keepOnLoad = true;
		}

		public static Object Instantiate(Object original) {
			GameObject src = original is Component ? ((Component)original).gameObject : (GameObject)original;
			var map = new Dictionary<Object, Object>();
			GameObject clone = CloneTree(src, null, map);
			foreach(var pair in map) {
				var comp = pair.Value as Component;
				if(comp == null || comp is Transform) continue;
				for(Type t = comp.GetType(); t != typeof(Component); t = t.BaseType) {
					foreach(var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
						var value = f.GetValue(comp);
						var v = value as Object;
						if(!ReferenceEquals(v, null) && map.ContainsKey(v)) f.SetValue(comp, map[v]);
						else if(value is IDictionary && value.GetType().IsGenericType) {
							var copy = (IDictionary)Activator.CreateInstance(value.GetType());
							foreach(DictionaryEntry e in (IDictionary)value) copy[e.Key] = e.Value is Object && map.ContainsKey((Object)e.Value) ? map[(Object)e.Value] : e.Value;
							f.SetValue(comp, copy);
						} else if(value is IList && value.GetType().IsGenericType && typeof(Object).IsAssignableFrom(value.GetType().GetGenericArguments()[0])) {
							var copy = (IList)Activator.CreateInstance(value.GetType());
							foreach(var e in (IList)value) copy.Add(e is Object && map.ContainsKey((Object)e) ? map[(Object)e] : e);
							f.SetValue(comp, copy);
						}
					}
				}
			}
			clone.name = src.name + "(Clone)";
			foreach(var pair in map) {
				var mb = pair.Value as MonoBehaviour;
				if(mb != null) Engine.Added(mb);
			}
			return original is Component ? map[original] : clone;
		}
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			var o = Instantiate(original);
			var t = o is Component ? ((Component)o).transform : ((GameObject)o).transform;
			t.position = position; t.rotation = rotation;
			return o;
		}

		static GameObject CloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map) {
			var go = new GameObject(src.name, false);
			go._activeSelf = src._activeSelf;
			go.tag = src.tag; go.layer = src.layer;
			map[src] = go;
			map[src.transform] = go.transform;
			go.transform.localPosition = src.transform.localPosition;
			go.transform.localScale = src.transform.localScale;
			go.transform.localRotation = src.transform.localRotation;
			if(parent != null) go.transform.SetParentRaw(parent);
			foreach(var c in src.components) {
				if(c is Transform) continue;
				var copy = c.CloneFor(go);
				map[c] = copy;
			}
			foreach(Transform child in src.transform.children.ToList()) CloneTree(child.gameObject, go.transform, map);
			return go;
		}

		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
		public static Object FindObjectOfType(Type type) { return FindObjectsOfType(type).FirstOrDefault(); }
		public static Object[] FindObjectsOfType(Type type) {
			var found = new List<Object>();
			foreach(var go in Engine.objects.ToList()) {
				if(go.destroyed || go.isPrefab || !go.activeInHierarchy) continue;
				if(type.IsAssignableFrom(typeof(GameObject))) found.Add(go);
				foreach(var c in go.components) if(type.IsInstanceOfType(c)) found.Add(c);
			}
			var arr = (Object[])Array.CreateInstance(type, found.Count);
			for(int i = 0; i < found.Count; i++) arr[i] = found[i];
			return arr;
		}
		public static T[] FindObjectsOfType<T>() where T : Object { return (T[])FindObjectsOfType(typeof(T)); }
		public static Object[] FindSceneObjectsOfType(Type type) { return FindObjectsOfType(type); }
	}

	public class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();
		internal bool _activeSelf = true;
		internal bool keepOnLoad;
		/// <summary>Prefabs are templates: not found, not updated.</summary>
		public bool isPrefab;
		public string tag = "Untagged";
		public int layer;
		readonly Transform _transform;

		public GameObject(string name) : this(name, true) {}
		internal GameObject(string name, bool addToScene) {
			this.name = name;
			_transform = new Transform();
			_transform.Attach(this);
			components.Add(_transform);
			isPrefab = Engine.prefabMode;
			if(!isPrefab) Engine.objects.Add(this);
		}

		public Transform transform { get { return _transform; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return _activeSelf; } }
		public bool activeInHierarchy {
			get { return _activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value) {
			if(_activeSelf == value) return;
			bool was = activeInHierarchy;
			_activeSelf = value;
			if(!was && activeInHierarchy) Engine.Activated(this);
			else if(was && !activeInHierarchy) {
				foreach(var mb in GetComponentsInChildren<MonoBehaviour>(true)) {
					mb.StopAllCoroutines();
					if(mb._awoken && mb.enabled) mb.Call("OnDisable");
				}
			}
		}
		public void SetActiveRecursively(bool value) {
			foreach(Transform t in transform.children.ToList()) t.gameObject.SetActiveRecursively(value);
			SetActive(value);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type) {
			var c = (Component)Activator.CreateInstance(type);
			c.Attach(this);
			components.Add(c);
			if(c is MonoBehaviour && !isPrefab) Engine.Added((MonoBehaviour)c);
			return c;
		}

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public Component GetComponent(Type type) { return components.FirstOrDefault(c => type.IsInstanceOfType(c)); }
		public Component GetComponent(string type) { return components.FirstOrDefault(c => c.GetType().Name == type); }
		public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }
		public T GetComponentInChildren<T>() { return GetComponentsInChildren<T>(false).FirstOrDefault(); }
		public Component GetComponentInChildren(Type type) { return GetComponentsInChildren<Component>(false).FirstOrDefault(c => type.IsInstanceOfType(c)); }
		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) {
			var list = new List<T>();
			if(!includeInactive && !activeInHierarchy) return list.ToArray();
			list.AddRange(components.OfType<T>());
			foreach(Transform child in transform.children.ToList()) list.AddRange(child.gameObject.GetComponentsInChildren<T>(includeInactive));
			return list.ToArray();
		}

		public void SendMessage(string method) { SendMessage(method, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string method, object value, SendMessageOptions options) {
			bool received = false;
			foreach(var mb in components.OfType<MonoBehaviour>().ToList()) received |= mb.Receive(method, value);
			if(!received && options == SendMessageOptions.RequireReceiver) Debug.Log("SendMessage " + method + " has no receiver on " + name);
		}
		public void BroadcastMessage(string method) { BroadcastMessage(method, null, SendMessageOptions.DontRequireReceiver); }
		public void BroadcastMessage(string method, object value) { BroadcastMessage(method, value, SendMessageOptions.DontRequireReceiver); }
		public void BroadcastMessage(string method, object value, SendMessageOptions options) {
			if(!activeInHierarchy) return;
			foreach(var mb in components.OfType<MonoBehaviour>().ToList()) mb.Receive(method, value);
			foreach(Transform child in transform.children.ToList()) child.gameObject.BroadcastMessage(method, value, options);
		}

		public static GameObject Find(string name) {
			if(name.Contains("/")) {
				var parts = name.Trim('/').Split('/');
				var root = Engine.Find(parts[0]);
				for(int i = 1; i < parts.Length && root != null; i++) root = root.FindChild(parts[i]);
				return root;
			}
			return Engine.Find(name);
		}

		// Helper extensions the scripts use on GameObject (direct child, any descendant, children).
		public GameObject FindChild(string childName) {
			var t = transform.FindChild(childName);
			return t == null ? null : t.gameObject;
		}
		public GameObject FindInChildren(string childName) {
			foreach(Transform child in transform.children) {
				if(child.gameObject.name == childName) return child.gameObject;
				var deeper = child.gameObject.FindInChildren(childName);
				if(deeper != null) return deeper;
			}
			return null;
		}
		public IEnumerable<GameObject> Children() { return transform.children.Select(t => t.gameObject).ToList(); }

		public Animation animation { get { return GetComponent<Animation>(); } }
	}

	public class Component : Object {
		GameObject _gameObject;
		internal void Attach(GameObject go) { _gameObject = go; }
		internal virtual Component CloneFor(GameObject go) {
			var copy = (Component)MemberwiseClone();
			copy._gameObject = go;
			go.components.Add(copy);
			copy.PrepareClone();
			return copy;
		}
		internal virtual void PrepareClone() {}
		internal virtual void OnDestroyed() { destroyed = true; }

		public GameObject gameObject { get { return _gameObject; } }
		public Transform transform { get { return _gameObject.transform; } }
		public override string name { get { return _gameObject.name; } set { _gameObject.name = value; } }

		public T GetComponent<T>() { return _gameObject.GetComponent<T>(); }
		public Component GetComponent(string type) { return _gameObject.GetComponent(type); }
		public T[] GetComponents<T>() { return _gameObject.GetComponents<T>(); }
		public T[] GetComponentsInChildren<T>() { return _gameObject.GetComponentsInChildren<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return _gameObject.GetComponentsInChildren<T>(includeInactive); }
		public void SendMessage(string method) { _gameObject.SendMessage(method); }
	}

	public class Behaviour : Component {
		bool _enabled = true;
		public bool enabled {
			get { return _enabled; }
			set {
				if(_enabled == value) return;
				_enabled = value;
				var mb = this as MonoBehaviour;
				if(mb != null && mb._awoken && gameObject.activeInHierarchy) mb.Call(value ? "OnEnable" : "OnDisable");
			}
		}
	}

	public class Coroutine : YieldInstruction {
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal string methodName;
		internal bool done;
		internal object waitingFor;
	}

	public class YieldInstruction {}
	public class WaitForSeconds : YieldInstruction {
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class MonoBehaviour : Behaviour {
		internal bool _awoken, _started, _awakeDeferred;
		List<Coroutine> _coroutines = new List<Coroutine>();

		internal override void PrepareClone() {
			_awoken = false; _started = false; _awakeDeferred = false;
			_coroutines = new List<Coroutine>();
		}
		internal override void OnDestroyed() {
			if(!destroyed) {
				_coroutines.Clear();
				if(_awoken && enabled && gameObject.activeInHierarchy) Call("OnDisable");
				if(_awoken) Call("OnDestroy");
			}
			base.OnDestroyed();
		}

		internal void RunAwake() {
			if(_awoken) return;
			_awoken = true;
			Call("Awake");
			if(destroyed) return;
			if(enabled && gameObject.activeInHierarchy) Call("OnEnable");
			Engine.StartLater(this);
		}

		/// <summary>
		/// A lifecycle call; as in the engine, an exception is logged and the frame goes on.
		/// </summary>
		internal object Call(string method, params object[] args) {
			var m = FindMethod(method, args.Length);
			if(m == null) return null;
			try {
				var result = m.Invoke(this, m.GetParameters().Length == 0 ? null : args);
				if(result is IEnumerator) StartCoroutine((IEnumerator)result);
				return result;
			} catch(TargetInvocationException e) {
				Engine.LogException(e.InnerException, GetType().Name + "." + method);
				return null;
			}
		}

		MethodInfo FindMethod(string method, int argCount) {
			for(Type t = GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType) {
				var m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(x => x.Name == method && x.GetParameters().Length == argCount);
				if(m != null) return m;
			}
			return null;
		}

		internal bool Receive(string method, object value) {
			MethodInfo m = null;
			for(Type t = GetType(); t != null && m == null && t != typeof(MonoBehaviour); t = t.BaseType)
				m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(x => x.Name == method && x.GetParameters().Length <= 1);
			if(m == null) return false;
			var ps = m.GetParameters();
			object[] args = ps.Length == 0 ? null : new object[] { ConvertArg(value, ps[0].ParameterType) };
			var result = m.Invoke(this, args);
			if(result is IEnumerator) StartCoroutine((IEnumerator)result);
			return true;
		}

		static object ConvertArg(object value, Type type) {
			if(value == null || type.IsInstanceOfType(value)) return value;
			if(type.IsEnum) return Enum.Parse(type, value.ToString());
			if(value is GameObject && typeof(Component).IsAssignableFrom(type)) return ((GameObject)value).GetComponent(type);
			return Convert.ChangeType(value, type, System.Globalization.CultureInfo.InvariantCulture);
		}

		public static void print(object message) { Debug.Log(message); }

		public Coroutine StartCoroutine(IEnumerator routine) { return StartCoroutine(routine, null); }
		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
		public Coroutine StartCoroutine(string methodName, object value) {
			var m = FindMethod(methodName, value == null ? 0 : 1);
			var routine = (IEnumerator)m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value });
			return StartCoroutine(routine, methodName);
		}
		Coroutine StartCoroutine(IEnumerator routine, string name) {
			var co = new Coroutine { methodName = name };
			co.stack.Push(routine);
			// On an inactive or destroyed object, this stub quietly returns a coroutine that is
			// already done, while Unity logs an error and refuses to start it.
			if(destroyed || !gameObject.activeInHierarchy) { co.done = true; return co; }
			_coroutines.Add(co);
			Advance(co);
			return co;
		}
		public void StopCoroutine(string methodName) {
			foreach(var co in _coroutines.Where(c => c.methodName == methodName).ToList()) { co.done = true; _coroutines.Remove(co); }
		}
		public void StopCoroutine(Coroutine co) { if(co != null) { co.done = true; _coroutines.Remove(co); } }
		public void StopAllCoroutines() {
			foreach(var co in _coroutines) co.done = true;
			_coroutines.Clear();
		}

		/// <summary>
		/// Invoke runs as a coroutine in this stub, so StopAllCoroutines, StopCoroutine and
		/// deactivating the object also cancel it; in Unity, StopAllCoroutines leaves pending
		/// Invoke calls alone.
		/// </summary>
		public void Invoke(string methodName, float time) { StartCoroutine(InvokeLater(methodName, time)); }
		IEnumerator InvokeLater(string methodName, float time) {
			yield return new WaitForSeconds(time);
			Call(methodName);
		}
		public void CancelInvoke() {
			foreach(var co in _coroutines.Where(c => c.stack.Any(e => e.GetType().Name.Contains("InvokeLater"))).ToList()) StopCoroutine(co);
		}

		internal void StepCoroutines() {
			foreach(var co in _coroutines.ToList()) {
				if(co.done || !_coroutines.Contains(co)) continue;
				if(co.waitingFor is float && Time.time < (float)co.waitingFor - 0.00001f) continue;
				if(co.waitingFor is Coroutine && !((Coroutine)co.waitingFor).done) continue;
				Advance(co);
				if(destroyed || !gameObject.activeInHierarchy) return;
			}
		}

		void Advance(Coroutine co) {
			co.waitingFor = null;
			while(co.stack.Count > 0) {
				var top = co.stack.Peek();
				bool more;
				try { more = top.MoveNext(); } catch(Exception e) { Engine.LogException(e, GetType().Name + " coroutine"); co.stack.Clear(); break; }
				if(!more) { co.stack.Pop(); continue; }
				var cur = top.Current;
				if(cur is IEnumerator) { co.stack.Push((IEnumerator)cur); continue; }
				if(cur is WaitForSeconds) co.waitingFor = Time.time + ((WaitForSeconds)cur).seconds;
				else if(cur is Coroutine && !((Coroutine)cur).done) co.waitingFor = cur;
				else if(cur is Coroutine) continue;
				return;
			}
			co.done = true;
			_coroutines.Remove(co);
		}
	}

	public class Transform : Component, IEnumerable {
		internal readonly List<Transform> children = new List<Transform>();
		Transform _parent;
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Quaternion localRotation = Quaternion.identity;

		internal override Component CloneFor(GameObject go) { return go.transform; }

		public Transform parent {
			get { return _parent; }
			set { SetParent(value); }
		}
		internal void SetParentRaw(Transform p) {
			if(_parent != null) _parent.children.Remove(this);
			_parent = p;
			if(p != null) p.children.Add(this);
		}
		public void SetParent(Transform p) {
			bool was = gameObject.activeInHierarchy;
			SetParentRaw(p);
			if(!was && gameObject.activeInHierarchy) Engine.Activated(gameObject);
		}

		public Vector3 position {
			// Here a child's world position is just the parent's position plus localPosition,
			// whereas Unity also applies the parent's rotation and scale to it.
			get { return _parent == null ? localPosition : _parent.position + localPosition; }
			set { localPosition = _parent == null ? value : value - _parent.position; }
		}
		/// <summary>
		/// The stub returns and sets the local rotation, while Unity's Transform.rotation is the
		/// world rotation, which includes every parent's rotation.
		/// </summary>
		public Quaternion rotation { get { return localRotation; } set { localRotation = value; } }
		public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }
		/// <summary>
		/// This stub adds the angles to the stored Euler angles, whereas Unity composes the
		/// rotations as quaternions.
		/// </summary>
		public void Rotate(Vector3 euler) { localRotation = Quaternion.Euler(localRotation.eulerAngles + euler); }
		public void Rotate(float x, float y, float z) { Rotate(new Vector3(x, y, z)); }
		/// <summary>
		/// The offset is added in the parent's space here, ignoring the object's own rotation and
		/// scale, while Unity's default Translate moves along the object's own axes.
		/// </summary>
		public void Translate(Vector3 v) { localPosition += v; }
		public int childCount { get { return children.Count; } }
		public Transform GetChild(int i) { return children[i]; }
		public Transform FindChild(string childName) { return Find(childName); }
		public Transform Find(string childName) {
			Transform t = this;
			foreach(var part in childName.Split('/')) {
				t = t.children.FirstOrDefault(c => c.gameObject.name == part);
				if(t == null) return null;
			}
			return t;
		}
		public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }
	}

	public struct Vector2 {
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
		public override string ToString() { return "(" + x + ", " + y + ")"; }
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 one { get { return new Vector3(1, 1, 1); } }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float f) { return new Vector3(a.x * f, a.y * f, a.z * f); }
		public static bool operator ==(Vector3 a, Vector3 b) { return (a - b).magnitude < 1e-5f; }
		public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }
		public override bool Equals(object o) { return o is Vector3 && this == (Vector3)o; }
		public override int GetHashCode() { return x.GetHashCode() ^ y.GetHashCode() ^ z.GetHashCode(); }
		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) { t = Mathf.Clamp01(t); return a + (b - a) * t; }
		/// <summary>
		/// The stub interpolates in a straight line, exactly as Lerp does, and not along an arc as
		/// Unity's Slerp does, so lengths between the ends are not kept.
		/// </summary>
		public static Vector3 Slerp(Vector3 a, Vector3 b, float t) { return Lerp(a, b, t); }
		public override string ToString() { return "(" + x + ", " + y + ", " + z + ")"; }
	}

	/// <summary>
	/// The stub stores only Euler angles, with no x, y, z, w parts and no multiplication, so two
	/// rotations cannot be combined as they can with Unity's Quaternion.
	/// </summary>
	public struct Quaternion {
		public Vector3 eulerAngles;
		public static Quaternion identity { get { return new Quaternion(); } }
		public static Quaternion Euler(Vector3 e) { return new Quaternion { eulerAngles = e }; }
		public static Quaternion Euler(float x, float y, float z) { return Euler(new Vector3(x, y, z)); }
	}

	public struct Color {
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public Color(float r, float g, float b) : this(r, g, b, 1) {}
		public static Color white { get { return new Color(1, 1, 1, 1); } }
		public override string ToString() { return "RGBA(" + r + ", " + g + ", " + b + ", " + a + ")"; }
	}

	public static class Mathf {
		public static int Min(int a, int b) { return Math.Min(a, b); }
		public static int Max(int a, int b) { return Math.Max(a, b); }
		public static float Clamp(float v, float min, float max) { return Math.Max(min, Math.Min(max, v)); }
		public static int Clamp(int v, int min, int max) { return Math.Max(min, Math.Min(max, v)); }
		public static float Clamp01(float v) { return Clamp(v, 0, 1); }
		public static float Lerp(float a, float b, float t) { return a + (b - a) * Clamp01(t); }
		public static float Pow(float f, float p) { return (float)Math.Pow(f, p); }
		public static float Sin(float f) { return (float)Math.Sin(f); }
		public static int RoundToInt(float f) { return (int)Math.Round(f, MidpointRounding.ToEven); }
		public static int FloorToInt(float f) { return (int)Math.Floor(f); }
	}

	public static class Random {
		static System.Random _rng = new System.Random();
		/// <summary>Tests set a seed for repeatable deals.</summary>
		public static int seed { set { _rng = new System.Random(value); } }
		/// <summary>
		/// NextDouble never returns 1, while Unity's Random.value may return 1.0, because its range
		/// includes both ends.
		/// </summary>
		public static float value { get { return (float)_rng.NextDouble(); } }
		public static int Range(int min, int max) { return max <= min ? min : _rng.Next(min, max); }
		public static float Range(float min, float max) { return min + (float)_rng.NextDouble() * (max - min); }
	}

	public static class Time {
		public static float time;
		public static float deltaTime;
		public static float timeScale = 1;
		public static int frameCount;
	}

	public static class Debug {
		public static void Log(object message) { Engine.Log(message == null ? "Null" : message.ToString()); }
	}

	public static class Application {
		/// <summary>The save folder: NC_SAVE_DIR when set, else a folder under the user's data.</summary>
		public static string persistentDataPath {
			get {
				var dir = Environment.GetEnvironmentVariable("NC_SAVE_DIR");
				// The stub reads the folder from an environment variable when it is set, and it
				// creates that folder; Unity gives a fixed per-application folder and offers no
				// such override.
				if(string.IsNullOrEmpty(dir)) dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "CardBattleSave");
				Directory.CreateDirectory(dir);
				return dir;
			}
		}
		public static bool isPlaying { get { return true; } }
		public static string loadedLevelName { get { return Engine.loadedLevelName; } }
		public static void LoadLevel(string name) { Engine.LoadLevel(name); }
		/// <summary>
		/// The stub only writes the address to the log, while Unity opens it in the system browser.
		/// </summary>
		public static void OpenURL(string url) { Debug.Log("Application - OpenURL: " + url); }
	}

	public struct Resolution { public int width, height; }

	public static class Screen {
		public static int width = 1024;
		public static int height = 768;
		public static Resolution currentResolution { get { return new Resolution { width = width, height = height }; } }
		/// <summary>
		/// The stub only stores the new width and height, and ignores the fullscreen flag; Unity
		/// changes the real window or display mode.
		/// </summary>
		public static void SetResolution(int w, int h, bool fullscreen) { width = w; height = h; }
	}

	public class TextAsset : Object {
		public string text;
	}

	public static class Resources {
		/// <summary>A registered prefab, or a text file under the output's Resources folder.</summary>
		public static Object Load(string path) {
			Object o;
			if(Engine.prefabs.TryGetValue(path, out o)) return o;
			var dir = Path.Combine(AppContext.BaseDirectory, "Resources");
			foreach(var ext in new[] { ".csv", ".txt", ".bytes", "" }) {
				var file = Path.Combine(dir, path + ext);
				if(File.Exists(file)) return new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(file) };
			}
			return null;
		}
	}

	public class Camera : Behaviour {
		/// <summary>
		/// The stub gives the first active Camera of any tag, while Unity's Camera.main gives the
		/// first enabled camera tagged MainCamera, and null when none is tagged.
		/// </summary>
		public static Camera main { get { return Object.FindObjectOfType<Camera>(); } }
	}

	public class AudioClip : Object {}

	public class AudioSource : Behaviour {
		public AudioClip clip;
		public float volume = 1;
		public bool loop;
		bool _playing, _paused;
		public bool isPlaying { get { return _playing && !_paused; } }
		public bool isPaused { get { return _paused; } }
		/// <summary>
		/// No sound is played here, and isPlaying stays true until Stop or Pause, while Unity
		/// clears it when a clip that does not loop reaches its end.
		/// </summary>
		public void Play() { _playing = true; _paused = false; }
		public void Stop() { _playing = false; _paused = false; }
		public void Pause() { _paused = true; }
		/// <summary>
		/// The stub only logs the clip's name, or the object's name when the clip is null, and
		/// plays no sound.
		/// </summary>
		public void PlayOneShot(AudioClip c) { Debug.Log("AudioSource - PlayOneShot: " + (c == null ? name : c.name)); }
	}

	public class AnimationState {
		public string name;
		/// <summary>
		/// The length is 1 second unless a caller sets it, whereas Unity takes it from the
		/// animation clip.
		/// </summary>
		public float length = 1;
	}

	public class Animation : Behaviour {
		readonly Dictionary<string, AnimationState> _states = new Dictionary<string, AnimationState>();
		public string current;
		public AnimationState this[string name] {
			get {
				if(!_states.ContainsKey(name)) _states[name] = new AnimationState { name = name };
				return _states[name];
			}
		}
		/// <summary>
		/// The stub only records the state name, with no blend, playback or events, while Unity
		/// fades the named animation in over time.
		/// </summary>
		public void CrossFade(string name) { current = name; }
	}
}
