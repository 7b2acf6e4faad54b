/*
 * Shows full-screen story and reward messages. LoadInfoAndShow picks a background and an optional
 * prize picture by message number, reads the text from a language-specific XML asset, and splits
 * long text in two. It then calls Show, which toggles visibility and saves or restores RootScript
 * control. TextSpread types the text one character per frame, and the next button in OnGUI skips
 * the typing, advances to the second part, or closes the message. Closing grants the reward: a
 * mode unlock through the matching GameMode object, a prize boot applied by ZamenaTapok, or daily
 * points. ReturnControl then gives control back after a second.
 */
using UnityEngine;
using System.Collections;
using System.IO;
using System.Xml;

public class KartinkaMenu : MonoBehaviour {

	//parameters of changign of boots
	public ParticleSystem _tapkiParticle;
	public MenuBoots _tapki;
	public Material _tapkiMat;
	/// <summary>
	/// Per-boot values indexed 0 to 8 by prize boot; the three label arrays below follow the same
	/// order.
	/// </summary>
	public float[] _skorostrPrizovihTapok;
	public int[] _labelSkorostrPrizovihTapok;
	public int[] _labelSpeedPrizovihTapok;
	public int[] _labelDestructPrizovihTapok;
	public MeshRenderer[] _tapkiRends;
	//
		
	public GUIScript _gui;
	public RootScript _root;
	public bool _show = true;
	float _alfaGui = 0;
	public int _messageNumber;
	private XmlTextReader reader;
	string _text = string.Empty;
	string _text2 = string.Empty;
	string _shownString = string.Empty;
	Texture _kartinka;
	Texture _kartinkaPriza;
	public GUIStyle _style;
	public GUIStyle _nextST;
	public Texture _fadeBlack;
	bool _button;
	int _nextMessage;
	int _guiPrevMode;
	bool _rootControl;
	/// <summary>
	/// The longest first part of a message, in characters; longer text is cut at a space no later
	/// than this index.
	/// </summary>
	int _stringPartMaxLength = 240;//maximal _text length
	string _pr = " ";
	char[] _probel = {' '};
	int _shownStringLength = 0;	//символ до которого мы дошли
	bool _shownStringIsGrowing;	//строка растет медленно??
	bool _modeUnlock;
	bool _daylyPrize;
	int _prize;
	/// <summary>
	/// Holds 1 to 4, taken from message numbers 31 to 34, and is used to find an object named like
	/// "2Mode".
	/// </summary>
	int _modeToUnlock;
	/// <summary>
	/// While set, closing a non-daily message does not start ReturnControl; only ReturnControlAb
	/// clears it.
	/// </summary>
	bool _dontReturnControl;
	// Use this for initialization
	void Start () {		
		// The material is copied so later texture changes touch this copy and not the shared
		// asset.
		_tapkiMat = Instantiate(_tapkiMat) as Material;	
		StartZamenaTapok();
	}
			
