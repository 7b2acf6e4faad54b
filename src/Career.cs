/*
 * Moves a fly along chained circular arcs. Update turns it around _rotcent, clamps it to borders
 * that SetXYBorders installs, and recomputes the _randomMin/_randomMax band that ChangeCenter
 * draws each new center's y from. FlyIn, FlyStart or FlyStartBoss must run first to seed the
 * center and start ChangeCenter. Killed scores an ordinary fly at once, while a boss loses health
 * only while Born's blinking spawn cycle has set _uyazvimost.
 */
using UnityEngine;
using System.Collections;

public class Career : MonoBehaviour {
	
	private Vector3 _rotcent = Vector3.zero;
	private Vector3 _hor = Vector3.zero;
	private int _dircoef = 1;
	public int _id = 1;
	public int _flyCost = 1;
	public int _changeWay;
	public int _speed = 1;
	public bool _isKilled;
	public ParticleSystem _stars;
	public ParticleSystem _dameged;
	public ParticleSystem _bornParticle;
	public ParticleSystem _damagableParticle;
	public bool _boss;
	public int _bossHealth = 700;
	public float _borntime = 3f;
	public float _changeTextureFriquency = 0.5f;
	private float _timeperiod;
	private float _randomMax;
	private float _randomMin;
	private float _xupthr;
	private float _xdownthr;
	private float _yupthr;
	private float _ydownthr;
	private float _xMax = 570;
	private float _xMin = -590;
	private float _yMax = 430;
	private float _yMin = -440;
	private float _xMinBorder = -10000;
	private float _xMaxBorder = 10000;
	private float _yMinBorder = -10000;
	private float _yMaxBorder = 10000;
	private Transform _labStartView;
	private Renderer _bornView;
	private float _flyInKoeff;
	private bool _uyazvimost;
	private int _howManyShouldBorn;
	private float _borntimer;
	private float _textureTimer;
	private float _xCoorsaver;
	private float _yCoorsaver;
	
	void Start () {
		
	}
	
	/// <summary>
	/// Waits _list[0] seconds, then replaces the ±10000 defaults; _list needs five entries: delay,
	/// xMin, xMax, yMin, yMax.
	/// </summary>
	public IEnumerator SetXYBorders(float[] _list){ 
		yield return new WaitForSeconds(_list[0]);
		_xMinBorder = _list[1];
		_xMaxBorder = _list[2];
		_yMinBorder = _list[3];
		_yMaxBorder = _list[4];
	}
	
