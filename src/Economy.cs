/*
 * Computes club finances from league, club and stadium data on the Game singleton: ticket prices,
 * attendance, TV money, season ticket revenue, lump sums derived from that revenue, and prize
 * awards. Most methods treat DateTime.MinValue as "use the game's current date". Pricing and TV
 * money take one of three paths: the managed club in its start division gets figures derived from
 * its StartWages, the managed club in another division reads its stored LeagueEconomy, and other
 * clubs get a freshly built LeagueEconomy. Season ticket sales feed the start balance and the
 * chairman injection, and the injection in turn feeds cup prize money.
 */
using UnityEngine;
using System;
public class Economy 
{
  
    public Economy()
    {
    }

    /// <summary>
    /// Sums each club's average attendance and divides by the club count with integer division, so
    /// the result is truncated: a total of 25,001 over 4 clubs gives 6,250.
    /// </summary>
    public static int CalcLeagueAveAttendance(int leaguedataid)
    {
        int numTeams = Game.instance.g_LeagueData[leaguedataid].NumTeams;
        int totalAttendance = 0;
        for (int i = 0; i < numTeams; ++i)
        {
            int thisclubid = Game.instance.g_LeagueData[leaguedataid].ClubIDs[i];
            int aveAttendance = Club.GetAverageAttendance(thisclubid);
            totalAttendance += aveAttendance;
        }

        return (totalAttendance / numTeams);
    }

    /// <summary>
    /// For the managed club in its start division, StartWages*2 halved is StartWages again, which
    /// is divided by average attendance and rounded up: wages of 50,000 over an attendance of
    /// 12,000 give ceil(4.17) = 5.
    /// </summary>
    public static int CalcClubTicketPrice(int clubid, DateTime thedate)
    {
        if(thedate == DateTime.MinValue)
        {
            thedate = Game.instance.CurrentDate;
        }

        int division = Club.GetDivision(clubid, thedate);
        int startDivision = Club.GetStartDivision(clubid);

        if (clubid == Game.instance.ManagedClub[Game.instance.g_currUser].ClubID)
        {
            if (division == startDivision)
            {
                double desiredTVIncome = Game.instance.ManagedClub[Game.instance.g_currUser].StartWages * 2;
                double tvCut = desiredTVIncome * 0.5;
                int aveAttendance = Club.GetAverageAttendance(clubid);
                int calculatedTicketPrice = (int)Math.Ceiling(tvCut / aveAttendance);
                // The country's economy level, raised to at least 1, sets a minimum price of twice
                // that level, so with level 3 the price of 5 above becomes 6.
                int countryEconomyLevel = CountryData.GetEconomy(Club.GetAssociationID(clubid));
                if(countryEconomyLevel < 1)
                {
                    countryEconomyLevel = 1;
                }

                if(calculatedTicketPrice < (2 * countryEconomyLevel))
                {
                    calculatedTicketPrice = (2 * countryEconomyLevel);
                }

                return calculatedTicketPrice;

            }else
            {
                // Once the managed club has changed division, the price comes from its stored
                // LeagueEconomy and is not recomputed.
                return Game.instance.ManagedClub[Game.instance.g_currUser].LeagueEconomy.AveTicketPrice;
            }

        }else
        {
            // Other clubs get a LeagueEconomy built for that club and date, and only its average
            // ticket price is used.
            LeagueEconomy TempLeagueEconomy = new LeagueEconomy(clubid, thedate);
            return TempLeagueEconomy.AveTicketPrice;
        }
    }

    /// <summary>
    /// Caps potential attendance at stadium capacity, so a potential of 20,000 in a 15,000-seat
    /// stadium gives 15,000.
    /// </summary>
    public static int CalcClubAttendance(int clubid, DateTime thedate)
    {
        
        if(thedate == DateTime.MinValue)
        {
            thedate = Game.instance.CurrentDate;
        }

        int leaguedataid = Club.GetLeagueDataId(clubid);
        int division = Club.GetDivision(clubid, thedate);
        int startDivision = Club.GetStartDivision(clubid);

        int potentialAttendance = CalcClubPotentialAttendance(clubid, Game.instance.CurrentDate);
        int stadiumid = Club.GetStadiumDataID(clubid);
        int stadiumsize = StadiumData.GetSize(stadiumid);
        int actualAttendance = 0;

        if(potentialAttendance > stadiumsize)
        {
            actualAttendance = stadiumsize;
        }
        else
        {
            actualAttendance = potentialAttendance;
        }

        return actualAttendance;
    }

    /// <summary>
    /// Uses whichever base is larger. When the league average exceeds the club's own, the result is
    /// 1.5 times the league average (8,000 gives 12,000). Otherwise it is twice the club's average
    /// (10,000 gives 20,000).
    /// </summary>
    public static int CalcClubPotentialAttendance(int clubid, DateTime thedate)
    {

        if (thedate == DateTime.MinValue)
        {
            thedate = Game.instance.CurrentDate;
        }

        int leaguedataid = Club.GetLeagueDataId(clubid);
        int division = Club.GetDivision(clubid, thedate);
        int startDivision = Club.GetStartDivision(clubid);

        int aveAttendance = Club.GetAverageAttendance(clubid);
        int leagueAveAttendance = CalcLeagueAveAttendance(leaguedataid);
        int currPotentialAttendance = 0;

        if (leagueAveAttendance > aveAttendance)
        {
            currPotentialAttendance = Mathf.RoundToInt(leagueAveAttendance * 1.5f);
        }
        else
        {
            currPotentialAttendance = Mathf.RoundToInt(aveAttendance * 2);
        }
        return currPotentialAttendance;
    }

    

