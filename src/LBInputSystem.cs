/*
 * Holds two rows of six score entries and, in Start, hides the second row when the saved LEVEL is
 * below 17.
 */
using UnityEngine;

public class LBInputSystem : MonoBehaviour {
	public LBScore[] _1BoardScores = new LBScore[6];
	public LBScore[] _2BoardScores = new LBScore[6];
	
	// Use this for initialization
	void Start () {
		if(UniversalPlayerPrefs.GetInt("LEVEL")<17)
		{
			foreach(LBScore _lbs in _2BoardScores)
			{
				_lbs.Visibility(false);
			}
		}
	}
	
	public void GetInformationArrays(bool _internet)
	{
		 
		if((_internet) || (UniversalPlayerPrefs.GetInt("Have_Downloaded_LB_Info")==1))
		{
		}
		
	}
	
	public void SetScores(bool _checkedinternet)
	{
		if(_checkedinternet)
		{
			
		}
	}
}
