/*
 * Follows one finger, or a mouse-driven TouchFiction, across update calls and classifies it as a
 * tap, a hold or a swipe. A constructor records the start point and runs one update, and the owner
 * then calls update with the same finger's new data. existsInFrames counts update calls, not real
 * frames. Positions are in screen pixels, and the InWorld helpers project them through Camera.main
 * at a depth the caller chooses.
 */
using UnityEngine;

public class TouchExtended {
	public enum SwipeDirections{Left, Right, Up, Down};
	private int swipeDir; // 0 left, 1 right, 2 up, 3 down
	private const float swipeMinDeltaPos = 16f;

	private int existsInFrames = -2; // if exists from start then -2, if TOUCH then 0
	/// <summary>
	/// The counter stops growing at this value.
	/// </summary>
	private int holdMinFrames = 60;

	public Vector2 startPos;
	public Vector2 currPos;
	public Vector2 deltaPos;
	public Vector2 deltaPosSinceUpdate;
	public bool exists;
	public int touchID;
    public bool _shoeIsThrown = false;

	/// <summary>
	/// currPos equals the position before update runs, so both deltas start at zero. The counter
	/// goes from -2 to -1, which makes isTouch true only on the next update.
	/// </summary>
	public TouchExtended(Touch touch){
		startPos = touch.position;
		currPos = touch.position;
		touchID = touch.fingerId;
		exists = true;
		swipeDir = -1;
		existsInFrames = -2;
		update (touch);
	}

	public TouchExtended (TouchFiction touch) {
		startPos = touch.position;
		currPos = touch.position;
		touchID = touch.fingerId;
		exists = true;
		swipeDir = -1;
		existsInFrames = -2;
		update (touch);
	}

	public bool isSwipe(){
		return swipeDir != -1;
	}
	public bool isTouch(){
		return existsInFrames == 0 && swipeDir == -1;
	}
	public bool isHold(){
		return existsInFrames >= holdMinFrames && swipeDir == -1 && exists;
	}

	public Vector3 currPosInWorld(float z){
		return Camera.main.ScreenToWorldPoint (new Vector3(currPos.x, currPos.y, z));
	}
	public Vector3 startPosInWorld(float z){
		return Camera.main.ScreenToWorldPoint (new Vector3(startPos.x, startPos.y, z));
	}
	public Vector2 swipeDeltaPosSinceUpdateInWorld(float z){
		// Projects the current point and the point from one update earlier at depth z and
		// subtracts them. The z part is dropped when the result is returned as a Vector2.
		return Camera.main.ScreenToWorldPoint (new Vector3(currPos.x, currPos.y, z))
			- Camera.main.ScreenToWorldPoint (new Vector3(currPos.x - deltaPosSinceUpdate.x, currPos.y - deltaPosSinceUpdate.y, z));
	}

	public int swipeDirection(){
		return swipeDir;
	}

	public void update(Touch touch){
		if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled) {
			exists = false;
		}

		if (existsInFrames < holdMinFrames && exists) {
			existsInFrames++;
		}

		deltaPosSinceUpdate = touch.position - currPos;

		currPos = touch.position;
		deltaPos = currPos - startPos;

		// deltaPos is the offset from startPos, not from the last update. For a start of (100,100)
		// and a current point of (120,95), deltaPos is (20,-5), about 20.6 long, and horizontal
		// dominates, so swipeDir becomes 1. When the x and y sizes are equal, the swipe is
		// vertical. Once set, the direction only flips along its own axis.
		if (swipeDir == -1) {
			if(deltaPos.magnitude >= swipeMinDeltaPos){
				if (deltaPos.x != 0 || deltaPos.y != 0){
					if(Mathf.Abs(deltaPos.x) > Mathf.Abs(deltaPos.y)){
						swipeDir = deltaPos.x > 0 ? 1 : 0;
					} else {
						swipeDir = deltaPos.y > 0 ? 2 : 3;
					}
				}
			}
		} else if(swipeDir == 0 && deltaPos.x > 0){
			swipeDir = 1;
		} else if(swipeDir == 1 && deltaPos.x < 0){
			swipeDir = 0;
		} else if(swipeDir == 3 && deltaPos.y > 0){
			swipeDir = 2;
		} else if(swipeDir == 2 && deltaPos.y < 0){
			swipeDir = 3;
		}
	}

	// to use shoe with mouse
	public void update(TouchFiction touch){
		if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled) {
			exists = false;
			deltaPosSinceUpdate = Vector3.zero;
		}

		if (existsInFrames < holdMinFrames && exists) {
			existsInFrames++;
		}

		// touch.position is a Vector3, so currPos is widened for the subtraction, and z is dropped
		// again on assignment.
		deltaPosSinceUpdate = (touch.position - (Vector3)currPos);
		currPos = touch.position;
		deltaPos = currPos - startPos;

		if (swipeDir == -1) {
			if(deltaPos.magnitude >= swipeMinDeltaPos){
				if (deltaPos.x != 0 || deltaPos.y != 0){
					if(Mathf.Abs(deltaPos.x) > Mathf.Abs(deltaPos.y)){
						swipeDir = deltaPos.x > 0 ? 1 : 0;
					} else {
						swipeDir = deltaPos.y > 0 ? 2 : 3;
					}
				}
			}
		} else if(swipeDir == 0 && deltaPos.x > 0){
			swipeDir = 1;
		} else if(swipeDir == 1 && deltaPos.x < 0){
			swipeDir = 0;
		} else if(swipeDir == 3 && deltaPos.y > 0){
			swipeDir = 2;
		} else if(swipeDir == 2 && deltaPos.y < 0){
			swipeDir = 3;
		}
	}
}