	void Update () {
		if (!_isKilled){
			// A nonzero saver means a border was crossed last frame, and its recorded coordinate
			// overrides that axis before rotating; zero doubles as no saved value.
			if (_xCoorsaver != 0f) transform.position = new Vector3(_xCoorsaver, transform.position.y, transform.position.z);
			if (_yCoorsaver != 0f) transform.position = new Vector3(transform.position.x, _yCoorsaver, transform.position.z);
			
			// Degrees per second are _speed*1000 over the radius, e.g. speed 2 at radius 200 gives
			// 10, negated when _dircoef is -1.
			transform.RotateAround(_rotcent, new Vector3(0, 0, 1), (_speed * 1000)/Vector3.Distance(_rotcent, transform.position) * _dircoef * Time.deltaTime);
				if ((transform.position.x > _xMaxBorder) || (transform.position.x < _xMinBorder)){
					_xCoorsaver = transform.position.x;
					StopCoroutine("ChangeCenter");
					if (transform.position.x > _xMaxBorder) transform.position = new Vector3(_xMaxBorder, transform.position.y, transform.position.z);
					if (transform.position.x < _xMinBorder) transform.position = new Vector3(_xMinBorder, transform.position.y, transform.position.z);
				} else {
					if (_xCoorsaver != 0f){
						_timeperiod = 0f;
						StartCoroutine("ChangeCenter");
					}
					_xCoorsaver = 0f;
				}
				if ((transform.position.y > _yMaxBorder) || (transform.position.y < _yMinBorder)){
					_yCoorsaver = transform.position.y;
					StopCoroutine("ChangeCenter");
					if (transform.position.y > _yMaxBorder) transform.position = new Vector3(transform.position.x, _yMaxBorder, transform.position.z);
					if (transform.position.y < _yMinBorder) transform.position = new Vector3(transform.position.x, _yMinBorder, transform.position.z);
				} else {
					if (_yCoorsaver != 0f){
						_timeperiod = 0f;
						StartCoroutine("ChangeCenter");
					}
					_yCoorsaver = 0f;
				}
			// Skipped when the fly is straight above or below the center, which would divide by
			// zero below; the previous band then stays.
			if (transform.position.x != _rotcent.x){
				if ((transform.position.x > _rotcent.x)&& (_hor != new Vector3(1, 0, 0)))  _hor = new Vector3(1, 0, 0);
				if ((transform.position.x < _rotcent.x)&& (_hor != new Vector3(-1, 0, 0))) _hor = new Vector3(-1, 0, 0);
				// With a horizontal radius the y thresholds equal the fly's y, with a vertical one
				// they sit halfway to _yMax and _yMin; the x thresholds use cosine the other way
				// round.
				_yupthr = _yMax - (_yMax - transform.position.y) / (Mathf.Sin(Vector3.Angle(_hor, transform.position - _rotcent) * Mathf.PI / 180) + 1);
				_ydownthr = _yMin + (transform.position.y - _yMin) / (Mathf.Sin(Vector3.Angle(_hor, transform.position - _rotcent) * Mathf.PI / 180) + 1);
				_xupthr = _xMax - (_xMax - transform.position.x)/ (Mathf.Cos(Vector3.Angle(_hor, transform.position - _rotcent) * Mathf.PI / 180) + 1);
				_xdownthr = _xMin + (transform.position.x - _xMin) / (Mathf.Cos(Vector3.Angle(_hor, transform.position - _rotcent) * Mathf.PI / 180) + 1);
				// Each x threshold becomes the y where the line from the center through the fly
				// reaches that x, so all four are y values.
				_xupthr = _rotcent.y + (_xupthr - _rotcent.x) * (transform.position.y - _rotcent.y) / (transform.position.x - _rotcent.x);
				_xdownthr = _rotcent.y + (_xdownthr - _rotcent.x) * (transform.position.y - _rotcent.y) / (transform.position.x - _rotcent.x);
				// The band takes the tighter lower and upper thresholds pulled in by 1: x-derived
				// 100 and 300 against y-derived 120 and 250 give 121 to 249.
				if (_xdownthr < _xupthr){
					if (_xdownthr >= _ydownthr) _randomMin = Mathf.RoundToInt(_xdownthr) + 1;
					if (_xdownthr < _ydownthr) _randomMin = Mathf.RoundToInt(_ydownthr) + 1;
					if (_xupthr <= _yupthr) _randomMax = Mathf.RoundToInt(_xupthr) - 1;
					if (_xupthr > _yupthr) _randomMax = Mathf.RoundToInt(_yupthr) - 1;
				}
				if (_xdownthr > _xupthr){
					if (_xupthr >= _ydownthr) _randomMin = Mathf.RoundToInt(_xupthr) + 1;
					if (_xupthr < _ydownthr) _randomMin = Mathf.RoundToInt(_ydownthr) + 1;
					if (_xdownthr <= _yupthr) _randomMax = Mathf.RoundToInt(_xdownthr) - 1;
					if (_xdownthr > _yupthr) _randomMax = Mathf.RoundToInt(_yupthr) - 1;
				}
			}
		}
	}
	

