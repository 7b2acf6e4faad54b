/*
 * Shows an interstitial before moving on to the scene saved under SceneAfterAd. When the
 * Advertisement service has an ad ready, it plays the ad, and the result callback reports to
 * Statistic, asks LOADER to load that scene and raises the loader's fade overlay. Otherwise a
 * fallback image shows with a countdown, and a skip button appears once the countdown coroutine
 * reaches zero. Both exits clear ShouldWatchAd and SceneAfterAd and save.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.Advertisements;

public class AdSceneController : MonoBehaviour {

	public Texture _AdScreen;
	public bool _button;
	public GUIStyle _style, _butstyle, _butstyle2;
	public FaderLoader _loader;
	/// <summary>
	/// Seconds left in the countdown: ShowAdOffline decrements it once per second and OnGUI prints
	/// it until the skip button replaces it.
	/// </summary>
	public int _loadSceneDelay = 9;
	bool _interAd;
	public string _inDetail = "LOOK IN DETAILS";
	public string _inDetailRus = "ПОСМОТРЕТЬ ПОДРОБНЕЕ";

	void Start () {
		// Fonts scale with screen height. At 720 pixels the countdown uses 60, and the details
		// button uses 34 in Russian or 48 otherwise.
		_style.fontSize = Screen.height / 12;
		_butstyle2.fontSize = Screen.height / 21;
		if (Application.systemLanguage.ToString () == "Russian") {
			_inDetail = _inDetailRus;
		}else{
			_butstyle2.fontSize = Screen.height / 15;
		}
		if (Advertisement.IsReady ()) {	
			_interAd = true;
			ShowOptions options = new ShowOptions();
			// The result is not inspected, so finished, skipped and failed plays all continue the
			// same way; SceneAfterAd is read before the keys are deleted.
			options.resultCallback = result => {GameObject.Find("Statistic").SendMessage("AdShow", true);
				GameObject.Find("LOADER").SendMessage("LoadScene", UniversalPlayerPrefs.GetString("SceneAfterAd"));
				_loader._alfaGui = 1f;
				UniversalPlayerPrefs.DeleteKey("ShouldWatchAd");
				UniversalPlayerPrefs.DeleteKey("SceneAfterAd");
				UniversalPlayerPrefs.Save();};
			Advertisement.Show(null, options);
		}else{
			if (Application.systemLanguage.ToString () == "Russian") {
				// The folder name comes from the language here, so this loads Russian/start and
				// Russian/start_P.
				_butstyle.normal.background = Resources.Load (Application.systemLanguage.ToString () + "/start") as Texture2D;
				_butstyle.active.background = Resources.Load (Application.systemLanguage.ToString () + "/start_P") as Texture2D;
			}else{
				_butstyle.normal.background = Resources.Load ("English/start") as Texture2D;
				_butstyle.active.background = Resources.Load ("English/start_P") as Texture2D;
			}
			StartCoroutine ("ShowAdOffline");
		}

	}
	IEnumerator ShowAdOffline(){
		while (_loadSceneDelay != 0) {
			yield return new WaitForSeconds(1f);
			_loadSceneDelay--;
		}
		_button = true;
	}
	void OnGUI(){
		if (!_interAd) {
			// The rect's height is 0.75 of the width and it is centred vertically, so at 1280x720
			// it is 960 high at y -120.
			GUI.Label (new Rect (0f, - (0.75f * Screen.width - Screen.height) / 2f, Screen.width, 0.75f * Screen.width), _AdScreen, _style);
			if (GUI.Button (new Rect (Screen.width - Screen.height / 4 - Screen.height / 100, Screen.height - Screen.height / 4, Screen.height / 4, Screen.height / 4), _inDetail, _butstyle2)) {
				Application.OpenURL ("https://store.example/app/sample-app");
			}
		} else {
			// Width is Screen.height*1136/640 and x is half the screen width minus half of that,
			// which centres the splash; integer division truncates each term.
			GUI.Label (new Rect ( Screen.width/2 - Screen.height*1136/1280 , 0, Screen.height*1136/640, Screen.height), _loader._splash, _loader._style);
		}

		// Until the countdown ends only its number shows; afterwards a top-left button, a quarter
		// of the screen height square, ends the interstitial.
		if (!_button) {
			GUI.Label (new Rect (0f, 0f, Screen.height / 6, Screen.height / 6), string.Empty + _loadSceneDelay, _style);
		}
		else if(GUI.Button (new Rect(0f ,0f, Screen.height/4, Screen.height/4), string.Empty, _butstyle)){
			// Same teardown as the ad callback, but it reports false and first gives the loader a
			// one-second delay.
			GameObject.Find("Statistic").SendMessage("AdShow", false);
			GameObject.Find("LOADER").SendMessage("SetTimebeforeLoad", 1f);
			GameObject.Find("LOADER").SendMessage("LoadScene", UniversalPlayerPrefs.GetString("SceneAfterAd"));
			UniversalPlayerPrefs.DeleteKey("ShouldWatchAd");
			UniversalPlayerPrefs.DeleteKey("SceneAfterAd");
			UniversalPlayerPrefs.Save();
		}

		// After the ad callback sets _alfaGui to 1, the loader's splash is drawn over everything
		// at that alpha while it stays above zero.
		if (_loader._alfaGui > 0) {
			GUI.backgroundColor = new Color (GUI.backgroundColor.r, GUI.backgroundColor.g, GUI.backgroundColor.b, _loader._alfaGui);
			GUI.contentColor = new Color (GUI.backgroundColor.r, GUI.backgroundColor.g, GUI.backgroundColor.b, _loader._alfaGui);
			GUI.Label (new Rect (Screen.width / 2 - Screen.height*1136/1280, 0, Screen.height*1136/640, Screen.height), _loader._splash, _loader._style);
		}
	}

}
