/*
 * Runs a character's scripted fall-and-walk sequence and a shot that can cut it short. Fall opens
 * a short window in which Shoot takes effect, then starts a curve-driven walk and sends Fall to
 * _dver. A Shoot inside that window stops the walk and plays its clips and effects.
 */
using UnityEngine;
using System.Collections;

public class AlkanyaWGostinoy : MonoBehaviour {

	public AnimationCurve _toDoorX;
	bool _startWalk, _readyToFall;
	float _walkStartTime;
	public GameObject _dver;

	public ParticleSystem _iscri;

	void Update () {
		if (_startWalk){
			// x follows the curve by seconds since the walk began, so the curve's keys are
			// absolute positions.
			transform.position = new Vector3 (_toDoorX.Evaluate(Time.time - _walkStartTime), transform.position.y, transform.position.z);
		}
	}

	public IEnumerator Fall(){
		collider.enabled = true;
		yield return new WaitForSeconds (1.2f);
		animation.CrossFade ("Take 001");
		// Counting the 1.2 s before the crossfade, _readyToFall becomes true 1.2 s before this
		// clip ends.
		yield return new WaitForSeconds (animation["Take 001"].length - 1.2f);
		_readyToFall = true;
		yield return new WaitForSeconds (1.2f);
		animation.CrossFade ("Take 0010");
		_walkStartTime = Time.time;
		_startWalk = true;
		yield return new WaitForSeconds (0.35f);
		_dver.SendMessage ("Fall");
	}
	IEnumerator Shoot(Vector3 _source){
		if (_readyToFall) {
			_startWalk = false;
			_readyToFall = false;
			StopCoroutine("Fall");
			GameObject.Find("Launcer").SendMessage("Stop");
			animation.CrossFade ("Take 0011");
			audio.Play();

			// Unparented so later moves of this object do not carry the particles.
			_iscri.transform.parent = null;
			_iscri.Play();
			yield return new WaitForSeconds (animation["Take 0011"].length);
			animation.CrossFade ("Take 0012");
			// The saved InnokSbit flag limits the Statistic report to the first time.
			if (UniversalPlayerPrefs.GetInt("InnokSbit") != 1){
				UniversalPlayerPrefs.SetInt("InnokSbit", 1);
				UniversalPlayerPrefs.Save();
				GameObject.Find("Statistic").SendMessage("AlkanyuSbili");
			}
		}
	}
	void SetMassa(int _i){
	}
	void StrongKick(int _d){
	}
}
