/*
 * Shows a fading, localized badge pop-up drawn with Unity's immediate-mode GUI. Show loads the
 * badge's heading, text and task line from an XML resource and appends progress toward the next
 * badge level. It then sets _show, and Update raises _alfaGui each frame until OnGUI draws at full
 * opacity. The back or visit button starts Hide, which clears _show so Update fades the window
 * out, and messages other scene objects to restore their controls. Show needs _gui to be set, and
 * SetStyle replaces _style from _gui 2.2 seconds after Start.
 */
using UnityEngine;
using System.Collections;
using System.Xml;
using System.IO;

public class PopUpWindow : MonoBehaviour {
	public GUIStyle			_style;
	public GUIStyle			_backST;

	public bool				_show;

	/// <summary>
	/// Opacity from 0 to about 1. It changes by Time.deltaTime each frame, so a full fade takes
	/// about one second and can step slightly past either end.
	/// </summary>
	protected float			_alfaGui;

	private XmlTextReader	reader;
	private string			_popUpString = string.Empty, _popUpStringZag = string.Empty, _popUpStringTask = string.Empty;

	public GUIScript		_gui;

	private bool			_internet = true, _faceBookBadgeSearching;

	private bool			_internetRequestIsShown;
	private string			_facebookLink = string.Empty;
	public Texture			_internetRequired;

	public Texture			_facebookBadge;

	void Start(){
		StartCoroutine ("SetStyle");
	}

	void Update(){
		if (_show && _alfaGui < 1f) {
			_alfaGui += Time.deltaTime;
		} 

		if (!_show && _alfaGui > 0f) {
			_alfaGui -= Time.deltaTime;
			// The visit button and the internet notice are cleared only when the fade-out
			// finishes, so they stay visible while the window fades.
			if(_alfaGui <= 0f){
				_faceBookBadgeSearching = false;
				_internetRequestIsShown = false;	
			}
		}
	}

	public void SetInternetRequiredTexture(Texture _texture){
		_internetRequired = _texture;
	}

	public void SetFacebookLink(string _link){
		_facebookLink = _link;
	}

	IEnumerator SetStyle(){
		yield return new WaitForSeconds (2.2f);

		_style = _gui._invisibleSt;
		
		if (Application.systemLanguage.ToString () == "Russian") {
			_backST.normal.background = Resources.Load (Application.systemLanguage.ToString () + "/back") as Texture2D;
			_backST.active.background = Resources.Load (Application.systemLanguage.ToString () + "/back_P") as Texture2D;
		} else {
			_backST.normal.background = Resources.Load ("English/back") as Texture2D;
			_backST.active.background = Resources.Load ("English/back_P") as Texture2D;
		}
	}

	public void Show(int _id){
		// A new pop-up opens only after the previous one has fully faded and while _gui reports no
		// other pop-up open.
		if (_alfaGui <= 0f && !_gui._popUpIsOpened) {
			GameObject.Find ("MainCamera").SendMessage ("ClickSound");
			_show = true;
			_gui._mode = 2;

			// Badge 9 at level 0 adds a visit button in OnGUI.
			if(_id == 9 && UniversalPlayerPrefs.GetInt("Badge9") == 0){
				_faceBookBadgeSearching = true;
			}
			
			GameObject.Find ("Statistic").SendMessage ("UpperShelfHandleControl", true);
			GameObject.Find ("MainHouses").SendMessage ("StopControl", false);

			TextAsset _textAsset = (Application.systemLanguage.ToString () == "Russian") ? (TextAsset)Resources.Load ("Text/" + Application.systemLanguage.ToString () + "Text") : (TextAsset)Resources.Load ("Text/EnglishText");

			reader = new XmlTextReader (new StringReader (_textAsset.text));
			reader.XmlResolver = null;
			
			while (reader.Read ()) {
				if (reader.Name == "text") {
					// Attribute names join the id and the current badge level, so id 6 at level 1
					// reads popUpString61, popUpStringZag61 and popUpStringTask61.
					_popUpString = reader.GetAttribute ("popUpString" + _id + "" + UniversalPlayerPrefs.GetInt("Badge"+_id));
					_popUpStringZag = reader.GetAttribute ("popUpStringZag" + _id + "" + UniversalPlayerPrefs.GetInt("Badge"+_id));
					_popUpStringTask = reader.GetAttribute ("popUpStringTask" + _id + "" + UniversalPlayerPrefs.GetInt("Badge"+_id));
				}
			}

			_popUpStringTask += SetProgresionIndex(_id, UniversalPlayerPrefs.GetInt("Badge"+_id));

		}
	}

