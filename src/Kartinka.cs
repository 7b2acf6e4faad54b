/*
 * Shows a full-screen picture with a text message that fades in and out with IMGUI and reveals its
 * text letter by letter; after the last page it can switch to a list of up to three room goals.
 * Start picks the picture and the localized text for _messageNumber from an XML resource, adds a
 * suffix chosen from saved scene-completion flags, and splits long text into two pages at a space.
 * Update moves the fade alpha toward _show and, once fully faded out, may rerun Start to load a
 * follow-up tutorial or picture screen. OnGUI draws the panel and its continue button, whose
 * clicks advance pages, tutorial screens or the goals window. TestOfUnlock reads saved progress,
 * fills goal slots through SetPurpose, and may send messages to the object named "Launcer".
 */
using UnityEngine;
using System.Collections;
using System.Xml;
using System.IO;

public class Kartinka : MonoBehaviour {
	/// <summary>
	/// Fade level used as the alpha of the panel's GUI colours; Update raises it toward 1 while
	/// _show is true and lowers it toward 0 otherwise, at one unit per second.
	/// </summary>
	private float _alfaGui;
	/// <summary>
	/// Selects the picture "Text/message" + number and the XML attribute "nadpis" + number in
	/// Start; code here sets it to 0, 1, 1000 or 14 to 16 before rerunning Start.
	/// </summary>
	public int _messageNumber;
	public bool _show = true;
	XmlTextReader reader;
	/// <summary>
	/// Page currently being revealed; when the full text is longer than _stringPartMaxLength,
	/// _text2 holds the remainder, which becomes the next page on a button click.
	/// </summary>
	string _text = string.Empty;
	string _text2 = string.Empty;
	string _textSuffics = string.Empty;
	/// <summary>
	/// Name of the XML attribute whose value Start appends to the message text.
	/// </summary>
	string _textSufficsId=string.Empty;
	/// <summary>
	/// Prefix of _text that OnGUI draws; TextSpread grows it by one character per frame.
	/// </summary>
	string _shownString = string.Empty;
	Texture _kartinka;
	public GUIStyle _style;
	public Texture _fadeBlack;
	/// <summary>
	/// Stays true until the player leaves the tutorial; Show clears it whenever _tutnextscreen is
	/// false.
	/// </summary>
	bool _isTutorial = true;
	public bool _tutnextscreen = false;
	/// <summary>
	/// Enables the continue button; Show clears it when hiding, and ButtonOn sets it again one
	/// second later.
	/// </summary>
	bool _button = true;
	/// <summary>
	/// Break characters for page splitting, built from _pr in Start.
	/// </summary>
	char[] _probel;
	string _pr = " ";
	int _shownStringLength = 0;
	/// <summary>
	/// True while TextSpread is revealing; a button click then completes the page instead of
	/// advancing.
	/// </summary>
	bool _shownStringIsGrowing = false;
	/// <summary>
	/// Index from which Start searches back for a space to end the first page.
	/// </summary>
	int _stringPartMaxLength = 205;
	/// <summary>
	/// Counter for the pictures shown after window 13: 5 means not started, the first click resets
	/// it to 0, and Update raises it one step per screen up to 3.
	/// </summary>
	int _picturesCount = 5;
	//NuggetWorkspace
	string _nTHead=string.Empty;
	string _nTUnlockClear=string.Empty;
	string _nTClear=string.Empty;
	/// <summary>
	/// Three goal slots that SetPurpose fills in order; an empty string marks a free slot, and
	/// OnGUI skips it.
	/// </summary>
	string _nTString1 =string.Empty;
	string _nTString2 =string.Empty;
	string _nTString3 =string.Empty;
	/// <summary>
	/// Pictures for the goal slots, loaded from "Purposes/room" + room number.
	/// </summary>
	Texture _nTTexture1;
	Texture _nTTexture2;
	Texture _nTTexture3;
	
	//shows Tasks window
	bool _showTasks = false;
	public Texture2D _GPStatBack;
	public GUIStyle _nextST;
	
