/*
 * Handles one shoe in a menu. Choosing it flies the model to the camera and fades in its stats.
 * The back, select, unlock or more-points button then flies the model back. Ownership is stored as
 * OpenTap plus _id, and the chosen shoe as Shoe and SkoroStr. ChooseShoe sets the shared GUI mode
 * to 2, which blocks other choices until OtC sets mode 3.
 */
using UnityEngine;
using System.Collections;

public class MenuBoots : MonoBehaviour
{
	public int _id = 0;
	public float _skorostr = 0.8f;
	public int _labelSpeed = 0;
	public int _labelSkorostr = 0;
	public int _labelMass = 0;
	/// <summary>
	/// The overlay's opacity fades toward 1 while _show is set and toward 0 otherwise; OnGUI draws
	/// only while it is above zero.
	/// </summary>
	private float _alfaGui = 0;
	
	private float _duration = 3;
	public Vector3 _endPosition = Vector3.zero;
	/// <summary>
	/// This is the model's local position before it moves under the camera; OtC restores it.
	/// </summary>
	private Vector3 _ishodnik = Vector3.zero;
	
	private bool _show = false;
	public AnimationClip _ToCamera;
	public Animation _model;
	public GUIScript _gui;
	private bool _unlocked = false;
	public RootScript _root;
	public GameObject[] _selections;
	private bool _innAppAsking = false;
	
	
	
	/// <summary>
	/// An owned shoe loses its price tag, and the currently chosen shoe shows its highlight.
	/// </summary>
	void Start () 
	{
		if (UniversalPlayerPrefs.GetInt("OpenTap"+_id)==1)
		{
			_unlocked = true;
			transform.Find("ShoePrise").gameObject.SendMessage("Disappear");
		}
		if (UniversalPlayerPrefs.GetInt("Shoe")==_id)
		{
			transform.Find("ShoePrise/Selection").renderer.enabled = true;
		}
	}
	
	void Update () 
	{
		if (_show && _alfaGui < 1)
		{
			// At 2 per second a full fade takes half a second.
			_alfaGui += 2*Time.deltaTime;
		}
		if (!_show && _alfaGui > 0)
		{
			_alfaGui -= 2*Time.deltaTime;
		}
	}
	
	/// <summary>
	/// Any lit highlight in _selections is turned off with a particle burst before this shoe's
	/// highlight is lit.
	/// </summary>
	public void SetPrizeShoe()
	{
		UniversalPlayerPrefs.SetFloat("SkoroStr", _skorostr);
		UniversalPlayerPrefs.SetInt("Shoe", _id);
		UniversalPlayerPrefs.Save();
		foreach (GameObject item in _selections)
		{
			if (item.renderer.enabled)
			{
				item.renderer.enabled = false;
				item.particleSystem.Play();
			}
		}
		
		Transform selection = transform.Find("ShoePrise/Selection");
		selection.renderer.enabled = true;
		selection.particleSystem.Play();
		GameObject.Find("MainCamera").SendMessage("ShoeIsChosenSound");
	}
	
