/*
 * Moves a shelf panel vertically between a rest position and an open one, keeping the offset in
 * scrollShift and writing it to local y each frame. Update runs the step for the current
 * shelvesState, then handles taps and swipes on the handle, then tells TouchesManager which touch
 * layer owns input. Open is scrollShiftMin and rest is 0; while other movement is going on, the
 * shelf is pushed further away, up to scrollShiftHiddenMax. _gui._mode and the _windowsToTurnOff
 * buttons follow the state: 5 with buttons off when open, 2 while moving, 1 with buttons on when
 * hidden.
 */
using UnityEngine;
using System.Collections;

public class UpperShelves : MonoBehaviour {
	const float scrollShiftHiddenMax = 0.2f;
	const float scrollShiftMin = -0.5970412f;
	public float shelvesAutoScrollSpeed = 0.05f;

	public GameObject touchesManager;
	public TouchExtended TouchExtended;

	TouchesManager TouchesManager;
	RootScript RootScript;
	
	TouchExtended swipeTouch;
	
	public GUIScript _gui;

	public float scrollShift;

	/// <summary>
	/// Holds a shelvesStates value as an int; every comparison casts the enum.
	/// </summary>
	public int shelvesState;
	public enum shelvesStates {AutoScrollUp, AutoScrollDown, ManualScroll, Active, Hidden}
	/// <summary>
	/// Set while the shelf opens as a level-up reward; while it is true, reaching rest does not
	/// switch _gui back to mode 1.
	/// </summary>
	bool _rewardAction;
	bool _iscounted;
	bool _isLevelUpAsked;

	public UnityEngine.UI.Button[] _windowsToTurnOff = new UnityEngine.UI.Button[13];

	void Start () {
		SetPosition ();
		TouchesManager = (TouchesManager)touchesManager.GetComponent ("TouchesManager");
		RootScript = (RootScript)GameObject.Find ("MainHouses").GetComponent ("RootScript");
		// Starts hidden at the pushed-away 0.2 offset with buttons on, so hiddenUpdate settles it
		// to 0 unless something is moving.
		shelvesState = (int)shelvesStates.Hidden;
		foreach (UnityEngine.UI.Button button in _windowsToTurnOff) {
			button.enabled = true;
		}
		_gui._mode = 1;
		scrollShift = scrollShiftHiddenMax;
	}
	
	public void Update () {

		switch(shelvesState)
		{
		case (int)shelvesStates.AutoScrollUp:
			// The moving states only work inside scrollShiftMin to 0; a positive offset left over
			// from the hidden push drops straight to Hidden.
			if(scrollShift <= 0f)
				autoScrollUpUpdate();
			else
			{
				shelvesState = (int)shelvesStates.Hidden;
				foreach (UnityEngine.UI.Button button in _windowsToTurnOff) {
					button.enabled = true;
				}
				if(!_rewardAction && RootScript._control)_gui._mode = 1;
			}
			updateShelvesPos();
			break;
		case (int)shelvesStates.AutoScrollDown:
			if(scrollShift <= 0f)
				autoScrollDownUpdate();
			else
			{
				shelvesState = (int)shelvesStates.Hidden;
				foreach (UnityEngine.UI.Button button in _windowsToTurnOff) {
					button.enabled = true;
				}
				if(!_rewardAction && RootScript._control)_gui._mode = 1;
			}
			updateShelvesPos();
			break;
		case (int)shelvesStates.ManualScroll:
			if(scrollShift <= 0f)
				manualScrollUpdate();
			else
			{
				shelvesState = (int)shelvesStates.Hidden;
				foreach (UnityEngine.UI.Button button in _windowsToTurnOff) {
					button.enabled = true;
				}
				_gui._mode = 1;
			}
			updateShelvesPos();
			break;
		case (int)shelvesStates.Active:
			activeUpdate ();
			updateShelvesPos();
			break;
		case (int)shelvesStates.Hidden:
			hiddenUpdate ();
			updateShelvesPos();
			break;
		default:
			Debug.LogError ("Undefined shelvesState");
			break;
		}
		touchControls ();

		stateTouchLayersUpdater ();
		
	}
	
