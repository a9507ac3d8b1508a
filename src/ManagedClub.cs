/*
 * Holds the game state for the manager's club: finances and balance sheets, lineup, formation and
 * tactics with stored copies, set-piece roles, player statuses, training, shortlist and messages.
 * For a club, Init builds the player statuses from the roster, flags the first team, and picks
 * formation, team and tactics through the shared Team in Game.instance.g_tm[0]. It then computes
 * the starting economy and balance. NewSeason recalculates the season economics, replaces the
 * balance sheets, books season-ticket and chairman income, and posts messages about the club's
 * current domestic cup round.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class ManagedClub
{
    public int ClubID;
    public int AssociationID;
    public List<BalanceSheet> BalanceSheet = new List<BalanceSheet>();

    public double StartBalance;
    public double Balance;
    public int CurrentBalanceSheet;
    public int TicketPrice;
    public int TvMoney;
    public int Attendance;
    public int StartWages;
    public LeagueEconomy LeagueEconomy;

    public bool sacked;

    public bool ScoutKeepersWarned;
    public bool ScoutDefendersWarned;
    public bool ScoutMidfieldersWarned;
    public bool ScoutForwardsWarned;

    // Used to keep track of drawn competitions.
    public int LatestCupRoundDrawn;
    public DateTime LatestFirstFixtureDate;
    public DateTime LatestSeasonStartDate;
    public DateTime LatestFixturePlayedDate;


    static Comparison<int> akm;
    /// <summary>
    /// Holds eighteen player ids copied from the picked team. The Captain, PenaltyTaker and other
    /// role fields below are indices into this array.
    /// </summary>
    public int[] Lineup = new int[18];
    public int[] outfieldPlayers = new int[11];
    public int FormationID;
    //Stored team selections for match viewing

    public int[] LineupStore = new int[18];
    public int[] PlyrInst = new int[18];
    public int[] PlyrInstStore = new int[18];

    public int[] FormationIDStore;
    public int TacklingStyle = 3;
    public int[] TacklingStyleStore;
    public int Mentality = 3;
    public int[] MentalityStore;
    public int PassingStyleID = 2;
    public int[] PassingStyleIDStore;
    public int AttackingStyle = 1;
    public int[] AttackingStyleStore;
    public int TempoID = 2;
    public int[] TempoIDStore;
    public int PressingID = 2;
    public int[] PressingIDStore;
    public bool CounterAttack;
    public bool[] CounterAttackStore;
    public bool MenBehindBall;
    public bool[] MenBehindBallStore;
    public bool TightMarking;
    public bool[] TightMarkingStore;
    public bool PlayOffside;
    public bool[] PlayOffsideStore;
    public bool UsePlaymaker;
    public bool[] UsePlaymakerStore;
    public bool UseTargetMan;
    public bool[] UseTargetManStore;

    /// <summary>
    /// Each role has a slot index into Lineup (Captain) and the player id at that slot (CaptainID).
    /// Init derives each id from its index.
    /// </summary>
    public int CaptainID;
    public int Captain;
    public int[] CaptainStore;
    public int PenaltyTakerID;
    public int PenaltyTaker;
    public int[] PenaltyTakerStore;
    public int DeadballTakerID;
    public int DeadballTaker;
    public int DeadballTakerStore;
    public int CornerTakerID;
    public int CornerTaker;
    public int CornerTakerStore;
    public int PlaymakerID;
    public int Playmaker;
    public int PlaymakerStore;
    public int TargetManID;
    public int TargetMan;
    public int TargetManStore;

    /// <summary>
    /// Keyed by player id. The map is created in Init rather than here, so it stays null until Init
    /// runs.
    /// </summary>
    public Dictionary<int, PlayerStatusInfo> PlayerStatus;
    public Dictionary<int, int> TrainingSession = new Dictionary<int, int>();
    public Dictionary<int, PlayerShortlist> PlayerShortlist = new Dictionary<int, PlayerShortlist>();
    public int MatchdayType = 1;
    public int TacticsSquadView;
    public bool AssociationUpToDate;
    public List<Message> messages = new List<Message>();

    public int FacilityScore;

    public static void Init(ManagedClub managedClub, int clubID)
    {
        // Club id 0 means a manager without a club. This branch sets only the ids, a fixed
        // association id, a zero balance and an empty status map. It computes no lineup, tactics
        // or economy.
        if (clubID == 0)
        {
            // manager without club
            managedClub.ClubID = 0;
            managedClub.AssociationID = 2;
            managedClub.Balance = 0;
            managedClub.StartBalance = 0;
            managedClub.PlayerStatus = new Dictionary<int, PlayerStatusInfo>();

            Messages.Add(7, new object[0]);
        }
        else
        {
            int assocID = Club.GetAssociationID(clubID);

            managedClub.ClubID = clubID;
            managedClub.AssociationID = assocID;
            managedClub.PlayerStatus = new Dictionary<int, PlayerStatusInfo>();

            // Each rostered player gets a status entry holding its 1-based place in the order
            // GetPlayers returns.
            List<int> players = ClubPlayer.GetPlayers(clubID);
            for (int i = 0; i < players.Count; i++)
            {
                PlayerStatusInfo.Init(managedClub.PlayerStatus, players[i], i + 1);
            }

            //auto-pick first team
            // Sort multiple players at once, update order, then set 25 first team.
            List<int> sortedList = new List<int>();
            // The copy leaves the roster order above untouched. After SortByRatingDesc, the first
            // 25 entries get firstTeam: with 30 players, entries 0 to 24 are flagged and 5 keep
            // their initial value. Every id already has a status entry from the loop above, so the
            // indexer finds it.
            sortedList.AddRange(players);
            sortedList.Sort(CustomSort.SortByRatingDesc);
            for (int i = 0; i < sortedList.Count; i++)
            {
                if (i < 25)
                {
                    managedClub.PlayerStatus[sortedList[i]].firstTeam = true;
                }

            }

            managedClub.FormationID = Team.PickFormation(clubID);
            // g_tm[0] is a shared Team. Init overwrites its club id and aim and runs PickTeam,
            // then PickTactics. Lineup and tactics are copied out only after both calls.
            Team tm = Game.instance.g_tm[0];
            tm.clubid = clubID;
            tm.aim = 1; // always win

            Team.PickTeam(tm, managedClub.FormationID, Game.instance.CurrentDate, 0, -1, -1, true);
            Team.PickTactics(tm, 0, false, Game.instance.CurrentDate);
            for (int i = 0; i < 18; i++)
            {
                managedClub.Lineup[i] = tm.lineup[i];
            }
            for (int i = 0; i < 11; i++)
            {
                managedClub.PlyrInst[i] = 0;
            }
            managedClub.TacklingStyle = tm.tacklingstyle;
            managedClub.Mentality = tm.mentality;
            managedClub.PassingStyleID = tm.passingstyleid;
            managedClub.AttackingStyle = tm.attackingstyle;
            managedClub.TempoID = tm.tempoid;
            managedClub.PressingID = tm.pressingid;
            managedClub.CounterAttack = tm.counterattack;
            managedClub.MenBehindBall = tm.menbehindball;
            managedClub.TightMarking = tm.tightmarking;
            managedClub.PlayOffside = tm.playoffside;
            managedClub.UsePlaymaker = tm.useplaymaker;
            managedClub.UseTargetMan = tm.usetargetman;
            managedClub.Captain = tm.captain;
            managedClub.PenaltyTaker = tm.penaltytaker;
            managedClub.DeadballTaker = tm.deadballtaker;
            managedClub.CornerTaker = tm.cornertaker;
            managedClub.Playmaker = tm.playmaker;
            managedClub.TargetMan = tm.targetman;
            // Role fields hold lineup slots, so the ids are resolved only after Lineup is copied.
            // For example, Captain 3 gives CaptainID = Lineup[3].
            managedClub.CaptainID= managedClub.Lineup[managedClub.Captain];
            managedClub.PenaltyTakerID = managedClub.Lineup[managedClub.PenaltyTaker];
            managedClub.DeadballTakerID = managedClub.Lineup[managedClub.DeadballTaker];
            managedClub.CornerTakerID = managedClub.Lineup[managedClub.CornerTaker];
            managedClub.PlaymakerID = managedClub.Lineup[managedClub.Playmaker];
            managedClub.TargetManID = managedClub.Lineup[managedClub.TargetMan];


            // The season economy values use Game.instance.StartDate, while the starting balance
            // uses CurrentDate.
            managedClub.StartWages = Club.GetWages(clubID);
            managedClub.LeagueEconomy = new LeagueEconomy(clubID, Game.instance.StartDate);
            managedClub.TicketPrice = Economy.CalcClubTicketPrice(clubID, Game.instance.StartDate);
            managedClub.Attendance = Economy.CalcClubAttendance(clubID, Game.instance.StartDate);
            managedClub.TvMoney = Economy.CalcWeeklyTvMoney(clubID, Game.instance.StartDate);
            managedClub.StartBalance = Economy.CalcStartBalance(clubID, Game.instance.CurrentDate);

            managedClub.Balance = managedClub.StartBalance;

            // The opening balance is truncated to an int for the message.
            Messages.Add(1, new object[] { clubID, (int)managedClub.Balance });
        }
    }

    public static void NewSeason(ManagedClub managedClub)
    {
        // DateTime.MinValue tells the other overload to use the current game date.
        NewSeason(managedClub, DateTime.MinValue);
    }

    public static void NewSeason(ManagedClub managedclub, DateTime thedate)
    {
        // thedate is the beginning of the season and when economic values are calculated
        // for the season!
        if (thedate == DateTime.MinValue)
        {
            thedate = Game.instance.CurrentDate;

        }
        int clubid = managedclub.ClubID;

        bool first = false;

        // A clubless manager (id 0) skips all season work.
        if (clubid > 0)
        {
            int associd = Club.GetAssociationID(clubid);

            managedclub.LeagueEconomy = new LeagueEconomy(clubid, thedate);
            managedclub.TicketPrice = Economy.CalcClubTicketPrice(clubid, thedate);
            managedclub.Attendance = Economy.CalcClubAttendance(clubid, thedate);
            managedclub.TvMoney = Economy.CalcWeeklyTvMoney(clubid, thedate);
            // StartBalance is taken before this season's income is added. With 1,000,000 carried
            // over, 200,000 in season-ticket receipts and a 300,000 injection, StartBalance is
            // 1,000,000 and Balance ends at 1,500,000.
            managedclub.StartBalance = managedclub.Balance;
            // first must be read before the reset just below, which sets CurrentBalanceSheet to 0
            // and replaces the list with one fresh sheet. When first is true, no chairman
            // injection is paid.
            if (managedclub.CurrentBalanceSheet == 0)
            {
                first = true;
            }
            managedclub.CurrentBalanceSheet = 0;
            managedclub.BalanceSheet = new List<BalanceSheet>();
            managedclub.BalanceSheet.Add(new BalanceSheet());
            managedclub.BalanceSheet[managedclub.CurrentBalanceSheet].SeasonTicketReceipts = Economy.CalcSeasonTicketSales(clubid, thedate);
            managedclub.Balance = managedclub.Balance + managedclub.BalanceSheet[managedclub.CurrentBalanceSheet].SeasonTicketReceipts;
            if (!first)
            {
                // Only a quarter of the CalcChairmanInjection amount is booked and added to the
                // balance.
                managedclub.BalanceSheet[managedclub.CurrentBalanceSheet].CashInjection = Economy.CalcChairmanInjection(clubid, thedate) / 4;
                managedclub.Balance = managedclub.Balance + managedclub.BalanceSheet[managedclub.CurrentBalanceSheet].CashInjection;
                Messages.Add(806, new object[] { managedclub.BalanceSheet[managedclub.CurrentBalanceSheet].CashInjection, clubid });
            }
            Messages.Add(16, new object[] { clubid, managedclub.BalanceSheet[managedclub.CurrentBalanceSheet].SeasonTicketReceipts });
            Messages.Add(2, new object[] { Game.instance.CalculateBoardExpectations(thedate) });

            // Add message with what competition you will take part in when the season has started
            if (Game.instance.g_association.ContainsKey(associd))
            {
                // Null cup slots are skipped. Only cups of the club's association that still list
                // the club in InCup are checked, using the fixtures of their current round.
                List<Cup> cups = Game.instance.g_season.Cups;
                for (int count = cups.Count, i = 0; i < count; i++)
                {
                    Cup cup = cups[i];
                    if (cup == null)
                    {
                        continue;
                    }
                    if (cup.AssocID == associd)
                    {
                        if (cup.InCup.IndexOf(clubid) != -1)
                        {
                            Turn t = cup.Turn[cup.CurrentRound];
                            List<Fixture> fix = t.Fixture;
                            bool opponentFound = false;
                            for (int n = fix.Count, j = 0; j < n; j++)
                            {
                                int hm = -1;
                                // hm records whether the club is the first (0) or second (1) side
                                // of the fixture; the opponent is the other side. Rounds are
                                // reported 1-based as CurrentRound + 1, and the search stops at
                                // the first matching fixture.
                                if (fix[j].clubid[0] == clubid) hm = 0;
                                else if (fix[j].clubid[1] == clubid) hm = 1;
                                if (hm != -1)
                                {
                                    opponentFound = true;
                                    Messages.Add(505, new object[] { clubid, associd, cup.CompetitionID, cup.CurrentRound + 1, (hm == 0) ? fix[j].clubid[1] : fix[j].clubid[0], cup.NumRounds });
                                    RandomEvent.isCupDrawEvent(fix[j], associd, cup.CurrentRound + 1, clubid, (hm == 0) ? fix[j].clubid[1] : fix[j].clubid[0]);
                                    break;
                                }
                            }
                            // When the club is still in the cup but no current-round fixture
                            // includes it, a different message without an opponent is posted.
                            if (!opponentFound)
                            {
                                Messages.Add(500, new object[] { clubid, associd, cup.CompetitionID, cup.CurrentRound + 1 });
                            }
                        }
                    }
                }
            }
        }
    }
}
