/*
 * Declares Shoot, SetMassa and StrongKick with empty bodies, so calling them does nothing.
 */
using UnityEngine;

public class SimpleChild : MonoBehaviour {

	void Shoot (Vector3 _source) {}
	void SetMassa (int _i) {}
	void StrongKick (int _d) {}
}
