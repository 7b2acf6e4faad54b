/*
 * Runs one window among several that share messages keyed by window id; each instance acts only
 * when the id matches its _id. Start reads UnlockWin and OpenWin for _id. A window not yet
 * unlocked hides its price and Label but keeps Zamok; one unlocked but not opened hides Zamok and
 * shows the price; an opened one hides all three. The price comes from _root.levelCosts[_id - 1],
 * so _id counts from 1, and is spelled out as decimal digits across the seven _ch entries. Appear
 * reveals the price and, 0.8 seconds later, asks _root to unlock _nextSceneToUnlock.
 */
using UnityEngine;
using System.Collections;

public class WinPrice : MonoBehaviour {

	public int _id, _nextSceneToUnlock;
	public RootScript _root;
	public Chislo[] _ch;
	public ParticleSystem _dim;

	void Start () {
		if (UniversalPlayerPrefs.GetInt ("UnlockWin"+_id) != 1) {
			LockDisappear(_id);
		} else if (UniversalPlayerPrefs.GetInt ("OpenWin"+_id) != 1) {
			transform.Find("Zamok").renderer.enabled = false;
			SetPrice();
		} else
			Disappear (_id);
	}

	/// <summary>
	/// Picks a branch by the number of digits and writes digits most significant first from _ch[0],
	/// hiding the unused entries at the end. Each digit is floor(cost/10^k) minus ten times
	/// floor(cost/10^(k+1)). For 45,230 the 10,000 branch gives 4, 5, 2, 3, 0 on _ch[0] to _ch[4]
	/// and hides _ch[5] and _ch[6].
	/// </summary>
	void SetPrice(){
		// Seven digits fill every entry: 1,250,000 gives 1, 2, 5, 0, 0, 0, 0.
		if(_root.levelCosts[_id-1]>=1000000){
			
			_ch[0].Set(Mathf.FloorToInt(_root.levelCosts[_id-1]/1000000f));
			_ch[1].Set(Mathf.FloorToInt(_root.levelCosts[_id-1]/100000f) - Mathf.FloorToInt(_root.levelCosts[_id-1]/1000000f)*10);
			_ch[2].Set(Mathf.FloorToInt(_root.levelCosts[_id-1]/10000f) - Mathf.FloorToInt(_root.levelCosts[_id-1]/100000f)*10);
			_ch[3].Set(Mathf.FloorToInt(_root.levelCosts[_id-1]/1000f) - Mathf.FloorToInt(_root.levelCosts[_id-1]/10000f)*10);
			_ch[4].Set(Mathf.FloorToInt(_root.levelCosts[_id-1]/100f) - Mathf.FloorToInt(_root.levelCosts[_id-1]/1000f)*10);
			_ch[5].Set(Mathf.FloorToInt(_root.levelCosts[_id-1]/10f) - Mathf.FloorToInt(_root.levelCosts[_id-1]/100f)*10);
			_ch[6].Set(_root.levelCosts[_id-1] - Mathf.FloorToInt(_root.levelCosts[_id-1]/10f)*10);		

		}else if(_root.levelCosts[_id-1]>=100000){

			_ch[0].Set(Mathf.FloorToInt(_root.levelCosts[_id-1]/100000f) - Mathf.FloorToInt(_root.levelCosts[_id-1]/1000000f)*10);
			_ch[1].Set(Mathf.FloorToInt(_root.levelCosts[_id-1]/10000f) - Mathf.FloorToInt(_root.levelCosts[_id-1]/100000f)*10);
			_ch[2].Set(Mathf.FloorToInt(_root.levelCosts[_id-1]/1000f) - Mathf.FloorToInt(_root.levelCosts[_id-1]/10000f)*10);
			_ch[3].Set(Mathf.FloorToInt(_root.levelCosts[_id-1]/100f) - Mathf.FloorToInt(_root.levelCosts[_id-1]/1000f)*10);
			_ch[4].Set(Mathf.FloorToInt(_root.levelCosts[_id-1]/10f) - Mathf.FloorToInt(_root.levelCosts[_id-1]/100f)*10);
			_ch[5].Set(_root.levelCosts[_id-1] - Mathf.FloorToInt(_root.levelCosts[_id-1]/10f)*10);	
			_ch[6].Disappear();

		}else if(_root.levelCosts[_id-1]>=10000){

			_ch[0].Set(Mathf.FloorToInt(_root.levelCosts[_id-1]/10000f) - Mathf.FloorToInt(_root.levelCosts[_id-1]/100000f)*10);
			_ch[1].Set(Mathf.FloorToInt(_root.levelCosts[_id-1]/1000f) - Mathf.FloorToInt(_root.levelCosts[_id-1]/10000f)*10);
			_ch[2].Set(Mathf.FloorToInt(_root.levelCosts[_id-1]/100f) - Mathf.FloorToInt(_root.levelCosts[_id-1]/1000f)*10);
			_ch[3].Set(Mathf.FloorToInt(_root.levelCosts[_id-1]/10f) - Mathf.FloorToInt(_root.levelCosts[_id-1]/100f)*10);
			_ch[4].Set(_root.levelCosts[_id-1] - Mathf.FloorToInt(_root.levelCosts[_id-1]/10f)*10);
			_ch[5].Disappear();
			_ch[6].Disappear();

		}else if(_root.levelCosts[_id-1]>=1000){

			_ch[0].Set(Mathf.FloorToInt(_root.levelCosts[_id-1]/1000f) - Mathf.FloorToInt(_root.levelCosts[_id-1]/10000f)*10);
			_ch[1].Set(Mathf.FloorToInt(_root.levelCosts[_id-1]/100f) - Mathf.FloorToInt(_root.levelCosts[_id-1]/1000f)*10);
			_ch[2].Set(Mathf.FloorToInt(_root.levelCosts[_id-1]/10f) - Mathf.FloorToInt(_root.levelCosts[_id-1]/100f)*10);
			_ch[3].Set(_root.levelCosts[_id-1] - Mathf.FloorToInt(_root.levelCosts[_id-1]/10f)*10);
			_ch[4].Disappear();
			_ch[5].Disappear();
			_ch[6].Disappear();

		}else if(_root.levelCosts[_id-1]>=100){

			_ch[0].Set(Mathf.FloorToInt(_root.levelCosts[_id-1]/100f) - Mathf.FloorToInt(_root.levelCosts[_id-1]/1000f)*10);
			_ch[1].Set(Mathf.FloorToInt(_root.levelCosts[_id-1]/10f) - Mathf.FloorToInt(_root.levelCosts[_id-1]/100f)*10);
			_ch[2].Set(_root.levelCosts[_id-1] - Mathf.FloorToInt(_root.levelCosts[_id-1]/10f)*10);
			_ch[3].Disappear();
			_ch[4].Disappear();
			_ch[5].Disappear();
			_ch[6].Disappear();

		}else if(_root.levelCosts[_id-1]>=10){

			_ch[0].Set(Mathf.FloorToInt(_root.levelCosts[_id-1]/10f) - Mathf.FloorToInt(_root.levelCosts[_id-1]/100f)*10);
			_ch[1].Set(_root.levelCosts[_id-1] - Mathf.FloorToInt(_root.levelCosts[_id-1]/10f)*10);
			_ch[2].Disappear();
			_ch[3].Disappear();
			_ch[4].Disappear();
			_ch[5].Disappear();
			_ch[6].Disappear();

		}else{

			// Below 10 the subtraction leaves the cost itself on _ch[0], so 7 shows 7 and a cost
			// of 0 shows a single 0.
			_ch[0].Set(_root.levelCosts[_id-1] - Mathf.FloorToInt(_root.levelCosts[_id-1]/10f)*10);
			_ch[1].Disappear();
			_ch[2].Disappear();
			_ch[3].Disappear();
			_ch[4].Disappear();
			_ch[5].Disappear();
			_ch[6].Disappear();

		}
	}

