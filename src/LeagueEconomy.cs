using System;

[Serializable]
public class LeagueEconomy
{
    public int AveTicketPrice;
    public int AveAttendace;
    public int WeeklyTVMoney;
    public int PrizeMoneyPot;

    public LeagueEconomy()
    {
    }

    public LeagueEconomy(int clubid) : this(clubid, Game.instance.CurrentDate)
    {
    }

    /// <summary>
    /// Builds a league's money model from the total wages of its clubs. Half of the wage bill goes
    /// to matchday income and half to TV income.
    /// </summary>
    public LeagueEconomy(int clubid, DateTime thedate)
    {
        // DateTime.MinValue is the marker for "use the current game date".
        if (thedate == DateTime.MinValue)
        {
            thedate = Game.instance.CurrentDate;
        }

        int leagueid = Club.GetLeagueDataId(clubid);
        int div = Club.GetDivision(clubid, thedate);

        LeagueData ld = Game.instance.g_LeagueData[leagueid];
        int associd = ld.AssociationID;
        string str = Game.instance.g_association[associd].CurrentSeason;
        int numrounds = ld.NumRounds;
        int numteams = ld.NumTeams;

        int totWages = 0;
        //Calculate the total salaries for the league
        for (int i = 0; i < numteams; i++)
        {
            // Clubs are read from the season's league list indexed by division, not by leagueid.
            // numteams entries must exist there.
            int clubid2 = Game.instance.g_season.Leagues[div].ClubID[i];
            int clubwage = Club.GetWages(clubid2);
            totWages += clubwage;
        }

        // This is were we can alter the income shared through attendance and TV.
        int matchDayIncome = (int)(totWages * 0.5f);
        int tvIncome = (int)(totWages * 0.5f);

        //Estimate average attenance
        AveAttendace = Economy.CalcLeagueAveAttendance(leagueid);
        // Each round has numteams/2 home games. For example, 20 teams averaging 10000 gives 100000
        // spectators a round. The integer division drops the odd team.
        int totalAttendance = (int)AveAttendace * (numteams / 2);

        //Generates an average ticket price for the league
        AveTicketPrice = matchDayIncome / totalAttendance;

        // For example, 10,000,000 in wages gives TV income of 5,000,000, which over 20 teams is
        // 250,000 per team.
        WeeklyTVMoney = tvIncome / numteams;

        //Calculate Prize money for league
        PrizeMoneyPot = (int)(totWages * 14 * ((numrounds * numteams) / 40d));
    }
}
