/*
 * Builds a random task of ten flies, chooses its game mode and shows it on a fading panel where
 * the player can start it or back out. Start runs GenerateTask as a coroutine. After a random
 * delay, it draws ten fly kinds limited by the saved LEVEL and sums their per-kind limits into
 * three star thresholds; on a first run it writes the task to UniversalPlayerPrefs at once.
 * ShowTask then picks the mode and slogan and sets _show, which Update turns into a fading alpha
 * that OnGUI reads each frame. OnGUI indexes _flies with _FliesKinds, so the kinds must be drawn
 * before the panel appears.
 */
using System.Xml;

using System.IO;

using UnityEngine;

using System.Collections;

public class TaskGenerator : MonoBehaviour {
public bool _labTaskGenerator;

	public RootScript _root;
	public GUIScript _gui;

	public int _destPoints = 5000;
	
	/// <summary>
	/// Modes 1 to 3 show star thresholds, 4 shows the saved unlimited record and 5 is set for a lab
	/// generator. OnGUI indexes _modesT with _modeNum minus one, so it needs an entry for each mode
	/// in use.
	/// </summary>
	public int _modeNum;
	/// <summary>
	/// Sums of _timeLimits over the ten drawn kinds, one per star level. Mode 2 displays them and
	/// both save paths write them as StTime0 to StTime2.
	/// </summary>
	public int _StTime0, _StTime1, _StTime2;
	/// <summary>
	/// Sums of _destructionLimits over the ten drawn kinds. Mode 3 displays them floored with a
	/// percent sign and both save paths write them as DestLim0 to DestLim2.
	/// </summary>
	public float _DestLim0, _DestLim1, _DestLim2;

	/// <summary>
	/// Mode drawn by GenerateTask for a non-lab task; ShowTask uses it only when the saved GameMode
	/// is 0.
	/// </summary>
	private int _randomMode = 1;
	
	/// <summary>
	/// Panel alpha, moved toward 1 or 0 by Update; OnGUI draws nothing unless it is above 0.
	/// </summary>
	private float _alfaGui;

	private bool _show;

	public Texture2D _GPStatBack, _star;

	private GUIStyle _style;

	/// <summary>
	/// Fly icons, indexed with a kind minus one, so kinds up to 18 need 18 entries.
	/// </summary>
	public Texture2D[] _flies;
	public Texture2D[] _modesT;
	/// <summary>
	/// Ten drawn kinds, each from 1 upward, which OnGUI and the save paths read by position 0 to 9.
	/// </summary>
	public int[] _FliesKinds;
	
	/// <summary>
	/// Per-kind limit tables indexed with the kind minus one, each giving three destruction limits
	/// and three time limits.
	/// </summary>
	public FlyNumbers[] _numbers;

	private string _slogan = "";

	private XmlTextReader reader;

	void Start() {	
		// GUIStyle is a class, so this shares the GUI script's style object and the alignment and
		// font size changes in OnGUI apply to it too.
		_style = _gui._invisibleSt;		
		
		StartCoroutine("GenerateTask");
	}

	/// <summary>
	/// The alpha moves by one per second, so a full fade takes about a second; the step is not
	/// clamped, so it can end slightly past 1 or below 0.
	/// </summary>
	void Update() {
		if (_show && _alfaGui < 1f)
			_alfaGui += 1.0f * Time.deltaTime;
		if (!_show && _alfaGui > 0f)
			_alfaGui -= 1.0f * Time.deltaTime;
	}
	
