/*
 * Simulates activity by computer-controlled leaderboard rivals by adding random points to scores
 * stored in UniversalPlayerPrefs. Start localizes the rival names. SetCoefficientOfBoredom lowers
 * every chance as the day count grows. IncreasingProcess then walks the five board slots, matches
 * each slot's stored name to a rival index and adds a random amount when that rival's roll
 * succeeds. The board named "leaderboardMain" uses higher chances and larger gains than any other
 * board.
 */
using UnityEngine;

public class OpponentPointsIncreaser : MonoBehaviour
{
	/// <summary>
	/// Rival names in list order; the index of the matching name picks the chance and gain tier in
	/// IncreasingProcess, and lower indices gain more often.
	/// </summary>
	public string[] _playerNames;
	public string[] _playerNamesAlternative;
	private float _boredomCoeff = 1f;
	void Start ()
	{
		// Non-Russian systems copy the alternative names over the defaults in place, so
		// _playerNamesAlternative must be at least as long as _playerNames or the copy throws.
		if (Application.systemLanguage.ToString () != "Russian") {
			for (int i = 0; i < _playerNames.Length; i++) {
				_playerNames [i] = _playerNamesAlternative [i];
			} 
		}
	}
	
	public void SetCoefficientOfBoredom (int _totalDays)
	{		
		// Maps the day count to a multiplier that falls in steps from 1 to 0.1; for example 8 days
		// gives 0.7, and zero or negative counts give 1.
		if (_totalDays < 3) {
			_boredomCoeff = 1f;
		} else if (_totalDays < 5) {
			_boredomCoeff = 0.9f;
		} else if (_totalDays < 7) {
			_boredomCoeff = 0.8f;
		} else if (_totalDays < 10) {
			_boredomCoeff = 0.7f;
		} else if (_totalDays < 14) {
			_boredomCoeff = 0.6f;
		} else if (_totalDays < 17) {
			_boredomCoeff = 0.5f;
		} else if (_totalDays < 20) {
			_boredomCoeff = 0.4f;
		} else if (_totalDays < 24) {
			_boredomCoeff = 0.3f;
		} else if (_totalDays < 28) {
			_boredomCoeff = 0.2f;
		} else {
			_boredomCoeff = 0.1f;
		}
	}

	public void IncreasingProcess (string _lbName)
	{
		if (_lbName == "leaderboardMain") {
			int playersInBoard = 0;
			for (int j = 0; j < 5; j++) {
				playersInBoard++;
				for (int n = 0; n < _playerNames.Length; n++) {
					// The slot's stored name is compared with each rival in turn. The first match
					// picks the tier, and the break after the switch stops further searching.
					// Names that match no rival, or that match beyond index 4, get no points.
					if (UniversalPlayerPrefs.GetString (_lbName + "_name_" + j) == _playerNames [n]) {
						switch (n) {
						case 0:
							// Random.Range with integers excludes its maximum, so the roll is 1 to
							// 100. With a coefficient of 0.7, a roll of 14 or less succeeds, a 14%
							// chance, and then 30 to 100 points are added.
							if (Random.Range (1, 101) <= 20f * _boredomCoeff) {
								int pointsIncreased = Random.Range (30, 101);
								UniversalPlayerPrefs.SetInt (_lbName + "_points_" + j, UniversalPlayerPrefs.GetInt (_lbName + "_points_" + j) + pointsIncreased);
							}
							break;
						case 1:
							if (Random.Range (1, 101) <= 15f * _boredomCoeff) {
								int pointsIncreased = Random.Range (20, 81);
								UniversalPlayerPrefs.SetInt (_lbName + "_points_" + j, UniversalPlayerPrefs.GetInt (_lbName + "_points_" + j) + pointsIncreased);
							}
							break;
						case 2:
							if (Random.Range (1, 101) <= 8f * _boredomCoeff) {
								int pointsIncreased = Random.Range (10, 61);
								UniversalPlayerPrefs.SetInt (_lbName + "_points_" + j, UniversalPlayerPrefs.GetInt (_lbName + "_points_" + j) + pointsIncreased);
							}
							break;
						case 3:
							if (Random.Range (1, 101) <= 6f * _boredomCoeff) {
								int pointsIncreased = Random.Range (10, 41);
								UniversalPlayerPrefs.SetInt (_lbName + "_points_" + j, UniversalPlayerPrefs.GetInt (_lbName + "_points_" + j) + pointsIncreased);
							}
							break;
						case 4:
							if (Random.Range (1, 101) <= 4f * _boredomCoeff) {
								int pointsIncreased = Random.Range (10, 31);
								UniversalPlayerPrefs.SetInt (_lbName + "_points_" + j, UniversalPlayerPrefs.GetInt (_lbName + "_points_" + j) + pointsIncreased);
							}
							break;
						}
						break;
					}
				}
			}
		} else {
			int playersInBoard = 0;
			for (int j = 0; j < 5; j++) {
				playersInBoard++;
				for (int n = 0; n < _playerNames.Length; n++) {
					if (UniversalPlayerPrefs.GetString (_lbName + "_name_" + j) == _playerNames [n]) {
						switch (n) {
						case 0:
							// Boards other than the main one use a smaller table: at most a 4%
							// chance, scaled by the coefficient, adding 1 to 40 points.
							if (Random.Range (1, 101) <= 4f * _boredomCoeff) {
								int pointsIncreased = Random.Range (1, 41);
								UniversalPlayerPrefs.SetInt (_lbName + "_points_" + j, UniversalPlayerPrefs.GetInt (_lbName + "_points_" + j) + pointsIncreased);
							}
							break;
						case 1:
							if (Random.Range (1, 101) <= 4f * _boredomCoeff) {
								int pointsIncreased = Random.Range (1, 21);
								UniversalPlayerPrefs.SetInt (_lbName + "_points_" + j, UniversalPlayerPrefs.GetInt (_lbName + "_points_" + j) + pointsIncreased);
							}
							break;
						case 2:
							if (Random.Range (1, 101) <= 3f * _boredomCoeff) {
								int pointsIncreased = Random.Range (1, 11);
								UniversalPlayerPrefs.SetInt (_lbName + "_points_" + j, UniversalPlayerPrefs.GetInt (_lbName + "_points_" + j) + pointsIncreased);
							}
							break;
						case 3:
							if (Random.Range (1, 101) <= 2f * _boredomCoeff) {
								int pointsIncreased = Random.Range (1, 11);
								UniversalPlayerPrefs.SetInt (_lbName + "_points_" + j, UniversalPlayerPrefs.GetInt (_lbName + "_points_" + j) + pointsIncreased);
							}
							break;
						case 4:
							if (Random.Range (1, 101) <= 1f * _boredomCoeff) {
								int pointsIncreased = Random.Range (1, 6);
								UniversalPlayerPrefs.SetInt (_lbName + "_points_" + j, UniversalPlayerPrefs.GetInt (_lbName + "_points_" + j) + pointsIncreased);
							}
							break;
						}
						break;
					}
				}
			}
		}
	}
}
