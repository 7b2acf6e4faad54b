/*
 * Runs a Unity scene's overlay GUI for one round: a start panel before play, a HUD during it, a
 * results screen after it, a boss health bar and an Escape quit dialog. Awake and Start read
 * UniversalPlayerPrefs to choose the mode, the ten fly kinds and the star thresholds, then notify
 * named scene objects through SendMessage. Update fades _alfaGui toward _show, and OnGUI redraws
 * everything on each GUI pass from the shared fields, with _end selecting the start or result
 * layouts. After ShowResults packs this round's kills into _KilledFliesKinds, CountResults and
 * ShowStrars fade the slots in, total and save the points, then bring the buttons back.
 */
using UnityEngine;
using System.Collections;
using System.Xml;
using System.IO;
using UnityEngine.Advertisements;
using System.Collections.Generic;

/// <summary>
/// Expects _cam to be set in the inspector, Launch and InsideTaskGenerator components on the same
/// GameObject, and scene objects named Statistic, flyStarter, Kartinka, SoundCareer, SoundCareer2,
/// LOADER and Main Camera, each looked up by name at the moment it is used. Coroutines are started
/// by string name, so renaming one means updating every StartCoroutine string that names it, and a
/// mismatch only shows at run time.
/// </summary>
public class StartGUI : MonoBehaviour {
    /// <summary>
    /// _columnDivisor sets the horizontal step between result columns as Screen.height /
    /// _columnDivisor, and _gridShiftDivisor moves the whole grid by subtracting Screen.height /
    /// _gridShiftDivisor. At a height of 768 the defaults give a 219.4 pixel column step and,
    /// because the divisor is negative, a 10.9 pixel shift to the right; modes 4 and 5 switch to a
    /// 144.9 pixel step and a 102.4 pixel shift to the left.
    /// </summary>
    private float _columnDivisor = 3.5f, _gridShiftDivisor = -70.5f;
    /// <summary>
    /// Target visibility of the overlay; Update moves _alfaGui toward 1 while this is true and
    /// toward 0 while it is false, so setting it only starts a fade. It also steers GetAlfaEl:
    /// while false, every result element follows _alfaGui instead of its own slot alpha.
    /// </summary>
    private bool _show = true;
    public CameraScr _cam;
    /// <summary>
    /// The ten fly kinds for this round, stored as 1-based numbers from 1 to 18. The free-play
    /// start panel draws _flies[kind - 1] for each entry, so an entry of 0 has no valid picture.
    /// </summary>
    private int[] _FliesKinds = new int[10];
    /// <summary>
    /// Current overlay opacity. It is not clamped, so a fade can end slightly above 1 or slightly
    /// below 0; OnGUI draws the overlay only while it is above 0.
    /// </summary>
    private float _alfaGui = 0f;
    /// <summary>
    /// Gates the menu-layout start button and the result buttons. StartAvaliable sets it after
    /// Start; ShowResults clears it, and ResumeAvaliable or ResumeAvaliableDubler set it again once
    /// the result animation is over.
    /// </summary>
    private bool _showStBut = false;
    public Texture2D _GPStatBack;
    public Texture2D _pointsTexture;
    public Texture2D _star;
    private GUIStyle _style;
    /// <summary>
    /// Switches OnGUI from the start-panel layouts to the results layout and lets Update start
    /// CountResults. ShowResults sets it; nothing in this class clears it.
    /// </summary>
    public bool _end = false;
	public Texture2D[] _flies;
	/// <summary>
	/// Points per kill for each fly kind, indexed by kind - 1, so kind 4 reads _fliesCost[3].
	/// CountResults multiplies it by the kill count stored in the slot.
	/// </summary>
	public System.Int32[] _fliesCost;
    private bool _showStars = false;
    /// <summary>
    /// Result slots packed by ShowResults: x is the fly kind (0 marks an empty slot), y the kill
    /// count, z the slot's fade alpha raised by CountResults. Element 18 is not a fly slot: its x
    /// and y are the fade alphas of the stars and of the bonus text, so the array needs at least 19
    /// elements.
    /// </summary>
    public Vector3[] _KilledFliesKinds;
    private bool _countingStarted = false;
    /// <summary>
    /// Score shown on the results screen, built up slot by slot in CountResults, then raised by the
    /// star bonus in ShowStrars before it is added to the saved totals.
    /// </summary>
    public int _showenPoints = 0;
    /// <summary>
    /// Star bonus percentages, three per mode: mode m with s stars reads entry (m - 1) * 3 + s - 1,
    /// so mode 2 with 3 stars reads entry 5 and mode 5 with 3 stars reads entry 14.
    /// </summary>
    public int[] _plusPerc;
    /// <summary>
    /// Set by AskForLevelUp when every one of the 18 kinds has reached its FliesForLevel target;
    /// the results screen then shows a single level button instead of the back and continue pair.
    /// </summary>
    private bool _newLevel = false;
    /// <summary>
    /// One-shot guard so the ChangeGUIState message to Main Camera goes out on the first results
    /// pass only, not on every OnGUI call.
    /// </summary>
    private bool CameraScrGUIHidden = false;
    /// <summary>
    /// Set by DirectToMenu; it turns the results continue button into a return to MainMenu, which
    /// happens only on victory or game over.
    /// </summary>
    private bool _directToMenu = false;
    private bool _showQuitInterface = false;
    private int _modeNum = 0;
    private int _destPoints = 5000;
    /// <summary>
    /// Three star thresholds for mode 3, shown floored as percentages. Start loads them from prefs
    /// and, in master mode, adds the limits of each randomly drawn kind.
    /// </summary>
    private float _DestLim0 = 0;
    private float _DestLim1 = 0;
    private float _DestLim2 = 0;
    private string _slogan = "";
    private string _net = "";
    private string _da = "";
    private string _questionToQuit = "";
    /// <summary>
    /// Three star time thresholds for mode 2, loaded in Start and raised in master mode the same
    /// way as the destruction limits; the free-play panel shows these fields.
    /// </summary>
    private int _StTime0 = 0;
    private int _StTime1 = 0;
    private int _StTime2 = 0;
    
    private XmlTextReader reader;
    
    public GUIStyle _startST;//Launch
    public GUIStyle _backST;//mainMenu
    public GUIStyle _LevelST;//New Level
    public GUIStyle _ContST;//Cont Shoot
    public GUIStyle _butStyle;
    public GUIStyle _nextRoomST;
    public Texture2D _polosa;
    
    /// <summary>
    /// Opacity of the boss health bar, moved between 0 and 1 by ShowBossHealth and HideBossHealth;
    /// OnGUI draws the bar whenever it is above 0, whatever the overlay state.
    /// </summary>
    private float _bossAlfaGui = 0f;
    private int _bossHealth = 0;
    /// <summary>
    /// Health from the first SetBossHealth call whose value is not 0; the bar shows the current
    /// health as a fraction of it.
    /// </summary>
    private int _startBossHealth = 0;
    public Texture2D _bossHealthBack;
    public GUIStyle _bossHealthStyle;
    /// <summary>
    /// Displayed fill fraction of the boss bar, starting at 1 and lowered only by
    /// DecreasingBossHealth, toward _bossHealth / _startBossHealth.
    /// </summary>
    private float _bossShownHealth = 1f;
	/// <summary>
	/// One-shot guard so repeated clicks on a start button launch the round once; nothing in this
	/// class resets it.
	/// </summary>
	private bool _startCheck = false;
	/// <summary>
	/// Start overwrites this with the InsideTaskGenerator on the same GameObject, whatever was set
	/// in the inspector; master mode reads per-kind limits from its _numbers, indexed by kind - 1.
	/// </summary>
	public InsideTaskGenerator _ITG;

	void Awake () {
        // GUIStyle is a class, so this shares the camera script's style object rather than copying
        // it: every font size and alignment OnGUI sets on _style also changes what the camera
        // script draws with.
        _style = _cam._style;
        // Without the NotFirstStart flag the overlay starts hidden, so no start panel fades in. In
        // this class, StartLaunchAtTheBegining and the menu-layout start button are what set the
        // flag.
        if (UniversalPlayerPrefs.GetInt("NotFirstStart") != 1) {
            _show = false;
        } else {
            // Coming from the menu, except from window 13, skips the start panel: the Launch
            // component is enabled and the camera timer starts here in Awake, before Start has
            // chosen the mode and the fly kinds. Welcome is sent only while Badge1 is not yet 1.
            if (UniversalPlayerPrefs.GetInt("CameFromMenu") == 1 && UniversalPlayerPrefs.GetInt("PrevOpenedWindow") != 13) {
                _show = false;
				GameObject.Find("SoundCareer").audio.Play();
				Launch _launch = gameObject.GetComponent("Launch") as Launch;
				_show = false; 
				_launch.enabled = true;
				_cam._starttime = Mathf.Floor(Time.time);
				_cam._watchLaunched = true;
				if (UniversalPlayerPrefs.GetInt("Badge1") != 1) {
					GameObject.Find("Statistic").SendMessage("Welcome");
				}
				GameObject.Find("Statistic").SendMessage("WhatTimeIsIt");
            }
        }
        // Ads are initialized with test mode off unless the Advertising flag is 1; on unsupported
        // platforms only a console message is printed.
        if (UniversalPlayerPrefs.GetInt("Advertising") != 1) {
            if (Advertisement.isSupported) 
            { 
                Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID", false);        
            }
            else 
            { 
                print("Platform not supported"); 
            }
        }
    }
	
