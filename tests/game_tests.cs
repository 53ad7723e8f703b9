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

	/// <summary>
	/// Taken once, when the class is first used and before any test has run, so it holds each
	/// GlobalValues field's starting value; the fields are bools, ints and strings, so writing
	/// these values back restores them fully.
	/// </summary>
	static Dictionary<FieldInfo, object> first_global_values = typeof(GlobalValues).GetFields ().ToDictionary (field => field, field => field.GetValue (null));

	/// <summary>
	/// xUnit makes a new instance for every test, so this runs before each one: it puts every
	/// GlobalValues field back, empties PlayerPrefs and clears the recorded URL, quit flag, played
	/// clip, interstitial count and left-out names. All of this state is static and shared, which
	/// is also why the assembly turns test parallelization off.
	/// </summary>
	public game_tests () {
		foreach (KeyValuePair<FieldInfo, object> value in first_global_values) {
			value.Key.SetValue (null, value.Value);
		}
		PlayerPrefs.DeleteAll ();
		Application.opened_url = null;
		Application.quit_asked = false;
		AudioSource.last_played = null;
		AdMobManager.instance.interstitials_shown = 0;
		scene_stand_in.left_out.Clear ();
	}

	static string scene { get { return SceneManager.GetActiveScene ().name; } }

	/// <summary>
	/// LoadScene only marks the scene pending; the frame then rebuilds the objects and runs Awake
	/// and Start, and if Start asks for another scene, that one is loaded in the same frame, so
	/// scene already names the scene it was sent on to.
	/// </summary>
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

	/// <summary>
	/// The key is held for one frame only: the frame clears keys_down after Update, so one press is
	/// seen once.
	/// </summary>
	static void press_escape () {
		scene_stand_in.press (KeyCode.Escape);
		scene_stand_in.frame ();
	}

	/// <summary>
	/// Unlike GameObject.Find, this also finds inactive objects, which active needs in order to
	/// report false; a name left out of the scene gives null, and the helpers below would then
	/// throw.
	/// </summary>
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

	/// <summary>
	/// Every numbered object from 1 to 26 starts at alpha 0, so this lists the ones made fully
	/// visible; with prefix "t" it gives the dealt labels, and with "" the shown body parts.
	/// </summary>
	static List<int> shown (string prefix) {
		return Enumerable.Range (1, 26).Where (i => alpha (prefix + i) == 1).ToList ();
	}

	static string image (string set_name, string file) {
		return GlobalValues.resource_path + "/" + set_name + "/images/" + file;
	}

	[Fact]
	public void every_rate_reminder_freq_th_start_opens_rate_while_reminders_are_on () {
		// The constructor empties PlayerPrefs, so the count starts fresh: with rate_reminder_freq
		// 5, loads one to four stay on start and the fifth ends on rate in the same frame; once
		// rate_remind is 0, five more loads never leave start.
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

	[Fact]
	public void rate_answers () {
		// Expected answers: later stays on rate, maybe returns to start with Run_Counter at 2, no
		// sets rate_remind to 0, and yes does that too and opens the store page.
		string url = "market://details?id=" + GlobalValues.android_app_id;
		load ("rate");
		call (m => m.rate_handler ("later"));
		Assert.Equal ("rate", scene);
		call (m => m.open_rate_url ());
		Assert.Equal (url, Application.opened_url);
		// Cleared so the later Null checks see only what maybe and no do.
		Application.opened_url = null;

		call (m => m.rate_handler ("maybe"));
		Assert.Equal ("start", scene);
		Assert.Equal (2, PlayerPrefs.GetInt ("Run_Counter", 0));
		Assert.Null (Application.opened_url);

		load ("rate");
		call (m => m.rate_handler ("no"));
		Assert.Equal ("start", scene);
		Assert.Equal (0, PlayerPrefs.GetInt ("rate_remind", 1));
		Assert.Null (Application.opened_url);

		// Reminders are put back on so the check after yes shows that yes itself turns them off.
		PlayerPrefs.SetInt ("rate_remind", 1);
		load ("rate");
		call (m => m.rate_handler ("yes"));
		Assert.Equal ("start", scene);
		Assert.Equal (0, PlayerPrefs.GetInt ("rate_remind", 1));
		Assert.Equal (url, Application.opened_url);
	}

	[Fact]
	public void learning_a_word_set_steps_through_its_words () {
		load ("learn_menu");
		// the learn scene holds no full-version image
		scene_stand_in.left_out.Add ("img_full_version");
		call (m => m.load_learn_scene ("easy"));
		Assert.Equal ("learn", scene);
		Assert.Equal ("1 / 10", find ("txt_current_word_no").GetComponent<Text> ().text);
		Assert.Equal (image ("easy", "1"), sprite ("img_word"));
		Assert.Equal ("sounds/easy/1", played ());
		Assert.False (active ("btn_prev"));

		call (m => m.load_next_learn_word ());
		Assert.Equal ("2 / 10", find ("txt_current_word_no").GetComponent<Text> ().text);
		Assert.Equal (GlobalValues.resource_path + "/easy/text/2", sprite ("img_english"));
		Assert.Equal ("sounds/easy/2", played ());
		Assert.True (active ("btn_prev"));
		// One step at 649 and eight here move from word 2 to word 10, where btn_next is expected
		// to hide.
		for (int word = 3; word <= 10; word++) {
			call (m => m.load_next_learn_word ());
		}
		Assert.Equal ("10 / 10", find ("txt_current_word_no").GetComponent<Text> ().text);
		Assert.False (active ("btn_next"));

		for (int word = 9; word >= 1; word--) {
			call (m => m.load_prev_learn_word ());
		}
		Assert.Equal (image ("easy", "1"), sprite ("img_word"));
		Assert.True (active ("btn_next"));
		Assert.False (active ("btn_prev"));
		// Cleared so the next check proves listen_current_word plays the word again.
		AudioSource.last_played = null;
		call (m => m.listen_current_word ());
		Assert.Equal ("sounds/easy/1", played ());
	}

	[Theory]
	[InlineData ("muscles", 7, "muscles_front", "muscles_back")]
	[InlineData ("circulatory", 16, "circulatory1", "circulatory2")]
	[InlineData ("reproductive", 17, "reproductive_male", "reproductive_female")]
	[InlineData ("bones", 7, null, null)]
	public void learning_a_body_system_moves_the_shown_part_and_turns_the_diagram (string system, int second_side, string first_diagram, string second_diagram) {
		// second_side is the first part drawn on the second diagram: for muscles, six next steps
		// move from part 1 to part 7 and img_word to muscles_back, and one step back gives part 6
		// and muscles_front; bones shows no diagram sprite at all.
		load ("learn_menu");
		call (m => m.load_learn_advanced (system));
		Assert.Equal ("learn_" + system, scene);
		Assert.Equal (new List<int> { 1 }, shown (""));
		Assert.False (active ("btn_prev"));
		for (int part = 2; part <= second_side; part++) {
			call (m => m.load_next_learn_word ());
		}
		Assert.Equal (new List<int> { second_side }, shown (""));
		Assert.Equal (second_diagram == null ? null : image (system, second_diagram), sprite ("img_word"));
		call (m => m.load_prev_learn_word ());
		Assert.Equal (new List<int> { second_side - 1 }, shown (""));
		Assert.Equal (first_diagram == null ? null : image (system, first_diagram), sprite ("img_word"));
	}

	[Fact]
	public void choosing_a_test_keeps_its_type_for_the_test_menu () {
		load ("start");
		call (m => m.load_test_type ());
		Assert.Equal ("test_type", scene);
		call (m => m.load_test_menu ("read"));
		Assert.Equal ("test_menu", scene);
		Assert.Equal ("read", GlobalValues.selected_test_type);
	}

	[Theory]
	[InlineData ("listen")]
	[InlineData ("read")]
	public void a_word_test_turn_answers_wrong_and_right_cards_then_deals_anew (string test_type) {
		load ("test_type");
		call (m => m.load_test_menu (test_type));
		call (m => m.load_test_scene ("easy"));
		Assert.Equal ("test_" + test_type, scene);
		// asked is the word the turn asks for; right is the 1-based card that shows its image, and
		// if no card does, IndexOf gives -1 and right is 0.
		int asked = GlobalValues.current_word_no;
		string text = GlobalValues.resource_path + "/easy/text/" + asked;
		List<string> cards = Enumerable.Range (1, 4).Select (i => sprite ("btn_word" + i)).ToList ();
		Assert.Equal (4, cards.Distinct ().Count ());
		int right = cards.IndexOf (image ("easy", asked.ToString ())) + 1;
		Assert.True (right > 0);
		if (test_type == "listen") {
			Assert.Equal ("sounds/easy/" + asked, played ());
		} else {
			Assert.Equal (text, sprite ("img_english"));
		}

		// right % 4 + 1 picks the next card round the four and never right itself: right 4 gives
		// wrong 1, and right 2 gives 3.
		int wrong = right % 4 + 1;
		click ("btn_word" + wrong);
		Assert.Equal (0, alpha ("btn_word" + wrong));
		Assert.Equal (1, alpha ("cross" + wrong));
		// Cleared so the read test can see that a right answer plays the asked word.
		AudioSource.last_played = null;
		click ("btn_word" + right);
		Assert.Equal (1, alpha ("check" + right));
		if (test_type == "listen") {
			Assert.Equal (1, alpha ("img_english" + right));
			Assert.Equal (text, sprite ("img_english" + right));
		} else {
			Assert.Equal ("sounds/easy/" + asked, played ());
		}
		// Two steps on from right, so never the right card: right 1, wrong 2, other 3; after a
		// right answer, a further pick is expected to draw no cross.
		int other = wrong % 4 + 1;
		click ("btn_word" + other);
		Assert.Equal (0, alpha ("cross" + other));

		scene_stand_in.wait ();
		Assert.Equal (0, alpha ("check" + right));
		Assert.Equal (1, alpha ("btn_word" + wrong));
		List<string> new_cards = Enumerable.Range (1, 4).Select (i => sprite ("btn_word" + i)).ToList ();
		Assert.Empty (new_cards.Intersect (cards));
		Assert.Contains (image ("easy", GlobalValues.current_word_no.ToString ()), new_cards);
	}

	[Theory]
	[InlineData ("listen")]
	[InlineData ("read")]
	public void a_body_system_test_turn_answers_labels_then_deals_anew (string test_type) {
		// Sound starts off; the listen test expects the scene to turn it back on and play the
		// word.
		GlobalValues.sound_status = 0;
		load ("test_type");
		call (m => m.load_test_menu (test_type));
		call (m => m.load_advanced_test_scene ("digestive"));
		Assert.Equal ("test_digestive", scene);
		List<int> labels = shown ("t");
		int asked = GlobalValues.current_word_no;
		Assert.Equal (4, labels.Count);
		Assert.Contains (asked, labels);
		if (test_type == "listen") {
			Assert.False (active ("img_read"));
			Assert.False (active ("sound_group"));
			Assert.Equal (1, GlobalValues.sound_status);
			Assert.Equal ("sounds/digestive/" + asked, played ());
		} else {
			Assert.False (active ("btn_listen"));
			Assert.Equal (GlobalValues.resource_path + "/digestive/read_text/" + asked, sprite ("img_read"));
		}

		// The test takes parts 1 to 10 and only four labels are dealt, so a part without a label
		// exists; answering it is expected to draw no cross.
		int not_shown = Enumerable.Range (1, 10).First (i => !labels.Contains (i));
		call (m => m.advanced_test_result (not_shown));
		Assert.Equal (0, alpha ("cross" + not_shown));
		int wrong = labels.First (i => i != asked);
		call (m => m.advanced_test_result (wrong));
		Assert.Equal (0, alpha ("t" + wrong));
		Assert.Equal (1, alpha ("cross" + wrong));
		call (m => m.advanced_test_result (asked));
		Assert.Equal (1, alpha ("check" + asked));
		Assert.Equal (1, alpha (asked.ToString ()));

		scene_stand_in.wait ();
		Assert.Equal (0, alpha ("check" + asked));
		Assert.Equal (4, shown ("t").Count);
	}

	[Theory]
	[InlineData ("muscles", "advanced_muscles_test_result", 6, "muscles_front", "muscles_back")]
	[InlineData ("circulatory", "advanced_circulatory_test_result", 15, "circulatory1", "circulatory2")]
	[InlineData ("reproductive", "advanced_reproductive_test_result", 16, "reproductive_male", "reproductive_female")]
	public void a_two_sided_body_system_test_deals_labels_of_the_diagram_side (string system, string result_method, int first_side_count, string first_diagram, string second_diagram) {
		load ("test_type");
		call (m => m.load_test_menu ("listen"));
		call (m => m.load_advanced_test_scene (system));
		// the first turn waits a second where the start drew the second side
		scene_stand_in.wait ();
		for (int turn = 1; turn <= 2; turn++) {
			List<int> labels = shown ("t");
			int asked = GlobalValues.current_word_no;
			Assert.Equal (4, labels.Count);
			// Labels 1 to first_side_count belong to the first diagram: for muscles, 1 to 6 are
			// front and 7 to 14 are back, and each turn's four labels must all come from one side,
			// matching img_word.
			bool first_side = labels.All (i => i <= first_side_count);
			Assert.True (first_side || labels.All (i => i > first_side_count));
			Assert.Equal (image (system, first_side ? first_diagram : second_diagram), sprite ("img_word"));
			// The answer method differs per system, so it is found by name and called through
			// reflection.
			call (m => typeof(game_manager).GetMethod (result_method).Invoke (m, new object[] { asked }));
			Assert.Equal (1, alpha ("check" + asked));
			Assert.Equal (1, alpha (asked.ToString ()));
			scene_stand_in.wait ();
		}
	}

	[Fact]
	public void sound_off_hides_listening_and_mutes_words_but_in_the_listen_test () {
		// Turning sound off is expected to swap the sound buttons and hide the listen button while
		// button clicks still sound; the listen test still plays its word with sound off.
		load ("learn_menu");
		call (m => m.sound_on_off ());
		Assert.Equal (0, GlobalValues.sound_status);
		Assert.False (active ("btn_sound_on"));
		Assert.True (active ("btn_sound_off"));
		Assert.False (active ("btn_listen"));
		call (m => m.button_sound ());
		Assert.Equal ("btn_sound", played ());

		AudioSource.last_played = null;
		call (m => m.load_learn_scene ("easy"));
		Assert.False (active ("btn_sound_on"));
		Assert.False (active ("btn_listen"));
		Assert.Null (played ());
		// On, off, then on again with the read test chosen: the last toggle is expected to leave
		// btn_listen hidden.
		call (m => m.sound_on_off ());
		Assert.True (active ("btn_sound_on"));
		Assert.True (active ("btn_listen"));
		call (m => m.sound_on_off ());
		GlobalValues.selected_test_type = "read";
		call (m => m.sound_on_off ());
		Assert.False (active ("btn_listen"));

		GlobalValues.sound_status = 0;
		call (m => m.load_test_menu ("listen"));
		call (m => m.load_test_scene ("easy"));
		Assert.Equal ("sounds/easy/" + GlobalValues.current_word_no, played ());
	}

	[Fact]
	public void unpaid_menus_keep_the_locks_and_offer_the_full_version () {
		// The build makes ten _lock objects tagged locked, and the tag search counts only active
		// ones, so 10 means none were hidden.
		load ("learn_menu");
		Assert.Equal (10, GameObject.FindGameObjectsWithTag ("locked").Length);
		Assert.True (active ("btn_remove_ads"));
		Assert.True (active ("btn_restore_purchase"));
		Assert.False (active ("img_full_version"));
		click ("btn_muscular");
		Assert.Equal ("learn_menu", scene);

		call (m => m.load_sales_screen ());
		Assert.Equal ("sales", scene);
		call (m => m.back_button_click ());
		Assert.Equal ("learn_menu", scene);
		load ("test_menu");
		call (m => m.load_sales_screen ());
		press_escape ();
		Assert.Equal ("test_menu", scene);

		// Taken before the call because the call's scene load replaces every object; find
		// afterwards would return the new scene's panel.
		GameObject panel_msg = find ("panel_msg");
		call (m => m.purchase_msg_controller ());
		Assert.False (panel_msg.activeSelf);
		Assert.Equal ("start", scene);
	}

	[Theory]
	[InlineData ("learn_menu", "btn_muscular", "learn_muscles")]
	[InlineData ("test_menu", "btn_skeletal", "test_bones")]
	public void paid_menus_drop_the_locks_and_open_the_body_systems (string menu, string button, string system_scene) {
		// With remove_ads set before the load, the menu's Start is expected to hide every lock, so
		// the tag search finds none.
		PlayerPrefs.SetInt ("remove_ads", 1);
		load (menu);
		Assert.Empty (GameObject.FindGameObjectsWithTag ("locked"));
		Assert.False (active ("btn_remove_ads"));
		Assert.False (active ("btn_restore_purchase"));
		Assert.True (active ("img_full_version"));
		click (button);
		Assert.Equal (system_scene, scene);
	}

	[Fact]
	public void interstitials_show_now_and_then_unpaid_and_never_paid () {
		// Sixty trips each way are expected to show at least one interstitial but not one on every
		// trip; once remove_ads is set, none at all.
		for (int i = 0; i < 60; i++) {
			load ("learn");
			call (m => m.back_button_click ());
		}
		int shown_by_back = AdMobManager.instance.interstitials_shown;
		Assert.InRange (shown_by_back, 1, 59);
		for (int i = 0; i < 60; i++) {
			load ("learn");
			press_escape ();
		}
		Assert.InRange (AdMobManager.instance.interstitials_shown - shown_by_back, 1, 59);

		PlayerPrefs.SetInt ("remove_ads", 1);
		AdMobManager.instance.interstitials_shown = 0;
		for (int i = 0; i < 60; i++) {
			load ("learn");
			call (m => m.back_button_click ());
			press_escape ();
		}
		Assert.Equal (0, AdMobManager.instance.interstitials_shown);
	}

	[Theory]
	[InlineData ("learn", "learn_menu")]
	[InlineData ("test_menu", "test_type")]
	[InlineData ("test_bones", "test_menu")]
	[InlineData ("test_listen", "test_menu")]
	public void back_button_returns_to_the_scene_before (string from, string to) {
		// The set name and test type steer where back leads, as test_bones and test_listen go to
		// test_menu; the chosen test type must survive the trip.
		GlobalValues.selected_set_name = "bones";
		GlobalValues.selected_test_type = "listen";
		load (from);
		call (m => m.back_button_click ());
		Assert.Equal (to, scene);
		Assert.Equal ("listen", GlobalValues.selected_test_type);
	}

	[Fact]
	public void escape_and_menu_buttons () {
		load ("learn");
		press_escape ();
		Assert.Equal ("learn_menu", scene);
		press_escape ();
		Assert.Equal ("start", scene);
		Assert.Equal ("btn_sound", played ());
		int interstitials = AdMobManager.instance.interstitials_shown;
		// From start, thirty escapes must end in a quit request without any interstitial.
		for (int i = 0; i < 30; i++) {
			press_escape ();
		}
		Assert.True (Application.quit_asked);
		Assert.Equal (interstitials, AdMobManager.instance.interstitials_shown);

		Application.quit_asked = false;
		call (m => m.quit_app ());
		Assert.True (Application.quit_asked);
		call (m => m.load_learn_menu ());
		Assert.Equal ("learn_menu", scene);
		AudioSource.last_played = null;
		call (m => m.load_start_menu ());
		Assert.Equal ("start", scene);
		Assert.Equal ("btn_sound", played ());
	}
}
