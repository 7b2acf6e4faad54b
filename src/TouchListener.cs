/*
 * Drags shelf rows sideways. Each moving touch in the upper half of the screen shifts TopShelf and
 * Flies, and one in the lower half shifts BottomShelf and Tapki, by the finger's x delta times
 * moveK.
 */
using UnityEngine;

public class TouchListener : MonoBehaviour {

	public float moveK;

	void Start () {
	}

	void Update () {
		
		foreach(Touch touch in Input.touches){
			if(touch.phase == TouchPhase.Moved){
				if(touch.position.y > Screen.height / 2){
					slideTopShelf(touch.deltaPosition.x);
					Debug.Log("TOP_SLIDE");
				}else{
					slideBottomShelf(touch.deltaPosition.x);
					Debug.Log("BOTTOM_SLIDE");
				}
			}
		}

	}

	void slideTopShelf(float shift){

		// The delta is subtracted, so a 10-pixel rightward drag with moveK 0.01 moves both objects
		// 0.1 units left.
		GameObject.Find ("/Root/TopShelf").transform.position -= new Vector3 (shift * moveK, 0f, 0f);
		GameObject.Find ("/Root/Flies").transform.position -= new Vector3 (shift * moveK, 0f, 0f);

	}
	void slideBottomShelf(float shift){

		GameObject.Find ("/Root/BottomShelf").transform.position -= new Vector3 (shift * moveK, 0f, 0f);
		GameObject.Find ("/Root/Tapki").transform.position -= new Vector3 (shift * moveK, 0f, 0f);

	}


}
