/*
 * Shows one level's progress, chosen by _id, from UniversalPlayerPrefs keys with _id appended. It
 * draws a kill count, a target, and a bar whose x scale is (TotalKilledFly − PrevFFl) /
 * (FliesForLevel − PrevFFl). A second after Start, SetStartCount draws the saved digits. SetCount
 * then stores the live digits and sets _increaseProg when the bar is behind, so Update grows it.
 * When growth ends, or at once if none is needed, the grandparent object gets AskToCount with _id.
 * Appear unlocks and redraws a level.
 */
using UnityEngine;
using System.Collections;

public class UpGradeCount : MonoBehaviour {
	/// <summary>
	/// This suffix is added to every prefs key used here and is the value sent with AskToCount. A
	/// level with _id 1 is drawn even when its LEVELopened key is not 1.
	/// </summary>
	public int _id;
	/// <summary>
	/// The first three show the kills since PrevFFl as hundreds, tens and ones. The up ones show
	/// FliesForLevel minus PrevFFl.
	/// </summary>
	public Chislo _100, _10, _1, _100up, _10up, _1up;
	private bool _increaseProg;
	/// <summary>
	/// _progLength is the bar fraction that Update advances. SetStartCount, SetStartCountAppear and
	/// Reload keep it matched to the bar scale.
	/// </summary>
	private float _progLength, _increaseProgSpeed = 0.6f;
	public Transform _progression, _nisha;
	public ParticleSystem _pil, _iscri;

	private void Start(){
		// Bar speed in fractions per second: LEVEL 5 gives 0.6 + 0.5 = 1.1, LEVEL 16 gives 2.2,
		// and from LEVEL 17 on it is 2.3.
		if (UniversalPlayerPrefs.GetInt ("LEVEL") < 17) {
			_increaseProgSpeed = 0.6f + ((float)UniversalPlayerPrefs.GetInt ("LEVEL") / 10);
		} else {
			_increaseProgSpeed = 2.3f;
		}

		StartCoroutine ("SetStartCount");
	}
			
	private void Update(){
		if (_increaseProg) {
			_progLength += _increaseProgSpeed * Time.deltaTime;
			// For 45 kills, PrevFFl 20 and FliesForLevel 70, the ratio is 25 / 50 = 0.5. The bar
			// follows _progLength while _progLength is below both the ratio and 1.
			if(_progLength < (float)(UniversalPlayerPrefs.GetInt ("TotalKilledFly" + _id) - UniversalPlayerPrefs.GetInt ("PrevFFl" + _id)) / 
				((float)UniversalPlayerPrefs.GetInt ("FliesForLevel" + _id) - UniversalPlayerPrefs.GetInt ("PrevFFl" + _id))
				&& _progLength < 1f){
				_progression.localScale = new Vector3(_progLength, 1, 1);
			} else if(_progLength >= (float)(UniversalPlayerPrefs.GetInt ("TotalKilledFly" + _id) - UniversalPlayerPrefs.GetInt ("PrevFFl" + _id)) / 
				((float)UniversalPlayerPrefs.GetInt ("FliesForLevel" + _id) - UniversalPlayerPrefs.GetInt ("PrevFFl" + _id))){
				// The ratio is reached, so this stops and sets the exact ratio clamped to 0..1,
				// which removes the last frame's overshoot. A full bar also switches to the full
				// materials and runs Iscri.
				_increaseProg = false;
				_progression.localScale = new Vector3(Mathf.Clamp((float)(UniversalPlayerPrefs.GetInt ("TotalKilledFly" + _id) - UniversalPlayerPrefs.GetInt ("PrevFFl" + _id)) / 
					((float)UniversalPlayerPrefs.GetInt ("FliesForLevel" + _id) - UniversalPlayerPrefs.GetInt ("PrevFFl" + _id)), 0f, 1f), 1, 1);
				transform.parent.parent.gameObject.SendMessage("AskToCount", _id);
				if(_progression.localScale.x >= 1){
					_progression.renderer.material = Resources.Load ("lume") as Material;
					_nisha.renderer.material = Resources.Load ("menutexture2") as Material;
					Iscri();
				}
			} else {
				// This branch runs only when _progLength has reached 1 but the ratio is higher,
				// meaning kills exceed the target, so the bar is pinned full.
				_increaseProg = false;
				_progression.localScale = new Vector3(1, 1, 1);
				_progression.renderer.material = Resources.Load ("lume") as Material;
				_nisha.renderer.material = Resources.Load ("menutexture2") as Material;
				transform.parent.parent.gameObject.SendMessage("AskToCount", _id);
				Iscri();
			}
		}
	}

