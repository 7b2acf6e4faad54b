/*
 * Shows or hides a group of UI texts together with one mesh, switching their enabled flags as a
 * unit.
 */
using UnityEngine;
using UnityEngine.UI;

public class InfiniteLBLockedTextScript : MonoBehaviour {

	public Text[] _texts;
	public MeshRenderer _doska;
	
	public void Appearence(){
		foreach(Text t in _texts){
			t.enabled = true;
		}
		_doska.enabled = true;
	}
	
	public void DisAppearence(){
		foreach(Text t in _texts){
			t.enabled = false;
		}
		_doska.enabled = false;
	}
}
