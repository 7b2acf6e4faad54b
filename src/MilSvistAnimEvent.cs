/*
 * Sends GMSoundPlay with argument 3 to the object named Main Camera.
 */
using UnityEngine;

public class MilSvistAnimEvent : MonoBehaviour {

	void AskCameraToSvist () {
		GameObject.Find ("Main Camera").SendMessage("GMSoundPlay", 3);
	}
}