    public static int CalcWeeklyTvMoney(int clubid, DateTime thedate) //clubid provides input - if 0 then calc for managed club player
    {

        // A club ID of 0 resolves to the current user's club, and -1 is returned if that still
        // yields no club.
        if(clubid == 0)
        {
            clubid = Game.GetCurrentUserClubID();
            if(clubid == 0) //must be international manager
            {
                return -1;
            }
        }

        if(thedate == DateTime.MinValue)
        {
            thedate = Game.instance.CurrentDate;
        }

        int division = Club.GetDivision(clubid, thedate);
        int startDivision = Club.GetStartDivision(clubid);

        if(clubid == Game.instance.ManagedClub[Game.instance.g_currUser].ClubID)
        {
            // In the start division the managed club's weekly TV money is half its StartWages,
            // truncated: 45,001 gives 22,500.
            if(division == startDivision)
            {
                int StartWages = Game.instance.ManagedClub[Game.instance.g_currUser].StartWages;
                
                //ok, increasing TV deal to 50% of Wages
                int weeklyTVMoney = (int) (StartWages * 0.5f);
                return weeklyTVMoney;

            }else
            {
                return Game.instance.ManagedClub[Game.instance.g_currUser].LeagueEconomy.WeeklyTVMoney;
            }

        }else
        {
            // Clubs other than the managed one get their TV money from a LeagueEconomy built for
            // that club and date.
            LeagueEconomy TempLeagueEconomy = new LeagueEconomy(clubid, thedate);
            return TempLeagueEconomy.WeeklyTVMoney;
        }
    }

    
    public static int CalcStartBalance(int clubid, DateTime thedate)
    {
        if (thedate == DateTime.MinValue)
        {
            thedate = Game.instance.CurrentDate;
        }

        // The multiplier is 8 plus GetRand() modulo 2, which is 8 or 9 for non-negative draws.
        // Rich owners add a further factor of 10 or 11, so sales of 100,000 can reach 9,900,000.
        int balance = CalcSeasonTicketSales(clubid, thedate) * (8 + Game.instance.Random.GetRand() % 2);

        if (Club.GetRichOwners(clubid)) //rich owner
        {
            balance = balance * (10 + Game.instance.Random.GetRand() % 2);
        }
       
        return balance;
    }
    
    

    public static int CalcChairmanInjection(int clubid, DateTime thedate)
    {
        if (thedate == DateTime.MinValue)
        {
            thedate = Game.instance.CurrentDate;
        }


        // Follows the same scheme as the start balance with smaller multipliers: 6 or 7, and
        // another 6 or 7 for rich owners.
        int factor1 = CalcSeasonTicketSales(clubid, thedate) * (6 + Game.instance.Random.GetRand() % 2);

        if (Club.GetRichOwners(clubid))
        {
            factor1 = factor1 * (6 + Game.instance.Random.GetRand() % 2);
        }
        
        return factor1;
    }

    


    public static int CalcSeasonTicketSales(int clubid, DateTime thedate) //clubid provides input - if 0 then calc for managed club player
    {
        int seasonTicketSales, ticketPrice;
  

        // Club ID 0, or the managed club's own ID, selects the managed path, which reads the
        // stored ticket price and attendance rather than calculating them.
        bool isManagedClub = false;
        if (clubid == 0)
        {
            clubid = Game.instance.ManagedClub[Game.instance.g_currUser].ClubID;
            isManagedClub = true;
        }
        else if (clubid == Game.instance.ManagedClub[Game.instance.g_currUser].ClubID)
        {
            isManagedClub = true;
        }

        if (thedate == DateTime.MinValue)
        {
            thedate = Game.instance.CurrentDate;
        }

        int leagueDataId = Club.GetLeagueDataId(clubid);
        LeagueData ld = Game.instance.g_LeagueData[leagueDataId];

        int numRounds = ld.NumRounds;
        int numTeams = ld.NumTeams;

        // Counts one match against every other club per round, so 20 teams over 2 rounds give 38
        // matches, half of them (19) at home.
        int numMatches = (numTeams - 1) * numRounds;

        int NumHomeOrAwayMatches = numMatches / 2;

        if (isManagedClub)
        {
            ticketPrice = Game.instance.ManagedClub[Game.instance.g_currUser].TicketPrice;
            // Revenue is price times a tenth of attendance times home matches: a price of 10,
            // attendance of 15,000 and 19 home games give 10 × 1,500 × 19 = 285,000.
            seasonTicketSales = ticketPrice * ((Game.instance.ManagedClub[Game.instance.g_currUser].Attendance / 10) * NumHomeOrAwayMatches);
        }
        else
        {
            ticketPrice = Economy.CalcClubTicketPrice(clubid, thedate);
            seasonTicketSales = ticketPrice * ((Economy.CalcClubAttendance(clubid, thedate) / 10) * NumHomeOrAwayMatches);
        }
        

        // Dividing by 100 before applying the percentage of 95 plus GetRand() modulo 11 drops the
        // last two digits: 285,000 becomes 2,850 times that percentage.
        seasonTicketSales = (seasonTicketSales / 100) * (95 + Game.instance.Random.GetRand() % 11);

        return seasonTicketSales;

    }

