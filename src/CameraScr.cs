/*
 * Runs one round of play. Start applies the saved music and ad flags, then either shows the
 * tutorial and pauses the launcher, or asks Statistic to begin timing. Update fades the GUI alpha
 * toward the state set by Show. Points rise one at a time through IncreasePoints; reaching
 * _gameoverPoint calls GameOver, which stops the launcher, plays the game-over animation chosen by
 * PrevOpenedWindow, and shows results after a delay. Killed lowers the stored FliesAlive count,
 * and at zero it marks victory, scores stars by mode and reports to Statistic. Both outcomes send
 * a RoomResult analytics event when analytics is enabled.
 */
using UnityEngine;
using UnityEngine.Cloud.Analytics;
using System.Collections;
using System.Collections.Generic;

public class CameraScr : MonoBehaviour {
	
	private bool _show=true;
	private int _modeNum;
	public int _points;
	public UnityEngine.GUIStyle _style;
	
	public Transform[] _fall;
	public bool _gameOver;
	public bool _victory;
	public bool _watchLaunched;
	
	public AudioSource[] _gameOverSounds;
	public int _gameoverPoint=5000;
	public AudioSource _music;
	
	public Texture[] _textures;
	public float _starttime;
	
	public Color _colors;
	
	public int _finishtime;
	public int _starsResult;
	
	private bool _bossIsStillAlive=true;
	public float _alfaGui;
	private int _StatKilledfly;
	
	void Start ()
	{		
		if(UniversalPlayerPrefs.GetInt("MusicOFF")!=1)
		{
			_music.Play();
		}
		// advertising
		if(UniversalPlayerPrefs.GetInt("Advertising")!=1)
		{
			UniversalPlayerPrefs.SetInt("ShouldWatchAd",1);
			UniversalPlayerPrefs.Save();
		}
		if(UniversalPlayerPrefs.GetInt("NotFirstStart")!=1)
		{
			GameObject.Find("Kartinka").SendMessage("ShowTutorial");
			GameObject.Find("Launcer").SendMessage("Stop");
			Show(false);
		}
		else
		{
			//start up of play
			GameObject.Find("Statistic").SendMessage("WhatTimeIsIt");
		}
		if(UniversalPlayerPrefs.GetInt("Shoe")==0)
		{
			UniversalPlayerPrefs.SetInt("Shoe",1);
			UniversalPlayerPrefs.Save();
		}
	}
	
	void Update ()
	{
		// The alpha changes by one unit per second, so a full fade takes about a second. It is
		// checked only before adding, so it can end slightly above 1 or below 0.
		if(_show && _alfaGui<1) _alfaGui+=Time.deltaTime;
		if(!_show && _alfaGui>0) _alfaGui-=Time.deltaTime;
	}
	
	public void Show (bool _visible)
	{
		_show=_visible;
	}
	
	public void SetModeNum (int modeNum)
	{
		_modeNum = modeNum;
	}
	
	IEnumerator IncreasePoints (int amount)
	{
		// Below the limit, each point waits 0.01 s, so an amount of 100 takes about a second. Once
		// the limit is reached, GameOver is called on every remaining step with no wait, and its
		// _gameOver guard turns those extra calls into no-ops.
		for(int i = 0; i < amount; i++)
		{
			_points++;
			if(_points<_gameoverPoint) yield return new WaitForSeconds(0.01f);
			else GameOver();
		}
	}
	
