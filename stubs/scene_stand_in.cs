// A plain stand-in for the game's scenes, which are not written, and for the engine's frame loop.
// Every scene holds one set of the objects that game_manager looks up, with the components it reads.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class scene_stand_in {

	public static game_manager manager;
	// names of objects that a test leaves out of the scenes it loads
	public static List<string> left_out = new List<string> ();
	static List<string> scene_names = new List<string> { "start", "rate", "learn_menu", "learn", "test_type", "test_menu", "test_listen", "test_read", "sales" };

	static scene_stand_in () {
		foreach (string system in new[] { "muscles", "bones", "circulatory", "respiratory", "digestive", "nervous", "endocrine", "lymphatic", "urinary", "reproductive", "handfoot" }) {
			scene_names.Add ("learn_" + system);
			scene_names.Add ("test_" + system);
		}
	}

	// one frame: the host's input is in, then Update, the coroutines that are due and a pending scene load
	public static void frame () {
		if (manager != null) {
			send ("Update");
		}
		MonoBehaviour.run_due_routines ();
		do {
			GameObject.scene_objects.RemoveAll (go => Object.destroyed.Contains (go));
			Object.destroyed.Clear ();
		} while (load_pending_scene ());
		Input.keys_down.Clear ();
		MonoBehaviour.frame_count++;
	}

	public static void wait () {
		MonoBehaviour.time += 1;
		frame ();
	}

	public static void press (KeyCode key) {
		Input.keys_down.Add (key);
	}

	// a click reaches the listeners only on an active object whose Button is enabled
	public static bool click (string name) {
		GameObject go = GameObject.Find (name);
		Button button = go == null ? null : go.GetComponent<Button> ();
		if (button != null && button.enabled) {
			button.onClick.Invoke ();
		}
		return button != null;
	}

	static bool load_pending_scene () {
		string scene_name = SceneManager.pending_scene;
		SceneManager.pending_scene = null;
		if (scene_name == null) {
			return false;
		}
		if (!scene_names.Contains (scene_name)) {
			Debug.Log ("scene " + scene_name + " is not in the build");
			return false;
		}
		MonoBehaviour.end_routines ();
		build ();
		SceneManager.active_scene = new Scene { name = scene_name };
		send ("Awake");
		send ("Start");
		return true;
	}

	static void send (string message) {
		try {
			typeof(game_manager).GetMethod (message, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke (manager, null);
		} catch (System.Reflection.TargetInvocationException e) {
			System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture (e.InnerException).Throw ();
		}
	}

	static void build () {
		GameObject.scene_objects = new List<GameObject> ();
		foreach (string name in new[] { "img_word", "img_english", "img_read" }) {
			add (name, typeof(Image));
		}
		for (int i = 1; i <= 4; i++) {
			add ("img_english" + i, typeof(Image), typeof(CanvasGroup));
			add ("btn_word" + i, typeof(Button), typeof(Image), typeof(CanvasGroup));
		}
		add ("txt_current_word_no", typeof(Text));
		foreach (string name in new[] { "btn_sound_on", "btn_sound_off", "btn_listen", "btn_next", "btn_prev", "btn_remove_ads", "btn_restore_purchase", "img_full_version", "panel_msg", "sound_group" }) {
			add (name);
		}
		foreach (string name in new[] { "btn_muscular", "btn_skeletal", "btn_circulatory", "btn_digestive", "btn_respiratory", "btn_nervous", "btn_reproductive", "btn_urinary", "btn_lymphatic", "btn_endocrine" }) {
			add (name, typeof(Button));
			add (name + "_lock").tag = "locked";
		}
		for (int i = 1; i <= 26; i++) {
			foreach (string prefix in new[] { "", "t", "check", "cross" }) {
				add (prefix + i, typeof(CanvasGroup)).GetComponent<CanvasGroup> ().alpha = 0;
			}
		}
		manager = add ("game_manager", typeof(game_manager), typeof(AudioSource)).GetComponent<game_manager> ();
		manager.btn_sound = new AudioClip { name = "btn_sound" };
		GameObject.scene_objects.RemoveAll (go => left_out.Contains (go.name));
	}

	static GameObject add (string name, params System.Type[] component_types) {
		GameObject go = new GameObject { name = name };
		foreach (System.Type type in component_types) {
			Component component = (Component)System.Activator.CreateInstance (type);
			component.gameObject = go;
			go.components.Add (component);
		}
		GameObject.scene_objects.Add (go);
		return go;
	}
}