	public void LoadInfoAndShow(int _number){		//func load info from unity resources
		// Resets the pending-unlock key; GameMode.Unlock deletes it when it matches the unlocked
		// mode's id.
		UniversalPlayerPrefs.SetInt("GameModeUnlockedPrep", 0);
		UniversalPlayerPrefs.Save();
		_nextMessage = 0;
		_messageNumber = _number;
		_style.fontSize = Screen.width/25;
		// Numbers 2001 to 2010 share one background and add prize pictures 01 to 10. Any other
		// number loads "Text/message" plus the number and no prize picture.
		switch(_number){
			case 2001:
				_kartinka = Resources.Load("Text/message2000") as Texture;
				_kartinkaPriza = Resources.Load("Text/prizi/01") as Texture;
			break;
			case 2002:
				_kartinka = Resources.Load("Text/message2000") as Texture;
				_kartinkaPriza = Resources.Load("Text/prizi/02") as Texture;
			break;
			case 2003:
				_kartinka = Resources.Load("Text/message2000") as Texture;
				_kartinkaPriza = Resources.Load("Text/prizi/03") as Texture;
			break;
			case 2004:
				_kartinka = Resources.Load("Text/message2000") as Texture;
				_kartinkaPriza = Resources.Load("Text/prizi/04") as Texture;
			break;
			case 2005:
				_kartinka = Resources.Load("Text/message2000") as Texture;
				_kartinkaPriza = Resources.Load("Text/prizi/05") as Texture;
			break;
			case 2006:
				_kartinka = Resources.Load("Text/message2000") as Texture;
				_kartinkaPriza = Resources.Load("Text/prizi/06") as Texture;
			break;
			case 2007:
				_kartinka = Resources.Load("Text/message2000") as Texture;
				_kartinkaPriza = Resources.Load("Text/prizi/07") as Texture;
			break;
			case 2008:
				_kartinka = Resources.Load("Text/message2000") as Texture;
				_kartinkaPriza = Resources.Load("Text/prizi/08") as Texture;
			break;
			case 2009:
				_kartinka = Resources.Load("Text/message2000") as Texture;
				_kartinkaPriza = Resources.Load("Text/prizi/09") as Texture;
			break;
			case 2010:
				_kartinka = Resources.Load("Text/message2000") as Texture;
				_kartinkaPriza = Resources.Load("Text/prizi/10") as Texture;
			break;
			default:
				_kartinka = Resources.Load("Text/message"+_messageNumber) as Texture;
				_kartinkaPriza = null;
			break;
		}
	TextAsset _textAsset;
    // Only a Russian system language has its own text asset; other languages use the English one.
    if(Application.systemLanguage.ToString() == "Russian"){
		_textAsset = Resources.Load("Text/"+Application.systemLanguage.ToString()+"Text") as TextAsset;
	} else {
    	_textAsset = Resources.Load("Text/EnglishText") as TextAsset;
    }
    reader = new XmlTextReader( new StringReader(_textAsset.text));
    	while (reader.Read())
    	{
    		if(reader.Name == "text")
    		{
    			// The attribute name is "nadpis" followed by the message number, for example
    			// "nadpis31".
    			_text = reader.GetAttribute("nadpis"+_messageNumber);
			}
		}
		// LastIndexOfAny searches backward from index 240 for a space. For example, a
		// 300-character text with a space at 235 gives a first part of 236 characters, space
		// included, and a second part of the last 64. With no space in range it returns -1,
		// leaving the first part empty and the whole text in the second.
		if(_text.Length > _stringPartMaxLength){
			_text2 = _text.Substring(_text.LastIndexOfAny(_probel, _stringPartMaxLength)+1,_text.Length - _text.LastIndexOfAny(_probel, _stringPartMaxLength)-1);
			_text = _text.Substring(0, _text.LastIndexOfAny(_probel, _stringPartMaxLength)+1);
		}
		// Messages 31 to 34 unlock modes 1 to 4 when they are closed.
		if(_number == 31 || _number == 32 || _number == 33 || _number == 34){
			_modeUnlock = true;
			_modeToUnlock = _number - 30;
		}

		Show();
	}

	// Update is called once per frame
	void Update () {
		// Alpha fades at one unit per second, and the shown text is cleared once the fade-out is
		// complete.
		if(_show && _alfaGui < 1){
			_alfaGui +=Time.deltaTime;
		}
		if(!_show){
			if(_alfaGui > 0){
				_alfaGui -=Time.deltaTime;
			} else {
				_shownString = string.Empty; 
			}
		}
	}
	
	IEnumerator TextSpreadStart(){		//wait start of size growing and call it
		yield return new WaitForSeconds(1f);
		StartCoroutine("TextSpread");
	}
	
	/// <summary>
	/// After 0.1 s the shown text grows by one character per frame until it matches _text, with the
	/// AudioSource playing meanwhile if one exists.
	/// </summary>
	IEnumerator TextSpread(){
		if(audio!=null){								//play sound
			audio.Play();
		}
		_shownStringIsGrowing = true;					//string is growing
		yield return new WaitForSeconds(0.1f);			//wait until next symbol will be shown
		while(_shownString.Length < _text.Length){		//grow lenth of string
			_shownStringLength++;
			_shownString = _text.Substring(0,_shownStringLength);
			yield return null;
		}
		// Reset so that the next part or message starts typing from the first character.
		_shownStringLength = 0;						//finish show string
		_shownStringIsGrowing = false;
		if(audio!=null){							//sfx off
			audio.Stop();
		}
	}
	
	IEnumerator ButtonOn(){							//button appearence
		yield return new WaitForSeconds(1f);
		_button = true;
	}
	
	/// <summary>
	/// Called with _show true, it hides the message: the next button disappears and RootScript
	/// control returns to the value saved at opening. Called with _show false, it starts the button
	/// delay and the delayed typing, and saves the current control value. Either way the GUI enters
	/// mode 2 and the previous mode is recorded. After hiding, _guiPrevMode is therefore normally
	/// 2, which ReturnControl turns into mode 1.
	/// </summary>
	void Show(){                        			//setting and call iEnumerator
		if(_show){
			_button = false;
			_root._control = _rootControl;			
		} else {
			StartCoroutine("ButtonOn");
			_shownString = string.Empty;
			StartCoroutine("TextSpreadStart");
			_rootControl = _root._control;
		}
		_show = !_show;
		_guiPrevMode = _gui._mode;
		_gui._mode = 2;
	}
	