	private void GameOver ()
	{		
		// This guard makes the game-over sequence run only once per round.
		if(!_gameOver)
		{
			if(UniversalPlayerPrefs.GetInt("PrevOpenedWindow")==13 && _bossIsStillAlive)
			{
				GameObject.Find("Launcer").SendMessage("HideBossHealth");
			}
			// For a PrevOpenedWindow value of 3, the launcher gets WaitForStop instead of an
			// immediate Stop.
			if(UniversalPlayerPrefs.GetInt("PrevOpenedWindow")!=3)
			{
				GameObject.Find("Launcer").SendMessage("Stop");
			}
			else
			{
				GameObject.Find("Launcer").SendMessage("WaitForStop");
			}
			animation.CrossFade("GMscene_"+UniversalPlayerPrefs.GetInt("PrevOpenedWindow"));
			if(UniversalPlayerPrefs.GetInt("PrevOpenedWindow")==4)
			{
				GameObject.Find("AAABorder2").GetComponent<Collider>().enabled=false;
			}
			_gameOver=true;
			_watchLaunched=false;
			// Floors the current time, subtracts the start, then rounds up. For example, Time.time
			// 47.8 with _starttime 12 gives 35.
			_finishtime=Mathf.CeilToInt(Mathf.Floor(Time.time)-_starttime);
			
			// This coroutine shows the results only after the per-level delay.
			StartCoroutine("WaitButton");
			
			if(UniversalPlayerPrefs.GetInt("AnaliticsAreAvaleble")==1)
			{
				string eventName = "RoomResult";
				var eventData = new Dictionary<string, object>() {
						{ "victory", false }, 
							{ "stars", string.Empty }, 
							{ "mode", _modeNum+" mode" }, 
							{ "dropped flies", _StatKilledfly }, 
							{ "pointsEarned", UniversalPlayerPrefs.GetInt("PlayScore") }, 
							{ "reachedLevel", UniversalPlayerPrefs.GetInt("LEVEL") },
				};
				
				UnityAnalytics.CustomEvent(eventName, eventData);
			}
			
		}
	}

	void GMSoundPlay (int _n)
	{
		_gameOverSounds[_n].Play();
	}

	void Vsyo (int i)
	{
		_fall[i].gameObject.SendMessage("Fall");
	}

	void Stena (int i)
	{
		_fall[i].animation.CrossFade("Take 001");
	}

	void Stena2 (int i)
	{
		_fall[i].animation.CrossFade("Take 0010");
	}

	void GMParticle (int i)
	{
		if(_fall[i].particleSystem)
		{
			if(!_fall[i].particleSystem.isPlaying)
			{
				_fall[i].particleSystem.Play();
			}
			else
			{
				_fall[i].particleSystem.Stop();
			}
		}
		else
		{
			Debug.Log("No Particles"+_fall[i].gameObject.name);
		}
	}
	
	void BossIsDead ()
	{
		_bossIsStillAlive=false;
	}
	