	/// <summary>
	/// Ordinary flies die on any hit; a boss ignores hits unless _uyazvimost is set.
	/// </summary>
	private void Killed(int _destructPower){
		if (!_boss){
		audio.Play();
		_stars.Play();
		_isKilled = true;
		collider.enabled = false;
		renderer.enabled = false;
		UniversalPlayerPrefs.SetInt("PlayScore", UniversalPlayerPrefs.GetInt("PlayScore") + _flyCost);
		UniversalPlayerPrefs.SetInt("KilledFly" + _id, UniversalPlayerPrefs.GetInt("KilledFly" + _id) + 1);
		UniversalPlayerPrefs.SetInt("TotalKilledFly" + _id, UniversalPlayerPrefs.GetInt("TotalKilledFly" + _id) + 1);
		UniversalPlayerPrefs.Save();
		// In game mode 4, outside window 13, flyStarter is asked for a replacement fly instead of
		// the camera being told.
		if ((UniversalPlayerPrefs.GetInt("GameMode") == 4)&&(UniversalPlayerPrefs.GetInt("PrevOpenedWindow") != 13)) {
			GameObject.Find("flyStarter").SendMessage("NewFly");
			GameObject.Find("Statistic").SendMessage("FlyKilled", _id);
			GameObject.Find("DaylyTaskGenerator").SendMessage("FlyCheck", _id);
		}else{
			GameObject.Find("Main Camera").SendMessage("Killed"); 
			GameObject.Find("Statistic").SendMessage("FlyKilled", _id);
			GameObject.Find("DaylyTaskGenerator").SendMessage("FlyCheck", _id);
		}
		// Only this component is destroyed; the object stays hidden and without collider while its
		// audio and particles play.
		Destroy(this);
		} else if (_uyazvimost){
			audio.Play();
			// Each power point costs 10 health: power 7 takes the default 700 to 630.
			_bossHealth -= _destructPower * 10;
			GameObject.Find("Launcer").SendMessage("SetBossHealth", _bossHealth);
			if (_bossHealth <= 0){
				_stars.Play();
				_isKilled = true;
				collider.enabled = false;
				renderer.enabled = false;
				if (_bornView) _bornView.enabled = false;
				_damagableParticle.Stop();
				UniversalPlayerPrefs.SetInt("PlayScore", UniversalPlayerPrefs.GetInt("PlayScore") + _flyCost);
				UniversalPlayerPrefs.SetInt("KilledFly" + _id, UniversalPlayerPrefs.GetInt("KilledFly" + _id) + 1);
				UniversalPlayerPrefs.SetInt("TotalKilledFly" + _id, UniversalPlayerPrefs.GetInt("TotalKilledFly" + _id) + 1);
				UniversalPlayerPrefs.Save();
				GameObject.Find("Main Camera").SendMessage("BossIsDead");
				GameObject.Find("Main Camera").SendMessage("Killed"); 
				GameObject.Find("Launcer").SendMessage("HideBossHealth");
				GameObject.Find("Statistic").SendMessage("FlyKilled", _id);
				GameObject.Find("DaylyTaskGenerator").SendMessage("FlyCheck", _id);
				Destroy(this);
			} else{
				_dameged.Play();
			}
		}
	}
	
	/// <summary>
	/// Waits _timeperiod, picks a new period, then moves the center to a random y on the line
	/// through the old center and the fly, so the fly's current heading stays tangent to the new
	/// circle.
	/// </summary>
	private IEnumerator ChangeCenter(){//прлученный центр вращения мухи
		while(true){
			yield return new WaitForSeconds(_timeperiod);
			// Integer Random.Range excludes its maximum, so periods run 0.01 to _changeWay/100
			// seconds.
			_timeperiod = (Random.Range(1, _changeWay + 1)) / 100f;
			Vector3 _newrotcent = Vector3.zero;
			_newrotcent.y = Random.Range(_randomMin, _randomMax);
			_newrotcent.x = (transform.position.x - _rotcent.x) * (_newrotcent.y - _rotcent.y)/(transform.position.y - _rotcent.y) + _rotcent.x;
			_newrotcent.z = 0;
			// If the fly lies between the old and new centers, the new circle bends the other way,
			// so the turn direction flips.
			if ((Vector3.Distance(transform.position, _newrotcent) < Vector3.Distance(_rotcent, _newrotcent))&&(Vector3.Distance(_rotcent, transform.position) < (Vector3.Distance(_rotcent, _newrotcent)))){
				switch(_dircoef){
					case -1:
						_dircoef = 1;
						break;
					case 1:
						_dircoef = -1;
						break;
				}
			}
			_rotcent = _newrotcent;
			// Per-frame degrees times the period is capped below 10: 2 degrees per frame over 6
			// seconds gives 12, so the period becomes 5 divided by a random 1 to 10.
			if (((_speed * 1000)/Vector3.Distance(_rotcent, transform.position) * Time.deltaTime * _timeperiod) >= 10){
				_timeperiod = (10/(((_speed * 1000)/Vector3.Distance(_rotcent, transform.position) * Time.deltaTime)))/Random.Range(1f, 10f);
			}
		}
	}
	