	void Start () {
        // Only a Russian system language selects the Russian button textures; every other language
        // falls back to the English folder. Each style gets a normal and a pressed (active)
        // background.
        if (Application.systemLanguage.ToString() == "Russian") {
            _backST.normal.background = Resources.Load("Russian/Outside") as Texture2D;
            _startST.normal.background = Resources.Load("Russian/start") as Texture2D;
            _LevelST.normal.background = Resources.Load("Russian/level") as Texture2D;
            _ContST.normal.background = Resources.Load("Russian/ContShoot") as Texture2D;
            _backST.active.background = Resources.Load("Russian/Outside_p") as Texture2D;
            _startST.active.background = Resources.Load("Russian/start_P") as Texture2D;
            _LevelST.active.background = Resources.Load("Russian/level_P") as Texture2D;
            _ContST.active.background = Resources.Load("Russian/ContShoot_p") as Texture2D;
        } else {
            _backST.normal.background = Resources.Load("English/Outside") as Texture2D;
            _startST.normal.background = Resources.Load("English/start") as Texture2D;
            _LevelST.normal.background = Resources.Load("English/level") as Texture2D;
            _ContST.normal.background = Resources.Load("English/ContShoot") as Texture2D;
            _backST.active.background = Resources.Load("English/Outside_p") as Texture2D;
            _startST.active.background = Resources.Load("English/start_P") as Texture2D;
            _LevelST.active.background = Resources.Load("English/level_P") as Texture2D;
            _ContST.active.background = Resources.Load("English/ContShoot_p") as Texture2D;
        }
        _backST.alignment = TextAnchor.MiddleCenter;
        _startST.alignment = TextAnchor.MiddleCenter;
        _LevelST.alignment = TextAnchor.MiddleCenter;
        _ContST.alignment = TextAnchor.MiddleCenter;
        _butStyle.alignment = TextAnchor.MiddleCenter;
        _butStyle.font = _style.font;
        // Integer math scales the font from a 768-pixel reference height: 768 gives 75, and 1080
        // gives 81000 / 768 = 105 after truncation. OnGUI uses the same pattern with 54, 75, 100,
        // 120 and 260.
        _butStyle.fontSize = Screen.height * 75 / 768;
	    // Kill counters for kinds 1 to 18 are wiped at scene start, so ShowResults later sees only
	    // this round's kills.
	    for (int i=1; i<19; i++) {
            UniversalPlayerPrefs.DeleteKey("KilledFly" + i);
	    }
        _DestLim0 = UniversalPlayerPrefs.GetFloat("DestLim0");
        _DestLim1 = UniversalPlayerPrefs.GetFloat("DestLim1");
        _DestLim2 = UniversalPlayerPrefs.GetFloat("DestLim2");
        _StTime0 = UniversalPlayerPrefs.GetInt("StTime0");
        _StTime1 = UniversalPlayerPrefs.GetInt("StTime1");
        _StTime2 = UniversalPlayerPrefs.GetInt("StTime2");
        // The running score of the round starts at 0; the mode 4 HUD shows this key.
        UniversalPlayerPrefs.SetInt("PlayScore", 0);
        UniversalPlayerPrefs.Save();
		_ITG = gameObject.GetComponent("InsideTaskGenerator") as InsideTaskGenerator;
	    // Outside master mode the ten kinds come straight from FliesNujnoe0 to FliesNujnoe9. In
	    // master mode they come from Sel1 to Sel10, where a value of 19 or more asks for a random
	    // kind.
	    for (int i = 0; i < 10; i++) {
			if (UniversalPlayerPrefs.GetInt("MasterMode") != 1) {
				_FliesKinds[i] = UniversalPlayerPrefs.GetInt("FliesNujnoe" + i);
			} else {
				if (UniversalPlayerPrefs.GetInt("Sel" + (i+1)) < 19) {
					_FliesKinds[i] = UniversalPlayerPrefs.GetInt("Sel" + (i+1));
				} else {
					// Random.Range with int arguments excludes the upper bound, so the draw is 1
					// to 18. The drawn kind's three destruction and time limits are added to the
					// loaded thresholds, e.g. a saved StTime0 of 60 plus a kind limit of 12 gives
					// 72, and flyStarter receives GenerateFly with that kind.
					int _kind = Random.Range(1, 19);
					_FliesKinds[i] =  _kind;
					_DestLim0+= _ITG._numbers[_kind-1]._destructionLimits[0];
					_DestLim1+= _ITG._numbers[_kind-1]._destructionLimits[1];
					_DestLim2+= _ITG._numbers[_kind-1]._destructionLimits[2];
					_StTime0+= _ITG._numbers[_kind-1]._timeLimits[0];
					_StTime1+= _ITG._numbers[_kind-1]._timeLimits[1];
					_StTime2+= _ITG._numbers[_kind-1]._timeLimits[2];
					GameObject.Find("flyStarter").SendMessage("GenerateFly", _FliesKinds[i]);
				}
			}
		}
        // Mode choice: window 13 forces mode 5; a nonzero GameMode is used as is; otherwise a menu
        // start outside master mode uses TaskGameMode and anything else draws 1, 2 or 3. In that
        // last branch Statistic is told mode 6 while this class and the camera keep the chosen
        // _modeNum.
        if (UniversalPlayerPrefs.GetInt("PrevOpenedWindow") != 13) {
            if (UniversalPlayerPrefs.GetInt("GameMode") != 0) {         // Режим был определен в Statistic.cs
                _modeNum = UniversalPlayerPrefs.GetInt("GameMode");
                GameObject.Find("Statistic").SendMessage("StartInMode", _modeNum);
            } else {
                if (UniversalPlayerPrefs.GetInt("CameFromMenu") == 1 && UniversalPlayerPrefs.GetInt("MasterMode") != 1) {
                    _modeNum = UniversalPlayerPrefs.GetInt("TaskGameMode"); // Режим был определен в InsideTaskGenerator.cs
                } else {
                    _modeNum = Random.Range(1, 4);
                }
                GameObject.Find("Statistic").SendMessage("StartInMode", 6); // 6-й режим при свободной игре
            }
        } else {
            _modeNum = 5;
            GameObject.Find("Statistic").SendMessage("StartInMode", _modeNum);    
        }
		// The camera gets the same mode number that OnGUI uses to pick HUD rows and
		// _cam._textures[_modeNum], so that texture array needs an entry for every mode that can
		// be chosen.
		_cam.SetModeNum(_modeNum);
        // In window 13 the flies are started later by LabStartAnimation, after the door animation.
        if (UniversalPlayerPrefs.GetInt("PrevOpenedWindow") != 13) {
        GameObject.Find("flyStarter").SendMessage("FlyStart");
        }
        
        string lang = string.Empty;
        if (Application.systemLanguage.ToString() == "Russian") {
            lang = "Russian";
        } else {
            lang = "English";
        }
        // Text comes from Resources/Text/RussianText or EnglishText, matching the language test
        // used for the textures. Every node named text has its attributes read, so later matches
        // overwrite earlier ones.
        TextAsset text = Resources.Load("Text/" + lang + "Text") as TextAsset;
        reader = new XmlTextReader(new StringReader(text.text));
        while (reader.Read()) {
            if (reader.Name == "text") {
                // The slogan attribute is chosen by mode, e.g. slogan3 for mode 3; the quit dialog
                // strings are shared by all modes.
                _slogan = reader.GetAttribute("slogan"+_modeNum);
                _net = reader.GetAttribute("net");
                _da = reader.GetAttribute("da");
                _questionToQuit = reader.GetAttribute("questionToQuit");
            }
        }
        _destPoints = 5000;
        _style = _cam._style;
        // Enables the menu-layout start button after a zero-second wait instead of synchronously
        // inside Start.
        StartCoroutine("StartAvaliable");
        // Modes 4 and 5 can list up to 18 killed kinds in three columns. These values move the
        // grid and set the column step (Screen.height / _columnDivisor).
        if (_modeNum == 4 || _modeNum == 5) {
             _columnDivisor = 5.3f;
             _gridShiftDivisor = 7.5f;
        }
        StartCoroutine("KartinkaStyleLoad");
    }
    
    /// <summary>
    /// Half a second after Start, hands the _GPStatBack texture and the start button style to the
    /// Kartinka object.
    /// </summary>
    private IEnumerator KartinkaStyleLoad() {
        yield return new WaitForSeconds(0.5f);
        GameObject.Find("Kartinka").SendMessage("SetGPStatBack", _GPStatBack);
        GameObject.Find("Kartinka").SendMessage("SetNextST", _startST);
    }
    
    void Update() {
        //Ways to quit game
        if (Input.GetKeyDown(KeyCode.Escape)) {
            // Escape opens the quit dialog, which pauses the game through Time.timeScale.
            Debug.Log("Escape");
            AskForQuit();
        }
        // Fades the screen at one full alpha per second. While showing results, the counting
        // coroutine is started once. _countingStarted guards against a restart on later frames.
        if (_show && _alfaGui < 1f) {
            // Time.deltaTime is scaled, so with Time.timeScale at 0 the fade makes no progress
            // while the quit dialog is open.
            _alfaGui += Time.deltaTime;
            if (_end && !_countingStarted) {
                StartCoroutine("CountResults");
                _countingStarted = true;
            }
        }
        // The fade-out mirrors the fade-in; it runs after a start or menu button sets _show to
        // false.
        if (!_show && _alfaGui > 0f) {
            _alfaGui -= Time.deltaTime;
        }
    }
    
    /// <summary>
    /// Besides freezing scaled time and showing the dialog, it stops the Launch component; the
    /// dialog's resume button is what restarts it.
    /// </summary>
    private void AskForQuit() {
        Time.timeScale = 0f;
        _showQuitInterface = true;
        StopLaunch();
    }
    
    /// <summary>
    /// One-way switch: nothing in this class clears the flag, so the continue button keeps leading
    /// to MainMenu for the rest of the scene.
    /// </summary>
    public void DirectToMenu() {
        _directToMenu = true;
    }
    
    /// <summary>
    /// Starts the overlay fade-in and calls Show(true) on the camera script as well.
    /// </summary>
    public void Show() {
        _show = true;
        _cam.Show(true);
    }
    
    /// <summary>
    /// Window 13 start sequence: 2.5 seconds, the LabDoorTakeOff crossfade on the camera, half a
    /// second more, then the timer starts, ActivateLaunch waits its own 0.1 seconds, and flyStarter
    /// receives FlyStart. About 3.1 seconds pass before Launch.Go runs.
    /// </summary>
    private IEnumerator LabStartAnimation() {
        yield return new WaitForSeconds(2.5f);
        _cam.animation.CrossFade("LabDoorTakeOff");
        yield return new WaitForSeconds(0.5f);
        _cam._starttime = Mathf.Floor(Time.time);
        _cam._watchLaunched = true;
        StartCoroutine("ActivateLaunch");
        if (UniversalPlayerPrefs.GetInt("Badge1") != 1) {
            GameObject.Find("Statistic").SendMessage("Welcome");
        }
        GameObject.Find("Statistic").SendMessage("WhatTimeIsIt");
        GameObject.Find("flyStarter").SendMessage("FlyStart");
    }
    
