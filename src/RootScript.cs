/*
 * Drives a hub scene where one root animation clip travels between thirteen windows, each
 * described by a WindowFrame of key frames on that clip. Update steers the clip toward the stop
 * frame of the window in newScene. When skipFlyIns is cleared it plays that window's fly-in and
 * then loads the window's scene; when the PrevOpenedWindow preference holds a window number, it
 * plays that fly-in backwards instead. scrollControls lets horizontal swipes scrub the clip and
 * picks newScene from where it lands. WindowTouched, AskToUnlock and TestOfUnlock gate windows
 * through persistent UnlockWin, OpenWin, SceneDone and POINTS values. Start must build the frame
 * table and window list before Update uses them, and control stays off until PlayAnim's delay
 * ends.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class RootScript : MonoBehaviour {
	public GameObject windowsHolder;
	public GameObject touchesManager;

	public int newScene = 1;
	public bool skipFlyIns = true;
	/// <summary>
	/// Speed given to a window's own Take 0010 clip when openCurrWindow starts it;
	/// OpenedWindowsTest uses 100 instead so already opened windows snap open.
	/// </summary>
	private const float windowOpenAnimSpeed = 1; 

	/// <summary>
	/// Key frames of one window on the root clip: the root parks between animStopFrame and
	/// animContinueFrame, and the fly-in runs from animStopFrame to flyInLastFrame; the two
	/// open-anim frames bound the window's own Take 0010 clip.
	/// </summary>
	private class WindowFrame {
		public uint animStopFrame;
		public uint flyInLastFrame; 
		public uint animContinueFrame;
		public uint openAnimStartFrame;
		public uint openAnimStopFrame;

		public WindowFrame(uint animStopFrame, uint flyInLastFrame, uint animContinueFrame, uint openAnimStartFrame, uint openAnimStopFrame) {
			this.animStopFrame = animStopFrame;
			this.flyInLastFrame = flyInLastFrame;
			this.animContinueFrame = animContinueFrame;

			// Open-anim frames are given 2560 higher than the frames compared against each
			// window's Take 0010 clip, so window 2's 2595..2620 becomes 35..60 and window 1's
			// becomes 0..30.
			this.openAnimStartFrame = openAnimStartFrame - windowOpenAnimShift;
			this.openAnimStopFrame = openAnimStopFrame - windowOpenAnimShift;
		}
	}

	/// <summary>
	/// WindowFrame table indexed by window number; index 0 is a placeholder so windows[i] matches
	/// window i.
	/// </summary>
	ArrayList windows = new ArrayList();
	/// <summary>
	/// Window GameObjects stored 0-based; read them through getWindow, which takes the 1-based
	/// number.
	/// </summary>
	ArrayList windowsGameObjects = new ArrayList();

	public bool isActive = true;

	private TouchesManager TouchesManager;
	public TouchExtended TouchExtended;

	public AnimationState rootAnim;    
	public float animSpeed = 0.5f;
	public float AllAnimSpeed = 1.0f;
	public float SkipanimSpeed = 3.0f;
	/// <summary>
	/// Tolerance in clip frames for every frame comparison, so a frame within one frame of a target
	/// counts as reached.
	/// </summary>
	private const float eps = 1.0f;
	private const uint windowOpenAnimShift = 2560;

	public bool isScrolling = false;
	public bool isScrollingLR = false;
	/// <summary>
	/// Converts a touch's horizontal delta into seconds of root-clip time while scrubbing.
	/// </summary>
	private const float scrollK = 0.008f;

	public GUIScript _gui;
	public int score;
	public int[] levelCosts;
	public int[] windowsState;
	public int gameMode;
	public int[] nextGameFliesNum; 
	/// <summary>
	/// Last window reachable by scrolling: 12 until the laboratory is discovered, then 13.
	/// </summary>
	public int _sceneDiscoveryIndex = 12;

	public bool _control = false;
	public bool _spendingAsk = false; 
	public bool _notEnoughtMoney = false;
	public int _trade;
	public bool _mastermode = false;
	public AudioSource _audio;

	private bool _unlocking = false;
	private bool _loading = false;
	private bool _UpPolkaMessage = false;
	/// <summary>
	/// Delay before PlayAnim gives control and starts the root clip; Start shortens it to 2.9 s
	/// when returning from a window on a non-first start.
	/// </summary>
	private float _playAnimWait = 3.7f;
	
	// Use this for initialization
	void Start () {
		UniversalPlayerPrefs.Save ();
		// Window 1 is unlocked on every start, so at least one window can always be entered.
		UniversalPlayerPrefs.SetInt ("UnlockWin1", 1);
		UniversalPlayerPrefs.Save ();

		if (UniversalPlayerPrefs.GetInt ("MasterMode") == 1){
			_mastermode = true;
			_gui.ActivationFlyNubers (true);
		}

		if (UniversalPlayerPrefs.GetInt ("LaboratoryIsDiscovered") == 1) {
			_sceneDiscoveryIndex = 13;
		}
		rootAnim = animation["Take 001"];
		// The root clip stays frozen until PlayAnim sets a speed.
		rootAnim.speed = 0.0f;
		
		TouchesManager = (TouchesManager) (touchesManager.GetComponent("TouchesManager"));

		windows.Add(new WindowFrame(0, 0, 0, 0, 0));
		windows.Add(new WindowFrame(460, 515, 530, windowOpenAnimShift, 2590));
		windows.Add(new WindowFrame(620, 675, 690, 2595, 2620));
		windows.Add(new WindowFrame(780, 845, 860, 2625, 2650));
		windows.Add(new WindowFrame(930, 985, 1000, 3170, 3195));
		windows.Add(new WindowFrame(1120, 1175, 1190, 2655, 2735));
		windows.Add(new WindowFrame(1280, 1335, 1350, 2740, 2800));
		windows.Add(new WindowFrame(1460, 1505, 1520, 2810, 2850));
		windows.Add(new WindowFrame(1605, 1660, 1675, 2855, 2875));
		windows.Add(new WindowFrame(1820, 1875, 1890, 2880, 2920));//Wind_9
		windows.Add(new WindowFrame(1985, 2040, 2055, 2925, 3005));
		windows.Add(new WindowFrame(2150, 2205, 2220, 3010, 3075));
		windows.Add(new WindowFrame(2315, 2370, 2385, 3080, 3115));
		windows.Add(new WindowFrame(2485, 2540, 2555, 3120, 3165));

		// Window objects are found by the name pattern "gorod (Window_N)", and each one's open
		// clip is frozen at its current time.
		for (int i = 1; i < 14; i++) {
			windowsGameObjects.Add(GameObject.Find("gorod (Window_" + i + ")"));
			getWindow(i).animation["Take 0010"].speed = 0.0f;
		}

		Application.targetFrameRate = 30;
		// Runs after the window list exists, because it reads each window's clip through
		// getWindow.
		OpenedWindowsTest ();

		if (UniversalPlayerPrefs.GetInt ("PrevOpenedWindow") != -1 && UniversalPlayerPrefs.GetInt ("NotFirstStart") == 1) {
			_playAnimWait = 2.9f;
		}
		StartCoroutine ("PlayAnim");
	}

	// Update is called once per frame
	void Update () {
		if (isActive) {
			// ускоренное движение
			if (animSpeed != AllAnimSpeed) {
				if(UniversalPlayerPrefs.GetInt("NotFirstStart") == 1)
				{
					if (TouchesManager.touches.Count > 0){
						animSpeed = SkipanimSpeed;
					}
				}
				else
				{
					UniversalPlayerPrefs.SetInt("PrevOpenedWindow", -1); // на случай выхода во время анимации первого запуска
				}
			}

			// -1 means browsing the hub; any other value is the window whose fly-in must be played
			// backwards after returning from its scene.
			if (UniversalPlayerPrefs.GetInt("PrevOpenedWindow") == -1)
			{
				if (TouchesManager.scriptIsActive(0) && _control)
				{
					scrollControls();
				}

				if (!isScrolling) {
					if (skipFlyIns){
						// Example for window 1 (stop 460, continue 530): frame 400 plays forward,
						// frame 600 plays backward, and frame 470 stops, then the loop below snaps
						// it to 461.
						if (rootAnim.time * rootAnim.clip.frameRate - ((WindowFrame)windows[newScene]).animStopFrame < -eps) {
							if (rootAnim.speed != animSpeed){
								rootAnim.speed = animSpeed;
							}
						}
						else if (rootAnim.time * rootAnim.clip.frameRate - ((WindowFrame)windows[newScene]).animContinueFrame > eps){
							if (rootAnim.speed != -animSpeed){
								rootAnim.speed = -animSpeed;
							}
						}
						else if(rootAnim.speed != 0.0f) {
							// Arrival: stopping here is what ends the sped-up opening travel,
							// triggers the first-start sequence, and shows unlock rewards for the
							// window just unlocked.
							rootAnim.speed = 0.0f;
							animSpeed = AllAnimSpeed;
							
							if (UniversalPlayerPrefs.GetInt("NotFirstStart") == 0)
							{
								StartCoroutine("FirstStart");
							}
							
							if (_unlocking)
							{
								GameObject[] rewardsOfUnlocking = GameObject.FindGameObjectsWithTag("winprice");
								foreach (GameObject _reward in rewardsOfUnlocking){
									_reward.SendMessage ("Appear", newScene);
								}
							}
						}
						
						// защита и перемотка анимации в зависимости от состояния сцены
						for (int i = 1; i < windows.Count; i++)
						{
							// Any window whose stop..continue band the playhead enters is jumped
							// over, to continue-1 going forward or stop+1 otherwise, so passing
							// windows never shows their fly-in. This also snaps a newly stopped
							// root to stop+1.
							if ((rootAnim.time * rootAnim.clip.frameRate - ((WindowFrame)windows[i]).animContinueFrame < -eps) && 
							    (rootAnim.time * rootAnim.clip.frameRate - ((WindowFrame)windows[i]).animStopFrame > eps))
							{
								if (rootAnim.speed > 0.0f)
								{
									rootAnim.time = (((WindowFrame)windows[i]).animContinueFrame - eps) / rootAnim.clip.frameRate;
								}
								else
								{
									rootAnim.time = (((WindowFrame)windows[i]).animStopFrame + eps) / rootAnim.clip.frameRate;
								}
							}
						}
					}
					else
					{
						// A fly-in is only allowed into an opened window; otherwise skipFlyIns is
						// restored and the root stays parked.
						if(UniversalPlayerPrefs.GetInt("OpenWin" + newScene) == 1) {
							// This starts once, on the first frame of the fly-in; LoadWinCor sets GUI
							// mode 2 and loads "scene_" + newScene after 1.2 s.
							if (!_loading)
							{
								_loading = true;
								StartCoroutine("LoadWinCor");
							}
							
							// A stopped root already past the fly-in's last frame is sent back to
							// the fly-in start.
							if (rootAnim.time * rootAnim.clip.frameRate - ((WindowFrame)windows[newScene]).flyInLastFrame > eps && rootAnim.speed == 0.0f)
							{
								rootAnim.time = (((WindowFrame)windows[newScene]).animStopFrame + eps) / rootAnim.clip.frameRate;
							}
							
							if (rootAnim.time * rootAnim.clip.frameRate - ((WindowFrame)windows[newScene]).flyInLastFrame < -eps)
							{
								if (rootAnim.speed == 0.0f)
								{
									rootAnim.speed = animSpeed;
								}
							}
							else
							{
								// End of fly-in: storing the window in PrevOpenedWindow makes the
								// next start of this scene play the fly-in backwards out of it.
								rootAnim.speed = 0.0f;
								UniversalPlayerPrefs.SetInt("PrevOpenedWindow", newScene);
							}
						}
						else{
							skipFlyIns = true;
						}
					}
				}
			}
			else
			{
				// If the playhead is outside the fly-in segment, it jumps to flyInLast-1 and plays
				// backwards. The -20 margin leaves room for the stop check below to fire first:
				// for window 1 it plays from 514 back to below 459.
				if (rootAnim.time * rootAnim.clip.frameRate - ((WindowFrame)windows[UniversalPlayerPrefs.GetInt("PrevOpenedWindow")]).flyInLastFrame > eps || 
				    (rootAnim.time * rootAnim.clip.frameRate - ((WindowFrame)windows[UniversalPlayerPrefs.GetInt("PrevOpenedWindow")]).animStopFrame < -20))
				{
					rootAnim.time = (((WindowFrame)windows[UniversalPlayerPrefs.GetInt("PrevOpenedWindow")]).flyInLastFrame - eps) / rootAnim.clip.frameRate;
					rootAnim.speed = -animSpeed;
						
					if (!animation.isPlaying)
					{
						animation.Play();
					}
				}
				
				// Once back before the stop frame, browsing resumes at that window, and
				// TestOfUnlock may immediately retarget newScene to a newly unlocked window.
				if (rootAnim.time * rootAnim.clip.frameRate - ((WindowFrame)windows[UniversalPlayerPrefs.GetInt("PrevOpenedWindow")]).animStopFrame < -eps)
				{
					rootAnim.speed = 0.0f;
					
					newScene = UniversalPlayerPrefs.GetInt("PrevOpenedWindow");
					UniversalPlayerPrefs.SetInt("PrevOpenedWindow", -1);
					TestOfUnlock();
				}
			}

			//анимация окон
			for (int i = 1; i < 14; i++)
			{
				// Freezes each window's open clip once it passes its open-stop frame, which is how
				// both openCurrWindow and OpenedWindowsTest end their animation.
				if (getWindow(i).animation["Take 0010"].time * getWindow(i).animation["Take 0010"].clip.frameRate - ((WindowFrame)windows[i]).openAnimStopFrame > eps)
				{
					getWindow(i).animation["Take 0010"].speed = 0.0f;
				}
			}
		}
		else {
			// While inactive, the root clip is frozen each frame.
			rootAnim.speed = 0.0f;
		}
	}

	/// <summary>
	/// Moves the target within 1..13; Update then drives the root to the new window's stop frame.
	/// </summary>
	public void goToNextScene()
	{
		if(newScene < 13) {
			newScene ++;
			skipFlyIns = true;
		}
	}

	public void goToPrevScene()
	{
		if(newScene > 1) {
			newScene --;
			skipFlyIns = true;
		}
	}

	public void flyInCurrWindow()
	{
		skipFlyIns = false;
	}

	public void closeCurrWindow()
	{
		// Rewinds the window's open clip to its start frame and freezes it there, showing the
		// window closed.
		getWindow(newScene).animation["Take 0010"].time = ((WindowFrame)windows[newScene]).openAnimStartFrame / getWindow(newScene).animation["Take 0010"].clip.frameRate;
		getWindow(newScene).animation["Take 0010"].speed = 0.0f;
		getWindow(newScene).animation.Play();
	}

	/// <summary>
	/// The clip restarts only if it is still within 3 frames of its start, so an already open
	/// window is not replayed.
	/// </summary>
	public void openCurrWindow() {
		if(getWindow(newScene).animation["Take 0010"].time <= (((WindowFrame)windows[newScene]).openAnimStartFrame + 3) / getWindow(newScene).animation["Take 0010"].clip.frameRate) {
			getWindow(newScene).animation["Take 0010"].time = ((WindowFrame)windows[newScene]).openAnimStartFrame / getWindow(newScene).animation["Take 0010"].clip.frameRate;
			getWindow(newScene).animation["Take 0010"].speed = windowOpenAnimSpeed;
		}

		// для невылетающих окон
		UniversalPlayerPrefs.SetInt("OpenWin" + newScene, 1);
		// The OpenWin flag persists the opened state; OpenedWindowsTest restores it on the next
		// start.
		UniversalPlayerPrefs.Save();
	}

	/// <summary>
	/// When _fromInn is set, window 5 becomes the target that Update returns to.
	/// </summary>
	public void StopControl(bool _fromInn)
	{
		_control = false;
		if (_fromInn) {
			newScene = 5;
		}
	}

	public void BackControl()
	{
		_control = true;
	}
	
	/// <summary>
	/// isScrolling is cleared on every call and set again only while a swipe is active, so Update
	/// resumes steering as soon as swipes end.
	/// </summary>
	public void scrollControls()
	{
		if (_control){
			if (isScrolling)
			{
				isScrolling = false;
			} 
			
			isScrollingLR = false;
			
			foreach (TouchExtended touch in TouchesManager.touches)
			{
				if (touch.isSwipe())
				{
					isScrolling = true;
					rootAnim.speed = 0;
					
					if (touch.swipeDirection() == 0 || touch.swipeDirection() == 1)
					{
						/** по горизонтали */
						isScrollingLR = true;
						
						// The move is allowed only if the resulting frame stays more than one
						// frame past window 1's stop frame, which keeps the playhead from
						// scrolling before the first window.
						if (skipFlyIns
						    && (((rootAnim.time - touch.deltaPosSinceUpdate.x * scrollK) * rootAnim.clip.frameRate)
						    - ((WindowFrame)windows[1]).animStopFrame) > 1) {
							
							// Direction 0 is blocked once the playhead is within one frame of
							// window _sceneDiscoveryIndex's stop frame. The check uses the full
							// delta, but only half of it is applied.
							if (!(rootAnim.time * rootAnim.clip.frameRate - ((WindowFrame)windows[_sceneDiscoveryIndex]).animStopFrame > -1 && touch.swipeDirection() == 0))
							{
								rootAnim.time -= touch.deltaPosSinceUpdate.x * scrollK / 2;
							}

							ShelvesScript _shelves = (ShelvesScript)(GameObject.Find ("Shelves").GetComponent("ShelvesScript"));
							_shelves.updateShelvesPos();

							// For each window before the discovery limit, a playhead landing
							// inside that window's band is pushed out in the swipe direction.
							// Direction 0 goes past the continue frame unless the target is the
							// limit window, and direction 1 goes before the stop frame.
							for (int i = 1; i < _sceneDiscoveryIndex; i++)
							{
								if (rootAnim.time * rootAnim.clip.frameRate - ((WindowFrame)windows[i]).animStopFrame > 1 &&
								    rootAnim.time * rootAnim.clip.frameRate - ((WindowFrame)windows[i]).animContinueFrame < -1 &&
								    touch.swipeDirection() == 0 && 
								      newScene != _sceneDiscoveryIndex)
								{
									rootAnim.time = (((WindowFrame)windows[i]).animContinueFrame + eps) / rootAnim.clip.frameRate;
								}
								
								if (rootAnim.time * rootAnim.clip.frameRate - ((WindowFrame)windows[i]).animStopFrame > 1 &&
								    rootAnim.time * rootAnim.clip.frameRate - ((WindowFrame)windows[i]).animContinueFrame < -1 &&
								    touch.swipeDirection() == 1)
								{
									rootAnim.time = (((WindowFrame)windows[i]).animStopFrame - eps) / rootAnim.clip.frameRate;
								}
								
								// Between window i's continue frame and window i+1's stop frame,
								// newScene is chosen by position and direction. For windows 1 and
								// 2 the span is 90 frames, giving thresholds 535 and 615:
								// direction 0 past 535 targets window 2, direction 1 below 615
								// targets window 1, and otherwise only the outer eighteenths
								// decide.
								if (i <= _sceneDiscoveryIndex - 1 && 
								    (rootAnim.time * rootAnim.clip.frameRate - ((WindowFrame)windows[i + 1]).animStopFrame < -1 &&
								    rootAnim.time * rootAnim.clip.frameRate - ((WindowFrame)windows[i]).animContinueFrame > 1))
								{
									if ((rootAnim.time * rootAnim.clip.frameRate > 
									    (((WindowFrame)windows[i]).animContinueFrame + 
									                                 (((WindowFrame)windows[i+1]).animStopFrame - 
									 						          ((WindowFrame)windows[i]).animContinueFrame) / 18)) && 
									    touch.swipeDirection() == 0)
									{
										newScene = i + 1;
									}
									else if ((rootAnim.time * rootAnim.clip.frameRate < 
									             (((WindowFrame)windows[i]).animContinueFrame + 
									         (((WindowFrame)windows[i+1]).animStopFrame - 
									 		((WindowFrame)windows[i]).animContinueFrame) * 17 / 18)) && 
									    touch.swipeDirection() == 1)
									{
										newScene = i;
									}
									else if (rootAnim.time * rootAnim.clip.frameRate < 
									         (((WindowFrame)windows[i]).animContinueFrame + 
									         (((WindowFrame)windows[i+1]).animStopFrame - 
									  		 ((WindowFrame)windows[i]).animContinueFrame) / 18))
									{
										newScene = i;
									}
									else if (rootAnim.time * rootAnim.clip.frameRate > 
									         (((WindowFrame)windows[i]).animContinueFrame + 
									         (((WindowFrame)windows[i+1]).animStopFrame - 
									 		 ((WindowFrame)windows[i]).animContinueFrame) * 17 / 18))
									{
										newScene = i + 1;
									}
								}
							}						
						}
						else{
							isScrolling = false;
						}
					}
				}
			}
		}
	}
	
 	/// <summary>
 	/// Acts only in GUI mode 1 and on an unlocked window. An opened window either flies in directly
 	/// in master mode or asks the window to show its task; an unopened one starts the unlock
 	/// prompt.
 	/// </summary>
 	public void WindowTouched(GameObject _goWin)
 	{
		if(_gui._mode == 1) {
			if(UniversalPlayerPrefs.GetInt("UnlockWin" + newScene) == 1) {
				if(UniversalPlayerPrefs.GetInt("OpenWin" + newScene) == 1) {
					if(_mastermode) {
						flyInCurrWindow();
						GameObject stats = GameObject.Find ("Statistic");
						stats.SendMessage("SceneChosen", newScene);
					}
					else {
						_goWin.SendMessage ("ShowTask");
					}
				}
				else {
					AskToUnlock(newScene);
				}
			}
 		}
	}

	/// <summary>
	/// Takes a 1-based window number; 0 or values above 13 are outside the list.
	/// </summary>
	public GameObject getWindow(int windowNumber)
	{
		return (GameObject)(windowsGameObjects[windowNumber - 1]);
	}

	/// <summary>
	/// Prompts only while the root is stopped and no prompt is already pending; either outcome
	/// disables scrolling and switches the GUI to mode 2.
	/// </summary>
	private void AskToUnlock(int _winnum)
	{
		if (rootAnim.speed == 0 && !_spendingAsk && !_notEnoughtMoney)
		{
			// levelCosts is indexed from 0, so window n costs levelCosts[n-1].
			if (UniversalPlayerPrefs.GetInt ("POINTS") >= levelCosts [_winnum - 1])
			{
				_trade = levelCosts[_winnum-1];
				_spendingAsk = true;
				_control = false;
				_gui.SetRoomTexture(_winnum);
			}
			else
			{
				_notEnoughtMoney = true;
				_control = false;
				_gui.SetRoomTexture(_winnum);
			}
			_gui._mode = 2;
		}
	}

	private void OpenedWindowsTest()
	{
		for (int i = 1; i <= 13; i++) {
			if (UniversalPlayerPrefs.GetInt ("OpenWin" + i) == 1 && 
			    getWindow (i).animation ["Take 0010"].time <= (((WindowFrame)windows [i]).openAnimStartFrame + 3) / getWindow (i).animation ["Take 0010"].clip.frameRate) {
				getWindow (i).animation ["Take 0010"].time = ((WindowFrame)windows [i]).openAnimStartFrame / getWindow (i).animation ["Take 0010"].clip.frameRate;
				// Speed 100 makes already opened windows reach their open pose almost at once;
				// Update then freezes them at the open-stop frame.
				getWindow (i).animation ["Take 0010"].speed = 100;
			}
		}
	}

	/// <summary>
	/// First-run sequence started on arrival: open the current window, wait 0.8 s, then fly into it
	/// and set TotalFlies to 10.
	/// </summary>
	private IEnumerator FirstStart()
	{
		openCurrWindow ();
		
		yield return new WaitForSeconds(0.8f);
		
		flyInCurrWindow ();
		
		UniversalPlayerPrefs.SetInt("TotalFlies", 10);
		UniversalPlayerPrefs.Save ();
	}

	/// <summary>
	/// After 0.6 s, sends ShowLevelReward to the object named Shelves.
	/// </summary>
	private IEnumerator LevelReward()
	{
		yield return new WaitForSeconds (0.6f);
		
		GameObject shelves = GameObject.Find ("Shelves");
		shelves.SendMessage ("ShowLevelReward");
	}

	private IEnumerator LoadWinCor()
	{
		_gui._mode = 2;

		yield return new WaitForSeconds(1.2f);

		GameObject loader = GameObject.Find ("LOADER");
		loader.SendMessage ("LoadScene", "scene_" + newScene);
	}

	private void TestOfUnlock()
	{
		// UnlockWindow holds the progression stage. Each call can advance at most one stage, once
		// that stage's required scenes are done, and moves to the first newly unlocked window. For
		// example, stage 4 with scenes 7 and 8 done unlocks 5, 9 and 10 and targets 5.
		switch(UniversalPlayerPrefs.GetInt("UnlockWindow")) {
		case 0:
			if(UniversalPlayerPrefs.GetInt("SceneDone1") == 1) {
				UniversalPlayerPrefs.SetInt("UnlockWindow", 1);
				UniversalPlayerPrefs.SetInt("UnlockWin2", 1);
				UniversalPlayerPrefs.Save ();
				UnlockWindows(2);
			}
			break;
		case 1:
			if(UniversalPlayerPrefs.GetInt("SceneDone2") == 1) {
				UniversalPlayerPrefs.SetInt("UnlockWindow", 2);
				UniversalPlayerPrefs.SetInt("UnlockWin3", 1);
				UniversalPlayerPrefs.SetInt("UnlockWin4", 1);
				UniversalPlayerPrefs.Save ();
				UnlockWindows(3);
			}
			break;
		case 2: 
			if (UniversalPlayerPrefs.GetInt ("SceneDone3") == 1 && UniversalPlayerPrefs.GetInt ("SceneDone4") == 1) {
				UniversalPlayerPrefs.SetInt ("UnlockWindow", 3);
				UniversalPlayerPrefs.SetInt ("UnlockWin6", 1);
				UniversalPlayerPrefs.Save ();
				UnlockWindows (6);
			}
			break;
		case 3:
			if(UniversalPlayerPrefs.GetInt("SceneDone6") == 1) {
				UniversalPlayerPrefs.SetInt("UnlockWindow", 4);
				UniversalPlayerPrefs.SetInt("UnlockWin7", 1);
				UniversalPlayerPrefs.SetInt("UnlockWin8", 1);
				UniversalPlayerPrefs.Save ();
				UnlockWindows(7);
			}
			break;
		case 4:
			if(UniversalPlayerPrefs.GetInt("SceneDone7") == 1 && UniversalPlayerPrefs.GetInt("SceneDone8") == 1) {
				UniversalPlayerPrefs.SetInt("UnlockWindow", 5);
				UniversalPlayerPrefs.SetInt("UnlockWin5", 1);
				UniversalPlayerPrefs.SetInt("UnlockWin9", 1);
				UniversalPlayerPrefs.SetInt("UnlockWin10", 1);
				UniversalPlayerPrefs.Save ();
				UnlockWindows(5);
			}
			break;
		case 5:
			if(UniversalPlayerPrefs.GetInt("SceneDone5") == 1 && UniversalPlayerPrefs.GetInt("SceneDone9") == 1 && UniversalPlayerPrefs.GetInt("SceneDone10") == 1) {
				UniversalPlayerPrefs.SetInt("UnlockWindow", 6);
				UniversalPlayerPrefs.SetInt("UnlockWin11", 1);
				UniversalPlayerPrefs.Save ();
				UnlockWindows(11);
			}
			break;
		case 6:
			if(UniversalPlayerPrefs.GetInt("SceneDone11") == 1) {
				UniversalPlayerPrefs.SetInt("UnlockWindow", 7);
				UniversalPlayerPrefs.SetInt("UnlockWin12", 1);
				UniversalPlayerPrefs.Save ();
				UnlockWindows(12);
			}
			break;
		case 7:
			if(UniversalPlayerPrefs.GetInt("SceneDone12") == 1) {
				UniversalPlayerPrefs.SetInt("UnlockWindow", 8);
				UniversalPlayerPrefs.SetInt("UnlockWin13", 1);
				UniversalPlayerPrefs.SetInt("LaboratoryIsDiscovered", 1);
				UniversalPlayerPrefs.Save ();
				UnlockWindows(13);
				// Stage 7 also lets scrolling reach window 13 at once, matching what Start does on
				// later runs.
				_sceneDiscoveryIndex = 13;
			}
			break;
		default: break;
		}
	}

	/// <summary>
	/// A nonzero number disables control and sends the root to that window with _unlocking set, so
	/// reward objects tagged winprice get Appear on arrival. Passing 0 restores control and clears
	/// the flag.
	/// </summary>
	public void UnlockWindows(int _winnum)
	{
		if(_winnum != 0) {
			_control = false;
			
			newScene = _winnum;
			skipFlyIns = true;
			_unlocking = true;
		}
		else{
			_control = true;
			_unlocking = false;
		}
	}

	public void ControlTrue()
	{
		_control = true;
	}

	/// <summary>
	/// animSpeed 0.9 differs from AllAnimSpeed, which keeps Update's touch-to-skip path live until
	/// the root first arrives.
	/// </summary>
	private IEnumerator PlayAnim()
	{
		yield return new WaitForSeconds (_playAnimWait);
		_control = true;
		animSpeed = 0.9f;
		rootAnim.speed = 0.9f;
	}
}