	/// <summary>
	/// Levels that are not opened, other than _id 1, neither store digits nor send AskToCount.
	/// </summary>
	public void SetCount(){
		if (UniversalPlayerPrefs.GetInt ("LEVELopened" + _id) == 1 || _id == 1) {
			// With n = kills since PrevFFl, say 347: hundreds = floor(3.47) = 3, tens =
			// floor(34.7) − 30 = 4, and ones = 347 − 340 = 7. Each digit is saved under "100",
			// "10" or "1" plus _id for SetStartCount. Leading digits are hidden below 100 and
			// below 10.
			_100.Set (Mathf.FloorToInt ((UniversalPlayerPrefs.GetInt ("TotalKilledFly" + _id) - UniversalPlayerPrefs.GetInt ("PrevFFl" + _id)) / 100f));
			UniversalPlayerPrefs.SetInt ("100" + _id, Mathf.FloorToInt ((UniversalPlayerPrefs.GetInt ("TotalKilledFly" + _id) - UniversalPlayerPrefs.GetInt ("PrevFFl" + _id)) / 100f));
			if (UniversalPlayerPrefs.GetInt ("TotalKilledFly" + _id) - UniversalPlayerPrefs.GetInt ("PrevFFl" + _id) < 100) {
				_100.Disappear ();
			}
			_10.Set (Mathf.FloorToInt ((UniversalPlayerPrefs.GetInt ("TotalKilledFly" + _id) - UniversalPlayerPrefs.GetInt ("PrevFFl" + _id)) / 10f) -
					Mathf.FloorToInt ((UniversalPlayerPrefs.GetInt ("TotalKilledFly" + _id) - UniversalPlayerPrefs.GetInt ("PrevFFl" + _id)) / 100f) * 10);
			UniversalPlayerPrefs.SetInt ("10" + _id, Mathf.FloorToInt ((UniversalPlayerPrefs.GetInt ("TotalKilledFly" + _id) - UniversalPlayerPrefs.GetInt ("PrevFFl" + _id)) / 10f) -
			         		Mathf.FloorToInt ((UniversalPlayerPrefs.GetInt ("TotalKilledFly" + _id) - UniversalPlayerPrefs.GetInt ("PrevFFl" + _id)) / 100f) * 10);
			if (UniversalPlayerPrefs.GetInt ("TotalKilledFly" + _id) - UniversalPlayerPrefs.GetInt ("PrevFFl" + _id) < 10) {
				_10.Disappear ();
			}
			_1.Set (UniversalPlayerPrefs.GetInt ("TotalKilledFly" + _id) - UniversalPlayerPrefs.GetInt ("PrevFFl" + _id)
					- Mathf.FloorToInt ((UniversalPlayerPrefs.GetInt ("TotalKilledFly" + _id) - UniversalPlayerPrefs.GetInt ("PrevFFl" + _id)) / 10f) * 10);
			UniversalPlayerPrefs.SetInt ("1" + _id, UniversalPlayerPrefs.GetInt ("TotalKilledFly" + _id) - UniversalPlayerPrefs.GetInt ("PrevFFl" + _id)
			                  - Mathf.FloorToInt ((UniversalPlayerPrefs.GetInt ("TotalKilledFly" + _id) - UniversalPlayerPrefs.GetInt ("PrevFFl" + _id)) / 10f) * 10);
			UniversalPlayerPrefs.Save ();
			// The bar animates only when it is below the new ratio. Otherwise AskToCount goes out
			// at once, the same message Update sends when an animation ends.
			if (_progression.localScale.x < ((float)UniversalPlayerPrefs.GetInt ("TotalKilledFly" + _id) - UniversalPlayerPrefs.GetInt ("PrevFFl" + _id)) / ((float)UniversalPlayerPrefs.GetInt ("FliesForLevel" + _id) - UniversalPlayerPrefs.GetInt ("PrevFFl" + _id))) {
				if (_progression.localScale.x != 1) {
					_increaseProg = true;
					Pil ();
				} else {
					transform.parent.parent.gameObject.SendMessage ("AskToCount", _id);			
				}
			} else {
				transform.parent.parent.gameObject.SendMessage ("AskToCount", _id);
			}
		}
	}

	private void Pil(){
		_pil.Play ();
	}

	public void Iscri(){
		// The sparks and the StarSound message need LEVELopened set to 1, so _id 1 without that
		// key gets neither.
		if (UniversalPlayerPrefs.GetInt ("LEVELopened" + _id) == 1) {
			_iscri.Play ();
			GameObject.Find("MainCamera").SendMessage("StarSound");
		}
	}