    void OnGUI() {
        // The HUD fades with the camera script's _alfaGui, not with this class's _alfaGui.
        GUI.backgroundColor = new Color(GUI.backgroundColor.r,GUI.backgroundColor.g,GUI.backgroundColor.b, _cam._alfaGui);
        GUI.contentColor = new Color(GUI.backgroundColor.r,GUI.backgroundColor.g,GUI.backgroundColor.b, _cam._alfaGui);
        // Base HUD font is 54/768 of the screen height with left alignment; later branches change
        // size and alignment on the shared style and set 54/768 back after larger text.
        _style.fontSize = Screen.height * 54 / 768;
        _style.alignment = TextAnchor.MiddleLeft;
        
        if (_modeNum != 5) {
            // Progress is shown as floor(points / 50) capped at 100, so 3275 points read 65% and
            // 5000 or more read 100%. Mode 5 draws the same icon and figure one row lower.
            GUI.Label (new Rect(Screen.height / 50, Screen.height / 50, Screen.height / 7, (0.6666667f * Screen.height) / 7), _cam._textures[1], _style);
            GUI.Label (new Rect(Screen.height / 6, Screen.height / 20, Screen.height / 20, Screen.height / 20),
                                (Mathf.Floor(_cam._points/50f) > 100f ? 100f :Mathf.Floor(_cam._points/50f)) + "%", _style);
           
        } else {
            GUI.Label (new Rect(Screen.height / 50, Screen.height / 8, Screen.height / 7, (0.6666667f * Screen.height) / 7), _cam._textures[1], _style);
            GUI.Label (new Rect(Screen.height / 6, Screen.height / 6.5f, Screen.height / 20, Screen.height / 20),
                                (Mathf.Floor(_cam._points/50f) > 100f ? 100f :Mathf.Floor(_cam._points/50f)) + "%", _style);
        }
        // Mode 2 adds a timer row: while the watch runs it shows whole seconds since _starttime,
        // e.g. a start floored to 12 and Time.time 47.3 give 47 - 12 = 35', and after it stops it
        // shows _finishtime.
        if (_modeNum == 2) {
            GUI.Label (new Rect(Screen.height / 50, Screen.height / 8, Screen.height / 7, (0.6666667f * Screen.height) / 7), _cam._textures[2], _style);
		    if (_cam._watchLaunched) {
                GUI.Label (new Rect(Screen.height / 6, Screen.height / 6.5f, Screen.height / 20, Screen.height / 20),
                           Mathf.Floor(Time.time)-_cam._starttime +"'", _style);
            } else {
                GUI.Label (new Rect(Screen.height / 6, Screen.height / 6.5f, Screen.height / 20, Screen.height / 20),
                           _cam._finishtime +"'", _style);
            }
        }
        // Mode 4 shows the running PlayScore from prefs in the second HUD row.
        if (_modeNum == 4) {
            GUI.Label(new Rect(Screen.height / 17, Screen.height / 8, Screen.height / 10, Screen.height / 10), _pointsTexture, _style);
            GUI.Label (new Rect(Screen.height / 7, Screen.height / 6.5f, Screen.height / 20, Screen.height / 20),
                           " " + UniversalPlayerPrefs.GetInt("PlayScore"), _style);
        }
        
        // The overlay is skipped while the quit dialog is open; the HUD and the boss bar still
        // draw underneath it.
        if (_alfaGui > 0f && !_showQuitInterface) {
            GUI.backgroundColor = new Color(GUI.backgroundColor.r,GUI.backgroundColor.g,GUI.backgroundColor.b, _alfaGui);
            GUI.contentColor = new Color(GUI.backgroundColor.r,GUI.backgroundColor.g,GUI.backgroundColor.b, _alfaGui);
            if (!_end) {
                // Menu or window 13 start panel: mode picture, slogan and the three star
                // thresholds, without the fly list. The background is 4h/3 wide and centered, e.g.
                // 1024 by 600 pixels at a height of 768.
                if (UniversalPlayerPrefs.GetInt("CameFromMenu") == 1 || UniversalPlayerPrefs.GetInt("PrevOpenedWindow") == 13) {
                    _style.alignment = TextAnchor.MiddleCenter;
                    GUI.Label(new Rect(Screen.width / 2 - (Screen.height / 1.5f), 0, Screen.height * 4 / 3f, Screen.height / 1.28f), _GPStatBack, _style);
                    GUI.Label(new Rect(Screen.width / 2 + Screen.height / 7 - Screen.height/5.6f - Screen.height / 7.5f, Screen.height / 7.5f - Screen.height / 10,
                                       Screen.height / 2.8f, (Screen.height / 2.8f * 682f / 1023f)), _cam._textures[_modeNum], _style);
                    _style.alignment = TextAnchor.UpperCenter;
                    // The mode 4 slogan uses the larger 75/768 font; the size goes back to 54/768
                    // once the slogan is drawn.
                    if (_modeNum == 4) {
                        _style.fontSize = Screen.height * 75 / 768;
                    }
                    GUI.Label(new Rect(Screen.width / 2 + Screen.height / 7 - Screen.height/5.6f, Screen.height / 7.5f + Screen.height / 7.5f,
                                       Screen.height / 15, Screen.height), _slogan, _style);
                    _style.alignment = TextAnchor.MiddleRight;
                    _style.fontSize = Screen.height * 54 / 768;
                    // Six star icons form a pyramid: the row of the first threshold holds three
                    // stars, the next two, the last one. Columns step left by h/9.5 and rows down
                    // by h/9.5 + h/45, about 97.9 pixels at a height of 768.
                    if (_modeNum == 1) {
                        GUI.Label(new Rect(Screen.width / 2 + Screen.height / 3 - Screen.height / 7.5f, Screen.height /2.5f - Screen.height / 25, Screen.height / 9.5f, Screen.height / 9.5f), _star, _style);
                        GUI.Label(new Rect(Screen.width / 2 + Screen.height / 3 - (Screen.height / 9.5f) - Screen.height / 7.5f, Screen.height /2.5f - Screen.height / 25, Screen.height / 9.5f, Screen.height / 9.5f), _star, _style);
                        GUI.Label(new Rect(Screen.width / 2 + Screen.height / 3 - (Screen.height / 9.5f) - Screen.height / 7.5f, Screen.height /2.5f+(Screen.height / 9.5f + Screen.height / 45) - Screen.height / 25, Screen.height / 9.5f, Screen.height / 9.5f), _star, _style);
                        GUI.Label(new Rect(Screen.width / 2 + Screen.height / 3 - (Screen.height / 9.5f) * 2 - Screen.height / 7.5f, Screen.height /2.5f - Screen.height / 25, Screen.height / 9.5f, Screen.height / 9.5f), _star, _style);
                        GUI.Label(new Rect(Screen.width / 2 + Screen.height / 3 - (Screen.height / 9.5f) * 2 - Screen.height / 7.5f, Screen.height /2.5f+(Screen.height / 9.5f + Screen.height / 45) - Screen.height / 25, Screen.height / 9.5f, Screen.height / 9.5f), _star, _style);
                        GUI.Label(new Rect(Screen.width / 2 + Screen.height / 3 - (Screen.height / 9.5f) * 2 - Screen.height / 7.5f, Screen.height /2.5f+(Screen.height / 9.5f + Screen.height / 45)*2 - Screen.height / 25, Screen.height / 9.5f, Screen.height / 9.5f), _star, _style);
                        _style.fontSize = Screen.height * 75 / 768;
                        // Mode 1 thresholds are fixed text, 90%, 75% and 60%, on rows 0.75h/10 +
                        // h/20 apart, which is 96 pixels at a height of 768, close to the star row
                        // step.
                        GUI.Label(new Rect(Screen.width / 2 - Screen.height / 100 - Screen.height / 7.5f, Screen.height / 2.3f - Screen.height / 25, Screen.height / 10, (0.75f * Screen.height / 10)), "90%"
                                  + " = ", _style);
                        GUI.Label(new Rect(Screen.width / 2 - Screen.height / 100 - Screen.height / 7.5f, Screen.height / 2.3f + ((0.75f * Screen.height / 10) + (Screen.height / 20)) - Screen.height / 25, Screen.height / 10, (0.75f * Screen.height / 10)), "75%"
                                  + " =", _style);
                        GUI.Label(new Rect(Screen.width / 2 - Screen.height / 100 - Screen.height / 7.5f, Screen.height / 2.3f + ((0.75f * Screen.height / 10) + (Screen.height / 20)) * 2 - Screen.height / 25, Screen.height / 10, (0.75f * Screen.height / 10)), "60%"
                                  + " =", _style);
                        _style.fontSize = Screen.height * 54 / 768;
                    } else if (_modeNum == 2) { 
                        GUI.Label(new Rect(Screen.width / 2 + Screen.height / 3 - Screen.height / 7.5f, Screen.height /2.5f - Screen.height / 25, Screen.height / 9.5f, Screen.height / 9.5f), _star, _style);
                        GUI.Label(new Rect(Screen.width / 2 + Screen.height / 3 - (Screen.height / 9.5f) - Screen.height / 7.5f, Screen.height /2.5f - Screen.height / 25, Screen.height / 9.5f, Screen.height / 9.5f), _star, _style);
                        GUI.Label(new Rect(Screen.width / 2 + Screen.height / 3 - (Screen.height / 9.5f) - Screen.height / 7.5f, Screen.height /2.5f+(Screen.height / 9.5f + Screen.height / 45) - Screen.height / 25, Screen.height / 9.5f, Screen.height / 9.5f), _star, _style);
                        GUI.Label(new Rect(Screen.width / 2 + Screen.height / 3 - (Screen.height / 9.5f) * 2 - Screen.height / 7.5f, Screen.height /2.5f - Screen.height / 25, Screen.height / 9.5f, Screen.height / 9.5f), _star, _style);
                        GUI.Label(new Rect(Screen.width / 2 + Screen.height / 3 - (Screen.height / 9.5f) * 2 - Screen.height / 7.5f, Screen.height /2.5f+(Screen.height / 9.5f + Screen.height / 45) - Screen.height / 25, Screen.height / 9.5f, Screen.height / 9.5f), _star, _style);
                        GUI.Label(new Rect(Screen.width / 2 + Screen.height / 3 - (Screen.height / 9.5f) * 2 - Screen.height / 7.5f, Screen.height /2.5f+(Screen.height / 9.5f + Screen.height / 45)*2 - Screen.height / 25, Screen.height / 9.5f, Screen.height / 9.5f), _star, _style);
                        _style.fontSize = Screen.height * 75 / 768;
                        // In this layout mode 2 reads StTime0 to StTime2 straight from prefs, so
                        // the master-mode additions made to the _StTime fields in Start do not
                        // appear here.
                        GUI.Label(new Rect(Screen.width / 2 - Screen.height / 100 - Screen.height / 7.5f, Screen.height / 2.3f - Screen.height / 25, Screen.height / 10, (0.75f * Screen.height / 10)), UniversalPlayerPrefs.GetInt("StTime0")
                                  + "' =", _style);
                        GUI.Label(new Rect(Screen.width / 2 - Screen.height / 100 - Screen.height / 7.5f, Screen.height / 2.3f + ((0.75f * Screen.height / 10) + (Screen.height / 20)) - Screen.height / 25, Screen.height / 10, (0.75f * Screen.height / 10)), UniversalPlayerPrefs.GetInt("StTime1")
                                  + "' =", _style);
                        GUI.Label(new Rect(Screen.width / 2 - Screen.height / 100 - Screen.height / 7.5f, Screen.height / 2.3f + ((0.75f * Screen.height / 10) + (Screen.height / 20)) * 2 - Screen.height / 25, Screen.height / 10, (0.75f * Screen.height / 10)), UniversalPlayerPrefs.GetInt("StTime2")
                                  + "' =", _style);
                        _style.fontSize = Screen.height * 54 / 768;
                    } else if (_modeNum == 3) {
                        GUI.Label(new Rect(Screen.width / 2 + Screen.height / 3 - Screen.height / 7.5f, Screen.height /2.5f - Screen.height / 25, Screen.height / 9.5f, Screen.height / 9.5f), _star, _style);
                        GUI.Label(new Rect(Screen.width / 2 + Screen.height / 3 - (Screen.height / 9.5f) - Screen.height / 7.5f, Screen.height /2.5f - Screen.height / 25, Screen.height / 9.5f, Screen.height / 9.5f), _star, _style);
                        GUI.Label(new Rect(Screen.width / 2 + Screen.height / 3 - (Screen.height / 9.5f) - Screen.height / 7.5f, Screen.height /2.5f+(Screen.height / 9.5f + Screen.height / 45) - Screen.height / 25, Screen.height / 9.5f, Screen.height / 9.5f), _star, _style);
                        GUI.Label(new Rect(Screen.width / 2 + Screen.height / 3 - (Screen.height / 9.5f) * 2 - Screen.height / 7.5f, Screen.height /2.5f - Screen.height / 25, Screen.height / 9.5f, Screen.height / 9.5f), _star, _style);
                        GUI.Label(new Rect(Screen.width / 2 + Screen.height / 3 - (Screen.height / 9.5f) * 2 - Screen.height / 7.5f, Screen.height /2.5f+(Screen.height / 9.5f + Screen.height / 45) - Screen.height / 25, Screen.height / 9.5f, Screen.height / 9.5f), _star, _style);
                        GUI.Label(new Rect(Screen.width / 2 + Screen.height / 3 - (Screen.height / 9.5f) * 2 - Screen.height / 7.5f, Screen.height /2.5f+(Screen.height / 9.5f + Screen.height / 45)*2 - Screen.height / 25, Screen.height / 9.5f, Screen.height / 9.5f), _star, _style);
                        _style.fontSize = Screen.height * 75 / 768;
                        // Mode 3 thresholds come from the _DestLim fields and are floored, so a
                        // limit of 72.9 shows as 72%.
                        GUI.Label(new Rect(Screen.width / 2 - Screen.height / 100 - Screen.height / 7.5f, Screen.height / 2.3f - Screen.height / 25, Screen.height / 10, (0.75f * Screen.height / 10)), Mathf.FloorToInt(_DestLim0)
                                  + "%"
                                  + " = ", _style);
                        GUI.Label(new Rect(Screen.width / 2 - Screen.height / 100 - Screen.height / 7.5f, Screen.height / 2.3f + ((0.75f * Screen.height / 10) + (Screen.height / 20)) - Screen.height / 25, Screen.height / 10, (0.75f * Screen.height / 10)), Mathf.FloorToInt(_DestLim1)
                                  + "%"
                                  + " = ", _style);
                        GUI.Label(new Rect(Screen.width / 2 - Screen.height / 100 - Screen.height / 7.5f, Screen.height / 2.3f + ((0.75f * Screen.height / 10) + (Screen.height / 20)) * 2 - Screen.height / 25, Screen.height / 10, (0.75f * Screen.height / 10)), Mathf.FloorToInt(_DestLim2)
                                  + "%"
                                  + " = ", _style);
                        _style.fontSize = Screen.height * 54 / 768;
                    } else if (_modeNum == 4) {
                        _style.alignment = TextAnchor.UpperCenter;
                        _style.fontSize = Screen.height * 75 / 768;
                        GUI.Label(new Rect(Screen.width / 2 + Screen.height / 7 - Screen.height/5.6f, Screen.height / 7.5f + Screen.height / 7.5f,
                                            Screen.height / 15, Screen.height), _slogan, _style);
                        _style.fontSize = Screen.height * 260 / 768;
                        GUI.Label(new Rect(Screen.width / 2 - Screen.height / 16.5f, Screen.height / 2.75f, Screen.height / 8, Screen.height / 8), ""+ UniversalPlayerPrefs.GetInt("UnlimRecord"), _style);
                        _style.alignment = TextAnchor.MiddleRight;
                        _style.fontSize = Screen.height * 54 / 768;
                    }
                    // This start button appears only after StartAvaliable has run; _startCheck
                    // then lets only the first click through.
                    if (_showStBut) {
                        // Bottom-right square of side h/4.5: at a height of 768 it is 170.7 pixels
                        // wide with its top at 590.8.
                        if (GUI.Button(new Rect(Screen.width - Screen.height / 4.5f - Screen.height / 100, Screen.height / 1.3f, Screen.height / 4.5f, Screen.height / 4.5f), "", _startST)) {
                            GameObject.Find("SoundCareer").audio.Play();
                            if (!_startCheck) {
                                _startCheck = true;
                                _show = false;
                                // Outside window 13 the timer starts at once, Launch is activated
                                // after 0.1 seconds, and the first start ever sets NotFirstStart.
                                if (UniversalPlayerPrefs.GetInt("PrevOpenedWindow") != 13) {
                                    _cam._starttime = Mathf.Floor(Time.time);
                                    _cam._watchLaunched = true;
                                    StartCoroutine("ActivateLaunch");
                                    if (UniversalPlayerPrefs.GetInt("Badge1") != 1) {
                                        GameObject.Find("Statistic").SendMessage("Welcome");
                                    }
                                    GameObject.Find("Statistic").SendMessage("WhatTimeIsIt");
                                    if (UniversalPlayerPrefs.GetInt("NotFirstStart") != 1) {
                                        UniversalPlayerPrefs.SetInt("NotFirstStart", 1);
                                        UniversalPlayerPrefs.Save();
                                    }
                                } else {
                                    // Window 13 hands the whole start over to LabStartAnimation.
                                    StartCoroutine("LabStartAnimation");
                                }
                            }
                        }
                    }
                } else {
                    // Free-play start panel: the same elements as the menu layout but shifted
                    // right by h/22 instead of left by h/7.5, with the round's ten fly kinds
                    // listed on the left over the _polosa texture, plus start and back buttons.
                    GUI.backgroundColor = new Color(GUI.backgroundColor.r,GUI.backgroundColor.g,GUI.backgroundColor.b, _alfaGui);
                    GUI.contentColor = new Color(GUI.backgroundColor.r,GUI.backgroundColor.g,GUI.backgroundColor.b, _alfaGui);
                    _style.alignment = TextAnchor.MiddleCenter;
                    GUI.Label(new Rect(Screen.width / 2 - (Screen.height / 1.5f), 0, Screen.height * 4 / 3f, Screen.height / 1.28f), _GPStatBack, _style);
                    GUI.Label(new Rect(Screen.width / 2 + Screen.height / 7 - Screen.height/5.6f + Screen.height / 22, Screen.height / 7.5f - Screen.height / 10,
                                       Screen.height / 2.8f, (Screen.height / 2.8f * 682f / 1023f)), _cam._textures[_modeNum], _style);
                    _style.alignment = TextAnchor.UpperCenter;
                    if (_modeNum == 4) {
                        _style.fontSize = Screen.height * 75 / 768;
                    }
                    GUI.Label(new Rect(Screen.width / 2 + Screen.height / 7 - Screen.height/5.6f + Screen.height / 5, Screen.height / 7.5f + Screen.height / 7.5f,
                                       Screen.height / 15, Screen.height), _slogan, _style);
                    _style.alignment = TextAnchor.MiddleRight;
                    GUI.Label(new Rect(Screen.width / 2 - Screen.height / 1.16f, Screen.height/14, Screen.height / 1.6f, Screen.height / 1.6f), _polosa, _style);
                    if (_modeNum == 1) {
                        GUI.Label(new Rect(Screen.width / 2 + Screen.height / 3 + Screen.height / 22, Screen.height /2.5f - Screen.height / 25, Screen.height / 9.5f, Screen.height / 9.5f), _star, _style);
                        GUI.Label(new Rect(Screen.width / 2 + Screen.height / 3 - (Screen.height / 9.5f) + Screen.height / 22, Screen.height /2.5f - Screen.height / 25, Screen.height / 9.5f, Screen.height / 9.5f), _star, _style);
                        GUI.Label(new Rect(Screen.width / 2 + Screen.height / 3 - (Screen.height / 9.5f) + Screen.height / 22, Screen.height /2.5f+(Screen.height / 9.5f + Screen.height / 45) - Screen.height / 25, Screen.height / 9.5f, Screen.height / 9.5f), _star, _style);
                        GUI.Label(new Rect(Screen.width / 2 + Screen.height / 3 - (Screen.height / 9.5f) * 2 + Screen.height / 22, Screen.height /2.5f - Screen.height / 25, Screen.height / 9.5f, Screen.height / 9.5f), _star, _style);
                        GUI.Label(new Rect(Screen.width / 2 + Screen.height / 3 - (Screen.height / 9.5f) * 2 + Screen.height / 22, Screen.height /2.5f+(Screen.height / 9.5f + Screen.height / 45) - Screen.height / 25, Screen.height / 9.5f, Screen.height / 9.5f), _star, _style);
                        GUI.Label(new Rect(Screen.width / 2 + Screen.height / 3 - (Screen.height / 9.5f) * 2 + Screen.height / 22, Screen.height /2.5f+(Screen.height / 9.5f + Screen.height / 45)*2 - Screen.height / 25, Screen.height / 9.5f, Screen.height / 9.5f), _star, _style);
                        _style.fontSize = Screen.height * 75 / 768;
                        GUI.Label(new Rect(Screen.width / 2 - Screen.height / 100 + Screen.height / 22, Screen.height / 2.3f - Screen.height / 25, Screen.height / 10, (0.75f * Screen.height / 10)), "90%"
                                  + " = ", _style);
                        GUI.Label(new Rect(Screen.width / 2 - Screen.height / 100 + Screen.height / 22, Screen.height / 2.3f + ((0.75f * Screen.height / 10) + (Screen.height / 20)) - Screen.height / 25, Screen.height / 10, (0.75f * Screen.height / 10)), "75%"
                                  + " =", _style);
                        GUI.Label(new Rect(Screen.width / 2 - Screen.height / 100 + Screen.height / 22, Screen.height / 2.3f + ((0.75f * Screen.height / 10) + (Screen.height / 20)) * 2 - Screen.height / 25, Screen.height / 10, (0.75f * Screen.height / 10)), "60%"
                                  + " =", _style);
                        _style.fontSize = Screen.height * 54 / 768;
                    } else if (_modeNum == 2) { // 3 ЗВЕЗДЫ
                        GUI.Label(new Rect(Screen.width / 2 + Screen.height / 3 + Screen.height / 22, Screen.height /2.5f - Screen.height / 25, Screen.height / 9.5f, Screen.height / 9.5f), _star, _style);
                        GUI.Label(new Rect(Screen.width / 2 + Screen.height / 3 - (Screen.height / 9.5f) + Screen.height / 22, Screen.height /2.5f - Screen.height / 25, Screen.height / 9.5f, Screen.height / 9.5f), _star, _style);
                        GUI.Label(new Rect(Screen.width / 2 + Screen.height / 3 - (Screen.height / 9.5f) + Screen.height / 22, Screen.height /2.5f+(Screen.height / 9.5f + Screen.height / 45) - Screen.height / 25, Screen.height / 9.5f, Screen.height / 9.5f), _star, _style);
                        GUI.Label(new Rect(Screen.width / 2 + Screen.height / 3 - (Screen.height / 9.5f) * 2 + Screen.height / 22, Screen.height /2.5f - Screen.height / 25, Screen.height / 9.5f, Screen.height / 9.5f), _star, _style);
                        GUI.Label(new Rect(Screen.width / 2 + Screen.height / 3 - (Screen.height / 9.5f) * 2 + Screen.height / 22, Screen.height /2.5f+(Screen.height / 9.5f + Screen.height / 45) - Screen.height / 25, Screen.height / 9.5f, Screen.height / 9.5f), _star, _style);
                        GUI.Label(new Rect(Screen.width / 2 + Screen.height / 3 - (Screen.height / 9.5f) * 2 + Screen.height / 22, Screen.height /2.5f+(Screen.height / 9.5f + Screen.height / 45)*2 - Screen.height / 25, Screen.height / 9.5f, Screen.height / 9.5f), _star, _style);
                        _style.fontSize = Screen.height * 75 / 768;
                        GUI.Label(new Rect(Screen.width / 2 - Screen.height / 100 + Screen.height / 22, Screen.height / 2.3f - Screen.height / 25, Screen.height / 10, (0.75f * Screen.height / 10)), _StTime0
                                  + "' =", _style);
                        GUI.Label(new Rect(Screen.width / 2 - Screen.height / 100 + Screen.height / 22, Screen.height / 2.3f + ((0.75f * Screen.height / 10) + (Screen.height / 20)) - Screen.height / 25, Screen.height / 10, (0.75f * Screen.height / 10)), _StTime1
                                  + "' =", _style);
                        GUI.Label(new Rect(Screen.width / 2 - Screen.height / 100 + Screen.height / 22, Screen.height / 2.3f + ((0.75f * Screen.height / 10) + (Screen.height / 20)) * 2 - Screen.height / 25, Screen.height / 10, (0.75f * Screen.height / 10)), _StTime2
                                  + "' =", _style);
                        _style.fontSize = Screen.height * 54 / 768;
                    } else if (_modeNum == 3) {
                        GUI.Label(new Rect(Screen.width / 2 + Screen.height / 3 + Screen.height / 22, Screen.height /2.5f - Screen.height / 25, Screen.height / 9.5f, Screen.height / 9.5f), _star, _style);
                        GUI.Label(new Rect(Screen.width / 2 + Screen.height / 3 - (Screen.height / 9.5f) + Screen.height / 22, Screen.height /2.5f - Screen.height / 25, Screen.height / 9.5f, Screen.height / 9.5f), _star, _style);
                        GUI.Label(new Rect(Screen.width / 2 + Screen.height / 3 - (Screen.height / 9.5f) + Screen.height / 22, Screen.height /2.5f+(Screen.height / 9.5f + Screen.height / 45) - Screen.height / 25, Screen.height / 9.5f, Screen.height / 9.5f), _star, _style);
                        GUI.Label(new Rect(Screen.width / 2 + Screen.height / 3 - (Screen.height / 9.5f) * 2 + Screen.height / 22, Screen.height /2.5f - Screen.height / 25, Screen.height / 9.5f, Screen.height / 9.5f), _star, _style);
                        GUI.Label(new Rect(Screen.width / 2 + Screen.height / 3 - (Screen.height / 9.5f) * 2 + Screen.height / 22, Screen.height /2.5f+(Screen.height / 9.5f + Screen.height / 45) - Screen.height / 25, Screen.height / 9.5f, Screen.height / 9.5f), _star, _style);
                        GUI.Label(new Rect(Screen.width / 2 + Screen.height / 3 - (Screen.height / 9.5f) * 2 + Screen.height / 22, Screen.height /2.5f+(Screen.height / 9.5f + Screen.height / 45)*2 - Screen.height / 25, Screen.height / 9.5f, Screen.height / 9.5f), _star, _style);
                        _style.fontSize = Screen.height * 75 / 768;
                        GUI.Label(new Rect(Screen.width / 2 - Screen.height / 100 + Screen.height / 22, Screen.height / 2.3f - Screen.height / 25, Screen.height / 10, (0.75f * Screen.height / 10)), Mathf.FloorToInt(_DestLim0)
                                  + "% = ", _style);
                        GUI.Label(new Rect(Screen.width / 2 - Screen.height / 100 + Screen.height / 22, Screen.height / 2.3f + ((0.75f * Screen.height / 10) + (Screen.height / 20)) - Screen.height / 25, Screen.height / 10, (0.75f * Screen.height / 10)), Mathf.FloorToInt(_DestLim1)
                                  + "% = ", _style);
                        GUI.Label(new Rect(Screen.width / 2 - Screen.height / 100 + Screen.height / 22, Screen.height / 2.3f + ((0.75f * Screen.height / 10) + (Screen.height / 20)) * 2 - Screen.height / 25, Screen.height / 10, (0.75f * Screen.height / 10)), Mathf.FloorToInt(_DestLim2)
                                  + "% = ", _style);
                        _style.fontSize = Screen.height * 54 / 768;
                    } else if (_modeNum == 4) {
                        _style.alignment = TextAnchor.UpperCenter;
                        _style.fontSize = Screen.height * 260 / 768;
                        GUI.Label(new Rect(Screen.width / 2 + Screen.height / 9, Screen.height / 2.75f, Screen.height / 8, Screen.height / 8), ""+ UniversalPlayerPrefs.GetInt("UnlimRecord"), _style);
                        _style.fontSize = Screen.height * 54 / 768;
                        _style.alignment = TextAnchor.MiddleRight;
                    }
                    // Two columns of five kinds, at h/1.72 and h/2.38 left of center (446.5 and
                    // 322.7 pixels at a height of 768), with rows 0.14h apart. Each entry of
                    // _FliesKinds must lie in 1 to 18 for the _flies lookup.
                    GUI.Label(new Rect(Screen.width / 2 - Screen.height / 1.72f, Screen.height / 15, Screen.height / 10, Screen.height / 10), _flies[_FliesKinds[0]-1], _style);
                    GUI.Label(new Rect(Screen.width / 2 - Screen.height / 1.72f, Screen.height / 15 + (Screen.height / 10 + Screen.height / 25), Screen.height / 10, Screen.height / 10), _flies[_FliesKinds[1]-1], _style);
                    GUI.Label(new Rect(Screen.width / 2 - Screen.height / 1.72f, Screen.height / 15 + (Screen.height / 10 + Screen.height / 25) * 2, Screen.height / 10, Screen.height / 10), _flies[_FliesKinds[2]-1], _style);
                    GUI.Label(new Rect(Screen.width / 2 - Screen.height / 1.72f, Screen.height / 15 + (Screen.height / 10 + Screen.height / 25) * 3, Screen.height / 10, Screen.height / 10), _flies[_FliesKinds[3]-1], _style);
                    GUI.Label(new Rect(Screen.width / 2 - Screen.height / 1.72f, Screen.height / 15 + (Screen.height / 10 + Screen.height / 25) * 4, Screen.height / 10, Screen.height / 10), _flies[_FliesKinds[4]-1], _style);
                    GUI.Label(new Rect(Screen.width / 2 - Screen.height / 2.38f, Screen.height / 15, Screen.height / 10, Screen.height / 10), _flies[_FliesKinds[5]-1], _style);
                    GUI.Label(new Rect(Screen.width / 2 - Screen.height / 2.38f, Screen.height / 15 + (Screen.height / 10 + Screen.height / 25), Screen.height / 10, Screen.height / 10), _flies[_FliesKinds[6]-1], _style);
                    GUI.Label(new Rect(Screen.width / 2 - Screen.height / 2.38f, Screen.height / 15 + (Screen.height / 10 + Screen.height / 25) * 2, Screen.height / 10, Screen.height / 10), _flies[_FliesKinds[7]-1], _style);
                    GUI.Label(new Rect(Screen.width / 2 - Screen.height / 2.38f, Screen.height / 15 + (Screen.height / 10 + Screen.height / 25) * 3, Screen.height / 10, Screen.height / 10), _flies[_FliesKinds[8]-1], _style);
                    GUI.Label(new Rect(Screen.width / 2 - Screen.height / 2.38f, Screen.height / 15 + (Screen.height / 10 + Screen.height / 25) * 4, Screen.height / 10, Screen.height / 10), _flies[_FliesKinds[9]-1], _style);
                    // Unlike the menu layout, this start button is not gated by _showStBut; the
                    // first click hides the overlay and StartLaunchAtTheBegining enables Launch
                    // one second later.
                    if (GUI.Button( new Rect(Screen.width - Screen.height / 4.5f - Screen.height / 100, Screen.height / 1.3f, Screen.height / 4.5f, Screen.height / 4.5f), "", _startST)) {
                        GameObject.Find("SoundCareer").audio.Play();
                        if (!_startCheck) {
                            _startCheck = true;
                            _show = false; 
                            StartCoroutine("StartLaunchAtTheBegining");
                        }
                    }
                    // Back leaves for MainMenu through the LOADER object without resetting any
                    // prefs.
                    if (GUI.Button( new Rect(Screen.height / 100, Screen.height / 1.3f, Screen.height / 4.5f, Screen.height / 4.5f), "", _backST)) {
                        GameObject.Find("SoundCareer").audio.Play();
                        GameObject.Find("LOADER").SendMessage("LoadScene", "MainMenu");
                        _show = false;
                    }
                }
            } else {
                // Results layout. On its first pass the camera script is sent ChangeGUIState once,
                // guarded by CameraScrGUIHidden.
                if (!CameraScrGUIHidden) {
                    GameObject.Find("Main Camera").SendMessage("ChangeGUIState", "");
                    CameraScrGUIHidden = true;
                }
                _style.alignment = TextAnchor.MiddleCenter;
                GUI.Label(new Rect(Screen.width / 2 - (Screen.height / 1.5f), 0, Screen.height * 4 / 3f, Screen.height / 1.28f), _GPStatBack, _style);
                GUI.Label(new Rect(Screen.width / 2 - Screen.height / 7.8f, Screen.height/14, Screen.height / 1.6f, Screen.height / 1.6f), _polosa, _style);
                GUI.Label(new Rect(Screen.width / 2 + Screen.height / 8.6f + Screen.height / 8, Screen.height / 22,
                                       Screen.height / 2.8f, (Screen.height / 2.8f * 682f / 1023f)), _cam._textures[_modeNum], _style);
                // The points icon and _showenPoints at 120/768 font; the figure updates live as
                // CountResults adds each slot.
                GUI.Label(new Rect(Screen.width / 2 + Screen.height / 7.6f + Screen.height / 9.7f, Screen.height / 1.8f, Screen.height / 7, Screen.height / 7), _pointsTexture, _style);
                _style.fontSize = Screen.height * 120 / 768;
                GUI.Label(new Rect(Screen.width / 2 + Screen.height / 3.15f + Screen.height / 9.7f, Screen.height / 1.75f, Screen.height / 7, Screen.height / 7), _showenPoints
                              + "", _style);
                // Mode 4 adds the slogan and the UnlimRecord value, which CountResults may raise
                // while counting.
                if (_modeNum == 4) {
                    _style.alignment = TextAnchor.UpperCenter;
                    _style.fontSize = Screen.height * 75 / 768;
                    GUI.Label(new Rect(Screen.width / 2 + Screen.height / 2.55f, Screen.height / 7.5f + Screen.height / 7.5f,
                                        Screen.height / 15, Screen.height), _slogan, _style);
                    _style.alignment = TextAnchor.MiddleCenter;
                    _style.fontSize = Screen.height * 54 / 768;
                    _style.fontSize = Screen.height * 100 / 768;
                    GUI.Label(new Rect(Screen.width / 2 + Screen.height / 2.72f, Screen.height /2.5f, Screen.height / 9.5f, Screen.height / 9.5f), ""+ UniversalPlayerPrefs.GetInt("UnlimRecord"), _style);
                }
                // Stars fade with element 18's x and the bonus text with its y, read through
                // GetAlfaEl(19) and GetAlfaEl(20); ShowStrars raises both after CountResults ends.
                if (_showStars) {
                    GUI.backgroundColor = new Color(GUI.backgroundColor.r,GUI.backgroundColor.g,GUI.backgroundColor.b, GetAlfaEl(19));
                    GUI.contentColor = new Color(GUI.backgroundColor.r,GUI.backgroundColor.g,GUI.backgroundColor.b, GetAlfaEl(19));
                    // _cam._starsResult picks 3, 2 or 1 star icons; 0 or any other value draws
                    // none.
                    switch (_cam._starsResult) {
                    case 3:
                        GUI.Label(new Rect(Screen.width / 2 + Screen.height / 3.5f + Screen.height / 5 / 4 + Screen.height / 7.5f, Screen.height / 3.5f,
                                       Screen.height / 9.5f, Screen.height / 9.5f), _star, _style);
                        GUI.Label(new Rect(Screen.width / 2 + Screen.height / 3.5f - Screen.height / 5 + Screen.height / 5 / 3.8f + Screen.height / 7.5f, Screen.height / 3.5f,
                                       Screen.height / 9.5f, Screen.height / 9.5f), _star, _style);
                        GUI.Label(new Rect(Screen.width / 2 + Screen.height / 3.5f - Screen.height / 5 / 4 + Screen.height / 7.5f, Screen.height / 3.5f,
                                       Screen.height / 9.5f, Screen.height / 9.5f), _star, _style);
                        break;
                    case 2:
                        GUI.Label(new Rect(Screen.width / 2 + Screen.height / 3.5f  + Screen.height / 7.5f, Screen.height / 3.5f,
                                       Screen.height / 9.5f, Screen.height / 9.5f), _star, _style);
                        GUI.Label(new Rect(Screen.width / 2 + Screen.height / 3.5f  - Screen.height / 5 /2 + Screen.height / 7.5f , Screen.height / 3.5f,
                                       Screen.height / 9.5f, Screen.height / 9.5f), _star, _style);
                        break;
                    case 1:
                        GUI.Label(new Rect(Screen.width / 2 + Screen.height / 3.5f - Screen.height / 5 / 4 + Screen.height / 7.5f, Screen.height / 3.5f,
                                       Screen.height / 9.5f, Screen.height / 9.5f), _star, _style);
                        break;
                    }
                    // The bonus text reads the same _plusPerc entry that ShowStrars later applies,
                    // e.g. mode 1 with 2 stars shows entry 1.
                    if (_cam._starsResult != 0) {
                        GUI.backgroundColor = new Color(GUI.backgroundColor.r,GUI.backgroundColor.g,GUI.backgroundColor.b, GetAlfaEl(20));
                        GUI.contentColor = new Color(GUI.backgroundColor.r,GUI.backgroundColor.g,GUI.backgroundColor.b, GetAlfaEl(20));
                        _style.fontSize = Screen.height * 100 / 768;
                        GUI.Label(new Rect(Screen.width / 2 + Screen.height / 4.5f + Screen.height / 7.5f, Screen.height / 2.4f,
                                        Screen.height / 9.5f, Screen.height / 9.5f), "+"
                                  +_plusPerc[(_modeNum-1)*3+_cam._starsResult-1]+ "%", _style);
                    }
                }
                // Slot s of the kill grid sits in column s / 5 and row s % 5; an x of 0 marks an
                // empty slot. The icon top is at h/7 + row * 0.15h - h/10, with the count h/11 to
                // its left. At a height of 768 with the default divisors, slot 6 lands at w/2 -
                // 89.7, y 148.1. Each slot fades with its own z.
                if (_KilledFliesKinds[0].x != 0) {
                    GUI.backgroundColor = new Color(GUI.backgroundColor.r,GUI.backgroundColor.g,GUI.backgroundColor.b, GetAlfaEl(0));
                    GUI.contentColor = new Color(GUI.backgroundColor.r,GUI.backgroundColor.g,GUI.backgroundColor.b, GetAlfaEl(0));
                    GUI.Label(new Rect(Screen.width / 2 - Screen.height / 2.4f  - Screen.height / _gridShiftDivisor, (Screen.height / 7) - Screen.height / 10, Screen.height / 10, Screen.height / 10), _flies[Mathf.CeilToInt(_KilledFliesKinds[0].x)-1], _style);
                    _style.fontSize = Screen.height * 75 / 768;
                    GUI.Label(new Rect(Screen.width / 2 - Screen.height / 2.4f - Screen.height / 11  - Screen.height / _gridShiftDivisor, (Screen.height / 6.5f) - Screen.height / 10, Screen.height / 10, Screen.height / 10), _KilledFliesKinds[0].y
                                  +"", _style);
                }
                if (_KilledFliesKinds[1].x != 0) {
                    GUI.backgroundColor = new Color(GUI.backgroundColor.r,GUI.backgroundColor.g,GUI.backgroundColor.b, GetAlfaEl(1));
                    GUI.contentColor = new Color(GUI.backgroundColor.r,GUI.backgroundColor.g,GUI.backgroundColor.b, GetAlfaEl(1));
                    GUI.Label(new Rect(Screen.width / 2 - Screen.height / 2.4f - Screen.height / _gridShiftDivisor, (Screen.height / 7 + (Screen.height / 10 + Screen.height / 20)) - Screen.height / 10, Screen.height / 10, Screen.height / 10), _flies[Mathf.CeilToInt(_KilledFliesKinds[1].x)-1], _style);
                    _style.fontSize = Screen.height * 75 / 768;
                    GUI.Label(new Rect(Screen.width / 2 - Screen.height / 2.4f - Screen.height / 11  - Screen.height / _gridShiftDivisor, (Screen.height / 6.5f + (Screen.height / 10 + Screen.height / 20)) - Screen.height / 10, Screen.height / 10, Screen.height / 10), _KilledFliesKinds[1].y
                                  +"", _style);
                }
                if (_KilledFliesKinds[2].x != 0) {
                    GUI.backgroundColor = new Color(GUI.backgroundColor.r,GUI.backgroundColor.g,GUI.backgroundColor.b, GetAlfaEl(2));
                    GUI.contentColor = new Color(GUI.backgroundColor.r,GUI.backgroundColor.g,GUI.backgroundColor.b, GetAlfaEl(2));
                    GUI.Label(new Rect(Screen.width / 2 - Screen.height / 2.4f - Screen.height / _gridShiftDivisor, (Screen.height / 7 + (Screen.height / 10 + Screen.height / 20) * 2) - Screen.height / 10, Screen.height / 10, Screen.height / 10), _flies[Mathf.CeilToInt(_KilledFliesKinds[2].x)-1], _style);
                    _style.fontSize = Screen.height * 75 / 768;
                    GUI.Label(new Rect(Screen.width / 2 - Screen.height / 2.4f - Screen.height / 11  - Screen.height / _gridShiftDivisor, (Screen.height / 6.5f + (Screen.height / 10 + Screen.height / 20) * 2) - Screen.height / 10, Screen.height / 10, Screen.height / 10), _KilledFliesKinds[2].y
                                  +"", _style);
                }
                if (_KilledFliesKinds[3].x != 0) {
                    GUI.backgroundColor = new Color(GUI.backgroundColor.r,GUI.backgroundColor.g,GUI.backgroundColor.b, GetAlfaEl(3));
                    GUI.contentColor = new Color(GUI.backgroundColor.r,GUI.backgroundColor.g,GUI.backgroundColor.b, GetAlfaEl(3));
                    GUI.Label(new Rect(Screen.width / 2 - Screen.height / 2.4f - Screen.height / _gridShiftDivisor, (Screen.height / 7 + (Screen.height / 10 + Screen.height / 20) * 3) - Screen.height / 10, Screen.height / 10, Screen.height / 10), _flies[Mathf.CeilToInt(_KilledFliesKinds[3].x)-1], _style);
                    _style.fontSize = Screen.height * 75 / 768;
                    GUI.Label(new Rect(Screen.width / 2 - Screen.height / 2.4f - Screen.height / 11  - Screen.height / _gridShiftDivisor, (Screen.height / 6.5f + (Screen.height / 10 + Screen.height / 20) * 3) - Screen.height / 10, Screen.height / 10, Screen.height / 10), _KilledFliesKinds[3].y
                                  +"", _style);
                }
                if (_KilledFliesKinds[4].x != 0) {
                    GUI.backgroundColor = new Color(GUI.backgroundColor.r,GUI.backgroundColor.g,GUI.backgroundColor.b, GetAlfaEl(4));
                    GUI.contentColor = new Color(GUI.backgroundColor.r,GUI.backgroundColor.g,GUI.backgroundColor.b, GetAlfaEl(4));
                    GUI.Label(new Rect(Screen.width / 2 - Screen.height / 2.4f - Screen.height / _gridShiftDivisor, (Screen.height / 7 + (Screen.height / 10 + Screen.height / 20) * 4) - Screen.height / 10, Screen.height / 10, Screen.height / 10), _flies[Mathf.CeilToInt(_KilledFliesKinds[4].x)-1], _style);
                    _style.fontSize = Screen.height * 75 / 768;
                    GUI.Label(new Rect(Screen.width / 2 - Screen.height / 2.4f - Screen.height / 11  - Screen.height / _gridShiftDivisor, (Screen.height / 6.5f + (Screen.height / 10 + Screen.height / 20) * 4) - Screen.height / 10, Screen.height / 10, Screen.height / 10), _KilledFliesKinds[4].y
                                  +"", _style);
                }
                if (_KilledFliesKinds[5].x != 0) {
                    GUI.backgroundColor = new Color(GUI.backgroundColor.r,GUI.backgroundColor.g,GUI.backgroundColor.b, GetAlfaEl(5));
                    GUI.contentColor = new Color(GUI.backgroundColor.r,GUI.backgroundColor.g,GUI.backgroundColor.b, GetAlfaEl(5));
                    // Second column: slots 5 to 9, one column step to the right.
                    GUI.Label(new Rect(Screen.width / 2 - Screen.height / 2.4f - Screen.height / _gridShiftDivisor + (Screen.height / _columnDivisor), (Screen.height / 7) - Screen.height / 10, Screen.height / 10, Screen.height / 10), _flies[Mathf.CeilToInt(_KilledFliesKinds[5].x)-1], _style);
                    _style.fontSize = Screen.height * 75 / 768;
                    GUI.Label(new Rect(Screen.width / 2 - Screen.height / 2.4f - Screen.height / 11  - Screen.height / _gridShiftDivisor + (Screen.height / _columnDivisor), (Screen.height / 6.5f) - Screen.height / 10, Screen.height / 10, Screen.height / 10), _KilledFliesKinds[5].y
                                  +"", _style);
                }
                if (_KilledFliesKinds[6].x != 0) {
                    GUI.backgroundColor = new Color(GUI.backgroundColor.r,GUI.backgroundColor.g,GUI.backgroundColor.b, GetAlfaEl(6));
                    GUI.contentColor = new Color(GUI.backgroundColor.r,GUI.backgroundColor.g,GUI.backgroundColor.b, GetAlfaEl(6));
                    GUI.Label(new Rect(Screen.width / 2 - Screen.height / 2.4f - Screen.height / _gridShiftDivisor + (Screen.height / _columnDivisor), (Screen.height / 7 + (Screen.height / 10 + Screen.height / 20)) - Screen.height / 10, Screen.height / 10, Screen.height / 10), _flies[Mathf.CeilToInt(_KilledFliesKinds[6].x)-1], _style);
                    _style.fontSize = Screen.height * 75 / 768;
                    GUI.Label(new Rect(Screen.width / 2 - Screen.height / 2.4f - Screen.height / 11  - Screen.height / _gridShiftDivisor + (Screen.height / _columnDivisor), (Screen.height / 6.5f + (Screen.height / 10 + Screen.height / 20)) - Screen.height / 10, Screen.height / 10, Screen.height / 10), _KilledFliesKinds[6].y
                                  +"", _style);
                }
                if (_KilledFliesKinds[7].x != 0) {
                    GUI.backgroundColor = new Color(GUI.backgroundColor.r,GUI.backgroundColor.g,GUI.backgroundColor.b, GetAlfaEl(7));
                    GUI.contentColor = new Color(GUI.backgroundColor.r,GUI.backgroundColor.g,GUI.backgroundColor.b, GetAlfaEl(7));
                    GUI.Label(new Rect(Screen.width / 2 - Screen.height / 2.4f - Screen.height / _gridShiftDivisor + (Screen.height / _columnDivisor), (Screen.height / 7 + (Screen.height / 10 + Screen.height / 20) * 2) - Screen.height / 10, Screen.height / 10, Screen.height / 10), _flies[Mathf.CeilToInt(_KilledFliesKinds[7].x)-1], _style);
                    _style.fontSize = Screen.height * 75 / 768;
                    GUI.Label(new Rect(Screen.width / 2 - Screen.height / 2.4f - Screen.height / 11  - Screen.height / _gridShiftDivisor + (Screen.height / _columnDivisor), (Screen.height / 6.5f + (Screen.height / 10 + Screen.height / 20) * 2) - Screen.height / 10, Screen.height / 10, Screen.height / 10), _KilledFliesKinds[7].y
                                  +"", _style);
                }
                if (_KilledFliesKinds[8].x != 0) {
                    GUI.backgroundColor = new Color(GUI.backgroundColor.r,GUI.backgroundColor.g,GUI.backgroundColor.b, GetAlfaEl(8));
                    GUI.contentColor = new Color(GUI.backgroundColor.r,GUI.backgroundColor.g,GUI.backgroundColor.b, GetAlfaEl(8));
                    GUI.Label(new Rect(Screen.width / 2 - Screen.height / 2.4f - Screen.height / _gridShiftDivisor + (Screen.height / _columnDivisor), (Screen.height / 7 + (Screen.height / 10 + Screen.height / 20) * 3) - Screen.height / 10, Screen.height / 10, Screen.height / 10), _flies[Mathf.CeilToInt(_KilledFliesKinds[8].x)-1], _style);
                    _style.fontSize = Screen.height * 75 / 768;
                    GUI.Label(new Rect(Screen.width / 2 - Screen.height / 2.4f - Screen.height / 11  - Screen.height / _gridShiftDivisor + (Screen.height / _columnDivisor), (Screen.height / 6.5f + (Screen.height / 10 + Screen.height / 20) * 3) - Screen.height / 10, Screen.height / 10, Screen.height / 10), _KilledFliesKinds[8].y
                                  +"", _style);
                }
                if (_KilledFliesKinds[9].x != 0) {
                    GUI.backgroundColor = new Color(GUI.backgroundColor.r,GUI.backgroundColor.g,GUI.backgroundColor.b, GetAlfaEl(9));
                    GUI.contentColor = new Color(GUI.backgroundColor.r,GUI.backgroundColor.g,GUI.backgroundColor.b, GetAlfaEl(9));
                    GUI.Label(new Rect(Screen.width / 2 - Screen.height / 2.4f - Screen.height / _gridShiftDivisor + (Screen.height / _columnDivisor), (Screen.height / 7 + (Screen.height / 10 + Screen.height / 20) * 4) - Screen.height / 10, Screen.height / 10, Screen.height / 10), _flies[Mathf.CeilToInt(_KilledFliesKinds[9].x)-1], _style);
                    _style.fontSize = Screen.height * 75 / 768;
                    GUI.Label(new Rect(Screen.width / 2 - Screen.height / 2.4f - Screen.height / 11  - Screen.height / _gridShiftDivisor + (Screen.height / _columnDivisor), (Screen.height / 6.5f + (Screen.height / 10 + Screen.height / 20) * 4) - Screen.height / 10, Screen.height / 10, Screen.height / 10), _KilledFliesKinds[9].y
                                  +"", _style);
                }
                // Slots 10 to 17 are drawn only in modes 4 and 5, which use the narrower column
                // step set in Start.
                if (_modeNum == 4 || _modeNum == 5) {
                    if (_KilledFliesKinds[10].x != 0) {
                        GUI.backgroundColor = new Color(GUI.backgroundColor.r,GUI.backgroundColor.g,GUI.backgroundColor.b, GetAlfaEl(10));
                        GUI.contentColor = new Color(GUI.backgroundColor.r,GUI.backgroundColor.g,GUI.backgroundColor.b, GetAlfaEl(10));
                        GUI.Label(new Rect(Screen.width / 2 - Screen.height / 2.4f - Screen.height / _gridShiftDivisor + (Screen.height*2 / _columnDivisor), (Screen.height / 7) - Screen.height / 10, Screen.height / 10, Screen.height / 10), _flies[Mathf.CeilToInt(_KilledFliesKinds[10].x)-1], _style);
                        _style.fontSize = Screen.height * 75 / 768;
                        GUI.Label(new Rect(Screen.width / 2 - Screen.height / 2.4f - Screen.height / 11  - Screen.height / _gridShiftDivisor + (Screen.height*2 / _columnDivisor), (Screen.height / 6.5f) - Screen.height / 10, Screen.height / 10, Screen.height / 10), _KilledFliesKinds[10].y
                                      +"", _style);
                    }
                    if (_KilledFliesKinds[11].x != 0) {
                        GUI.backgroundColor = new Color(GUI.backgroundColor.r,GUI.backgroundColor.g,GUI.backgroundColor.b, GetAlfaEl(11));
                        GUI.contentColor = new Color(GUI.backgroundColor.r,GUI.backgroundColor.g,GUI.backgroundColor.b, GetAlfaEl(11));
                        GUI.Label(new Rect(Screen.width / 2 - Screen.height / 2.4f - Screen.height / _gridShiftDivisor + (Screen.height*2 / _columnDivisor), (Screen.height / 7 + (Screen.height / 10 + Screen.height / 20)) - Screen.height / 10, Screen.height / 10, Screen.height / 10), _flies[Mathf.CeilToInt(_KilledFliesKinds[11].x)-1], _style);
                        _style.fontSize = Screen.height * 75 / 768;
                        GUI.Label(new Rect(Screen.width / 2 - Screen.height / 2.4f - Screen.height / 11  - Screen.height / _gridShiftDivisor + (Screen.height*2 / _columnDivisor), (Screen.height / 6.5f + (Screen.height / 10 + Screen.height / 20)) - Screen.height / 10, Screen.height / 10, Screen.height / 10), _KilledFliesKinds[11].y
                                       +"", _style);
                    }
                    if (_KilledFliesKinds[12].x != 0) {
                        GUI.backgroundColor = new Color(GUI.backgroundColor.r,GUI.backgroundColor.g,GUI.backgroundColor.b, GetAlfaEl(12));
                        GUI.contentColor = new Color(GUI.backgroundColor.r,GUI.backgroundColor.g,GUI.backgroundColor.b, GetAlfaEl(12));
                        GUI.Label(new Rect(Screen.width / 2 - Screen.height / 2.4f - Screen.height / _gridShiftDivisor + (Screen.height*2 / _columnDivisor), (Screen.height / 7 + (Screen.height / 10 + Screen.height / 20) * 2) - Screen.height / 10, Screen.height / 10, Screen.height / 10), _flies[Mathf.CeilToInt(_KilledFliesKinds[12].x)-1], _style);
                        _style.fontSize = Screen.height * 75 / 768;
                        GUI.Label(new Rect(Screen.width / 2 - Screen.height / 2.4f - Screen.height / 11  - Screen.height / _gridShiftDivisor + (Screen.height*2 / _columnDivisor), (Screen.height / 6.5f + (Screen.height / 10 + Screen.height / 20) * 2) - Screen.height / 10, Screen.height / 10, Screen.height / 10), _KilledFliesKinds[12].y
                                       +"", _style);
                    }
                    if (_KilledFliesKinds[13].x != 0) {
                        GUI.backgroundColor = new Color(GUI.backgroundColor.r,GUI.backgroundColor.g,GUI.backgroundColor.b, GetAlfaEl(13));
                        GUI.contentColor = new Color(GUI.backgroundColor.r,GUI.backgroundColor.g,GUI.backgroundColor.b, GetAlfaEl(13));
                        GUI.Label(new Rect(Screen.width / 2 - Screen.height / 2.4f - Screen.height / _gridShiftDivisor + (Screen.height*2 / _columnDivisor), (Screen.height / 7 + (Screen.height / 10 + Screen.height / 20) * 3) - Screen.height / 10, Screen.height / 10, Screen.height / 10), _flies[Mathf.CeilToInt(_KilledFliesKinds[13].x)-1], _style);
                        _style.fontSize = Screen.height * 75 / 768;
                        GUI.Label(new Rect(Screen.width / 2 - Screen.height / 2.4f - Screen.height / 11  - Screen.height / _gridShiftDivisor + (Screen.height*2 / _columnDivisor), (Screen.height / 6.5f + (Screen.height / 10 + Screen.height / 20) * 3) - Screen.height / 10, Screen.height / 10, Screen.height / 10), _KilledFliesKinds[13].y
                                       +"", _style);
                    }
                    if (_KilledFliesKinds[14].x != 0) {
                        GUI.backgroundColor = new Color(GUI.backgroundColor.r,GUI.backgroundColor.g,GUI.backgroundColor.b, GetAlfaEl(14));
                        GUI.contentColor = new Color(GUI.backgroundColor.r,GUI.backgroundColor.g,GUI.backgroundColor.b, GetAlfaEl(14));
                        GUI.Label(new Rect(Screen.width / 2 - Screen.height / 2.4f - Screen.height / _gridShiftDivisor + (Screen.height*2 / _columnDivisor), (Screen.height / 7 + (Screen.height / 10 + Screen.height / 20) * 4) - Screen.height / 10, Screen.height / 10, Screen.height / 10), _flies[Mathf.CeilToInt(_KilledFliesKinds[14].x)-1], _style);
                        _style.fontSize = Screen.height * 75 / 768;
                        GUI.Label(new Rect(Screen.width / 2 - Screen.height / 2.4f - Screen.height / 11  - Screen.height / _gridShiftDivisor + (Screen.height*2 / _columnDivisor), (Screen.height / 6.5f + (Screen.height / 10 + Screen.height / 20) * 4) - Screen.height / 10, Screen.height / 10, Screen.height / 10), _KilledFliesKinds[14].y
                                       +"", _style);
                    }
                    if (_KilledFliesKinds[15].x != 0) {
                        GUI.backgroundColor = new Color(GUI.backgroundColor.r,GUI.backgroundColor.g,GUI.backgroundColor.b, GetAlfaEl(15));
                        GUI.contentColor = new Color(GUI.backgroundColor.r,GUI.backgroundColor.g,GUI.backgroundColor.b, GetAlfaEl(15));
                        // Fourth column: slots 15 to 17 at three column steps; at a height of 768
                        // slot 15's icon lands at w/2 + 12.3.
                        GUI.Label(new Rect(Screen.width / 2 - Screen.height / 2.4f - Screen.height / _gridShiftDivisor + (Screen.height*3 / _columnDivisor), (Screen.height / 7) - Screen.height / 10, Screen.height / 10, Screen.height / 10), _flies[Mathf.CeilToInt(_KilledFliesKinds[15].x)-1], _style);
                        _style.fontSize = Screen.height * 75 / 768;
                        GUI.Label(new Rect(Screen.width / 2 - Screen.height / 2.4f - Screen.height / 11  - Screen.height / _gridShiftDivisor + (Screen.height*3 / _columnDivisor), (Screen.height / 6.5f) - Screen.height / 10, Screen.height / 10, Screen.height / 10), _KilledFliesKinds[15].y
                                       +"", _style);
                    }
                    if (_KilledFliesKinds[16].x != 0) {
                        GUI.backgroundColor = new Color(GUI.backgroundColor.r,GUI.backgroundColor.g,GUI.backgroundColor.b, GetAlfaEl(16));
                        GUI.contentColor = new Color(GUI.backgroundColor.r,GUI.backgroundColor.g,GUI.backgroundColor.b, GetAlfaEl(16));
                        GUI.Label(new Rect(Screen.width / 2 - Screen.height / 2.4f - Screen.height / _gridShiftDivisor + (Screen.height*3 / _columnDivisor), (Screen.height / 7 + (Screen.height / 10 + Screen.height / 20)) - Screen.height / 10, Screen.height / 10, Screen.height / 10), _flies[Mathf.CeilToInt(_KilledFliesKinds[16].x)-1], _style);
                        _style.fontSize = Screen.height * 75 / 768;
                        GUI.Label(new Rect(Screen.width / 2 - Screen.height / 2.4f - Screen.height / 11  - Screen.height / _gridShiftDivisor + (Screen.height*3 / _columnDivisor), (Screen.height / 6.5f + (Screen.height / 10 + Screen.height / 20)) - Screen.height / 10, Screen.height / 10, Screen.height / 10), _KilledFliesKinds[16].y
                                       +"", _style);
                    }
                    if (_KilledFliesKinds[17].x != 0) {
                        GUI.backgroundColor = new Color(GUI.backgroundColor.r,GUI.backgroundColor.g,GUI.backgroundColor.b, GetAlfaEl(17));
                        GUI.contentColor = new Color(GUI.backgroundColor.r,GUI.backgroundColor.g,GUI.backgroundColor.b, GetAlfaEl(17));
                        GUI.Label(new Rect(Screen.width / 2 - Screen.height / 2.4f - Screen.height / _gridShiftDivisor + (Screen.height*3 / _columnDivisor), (Screen.height / 7 + (Screen.height / 10 + Screen.height / 20) * 2) - Screen.height / 10, Screen.height / 10, Screen.height / 10), _flies[Mathf.CeilToInt(_KilledFliesKinds[17].x)-1], _style);
                        _style.fontSize = Screen.height * 75 / 768;
                        GUI.Label(new Rect(Screen.width / 2 - Screen.height / 2.4f - Screen.height / 11  - Screen.height / _gridShiftDivisor + (Screen.height*3 / _columnDivisor), (Screen.height / 6.5f + (Screen.height / 10 + Screen.height / 20) * 2) - Screen.height / 10, Screen.height / 10, Screen.height / 10), _KilledFliesKinds[17].y
                                       +"", _style);
                    }
                }
                // The buttons wait for _showStBut, which the result coroutines set after the
                // points are saved or after the five-second fallback.
                if (_showStBut) {
                    // Full opacity, so the buttons ignore the alpha left behind by the last slot
                    // or star drawn.
                    GUI.backgroundColor = new Color(1f,1f,1f,1f);
                    GUI.contentColor = new Color(1f,1f,1f,1f);
                    if (!_newLevel) {
                        // Back loads MainMenu, resetting PlayScore first, only when the camera
                        // reports victory or game over; otherwise the click only plays the sound.
                        if (GUI.Button( new Rect(Screen.height / 100, Screen.height / 1.3f, Screen.height / 4.5f, Screen.height / 4.5f), "", _backST)) {
                            GameObject.Find("SoundCareer").audio.Play();
                            if (_cam._victory) {
                                UniversalPlayerPrefs.SetInt("PlayScore", 0);
                                UniversalPlayerPrefs.Save();
                                GameObject.Find("LOADER").SendMessage("LoadScene", "MainMenu");
                                _show = false;
                            } else if (_cam._gameOver) {
                                UniversalPlayerPrefs.SetInt("PlayScore", 0);
                                UniversalPlayerPrefs.Save();
                                GameObject.Find("LOADER").SendMessage("LoadScene", "MainMenu");
                                _show = false;
                            }
                        }
                        // Continue hides the overlay and, one second later through ST, sends
                        // ZamenitelKnopkiGo to this GameObject; after DirectToMenu it goes to
                        // MainMenu instead, again only on victory or game over.
                        if (GUI.Button( new Rect(Screen.width - Screen.height / 4.5f - Screen.height / 100, Screen.height / 1.3f, Screen.height / 4.5f, Screen.height / 4.5f), "", _ContST)) {
                            GameObject.Find("SoundCareer").audio.Play();
                            
                                if (!_directToMenu) {
                                    _show = false;
                                    StartCoroutine("ST");
                                } else if (_cam._victory) {
                                    UniversalPlayerPrefs.SetInt("PlayScore", 0);
                                    UniversalPlayerPrefs.Save();
                                    GameObject.Find("LOADER").SendMessage("LoadScene", "MainMenu");
                                    _show = false;
                                } else if (_cam._gameOver) {
                                    UniversalPlayerPrefs.SetInt("PlayScore", 0);
                                    UniversalPlayerPrefs.Save();
                                    GameObject.Find("LOADER").SendMessage("LoadScene", "MainMenu");
                                    _show = false;
                                }
                        }
                    } else {
                        // On a new level the single level button also returns to MainMenu with
                        // PlayScore reset, under the same victory or game over condition.
                        if (GUI.Button( new Rect(Screen.width - Screen.height / 4.5f - Screen.height / 20, Screen.height / 1.3f, Screen.height / 4.5f, Screen.height / 4.5f), "", _LevelST)) {
                            GameObject.Find("SoundCareer").audio.Play();
                            if (_cam._victory) {
                                UniversalPlayerPrefs.SetInt("PlayScore", 0);
                                UniversalPlayerPrefs.Save();
                                GameObject.Find("LOADER").SendMessage("LoadScene", "MainMenu");
                                _show = false;
                            } else if (_cam._gameOver) {
                                UniversalPlayerPrefs.SetInt("PlayScore", 0);
                                UniversalPlayerPrefs.Save();
                                GameObject.Find("LOADER").SendMessage("LoadScene", "MainMenu");
                                _show = false;
                            }
                        }
                    }
                }
                
                
            }
        }
        // The boss bar is drawn outside the overlay branch, so it shows during play and on any
        // screen while _bossAlfaGui is above 0.
        if (_bossAlfaGui > 0) {
            GUI.backgroundColor = new Color(GUI.backgroundColor.r,GUI.backgroundColor.g,GUI.backgroundColor.b, _bossAlfaGui);
            GUI.contentColor = new Color(GUI.backgroundColor.r,GUI.backgroundColor.g,GUI.backgroundColor.b, _bossAlfaGui);
            GUI.Label(new Rect(Screen.width/2 - Screen.height/1.7f, 0, 2*Screen.height/1.7f, Screen.height/9), _bossHealthBack, _style);
            // The fill starts at w/2 - h/1.8 and its width is 2h/1.8 * _bossShownHealth, so it
            // shrinks from the right: at a height of 768 a full bar is 853.3 pixels and 0.4 is
            // 341.3, inside a 903.5-pixel background.
            GUI.Label(new Rect(Screen.width/2 - Screen.height/1.8f, 0, 2 * Screen.height/1.8f*_bossShownHealth, Screen.height/9), "", _bossHealthStyle);
        }
        // Quit dialog, drawn last in OnGUI so it lands on top of the HUD and the boss bar; the
        // _net button resumes and the _da button quits.
        if (_showQuitInterface) {
            GUI.Label(new Rect(Screen.width / 2 - (Screen.height / 1.5f), 0, Screen.height * 4 / 3f, Screen.height / 1.28f), _GPStatBack, _style);
            _style.fontSize = Screen.height * 75 / 768;
            _style.alignment = TextAnchor.MiddleCenter;
            GUI.Label(new Rect(Screen.width / 2 - Screen.height / 2, 0, Screen.height, Screen.height / 1.2f), _questionToQuit, _style);
            if (GUI.Button( new Rect(Screen.height / 100, Screen.height / 1.3f, Screen.height / 4.5f, Screen.height / 4.5f), _net, _butStyle)) {
                GameObject.Find("SoundCareer").audio.Play();
                // Time scale must be restored before ActivateLaunch. Its WaitForSeconds runs on
                // scaled time and would never finish at 0. An ended round keeps the launcher
                // stopped, except room 3, whose game over leaves it live (WaitForStop).
                Time.timeScale = 1f;
                _showQuitInterface = false;
                if (!_cam._victory && (!_cam._gameOver || UniversalPlayerPrefs.GetInt("PrevOpenedWindow") == 3)) StartCoroutine("ActivateLaunch");
            }
            // Application.Quit ends the built player; in the Unity editor it has no effect.
            if (GUI.Button( new Rect(Screen.width - Screen.height / 4.5f - Screen.height / 100, Screen.height / 1.3f, Screen.height / 4.5f, Screen.height / 4.5f), _da, _butStyle)) {
                GameObject.Find("SoundCareer").audio.Play();
                Application.Quit();
            }
        }
    }
    
