/*
 * Draws the IMGUI overlay for a room-browsing screen and keeps several progress values in
 * UniversalPlayerPrefs. Update drives two alpha fades. _guiAlfa covers the per-mode controls: it
 * fades out whenever _mode differs from _prevmode, and only then is _mode copied into _prevmode.
 * _AskguiAlfa covers the unlock dialogs raised through flags on root. OnGUI reads those alphas,
 * draws the layout chosen by _prevmode, and ignores button clicks until the relevant alpha has
 * reached 1. The public methods change this state from outside the frame loop: LevelUp raises
 * LEVEL, rewrites the per-level fly requirements and plays a level-up banner, and the Sel1–Sel10
 * keys hold an ordered list of chosen flies that the master-mode arrows rewrite.
 */
using System.Collections;
using UnityEngine;

public class GUIScript : MonoBehaviour {
	/// <summary>
	/// Arrow button styles. Each gets its normal and pressed backgrounds from LoadGuiTextures, so
	/// until that coroutine reaches it an arrow draws without a background.
	/// </summary>
	private GUIStyle leftBtn = new GUIStyle ();
	private GUIStyle rightBtn = new GUIStyle ();
	private GUIStyle upBtn = new GUIStyle ();
	private GUIStyle downBtn = new GUIStyle ();
	private const float btnW = 300;
	private const float btnH = 150;
	public RootScript root;

	/// <summary>
	/// Shelf scroll state that the mode 3 arrows step between and flag for auto-scroll.
	/// </summary>
	public ShelvesScript _shelves;

	/// <summary>
	/// Shared style used by nearly every label and invisible button. OnGUI rewrites its fontSize,
	/// alignment and wordWrap before each group of calls, so a new label must set these itself
	/// rather than rely on what an earlier call left behind.
	/// </summary>
	public GUIStyle _invisibleSt;

	/// <summary>
	/// Back, start, unlock and more-points button styles. LoadGuiTextures fills their backgrounds
	/// from either a Russian or an English folder.
	/// </summary>
	public GUIStyle _backST = new GUIStyle ();
	public GUIStyle _startST = new GUIStyle ();
	public GUIStyle _unlockST = new GUIStyle ();
	public GUIStyle _morePointsST = new GUIStyle ();

	public GUIStyle _butStyle = new GUIStyle ();

	public Texture2D _cornerFade;
	/// <summary>
	/// Alpha of the per-mode controls, moved by 2 per second in Update, so a full fade takes about
	/// half a second; buttons respond only once it is at least 1.
	/// </summary>
	private float _guiAlfa;
	/// <summary>
	/// Alpha of the unlock and not-enough-points dialogs, raised and lowered at the same rate of 2
	/// per second.
	/// </summary>
	private float _AskguiAlfa;
	/// <summary>
	/// Set by the dialog buttons. When the dialog alpha reaches 0, Update clears it together with
	/// root's dialog flags.
	/// </summary>
	private bool _shouldFadeOut;
	/// <summary>
	/// Toggled by FadeOut and FadeIn. While true the per-mode controls fade out and cannot fade
	/// back in.
	/// </summary>
	private bool _shouldFadeOut2;

	/// <summary>
	/// _mode is the requested layout and _prevmode the one OnGUI draws. Update copies _mode into
	/// _prevmode only after _guiAlfa has fallen to 0, so every switch passes through a fade-out.
	/// OnGUI has layouts for 1, 3, 4 and 5; mode 2 draws none of them.
	/// </summary>
	public int _mode = 1;
	public int _prevmode = 1;

	/// <summary>
	/// The jar whose details mode 4 shows; set by SetNumbers and used by the master-mode arrows and
	/// the slot updates.
	/// </summary>
	public FlyNumbers _numbers;

	public Texture2D _pointsTexture;
	public Texture2D _ChangeWayTexture;
	public Texture2D _speedTexture;

	public Texture2D _ChosenFlyBackTexture;
	public Texture2D _TapokSpeedTexture;
	public Texture2D _TapokSkorostrelTexture;
	public Texture2D _TapokMassTexture;

	public Texture2D _polosa;
	public Texture2D _kubok;
	public Texture2D[] _flyTextures;

	/// <summary>
	/// Room picture for both unlock dialogs, chosen by SetRoomTexture.
	/// </summary>
	private Texture2D _roomTexture;
	/// <summary>
	/// String forms of the selected jar's values, cached by SetNumbers so OnGUI does not rebuild
	/// them every frame.
	/// </summary>
	private string _speedString;
	private string _vertkostString;
	private string _pointsString;

	/// <summary>
	/// Indexed by a Sel value minus 1, the same way OnGUI indexes _flyTextures.
	/// </summary>
	public FlyNumbers[] _nums;
	public int[] _FliesForLevel;

	public Texture2D _askBack;

	void Start (){
		// Button font scales with screen height using integer division, for example 1080 / 8 = 135
		// on a 1080-pixel-tall screen.
		_butStyle.fontSize = Screen.height / 8;
		// Game time stays frozen until the analytics question has been answered; the answer
		// buttons in OnGUI set timeScale back to 1. While timeScale is 0, Time.deltaTime is 0, so
		// the fades in Update stand still. The WaitForSeconds delays in both loading coroutines
		// count scaled time, so those coroutines also wait until then.
		if (UniversalPlayerPrefs.GetInt ("AnaliticsIsAsked") != 1) {
			Time.timeScale = 0;
		}
		// Started by name. LoadGuiText waits 0.6 s, and LoadGuiTextures spreads its loads over
		// 0.25 s steps.
		StartCoroutine ("LoadGuiText");
		StartCoroutine ("LoadGuiTextures");
		// Starting room number for the mode 1 arrow checks, until Update replaces it with
		// root.newScene.
		_sceneNumberForBorderScenes = UniversalPlayerPrefs.GetInt("PrevOpenedWindow");
		// A first-level requirement of 10 flies is seeded while TotalKilledFly1 is still 0.
		if (UniversalPlayerPrefs.GetInt("TotalKilledFly1") == 0) {
			UniversalPlayerPrefs.SetInt("FliesForLevel1",10);
		}
		_invisibleSt.fontSize = Screen.height / 10;
		// Screens wider than 4:3 get arrows 1.5 times larger. 1920×1080 gives 1080/1920 = 0.5625 <
		// 0.75, so _deviceKoeff becomes 1.5, while 1024×768 gives exactly 0.75 and keeps 1. The 1f
		// factor keeps the division in floating point.
		if ((1f * Screen.height / Screen.width) < 0.75f) {
			_deviceKoeff =1.5f;
		}

		// Each slot from Sel1 to Sel10 must hold at least 1, because OnGUI indexes _flyTextures
		// with the Sel value minus 1. A key that reads as 0 is replaced with 1 and saved.
		for (int i = 1; i < 11; i++) {
			if (UniversalPlayerPrefs.GetInt("Sel" + i) == 0) {
				UniversalPlayerPrefs.SetInt("Sel" + i, 1);
				UniversalPlayerPrefs.Save();
			}
		}
	}
	/// <summary>
	/// Size multiplier for arrow buttons, 1 or 1.5 as set in Start.
	/// </summary>
	private float _deviceKoeff = 1;

	/// <summary>
	/// Current room number; it hides the left arrow in room 1 and the right arrow at the last
	/// discovered room.
	/// </summary>
	public int _sceneNumberForBorderScenes = 1;
	/// <summary>
	/// Unlock dialog texts, filled by SetRoomTexture.
	/// </summary>
	private string _roomAskHead = string.Empty;
	private string _roomAskQuest = string.Empty;
	private string _roomAskQuestEnd = string.Empty;
	private string _podkopi = string.Empty;

	/// <summary>
	/// Shared XML reader, replaced by each parse in LoadGuiText and SetRoomTexture.
	/// </summary>
	private System.Xml.XmlTextReader reader;
	public string _tapokStringSkorost = string.Empty;
	public string _tapokStringSkorostrel = string.Empty;
	public string _tapokStringMassa = string.Empty;

	public string _muhaSTRSkorost = string.Empty;
	public string _muhaSTRVertkost = string.Empty;
	public string _muhaSTRPoints = string.Empty;
 
	public string _analiticsAskRus = string.Empty;
	public string _daRus = "Да";
	public string _netRus = "Нет";

