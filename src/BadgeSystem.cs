/*
 * Awards twelve numbered badges, keeps play counters, and sends custom analytics events, all
 * stored through UniversalPlayerPrefs. Gameplay calls the public badge methods; they update
 * counters and start the VruchitBadge coroutine, which grants tier 1, or UpgradeBadge, which
 * raises the stored tier by one. Both coroutines share _delay, so badges earned close together
 * play their "BadgeVruchenie" animations one after another, and _buzyBadge drops repeat requests
 * for a badge that is already waiting or animating. Every analytics event is sent only when the
 * "AnaliticsAreAvaleble" key equals 1. When _menu is set, the materials of the "BadgeShelf"
 * children show each badge's tier.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.Cloud.Analytics;
using System.Collections.Generic;

public class BadgeSystem : MonoBehaviour {
	
	/// <summary>
	/// When true, Start colours the badge shelf from the stored tiers and the coroutines recolour a
	/// shelf badge as it changes.
	/// </summary>
	public bool			_menu;
	/// <summary>
	/// Shelf materials for tiers 1, 2 and 3, in that order; the "Badge"+n key holds 0 for a badge
	/// not yet earned, and 1 to 3 for its tier.
	/// </summary>
	public Material		_ActiveMat1;
	public Material		_ActiveMat2;
	public Material		_ActiveMat3;
	
	/// <summary>
	/// Seconds of badge animation still queued. Each coroutine waits for the current value and then
	/// adds its own animation length, and Update counts it down to 0.
	/// </summary>
	private float		_delay					= 0;
	/// <summary>
	/// One flag per badge; index n-1 is badge n, for badges 1 to 12. A flag is true from the start
	/// of a coroutine until its animation ends.
	/// </summary>
	public bool[]		_buzyBadge;
	
	/// <summary>
	/// Object whose collider UpperShelfHandleControl switches off and on; it may be left null.
	/// </summary>
	public GameObject	_handle	;
	
	// Use this for initialization
	void Start () {
		// If either counter is 0, both keys are written as 1 together, so each counter reads at
		// least 1 afterwards.
		if (UniversalPlayerPrefs.GetInt("DiffShoesCollected") == 0 || UniversalPlayerPrefs.GetInt("TotalRoomsOpened") == 0) {
			UniversalPlayerPrefs.SetInt("DiffShoesCollected", 1);
			UniversalPlayerPrefs.SetInt("TotalRoomsOpened", 1);
			UniversalPlayerPrefs.Save();
		}
		// Created here, so no coroutine may run before Start; badge numbers outside 1 to 12 would
		// index past the array.
		_buzyBadge = new bool[12];
		if (_menu) {
			// Badge n is drawn by the shelf child named "b"+n. The loop covers badges 1 to 12, and
			// any tier other than 1, 2 or 3 leaves the material as it is.
			Transform _badgeShelf = GameObject.Find("BadgeShelf").transform;
			for (int i=1; i<13; i++) {
				if (UniversalPlayerPrefs.GetInt("Badge"+i) != 0) {
					switch (UniversalPlayerPrefs.GetInt("Badge"+i)) {
					case 1:
						_badgeShelf.Find("b"+i).renderer.material = _ActiveMat1;
						break;
					case 2:
						_badgeShelf.Find("b"+i).renderer.material = _ActiveMat2;
						break;
					case 3:
						_badgeShelf.Find("b"+i).renderer.material = _ActiveMat3;
						break;
					default:
						break;
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Runs the countdown for the queue that VruchitBadge and UpgradeBadge build. For example, with
	/// _delay at 0.01 and a frame of 0.02 s it drops to -0.01, and the next frame sets it to 0, so
	/// the next coroutine waits from zero.
	/// </summary>
	void Update() {
		if (_delay != 0) {
			if (_delay > 0) {
				_delay -= Time.deltaTime;
			} else {
				_delay = 0;
			}
		}
	}
	
	/// <summary>
	/// True switches the handle collider off at once. False switches it back on half a second
	/// later. With no handle, nothing happens.
	/// </summary>
	IEnumerator UpperShelfHandleControl(bool _toogle) {
		if(_handle != null) {
			if (_toogle) {
				_handle.collider.enabled = false;
			} else {
				yield return new WaitForSeconds(0.5f);
				_handle.collider.enabled = true;
			}
		}
	}
	
	
	// Analitics
	
	private void AdShow (bool _internet) {
		// Every analytics method below reads this key first, so with the key at 0 they send
		// nothing; methods that also keep counters still update them.
		if (UniversalPlayerPrefs.GetInt("AnaliticsAreAvaleble") == 1) {
			string eventName = "AdShow";
			var eventData = new Dictionary<string, object>();
			eventData.Add("paid", _internet);
			UnityAnalytics.CustomEvent(eventName, eventData);
		}
	}
	
	private void GiviIsVisited () {
		if (UniversalPlayerPrefs.GetInt("AnaliticsAreAvaleble") == 1) {
			string eventName = "Visit to Givi";
			var eventData = new Dictionary<string, object>();
			eventData.Add("quantityOfStarts", UniversalPlayerPrefs.GetInt("TotalNumberOfStarts"));
			UnityAnalytics.CustomEvent(eventName, eventData);
		}
	}
	
	private void GiviLink (int _linkNum) {
		if (UniversalPlayerPrefs.GetInt("AnaliticsAreAvaleble") == 1) {
			string eventName = "GiviLink";
			var eventData = new Dictionary<string, object>();
			eventData.Add("link number", "link "+_linkNum);
			UnityAnalytics.CustomEvent(eventName, eventData);
		}
	}
	
	private void StartInMode (int _mode) {
		// The start count is saved before the gate, so it rises even with analytics off; other
		// events here read it as "quantityOfStarts".
		UniversalPlayerPrefs.SetInt("TotalNumberOfStarts", UniversalPlayerPrefs.GetInt("TotalNumberOfStarts")+1);
		UniversalPlayerPrefs.Save();
		if (UniversalPlayerPrefs.GetInt("AnaliticsAreAvaleble") == 1) {
			string eventName = "StartInMode";
			var eventData = new Dictionary<string, object>();
			eventData.Add("mode", _mode+" mode");
			eventData.Add("Selected Shoe", "shoe "+UniversalPlayerPrefs.GetInt("Shoe"));
			UnityAnalytics.CustomEvent(eventName, eventData);
		}
	}
	
	/// <summary>
	/// Queues badge 9 and sends its event at once. The link opens 3.5 seconds later, whether or not
	/// the badge animation has finished.
	/// </summary>
	private IEnumerator FacebookIsVisited (string _link) {
		StartCoroutine("VruchitBadge", 9);
		if (UniversalPlayerPrefs.GetInt("AnaliticsAreAvaleble") == 1) {
			string eventName = "Facebook Is Visited";
			var eventData = new Dictionary<string, object>();
			eventData.Add("quantityOfStarts", UniversalPlayerPrefs.GetInt("TotalNumberOfStarts"));
			UnityAnalytics.CustomEvent(eventName, eventData);
		}
		// The wait does not depend on _delay, so with other badges queued the link can open before
		// badge 9 is shown.
		yield return new WaitForSeconds(3.5f);
		Application.OpenURL(_link);
	}
	
	private void LevelUPStat () {
		// Only levels 2, 4, 7, 10, 13, 17, 18, 21, 24, 26 and 30 send an event; any other level
		// does nothing. The event name adds the level, so level 7 sends "LevelIsReached7" with the
		// total collected points.
		switch (UniversalPlayerPrefs.GetInt("LEVEL")) {
		case 2:
			if (UniversalPlayerPrefs.GetInt("AnaliticsAreAvaleble") == 1) {
				string eventName = "LevelIsReached"+UniversalPlayerPrefs.GetInt("LEVEL");
				var eventData = new Dictionary<string, object>();
				eventData.Add("Points", UniversalPlayerPrefs.GetInt("TotalPointsCollectedStat"));
				UnityAnalytics.CustomEvent(eventName, eventData);
			}
			break;
		case 4:
			if (UniversalPlayerPrefs.GetInt("AnaliticsAreAvaleble") == 1) {
				string eventName = "LevelIsReached"+UniversalPlayerPrefs.GetInt("LEVEL");
				var eventData = new Dictionary<string, object>();
				eventData.Add("Points", UniversalPlayerPrefs.GetInt("TotalPointsCollectedStat"));
				UnityAnalytics.CustomEvent(eventName, eventData);
			}
			break;
		case 7:
			if (UniversalPlayerPrefs.GetInt("AnaliticsAreAvaleble") == 1) {
				string eventName = "LevelIsReached"+UniversalPlayerPrefs.GetInt("LEVEL");
				var eventData = new Dictionary<string, object>();
				eventData.Add("Points", UniversalPlayerPrefs.GetInt("TotalPointsCollectedStat"));
				UnityAnalytics.CustomEvent(eventName, eventData);
			}
			break;
		case 10:
			if (UniversalPlayerPrefs.GetInt("AnaliticsAreAvaleble") == 1) {
				string eventName = "LevelIsReached"+UniversalPlayerPrefs.GetInt("LEVEL");
				var eventData = new Dictionary<string, object>();
				eventData.Add("Points", UniversalPlayerPrefs.GetInt("TotalPointsCollectedStat"));
				UnityAnalytics.CustomEvent(eventName, eventData);
			}
			break;
		case 13:
			if (UniversalPlayerPrefs.GetInt("AnaliticsAreAvaleble") == 1) {
				string eventName = "LevelIsReached"+UniversalPlayerPrefs.GetInt("LEVEL");
				var eventData = new Dictionary<string, object>();
				eventData.Add("Points", UniversalPlayerPrefs.GetInt("TotalPointsCollectedStat"));
				UnityAnalytics.CustomEvent(eventName, eventData);
			}
			break;
		case 17:
			if (UniversalPlayerPrefs.GetInt("AnaliticsAreAvaleble") == 1) {
				string eventName = "LevelIsReached"+UniversalPlayerPrefs.GetInt("LEVEL");
				var eventData = new Dictionary<string, object>();
				eventData.Add("Points", UniversalPlayerPrefs.GetInt("TotalPointsCollectedStat"));
				UnityAnalytics.CustomEvent(eventName, eventData);
			}
			break;
		case 18:
			if (UniversalPlayerPrefs.GetInt("AnaliticsAreAvaleble") == 1) {
				string eventName = "LevelIsReached"+UniversalPlayerPrefs.GetInt("LEVEL");
				var eventData = new Dictionary<string, object>();
				eventData.Add("Points", UniversalPlayerPrefs.GetInt("TotalPointsCollectedStat"));
				UnityAnalytics.CustomEvent(eventName, eventData);
			}
			break;
		case 21:
			if (UniversalPlayerPrefs.GetInt("AnaliticsAreAvaleble") == 1) {
				string eventName = "LevelIsReached"+UniversalPlayerPrefs.GetInt("LEVEL");
				var eventData = new Dictionary<string, object>();
				eventData.Add("Points", UniversalPlayerPrefs.GetInt("TotalPointsCollectedStat"));
				UnityAnalytics.CustomEvent(eventName, eventData);
			}
			break;
		case 24:
			if (UniversalPlayerPrefs.GetInt("AnaliticsAreAvaleble") == 1) {
				string eventName = "LevelIsReached"+UniversalPlayerPrefs.GetInt("LEVEL");
				var eventData = new Dictionary<string, object>();
				eventData.Add("Points", UniversalPlayerPrefs.GetInt("TotalPointsCollectedStat"));
				UnityAnalytics.CustomEvent(eventName, eventData);
			}
			break;
		case 26:
			if (UniversalPlayerPrefs.GetInt("AnaliticsAreAvaleble") == 1) {
				string eventName = "LevelIsReached"+UniversalPlayerPrefs.GetInt("LEVEL");
				var eventData = new Dictionary<string, object>();
				eventData.Add("Points", UniversalPlayerPrefs.GetInt("TotalPointsCollectedStat"));
				UnityAnalytics.CustomEvent(eventName, eventData);
			}
			break;
		case 30:
			if (UniversalPlayerPrefs.GetInt("AnaliticsAreAvaleble") == 1) {
				string eventName = "LevelIsReached"+UniversalPlayerPrefs.GetInt("LEVEL");
				var eventData = new Dictionary<string, object>();
				eventData.Add("Points", UniversalPlayerPrefs.GetInt("TotalPointsCollectedStat"));
				UnityAnalytics.CustomEvent(eventName, eventData);
			}
			break;
		default:
			break;
		}
	}
	
	private void DailyTask () {
		// The count is raised and saved before the tier check, so the fifth call crosses the first
		// threshold in that same call.
		UniversalPlayerPrefs.SetInt("DailyTaskCount", UniversalPlayerPrefs.GetInt("DailyTaskCount")+1);
		UniversalPlayerPrefs.Save();
		if (UniversalPlayerPrefs.GetInt("AnaliticsAreAvaleble") == 1) {
			string eventName = "DailyTask";
			var eventData = new Dictionary<string, object>();
			eventData.Add("quantityOfStarts", UniversalPlayerPrefs.GetInt("TotalNumberOfStarts"));
			UnityAnalytics.CustomEvent(eventName, eventData);
		}
		// The next step is chosen from the stored tier of badge 11: grant at 5 tasks, tier 2 at
		// 10, tier 3 at 20. Tier 3 or above falls to default, so nothing more is awarded.
		switch (UniversalPlayerPrefs.GetInt("Badge11")) {
		case 0:
			if (UniversalPlayerPrefs.GetInt("DailyTaskCount") >= 5) {
				StartCoroutine("VruchitBadge", 11);
			}
			break;
		case 1:
			if (UniversalPlayerPrefs.GetInt("DailyTaskCount") >= 10) {
				StartCoroutine("UpgradeBadge", 11);
			}
			break;
		case 2:
			if (UniversalPlayerPrefs.GetInt("DailyTaskCount") >= 20) {
				StartCoroutine("UpgradeBadge", 11);
			}
			break;
		default:
			break;
		}
	}
	
	private void SceneChosen (int _sceneNumber) {
		if (UniversalPlayerPrefs.GetInt("AnaliticsAreAvaleble") == 1) {
			string eventName = "SceneChosen";
			var eventData = new Dictionary<string, object>();
			eventData.Add("SceneNumber", "scene "+_sceneNumber);
			UnityAnalytics.CustomEvent(eventName, eventData);
		}
	}
	
	/// <summary>
	/// Each handled message number has its own level cutoff, and "in Time" is true when LEVEL is at
	/// or below it. Message 3 at level 4 sends true and at level 5 sends false. Numbers 1, 2 and
	/// anything above 8 send nothing.
	/// </summary>
	private void AlkanyaIsListened (int _messageNum) {
		switch (_messageNum) {
		case 0:
			if (UniversalPlayerPrefs.GetInt("LEVEL") > 5) {
				if (UniversalPlayerPrefs.GetInt("AnaliticsAreAvaleble") == 1) {
					string eventName = "AlkanyaIsListened LikeUs?";
					var eventData = new Dictionary<string, object>();
					eventData.Add("in Time", false);
					UnityAnalytics.CustomEvent(eventName, eventData);
				}
			} else {
				if (UniversalPlayerPrefs.GetInt("AnaliticsAreAvaleble") == 1) {
					string eventName = "AlkanyaIsListened LikeUs?";
					var eventData = new Dictionary<string, object>();
					eventData.Add("in Time", true);
					UnityAnalytics.CustomEvent(eventName, eventData);
				}
			}
			break;
		case 3:
			if (UniversalPlayerPrefs.GetInt("LEVEL") > 4) {
				if (UniversalPlayerPrefs.GetInt("AnaliticsAreAvaleble") == 1) {
					string eventName = "AlkanyaIsListened Badges";
					var eventData = new Dictionary<string, object>();
					eventData.Add("in Time", false);
					UnityAnalytics.CustomEvent(eventName, eventData);
				}
			} else {
				if (UniversalPlayerPrefs.GetInt("AnaliticsAreAvaleble") == 1) {
					string eventName = "AlkanyaIsListened Badges";
					var eventData = new Dictionary<string, object>();
					eventData.Add("in Time", true);
					UnityAnalytics.CustomEvent(eventName, eventData);
				}
			}
			break;
		case 4:
			if (UniversalPlayerPrefs.GetInt("LEVEL") > 3) {
				if (UniversalPlayerPrefs.GetInt("AnaliticsAreAvaleble") == 1) {
					string eventName = "AlkanyaIsListened Change Mode";
					var eventData = new Dictionary<string, object>();
					eventData.Add("in Time", false);
					UnityAnalytics.CustomEvent(eventName, eventData);
				}
			} else {
				if (UniversalPlayerPrefs.GetInt("AnaliticsAreAvaleble") == 1) {
					string eventName = "AlkanyaIsListened Change Mode";
					var eventData = new Dictionary<string, object>();
					eventData.Add("in Time", true);
					UnityAnalytics.CustomEvent(eventName, eventData);
				}
			}
			break;
		case 5:
			if (UniversalPlayerPrefs.GetInt("LEVEL") > 18) {
				if (UniversalPlayerPrefs.GetInt("AnaliticsAreAvaleble") == 1) {
					string eventName = "AlkanyaIsListened Set Flies";
					var eventData = new Dictionary<string, object>();
					eventData.Add("in Time", false);
					UnityAnalytics.CustomEvent(eventName, eventData);
				}
			} else {
				if (UniversalPlayerPrefs.GetInt("AnaliticsAreAvaleble") == 1) {
					string eventName = "AlkanyaIsListened Set Flies";
					var eventData = new Dictionary<string, object>();
					eventData.Add("in Time", true);
					UnityAnalytics.CustomEvent(eventName, eventData);
				}
			}
			break;
		case 6:
			if (UniversalPlayerPrefs.GetInt("LEVEL") > 2) {
				if (UniversalPlayerPrefs.GetInt("AnaliticsAreAvaleble") == 1) {
					string eventName = "AlkanyaIsListened Ad Off";
					var eventData = new Dictionary<string, object>();
					eventData.Add("in Time", false);
					UnityAnalytics.CustomEvent(eventName, eventData);
				}
			} else {
				if (UniversalPlayerPrefs.GetInt("AnaliticsAreAvaleble") == 1) {
					string eventName = "AlkanyaIsListened Ad Off";
					var eventData = new Dictionary<string, object>();
					eventData.Add("in Time", true);
					UnityAnalytics.CustomEvent(eventName, eventData);
				}
			}
			break;
		case 7:
			if (UniversalPlayerPrefs.GetInt("LEVEL") > 1) {
				if (UniversalPlayerPrefs.GetInt("AnaliticsAreAvaleble") == 1) {
					string eventName = "AlkanyaIsListened Daily Prise";
					var eventData = new Dictionary<string, object>();
					eventData.Add("in Time", false);
					UnityAnalytics.CustomEvent(eventName, eventData);
				}
			} else {
				if (UniversalPlayerPrefs.GetInt("AnaliticsAreAvaleble") == 1) {
					string eventName = "AlkanyaIsListened Daily Prise";
					var eventData = new Dictionary<string, object>();
					eventData.Add("in Time", true);
					UnityAnalytics.CustomEvent(eventName, eventData);
				}
			}
			break;
		case 8:
			if (UniversalPlayerPrefs.GetInt("LEVEL") > 2) {
				if (UniversalPlayerPrefs.GetInt("AnaliticsAreAvaleble") == 1) {
					string eventName = "AlkanyaIsListened Another Rooms";
					var eventData = new Dictionary<string, object>();
					eventData.Add("in Time", false);
					UnityAnalytics.CustomEvent(eventName, eventData);
				}
			} else {
				if (UniversalPlayerPrefs.GetInt("AnaliticsAreAvaleble") == 1) {
					string eventName = "AlkanyaIsListened Another Rooms";
					var eventData = new Dictionary<string, object>();
					eventData.Add("in Time", true);
					UnityAnalytics.CustomEvent(eventName, eventData);
				}
			}
			break;
		default:
			break;
		}
	}
	
	private void NravitsyaGorod (bool _nr) {
		if (UniversalPlayerPrefs.GetInt("AnaliticsAreAvaleble") == 1) {
			string eventName = "NravitsyaGorod";
			var eventData = new Dictionary<string, object>();
			eventData.Add("Mnenie", _nr);
			UnityAnalytics.CustomEvent(eventName, eventData);
		}
	}
	
	private void InnApp (int _num) {
		// The value 5 is reported as "visited" instead of "type 5"; every other value is sent as
		// "type " followed by the number.
		if (_num != 5) {
			if (UniversalPlayerPrefs.GetInt("AnaliticsAreAvaleble") == 1) {
				string eventName = "InnApp";
				var eventData = new Dictionary<string, object>();
				eventData.Add("Type", "type "+_num);
				UnityAnalytics.CustomEvent(eventName, eventData);
			}
		} else {
			if (UniversalPlayerPrefs.GetInt("AnaliticsAreAvaleble") == 1) {
				string eventName = "InnApp";
				var eventData = new Dictionary<string, object>();
				eventData.Add("Type", "visited");
				UnityAnalytics.CustomEvent(eventName, eventData);
			}
		}
	}
	
	/// <summary>
	/// Badge 12 is granted only when the local hour is 0 through 4 and its stored tier is not 1.
	/// </summary>
	private void WhatTimeIsIt () {
		if (UniversalPlayerPrefs.GetInt("Badge12") != 1) {
			if (System.DateTime.Now.Hour >= 0 && System.DateTime.Now.Hour < 5)
				StartCoroutine("VruchitBadge", 12);
		}
	}
	
	//		BADGES			//
	public void Welcome() {
		StartCoroutine("VruchitBadge", 1);
	}
	
	/// <summary>
	/// Skipped once badge 10 is stored at tier 1.
	/// </summary>
	public void AskToGet99Badge () {
		if (UniversalPlayerPrefs.GetInt("Badge10") != 1) {
			StartCoroutine("VruchitBadge", 10);
		}
	}
	
	public void OtkrilGorod() {
		StartCoroutine("VruchitBadge", 3);
	}
	
	/// <summary>
	/// PokupkaTapok stores past purchases as decimal digits, and its digit count selects the
	/// branch. Stored 0 gives "1Shoes" and DiffShoesCollected 2; buying shoe 3 then stores 3.
	/// Buying shoe 5 next gives "2Shoes", DiffShoesCollected 3, and stores 35.
	/// </summary>
	public void TapokBought (int _num) {
		if (UniversalPlayerPrefs.GetInt("PokupkaTapok") == 0) {
			if (UniversalPlayerPrefs.GetInt("AnaliticsAreAvaleble") == 1) {
				string eventName = "1Shoes";
				var eventData = new Dictionary<string, object>();
				eventData.Add("id", "shoe "+_num);
				eventData.Add("quantityOfStarts", UniversalPlayerPrefs.GetInt("TotalNumberOfStarts"));
				UnityAnalytics.CustomEvent(eventName, eventData);
			}
			UniversalPlayerPrefs.SetInt("DiffShoesCollected", 2);
			UniversalPlayerPrefs.Save();
		} else if (UniversalPlayerPrefs.GetInt("PokupkaTapok") < 10) {
			if (UniversalPlayerPrefs.GetInt("AnaliticsAreAvaleble") == 1) {
				string eventName = "2Shoes";
				var eventData = new Dictionary<string, object>();
				eventData.Add("id", "shoe "+_num);
				eventData.Add("quantityOfStarts", UniversalPlayerPrefs.GetInt("TotalNumberOfStarts"));
				UnityAnalytics.CustomEvent(eventName, eventData);
			}
			UniversalPlayerPrefs.SetInt("DiffShoesCollected", 3);
			UniversalPlayerPrefs.Save();
		} else if (UniversalPlayerPrefs.GetInt("PokupkaTapok") < 100) {
			if (UniversalPlayerPrefs.GetInt("AnaliticsAreAvaleble") == 1) {
				string eventName = "3Shoes";
				var eventData = new Dictionary<string, object>();
				eventData.Add("id", "shoe "+_num);
				eventData.Add("quantityOfStarts", UniversalPlayerPrefs.GetInt("TotalNumberOfStarts"));
				UnityAnalytics.CustomEvent(eventName, eventData);
			}
			UniversalPlayerPrefs.SetInt("DiffShoesCollected", 4);
			UniversalPlayerPrefs.Save();
		} else if (UniversalPlayerPrefs.GetInt("PokupkaTapok") < 1000) {
			if (UniversalPlayerPrefs.GetInt("AnaliticsAreAvaleble") == 1) {
				string eventName = "4Shoes";
				var eventData = new Dictionary<string, object>();
				eventData.Add("id", "shoe "+_num);
				eventData.Add("quantityOfStarts", UniversalPlayerPrefs.GetInt("TotalNumberOfStarts"));
				UnityAnalytics.CustomEvent(eventName, eventData);
			}
			UniversalPlayerPrefs.SetInt("DiffShoesCollected", 5);
			UniversalPlayerPrefs.Save();
		} else if (UniversalPlayerPrefs.GetInt("PokupkaTapok") < 10000) {
			if (UniversalPlayerPrefs.GetInt("AnaliticsAreAvaleble") == 1) {
				string eventName = "5Shoes";
				var eventData = new Dictionary<string, object>();
				eventData.Add("id", "shoe "+_num);
				eventData.Add("quantityOfStarts", UniversalPlayerPrefs.GetInt("TotalNumberOfStarts"));
				UnityAnalytics.CustomEvent(eventName, eventData);
			}
			UniversalPlayerPrefs.SetInt("DiffShoesCollected", 6);
			UniversalPlayerPrefs.Save();
		} else if (UniversalPlayerPrefs.GetInt("PokupkaTapok") < 100000) {
			if (UniversalPlayerPrefs.GetInt("AnaliticsAreAvaleble") == 1) {
				string eventName = "6Shoes";
				var eventData = new Dictionary<string, object>();
				eventData.Add("id", "shoe "+_num);
				eventData.Add("quantityOfStarts", UniversalPlayerPrefs.GetInt("TotalNumberOfStarts"));
				UnityAnalytics.CustomEvent(eventName, eventData);
			}
			UniversalPlayerPrefs.SetInt("DiffShoesCollected", 7);
			UniversalPlayerPrefs.Save();
		} else if (UniversalPlayerPrefs.GetInt("PokupkaTapok") < 1000000) {
			if (UniversalPlayerPrefs.GetInt("AnaliticsAreAvaleble") == 1) {
				string eventName = "7Shoes";
				var eventData = new Dictionary<string, object>();
				eventData.Add("id", "shoe "+_num);
				eventData.Add("quantityOfStarts", UniversalPlayerPrefs.GetInt("TotalNumberOfStarts"));
				UnityAnalytics.CustomEvent(eventName, eventData);
			}
			// The seventh purchase, with six digits stored, also grants badge 2.
			StartCoroutine("VruchitBadge", 2);
			UniversalPlayerPrefs.SetInt("DiffShoesCollected", 8);
			UniversalPlayerPrefs.Save();
		}
		// Appended after the branches, so the branch reflects purchases made before this one. At
		// 1000000 or more no branch runs, but the value is still multiplied by 10 and added to.
		UniversalPlayerPrefs.SetInt("PokupkaTapok", UniversalPlayerPrefs.GetInt("PokupkaTapok")*10+_num);
		UniversalPlayerPrefs.Save();
	}
	
	/// <summary>
	/// The per-kind key adds the id, so id 3 raises "TotalFliesOfKindStat3". Both counters are
	/// saved before the badge check reads the total.
	/// </summary>
	public void FlyKilled (int flyID) {
		UniversalPlayerPrefs.SetInt("TotalFliesOfKindStat"+flyID, UniversalPlayerPrefs.GetInt("TotalFliesOfKindStat"+flyID)+1);
		UniversalPlayerPrefs.SetInt("TotalFliesKilledStat", UniversalPlayerPrefs.GetInt("TotalFliesKilledStat")+1);
		UniversalPlayerPrefs.Save();
		// Badge 8 is granted at 100 kills, raised to tier 2 at 500, and raised to tier 3 at 1000;
		// the stored tier decides which threshold applies.
		switch (UniversalPlayerPrefs.GetInt("Badge8")) {
		case 0:
			if (UniversalPlayerPrefs.GetInt("TotalFliesKilledStat") >= 100 ) {
				StartCoroutine("VruchitBadge", 8);
			}
			break;
		case 1:
			if (UniversalPlayerPrefs.GetInt("TotalFliesKilledStat") >= 500 ) {
				StartCoroutine("UpgradeBadge", 8);
			}
			break;
		case 2:
			if (UniversalPlayerPrefs.GetInt("TotalFliesKilledStat") >= 1000 ) {
				StartCoroutine("UpgradeBadge", 8);
			}
			break;
		default:
			break;
		}
	}
	
	public void AlkanyuSbili () {
		StartCoroutine("VruchitBadge", 4);
	}
	
	public void MokriyAlkanya () {
		StartCoroutine("VruchitBadge", 5);
	}
	
	public void SnayperWork (int _points) {
		// Steps started in this call, so that checks made before any coroutine writes the tier
		// still count them.
		int _queuedSteps;
		if (UniversalPlayerPrefs.GetInt("AnaliticsAreAvaleble") == 1) {
			string eventName = "SnayperWork";
			var eventData = new Dictionary<string, object>();
			eventData.Add("reachedLevel", UniversalPlayerPrefs.GetInt("LEVEL"));
			eventData.Add("Points", _points);
			UnityAnalytics.CustomEvent(eventName, eventData);
		}
		_queuedSteps = 0;
		// SnayperMax keeps the best score so far and is only written when this score is higher.
		if (_points > UniversalPlayerPrefs.GetInt("SnayperMax")) {
			UniversalPlayerPrefs.SetInt("SnayperMax", _points);
		}
		// The thresholds are 15, 50 and 100 points for tiers 1, 2 and 3. _queuedSteps counts the steps
		// already queued in this call, because the stored tier is updated only after the coroutine
		// waits. A first score of 120 starts one grant and two upgrades.
		if (_points > 15) {
			if (UniversalPlayerPrefs.GetInt("Badge6") < 1) {
				_queuedSteps = 1;
				StartCoroutine("VruchitBadge", 6);
			}
			if (_points > 50) {
				if (UniversalPlayerPrefs.GetInt("Badge6")+_queuedSteps < 2) {
					_queuedSteps += 1;
					StartCoroutine("UpgradeBadge", 6);
				}
				if (_points > 100) {				
					if (UniversalPlayerPrefs.GetInt("Badge6")+_queuedSteps < 3) {
						StartCoroutine("UpgradeBadge", 6);
					}
				}
			}
		}
		UniversalPlayerPrefs.Save();
	}
	
	/// <summary>
	/// True grants badge 7 at tier 1; false raises its stored tier by one.
	/// </summary>
	public void Master (bool _grant) {
		if (_grant) {
			StartCoroutine("VruchitBadge", 7);
		} else {
			StartCoroutine("UpgradeBadge", 7);
		}
	}
	
	public void ResultDetaction (int _starsResult) {
		// Counts results per game mode under a key formed from the mode and the star count. With
		// GameMode 2 and 1 star the key is "2Mode1Star". Star counts outside 0 to 3 are not
		// counted.
		switch (_starsResult) {
		case 0:
			UniversalPlayerPrefs.SetInt(UniversalPlayerPrefs.GetInt("GameMode")+"Mode0Star", UniversalPlayerPrefs.GetInt(UniversalPlayerPrefs.GetInt("GameMode")+"Mode0Star")+1);
			UniversalPlayerPrefs.Save();
			break;
		case 1:
			UniversalPlayerPrefs.SetInt(UniversalPlayerPrefs.GetInt("GameMode")+"Mode1Star", UniversalPlayerPrefs.GetInt(UniversalPlayerPrefs.GetInt("GameMode")+"Mode1Star")+1);
			UniversalPlayerPrefs.Save();
			break;
		case 2:
			UniversalPlayerPrefs.SetInt(UniversalPlayerPrefs.GetInt("GameMode")+"Mode2Star", UniversalPlayerPrefs.GetInt(UniversalPlayerPrefs.GetInt("GameMode")+"Mode2Star")+1);
			UniversalPlayerPrefs.Save();
			break;
		case 3:
			UniversalPlayerPrefs.SetInt(UniversalPlayerPrefs.GetInt("GameMode")+"Mode3Star", UniversalPlayerPrefs.GetInt(UniversalPlayerPrefs.GetInt("GameMode")+"Mode3Star")+1);
			UniversalPlayerPrefs.Save();
			break;
		default:
			break;
		}
	}
	
	
	
	//			animation of badges
	
	
	IEnumerator VruchitBadge (int _badgeNumber) {
		// A second request for a badge that is busy ends without any effect. Badge 6 skips this
		// check, so SnayperWork can queue a grant and its upgrades in one call.
		if (!_buzyBadge[_badgeNumber-1] || _badgeNumber == 6) {
			_buzyBadge[_badgeNumber-1] = true;
			
			// The start time is taken before adding this badge's length. With a 2 s animation, two
			// grants in the same frame wait 0 s and 2 s, and _delay reaches 4.
			var _localdelay = _delay;
			_delay += transform.Find("b"+_badgeNumber).animation["BadgeVruchenie"].length;
			// The tier is written only after this wait, so checks of the stored tier made
			// meanwhile still see the old value.
			yield return new WaitForSeconds(_localdelay);
			
			// The grant always sets tier 1, whatever was stored.
			UniversalPlayerPrefs.SetInt("Badge"+_badgeNumber, 1);
			UniversalPlayerPrefs.Save();
			// Called after the save, with the badge number and its stored tier, which is 1 here.
			Vilka.ReportAchievement(_badgeNumber, UniversalPlayerPrefs.GetInt("Badge"+_badgeNumber));
			if (UniversalPlayerPrefs.GetInt("AnaliticsAreAvaleble") == 1) {
				string eventName = "Badge"+_badgeNumber;
				var eventData = new Dictionary<string, object>();
				eventData.Add("quantityOfStarts", UniversalPlayerPrefs.GetInt("TotalNumberOfStarts"));
				eventData.Add("level", UniversalPlayerPrefs.GetInt("LEVEL"));
				UnityAnalytics.CustomEvent(eventName, eventData);
			}
			// The animation is looked up on this object's own child "b"+n, separate from the shelf
			// child that is recoloured below.
			transform.Find("b"+_badgeNumber).animation.CrossFade("BadgeVruchenie");
			if (_menu) {
				GameObject.Find("BadgeShelf").transform.Find("b"+_badgeNumber).renderer.material = _ActiveMat1;
			}			
			yield return new WaitForSeconds(transform.Find("b"+_badgeNumber).animation["BadgeVruchenie"].length);
			
			
			// Cleared after the animation ends, so a request made during the wait or the animation
			// is dropped.
			_buzyBadge[_badgeNumber-1] = false;
		}
	}

	
	/// <summary>
	/// Works like VruchitBadge, queueing on _delay and checking _buzyBadge, but adds one to the
	/// stored tier instead of setting it to 1. Tier 3 is not a cap here; the callers check the tier
	/// before they start it.
	/// </summary>
	IEnumerator UpgradeBadge (int _badgeNumber) {
		if (!_buzyBadge[_badgeNumber-1] || _badgeNumber == 6) {	
			_buzyBadge[_badgeNumber-1] = true;

			var _localdelay = _delay;		
			_delay += transform.Find("b"+_badgeNumber).animation["BadgeVruchenie"].length;
			yield return new WaitForSeconds(_localdelay);
			
			// The animation starts before the tier is written here, while VruchitBadge writes the
			// tier before its animation starts.
			transform.Find("b"+_badgeNumber).animation.CrossFade("BadgeVruchenie");
			UniversalPlayerPrefs.SetInt("Badge"+_badgeNumber, UniversalPlayerPrefs.GetInt("Badge"+_badgeNumber)+1);
			UniversalPlayerPrefs.Save();
			Vilka.ReportAchievement(_badgeNumber, UniversalPlayerPrefs.GetInt("Badge"+_badgeNumber));
			if (UniversalPlayerPrefs.GetInt("AnaliticsAreAvaleble") == 1) {
				// The badge number times ten is added first and the tier after it, so badge 8
				// raised to tier 2 sends "Badge802".
				string eventName = "Badge"+_badgeNumber*10+UniversalPlayerPrefs.GetInt("Badge"+_badgeNumber);
				var eventData = new Dictionary<string, object>();
				eventData.Add("quantityOfStarts", UniversalPlayerPrefs.GetInt("TotalNumberOfStarts"));
				eventData.Add("level", UniversalPlayerPrefs.GetInt("LEVEL"));
				UnityAnalytics.CustomEvent(eventName, eventData);
			}
			if (_menu) {
				// Only tiers 2 and 3 change the shelf material; any higher tier leaves it as it
				// is.
				switch (UniversalPlayerPrefs.GetInt("Badge"+_badgeNumber)) {
				case 2:
					GameObject.Find("BadgeShelf").transform.Find("b"+_badgeNumber).renderer.material = _ActiveMat2;
					break;
				case 3:
					GameObject.Find("BadgeShelf").transform.Find("b"+_badgeNumber).renderer.material = _ActiveMat3;
					break;
				default:
					break;
				}					
			}			
			yield return new WaitForSeconds(transform.Find("b"+_badgeNumber).animation["BadgeVruchenie"].length);
			
			// Cleared only after the animation, as in VruchitBadge; for badge 6 this also clears
			// the flag for the other steps still queued.
			_buzyBadge[_badgeNumber-1] = false;
		}
	}
}