	/// <summary>
	/// Stores the points and opens message 2001; the points are added only when that message is
	/// closed.
	/// </summary>
	public void DaylyPrize(int _points){
		_prize = _points;
		_daylyPrize = true;
		LoadInfoAndShow(2001);
	}
	
	void OnGUI(){
		if(_alfaGui > 0){			
			GUI.backgroundColor = new Color(0,0,0,_alfaGui/1.2f);
			GUI.contentColor = new Color(0,0,0,_alfaGui/1.2f);
			// A black texture slightly larger than the screen dims everything behind the message,
			// reaching about 0.83 alpha at full fade-in.
			GUI.Label(new Rect(0,-10,Screen.width+20,Screen.width+20), _fadeBlack);
			GUI.backgroundColor = new Color(1,1,1,_alfaGui);	//GUI.backgroundColor - alfa of texrtures and buttons
			GUI.contentColor = new Color(1,1,1,_alfaGui);		//GUI.contentColor - alfa of text

			//background
			GUI.Label(new Rect(0,-Screen.width/400f + (Screen.height - Screen.width*9/16f)/2f, Screen.width, Screen.width), _kartinka);
			//boots
			if(_kartinkaPriza != null){
				// Positions derive from screen width and a 16:9 area centred vertically, so the
				// prize picture stays over the same spot on the background.
				GUI.Label(new Rect(Screen.width/1.925f,-Screen.width/400f + (Screen.height - Screen.width*9/16f)/2f + Screen.width/5.7f, Screen.width/3.77f, Screen.width/3.77f), _kartinkaPriza);
			}
			//text on background
			GUI.Label(new Rect(Screen.width/25, -Screen.width/400f + (Screen.height - Screen.width*9/16f)/2f + Screen.width*45/120f + Screen.width/80, Screen.width - Screen.width/20 - Screen.height/4.5f - Screen.height/100, Screen.width*45/120f), _shownString, _style);
			
			if(_button){ 										//next button appearence
				if(GUI.Button(new Rect(Screen.width-Screen.height/4.5f - Screen.height/100, Screen.height/1.3f, Screen.height/4.5f, Screen.height/4.5f), string.Empty, _nextST)){ 	//next button pressed
					// A press while the typing is still running skips to the full text instead.
					if(!_shownStringIsGrowing){ 					//string was shown completely
						if(_text2 == string.Empty){					//are more strings in current call message?
							// Rewards are granted and control is considered only when _nextMessage
							// is 0; otherwise ShowAgain opens message _nextMessage after one
							// second.
							if(_nextMessage == 0){
								if(_modeUnlock){					//unlock mode if prize is god mod
									GameObject.Find("Shelves").SendMessage("ShowLevelRewardNewFly");	//show message that there is new _tapka
									_dontReturnControl = true;
									StartCoroutine("UnlockMode");
									_modeUnlock = false;
								}
								// Messages 2002 to 2010 are prize boots, and control is held back
								// here just as for mode unlocks.
								if(2002 <= _messageNumber && _messageNumber <= 2010){
									StartCoroutine("ZamenaTapok");	//replace boot
									GameObject.Find("Shelves").SendMessage("ShowLevelRewardNewFly");
									_dontReturnControl = true;
								}
								if (_daylyPrize){
									_daylyPrize = false;
									// Daily points go both to the spendable total and to the
									// lifetime statistic, and this branch always starts
									// ReturnControl.
									UniversalPlayerPrefs.SetInt("POINTS", UniversalPlayerPrefs.GetInt("POINTS")+_prize);
									UniversalPlayerPrefs.SetInt("TotalPointsCollectedStat", UniversalPlayerPrefs.GetInt("TotalPointsCollectedStat")+_prize);
									UniversalPlayerPrefs.Save();
									GameObject.Find("Statistic").SendMessage("DailyTask");
									StartCoroutine("ReturnControl");
								} else {
									if(!_dontReturnControl){
										StartCoroutine("ReturnControl");
									}
								}
							} else {
								StartCoroutine("ShowAgain");
							}
							// Hides the message in the same frame; the coroutines started above
							// act one second later, when the fade-out is nearly finished.
							Show();
						} else {							//more messages, go to next
							// The second part replaces the first and is typed out at once, without
							// the one-second delay the first part had.
							_text = _text2;
							_text2 = string.Empty;
							_shownString = string.Empty;
							StartCoroutine("TextSpread");
						}
					} else {								//skip text				
						// Ends the typing early and shows the whole current part at once.
						StopCoroutine("TextSpread");
						_shownString = _text;
						_shownStringLength = 0;
						_shownStringIsGrowing=false;
						if(audio!=null){
							audio.Stop();
						}
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Only clears the flag; it does not give control back by itself.
	/// </summary>
	public void ReturnControlAb(){
		_dontReturnControl = false;
	}
	
	void StartZamenaTapok(){			//replace boot to init
		// Levels 18 to 26 map to boots 1 to 9, and any higher level keeps boot 9. For example,
		// LEVEL 20 gives texture tapok3, id 11 and stats index 2.
		if(UniversalPlayerPrefs.GetInt("LEVEL")>=18){
			foreach(MeshRenderer _ren in _tapkiRends){
				_ren.material = _tapkiMat;
			}
			if(UniversalPlayerPrefs.GetInt("LEVEL")<=26){
				_tapkiMat.mainTexture = Resources.Load("Tapki/tapok"+(UniversalPlayerPrefs.GetInt("LEVEL")-17)) as Texture;
				_tapki._id = UniversalPlayerPrefs.GetInt("LEVEL")-9;
				_tapki._skorostr = _skorostrPrizovihTapok[UniversalPlayerPrefs.GetInt("LEVEL")-18];
				_tapki._labelSpeed = _labelSpeedPrizovihTapok[UniversalPlayerPrefs.GetInt("LEVEL")-18];
				_tapki._labelSkorostr = _labelSkorostrPrizovihTapok[UniversalPlayerPrefs.GetInt("LEVEL")-18];
				_tapki._labelMass = _labelDestructPrizovihTapok[UniversalPlayerPrefs.GetInt("LEVEL")-18];
			} else {
				_tapkiMat.mainTexture = Resources.Load("Tapki/tapok9") as Texture;
				_tapki._id = 17;	
				_tapki._skorostr = _skorostrPrizovihTapok[8];
				_tapki._labelSpeed = _labelSpeedPrizovihTapok[8];
				_tapki._labelSkorostr = _labelSkorostrPrizovihTapok[8];
				_tapki._labelMass = _labelDestructPrizovihTapok[8];
			}
			// If the saved shoe is this prize boot, the obuv1 object is sent SetPrizeShoe.
			if(UniversalPlayerPrefs.GetInt("Shoe") == _tapki._id){
				GameObject.Find("obuv1").SendMessage("SetPrizeShoe");	//shoe go to home
			}
		}
	}
		
	/// <summary>
	/// Messages 2002 to 2010 give boots 1 to 9, ids 9 to 17 and stats indices 0 to 8. This is the
	/// same mapping StartZamenaTapok uses for levels 18 to 26; for example, message 2004 gives
	/// tapok3, id 11 and index 2, as LEVEL 20 does.
	/// </summary>
	IEnumerator ZamenaTapok(){		//replase boot
		yield return new WaitForSeconds(1f); //wait - in this moment text has gone
		_tapkiParticle.Play();	//turn on particles
		foreach(MeshRenderer _ren in _tapkiRends){
			_ren.material = _tapkiMat;
		}
		_tapkiMat.mainTexture = Resources.Load("Tapki/tapok"+(_messageNumber-2001)) as Texture;
		_tapki._id = _messageNumber-2001 + 8;	
		_tapki._skorostr = _skorostrPrizovihTapok[_messageNumber-2002];
		_tapki._labelSpeed = _labelSpeedPrizovihTapok[_messageNumber-2002];
		_tapki._labelSkorostr = _labelSkorostrPrizovihTapok[_messageNumber-2002];
		_tapki._labelMass = _labelDestructPrizovihTapok[_messageNumber-2002];
		GameObject.Find("obuv1").SendMessage("SetPrizeShoe");
	}
	
	IEnumerator ShowAgain(){
		yield return new WaitForSeconds(1f);
		LoadInfoAndShow(_nextMessage);
	}
	
	IEnumerator UnlockMode(){
		yield return new WaitForSeconds(1f);
		// Reaches GameMode.Unlock on the object named after the mode number, for example "3Mode".
		GameObject.Find(_modeToUnlock+"Mode").SendMessage("Unlock");
	}
	
	IEnumerator ReturnControl(){
		yield return new WaitForSeconds(1f);
		// If the saved previous mode is 2, which is the message panel's own mode, the GUI falls
		// back to mode 1.
		if(_guiPrevMode != 2){
			_gui._mode = _guiPrevMode;	//return to previous mod of gui
		} else {
			_gui._mode = 1;
		}
		_gui.root._control = true;		//make it be posible to control fly
	}
}