	void Killed ()
	{
		UniversalPlayerPrefs.SetInt("FliesAlive",UniversalPlayerPrefs.GetInt("FliesAlive")-1);
		UniversalPlayerPrefs.Save();
		
		_StatKilledfly++;
		
		// While the boss of level 13 is alive, every kill sends Born to the fly19 clone.
		if(UniversalPlayerPrefs.GetInt("PrevOpenedWindow")==13 && _bossIsStillAlive)
		{
			GameObject.Find("fly19(Clone)").SendMessage("Born");
		}
		
		if(UniversalPlayerPrefs.GetInt("FliesAlive")==0)
		{
			_victory = true;
			_watchLaunched=false;
			_finishtime= Mathf.CeilToInt(Mathf.Floor(Time.time)-_starttime);
			GameObject.Find("Launcer").SendMessage("Stop");
			Show(false);
			
			// The completion flag is written and saved only the first time the scene is cleared.
			if(UniversalPlayerPrefs.GetInt("SceneDone"+UniversalPlayerPrefs.GetInt("PrevOpenedWindow"))!=1)
			{
				UniversalPlayerPrefs.SetInt("SceneDone"+UniversalPlayerPrefs.GetInt("PrevOpenedWindow"),1);
				UniversalPlayerPrefs.Save();
			}
			
			if(_modeNum==1)
			{
				// Mode 1 takes the points as a floored percentage of _gameoverPoint. With a limit
				// of 5000, 4600 points gives 92, so 3 stars; 3900 gives 78, so 2 stars; anything
				// under 60 gives 0.
				if(Mathf.Floor(_points/(_gameoverPoint/100f))>=90 && Mathf.Floor(_points/(_gameoverPoint/100f))<100)
				{
					_starsResult=3;
				}
				else if(Mathf.Floor(_points/(_gameoverPoint/100f))>=75 && Mathf.Floor(_points/(_gameoverPoint/100f))<100)
				{
					_starsResult=2;
				}
				else if(Mathf.Floor(_points/(_gameoverPoint/100f))>=60 && Mathf.Floor(_points/(_gameoverPoint/100f))<100)
				{
					_starsResult=1;
				}
				else _starsResult=0;
			}
			else if(_modeNum==2)
			{
				// Mode 2 compares the finish time against the stored thresholds from fastest to
				// slowest, so a quicker finish earns more stars.
				if(_finishtime<=UniversalPlayerPrefs.GetInt("StTime0"))
				{
					_starsResult=3;
				}
				else if(_finishtime<=UniversalPlayerPrefs.GetInt("StTime1"))
				{
					_starsResult=2;
				}
				else if(_finishtime<=UniversalPlayerPrefs.GetInt("StTime2"))
				{
					_starsResult=1;
				}
				else _starsResult=0;
			}
			else if(_modeNum==3)
			{
				// Mode 3 reverses mode 1: a lower percentage earns more stars, checked against the
				// floored DestLim0, DestLim1 and DestLim2 in order.
				if(Mathf.Floor(_points/(_gameoverPoint/100f))<=Mathf.Floor(UniversalPlayerPrefs.GetFloat("DestLim0")))
				{
					_starsResult=3;
				}
				else if(Mathf.Floor(_points/(_gameoverPoint/100f))<=Mathf.Floor(UniversalPlayerPrefs.GetFloat("DestLim1")))
				{
					_starsResult=2;
				}
				else if(Mathf.Floor(_points/(_gameoverPoint/100f))<=Mathf.Floor(UniversalPlayerPrefs.GetFloat("DestLim2")))
				{
					_starsResult=1;
				}
				else _starsResult=0;
			}
			// A floored value below 1 means fewer than 50 points were scored.
			if(Mathf.Floor(_points/50f)<1) GameObject.Find("Statistic").SendMessage("SnayperWork",UniversalPlayerPrefs.GetInt("PlayScore"));
			GameObject.Find("Statistic").SendMessage("ResultDetaction",_starsResult);
			// This holds only for 4950 to 4999 points.
			if(Mathf.Floor(_points/50f)==99)
			{
				GameObject.Find("Statistic").SendMessage("AskToGet99Badge");
			}
			
			GameObject.Find("Kartinka").SendMessage("WaitShow");
			
			if(UniversalPlayerPrefs.GetInt("AnaliticsAreAvaleble")==1)
			{
				string eventName = "RoomResult";
				var eventData = new Dictionary<string, object>() {
						{ "victory", true }, 
						{ "stars", _starsResult+" stars"},
						{ "mode", _modeNum+" mode" }, 
						{ "dropped flies", _StatKilledfly },
						{ "pointsEarned", UniversalPlayerPrefs.GetInt("PlayScore") },
						{ "reachedLevel", UniversalPlayerPrefs.GetInt("LEVEL") },
				};
				
				UnityAnalytics.CustomEvent(eventName, eventData);
			}
		}
	}

	public void ChangeGUIState ()
	{
		_show=!_show;
	}
	
	IEnumerator WaitButton ()
	{
		int _seconds;
		// Picks the delay before ShowResults from PrevOpenedWindow; unlisted values wait 9
		// seconds.
		switch(UniversalPlayerPrefs.GetInt("PrevOpenedWindow"))
		{
			case 1:
				_seconds=12;
				break;
			case 2:
				_seconds=12;
				break;
			case 3:
				_seconds=15;
				break;
			case 9:
				_seconds=23;
				break;
			case 11:
				_seconds=15;
				break;
			case 12:
				_seconds=12;
				break;
			case 13:
				_seconds=12;
				break;
			default:
				_seconds=9;
				break;
		}
		yield return new WaitForSeconds(_seconds);
		GameObject.Find("Launcer").SendMessage("ShowResults");	
	}	
}