	/// <summary>
	/// Draws from the digits saved by the last SetCount, not from the live totals. The bar
	/// therefore starts at the old ratio, and SetCount can grow it from there.
	/// </summary>
	public IEnumerator SetStartCount () {
		yield return new WaitForSeconds(1f);
		if (UniversalPlayerPrefs.GetInt ("LEVELopened" + _id) == 1 || _id == 1) {
			_progression.renderer.material = Resources.Load ("13 - Default") as Material;
			_nisha.renderer.material = Resources.Load ("menutexture2_diff") as Material;
			_100.Set (UniversalPlayerPrefs.GetInt ("100" + _id));
			if (UniversalPlayerPrefs.GetInt ("100" + _id) * 100 + UniversalPlayerPrefs.GetInt ("10" + _id) * 10 + UniversalPlayerPrefs.GetInt ("1" + _id) < 100) {
				_100.Disappear ();
			}
			_10.Set (UniversalPlayerPrefs.GetInt ("10" + _id));
			if (UniversalPlayerPrefs.GetInt ("100" + _id) * 100 + UniversalPlayerPrefs.GetInt ("10" + _id) * 10 + UniversalPlayerPrefs.GetInt ("1" + _id) < 10) {
				_10.Disappear ();
			}
			_1.Set (UniversalPlayerPrefs.GetInt ("1" + _id));
				// Target digits are left-aligned. A target of 50 shows 5 and 0 on _100up and _10up
				// and hides _1up. A target of 7 shows only on _100up.
				if(UniversalPlayerPrefs.GetInt ("FliesForLevel" + _id) - UniversalPlayerPrefs.GetInt ("PrevFFl" + _id) >= 100){
					_100up.Set (Mathf.FloorToInt ((UniversalPlayerPrefs.GetInt ("FliesForLevel" + _id) - UniversalPlayerPrefs.GetInt ("PrevFFl" + _id)) / 100f));
					_10up.Set (Mathf.FloorToInt ((UniversalPlayerPrefs.GetInt ("FliesForLevel" + _id) - UniversalPlayerPrefs.GetInt ("PrevFFl" + _id)) / 10f)
					          - Mathf.FloorToInt ((UniversalPlayerPrefs.GetInt ("FliesForLevel" + _id) - UniversalPlayerPrefs.GetInt ("PrevFFl" + _id)) / 100f) * 10);
					_1up.Set (UniversalPlayerPrefs.GetInt ("FliesForLevel" + _id) - UniversalPlayerPrefs.GetInt ("PrevFFl" + _id) 
					          - Mathf.FloorToInt ((UniversalPlayerPrefs.GetInt ("FliesForLevel" + _id) - UniversalPlayerPrefs.GetInt ("PrevFFl" + _id)) / 10f) * 10);
				} else if(UniversalPlayerPrefs.GetInt ("FliesForLevel" + _id) - UniversalPlayerPrefs.GetInt ("PrevFFl" + _id) >= 10){
					_100up.Set (Mathf.FloorToInt ((UniversalPlayerPrefs.GetInt ("FliesForLevel" + _id) - UniversalPlayerPrefs.GetInt ("PrevFFl" + _id)) / 10f)
					          - Mathf.FloorToInt ((UniversalPlayerPrefs.GetInt ("FliesForLevel" + _id) - UniversalPlayerPrefs.GetInt ("PrevFFl" + _id)) / 100f) * 10);
					_10up.Set (UniversalPlayerPrefs.GetInt ("FliesForLevel" + _id) - UniversalPlayerPrefs.GetInt ("PrevFFl" + _id) 
					          - Mathf.FloorToInt ((UniversalPlayerPrefs.GetInt ("FliesForLevel" + _id) - UniversalPlayerPrefs.GetInt ("PrevFFl" + _id)) / 10f) * 10);
					_1up.Disappear();
				} else {
					_100up.Set (UniversalPlayerPrefs.GetInt ("FliesForLevel" + _id) - UniversalPlayerPrefs.GetInt ("PrevFFl" + _id) 
					          - Mathf.FloorToInt ((UniversalPlayerPrefs.GetInt ("FliesForLevel" + _id) - UniversalPlayerPrefs.GetInt ("PrevFFl" + _id)) / 10f) * 10);
					_10up.Disappear();
					_1up.Disappear();
				}		
				
				// The bar starts at saved count over target, for example 25 / 50 = 0.5. When the
				// saved count already meets the target, the scale is left as it is and only the
				// full materials are set.
				if (UniversalPlayerPrefs.GetInt ("100" + _id) * 100 + UniversalPlayerPrefs.GetInt ("10" + _id) * 10 + UniversalPlayerPrefs.GetInt ("1" + _id) <
				    UniversalPlayerPrefs.GetInt ("FliesForLevel" + _id) - UniversalPlayerPrefs.GetInt ("PrevFFl" + _id)) {
					_progression.localScale = new Vector3 ((UniversalPlayerPrefs.GetInt ("100" + _id) * 100 + UniversalPlayerPrefs.GetInt ("10" + _id) * 10 + UniversalPlayerPrefs.GetInt ("1" + _id)) / (1f * UniversalPlayerPrefs.GetInt ("FliesForLevel" + _id) - 1f * UniversalPlayerPrefs.GetInt ("PrevFFl" + _id)), 1, 1);
					_progLength = (UniversalPlayerPrefs.GetInt ("100" + _id) * 100 + UniversalPlayerPrefs.GetInt ("10" + _id) * 10 + UniversalPlayerPrefs.GetInt ("1" + _id)) / (1f * UniversalPlayerPrefs.GetInt ("FliesForLevel" + _id) - 1f * UniversalPlayerPrefs.GetInt ("PrevFFl" + _id));
				} else {
					_progression.renderer.material = Resources.Load ("lume") as Material;
					_nisha.renderer.material = Resources.Load ("menutexture2") as Material;
				}
				
			} else {
			// For a locked level, the parent, all digits, every child renderer and the bar are
			// hidden. Appear turns them back on.
			transform.parent.renderer.enabled = false;
			_100.Disappear();
			_10.Disappear();
			_1.Disappear();
			_100up.Disappear();
			_10up.Disappear();
			_1up.Disappear();
			for(int _i = 0; _i < transform.childCount; _i ++){
				transform.GetChild(_i).renderer.enabled = false;
			}
			_progression.renderer.enabled = false;
		}
	}
		/// <summary>
		/// Unlike SetStartCount, this draws the live kill count, while the bar still uses the saved
		/// digits. It is gated on LEVEL + 1 ≥ _id, so LEVEL 3 covers ids up to 4.
		/// </summary>
		public void SetStartCountAppear () {
			if (UniversalPlayerPrefs.GetInt ("LEVEL") + 1 >= _id) {
				_100.Set (Mathf.FloorToInt ((UniversalPlayerPrefs.GetInt ("TotalKilledFly" + _id)- UniversalPlayerPrefs.GetInt ("PrevFFl" + _id)) / 100f));
				if (UniversalPlayerPrefs.GetInt ("TotalKilledFly" + _id) - UniversalPlayerPrefs.GetInt ("PrevFFl" + _id) < 100) {
					_100.Disappear ();
				}
				_10.Set (Mathf.FloorToInt ((UniversalPlayerPrefs.GetInt ("TotalKilledFly" + _id)- UniversalPlayerPrefs.GetInt ("PrevFFl" + _id)) / 10f)
					- Mathf.FloorToInt ((UniversalPlayerPrefs.GetInt ("TotalKilledFly" + _id)- UniversalPlayerPrefs.GetInt ("PrevFFl" + _id)) / 100f) *10);
				if (UniversalPlayerPrefs.GetInt ("TotalKilledFly" + _id)- UniversalPlayerPrefs.GetInt ("PrevFFl" + _id)  < 10) {
					_10.Disappear ();
				}
				_1.Set (UniversalPlayerPrefs.GetInt ("TotalKilledFly" + _id)- UniversalPlayerPrefs.GetInt ("PrevFFl" + _id) 
					- Mathf.FloorToInt ((UniversalPlayerPrefs.GetInt ("TotalKilledFly" + _id)- UniversalPlayerPrefs.GetInt ("PrevFFl" + _id)) / 10f) * 10);

				if(UniversalPlayerPrefs.GetInt ("FliesForLevel" + _id) - UniversalPlayerPrefs.GetInt ("PrevFFl" + _id) >= 100){
					_100up.Set (Mathf.FloorToInt ((UniversalPlayerPrefs.GetInt ("FliesForLevel" + _id) - UniversalPlayerPrefs.GetInt ("PrevFFl" + _id)) / 100f));
					_10up.Set (Mathf.FloorToInt ((UniversalPlayerPrefs.GetInt ("FliesForLevel" + _id) - UniversalPlayerPrefs.GetInt ("PrevFFl" + _id)) / 10f)
					          - Mathf.FloorToInt ((UniversalPlayerPrefs.GetInt ("FliesForLevel" + _id) - UniversalPlayerPrefs.GetInt ("PrevFFl" + _id)) / 100f) *10);
					_1up.Set (UniversalPlayerPrefs.GetInt ("FliesForLevel" + _id) - UniversalPlayerPrefs.GetInt ("PrevFFl" + _id)
					          - Mathf.FloorToInt ((UniversalPlayerPrefs.GetInt ("FliesForLevel" + _id) - UniversalPlayerPrefs.GetInt ("PrevFFl" + _id)) / 10f) * 10);
				} else if(UniversalPlayerPrefs.GetInt ("FliesForLevel" + _id) - UniversalPlayerPrefs.GetInt ("PrevFFl" + _id) >= 10){
					_100up.Set (Mathf.FloorToInt ((UniversalPlayerPrefs.GetInt ("FliesForLevel" + _id) - UniversalPlayerPrefs.GetInt ("PrevFFl" + _id)) / 10f)
					          - Mathf.FloorToInt ((UniversalPlayerPrefs.GetInt ("FliesForLevel" + _id) - UniversalPlayerPrefs.GetInt ("PrevFFl" + _id)) / 100f) *10);
					_10up.Set (UniversalPlayerPrefs.GetInt ("FliesForLevel" + _id) - UniversalPlayerPrefs.GetInt ("PrevFFl" + _id)
					          - Mathf.FloorToInt ((UniversalPlayerPrefs.GetInt ("FliesForLevel" + _id) - UniversalPlayerPrefs.GetInt ("PrevFFl" + _id)) / 10f) * 10);
					_1up.Disappear();
				} else {
					_100up.Set (UniversalPlayerPrefs.GetInt ("FliesForLevel" + _id) - UniversalPlayerPrefs.GetInt ("PrevFFl" + _id)
					          - Mathf.FloorToInt ((UniversalPlayerPrefs.GetInt ("FliesForLevel" + _id) - UniversalPlayerPrefs.GetInt ("PrevFFl" + _id)) / 10f) * 10);
					_10up.Disappear();
					_1up.Disappear();
				}		
				
				if (UniversalPlayerPrefs.GetInt ("100" + _id) * 100 + UniversalPlayerPrefs.GetInt ("10" + _id) * 10 + UniversalPlayerPrefs.GetInt ("1" + _id) <
				    UniversalPlayerPrefs.GetInt ("FliesForLevel" + _id) - UniversalPlayerPrefs.GetInt ("PrevFFl" + _id)) {
					_progression.localScale = new Vector3 ((UniversalPlayerPrefs.GetInt ("100" + _id) * 100 + UniversalPlayerPrefs.GetInt ("10" + _id) * 10 + UniversalPlayerPrefs.GetInt ("1" + _id)) / (1f * UniversalPlayerPrefs.GetInt ("FliesForLevel" + _id) - 1f * UniversalPlayerPrefs.GetInt ("PrevFFl" + _id)), 1, 1);
					_progLength = (UniversalPlayerPrefs.GetInt ("100" + _id) * 100 + UniversalPlayerPrefs.GetInt ("10" + _id) * 10 + UniversalPlayerPrefs.GetInt ("1" + _id)) / (1f * UniversalPlayerPrefs.GetInt ("FliesForLevel" + _id) - 1f * UniversalPlayerPrefs.GetInt ("PrevFFl" + _id));
				} else {
					_progression.renderer.material = Resources.Load ("lume") as Material;
					_nisha.renderer.material = Resources.Load ("menutexture2") as Material;
				}
		}
	}

	public void Appear(){
		// Saved at once, so later calls to SetCount, Iscri and SetStartCount treat the level as
		// opened.
		UniversalPlayerPrefs.SetInt ("LEVELopened" + _id, 1);
		UniversalPlayerPrefs.Save();
		transform.parent.renderer.enabled = true;
		for(int _i = 0; _i < transform.childCount; _i ++){
			transform.GetChild(_i).renderer.enabled = true;
		}
		_progression.renderer.enabled = true;
		SetStartCountAppear ();
	}

	public void Reload(){
		// Zeroing _progLength together with the scale makes the next growth in Update start from
		// an empty bar.
		_progression.localScale = new Vector3(0, 1, 1);
		_progression.renderer.material = Resources.Load ("13 - Default") as Material;
		_nisha.renderer.material = Resources.Load ("menutexture2_diff") as Material;
		_progLength = 0;
	}
}
