/*
 * Fills one leaderboard row's three texts, toggles their visibility, and can mark the row as the
 * local player's.
 */
using UnityEngine;
using UnityEngine.UI;


public class LBScore : MonoBehaviour {

	public Text _playerName;
	public Text _playerScore;
	public Text _playerPoints;
	
	public bool _isPlayer;
	
	public void SetInfo(string _name, string _score, string _points){
		// Empty strings leave the current text unchanged, so a caller can update single fields.
		if(_name != string.Empty){
			_playerName.text = _name;
		}
		if(_score != string.Empty){
			_playerScore.text = _score;
		}
		if(_points != string.Empty){
			_playerPoints.text = _points;
		}
	}
	
	public void Visibility(bool _toogle){
		_playerName.enabled = _toogle;
		_playerPoints.enabled = _toogle;
		_playerScore.enabled = _toogle;
	}
	
	public void BecomePlayer(string _name, string _score, string _points){
		// The row is labelled "Я" for a Russian system language and "ME" otherwise.
		_playerName.text = (Application.systemLanguage.ToString()=="Russian") ? "Я" : "ME";
		// Colours are reassigned in order: the name takes the score colour, the score takes the
		// points colour, and the points then take the name's new colour, which is the old score
		// colour.
		_playerName.color = _playerScore.color;
		_playerScore.color = _playerPoints.color;
		_playerPoints.color = _playerName.color;
		
		_playerPoints.text = string.Empty + _points;
		_playerScore.text = string.Empty + _score;
		
		_isPlayer = true;
	}
}