	public string _analiticsAskEng = string.Empty;
	public string _daEng = "Yes";
	public string _netEng = "No"; 
	/// <summary>
	/// _sceneNames[i] holds attribute roomAskHead(i+1), so room N's title sits at index N-1,
	/// matching _titleIndex = root.newScene - 1.
	/// </summary>
	public string[] _sceneNames = new string[13];
	/// <summary>
	/// One title rectangle per room, filled per language in LoadGuiTextures; until then every entry
	/// is an empty Rect.
	/// </summary>
	private Rect[] _titlePosition = new Rect[13];
	/// <summary>
	/// Starts at 1 and follows root.newScene - 1 while the mode 1 controls fade in.
	/// </summary>
	private int _titleIndex = 1;
	private string _levelString = string.Empty;
	/// <summary>
	/// Vertical offset of the level-up banner as a fraction of screen height, subtracted from its
	/// y, so rising values move the banner up.
	/// </summary>
	private float _levelAttitude = -0.2f;
	/// <summary>
	/// Sets the text drawn beside the level number in modes 1 and 3.
	/// </summary>
	public void LevelString(string _levelText){
		_levelString = _levelText;
	}
	System.Collections.IEnumerator LoadGuiText(){
		yield return new WaitForSeconds (0.6f);
		// The asset name follows the system language, for example Text/EnglishText. Resources.Load
		// returns null when no such asset exists, and the .text access then throws.
		TextAsset _commonText = Resources.Load ("Text/" + Application.systemLanguage.ToString() + "Text") as TextAsset;
		reader = new System.Xml.XmlTextReader(new System.IO.StringReader(_commonText.text));
		// With XmlResolver null the reader does not resolve external DTDs or entities.
		reader.XmlResolver = null;
		// Every node named text is read, so when more than one matches, the later one's attributes
		// win; GetAttribute returns null for an attribute that is not there.
		while(reader.Read()){
			if (reader.Name == "text") {
				_tapokStringSkorost = reader.GetAttribute ("tapokStringSkorost");
				_tapokStringSkorostrel = reader.GetAttribute ("tapokStringSkorostrel");
				_tapokStringMassa = reader.GetAttribute ("tapokStringMassa");
				_muhaSTRSkorost = reader.GetAttribute ("muhaSTRSkorost");
				_muhaSTRVertkost = reader.GetAttribute ("muhaSTRVertkost");
				_muhaSTRPoints = reader.GetAttribute ("muhaSTRPoints");
				// Loads 13 room titles, roomAskHead1 to roomAskHead13, into indices 0 to 12.
				for (int i = 0; i < 13; i++) {
					_sceneNames [i] = reader.GetAttribute ("roomAskHead" + (i+1));
				}
			}
		}
	}

	System.Collections.IEnumerator LoadGuiTextures(){
		yield return new WaitForSeconds (0.25f);
		// Each pair sets the normal and pressed background of one style; Resources.Load returns
		// null for a path with no asset, leaving that state without a background.
		leftBtn.normal.background = Resources.Load ("arrows/left_norm") as Texture2D;
		leftBtn.active.background = Resources.Load ("arrows/left_pressed") as Texture2D;
		// Passes the loaded left arrow texture to the object named Alkanya (2). GameObject.Find
		// returns null if no active object has that name; the call then throws and the rest of
		// this coroutine does not run.
		GameObject.Find ("Alkanya (2)").SendMessage ("LeftArrowTextureLoading",leftBtn.normal.background);

		yield return new WaitForSeconds (0.25f);
		rightBtn.normal.background = Resources.Load ("arrows/right_norm") as Texture2D;
		rightBtn.active.background = Resources.Load ("arrows/right_pressed") as Texture2D;
		GameObject.Find ("Alkanya (2)").SendMessage ("RightArrowTextureLoading",rightBtn.normal.background);

		yield return new WaitForSeconds (0.25f);
		// Only the Russian system language has its own folder, reached as Russian/...; every other
		// language uses the English folder.
		if(Application.systemLanguage.ToString() == "Russian") {
			_backST.normal.background = Resources.Load (Application.systemLanguage.ToString() + "/back") as Texture2D;
			_startST.normal.background = Resources.Load (Application.systemLanguage.ToString() + "/start") as Texture2D;
			yield return new WaitForSeconds (0.25f);
			_unlockST.normal.background = Resources.Load (Application.systemLanguage.ToString() + "/unlock") as Texture2D;
			_morePointsST.normal.background = Resources.Load (Application.systemLanguage.ToString() + "/more_points") as Texture2D;
			yield return new WaitForSeconds (0.25f);
			_backST.active.background = Resources.Load (Application.systemLanguage.ToString() + "/back_P") as Texture2D;
			_startST.active.background = Resources.Load (Application.systemLanguage.ToString() + "/start_P") as Texture2D;
			yield return new WaitForSeconds (0.25f);
			_unlockST.active.background = Resources.Load (Application.systemLanguage.ToString() + "/unlock_P") as Texture2D;
			_morePointsST.active.background = Resources.Load (Application.systemLanguage.ToString() + "/more_points_P") as Texture2D;
		} else {
			_backST.normal.background = Resources.Load ("English/back") as Texture2D;
			_startST.normal.background = Resources.Load ("English/start") as Texture2D;
			yield return new WaitForSeconds (0.25f);
			_unlockST.normal.background = Resources.Load ("English/unlock") as Texture2D;
			_morePointsST.normal.background = Resources.Load ("English/more_points") as Texture2D;
			yield return new WaitForSeconds (0.25f);
			_backST.active.background = Resources.Load ("English/back_P") as Texture2D;
			_startST.active.background = Resources.Load ("English/start_P") as Texture2D;
			yield return new WaitForSeconds (0.25f);
			_unlockST.active.background = Resources.Load ("English/unlock_P") as Texture2D;
			_morePointsST.active.background = Resources.Load ("English/more_points_P") as Texture2D;
		}
		yield return new WaitForSeconds (0.25f);
		// Title rectangles depend on language. Each x is the screen centre offset by a fraction of
		// screen height, the width is height-based, and every height is Screen.height / 12.5. On
		// 1920×1080 the Russian entry 0 is x = 960 - 1080/3.1 ≈ 611.6, y = 1080/3 = 360, width ≈
		// 683.5, height 86.4.
		if(Application.systemLanguage.ToString() == "Russian") {
			_titlePosition [0] = new Rect (Screen.width / 2 - Screen.height / 3.1f, Screen.height / 3, Screen.height / 1.58f, Screen.height / 12.5f);
			_titlePosition [1] = new Rect (Screen.width / 2 - Screen.height / 9.2f, Screen.height / 4.2f, Screen.height / 2, Screen.height / 12.5f);
			_titlePosition [2] = new Rect (Screen.width / 2 - Screen.height / 1.85f, Screen.height / 4.9f, Screen.height / 1.9f, Screen.height / 12.5f);
			_titlePosition [3] = new Rect (Screen.width / 2 - Screen.height / 9.16f, Screen.height / 4.86f, Screen.height / 1.75f, Screen.height / 12.5f);
			_titlePosition [4] = new Rect (Screen.width / 2 + Screen.height / 6.31f, Screen.height / 2.44f, Screen.height / 2, Screen.height / 12.5f);
			_titlePosition [5] = new Rect (Screen.width / 2 - Screen.height / 9.91f, Screen.height / 2.96f, Screen.height / 1.75f, Screen.height / 12.5f);
			_titlePosition [6] = new Rect (Screen.width / 2 - Screen.height / 1.67f, Screen.height / 2.08f, Screen.height / 2, Screen.height / 12.5f);
			_titlePosition [7] = new Rect (Screen.width / 2 - Screen.height / 14.32f, Screen.height / 3.29f, Screen.height / 1.38f, Screen.height / 12.5f);
			_titlePosition [8] = new Rect (Screen.width / 2 - Screen.height / 14.32f, Screen.height / 2.65f, Screen.height / 1.38f, Screen.height / 12.5f);
			_titlePosition [9] = new Rect (Screen.width / 2 - Screen.height / 1.25f, Screen.height / 2.65f, Screen.height / 1.38f, Screen.height / 12.5f);
			_titlePosition [10] = new Rect (Screen.width / 2 - Screen.height / 2.92f, Screen.height / 5.23f, Screen.height / 1.38f, Screen.height / 12.5f);
			_titlePosition [11] = new Rect (Screen.width / 2 + Screen.height / 5.47f, Screen.height / 2.82f, Screen.height / 1.83f, Screen.height / 12.5f);
			_titlePosition [12] = new Rect (Screen.width / 2 - Screen.height / 1.89f, Screen.height / 1.98f, Screen.height / 1.83f, Screen.height / 12.5f);
		} else {
			_titlePosition [0] = new Rect (Screen.width / 2 - Screen.height / 3.89f, Screen.height / 3.8f, Screen.height / 1.85f, Screen.height / 12.5f);
			_titlePosition [1] = new Rect (Screen.width / 2 - Screen.height / 8.15f, Screen.height / 4.1f, Screen.height / 1.85f, Screen.height / 12.5f);
			_titlePosition [2] = new Rect (Screen.width / 2 - Screen.height / 1.6f, Screen.height / 4.62f, Screen.height / 1.7f, Screen.height / 12.5f);
			_titlePosition [3] = new Rect (Screen.width / 2 - Screen.height / 63.68f, Screen.height / 4.62f, Screen.height / 1.7f, Screen.height / 12.5f);
			// Subtracting a quotient with a negative divisor places the title right of centre:
			// here x = width/2 + height/10.38.
			_titlePosition [4] = new Rect (Screen.width / 2 - Screen.height / -10.38f, Screen.height / 2.46f, Screen.height / 1.85f, Screen.height / 12.5f);
			_titlePosition [5] = new Rect (Screen.width / 2 - Screen.height / 9.6f, Screen.height / 2.74f, Screen.height / 1.7f, Screen.height / 12.5f);
			_titlePosition [6] = new Rect (Screen.width / 2 - Screen.height / 1.66f, Screen.height / 2.37f, Screen.height / 3.28f, Screen.height / 12.5f);
			_titlePosition [7] = new Rect (Screen.width / 2 - Screen.height / -5.91f, Screen.height / 1.87f, Screen.height / 2.3f, Screen.height / 12.5f);
			_titlePosition [8] = new Rect (Screen.width / 2 - Screen.height / -13.8f, Screen.height / 2.59f, Screen.height / 2.3f, Screen.height / 12.5f);
			_titlePosition [9] = new Rect (Screen.width / 2 - Screen.height / 1.42f, Screen.height / 2.34f, Screen.height / 1.85f, Screen.height / 12.5f);
			_titlePosition [10] = new Rect (Screen.width / 2 - Screen.height / 4.08f, Screen.height / 5.78f, Screen.height / 1.85f, Screen.height / 12.5f);
			_titlePosition [11] = new Rect (Screen.width / 2 - Screen.height / 1.55f, Screen.height / 3.46f, Screen.height / 1.85f, Screen.height / 12.5f);
			_titlePosition [12] = new Rect (Screen.width / 2 - Screen.height / 12.13f, Screen.height / 6.4f, Screen.height / 1.85f, Screen.height / 12.5f);
		}
		yield return new WaitForSeconds (0.25f);
		upBtn.normal.background = Resources.Load ("arrows/up_norm") as Texture2D;
		upBtn.active.background = Resources.Load ("arrows/up_pressed") as Texture2D;
		yield return new WaitForSeconds (0.25f);
		downBtn.normal.background = Resources.Load ("arrows/down_norm") as Texture2D;
		downBtn.active.background = Resources.Load ("arrows/down_pressed") as Texture2D;
	}