	//AvrangeWinOpenPrize
	public Texture2D _enoughtPointsBack;
	/// <summary>
	/// Alpha of the points message; ShowEnoughtPointsMessageCor raises it to 1.
	/// </summary>
	float _ePMAlpha = 0;
	bool _showEPM = false;
	string _enoughtPointsMessage=string.Empty;
	/// <summary>
	/// Set by TestOfUnlock when a listed goal still has to be unlocked; ShowEnoughtPointsMessage
	/// requires it.
	/// </summary>
	bool _isSomethingToUnlock =false;
	
	
	// Use this for initialization
	void Start () {
		
		// For some messages the suffix depends on linked scenes: message 5 gets "suffics3" only
		// when SceneDone9 and SceneDone10 are both 1. Numbers not listed get "suffics0", and a
		// listed number whose condition fails keeps the id from an earlier run.
		switch(_messageNumber)
		{
			case 3://Connecting with 4 window
			{
				if(UniversalPlayerPrefs.GetInt("SceneDone4")==1)
				{
						_textSufficsId="suffics1";
				}
			}
			break;
			case 4://Connecting with 3 window
			{
				if(UniversalPlayerPrefs.GetInt("SceneDone3")==1)
				{
					_textSufficsId="suffics1";
				}
			}
			break;
			
			case 7://6Connecting with 8 window
			{
				if(UniversalPlayerPrefs.GetInt("SceneDone8")==1)
				{
					_textSufficsId="suffics2";
				}
			}
			break;
			
			case 8://6 Connecting with 7 window
			{
				if(UniversalPlayerPrefs.GetInt("SceneDone7")==1)
				{
					_textSufficsId="suffics2";
				}
			}
			break;
			case 5://2Connecting with 9-10 windows
			{
				if(UniversalPlayerPrefs.GetInt("SceneDone9")==1 && UniversalPlayerPrefs.GetInt("SceneDone10")==1)
				{
					_textSufficsId="suffics3";
				}
			}
			break;
			
			case 9://2 Connecting with 5-10 windows
			{
				if(UniversalPlayerPrefs.GetInt("SceneDone5")==1 && UniversalPlayerPrefs.GetInt("SceneDone10")==1)
				{
					_textSufficsId="suffics3";
				}
			}
			break;
			
			case 10://2 Connecting with 5-9 windows
			{
				if(UniversalPlayerPrefs.GetInt("SceneDone9")==1 && UniversalPlayerPrefs.GetInt("SceneDone5")==1)
				{
					_textSufficsId="suffics3";
				}
			}
			break;
		default:
			_textSufficsId="suffics0";
		break;	
		}
		
		
		// LastIndexOfAny needs an array, so the single space is turned into one.
		_probel = _pr.ToCharArray();
		// Font size scales with screen width; a screen 1000 pixels wide gives 40.
		_style.fontSize = Screen.width/25;
		_kartinka = Resources.Load("Text/message"+_messageNumber) as Texture;
		TextAsset _textFile;
		// Only a Russian system language has its own file; every other language loads EnglishText.
		if (Application.systemLanguage.ToString()=="Russian"){
			_textFile=Resources.Load("Text/"+Application.systemLanguage.ToString()+"Text") as TextAsset;
		}
		else{
			_textFile=Resources.Load("Text/EnglishText") as TextAsset;
		}
		reader = new XmlTextReader(new StringReader(_textFile.text));
		// With a null resolver, external entities and DTDs referenced by the XML are not fetched.
		reader.XmlResolver = null;
		// Every node named "text" assigns all these fields, so a later match overwrites an earlier
		// one, and a missing attribute gives null.
		while(reader.Read()) {
			if(reader.Name=="text"){
				_text=reader.GetAttribute("nadpis"+_messageNumber);
				_nTUnlockClear=reader.GetAttribute("taskUC");
				_nTClear=reader.GetAttribute("taskC");
				_nTHead=reader.GetAttribute("taskHead");
				
				_textSuffics=reader.GetAttribute(_textSufficsId);
				_enoughtPointsMessage=reader.GetAttribute("enoughtPointsString");
			}
		}
		
		// Adding a null string in C# leaves the other operand unchanged, so a missing suffix
		// leaves the text as it is.
		_text=_text+_textSuffics;
			// Example: a 300-character text whose last space at or before index 205 sits at 198
			// keeps characters 0 to 198 (the space included) as the first page, and _text2 gets
			// the 101 characters from index 199. With no space in that range the index is -1, so
			// the first page is empty and _text2 holds everything.
			if(_text.Length>_stringPartMaxLength)
			{
				_text2=_text.Substring(_text.LastIndexOfAny(_probel, _stringPartMaxLength) + 1, _text.Length-_text.LastIndexOfAny(_probel, _stringPartMaxLength) - 1);
				_text=_text.Substring(0, _text.LastIndexOfAny(_probel, _stringPartMaxLength) + 1);
			}
	}
	
