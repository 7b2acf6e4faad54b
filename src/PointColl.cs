using UnityEngine;

/// <summary>
/// Empty behaviour; it keeps no state and reacts to nothing.
/// </summary>
public class PointColl : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