    /// <summary>
    /// Fades the bar in at one unit per second of scaled time, clamping at 1.
    /// </summary>
    private IEnumerator ShowBossHealth() {
        while (_bossAlfaGui < 1f) {
            _bossAlfaGui += Time.deltaTime;
            if (_bossAlfaGui >= 1f) {
                _bossAlfaGui = 1f;
            }
            yield return null;
        }
    }
    
    /// <summary>
    /// Records the new health, keeps the first nonzero value as the full-health reference, and
    /// starts a shrink toward the new ratio. Example: a first call with 200 followed by a call with
    /// 80 gives a target of 0.4.
    /// </summary>
    private void SetBossHealth(int _health) {
        _bossHealth = _health;
        if (_startBossHealth == 0) {
            _startBossHealth = _health;
        }
        StartCoroutine("DecreasingBossHealth");
    }
    
    /// <summary>
    /// Lowers the shown fraction by 0.1 per second until it reaches _bossHealth / _startBossHealth,
    /// then pins it there; from 1.0 to 0.4 takes about 6 seconds. The * 1f makes the division
    /// float, since 80 / 200 in ints would be 0. A target above the shown value ends the loop at
    /// once, so the bar does not grow.
    /// </summary>
    private IEnumerator DecreasingBossHealth() {
        while (_bossShownHealth > _bossHealth / (_startBossHealth * 1f)) {
            _bossShownHealth -= 0.1f * Time.deltaTime;
            if (_bossShownHealth <= _bossHealth / (_startBossHealth * 1f)) {
                _bossShownHealth = _bossHealth / (_startBossHealth * 1f);
            }
            yield return null;
        }
    }
    