	public void ShowEnoughtPointsMessage()
	{
		// Fades in the message only when saved POINTS reach the current price in
		// AvrangeWindowOpenPrize and TestOfUnlock has found something to unlock.
		if((UniversalPlayerPrefs.GetInt("POINTS")>=UniversalPlayerPrefs.GetInt("AvrangeWindowOpenPrize")) && (_isSomethingToUnlock))
		{
			StartCoroutine("ShowEnoughtPointsMessageCor");
		}	
	}
	
	IEnumerator ShowEnoughtPointsMessageCor()
	{
		// Makes OnGUI draw the message, then raises alpha by frame time, reaching 1 after about
		// one second.
		_showEPM =true;
		while(_ePMAlpha<1)
		{
			_ePMAlpha+=Time.deltaTime;
			yield return null;
		}
	}
 
	
	public void SetGPStatBack(Texture2D _back)
	{
		_GPStatBack = _back;
	}
	
	public void SetNextST(GUIStyle _st)
	{
		// Styles _nextST itself with centred alignment and the "continue" and "continue_pushed"
		// backgrounds.
		_nextST.alignment= TextAnchor.MiddleCenter;
		_nextST.normal.background=Resources.Load("continue") as Texture2D;
		_nextST.active.background = Resources.Load("continue_pushed") as Texture2D;
	}
	
	
	// Update is called once per frame
	void Update () {
		if(_show)
		{
			if(_alfaGui<1)
			{
				
				_alfaGui+=Time.deltaTime;
			}
		}
		
		if(!_show)
		{
			if(_alfaGui>0)
			{
				_alfaGui-=Time.deltaTime;
			}
			else
			{
				// Once fully faded out, the text is cleared and a follow-up screen may be loaded
				// by rerunning Start with a new number and fading back in. Setting _show stops
				// this branch from running again on the next frame.
				_shownString = string.Empty;
				if(_tutnextscreen)
				{
					// Second tutorial screen, requested by the first tutorial click.
					_messageNumber=1000;
					Start ();
					_show=true;
					StartCoroutine("ButtonOn");
					StartCoroutine("TextSpreadStart");
				}
				
				// After window 13 the counter goes 1, 2, 3, giving messages 14, 15 and 16; at 3,
				// or at its starting value 5, nothing more loads.
				if((UniversalPlayerPrefs.GetInt("PrevOpenedWindow")==13) && (_picturesCount<3))
				{
					_picturesCount+=1;
					_messageNumber=13+_picturesCount;
					Start ();
					_show=true;
					StartCoroutine("ButtonOn");
					StartCoroutine("TextSpreadStart");
				}
			}
		}
	}
	
	IEnumerator ShowTasks()
	{
		// TestOfUnlock fills the goal slots before the window opens. After one second, the first
		// call switches to the goals window and fades it in, and a call with the window already
		// open asks "Launcer" for results.
		TestOfUnlock();
		yield return new WaitForSeconds(1f);
		if(_showTasks==false)
		{
			_showTasks=true;
			_show=true;
			StartCoroutine("ButtonOn");
		}
		else
		{
			GameObject.Find("Launcer").SendMessage("ShowResults");
		}
	}
	
