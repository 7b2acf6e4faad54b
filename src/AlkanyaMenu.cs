/*
 * Drives a character who raises one-time in-game messages and the quit-confirmation dialog.
 * MessageTest loads localized strings through StartInTest, then picks the first message whose
 * stored flag is still 0 and whose progress conditions hold. It starts LabelCheck, which later
 * slides up a banner through LabelUP. Click marks the message as heard and sets _show, which
 * Update turns into a fade of the dialog drawn in OnGUI. Dialog buttons either chain to a
 * follow-up text through _askAgain/_nextText or close the dialog, return control to other objects
 * by SendMessage, and start MessageTestRepeat to offer the next pending message.
 */
using UnityEngine;
using System.Collections;
using System.Xml;
using System.IO;
public class AlkanyaMenu : MonoBehaviour {
	public RootScript _root;
	public GUIScript _gui;
	
	/// <summary>
	/// Index of the message being shown. Click saves it as the "AlkanyaMessage"+n flag, and
	/// MessageTestRepeat's test-mode chain offers the message after it.
	/// </summary>
	public int _messageNumber=0;
	
	/// <summary>
	/// Warning helper started when a message is offered and ended when the dialog closes.
	/// </summary>
	public Alert _alert;
	
	/// <summary>
	/// True while a message is pending, so Click opens the dialog instead of only playing the idle
	/// reaction animation.
	/// </summary>
	private bool _asking=false;
	
	/// <summary>
	/// Target visibility of the dialog. Update moves _alfaGui toward 1 while this is true and
	/// toward 0 while it is false.
	/// </summary>
	private bool _show;
	private float _alfaGui;
	
	/// <summary>
	/// When set, StartInTest clears the stored flags, every branch of MessageTest qualifies, and
	/// the banner's first-click branch is forced once.
	/// </summary>
	public bool _test;
	
	public GUIStyle _style;
	public GUIStyle _butStyle;
	public Texture _zadnik;
	
	public Texture _alkanyaAlertTexture;
	private XmlTextReader reader;
	private string _textAsk= string.Empty;
	private string _textAdvice= string.Empty;
	private string _textPlease= string.Empty;
	private string _textKupiTapki= string.Empty;
	private string _textZahodi= string.Empty;
	private string _textZnachki= string.Empty;
	private string _textRezhim= string.Empty;
	private string _textNastroyMuh= string.Empty;
	private string _textReklamaNadoela= string.Empty;
	private string _textDailyPrize= string.Empty;
	private string _textPoprobuyRaznie= string.Empty;
	private string _textDevLetter= string.Empty;
	private string _activeText= string.Empty;
	private string _nextText= string.Empty;
	private string _net= string.Empty;
	private string _da= string.Empty;
	private string _ladno= string.Empty;
	
	private string _alkanyaAlert= string.Empty;
	private string _alkanyaAlert2= string.Empty;
	
	/// <summary>
	/// When true, the end of a fade-out immediately re-shows the dialog with _nextText and
	/// _nextButtonSwitch.
	/// </summary>
	private bool _askAgain;
	
	/// <summary>
	/// Selects the button set OnGUI draws: 0 is no/yes, 1 is a single button, 2 is no or open the
	/// rating link, and 3 is the reply to the developer letter.
	/// </summary>
	private int _buttonSwitch=0;
	private int _nextButtonSwitch=0;
	
	private bool _labelCheck;
	private bool _button;
	/// <summary>
	/// Current height in pixels that the banner has risen from the bottom edge, animated by LabelUP
	/// and LabelDown.
	/// </summary>
	private float _atitude;
	public GameObject _handle;
	
	public Animation _zov;
	
	private bool _alertSecondMessage;
	
	private Texture2D _lArr;
	private Texture2D _rArr;
	
	private string _questionToQuit= string.Empty;
	public Texture2D _GPStatBack;
	
	public string _toRate= string.Empty;
		