	void OnGUI () {

		if (_alfaGui > 0f){

			GUI.backgroundColor = new Color(GUI.backgroundColor.r, GUI.backgroundColor.g, GUI.backgroundColor.b, _alfaGui);
			GUI.contentColor = new Color(GUI.backgroundColor.r, GUI.backgroundColor.g, GUI.backgroundColor.b, _alfaGui);
			
			_style.alignment = TextAnchor.MiddleCenter;
			// The background is 4/3 as wide as the screen is high and centred horizontally: at a
			// height of 768 it is 1024 wide, starts at half the width minus 512 and is 600 tall.
			GUI.Label(new Rect(Screen.width / 2 - Screen.height * 2 / 3f,0,(Screen.height * 4 / 3f), Screen.height / 1.28f), _GPStatBack, _style);

			GUI.Label(new Rect(Screen.width / 2 + Screen.height / 7 - Screen.height / 5.6f + (Screen.height / 22), Screen.height / 7.5f - Screen.height / 10,Screen.height / 2.8f, Screen.height / 2.8f * 682/1023), _modesT[_modeNum - 1], _style);

			_style.alignment = TextAnchor.UpperCenter;
			// Font sizes scale from a 768-pixel-high reference, so 75/768 of a 1536-high screen is
			// 150; each mode branch restores the base of 54/768 when done.
			if (_modeNum == 4) _style.fontSize = Screen.height * 75 / 768;
			GUI.Label(new Rect(Screen.width / 2 + Screen.height / 7 - Screen.height / 5.6f + (Screen.height / 5), Screen.height / 7.5f + (Screen.height / 7.5f),Screen.height / 15, Screen.height), _slogan, _style);

			_style.alignment = TextAnchor.UpperRight;
			GUI.Label(new Rect(Screen.width / 2 - Screen.height / 1.16f,Screen.height / 14,Screen.height / 1.6f, Screen.height / 1.6f), _gui._polosa, _style);			

			// The six stars form rows of three, two and one that all share the same left column,
			// lined up beside the three thresholds below, so the first threshold sits in the
			// three-star row.
			if (_modeNum == 1){
					//Звездочки рейтинга
					GUI.Label(new Rect(Screen.width / 2 + Screen.height / 3 + (Screen.height / 22),Screen.height / 2.5f - Screen.height / 25, Screen.height / 9.5f, Screen.height / 9.5f), _star, _style);
					GUI.Label(new Rect(Screen.width / 2 + Screen.height / 3 - Screen.height / 9.5f + (Screen.height / 22),Screen.height / 2.5f - Screen.height / 25, Screen.height / 9.5f, Screen.height / 9.5f), _star, _style);
					GUI.Label(new Rect(Screen.width / 2 + Screen.height / 3 - Screen.height / 9.5f + Screen.height / 22,Screen.height / 2.5f + Screen.height / 9.5f + Screen.height / 45 - Screen.height / 25, Screen.height / 9.5f, Screen.height / 9.5f), _star, _style);
					GUI.Label(new Rect(Screen.width / 2 + Screen.height / 3 - Screen.height / 9.5f - Screen.height / 9.5f + Screen.height / 22,Screen.height / 2.5f - Screen.height / 25, Screen.height / 9.5f, Screen.height / 9.5f), _star, _style);
					GUI.Label(new Rect(Screen.width / 2 + Screen.height / 3 - Screen.height / 9.5f - Screen.height / 9.5f + Screen.height / 22,Screen.height / 2.5f + Screen.height / 9.5f + Screen.height / 45 - Screen.height / 25, Screen.height / 9.5f, Screen.height / 9.5f), _star, _style);
					GUI.Label(new Rect(Screen.width / 2 + Screen.height / 3 - Screen.height / 9.5f - Screen.height / 9.5f + Screen.height / 22,Screen.height / 2.5f + (Screen.height / 9.5f + Screen.height / 45) * 2 - Screen.height / 25, Screen.height / 9.5f, Screen.height / 9.5f), _star, _style);
					//Очки
					_style.fontSize = Screen.height * 75 / 768;
					// Mode 1 shows fixed percentages rather than the summed limits.
					GUI.Label(new Rect(Screen.width / 2 - Screen.height / 100 + Screen.height / 22, Screen.height / 2.3f - Screen.height / 25, Screen.height / 10, 0.75f * Screen.height / 10), "90% = ", _style);
					GUI.Label(new Rect(Screen.width / 2 - Screen.height / 100 + Screen.height / 22, Screen.height / 2.3f + 0.75f * Screen.height / 10 + Screen.height / 20 - Screen.height / 25, Screen.height / 10, 0.75f * Screen.height / 10), "75% =", _style);
					GUI.Label(new Rect(Screen.width / 2 - Screen.height / 100 + Screen.height / 22, Screen.height / 2.3f + (0.75f * Screen.height / 10 + Screen.height / 20) * 2 - Screen.height / 25, Screen.height / 10, 0.75f * Screen.height / 10), "60% =", _style);
				_style.fontSize = Screen.height * 54 / 768;
			}
			else if (_modeNum == 2) {
					//Звездочки рейтинга
					GUI.Label(new Rect(Screen.width / 2 + Screen.height / 3 + (Screen.height / 22),Screen.height / 2.5f - Screen.height / 25, Screen.height / 9.5f, Screen.height / 9.5f), _star, _style);
					GUI.Label(new Rect(Screen.width / 2 + Screen.height / 3 - Screen.height / 9.5f + (Screen.height / 22),Screen.height / 2.5f - Screen.height / 25, Screen.height / 9.5f, Screen.height / 9.5f), _star, _style);
					GUI.Label(new Rect(Screen.width / 2 + Screen.height / 3 - Screen.height / 9.5f + Screen.height / 22,Screen.height / 2.5f + Screen.height / 9.5f + Screen.height / 45 - Screen.height / 25, Screen.height / 9.5f, Screen.height / 9.5f), _star, _style);
					GUI.Label(new Rect(Screen.width / 2 + Screen.height / 3 - Screen.height / 9.5f - Screen.height / 9.5f + Screen.height / 22,Screen.height / 2.5f - Screen.height / 25, Screen.height / 9.5f, Screen.height / 9.5f), _star, _style);
					GUI.Label(new Rect(Screen.width / 2 + Screen.height / 3 - Screen.height / 9.5f - Screen.height / 9.5f + Screen.height / 22,Screen.height / 2.5f + Screen.height / 9.5f + Screen.height / 45 - Screen.height / 25, Screen.height / 9.5f, Screen.height / 9.5f), _star, _style);
					GUI.Label(new Rect(Screen.width / 2 + Screen.height / 3 - Screen.height / 9.5f - Screen.height / 9.5f + Screen.height / 22,Screen.height / 2.5f + (Screen.height / 9.5f + Screen.height / 45) * 2 - Screen.height / 25, Screen.height / 9.5f, Screen.height / 9.5f), _star, _style);
					//Очки
					_style.fontSize = Screen.height * 75 / 768;
					// Time thresholds are shown as the summed integer followed by an apostrophe.
					GUI.Label(new Rect(Screen.width / 2 - Screen.height / 100 + Screen.height / 22, Screen.height / 2.3f - Screen.height / 25, Screen.height / 10, 0.75f * Screen.height / 10), _StTime0 + "\' =", _style);
					GUI.Label(new Rect(Screen.width / 2 - Screen.height / 100 + Screen.height / 22, Screen.height / 2.3f + 0.75f * Screen.height / 10 + Screen.height / 20 - Screen.height / 25, Screen.height / 10, 0.75f * Screen.height / 10), _StTime1 + "\' =", _style);
					GUI.Label(new Rect(Screen.width / 2 - Screen.height / 100 + Screen.height / 22, Screen.height / 2.3f + (0.75f * Screen.height / 10 + Screen.height / 20) * 2 - Screen.height / 25, Screen.height / 10, 0.75f * Screen.height / 10), _StTime2 + "\' =", _style);
				_style.fontSize = Screen.height * 54 / 768;				
			}
			else if (_modeNum == 3) {	
					//Звездочки рейтинга
					GUI.Label(new Rect(Screen.width / 2 + Screen.height / 3 + (Screen.height / 22),Screen.height / 2.5f - Screen.height / 25, Screen.height / 9.5f, Screen.height / 9.5f), _star, _style);
					GUI.Label(new Rect(Screen.width / 2 + Screen.height / 3 - Screen.height / 9.5f + (Screen.height / 22),Screen.height / 2.5f - Screen.height / 25, Screen.height / 9.5f, Screen.height / 9.5f), _star, _style);
					GUI.Label(new Rect(Screen.width / 2 + Screen.height / 3 - Screen.height / 9.5f + Screen.height / 22,Screen.height / 2.5f + Screen.height / 9.5f + Screen.height / 45 - Screen.height / 25, Screen.height / 9.5f, Screen.height / 9.5f), _star, _style);
					GUI.Label(new Rect(Screen.width / 2 + Screen.height / 3 - Screen.height / 9.5f - Screen.height / 9.5f + Screen.height / 22,Screen.height / 2.5f - Screen.height / 25, Screen.height / 9.5f, Screen.height / 9.5f), _star, _style);
					GUI.Label(new Rect(Screen.width / 2 + Screen.height / 3 - Screen.height / 9.5f - Screen.height / 9.5f + Screen.height / 22,Screen.height / 2.5f + Screen.height / 9.5f + Screen.height / 45 - Screen.height / 25, Screen.height / 9.5f, Screen.height / 9.5f), _star, _style);
					GUI.Label(new Rect(Screen.width / 2 + Screen.height / 3 - Screen.height / 9.5f - Screen.height / 9.5f + Screen.height / 22,Screen.height / 2.5f + (Screen.height / 9.5f + Screen.height / 45) * 2 - Screen.height / 25, Screen.height / 9.5f, Screen.height / 9.5f), _star, _style);
					//Очки
					_style.fontSize = Screen.height * 75 / 768;
					// FloorToInt drops the fraction for display only; the saved DestLim values
					// keep it.
					GUI.Label(new Rect(Screen.width / 2 - Screen.height / 100 + Screen.height / 22, Screen.height / 2.3f - Screen.height / 25, Screen.height / 10, 0.75f * Screen.height / 10), Mathf.FloorToInt(_DestLim0) + "%" + " = ", _style);
					GUI.Label(new Rect(Screen.width / 2 - Screen.height / 100 + Screen.height / 22, Screen.height / 2.3f + 0.75f * Screen.height / 10 + Screen.height / 20 - Screen.height / 25, Screen.height / 10, 0.75f * Screen.height / 10), Mathf.FloorToInt(_DestLim1) + "%" + " = ", _style);
					GUI.Label(new Rect(Screen.width / 2 - Screen.height / 100 + Screen.height / 22, Screen.height / 2.3f + (0.75f * Screen.height / 10 + Screen.height / 20) * 2 - Screen.height / 25, Screen.height / 10, 0.75f * Screen.height / 10), Mathf.FloorToInt(_DestLim2) + "%" + " = ", _style);
				_style.fontSize = Screen.height * 54 / 768;
			}
			else if (_modeNum == 4) {
				_style.fontSize = Screen.height * 260 / 768;

				// The record is read at draw time, so a newly saved value shows on the next frame.
				GUI.Label(new Rect(Screen.width / 2 + Screen.height / 3.65f, Screen.height / 2, Screen.height / 8, Screen.height / 8), "" + UniversalPlayerPrefs.GetInt("UnlimRecord"), _style);

				_style.fontSize = Screen.height * 54 / 768;
			}

			
			// Two columns of five icons, with kinds 0 to 4 on the left and 5 to 9 on the right.
			// Screen.height is an int, so the divisions by 10 and 25 are integer ones: at 768 the
			// row pitch is 76 + 30 = 106 pixels. Each entry is used as a kind minus one, so every
			// entry must already be 1 or more.
			GUI.Label(new Rect(Screen.width / 2 - Screen.height/1.72f, Screen.height / 15, Screen.height / 10, Screen.height / 10), _flies[_FliesKinds[0] - 1], _style);
			GUI.Label(new Rect(Screen.width / 2 - Screen.height/1.72f, Screen.height / 15 + (Screen.height / 10 + Screen.height / 25), Screen.height / 10, Screen.height / 10), _flies[_FliesKinds[1] - 1], _style);
			GUI.Label(new Rect(Screen.width / 2 - Screen.height/1.72f, Screen.height / 15 + (Screen.height / 10 + Screen.height / 25) * 2, Screen.height / 10, Screen.height / 10), _flies[_FliesKinds[2] - 1], _style);
			GUI.Label(new Rect(Screen.width / 2 - Screen.height/1.72f, Screen.height / 15 + (Screen.height / 10 + Screen.height / 25) * 3, Screen.height / 10, Screen.height / 10), _flies[_FliesKinds[3] - 1], _style);
			GUI.Label(new Rect(Screen.width / 2 - Screen.height/1.72f, Screen.height / 15 + (Screen.height / 10 + Screen.height / 25) * 4, Screen.height / 10, Screen.height / 10), _flies[_FliesKinds[4] - 1], _style);
			
			GUI.Label(new Rect(Screen.width / 2 - Screen.height/2.38f, Screen.height / 15, Screen.height / 10, Screen.height / 10), _flies[_FliesKinds[5] - 1], _style);
			GUI.Label(new Rect(Screen.width / 2 - Screen.height/2.38f, Screen.height / 15 + (Screen.height / 10 + Screen.height / 25), Screen.height / 10, Screen.height / 10), _flies[_FliesKinds[6] - 1], _style);
			GUI.Label(new Rect(Screen.width / 2 - Screen.height/2.38f, Screen.height / 15 + (Screen.height / 10 + Screen.height / 25) * 2, Screen.height / 10, Screen.height / 10), _flies[_FliesKinds[7] - 1], _style);
			GUI.Label(new Rect(Screen.width / 2 - Screen.height/2.38f, Screen.height / 15 + (Screen.height / 10 + Screen.height / 25) * 3, Screen.height / 10, Screen.height / 10), _flies[_FliesKinds[8] - 1], _style);
			GUI.Label(new Rect(Screen.width / 2 - Screen.height/2.38f, Screen.height / 15 + (Screen.height / 10 + Screen.height / 25) * 4, Screen.height / 10, Screen.height / 10), _flies[_FliesKinds[9] - 1], _style);

			// Start saves the mode, both threshold sets and the fly list under the same keys
			// GenerateTask writes on a first run.
			if (GUI.Button(new Rect(Screen.width/2 + Screen.height / 2.3f,Screen.height / 1.3f,Screen.height / 4.5f,Screen.height / 4.5f),"",_gui._startST)){
					GameObject.Find("MainCamera").SendMessage("ClickSound");
					UniversalPlayerPrefs.SetInt("TaskGameMode",_modeNum);
					UniversalPlayerPrefs.SetFloat("DestLim0",_DestLim0);
					UniversalPlayerPrefs.SetFloat("DestLim1",_DestLim1);
					UniversalPlayerPrefs.SetFloat("DestLim2",_DestLim2);
					UniversalPlayerPrefs.SetInt("StTime0",_StTime0);
					UniversalPlayerPrefs.SetInt("StTime1",_StTime1);
					UniversalPlayerPrefs.SetInt("StTime2",_StTime2);
					UniversalPlayerPrefs.SetInt("CameFromMenu",1);
					
					// Counters Flies1 to Flies18 are zeroed first so the increments below count
					// only this task; drawn kinds 3, 3 and 5 leave Flies3 at 2 and Flies5 at 1.
					for (int i=1; i < 19; i++) {
						UniversalPlayerPrefs.SetInt("Flies"+i,0);
					}
					
					// FliesNujnoe0 to FliesNujnoe9 keep the kinds in draw order, alongside the
					// per-kind counts.
					for (int i = 0; i < 10; i++ ) {
						UniversalPlayerPrefs.SetInt("Flies" + _FliesKinds[i], UniversalPlayerPrefs.GetInt("Flies" + _FliesKinds[i]) + 1);
						UniversalPlayerPrefs.SetInt("FliesNujnoe" + i,_FliesKinds[i]);
					}

					UniversalPlayerPrefs.Save();

					// The scene reported is whatever _root.newScene holds when the button is
					// pressed.
					GameObject.Find("Statistic").SendMessage("SceneChosen",_root.newScene);
					
					// Hiding starts the fade-out, hands control back to the root and sets the GUI
					// mode to 2, unlike the back button, which sets 1.
					_show = false;
					_root._control = true;
					_gui._mode = 2;

					// FlyIn waits one second, about as long as the panel takes to fade from full
					// alpha at the rate in Update.
					StartCoroutine( "FlyIn" );
			}
			
				
			// Back closes the panel without writing any preferences, so the drawn task stays in
			// the fields for the next ShowTask.
			if (GUI.Button(new Rect(Screen.width/2 - Screen.height / 2.3f - Screen.height / 4.5f,Screen.height / 1.3f,Screen.height / 4.5f,Screen.height / 4.5f),"",_gui._backST)){
					GameObject.Find("MainCamera").SendMessage("ClickSound");
				_show = false;
				_root._control = true;				
				_gui._mode = 1;
			}						
		}
	}

	
	/// <summary>
	/// Started by name from the start button; after one second it calls flyInCurrWindow on the
	/// root.
	/// </summary>
	IEnumerator FlyIn () {
		yield return new WaitForSeconds(1.0f);
		_root.flyInCurrWindow();
	}