	/// <summary>
	/// Puts a goal for room _roomNumber into the first free slot; when all three slots are full,
	/// the call changes nothing. The label is the "cleared" or "unlock" prefix read in Start plus
	/// the room name attribute "inter" + number, so Start must run first. Example: SetPurpose(true,
	/// 2) with slot 1 free sets _nTClear + " " + room name and the texture "Purposes/room2". Each
	/// branch reloads and parses the text file.
	/// </summary>
	void SetPurpose(bool _unlocked, int _roomNumber)
	{
		if(_nTString1==string.Empty)
		{
				TextAsset _textFile;
				if (Application.systemLanguage.ToString()=="Russian"){
					_textFile=Resources.Load("Text/"+Application.systemLanguage.ToString()+"Text") as TextAsset;
				}
				else{
					_textFile=Resources.Load("Text/EnglishText") as TextAsset;
				}
				reader = new XmlTextReader(new StringReader(_textFile.text));
				reader.XmlResolver = null;
				string _roomName=string.Empty;
				while(reader.Read()) {
					if(reader.Name=="text"){
						_roomName=reader.GetAttribute("inter"+_roomNumber);
					}
				}
				if(_unlocked)
				{
					_nTString1=_nTClear+" "+_roomName;
				}
				else
				{
					_nTString1=_nTUnlockClear+" "+_roomName;
				}
				_nTTexture1=Resources.Load("Purposes/room"+_roomNumber) as Texture;
		}
		else if(_nTString2==string.Empty)
		{
				TextAsset _textFile;
				if (Application.systemLanguage.ToString()=="Russian"){
					_textFile=Resources.Load("Text/"+Application.systemLanguage.ToString()+"Text") as TextAsset;
				}
				else{
					_textFile=Resources.Load("Text/EnglishText") as TextAsset;
				}
				reader = new XmlTextReader(new StringReader(_textFile.text));
				reader.XmlResolver = null;
				string _roomName=string.Empty;
				while(reader.Read()) {
					if(reader.Name=="text"){
						_roomName=reader.GetAttribute("inter"+_roomNumber);
					}
				}
				if(_unlocked)
				{
					_nTString2=_nTClear+" "+_roomName;
				}
				else
				{
					_nTString2=_nTUnlockClear+" "+_roomName;
				}
				
				_nTTexture2=Resources.Load("Purposes/room"+_roomNumber) as Texture;
				
		}
		else if(_nTString3==string.Empty)
		{
				TextAsset _textFile;
				if (Application.systemLanguage.ToString()=="Russian"){
					_textFile=Resources.Load("Text/"+Application.systemLanguage.ToString()+"Text") as TextAsset;
				}
				else{
					_textFile=Resources.Load("Text/EnglishText") as TextAsset;
				}
				reader = new XmlTextReader(new StringReader(_textFile.text));
				reader.XmlResolver = null;
				string _roomName=string.Empty;
				while(reader.Read()) {
					if(reader.Name=="text"){
						_roomName=reader.GetAttribute("inter"+_roomNumber);
					}
				}
				if(_unlocked)
				{
					_nTString3=_nTClear+" "+_roomName;
				}
				else
				{
					_nTString3=_nTUnlockClear+" "+_roomName;
				}
				_nTTexture3=Resources.Load("Purposes/room"+_roomNumber) as Texture;
				
		}
	}
	
