using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Each frame this keeps one TouchExtended per fingerId in touches, sorted by fingerId.
/// </summary>
public class TouchesManager : MonoBehaviour {
	public TouchExtended TouchExtended;
	public enum Scripts{RootScript, ShelvesScript, UpperShelves};
	private int activeScript;
	public List<TouchExtended> touches = new List<TouchExtended> ();

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Entries released in an earlier frame are dropped first; the index goes back one step
		// after a removal so the next entry is not skipped.
		for (int i = 0; i < touches.Count; i++) {
			if (!touches[i].exists) {
				touches.RemoveAt (i);
				i--;
			}
		}
		// BinarySearch needs the list sorted by the same comparer; new entries are inserted at the
		// place the search gives, so the list stays sorted.
		touches.Sort (new TouchExtendedComparer ());
		foreach (Touch touch in Input.touches) {
			// The probe built here is only used for its fingerId.
			int result = touches.BinarySearch (new TouchExtended(touch), new TouchExtendedComparer());
			if (result >= 0) {
				if(touches[result].exists){
					touches[result].update (touch);		
				}
				else if(touch.phase != TouchPhase.Ended && touch.phase != TouchPhase.Canceled){
					// A reused fingerId on a released entry starts a new gesture in place.
					touches[result] = new TouchExtended(touch);
				}
			} else {
				touches.Insert (~result, new TouchExtended(touch));
			}
		}
	}

	public bool scriptIsActive(int script){
		return script == activeScript;
	}
	public void setActiveScript(int script){
		activeScript = script;
	}

	public class TouchExtendedComparer : IComparer<TouchExtended>  {

		public int Compare(TouchExtended x, TouchExtended y)
		{
			return x.touchID.CompareTo(y.touchID);
		}
	}
}