	void autoScrollUpUpdate()
	{
		// At the default 0.05 per frame, the full travel of about 0.597 takes 12 frames.
		scrollShift += shelvesAutoScrollSpeed;
		if (scrollShift >= 0f) {
			scrollShift = 0f;
			shelvesState = (int)shelvesStates.Hidden;
			foreach (UnityEngine.UI.Button button in _windowsToTurnOff) {
				button.enabled = true;
			}
			if(!_rewardAction && RootScript._control)_gui._mode = 1;
		}
	}
	void autoScrollDownUpdate()
	{
		scrollShift -= shelvesAutoScrollSpeed;
		if (scrollShift <= scrollShiftMin) {
			scrollShift = scrollShiftMin;
			shelvesState = (int)shelvesStates.Active;
			foreach (UnityEngine.UI.Button button in _windowsToTurnOff) {
				button.enabled = false;
			}
			// BroadcastMessage reaches this object and its children; _iscounted limits it to the
			// first full opening in this object's lifetime.
			if(!_iscounted){
				gameObject.BroadcastMessage("Calculation");
				_iscounted = true;
			}
			_gui._mode = 5;
		}
	}
	void manualScrollUpdate()
	{
		if (RootScript._control) {
			// The finger was lifted, so release decides the outcome. After a downward swipe,
			// opening only needs 1/36 of the travel, about -0.0166. After an upward swipe, the
			// shelf still opens if it was past 35/36, about -0.58. Otherwise it retracts.
			if (!swipeTouch.exists) {
				if (swipeTouch.swipeDirection () == (int)TouchExtended.SwipeDirections.Down &&
				   scrollShift <= scrollShiftMin / 36f ||
				   swipeTouch.swipeDirection () == (int)TouchExtended.SwipeDirections.Up &&
				   scrollShift <= scrollShiftMin * 35f / 36f) {
					shelvesState = (int)shelvesStates.AutoScrollDown;
					_gui._mode = 2;
				} else {
					shelvesState = (int)shelvesStates.AutoScrollUp;	
					_gui._mode = 2;
				}
				return;
			}
		
			// Adds the finger's world-space vertical movement since the last update, measured at
			// the depth given by minus the local z of Vpolka/Handle plus Vpolka, so the shelf
			// tracks the finger.
			scrollShift += swipeTouch.swipeDeltaPosSinceUpdateInWorld (-transform.FindChild ("Vpolka/Handle").localPosition.z - transform.FindChild ("Vpolka").localPosition.z).y;

			// Clamping happens only in the swipe's direction: passing the open end while swiping
			// down locks Active, and passing 0 while swiping up locks Hidden.
			if (scrollShift <= scrollShiftMin && swipeTouch.swipeDirection () == (int)TouchExtended.SwipeDirections.Down) {
				scrollShift = scrollShiftMin;
				shelvesState = (int)shelvesStates.Active;
				foreach (UnityEngine.UI.Button button in _windowsToTurnOff) {
					button.enabled = false;
				}
				_gui._mode = 5;
			} else if (scrollShift > 0f && swipeTouch.swipeDirection () == (int)TouchExtended.SwipeDirections.Up) {
				scrollShift = 0f;
				shelvesState = (int)shelvesStates.Hidden;
				foreach (UnityEngine.UI.Button button in _windowsToTurnOff) {
					button.enabled = true;
				}
				_gui._mode = 1;
			}
		}
	}
	void activeUpdate()
	{
	}
	void hiddenUpdate(){
		// While any of these is true, the shelf rises 0.1 per frame at the default speed. A step
		// from 0.15 reaches 0.25, and the next frame clamps it to 0.2.
		if (RootScript.rootAnim.speed != 0f || RootScript.isScrollingLR || TouchesManager.scriptIsActive (1)) {
			if (scrollShift <= scrollShiftHiddenMax) {
				scrollShift += shelvesAutoScrollSpeed * 2f;
			} else {
				scrollShift = scrollShiftHiddenMax;
			}
		} else if (scrollShift - shelvesAutoScrollSpeed > 0f) {
			scrollShift -= shelvesAutoScrollSpeed * 2f;
		} else {
			scrollShift = 0;
			if(!_isLevelUpAsked && RootScript._control) AskForLevelUp();
		}
	}
	void stateTouchLayersUpdater(){
		if (shelvesState == (int)shelvesStates.Hidden) {
			// Only layer 2 is cleared, so another active layer is left alone while the shelf is
			// hidden.
			if (TouchesManager.scriptIsActive (2)) {
				TouchesManager.setActiveScript (0);
			}
		} else {
			if (!TouchesManager.scriptIsActive(2)) {
				TouchesManager.setActiveScript (2);
			}
		}
	}
	public void updateShelvesPos()
	{
		transform.localPosition = new Vector3 (0f, scrollShift, 0f);
	}

