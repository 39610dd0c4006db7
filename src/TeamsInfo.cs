/*
 * Holds the five teams as OneTeamInfo entries behind a lazily created singleton. Fixed names,
 * descriptions and avatar sprite names are filled on first access, and CreateTeamsWithData
 * overwrites points, last results and medals by list index from server statuses. GetPosOfTeam
 * ranks a team by counting how many others have no more points than it. OneTeamInfo uses that rank
 * to build position strings such as "3rd".
 */
using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// Singleton class with the info regardin teams. Ej Name, Description.
/// Singleton to calculate proper indexes of position
/// </summary>
public class TeamsInfo {
	
	private static TeamsInfo _Instance;
	private List<OneTeamInfo> AllTeamsInfo;


	public static TeamsInfo Instance
	{
		get
		{
			// First access builds the list and static data, so GetInfoByIndex works before any
			// server data arrives.
			if (_Instance == null)
			{
				_Instance = new TeamsInfo();
				_Instance.CreateStaticData();
			}
			return _Instance;
		}
	}

	/// <summary>
	/// Update method. After a retrieval from server of state of all the teams
	/// </summary>
	public void CreateTeamsWithData(List<JSON_TeamStatus> AllStatuses)
	{
		if (AllTeamsInfo == null)
		{
			AllTeamsInfo	= new List<OneTeamInfo>();
			CreateStaticData();
		}

		// Statuses map to teams by index, so status i updates team i; the list holds five entries,
		// so at most five statuses fit.
		for (int i = 0; i < AllStatuses.Count; i++)
		{
			AllTeamsInfo[i].ID = i.ToString();
			AllTeamsInfo[i].Points		= AllStatuses[i].Points;
			AllTeamsInfo[i].LastPos		= AllStatuses[i].LastPos;
			AllTeamsInfo[i].LastPoints	= AllStatuses[i].LastPoints;	

			// Each update gets a fresh five-slot array, so MedalsByPos must have at least five
			// values.
			AllTeamsInfo[i].Medals		= new double[5];
			for (int j = 0; j < 5 ; j++)
			{
				AllTeamsInfo[i].Medals[j] = AllStatuses[i].MedalsByPos[j];
			}

		}
	}


	public OneTeamInfo GetInfoByIndex(int Index)
	{
		// -1 is the no-team index and yields null instead of an entry.
		if (Index == -1) return null;
		return AllTeamsInfo[Index];
	}

	private void CreateStaticData()
	{
		if (AllTeamsInfo == null)
		{
			AllTeamsInfo	= new List<OneTeamInfo>();
			for (int i = 0; i < 5 ; i++)
			AllTeamsInfo.Add( new OneTeamInfo() );
		}

		AllTeamsInfo[0].Name		= "Pigs ManBigMan";
		AllTeamsInfo[0].Description	= "They're cunning and persistent. Pigs ManBigMan members will run every race with ambition. Profits and more profits, nothing will stop them!";
		AllTeamsInfo[0].AvatarImage	= "TeamBadget_Pig";

		AllTeamsInfo[1].Name		= "Cavalliers";
		AllTeamsInfo[1].Description	= "Cavalliers come from the ancient ages of Castles and Fantasy. All the members of this team will fight with Honor and Glory. Losing is not an option.";
		AllTeamsInfo[1].AvatarImage	= "TeamBadget_Knight";

		AllTeamsInfo[2].Name		= "BigFishes";
		AllTeamsInfo[2].Description	= "The World is never big enought for them. Adventure Spirit, Audacity and Creativity are the keys of BigFishes in their path to Glory";
		AllTeamsInfo[2].AvatarImage	= "TeamBadget_FatFish";

		AllTeamsInfo[3].Name		= "Unicorns";
		AllTeamsInfo[3].Description	= "Unicorns believe in the power of Dreams. Their Force of Will allows them to beat every obstacle and hit Victory.. Aaaaalwaaaaayys....";
		AllTeamsInfo[3].AvatarImage	= "TeamBadget_Unicorn";

		AllTeamsInfo[4].Name		= "Monsters";
		AllTeamsInfo[4].Description	= "Created by the shadow of Nightmares and Candies, Monsters will not stop until reach the dominance of all the Clickers in the Universe.";
		AllTeamsInfo[4].AvatarImage	= "TeamBadget_Monster";

	}
	
	
	public int GetPosOfTeam(OneTeamInfo Team)
	{
		// Starts from last place and moves up once for each other team with equal or fewer points.
		// With points 10, 7, 7, 2, 1, each team on 7 counts the other 7 plus 2 and 1, so both get
		// 5 - 3 = 2.
		int currentPos = 5;
		foreach (OneTeamInfo otherTeam in this.AllTeamsInfo)
		{
			// A reference comparison skips the team itself.
			if (otherTeam == Team) continue;

			if (otherTeam.Points <= Team.Points)
			{
				currentPos--;
			}		
		}

		return currentPos;

	}
}


public class OneTeamInfo
{
	public string ID;
	public string Name;
	public string Description;	
	public string AvatarImage; // So we can retrieve the avatar image image 
	public double Points;
	public double LastPoints;
	public double LastPos;
	public bool IsSelected;

	public double[] Medals; // will be filled up as the server retrieves the info

	public int GetCurrentPosition()
	{
		return TeamsInfo.Instance.GetPosOfTeam(this);
	}

	public string GetLastPosString()
	{
		string Pos = string.Empty;
		
		string[] myStrings = new string[] { "st", "nd", "rd" , "th" , "th" , "th", "th" , "th" };
		
		// LastPos 2 gives "2nd"; values below 1 fall back to the first suffix.
		Pos = LastPos.ToString () + myStrings[Math.Max((int) LastPos - 1, 0)];
		
		return Pos;
	}

	public string GetPositionString()
	{
		string Pos = string.Empty;
		
		string[] myStrings = new string[] { "st", "nd", "rd" , "th" , "th" };
		
		int CurrentPos = TeamsInfo.Instance.GetPosOfTeam(this) ;
		// Positions 1 to 5 map onto the five suffixes, so 3 gives "3rd".
		Pos = CurrentPos.ToString () + myStrings[CurrentPos - 1];
		
		return Pos;
	}
}
