/*
 * Gives each renderer in _objects the material at the same index in _Mat, one pair every 0.1
 * seconds, starting from Start. One second after the last swap, it tells the scene object named
 * LOADER to Disappear.
 */
using UnityEngine;
using System.Collections;

public class TextureLoader : MonoBehaviour {
	public Material[] _Mat;
	public MeshRenderer[] _objects;

	// Use this for initialization
	void Start () {
		StartCoroutine ("LoadTextures");
	}
	
	/// <summary>
	/// Indexes 0 to 18 are hard-coded, so both arrays need at least 19 entries. A shorter array
	/// throws IndexOutOfRangeException, which ends the coroutine before LOADER is messaged. Entries
	/// past 18 are ignored.
	/// </summary>
	IEnumerator LoadTextures () {
		yield return new WaitForSeconds(0.1f);
		_objects [0].material = _Mat[0];
		yield return new WaitForSeconds(0.1f);
		_objects [1].material = _Mat[1];
		yield return new WaitForSeconds(0.1f);
		_objects [2].material = _Mat[2];
		yield return new WaitForSeconds(0.1f);
		_objects [3].material = _Mat[3];
		yield return new WaitForSeconds(0.1f);
		_objects [4].material = _Mat[4];
		yield return new WaitForSeconds(0.1f);
		_objects [5].material = _Mat[5];
		yield return new WaitForSeconds(0.1f);
		_objects [6].material = _Mat[6];
		yield return new WaitForSeconds(0.1f);
		_objects [7].material = _Mat[7];
		yield return new WaitForSeconds(0.1f);
		_objects [8].material = _Mat[8];
		yield return new WaitForSeconds(0.1f);
		_objects [9].material = _Mat[9];
		yield return new WaitForSeconds(0.1f);
		_objects [10].material = _Mat[10];
		yield return new WaitForSeconds(0.1f);
		_objects [11].material = _Mat[11];
		yield return new WaitForSeconds(0.1f);
		_objects [12].material = _Mat[12];
		yield return new WaitForSeconds(0.1f);
		_objects [13].material = _Mat[13];
		yield return new WaitForSeconds(0.1f);
		_objects [14].material = _Mat[14];
		yield return new WaitForSeconds(0.1f);
		_objects [15].material = _Mat[15];
		yield return new WaitForSeconds(0.1f);
		_objects [16].material = _Mat[16];
		yield return new WaitForSeconds(0.1f);
		_objects [17].material = _Mat[17];
		yield return new WaitForSeconds(0.1f);
		_objects [18].material = _Mat[18];
		yield return new WaitForSeconds(1f);
		// GameObject.Find returns null when no active object has this name, so this line needs
		// LOADER present at that moment.
		GameObject.Find ("LOADER").SendMessage ("Disappear");
	}
}