	void Update () {
		// The two conditions are exact opposites, so each frame either fades the mode controls in
		// or fades them out. Fading in needs the root animation stopped, no pending mode change, a
		// mode other than 2 and no external fade-out. While it runs, the room number and title
		// index follow root.newScene.
		if (root.rootAnim.speed == 0 && _guiAlfa < 1 && _mode != 2 && _mode == _prevmode && _shouldFadeOut2 == false) {
			_guiAlfa += 2f * Time.deltaTime;
			_sceneNumberForBorderScenes = root.newScene;
			_titleIndex = root.newScene-1;
		} if (root.rootAnim.speed != 0 || _mode != _prevmode || _shouldFadeOut2 == true) {
			if (_guiAlfa > 0) { _guiAlfa -= 2f * Time.deltaTime; } 
			else if (_mode != _prevmode) {
				_prevmode = _mode;
			}
		}

		// The dialog fades in while root has either dialog flag set, unless a close has already
		// begun.
		if (root._spendingAsk || root._notEnoughtMoney) {
			if (_AskguiAlfa < 1f && _shouldFadeOut == false) {
				_AskguiAlfa += 2f * Time.deltaTime;
			}
		}
			
		// Closing runs until alpha reaches 0, and only then are root's flags cleared, so the
		// dialog stays drawn while it fades.
		if (_shouldFadeOut && _AskguiAlfa > 0) {
			_AskguiAlfa -= 2f * Time.deltaTime;
			if(_AskguiAlfa <= 0f){
				_shouldFadeOut = false;
				root._spendingAsk = false;
				root._notEnoughtMoney = false;
			}
		}
	}