    /// <summary>
    /// Fades the bar out at one unit per second, clamping at 0, after which OnGUI stops drawing it.
    /// </summary>
    private IEnumerator HideBossHealth() {
        while (_bossAlfaGui > 0f) {
            _bossAlfaGui -= Time.deltaTime;
            if (_bossAlfaGui <= 0f) {
                _bossAlfaGui = 0f;
            }
            yield return null;
        }
    }
    
    /// <summary>
    /// Alpha for result element _index. Indices 0 to 17 are fly slots (z). 19 and 20 map to slot 18's x
    /// and y. When the screen is hiding, everything follows the overall fade instead.
    /// </summary>
    private float GetAlfaEl(int _index) {
        if (_show) {
            switch (_index) {
            case 19:
                return _KilledFliesKinds[18].x;
            case 20:
                return _KilledFliesKinds[18].y;
            default:
                return _KilledFliesKinds[_index].z;
            }
        } else {
            return _alfaGui;
        }
    }
    
    /// <summary>
    /// One second after Continue, SendMessage calls ZamenitelKnopkiGo on every component of this
    /// GameObject that has it.
    /// </summary>
    private IEnumerator ST() {
        yield return new WaitForSeconds(1f);
        gameObject.SendMessage("ZamenitelKnopkiGo");
    }
    
