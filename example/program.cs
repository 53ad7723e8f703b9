// The start: does the host's part and no more. It loads the "start" scene, then takes one line of
// standard input a frame (METHOD [ARG], click NAME, key KEY, wait) and prints what the scene shows.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class host_program {

	/// <summary>
	/// LoadScene only marks start as pending; this first frame builds it and runs Awake and Start,
	/// so the first state line already shows the loaded scene.
	/// </summary>
	public static void Main () {
		SceneManager.LoadScene ("start");
		scene_stand_in.frame ();
		print_state ();
		string line;
		while ((line = Console.ReadLine ()) != null) {
			string[] words = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0) {
				continue;
			}
			if (words[0] == "wait") {
				scene_stand_in.wait ();
			} else {
				try {
					take_input (words);
				} catch (Exception e) {
					// Methods run by reflection arrive wrapped in TargetInvocationException, so
					// the inner exception carries the method's own message.
					Console.WriteLine ("error: " + (e.InnerException ?? e).Message);
				}
				scene_stand_in.frame ();
			}
			print_state ();
		}
	}

	static void take_input (string[] words) {
		if (words[0] == "click" && words.Length == 2) {
			if (!scene_stand_in.click (words[1])) {
				throw new Exception ("no active button " + words[1]);
			}
		} else if (words[0] == "key" && words.Length == 2) {
			scene_stand_in.press (Enum.Parse<KeyCode> (words[1]));
		} else {
			// DeclaredOnly keeps this to game_manager's own public methods, so inherited ones such
			// as StartCoroutine or GetComponent cannot be called.
			MethodInfo method = typeof(game_manager).GetMethod (words[0], BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly);
			if (method == null) {
				throw new Exception ("no method " + words[0]);
			}
			ParameterInfo[] parameters = method.GetParameters ();
			// At most one argument is taken, and the count must match: "load_learn_scene easy"
			// runs, while a bare "load_learn_scene" is refused.
			if (parameters.Length != words.Length - 1 || parameters.Length > 1) {
				throw new Exception (words[0] + " takes " + parameters.Length + " arguments");
			}
			// The text is converted to the parameter's type, so "advanced_test_result 3" turns the
			// text 3 into that type; a word that does not convert throws and is reported as an
			// error.
			object[] arguments = parameters.Length == 0 ? null : new object[] { Convert.ChangeType (words[1], parameters[0].ParameterType) };
			method.Invoke (scene_stand_in.manager, arguments);
		}
	}

	static void print_state () {
		List<string> parts = new List<string> { "scene " + SceneManager.GetActiveScene ().name };
		List<string> shown = new List<string> ();
		List<string> inactive = new List<string> ();
		int locks = 0;
		foreach (GameObject go in GameObject.scene_objects) {
			Image image = go.GetComponent<Image> ();
			CanvasGroup group = go.GetComponent<CanvasGroup> ();
			Text text = go.GetComponent<Text> ();
			if (text != null && text.text != null) {
				parts.Add ("counter " + text.text);
			}
			// An object with a sprite prints its name and sprite name, marked hidden at alpha 0;
			// one without an Image but with a fully visible group goes under shown, such as a
			// dealt label t3.
			if (image != null && image.sprite != null) {
				parts.Add (go.name + " " + image.sprite.name + (group != null && group.alpha == 0 ? " (hidden)" : ""));
			} else if (image == null && group != null && group.alpha == 1) {
				shown.Add (go.name);
			}
			if (!go.activeSelf) {
				inactive.Add (go.name);
			}
			if (go.tag == "locked") {
				locks++;
			}
		}
		if (shown.Count > 0) {
			parts.Add ("shown " + string.Join (" ", shown));
		}
		if (inactive.Count > 0) {
			parts.Add ("inactive " + string.Join (" ", inactive));
		}
		parts.Add ("locks " + locks);
		if (AudioSource.last_played != null) {
			parts.Add ("played " + AudioSource.last_played.name);
		}
		if (Application.opened_url != null) {
			parts.Add ("url " + Application.opened_url);
		}
		if (Application.quit_asked) {
			parts.Add ("quit");
		}
		parts.Add ("interstitials " + AdMobManager.instance.interstitials_shown);
		Console.WriteLine (string.Join (" | ", parts));
	}
}
