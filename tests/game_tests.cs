// game_manager's jobs, run through the scene stand-in's frame loop as the start runs them.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

public class game_tests {

	static Dictionary<FieldInfo, object> first_global_values = typeof(GlobalValues).GetFields ().ToDictionary (field => field, field => field.GetValue (null));

	public game_tests () {
		foreach (KeyValuePair<FieldInfo, object> value in first_global_values) {
			value.Key.SetValue (null, value.Value);
		}
		PlayerPrefs.DeleteAll ();
		Application.opened_url = null;
		Application.quit_asked = false;
		AudioSource.last_played = null;
		AdMobManager.instance.interstitials_shown = 0;
	}

	static string scene { get { return SceneManager.GetActiveScene ().name; } }

	static void load (string scene_name) {
		SceneManager.LoadScene (scene_name);
		scene_stand_in.frame ();
	}

	// what a scene button's OnClick does, then the rest of the frame
	static void call (Action<game_manager> on_click) {
		on_click (scene_stand_in.manager);
		scene_stand_in.frame ();
	}

	static void click (string name) {
		scene_stand_in.click (name);
		scene_stand_in.frame ();
	}

	static void press_escape () {
		scene_stand_in.press (KeyCode.Escape);
		scene_stand_in.frame ();
	}

	static GameObject find (string name) {
		return GameObject.scene_objects.Find (go => go.name == name);
	}

	static bool active (string name) {
		return find (name).activeSelf;
	}

	static float alpha (string name) {
		return find (name).GetComponent<CanvasGroup> ().alpha;
	}

	static string sprite (string name) {
		Sprite shown = find (name).GetComponent<Image> ().sprite;
		return shown == null ? null : shown.name;
	}

	static string played () {
		return AudioSource.last_played == null ? null : AudioSource.last_played.name;
	}

	static List<int> shown (string prefix) {
		return Enumerable.Range (1, 26).Where (i => alpha (prefix + i) == 1).ToList ();
	}

	static string image (string set_name, string file) {
		return GlobalValues.resource_path + "/" + set_name + "/images/" + file;
	}

	[Fact]
	public void every_rate_reminder_freq_th_start_opens_rate_while_reminders_are_on () {
		for (int run = 1; run <= GlobalValues.rate_reminder_freq; run++) {
			load ("start");
			Assert.Equal (run == GlobalValues.rate_reminder_freq ? "rate" : "start", scene);
		}
		PlayerPrefs.SetInt ("rate_remind", 0);
		for (int run = 1; run <= GlobalValues.rate_reminder_freq; run++) {
			load ("start");
			Assert.Equal ("start", scene);
		}
	}
}
