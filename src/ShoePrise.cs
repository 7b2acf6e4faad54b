/*
 * Shows the price of one locked level as separate digit objects, or hides the price if the level
 * is already unlocked. Start reads a saved flag. If the flag is not set, SetPrice splits
 * levelCosts[_id - 1] into decimal digits and hands them to the _ch slots. Otherwise Disappear
 * hides every digit and the "Label" child, then runs the Dim coroutine to play the _dim particle
 * effect briefly.
 */
using UnityEngine;
using System.Collections;

public class ShoePrise : MonoBehaviour {

	public int _id;
	public int _nextSceneToUnlock;
	public RootScript _root;
	public Chislo[] _ch;
	public ParticleSystem _dim;

	void Start () {

		// The saved flag is keyed with _id - 12, while the price lookup uses _id - 1. A flag value
		// of exactly 1 counts as unlocked.
		if(UniversalPlayerPrefs.GetInt("OpenTap" + (_id - 12)) != 1){
			SetPrice();
		}else{
			Disappear();
		}
	
	}

	/// <summary>
	/// Writes the most significant digit to _ch[0] and the following digits in order, then hides
	/// the unused trailing slots. _ch needs at least seven entries. Each digit comes from floor(c /
	/// 10^(k+1)) - floor(c / 10^(k+2)) * 10. For a cost of 2500, the "&gt;= 1000" branch sets 2 (2
	/// - 0), 5 (25 - 20), 0 (250 - 250) and 0 (2500 - 2500), then hides _ch[4] to _ch[6].
	/// </summary>
	void SetPrice(){

		if(_root.levelCosts[_id - 1] >= 1000000){
			// In this branch the leading slot takes everything from the millions upward without a
			// modulo, so a cost of 12,000,000 puts 12 into _ch[0].
			_ch[0].Set(Mathf.FloorToInt(_root.levelCosts[_id - 1]/(1000000f)));
			_ch[1].Set(Mathf.FloorToInt(_root.levelCosts[_id - 1]/(100000f)) - Mathf.FloorToInt(_root.levelCosts[_id - 1]/(1000000f))*10);
			_ch[2].Set(Mathf.FloorToInt(_root.levelCosts[_id - 1]/(10000f)) - Mathf.FloorToInt(_root.levelCosts[_id - 1]/(100000f))*10);
			_ch[3].Set(Mathf.FloorToInt(_root.levelCosts[_id - 1]/(1000f)) - Mathf.FloorToInt(_root.levelCosts[_id - 1]/(10000f))*10);
			_ch[4].Set(Mathf.FloorToInt(_root.levelCosts[_id - 1]/(100f)) - Mathf.FloorToInt(_root.levelCosts[_id - 1]/(1000f))*10);
			_ch[5].Set(Mathf.FloorToInt(_root.levelCosts[_id - 1]/(10f)) - Mathf.FloorToInt(_root.levelCosts[_id - 1]/(100f))*10);
			_ch[6].Set(_root.levelCosts[_id - 1] - Mathf.FloorToInt(_root.levelCosts[_id - 1]/(10f))*10);
		}
		else if(_root.levelCosts[_id - 1] >= 100000){
			_ch[0].Set(Mathf.FloorToInt(_root.levelCosts[_id - 1]/(100000f)) - Mathf.FloorToInt(_root.levelCosts[_id - 1]/(1000000f))*10);
			_ch[1].Set(Mathf.FloorToInt(_root.levelCosts[_id - 1]/(10000f)) - Mathf.FloorToInt(_root.levelCosts[_id - 1]/(100000f))*10);
			_ch[2].Set(Mathf.FloorToInt(_root.levelCosts[_id - 1]/(1000f)) - Mathf.FloorToInt(_root.levelCosts[_id - 1]/(10000f))*10);
			_ch[3].Set(Mathf.FloorToInt(_root.levelCosts[_id - 1]/(100f)) - Mathf.FloorToInt(_root.levelCosts[_id - 1]/(1000f))*10);
			_ch[4].Set(Mathf.FloorToInt(_root.levelCosts[_id - 1]/(10f)) - Mathf.FloorToInt(_root.levelCosts[_id - 1]/(100f))*10);
			_ch[5].Set(_root.levelCosts[_id - 1] - Mathf.FloorToInt(_root.levelCosts[_id - 1]/(10f))*10);
			_ch[6].Disappear();
		}
		else if(_root.levelCosts[_id - 1] >= 10000){
			_ch[0].Set(Mathf.FloorToInt(_root.levelCosts[_id - 1]/(10000f)) - Mathf.FloorToInt(_root.levelCosts[_id - 1]/(100000f))*10);
			_ch[1].Set(Mathf.FloorToInt(_root.levelCosts[_id - 1]/(1000f)) - Mathf.FloorToInt(_root.levelCosts[_id - 1]/(10000f))*10);
			_ch[2].Set(Mathf.FloorToInt(_root.levelCosts[_id - 1]/(100f)) - Mathf.FloorToInt(_root.levelCosts[_id - 1]/(1000f))*10);
			_ch[3].Set(Mathf.FloorToInt(_root.levelCosts[_id - 1]/(10f)) - Mathf.FloorToInt(_root.levelCosts[_id - 1]/(100f))*10);
			_ch[4].Set(_root.levelCosts[_id - 1] - Mathf.FloorToInt(_root.levelCosts[_id - 1]/(10f))*10);
			_ch[5].Disappear();
			_ch[6].Disappear();
		}
		else if(_root.levelCosts[_id - 1] >= 1000){
			_ch[0].Set(Mathf.FloorToInt(_root.levelCosts[_id - 1]/(1000f)) - Mathf.FloorToInt(_root.levelCosts[_id - 1]/(10000f))*10);
			_ch[1].Set(Mathf.FloorToInt(_root.levelCosts[_id - 1]/(100f)) - Mathf.FloorToInt(_root.levelCosts[_id - 1]/(1000f))*10);
			_ch[2].Set(Mathf.FloorToInt(_root.levelCosts[_id - 1]/(10f)) - Mathf.FloorToInt(_root.levelCosts[_id - 1]/(100f))*10);			
			_ch[3].Set(_root.levelCosts[_id - 1] - Mathf.FloorToInt(_root.levelCosts[_id - 1]/(10f))*10);
			_ch[4].Disappear();
			_ch[5].Disappear();
			_ch[6].Disappear();
		}
		else if(_root.levelCosts[_id - 1] >= 100){
			_ch[0].Set(Mathf.FloorToInt(_root.levelCosts[_id - 1]/(100f)) - Mathf.FloorToInt(_root.levelCosts[_id - 1]/(1000f))*10);
			_ch[1].Set(Mathf.FloorToInt(_root.levelCosts[_id - 1]/(10f)) - Mathf.FloorToInt(_root.levelCosts[_id - 1]/(100f))*10);			
			_ch[2].Set(_root.levelCosts[_id - 1] - Mathf.FloorToInt(_root.levelCosts[_id - 1]/(10f))*10);
			_ch[3].Disappear();
			_ch[4].Disappear();
			_ch[5].Disappear();
			_ch[6].Disappear();
		}
		else if(_root.levelCosts[_id - 1] >= 10){
			_ch[0].Set(Mathf.FloorToInt(_root.levelCosts[_id - 1]/(10f)) - Mathf.FloorToInt(_root.levelCosts[_id - 1]/(100f))*10);
			_ch[1].Set(_root.levelCosts[_id - 1] - Mathf.FloorToInt(_root.levelCosts[_id - 1]/(10f))*10);
			_ch[2].Disappear();
			_ch[3].Disappear();
			_ch[4].Disappear();
			_ch[5].Disappear();
			_ch[6].Disappear();
		}
		else{
			// Costs below 10, including zero, use a single slot.
			_ch[0].Set(_root.levelCosts[_id - 1] - Mathf.FloorToInt(_root.levelCosts[_id - 1]/(10f))*10);
			_ch[1].Disappear();
			_ch[2].Disappear();
			_ch[3].Disappear();
			_ch[4].Disappear();
			_ch[5].Disappear();
			_ch[6].Disappear();
		}
	}
	
	/// <summary>
	/// Public, and also called from Start for levels already unlocked. The fade always starts, even
	/// when the price was never shown.
	/// </summary>
	public void Disappear(){

		foreach(Chislo digit in _ch){
			digit.Disappear();
		}
		transform.Find("Label").renderer.enabled = false;
		StartCoroutine("Dim");
	}
	
	/// <summary>
	/// Plays the particles for two seconds. Clear then removes any particles still alive, so the
	/// effect does not linger.
	/// </summary>
	IEnumerator Dim(){
		_dim.Play();
		yield return new WaitForSeconds(2f);
		_dim.Stop();
		_dim.Clear();
	}

}