	void TestOfUnlock()
	{
		// The saved UnlockWindow value is the progress stage. For each room of the stage that is
		// not done, the goal is plain "clear" if its OpenWin flag is 1; otherwise it is "unlock
		// and clear" and marks something to unlock. When every room of the stage is done, it sends
		// DirectToMenu, saves a new window price and lists the next rooms as locked goals. Values
		// outside 0 to 8 add nothing.
		switch(UniversalPlayerPrefs.GetInt("UnlockWindow"))
		{
			// Stage 0 always lists room 2 as locked and sets the price to 5.
			case 0:
			{
				GameObject.Find("Launcer").SendMessage("DirectToMenu");
				UniversalPlayerPrefs.SetInt("AvrangeWindowOpenPrize",5);
				UniversalPlayerPrefs.Save();
				SetPurpose(false, 2);
				_isSomethingToUnlock=true;
				
			}
			
			break;
		
			
			case 1:
				{
					if(UniversalPlayerPrefs.GetInt("SceneDone2")!=1)
					{
						if(UniversalPlayerPrefs.GetInt("OpenWin2")==1)
						{
							SetPurpose(true, 2);
						}
						else
						{
							SetPurpose(false, 2);
							_isSomethingToUnlock=true;
						}
					}	
					else
					{
						GameObject.Find("Launcer").SendMessage("DirectToMenu");
						UniversalPlayerPrefs.SetInt("AvrangeWindowOpenPrize",30);
						UniversalPlayerPrefs.Save();
						SetPurpose(false, 3);
						SetPurpose(false, 4);
						_isSomethingToUnlock=true;
					}
				}		
			break;
			
			case 2:
				{
					if(UniversalPlayerPrefs.GetInt("SceneDone3")!=1)
					{
						if(UniversalPlayerPrefs.GetInt("OpenWin3")==1)
						{
						SetPurpose(true, 3);
						}
						else
						{
							SetPurpose(false, 3);
							_isSomethingToUnlock=true;
						}
					}
					// Rooms 3 and 4 are checked separately, so both can take a slot, and the
					// completion check below runs after both.
					if(UniversalPlayerPrefs.GetInt("SceneDone4")!=1)
					{
						if(UniversalPlayerPrefs.GetInt("OpenWin4")==1)
						{
						SetPurpose(true, 4);
						}
						else
						{
							SetPurpose(false, 4);
							_isSomethingToUnlock=true;
						}
					}	
					// Example: with SceneDone3 and SceneDone4 both 1, neither check above fires,
					// the price becomes 100 and room 6 is listed.
					if((UniversalPlayerPrefs.GetInt("SceneDone3")==1) && (UniversalPlayerPrefs.GetInt("SceneDone4")==1))
					{
						GameObject.Find("Launcer").SendMessage("DirectToMenu");
						UniversalPlayerPrefs.SetInt("AvrangeWindowOpenPrize",100);
						UniversalPlayerPrefs.Save();
						SetPurpose(false, 6);
						_isSomethingToUnlock=true;
					}
					
				}
			break;
			
			case 3:
				if(UniversalPlayerPrefs.GetInt("SceneDone6")!=1)
					{
						if(UniversalPlayerPrefs.GetInt("OpenWin6")==1)
						{
							SetPurpose(true, 6);
						}
						else
						{
							SetPurpose(false, 6);
							_isSomethingToUnlock=true;
						}
					}
					else
					{
						GameObject.Find("Launcer").SendMessage("DirectToMenu");
						UniversalPlayerPrefs.SetInt("AvrangeWindowOpenPrize",200);
						UniversalPlayerPrefs.Save();
						SetPurpose(false, 7);
						SetPurpose(false, 8);
						_isSomethingToUnlock=true;
					}
			break;
			
			case 4:
				{
					if(UniversalPlayerPrefs.GetInt("SceneDone7")!=1)
					{
						if(UniversalPlayerPrefs.GetInt("OpenWin7")==1)
						{
							SetPurpose(true, 7);
						}
						else
						{
							SetPurpose(false, 7);
							_isSomethingToUnlock=true;
						}
					}
					if(UniversalPlayerPrefs.GetInt("SceneDone8")!=1)
					{
						if(UniversalPlayerPrefs.GetInt("OpenWin8")==1)
						{
						SetPurpose(true, 8);
						}
						else
						{
							SetPurpose(false, 8);
							_isSomethingToUnlock=true;
						}
					}	
					if((UniversalPlayerPrefs.GetInt("SceneDone7")==1) && (UniversalPlayerPrefs.GetInt("SceneDone8")==1))
					{
						GameObject.Find("Launcer").SendMessage("DirectToMenu");
						UniversalPlayerPrefs.SetInt("AvrangeWindowOpenPrize",350);
						UniversalPlayerPrefs.Save();
						SetPurpose(false, 5);
						SetPurpose(false, 9);
						SetPurpose(false, 10);
						_isSomethingToUnlock=true;
					}
				}
				
				
			break;
			
			case 5:
				{
					//Окно 5
					if(UniversalPlayerPrefs.GetInt("SceneDone5")!=1)
					{
						if(UniversalPlayerPrefs.GetInt("OpenWin5")==1)
						{
						SetPurpose(true, 5);
						}
						else
						{
							SetPurpose(false, 5);
							_isSomethingToUnlock=true;
						}
					}
					//Окно 9
					if(UniversalPlayerPrefs.GetInt("SceneDone9")!=1)
					{
						if(UniversalPlayerPrefs.GetInt("OpenWin9")==1)
						{
						SetPurpose(true, 9);
						}
						else
						{
							SetPurpose(false, 9);
							_isSomethingToUnlock=true;
						}
					}	
					//Окно 10
					
					if(UniversalPlayerPrefs.GetInt("SceneDone10")!=1)
					{
						if(UniversalPlayerPrefs.GetInt("OpenWin10")==1)
						{
						SetPurpose(true, 10);
						}
						else
						{
							SetPurpose(false, 10);
							_isSomethingToUnlock=true;
						}
					}	
					// Only this shown code writes the slots and it never empties them, so this
					// stage can add at most as many goals as free slots remain.
					if((UniversalPlayerPrefs.GetInt("SceneDone5")==1) && (UniversalPlayerPrefs.GetInt("SceneDone9")==1)&& (UniversalPlayerPrefs.GetInt("SceneDone10")==1))
					{
					GameObject.Find("Launcer").SendMessage("DirectToMenu");
					UniversalPlayerPrefs.SetInt("AvrangeWindowOpenPrize",500);
					UniversalPlayerPrefs.Save();
					SetPurpose(false, 11);
					_isSomethingToUnlock=true;
					}
				}
			break;
		
			case 6:
				{
					if(UniversalPlayerPrefs.GetInt("SceneDone11")!=1)
					{
						if(UniversalPlayerPrefs.GetInt("OpenWin11")==1)
						{
						SetPurpose(true, 11);
						}
						else
						{
							SetPurpose(false, 11);
							_isSomethingToUnlock=true;
						}
					}
					else
					{
						GameObject.Find("Launcer").SendMessage("DirectToMenu");
						UniversalPlayerPrefs.SetInt("AvrangeWindowOpenPrize",1000);
						UniversalPlayerPrefs.Save();
						SetPurpose(false, 12);
						_isSomethingToUnlock=true;
					}
				}
			break;
			
			case 7:
				{
					if(UniversalPlayerPrefs.GetInt("SceneDone12")!=1)
					{
						if(UniversalPlayerPrefs.GetInt("OpenWin12")==1)
						{
						SetPurpose(true, 12);
						}
						else
						{
							SetPurpose(false, 12);
							_isSomethingToUnlock=true;
						}
					}
					else
					{
						GameObject.Find("Launcer").SendMessage("DirectToMenu");
						UniversalPlayerPrefs.SetInt("AvrangeWindowOpenPrize",2000);
						UniversalPlayerPrefs.Save();
						SetPurpose(false, 13);
						_isSomethingToUnlock=true;
					}
				}
			break;
			
			case 8:
				{
					if(UniversalPlayerPrefs.GetInt("SceneDone13")!=1)
					{
						if(UniversalPlayerPrefs.GetInt("OpenWin13")==1)
						{
						SetPurpose(true, 13);
						}
						else
						{
							SetPurpose(false, 13);
							_isSomethingToUnlock=true;
						}
					}
					else
					{
						// Setting this flag makes the wait in ShowTasks request results instead of
						// opening the goals window.
						_showTasks=true;
					}
				}
			break;
		}
	}
	
	
	IEnumerator TextSpreadStart()
	{
		// The one-second delay roughly matches the fade-in from alpha 0, so the letters start once
		// the panel is visible.
		yield return new WaitForSeconds(1);
		StartCoroutine("TextSpread");
 	}