	/// <summary>
	/// Does nothing in master mode or while the root animator's speed is not 0, so calls made in
	/// that state are dropped rather than deferred.
	/// </summary>
	void ShowTask(){
		if (!_root._mastermode && _root.rootAnim.speed == 0) {

			// For a non-lab generator, a nonzero saved GameMode takes priority over the drawn
			// mode; GameMode 4 gives mode 4 even if _randomMode is 2. A lab generator always gets
			// 5.
			if (UniversalPlayerPrefs.GetInt("GameMode") != 0 && !_labTaskGenerator) _modeNum = UniversalPlayerPrefs.GetInt("GameMode");
			else if (!_labTaskGenerator) _modeNum = _randomMode;
			else _modeNum = 5;

			// Only a Russian system language loads Text/RussianText; every other language falls
			// back to Text/EnglishText.
			TextAsset textAsset = (Application.systemLanguage.ToString() == "Russian")? Resources.Load("Text/" + Application.systemLanguage.ToString() + "Text") as TextAsset : Resources.Load("Text/" + "EnglishText") as TextAsset;

			reader = new XmlTextReader(new StringReader(textAsset.text));
			// With no resolver, external references inside the text asset are not fetched.
			reader.XmlResolver = null;
			// Each node named text sets _slogan from its attribute named slogan plus the mode
			// number, such as slogan3 for mode 3.
			while(reader.Read()) {
				if(reader.Name == "text") { 
					_slogan = reader.GetAttribute("slogan" + _modeNum);
				}
			}

			// Showing the panel takes control away from the root until one of its buttons gives it
			// back.
			_show = true;
			_gui._mode = 2;

			_root._control = false;				
		}
	}
		
