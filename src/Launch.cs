/*
 * Throws shoes toward the point where a touch ray hits. Update reads touches from TouchesManager
 * and raycasts from _camera, and TapLaunch reuses an unused tagged shoe or spawns a new one from
 * the selected prefab while stock remains. After each throw, a cooldown of the saved "SkoroStr"
 * seconds must pass. Stop, Go and WaitForStop switch throwing off and on.
 */
using UnityEngine;
using System.Collections;

public class Launch : MonoBehaviour {
	public GameObject _tapok;
	/// <summary>
	/// Number of new shoes that may still be instantiated.
	/// </summary>
	public int _tapoknum=15;
	/// <summary>
	/// Ready flag: cleared by a throw, set again once _timer reaches SkoroStr.
	/// </summary>
	bool _zaryad=true;
	public GameObject touchesManager;
	private TouchesManager TouchesManager;
	GameObject[] _tapki;
	public GameObject[] _Vibortapok;
	bool _stop = false;
	public Camera _camera;
	float _timer=0f;
	
	public AudioSource[] _launchAudioSources = new AudioSource[3];
	public AudioClip[] _launchSounds;
	
	void Awake () 
	{
		// The saved "Shoe" value is 1-based, so Shoe 1 selects element 0. An unset SkoroStr reads
		// as 0 and is given a default cooldown of 0.8.
		_tapok=_Vibortapok[UniversalPlayerPrefs.GetInt("Shoe")-1];
		if(UniversalPlayerPrefs.GetFloat("SkoroStr")==0)
		{
			UniversalPlayerPrefs.SetFloat("SkoroStr",0.8f);
			UniversalPlayerPrefs.Save();
		}
	}
	
	void Start () {
		_tapok=_Vibortapok[UniversalPlayerPrefs.GetInt("Shoe")-1];
		_tapki = GameObject.FindGameObjectsWithTag("tapok");
		TouchesManager = (TouchesManager)touchesManager.GetComponent("TouchesManager");
	}
	
	void Update () {
		if(!_zaryad)
		{
			_timer+=Time.deltaTime;
			if(_timer>=UniversalPlayerPrefs.GetFloat("SkoroStr"))
			{
				_timer=0f;
				_zaryad=true;
			}
		}
		
		foreach(TouchExtended _touch in TouchesManager.touches)
		{
		// A tap throws, and so does a swipe that has not thrown yet; marking _shoeIsThrown keeps
		// one swipe from throwing twice. A throw happens only if the ray hits a collider.
		if(!_stop&&_zaryad&&((_touch.isTouch())||((_touch.isSwipe())&&(_touch._shoeIsThrown==false))))
		{
			RaycastHit _hit;
			Ray ray= _camera.ScreenPointToRay(new Vector3(_touch.currPos.x,_touch.currPos.y,0));
			Debug.DrawRay(ray.origin, ray.direction * 10, Color.yellow);
                if (Physics.Raycast(ray, out _hit)) {
					TapLaunch(_hit.point);
					_touch._shoeIsThrown=true;
					_zaryad=false;
				}
		}
		}
	}
	
	void TapLaunch(Vector3 _point)
	{
		PlaySoundOfLaunch();
		_tapki = GameObject.FindGameObjectsWithTag("tapok");
		// The first tagged shoe with _used false is reloaded and flown. If none is found, i
		// reaches Length, which the loop includes for this case, and a new shoe is spawned at this
		// object's transform.
		for(int i=0; i<=_tapki.Length; i++)
		{
			if(i<_tapki.Length)
			{
				Tapok _comp = _tapki[i].GetComponent<Tapok>();
				if(!_comp._used)
				{
					_tapki[i].SendMessage("DestReload");
					_tapki[i].SendMessage("Fly", _point);
					break;
				}
			}
			if((i==_tapki.Length)&&(_tapoknum>0))
			{
				GameObject _newTapok = (GameObject)Instantiate(_tapok, transform.position, transform.rotation);
				_newTapok.SendMessage("DestReload");
				_newTapok.SendMessage("Fly", _point);
				_tapoknum-=1;
			}	
		}
	}
	
	void PlaySoundOfLaunch()
	{
		// Uses the first idle of the three sources, so up to three launch sounds overlap; when all
		// three are busy, source 0 restarts.
		int _rnd = Random.Range(0,4);
		if(!_launchAudioSources[0].isPlaying)
		{
			_launchAudioSources[0].clip = _launchSounds[_rnd];
			_launchAudioSources[0].Play();
		}
		else if(!_launchAudioSources[1].isPlaying)
		{
			_launchAudioSources[1].clip = _launchSounds[_rnd];
			_launchAudioSources[1].Play();
		}
		else if(!_launchAudioSources[2].isPlaying)
		{
			_launchAudioSources[2].clip = _launchSounds[_rnd];
			_launchAudioSources[2].Play();
		}
		else
		{
			_launchAudioSources[0].clip = _launchSounds[_rnd];
			_launchAudioSources[0].Play();
		}
	}

	public void Stop()
	{
		_stop=true;
	}
	
	public void Go()
	{
		_stop=false;
	}
	
	public IEnumerator WaitForStop()
	{
		// Disables throwing nine seconds after the coroutine starts.
		yield return new WaitForSeconds(9);
		_stop=true;
 	}

}