    private IEnumerator StartAvaliable() {
        yield return new WaitForSeconds(0f);
        _showStBut = true;
    }
    
    /// <summary>
    /// Last step of the results chain: after 0.01 seconds it shows the buttons and sends
    /// ShowEnoughtPointsMessage to Kartinka.
    /// </summary>
    private IEnumerator ResumeAvaliable() {
        yield return new WaitForSeconds(0.01f);
        _showStBut = true;
        GameObject.Find("Kartinka").SendMessage("ShowEnoughtPointsMessage");
    }
    
    /// <summary>
    /// Fallback started with CountResults: five seconds later, if the buttons are still hidden, it
    /// shows them and sends the same Kartinka message. The loop body sets the flag it tests, so it
    /// runs at most once.
    /// </summary>
    private IEnumerator ResumeAvaliableDubler() {
        yield return new WaitForSeconds(5f);
        while (!_showStBut) {
            _showStBut = true;
            GameObject.Find("Kartinka").SendMessage("ShowEnoughtPointsMessage");   
        }
        
    }
    
    /// <summary>
    /// Needs a Launch component on this GameObject; GetComponent by name followed by as gives null
    /// when there is none.
    /// </summary>
    private void StopLaunch() {
        Launch _launch = gameObject.GetComponent("Launch") as Launch;
        _launch.Stop();
    }
    
