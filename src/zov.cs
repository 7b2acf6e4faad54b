/*
 * Voice restarts the attached audio source from the start on each call.
 */
using UnityEngine;

public class Zov : MonoBehaviour {

	public void Voice(){
		audio.Stop ();
		audio.Play ();
	}

}