	private void OnGUI(){
		// Everything this method draws sits inside this check, so while _askToQuit is true nothing
		// is drawn.
		if (_askToQuit == false) {
			// The analytics prompt is drawn over the normal layout until either answer is stored.
			// The pref is read on every call, so the prompt vanishes on the frame after a click.
			if (UniversalPlayerPrefs.GetInt ("AnaliticsIsAsked") != 1) {
				_invisibleSt.wordWrap = true;
				// The layout uses a 16:9 base derived from the width. For a 1080-pixel-wide
				// screen, 1080 * 9 / 16 = 607 in integer arithmetic, which gives a font of 607 /
				// 13 = 46 and square buttons about 173 pixels wide.
				GUI.Label (new Rect (Screen.width / 2 - (Screen.width * 9 / 16 / 2.08f), Screen.height - (Screen.width * 9 / 16) / 0.9f, (Screen.width * 9 / 16 / 1.04f), 1.7038269f * (Screen.width * 9 / 16 / 1.04f)), _askBack, _invisibleSt);
                _invisibleSt.fontSize = Screen.width * 9 / 16 / 13;
                if (Application.systemLanguage.ToString() == "Russian")
                {
                    GUI.Label(new Rect(Screen.width / 2 - (Screen.width * 9 / 16 / 2.24f), Screen.height - (Screen.width * 9 / 16) / 0.9f, (Screen.width * 9 / 16 / 1.12f), 1.7038269f * (Screen.width * 9 / 16 / 1.04f)), _analiticsAskRus, _invisibleSt);
                    // No sits left of the panel and Yes right of it. With base 607 and width 1080,
                    // No spans x 63.6 to 237 (540 - 303 - 173.4) and Yes starts at 540 + 303 =
                    // 843.
                    if (GUI.Button(new Rect((Screen.width / 2 - (Screen.width * 9 / 16) / 2) - (Screen.width * 9 / 16) / 3.5f, (Screen.height - (Screen.width / 3)), (Screen.width * 9 / 16) / 3.5f, (Screen.width * 9 / 16) / 3.5f), _netRus, _butStyle))
                    {
                        Time.timeScale = 1;
                        UniversalPlayerPrefs.SetInt("AnaliticsIsAsked", 1);
                        UniversalPlayerPrefs.Save();
                    }
                    // Yes does the same as No, unfreezing time and marking the question answered,
                    // and also stores AnaliticsAreAvaleble = 1.
                    if (GUI.Button(new Rect((Screen.width / 2 + (Screen.width * 9 / 16) / 2), (Screen.height - (Screen.width / 3)), (Screen.width * 9 / 16) / 3.5f, (Screen.width * 9 / 16) / 3.5f), _daRus, _butStyle))
                    {
                        Time.timeScale = 1;
                        UniversalPlayerPrefs.SetInt("AnaliticsIsAsked", 1);
                        UniversalPlayerPrefs.SetInt("AnaliticsAreAvaleble", 1);
                        UniversalPlayerPrefs.Save();
                    }
                }
                else
                {
                    GUI.Label(new Rect(Screen.width / 2 - (Screen.width * 9 / 16 / 2.24f), Screen.height - (Screen.width * 9 / 16) / 0.9f, (Screen.width * 9 / 16 / 1.12f), 1.7038269f * (Screen.width * 9 / 16 / 1.04f)), _analiticsAskEng, _invisibleSt);
                    if (GUI.Button(new Rect((Screen.width / 2 - (Screen.width * 9 / 16) / 2) - (Screen.width * 9 / 16) / 3.5f, (Screen.height - (Screen.width / 3)), (Screen.width * 9 / 16) / 3.5f, (Screen.width * 9 / 16) / 3.5f), _netEng, _butStyle))
                    {
                        Time.timeScale = 1;
                        UniversalPlayerPrefs.SetInt("AnaliticsIsAsked", 1);
                        UniversalPlayerPrefs.Save();
                    }
                    if (GUI.Button(new Rect((Screen.width / 2 + (Screen.width * 9 / 16) / 2), (Screen.height - (Screen.width / 3)), (Screen.width * 9 / 16) / 3.5f, (Screen.width * 9 / 16) / 3.5f), _daEng, _butStyle))
                    {
                        Time.timeScale = 1;
                        UniversalPlayerPrefs.SetInt("AnaliticsIsAsked", 1);
                        UniversalPlayerPrefs.SetInt("AnaliticsAreAvaleble", 1);
                        UniversalPlayerPrefs.Save();
                    }
                }
                // wordWrap is switched off again because later labels reuse the shared style.
                _invisibleSt.wordWrap = false;
			}


			// The corner-fade texture is stretched over the whole screen on every call, whatever
			// the mode.
			GUI.DrawTexture (new Rect (0, 0, Screen.width, Screen.height), _cornerFade, ScaleMode.StretchToFill, true);
			if (_guiAlfa > 0) {
				// Alpha for the mode controls comes from _guiAlfa. The level-up banner and the
				// dialogs below set their own alpha before drawing.
				GUI.backgroundColor = new Color (GUI.backgroundColor.r, GUI.backgroundColor.g, GUI.backgroundColor.b, _guiAlfa);
				GUI.contentColor = new Color (GUI.backgroundColor.r, GUI.backgroundColor.g, GUI.backgroundColor.b, _guiAlfa);
				// Room browsing: arrows to the neighbouring rooms, points, level and the room
				// title.
				if (_prevmode == 1) {
					// Because && short-circuits, the arrow is not drawn at all in room 1. A click
					// always plays the sound but changes room only when the controls are fully
					// visible.
					if(_sceneNumberForBorderScenes>1 &&
						GUI.Button (new Rect(Screen.height / 60,Screen.height - Screen.height /3.5f, _deviceKoeff*Screen.height / 13, _deviceKoeff*2 * Screen.height / 13), string.Empty, leftBtn)){
						if(_guiAlfa >=1){
							root.goToPrevScene ();
						}
						GameObject.Find("MainCamera").SendMessage("ClickSound");
					}
					// The right arrow appears only while the current room number is below
					// root._sceneDiscoveryIndex.
					if(_sceneNumberForBorderScenes < root._sceneDiscoveryIndex && GUI.Button (new Rect(Screen.width - Screen.height / 60 - _deviceKoeff*Screen.height / 13,Screen.height - Screen.height /3.5f, _deviceKoeff
						* Screen.height / 13, _deviceKoeff*2 * Screen.height / 13), string.Empty, rightBtn)){
						if(_guiAlfa >=1){
							root.goToNextScene ();
						}

						GameObject.Find("MainCamera").SendMessage("ClickSound");

					}

					_invisibleSt.alignment = TextAnchor.MiddleLeft;
					_invisibleSt.fontSize = Screen.height / 10;
					// Points and level are read from prefs on every GUI call, so changes made
					// elsewhere show immediately.
					GUI.Label (new Rect (Screen.height / 7, Screen.height / 15, Screen.height / 10, Screen.height / 20),
						string.Empty+ UniversalPlayerPrefs.GetInt ("POINTS"), _invisibleSt);
					
					_invisibleSt.alignment = TextAnchor.MiddleRight;
					GUI.Label (new Rect (Screen.width - Screen.height * 0.38f, Screen.height * 0.07f, Screen.height / 10, Screen.height / 20),
						string.Empty + UniversalPlayerPrefs.GetInt ("LEVEL"), _invisibleSt);

					_invisibleSt.alignment = TextAnchor.MiddleLeft;
					_invisibleSt.fontSize = Screen.height / 15;
					GUI.Label (new Rect (Screen.width - Screen.height * 0.19f, Screen.height * 0.08f, Screen.height / 10, Screen.height / 20),
						_levelString, _invisibleSt);

					_invisibleSt.fontSize = Screen.height / 20;
					_invisibleSt.alignment = TextAnchor.MiddleCenter;
					GUI.Label (new Rect (Screen.height / 80, Screen.height / 80, Screen.height / 8, Screen.height / 8),
						_pointsTexture, _invisibleSt);
					
					GUI.Label (new Rect (Screen.width - Screen.height * 0.29f, Screen.height * 0.01f, Screen.height / 8, Screen.height / 8),
						_kubok, _invisibleSt);

					_invisibleSt.fontSize = Screen.height / 10;

					_invisibleSt.wordWrap = true;
					// Title for the current room, with wrapping switched on just for this label.
					GUI.Label (_titlePosition[_titleIndex], _sceneNames[_titleIndex], _invisibleSt);
					_invisibleSt.wordWrap = false;
					_invisibleSt.fontSize = Screen.height / 20;
				}
				// Shelf view: left and right arrows step the top and bottom shelf states and ask
				// those shelves to auto-scroll.
				if (_prevmode == 3) {
					if(GUI.Button (new Rect(Screen.width /2 -_deviceKoeff*2 * Screen.height / 26,Screen.height - Screen.width*0.48f - 2f/3f*_deviceKoeff*Screen.height / 13, _deviceKoeff*2 * Screen.height / 13, _deviceKoeff * Screen.height / 13), string.Empty, downBtn)){

					}
					// The left arrow raises topShelfState up to 2. The range is checked again
					// inside, together with full visibility, before the state changes.
					if(_shelves.topShelfState<2 && GUI.Button (new Rect(Screen.height / 60,Screen.height - Screen.width /2.65f -2f/3f*_deviceKoeff*2 * Screen.height / 13 - 2f/3f*Screen.height / 13, _deviceKoeff*Screen.height / 13, _deviceKoeff*2 * Screen.height / 13), string.Empty, leftBtn)){
						GameObject.Find("MainCamera").SendMessage("ClickSound");
						if(_guiAlfa>=1 && _shelves.topShelfState<2){
							_shelves.topShelfState++;
							_shelves.topShelfAutoScroll = true;
						}
					}
					// && binds tighter than ||, so the right arrow shows when the top shelf is
					// above 1 after level 5, or above 0 after level 11. At level 8 with state 1
					// both parts fail and the arrow is hidden; at level 12 with state 1 it shows
					// and lowers the state to 0.
					if(_shelves.topShelfState>1 && UniversalPlayerPrefs.GetInt("LEVEL")>5 || _shelves.topShelfState>0 && UniversalPlayerPrefs.GetInt("LEVEL")>11){
						if(GUI.Button (new Rect(Screen.width - Screen.height / 60 - _deviceKoeff*Screen.height / 13,Screen.height - Screen.width /2.65f -2f/3f*_deviceKoeff*2 * Screen.height / 13 - 2f/3f*Screen.height / 13, _deviceKoeff
							* Screen.height / 13, _deviceKoeff*2 * Screen.height / 13), string.Empty, rightBtn)){
							GameObject.Find("MainCamera").SendMessage("ClickSound");
							if(_guiAlfa>=1 && _shelves.topShelfState>0){
								_shelves.topShelfState--;
								_shelves.topShelfAutoScroll = true;
							}
						}
					}
					// For the bottom shelf, the left arrow raises the state while it is below 2,
					// and the right arrow never takes it below 1.
					if(_shelves.bottomShelfState<2 && GUI.Button (new Rect(Screen.height / 60,Screen.height - Screen.width/50 -2f/3f*_deviceKoeff*2 * Screen.height / 13 - 2f/3f*Screen.height / 13, _deviceKoeff*Screen.height / 13, _deviceKoeff*2 * Screen.height / 13), string.Empty, leftBtn)){
						GameObject.Find("MainCamera").SendMessage("ClickSound");
						if(_guiAlfa>=1 && _shelves.bottomShelfState<2){
							_shelves.bottomShelfState++;
							_shelves.bottomShelfAutoScroll = true;
						}
					}
					if(_shelves.bottomShelfState>1 && GUI.Button (new Rect(Screen.width - Screen.height / 60 - _deviceKoeff*Screen.height / 13,Screen.height - Screen.width/50 -2f/3f*_deviceKoeff*2 * Screen.height / 13 - 2f/3f*Screen.height / 13, _deviceKoeff
						* Screen.height / 13, _deviceKoeff*2 * Screen.height / 13), string.Empty, rightBtn)){
						GameObject.Find("MainCamera").SendMessage("ClickSound");
						if(_guiAlfa>=1 && _shelves.bottomShelfState>1){
							_shelves.bottomShelfState--;
							_shelves.bottomShelfAutoScroll = true;
						}
					}

					_invisibleSt.alignment = TextAnchor.MiddleLeft;
					_invisibleSt.fontSize = Screen.height / 10;
					GUI.Label (new Rect (Screen.height / 7, Screen.height / 15, Screen.height / 10, Screen.height / 20),
						string.Empty+ UniversalPlayerPrefs.GetInt ("POINTS"), _invisibleSt);

					_invisibleSt.alignment = TextAnchor.MiddleRight;
					GUI.Label (new Rect (Screen.width - Screen.height * 0.38f, Screen.height * 0.07f, Screen.height / 10, Screen.height / 20),
						string.Empty + UniversalPlayerPrefs.GetInt ("LEVEL"), _invisibleSt);

					_invisibleSt.alignment = TextAnchor.MiddleLeft;
					_invisibleSt.fontSize = Screen.height / 15;
					GUI.Label (new Rect (Screen.width - Screen.height * 0.19f, Screen.height * 0.08f,  Screen.height / 10,  Screen.height / 20),
						_levelString, _invisibleSt);

					_invisibleSt.fontSize = Screen.height / 20;
					_invisibleSt.alignment = TextAnchor.MiddleCenter;
					GUI.Label (new Rect (Screen.height / 80, Screen.height / 80, Screen.height / 8, Screen.height / 8),
						_pointsTexture, _invisibleSt);
					
					GUI.Label (new Rect (Screen.width - Screen.height * 0.29f, Screen.height * 0.01f, Screen.height / 8, Screen.height / 8),
						_kubok, _invisibleSt);
				}
				// Jar details: three icons in a column right of centre, with the cached values and
				// captions beside them. Rows are h/4 apart using integer division, so on a
				// 1080-pixel-tall screen the icons sit at y 27, 297 and 567.
				if (_prevmode == 4) {

					_invisibleSt.alignment = TextAnchor.MiddleLeft;
					_invisibleSt.fontSize = Screen.height / 10;
					GUI.Label (new Rect (Screen.height / 7, Screen.height / 15, Screen.height / 10, Screen.height / 20),
						string.Empty+ UniversalPlayerPrefs.GetInt ("POINTS"), _invisibleSt);

					_invisibleSt.fontSize = Screen.height / 20;
					_invisibleSt.alignment = TextAnchor.MiddleCenter;
					GUI.Label (new Rect (Screen.height / 80, Screen.height / 80, Screen.height / 8, Screen.height / 8),
						_pointsTexture, _invisibleSt);

					_invisibleSt.fontSize = Screen.height / 10;

					GUI.Label (new Rect (Screen.width / 2 + Screen.height / 3.6f - Screen.height /13, Screen.height / 40, Screen.height / 4.5f, Screen.height / 4.5f),
						_pointsTexture, _invisibleSt);
					GUI.Label (new Rect (Screen.width / 2 + Screen.height / 3.6f - Screen.height /13, Screen.height / 40 +Screen.height / 4, Screen.height / 4.5f, Screen.height / 4.5f),
						_ChangeWayTexture, _invisibleSt);
					GUI.Label (new Rect (Screen.width / 2 + Screen.height / 3.6f -Screen.height /13, Screen.height / 40 +Screen.height / 4*2, Screen.height / 4.5f, Screen.height / 4.5f),
						_speedTexture, _invisibleSt);
					_invisibleSt.alignment = TextAnchor.MiddleLeft;
					// Values run in the order vertkost, points, speed on rows 1, 0 and 2, matching
					// the icons. Their captions follow h/13 lower in a smaller font.
					GUI.Label (new Rect (Screen.width / 2 + Screen.height / 2- Screen.height /13, Screen.height / 140 +Screen.height / 4, Screen.height / 5.8f, Screen.height / 5.8f),
						_vertkostString, _invisibleSt);
					GUI.Label (new Rect (Screen.width / 2 + Screen.height / 2- Screen.height /13, Screen.height / 140, Screen.height / 5.8f, Screen.height / 5.8f),
						_pointsString, _invisibleSt);
					GUI.Label (new Rect (Screen.width / 2 + Screen.height / 2- Screen.height /13, Screen.height / 140 +Screen.height / 4*2, Screen.height / 5.8f, Screen.height / 5.8f),
						_speedString, _invisibleSt);

					_invisibleSt.fontSize = Screen.height / 17;
					GUI.Label (new Rect (Screen.width / 2 + Screen.height / 2- Screen.height /13, Screen.height / 140 +Screen.height / 4 + Screen.height/13, Screen.height / 5.8f, Screen.height / 5.8f),
						_muhaSTRVertkost, _invisibleSt);
					GUI.Label (new Rect (Screen.width / 2 + Screen.height / 2- Screen.height /13, Screen.height / 140 + Screen.height/13, Screen.height / 5.8f, Screen.height / 5.8f),
						_muhaSTRPoints, _invisibleSt);
					GUI.Label (new Rect (Screen.width / 2 + Screen.height / 2- Screen.height /13, Screen.height / 140 +Screen.height / 4*2 + Screen.height/13, Screen.height / 5.8f, Screen.height / 5.8f),
						_muhaSTRSkorost, _invisibleSt);

					_invisibleSt.alignment = TextAnchor.MiddleCenter;
					// Outside master mode, a click anywhere on the screen leaves the jar view by
					// messaging the Shelves object.
					if(!root._mastermode && GUI.Button (new Rect (0, 0,Screen.width,Screen.height), string.Empty, _invisibleSt)) {
						GameObject.Find("Shelves").SendMessage("ZoomingFromJar");
					}
					// In master mode, three invisible buttons cover everything except a
					// bottom-centre block h/2 wide, where the two arrows sit. At 1080 pixels high,
					// h/12 = 90, h/6 = 180 and h/7 = 154. The zoom-out areas stop at w/2 - 270 and
					// start at w/2 + 270, the left arrow spans w/2 - 244 to w/2 - 90, the right
					// arrow spans w/2 + 90 to w/2 + 244, and the strip is w/40 + 308 tall.
					if(root._mastermode) {

						if(GUI.Button (new Rect (0, 0,Screen.width,Screen.height - Screen.width / 40 - Screen.height * 2 / 7), string.Empty, _invisibleSt)) {
							GameObject.Find("Shelves").SendMessage("ZoomingFromJar");
						}
						if(GUI.Button (new Rect (0, Screen.height - Screen.width / 40 - Screen.height * 2 / 7,Screen.width / 2 - Screen.height / 12 - Screen.height/6, Screen.width / 40 + Screen.height * 2 / 7), string.Empty, _invisibleSt)) {
							GameObject.Find("Shelves").SendMessage("ZoomingFromJar");
						}
						if(GUI.Button (new Rect (Screen.width/2 + Screen.height / 12 + Screen.height/6, Screen.height - Screen.width / 40 - Screen.height * 2 / 7,Screen.width - (Screen.width/2 + Screen.height / 12 + Screen.height/6), Screen.width / 40 + Screen.height * 2 / 7), string.Empty, _invisibleSt)) {
							GameObject.Find("Shelves").SendMessage("ZoomingFromJar");
						}

						if(GUI.Button (new Rect (Screen.width / 2 - Screen.height / 12 - Screen.height/7, Screen.height - Screen.width / 40 - Screen.height * 2 / 7, Screen.height / 7, Screen.height * 2 / 7), string.Empty, leftBtn)) {
							GameObject.Find("MainCamera").SendMessage("ClickSound");
							if (_guiAlfa >= 1) {
								// The slot list is updated before _numbers.Decrease, so
								// UpdateSelectionMemoryDec reads _currNum as it was before the
								// click.
								UpdateSelectionMemoryDec ();
                                _numbers.Decrease ();
							}
						}
						if (GUI.Button (new Rect (Screen.width / 2 + Screen.height / 12, Screen.height - Screen.width / 40 - Screen.height * 2 / 7, Screen.height / 7, Screen.height * 2 / 7), string.Empty, rightBtn)) {
							GameObject.Find("MainCamera").SendMessage("ClickSound");
							if (_guiAlfa >= 1) {
								// The slots are updated before Increase. UpdateSelectionMemory
								// compares other jars with this one by id and may call Decrease on
								// one of them.
								UpdateSelectionMemory ();
								_numbers.Increase ();
							}
						}

						// A panel whose height is 1024/493 times its width, then the ten chosen
						// flies in two columns of five, rows stepping h/8 + h/50. Each icon is
						// _flyTextures at its Sel value minus 1, so every Sel value must lie
						// between 1 and the array length.
						GUI.Label(new Rect(Screen.width / 2 - Screen.height / 1.6f,Screen.height / 6,Screen.height / 2.8f,Screen.height / 2.8f * 1024f/493f),
							_ChosenFlyBackTexture, _invisibleSt);
						GUI.Label(new Rect(Screen.width / 2 - Screen.height / 1.65f,Screen.height / 5.3f,Screen.height / 8,Screen.height/8),
							_flyTextures[UniversalPlayerPrefs.GetInt("Sel1")-1], _invisibleSt);
						GUI.Label(new Rect(Screen.width / 2 - Screen.height / 2.3f,Screen.height / 5.3f,Screen.height / 8,Screen.height/8),
							_flyTextures[UniversalPlayerPrefs.GetInt("Sel2")-1], _invisibleSt);
						GUI.Label(new Rect(Screen.width / 2 - Screen.height / 1.65f,Screen.height / 5.3f + (Screen.height / 8 + Screen.height / 50),Screen.height / 8,Screen.height/8),
							_flyTextures[UniversalPlayerPrefs.GetInt("Sel3")-1], _invisibleSt);
						GUI.Label(new Rect(Screen.width / 2 - Screen.height / 2.3f, Screen.height / 5.3f + (Screen.height / 8 + Screen.height / 50), Screen.height / 8, Screen.height / 8),
							_flyTextures[UniversalPlayerPrefs.GetInt("Sel4")-1], _invisibleSt);
						GUI.Label(new Rect(Screen.width / 2 - Screen.height / 1.65f, Screen.height / 5.3f + (Screen.height / 8 + Screen.height / 50)*2, Screen.height / 8, Screen.height / 8),
							_flyTextures[UniversalPlayerPrefs.GetInt("Sel5")-1], _invisibleSt);
						GUI.Label(new Rect(Screen.width / 2 - Screen.height / 2.3f, Screen.height / 5.3f + (Screen.height / 8 + Screen.height / 50)*2, Screen.height / 8, Screen.height / 8),
							_flyTextures[UniversalPlayerPrefs.GetInt("Sel6")-1], _invisibleSt);
						GUI.Label(new Rect(Screen.width / 2 - Screen.height / 1.65f, Screen.height / 5.3f + (Screen.height / 8 + Screen.height / 50)*3, Screen.height / 8, Screen.height / 8),
							_flyTextures[UniversalPlayerPrefs.GetInt("Sel7")-1], _invisibleSt);
						GUI.Label(new Rect(Screen.width / 2 - Screen.height / 2.3f, Screen.height / 5.3f + (Screen.height / 8 + Screen.height / 50)*3, Screen.height / 8, Screen.height / 8),
							_flyTextures[UniversalPlayerPrefs.GetInt("Sel8")-1], _invisibleSt);
						GUI.Label(new Rect(Screen.width / 2 - Screen.height / 1.65f, Screen.height / 5.3f + (Screen.height / 8 + Screen.height / 50)*4, Screen.height / 8, Screen.height / 8),
							_flyTextures[UniversalPlayerPrefs.GetInt("Sel9")-1], _invisibleSt);
						GUI.Label(new Rect(Screen.width / 2 - Screen.height / 2.3f, Screen.height / 5.3f + (Screen.height / 8 + Screen.height / 50)*4, Screen.height / 8, Screen.height / 8),
							_flyTextures[UniversalPlayerPrefs.GetInt("Sel10")-1], _invisibleSt);
					}
				} 
				// A centred up arrow only. Its y adds a term that is zero at 4:3 and grows as the
				// screen gets wider relative to its height.
				if (_prevmode == 5) {
					if (GUI.Button (new Rect (Screen.width / 2 - _deviceKoeff*2 * Screen.height / 26, Screen.height * 4 * 0.59f / 3	+ Screen.height * (0.75f - 1f * Screen.height / Screen.width) * 0.39f, _deviceKoeff*2 * Screen.height / 13, _deviceKoeff * Screen.height / 13), string.Empty, upBtn)) {

					}
				}
			}
		// Level-up banner: trophy and level number, faded by _alphaLuGUI and rising as
		// _levelAttitude grows. The trophy's top starts at 0.26 of screen height (0.06 + 0.2).
		if (_showLuGUI) {
			GUI.backgroundColor = new Color (1f, 1f, 1f, _alphaLuGUI);
			GUI.contentColor = new Color (1f, 1f, 1f, _alphaLuGUI);
			_invisibleSt.fontSize = Screen.height / 3;
			_invisibleSt.alignment = TextAnchor.MiddleCenter;
			GUI.Label (new Rect (Screen.width / 2 - Screen.height / 2.74f, Screen.height * 0.06f - Screen.height * _levelAttitude, Screen.height / 1.37f, Screen.height / 1.37f),
				_kubok, _invisibleSt);
			GUI.Label (new Rect (Screen.width / 2 - Screen.height / 2.74f, Screen.height * -0.09f - Screen.height * _levelAttitude, Screen.height / 1.37f, Screen.height / 1.37f),
				string.Empty + UniversalPlayerPrefs.GetInt ("LEVEL"), _invisibleSt);
		}

		// Both dialogs share _AskguiAlfa, and root's flags choose which one draws. Update clears
		// those flags only after the alpha is back to 0, so the content stays visible while
		// fading.
		if (_AskguiAlfa > 0) {
			if (root._spendingAsk) {
				GUI.backgroundColor = new Color (GUI.backgroundColor.r, GUI.backgroundColor.g, GUI.backgroundColor.b, _AskguiAlfa);
				GUI.contentColor = new Color (GUI.backgroundColor.r, GUI.backgroundColor.g, GUI.backgroundColor.b, _AskguiAlfa);
				_invisibleSt.fontSize = Screen.height / 10;
				_invisibleSt.alignment = TextAnchor.MiddleCenter;
				GUI.Label (new Rect (Screen.width / 2 - Screen.height * 2 / 3f, 0, Screen.height * 4 / 3f, Screen.height / 1.28f), _askBack, _invisibleSt);
				GUI.Label (new Rect (Screen.width / 2 - Screen.height / 8, Screen.height / 13.5f, Screen.height / 3.5f, Screen.height / 30), _roomAskHead, _invisibleSt);
				// The question is built as roomAskQuest, then root._trade, then roomAskQuestEnd.
				GUI.Label (new Rect (Screen.width / 2 - Screen.height / 8, Screen.height / 5.3f, Screen.height / 3.5f, Screen.height), _roomAskQuest + root._trade + _roomAskQuestEnd, _invisibleSt);

				// Room picture, kept at 1024:577 by deriving its height from its width.
				GUI.Label (new Rect(Screen.width / 2 - Screen.height / 2.5f,Screen.height / 7,Screen.height / 1.2f,Screen.height /1.2f * 577f/1024f),
					_roomTexture, _invisibleSt);
				// Back closes the dialog and restores control and mode 1, but only when the dialog
				// is fully visible; the sound plays on any click.
				if (GUI.Button (new Rect (Screen.width / 2 - Screen.height / 2.3f - Screen.height / 4.5f, Screen.height / 1.3f, Screen.height / 4.5f, Screen.height / 4.5f), string.Empty, _backST)) {
					if(_AskguiAlfa >= 1){
						_shouldFadeOut = true;
						root._control = true;
						_mode = 1;
					}
					GameObject.Find("MainCamera").SendMessage("ClickSound");
				}
				// The purchase runs only when the dialog is fully visible. It subtracts
				// root._trade from POINTS, opens the room through root, adds to the spend and room
				// statistics and saves. It then messages Statistic for room 13 and passes the
				// opened room number to every winprice object.
				if (GUI.Button (new Rect (Screen.width / 2 + Screen.height / 2.3f, Screen.height / 1.3f, Screen.height / 4.5f, Screen.height / 4.5f), string.Empty, _unlockST)) {
					GameObject.Find("MainCamera").SendMessage("ClickSound");
					if (_AskguiAlfa >= 1) {
						_shouldFadeOut = true;
						UniversalPlayerPrefs.SetInt ("POINTS", UniversalPlayerPrefs.GetInt ("POINTS") - root._trade);
						if (UniversalPlayerPrefs.GetInt ("AlkMessWin") == 0) {
							UniversalPlayerPrefs.SetInt ("AlkMessWin", 1);
						}
						root.openCurrWindow ();
						UniversalPlayerPrefs.SetInt ("TotalPointsSpentStat", UniversalPlayerPrefs.GetInt ("TotalPointsSpentStat") + root._trade);
						UniversalPlayerPrefs.SetInt ("TotalRoomsOpened", UniversalPlayerPrefs.GetInt ("TotalRoomsOpened") + 1);
						UniversalPlayerPrefs.Save ();
						if (root.newScene == 13) {
							GameObject.Find ("Statistic").SendMessage ("OtkrilGorod");
						}
						GameObject[] _allprices = GameObject.FindGameObjectsWithTag ("winprice");
						foreach (GameObject _p in _allprices) {
							_p.SendMessage ("Disappear", root.newScene);
						}
						root._control = true;
						_mode = 1;

					}
				}
			}
			if (root._notEnoughtMoney) {
				GUI.backgroundColor = new Color (GUI.backgroundColor.r, GUI.backgroundColor.g, GUI.backgroundColor.b, _AskguiAlfa);
				GUI.contentColor = new Color (GUI.backgroundColor.r, GUI.backgroundColor.g, GUI.backgroundColor.b, _AskguiAlfa);
				_invisibleSt.fontSize = Screen.height / 10;
				_invisibleSt.alignment = TextAnchor.MiddleCenter;
				GUI.Label (new Rect (Screen.width / 2 - Screen.height * 2 / 3f, 0, Screen.height * 4 / 3f, Screen.height / 1.28f), _askBack, _invisibleSt);
				GUI.Label (new Rect (Screen.width / 2 - Screen.height / 8, Screen.height / 13.5f, Screen.height / 3.5f, Screen.height / 30), _roomAskHead, _invisibleSt);
				// Same layout as the unlock dialog, with the podkopi text in place of the price
				// question.
				GUI.Label (new Rect (Screen.width / 2 - Screen.height / 8, Screen.height / 5.3f, Screen.height / 3.5f, Screen.height), _podkopi, _invisibleSt);

					GUI.Label (new Rect(Screen.width / 2 - Screen.height / 2.5f,Screen.height / 7,Screen.height / 1.2f,Screen.height /1.2f * 577f/1024f),
						_roomTexture, _invisibleSt);
					if (GUI.Button(new Rect (Screen.width / 2 - Screen.height / 2.3f - Screen.height / 4.5f, Screen.height / 1.3f, Screen.height / 4.5f, Screen.height / 4.5f), string.Empty, _backST)) {
						if (_AskguiAlfa >= 1) {
							_shouldFadeOut = true;
							root._control = true;
							_mode = 1;
						}
						GameObject.Find ("MainCamera").SendMessage ("ClickSound");
					}
					// More points messages the InnApp object with 2 and starts the fade-out.
					// Unlike Back, it leaves _mode and root._control as they are.
					if (GUI.Button (new Rect (Screen.width / 2 + Screen.height / 2.3f, Screen.height / 1.3f, Screen.height / 4.5f, Screen.height / 4.5f), string.Empty, _morePointsST)) {
						GameObject.Find ("MainCamera").SendMessage ("ClickSound");
						if (_AskguiAlfa >= 1) {
							GameObject.Find("InnApp").SendMessage("ClickOn",2);
							_shouldFadeOut = true;
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Mode 2: the mode controls fade out and stay hidden, since Update never fades in while _mode
	/// is 2.
	/// </summary>
	public void AlkanyaGovorit(){
		_mode = 2;
	}

	/// <summary>
	/// Returns to mode 1 after 0.5 s of scaled time, so the controls fade back in. It has this
	/// effect only when started as a coroutine.
	/// </summary>
	public IEnumerator AlkanyaVsyoSkazal(){
		yield return new WaitForSeconds (0.5f);
		_mode = 1;

	}

	/// <summary>
	/// Stores the jar shown in mode 4 and caches its three values as strings.
	/// </summary>
	private void SetNumbers(FlyNumbers _jar){
		_numbers = _jar;
		_vertkostString = _numbers._vertost + string.Empty;
		_speedString = _numbers._speed + string.Empty;
		_pointsString = _numbers._points  + string.Empty;
	}

	/// <summary>
	/// Loads the dialog texts and picture for room _sceneNumber, using the same XML parse as
	/// LoadGuiText with roomAskHead for that number. Numbers outside 2 to 13 keep the previous
	/// picture.
	/// </summary>
	public void SetRoomTexture(int _sceneNumber){
		TextAsset _commonText = Resources.Load ("Text/" + Application.systemLanguage.ToString() + "Text") as TextAsset;
		reader = new System.Xml.XmlTextReader(new System.IO.StringReader(_commonText.text));
		reader.XmlResolver = null;
		while(reader.Read()){
			if (reader.Name == "text") {
				_roomAskHead = reader.GetAttribute ("roomAskHead" + _sceneNumber);
				_roomAskQuest = reader.GetAttribute ("roomAskQuest");
				_roomAskQuestEnd = reader.GetAttribute ("roomAskQuestEnd");
				_podkopi = reader.GetAttribute ("podkopi");
			}
		}

		switch(_sceneNumber){
		case 2:
			_roomTexture = Resources.Load ("Screen/vannaya") as Texture2D;
			break;
		case 3:
			_roomTexture = Resources.Load ("Screen/gostinaya") as Texture2D;
			break;
		case 4:
			_roomTexture = Resources.Load ("Screen/koridor") as Texture2D;
			break;
		case 5:
			_roomTexture = Resources.Load ("Screen/magazin") as Texture2D;
 			break;
		case 6:
			_roomTexture = Resources.Load ("Screen/masterskaya") as Texture2D;
			break;
		case 7:
			_roomTexture = Resources.Load ("Screen/galereya") as Texture2D;
			break;
		case 8:
			_roomTexture = Resources.Load ("Screen/muzay") as Texture2D;
			break;
		case 9:
			_roomTexture = Resources.Load ("Screen/zabegalovka") as Texture2D;
			break;
		case 10:
			_roomTexture = Resources.Load ("Screen/sortir") as Texture2D;
			break;
		case 11:
			_roomTexture = Resources.Load ("Screen/zavod") as Texture2D;
			break;
		case 12:
			_roomTexture = Resources.Load ("Screen/kabinet") as Texture2D;
			break;
		case 13:
			_roomTexture = Resources.Load ("Screen/laboratoriya") as Texture2D;
			break;
		}
	}

	/// <summary>
	/// Adds the selected jar's fly to the ten slots. With ten or more flies, it searches from slot
	/// 10 down for a slot whose jar has a count above 0 and a different id. It calls Decrease on
	/// that jar, shifts slots 1 up to that slot down by one, and writes the new id into Sel1.
	/// Otherwise it writes the id into the highest-numbered slot holding 19 and raises TotalFlies.
	/// </summary>
	private void UpdateSelectionMemory(){
		int _freedSlot = 10;
		if (UniversalPlayerPrefs.GetInt ("TotalFlies") >= 10) {
			// Suppose slot 10 holds another jar with count 2. _freedSlot becomes 10, Sel10 takes
			// Sel9's value and so on down to Sel2 taking Sel1, and Sel1 gets this jar's id.
			for (int i = 10; i > 0; i--) {
				// If no such slot is found, _freedSlot stays 10 and Sel10 is overwritten.
				if (_nums[UniversalPlayerPrefs.GetInt ("Sel" + i)-1]._currNum > 0 && _nums[UniversalPlayerPrefs.GetInt ("Sel" + i)-1]._id != _numbers._id) {
					_nums[UniversalPlayerPrefs.GetInt ("Sel" + i)-1].Decrease ();
					_freedSlot = i;
					break;
				}
			}
			for (int i = _freedSlot; i > 1; i--) {
				UniversalPlayerPrefs.SetInt ("Sel" + i, UniversalPlayerPrefs.GetInt ("Sel" + (i - 1)));
			}
			UniversalPlayerPrefs.SetInt ("Sel1", _numbers._id);
			UniversalPlayerPrefs.Save ();
		} else {
			// 19 is the value UpdateSelectionMemoryDec writes into a freed slot. If no slot holds
			// it, nothing is stored and TotalFlies is unchanged.
			for (int i = 10; i>0;i--){
				if(UniversalPlayerPrefs.GetInt ("Sel"+i)==19){
					UniversalPlayerPrefs.SetInt ("Sel" + i,_numbers._id);
					UniversalPlayerPrefs.SetInt ("TotalFlies", UniversalPlayerPrefs.GetInt ("TotalFlies") + 1);
					UniversalPlayerPrefs.Save ();
					break;
				}
			}
		}
		Debug.Log("TF" + UniversalPlayerPrefs.GetInt ("TotalFlies"));
	}

	/// <summary>
	/// Called when a fly is removed. It finds the highest slot holding this jar's id, moves the
	/// slots above it down by one, and puts an empty marker in Sel1. If the id is not found, _freedSlot
	/// stays 10 and Sel10 is the slot removed.
	/// </summary>
	private void UpdateSelectionMemoryDec(){
		int _freedSlot = 10;
		// Take Sel1 to Sel3 = 5, 3, 7 and this jar's id 7. The slot found is 3, so Sel3 becomes 3,
		// Sel2 becomes 5, Sel1 becomes 19, and TotalFlies drops by 1. Nothing changes when the
		// jar's count is already 0.
		if (_numbers._currNum > 0) {
			for (int i = 10; i > 0; i--) {
				if (UniversalPlayerPrefs.GetInt ("Sel" + i) == _numbers._id) {
					_freedSlot = i;
					break;
				}
			}
			for (int i = _freedSlot; i > 1; i--) {
				UniversalPlayerPrefs.SetInt ("Sel" + i, UniversalPlayerPrefs.GetInt ("Sel" + (i - 1)));
			}
			UniversalPlayerPrefs.SetInt ("Sel1", 19);
			UniversalPlayerPrefs.SetInt ("TotalFlies", UniversalPlayerPrefs.GetInt ("TotalFlies") - 1);
			UniversalPlayerPrefs.Save ();
			Debug.Log("TF" + UniversalPlayerPrefs.GetInt ("TotalFlies"));
		}
	}


	/// <summary>
	/// Raises per-level fly requirements by _plus and records the old values in PrevFFl. Below
	/// level 18, only levels that already need flies are raised, plus level LEVEL+1 (index i equal
	/// to LEVEL), so at LEVEL 4 FliesForLevel5 rises even from 0. From level 18 on, all 18 levels
	/// are raised.
	/// </summary>
	private void SetLevelRequirements(int _plus){
		if (UniversalPlayerPrefs.GetInt ("LEVEL") < 18) {
			for (int i = 0; i < 18; i++) {
				if (UniversalPlayerPrefs.GetInt ("FliesForLevel" + (i + 1)) > 0 || i == UniversalPlayerPrefs.GetInt ("LEVEL")) {
					UniversalPlayerPrefs.SetInt ("PrevFFl" + (i + 1), UniversalPlayerPrefs.GetInt ("FliesForLevel" + (i + 1)));
					UniversalPlayerPrefs.SetInt ("FliesForLevel" + (i + 1), UniversalPlayerPrefs.GetInt ("FliesForLevel" + (i + 1)) + _plus);
				}
			}
		} else {
			for (int i = 0; i < 18; i++) {
				UniversalPlayerPrefs.SetInt ("PrevFFl" + (i + 1), UniversalPlayerPrefs.GetInt ("FliesForLevel" + (i + 1)));
				UniversalPlayerPrefs.SetInt ("FliesForLevel" + (i + 1), UniversalPlayerPrefs.GetInt ("FliesForLevel" + (i + 1)) + _plus);
			}
		}

		// Each level's difference d = FliesForLevel - PrevFFl sets three keys. 100N becomes
		// floor(d/100) minus its old value. 10N becomes floor(d/10) minus its old value minus
		// 10·floor(d/100). 1N is lowered by floor(d/100). Levels not raised in this call keep the
		// difference from their last raise. With d = 3 and all three keys at 0, they stay 0.
		for (int i = 0; i < 18; i++) {
			UniversalPlayerPrefs.SetInt ("100" + (i + 1), (Mathf.FloorToInt (((UniversalPlayerPrefs.GetInt ("FliesForLevel" + (i + 1)) - UniversalPlayerPrefs.GetInt ("PrevFFl" + (i + 1))) / 100f)) - UniversalPlayerPrefs.GetInt ("100" + (i + 1))));
			UniversalPlayerPrefs.SetInt ("10" + (i + 1), (Mathf.FloorToInt (((UniversalPlayerPrefs.GetInt ("FliesForLevel" + (i + 1)) - UniversalPlayerPrefs.GetInt ("PrevFFl" + (i + 1))) / 10f)) - (UniversalPlayerPrefs.GetInt ("10" + (i + 1)) + Mathf.FloorToInt (((UniversalPlayerPrefs.GetInt ("FliesForLevel" + (i + 1)) - UniversalPlayerPrefs.GetInt ("PrevFFl" + (i + 1))) / 100f)) * 10)));
			UniversalPlayerPrefs.SetInt ("1" + (i + 1), (UniversalPlayerPrefs.GetInt ("1" + (i + 1)) - Mathf.FloorToInt (((UniversalPlayerPrefs.GetInt ("FliesForLevel" + (i + 1)) - UniversalPlayerPrefs.GetInt ("PrevFFl" + (i + 1))) / 100f))));
		}
		UniversalPlayerPrefs.Save ();
	}

	/// <summary>
	/// Fades the banner in at 1 alpha per second until it reaches 1.5, moving it up 0.1 screen
	/// heights per second, then hands over to LevelUpGUI2.
	/// </summary>
	public IEnumerator LevelUpGUI(){
		_showLuGUI = true;
		// Only the position is reset. _alphaLuGUI continues from where the last fade-out left it,
		// which after LevelUpGUI2 is at or just below 0.
		_levelAttitude = -0.2f;
		while (_alphaLuGUI < 1.5) {
			_alphaLuGUI += 1.0f * Time.deltaTime;
			_levelAttitude += 0.1f * Time.deltaTime;
			yield return null;
		}
		StartCoroutine ("LevelUpGUI2");
	}

	/// <summary>
	/// Fades back to 0 at the same rate while still rising, then hides the banner. Across both
	/// phases (about 3 s) _levelAttitude climbs by roughly 0.3, from -0.2 to about 0.1.
	/// </summary>
	private IEnumerator LevelUpGUI2(){
		while (_alphaLuGUI > 0) {
			_alphaLuGUI -= 1.0f * Time.deltaTime;
			_levelAttitude += 0.1f * Time.deltaTime;
			yield return null;
		}
		_showLuGUI = false;
	}


	/// <summary>
	/// Raises LEVEL by one, starts the banner, reports to Statistic and records the game mode
	/// prepared for the new level. It then raises fly requirements by a step that grows with level
	/// and asks the shelf and task objects to refresh.
	/// </summary>
	public void LevelUp(){

		UniversalPlayerPrefs.SetInt ("LEVEL_UP_Reward", 1);
		UniversalPlayerPrefs.SetInt ("LEVEL", UniversalPlayerPrefs.GetInt ("LEVEL") + 1);
		StartCoroutine ("LevelUpGUI");
		GameObject.Find("Statistic").SendMessage("LevelUPStat");
		// Level 17 also tells the leaderboardInfinite object to run LockerDisAppear; levels 18 to
		// 26 map to 2002 to 2010.
		switch (UniversalPlayerPrefs.GetInt ("LEVEL")) {
			case 3:
				UniversalPlayerPrefs.SetInt ("GameModeUnlockedPrep", 1);
				break;
			case 9:
				UniversalPlayerPrefs.SetInt ("GameModeUnlockedPrep", 2);
				break;
			case 1:
				UniversalPlayerPrefs.SetInt ("GameModeUnlockedPrep", 3);
				break;
			case 17:
				UniversalPlayerPrefs.SetInt ("GameModeUnlockedPrep", 4);
				GameObject.Find("leaderboardInfinite").SendMessage("LockerDisAppear");
				break;
			case 18:
				UniversalPlayerPrefs.SetInt ("GameModeUnlockedPrep", 2002);
				break;
			case 19:		 
				UniversalPlayerPrefs.SetInt ("GameModeUnlockedPrep", 2003);
				break;
			case 20:
				UniversalPlayerPrefs.SetInt ("GameModeUnlockedPrep", 2004);
				break;
			case 21:
				UniversalPlayerPrefs.SetInt ("GameModeUnlockedPrep", 2005);
				break;
			case 22:
				UniversalPlayerPrefs.SetInt ("GameModeUnlockedPrep", 2006);
				break;
			case 23:
				UniversalPlayerPrefs.SetInt ("GameModeUnlockedPrep", 2007);
				break;
			case 24:
				UniversalPlayerPrefs.SetInt ("GameModeUnlockedPrep", 2008);
				break;
			case 25:
				UniversalPlayerPrefs.SetInt ("GameModeUnlockedPrep", 2009);
				break;
			case 26:
				UniversalPlayerPrefs.SetInt ("GameModeUnlockedPrep", 2010);
				break;

		}
		UniversalPlayerPrefs.Save ();
			// The requirement step depends on the new level: +3 for 1–5, +5 for 6–8, +7 for 9–13,
			// +10 for 14–17, +15 for 18–23 and +20 from 24 on. Level 18 also sets MasterMode and
			// reports Master true; levels 21 and 24 report Master false.
			switch (UniversalPlayerPrefs.GetInt ("LEVEL")) {
			case 1:
				SetLevelRequirements (3);
				break;
			case 2:
				SetLevelRequirements (3);
				break;
			case 3:
				SetLevelRequirements (3);
				break;
			case 4:
				SetLevelRequirements (3);
				break;
			case 5:
				SetLevelRequirements (3);
				break;
			case 6:
				SetLevelRequirements (5);
				break;
			case 7:
				SetLevelRequirements (5);
				break;
			case 8:
				SetLevelRequirements (5);
				break;
			case 9:
				SetLevelRequirements (7);
				break;
			case 10:
				SetLevelRequirements (7);
				break;
			case 11:
				SetLevelRequirements (7);
				break;
			case 12:
				SetLevelRequirements (7);
				break;
			case 13:
				SetLevelRequirements (7);
				break;
			case 14:
				SetLevelRequirements (10);
				break;
			case 15:
				SetLevelRequirements (10);
				break;
			case 16:
				SetLevelRequirements (10);
				break;
			case 17:
				SetLevelRequirements (10);
				break;
			case 18:
				SetLevelRequirements (15);
				GameObject.Find("Statistic").SendMessage("Master",true);
				UniversalPlayerPrefs.SetInt ("MasterMode", 1);
				UniversalPlayerPrefs.Save ();
				break;
			case 19:
				SetLevelRequirements (15);
				break;
			case 20:
				SetLevelRequirements (15);
				break;
			case 21:
				SetLevelRequirements (15);
				GameObject.Find("Statistic").SendMessage("Master",false);
				break;
			case 22:
				SetLevelRequirements (15);
				break;
			case 23:
				SetLevelRequirements (15);
				break;
			case 24:
				SetLevelRequirements (20);
				GameObject.Find("Statistic").SendMessage("Master",false);
				break;
			case 25:
				SetLevelRequirements (20);
				break;
			case 26:
				SetLevelRequirements (20);
				break;
			case 27:
				SetLevelRequirements (20);
				break;
			default:
				SetLevelRequirements (20);
				break;

			}
			// Sent after SetLevelRequirements has saved the new requirement keys.
			GameObject.Find ("Vpolka").SendMessage ("AskToCount0");
			GameObject[] _allWinCollers = GameObject.FindGameObjectsWithTag ("wincoll");
			foreach (GameObject _g in _allWinCollers) {
				_g.SendMessage ("GenerateTask");
			}
	}

	/// <summary>
	/// Starts fading the mode controls out and keeps them hidden until FadeIn.
	/// </summary>
	public void FadeOut(){
		_shouldFadeOut2 = true;
	}

	public void FadeIn(){
		_shouldFadeOut2 = false;
	}

	/// <summary>
	/// With true, it resets TotalFlies and calls MasterStart on every jar. With false, it switches
	/// root into master mode, calls MasterAppearance on every jar, and copies FliesNujnoe0–9 into
	/// Sel1–Sel10, offset by one.
	/// </summary>
	public void ActivationFlyNubers(bool _start){
		if (_start) {
			UniversalPlayerPrefs.SetInt ("TotalFlies", 0);
			UniversalPlayerPrefs.Save ();
			foreach (FlyNumbers _f in _nums) {
				_f.MasterStart ();
			}
		} else {
			root._mastermode = true;
			foreach (FlyNumbers _f in _nums) {
				_f.MasterAppearance ();
			}
			for (int i = 0; i < 10; i++) {
				UniversalPlayerPrefs.SetInt ("Sel" + (i+1), UniversalPlayerPrefs.GetInt ("FliesNujnoe" + i));
			}
			UniversalPlayerPrefs.Save ();
		}
	}

	public bool _popUpIsOpened = false;
	/// <summary>
	/// Banner state driven by LevelUpGUI and LevelUpGUI2.
	/// </summary>
	private bool _showLuGUI = false;
	private float _alphaLuGUI = 0;
	public bool _askToQuit = false;
}