	/// <summary>
	/// This saves first, then waits the length of the return clip so the highlight changes after
	/// the model is back.
	/// </summary>
	IEnumerator SetShoe()
	{
		UniversalPlayerPrefs.SetFloat("SkoroStr", _skorostr);
		UniversalPlayerPrefs.SetInt("Shoe", _id);
		UniversalPlayerPrefs.Save();
		yield return new WaitForSeconds(_model["ToCamera"].length);
		foreach (GameObject item in _selections)
		{
			if (item.renderer.enabled)
			{
				item.renderer.enabled = false;
				item.particleSystem.Play();
			}
		}
		
		Transform selection = transform.Find("ShoePrise/Selection");
		selection.renderer.enabled = true;
		selection.particleSystem.Play();
		GameObject.Find("MainCamera").SendMessage("ShoeIsChosenSound");
		
	}
	/// <summary>
	/// When the model is moved under the camera it keeps its world position, so localPosition
	/// becomes camera-relative. The curves ease from there to _endPosition over _duration.
	/// </summary>
	public void ChooseShoe()
	{
		if (_gui._mode != 2)
		{
			_ishodnik = _model.transform.localPosition;
			
			_model.transform.parent = GameObject.Find("MainCamera").transform;
			// The clip is copied from the model's T clip only once; its curves are cleared and
			// rebuilt on every choice.
			if (!_ToCamera)
			{
				_ToCamera = Instantiate(_model["T"].clip) as AnimationClip;
				_duration = _model["T"].length;
			}
			_ToCamera.ClearCurves();
			AnimationCurve curveX = AnimationCurve.EaseInOut(0, _model.transform.localPosition.x, _duration, _endPosition.x);
			_ToCamera.SetCurve("", typeof(Transform), "localPosition.x", curveX);
			AnimationCurve curveY = AnimationCurve.EaseInOut(0, _model.transform.localPosition.y, _duration, _endPosition.y);
			_ToCamera.SetCurve("", typeof(Transform), "localPosition.y", curveY);
			AnimationCurve curveZ = AnimationCurve.EaseInOut(0, _model.transform.localPosition.z, _duration, _endPosition.z);
			_ToCamera.SetCurve("", typeof(Transform), "localPosition.z", curveZ);
			
			_model.AddClip(_ToCamera, "ToCamera");
			_model["ToCamera"].speed = 1f;
			_model.CrossFade("ToCamera");
			_model.transform.GetChild(0).GetChild(0).animation.CrossFade("TR");
			_show = true;
			_gui._mode = 2;
		}
	}
	/// <summary>
	/// The fly-in clip plays backward from its end at speed -1. After its length the model goes
	/// back under this object at its old position. Mode 3 is skipped when the more-points button
	/// started this.
	/// </summary>
	private IEnumerator OtC()
	{
		_show = false;
		_model.CrossFade("ToCamera");
		_model["ToCamera"].time = _model["ToCamera"].length;
		_model["ToCamera"].speed = -1f;
		_model.transform.GetChild(0).GetChild(0).animation.CrossFade("I");
		yield return new WaitForSeconds(_model["ToCamera"].length);
		if (!_innAppAsking)
			_gui._mode = 3;
		_innAppAsking = false;
		_model.Stop();
		_model.transform.GetChild(0).GetChild(0).animation.Stop();
		_model.transform.parent = transform;
		_model.transform.localPosition = _ishodnik;
	}
	