	/// <summary>
	/// Despite the name, this runs on every MessageTest call. In test mode it zeroes the flags
	/// AlkanyaMessage0 to AlkanyaMessage7, then sizes the base font to the screen width and loads
	/// the string attributes.
	/// </summary>
	void StartInTest(){
		if(_test==true){
			for(int i=0; i<8; i++){
				UniversalPlayerPrefs.SetInt("AlkanyaMessage"+i, 0);
			}
			UniversalPlayerPrefs.Save();
		}
		_style.fontSize=Screen.width/35;
		TextAsset textAsset;
		// Any system language other than Russian falls back to the English text asset. Russian
		// loads "Text/RussianText".
		if(Application.systemLanguage.ToString()!="Russian"){
			textAsset = Resources.Load("Text/EnglishText") as TextAsset;
		}else{
			textAsset = Resources.Load("Text/" + Application.systemLanguage.ToString() + "Text") as TextAsset;
		};
        reader = new XmlTextReader (new StringReader(textAsset.text));
		// Every node named "text" reassigns all the strings, so the last such node read decides
		// their values.
		while (reader.Read()) {
			if(reader.Name=="text"){
			_textAsk = reader.GetAttribute("alkaniyaAsk");
			_textAdvice = reader.GetAttribute("alkaniyaAdvice");
			_textPlease = reader.GetAttribute("alkaniyaPlease");
			
			_textKupiTapki = reader.GetAttribute("alkaniyaKupiTapki");
			_textZahodi = reader.GetAttribute("alkaniyaZahodi");
			_textZnachki = reader.GetAttribute("alkaniyaZnachki");
			_textRezhim = reader.GetAttribute("alkaniyaRezhim");
			_textNastroyMuh = reader.GetAttribute("alkaniyaNastroyMuh");
			_textReklamaNadoela = reader.GetAttribute("alkaniyaReklamaNadoela");
			_textDailyPrize = reader.GetAttribute("alkaniyaDailyPrize");
			_textPoprobuyRaznie = reader.GetAttribute("alkaniyaPoprobuyRaznie");
			_textDevLetter = reader.GetAttribute("alkaniyaDevLetter");
			
			_net = reader.GetAttribute("net");
			_da = reader.GetAttribute("da");
			_ladno = reader.GetAttribute("ladno");
			
			_questionToQuit = reader.GetAttribute("questionToQuit");
			
			_alkanyaAlert = reader.GetAttribute("alkanyaAlert");
			
			_alkanyaAlert2 = reader.GetAttribute("alkanyaAlert2");
			}
		}
	}

	
	public void LeftArrowTextureLoading(Texture2D _texture){
		_lArr = _texture;
	}
	public void RightArrowTextureLoading(Texture2D _texture){
		_rArr = _texture;
	}
	
	void SetRateString(string _link){
		_toRate = _link;
	}
	
	/// <summary>
	/// Opens the quit question only while the player has control and the GUI mode is not 2, and
	/// takes control away until the dialog is answered.
	/// </summary>
	void EscapeButtonPushed(){
		if(_root._control&&_gui._mode!=2){
			_gui._askToQuit = true;
			_root._control = false;
		}
	}
	
	void Update(){
		if (Input.GetKeyDown(KeyCode.Escape)){
			EscapeButtonPushed();
		}
		
		// Alpha rises by deltaTime per frame, so a full fade takes about one second. It may
		// overshoot 1 by at most one frame's step.
		if(_show&&_alfaGui<1)
			_alfaGui+=Time.deltaTime;
		if(!_show&&_alfaGui>0){
			_alfaGui-=Time.deltaTime;
			// Chaining happens only at the bottom of a fade-out. A yes/no answer therefore fades
			// out the question and fades the reply back in.
			if (_alfaGui<=0&&_askAgain==true){
					_show=true;
					_activeText = _nextText;
					_buttonSwitch = _nextButtonSwitch;
			}
		}
	}
	
