/// <summary>
/// Holds the game's settings and shared progress as public static fields that any script reads and
/// writes; the tests take every field's first value once and write it back before each test, so a
/// field added here is reset with the rest.
/// </summary>
public static class GlobalValues {

	public static bool is_purchased = false;
	public static bool test_purchase_control = false;
	public static int inters_ad_interval = 3;
	public static int rate_reminder_freq = 5;
	public static int sound_status = 1;

	public static int current_word_no = 0;
	public static int word_count = 0;
	public static string selected_set_name = "";
	public static string selected_test_type = "";
	public static string before_sales_screen = "start";

	public static int easy_count = 10;
	public static int medium_count = 10;
	public static int hard_count = 10;
	public static int muscles_count = 14;
	public static int bones_count = 10;
	public static int circulatory_count = 21;
	public static int respiratory_count = 10;
	public static int digestive_count = 10;
	public static int nervous_count = 10;
	public static int endocrine_count = 10;
	public static int lymphatic_count = 10;
	public static int urinary_count = 10;
	public static int reproductive_count = 26;
	public static int handfoot_count = 10;

	/// <summary>
	/// Root of every load path, as in body/easy/images/1.
	/// </summary>
	public static string resource_path = "body";
	public static string android_app_id = "com.example.bodywords";
}
