// A plain stand-in for the ad service: no ad network is called; each interstitial shown is counted and logged.
public class AdMobManager {

	public static AdMobManager instance = new AdMobManager ();
	public int interstitials_shown = 0;

	public void InterstitialShow () {
		interstitials_shown++;
		UnityEngine.Debug.Log ("interstitial shown");
	}
}
