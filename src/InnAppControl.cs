/*
 * Runs the in-app purchase panel drawn with immediate-mode GUI. ClickOn opens it only for allowed
 * combinations of shelf and GUI mode, loads its button labels once from a language-specific XML
 * text asset, and takes control away from RootScript. Update fades _alfaGui toward the _show
 * target, and OnGUI draws while that alpha is above zero. BackControl closes the panel and
 * restores the GUI mode. Purchases go through Vilka.purchaseProduct only after ActivateInApps has
 * run, while _test mode credits points or turns advertising off directly in UniversalPlayerPrefs.
 */
using UnityEngine;
using System.IO;
using System.Collections;
using System.Xml;

public class InnAppControl : MonoBehaviour {
	
	public Alert _alert;
	float _alfaGui;
	bool _show;
	/// <summary>
	/// The GUI mode that BackControl restores: 3 when the panel was opened from shelf 3, otherwise
	/// 1.
	/// </summary>
	int _guiModeMemory = 1;
	public Texture2D _GPStatBack;	
	GUIStyle _style;
	public GUIStyle _backST;
	public GUIStyle _buttonStyle;	
	public RootScript _root;	
	public GUIScript _gui;	
	string _strAdvertisingTurnOff = string.Empty;
	string _strAdvertisingTurnedOff = string.Empty;
	string _strRestore = string.Empty;
	string _str1InnApp = string.Empty;
	string _str2InnApp = string.Empty;
	string _str3InnApp = string.Empty;
	private XmlTextReader reader;
	
	void Start () {
		// The alert keeps prompting until ClickOn first opens the panel and sets "InAppIsWatched".
		if(UniversalPlayerPrefs.GetInt("InAppIsWatched")!=1){
			AlertStart();
		}
		_style = _gui._invisibleSt;
		// Only a Russian system language gets its own back-button textures; every other language
		// uses the English ones.
		if(Application.systemLanguage.ToString() == "Russian"){
    		_backST.normal.background = Resources.Load(Application.systemLanguage.ToString()+"/back") as Texture2D;
    		_backST.active.background = Resources.Load(Application.systemLanguage.ToString()+"/back_P") as Texture2D;
    	} else {
    		_backST.normal.background = Resources.Load("English/back") as Texture2D;
    		_backST.active.background = Resources.Load("English/back_P") as Texture2D;
    	}
	}
	
	public bool _test = false;
	bool _InAppsAreActivated = false;
	
	void Update () {
		// Alpha changes by one unit per second, so a full fade in or out takes about one second.
		if(_show && _alfaGui < 1){
			_alfaGui += 1*Time.deltaTime;
		}
		if(!_show && _alfaGui > 0){
			_alfaGui -= 1*Time.deltaTime;
		}
	}
	
	public void AlertStart(){
		_alert.AlertStart();
	}
	
	public void ActivateInApps(){
		_InAppsAreActivated = true;
		Debug.Log("InnAppIsActive");
	}	
	
	public void ClickOn(int _fromShelf){	
		// The statistic is sent on every call, even when the panel does not open.
		GameObject.Find("Statistic").SendMessage("InnApp", 5);
		// Opening is refused until a previous close has fully faded out.
		if(_alfaGui <= 0){
			// Allowed openings are GUI mode 1 from shelf 1, or GUI mode 2 from shelf 2 or 3.
			if((_gui._mode == 1 && _fromShelf == 1) || (_gui._mode == 2 && _fromShelf == 3) ||(_gui._mode == 2 && _fromShelf == 2)) {
				if(_fromShelf == 3){
					_guiModeMemory = 3;
				} else {
					_guiModeMemory = 1;
				}
				if(UniversalPlayerPrefs.GetInt("InAppIsWatched")!=1){
					UniversalPlayerPrefs.SetInt("InAppIsWatched",1);
					UniversalPlayerPrefs.Save();
				}
				_alert.AlertEnd();
				_show = true;
				_gui._mode = 2;
				_root._control = false;
				// Labels are read on the first opening only; an empty first label means they have
				// not been loaded yet.
				if(_str1InnApp == string.Empty){				
					TextAsset _text;
			    	if(Application.systemLanguage.ToString() == "Russian"){
						_text = Resources.Load("Text/"+Application.systemLanguage.ToString()+"Text") as TextAsset;
					} else {
				    	_text = Resources.Load("Text/EnglishText") as TextAsset;
				    }
					reader = new XmlTextReader( new StringReader(_text.text));
					while (reader.Read()){
						if(reader.Name == "text"){
		    				_strAdvertisingTurnOff = reader.GetAttribute("strAdvertisingTurnOff");
							_strAdvertisingTurnedOff = reader.GetAttribute("strAdvertisingTurnedOff");
		    				_strRestore = reader.GetAttribute("strRestore");
		    				_str1InnApp = reader.GetAttribute("str1InnApp");
		    				_str2InnApp = reader.GetAttribute("str2InnApp");
		    				_str3InnApp = reader.GetAttribute("str3InnApp");
		    			}
		    		}
		    		// When "Advertising" is 1, the ad button shows its already-turned-off text.
		    		if(UniversalPlayerPrefs.GetInt("Advertising") == 1){
						_strAdvertisingTurnOff = _strAdvertisingTurnedOff;
					}
	    		}
			}
		}
	}

