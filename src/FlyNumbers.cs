/*
 * Shows and edits a stored count from 0 to 10 for one fly type, drawn by enabling exactly one
 * renderer in `_nums`, so the array needs at least 11 entries. `Increase` and `Decrease` move the
 * count and add or remove this type's per-slot bonuses in the three "StTime" and "DestLim" pref
 * totals, saving after each change. `MasterStart` loads the count and adds it to "TotalFlies";
 * `MasterAppearance` only reloads and redraws it.
 */
using UnityEngine;

public class FlyNumbers : MonoBehaviour {

    public MeshRenderer[] _nums;
    public int _currNum=0;
    public int _id;
    public int _speed=100;
    public int _vertost=100;
    public int _points=1;
    /// <summary>
    /// Per-slot amounts, indexed 0 to 2, added for each fly counted; both arrays need at least
    /// three entries.
    /// </summary>
    public int[] _timeLimits;
    public float[] _destructionLimits;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void Increase()
    {
        // The count stops at 10; each step adds this type's amounts to the three time and
        // destruction totals, e.g. StTime0 of 5 with a limit of 2 becomes 7.
        if(_currNum<10)
        {
            if (particleSystem)
            {
                particleSystem.Play();
            }
            foreach (MeshRenderer num in _nums)
            {
                num.enabled = false;
            }
            _currNum++;
            _nums[_currNum].enabled = true;

            for (int i = 0; i < 3; i++)
            {
                UniversalPlayerPrefs.SetInt("StTime" + i, UniversalPlayerPrefs.GetInt("StTime" + i) + _timeLimits[i]);
                UniversalPlayerPrefs.SetFloat("DestLim" + i, UniversalPlayerPrefs.GetFloat("DestLim" + i) + _destructionLimits[i]);
            }
                UniversalPlayerPrefs.SetInt("Flies" + _id, _currNum);
                UniversalPlayerPrefs.Save();
        }
    }

    public void Decrease()
    {
        if (_currNum > 0)
        {
            if (particleSystem)
            {
                particleSystem.Play();
            }
            foreach (MeshRenderer num in _nums)
            {
                num.enabled = false;
            }
            _currNum--;
            _nums[_currNum].enabled = true;
            for (int i = 0; i < 3; i++)
            {
                // Subtraction is floored at 0. A total of 7 with a limit of 2 becomes 5, but a
                // total of 1 becomes 0 rather than -1.
                if (UniversalPlayerPrefs.GetInt("StTime" + i) > _timeLimits[i])
                {
                    UniversalPlayerPrefs.SetInt("StTime" + i, UniversalPlayerPrefs.GetInt("StTime" + i) - _timeLimits[i]);
                }
                else
                {
                    UniversalPlayerPrefs.SetInt("StTime" + i, 0);
                }
                Debug.Log("DestLim" + i + " " + UniversalPlayerPrefs.GetFloat("DestLim" + i) + " - " + _destructionLimits[i]);
                if (UniversalPlayerPrefs.GetFloat("DestLim" + i) > _destructionLimits[i])
                {
                    UniversalPlayerPrefs.SetFloat("DestLim" + i, UniversalPlayerPrefs.GetFloat("DestLim" + i) - _destructionLimits[i]);
                }
                else
                {
                    UniversalPlayerPrefs.SetFloat("DestLim" + i, 0);
                }
                Debug.Log("= " + UniversalPlayerPrefs.GetFloat("DestLim" + i));
            }
            // When "TotalFlies" is 0 or less, all six bonus totals are zeroed to clear leftovers.
            if (UniversalPlayerPrefs.GetInt("TotalFlies") <= 0)
            {
                UniversalPlayerPrefs.SetFloat("DestLim0", 0);
                UniversalPlayerPrefs.SetFloat("DestLim1", 0);
                UniversalPlayerPrefs.SetFloat("DestLim2", 0);
                UniversalPlayerPrefs.SetInt("StTime0", 0);
                UniversalPlayerPrefs.SetInt("StTime1", 0);
                UniversalPlayerPrefs.SetInt("StTime2", 0);
            }
                UniversalPlayerPrefs.SetInt("Flies" + _id, _currNum);
                UniversalPlayerPrefs.Save();
        }
    }

    private void SelectNumbers()
    {
        GameObject.Find("GUILayout").SendMessage("SetNumbers", this);
    }

    private void ReleaseF()
    {
        GameObject.Find("Released_flies").SendMessage("ReleaseFlies", new Vector2(_currNum,_id));
    }

    public void MasterStart()
    {
        // The stored count is used directly as an index, so a value outside the range of `_nums`
        // throws.
        _currNum = UniversalPlayerPrefs.GetInt("Flies" + _id);
        _nums[_currNum].enabled = true;
        // Adds to the running total rather than setting it, so each call counts this type again.
        UniversalPlayerPrefs.SetInt("TotalFlies", UniversalPlayerPrefs.GetInt("TotalFlies") + UniversalPlayerPrefs.GetInt("Flies" + _id));
        UniversalPlayerPrefs.Save();
    }

    public void MasterAppearance()
    {
        if (particleSystem)
        {
            particleSystem.Play();
        }
        _currNum = UniversalPlayerPrefs.GetInt("Flies" + _id);
        _nums[_currNum].enabled = true;
    }
}
