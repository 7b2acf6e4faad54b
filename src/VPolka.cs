/*
 * Shows the saved LEVEL on two digits and runs the count animation along a row of UpGradeCount
 * slots, ending in a level-up check. Calculation starts at slot 0, and AskToCount advances slot by
 * slot until the slot after LEVEL. AskToCount0 resets every slot after a level change.
 */
using UnityEngine;

public class VPolka : MonoBehaviour {

	public UpGradeCount[] _slots;
	public Chislo _Lev10, _Lev1;

	void Start () {
		// Written only when missing, so later starts skip the save.
		if (UniversalPlayerPrefs.GetInt ("LEVELopened1") != 1) {
			UniversalPlayerPrefs.SetInt ("LEVELopened1", 1);
			UniversalPlayerPrefs.Save();
		}
		SetLevelCount ();


	}

	void Update () {
	
	}

	void Calculation(){
		_slots [0].SetCount ();
	}

	/// <summary>
	/// slotNumber is a 1-based slot request. Slot LEVEL+1, or slot 18 and above, triggers the level-up
	/// check. Lower slots count the next slot, _slots[slotNumber].
	/// </summary>
	void AskToCount(int slotNumber){
		if (slotNumber <= 18) {
			// With LEVEL 3, requests 1 and 2 count slots 1 and 2, request 4 runs the check, and 5
			// or more does nothing.
			if (slotNumber < UniversalPlayerPrefs.GetInt ("LEVEL") + 2) {
				if (slotNumber == UniversalPlayerPrefs.GetInt ("LEVEL") + 1 || slotNumber >= 18) {
					AskForLevelUp ();
				} else if (slotNumber < 18) {
					_slots [slotNumber].SetCount ();
				}
			}
		}
	}
	void AskToCount0(){
		if (UniversalPlayerPrefs.GetInt ("LEVEL") < 18) {
			// Reveals the slot at index LEVEL while LEVEL is under 18.
			_slots [UniversalPlayerPrefs.GetInt ("LEVEL")].Appear ();		
		}

		foreach (UpGradeCount slot in _slots) {
			slot.SetStartCountAppear();
			slot.Reload();
			slot.Iscri();
		}
		_slots [0].SetCount ();
		SetLevelCount ();
	}

	void AskForLevelUp() {
		int count = 0;
		for (int i = 0; i < 18; i++) {
			if(UniversalPlayerPrefs.GetInt("FliesForLevel"+(i+1)) <= UniversalPlayerPrefs.GetInt("TotalKilledFly"+(i+1)))
				count++;
		}
		// All 18 thresholds met levels up through GUILayout; otherwise a LEVEL_UP_Reward of 1
		// makes UpperShelf show the second shelf.
		if(count == 18)
		{
			GameObject.Find ("GUILayout").SendMessage ("LevelUp");
		}
		else if (UniversalPlayerPrefs.GetInt ("LEVEL_UP_Reward") == 1) {
			GameObject.Find("UpperShelf").SendMessage("ShowSecondShelf");
		}
	}

	void SetLevelCount(){
		// LEVEL 17 gives 1 and 7; below 10 the tens digit is hidden, so 5 shows only 5.
		_Lev10.Set (Mathf.FloorToInt (UniversalPlayerPrefs.GetInt ("LEVEL") / 10f));
		if (Mathf.FloorToInt (UniversalPlayerPrefs.GetInt ("LEVEL") / 10f) == 0) {
			_Lev10.Disappear();
		}
		
		_Lev1.Set(UniversalPlayerPrefs.GetInt ("LEVEL") - Mathf.FloorToInt(UniversalPlayerPrefs.GetInt ("LEVEL") / 10f) * 10);
	}
}