    public static int AwardPrizeMoney4League(int position)
    {
        int leaguedataid = Club.GetLeagueDataId(Game.instance.ManagedClub[Game.instance.g_currUser].ClubID);
        int numberofclubs = Game.instance.g_LeagueData[leaguedataid].NumTeams;
        float thepricepot = Game.instance.ManagedClub[Game.instance.g_currUser].LeagueEconomy.PrizeMoneyPot;

        // 100 / numberofclubs is integer division, so the split per club is truncated: 5 for 20
        // clubs and also 5 for 18.
        float thepositionsplit = 100 / numberofclubs;

        // Position 1 of 20 gives ourposition 95, for a share of 0.95 × 10 = 9.5 percent of the
        // pot.
        float ourposition = (numberofclubs - position) * (float)(thepositionsplit);
        float ourshareofpot = ((ourposition / 100) * (2 * thepositionsplit));

        // A zero share, as for last place, is replaced by ourposition = 100 - (clubs - 1) × split;
        // with 20 clubs that is 5, a 0.5 percent share.
        if (ourshareofpot == 0)
        {
            ourposition = 100 - ((numberofclubs - 1) * (float)(thepositionsplit));
            ourshareofpot = ((ourposition / 100) * (2 * thepositionsplit));
        }

        float ourcut = (ourshareofpot / 100) * thepricepot;

        // A minimum award of 100,000 applies whatever the pot size.
        if (ourcut < 100000f)
            ourcut = 100000f;

        Game.instance.ManagedClub[Game.instance.g_currUser].BalanceSheet[Game.instance.ManagedClub[Game.instance.g_currUser].CurrentBalanceSheet].PrizeMoney += ourcut;
        Game.instance.ManagedClub[Game.instance.g_currUser].Balance += ourcut;

        return (int)ourcut;

    }

    public static int AwardPrizeMoney4Cup(int clubid, DateTime thedate)
    {

        if (thedate == DateTime.MinValue)
        {
            thedate = Game.instance.CurrentDate;
        }

        // The prize is half the chairman injection computed for clubid, but it is credited to the
        // current user's managed club.
        int ourcut = CalcChairmanInjection(clubid, thedate) / 2;
        Game.instance.ManagedClub[Game.instance.g_currUser].BalanceSheet[Game.instance.ManagedClub[Game.instance.g_currUser].CurrentBalanceSheet].PrizeMoney += ourcut;
        Game.instance.ManagedClub[Game.instance.g_currUser].Balance += ourcut;
        return ourcut;
    }

    public static int AwardPrizeMoneyForContinentalCompetition(int clubid, int compid, DateTime thedate)
    {
        if (thedate == DateTime.MinValue)
        {
            thedate = Game.instance.CurrentDate;
        }

        // Seeding from the date gives the same prize for the same date. The previous seed is
        // restored at the end so other draws resume their sequence.
        int randseedstr = Game.instance.Random.GetSeed();
        Game.instance.Random.SetSeed(thedate.GetEpochSeconds());

        int prizeMoney = 0;

        // Competition IDs beyond the prize table get two cup awards, each drawn and credited
        // inside AwardPrizeMoney4Cup.
        if (Constants.CONST_CONTINENTAL_CUP_PRIZE_MONEY.Length <= compid) //competitions without defined prize money
        {
            prizeMoney = AwardPrizeMoney4Cup(clubid, thedate);
            prizeMoney += AwardPrizeMoney4Cup(clubid, thedate);
        }
        else
        {
            // A defined prize varies by up to a tenth either way, so a table value of 1,000,000
            // draws between 900,000 and 1,100,000.
            int prizeRange = (int)(Constants.CONST_CONTINENTAL_CUP_PRIZE_MONEY[compid] * 0.1);
            prizeMoney = Game.instance.Random.GetRand(Constants.CONST_CONTINENTAL_CUP_PRIZE_MONEY[compid] - prizeRange, Constants.CONST_CONTINENTAL_CUP_PRIZE_MONEY[compid] + prizeRange);
            Game.instance.ManagedClub[Game.instance.g_currUser].BalanceSheet[Game.instance.ManagedClub[Game.instance.g_currUser].CurrentBalanceSheet].PrizeMoney += prizeMoney;
            Game.instance.ManagedClub[Game.instance.g_currUser].Balance += prizeMoney;
        }

        Game.instance.Random.SetSeed(randseedstr);

        return prizeMoney;

    }
}