	/// <summary>
	/// Waits 10 seconds, then polls once a second until the player has control in GUI mode 1 with
	/// the root animation stopped and newScene not 5. One second after that it raises the banner.
	/// _labelCheck ends the loop and stays true until LabelDown lowers the banner.
	/// </summary>
	IEnumerator LabelCheck(){
		yield return new WaitForSeconds(10f);
		while (_labelCheck==false){
			yield return new WaitForSeconds(1f);
			if(_root._control==true&&_root._gui._mode==1&&_root.rootAnim.speed==0&&_root.newScene!=5){
				yield return new WaitForSeconds(1f);
				_labelCheck = true;
				StartCoroutine("LabelUP");
			}
		}
	}
	
	/// <summary>
	/// Priority chain: the first branch whose flag is 0 and whose conditions hold wins, so later
	/// messages wait until earlier ones are heard. Message 0 needs a connection and level 5 or
	/// higher, and it alone uses the yes/no set. With _test every condition is true, so branch 0 is
	/// always chosen.
	/// </summary>
	public void MessageTest(bool _inernet){
		StartInTest();
		if((UniversalPlayerPrefs.GetInt("AlkanyaMessage0")==0&&UniversalPlayerPrefs.GetInt("LEVEL")>=5&& _inernet==true)|| _test==true){
			animation.CrossFade("Take 0010");
				_activeText = _textAsk;
				_messageNumber = 0;
				_asking = true;
				_buttonSwitch = 0;
				_alert.AlertStart();
				_zov.Play();
			StartCoroutine("LabelCheck");
			}else if ((UniversalPlayerPrefs.GetInt("AlkanyaMessage1")==0&&UniversalPlayerPrefs.GetInt("AlkMessTap")==0&&UniversalPlayerPrefs.GetInt("POINTS")>=100)|| _test==true){
			animation.CrossFade("Take 0010");
				_activeText = _textKupiTapki;
				_messageNumber = 1;
				_asking = true;
				_buttonSwitch = 1;
				_alert.AlertStart();
				_zov.Play();
			StartCoroutine("LabelCheck");
			}else if ((UniversalPlayerPrefs.GetInt("AlkanyaMessage2")==0&&UniversalPlayerPrefs.GetInt("AlkMessWin")==0&&UniversalPlayerPrefs.GetInt("POINTS")>=35)|| _test==true){
			animation.CrossFade("Take 0010");
				_activeText = _textZahodi;
				_messageNumber = 2;
				_asking = true;
				_buttonSwitch = 1;
				_alert.AlertStart();
				_zov.Play();
			StartCoroutine("LabelCheck");
			}else if ((UniversalPlayerPrefs.GetInt("AlkanyaMessage3")==0&&UniversalPlayerPrefs.GetInt("AlkMessBadge")==0&&UniversalPlayerPrefs.GetInt("LEVEL")>=8)|| _test==true){
			animation.CrossFade("Take 0010");
				_activeText = _textZnachki;
				_messageNumber = 3;
				_asking = true;
				_buttonSwitch = 1;
				_alert.AlertStart();
				_zov.Play();
			StartCoroutine("LabelCheck");
			}else if ((UniversalPlayerPrefs.GetInt("AlkanyaMessage4")==0&&UniversalPlayerPrefs.GetInt("AlkMessMode")==0&&UniversalPlayerPrefs.GetInt("LEVEL")>=5)|| _test==true){
			animation.CrossFade("Take 0010");
				_activeText = _textRezhim;
				_messageNumber = 4;
				_asking = true;
				_buttonSwitch = 1;
				_alert.AlertStart();
				_zov.Play();
			StartCoroutine("LabelCheck");
			}else if ((UniversalPlayerPrefs.GetInt("AlkanyaMessage5")==0&&UniversalPlayerPrefs.GetInt("LEVEL")>=18)|| _test==true){
			animation.CrossFade("Take 0010");
				_activeText = _textNastroyMuh;
				_messageNumber = 5;
				_asking = true;
				_buttonSwitch = 1;
				_alert.AlertStart();
				_zov.Play();
			StartCoroutine("LabelCheck");
			}else if ((UniversalPlayerPrefs.GetInt("AlkanyaMessage6")==0&&UniversalPlayerPrefs.GetInt("LEVEL")>=2)|| _test==true){
			animation.CrossFade("Take 0010");
				_activeText = _textReklamaNadoela;
				_messageNumber = 6;
				_asking = true;
				_buttonSwitch = 1;
				_alert.AlertStart();
				_zov.Play();
			StartCoroutine("LabelCheck");
			}else if ((UniversalPlayerPrefs.GetInt("AlkanyaMessage7")==0&&UniversalPlayerPrefs.GetInt("LEVEL")>=6&&UniversalPlayerPrefs.GetInt("DailyTDone")!=1)|| _test==true){
			animation.CrossFade("Take 0010");
				_activeText = _textDailyPrize;
				_messageNumber = 7;
				_asking = true;
				_buttonSwitch = 1;
				_alert.AlertStart();
				_zov.Play();
			StartCoroutine("LabelCheck");
			}else if ((UniversalPlayerPrefs.GetInt("AlkanyaMessage8")==0&&UniversalPlayerPrefs.GetInt("OpenWin2")==1&&UniversalPlayerPrefs.GetInt("LEVEL")>=4)|| _test==true){
			animation.CrossFade("Take 0010");
				_activeText = _textPoprobuyRaznie;
				_messageNumber = 8;
				_asking = true;
				_buttonSwitch = 1;
				_alert.AlertStart();
				_zov.Play();
			StartCoroutine("LabelCheck");
			}
	}
	
	
	