	void touchControls(){
		if (RootScript._control) {
			foreach (TouchExtended touch in TouchesManager.touches) {
				RaycastHit hit;
				if (Physics.Raycast (Camera.main.ScreenPointToRay (touch.currPos), out hit)) {
					// A vertical swipe on the handle captures that touch as swipeTouch; other
					// touches cannot take over until ManualScroll ends.
					if (hit.collider.tag == "handle2") {
						if (RootScript._control && (touch.swipeDirection () == (int)TouchExtended.SwipeDirections.Up || touch.swipeDirection () == (int)TouchExtended.SwipeDirections.Down)) {
						
							if (shelvesState != (int)shelvesStates.ManualScroll) {
								shelvesState = (int)shelvesStates.ManualScroll;
								_gui._mode = 2;
								swipeTouch = touch;
							}
						}
					}
				}

				// A tap on the handle toggles the shelf: open retracts, hidden opens, and states
				// already in motion are left as they are.
				if (touch.isTouch() && RootScript._control && Physics.Raycast (Camera.main.ScreenPointToRay (touch.currPos), out hit) && hit.collider.tag == "handle2") {
					if (shelvesState == (int)shelvesStates.Active) {
						shelvesState = (int)shelvesStates.AutoScrollUp;	
						_gui._mode = 2;
					} else if (shelvesState == (int)shelvesStates.Hidden) {
						shelvesState = (int)shelvesStates.AutoScrollDown;
					}
					_gui._mode = 2;
				}
			}
		}
	}

	void AskForLevelUp() {
		_isLevelUpAsked = true;
		int count = 0;
		// Counts levels 1 to 18 whose TotalKilledFly has reached FliesForLevel. All 18 opens the
		// shelf as a reward and takes control away; otherwise DailyNews is asked to check a prize.
		for (int i = 0; i < 18; i++) {
			if(UniversalPlayerPrefs.GetInt("FliesForLevel"+(i+1)) <= UniversalPlayerPrefs.GetInt("TotalKilledFly"+(i+1)))
				count++;
		}
		if(count == 18)
		{
			_rewardAction = true;
			shelvesState = (int)shelvesStates.AutoScrollDown;	
			_gui._mode = 2;
			RootScript._control = false;
		}
		else GameObject.Find ("DailyNews").SendMessage ("CheckPrize");
	}
	IEnumerator ShowSecondShelf()
	{
		// The shelf starts retracting while _rewardAction is still true, which keeps mode 1 from
		// being set when it arrives. The flag is cleared a second later, just before LevelReward.
		GameObject.Find("MainHouses").SendMessage("StopControl",false);

		yield return new WaitForSeconds(1f);
		
		shelvesState = (int)shelvesStates.AutoScrollUp;	
		_gui._mode = 2;
		
		yield return new WaitForSeconds(1f);
		
		_rewardAction = false;

		GameObject.Find("MainHouses").SendMessage("LevelReward");

	}

	public void SetPosition(){
		// Maps aspect linearly so 4:3 gives 0 and 16:9 gives 1; 1280x720 yields 1.
		float screenRatio = (Screen.width / (Screen.height * 1f) - 4f / 3f) / 0.44444442f;

		foreach (Transform child in transform) {
			// Each child moves that fraction of the way toward (-1.697, 0.375, -0.639): it is
			// unchanged at 4:3, lands exactly there at 16:9 and goes beyond it on wider screens.
			child.localPosition += new Vector3 (-1.697f - child.localPosition.x, 0.375f - child.localPosition.y, -0.639f - child.localPosition.z) * screenRatio;
		}

	}

}