	IEnumerator TextSpread()
	{
		// Any attached audio plays while letters appear. After 0.1 seconds one character is added
		// per frame, so a 120-character page takes 120 frames. The counter is reset afterwards so
		// the next page starts from its first letter.
		if(this.audio!=null)
		{
			this.audio.Play();
		}
		_shownStringIsGrowing=true;
		yield return new WaitForSeconds(0.1f);
		while(_shownString.Length<_text.Length)
		{
			_shownStringLength+=1;
			_shownString = _text.Substring(0, _shownStringLength);
			yield return null; 
		}
		_shownStringLength=0;
		_shownStringIsGrowing=false;
		if(this.audio!=null)
		{
			this.audio.Stop();
		}
 	}
	
	IEnumerator ButtonOn()
	{
		// The button returns one second after showing, so a click cannot land during the fade-in.
		yield return new WaitForSeconds(1);
		_button=true;
 	}
	
	public IEnumerator WaitShow()
	{
		// Toggles the panel three seconds after the coroutine starts.
		yield return new WaitForSeconds(3);
		Show();
 	}
	
	public void Show()
	{
		// Toggles the panel: hiding disables the button at once, and showing restarts the reveal
		// from empty and re-enables the button after one second.
		if(_show)
		{
			_button=false;
		}
		else
		{
			StartCoroutine("ButtonOn");
			_shownString = string.Empty;
			StartCoroutine("TextSpreadStart");
		}
		
		if(!_tutnextscreen)
		{
			_isTutorial=false;
		}
		_show = !_show;
	}
	
