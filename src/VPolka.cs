using UnityEngine;

public class VPolka : MonoBehaviour {

	public UpGradeCount[] _slots;
	public Chislo _Lev10, _Lev1;

	void Start () {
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
	/// _n is a 1-based slot request. Slot LEVEL+1, or slot 18 and above, triggers the level-up
	/// check. Lower slots count the next slot, _slots[_n].
	/// </summary>
	void AskToCount(int _n){
		if (_n <= 18) {
			if (_n < UniversalPlayerPrefs.GetInt ("LEVEL") + 2) {
				if (_n == UniversalPlayerPrefs.GetInt ("LEVEL") + 1 || _n >= 18) {
					AskForLevelUp ();
				} else if (_n < 18) {
					_slots [_n].SetCount ();
				}
			}
		}
	}
	void AskToCount0(){
		// LEVEL is used as a 0-based slot index, so it must stay below 18 to index _slots.
		if (UniversalPlayerPrefs.GetInt ("LEVEL") < 18) {
			_slots [UniversalPlayerPrefs.GetInt ("LEVEL")].Appear ();		
		}

		foreach (UpGradeCount temp in _slots) {
			temp.SetStartCountAppear();
			temp.Reload();
			temp.Iscri();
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
		if(count == 18)
		{
			GameObject.Find ("GUILayout").SendMessage ("LevelUp");
		}
		else if (UniversalPlayerPrefs.GetInt ("LEVEL_UP_Reward") == 1) {
			GameObject.Find("UpperShelf").SendMessage("ShowSecondShelf");
		}
	}

	void SetLevelCount(){
		// This splits LEVEL into digits. For 14, _Lev10 shows 1 and _Lev1 shows 4. The tens digit
		// is hidden when it is 0.
		_Lev10.Set (Mathf.FloorToInt (UniversalPlayerPrefs.GetInt ("LEVEL") / 10f));
		if (Mathf.FloorToInt (UniversalPlayerPrefs.GetInt ("LEVEL") / 10f) == 0) {
			_Lev10.Disappear();
		}
		
		_Lev1.Set(UniversalPlayerPrefs.GetInt ("LEVEL") - Mathf.FloorToInt(UniversalPlayerPrefs.GetInt ("LEVEL") / 10f) * 10);
	}
}