	/// <summary>
	/// Returns current progress over the target of the badge's current level, such as "37/50" for
	/// badge 6 at level 1 with SnayperMax 37. Ids or levels with no target give an empty string.
	/// </summary>
	private string SetProgresionIndex(int _badgeId, int _badgeLevel){
		switch(_badgeId){
			case 2:
				if(_badgeLevel == 0){
					return UniversalPlayerPrefs.GetInt("DiffShoesCollected") + "/8";
				}else{
					return string.Empty;
				}
			case 3:
				if(_badgeLevel == 0){
					return UniversalPlayerPrefs.GetInt ("TotalRoomsOpened") + "/13";
				}else{
					return string.Empty;
				}
			case 6:
				switch(_badgeLevel){
					case 0:
						return UniversalPlayerPrefs.GetInt("SnayperMax") + "/15";
					case 1:
						return UniversalPlayerPrefs.GetInt("SnayperMax") + "/50";
					case 2:
						return UniversalPlayerPrefs.GetInt("SnayperMax") + "/100";
					default:
						return string.Empty;
				}
			case 7:
				switch(_badgeLevel){
					case 0:
						return UniversalPlayerPrefs.GetInt("LEVEL") + "/18";
					case 1:
						return UniversalPlayerPrefs.GetInt("LEVEL") + "/21";
					case 2:
						return UniversalPlayerPrefs.GetInt("LEVEL") + "/24";
					default:
						return string.Empty;
				}
			case 8:
				switch(_badgeLevel){
					case 0:
						return UniversalPlayerPrefs.GetInt("TotalFliesKilledStat") + "/100";
					case 1:
						return UniversalPlayerPrefs.GetInt("TotalFliesKilledStat") + "/500";
					case 2:
						return UniversalPlayerPrefs.GetInt("TotalFliesKilledStat") + "/1000";
					default:
						return string.Empty;
				}
			case 11:
				switch(_badgeLevel){
					case 0:
						return UniversalPlayerPrefs.GetInt("DailyTaskCount") + "/5";
					case 1:
						return UniversalPlayerPrefs.GetInt("DailyTaskCount") + "/10";
					case 2:
						return UniversalPlayerPrefs.GetInt("DailyTaskCount") + "/20";
					default:
						return string.Empty;
				}
		}
		return string.Empty;
	}

	public IEnumerator Hide(){
		_show = false;
		// Clears _show so Update fades the window out, then waits half a second before sending
		// BackControl to MainHouses.
		_gui._mode = 5;

		GameObject.Find ("Statistic").SendMessage ("UpperShelfHandleControl", false);
		yield return new WaitForSeconds (0.5f);
		GameObject.Find ("MainHouses").SendMessage ("BackControl");
	}

	void OnGUI(){
		if (_alfaGui > 0f) {
			// Both colours take the fade alpha, so all labels and buttons fade together.
			GUI.backgroundColor = new Color (GUI.backgroundColor.r, GUI.backgroundColor.g, GUI.backgroundColor.b, _alfaGui);			
			GUI.contentColor = new Color (GUI.backgroundColor.r, GUI.backgroundColor.g, GUI.backgroundColor.b, _alfaGui);
			// Sizes follow Screen.height, so the layout scales with resolution. Every label shares
			// _style, so each one sets its own font size first; for example, the heading gets 720
			// / 7 = 102 pixels at a height of 720.
			_style.fontSize = Screen.height / 11;
			_style.alignment = TextAnchor.UpperCenter;
			_style.wordWrap = true;
			GUI.Label (new Rect (Screen.width / 2 - (Screen.height * 2 / 3f), 0, Screen.height * 4 / 3f, Screen.height / 1.28f), _gui._askBack, _style);
			_style.fontSize = Screen.height / 7;
			GUI.Label (new Rect (Screen.width / 2 - (Screen.height / 0.9f / 2f), Screen.height / 20, Screen.height / 0.9f, Screen.height / 20), _popUpStringZag, _style);
			_style.fontSize = Screen.height / 11;
			GUI.Label (new Rect (Screen.width / 2 - (Screen.height / 0.9f / 2f), Screen.height / 4.5f, Screen.height / 0.9f, Screen.height / 20), _popUpString, _style);
			_style.fontSize = Screen.height / 13;
			GUI.Label (new Rect (Screen.width / 2 - (Screen.height / 0.9f / 2f), Screen.height / 2.2f, Screen.height / 0.9f, Screen.height / 20), _popUpStringTask, _style);
			// The back button is Screen.height / 4.5 wide and shifted left by half of that,
			// Screen.height / 9, to center it.
			if(GUI.Button (new Rect(Screen.width/2 - Screen.height/9, Screen.height/1.3f, Screen.height/4.5f, Screen.height/4.5f), string.Empty, _backST)){
				GameObject.Find ("MainCamera").SendMessage ("ClickSound");
				StartCoroutine("Hide");
			}
			_style.wordWrap = false;
			if(_faceBookBadgeSearching){
				// _butStyle belongs to _gui, so its font size is saved here and restored after
				// drawing, which leaves other users of the style unchanged.
				int fSize = _gui._butStyle.fontSize;
				_gui._butStyle.fontSize = Screen.height/11;
				if(GUI.Button(new Rect(Screen.width/2 - (Screen.height/5.2f), Screen.height/3.11f, Screen.height/2.5f, Screen.height/2.5f), (Application.systemLanguage.ToString() == "Russian")? "ПОСЕТИТЬ" : "VISIT", _gui._butStyle)){
					GameObject.Find ("MainCamera").SendMessage ("ClickSound");
					// Without internet, the notice texture is shown and the window stays open;
					// otherwise the link is sent to Statistic and the window hides.
					if(!_internet){
						_internetRequestIsShown = true;
					}else{
						GameObject.Find("Statistic").SendMessage("FacebookIsVisited", _facebookLink);
						StartCoroutine("Hide");
					}
				}
				if(_internetRequestIsShown){
					GUI.Label(new Rect(Screen.width/2 + (Screen.height/3.75f), Screen.height/2.8f, Screen.height/3.2f, Screen.height/3.2f), _internetRequired, _style);
				}
				GUI.Label(new Rect(Screen.width/2 - (Screen.height/1.8f), Screen.height/2.8f, Screen.height/3.2f, Screen.height/3.2f), _facebookBadge, _style);
				_gui._butStyle.fontSize = fSize;
			}
		}	
	}
}