	/// <summary>
	/// Each run redraws all ten kinds and resets the sums to zero before adding.
	/// </summary>
	public IEnumerator GenerateTask (){
		// In master mode nothing is drawn and the fields keep their previous values.
		if (!_root._mastermode){
			// The float Range gives a delay between 0.1 and 2.3 seconds before drawing.
			yield return new WaitForSeconds(Random.Range(0.1f, 2.3f));
			
			int kind = 0;
			_DestLim0 = 0;
			_DestLim1 = 0;
			_DestLim2 = 0;
			_StTime0 = 0;
			_StTime1 = 0;
			_StTime2 = 0;
			for (int i=0; i < 10;i++){

				// The int Range excludes its upper bound, so below level 18 kinds run from 1 to
				// LEVEL + 1: LEVEL 0 yields only kind 1 and LEVEL 5 yields kinds 1 to 6. From
				// level 18 on, all 18 kinds are possible.
				if (UniversalPlayerPrefs.GetInt("LEVEL") < 18) kind = Random.Range(1, UniversalPlayerPrefs.GetInt("LEVEL") + 2);
				else kind = Random.Range(1, 19);

				_FliesKinds[i] = kind;

				// The star targets are sums over all ten picks, so a kind drawn twice counts
				// twice. With ten picks each worth 9 at limit 0, _DestLim0 comes to 90. The sums
				// start from zero on each call, since LevelUp calls this again.
				_DestLim0	+= _numbers[kind-1]._destructionLimits[0];
				_DestLim1	+= _numbers[kind-1]._destructionLimits[1];
				_DestLim2	+= _numbers[kind-1]._destructionLimits[2];

				// Time limits add up the same way, so _numbers needs entries for every kind that
				// can be drawn, up to 18.
				_StTime0	+= _numbers[kind-1]._timeLimits[0];
				_StTime1	+= _numbers[kind-1]._timeLimits[1];
				_StTime2	+= _numbers[kind-1]._timeLimits[2];
			}
			
			// When NotFirstStart is 0, the task is saved straight away as mode 3 with ten flies,
			// without waiting for the start button, and the GUI mode is set to 2.
			if (UniversalPlayerPrefs.GetInt("NotFirstStart") == 0) {
				
				UniversalPlayerPrefs.SetInt("TotalFlies",10);
				_modeNum = 3;
				UniversalPlayerPrefs.SetInt("TaskGameMode",_modeNum);
				UniversalPlayerPrefs.SetInt("CameFromMenu",1);
				
				UniversalPlayerPrefs.SetFloat("DestLim0",_DestLim0);
				UniversalPlayerPrefs.SetFloat("DestLim1",_DestLim1);
				UniversalPlayerPrefs.SetFloat("DestLim2",_DestLim2);

				UniversalPlayerPrefs.SetInt("StTime0",_StTime0);
				UniversalPlayerPrefs.SetInt("StTime1",_StTime1);
				UniversalPlayerPrefs.SetInt("StTime2",_StTime2);
				
				for (int i=1; i < 19; i++) {
					UniversalPlayerPrefs.SetInt("Flies"+i,0);
				}
				
				for (int i=0; i < 10; i++) {
					UniversalPlayerPrefs.SetInt("Flies"+_FliesKinds[i],UniversalPlayerPrefs.GetInt("Flies"+_FliesKinds[i])+1);
					UniversalPlayerPrefs.SetInt("FliesNujnoe"+i,_FliesKinds[i]);
				}

				UniversalPlayerPrefs.Save();

				_gui._mode = 2;
			}else if (!_labTaskGenerator) {
				// The int Range gives mode 1, 2 or 3; in this class mode 4 is set only from a
				// saved GameMode in ShowTask.
				_randomMode = Random.Range(1, 4);
				_modeNum = _randomMode;
			} else _modeNum = 5;
		}
		
		yield break;
	}
		

}