	/// <summary>
	/// Runs one second after a dialog closes and repeats the chain without message 0 and without
	/// LabelCheck. In test mode &amp;&amp; binds tighter than ||, so the test clause picks the
	/// message numbered _messageNumber+1; for example, after message 3 it offers 4.
	/// </summary>
	IEnumerator MessageTestRepeat(){
		yield return new WaitForSeconds(1f);
		if((UniversalPlayerPrefs.GetInt("AlkanyaMessage1")==0&&UniversalPlayerPrefs.GetInt("AlkMessTap")==0&&UniversalPlayerPrefs.GetInt("POINTS")>=100)|| _test==true&&_messageNumber==0){
			animation.CrossFade("Take 0010");
				_activeText = _textKupiTapki;
				_messageNumber = 1;
				_asking = true;
				_buttonSwitch = 1;
				_alert.AlertStart();
				_zov.Play();
		}else if ((UniversalPlayerPrefs.GetInt("AlkanyaMessage2")==0&&UniversalPlayerPrefs.GetInt("AlkMessWin")==0&&UniversalPlayerPrefs.GetInt("POINTS")>=35)|| _test==true&&_messageNumber==1){
		animation.CrossFade("Take 0010");
				_activeText = _textZahodi;
				_messageNumber = 2;
				_asking = true;
				_buttonSwitch = 1;
				_alert.AlertStart();
				_zov.Play();
		}else if ((UniversalPlayerPrefs.GetInt("AlkanyaMessage3")==0&&UniversalPlayerPrefs.GetInt("AlkMessBadge")==0&&UniversalPlayerPrefs.GetInt("LEVEL")>=8)|| _test==true&&_messageNumber==2){
		animation.CrossFade("Take 0010");
				_activeText = _textZnachki;
				_messageNumber = 3;
				_asking = true;
				_buttonSwitch = 1;
				_alert.AlertStart();
				_zov.Play();
		}else if ((UniversalPlayerPrefs.GetInt("AlkanyaMessage4")==0&&UniversalPlayerPrefs.GetInt("AlkMessMode")==0&&UniversalPlayerPrefs.GetInt("LEVEL")>=5)|| _test==true&&_messageNumber==3){
		animation.CrossFade("Take 0010");
				_activeText = _textRezhim;
				_messageNumber = 4;
				_asking = true;
				_buttonSwitch = 1;
				_alert.AlertStart();
				_zov.Play();
		}else if ((UniversalPlayerPrefs.GetInt("AlkanyaMessage5")==0&&UniversalPlayerPrefs.GetInt("LEVEL")>=18)|| _test==true&&_messageNumber==4){
		animation.CrossFade("Take 0010");
				_activeText = _textNastroyMuh;
				_messageNumber = 5;
				_asking = true;
				_buttonSwitch = 1;
				_alert.AlertStart();
				_zov.Play();
		}else if ((UniversalPlayerPrefs.GetInt("AlkanyaMessage6")==0&&UniversalPlayerPrefs.GetInt("LEVEL")>=2)|| _test==true&&_messageNumber==5){
		animation.CrossFade("Take 0010");
				_activeText = _textReklamaNadoela;
				_messageNumber = 6;
				_asking = true;
				_buttonSwitch = 1;
				_alert.AlertStart();
				_zov.Play();
		}else if ((UniversalPlayerPrefs.GetInt("AlkanyaMessage7")==0&&UniversalPlayerPrefs.GetInt("LEVEL")>=6&&UniversalPlayerPrefs.GetInt("DailyTDone")!=1)|| _test==true&&_messageNumber==6){
		animation.CrossFade("Take 0010");
				_activeText = _textDailyPrize;
				_messageNumber = 7;
				_asking = true;
				_buttonSwitch = 1;
				_alert.AlertStart();
				_zov.Play();
		}else if ((UniversalPlayerPrefs.GetInt("AlkanyaMessage8")==0&&UniversalPlayerPrefs.GetInt("OpenWin2")==1&&UniversalPlayerPrefs.GetInt("LEVEL")>=4)|| _test==true&&_messageNumber==7){
		animation.CrossFade("Take 0010");
				_activeText = _textPoprobuyRaznie;
				_messageNumber = 8;
				_asking = true;
				_buttonSwitch = 1;
				_alert.AlertStart();
				_zov.Play();
		}
	}
	
