/*
 * Builds a cup group's round-robin schedule. The constructor preallocates four form strings and
 * six turns. Init then shuffles the team slots, maps each slot to a club id, and fills each turn
 * with fixtures from the fixture table. It registers every fixture with the season schedule and
 * moves the turn date forward after each turn. Init reads clubid by position, so it must already
 * hold numteams entries.
 */
using System.Collections.Generic;
using UnityEngine;

public class CupGroup
{
	public int numclubs;

	public List<int> clubid = new List<int>();

	public List<int> clubix = new List<int>();

	public List<int> gamespld = new List<int>();

	public List<int> gameswon = new List<int>();

	public List<int> gamesdrawn = new List<int>();

	public List<int> goalsfor = new List<int>();

	public List<int> goalsagainst = new List<int>();

	public List<string> form = new List<string>();

	public List<Turn> turn = new List<Turn>();

	public int numturns;

	public int round = 1;

	public int leaguedataid;

	public int division;

	public CupGroup()
	{
		for (int i = 0; i < 4; i++)
		{
			form.Add(string.Empty);
		}

		// Six turns match a four-team group playing two rounds, since (4 - 1) * 2 = 6.
		for (int j = 0; j < 6; j++)
		{
			turn.Add(new Turn());
		}
	}

	public static void Init(CupGroup group, int compID, int groupNum, int numrounds, int numteams, System.DateTime startdate)
	{
		// An odd team count is logged but does not stop the setup.
		if (numteams % 2 != 0)
		{
			Debug.LogError("CUPGROUP_init() - ERROR - Group :" + groupNum + " has " + numteams + " teams!!");
			Helpers.NotFullyPorted();
		}
		List<int> list = Helpers.CreateRangedList(numteams);
		// After shuffling, clubix[j] is the fixture slot given to the club at position j.
		list.Shuffle();
		group.clubix = new List<int>(list);
		group.numclubs = numteams;
		List<int> list2 = new List<int>(numteams);
		for (int i = 0; i < numteams; i++)
		{
			list2.Add(0);
		}
		// list2 inverts clubix to map slot to club id: with clubix = [2,0,3,1], clubid[0] goes
		// into slot 2.
		for (int j = 0; j < numteams; j++)
		{
			list2[group.clubix[j]] = group.clubid[j];
		}
		int[][][] fixtureArray = Fixture.GetFixtureArray(numteams, numrounds);
		// Every team meets every other once per round, so four teams over two rounds give 6 turns
		// of 2 fixtures each.
		int num = (numteams - 1) * numrounds;
		int num2 = numteams / 2;
		// The first turn starts at 20:00 on the start date.
		System.DateTime dateTime = startdate.AddHours(20.0);
		for (int k = 0; k < num; k++)
		{
			group.turn[k].Date = dateTime;
			group.turn[k].Fixture = new List<Fixture>();
			for (int l = 0; l < num2; l++)
			{
				group.turn[k].Fixture.Add(new Fixture());
				group.turn[k].Fixture[l].possession[0] = 0;
				group.turn[k].Fixture[l].possession[1] = 0;
				group.turn[k].Fixture[l].dateoffset = 0;
				group.turn[k].Fixture[l].competitiontype = 4;
				group.turn[k].Fixture[l].competitionid = compID;
				group.turn[k].Fixture[l].clubid[0] = list2[fixtureArray[k][l][0]];
				group.turn[k].Fixture[l].clubid[1] = list2[fixtureArray[k][l][1]];
				// The first fixture of a turn falls on the turn date, and the others fall two days
				// later.
				if (l == 0)
				{
					group.turn[k].Fixture[l].Time = dateTime;
				}
				else
				{
					group.turn[k].Fixture[l].Time = dateTime.AddDays(2.0);
				}
				group.turn[k].Fixture[l].stadiumid = Club.GetStadiumDataID(group.turn[k].Fixture[l].clubid[0]);
				int associationID = Club.GetAssociationID(group.turn[k].Fixture[l].clubid[0]);
				int associationID2 = Club.GetAssociationID(group.turn[k].Fixture[l].clubid[1]);
				Game.instance.g_season.Schedule.AddFixture(group.turn[k].Fixture[l], group.turn[k].Fixture[l].Time);
				// Adding the cup fixture may clash with a league match, so the schedule is checked
				// for both clubs.
				Game.instance.g_season.Schedule.RescheduleLeagueFixtureIfRequired(group.turn[k].Fixture[l].clubid[0], group.turn[k].Fixture[l].Time);
				Game.instance.g_season.Schedule.RescheduleLeagueFixtureIfRequired(group.turn[k].Fixture[l].clubid[1], group.turn[k].Fixture[l].Time);
			}
			// This gives two turns a month: the day before the fourth Wednesday after even turns,
			// and the day before the next month's second Wednesday after odd turns.
			switch (k)
			{
			case 0:
			{
				System.DateTime date = dateTime;
				dateTime = Helpers.GetNthDayOfMonth(4, System.DayOfWeek.Wednesday, date.Month, date.Year).AddHours(20.0).AddDays(-1.0);
				break;
			}
			case 1:
			{
				System.DateTime date = dateTime.AddMonths(1);
				dateTime = Helpers.GetNthDayOfMonth(2, System.DayOfWeek.Wednesday, date.Month, date.Year).AddHours(20.0).AddDays(-1.0);
				break;
			}
			default:
				if (k % 2 != 0)
				{
					System.DateTime date = dateTime.AddMonths(1);
					dateTime = Helpers.GetNthDayOfMonth(2, System.DayOfWeek.Wednesday, date.Month, date.Year).AddHours(20.0).AddDays(-1.0);
				}
				else
				{
					System.DateTime date = dateTime;
					dateTime = Helpers.GetNthDayOfMonth(4, System.DayOfWeek.Wednesday, date.Month, date.Year).AddHours(20.0).AddDays(-1.0);
				}
				break;
			}
		}
		group.numturns = num;
		group.leaguedataid = groupNum;
	}
}
