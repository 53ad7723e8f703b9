// A plain stand-in for the Unity engine, not the engine: only the members that game_manager
// uses, with the engine's behaviour where the script depends on it. scene_stand_in.cs drives it.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {

	public class Object {
		public string name;

		internal static List<Object> destroyed = new List<Object> ();

		public static void Destroy (Object obj) {
			destroyed.Add (obj);
		}
	}

	public class Sprite : Object {}

	public class AudioClip : Object {}

	public class GameObject : Object {
		/// <summary>
		/// An object without a tag has an empty string here, where Unity reports "Untagged".
		/// </summary>
		public string tag = "";
		public bool activeSelf = true;
		internal List<Component> components = new List<Component> ();

		public static List<GameObject> scene_objects = new List<GameObject> ();

		public void SetActive (bool value) {
			activeSelf = value;
		}

		public T GetComponent<T> () where T : Component {
			foreach (Component component in components) {
				if (component is T found) {
					return found;
				}
			}
			return null;
		}

		public static GameObject Find (string name) {
			return scene_objects.Find (go => go.activeSelf && go.name == name);
		}

		public static GameObject[] FindGameObjectsWithTag (string tag) {
			return scene_objects.FindAll (go => go.activeSelf && go.tag == tag).ToArray ();
		}
	}

	public class Component : Object {
		public GameObject gameObject;

		public T GetComponent<T> () where T : Component {
			return gameObject.GetComponent<T> ();
		}
	}

	public class MonoBehaviour : Component {

		class running_routine {
			public IEnumerator routine;
			public float due_time;
			public int due_frame;
		}

		internal static float time = 0;
		internal static int frame_count = 0;
		static List<running_routine> routines = new List<running_routine> ();

		public void StartCoroutine (IEnumerator routine) {
			step (routine);
		}

		static void step (IEnumerator routine) {
			if (!routine.MoveNext ()) {
				return;
			}
			WaitForSeconds wait = routine.Current as WaitForSeconds;
			routines.Add (new running_routine { routine = routine, due_time = time + (wait == null ? 0 : wait.seconds), due_frame = frame_count + 1 });
		}

		internal static void run_due_routines () {
			foreach (running_routine running in routines.FindAll (r => r.due_frame <= frame_count && r.due_time <= time)) {
				routines.Remove (running);
				step (running.routine);
			}
		}

		internal static void end_routines () {
			routines.Clear ();
		}
	}

	public class WaitForSeconds {
		public float seconds;

		public WaitForSeconds (float seconds) {
			this.seconds = seconds;
		}
	}

	public class AudioSource : Component {
		public AudioClip clip;
		public static AudioClip last_played;

		/// <summary>
		/// Stop does nothing in this stub and Play only records the clip in last_played; Unity
		/// starts and stops audio output.
		/// </summary>
		public void Stop () {}

		public void Play () {
			last_played = clip;
		}
	}

	public class CanvasGroup : Component {
		public float alpha = 1;
	}

	public class SerializeField : System.Attribute {}

	public static class Random {
		static System.Random generator = new System.Random ();

		public static int Range (int min, int max) {
			return generator.Next (min, max);
		}
	}

	public static class PlayerPrefs {
		/// <summary>
		/// Only ints are kept, and only in memory for the run; Unity's PlayerPrefs also keeps them
		/// between runs.
		/// </summary>
		static Dictionary<string, int> ints = new Dictionary<string, int> ();

		public static int GetInt (string key, int default_value) {
			return ints.TryGetValue (key, out int value) ? value : default_value;
		}

		public static void SetInt (string key, int value) {
			ints[key] = value;
		}

		public static void DeleteAll () {
			ints.Clear ();
		}
	}

	public static class Resources {
		// the art and sounds are missing: each load gives a blank placeholder named by its path
		public static T Load<T> (string path) where T : Object, new() {
			return new T { name = path };
		}

		public static Object Load (string path, System.Type type) {
			Object placeholder = (Object)System.Activator.CreateInstance (type);
			placeholder.name = path;
			return placeholder;
		}
	}

	public static class Application {
		public static string opened_url;
		public static bool quit_asked;

		/// <summary>
		/// OpenURL only records the URL and Quit only sets quit_asked here, while Unity opens the
		/// address and closes the player.
		/// </summary>
		public static void OpenURL (string url) {
			opened_url = url;
		}

		public static void Quit () {
			quit_asked = true;
		}
	}

	public enum KeyCode { Escape }

	public static class Input {
		internal static HashSet<KeyCode> keys_down = new HashSet<KeyCode> ();

		public static bool GetKeyDown (KeyCode key) {
			return keys_down.Contains (key);
		}
	}

	public static class Debug {
		public static void Log (object message) {
			System.Console.WriteLine (message);
		}
	}
}

namespace UnityEngine.SceneManagement {

	public struct Scene {
		public string name;
	}

	public static class SceneManager {
		internal static Scene active_scene;
		internal static string pending_scene;

		public static Scene GetActiveScene () {
			return active_scene;
		}

		public static void LoadScene (string scene_name) {
			pending_scene = scene_name;
		}
	}
}

namespace UnityEngine.UI {

	public class Image : Component {
		public Sprite sprite;
	}

	public class Text : Component {
		public string text;
	}

	public class Button : Component {
		public bool enabled = true;
		public ButtonClickedEvent onClick = new ButtonClickedEvent ();

		public class ButtonClickedEvent {
			List<System.Action> listeners = new List<System.Action> ();

			public void AddListener (System.Action listener) {
				listeners.Add (listener);
			}

			public void RemoveAllListeners () {
				listeners.Clear ();
			}

			public void Invoke () {
				foreach (System.Action listener in listeners.ToArray ()) {
					listener ();
				}
			}
		}
	}

	public struct ColorBlock {}
}