	public void ClickOn(){
		StartCoroutine("Click");
	}
	/// <summary>
	/// Acts only when the previous GUI mode was 1 and the root has control.
	/// </summary>
	IEnumerator Click(){
		if(_gui._prevmode==1&&_gui.root._control==true){
			if(!_asking){
			animation.CrossFade("Take 0011");
				audio.Play();
				// Waits for the length of the reaction clip so the idle clip resumes only after it
				// finishes.
				yield return new WaitForSeconds(animation["Take 0011"].length);
			animation.CrossFade("Take 001");
			}else{
				// The flag is stored before the dialog opens, so the message counts as heard even
				// if the player quits mid-dialog.
				UniversalPlayerPrefs.SetInt("AlkanyaMessage"+_messageNumber, 1);
				UniversalPlayerPrefs.Save();
				GameObject.Find("Statistic").SendMessage("AlkanyaIsListened", _messageNumber);
				_show = true;
				GameObject.Find("GUILayout").SendMessage("AlkanyaGovorit");
				GameObject.Find("MainHouses").SendMessage("StopControl", true);
			}
		}
	}
	
	/// <summary>
	/// Opens the developer-letter dialog with button set 3, unless a dialog is already showing.
	/// </summary>
	public void ClickOnMail(){
		if (_show==false){
		_activeText = _textDevLetter;
		_buttonSwitch = 3;
		_show=true;
		GameObject.Find("GUILayout").SendMessage("AlkanyaGovorit");
		GameObject.Find("MainHouses").SendMessage("StopControl", true);
		}
	}
	
