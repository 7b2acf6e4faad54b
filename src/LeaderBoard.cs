/*
 * Keeps a local six-row leaderboard for each leaderboardName, with the player's score placed among
 * stored opponents. Start seeds five default opponents the first time.
 * OfflineOpponentsGrowsEmulation then asks the logo object to grow them once for each hour away.
 * LoadLeaderboard reads the stored slots, inserts the player, sorts the rows and passes them to
 * UpdateLeaderboard for display. Opponents are kept in UniversalPlayerPrefs under leaderboardName
 * plus _name_, _points_ or _number_ and a slot index, while the player's row is rebuilt from a
 * score key on each load.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Xml;
using System.IO;

/// <summary>
/// One leaderboard row; the player's row is marked by a name made of leaderboardName followed by
/// ZUZUZUPLAYERLB.
/// </summary>
public class UserRecord : IEquatable<UserRecord>, IComparable<UserRecord>
{
	public int number { get; set; }
	public string name { get; set; }
	public int points { get; set; }
	
	public override string ToString()
	{
		return "name: " + name + "   number: " + number + "   points: " + points;
	}
	
	/// <summary>
	/// Equality looks only at points, not at name or number.
	/// </summary>
	public bool Equals(UserRecord _ur)
	{
		if (_ur == null)
		    return false;
		return this.points.Equals(_ur.points);
	}

	/// <summary>
	/// Sorts by points, highest first, and a null argument goes after this record. For example, an
	/// opponent with 60 against the player with 30 gives 60.CompareTo(30) * -1 = -1, so the
	/// opponent comes first. On equal points the player's row comes first: it returns -1 against
	/// any other record and 0 only against itself, because == compares references here.
	/// </summary>
	public int CompareTo(UserRecord compareUserRecord)
	{
		if (compareUserRecord == null)
			return -1;
			
		if (points == compareUserRecord.points) {
			if (name == "leaderboardMainZUZUZUPLAYERLB" || name == "leaderboardInfiniteZUZUZUPLAYERLB")
			return compareUserRecord == this ? 0 : -1;
			if (compareUserRecord.name == "leaderboardMainZUZUZUPLAYERLB" || compareUserRecord.name == "leaderboardInfiniteZUZUZUPLAYERLB")
			return 1;
		}
		return this.points.CompareTo(compareUserRecord.points) * -1; 
	}
}

public class Leaderboard : MonoBehaviour 
{	
	public List<UserRecord> players;
	public int playerRank;
	public int playerPlaceInArray;
	public UserRecord firstPlayer;
	public string playerID;
	public string leaderboardName;
	public string leaderboardID;
	
	/// <summary>
	/// UpdateLeaderboard writes to indexes 0 to 5, so all six entries must be assigned.
	/// </summary>
	public LBScore[] LeaderboardScores = new LBScore[6];
	private int userNumber;
	private int userPoints;
	public MeshRenderer _locker;
	
	/// <summary>
	/// The order matters: defaults are seeded before any growth is requested, and both happen
	/// before LoadLeaderboard reads the slots.
	/// </summary>
	private void Start ()
	{
		// The Infinite board stays locked below LEVEL 17: its rows are hidden and the locked text
		// is told to appear, once for each row.
		if (leaderboardName == "leaderboardInfinite") {
			if (UniversalPlayerPrefs.GetInt("LEVEL") >= 17) {
				_locker.enabled = false;
			} else {
				foreach (LBScore actUser in LeaderboardScores) {
					actUser.Visibility(false);
					GameObject.Find("InfiniteLBLockedText").SendMessage("Appearence");
				}
			}
		}
		
		players = new List<UserRecord>();
		
		
				
		// This runs once per board, because the flag is set after saving. The list holds only the
		// five defaults, with no player row, so they go straight into slots 0 to 4.
		if (UniversalPlayerPrefs.GetInt("LeaderBoardDefaultDownload"+leaderboardName) != 1)
		{
			SetDefaultValues();
			SaveLeaderboard();
			UniversalPlayerPrefs.SetInt("LeaderBoardDefaultDownload"+leaderboardName, 1);
			UniversalPlayerPrefs.Save();
		}
		
		OfflineOpponentsGrowsEmulation();
		
		LoadLeaderboard();
	}
	public void LockerDisAppear()
	{
		foreach (LBScore actUser in LeaderboardScores) {
		actUser.Visibility(true);
		GameObject.Find("InfiniteLBLockedText").SendMessage("DisAppearence");
		}
	}
	/// <summary>
	/// Each timestamp is stored as six int keys. A FirstUpdateYear of 0 means nothing is stored
	/// yet, so both the first and the last time start at now.
	/// </summary>
	public void OfflineOpponentsGrowsEmulation (){	
	if (UniversalPlayerPrefs.GetInt("FirstUpdateYear"+leaderboardName) == 0) {
			UniversalPlayerPrefs.SetInt ("FirstUpdateYear" + leaderboardName, DateTime.Now.Year);
			UniversalPlayerPrefs.SetInt ("FirstUpdateMonth" + leaderboardName, DateTime.Now.Month);
			UniversalPlayerPrefs.SetInt ("FirstUpdateDay" + leaderboardName, DateTime.Now.Day);
			UniversalPlayerPrefs.SetInt ("FirstUpdateHour" + leaderboardName, DateTime.Now.Hour);
			UniversalPlayerPrefs.SetInt ("FirstUpdateMinute" + leaderboardName, DateTime.Now.Minute);
			UniversalPlayerPrefs.SetInt ("FirstUpdateSecond" + leaderboardName, DateTime.Now.Second);
			
			UniversalPlayerPrefs.SetInt ("LastUpdateYear" + leaderboardName, DateTime.Now.Year);
			UniversalPlayerPrefs.SetInt ("LastUpdateMonth" + leaderboardName, DateTime.Now.Month);
			UniversalPlayerPrefs.SetInt ("LastUpdateDay" + leaderboardName, DateTime.Now.Day);
			UniversalPlayerPrefs.SetInt ("LastUpdateHour" + leaderboardName, DateTime.Now.Hour);
			UniversalPlayerPrefs.SetInt ("LastUpdateMinute" + leaderboardName, DateTime.Now.Minute);
			UniversalPlayerPrefs.SetInt ("LastUpdateSecond" + leaderboardName, DateTime.Now.Second);
			
			UniversalPlayerPrefs.Save ();
		}
		DateTime LastUpdateDate = new DateTime(UniversalPlayerPrefs.GetInt("LastUpdateYear"+leaderboardName),
			UniversalPlayerPrefs.GetInt("LastUpdateMonth"+leaderboardName),
			UniversalPlayerPrefs.GetInt("LastUpdateDay"+leaderboardName),
			UniversalPlayerPrefs.GetInt("LastUpdateHour"+leaderboardName),
			UniversalPlayerPrefs.GetInt("LastUpdateMinute"+leaderboardName),
			UniversalPlayerPrefs.GetInt("LastUpdateSecond"+leaderboardName));
		
		DateTime FirstUpdateDate = new DateTime(UniversalPlayerPrefs.GetInt("FirstUpdateYear"+leaderboardName),
			UniversalPlayerPrefs.GetInt("FirstUpdateMonth"+leaderboardName),
			UniversalPlayerPrefs.GetInt("FirstUpdateDay"+leaderboardName),
			UniversalPlayerPrefs.GetInt("FirstUpdateHour"+leaderboardName),
			UniversalPlayerPrefs.GetInt("FirstUpdateMinute"+leaderboardName),
			UniversalPlayerPrefs.GetInt("FirstUpdateSecond"+leaderboardName));
		TimeSpan TimeInBoring = DateTime.Now - LastUpdateDate;
		TimeSpan TimeSinceFirstMove = DateTime.Now - FirstUpdateDate;
		// Convert.ToInt32 rounds to the nearest whole hour, so 2.6 hours sends three
		// IncreasingProcess messages and 0.4 hours sends none.
		int IncreaseNumber = Convert.ToInt32(TimeInBoring.TotalHours);
		int ProcessSpeed = Convert.ToInt32(TimeSinceFirstMove.TotalDays);
		if (leaderboardName != "leaderboardInfinite")
			GameObject.Find("logo").SendMessage("SetCoefficientOfBoredom", ProcessSpeed);
		// The last update time moves only when at least one step counts, so gaps shorter than half
		// an hour keep adding up until a later start.
		if (IncreaseNumber > 0) 
		{
			// A locked Infinite board gets no growth, but its last update time is still reset, so
			// time spent locked is not made up later.
			if (leaderboardName != "leaderboardInfinite" || UniversalPlayerPrefs.GetInt("LEVEL") >= 17) {
				for (int i = IncreaseNumber; i > 0; i--)
					GameObject.Find("logo").SendMessage ("IncreasingProcess", leaderboardName);
			}
			UniversalPlayerPrefs.SetInt ("LastUpdateYear" + leaderboardName, DateTime.Now.Year);
			UniversalPlayerPrefs.SetInt ("LastUpdateMonth" + leaderboardName, DateTime.Now.Month);
			UniversalPlayerPrefs.SetInt ("LastUpdateDay" + leaderboardName, DateTime.Now.Day);
			UniversalPlayerPrefs.SetInt ("LastUpdateHour" + leaderboardName, DateTime.Now.Hour);
			UniversalPlayerPrefs.SetInt ("LastUpdateMinute" + leaderboardName, DateTime.Now.Minute);
			UniversalPlayerPrefs.SetInt ("LastUpdateSecond" + leaderboardName, DateTime.Now.Second);
		
			UniversalPlayerPrefs.Save();
		}
	}
	
	/// <summary>
	/// Writes opponents to keys 0 upward, skipping the player's own record. Once it is met, offset
	/// shifts reads up one slot so later opponents close the gap.
	/// </summary>
	public void SaveLeaderboard ()
	{
		// For example, players A, P, B, C with the player P at index 1 write A to slot 0, B to
		// slot 1 and C to slot 2. At j = 3, j + offset is 4 and nothing is written, so n rows
		// leave n-1 opponents in slots.
		int offset = 0;
		// Slots 0 to 13 are deleted first, so a shorter list leaves no stale entries.
		clearPlayersPlayersPrefs();
		for (int j = 0; j < players.Count; j++)
		{
			if (players[j].name == leaderboardName+"ZUZUZUPLAYERLB")
				offset = 1;
			if (j+offset < players.Count && players[j+offset]!=null)
			{
			UniversalPlayerPrefs.SetString(leaderboardName+"_name_"+j, players[j+offset].name);
			UniversalPlayerPrefs.SetInt(leaderboardName+"_points_"+j, players[j+offset].points);
			UniversalPlayerPrefs.SetInt(leaderboardName+"_number_"+j, players[j+offset].number);
			}
		}
	}
	/// <summary>
	/// The first slot whose points do not exceed the player's score becomes the player's row; ties
	/// go to the player because the test is strictly greater. For example, stored 100, 60, 30, 15,
	/// 10 with a score of 40 gives 100, 60, the player, and then slots 2 to 4.
	/// </summary>
	public void LoadLeaderboard ()
	{
		players.Clear();
		if (leaderboardName == "leaderboardInfinite") {
			userPoints = UniversalPlayerPrefs.GetInt("UnlimRecord");
		} else {
		userPoints = UniversalPlayerPrefs.GetInt("TotalFliesKilledStat");}
		int offset = 0;
		bool isInPlayer = false;
		UserRecord UserRecordInList = new UserRecord();
		int j = 0;
		for (int z = 0; z < 6; z ++) {
			j++;
			// This runs only when rows 0 to 4 were all opponents, so the player takes row 5 with
			// number 5 and the loop ends.
			if (!isInPlayer && z == 5) {
					UserRecordInList = new UserRecord();
					UserRecordInList.number = z - offset;
					UserRecordInList.name = leaderboardName+"ZUZUZUPLAYERLB";
					UserRecordInList.points = userPoints;
				isInPlayer = true;
				playerPlaceInArray = z - offset;
					players.Add (UserRecordInList);
				break;	
			}
			UserRecordInList = new UserRecord();
			// After the player has been placed, offset is 1, so row z reads stored slot z-1 and that
			// opponent's number goes up by one.
			if (UniversalPlayerPrefs.GetInt(leaderboardName+"_points_"+(z-offset)) > userPoints || isInPlayer)
			{
				UserRecordInList.number = UniversalPlayerPrefs.GetInt(leaderboardName+"_number_"+(z-offset)) + offset;
				UserRecordInList.name = UniversalPlayerPrefs.GetString(leaderboardName+"_name_"+(z-offset));
				UserRecordInList.points = UniversalPlayerPrefs.GetInt(leaderboardName+"_points_"+(z-offset));
			}
			else
			{
				UserRecordInList.number = UniversalPlayerPrefs.GetInt(leaderboardName+"_number_"+z);
				UserRecordInList.name = leaderboardName+"ZUZUZUPLAYERLB";
				UserRecordInList.points = userPoints;
				isInPlayer = true;
				playerPlaceInArray = z;
				offset = 1;
			}
			players.Add (UserRecordInList);
		}
		Sorting();
		UpdateLeaderboard();
	}
	
	/// <summary>
	/// Sorting sets the player's number to its index, and UpdateLeaderboard shows that number plus
	/// one as the rank.
	/// </summary>
	private void Sorting ()
	{
		players.Sort();
		// A rival that grew while away can pass the player, so its place is taken after the sort.
		playerPlaceInArray = players.FindIndex(p => p.name == leaderboardName+"ZUZUZUPLAYERLB");
		players[playerPlaceInArray].number = playerPlaceInArray;
		foreach (UserRecord obj in players)
		{
		}
	}
	
	public void UpdateLeaderboard ()
	{
		// In the middle case the player sits in row 3, and player j goes to row 3 -
		// playerPlaceInArray + j. For example, with eight players and the player at index 4,
		// players 1 to 6 fill rows 0 to 5.
		if (playerPlaceInArray >2 && playerPlaceInArray <players.Count-2) 
		{
			LeaderboardScores[3].BecomePlayer(string.Empty, (players[playerPlaceInArray].number+1).ToString(), players[playerPlaceInArray].points.ToString());
			for (int j = playerPlaceInArray-1; j >= playerPlaceInArray-3; j--)
			{
				if (LeaderboardScores[3-playerPlaceInArray+j]!=null)
				{
				LeaderboardScores[3-playerPlaceInArray+j].SetInfo(players[j].name, (j+1).ToString(), players[j].points.ToString());
				}
			}
			for (int j = playerPlaceInArray+1; j <= playerPlaceInArray+2; j++)
			{
				if (LeaderboardScores[3-playerPlaceInArray+j]!=null)
				{
				LeaderboardScores[3-playerPlaceInArray+j].SetInfo(players[j].name, (j+1).ToString(), players[j].points.ToString());
				}
			}
		}
		else if (playerPlaceInArray <=2) 
		{
			// In the top case, for indexes 0 to 2, rows match indexes and players 0 to 5 fill rows
			// 0 to 5.
			LeaderboardScores[playerPlaceInArray].BecomePlayer(string.Empty, (players[playerPlaceInArray].number+1).ToString(), players[playerPlaceInArray].points.ToString());
			for (int j = playerPlaceInArray-1; j >= 0; j--)
			{
				if (LeaderboardScores[j]!=null)
				LeaderboardScores[j].SetInfo(players[j].name, (j+1).ToString(), players[j].points.ToString());
			}
			for (int j = playerPlaceInArray+1; j <= 5; j++)
			{
				if (LeaderboardScores[j]!=null)
				LeaderboardScores[j].SetInfo(players[j].name, (j+1).ToString(), players[j].points.ToString());
			}
		}
		else 
		{
			// In the bottom case the last six players are shown, with player j in row 6 - Count +
			// j. For example, six players with the player at index 5 put the player in row 5.
			LeaderboardScores[6-(players.Count-playerPlaceInArray)].BecomePlayer(string.Empty, (players[playerPlaceInArray].number+1).ToString(), players[playerPlaceInArray].points.ToString());
			for (int j = playerPlaceInArray-1; j >= players.Count-6; j--)
			{
				if (LeaderboardScores[6-players.Count + j]!=null)
				LeaderboardScores[6-players.Count + j].SetInfo(players[j].name, (j+1).ToString(), players[j].points.ToString());
			}
			for (int j = playerPlaceInArray+1; j <= players.Count-1; j++)
			{
				if (LeaderboardScores[6-players.Count +j]!=null)
				LeaderboardScores[6-players.Count+j].SetInfo(players[j].name, (j+1).ToString(), players[j].points.ToString());
			}
		}
	}
	
	/// <summary>
	/// The points come from a fixed set for the Infinite board and another for every other board.
	/// For each i the whole text asset is parsed again, and every text element sets the name from
	/// its leaderboardName_name_i attribute, so the last such element wins.
	/// </summary>
	private void SetDefaultValues ()
	{
		userNumber = 5;
		UserRecord UserRecordInList = new UserRecord();
		int[] points = {100, 60, 30, 15, 10};
		if (leaderboardName == "leaderboardInfinite") {
			points[0] = 753;
			points[1] = 644;
			points[2] = 455;
			points[3] = 231;
			points[4] = 195;
		}
		int i;
		for (i = 0; i < userNumber; i++)
		{
			UserRecordInList = new UserRecord();

			TextAsset _source;
			if (Application.systemLanguage.ToString() == "Russian")
				_source =  Resources.Load("Text/" +Application.systemLanguage.ToString()+"Text") as TextAsset;
			else _source = Resources.Load("Text/EnglishText")as TextAsset;
					XmlTextReader reader = new XmlTextReader(new System.IO.StringReader(_source.text));
					reader.XmlResolver = null;
						while (reader.Read())
						{
							if (reader.Name == "text") {
								UserRecordInList.name = reader.GetAttribute (leaderboardName + "_name_" + i);
								UserRecordInList.points = points[i];
								UserRecordInList.number = i;
							}
						}
			
			players.Add (UserRecordInList);
		}



	}

	/// <summary>
	/// The bound of 14 slots is fixed and is larger than the five slots the defaults write.
	/// </summary>
	public void clearPlayersPlayersPrefs ()
	{
		
		for (int i = 0; i < 14; i++) 
		{
			UniversalPlayerPrefs.DeleteKey(leaderboardName+"_name_"+i);
			UniversalPlayerPrefs.DeleteKey(leaderboardName+"_points_"+i);
			UniversalPlayerPrefs.DeleteKey(leaderboardName+"_number_"+i);
		}
	}
}
