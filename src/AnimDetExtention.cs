/*
 * Takes the same Shoot, SetMassa and StrongKick messages as AnimDet, but only plays its
 * Animation's "Take 001" with sound, once, using playAutomatically as the played flag. With _wait
 * set, it plays after one second. Each time it plays, it messages "Statistic" unless the saved
 * "Badge5" equals 1.
 */
using UnityEngine;
using System.Collections;

public class AnimDetExtention : MonoBehaviour {

	public Animation _animation;
	public bool _wait;
	public bool _mayWeat;

	void Shoot(Vector3 _source){
		if (!_wait){
			if (!_animation.playAutomatically){
				_animation.CrossFade("Take 001");
				_animation.audio.Play();
				_animation.playAutomatically = true;
				if (UniversalPlayerPrefs.GetInt("Badge5") != 1){
					GameObject.Find("Statistic").SendMessage("MokriyAlkanya");
				}
			}   
		}else{
			if (!_animation.playAutomatically){
				_animation.playAutomatically = true;
				StartCoroutine("Animate");
			}  
		}
	}

	IEnumerator Animate(){
		yield return new WaitForSeconds(1);
		_animation.CrossFade("Take 001");
		_animation.audio.Play();
		if (UniversalPlayerPrefs.GetInt("Badge5") != 1){
			GameObject.Find("Statistic").SendMessage("MokriyAlkanya");
		}
	}

	void SetMassa(int _i){

	}

	void StrongKick(int _d){
	}


}