	/// <summary>
	/// Control returns after 0.5 s, while the one-second fade-out is only half done. The panel can
	/// therefore still be visible, but ClickOn cannot reopen it until the fade ends.
	/// </summary>
	IEnumerator BackControl(){
		_show = false;
	    yield return new WaitForSeconds(0.5f);
	    _gui._mode = _guiModeMemory;
		_root._control = true;
	}
	
	void OnGUI(){
		if(_alfaGui > 0){
			GUI.backgroundColor = new Color(GUI.backgroundColor.r, GUI.backgroundColor.g, GUI.backgroundColor.b, _alfaGui);
			// Text alpha follows the panel fade and takes its colour channels from the background
			// colour.
			GUI.contentColor = new Color(GUI.backgroundColor.r, GUI.backgroundColor.g, GUI.backgroundColor.b, _alfaGui);
			_style.alignment = TextAnchor.MiddleCenter;
			// The backdrop is 4/3 of the screen height wide and is centred horizontally.
			GUI.Label(new Rect(Screen.width/2 - Screen.height*2/3f, 0, Screen.height*4/3f, Screen.height/1.28f), _GPStatBack, _style);
			
			if(GUI.Button(new Rect(Screen.width/2 - Screen.height/9, Screen.height/1.3f, Screen.height/4.5f, Screen.height/4.5f), string.Empty, _backST)){
				GameObject.Find("MainCamera").SendMessage("ClickSound");
				StartCoroutine("BackControl");
			}
			
			// Font size scales from a 768-pixel reference height using integer division; at a
			// height of 1080 it is 54000/768 = 70.
			_buttonStyle.fontSize = Screen.height*50/768;
			// Each of the three buttons is height/2.5 wide. The middle one is centred on width/2,
			// and the outer ones sit height/73 away from it on each side.
			if(GUI.Button(new Rect(Screen.width/2 - 3f * (Screen.height/5f) - Screen.height/73, Screen.height/2.8f, Screen.height/2.5f, Screen.height/2.5f), _str1InnApp, _buttonStyle)){
				GameObject.Find("MainCamera").SendMessage("ClickSound");
				// Outside test mode, a press only plays the click until ActivateInApps has run.
				if(!_test){
					if(_InAppsAreActivated){
						Vilka.purchaseProduct ("g100p");
					}
				} else {
					// In test mode the points are credited at once, and the statistic receives
					// pack index 1, 2 or 3.
					GameObject.Find("Statistic").SendMessage("InnApp", 1);
					UniversalPlayerPrefs.SetInt("POINTS",UniversalPlayerPrefs.GetInt("POINTS") + 100);
					UniversalPlayerPrefs.Save();
				}
			}
			
			if(GUI.Button(new Rect(Screen.width/2 -  (Screen.height/5f), Screen.height/2.8f, Screen.height/2.5f, Screen.height/2.5f), _str2InnApp, _buttonStyle)){
				GameObject.Find("MainCamera").SendMessage("ClickSound");
				if(!_test){
					if(_InAppsAreActivated){
						Vilka.purchaseProduct ("g1000p");
					}
				} else {
					GameObject.Find("Statistic").SendMessage("InnApp", 2);
					UniversalPlayerPrefs.SetInt("POINTS",UniversalPlayerPrefs.GetInt("POINTS") + 1000);
					UniversalPlayerPrefs.Save();
				}
			}
			
			if(GUI.Button(new Rect(Screen.width/2 + (Screen.height/5f) + Screen.height/73, Screen.height/2.8f, Screen.height/2.5f, Screen.height/2.5f), _str3InnApp, _buttonStyle)){
				GameObject.Find("MainCamera").SendMessage("ClickSound");
				if(!_test){
					if(_InAppsAreActivated){
						Vilka.purchaseProduct ("g10000p");
					}
				} else {
					GameObject.Find("Statistic").SendMessage("InnApp", 3);
					UniversalPlayerPrefs.SetInt("POINTS",UniversalPlayerPrefs.GetInt("POINTS") + 10000);
					UniversalPlayerPrefs.Save();
				}
			}
			
			if(GUI.Button(new Rect(Screen.width/2 - Screen.height/3.6f, Screen.height/80, Screen.height/1.8f, Screen.height/2.5f), _strAdvertisingTurnOff, _buttonStyle)){
				GameObject.Find("MainCamera").SendMessage("ClickSound");
				if(!_test){
					// The turn-off purchase is offered only while advertising is still on.
					if(UniversalPlayerPrefs.GetInt("Advertising") != 1){
						if(_InAppsAreActivated){
							Vilka.purchaseProduct("adturnoff");
						}
					}
				} else {
					if(_test){
						GameObject.Find("Statistic").SendMessage("InnApp", 4);
						// The label is not changed here; SetAdString switches it to the turned-off
						// text.
						UniversalPlayerPrefs.SetInt("Advertising",1);
						UniversalPlayerPrefs.Save();
					}
				}
			}
			
		}
	}
	
	/// <summary>
	/// Switches the ad button label to the turned-off text, as ClickOn does when advertising is
	/// already off.
	/// </summary>
	public void SetAdString(){
		_strAdvertisingTurnOff = _strAdvertisingTurnedOff;
	}
}