	/// <summary>
	/// Sizes follow Screen.height around the horizontal centre. The shared style _invisibleSt
	/// changes size and alignment between groups, so the order of these calls matters.
	/// </summary>
	void OnGUI()
	{
		if (_alfaGui > 0)
		{
			GUI.backgroundColor = new Color(1f, 1f, 1f, _alfaGui);
			GUI.contentColor = new Color(1f, 1f, 1f, _alfaGui);
			
			_gui._invisibleSt.fontSize = Screen.height/10;
			GUI.Label(new Rect(Screen.width/2 + Screen.height/3.6f - Screen.height/13, Screen.height/40, Screen.height/4.5f, Screen.height/4.5f), _gui._TapokSpeedTexture, _gui._invisibleSt);
			GUI.Label(new Rect(Screen.width/2 + Screen.height/3.6f - Screen.height/13, Screen.height/40 + Screen.height/4, Screen.height/4.5f, Screen.height/4.5f), _gui._TapokSkorostrelTexture, _gui._invisibleSt);
			GUI.Label(new Rect(Screen.width/2 + Screen.height/3.6f - Screen.height/13, Screen.height/40 + (Screen.height/4)*2, Screen.height/4.5f, Screen.height/4.5f), _gui._TapokMassTexture, _gui._invisibleSt);
			
			_gui._invisibleSt.alignment = TextAnchor.MiddleRight;
			GUI.Label(new Rect(Screen.width/2 + Screen.height/2 - Screen.height/13, Screen.height/140 + (Screen.height/4), Screen.height/5.8f, Screen.height/5.8f), "" + _labelSkorostr, _gui._invisibleSt);
			GUI.Label(new Rect(Screen.width/2 + Screen.height/2 - Screen.height/13, Screen.height/140, Screen.height/5.8f, Screen.height/5.8f), "" + _labelSpeed, _gui._invisibleSt);
			GUI.Label(new Rect(Screen.width/2 + Screen.height/2 - Screen.height/13, Screen.height/140 + (Screen.height/4)*2, Screen.height/5.8f, Screen.height/5.8f), "" + _labelMass, _gui._invisibleSt);
			
			_gui._invisibleSt.fontSize = Screen.height/17;
			_gui._invisibleSt.alignment = TextAnchor.UpperLeft;
			GUI.Label(new Rect(Screen.width/2 + Screen.height/2 - Screen.height/13, Screen.height/140 + (Screen.height/4) + Screen.height/8, Screen.height/5.8f, Screen.height/5.8f), _gui._tapokStringSkorostrel, _gui._invisibleSt);
			GUI.Label(new Rect(Screen.width/2 + Screen.height/2 - Screen.height/13, Screen.height/140 + Screen.height/8, Screen.height/5.8f, Screen.height/5.8f), _gui._tapokStringSkorost, _gui._invisibleSt);
			GUI.Label(new Rect(Screen.width/2 + Screen.height/2 - Screen.height/13, Screen.height/140 + (Screen.height/4)*2 + Screen.height/8, Screen.height/5.8f, Screen.height/5.8f), _gui._tapokStringMassa, _gui._invisibleSt);
			
			_gui._invisibleSt.alignment = TextAnchor.MiddleCenter;
			if (GUI.Button (new Rect(Screen.width/2 - Screen.height/2.3f - Screen.height/4.5f, Screen.height/1.3f, Screen.height/4.5f, Screen.height/4.5f), "", _gui._backST))
			{
				GameObject.Find("MainCamera").SendMessage("ClickSound");
				// The _show check stops a second click during the fade from starting the
				// coroutines again.
				if (_show)
				{
					StartCoroutine("OtC");
					_show = false;
				}
			}
			// Shoe 1 and any id above 8 count as owned without buying.
			if (_unlocked || _id == 1 || _id>8)
			{
				if (GUI.Button (new Rect(Screen.width/2 + Screen.height/2.3f, Screen.height/1.3f, Screen.height/4.5f, Screen.height/4.5f), "", _gui._startST))
				{
					GameObject.Find("MainCamera").SendMessage("ClickSound");
					if (_show)
					{
						StartCoroutine("SetShoe");
						StartCoroutine("OtC");
						_show = false;
					}
				}
			}
			else if (UniversalPlayerPrefs.GetInt("POINTS") >= _root.levelCosts[_id+11])
			{
				// The cost is levelCosts[_id + 11], so shoe 3 costs levelCosts[14]. Buying
				// subtracts it from POINTS, adds it to TotalPointsSpentStat and marks the shoe
				// owned.
				if (GUI.Button (new Rect(Screen.width/2 + Screen.height/2.3f, Screen.height/1.3f, Screen.height/4.5f, Screen.height/4.5f), "", _gui._unlockST))
				{
					GameObject.Find("MainCamera").SendMessage("ClickSound");
					if (_show)
					{
						StartCoroutine("SetShoe");
						StartCoroutine("OtC");
						StartCoroutine("RemovePrice");
						_show = false;
						_unlocked = true;
						UniversalPlayerPrefs.SetInt("OpenTap"+_id, 1);
						UniversalPlayerPrefs.SetInt("POINTS", UniversalPlayerPrefs.GetInt("POINTS")-_root.levelCosts[_id+11]);
						UniversalPlayerPrefs.SetInt("TotalPointsSpentStat", UniversalPlayerPrefs.GetInt("TotalPointsSpentStat")+_root.levelCosts[_id+11]);
						GameObject.Find("Statistic").SendMessage("TapokBought", _id);
						if (UniversalPlayerPrefs.GetInt("AlkMessTap") == 0) {
							UniversalPlayerPrefs.SetInt("AlkMessTap", 1);
						}
						UniversalPlayerPrefs.Save();
					}
				}	
			}
			else if (GUI.Button (new Rect(Screen.width/2 + Screen.height/2.3f, Screen.height/1.3f, Screen.height/4.5f, Screen.height/4.5f), "", _gui._morePointsST))
			{
				// A shoe that is neither owned nor affordable opens the in-app screen with 3.
				GameObject.Find("MainCamera").SendMessage("ClickSound");
				if (_show)
				{
					GameObject.Find("InnApp").SendMessage("ClickOn", 3);
					_innAppAsking = true;
					StartCoroutine("OtC");
					_show = false;
				}
					
				}
			
		}
	}
	/// <summary>
	/// The price tag is hidden once the return clip has finished.
	/// </summary>
	IEnumerator RemovePrice() {
			yield return new WaitForSeconds(_model["ToCamera"].length);
			transform.Find("ShoePrise").gameObject.SendMessage("Disappear");
		}
}
