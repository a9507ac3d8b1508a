using System;
using System.Collections.Generic;
/// <summary>
/// One match. Every two-entry array is indexed 0 for the home side (clubid[0]) and 1 for the away
/// side; the tm1_ arrays hold the home squad's 18 lineup slots and the tm2_ arrays the away squad's.
/// possession[0] stays 0 until the match is played. pen and leg1score hold -1 while there is no
/// shootout or first leg.
/// </summary>
public class Fixture
{
	public Fixture()
	{
	}

	public int[] clubid = new int[2];

	public int[] leg1score = new int[] { -1, -1 };

	public int[] managerid = new int[2];

	public int[] score = new int[2];

	public int[] pen = new int[] { -1, -1 };

	public int[] possession = new int[2];

	public int[] shotsongoal = new int[2];

	public int[] shotsontarget = new int[2];

	public int[] corners = new int[2];

	public int[] tm1_playerid = new int[18];

	public int[] tm1_timestarted = new int[18];

	public int[] tm1_timefinished = new int[18];

	public int[] tm1_performance = new int[18];

	public int[] tm2_playerid = new int[18];

	public int[] tm2_timestarted = new int[18];

	public int[] tm2_timefinished = new int[18];

	public int[] tm2_performance = new int[18];

	public DateTime Time;

	public int dateoffset;

	public int countryid;

	/// <summary>
	/// One of the Constants.CONST_COMPETITION_TYPE_* values.
	/// </summary>
	public int competitiontype;

	public int competitionid;

	public int stadiumid;

	public int refereeid;

	public int attendance;

	public List<Goal> goal = new List<Goal>();

	public List<Assist> assist = new List<Assist>();

	public List<GameEvent> yellow = new List<GameEvent>();

	public List<GameEvent> red = new List<GameEvent>();

	public List<Injury> injury = new List<Injury>();

	public List<Sub> sub = new List<Sub>();

	public int manofmatch;

	/// <summary>
	/// One starting formation per side; both entries exist from the start so that an unplayed
	/// fixture saves like a played one.
	/// </summary>
	public Formation[] formation = new Formation[] { new Formation(), new Formation() };

	public static bool IsPlayed(Fixture fixture)
	{
		return fixture.possession[0] != 0;
	}

	public static bool IsLeague(Fixture fixture)
	{
		return fixture.competitiontype == Constants.CONST_COMPETITION_TYPE_LEAGUE;
	}

	public static bool IsFixtureForClub(Fixture fixture, int clubid)
	{
		return fixture.clubid[0] == clubid || fixture.clubid[1] == clubid;
	}

	/// <summary>
	/// A derby, the same meeting of rivals that GetImportantFixtures picks out.
	/// </summary>
	public static bool IsBigMatch(Fixture fixture)
	{
		return Club.AreRivals(fixture.clubid[0], fixture.clubid[1]);
	}

	/// <summary>
	/// Round-robin pairings for numteams slots played numrounds times over, as
	/// [round][match][0 = home slot, 1 = away slot]. Each pass has numteams - 1 rounds of
	/// numteams / 2 matches in which every slot meets every other once (circle method: slot
	/// numteams - 1 stays put while the others rotate). Home and away alternate, so over one pass
	/// a slot is at home (numteams - 1) / 2 or numteams / 2 times with at most one break, and every
	/// second pass repeats the pairings with the venues swapped. An odd count gets a rest slot:
	/// each pass then has numteams rounds, each leaving one club idle.
	/// </summary>
	public static int[][][] GetFixtureArray(int numteams, int numrounds)
	{
		int slots = numteams + numteams % 2;
		int perPass = slots - 1;
		List<int[][]> rounds = new List<int[][]>();
		for (int pass = 0; pass < numrounds && perPass > 0; pass++)
		{
			for (int r = 0; r < perPass; r++)
			{
				List<int[]> matches = new List<int[]>();
				for (int i = 0; i < slots / 2; i++)
				{
					int a = i == 0 ? r : (r + i) % perPass;
					int b = i == 0 ? slots - 1 : (r - i + perPass) % perPass;
					// The fixed slot is away in even rounds; the other pairs alternate by distance.
					bool aHome = i == 0 ? r % 2 == 0 : i % 2 == 1;
					if (pass % 2 == 1)
					{
						aHome = !aHome;
					}
					if (a < numteams && b < numteams)
					{
						matches.Add(aHome ? new int[] { a, b } : new int[] { b, a });
					}
				}
				rounds.Add(matches.ToArray());
			}
		}
		return rounds.ToArray();
	}
}
