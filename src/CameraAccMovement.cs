/*
 * Each frame copies the device gyroscope's attitude onto this object's rotation.
 */
using UnityEngine;

public class CameraAccMovement : MonoBehaviour {


	void Start () {
		Input.gyro.enabled = true;
		Debug.Log (Input.gyro.enabled);
		Input.gyro.updateInterval = 0.01f;
	}

	void Update () {
		transform.rotation = Input.gyro.attitude;
	}
}
