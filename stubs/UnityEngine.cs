// Stand-in for the Unity engine (namespace UnityEngine): only the members the game's scripts call.
// The scenes are not part of the sources, so the scene is a flat list of objects that GameObject.Find
// makes on first use. There is no frame loop, renderer or audio output: Invoke and coroutines run at once.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public class Object {

		internal bool destroyed;

		public static implicit operator bool(Object obj){ return !ReferenceEquals(obj, null) && !obj.destroyed; }
		public static bool operator ==(Object a, Object b){ return a ? ReferenceEquals(a, b) : !b; }
		public static bool operator !=(Object a, Object b){ return !(a == b); }
		public override bool Equals(object other){ return ReferenceEquals(this, other); }
		public override int GetHashCode(){ return base.GetHashCode(); }

		public static Object FindObjectOfType(Type type){
			return FindObjectsOfType(type).FirstOrDefault();
		}

		public static Object[] FindObjectsOfType(Type type){
			IEnumerable<Object> all = GameObject.scene.SelectMany(obj => new Object[] { obj }.Concat(obj.components));
			return all.Where(obj => type.IsInstanceOfType(obj)).ToArray();
		}

		/// <summary>
		/// This does nothing here, and LoadLevel removes every object anyway; in Unity the target
		/// survives the load.
		/// </summary>
		public static void DontDestroyOnLoad(Object target){}
	}

	public sealed class GameObject : Object {

		internal static List<GameObject> scene = new List<GameObject>();
		internal List<Component> components = new List<Component>();

		public string name;
		public bool activeSelf { get; private set; }

		public GameObject(string name){
			this.name = name;
			activeSelf = true;
			scene.Add(this);
		}

		/// <summary>
		/// Unity returns null when no active object has that name. This stub never does: it makes
		/// an object of that name, and it also finds inactive ones.
		/// </summary>
		public static GameObject Find(string name){
			return scene.FirstOrDefault(obj => obj.name == name) ?? new GameObject(name);
		}

		public void SetActive(bool value){ activeSelf = value; }

		/// <summary>
		/// Unity returns null when the component is missing; this stub adds one instead.
		/// </summary>
		public T GetComponent<T>() where T : Component, new(){
			return components.OfType<T>().FirstOrDefault() ?? AddComponent<T>();
		}

		public T AddComponent<T>() where T : Component, new(){
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public void SendMessage(string methodName){
			bool received = false;
			foreach (Component component in components.ToArray()){
				received |= Call(component, methodName);
			}
			if (!received){
				Debug.Log("SendMessage " + methodName + " has no receiver!");
			}
		}

		internal static bool Call(object target, string methodName){
			MethodInfo method = target.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
			method?.Invoke(target, BindingFlags.DoNotWrapExceptions, null, null, null);
			return method != null;
		}
	}

	public class Component : Object {

		public GameObject gameObject;

		public T GetComponent<T>() where T : Component, new(){ return gameObject.GetComponent<T>(); }

		public void SendMessage(string methodName){ gameObject.SendMessage(methodName); }
	}

	public class MonoBehaviour : Component {

		public void Invoke(string methodName, float time){ GameObject.Call(this, methodName); }

		public void StartCoroutine(IEnumerator routine){
			while (routine.MoveNext()){}
		}
	}

	public class WaitForSeconds {
		public WaitForSeconds(float seconds){}
	}

	public enum SystemLanguage { English, Japanese, Turkish }

	public static class Application {

		public static SystemLanguage systemLanguage = SystemLanguage.English;
		public static string loadedLevelName;

		// Loads a scene: every object of the one before is gone.
		public static void LoadLevel(string name){
			foreach (GameObject obj in GameObject.scene){
				obj.destroyed = true;
				obj.components.ForEach(component => component.destroyed = true);
			}
			GameObject.scene.Clear();
			loadedLevelName = name;
		}

		/// <summary>
		/// This only records the name. Unlike Unity, the current scene and its objects stay as they
		/// are.
		/// </summary>
		public static void LoadLevelAsync(string name){
			loadedLevelName = name;
			Debug.Log("Loading level " + name);
		}
	}

	public static class Debug {
		public static void Log(object message){ Console.WriteLine(message); }
	}

	public static class Random {
		static System.Random random = new System.Random();
		public static int Range(int min, int max){ return random.Next(min, max); }
	}

	// Keeps its values in a file in the working directory, written at once, so that they last from one run to the next.
	public static class PlayerPrefs {

		const string FILE = "PlayerPrefs.txt";

		static Dictionary<string, int> Read(){
			if (!File.Exists(FILE)) return new Dictionary<string, int>();
			return File.ReadAllLines(FILE).Select(line => line.Split('=')).ToDictionary(pair => pair[0], pair => int.Parse(pair[1]));
		}

		public static int GetInt(string key, int defaultValue){
			int value;
			return Read().TryGetValue(key, out value) ? value : defaultValue;
		}

		public static bool HasKey(string key){ return Read().ContainsKey(key); }

		public static void SetInt(string key, int value){
			Dictionary<string, int> prefs = Read();
			prefs[key] = value;
			File.WriteAllLines(FILE, prefs.Select(pair => pair.Key + "=" + pair.Value));
		}

		public static void Save(){}
	}

	public class AudioClip {}

	public class AudioSource : Component {
		public float volume = 1;
		public void Play(){}
		public void PlayOneShot(AudioClip clip){}
	}

	public static class AudioListener {
		public static float volume = 1;
	}

	public static class Screen {
		public static int width = 1280;
		public static int height = 720;
	}

	public struct Color32 {
		public byte r, g, b, a;
		public Color32(byte r, byte g, byte b, byte a){
			this.r = r; this.g = g; this.b = b; this.a = a;
		}
	}

	public enum TextAnchor { LowerCenter, MiddleRight }
}