	/// <summary>
	/// Disables the handle's collider while the banner is up. The banner then rises at half the
	/// screen width per second until it reaches its full height, screen width times 0.75 times 1.1
	/// times 856/2048. At 1024 pixels wide that is about 353 pixels, reached in about 0.69 seconds.
	/// Clicks are accepted only after the rise completes.
	/// </summary>
	IEnumerator LabelUP(){
		_handle.collider.enabled = false;
		while (_atitude<Screen.width*0.75f*1.1f*856/2048){
			_atitude += Screen.width/2*Time.deltaTime;
			if(_atitude>=Screen.width*0.75f*1.1f*856/2048){
				_atitude=Screen.width*0.75f*1.1f*856/2048;
				break;
			}
			yield return null;
		}
		_button = true;
	}
	/// <summary>
	/// Lowers the banner at the same speed. When it reaches 0 it clears _labelCheck so LabelCheck
	/// can run again, and then re-enables the handle's collider.
	/// </summary>
	IEnumerator LabelDown(){
		_button = false;
		while (_atitude>0){
			_atitude -= Screen.width/2*Time.deltaTime;
			if(_atitude<=0){
				_labelCheck = false;
				_atitude=0;
				break;
			}
			yield return null;
		}
		_handle.collider.enabled = true;
	}
	