	/// <summary>
	/// The first arc's radius is the offset's size, and recentering starts after 0.2 seconds.
	/// </summary>
	private void FlyIn(int _xOffset){
		_rotcent = new Vector3(transform.position.x + _xOffset, transform.position.y, 0);
		_timeperiod = 0.2f;
		StartCoroutine("ChangeCenter");
	}
	
	private void FlyStart(){
		// Subtracting -200 to -51 puts the center 51 to 200 units right of the fly.
		_rotcent = new Vector3(transform.position.x - Random.Range(-200, -50), transform.position.y, 0);
		_timeperiod = (Random.Range(1, _changeWay + 1)) / 100f;
		StartCoroutine("ChangeCenter");
		
		// From window 13 the fly starts hidden and child 1 is detached to a fixed point, then
		// flown in after a random 0.01 to 1.00 seconds.
		if  (UniversalPlayerPrefs.GetInt("PrevOpenedWindow") == 13){
		renderer.enabled = false;
		collider.enabled = false;
		_labStartView = transform.GetChild(1);
		_labStartView.renderer.enabled = true;
		_labStartView.parent = null;
		_labStartView.position = new Vector3(-5f, 39.1f, -1009.9f);
		StartCoroutine("LabFlyStartWait");
		}
	}
	private void FlyStartBoss(){
		_rotcent = new Vector3(transform.position.x - Random.Range(-200, -50), transform.position.y, 0);
		_timeperiod = 0.01f;
		StartCoroutine("ChangeCenter");
	}
	
	private IEnumerator LabFlyStartWait(){
		yield return new WaitForSeconds(Random.Range(1, 101)/100f);
		StartCoroutine("LabFlyStart");
	}
	/// <summary>
	/// The blend grows 0.4 per second, roughly 2.5 seconds in all; within 1 unit in z the view
	/// snaps onto the fly, which ends the loop, and the real fly is shown.
	/// </summary>
	private IEnumerator LabFlyStart(){
		while (_labStartView.position.z != transform.position.z){
			_flyInKoeff += 0.4f * Time.deltaTime;
			_labStartView.position = new Vector3(-5f + (transform.position.x - -5f) * _flyInKoeff, 39.1f + (transform.position.y - 39.1f) * _flyInKoeff, -1009.9f + (transform.position.z - -1009.9f) * _flyInKoeff);
			_labStartView.rotation = new Quaternion(transform.rotation.x, transform.rotation.y, transform.rotation.z, transform.rotation.w);	
			if (_labStartView.position.z > transform.position.z - 1f){
				_labStartView.position = new Vector3(transform.position.x, transform.position.y, transform.position.z);
				_labStartView.renderer.enabled = false;
				if (_boss) {
					// After the detach in FlyStart, index 1 refers to a different child than the
					// flown-in view.
					_bornView = transform.GetChild(1).renderer;
					GameObject.Find("Launcer").SendMessage("ShowBossHealth");
					GameObject.Find("Launcer").SendMessage("SetBossHealth", _bossHealth);
				}
				renderer.enabled = true;
				collider.enabled = true;
			}
			yield return null;
		}
	}
	
	/// <summary>
	/// Each call queues one more offspring; only the first starts BornCicle, later calls lengthen
	/// it.
	/// </summary>
	private void Born(){
		_uyazvimost = true;
		_damagableParticle.Play();
		_howManyShouldBorn ++;
		if (_howManyShouldBorn == 1){
			StartCoroutine("BornCicle");
		}
	}
	
	private IEnumerator BornCicle(){
		while(_uyazvimost){
			_textureTimer += Time.deltaTime;
			_borntimer += Time.deltaTime;
			if (_textureTimer >= _changeTextureFriquency){
				_textureTimer = 0f;
				renderer.enabled = !renderer.enabled;
				if (_bornView) _bornView.enabled = !_bornView.enabled;
			}
			// Every _borntime seconds one offspring spawns. When the queue empties, vulnerability
			// ends and normal rendering returns.
			if (_borntimer >= _borntime){
				_borntimer = 0f;
				_howManyShouldBorn --;
				GameObject.Find("flyStarter").SendMessage("NewFlyBoss", transform);
				_bornParticle.Play();
				if (_howManyShouldBorn <= 0){
					_howManyShouldBorn = 0;
					renderer.enabled = true;
					if (_bornView) _bornView.enabled = false;
					_uyazvimost = false;
					_damagableParticle.Stop();
				}
			}
			yield return null;
		}
	}
}
