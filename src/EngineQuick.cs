/*
 * Simulates a football fixture without a match engine. PlayFixture draws the score from the two
 * starting elevens' summed matchday ratings and uses the continental helpers to decide on a
 * penalty shootout. It then scatters substitutions, cards, injuries, goals and assists over
 * minutes 1 to 90. Along the way it fills the shared per-team stats in Game.instance.g_eq_tmstats,
 * which IsPlyOnPitch, performance ratings and FindMoM read afterwards. The helper methods assume
 * that PlayFixture has already reset those stats for the current fixture, so they only give
 * meaningful answers while it runs.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class EngineQuick
{
    /// <summary>
    /// Treats a continental tie as the final when the competition has a cup whose InCup list holds
    /// exactly two clubs; with no cup it returns false.
    /// </summary>
    public static bool IsContinentalFinal(Fixture fixture)
    {
        bool final = false;
        ContinentalComp comp = Game.instance.g_continentalCompetitions[fixture.competitionid];
        if (comp != null && comp.cup != null)
        {
            if (comp.cup.InCup.Count == 2)
            {
                final = true;
            }
        }
        return final;
    }

    /// <summary>
    /// Result bundle of IsContinentalSecondLeg; every flag stays false and firstLegFix stays null
    /// unless the fixture is found as a second leg.
    /// </summary>
    public class ContinentalSecondLegDetails
    {
        public bool isSecondLeg;
        /// <summary>
        /// The matching first-leg fixture, whose home club is this fixture's away club; its score
        /// feeds the aggregate check.
        /// </summary>
        public Fixture firstLegFix;
        /// <summary>
        /// Set when both the aggregate and the away goals are level, so a shootout decides the tie.
        /// </summary>
        public bool penaltiesRequired;
        /// <summary>
        /// Set when the aggregate is level but the away goals differ.
        /// </summary>
        public bool awayGoalWin;
    }       

    /// returns details on whether this fixture is the second leg of a 2 leg game
    public static ContinentalSecondLegDetails IsContinentalSecondLeg(Fixture fixture)
    {
        bool secondLeg = false;
        Fixture firstLegFix = null;
        bool awayGoal = false;
        bool penalties = false;
        // The checks below only run during the cup stage or while awaiting a cup draw, and never
        // for the final, which IsContinentalFinal handles instead.
        ContinentalComp comp = Game.instance.g_continentalCompetitions[fixture.competitionid];
        if (comp != null)
        {
            if (comp.Status == ContinentalCompStatus.CupStage || comp.Status == ContinentalCompStatus.AwaitingCupDraw)
            {
                bool finalGame = (comp.cup != null && comp.cup.InCup.Count == 2);
                if (!finalGame && comp.cup != null)
                {
                    List<Turn> allTurns = comp.cup.Turn;
                    int turnNo = 0;
                    bool found = false;
                    // Scans turns from the newest backwards for a fixture with the same home and
                    // away clubs; the found flag plus the break stop both loops at the first
                    // match. If nothing matches, turnNo stays 0 and the fixture is treated as a
                    // first leg.
                    for (int t = allTurns.Count - 1; t >= 0 && !found; --t)
                    {
                        Turn turn = allTurns[t];
                        for (int f = 0; f < turn.NumFixtures && !found; ++f)
                        {
                            Fixture tryFix = turn.Fixture[f];
                            if (tryFix.clubid[0] == fixture.clubid[0] && tryFix.clubid[1] == fixture.clubid[1])
                            {
                                turnNo = t;
                                found = true;
                                break;
                            }
                        }
                    }

                    // Turns come in pairs (0/1, 2/3, ...), so an odd turn index is the second leg
                    // and the turn just before it holds the first leg.
                    if (turnNo % 2 == 1)
                    {
                        // its the second leg
                        // get the first leg fix so we can determine if the away goal rule decides the game
                        Turn firstLegTurn = (Turn)allTurns[turnNo - 1];
                        firstLegFix = null;
                        secondLeg = true;
                        for (int i = 0; i < firstLegTurn.Fixture.Count; ++i)
                        {
                            Fixture tmp = (Fixture)firstLegTurn.Fixture[i];
                            // In the first leg the clubs were swapped, so the first leg's home
                            // club equals this fixture's away club.
                            if (tmp.clubid[0] == fixture.clubid[1])
                            {
                                firstLegFix = tmp;
                                break;
                            }
                        }
                        if (firstLegFix != null)
                        {
                            // if the aggregate is level, away goals decide the tie;
                            // if both teams scored the same number of away goals, it goes to pens.
                            int[] firstLegScores = firstLegFix.score;
                            // Despite the names, these are each club's aggregate goals: the home
                            // side here (A) scored fixture.score[0] at home and firstLegScores[1]
                            // away, and club B likewise. Example: leg 1 B 2-1 A, leg 2 A 1-0 B
                            // gives A 1+1=2 and B 0+2=2, so the aggregate is level.
                            int homeFix2Concedes = fixture.score[0] + firstLegScores[1];
                            int awayFix2Concedes = fixture.score[1] + firstLegScores[0];
                            if (homeFix2Concedes == awayFix2Concedes)
                            {
                                // With a level aggregate, club A's away goals (firstLegScores[1])
                                // are compared with club B's (fixture.score[1]). In the example
                                // above, 1 against 0 sets awayGoalWin; 1-1 in both legs gives 1
                                // against 1, so penalties are required.
                                if (firstLegScores[1] == fixture.score[1])
                                {
                                    penalties = true;
                                }
                                else
                                {
                                    awayGoal = true;
                                }
                            }
                        }
                    }
                }
            }
        }

        ContinentalSecondLegDetails result = new ContinentalSecondLegDetails();
        result.isSecondLeg = secondLeg;
        result.firstLegFix = firstLegFix;
        result.penaltiesRequired = penalties;
        result.awayGoalWin = awayGoal;

        return result;
    }

    /// <summary>
    /// Tells whether a minute slot of PlayFixture's event table is already taken: only an empty
    /// slot (0) returns false, and any set flag returns true. As a result, every event draw retries
    /// until it lands on a minute no earlier draw has used.
    /// </summary>
    public static bool IsTimeUsed(int eq_event_type, int eventtype)
    {
        if (eq_event_type == 0x0)
        {
            return false;	//THIS TIME IS FREE
        }

        if ((eq_event_type & 0x1) != 0     //RED CARD
            || (eq_event_type & 0x2) != 0) //YELLOW CARD
        {
            if (eventtype == 0x8) //GOAL
            {
                return true;
            }
        }

        return true;	//THIS TIME IS TAKEN
    }

    /// <summary>
    /// A player slot with timestart -1 never entered the match. Otherwise the check is inclusive at
    /// both ends, so a player subbed off at minute 60 and one subbed on at 60 both count as on the
    /// pitch at 60.
    /// </summary>
    public static bool IsPlyOnPitch(int teamix, int plyix, int time)
    {
        List<EngineQuick_TmStats> tmstats = Game.instance.g_eq_tmstats;
        if (tmstats[teamix].timestart[plyix] == -1)
        {
            return false;
        }

        if (time >= tmstats[teamix].timestart[plyix]
        && time <= tmstats[teamix].timefinnish[plyix])
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Picks a lineup slot index for a goal scorer. Slots are listed attackers first, then
    /// midfielders, defenders and goalkeepers, with the masks labelled in PlayFixture's
    /// substitution code, so low indices favour attackers.
    /// </summary>
    public static int GetGoalScorer(Team tm)
    {
        int num_attackers = 0;
        int[] linedup_attackers = new int[18];

        int x = 0;
        int tmp_size = tm.lineup.Length;

        for (int l = 0; l < tmp_size && x < linedup_attackers.Length; l++)
        {
            // Each pass appends matching slots until the 18-entry buffer is full. A player whose
            // position matches several masks is listed once per matching pass.
            if ((PlayerData.GetPosition(tm.lineup[l]) & 57344) != 0)
            {
                linedup_attackers[x++] = l;
            }
        }

        for (int l = 0; l < tmp_size && x < linedup_attackers.Length; l++)
        {
            if ((PlayerData.GetPosition(tm.lineup[l]) & 8176) != 0)
            {
                linedup_attackers[x++] = l;
            }
        }

        for (int l = 0; l < tmp_size && x < linedup_attackers.Length; l++)
        {
            if ((PlayerData.GetPosition(tm.lineup[l]) & 14) != 0)
            {
                linedup_attackers[x++] = l;
            }
        }

        for (int l = 0; l < tmp_size && x < linedup_attackers.Length; l++)
        {
            if ((PlayerData.GetPosition(tm.lineup[l]) & 1) != 0)
            {
                linedup_attackers[x++] = l;
                num_attackers++;
            }
        }

        int num_non_attackers = tmp_size - num_attackers;
        int ret_val = 0;
        int random_index = 0;

        try
        {
            // Taking a random value modulo a second random bound of 1 to tmp_size skews the index
            // towards 0. Example: with 18 lineup slots the inner draw gives a bound of 1 to 18,
            // and a bound of 3 only allows indices 0 to 2. Any exception from indexing is
            // swallowed, and the method then returns slot 0.
            random_index = (Game.instance.Random.GetRand() % (Game.instance.Random.GetRand() % tmp_size + 1));
            ret_val = linedup_attackers[random_index];
        }
        catch (Exception)
        {
        }

        return ret_val;
    }

    /// <summary>
    /// Picks a lineup slot index for an assist. The ordering is the reverse of GetGoalScorer:
    /// goalkeepers, defenders, midfielders, then attackers.
    /// </summary>
    public static int GetGoalAssist(Team tm, int scorer)
    {
        int num_attackers = 0;
        int[] linedup_attackers = new int[18];

        int x = 0;
        int tmp_size = tm.lineup.Length;

        for (int l = 0; l < tmp_size && x < linedup_attackers.Length; l++)
        {
            if ((PlayerData.GetPosition(tm.lineup[l]) & 1) != 0)
            {
                linedup_attackers[x++] = l;
                num_attackers++;
            }
        }

        for (int l = 0; l < tmp_size && x < linedup_attackers.Length; l++)
        {
            if ((PlayerData.GetPosition(tm.lineup[l]) & 14) != 0)
            {
                linedup_attackers[x++] = l;
            }
        }

        for (int l = 0; l < tmp_size && x < linedup_attackers.Length; l++)
        {
            if ((PlayerData.GetPosition(tm.lineup[l]) & 8176) != 0)
            {
                linedup_attackers[x++] = l;
            }
        }

        for (int l = 0; l < tmp_size && x < linedup_attackers.Length; l++)
        {
            if ((PlayerData.GetPosition(tm.lineup[l]) & 57344) != 0)
            {
                linedup_attackers[x++] = l;
            }
        }

        int num_non_attackers = tmp_size - num_attackers;
        int ret_val = 0;
        int random_index = 0;
        try
        {
            // The index is drawn from GetRand(1, num_non_attackers), where num_non_attackers is
            // the lineup size minus the counted goalkeepers. If indexing throws, the error is
            // logged and the first listed slot is used.
            random_index = Game.instance.Random.GetRand(1, num_non_attackers);
            ret_val = linedup_attackers[random_index];
        }
        catch (Exception)
        {
            Debug.LogError("EngineQuick::GetGoalAssist failed (index: " + random_index + ")");
            ret_val = linedup_attackers[0];
        }

        return ret_val;
    }

    /// <summary>
    /// Picks the lineup slot charged with an own goal. The list is ordered goalkeepers, defenders,
    /// midfielders, attackers, and the index uses the same low-skewed draw as GetGoalScorer, which
    /// favours keepers and defenders. Unlike the other pickers, it has no exception handling here.
    /// </summary>
    public static int GetOwnGoalScorer(Team tm)
    {
        int num_attackers = 0;
        int[] linedup_attackers = new int[18];

        int x = 0;
        int tmp_size = tm.lineup.Length;

        for (int l = 0; l < tmp_size && x < linedup_attackers.Length; l++)
        {
            if ((PlayerData.GetPosition(tm.lineup[l]) & 1) != 0)
            {
                linedup_attackers[x++] = l;
                num_attackers++;
            }
        }

        for (int l = 0; l < tmp_size && x < linedup_attackers.Length; l++)
        {
            if ((PlayerData.GetPosition(tm.lineup[l]) & 14) != 0)
            {
                linedup_attackers[x++] = l;
            }
        }

        for (int l = 0; l < tmp_size && x < linedup_attackers.Length; l++)
        {
            if ((PlayerData.GetPosition(tm.lineup[l]) & 8176) != 0)
            {
                linedup_attackers[x++] = l;
            }
        }

        for (int l = 0; l < tmp_size && x < linedup_attackers.Length; l++)
        {
            if ((PlayerData.GetPosition(tm.lineup[l]) & 57344) != 0)
            {
                linedup_attackers[x++] = l;
            }
        }

        int num_non_attackers = tmp_size - num_attackers;
        return linedup_attackers[(Game.instance.Random.GetRand() % (Game.instance.Random.GetRand() % tmp_size + 1))];
    }

    /// <summary>
    /// Chooses the man of the match from the performance values PlayFixture has just written, so it
    /// must run after the ratings pass. Only players with at least 45 minutes between start and
    /// finish qualify; unused substitutes have -1 and -1, which gives 0 minutes.
    /// </summary>
    public static int FindMoM()
    {
        List<EngineQuick_TmStats> tmstats = Game.instance.g_eq_tmstats;
        int TMPSIZE = 18;
        int best_ix = 0;
        int best_tm_ix = 0;
        int i = 0;

        int j = 0;
        int k = 0, l = 0;
        int time_on_pitch;
        int tmp_goals_scored = 0;

        for (; i < 2; i++)
        {
            for (int minperformance = 0; minperformance < TMPSIZE; minperformance++)
            {
                k = tmstats[i].timestart[minperformance];
                l = tmstats[i].timefinnish[minperformance];
                time_on_pitch = l - k;

                // j starts at 0, so a candidate needs a rating above 0. Equal ratings go to the
                // player with more goals, and otherwise the earlier slot keeps the award, with
                // team 0 scanned before team 1. If nobody qualifies, slot 0 of team 0 is chosen.
                if ((tmstats[i].performance[minperformance] > j) && (time_on_pitch >= 45))
                {
                    best_ix = minperformance;
                    best_tm_ix = i;
                    j = tmstats[i].performance[minperformance];
                    tmp_goals_scored = tmstats[i].goal[minperformance];
                }
                else if ((tmstats[i].performance[minperformance] == j)
                     && (time_on_pitch >= 45)
                     && (tmstats[i].goal[minperformance] > tmp_goals_scored) //PLAYER WITH THE BEST
                     )
                {
                    best_ix = minperformance;
                    best_tm_ix = i;
                    j = tmstats[i].performance[minperformance];
                    tmp_goals_scored = tmstats[i].goal[minperformance];
                }
            }
        }

        // Flags the winner in the shared stats and returns the player ID taken from the team's
        // lineup, not the slot index.
        tmstats[best_tm_ix].ismon[best_ix] = 1;

        return Game.instance.g_tm[best_tm_ix].lineup[best_ix];
    }

    /// <summary>
    /// Fills the fixture with a complete simulated result. It relies on Game.instance.g_tm holding
    /// the two teams in home/away order and reuses the shared g_eq_tmstats arrays as scratch state.
    /// </summary>
    public static void PlayFixture(Fixture fixture, DateTime fixturetime)
    {
        Game.instance.g_fixtureTime = fixturetime;

        List<EngineQuick_TmStats> tmstats = Game.instance.g_eq_tmstats;
        // Event tables indexed by minute. Cards, injuries and goals use minutes 1 to 90 and
        // substitutions 30 to 80, so index 0 is left unused. eq_event_type stores bit flags: 1
        // red, 2 yellow, 4 injury, 8 goal, 16 own goal, 32 substitution.
        int[] eq_event_type = new int[91];
        int[] eq_event_goaltype = new int[91];
        int[] eq_event_posgoaltype = new int[91];

        Team[] _tm = Game.instance.g_tm;

        int TMPSIZE = 18;

        // Any possession value means the fixture already has a result, so the fixture is left
        // untouched.
        if (fixture.possession[0] > 0 || fixture.possession[1] > 0)
        {
            //This fixtures result is invalid or it has possibly been played - please check it before re-playing
            return;
        }

        //INITIALIZING STUFF
        for (int team_count = 0; team_count < 2; team_count++)
        {
            for (int minperformance = 0; minperformance < TMPSIZE; minperformance++)
            {
                tmstats[team_count].performance[minperformance] = 0;
                tmstats[team_count].goal[minperformance] = 0;
                tmstats[team_count].assist[minperformance] = 0;
                tmstats[team_count].owngoal[minperformance] = 0;
                tmstats[team_count].red[minperformance] = 0;
                tmstats[team_count].yellow[minperformance] = 0;
                tmstats[team_count].injury[minperformance] = 0;
                tmstats[team_count].ismon[minperformance] = 0;
                // Slots 0 to 10 start the match and play the full 90 minutes until an event
                // shortens their time. Bench slots 11 to 17 start at -1, the "never on" marker
                // that IsPlyOnPitch and FindMoM check for.
                if (minperformance < 11)
                {
                    tmstats[team_count].timestart[minperformance] = 0;
                    tmstats[team_count].timefinnish[minperformance] = 90;
                }
                else
                {
                    tmstats[team_count].timestart[minperformance] = -1;
                    tmstats[team_count].timefinnish[minperformance] = -1;
                }
            }
        }

        // The event table is shared by both teams, so team 1's events avoid minutes already used
        // by team 0.
        for (int minperformance = 0; minperformance < 91; minperformance++)
        {
            eq_event_type[minperformance] = 0;
        }

        // choose a winner.
        int[] team_ratings = new int[2];
        // A missing lineup for either side skips the simulation and falls through to the 0-0
        // branch at the end.
        if (_tm[0].lineup != null && _tm[1].lineup != null)
        {
            team_ratings[0] = 0;
            team_ratings[1] = 0;
            for (int team_count = 0; team_count <= 1; team_count++)
            {
                fixture.formation[team_count] = new Formation();
                fixture.formation[team_count].formationid = _tm[team_count].formationid;
                fixture.formation[team_count].clubid = _tm[team_count].clubid;
                fixture.formation[team_count].time = 0;

                // A team's rating is the sum of the matchday ratings of its starting eleven. Each
                // lineup player ID is matched against the club's player list, and the rating at
                // the same index is added.
                List<int> clubPlayerData = ClubPlayer.GetPlayers(_tm[team_count].clubid);
                int[] ratings = null;
                try
                {
                    ratings = Game.instance.g_ClubPlayer[_tm[team_count].clubid].matchdayratings;
                }
                catch (Exception e)
                {
                    Debug.LogError("EngineQuick Playfixture error:" + e.Message);
                }
                int numPlayers = Game.instance.g_ClubPlayer[_tm[team_count].clubid].NumPlys;
                for (int first11 = 0; first11 < 11; first11++)
                {
                    for (int allPlayers = 0; allPlayers < numPlayers; allPlayers++)
                    {
                        if (_tm[team_count].lineup[first11] == clubPlayerData[allPlayers])
                        {
                            team_ratings[team_count] += ratings[allPlayers];
                        }
                    }
                }
            }

            // try to work out match result based on team ratings
            fixture.score[0] = 0;
            fixture.score[1] = 0;

            // Because % and * have equal precedence, these evaluate as ((r % 100) * k) / 130. The
            // stronger side gets 0 to 5 goals (99*7/130 = 5) and the weaker 0 to 2 (99*3/130 = 2).
            // Equal ratings give both sides the same 0 to 3.
            if (team_ratings[0] > team_ratings[1])
            {
                fixture.score[0] = ((Game.instance.Random.GetRand() % 100 * 7) / 130);
                fixture.score[1] = ((Game.instance.Random.GetRand() % 100 * 3) / 130);

            }
            else if (team_ratings[1] > team_ratings[0])
            {
                fixture.score[1] = ((Game.instance.Random.GetRand() % 100 * 7) / 130);
                fixture.score[0] = ((Game.instance.Random.GetRand() % 100 * 3) / 130);
            }
            else
            {
                fixture.score[0] = ((Game.instance.Random.GetRand() % 100 * 5) / 130);
                fixture.score[1] = fixture.score[0];
            }

            // do we need pens?
            bool penalties = false;
            // is this a continental cup match?
            if (fixture.score[0] == fixture.score[1])
            {
                // Type 3 draws always go to penalties. Continental (type 4) draws go to penalties
                // here only when the fixture is the final.
                if (fixture.competitiontype == 3)
                {
                    // always pens
                    penalties = true;
                }
                else if (fixture.competitiontype == 4)   // continental
                {
                    // pens only if final of cup or if second leg of cup game is level after aggregate
                    penalties = IsContinentalFinal(fixture);
                }
            }

            // The second-leg check runs for every continental match not already sent to penalties,
            // drawn or not, because the aggregate can be level even when this leg was not. It
            // reads fixture.score, so it must come after the score is set.
            if (fixture.competitiontype == 4)   // continental
            {
                // pens only if final of cup or if second leg of cup game is level after aggregate
                if (!penalties)
                {
                    ContinentalSecondLegDetails secLegDetails = IsContinentalSecondLeg(fixture);
                    penalties = secLegDetails.penaltiesRequired;
                }
            }

            if (penalties)
            {
                // generate a penalty shootout score...
                int[] scores = Helpers.GetPenScore(Game.instance.Random.GetRand() % 100, (Game.instance.Random.GetRand() % 2) == 0 ? true : false);
                fixture.pen[0] = scores[0];
                fixture.pen[1] = scores[1];
            }

            // pwin encodes the result for later steps: 0 home win, 1 away win, 2 draw. A shootout
            // does not change it.
            int pwin = 0; // home draw away
            if (fixture.score[0] > fixture.score[1])
            {
                pwin = 0;
            }
            else if (fixture.score[0] < fixture.score[1])
            {
                pwin = 1;
            }
            else
            {
                pwin = 2;
            }

            int gdiff = 0;
            // Marks a heavy win. The margin must reach a threshold of 3 or 4, and each side's test
            // draws its own threshold. Example: 4-1 counts only when the draw gives 3.
            if (fixture.score[0] >= fixture.score[1] + (3 + Game.instance.Random.GetRand() % 2)
                    || fixture.score[1] >= fixture.score[0] + (3 + Game.instance.Random.GetRand() % 2))
            {
                gdiff = 1;
            }
            else
            {
                gdiff = 0;
            }

            //RANDOMIZING CARDS_INJURIES_GOLES_SUBSTITUTIONS...
            int cards_randomizer = 0;
            int tmp_size = 0;

            int tmp_card_max = 0, tmp_inj_max = 0, tmp_penalty_ratio, tmp_deadball_ratio_b, tmp_deadball_ratio_g;
            int runtotalRatio = 0;
            int tmp_num_goals_r = 0;
            int tmp_num_yell_r = 0;
            int tmp_num_inj_r = 0;
            int tmp_num_off_goals_r = 0;
            int tmp_num_sub_r = 0;
            int tmp_num_red_r = 0;
            int tmp_goal_r = 0, tmp_yell_r = 0, tmp_inj_r = 0, tmp_off_goal_r = 0;
            int tmp_assist_r = 0, tmp_red_r = 0;
            for (int team_count = 0; team_count < 2; team_count++)
            {
                if ((cards_randomizer == 1)
                        && ((Game.instance.Random.GetRand() % 4) == 0)
                   )
                {
                    tmp_card_max = 80;
                    tmp_inj_max = 3;
                }
                else
                {
                    // Base odds per trial: a red card is 1 in tmp_card_max (160), and a yellow
                    // card, despite the name, is 1 in tmp_inj_max (6).
                    tmp_card_max = 160;
                    tmp_inj_max = 6;
                }

                //ADJUST RATIOS ACCORDING TO TEAM TACTICAL STYLE...
                if (_tm[team_count].tacklingstyle > 3)
                {
                    runtotalRatio = (_tm[team_count].tacklingstyle - 3);
                    tmp_card_max = tmp_card_max - (20 * runtotalRatio);
                    tmp_inj_max = tmp_inj_max - ((2 * runtotalRatio));
                }

                if (_tm[team_count].tacklingstyle < 3)
                {
                    runtotalRatio = (3 - _tm[team_count].tacklingstyle);
                    tmp_card_max = tmp_card_max + (20 * runtotalRatio);
                    tmp_inj_max = tmp_inj_max + ((2 * runtotalRatio));
                }

                tmp_penalty_ratio = 25;
                tmp_deadball_ratio_b = 10;
                tmp_deadball_ratio_g = 10;

                // The opponent's tackling style sets how often this team's goals come from
                // penalties and dead balls. Example: an opponent with style 5 gives a penalty
                // divisor of 23 and dead-ball divisors of 8.
                if (_tm[1 - team_count].tacklingstyle > 3)
                {
                    runtotalRatio = (_tm[1 - team_count].tacklingstyle - 3);	//used as temp only
                    tmp_penalty_ratio = tmp_penalty_ratio - runtotalRatio;
                    tmp_deadball_ratio_g = tmp_deadball_ratio_g - runtotalRatio;
                    tmp_deadball_ratio_b = tmp_deadball_ratio_b - runtotalRatio;
                }

                if (_tm[1 - team_count].tacklingstyle < 3)
                {
                    runtotalRatio = (3 - _tm[1 - team_count].tacklingstyle);	//used as temp only
                    tmp_penalty_ratio = tmp_penalty_ratio + runtotalRatio;
                    tmp_deadball_ratio_g = tmp_deadball_ratio_g + runtotalRatio;
                    tmp_deadball_ratio_b = tmp_deadball_ratio_b + runtotalRatio;
                }

                // Up to three substitution trials per team, each taken with 1 in 6 odds, at
                // minutes 30 to 80.
                for (int card_count = 0; card_count < 3; card_count++)
                {
                    //RANDOMIZING SUBSTITUTIONS
                    if ((Game.instance.Random.GetRand() % 6) == 0)
                    {
                        tmp_num_sub_r = (Game.instance.Random.GetRand() % 51) + 30;
                        while (IsTimeUsed(eq_event_type[tmp_num_sub_r], 32)) //SUBSTITUTION
                        {
                            tmp_num_sub_r = (Game.instance.Random.GetRand() % 51) + 30;
                        }

                        // The player going off is drawn from outfield slots 1 to 10 and must still
                        // be due to finish at 90, so nobody already replaced or sent off is
                        // picked.
                        tmp_off_goal_r = (Game.instance.Random.GetRand() % (TMPSIZE - 8)) + 1;
                        while (tmstats[team_count].timefinnish[tmp_off_goal_r] < 90)
                        {
                            tmp_off_goal_r = (Game.instance.Random.GetRand() % (TMPSIZE - 8)) + 1;
                        }

                        int postype = 0;

                        if ((PlayerData.GetPosition(_tm[team_count].lineup[tmp_off_goal_r]) & 14) != 0)
                        {
                            postype = 14;       //DEFENDER
                        }
                        else if ((PlayerData.GetPosition(_tm[team_count].lineup[tmp_off_goal_r]) & 8176) != 0)
                        {
                            postype = 8176;     //MIDFIELDER
                        }
                        else if ((PlayerData.GetPosition(_tm[team_count].lineup[tmp_off_goal_r]) & 57344) != 0)
                        {
                            postype = 57344;    //ATTACKER
                        }

                        int subfound = 0;

                        // Takes the first bench player of the same position group who has not yet
                        // played and is not a goalkeeper. If postype stayed 0 nothing matches, and
                        // the fallback below is used.
                        for (tmp_num_off_goals_r = 11; tmp_num_off_goals_r < TMPSIZE; tmp_num_off_goals_r++)
                        {
                            tmp_goal_r = tmp_num_off_goals_r;

                            if (!PlayerData.PlayerExists(_tm[team_count].lineup[tmp_goal_r])
                            || _tm[team_count].lineup[tmp_goal_r] == 0)
                            {
                                Debug.LogError("*** player data undefined - ic1: " + team_count + " plyon: " + tmp_goal_r + " lineup count:" + _tm[team_count].lineup.Length + " lineup-pid: " + _tm[team_count].lineup[tmp_goal_r] + " ***");
                            }
                            else
                            {
                                if ((PlayerData.GetPosition(_tm[team_count].lineup[tmp_goal_r]) & 1)
                                    != 0)
                                {
                                    continue; //SUBSTITUTING A GOALKEEPER
                                }

                                if (((PlayerData.GetPosition(_tm[team_count].lineup[tmp_goal_r]) & postype) != 0)
                                    && (tmstats[team_count].timestart[tmp_goal_r] == -1))
                                {
                                    subfound = 1;	//SWITCH WTH THE FIRST PLAYER OF THE SAME POSITION TYPE THAT HE IS NOT ON THE FIRST 11 AND THAT HE IS NOT A GK
                                    break;
                                }
                            }
                        }

                        if (subfound == 0)
                        {
                            //just bring one of the bench boys
                            tmp_num_off_goals_r = (Game.instance.Random.GetRand() % 3) + 11;

                            bool gotnotfirst11 = false;
                            // Checks slots 0 to 13 for any unused non-goalkeeper. Starters all
                            // have timestart 0, so in practice this tests bench slots 11 to 13,
                            // the only ones the fallback draw can return. If none is left, the
                            // break ends every remaining substitution trial for this team.
                            for (int i = 0; i < 14; i++)
                            {
                                if (tmstats[team_count].timestart[i] == -1
                                        && (PlayerData.GetPosition(_tm[team_count].lineup[i]) & 1) == 0)
                                {
                                    gotnotfirst11 = true;
                                }
                            }

                            if (gotnotfirst11 == false)
                            {
                                break;
                            }

                            while (
                                        (tmstats[team_count].timestart[tmp_num_off_goals_r] != -1)
                                        ||
                                        ((PlayerData.GetPosition(_tm[team_count].lineup[tmp_num_off_goals_r]) & 1) != 0)
                            )
                            {
                                tmp_num_off_goals_r = (Game.instance.Random.GetRand() % 3) + 11;
                            }
                        }

                        fixture.sub.Add(new Sub());
                        tmp_goal_r = fixture.sub.Count - 1;

                        fixture.sub[tmp_goal_r].playeroffid = _tm[team_count].lineup[tmp_off_goal_r];
                        fixture.sub[tmp_goal_r].playeronid = _tm[team_count].lineup[tmp_num_off_goals_r];
                        fixture.sub[tmp_goal_r].time = tmp_num_sub_r;

                        tmp_goal_r++;

                        //INIT OF SUBST
                        tmstats[team_count].timefinnish[tmp_off_goal_r] = tmp_num_sub_r;

                        tmstats[team_count].timestart[tmp_num_off_goals_r] = tmp_num_sub_r;
                        tmstats[team_count].timefinnish[tmp_num_off_goals_r] = 90;
                        //END OF SUBST
                        eq_event_type[tmp_num_sub_r] |= 32; //SUBSTITUTION
                    }
                }

                // Six red-card trials per team. The player is drawn from slots 1 to 17 and redrawn
                // until one is on the pitch at the chosen minute; a red card ends his time at that
                // minute.
                for (int card_count = 0; card_count < 6; card_count++)
                {
                    //RANDOMIZING RED CARDS
                    if ((Game.instance.Random.GetRand() % tmp_card_max) == 0)
                    {
                        tmp_num_red_r = (Game.instance.Random.GetRand() % 90) + 1;
                        while (IsTimeUsed(eq_event_type[tmp_num_red_r], 1)) //RED CARD
                        {
                            tmp_num_red_r = (Game.instance.Random.GetRand() % 90) + 1;
                        }

                        tmp_red_r = (Game.instance.Random.GetRand() % (TMPSIZE - 1)) + 1;

                        while (!IsPlyOnPitch(team_count, tmp_red_r, tmp_num_red_r))
                        {
                            tmp_red_r = (Game.instance.Random.GetRand() % (TMPSIZE - 1)) + 1;
                        }

                        fixture.red.Add(new GameEvent());
                        tmp_goal_r = fixture.red.Count - 1;
                        fixture.red[tmp_goal_r].playerid = _tm[team_count].lineup[tmp_red_r];
                        fixture.red[tmp_goal_r].time = tmp_num_red_r;

                        tmp_goal_r++;

                        //INIT OF RED CARD
                        tmstats[team_count].red[tmp_red_r] = 1;
                        tmstats[team_count].timefinnish[tmp_red_r] = tmp_num_red_r;
                        eq_event_type[tmp_num_red_r] |= 1; //RED CARD
                        //END OF RED CARD
                    }
                }

                for (int card_count = 0; card_count < 6; card_count++)
                {
                    //RANDOMIZING YELLOW CARDS
                    if ((Game.instance.Random.GetRand() % tmp_inj_max) == 0)
                    {
                        tmp_num_yell_r = (Game.instance.Random.GetRand() % 90) + 1;
                        while (IsTimeUsed(eq_event_type[tmp_num_yell_r], 2)) //YELLOW CARD
                        {
                            tmp_num_yell_r = (Game.instance.Random.GetRand() % 90) + 1;
                        }

                        tmp_yell_r = (Game.instance.Random.GetRand() % (TMPSIZE - 1)) + 1;
                        while (!IsPlyOnPitch(team_count, tmp_yell_r, tmp_num_yell_r))
                        {
                            tmp_yell_r = (Game.instance.Random.GetRand() % (TMPSIZE - 1)) + 1;
                        }

                        // A player already sent off gets no further card. This trial is dropped
                        // without picking anyone else.
                        if (tmstats[team_count].red[tmp_yell_r] > 0)
                        {
                            continue; //send off
                        }

                        if (tmstats[team_count].yellow[tmp_yell_r] == 0)
                        {
                            fixture.yellow.Add(new GameEvent());
                            tmp_goal_r = fixture.yellow.Count - 1;
                            fixture.yellow[tmp_goal_r].playerid = _tm[team_count].lineup[tmp_yell_r];
                            fixture.yellow[tmp_goal_r].time = tmp_num_yell_r;
                            tmp_goal_r++;

                            tmstats[team_count].yellow[tmp_yell_r] = 1;
                            eq_event_type[tmp_num_yell_r] |= 2; //YELLOW CARD
                        }
                        else //RED CARD
                        {
                            fixture.yellow.Add(new GameEvent());
                            tmp_goal_r = fixture.yellow.Count - 1;
                            fixture.yellow[tmp_goal_r].playerid = _tm[team_count].lineup[tmp_yell_r];
                            fixture.yellow[tmp_goal_r].time = tmp_num_yell_r;
                            tmp_goal_r++;

                            tmstats[team_count].yellow[tmp_yell_r]++;
                            eq_event_type[tmp_num_yell_r] |= 2; //YELLOW CARD

                            //RED...
                            fixture.red.Add(new GameEvent());
                            tmp_red_r = fixture.red.Count - 1;
                            fixture.red[tmp_red_r].playerid = _tm[team_count].lineup[tmp_yell_r];
                            fixture.red[tmp_red_r].time = tmp_num_yell_r;
                            tmp_red_r++;

                            //INIT OF RED CARD
                            tmstats[team_count].red[tmp_yell_r] = 1;
                            tmstats[team_count].timefinnish[tmp_yell_r] = tmp_num_yell_r;
                            eq_event_type[tmp_num_yell_r] |= 1; //RED CARD
                            //END OF RED CARD
                        }
                    }
                }

                // do a limited number of injuries, based on whether we are domestic league or continental cup
                bool injuriesAllowedForFixture = true;

                // Continental fixtures get no injuries. If a user club exists, other fixtures get
                // injuries only when both clubs belong to the user club's association.
                if (fixture.competitiontype == 4)
                {
                    injuriesAllowedForFixture = false;
                }
                else
                {
                    // if there is a user club, only allow injuries in fixtures of the user club's association
                    int usrClubId = Game.GetCurrentUserClubID();
                    if (usrClubId != 0)
                    {
                        int usrAssocId = Club.GetAssociationID(usrClubId);
                        if (Club.GetAssociationID(fixture.clubid[0]) != usrAssocId || Club.GetAssociationID(fixture.clubid[1]) != usrAssocId)
                        {
                            injuriesAllowedForFixture = false;
                        }
                    }
                }


                if (injuriesAllowedForFixture)
                {
                    for (int card_count = 0; card_count < 6; card_count++)
                    {
                        //RANDOMIZING INJURIES
                        if ((Game.instance.Random.GetRand() % 24) == 0)
                        {
                            tmp_num_inj_r = (Game.instance.Random.GetRand() % 90) + 1;

                            while (IsTimeUsed(eq_event_type[tmp_num_inj_r], 4)) //INJURY
                            {
                                tmp_num_inj_r = (Game.instance.Random.GetRand() % 90) + 1;
                            }

                            tmp_inj_r = (Game.instance.Random.GetRand() % (TMPSIZE - 1)) + 1;

                            while (!IsPlyOnPitch(team_count, tmp_inj_r, tmp_num_inj_r))
                            {
                                tmp_inj_r = (Game.instance.Random.GetRand() % (TMPSIZE - 1)) + 1;
                            }

                            fixture.injury.Add(new Injury());
                            tmp_goal_r = fixture.injury.Count - 1;
                            fixture.injury[tmp_goal_r].playerid = _tm[team_count].lineup[tmp_inj_r];
                            fixture.injury[tmp_goal_r].time = tmp_num_inj_r;
                            // Gives 2 to 84 games, heavily weighted to short lengths by the nested
                            // modulos. Example: an inner draw of 10 caps the next at 0 to 10,
                            // which caps the final term at no more than 10. The injury type is
                            // picked among the IDs listed for that length, or 0 if there are none.
                            fixture.injury[tmp_goal_r].length = (Game.instance.Random.GetRand() % (Game.instance.Random.GetRand() % (Game.instance.Random.GetRand() % 83 + 1) + 1)) + 2;
                            List<int> injuryData = InjuriesData.GetInjuryIDsFromLength(fixture.injury[tmp_goal_r].length);
                            if (injuryData.Count > 0)
                            {
                                fixture.injury[tmp_goal_r].type = injuryData[(Game.instance.Random.GetRand() % injuryData.Count)];
                            }
                            else
                            {
                                fixture.injury[tmp_goal_r].type = 0;
                            }
                            tmp_goal_r++;

                            //INIT OF INJURY
                            tmstats[team_count].injury[tmp_inj_r] = 1;
                            tmstats[team_count].timefinnish[tmp_inj_r] = tmp_num_inj_r;
                            eq_event_type[tmp_num_inj_r] |= 4; //INJURY
                        }
                        //END OF INJURY
                    }
                }

                //*****goals*****
                for (int card_count = 0; card_count < fixture.score[team_count]; card_count++)
                {
                    //RANDOMIZING OWN GOALS
                    if ((Game.instance.Random.GetRand() % (60 * 4)) == 0)
                    {
                        tmp_num_off_goals_r = (Game.instance.Random.GetRand() % 90) + 1;
                        while (IsTimeUsed(eq_event_type[tmp_num_off_goals_r], 16)) //OWN-GOAL
                        {
                            tmp_num_off_goals_r = (Game.instance.Random.GetRand() % 90) + 1;
                        }

                        // The own-goal player comes from the opposing lineup and must be on the
                        // pitch at that minute. The goal is stored with type 4 and counted in the
                        // opponent's owngoal stat.
                        tmp_goal_r = GetOwnGoalScorer(_tm[1 - team_count]);
                        while (!IsPlyOnPitch(1 - team_count, tmp_goal_r, tmp_num_off_goals_r))
                        {
                            tmp_goal_r = GetOwnGoalScorer(_tm[1 - team_count]);
                        }

                        eq_event_type[tmp_num_off_goals_r] |= 16; //OWN-GOAL
                        eq_event_goaltype[tmp_num_off_goals_r] = 4;     //own goal
                        eq_event_posgoaltype[tmp_num_off_goals_r] = 0;

                        fixture.goal.Add(new Goal());
                        tmp_size = fixture.goal.Count - 1;
                        fixture.goal[tmp_size].playerid = _tm[1 - team_count].lineup[tmp_goal_r];
                        fixture.goal[tmp_size].time = tmp_num_off_goals_r;
                        fixture.goal[tmp_size].type = eq_event_goaltype[tmp_num_off_goals_r];
                        tmstats[1 - team_count].owngoal[tmp_goal_r]++;	//saved to team that is not doing goal
                    }
                    else
                    {
                        //RANDOMIZING GOALS
                        tmp_num_goals_r = (Game.instance.Random.GetRand() % 90) + 1;
                        while (IsTimeUsed(eq_event_type[tmp_num_goals_r], 8)) //GOAL
                        {
                            tmp_num_goals_r = (Game.instance.Random.GetRand() % 90) + 1;
                        }

                        eq_event_type[tmp_num_goals_r] |= 8; //GOAL

                        // The penalty, dead-ball and corner takers are lineup slot indices, used
                        // directly with IsPlyOnPitch and lineup[]. Each option needs its odds to
                        // hit and the taker to be on the pitch at that minute; otherwise the next
                        // option is tried.
                        if ((Game.instance.Random.GetRand() % tmp_penalty_ratio) == 0
                                && IsPlyOnPitch(team_count, _tm[team_count].penaltytaker, tmp_num_goals_r))
                        {
                            //PENALTY GOAL...
                            tmp_goal_r = _tm[team_count].penaltytaker;
                            eq_event_goaltype[tmp_num_goals_r] = 1;
                            eq_event_posgoaltype[tmp_num_goals_r] = 0;
                        }
                        else if ((Game.instance.Random.GetRand() % tmp_deadball_ratio_b) == 0
                                && IsPlyOnPitch(team_count, _tm[team_count].deadballtaker, tmp_num_goals_r))
                        {
                            //DEAD BALL GOAL...
                            tmp_goal_r = _tm[team_count].deadballtaker;
                            eq_event_goaltype[tmp_num_goals_r] = 2;
                            eq_event_posgoaltype[tmp_num_goals_r] = 0;
                        }
                        else if ((Game.instance.Random.GetRand() % 4000) == 0
                                && IsPlyOnPitch(team_count, _tm[team_count].cornertaker, tmp_num_goals_r))
                        {
                            //CORNER GOAL...
                            tmp_goal_r = _tm[team_count].cornertaker;
                            eq_event_goaltype[tmp_num_goals_r] = 3;
                            eq_event_posgoaltype[tmp_num_goals_r] = 0;
                        }
                        else
                        {
                            // Only open-play goals (type 0) get an assist. The assister is the
                            // dead-ball taker (type 1), the corner taker (type 2) or a
                            // GetGoalAssist pick (type 0), and must be on the pitch and differ
                            // from the scorer.
                            tmp_goal_r = GetGoalScorer(_tm[team_count]);
                            while (!IsPlyOnPitch(team_count, tmp_goal_r, tmp_num_goals_r))
                            {
                                tmp_goal_r = GetGoalScorer(_tm[team_count]);
                            }

                            eq_event_goaltype[tmp_num_goals_r] = 0;

                            if ((Game.instance.Random.GetRand() % tmp_deadball_ratio_g) == 0
                                    && IsPlyOnPitch(team_count, _tm[team_count].deadballtaker, tmp_num_goals_r)
                                    && _tm[team_count].deadballtaker != tmp_goal_r)
                            {
                                tmp_assist_r = _tm[team_count].deadballtaker;
                                eq_event_posgoaltype[tmp_num_goals_r] = 1;
                            }
                            else if ((Game.instance.Random.GetRand() % 25) == 0
                                     && IsPlyOnPitch(team_count, _tm[team_count].cornertaker, tmp_num_goals_r)
                                     && _tm[team_count].cornertaker != tmp_goal_r)
                            {
                                tmp_assist_r = _tm[team_count].cornertaker;
                                eq_event_posgoaltype[tmp_num_goals_r] = 2;
                            }
                            else
                            {
                                tmp_assist_r = GetGoalAssist(_tm[team_count], tmp_goal_r);
                                while (!IsPlyOnPitch(team_count, tmp_assist_r, tmp_num_goals_r)
                                        || tmp_assist_r == tmp_goal_r)
                                {
                                    tmp_assist_r = GetGoalAssist(_tm[team_count], tmp_goal_r);
                                }

                                eq_event_posgoaltype[tmp_num_goals_r] = 0;
                            }


                            fixture.assist.Add(new Assist());
                            tmp_off_goal_r = fixture.assist.Count - 1;
                            fixture.assist[tmp_off_goal_r].playerid = _tm[team_count].lineup[tmp_assist_r];
                            fixture.assist[tmp_off_goal_r].time = tmp_num_goals_r;
                            fixture.assist[tmp_off_goal_r].type = eq_event_posgoaltype[tmp_num_goals_r];

                            tmstats[team_count].assist[tmp_assist_r]++;
                            tmp_off_goal_r++;
                        }

                        fixture.goal.Add(new Goal());
                        tmp_size = fixture.goal.Count - 1;
                        fixture.goal[tmp_size].playerid = _tm[team_count].lineup[tmp_goal_r];
                        fixture.goal[tmp_size].time = tmp_num_goals_r;
                        fixture.goal[tmp_size].type = eq_event_goaltype[tmp_num_goals_r];

                        tmstats[team_count].goal[tmp_goal_r]++;
                    }
                    tmp_size++;
                }

            }

            //ADDING VALUE PERFORMANCE..
            for (int first11 = 0; first11 < _tm[0].lineup.Length; first11++)
            {
                fixture.tm1_playerid[first11] = _tm[0].lineup[first11];
                fixture.tm1_timestarted[first11] = tmstats[0].timestart[first11];
                fixture.tm1_timefinished[first11] = tmstats[0].timefinnish[first11];

                if (fixture.tm1_timestarted[first11] >= 0)
                {
                    if (pwin == 0)
                    {
                        tmp_goal_r = 6 + (Game.instance.Random.GetRand() % 3 + Game.instance.Random.GetRand() % 3);
                    }
                    else if (pwin == 1)
                    {
                        tmp_goal_r = 5 + (Game.instance.Random.GetRand() % 2 + Game.instance.Random.GetRand() % 3);
                    }
                    else if (pwin == 2)
                    {
                        tmp_goal_r = 5 + (Game.instance.Random.GetRand() % 3 + Game.instance.Random.GetRand() % 3);
                    }

                    if (gdiff == 1)
                    {
                        tmp_goal_r = tmp_goal_r + Game.instance.Random.GetRand() % 2;

                        if (tmp_goal_r > 10)
                        {
                            tmp_goal_r = 10;
                        }
                    }

                    if (tmstats[0].owngoal[first11] > 0)
                    {//substract point if he scored an own goal
                        tmp_goal_r = tmp_goal_r - 1;
                    }

                    // A red card forces the rating to the floor of 3, while an own goal or a
                    // yellow costs a point. Goal bonuses come after the floor. Example: a winner
                    // on 8 with a yellow and a hat-trick ends on 7+2 = 9.
                    if (tmstats[0].red[first11] > 0)
                    {
                        tmp_goal_r = -2;
                    }
                    else if (tmstats[0].yellow[first11] > 0)
                    {
                        tmp_goal_r = tmp_goal_r - 1;
                    }

                    if (tmp_goal_r < 3)
                    {
                        tmp_goal_r = 3;
                    }

                    if (tmstats[0].goal[first11] > 0)
                    {
                        tmp_goal_r += 1;
                    }
                    if (tmstats[0].goal[first11] >= 3) //hat-trick
                    {
                        tmp_goal_r += 1;
                    }

                    if (tmp_goal_r > 10)
                    {
                        tmp_goal_r = 10;
                    }
                }
                else
                {
                    tmp_goal_r = 0;
                }
                tmstats[0].performance[first11] = tmp_goal_r;
                fixture.tm1_performance[first11] = tmp_goal_r;
            }

            // Same rating rules as for team 0, with the win and loss bases swapped.
            tmp_size = _tm[1].lineup.Length;
            for (int first11 = 0; first11 < tmp_size; first11++)
            {
                fixture.tm2_playerid[first11] = _tm[1].lineup[first11];
                fixture.tm2_timestarted[first11] = tmstats[1].timestart[first11];
                fixture.tm2_timefinished[first11] = tmstats[1].timefinnish[first11];

                if (fixture.tm2_timestarted[first11] >= 0)
                {
                    if (pwin == 1)
                    {
                        tmp_goal_r = 6 + (Game.instance.Random.GetRand() % 3 + Game.instance.Random.GetRand() % 3);
                    }
                    else if (pwin == 0)
                    {
                        tmp_goal_r = 5 + (Game.instance.Random.GetRand() % 2 + Game.instance.Random.GetRand() % 3);
                    }
                    else if (pwin == 2)
                    {
                        tmp_goal_r = 5 + (Game.instance.Random.GetRand() % 3 + Game.instance.Random.GetRand() % 3);
                    }

                    if (gdiff == 1)
                    {
                        tmp_goal_r = tmp_goal_r + Game.instance.Random.GetRand() % 2;

                        if (tmp_goal_r > 10)
                        {
                            tmp_goal_r = 10;
                        }
                    }

                    if (tmstats[1].owngoal[first11] > 0)
                    {//substract point if he scored an own goal
                        tmp_goal_r = tmp_goal_r - 1;
                    }

                    if (tmstats[1].red[first11] > 0)
                    {
                        tmp_goal_r = -2;
                    }
                    else if (tmstats[1].yellow[first11] > 0)
                    {
                        tmp_goal_r = tmp_goal_r - 1;
                    }

                    if (tmp_goal_r < 3)
                    {
                        tmp_goal_r = 3;
                    }

                    if (tmstats[1].goal[first11] > 0)
                    {
                        tmp_goal_r += 1;
                    }
                    if (tmstats[1].goal[first11] >= 3) //hat-trick
                    {
                        tmp_goal_r += 1;
                    }

                    if (tmp_goal_r > 10)
                    {
                        tmp_goal_r = 10;
                    }
                }
                else
                {
                    tmp_goal_r = 0;
                }
                tmstats[1].performance[first11] = tmp_goal_r;
                fixture.tm2_performance[first11] = tmp_goal_r;
            }

            //ADDING POSSESSION RATIOS
            if (pwin == 0)
            {
                if (gdiff == 1)
                {
                    fixture.possession[0] = 70 - (Game.instance.Random.GetRand() % ((Game.instance.Random.GetRand() % 25) + 1));
                    fixture.shotsongoal[0] = 12 + (Game.instance.Random.GetRand() % 5 + Game.instance.Random.GetRand() % 5);
                }
                else
                {
                    fixture.possession[0] = 65 - (Game.instance.Random.GetRand() % ((Game.instance.Random.GetRand() % 20) + 1));
                    fixture.shotsongoal[0] = 9 + (Game.instance.Random.GetRand() % 5 + Game.instance.Random.GetRand() % 5);
                }

                fixture.possession[1] = 100 - fixture.possession[0];
                fixture.shotsongoal[1] = 4 + (Game.instance.Random.GetRand() % 6 + Game.instance.Random.GetRand() % 6);
            }
            else if (pwin == 1)
            {
                if (gdiff == 1)
                {
                    fixture.possession[1] = 70 - (Game.instance.Random.GetRand() % (Game.instance.Random.GetRand() % 25 + 1));
                    fixture.shotsongoal[1] = 12 + (Game.instance.Random.GetRand() % 5 + Game.instance.Random.GetRand() % 5);
                }
                else
                {
                    fixture.possession[1] = 65 - (Game.instance.Random.GetRand() % (Game.instance.Random.GetRand() % 20 + 1));
                    fixture.shotsongoal[1] = 9 + (Game.instance.Random.GetRand() % 5 + Game.instance.Random.GetRand() % 5);
                }

                fixture.possession[0] = 100 - fixture.possession[1];
                fixture.shotsongoal[0] = 4 + (Game.instance.Random.GetRand() % 6 + Game.instance.Random.GetRand() % 6);
            }
            else
            {//they equal 40/60 (could be other numbers)
                fixture.possession[0] = 40 + (Game.instance.Random.GetRand() % 20);
                fixture.possession[1] = 100 - fixture.possession[0];

                fixture.shotsongoal[0] = 7 + (Game.instance.Random.GetRand() % 5 + Game.instance.Random.GetRand() % 5);
                fixture.shotsongoal[1] = 7 + (Game.instance.Random.GetRand() % 5 + Game.instance.Random.GetRand() % 5);
            }

            //ADDING SHOTS ON TARGET...
            fixture.shotsontarget[0] = fixture.shotsongoal[0] - ((Game.instance.Random.GetRand() % fixture.shotsongoal[0]) + 1);
            fixture.shotsontarget[1] = fixture.shotsongoal[1] - ((Game.instance.Random.GetRand() % fixture.shotsongoal[1]) + 1);

            if (fixture.shotsongoal[0] < fixture.score[0])
            {
                fixture.shotsongoal[0] = fixture.score[0];
            }

            if (fixture.shotsongoal[1] < fixture.score[1])
            {
                fixture.shotsongoal[1] = fixture.score[1];
            }

            if (fixture.shotsontarget[0] < fixture.score[0])
            {
                fixture.shotsontarget[0] = fixture.score[0];
            }

            if (fixture.shotsontarget[1] < fixture.score[1])
            {
                fixture.shotsontarget[1] = fixture.score[1];
            }



            //---ADDING FINAL STUFF...
            fixture.manofmatch = FindMoM();

            fixture.managerid[0] = Club.GetManagerID(fixture.clubid[0]);
            fixture.managerid[1] = Club.GetManagerID(fixture.clubid[1]);

            for (int i = 0; i < 2; i++)
            {
                fixture.corners[i] = 3 + (Game.instance.Random.GetRand() % 6);
            }

            //if one of the teams are involved in the match, give messages...
            if (fixture.clubid[0] == Game.instance.ManagedClub[Game.instance.g_currUser].ClubID
                    || fixture.clubid[1] == Game.instance.ManagedClub[Game.instance.g_currUser].ClubID)
            {
                Matchday.AddFixtureClubMessages(fixture, fixturetime);
            }
        }
        else
        {
            Debug.LogError("ENGINEQUICK_playfixture - ERROR - one of the teams could not field a side - setting score to 0-0 for now");
            fixture.score[0] = 0;
            fixture.score[1] = 0;
        }

        // Catches fixtures left without possession figures, including the 0-0 branch above, and
        // sets 50/50. It also means the replay guard at the top treats the fixture as played.
        if (fixture.possession[0] == 0 || fixture.possession[1] == 0)
        {
            Debug.LogError("ENGINEQUICK_playfixture() - ERROR - possession was: " + fixture.possession[0] + "/" + fixture.possession[1] + " - setting to 50/50");
            fixture.possession[0] = 50;
            fixture.possession[1] = 50;
        }

        // for debugging purposes, we can force a game result
        if (Game.instance.debugForceResults != Game.DebugForceResults.OFF)
        {
            // check if the user club is in this fixture
            int usrClubID = Game.instance.ManagedClub[0].ClubID;
            if (fixture.clubid[0] == usrClubID || fixture.clubid[1] == usrClubID)
            {
                // the first team will be our user club
                int usrClubIndex = fixture.clubid[0] == usrClubID ? 0 : 1;
                int aiClubIndex = usrClubIndex == 0 ? 1 : 0;
                switch (Game.instance.debugForceResults)
                {
                    case Game.DebugForceResults.WIN:
                        fixture.score[usrClubIndex] = 5;
                        fixture.score[aiClubIndex] = 0;
                        break;
                    case Game.DebugForceResults.LOSE:
                        fixture.score[usrClubIndex] = 0;
                        fixture.score[aiClubIndex] = 5;
                        break;
                }
            }
        }
    }
}