	void OnGUI(){
		// The quit question replaces all other GUI while it is open. Sizes are scaled from a
		// 768-pixel reference height.
		if(_gui._askToQuit==true){
			GUI.Label(new Rect(Screen.width/2 - Screen.height*2/3f, 0, Screen.height*4/3f, Screen.height/1.28f), _GPStatBack, _style);
			_butStyle.fontSize=Screen.height*70/768;
			_style.fontSize=Screen.height*75/768;
			_style.alignment = TextAnchor.MiddleCenter;
			GUI.Label(new Rect(Screen.width/2 - Screen.height/2, 0, Screen.height, Screen.height/1.2f), _questionToQuit, _style);
			if(GUI.Button(new Rect(Screen.height/100, Screen.height/1.3f, Screen.height/4.5f, Screen.height/4.5f), _net, _butStyle)){
				GameObject.Find("MainCamera").SendMessage("ClickSound");
               	// Restores normal time scale along with control when the player declines to quit.
               	Time.timeScale = 1;
				_gui._askToQuit = false;
				_root._control = true;				
			}
			if(GUI.Button(new Rect(Screen.width-Screen.height/4.5f - Screen.height/100, Screen.height/1.3f, Screen.height/4.5f, Screen.height/4.5f), _da, _butStyle)){
					GameObject.Find("MainCamera").SendMessage("ClickSound");
					Application.Quit();
			}
			// _style is shared with the other labels, so its font size is reset to the base value
			// after drawing.
			_style.fontSize=Screen.width/35;
		}else{
			if(_labelCheck){
			_style.fontSize=Screen.width/23;
				GUI.Label(new Rect(Screen.width/2 - Screen.width*0.75f*1.1f/2 - Screen.width*0.75f*1.1f/15, Screen.height - _atitude, Screen.width*0.75f*1.1f, Screen.width*0.75f*1.1f*856/2048), _alkanyaAlertTexture, _style);
				if(_alertSecondMessage==false){
				GUI.Label(new Rect(Screen.width/2 - Screen.width*0.5625f/3, Screen.height - Screen.width*0.5625f/3.4f + Screen.width*0.75f*1.1f*856/2048 - _atitude, Screen.width*0.5625f/1.16f, Screen.width*0.5625f/3.48f), _alkanyaAlert, _style);
				}
				if(_alertSecondMessage==true){				
				GUI.Label(new Rect(Screen.width/2 - Screen.width*0.5625f/3, Screen.height - Screen.width*0.5625f/3.4f + Screen.width*0.75f*1.1f*856/2048 - _atitude, Screen.width*0.5625f/1.16f, Screen.width*0.5625f/3.48f), _alkanyaAlert2, _style);
				
				GUI.Label(new Rect(Screen.width/2 + Screen.width*0.5625f/14, Screen.height - Screen.width*0.5625f/6.4f + Screen.width*0.75f*1.1f*856/2048 - _atitude, Screen.width*0.5625f/20, Screen.width*0.5625f/9), _lArr, _style);
				
				GUI.Label(new Rect(Screen.width/2 + Screen.width*0.5625f/4.5f, Screen.height - Screen.width*0.5625f/6.4f + Screen.width*0.75f*1.1f*856/2048  - _atitude, Screen.width*0.5625f/20, Screen.width*0.5625f/9), _rArr, _style);
				}
				// The invisible button covers the whole banner. On the first click ever, or in
				// test mode, the banner switches to the second text with arrows and records
				// "Alkanya location". On any later click it slides down.
				if(_button==true&&GUI.Button(new Rect(Screen.width/2 - Screen.width*0.75f*1.1f/2 - Screen.width*0.75f*1.1f/15, Screen.height - _atitude, Screen.width*0.75f*1.1f, Screen.width*0.75f*1.1f*856/2048), "", _style)){
					GameObject.Find("MainCamera").SendMessage("ClickSound");
					if(UniversalPlayerPrefs.GetInt("Alkanya location")!=1||_test==true){
						_alertSecondMessage=true;
						
						// Clearing _test here means the forced branch fires once per session.
						_test=false;
						UniversalPlayerPrefs.SetInt("Alkanya location", 1);
						UniversalPlayerPrefs.Save();
					}else{
						StartCoroutine("LabelDown");
					}
				}
				_style.fontSize=Screen.width/35;
			}
			if(_alfaGui>0){
				// Both colors take the fade alpha, so the backdrop, text and buttons fade
				// together.
				GUI.backgroundColor = new Color(1, 1, 1, _alfaGui);
				GUI.contentColor = new Color(1, 1, 1, _alfaGui);
				GUI.Label(new Rect(Screen.width/2 - Screen.height/2.11f, Screen.height/2 - Screen.height/2.15f, Screen.height, Screen.height*529/1024f), _zadnik, _style);
				
				GUI.Label(new Rect(Screen.width/2 - Screen.height/2 + Screen.height/9.5f, (Screen.height/2 - Screen.height*0.4f + Screen.height/70), Screen.height/1.2f, Screen.height/4), _activeText, _style);
				
				_butStyle.fontSize=Screen.height*70/768;
				switch (_buttonSwitch){
					case 0:
						// In the opening question, both answers report the reply to Statistic and
						// queue a follow-up. "No" leads to the advice text with a single button;
						// "yes" leads to the request text with button set 2.
						if(GUI.Button(new Rect(Screen.width/2 - Screen.height/2 + Screen.height/6.5f, Screen.height/2 - Screen.height/16, Screen.height/3.5f, Screen.height/3.5f), _net, _butStyle)==true){
							GameObject.Find("MainCamera").SendMessage("ClickSound");
							GameObject.Find("Statistic").SendMessage("NravitsyaGorod", false);
							_askAgain = true;
							_show = false;
							_nextText = _textAdvice;
							_nextButtonSwitch=1;
						}
						if(GUI.Button(new Rect(Screen.width/2 - Screen.height/2 + Screen.height/2.1f, Screen.height/2 - Screen.height/16, Screen.height/3.5f, Screen.height/3.5f), _da, _butStyle)==true){
							GameObject.Find("MainCamera").SendMessage("ClickSound");
							GameObject.Find("Statistic").SendMessage("NravitsyaGorod", true);
							_askAgain = true;
							_show = false;
							_nextText = _textPlease;
							_nextButtonSwitch=2;
						}
						break;
					case 2:
						// Both closing buttons of set 2 share this teardown: hide, stop the alert
						// and sound, hand control back, and schedule the next message. The second
						// button also opens _toRate.
						if(GUI.Button(new Rect(Screen.width/2 - Screen.height/2 + Screen.height/6.5f, Screen.height/2 - Screen.height/16, Screen.height/3.5f, Screen.height/3.5f), _net, _butStyle)==true){
							GameObject.Find("MainCamera").SendMessage("ClickSound");
							_show = false;
							_askAgain = false;
							_asking = false;
							animation.CrossFade("Take 001");
							_alert.AlertEnd();
							_zov.Stop();
							GameObject.Find("GUILayout").SendMessage("AlkanyaVsyoSkazal");
							GameObject.Find("MainHouses").SendMessage("BackControl");
							StartCoroutine("MessageTestRepeat");
						}
						if(GUI.Button(new Rect(Screen.width/2 - Screen.height/2 + Screen.height/2.1f, Screen.height/2 - Screen.height/16, Screen.height/3.5f, Screen.height/3.5f), _ladno, _butStyle)==true){
							GameObject.Find("MainCamera").SendMessage("ClickSound");
							_askAgain = false;
							_asking=false;
							_show = false;
							Application.OpenURL(_toRate);
							animation.CrossFade("Take 001");
							_alert.AlertEnd();
							_zov.Stop();
							GameObject.Find("GUILayout").SendMessage("AlkanyaVsyoSkazal");
							GameObject.Find("MainHouses").SendMessage("BackControl");
							StartCoroutine("MessageTestRepeat");
						}
						break;
					case 1:
						if(GUI.Button(new Rect(Screen.width/2 - Screen.height/7.5f, Screen.height/2 - Screen.height/16f, Screen.height/3.5f, Screen.height/3.5f), _ladno, _butStyle)==true){
							GameObject.Find("MainCamera").SendMessage("ClickSound");
							_show = false;
							_askAgain = false;
							_asking = false;
							animation.CrossFade("Take 001");
							_alert.AlertEnd();
							_zov.Stop();
							// Messages 6 and 7 pass their alert on to the InnApp and DailyNews
							// objects when acknowledged.
							if(_messageNumber==6){
								GameObject.Find("InnApp").SendMessage("AlertStart");
							}
							if(_messageNumber==7){
								GameObject.Find("DailyNews").SendMessage("AlertStart");
							}
							GameObject.Find("GUILayout").SendMessage("AlkanyaVsyoSkazal");
							GameObject.Find("MainHouses").SendMessage("BackControl");
							StartCoroutine("MessageTestRepeat");
						}
						break;
					case 3:
						if(GUI.Button(new Rect(Screen.width/2 - Screen.height/2 + Screen.height/6.5f, Screen.height/2 - Screen.height/16, Screen.height/3.5f, Screen.height/3.5f), _net, _butStyle)==true){
							GameObject.Find("MainCamera").SendMessage("ClickSound");
							_show = false;
							_askAgain = false;
							_asking = false;
							animation.CrossFade("Take 001");
							_alert.AlertEnd();
							_zov.Stop();
							GameObject.Find("GUILayout").SendMessage("AlkanyaVsyoSkazal");
							GameObject.Find("MainHouses").SendMessage("BackControl");
							// Lowering the number makes MessageTestRepeat's test-mode chain, which
							// offers the message after _messageNumber, land on the current number
							// again.
							_messageNumber--;
							StartCoroutine("MessageTestRepeat");
						}
						if(GUI.Button(new Rect(Screen.width/2 - Screen.height/2 + Screen.height/2.1f, Screen.height/2 - Screen.height/16, Screen.height/3.5f, Screen.height/3.5f), _da, _butStyle)==true){
							GameObject.Find("MainCamera").SendMessage("ClickSound");
							_show = false;
							_askAgain = false;
							_asking = false;
							animation.CrossFade("Take 001");
							_alert.AlertEnd();
							_zov.Stop();
							GameObject.Find("GUILayout").SendMessage("AlkanyaVsyoSkazal");
							GameObject.Find("MainHouses").SendMessage("BackControl");
							_messageNumber--;
							StartCoroutine("MessageTestRepeat");
							Application.OpenURL("mailto:info@studio.example");
						}
						break;
					default:
					break;
				}
			}
	}
}
}
