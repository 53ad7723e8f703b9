/*
 * Drives every scene of a picture-and-word learning and quiz app from one MonoBehaviour. It finds
 * its UI objects by name in Awake, and Start then branches on the active scene name to set up a
 * learn browser, a four-button test, or a diagram test. Shared state lives in GlobalValues: the
 * selected set, test type, word count, current word number, sound status and purchase flag.
 * Scene-loading methods write those values before calling LoadScene, and the next scene's Start
 * reads them. Each test round is a coroutine that draws four different word ids from word_list and
 * records one as the answer. The result handlers compare the clicked id with that answer and start
 * the next round only when it matches.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Collections.Generic;
using Stores;
using UnityEngine.Purchasing;

/// <summary>
/// One copy of this component is expected in each scene. Almost every reference is resolved through
/// GameObject.Find by name, so renaming a scene object turns the matching field or lookup into
/// null, and the next GetComponent on it throws a NullReferenceException.
/// </summary>
public class game_manager : MonoBehaviour {


	/// <summary>
	/// These are the four answer buttons used in test_listen and test_read. test_next_turn reloads
	/// their Image sprites and rebuilds their click listeners every round, and test_result2
	/// disables them after a correct answer.
	/// </summary>
	GameObject btn_word1;
	GameObject btn_word2;
	GameObject btn_word3;
	GameObject btn_word4;

	/// <summary>
	/// These hold the word ids drawn for the current round. They always differ from one another
	/// because each id is removed from word_list as soon as it is drawn.
	/// </summary>
	int card1;
	int card2;
	int card3;
	int card4;
	/// <summary>
	/// selected_card is the answer id for the round. selected_card_order is its 1-based slot,
	/// chosen by Random.Range(1, 5), which returns 1 to 4.
	/// </summary>
	int selected_card;
	int selected_card_order;

	/// <summary>
	/// These are the wrong-answer marks for the four button slots. test_next_turn hides them by
	/// setting CanvasGroup alpha to 0, and test_result2 shows one with alpha 1.
	/// </summary>
	GameObject cross1;
	GameObject cross2;
	GameObject cross3;
	GameObject cross4;

	/// <summary>
	/// These are the correct-answer marks for the same four slots, reset and shown the same way as
	/// the cross marks.
	/// </summary>
	GameObject check1;
	GameObject check2;
	GameObject check3;
	GameObject check4;

	/// <summary>
	/// This is the pool of word ids that rounds draw from. test_next_turn and
	/// test_advanced_next_turn keep it between rounds and refill it once fewer than four ids
	/// remain. The diagram-half coroutines rebuild it on every call. Its Count compared with
	/// GlobalValues.word_count decides whether a round first waits one second.
	/// </summary>
	List<int> word_list;

	/// <summary>
	/// img_word is the main picture. In the learn scene it shows the current word's image, and in
	/// the split diagram tests it shows the chosen half of the diagram.
	/// </summary>
	GameObject img_word;
	GameObject txt_current_word_no;
	GameObject img_word1;
	GameObject img_word2;
	GameObject img_word3;
	GameObject img_word4;
	GameObject btn_next;
	GameObject btn_prev;
	GameObject btn_listen;
	/// <summary>
	/// img_english shows the text image for the current word in the learn scene, or the answer's
	/// text image in read tests. img_english1 to 4 sit under the four answer slots and are filled
	/// in when a listen answer is correct.
	/// </summary>
	GameObject img_english;
	GameObject img_english1;
	GameObject img_english2;
	GameObject img_english3;
	GameObject img_english4;
	GameObject btn_sound_on;
	GameObject btn_sound_off;
	/// <summary>
	/// audio_source is taken from this GameObject in Awake and plays word clips. button_sound
	/// fetches the same component again and swaps in btn_sound on it, so a button click stops any
	/// word that is playing.
	/// </summary>
	AudioSource audio_source;
	AudioClip word_sound;
	public AudioClip btn_sound;
	/// <summary>
	/// Start sets this from the active scene. Update, purchase_control, play_audio_by_id and
	/// load_learn_advanced all branch on it, so calling them before Start has run would use null
	/// here.
	/// </summary>
	string active_scene_name;


	ColorBlock btn_colors;
	/// <summary>
	/// These are the ten system buttons on learn_menu and test_menu. They are null in other scenes,
	/// and purchase_control only tests btn_muscular before touching all ten.
	/// </summary>
	GameObject btn_muscular;
	GameObject btn_skeletal;
	GameObject btn_circulatory;
	GameObject btn_digestive;
	GameObject btn_respiratory;
	GameObject btn_nervous;
	GameObject btn_reproductive;
	GameObject btn_urinary;
	GameObject btn_lymphatic;
	GameObject btn_endocrine;
	/// <summary>
	/// Awake reassigns these from GameObject.Find. The value in use is therefore whatever active
	/// object has that name when the scene loads, or null if none does.
	/// </summary>
	[SerializeField]GameObject btn_remove_ads;
	[SerializeField]GameObject btn_restore_purchase;
	[SerializeField]GameObject img_full_version;


	/// <summary>
	/// Awake runs before Start, so every reference is filled before Start and purchase_control use
	/// it. GameObject.Find only returns active objects, so anything inactive or missing from the
	/// current scene is stored as null.
	/// </summary>
	void Awake () {
		// This requires an AudioSource on the same GameObject. play_audio_by_id uses this
		// reference without a null check.
		audio_source = GetComponent<AudioSource>();
		img_word = GameObject.Find("img_word");
		btn_sound_on = GameObject.Find("btn_sound_on");
		btn_sound_off = GameObject.Find("btn_sound_off");
		btn_listen = GameObject.Find("btn_listen");
		btn_next = GameObject.Find("btn_next");
		btn_prev = GameObject.Find("btn_prev");
		txt_current_word_no = GameObject.Find("txt_current_word_no");
		img_english = GameObject.Find("img_english");
		img_english1 = GameObject.Find("img_english1");
		img_english2 = GameObject.Find("img_english2");
		img_english3 = GameObject.Find("img_english3");
		img_english4 = GameObject.Find("img_english4");
		cross1 = GameObject.Find("cross1");
		cross2 = GameObject.Find("cross2");
		cross3 = GameObject.Find("cross3");
		cross4 = GameObject.Find("cross4");
		check1 = GameObject.Find("check1");
		check2 = GameObject.Find("check2");
		check3 = GameObject.Find("check3");
		check4 = GameObject.Find("check4");
		btn_word1 = GameObject.Find("btn_word1");
		btn_word2 = GameObject.Find("btn_word2");
		btn_word3 = GameObject.Find("btn_word3");
		btn_word4 = GameObject.Find("btn_word4");
		btn_muscular = GameObject.Find("btn_muscular");
		btn_skeletal = GameObject.Find("btn_skeletal");
		btn_circulatory = GameObject.Find("btn_circulatory");
		btn_digestive = GameObject.Find("btn_digestive");
		btn_respiratory = GameObject.Find("btn_respiratory");
		btn_nervous = GameObject.Find("btn_nervous");
		btn_reproductive = GameObject.Find("btn_reproductive");
		btn_urinary = GameObject.Find("btn_urinary");
		btn_lymphatic = GameObject.Find("btn_lymphatic");
		btn_endocrine = GameObject.Find("btn_endocrine");
		btn_remove_ads = GameObject.Find("btn_remove_ads");
		btn_restore_purchase = GameObject.Find("btn_restore_purchase");
		img_full_version = GameObject.Find("img_full_version");
	}


	/// <summary>
	/// Hides panel_msg and returns to the start scene. panel_msg must be active, because
	/// GameObject.Find returns null for inactive objects and SetActive would then throw.
	/// </summary>
	public void purchase_msg_controller(){
		GameObject.Find("panel_msg").SetActive(false);
		SceneManager.LoadScene("start");
	}

	/// <summary>
	/// Random.Range with int arguments excludes the upper bound, so the ad shows with chance 1/N
	/// for inters_ad_interval N of 2 or more. For example, N = 3 yields 0, 1 or 2, and only 1 shows
	/// the ad. With N = 1 the only result is 0, so no ad ever shows. Purchased users never see the
	/// ad.
	/// </summary>
	public void show_inters_ad(){
		if(!GlobalValues.is_purchased && Random.Range(0, GlobalValues.inters_ad_interval) == 1){
			AdMobManager.instance.InterstitialShow();
		}
	}










	/// <summary>
	/// Reads the stored purchase into GlobalValues.is_purchased. When it is set, this hides the buy
	/// and restore buttons, shows the full-version image, removes every object tagged "locked", and
	/// rebinds the ten system buttons so each opens its set directly.
	/// </summary>
	void purchase_control(){

		// When the test flag is set, the stored purchase is cleared before it is read, so every
		// run behaves as not purchased.
		if(GlobalValues.test_purchase_control){
			PlayerPrefs.SetInt ("remove_ads", 0);
		}
		// The default of 0 means a device that has never stored "remove_ads" counts as not
		// purchased. The else branch also resets any purchase flag left over from an earlier
		// scene.
		if(PlayerPrefs.GetInt("remove_ads", 0) == 1){
			GlobalValues.is_purchased = true;
		}else{
			GlobalValues.is_purchased = false;
		}

		// Each UI reference is checked for null because this runs in every scene, and most scenes
		// lack these objects.
		if (GlobalValues.is_purchased) {
			if(btn_remove_ads != null){
				btn_remove_ads.SetActive (false);
			}

			if (btn_restore_purchase != null) {
				btn_restore_purchase.SetActive (false);
			}
			if (img_full_version != null) {
				img_full_version.SetActive (true);
			}



			//learn menu
			if (btn_muscular != null) {
				
				// FindGameObjectsWithTag only returns active objects, so an inactive "locked"
				// object survives. Destroy takes effect at the end of the frame.
				foreach (GameObject go in GameObject.FindGameObjectsWithTag ("locked"))
				{
					Destroy(go); 
				} 

				// RemoveAllListeners removes only listeners added from script; any set in the
				// Inspector remain and will still fire alongside the ones added below.
				btn_muscular.GetComponent<Button> ().onClick.RemoveAllListeners ();
				btn_skeletal.GetComponent<Button> ().onClick.RemoveAllListeners ();
				btn_circulatory.GetComponent<Button> ().onClick.RemoveAllListeners ();
				btn_digestive.GetComponent<Button> ().onClick.RemoveAllListeners ();
				btn_respiratory.GetComponent<Button> ().onClick.RemoveAllListeners ();
				btn_nervous.GetComponent<Button> ().onClick.RemoveAllListeners ();
				btn_reproductive.GetComponent<Button> ().onClick.RemoveAllListeners ();
				btn_urinary.GetComponent<Button> ().onClick.RemoveAllListeners ();
				btn_lymphatic.GetComponent<Button> ().onClick.RemoveAllListeners ();
				btn_endocrine.GetComponent<Button> ().onClick.RemoveAllListeners ();

				// active_scene_name must already be assigned, which is why Start sets it before
				// calling purchase_control. In any scene other than learn_menu or test_menu the
				// buttons are left with no script listeners.
				if(active_scene_name.Equals("learn_menu")){
					// Each lambda passes a fixed set name. The muscular button maps to "muscles"
					// and the skeletal button to "bones", and load_learn_advanced turns those
					// names into learn_<name> scenes.
					btn_muscular.GetComponent<Button>().onClick.AddListener(() => {load_learn_advanced("muscles"); });
					btn_skeletal.GetComponent<Button>().onClick.AddListener(() => {load_learn_advanced("bones"); });
					btn_circulatory.GetComponent<Button>().onClick.AddListener(() => {load_learn_advanced("circulatory"); });
					btn_digestive.GetComponent<Button>().onClick.AddListener(() => {load_learn_advanced("digestive"); });
					btn_respiratory.GetComponent<Button>().onClick.AddListener(() => {load_learn_advanced("respiratory"); });
					btn_nervous.GetComponent<Button>().onClick.AddListener(() => {load_learn_advanced("nervous"); });
					btn_reproductive.GetComponent<Button>().onClick.AddListener(() => {load_learn_advanced("reproductive"); });
					btn_urinary.GetComponent<Button>().onClick.AddListener(() => {load_learn_advanced("urinary"); });
					btn_lymphatic.GetComponent<Button>().onClick.AddListener(() => {load_learn_advanced("lymphatic"); });
					btn_endocrine.GetComponent<Button>().onClick.AddListener(() => {load_learn_advanced("endocrine"); });
				}

				//test menu
				else if(active_scene_name.Equals("test_menu")){
					// In test_menu the set name becomes the scene name through
					// load_advanced_test_scene. For example, "circulatory" loads
					// "test_circulatory".
					btn_muscular.GetComponent<Button>().onClick.AddListener(() => {load_advanced_test_scene("muscles"); });
					btn_skeletal.GetComponent<Button>().onClick.AddListener(() => {load_advanced_test_scene("bones"); });
					btn_circulatory.GetComponent<Button>().onClick.AddListener(() => {load_advanced_test_scene("circulatory"); });
					btn_digestive.GetComponent<Button>().onClick.AddListener(() => {load_advanced_test_scene("digestive"); });
					btn_respiratory.GetComponent<Button>().onClick.AddListener(() => {load_advanced_test_scene("respiratory"); });
					btn_nervous.GetComponent<Button>().onClick.AddListener(() => {load_advanced_test_scene("nervous"); });
					btn_reproductive.GetComponent<Button>().onClick.AddListener(() => {load_advanced_test_scene("reproductive"); });
					btn_urinary.GetComponent<Button>().onClick.AddListener(() => {load_advanced_test_scene("urinary"); });
					btn_lymphatic.GetComponent<Button>().onClick.AddListener(() => {load_advanced_test_scene("lymphatic"); });
					btn_endocrine.GetComponent<Button>().onClick.AddListener(() => {load_advanced_test_scene("endocrine"); });
				}
			}
		}
	}


	/// <summary>
	/// Start first records the scene name and hides the full-version image. It then runs the rate
	/// check in the start scene and calls purchase_control, which may show the image again. After
	/// syncing the sound buttons and resolving word_count from the selected set, it runs whichever
	/// setup block matches the scene. That order matters, because later blocks read word_count and
	/// the purchase state.
	/// </summary>
	void Start () {

		active_scene_name = SceneManager.GetActiveScene().name;

		if (img_full_version != null) {
			img_full_version.SetActive (false);
		}

		if (active_scene_name.Equals ("start")) {
			
			// RATE CONTROL
			if (PlayerPrefs.GetInt ("rate_remind", 1) == 1) {
				// Run_Counter grows by one each time the start scene loads, as long as rate
				// reminders are still on.
				PlayerPrefs.SetInt ("Run_Counter", PlayerPrefs.GetInt ("Run_Counter", 0) + 1);
			}

			// With rate_reminder_freq 5, the rate scene opens when the counter reaches 5, 10, 15
			// and so on. LoadScene takes effect on a later frame, so the rest of this Start still
			// runs in the start scene.
			if (PlayerPrefs.GetInt ("rate_remind", 1) == 1 && PlayerPrefs.GetInt ("Run_Counter", 1) % GlobalValues.rate_reminder_freq == 0) {
				SceneManager.LoadScene ("rate");
			}
		}


		purchase_control ();



		// test_listen and rate skip syncing the sound on/off buttons. In test_listen,
		// play_audio_by_id ignores sound_status anyway.
		if (!active_scene_name.Equals ("test_listen") && !active_scene_name.Equals ("rate")) {
			sound_status_check ();
		}

		#region word_count_control
		// The == operator on strings compares content in C#. A set name that matches none of these
		// branches leaves word_count at whatever an earlier scene stored.
		if (GlobalValues.selected_set_name == "easy") {
			GlobalValues.word_count = GlobalValues.easy_count;
		} else if (GlobalValues.selected_set_name == "medium") {
			GlobalValues.word_count = GlobalValues.medium_count;
		} else if (GlobalValues.selected_set_name == "hard") {
			GlobalValues.word_count = GlobalValues.hard_count;
		} else if (GlobalValues.selected_set_name == "muscles") {
			GlobalValues.word_count = GlobalValues.muscles_count;
		} else if (GlobalValues.selected_set_name == "bones") {
			GlobalValues.word_count = GlobalValues.bones_count;
		} else if (GlobalValues.selected_set_name == "circulatory") {
			GlobalValues.word_count = GlobalValues.circulatory_count;
		} else if (GlobalValues.selected_set_name == "respiratory") {
			GlobalValues.word_count = GlobalValues.respiratory_count;
		} else if (GlobalValues.selected_set_name == "digestive") {
			GlobalValues.word_count = GlobalValues.digestive_count;
		} else if (GlobalValues.selected_set_name == "nervous") {
			GlobalValues.word_count = GlobalValues.nervous_count;
		} else if (GlobalValues.selected_set_name == "endocrine") {
			GlobalValues.word_count = GlobalValues.endocrine_count;
		} else if (GlobalValues.selected_set_name == "lymphatic") {
			GlobalValues.word_count = GlobalValues.lymphatic_count;
		} else if (GlobalValues.selected_set_name == "urinary") {
			GlobalValues.word_count = GlobalValues.urinary_count;
		} else if (GlobalValues.selected_set_name == "reproductive") {
			GlobalValues.word_count = GlobalValues.reproductive_count;
		}else if (GlobalValues.selected_set_name == "handfoot") {
			GlobalValues.word_count = GlobalValues.handfoot_count;
		}
		#endregion

		// Picture and text sprites are loaded by word number. For set "easy", word 1 resolves to
		// resource_path + "/easy/images/1" and resource_path + "/easy/text/1".
		if (active_scene_name.Equals ("learn")) {
			GlobalValues.current_word_no = 1;
			img_word.GetComponent<Image>().sprite = Resources.Load<Sprite> (GlobalValues.resource_path+"/"+GlobalValues.selected_set_name+"/images/" + GlobalValues.current_word_no);
			img_english.GetComponent<Image>().sprite = Resources.Load<Sprite> (GlobalValues.resource_path+"/"+GlobalValues.selected_set_name+"/text/" + GlobalValues.current_word_no);

			// The previous button starts hidden because the learn browser always opens on word 1.
			btn_prev.SetActive(false);
			txt_current_word_no.GetComponent<Text> ().text = "1 / " + GlobalValues.word_count;

			// The listen button is hidden while sound is off, since play_audio_by_id would return
			// without playing.
			if(GlobalValues.sound_status == 0){
				btn_listen.SetActive(false);
			}

			// This plays word 1 on entry. It is silent when sound_status is 0.
			listen_current_word ();
		}

		// Diagram learn scenes hold one object per word, named "1" up to word_count, each with a
		// CanvasGroup. All of them are hidden and only "1" is shown, so word_count must match the
		// number of named objects.
		if (active_scene_name.Equals ("learn_muscles") || 
			active_scene_name.Equals ("learn_bones") ||
			active_scene_name.Equals ("learn_circulatory") ||
			active_scene_name.Equals ("learn_respiratory") ||
			active_scene_name.Equals ("learn_digestive") ||
			active_scene_name.Equals ("learn_nervous") ||
			active_scene_name.Equals ("learn_endocrine") ||
			active_scene_name.Equals ("learn_lymphatic") ||
			active_scene_name.Equals ("learn_urinary") ||
			active_scene_name.Equals ("learn_reproductive")||
			active_scene_name.Equals("learn_handfoot")) {
			
			GlobalValues.current_word_no = 1;
			// Each name from 1 to word_count must exist and be active with a CanvasGroup, or
			// GetComponent on the null result throws.
			for(int i =1; i<=GlobalValues.word_count; i++){				
				GameObject.Find (i.ToString ()).GetComponent<CanvasGroup>().alpha = 0;
			}
			GameObject.Find("1").GetComponent<CanvasGroup>().alpha = 1;
			btn_prev.SetActive(false);
			txt_current_word_no.GetComponent<Text> ().text = "1 / " + GlobalValues.word_count;

			if(GlobalValues.sound_status == 0){
				btn_listen.SetActive(false);
			}

			listen_current_word ();

		}

		// The pool holds every id from 1 to word_count. Because word_list.Count then equals
		// word_count, the first round skips its one-second wait.
		if (active_scene_name.Equals ("test_listen")) {

			word_list = new List<int> ();
			for (int i = 1; i <= GlobalValues.word_count; i++) {
				word_list.Add (i);
			}



			StartCoroutine(test_next_turn());
		}

		// Read tests use the same pool and round coroutine as listen tests. Only what is shown and
		// played differs.
		if (active_scene_name.Equals ("test_read")) {
			
			word_list = new List<int> ();
			for (int i = 1; i <= GlobalValues.word_count; i++) {
				word_list.Add (i);
			}

			StartCoroutine(test_next_turn());
		}

		// Single-picture diagram tests expect four objects per word id N: "N" (the revealed word),
		// "tN" (the tappable label), "checkN" and "crossN". Listen mode hides the read text and
		// sound controls. Read mode hides the listen button.
		if (active_scene_name.Equals ("test_digestive") || 
			active_scene_name.Equals ("test_bones") ||
			active_scene_name.Equals ("test_endocrine") ||
			active_scene_name.Equals ("test_lymphatic") ||
			active_scene_name.Equals ("test_respiratory") ||
			active_scene_name.Equals ("test_urinary") ||
			active_scene_name.Equals("test_nervous")||
			active_scene_name.Equals("test_handfoot")) {



			word_list = new List<int> ();

			if (GlobalValues.selected_test_type.Equals ("listen")) {
				if(GameObject.Find("img_read") != null){
					GameObject.Find("img_read").SetActive(false);
				}
				if(GameObject.Find("sound_group") != null){
					GameObject.Find("sound_group").SetActive(false);
				}

				// Sound is forced on in listen mode. Otherwise play_audio_by_id would return early
				// in these scenes and the question would never be heard.
				GlobalValues.sound_status = 1;
			}else if(GlobalValues.selected_test_type.Equals ("read")          &&       GameObject.Find("btn_listen") != null       ){
				 GameObject.Find ("btn_listen").SetActive (false);
			}

			// The pool is filled with every id while all four objects for each id are hidden. Only
			// the labels drawn for the first round are shown again.
			for (int i = 1; i <= GlobalValues.word_count; i++) {
				word_list.Add (i);
				GameObject.Find (i.ToString ()).GetComponent<CanvasGroup> ().alpha = 0;

				GameObject.Find ("t" + i.ToString ()).GetComponent<CanvasGroup> ().alpha = 0;
				GameObject.Find("check"+ i.ToString()).GetComponent<CanvasGroup>().alpha = 0;
				GameObject.Find("cross" + i.ToString()).GetComponent<CanvasGroup>().alpha = 0;
			}


			// The first call finds word_list.Count equal to word_count and draws without waiting.
			StartCoroutine(test_advanced_next_turn());
		}


		// The muscles diagram is split into two pictures. Ids 1 to 6 belong to muscles_front, and
		// ids 7 to muscles_count belong to muscles_back.
		if (active_scene_name.Equals ("test_muscles")) {



			word_list = new List<int> ();

			if (GlobalValues.selected_test_type.Equals ("listen")) {
				if(GameObject.Find("img_read") != null){
					GameObject.Find("img_read").SetActive(false);
				}
				if(GameObject.Find("sound_group") != null){
					GameObject.Find("sound_group").SetActive(false);
				}

				GlobalValues.sound_status = 1;
			}else if(GlobalValues.selected_test_type.Equals ("read")          &&       GameObject.Find("btn_listen") != null       ){
				 GameObject.Find ("btn_listen").SetActive (false);
			}


			int start_count = 1;
			// Random.Range(0, 2) returns 0 or 1, which picks the front or back half.
			int img_side = Random.Range(0, 2);
			// All ids in both halves are hidden first, so nothing from the other half stays
			// visible.
			for (int i = 1; i <= GlobalValues.muscles_count; i++) {
				GameObject.Find (i.ToString ()).GetComponent<CanvasGroup> ().alpha = 0;

				GameObject.Find ("t" + i.ToString ()).GetComponent<CanvasGroup> ().alpha = 0;
				GameObject.Find("check"+ i.ToString()).GetComponent<CanvasGroup>().alpha = 0;
				GameObject.Find("cross" + i.ToString()).GetComponent<CanvasGroup>().alpha = 0;
			}


			// The front half sets word_count to 6, so the pool is ids 1 to 6.
			if (img_side == 0) {
				GlobalValues.word_count = 6;
				start_count = 1;
				img_word.GetComponent<Image>().sprite = Resources.Load<Sprite> (GlobalValues.resource_path+"/"+GlobalValues.selected_set_name+"/images/muscles_front");
				img_word.GetComponent<Image>().sprite = Resources.Load<Sprite> (GlobalValues.resource_path+"/"+GlobalValues.selected_set_name+"/images/muscles_front");

				

				for (int i = start_count; i <= GlobalValues.word_count; i++) {
					word_list.Add (i);
					GameObject.Find (i.ToString ()).GetComponent<CanvasGroup> ().alpha = 0;

					GameObject.Find ("t" + i.ToString ()).GetComponent<CanvasGroup> ().alpha = 0;
					GameObject.Find("check"+ i.ToString()).GetComponent<CanvasGroup>().alpha = 0;
					GameObject.Find("cross" + i.ToString()).GetComponent<CanvasGroup>().alpha = 0;
				}

			} else {
				// The back half uses ids 7 through muscles_count, with word_count set to the full
				// count.
				GlobalValues.word_count = GlobalValues.muscles_count;
				start_count = 7;
				for (int i = start_count; i <= GlobalValues.word_count; i++) {
					word_list.Add (i);
					GameObject.Find (i.ToString ()).GetComponent<CanvasGroup> ().alpha = 0;

					GameObject.Find ("t" + i.ToString ()).GetComponent<CanvasGroup> ().alpha = 0;
					GameObject.Find("check"+ i.ToString()).GetComponent<CanvasGroup>().alpha = 0;
					GameObject.Find("cross" + i.ToString()).GetComponent<CanvasGroup>().alpha = 0;
				}

				img_word.GetComponent<Image>().sprite = Resources.Load<Sprite> (GlobalValues.resource_path+"/"+GlobalValues.selected_set_name+"/images/muscles_back");
				img_word.GetComponent<Image>().sprite = Resources.Load<Sprite> (GlobalValues.resource_path+"/"+GlobalValues.selected_set_name+"/images/muscles_back");

			}


			// The coroutine rolls the side again and rebuilds word_list itself, so the half
			// actually played comes from that roll. After the back half was chosen here,
			// word_list.Count is below word_count, so the coroutine waits one second first.
			StartCoroutine(test_advanced_muscles_next_turn());
		}

		// The circulatory diagram splits the same way: ids 1 to 15 go with circulatory1, and ids
		// 16 to circulatory_count go with circulatory2.
		if (active_scene_name.Equals ("test_circulatory")) {



			word_list = new List<int> ();

			if (GlobalValues.selected_test_type.Equals ("listen")) {
				if(GameObject.Find("img_read") != null){
					GameObject.Find("img_read").SetActive(false);
				}
				if(GameObject.Find("sound_group") != null){
					GameObject.Find("sound_group").SetActive(false);
				}

				GlobalValues.sound_status = 1;
			}else if(GlobalValues.selected_test_type.Equals ("read")          &&       GameObject.Find("btn_listen") != null       ){
				 GameObject.Find ("btn_listen").SetActive (false);
			}


			int start_count = 1;
			// Random.Range(0, 2) gives 0 for the first picture or 1 for the second.
			int img_side = Random.Range(0, 2);
			for (int i = 1; i <= GlobalValues.circulatory_count; i++) {
				GameObject.Find (i.ToString ()).GetComponent<CanvasGroup> ().alpha = 0;

				GameObject.Find ("t" + i.ToString ()).GetComponent<CanvasGroup> ().alpha = 0;
				GameObject.Find("check"+ i.ToString()).GetComponent<CanvasGroup>().alpha = 0;
				GameObject.Find("cross" + i.ToString()).GetComponent<CanvasGroup>().alpha = 0;
			}


			if (img_side == 0) {
				GlobalValues.word_count = 15;
				start_count = 1;
				img_word.GetComponent<Image>().sprite = Resources.Load<Sprite> (GlobalValues.resource_path+"/"+GlobalValues.selected_set_name+"/images/circulatory1");
				img_word.GetComponent<Image>().sprite = Resources.Load<Sprite> (GlobalValues.resource_path+"/"+GlobalValues.selected_set_name+"/images/circulatory1");

				

				for (int i = start_count; i <= GlobalValues.word_count; i++) {
					word_list.Add (i);
					GameObject.Find (i.ToString ()).GetComponent<CanvasGroup> ().alpha = 0;

					GameObject.Find ("t" + i.ToString ()).GetComponent<CanvasGroup> ().alpha = 0;
					GameObject.Find("check"+ i.ToString()).GetComponent<CanvasGroup>().alpha = 0;
					GameObject.Find("cross" + i.ToString()).GetComponent<CanvasGroup>().alpha = 0;
				}

			} else {
				GlobalValues.word_count = GlobalValues.circulatory_count;
				start_count = 16;
				for (int i = start_count; i <= GlobalValues.word_count; i++) {
					word_list.Add (i);
					GameObject.Find (i.ToString ()).GetComponent<CanvasGroup> ().alpha = 0;

					GameObject.Find ("t" + i.ToString ()).GetComponent<CanvasGroup> ().alpha = 0;
					GameObject.Find("check"+ i.ToString()).GetComponent<CanvasGroup>().alpha = 0;
					GameObject.Find("cross" + i.ToString()).GetComponent<CanvasGroup>().alpha = 0;
				}

				img_word.GetComponent<Image>().sprite = Resources.Load<Sprite> (GlobalValues.resource_path+"/"+GlobalValues.selected_set_name+"/images/circulatory2");
				img_word.GetComponent<Image>().sprite = Resources.Load<Sprite> (GlobalValues.resource_path+"/"+GlobalValues.selected_set_name+"/images/circulatory2");

			}


			// As with muscles, the coroutine rerolls the half and rebuilds the pool before
			// drawing.
			StartCoroutine(test_advanced_circulatory_next_turn());
		}


		// The reproductive diagram splits into ids 1 to 16 for reproductive_male and 17 to
		// reproductive_count for reproductive_female.
		if (active_scene_name.Equals ("test_reproductive")) {



			word_list = new List<int> ();

			if (GlobalValues.selected_test_type.Equals ("listen")) {
				if(GameObject.Find("img_read") != null){
					GameObject.Find("img_read").SetActive(false);
				}
				if(GameObject.Find("sound_group") != null){
					GameObject.Find("sound_group").SetActive(false);
				}

				GlobalValues.sound_status = 1;
			}else if(GlobalValues.selected_test_type.Equals ("read")          &&       GameObject.Find("btn_listen") != null       ){
				GameObject.Find ("btn_listen").SetActive (false);
			}


			int start_count = 1;
			int img_side = Random.Range(0, 2);
			for (int i = 1; i <= GlobalValues.reproductive_count; i++) {
				GameObject.Find (i.ToString ()).GetComponent<CanvasGroup> ().alpha = 0;

				GameObject.Find ("t" + i.ToString ()).GetComponent<CanvasGroup> ().alpha = 0;
				GameObject.Find("check"+ i.ToString()).GetComponent<CanvasGroup>().alpha = 0;
				GameObject.Find("cross" + i.ToString()).GetComponent<CanvasGroup>().alpha = 0;
			}


			if (img_side == 0) {
				GlobalValues.word_count = 16;
				start_count = 1;
				img_word.GetComponent<Image>().sprite = Resources.Load<Sprite> (GlobalValues.resource_path+"/"+GlobalValues.selected_set_name+"/images/reproductive_male");
				img_word.GetComponent<Image>().sprite = Resources.Load<Sprite> (GlobalValues.resource_path+"/"+GlobalValues.selected_set_name+"/images/reproductive_male");

				

				for (int i = start_count; i <= GlobalValues.word_count; i++) {
					word_list.Add (i);
					GameObject.Find (i.ToString ()).GetComponent<CanvasGroup> ().alpha = 0;

					GameObject.Find ("t" + i.ToString ()).GetComponent<CanvasGroup> ().alpha = 0;
					GameObject.Find("check"+ i.ToString()).GetComponent<CanvasGroup>().alpha = 0;
					GameObject.Find("cross" + i.ToString()).GetComponent<CanvasGroup>().alpha = 0;
				}

			} else {
				GlobalValues.word_count = GlobalValues.reproductive_count;
				start_count = 17;
				for (int i = start_count; i <= GlobalValues.word_count; i++) {
					word_list.Add (i);
					GameObject.Find (i.ToString ()).GetComponent<CanvasGroup> ().alpha = 0;

					GameObject.Find ("t" + i.ToString ()).GetComponent<CanvasGroup> ().alpha = 0;
					GameObject.Find("check"+ i.ToString()).GetComponent<CanvasGroup>().alpha = 0;
					GameObject.Find("cross" + i.ToString()).GetComponent<CanvasGroup>().alpha = 0;
				}

				img_word.GetComponent<Image>().sprite = Resources.Load<Sprite> (GlobalValues.resource_path+"/"+GlobalValues.selected_set_name+"/images/reproductive_female");
				img_word.GetComponent<Image>().sprite = Resources.Load<Sprite> (GlobalValues.resource_path+"/"+GlobalValues.selected_set_name+"/images/reproductive_female");

			}


			// The coroutine rerolls the half and rebuilds the pool before drawing.
			StartCoroutine(test_advanced_reproductive_next_turn());
		}




	} //end of start










	/// <summary>
	/// Each muscles round hides every label, rolls a half, and refills word_list with only that
	/// half's ids. It then draws four ids, makes one the answer, and shows those four labels.
	/// Because the pool is rebuilt each time, ids can repeat across rounds. Each half must hold at
	/// least four ids, or a draw indexes past the end of the list.
	/// </summary>
	IEnumerator test_advanced_muscles_next_turn(){
		// After a correct answer the pool holds four fewer ids than word_count, so the round waits
		// one second and the check mark and revealed word stay visible.
		if (word_list.Count == GlobalValues.word_count) {
		} else {
			yield return new WaitForSeconds (1);
		}


		// The pool is rebuilt from scratch, so ids left over from the previous round are
		// discarded.
		word_list = new List<int> ();
		for (int i = 1; i <= GlobalValues.muscles_count; i++) {
			GameObject.Find (i.ToString ()).GetComponent<CanvasGroup> ().alpha = 0;

			GameObject.Find ("t" + i.ToString ()).GetComponent<CanvasGroup> ().alpha = 0;
			GameObject.Find("check"+ i.ToString()).GetComponent<CanvasGroup>().alpha = 0;
			GameObject.Find("cross" + i.ToString()).GetComponent<CanvasGroup>().alpha = 0;
		}


		// start_count stays 1, so start_count - 1 below makes each draw range from index 0 to
		// Count - 1.
		int start_count = 1;
		int img_side = Random.Range(0, 2);
		if (img_side == 0) {
			// For the front half the pool is ids 1 to 6.
			GlobalValues.word_count = 6;
			for (int i = 1; i <= GlobalValues.word_count; i++) {
				word_list.Add (i);
				GameObject.Find (i.ToString ()).GetComponent<CanvasGroup> ().alpha = 0;

				GameObject.Find ("t" + i.ToString ()).GetComponent<CanvasGroup> ().alpha = 0;
				GameObject.Find("check"+ i.ToString()).GetComponent<CanvasGroup>().alpha = 0;
				GameObject.Find("cross" + i.ToString()).GetComponent<CanvasGroup>().alpha = 0;
			}

			img_word.GetComponent<Image>().sprite = Resources.Load<Sprite> (GlobalValues.resource_path+"/"+GlobalValues.selected_set_name+"/images/muscles_front");
			img_word.GetComponent<Image>().sprite = Resources.Load<Sprite> (GlobalValues.resource_path+"/"+GlobalValues.selected_set_name+"/images/muscles_front");

		} else {
			// For the back half the pool runs from id 7 to muscles_count.
			GlobalValues.word_count = GlobalValues.muscles_count;
			for (int i = 7; i <= GlobalValues.word_count; i++) {
				word_list.Add (i);
				GameObject.Find (i.ToString ()).GetComponent<CanvasGroup> ().alpha = 0;

				GameObject.Find ("t" + i.ToString ()).GetComponent<CanvasGroup> ().alpha = 0;
				GameObject.Find("check"+ i.ToString()).GetComponent<CanvasGroup>().alpha = 0;
				GameObject.Find("cross" + i.ToString()).GetComponent<CanvasGroup>().alpha = 0;
			}

			img_word.GetComponent<Image>().sprite = Resources.Load<Sprite> (GlobalValues.resource_path+"/"+GlobalValues.selected_set_name+"/images/muscles_back");
			img_word.GetComponent<Image>().sprite = Resources.Load<Sprite> (GlobalValues.resource_path+"/"+GlobalValues.selected_set_name+"/images/muscles_back");

		}


		// Each draw removes its id, so all four cards differ. For example, the front pool [1..6]
		// with index 2 gives card1 = 3 and leaves [1, 2, 4, 5, 6].
		card1 = word_list [Random.Range (start_count-1, word_list.Count)];
		word_list.Remove (card1);
		card2 = word_list [Random.Range (start_count-1, word_list.Count)];
		word_list.Remove (card2);
		card3 = word_list [Random.Range (start_count-1, word_list.Count)];
		word_list.Remove (card3);
		card4 = word_list [Random.Range (start_count-1, word_list.Count)];
		word_list.Remove (card4);

		// This picks which of the four drawn cards is the answer.
		selected_card_order = Random.Range (1, 5);
		if (selected_card_order == 1) {
			selected_card = card1;
		} else if (selected_card_order == 2) {
			selected_card = card2;
		} else if (selected_card_order == 3) {
			selected_card = card3;
		} else if (selected_card_order == 4) {
			selected_card = card4;
		}
		// The result handlers compare the tapped id with current_word_no, so it must be set before
		// any label is shown.
		GlobalValues.current_word_no = selected_card;

		// Only these four labels become visible, and the result handlers ignore taps on labels
		// whose alpha is 0.
		GameObject.Find ("t" + card1).GetComponent<CanvasGroup> ().alpha = 1;
		GameObject.Find ("t" + card2).GetComponent<CanvasGroup> ().alpha = 1;
		GameObject.Find ("t" + card3).GetComponent<CanvasGroup> ().alpha = 1;
		GameObject.Find ("t" + card4).GetComponent<CanvasGroup> ().alpha = 1;

		// Listen mode plays the answer's audio. Read mode loads the answer's read_text image into
		// img_read, which listen mode had hidden in Start.
		if (GlobalValues.selected_test_type.Equals ("listen"))
		{
			play_word (selected_card);
		} else if (GlobalValues.selected_test_type.Equals ("read")) {
			GameObject.Find("img_read").GetComponent<Image>().sprite = Resources.Load<Sprite> (GlobalValues.resource_path+"/"+GlobalValues.selected_set_name+"/read_text/" + selected_card);
		}
		yield return null;
	}


	/// <summary>
	/// Circulatory rounds follow the muscles round, splitting at 15/16. Each half must hold at
	/// least four ids for the four draws.
	/// </summary>
	IEnumerator test_advanced_circulatory_next_turn(){
		if (word_list.Count == GlobalValues.word_count) {
		} else {
			yield return new WaitForSeconds (1);
		}


		word_list = new List<int> ();
		for (int i = 1; i <= GlobalValues.circulatory_count; i++) {
			GameObject.Find (i.ToString ()).GetComponent<CanvasGroup> ().alpha = 0;

			GameObject.Find ("t" + i.ToString ()).GetComponent<CanvasGroup> ().alpha = 0;
			GameObject.Find("check"+ i.ToString()).GetComponent<CanvasGroup>().alpha = 0;
			GameObject.Find("cross" + i.ToString()).GetComponent<CanvasGroup>().alpha = 0;
		}


		int start_count = 1;
		int img_side = Random.Range(0, 2);
		if (img_side == 0) {
			// For the first half, word_count is 15 and the pool is ids 1 to 15.
			GlobalValues.word_count = 15;
			for (int i = 1; i <= GlobalValues.word_count; i++) {
				word_list.Add (i);
				GameObject.Find (i.ToString ()).GetComponent<CanvasGroup> ().alpha = 0;

				GameObject.Find ("t" + i.ToString ()).GetComponent<CanvasGroup> ().alpha = 0;
				GameObject.Find("check"+ i.ToString()).GetComponent<CanvasGroup>().alpha = 0;
				GameObject.Find("cross" + i.ToString()).GetComponent<CanvasGroup>().alpha = 0;
			}

			img_word.GetComponent<Image>().sprite = Resources.Load<Sprite> (GlobalValues.resource_path+"/"+GlobalValues.selected_set_name+"/images/circulatory1");
			img_word.GetComponent<Image>().sprite = Resources.Load<Sprite> (GlobalValues.resource_path+"/"+GlobalValues.selected_set_name+"/images/circulatory1");

		} else {
			// For the second half, the pool runs from 16 to circulatory_count.
			GlobalValues.word_count = GlobalValues.circulatory_count;
			for (int i = 16; i <= GlobalValues.word_count; i++) {
				word_list.Add (i);
				GameObject.Find (i.ToString ()).GetComponent<CanvasGroup> ().alpha = 0;

				GameObject.Find ("t" + i.ToString ()).GetComponent<CanvasGroup> ().alpha = 0;
				GameObject.Find("check"+ i.ToString()).GetComponent<CanvasGroup>().alpha = 0;
				GameObject.Find("cross" + i.ToString()).GetComponent<CanvasGroup>().alpha = 0;
			}

			img_word.GetComponent<Image>().sprite = Resources.Load<Sprite> (GlobalValues.resource_path+"/"+GlobalValues.selected_set_name+"/images/circulatory2");
			img_word.GetComponent<Image>().sprite = Resources.Load<Sprite> (GlobalValues.resource_path+"/"+GlobalValues.selected_set_name+"/images/circulatory2");

		}


		// Four distinct ids are drawn from the rebuilt half, as in the muscles round.
		card1 = word_list [Random.Range (start_count-1, word_list.Count)];
		word_list.Remove (card1);
		card2 = word_list [Random.Range (start_count-1, word_list.Count)];
		word_list.Remove (card2);
		card3 = word_list [Random.Range (start_count-1, word_list.Count)];
		word_list.Remove (card3);
		card4 = word_list [Random.Range (start_count-1, word_list.Count)];
		word_list.Remove (card4);

		selected_card_order = Random.Range (1, 5);
		if (selected_card_order == 1) {
			selected_card = card1;
		} else if (selected_card_order == 2) {
			selected_card = card2;
		} else if (selected_card_order == 3) {
			selected_card = card3;
		} else if (selected_card_order == 4) {
			selected_card = card4;
		}
		GlobalValues.current_word_no = selected_card;

		GameObject.Find ("t" + card1).GetComponent<CanvasGroup> ().alpha = 1;
		GameObject.Find ("t" + card2).GetComponent<CanvasGroup> ().alpha = 1;
		GameObject.Find ("t" + card3).GetComponent<CanvasGroup> ().alpha = 1;
		GameObject.Find ("t" + card4).GetComponent<CanvasGroup> ().alpha = 1;

		if (GlobalValues.selected_test_type.Equals ("listen"))
		{
			play_word (selected_card);
		} else if (GlobalValues.selected_test_type.Equals ("read")) {
			GameObject.Find("img_read").GetComponent<Image>().sprite = Resources.Load<Sprite> (GlobalValues.resource_path+"/"+GlobalValues.selected_set_name+"/read_text/" + selected_card);
		}
		yield return null;
	}

	/// <summary>
	/// Reproductive rounds follow the muscles round, splitting at 16/17. Each half must hold at
	/// least four ids.
	/// </summary>
	IEnumerator test_advanced_reproductive_next_turn(){
		if (word_list.Count == GlobalValues.word_count) {
		} else {
			yield return new WaitForSeconds (1);
		}


		word_list = new List<int> ();
		for (int i = 1; i <= GlobalValues.reproductive_count; i++) {
			GameObject.Find (i.ToString ()).GetComponent<CanvasGroup> ().alpha = 0;

			GameObject.Find ("t" + i.ToString ()).GetComponent<CanvasGroup> ().alpha = 0;
			GameObject.Find("check"+ i.ToString()).GetComponent<CanvasGroup>().alpha = 0;
			GameObject.Find("cross" + i.ToString()).GetComponent<CanvasGroup>().alpha = 0;
		}


		int start_count = 1;
		int img_side = Random.Range(0, 2);
		if (img_side == 0) {
			// For the male half, word_count is 16 and the pool is ids 1 to 16.
			GlobalValues.word_count = 16;
			for (int i = 1; i <= GlobalValues.word_count; i++) {
				word_list.Add (i);
				GameObject.Find (i.ToString ()).GetComponent<CanvasGroup> ().alpha = 0;

				GameObject.Find ("t" + i.ToString ()).GetComponent<CanvasGroup> ().alpha = 0;
				GameObject.Find("check"+ i.ToString()).GetComponent<CanvasGroup>().alpha = 0;
				GameObject.Find("cross" + i.ToString()).GetComponent<CanvasGroup>().alpha = 0;
			}

			img_word.GetComponent<Image>().sprite = Resources.Load<Sprite> (GlobalValues.resource_path+"/"+GlobalValues.selected_set_name+"/images/reproductive_male");
			img_word.GetComponent<Image>().sprite = Resources.Load<Sprite> (GlobalValues.resource_path+"/"+GlobalValues.selected_set_name+"/images/reproductive_male");

		} else {
			// For the female half, the pool runs from 17 to reproductive_count.
			GlobalValues.word_count = GlobalValues.reproductive_count;
			for (int i = 17; i <= GlobalValues.word_count; i++) {
				word_list.Add (i);
				GameObject.Find (i.ToString ()).GetComponent<CanvasGroup> ().alpha = 0;

				GameObject.Find ("t" + i.ToString ()).GetComponent<CanvasGroup> ().alpha = 0;
				GameObject.Find("check"+ i.ToString()).GetComponent<CanvasGroup>().alpha = 0;
				GameObject.Find("cross" + i.ToString()).GetComponent<CanvasGroup>().alpha = 0;
			}

			img_word.GetComponent<Image>().sprite = Resources.Load<Sprite> (GlobalValues.resource_path+"/"+GlobalValues.selected_set_name+"/images/reproductive_female");
			img_word.GetComponent<Image>().sprite = Resources.Load<Sprite> (GlobalValues.resource_path+"/"+GlobalValues.selected_set_name+"/images/reproductive_female");

		}


		// Four distinct ids are drawn from the rebuilt half.
		card1 = word_list [Random.Range (start_count-1, word_list.Count)];
		word_list.Remove (card1);
		card2 = word_list [Random.Range (start_count-1, word_list.Count)];
		word_list.Remove (card2);
		card3 = word_list [Random.Range (start_count-1, word_list.Count)];
		word_list.Remove (card3);
		card4 = word_list [Random.Range (start_count-1, word_list.Count)];
		word_list.Remove (card4);

		selected_card_order = Random.Range (1, 5);
		if (selected_card_order == 1) {
			selected_card = card1;
		} else if (selected_card_order == 2) {
			selected_card = card2;
		} else if (selected_card_order == 3) {
			selected_card = card3;
		} else if (selected_card_order == 4) {
			selected_card = card4;
		}
		GlobalValues.current_word_no = selected_card;

		GameObject.Find ("t" + card1).GetComponent<CanvasGroup> ().alpha = 1;
		GameObject.Find ("t" + card2).GetComponent<CanvasGroup> ().alpha = 1;
		GameObject.Find ("t" + card3).GetComponent<CanvasGroup> ().alpha = 1;
		GameObject.Find ("t" + card4).GetComponent<CanvasGroup> ().alpha = 1;

		if (GlobalValues.selected_test_type.Equals ("listen"))
		{
			play_word (selected_card);
		} else if (GlobalValues.selected_test_type.Equals ("read")) {
			GameObject.Find("img_read").GetComponent<Image>().sprite = Resources.Load<Sprite> (GlobalValues.resource_path+"/"+GlobalValues.selected_set_name+"/read_text/" + selected_card);
		}
		yield return null;
	}

	/// <summary>
	/// For single-picture diagram tests the pool persists across rounds and shrinks by four each
	/// round, so no id repeats until the pool is refilled. For example, with word_count 10, rounds
	/// take 4 and then 4, leaving 2. The next round finds fewer than four, discards those 2, and
	/// refills all 10.
	/// </summary>
	IEnumerator test_advanced_next_turn(){
		// Only the very first call sees a full pool. Later calls wait one second so the previous
		// answer stays visible.
		if (word_list.Count == GlobalValues.word_count) {
		} else {
			yield return new WaitForSeconds (1);
		}


		// Every word object, label and mark is hidden before the new four labels are shown.
		for (int i = 1; i <= GlobalValues.word_count; i++) {
			GameObject.Find (i.ToString ()).GetComponent<CanvasGroup> ().alpha = 0;

			GameObject.Find ("t" + i.ToString ()).GetComponent<CanvasGroup> ().alpha = 0;
			GameObject.Find("check"+ i.ToString()).GetComponent<CanvasGroup>().alpha = 0;
			GameObject.Find("cross" + i.ToString()).GetComponent<CanvasGroup>().alpha = 0;
		}

		// Ids left in a pool of fewer than four are not carried over. The refill restores all ids
		// from 1 to word_count.
		if (word_list.Count < 4) {
			word_list = new List<int> ();
			for (int i = 1; i <= GlobalValues.word_count; i++) {
				word_list.Add (i);
			}
		}


		// Each draw removes its id from the persistent pool, which is how later rounds avoid
		// repeating ids.
		card1 = word_list [Random.Range (0, word_list.Count)];
		word_list.Remove (card1);
		card2 = word_list [Random.Range (0, word_list.Count)];
		word_list.Remove (card2);
		card3 = word_list [Random.Range (0, word_list.Count)];
		word_list.Remove (card3);
		card4 = word_list [Random.Range (0, word_list.Count)];
		word_list.Remove (card4);

		selected_card_order = Random.Range (1, 5);
		if (selected_card_order == 1) {
			selected_card = card1;
		} else if (selected_card_order == 2) {
			selected_card = card2;
		} else if (selected_card_order == 3) {
			selected_card = card3;
		} else if (selected_card_order == 4) {
			selected_card = card4;
		}
		GlobalValues.current_word_no = selected_card;

		// Label objects are found by name "t" plus the id, so every id in the pool needs a
		// matching label in the scene.
		GameObject.Find ("t" + card1).GetComponent<CanvasGroup> ().alpha = 1;
		GameObject.Find ("t" + card2).GetComponent<CanvasGroup> ().alpha = 1;
		GameObject.Find ("t" + card3).GetComponent<CanvasGroup> ().alpha = 1;
		GameObject.Find ("t" + card4).GetComponent<CanvasGroup> ().alpha = 1;

		// Listen mode plays the answer, and read mode shows its read_text image.
		if (GlobalValues.selected_test_type.Equals ("listen"))
		{
			play_word (selected_card);
		} else if (GlobalValues.selected_test_type.Equals ("read")) {
			GameObject.Find("img_read").GetComponent<Image>().sprite = Resources.Load<Sprite> (GlobalValues.resource_path+"/"+GlobalValues.selected_set_name+"/read_text/" + selected_card);
		}
		yield return null;
	}

	/// <summary>
	/// The button passes its word id. A hidden label is ignored. A wrong id hides that label and
	/// shows its cross, and the round stays open for more tries. The right id hides the label,
	/// shows its check and the word object, replays the word if sound is on, and starts the next
	/// round after the one-second wait.
	/// </summary>
	public void advanced_test_result(int sender_button){

		// Alpha 0 marks labels that are not in this round or were already tapped, so such taps
		// change nothing.
		if (GameObject.Find ("t" + (sender_button).ToString ()).GetComponent<CanvasGroup> ().alpha == 0) {
			return;
		}

		if (sender_button != GlobalValues.current_word_no) {
			GameObject.Find ("t" + (sender_button).ToString ()).GetComponent<CanvasGroup> ().alpha = 0;
			GameObject.Find ("cross" + (sender_button).ToString ()).GetComponent<CanvasGroup> ().alpha = 1;

		} else {
			GameObject.Find ("t" + (sender_button).ToString ()).GetComponent<CanvasGroup> ().alpha = 0;
			GameObject.Find ("check" + sender_button.ToString ()).GetComponent<CanvasGroup> ().alpha = 1;
			GameObject.Find (sender_button.ToString ()).GetComponent<CanvasGroup> ().alpha = 1;
			// Replaying the word depends on sound_status, which listen mode forced to 1 in Start.
			if (GlobalValues.sound_status == 1) {
				play_word (selected_card);
			}
			// After four draws the pool is smaller than word_count, so the next round always
			// begins with the one-second wait.
			StartCoroutine (test_advanced_next_turn ());
		}



	}

	/// <summary>
	/// This is the same check as advanced_test_result, but a correct answer rerolls the
	/// reproductive half for the next round.
	/// </summary>
	public void advanced_reproductive_test_result(int sender_button){

		if (GameObject.Find ("t" + (sender_button).ToString ()).GetComponent<CanvasGroup> ().alpha == 0) {
			return;
		}

		// The tapped id is written to the log.
		Debug.Log ("sb "+sender_button );

		if (sender_button != GlobalValues.current_word_no) {
			GameObject.Find ("t" + (sender_button).ToString ()).GetComponent<CanvasGroup> ().alpha = 0;
			GameObject.Find ("cross" + (sender_button).ToString ()).GetComponent<CanvasGroup> ().alpha = 1;

		} else {
			GameObject.Find ("t" + (sender_button).ToString ()).GetComponent<CanvasGroup> ().alpha = 0;
			GameObject.Find ("check" + sender_button.ToString ()).GetComponent<CanvasGroup> ().alpha = 1;
			GameObject.Find (sender_button.ToString ()).GetComponent<CanvasGroup> ().alpha = 1;
			if (GlobalValues.sound_status == 1) {
				play_word (selected_card);
			}
			StartCoroutine (test_advanced_reproductive_next_turn ());
		}
	}

	/// <summary>
	/// This is the same check, but a correct answer rerolls the muscles half for the next round.
	/// </summary>
	public void advanced_muscles_test_result(int sender_button){

		if (GameObject.Find ("t" + (sender_button).ToString ()).GetComponent<CanvasGroup> ().alpha == 0) {
			return;
		}

		// The tapped id is written to the log.
		Debug.Log ("sb "+sender_button );

		if (sender_button != GlobalValues.current_word_no) {
			GameObject.Find ("t" + (sender_button).ToString ()).GetComponent<CanvasGroup> ().alpha = 0;
			GameObject.Find ("cross" + (sender_button).ToString ()).GetComponent<CanvasGroup> ().alpha = 1;

		} else {
			GameObject.Find ("t" + (sender_button).ToString ()).GetComponent<CanvasGroup> ().alpha = 0;
			GameObject.Find ("check" + sender_button.ToString ()).GetComponent<CanvasGroup> ().alpha = 1;
			GameObject.Find (sender_button.ToString ()).GetComponent<CanvasGroup> ().alpha = 1;
			if (GlobalValues.sound_status == 1) {
				play_word (selected_card);
			}
			StartCoroutine (test_advanced_muscles_next_turn ());
		}
	}

	/// <summary>
	/// This is the same check, but a correct answer rerolls the circulatory half for the next
	/// round.
	/// </summary>
	public void advanced_circulatory_test_result(int sender_button){

		if (GameObject.Find ("t" + (sender_button).ToString ()).GetComponent<CanvasGroup> ().alpha == 0) {
			return;
		}

		if (sender_button != GlobalValues.current_word_no) {
			GameObject.Find ("t" + (sender_button).ToString ()).GetComponent<CanvasGroup> ().alpha = 0;
			GameObject.Find ("cross" + (sender_button).ToString ()).GetComponent<CanvasGroup> ().alpha = 1;

		} else {
			GameObject.Find ("t" + (sender_button).ToString ()).GetComponent<CanvasGroup> ().alpha = 0;
			GameObject.Find ("check" + sender_button.ToString ()).GetComponent<CanvasGroup> ().alpha = 1;
			GameObject.Find (sender_button.ToString ()).GetComponent<CanvasGroup> ().alpha = 1;
			if (GlobalValues.sound_status == 1) {
				play_word (selected_card);
			}
			StartCoroutine (test_advanced_circulatory_next_turn ());
		}
	}










	/// <summary>
	/// This runs one round of test_listen or test_read with four picture buttons. It waits, refills
	/// the pool if needed, resets the buttons and marks, and draws four ids with one answer. It
	/// then plays or shows the answer and loads each card's picture onto a button. word_count must
	/// be at least 4, or a draw indexes an empty list.
	/// </summary>
	IEnumerator test_next_turn(){

		// After a correct answer the pool is smaller than word_count, so the result marks stay
		// visible for one second.
		if (word_list.Count == GlobalValues.word_count) {
		} else {
			yield return new WaitForSeconds (1);
		}

		// Fewer than four ids cannot fill a round, so the pool restarts from all ids between 1 and
		// word_count.
		if (word_list.Count < 4) {
			word_list = new List<int> ();
			for (int i = 1; i <= GlobalValues.word_count; i++) {
				word_list.Add (i);
			}
		}



		// test_result2 disabled the buttons after the last correct answer, so they are turned back
		// on here.
		btn_word1.GetComponent<Button>().enabled = true;
		btn_word2.GetComponent<Button>().enabled = true;
		btn_word3.GetComponent<Button>().enabled = true;
		btn_word4.GetComponent<Button>().enabled = true;


		// This undoes the previous round's state, showing every button and hiding every check and
		// cross.
		btn_word1.GetComponent<CanvasGroup>().alpha = 1;
		btn_word2.GetComponent<CanvasGroup>().alpha = 1;
		btn_word3.GetComponent<CanvasGroup>().alpha = 1;
		btn_word4.GetComponent<CanvasGroup>().alpha = 1;
		check1.GetComponent<CanvasGroup>().alpha = 0;
		check2.GetComponent<CanvasGroup>().alpha = 0;
		check3.GetComponent<CanvasGroup>().alpha = 0;
		check4.GetComponent<CanvasGroup>().alpha = 0;
		cross1.GetComponent<CanvasGroup>().alpha = 0;
		cross2.GetComponent<CanvasGroup>().alpha = 0;
		cross3.GetComponent<CanvasGroup>().alpha = 0;
		cross4.GetComponent<CanvasGroup>().alpha = 0;


		// Each draw removes its id, so the four buttons always show different words.
		card1 = word_list [Random.Range (0, word_list.Count)];
		word_list.Remove (card1);
		card2 = word_list [Random.Range (0, word_list.Count)];
		word_list.Remove (card2);
		card3 = word_list [Random.Range (0, word_list.Count)];
		word_list.Remove (card3);
		card4 = word_list [Random.Range (0, word_list.Count)];
		word_list.Remove (card4);

		selected_card_order = Random.Range (1, 5);
		if (selected_card_order == 1) {
			selected_card = card1;
		} else if (selected_card_order == 2) {
			selected_card = card2;
		} else if (selected_card_order == 3) {
			selected_card = card3;
		} else if (selected_card_order == 4) {
			selected_card = card4;
		}
		GlobalValues.current_word_no = selected_card;


		// Listen mode plays the answer's audio.
		if (GlobalValues.selected_test_type.Equals ("listen")) {
			play_word (selected_card);
		}

		// In listen mode the text slots stay hidden until the right picture is chosen. Read mode
		// puts the answer's text image on img_english.
		if (GlobalValues.selected_test_type.Equals ("listen")) {
			img_english1.GetComponent<CanvasGroup> ().alpha = 0;
			img_english2.GetComponent<CanvasGroup> ().alpha = 0;
			img_english3.GetComponent<CanvasGroup> ().alpha = 0;
			img_english4.GetComponent<CanvasGroup> ().alpha = 0;
		} else if (GlobalValues.selected_test_type.Equals ("read")) {
			img_english.GetComponent<Image> ().sprite = Resources.Load<Sprite> (GlobalValues.resource_path+"/"+GlobalValues.selected_set_name+"/text/" + selected_card);
		}

		// Each button shows its card's picture, for example resource_path + "/<set>/images/7" for
		// card 7.
		btn_word1.GetComponent<Image> ().sprite = Resources.Load<Sprite> (GlobalValues.resource_path+"/"+GlobalValues.selected_set_name+"/images/" + card1);
		btn_word2.GetComponent<Image> ().sprite = Resources.Load<Sprite> (GlobalValues.resource_path+"/"+GlobalValues.selected_set_name+"/images/" + card2);
		btn_word3.GetComponent<Image> ().sprite = Resources.Load<Sprite> (GlobalValues.resource_path+"/"+GlobalValues.selected_set_name+"/images/" + card3);
		btn_word4.GetComponent<Image> ().sprite = Resources.Load<Sprite> (GlobalValues.resource_path+"/"+GlobalValues.selected_set_name+"/images/" + card4);

		// Old listeners are removed first. Otherwise each round would stack another call on every
		// button.
		btn_word1.GetComponent<Button> ().onClick.RemoveAllListeners ();
		btn_word2.GetComponent<Button> ().onClick.RemoveAllListeners ();
		btn_word3.GetComponent<Button> ().onClick.RemoveAllListeners ();
		btn_word4.GetComponent<Button> ().onClick.RemoveAllListeners ();
		// Each lambda reads the card field when clicked, which gives the current round's card
		// because fields only change when the next round draws. The slot number fills
		// sender_button, check_object and cross_object, and test_result2 builds both the check and
		// cross names from check_object.
		btn_word1.GetComponent<Button> ().onClick.AddListener (() => test_result2 (1, 1, 1, card1));
		btn_word2.GetComponent<Button> ().onClick.AddListener (() => test_result2 (2, 2, 2, card2));
		btn_word3.GetComponent<Button> ().onClick.AddListener (() => test_result2 (3, 3, 3, card3));
		btn_word4.GetComponent<Button> ().onClick.AddListener (() => test_result2 (4, 4, 4, card4));
		yield return null;
	}

	/// <summary>
	/// A wrong card hides its button and shows the cross for that slot, leaving the round open. The
	/// right card shows the check. In listen mode it also reveals the answer's text under the slot,
	/// and in read mode it plays the answer's audio. It then disables all four buttons so no click
	/// counts during the one-second wait, and starts the next round.
	/// </summary>
	public void test_result2(int sender_button, int check_object, int cross_object, int word_id){
		if (selected_card != word_id) {
			GameObject.Find("btn_word"+sender_button).GetComponent<CanvasGroup>().alpha = 0;
			GameObject.Find ("cross" + check_object).GetComponent<CanvasGroup>().alpha = 1;
		} 
		else {
			GameObject.Find ("check" + check_object).GetComponent<CanvasGroup>().alpha = 1;
			if (GlobalValues.selected_test_type.Equals ("listen")) {
				GameObject.Find ("img_english" + check_object).GetComponent<CanvasGroup> ().alpha = 1;
				GameObject.Find ("img_english" + check_object).GetComponent<Image> ().sprite = Resources.Load<Sprite> (GlobalValues.resource_path+"/"+GlobalValues.selected_set_name+"/text/" + selected_card);
			} else if (GlobalValues.selected_test_type.Equals ("read")) {
				play_word (selected_card);
			}

			// Disabling the buttons stops further clicks from marking crosses or starting a second
			// round coroutine while the wait runs.
			btn_word1.GetComponent<Button>().enabled = false;
			btn_word2.GetComponent<Button>().enabled = false;
			btn_word3.GetComponent<Button>().enabled = false;
			btn_word4.GetComponent<Button>().enabled = false;

			StartCoroutine(test_next_turn());
		}
	}

	/// <summary>
	/// This works like test_result2, but takes the objects directly and shows or hides them with
	/// SetActive instead of CanvasGroup alpha.
	/// </summary>
	public void test_result(GameObject sender_button, GameObject check_object, GameObject cross_object, int word_id){
		if (selected_card != word_id) {
			sender_button.SetActive(false);
			cross_object.SetActive (true);
		} 
		else {
			Debug.Log("great");
			check_object.SetActive (true);
			btn_word1.GetComponent<Button>().enabled = false;
			btn_word2.GetComponent<Button>().enabled = false;
			btn_word3.GetComponent<Button>().enabled = false;
			btn_word4.GetComponent<Button>().enabled = false;
			StartCoroutine(test_next_turn());
		}
	}


	/// <summary>
	/// Shows whichever of the on/off buttons matches sound_status. The null checks let it run in
	/// scenes without those buttons.
	/// </summary>
	public void sound_status_check(){
		if (GlobalValues.sound_status == 1) {
			if(btn_sound_on != null){
				btn_sound_on.SetActive (true);}
			if(btn_sound_off != null){
				btn_sound_off.SetActive (false);}
		} else {
			if(btn_sound_on != null){
				btn_sound_on.SetActive (false);}
			if(btn_sound_off != null){
				btn_sound_off.SetActive (true);}
		}
	}

	/// <summary>
	/// Toggles sound_status and swaps the two buttons. Both buttons must exist, because they are
	/// used without null checks. Turning sound on shows the listen button again, except in read
	/// tests.
	/// </summary>
	public void sound_on_off(){
		if (GlobalValues.sound_status == 1) {
			btn_sound_on.SetActive (false);
			btn_sound_off.SetActive (true);
			if(btn_listen != null){
				btn_listen.SetActive (false);}
			GlobalValues.sound_status = 0;
		} else {
			btn_sound_on.SetActive (true);
			btn_sound_off.SetActive (false);
			if (btn_listen != null && !GlobalValues.selected_test_type.Equals ("read")) {
				btn_listen.SetActive (true);
			}
			GlobalValues.sound_status = 1;
		}
	}

	/// <summary>
	/// Plays btn_sound on the shared AudioSource, which stops any word audio that is playing.
	/// </summary>
	public void button_sound(){
		GetComponent<AudioSource>().Stop();
		GetComponent<AudioSource>().clip = btn_sound;
		GetComponent<AudioSource>().Play ();
	}

	/// <summary>
	/// Replays the word that the learn browser is showing.
	/// </summary>
	public void listen_current_word(){
		play_audio_by_id (GlobalValues.current_word_no);
	}

	public void play_word(int word_id){
		play_audio_by_id (word_id);
	}

	/// <summary>
	/// Loads the clip from the path "sounds/&lt;set&gt;/&lt;id&gt;", so set "bones" with id 5 loads
	/// "sounds/bones/5". When sound is off the call returns, except in test_listen, where the
	/// question must be heard.
	/// </summary>
	public void play_audio_by_id(int idx){
		
		if (GlobalValues.sound_status == 0 && !active_scene_name.Equals ("test_listen")) {
			return;
		}

		word_sound = (AudioClip)Resources.Load("sounds/"+GlobalValues.selected_set_name+"/"+idx, typeof(AudioClip));
		// Stopping first restarts playback from the beginning when the same or another word is
		// requested.
		audio_source.Stop ();
		audio_source.clip = word_sound;
		audio_source.Play ();
	}

	/// <summary>
	/// Moves the learn browser forward one word. The next button is hidden when stepping onto the
	/// last word: with word_count 10, pressing at word 9 hides it and moves to 10. Diagram sets
	/// swap which numbered object is visible, and simple sets reload both sprites.
	/// </summary>
	public void load_next_learn_word(){
		btn_prev.SetActive (true);
		if (GlobalValues.current_word_no == (GlobalValues.word_count - 1)) {
			btn_next.SetActive(false);
		}

		if (GlobalValues.current_word_no <= GlobalValues.word_count) {
			GlobalValues.current_word_no = GlobalValues.current_word_no + 1;
			// Muscles switches pictures at the 6/7 boundary. Reaching 6 shows muscles_front, and
			// reaching 7 shows muscles_back.
			if (GlobalValues.selected_set_name.Equals ("muscles")) {
				GameObject.Find((GlobalValues.current_word_no - 1).ToString()).GetComponent<CanvasGroup>().alpha = 0;
				GameObject.Find(GlobalValues.current_word_no.ToString()).GetComponent<CanvasGroup>().alpha = 1;
				if (GlobalValues.current_word_no == 6) {
					img_word.GetComponent<Image>().sprite = Resources.Load<Sprite> (GlobalValues.resource_path+"/"+GlobalValues.selected_set_name+"/images/muscles_front");
					img_word.GetComponent<Image>().sprite = Resources.Load<Sprite> (GlobalValues.resource_path+"/"+GlobalValues.selected_set_name+"/images/muscles_front");
				} else if (GlobalValues.current_word_no == 7) {
					img_word.GetComponent<Image>().sprite = Resources.Load<Sprite> (GlobalValues.resource_path+"/"+GlobalValues.selected_set_name+"/images/muscles_back");
					img_word.GetComponent<Image>().sprite = Resources.Load<Sprite> (GlobalValues.resource_path+"/"+GlobalValues.selected_set_name+"/images/muscles_back");
				}
			} else if (GlobalValues.selected_set_name.Equals ("reproductive")) {

				// Reproductive switches at 16/17, between the male and female pictures.
				GameObject.Find((GlobalValues.current_word_no - 1).ToString()).GetComponent<CanvasGroup>().alpha = 0;
				GameObject.Find(GlobalValues.current_word_no.ToString()).GetComponent<CanvasGroup>().alpha = 1;

				if (GlobalValues.current_word_no == 16) {
					img_word.GetComponent<Image>().sprite = Resources.Load<Sprite> (GlobalValues.resource_path+"/"+GlobalValues.selected_set_name+"/images/reproductive_male");
					img_word.GetComponent<Image>().sprite = Resources.Load<Sprite> (GlobalValues.resource_path+"/"+GlobalValues.selected_set_name+"/images/reproductive_male");
				} else if (GlobalValues.current_word_no == 17) {
					img_word.GetComponent<Image>().sprite = Resources.Load<Sprite> (GlobalValues.resource_path+"/"+GlobalValues.selected_set_name+"/images/reproductive_female");
					img_word.GetComponent<Image>().sprite = Resources.Load<Sprite> (GlobalValues.resource_path+"/"+GlobalValues.selected_set_name+"/images/reproductive_female");
				}
			} else if (GlobalValues.selected_set_name.Equals ("circulatory")) {

				// Circulatory switches at 15/16, between circulatory1 and circulatory2.
				GameObject.Find((GlobalValues.current_word_no - 1).ToString()).GetComponent<CanvasGroup>().alpha = 0;
				GameObject.Find(GlobalValues.current_word_no.ToString()).GetComponent<CanvasGroup>().alpha = 1;

				if (GlobalValues.current_word_no == 15) {
					img_word.GetComponent<Image>().sprite = Resources.Load<Sprite> (GlobalValues.resource_path+"/"+GlobalValues.selected_set_name+"/images/circulatory1");
					img_word.GetComponent<Image>().sprite = Resources.Load<Sprite> (GlobalValues.resource_path+"/"+GlobalValues.selected_set_name+"/images/circulatory1");
				} else if (GlobalValues.current_word_no == 16) {
					img_word.GetComponent<Image>().sprite = Resources.Load<Sprite> (GlobalValues.resource_path+"/"+GlobalValues.selected_set_name+"/images/circulatory2");
					img_word.GetComponent<Image>().sprite = Resources.Load<Sprite> (GlobalValues.resource_path+"/"+GlobalValues.selected_set_name+"/images/circulatory2");
				}
			} else if (GlobalValues.selected_set_name.Equals ("bones") ||
				GlobalValues.selected_set_name.Equals ("respiratory") ||
				GlobalValues.selected_set_name.Equals ("digestive") ||
				GlobalValues.selected_set_name.Equals ("nervous") ||
				GlobalValues.selected_set_name.Equals ("endocrine")  ||
				GlobalValues.selected_set_name.Equals("lymphatic") ||
				GlobalValues.selected_set_name.Equals("urinary") ||
				GlobalValues.selected_set_name.Equals("handfoot")) {
				// Single-picture diagram sets only hide the previous word object and show the
				// next.
				GameObject.Find((GlobalValues.current_word_no - 1).ToString()).GetComponent<CanvasGroup>().alpha = 0;
				GameObject.Find(GlobalValues.current_word_no.ToString()).GetComponent<CanvasGroup>().alpha = 1;
			} else {
				// Any other set, such as the easy, medium and hard lists in the learn scene, loads
				// the picture and text sprites for the new number.
				img_word.GetComponent<Image> ().sprite = Resources.Load<Sprite> (GlobalValues.resource_path+"/"+GlobalValues.selected_set_name+"/images/" + GlobalValues.current_word_no);
				img_english.GetComponent<Image> ().sprite = Resources.Load<Sprite> (GlobalValues.resource_path+"/"+GlobalValues.selected_set_name+"/text/" + GlobalValues.current_word_no);
			}
		}
		// Plays the new word, which is silent when sound is off.
		play_word (GlobalValues.current_word_no);
		// The counter reads like "3 / 10".
		txt_current_word_no.GetComponent<Text> ().text = GlobalValues.current_word_no + " / " + GlobalValues.word_count;
	}

	/// <summary>
	/// Moves the learn browser back one word. The previous button is hidden when stepping from word
	/// 2 to word 1, and the next button is always shown again.
	/// </summary>
	public void load_prev_learn_word(){
		btn_next.SetActive (true);
		if (GlobalValues.current_word_no == 2) {
			btn_prev.SetActive(false);
		}

		// This guard keeps the word number from going below 1.
		if (GlobalValues.current_word_no > 1) {
			GlobalValues.current_word_no = GlobalValues.current_word_no - 1;
			// Stepping back from 7 to 6 in muscles brings the front picture back. The 16 and 15
			// checks below do the same for the other split sets.
			if (GlobalValues.selected_set_name.Equals ("muscles")) {
				GameObject.Find((GlobalValues.current_word_no + 1).ToString()).GetComponent<CanvasGroup>().alpha = 0;
				GameObject.Find(GlobalValues.current_word_no.ToString()).GetComponent<CanvasGroup>().alpha = 1;
				if (GlobalValues.current_word_no == 6) {
					img_word.GetComponent<Image>().sprite = Resources.Load<Sprite> (GlobalValues.resource_path+"/"+GlobalValues.selected_set_name+"/images/muscles_front");
					img_word.GetComponent<Image>().sprite = Resources.Load<Sprite> (GlobalValues.resource_path+"/"+GlobalValues.selected_set_name+"/images/muscles_front");
				} else if (GlobalValues.current_word_no == 7) {
					img_word.GetComponent<Image>().sprite = Resources.Load<Sprite> (GlobalValues.resource_path+"/"+GlobalValues.selected_set_name+"/images/muscles_back");
					img_word.GetComponent<Image>().sprite = Resources.Load<Sprite> (GlobalValues.resource_path+"/"+GlobalValues.selected_set_name+"/images/muscles_back");
				}
			} else if (GlobalValues.selected_set_name.Equals ("reproductive")) {

				GameObject.Find((GlobalValues.current_word_no + 1).ToString()).GetComponent<CanvasGroup>().alpha = 0;
				GameObject.Find(GlobalValues.current_word_no.ToString()).GetComponent<CanvasGroup>().alpha = 1;

				if (GlobalValues.current_word_no == 16) {
					img_word.GetComponent<Image>().sprite = Resources.Load<Sprite> (GlobalValues.resource_path+"/"+GlobalValues.selected_set_name+"/images/reproductive_male");
					img_word.GetComponent<Image>().sprite = Resources.Load<Sprite> (GlobalValues.resource_path+"/"+GlobalValues.selected_set_name+"/images/reproductive_male");
				} else if (GlobalValues.current_word_no == 17) {
					img_word.GetComponent<Image>().sprite = Resources.Load<Sprite> (GlobalValues.resource_path+"/"+GlobalValues.selected_set_name+"/images/reproductive_female");
					img_word.GetComponent<Image>().sprite = Resources.Load<Sprite> (GlobalValues.resource_path+"/"+GlobalValues.selected_set_name+"/images/reproductive_female");
				}
			} else if (GlobalValues.selected_set_name.Equals ("circulatory")) {

				GameObject.Find((GlobalValues.current_word_no + 1).ToString()).GetComponent<CanvasGroup>().alpha = 0;
				GameObject.Find(GlobalValues.current_word_no.ToString()).GetComponent<CanvasGroup>().alpha = 1;

				if (GlobalValues.current_word_no == 15) {
					img_word.GetComponent<Image>().sprite = Resources.Load<Sprite> (GlobalValues.resource_path+"/"+GlobalValues.selected_set_name+"/images/circulatory1");
					img_word.GetComponent<Image>().sprite = Resources.Load<Sprite> (GlobalValues.resource_path+"/"+GlobalValues.selected_set_name+"/images/circulatory1");
				} else if (GlobalValues.current_word_no == 16) {
					img_word.GetComponent<Image>().sprite = Resources.Load<Sprite> (GlobalValues.resource_path+"/"+GlobalValues.selected_set_name+"/images/circulatory2");
					img_word.GetComponent<Image>().sprite = Resources.Load<Sprite> (GlobalValues.resource_path+"/"+GlobalValues.selected_set_name+"/images/circulatory2");
				}
			} else if (GlobalValues.selected_set_name.Equals ("bones") ||
				GlobalValues.selected_set_name.Equals ("respiratory") ||
				GlobalValues.selected_set_name.Equals ("digestive") ||
				GlobalValues.selected_set_name.Equals ("nervous") ||
				GlobalValues.selected_set_name.Equals ("endocrine")||
				GlobalValues.selected_set_name.Equals("lymphatic") ||
				GlobalValues.selected_set_name.Equals("urinary")||
				GlobalValues.selected_set_name.Equals("handfoot")) {
				// Single-picture diagram sets hide the word just left and show the new one.
				GameObject.Find((GlobalValues.current_word_no + 1).ToString()).GetComponent<CanvasGroup>().alpha = 0;
				GameObject.Find(GlobalValues.current_word_no.ToString()).GetComponent<CanvasGroup>().alpha = 1;
			} else {
				// Simple sets reload both sprites for the new number.
				img_word.GetComponent<Image> ().sprite = Resources.Load<Sprite> (GlobalValues.resource_path+"/"+GlobalValues.selected_set_name+"/images/" + GlobalValues.current_word_no);
				img_english.GetComponent<Image> ().sprite = Resources.Load<Sprite> (GlobalValues.resource_path+"/"+GlobalValues.selected_set_name+"/text/" + GlobalValues.current_word_no);
			}
		}
		// Plays the word now showing, silent when sound is off.
		play_word (GlobalValues.current_word_no);
		// Updates the counter to the new position.
		txt_current_word_no.GetComponent<Text> ().text = GlobalValues.current_word_no + " / " + GlobalValues.word_count;
	}

	/// <summary>
	/// Stores the set for the learn scene's Start, which reads it to pick word_count and sprite
	/// paths.
	/// </summary>
	public void load_learn_scene(string scene_name){
		GlobalValues.selected_set_name = scene_name;
		SceneManager.LoadScene ("learn");
	}

	/// <summary>
	/// Always stores scene_name as the selected set first. From learn_menu it opens
	/// learn_&lt;name&gt; for the eleven known names, and any other name loads nothing. From the
	/// other listed scenes it navigates like the back button and ignores the name.
	/// </summary>
	public void load_learn_advanced(string scene_name){
		GlobalValues.selected_set_name = scene_name;
		switch (active_scene_name) {
		case "learn_menu":
			if(scene_name.Equals("muscles")){
				SceneManager.LoadScene("learn_muscles");
			}else if(scene_name.Equals("bones")){
				SceneManager.LoadScene("learn_bones");
			}else if(scene_name.Equals("circulatory")){
				SceneManager.LoadScene("learn_circulatory");
			}else if(scene_name.Equals("respiratory")){
				SceneManager.LoadScene("learn_respiratory");
			}else if(scene_name.Equals("digestive")){
				SceneManager.LoadScene("learn_digestive");
			}else if(scene_name.Equals("nervous")){
				SceneManager.LoadScene("learn_nervous");
			}else if(scene_name.Equals("endocrine")){
				SceneManager.LoadScene("learn_endocrine");
			}else if(scene_name.Equals("lymphatic")){
				SceneManager.LoadScene("learn_lymphatic");
			}else if(scene_name.Equals("urinary")){
				SceneManager.LoadScene("learn_urinary");
			}else if(scene_name.Equals("reproductive")){
				SceneManager.LoadScene("learn_reproductive");
			}else if(scene_name.Equals("handfoot")){
				SceneManager.LoadScene("learn_handfoot");
			}
			break;
		case "learn":
			SceneManager.LoadScene("learn_menu");
			break;
		case "test_type":
			SceneManager.LoadScene("start");
			break;
		case "test_menu":
			SceneManager.LoadScene("test_type");
			break;
		case "test_listen":
			load_test_menu(GlobalValues.selected_test_type);
			break;
		case "test_read":
			load_test_menu(GlobalValues.selected_test_type);
			break;
		// Scenes that are not listed load nothing, but selected_set_name has already been
		// overwritten.
		default:
			break;
		}
	}

	/// <summary>
	/// Opens the menu of learn sets.
	/// </summary>
	public void load_learn_menu(){
		SceneManager.LoadScene ("learn_menu");
	}




	/// <summary>
	/// Stores the set, then opens the listen or read test according to the chosen type. A type
	/// other than "listen" or "read" loads nothing.
	/// </summary>
	public void load_test_scene(string scene_name){
		GlobalValues.selected_set_name = scene_name;
		if (GlobalValues.selected_test_type.Equals ("listen")) {
			SceneManager.LoadScene ("test_listen");
		} else if (GlobalValues.selected_test_type.Equals ("read")) {
			SceneManager.LoadScene ("test_read");
		}
	}


	/// <summary>
	/// The scene name comes from the set name, for example "bones" becomes "test_bones", which
	/// matches one of the blocks in Start.
	/// </summary>
	public void load_advanced_test_scene(string scene_name){
		GlobalValues.selected_set_name = scene_name;
			SceneManager.LoadScene ("test_"+scene_name);
	}

	/// <summary>
	/// Records the test type before opening the menu. Later test scenes read it to choose between
	/// audio and text.
	/// </summary>
	public void load_test_menu(string selected_test_type){
		GlobalValues.selected_test_type = selected_test_type;
		SceneManager.LoadScene ("test_menu");
	}

	/// <summary>
	/// Opens the screen for choosing a test type.
	/// </summary>
	public void load_test_type(){
		SceneManager.LoadScene ("test_type");
	}

	/// <summary>
	/// Starts the click sound, then returns to the start scene.
	/// </summary>
	public void load_start_menu(){
		button_sound ();
		SceneManager.LoadScene ("start");
	}

	/// <summary>
	/// Remembers which menu opened the sales scene, so Back and Escape can return there. From any
	/// other scene the value from an earlier visit is left as it was.
	/// </summary>
	public void load_sales_screen(){
		if (active_scene_name.Equals ("learn_menu")) {
			GlobalValues.before_sales_screen = "learn_menu";
		} else if (active_scene_name.Equals ("test_menu")) {
			GlobalValues.before_sales_screen = "test_menu";
		}
		SceneManager.LoadScene ("sales");
	}

	/// <summary>
	/// Closes the application.
	/// </summary>
	public void quit_app(){
		Application.Quit ();
	}




	/// <summary>
	/// Re-reads the scene name before using it, then may show an interstitial ad, then loads the
	/// parent scene for the current one. Scenes that are not listed, such as start, load nothing
	/// after the ad roll.
	/// </summary>
	public void back_button_click(){
		active_scene_name = SceneManager.GetActiveScene ().name;
		show_inters_ad ();
		switch (active_scene_name) {

		case "learn_menu":
			SceneManager.LoadScene ("start");
			break;
		case "learn":
			SceneManager.LoadScene ("learn_menu");
			break;		
		case "test_type":
			SceneManager.LoadScene ("start");
			break;
		case "test_menu":
			SceneManager.LoadScene ("test_type");
			break;
		// Test scenes go back through load_test_menu, which keeps the current test type.
		case "test_listen":
			load_test_menu(GlobalValues.selected_test_type);
			break;
		case "test_read":
			load_test_menu(GlobalValues.selected_test_type);
			break;
		case "learn_muscles":
			SceneManager.LoadScene ("learn_menu");
			break;
		case "learn_bones":
			SceneManager.LoadScene ("learn_menu");
			break;
		case "learn_circulatory":
			SceneManager.LoadScene ("learn_menu");
			break;
		case "learn_respiratory":
			SceneManager.LoadScene ("learn_menu");
			break;
		case "learn_digestive":
			SceneManager.LoadScene ("learn_menu");
			break;
		case "learn_nervous":
			SceneManager.LoadScene ("learn_menu");
			break;
		case "learn_endocrine":
			SceneManager.LoadScene ("learn_menu");
			break;
		case "learn_lymphatic":
			SceneManager.LoadScene ("learn_menu");
			break;
		case "learn_urinary":
			SceneManager.LoadScene ("learn_menu");
			break;
		case "learn_reproductive":
			SceneManager.LoadScene ("learn_menu");
			break;
		case "learn_handfoot":
			SceneManager.LoadScene ("learn_menu");
			break;
		case "test_bones":
			SceneManager.LoadScene ("test_menu");
			break;
		case "test_digestive":
			SceneManager.LoadScene ("test_menu");
			break;
		case "test_endocrine":
			SceneManager.LoadScene ("test_menu");
			break;
		case "test_lymphatic":
			SceneManager.LoadScene ("test_menu");
			break;
		case "test_respiratory":
			SceneManager.LoadScene ("test_menu");
			break;
		case "test_urinary":
			SceneManager.LoadScene ("test_menu");
			break;
		case "test_nervous":
			SceneManager.LoadScene ("test_menu");
			break;
		case "test_circulatory":
			SceneManager.LoadScene ("test_menu");
			break;
		case "test_muscles":
			SceneManager.LoadScene ("test_menu");
			break;
		case "test_reproductive":
			SceneManager.LoadScene ("test_menu");
			break;
		case "test_handfoot":
			SceneManager.LoadScene ("test_menu");
			break;
		// Sales returns to the menu stored by load_sales_screen.
		case "sales":
			SceneManager.LoadScene (GlobalValues.before_sales_screen);
			break;

			
		}
	}

	/// <summary>
	/// The Escape key, which Unity also reports for the Android back button, mirrors
	/// back_button_click. In start it quits, and elsewhere it may show an ad first.
	/// </summary>
	void Update () {
		if (Input.GetKeyDown (KeyCode.Escape)) {
			// The ad roll is skipped in start because that press closes the app.
			if (!active_scene_name.Equals ("start")) {
				show_inters_ad ();
			}

			if (active_scene_name.Equals ("start")) {
				Application.Quit ();
			}else if (active_scene_name.Equals ("learn_menu")) {
				// Both menus return to start through load_start_menu, which also plays the click
				// sound.
				load_start_menu();
			}else if (active_scene_name.Equals ("test_type")) {
				load_start_menu();
			}else if (active_scene_name.Equals ("learn")) {
				load_learn_menu();
			}else if (active_scene_name.Equals ("test_listen")) {
				// Test scenes return through load_test_menu, keeping the current test type.
				load_test_menu(GlobalValues.selected_test_type);
			}else if (active_scene_name.Equals ("test_read")) {
				load_test_menu(GlobalValues.selected_test_type);
			}else if (active_scene_name.Equals ("test_menu")) {
				SceneManager.LoadScene ("test_type");
			} else if (active_scene_name.Equals ("learn_muscles")) {
				SceneManager.LoadScene ("learn_menu");
			} else if (active_scene_name.Equals ("learn_bones")) {
				SceneManager.LoadScene ("learn_menu");
			} else if (active_scene_name.Equals ("learn_circulatory")) {
				SceneManager.LoadScene ("learn_menu");
			} else if (active_scene_name.Equals ("learn_respiratory")) {
				SceneManager.LoadScene ("learn_menu");
			} else if (active_scene_name.Equals ("learn_digestive")) {
				SceneManager.LoadScene ("learn_menu");
			} else if (active_scene_name.Equals ("learn_nervous")) {
				SceneManager.LoadScene ("learn_menu");
			} else if (active_scene_name.Equals ("learn_endocrine")) {
				SceneManager.LoadScene ("learn_menu");
			} else if (active_scene_name.Equals ("learn_lymphatic")) {
				SceneManager.LoadScene ("learn_menu");
			} else if (active_scene_name.Equals ("learn_urinary")) {
				SceneManager.LoadScene ("learn_menu");
			} else if (active_scene_name.Equals ("learn_reproductive")) {
				SceneManager.LoadScene ("learn_menu");
			} else if (active_scene_name.Equals ("learn_handfoot")) {
				SceneManager.LoadScene ("learn_menu");
			} else if (active_scene_name.StartsWith ("test_")) {
				// This catch-all sends every other test_ scene, including each diagram test, to
				// test_menu. It must stay after the test_type, test_listen, test_read and
				// test_menu checks, because those names also start with "test_" and would be
				// caught here.
				SceneManager.LoadScene ("test_menu");
			} else if (active_scene_name.Equals ("sales")) {
				// Sales returns to the menu stored when it was opened.
				SceneManager.LoadScene (GlobalValues.before_sales_screen);
			}
		}
	}

	/// <summary>
	/// Opens the Android store page for the id in GlobalValues.android_app_id.
	/// </summary>
	public void open_rate_url(){
		Application.OpenURL("market://details?id=" + GlobalValues.android_app_id);
	}

	/// <summary>
	/// "yes" opens the store page and turns reminders off, and "no" only turns them off. "maybe"
	/// adds one to Run_Counter to skip the next match. For example, with frequency 5 a prompt at 5
	/// becomes 6, then returning to start makes it 7, so the next prompt comes at 10. Every known
	/// option returns to start, and any other value does nothing.
	/// </summary>
	public void rate_handler(string rate_option){
		
		if (rate_option.Equals ("yes")) {
			Application.OpenURL("market://details?id=" + GlobalValues.android_app_id);
			PlayerPrefs.SetInt ("rate_remind", 0);
			SceneManager.LoadScene ("start");
		} else if (rate_option.Equals ("maybe")) {
			PlayerPrefs.SetInt ("Run_Counter", PlayerPrefs.GetInt ("Run_Counter", 0) + 1);
			SceneManager.LoadScene ("start");
		} else if (rate_option.Equals ("no")) {
			PlayerPrefs.SetInt ("rate_remind", 0);
			SceneManager.LoadScene ("start");
		}
	}
}