    /// <summary>
    /// Waits 0.1 seconds of scaled time, then enables Launch and calls Go; it has the same Launch
    /// component requirement as StopLaunch.
    /// </summary>
    private IEnumerator ActivateLaunch() {
        yield return new WaitForSeconds(0.1f);
        Launch _launch = gameObject.GetComponent("Launch") as Launch;
        _launch.enabled = true;
        _launch.Go();
    }
    
    /// <summary>
    /// Entry point of the results screen. It must run while _alfaGui is below 1, since Update
    /// starts CountResults only inside a fade-in.
    /// </summary>
    private void ShowResults() {
        AskForLevelUp();
        _cam.Show(true);
        // Packs kinds with a nonzero KilledFly count into the first empty slots in kind order;
        // e.g. kills of kinds 3 and 7 only give slot 0 = (3, count) and slot 1 = (7, count). Start
        // wiped these keys, so the counts are from this round.
        for (int i = 1; i < 19; i++) {
            if (UniversalPlayerPrefs.GetInt("KilledFly" + i) != 0) {
                for (int j = 0; j < 18; j++) {
                    if (_KilledFliesKinds[j].x == 0f) {
                        _KilledFliesKinds[j].x = i;
                        _KilledFliesKinds[j].y = UniversalPlayerPrefs.GetInt("KilledFly" + i);
                        break;
                    }
                }
            }
        }
        // The buttons hide until counting ends; _end and _show then make Update fade the results
        // in and start CountResults.
        _showStBut = false;
        _end = true;
        _show = true;
    }
    