	/// <summary>
	/// Every window receives the broadcast _windowId and reacts only to its own id.
	/// </summary>
	public void LockDisappear(int _windowId){
		if (_windowId == _id) {
			foreach (Chislo digit in _ch) {
				digit.Disappear();
			}
			// Unlike Disappear, this leaves Zamok visible.
			transform.Find("Label").renderer.enabled = false;
			_dim.Play();
		}
	}

	public void Disappear(int _windowId){
		if (_windowId == _id) {
			foreach (Chislo digit in _ch) {
				digit.Disappear();
			}
			transform.Find("Label").renderer.enabled = false;
			transform.Find("Zamok").renderer.enabled = false;
			_dim.Play();
		}
	}
	public void Appear(int _windowId){
		if (_windowId == _id) {
			foreach (Chislo digit in _ch) {
				// All seven digits are shown first; SetPrice then hides the ones the price does
				// not use.
				digit.Appear();
			}
			transform.Find("Label").renderer.enabled = true;
			transform.Find("Zamok").renderer.enabled = false;
			GameObject.Find("MainCamera").SendMessage("StarSound");
			SetPrice();
			_dim.Play();
			StartCoroutine ("ContinueUnlock");
		}
	}
	/// <summary>
	/// Plays _dim for two seconds, then stops it and clears its particles.
	/// </summary>
	IEnumerator Dim(){
		_dim.Play ();
		yield return new WaitForSeconds(2f);
		_dim.Stop ();
		_dim.Clear ();
	}

	/// <summary>
	/// Waits 0.8 s after Appear before asking _root to unlock the next window.
	/// </summary>
	IEnumerator ContinueUnlock(){
		yield return new WaitForSeconds(0.8f);
		_root.UnlockWindows (_nextSceneToUnlock);
	}
}