	public void ShowTutorial()
	{
		// Loads tutorial message 0 and toggles _show, so the panel fades in only if it was hidden
		// before.
		_messageNumber=0;
		Start();
		_show = !_show;
		_shownString = string.Empty;
		StartCoroutine("TextSpreadStart");
	}
	
	void OnGUI () {
		// Nothing is drawn by this block until the fade has begun.
		if(_alfaGui>0)
		{
			GUI.backgroundColor = new Color(1,1,1,_alfaGui);
			GUI.contentColor = new Color(1,1,1,_alfaGui);
			if(!_showTasks)
			{
				// Black layer at 1/1.2 of the fade alpha, sized past the screen edges to cover
				// them.
				GUI.backgroundColor = new Color(0,0,0,_alfaGui/1.2f);
				GUI.contentColor = new Color(0,0,0,_alfaGui/1.2f);
				GUI.Label(new Rect(0, -10, Screen.width+20, Screen.width+20), _fadeBlack);
			
			
				GUI.backgroundColor = new Color(1,1,1,_alfaGui);
				GUI.contentColor = new Color(1,1,1,_alfaGui);
				// The picture is centred on a 16:9 area: on 1280x800, the top is (800 - 720) / 2 -
				// 3.2 = 36.8. The text sits below it, offset by 45/120 of the width.
				GUI.Label(new Rect(0, -Screen.width/400f+(Screen.height-Screen.width*9/16f)/2f, Screen.width, Screen.width), _kartinka);
				GUI.Label(new Rect(Screen.width/25, -Screen.width/400f+(Screen.height-Screen.width*9/16f)/2f+Screen.width*45/120f+Screen.width/80, Screen.width-Screen.width/20-Screen.height/4.5f-Screen.height/100, Screen.width*45f/120f), _shownString, _style);
			}
			else
			{
				// _style is shared with the message text, so this branch changes alignment and
				// font size for its labels and restores UpperLeft and width/25 at the end.
				_style.alignment = TextAnchor.MiddleCenter;
				GUI.Label(new Rect(Screen.width/2-Screen.height*2/3f,0, Screen.height*4/3f, Screen.height/1.28f), _GPStatBack, _style);
				_style.fontSize = Screen.width/16;
				GUI.Label(new Rect(Screen.width/2-Screen.height/1.29f,0,Screen.height, Screen.height/6), _nTHead, _style);
				_style.alignment = TextAnchor.MiddleRight;
				_style.fontSize = Screen.width/25;
				// Each filled slot is drawn one row lower, rows Screen.height/3.1 apart, with its
				// picture at a 335:512 aspect.
				if(_nTString1!=string.Empty)
				{
					GUI.Label(new Rect(Screen.width/2-Screen.height/2-Screen.height/16,Screen.height/7.5f, Screen.height/2,Screen.height/4.5f),_nTString1, _style);
					GUI.Label(new Rect(Screen.width/2+Screen.height/16.5f,Screen.height/150+Screen.height/13.5f,Screen.height/2.2f,Screen.height/2.2f*335/512), _nTTexture1, _style);
				}
				if(_nTString2!=string.Empty)
				{
					GUI.Label(new Rect(Screen.width/2-Screen.height/2-Screen.height/16,Screen.height/7.5f+Screen.height/3.1f, Screen.height/2,Screen.height/4.5f),_nTString2, _style);
					GUI.Label(new Rect(Screen.width/2+Screen.height/16.5f,Screen.height/150+Screen.height/3.1f+Screen.height/13.5f,Screen.height/2.2f,Screen.height/2.2f*335/512), _nTTexture2, _style);
				}
				if(_nTString3!=string.Empty)
				{
					GUI.Label(new Rect(Screen.width/2-Screen.height/2-Screen.height/16,Screen.height/7.5f+Screen.height/3.1f*2, Screen.height/2,Screen.height/4.5f),_nTString3, _style);
					GUI.Label(new Rect(Screen.width/2+Screen.height/16.5f,Screen.height/150+Screen.height/3.1f*2+Screen.height/13.5f,Screen.height/2.2f,Screen.height/2.2f*335/512), _nTTexture3, _style);
				}
				_style.alignment = TextAnchor.UpperLeft;
				_style.fontSize = Screen.width/25;
			}
			
			
			if(_button)
			{
						if(GUI.Button(new Rect(Screen.width-Screen.height/4.5f-Screen.height/100, Screen.height/1.3f,Screen.height/4.5f, Screen.height/4.5f), string.Empty, _nextST))
						{
							// While letters are still appearing, a click completes the page.
							// Otherwise a pending second page is revealed, or the panel is closed
							// after the next step is chosen.
							if(!_shownStringIsGrowing)
							{
								if(_text2==string.Empty)
								{
									// Outside the tutorial and not after window 13, the first
									// click opens the goals window and later clicks request
									// results.
									if(!_isTutorial&&(UniversalPlayerPrefs.GetInt("PrevOpenedWindow")!=13))
									{
										if(_showTasks==false)
										{
											StartCoroutine("ShowTasks");
										}
										else
										{
											GameObject.Find("Launcer").SendMessage("ShowResults");
										}
									}
									else
									{
									
										// The first tutorial click sets _tutnextscreen, so Update
										// loads message 1000 after the fade. The second click ends
										// the tutorial, sets message 1, and LauncherShow then
										// shows "Launcer".
										if(_isTutorial)
										{
											if(_tutnextscreen==false)
											{
												_tutnextscreen=true;
											}
											else
											{
													_isTutorial=false;
													_tutnextscreen=false;
													_messageNumber=1;
													StartCoroutine("LauncherShow");
											}
										}
										
										if((UniversalPlayerPrefs.GetInt("PrevOpenedWindow")==13))
											{
												// The first click after window 13 turns 5 into 0, so
												// Update loads pictures 14 to 16; once the counter
												// has reached 3, the goals window or results follow.
												if(_picturesCount==5)
												{
													_picturesCount=0;
												}
												if(_picturesCount>=3)
												{
														if(_showTasks==false)
														{
															StartCoroutine("ShowTasks");
														}
													else
													{
														GameObject.Find("Launcer").SendMessage("ShowResults");
													}
												}
											}
										
									}
									// The fade-out in Update then loads any follow-up screen
									// chosen above.
									Show();
								}
								else
								{
									_text=_text2;
									_text2 = string.Empty;
									_shownString = string.Empty;
									StartCoroutine("TextSpread");
								}
							}
							else
							{
								// Stops the reveal, shows the whole page at once and resets the
								// reveal state, so the next click advances.
								StopCoroutine("TextSpread");
								_shownString = _text;
								_shownStringLength = 0;
								_shownStringIsGrowing = false;
								if(this.audio!=null)
								{
									this.audio.Stop();
								}
							}
						}
			}
		}
		
		// Drawn with its own alpha, independent of the panel fade; the font is height * 4/75, so
		// 750 pixels high gives 40.
		if(_showEPM)
		{
			GUI.backgroundColor = new Color(1,1,1,_ePMAlpha);
			GUI.contentColor = new Color(1,1,1,_ePMAlpha);
			_style.alignment = TextAnchor.UpperLeft;
			_style.fontSize = Screen.height*4/75;
			GUI.Label(new Rect(Screen.height/100+Screen.height/4.5f,Screen.height/1.27f, Screen.height/1.35f,Screen.height/4.816725f), _enoughtPointsBack, _style);
			GUI.Label(new Rect(Screen.height/100+Screen.height/4.5f+Screen.height*0.05f,Screen.height/1.27f+Screen.height/100, Screen.height/1.35f-2*Screen.height*0.05f,Screen.height/4.816725f- Screen.height/100), _enoughtPointsMessage, _style);
		}
	}
	
	IEnumerator LauncherShow()
	{
		// After one second asks "Launcer" to show, then reruns Start, which loads message 1 set by
		// the button.
		yield return new WaitForSeconds(1);
		GameObject.Find("Launcer").SendMessage("Show");
		Start ();
	}
	
}