    /// <summary>
    /// Runs once per results screen; it starts the five-second button fallback before waiting one
    /// second.
    /// </summary>
    private IEnumerator CountResults() {
        StartCoroutine("ResumeAvaliableDubler");
        bool _plus = false;
        yield return new WaitForSeconds(1f);
        int _slot = 0;
        // Slots are scored in order and empty ones skipped, so the figures appear one after
        // another.
        while (_slot < 18) {
            if (_KilledFliesKinds[_slot].x != 0) {
                _plus = false;
                // _step grows by 20*deltaTime every frame and is added to z in full each time, so z
                // rises faster and faster. The 0.5 threshold is crossed within a few frames.
                for (float _step = 0f; _step < 1.5f; _step += 20f * Time.deltaTime) {
                    // At 60 frames per second _step takes 0, 0.33, 0.67, 1.0 and 1.33, so z runs
                    // 0, 0.33, 1.0, 2.0, 3.33: the slot scores on the third frame and finishes
                    // after five. With Time.timeScale at 0 the step stops growing and the ramp
                    // waits.
                    _KilledFliesKinds[_slot].z += _step;
                    if (_KilledFliesKinds[_slot].z > 0.5f && !_plus) {
                        // Adds kill count times that kind's cost, once per slot; e.g. 7 kills of
                        // kind 4 with _fliesCost[3] = 15 add 105.
                        _showenPoints += Mathf.CeilToInt(_KilledFliesKinds[_slot].y) * _fliesCost[Mathf.CeilToInt(_KilledFliesKinds[_slot].x)-1];
                        // In mode 4 the record follows the running total before ShowStrars adds
                        // the star bonus, so UnlimRecord holds the pre-bonus score; it is saved
                        // after the loop.
                        if (_modeNum == 4 && _showenPoints > UniversalPlayerPrefs.GetInt("UnlimRecord")) {
                            UniversalPlayerPrefs.SetInt("UnlimRecord", _showenPoints);
                        }
                        _plus = true;
                        
                    }
                    yield return null;
                }
                // Sets z to exactly 1 after the ramp has overshot.
                _KilledFliesKinds[_slot].z = 1f;
            }
            _slot++;
        }
        // Counting is done: the star block may now draw, prefs are saved, and the star fade
        // begins.
        _showStars = true;
        UniversalPlayerPrefs.Save();
        StartCoroutine("ShowStrars");
    }
    
    /// <summary>
    /// Fades in the stars, plays SoundCareer2, fades in the bonus text, then applies the bonus and
    /// banks the points.
    /// </summary>
    private IEnumerator ShowStrars() {
        yield return new WaitForSeconds(0.01f);
        // _step grows by 2 * deltaTime and is added in full each frame; at 60 frames per second x
        // passes 1 on about the ninth frame while the loop runs about thirty, and x is then set
        // back to 1.
        for (float _step = 0f; _step < 1f; _step += 2f * Time.deltaTime) {
            _KilledFliesKinds[18].x += _step;
            yield return null;
        }
        _KilledFliesKinds[18].x = 1f;
        // The sound plays between the star fade and the bonus text fade.
        GameObject.Find("SoundCareer2").audio.Play();
        if (_KilledFliesKinds[18].x >= 1f) {
            for (float _step = 0f; _step < 1f; _step += 2f * Time.deltaTime) {
                _KilledFliesKinds[18].y += _step;
                yield return null;
            }
            _KilledFliesKinds[18].y = 1f;
        }
        // The bonus is rounded up: 840 points with 33% add ceil(277.2) = 278, for 1118. With no
        // stars the score stays as it is.
        if (_cam._starsResult != 0) {
            _showenPoints = _showenPoints
            + Mathf.CeilToInt(_showenPoints * _plusPerc[(_modeNum-1)*3+_cam._starsResult-1]/100f);
        }
        // The final score, bonus included, is added to both POINTS and TotalPointsCollectedStat
        // and saved before the buttons come back.
        UniversalPlayerPrefs.SetInt("POINTS", UniversalPlayerPrefs.GetInt("POINTS")+ _showenPoints);
        UniversalPlayerPrefs.SetInt("TotalPointsCollectedStat", UniversalPlayerPrefs.GetInt("TotalPointsCollectedStat") + _showenPoints);
        UniversalPlayerPrefs.Save();
        StartCoroutine("ResumeAvaliable");
    }
    
    /// <summary>
    /// Counts kinds 1 to 18 whose lifetime TotalKilledFly has reached FliesForLevel; only all 18
    /// set _newLevel, so 17 done leaves it false. This method never clears the flag.
    /// </summary>
    private void AskForLevelUp() {
        int _kindsDone = 0;
        for (int _i = 0; _i < 18; _i++) {
            if (UniversalPlayerPrefs.GetInt("FliesForLevel" + (_i+1)) <=
                UniversalPlayerPrefs.GetInt("TotalKilledFly" + (_i+1))) {
                _kindsDone++;
            }
        }
        if (_kindsDone == 18) {
            _newLevel = true;
        }
    }
    
    /// <summary>
    /// Free-play start: one second after the click it enables Launch, starts the timer, sends
    /// Welcome while Badge1 is not 1 and WhatTimeIsIt, and marks NotFirstStart on the first start.
    /// </summary>
    private IEnumerator StartLaunchAtTheBegining() {
        yield return new WaitForSeconds(1f);
        Launch _launch = gameObject.GetComponent("Launch") as Launch;
        _launch.enabled = true;
        _cam._starttime = Mathf.Floor(Time.time);
        _cam._watchLaunched = true;
        if (UniversalPlayerPrefs.GetInt("Badge1") != 1) {
            GameObject.Find("Statistic").SendMessage("Welcome");
        }
        GameObject.Find("Statistic").SendMessage("WhatTimeIsIt");
        if (UniversalPlayerPrefs.GetInt("NotFirstStart") != 1) {
            UniversalPlayerPrefs.SetInt("NotFirstStart", 1);
            UniversalPlayerPrefs.Save();
        }
    }
}
