/*
 * Builds the matchday side for a club and adjusts it during a match. LoadTeam either copies the
 * managed club's saved lineup and tactics or, for any other club, runs PickFormation, PickTeam and
 * PickTactics to generate them. PickTeam sorts the squad by rating and fills an 18-slot lineup
 * against per-slot position bitmasks taken from the formation grid, then runs several repair
 * passes. In-match methods share Game.instance.g_tacticinfo (current state, read), g_tacticaction
 * (proposed state, written) and g_tm_aim, with plyix mapping each slot to an index into the team's
 * lineup array. Other static helpers pick replacement players for the managed club or sum squad
 * ratings.
 */
using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Holds one side's matchday state: an 18-entry lineup with parallel per-slot arrays, team tactics
/// and set-piece roles. LoadTeam fills instances, and the static methods work either on a passed
/// Team or on the Game.instance.g_tm array indexed by tmix.
/// </summary>
public class Team
{
    #region vars
    /// <summary>
    /// Key into Game.instance.g_ClubData and g_ClubPlayer; LoadTeam compares it with the managed
    /// club's ID to choose between the copied and the generated lineup.
    /// </summary>
    public int clubid;
    /// <summary>
    /// Copied into g_tm_aim[tmix] by PickTactics and ChangeTactics; SetTmInstructions only applies
    /// an offset for values 0, 1 and 2, and ChangeTactics keeps its adjusted copy inside 0..2.
    /// </summary>
    public int aim;

    /// <summary>
    /// Player IDs per slot, with 0 meaning empty. PickTeam treats slots 0–10 as the starting eleven
    /// and 11–17 as the bench, and the in-match code reaches these entries through plyix.
    /// </summary>
    public int[] lineup;
    /// <summary>
    /// Parallel to lineup. Every move in PickTeam changes both arrays together, so a slot's rating
    /// always travels with its player.
    /// </summary>
    public int[] plyrating;
    /// <summary>
    /// Only entries 0–10 are set, by LoadTeam, and only when quickload is false; bench entries keep
    /// whatever they held before.
    /// </summary>
    public int[] shirtnum;
    public int[] fitness;
    public int[] morale;

    //tactics
    public int formationid;
    /// <summary>
    /// Tactic scales. SetTmInstructions keeps its adjusted copies of tackling style and mentality
    /// in 1..5 and of tempo in 1..3; PickTactics sets these from the club's stored value plus one.
    /// </summary>
    public int tacklingstyle;
    public int mentality;
    public int passingstyleid;
    public int attackingstyle;
    public int tempoid;
    public int pressingid;
    /// <summary>
    /// PickTactics overwrites these from g_tacticaction after SetPlyInstructions has reset them to
    /// false; that method only sets the playmaker and target-man flags back to true.
    /// </summary>
    public bool counterattack;
    public bool menbehindball;
    public bool tightmarking;
    public bool playoffside;
    public bool useplaymaker;
    public bool usetargetman;

    //player instructions
    public int captain;
    /// <summary>
    /// Set-piece and role fields hold a slot index k (1–10, resolved through plyix) when
    /// SetPlyInstructions chooses them, not a player ID; for the managed club they are copied from
    /// its saved settings.
    /// </summary>
    public int penaltytaker;
    public int deadballtaker;
    public int cornertaker;
    public int playmaker;
    public int targetman;

    /// <summary>
    /// Eleven per-slot instructions; LoadTeam copies them from the managed club or zeroes them for
    /// a generated side.
    /// </summary>
    public int[] plyrinst;
    #endregion
    #region ctor
    /// <summary>
    /// Default side: no club, aim 1, every lineup slot empty (0), and mid-range tactic values.
    /// </summary>
    public Team()
    {
        clubid = 0;
        aim = 1;

        // Fixed at 18 because PickTeam's linelength and the loops in the in-match methods assume
        // 18 slots.
        lineup = new int[18];

        plyrating = new int[18];
        shirtnum = new int[18];
        fitness = new int[18];
        morale = new int[18];

        formationid = 0;
        tacklingstyle = 3;
        mentality = 3;
        passingstyleid = 2;
        attackingstyle = 1;
        tempoid = 2;
        pressingid = 2;
        counterattack = false;
        menbehindball = false;
        tightmarking = false;
        playoffside = false;
        useplaymaker = false;
        usetargetman = false;

        captain = 0;
        penaltytaker = 0;
        deadballtaker = 0;
        cornertaker = 0;
        playmaker = 0;
        targetman = 0;

        // Sized to the starting eleven only, matching the 11-iteration copy loops in LoadTeam and
        // ChangeTactics.
        plyrinst = new int[11];
    }
    #endregion
    #region team functions
    /// <summary>
    /// Looks up the club's stored formation, falling back to 0 for an unknown club ID; the result
    /// is used as the first index into FormationData.g_formations.
    /// </summary>
    public static int PickFormation(int clubid)
    {
        if (Game.instance.g_ClubData.ContainsKey(clubid))
        {
            return Game.instance.g_ClubData[clubid].TeamFormation;
        }
        else
        {
            return 0;
        }
    }

    /// <summary>
    /// Uses -1 for the competition type and ID, and considers the whole squad rather than only
    /// first-team players.
    /// </summary>
    public static void PickTeam(Team tm, int formationid, DateTime thedate, int strength)
    {
        //Actually calls other
        PickTeam(tm, formationid, thedate, strength, -1, -1, false);
    }

    /// <summary>
    /// Fills tm.lineup and tm.plyrating in seven passes: a rating-ordered greedy fill against slot
    /// masks, a fill of any empty slot, bench-to-starter upgrades, position-aware refill of empty
    /// starting slots, bench refill, replacement of bit-1 players in slots 1–10, and a final fix
    /// for slot 0. Injured or suspended players are rejected in every pass that adds a player.
    /// Strength makes the greedy fill randomly pass over some top-rated players.
    /// </summary>
    public static void PickTeam(Team tm, int formationid, DateTime thedate, int strength, int compType, int compID, bool justFirstTeam)
    {
        List<int> plys = ClubPlayer.GetPlayers(tm.clubid);

        // Both branches build (id, rating) pairs and sort them ascending, so the highest-rated
        // player ends up last; the first-team branch filters by Player.GetFirstTeam first. Ratings
        // use Game.instance.CurrentDate rather than thedate.
        if (justFirstTeam)
        {
            List<KeyValuePair<int, int>> plys2 = new List<KeyValuePair<int, int>>();
            List<int> firstTeam = plys.Where(Player.GetFirstTeam).ToList();
            foreach (int plyid in firstTeam)
                plys2.Add(new KeyValuePair<int, int>(plyid, Player.GetRatingQuick(plyid, Game.instance.CurrentDate)));
            plys2.Sort((x, y) => { return x.Value.CompareTo(y.Value); });
            plys = plys2.Select(x => x.Key).ToList();
        }
        else
        {
            List<KeyValuePair<int, int>> plys2 = new List<KeyValuePair<int, int>>();
            foreach (int plyid in plys)
                plys2.Add(new KeyValuePair<int, int>(plyid, Player.GetRatingQuick(plyid, Game.instance.CurrentDate)));
            plys2.Sort((x, y) => { return x.Value.CompareTo(y.Value); });
            plys = plys2.Select(x => x.Key).ToList();
        }

        // Read by the same index p used for the sorted plys list.
        int[] ratings = Game.instance.g_ClubPlayer[tm.clubid].matchdayratings;
        int numplys = plys.Count;
        int association = Club.GetAssociationID(tm.clubid);

        // formations[formationid][k] holds {column, row} for slot k, and gridpos[row, column]
        // turns that into the slot's position bitmask.
        int[,] gridpos = FormationData.g_black_gridpos;
        int[][][] formations = FormationData.g_formations;
        // Must equal the length of tm.lineup (18), because every slot index below runs up to this
        // bound.
        int linelength = 18;
        int[] pos = new int[linelength];
        int[] subpos = new int[linelength];

        //make the formation positions
        pos[0] = 1;
        // Slot 0 always gets mask 1, whatever the formation, and is cleared along with its rating.
        tm.lineup[0] = 0;
        tm.plyrating[0] = 0;

        int col, row;
        int k = 1;
        // Slots 1–10 take their masks from the formation grid and are cleared; after the loop k is
        // 11.
        for (k = 1; k < 11; k++)
        {
            col = formations[formationid][k][0];
            row = formations[formationid][k][1];
            pos[k] = gridpos[row, col];
            tm.lineup[k] = 0;
            tm.plyrating[k] = 0;
        }
        // Slot 11 gets the same mask 1 as slot 0, so the first bench slot only accepts players
        // with bit 1 during the greedy fill.
        pos[k] = 1;
        tm.lineup[k] = 0;
        tm.plyrating[k] = 0;
        k++;

        // Slots 12–17 cycle through three masks by k % 3: 12→14, 13→8176, 14→57344, then 15→14,
        // 16→8176, 17→57344.
        for (; k < linelength; k++)
        {
            if ((k % 3) == 0) pos[k] = 14;
            if ((k % 3) == 1) pos[k] = 8176;
            if ((k % 3) == 2) pos[k] = 57344;
            tm.lineup[k] = 0;
            tm.plyrating[k] = 0;
        }

        //add in the players
        int skipchance = 999; //lower number means players are skipped more often
        int skipnum = 0;  //number to skip
        // Higher strength values skip more players, but each level falls through to a weaker one
        // when the squad has too few spare players. Example: strength 3 with 24 players fails 24 >
        // 26, falls to case 2, passes 24 > 23, and ends with skipchance 3 and skipnum 5. Any other
        // strength, including 0, skips no one.
        switch (strength)
        {
            case 3:
                skipchance = 2;
                skipnum = 8;
                if (numplys > linelength + skipnum)
                    break;
                goto case 2;

            case 2:
                skipchance = 3;
                skipnum = 5;
                if (numplys > linelength + skipnum)
                    break;
                goto case 1;

            case 1:
                skipchance = 9;
                skipnum = 2;
                if (numplys > linelength + skipnum)
                    break;
                goto default;

            default:
                skipchance = 9999;
                skipnum = 0;
                break;
        }

        // filledin counts placements, and p walks plys from the last (highest-rated) index
        // downward.
        int filledin = 0;
        int p = numplys - 1;
        int fillcounter = 0;
        //fill in the lineup
        while (filledin < linelength && p != 0)
        {
            fillcounter = 0;

            // Each step has roughly a 1-in-skipchance chance (GetRand() % skipchance == 0) of
            // passing over the current best remaining player, up to skipnum times. A passed-over
            // player can still be picked by the later passes.
            if (skipnum > 0 && numplys > linelength + skipnum && ((Game.instance.Random.GetRand() % skipchance) == 0))
            {
                --skipnum;
                p--;
                continue;
            }

            // Injured or suspended players are passed over without using up a skip.
            if (!Player.IsInjured(plys[p], thedate)
                && !Player.IsSuspended(plys[p], association, compType, compID))
            {
                // Looks for an empty slot whose mask shares a bit with the player's Position bits.
                for (k = 0; k < linelength; k++)
                {
                    if (((int)Game.instance.g_PlayerData[plys[p]].Position & pos[k]) != 0 && tm.lineup[k] == 0)
                    {
                        // A player with a preferred position is placed immediately only in a
                        // starting slot (k < 11) that matches that preference. Otherwise the first
                        // matching empty slot is remembered in fillcounter for later.
                        if (PlayerData.GetPreferredPosition(plys[p]) > 0)
                        {
                            if (((int)PlayerData.GetPreferredPosition(plys[p]) & pos[k]) != 0 && k < 11)
                            {
                                tm.lineup[k] = plys[p];
                                tm.plyrating[k] = ratings[p];
                                ++filledin;
                                break;
                            }
                            else
                            {
                                // Because 0 doubles as "nothing remembered", slot 0 can never be
                                // kept as a fallback here.
                                if (fillcounter == 0)
                                {
                                    fillcounter = k;
                                }
                            }
                        }
                        else
                        {
                            // A player with no preferred position takes the first matching empty
                            // slot, bench slots included.
                            tm.lineup[k] = plys[p];
                            tm.plyrating[k] = ratings[p];
                            ++filledin;
                            break;
                        }
                    }
                    // On the last slot, a player who found no preferred starting slot goes into
                    // the remembered fallback slot. The loop then ends because k has reached 17.
                    if ((k == (linelength - 1)) && (fillcounter != 0))
                    {
                        tm.lineup[fillcounter] = plys[p];
                        tm.plyrating[fillcounter] = ratings[p];
                        ++filledin;
                    }
                }
            }

            p--;
        }

        //fill the remaining space with fit, eligible players not yet picked
        int piy = tm.lineup.Length;
        int i;
        int posID;

        // The post-decrement makes the body run with piy from 17 down to 0.
        while (piy-- > 0)
        {
            if (tm.lineup[piy] == 0)
            {
                // Restarting at numplys, the inner post-decrement visits indices numplys-1 down to
                // 0, best player first.
                p = numplys;
                while (p-- > 0)
                {
                    if (!Player.IsInjured(plys[p], thedate)
                        && !Player.IsSuspended(plys[p], association, compType, compID)
                        && !tm.lineup.Contains(plys[p]))
                    {
                        tm.lineup[piy] = plys[p];
                        tm.plyrating[piy] = ratings[p];
                        break;
                    }
                }
            }
        }

        //move stronger outfield substitutes into the starting eleven
        posID = p;
        i = 0;
        int j = 0;
        // For each bench slot whose player lacks bit 1, looks for a starting slot (1–10) that this
        // bench player can fill and whose starter is rated lower. i is the starting slot to take
        // over. j, if set, is a slot the displaced starter can move into because its occupant is
        // also rated below the bench player.
        for (k = 11; k < linelength; k++)
        {
            if (((int)Game.instance.g_PlayerData[tm.lineup[k]].Position & 1) == 0)
            {
                int cplyrating = tm.plyrating[k];
                posID = k;
                i = 0;
                j = 0;
                for (int mpix = 1; mpix < 11; mpix++)
                {
                    if (((int)Game.instance.g_PlayerData[tm.lineup[k]].Position & pos[mpix]) != 0)
                    {
                        // Reset for every candidate slot mpix, so the i and j kept at the end come
                        // from the last qualifying candidate in scan order.
                        int lowest_rating = 99;
                        int fieldrating = tm.plyrating[mpix];

                        // Within one mpix, the second step only picks a ppix whose occupant is
                        // rated below both the bench player and the starter being displaced.
                        if (cplyrating > fieldrating && (fieldrating < lowest_rating))
                        {
                            lowest_rating = fieldrating;
                            i = mpix;
                            j = 0;

                        }
                        //in case the displaced player can play elsewhere in the formation
                        for (int ppix = 1; ppix < 11; ppix++)
                        {
                            // prefered playable
                            if (((int)Game.instance.g_PlayerData[tm.lineup[mpix]].Position & pos[ppix]) != 0 && mpix != ppix)
                            {
                                int prefrating = tm.plyrating[ppix];
                                if (cplyrating > prefrating && prefrating < lowest_rating)
                                {
                                    lowest_rating = prefrating;
                                    i = mpix;
                                    j = ppix;
                                }

                            }
                        }
                    }
                }

                if (i > 0)
                {
                    int temp2;
                    // Three-way rotation. Example: bench slot 14 holds a player rated 70, slot 5
                    // holds a 60 who also fits slot 8, and slot 8 holds a 50. The 70 moves to slot
                    // 5, the 60 moves to slot 8, and the 50 drops to bench slot 14.
                    if (j > 0)
                    {
                        temp2 = tm.lineup[j];
                        tm.lineup[j] = tm.lineup[i];
                        tm.lineup[i] = tm.lineup[posID];
                        tm.lineup[posID] = temp2;

                        temp2 = tm.plyrating[j];
                        tm.plyrating[j] = tm.plyrating[i];
                        tm.plyrating[i] = tm.plyrating[posID];
                        tm.plyrating[posID] = temp2;
                    }
                    else
                    {
                        // Plain swap: the bench player starts in slot i and the displaced starter
                        // takes the bench slot.
                        temp2 = tm.lineup[i];
                        tm.lineup[i] = tm.lineup[posID];
                        tm.lineup[posID] = temp2;

                        temp2 = tm.plyrating[i];
                        tm.plyrating[i] = tm.plyrating[posID];
                        tm.plyrating[posID] = temp2;
                    }
                }
            }
        }

        //Fill the remaining spaces in the line up
        for (int lineix = 1; lineix < 11; lineix++)
        {
            // For an empty starting slot, picks a broad mask from the slot's own mask: 14 if they
            // overlap, otherwise 8176 if they overlap, otherwise 57344.
            if (tm.lineup[lineix] == 0)
            {
                if ((pos[lineix] & 14) != 0)
                {
                    posID = 14;
                }
                else if ((pos[lineix] & 8176) != 0)
                {
                    posID = 8176;
                }
                else
                {
                    posID = 57344;
                }

                // Scans plys from index 0, the lowest-rated player, upward.
                for (p = 0; p < numplys; p++)
                {
                    if (((int)Game.instance.g_PlayerData[plys[p]].Position & posID) > 0
                        && !Player.IsInjured(plys[p], thedate)
                        && !Player.IsSuspended(plys[p], association, compType, compID))
                    {
                        // letpick becomes true only when the candidate already starts. A candidate
                        // found on the bench has that bench slot cleared and is then moved into
                        // this starting slot.
                        bool letpick = false;
                        for (int ltix = 0; ltix < tm.lineup.Length; ltix++)
                        {
                            if (tm.lineup[ltix] == plys[p])
                            {
                                if (ltix >= 11)
                                {
                                    tm.lineup[ltix] = 0;
                                    tm.plyrating[ltix] = 0;
                                    break;
                                }
                                else
                                {
                                    letpick = true;
                                    break;
                                }
                            }
                        }
                        if (!letpick)
                        {
                            tm.lineup[lineix] = plys[p];
                            tm.plyrating[lineix] = ratings[p];
                            break;
                        }

                    }
                }

                // If no position match was found, takes any eligible player by the same rules,
                // ignoring position.
                if (tm.lineup[lineix] == 0)
                {
                    //fill in anyone I can :)
                    for (int ltix = 0; ltix < numplys; ltix++)
                    {
                        if (!Player.IsInjured(plys[ltix], thedate)
                        && !Player.IsSuspended(plys[ltix], association, compType, compID))
                        {
                            bool letpick = false;
                            for (int ix = 0; ix < tm.lineup.Length; ix++)
                            {
                                if (tm.lineup[ix] == plys[ltix])
                                {
                                    if (ix >= 11)
                                    {
                                        tm.lineup[ix] = 0;
                                        tm.plyrating[ix] = 0;
                                        break;
                                    }
                                    else
                                    {
                                        letpick = true;
                                        break;
                                    }
                                }
                            }
                            if (!letpick)
                            {
                                tm.lineup[lineix] = plys[ltix];
                                tm.plyrating[lineix] = ratings[ltix];
                                break;
                            }
                        }
                    }
                }
            }
        }

        //fill in the subtitutes
        for (int ltix = 11; ltix < linelength; ltix++)
        {
            // Refills bench slots emptied by the previous passes with eligible players not already
            // in the lineup, lowest-rated first.
            if (tm.lineup[ltix] == 0)
            {
                for (p = 0; p < numplys; p++)
                {
                    if (!Player.IsInjured(plys[p], thedate)
                        && !Player.IsSuspended(plys[p], association, compType, compID))
                    {
                        bool letpick = false;
                        for (int ix = 0; ix < tm.lineup.Length; ix++)
                        {
                            if (tm.lineup[ix] == plys[p])
                            {
                                letpick = true;
                                break;
                            }
                        }
                        if (!letpick)
                        {
                            tm.lineup[ltix] = plys[p];
                            tm.plyrating[ltix] = ratings[p];
                            break;
                        }
                    }
                }
            }
        }

        //replace goalkeepers picked in outfield positions
        for (k = 1; k < 11; k++)
        {
            // Any starter in slots 1–10 with bit 1 is replaced by the first eligible player
            // without bit 1 who is not already in the lineup. The removed player is not moved to
            // the bench.
            if ((Game.instance.g_PlayerData[tm.lineup[k]].Position & 1) != 0)
            {
                for (p = 0; p < numplys; p++)
                {
                    if ((Game.instance.g_PlayerData[plys[p]].Position & 1) == 0
                        && !Player.IsInjured(plys[p], thedate)
                        && !Player.IsSuspended(plys[p], association, compType, compID))
                    {
                        // Despite its name, usable is true when the candidate is already in the
                        // lineup, which rules that candidate out.
                        bool usable = false;
                        for (int ix = 0; ix < tm.lineup.Length; ix++)
                        {
                            if (tm.lineup[ix] == plys[p])
                            {
                                usable = true;
                                break;
                            }
                        }
                        if (!usable)
                        {
                            tm.lineup[k] = plys[p];
                            tm.plyrating[k] = ratings[p];
                            break;
                        }
                    }
                }
            }
        }

        //fix up goalkeeper
        if ((Game.instance.g_PlayerData[tm.lineup[0]].Position & 1) == 0)
        {
            // If the player in slot 0 lacks bit 1, takes the first eligible bit-1 player in
            // ascending rating order. If that player is not in the lineup they replace slot 0's
            // occupant outright; if they already hold slot j, the two slots swap.
            for (p = 0; p < numplys; p++)
            {
                if ((Game.instance.g_PlayerData[plys[p]].Position & 1) != 0
                    && !Player.IsInjured(plys[p], thedate)
                    && !Player.IsSuspended(plys[p], association, compType, compID))
                {
                    j = -1;
                    for (int ix = 0; ix < tm.lineup.Length; ix++)
                    {
                        if (tm.lineup[ix] == plys[p])
                        {
                            j = ix;
                            break;
                        }
                    }

                    if (j == -1)
                    {
                        tm.lineup[0] = plys[p];
                        tm.plyrating[0] = ratings[p];
                        break;
                    }
                    else
                    {
                        int tmpID = tm.lineup[0];
                        int tmrating = tm.plyrating[0];
                        tm.lineup[0] = tm.lineup[j];
                        tm.plyrating[0] = tm.plyrating[j];
                        tm.lineup[j] = tmpID;
                        tm.plyrating[j] = tmrating;
                        break;
                    }
                }
            }
        }

    }

    /// <summary>
    /// Picks a first-team player of the managed club, not in the current user's first 11 lineup
    /// entries, to replace playerID. Exact matches on the player's own position bits win outright.
    /// Failing that, the best match on the basic position mask or the general position bits is
    /// returned, or 0 if none is found. Comparisons use &gt;=, so a later candidate with an equal
    /// rating replaces an earlier one, and players rated 0 still qualify.
    /// </summary>
    public static int PickBestReplacementPlayer(int playerID)
    {
        //find a player in first team
        int playerpos = Player.GetPosition(playerID, true);
        int position = Player.GetPosition(playerID);
        int matchRating = Player.GetRating(playerID);

        string ply;

        int id = 0, sub = 0;
        int subRating = 0, matchRating2 = 0;
        // A wider mask derived from playerpos, used for the middle tier of matches.
        int basicpos = Helpers.GetPlayerBasicPositionMask(playerpos);

        List<int> subSquad = ClubPlayer.GetPlayers(Game.instance.ManagedClub[0].ClubID).Except(Game.instance.ManagedClub[Game.instance.g_currUser].Lineup.Take(11)).ToList();
        for (int i = 0; i < subSquad.Count; i++)
        {
            ply = Player.GetSurname(subSquad[i]);
            if (Player.GetStatus(subSquad[i]).firstTeam)
            {

                if (playerID == subSquad[i])
                    continue;

                int subPlayerRating = Player.GetRating(subSquad[i]);
                int subPlayerPosition = Player.GetPosition(subSquad[i]);

                // Exact matches feed sub and matchRating2; the other two tiers share id and
                // subRating, so the best of those two tiers is kept together.
                if ((playerpos & subPlayerPosition) != 0)
                {
                    if (subPlayerRating >= matchRating2)
                    {
                        sub = subSquad[i];
                        matchRating2 = subPlayerRating;
                    }
                }
                else if ((basicpos & subPlayerPosition) != 0)
                {
                    if (subPlayerRating >= subRating)
                    {
                        id = subSquad[i];
                        subRating = subPlayerRating;
                    }
                }
                else if ((subPlayerPosition & position) != 0)
                {
                    if (subPlayerRating >= subRating)
                    {
                        id = subSquad[i];
                        subRating = subPlayerRating;
                    }
                }
            }
        }

        // An exact-position match is always returned ahead of any wider match, even if that match
        // is rated higher.
        if (sub != 0)
        {
            return sub;
        }
        if (id != 0)
        {
            return id;
        }

        return 0;
    }

    /// <summary>
    /// If playerID appears more than once in the current user's lineup, its last occurrence is
    /// overwritten with ReplaceDuplicate's choice, and that incoming player's first-team status is
    /// set to false. Nothing changes when ReplaceDuplicate returns 0.
    /// </summary>
    public static void replaceSubstitutePlayer(int playerID)
    {
        ManagedClub mc = Game.instance.ManagedClub[Game.instance.g_currUser];

        int replacedPlayer = 0;
        int firstOccurance = Array.IndexOf(mc.Lineup, playerID);
        int lastOccurance = Array.LastIndexOf(mc.Lineup, playerID);

        if (lastOccurance != -1 && lastOccurance != firstOccurance)
        {
            replacedPlayer = ReplaceDuplicate(playerID);
            if (replacedPlayer > 0)
            {
                mc.Lineup[lastOccurance] = replacedPlayer;
                Player.SetFirstTeam(replacedPlayer, false);

            }
        }
    }

    /// <summary>
    /// Chooses among first-team players not in the current user's lineup. A candidate rated at
    /// least the current pick always takes over, a lower-rated candidate sharing position bits also
    /// takes over, and otherwise the first candidate seen is kept. The result therefore depends on
    /// list order. Example: ratings 60 (no match), 50 (match), 55 (no match) give 60, then 50, then
    /// 55. Returns 0 for an empty pool.
    /// </summary>
    public static int ReplaceDuplicate(int PlayerID)
    {
        List<int> subSquad = ClubPlayer.GetPlayers(Game.instance.ManagedClub[0].ClubID).Except(Game.instance.ManagedClub[Game.instance.g_currUser].Lineup).ToList();
        int id = 0;
        int subRating = 0;
        int positionMask = Player.GetPosition(PlayerID);
        for (int i = 0; i < subSquad.Count; i++)
        {
            if (Player.GetStatus(subSquad[i]).firstTeam)
            {
                if (PlayerID == subSquad[i])
                    continue;

                int subPlayerRating = Player.GetRating(subSquad[i]);
                int subPlayerPosition = Player.GetPosition(subSquad[i]);
                if (subPlayerRating >= subRating)
                {
                    id = subSquad[i];
                    subRating = subPlayerRating;
                }
                else if ((subPlayerPosition & positionMask) != 0)
                {
                    id = subSquad[i];
                    subRating = subPlayerRating;
                }
                else if (id == 0)
                {
                    id = subSquad[i];
                }
            }
        }
        return id;
    }

    /// <summary>
    /// Sets a generated side's tactics. Writes the side's aim into g_tm_aim, loads the club's
    /// stored styles shifted up by one and, unless quickload, replaces them with SetTmInstructions'
    /// kick-off adjustment. It then resets plyix to the identity and picks flags and roles through
    /// SetPlyInstructions. SetTmInstructions reads Game.instance.g_tm[tmix], not tm, so the
    /// adjusted values come from that array entry.
    /// </summary>
    public static void PickTactics(Team tm, int tmix, bool quickload, DateTime thedate)
    {
        TacticAction ta = Game.instance.g_tacticaction;
        int[] tm_aim = Game.instance.g_tm_aim;
        tm_aim[tmix] = tm.aim;
        Club c = Game.instance.g_ClubData[tm.clubid];

        tm.tacklingstyle = (int)c.TacklingStyle + 1;
        tm.mentality = (int)c.Mentality + 1;
        tm.passingstyleid = (int)c.PassingStyleID + 1;
        tm.attackingstyle = (int)c.AttackingStyle + 1;
        tm.tempoid = (int)c.TempoID + 1;
        tm.pressingid = (int)c.PressingID + 1;

        if (!quickload)
        {
            // Time segment 0 and game state 1 (scores level) give the kick-off adjustment for the
            // side's aim.
            SetTmInstructions(tmix, 0, 1);
            tm.tacklingstyle = ta.tacklingstyle;
            tm.mentality = ta.mentality;
            tm.passingstyleid = ta.passingstyleid;
            tm.attackingstyle = ta.attackingstyle;
            tm.tempoid = ta.tempoid;
            tm.pressingid = ta.pressingid;
        }

        // Identity mapping so slot k refers to lineup index k; SetPlyInstructions resolves players
        // through ta.plyix, so this must come before it.
        for (int k = 0; k < 18; k++)
        {
            ta.plyix[k] = k;
        }

        SetPlyInstructions(tm, thedate);

        tm.counterattack = ta.counterattack;
        tm.menbehindball = ta.menbehindball;
        tm.tightmarking = ta.tightmarking;
        tm.playoffside = ta.playoffside;
        tm.useplaymaker = ta.useplaymaker;
        tm.usetargetman = ta.usetargetman;

        tm.captain = ta.captain;
        tm.penaltytaker = ta.penaltytaker;
        tm.deadballtaker = ta.deadballtaker;
        tm.cornertaker = ta.cornertaker;
        tm.playmaker = ta.playmaker;
        tm.targetman = ta.targetman;
    }

    /// <summary>
    /// Proposes tactic and personnel changes for side tmix at the given minute, writing them into
    /// g_tacticaction and returning the combined TacticChange flags. Steps: classify time and
    /// score, adjust aim for red cards, copy the current slot map, adjust team instructions, then
    /// handle injuries and red cards at exactly this minute, and finally recompute roles.
    /// </summary>
    public static Constants.TacticChange ChangeTactics(int time, int homescore, int awayscore, int tmix)
    {
        TacticInfo ti = Game.instance.g_tacticinfo;
        TacticAction ta = Game.instance.g_tacticaction;

        Team[] tm = Game.instance.g_tm;
        Constants.TacticChange changed = Constants.TacticChange.NONE;

        int timeseg = 0;
        int gamestate = 0;

        // Minutes under 45 give segment 0, 45–59 give 1, 60–79 give 2, and 80 or later give 3.
        if (time < 45)
        {
            timeseg = 0;
        }
        else if (time < 60)
        {
            timeseg = 1;
        }
        else if (time < 80)
        {
            timeseg = 2;
        }
        else
        {
            timeseg = 3;
        }

        // State 0 means tmix is leading, 1 level and 2 trailing, with tmix 0 as the home side.
        // Example: tmix 1 with home 2, away 1 gives 2.
        if (homescore > awayscore)
        {
            gamestate = (tmix == 0 ? 0 : 2);
        }
        else if (homescore < awayscore)
        {
            gamestate = (tmix == 0 ? 2 : 0);
        }
        else
        {
            gamestate = 1;
        }

        int[] tm_aim = Game.instance.g_tm_aim;
        // Restarted from the team's own aim on each call, so red-card adjustments never accumulate
        // across calls.
        tm_aim[tmix] = Game.instance.g_tm[tmix].aim;

        //overall team should reflect evil red cards :)
        if (ti.numreds > ti.numreds_opp + 1)
        {
            tm_aim[tmix] -= 1;
            if (tm_aim[tmix] < 0)
            {
                tm_aim[tmix] = 0;
            }
        }
        if (ti.numreds_opp > ti.numreds + 1)
        {
            tm_aim[tmix] += 1;
            if (tm_aim[tmix] > 2)
            {
                tm_aim[tmix] = 2;
            }
        }

        // Starts the proposal from the current slot map and player instructions, so swaps below
        // are relative to the live lineup.
        for (int k = 0; k < 18; k++)
        {
            ta.plyix[k] = ti.plyix[k];
        }

        for (int k = 0; k < 11; k++)
        {
            ta.plyrinst[k] = ti.plyrinst[k];
        }

        ta.formationid = ti.formationid;
        // Combined with |= because substitution and swap flags may be added below.
        changed |= SetTmInstructions(tmix, timeseg, gamestate);

        int[][][] formations = FormationData.g_formations;
        int temp;
        int injpos = -1;
        int bestsub = -1;

        // Only injuries logged at exactly this minute are handled. The injured player's starting
        // slot is found, and the best fit bench slot is swapped into it in ta.plyix.
        for (int injix = 0; injix < ti.numinj; injix++)
        {
            if (ti.injinfo[injix].time == time)
            {
                for (int k = 0; k < 11; k++)
                {
                    if (ti.plyix[k] == ti.injinfo[injix].plyoff)
                    {
                        injpos = k;
                        break;
                    }
                }

                if (injpos != -1)
                {
                    // Returns 0 when no fit bench player matches or three substitutions have been
                    // made, in which case no swap happens.
                    bestsub = GetBestSub(tmix, injpos);
                    if (bestsub > 0)
                    {
                        temp = ta.plyix[injpos];
                        ta.plyix[injpos] = ta.plyix[bestsub];
                        ta.plyix[bestsub] = temp;
                        changed |= Constants.TacticChange.SUB;
                    }
                }
            }
        }

        int redpos = 0;
        int redpos_lined = 0;
        int replacepos = 0;
        int[] freedef = new int[10];
        int[] freedm = new int[10];
        int[] freeatt = new int[10];
        int ffix = 0;
        int fmfix = 0;
        int faix = 0;

        // For a red card at this minute, turns the dismissed slot's formation row into a mask (row
        // 0→1, rows 1–2→14, rows 3–5→8176, otherwise 57344). The remaining fit starters are
        // grouped by row into three lists, and row-0 slots are left out.
        for (int redix = 0; redix < ti.numreds; redix++)
        {
            if (ti.redinfo[redix].time == time)
            {
                for (int k = 0; k < 11; k++)
                {
                    if (ti.plyix[k] == ti.redinfo[redix].plyoff)
                    {
                        redpos = k;
                        int basicpos = formations[ta.formationid][k][1];
                        if (basicpos == 0)
                        {
                            redpos_lined = 1;
                        }
                        else if (basicpos >= 1 && basicpos <= 2)
                        {
                            redpos_lined = 14;
                        }
                        else if (basicpos >= 3 && basicpos <= 5)
                        {
                            redpos_lined = 8176;
                        }
                        else
                        {
                            redpos_lined = 57344;
                        }
                    }
                    else
                    {
                        if (IsFitToPlay(k))
                        {
                            int gridrow = formations[ta.formationid][k][1];
                            if (gridrow == 0)
                            {
                                continue;
                            }
                            else if (gridrow >= 1 && gridrow <= 2)
                            {
                                freedef[ffix] = k; // players shouldn't fill out of place to avoid sub 
                                ++ffix;
                            }
                            else if (gridrow >= 3 && gridrow <= 5)
                            {
                                freedm[fmfix] = k;
                                ++fmfix;
                            }
                            else
                            {
                                freeatt[faix] = k;
                                ++faix;
                            }
                        }
                    }
                }

                // check for players that can be pulled out of position to cover the gap
                bool swapfix = false;
                // Pulls a player from another line only when that line keeps at least one fit
                // player. A gap with mask 14 takes the first free player from the last group if it
                // has more than one, else from the middle group. A gap with mask 8176 draws only
                // from the last group. A gap with mask 57344 draws from the middle group only when
                // the last group is empty.
                if (redpos_lined == 14) //CB is possible
                {
                    if (faix > 1) // if more than one player it's okay to pull player out of position 
                    {
                        replacepos = freeatt[0];
                        swapfix = true;
                    }
                    else if (fmfix > 1) // if two midfielders
                    {
                        replacepos = freedm[0];
                        swapfix = true;
                    }
                }
                else if (redpos_lined == 8176 && faix > 1) // CM is possible
                {
                    replacepos = freeatt[0];
                    swapfix = true;
                }
                else if (redpos_lined == 57344 && faix < 1 && fmfix > 1) //ST is possible
                {
                    replacepos = freedm[0];
                    swapfix = true;
                }

                //pull a player into the gap, then check for a possible sub
                if (swapfix)
                {
                    // swap players, let the sub decision process do the later
                    temp = ta.plyix[replacepos];
                    ta.plyix[replacepos] = ta.plyix[redpos];
                    ta.plyix[redpos] = temp;
                    changed |= Constants.TacticChange.SWAPPLAYER;
                    bestsub = GetBestSub(tmix, redpos);

                    if (bestsub > 0)
                    {
                        temp = ta.plyix[redpos];
                        ta.plyix[redpos] = ta.plyix[bestsub];
                        ta.plyix[bestsub] = temp;
                        changed |= Constants.TacticChange.SUB;
                    }
                }
            }
        }
        // Recomputes roles from the updated ta.plyix so a dismissed or substituted player does not
        // keep an armband or set-piece duty.
        SetPlyInstructions(tm[tmix], Game.instance.CurrentDate);
        return changed;
    }

    /// <summary>
    /// Returns the bench slot (11–17) to bring on for starting slot plyoff_plyix, or 0 if none
    /// qualifies or three substitutions are already made. Up to four passes use progressively
    /// different masks from the slot's formation row. Each pass takes the first fit bench slot
    /// whose player's position overlaps the mask. Example: a row-4 slot tries its grid mask, then
    /// 8176, then 57358, then 1.
    /// </summary>
    public static int GetBestSub(int tmix, int plyoff_plyix)
    {
        TacticInfo ti = Game.instance.g_tacticinfo;
        TacticAction ta = Game.instance.g_tacticaction;
        Team[] tm = Game.instance.g_tm;
        int[,] gridpos = FormationData.g_black_gridpos;
        int[][][] formations = FormationData.g_formations;

        int lineup = 0;
        int newID = 0;
        int newPos = 0;
        int spot = 0;
        bool fit = false;

        if (ti.numsubsmade < 3)
        {
            for (int posix = 0; posix < 4; posix++)
            {
                // Reads the formation from g_tacticinfo, not g_tacticaction, so a formation change
                // proposed this minute is not considered.
                int col = formations[ti.formationid][plyoff_plyix][0];
                int row = formations[ti.formationid][plyoff_plyix][1];

                // Pass 0 demands the slot's exact grid mask; later passes relax it according to
                // the row group.
                if (posix == 0)
                {
                    lineup = gridpos[row, col];
                }
                else if (posix == 1)
                {
                    if (row == 0)
                    {
                        lineup = 14;
                    }
                    else if (row >= 1 && row <= 2) //(DEF) 2
                    {
                        lineup = 14;
                    }
                    else if (row >= 3 && row <= 5) //(MID) 3
                    {
                        lineup = 8176;
                    }
                    else // STR 4
                    {
                        lineup = 57344;
                    }
                }
                else if (posix == 2)
                {
                    if (row == 0)
                    {
                        lineup = 65520;
                    }
                    else if (row >= 1 && row <= 2) //(DEF) 2
                    {
                        lineup = 8176;
                    }
                    else if (row >= 3 && row <= 5) //(MID) 3
                    {
                        lineup = 57358;
                    }
                    else // STR 4
                    {
                        lineup = 8176;
                    }
                }
                else if (posix == 3)
                {
                    // Row 0 has no branch here, so it falls to the final else with mask 15.
                    if (row >= 1 && row <= 2) //(DEF) 2
                    {
                        lineup = 57345;
                    }
                    else if (row >= 3 && row <= 5) //(MID) 3
                    {
                        lineup = 1;
                    }
                    else
                    {
                        lineup = 15;
                    }
                }

                // spot is never reset between passes, so the outer loop exits as soon as any pass
                // finds a slot.
                for (int spotix = 11; spotix < 18; spotix++)
                {
                    fit = IsFitToPlay(spotix);
                    if (fit)
                    {
                        // Fitness is checked through ti.plyix, while the player ID is read through
                        // ta.plyix.
                        newID = tm[tmix].lineup[ta.plyix[spotix]];
                        newPos = PlayerData.GetPosition(newID);
                        if ((lineup & newPos) != 0)
                        {
                            spot = spotix;
                            break;
                        }
                    }
                }

                if (spot > 0)
                {
                    break;
                }
            }
        }
        return spot;
    }

    /// <summary>
    /// Uses -1 for the competition type and ID.
    /// </summary>
    public static void LoadTeam(Team tm, int tmix, int clubid, DateTime fixturetime, bool quickload, int strength, int aim)
    {
        LoadTeam(tm, tmix, clubid, fixturetime, quickload, strength, aim, -1, -1);
    }
    /// <summary>
    /// Prepares tm for a fixture. For the managed club it copies the saved formation, lineup,
    /// tactics, roles and instructions. For any other club it picks a formation, generates the
    /// lineup with PickTeam, and sets tactics with PickTactics. When quickload is false, shirt
    /// numbers, fitness and morale are also filled for the first eleven.
    /// </summary>
    public static void LoadTeam(Team tm, int tmix, int clubid, DateTime fixturetime, bool quickload, int strength, int aim, int fixtureCompType, int fixtureCompID)
    {
        ManagedClub mc = Game.instance.ManagedClub[Game.instance.g_currUser];
        tm.clubid = clubid;
        tm.aim = aim;
        if (tm.clubid == mc.ClubID)
        {
            tm.formationid = mc.FormationID;
            // Copies into tm.lineup from index 0, which throws if the managed club's lineup is
            // longer than the team's 18 slots.
            mc.Lineup.CopyTo(tm.lineup, 0);
            if (!quickload)
            {
                for (int k = 0; k < 11; k++)
                {
                    PlayerStatusInfo psi = Player.GetStatus(tm.lineup[k]);
                    tm.shirtnum[k] = psi.shirtNum;
                    tm.fitness[k] = psi.fitness;
                    tm.morale[k] = psi.morale;
                }
            }

            tm.tacklingstyle = mc.TacklingStyle;
            tm.mentality = mc.Mentality;
            tm.passingstyleid = mc.PassingStyleID;
            tm.attackingstyle = mc.AttackingStyle;
            tm.tempoid = mc.TempoID;
            tm.pressingid = mc.PressingID;
            tm.counterattack = mc.CounterAttack;
            tm.menbehindball = mc.MenBehindBall;
            tm.tightmarking = mc.TightMarking;
            tm.playoffside = mc.PlayOffside;
            tm.useplaymaker = mc.UsePlaymaker;
            tm.usetargetman = mc.UseTargetMan;

            tm.captain = mc.Captain;
            tm.penaltytaker = mc.PenaltyTaker;
            tm.deadballtaker = mc.DeadballTaker;
            tm.cornertaker = mc.CornerTaker;
            tm.playmaker = mc.Playmaker;
            tm.targetman = mc.TargetMan;
            for (int k = 0; k < 11; k++)
            {
                tm.plyrinst[k] = mc.PlyrInst[k];
            }
        }
        else
        {
            tm.formationid = PickFormation(clubid);
            PickTeam(tm, tm.formationid, fixturetime, strength, fixtureCompType, fixtureCompID, false);
            if (!quickload)
            {
                for (int k = 0; k < 11; k++)
                {
                    // Generated sides wear numbers 1–11 in slot order; fitness and morale are
                    // taken at the fixture time.
                    tm.shirtnum[k] = k + 1;
                    tm.fitness[k] = Player.GetFitness(tm.lineup[k], fixturetime);
                    tm.morale[k] = Player.GetMorale(tm.lineup[k], fixturetime);
                }
            }
            // Must follow PickTeam because SetPlyInstructions reads tm.lineup to choose roles.
            PickTactics(tm, tmix, quickload, fixturetime);
            for (int k = 0; k < 11; k++)
            {
                tm.plyrinst[k] = 0;
            }
        }
    }

    /// <summary>
    /// Takes a slot index, maps it through g_tacticinfo.plyix, and returns false if that lineup
    /// index appears as the outgoing player of any substitution, injury or red card recorded so
    /// far. Otherwise it returns true.
    /// </summary>
    public static bool IsFitToPlay(int plyix)
    {
        TacticInfo ti = Game.instance.g_tacticinfo;
        int checkid = ti.plyix[plyix];

        for (int k = 0; k < ti.numsubsmade; k++)
        {
            if (checkid == ti.subsmade[k].plyoff)
            {
                return false;
            }
        }

        for (int k = 0; k < ti.numinj; k++)
        {
            if (checkid == ti.injinfo[k].plyoff)
            {
                return false;
            }
        }

        for (int k = 0; k < ti.numreds; k++)
        {
            if (checkid == ti.redinfo[k].plyoff)
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Copies the side's base tactics into g_tacticaction, then adds one table offset to tackling
    /// style, mentality and tempo. The offset depends on the aim, time segment and game state, and
    /// an aim outside 0..2 gets none. Results are clamped, and the return value compares the new
    /// mentality with the live one. Example: mentality 3 with an offset of +2 gives 5, above a live
    /// 3, so ATTACKING is returned.
    /// </summary>
    public static Constants.TacticChange SetTmInstructions(int tmix, int timeseg, int gamestate)
    {
        Team tm = Game.instance.g_tm[tmix];
        TacticInfo ti = Game.instance.g_tacticinfo;
        TacticAction ta = Game.instance.g_tacticaction;

        ta.tacklingstyle = tm.tacklingstyle;
        ta.mentality = tm.mentality;
        ta.passingstyleid = tm.passingstyleid;
        ta.attackingstyle = tm.attackingstyle;
        ta.tempoid = tm.tempoid;
        ta.pressingid = tm.pressingid;

        int randomSelector;
        int[] tm_aim = Game.instance.g_tm_aim;

        if (tm_aim[tmix] == 0) //draw
        {
            randomSelector = Constants.g_team_aims_drawok[timeseg][gamestate];
            if (randomSelector != 0)
            {
                // Adding a zero offset would leave the value unchanged, so this guard has the same
                // effect as the unguarded mentality and tempo lines.
                ta.tacklingstyle += randomSelector;
            }
            ta.mentality += randomSelector;
            ta.tempoid += randomSelector;
        }
        else if (tm_aim[tmix] == 1) //win
        {
            randomSelector = Constants.g_team_aims_win[timeseg][gamestate];
            if (randomSelector != 0)
            {
                ta.tacklingstyle += randomSelector;
            }
            ta.mentality += randomSelector;
            ta.tempoid += randomSelector;
        }
        else if (tm_aim[tmix] == 2) //must win
        {
            randomSelector = Constants.g_team_aims_mustwin[timeseg][gamestate];
            if (randomSelector != 0)
            {
                ta.tacklingstyle += randomSelector;
            }
            ta.mentality += randomSelector;
            ta.tempoid += randomSelector;
        }

        // Clamps tackling style and mentality to 1..5 and tempo to 1..3. Example: mentality 3 with
        // an offset of -3 gives 0, which becomes 1.
        if (ta.tacklingstyle < 1)
        {
            ta.tacklingstyle = 1;
        }
        if (ta.mentality < 1)
        {
            ta.mentality = 1;
        }

        if (ta.tempoid < 1)
        {
            ta.tempoid = 1;
        }
  
        if (ta.tacklingstyle > 5)
        {
            ta.tacklingstyle = 5;
        }       
        if (ta.mentality > 5)
        {
            ta.mentality = 5;
        }
        if (ta.tempoid > 3)
        {
            ta.tempoid = 3;
        }

        // Only mentality decides the result; tackling or tempo changes alone return NONE.
        if (ta.mentality > ti.mentality)
        {
            return Constants.TacticChange.ATTACKING;
        }
        else if (ta.mentality < ti.mentality)
        {
            return Constants.TacticChange.DEFENSIVE;
        }
        return Constants.TacticChange.NONE;
    }

    /// <summary>
    /// Chooses captain, penalty, dead-ball and corner takers, playmaker and target man among
    /// starting slots 1–10, skipping slots whose player was sent off or injured. Each role goes to
    /// the highest matchday rating among eligible players, and a strict &gt; keeps the earlier slot
    /// on ties. Roles are stored as slot indices, and slot 0 is never considered. A role with no
    /// candidate keeps its previous value in g_tacticaction. The return value is always 0.
    /// </summary>
    public static int SetPlyInstructions(Team tm, DateTime thedate)
    {
        TacticAction ta = Game.instance.g_tacticaction;
        TacticInfo ti = Game.instance.g_tacticinfo;
        ta.counterattack = false;
        ta.menbehindball = false;
        ta.tightmarking = false;
        ta.playoffside = false;
        ta.useplaymaker = false;
        ta.usetargetman = false;

        int topPlayerRatingCaptain = 0;
        int topPlayerRatingPenaltytaker = 0;
        int topPlayerRatingDeadballtaker = 0;
        int topPlayerRatingCornertaker = 0;
        int topPlayerRatingPlaymaker = 0;
        int topPlayerRatingTargetman = 0;

        int backupPlaymaker = 0;
        int backupTargetman = 0;
        int backupPlaymakerRating = 0;
        int backupTargetmanRating = 0;

        Dictionary<int, ClubPlayer> dcp = Game.instance.g_ClubPlayer;
        List<int> squad = ClubPlayer.GetPlayers(tm.clubid);
        int[] rating = dcp[tm.clubid].matchdayratings;
        // NumPlys bounds the search over the squad list and its parallel rating array, so the
        // player's rating is found by matching squad order.
        int numPlayers = dcp[tm.clubid].NumPlys;

        for (int k = 1; k < 11; k++)
        {
            bool valid = true;
            for (int indx = 0; indx < ti.numreds; indx++)
            {
                if (ti.redinfo[indx].plyoff == ta.plyix[k])
                {
                    valid = false;
                }
            }

            for (int indx = 0; indx < ti.numinj; indx++)
            {
                if (ti.injinfo[indx].plyoff == ta.plyix[k])
                {
                    valid = false;
                }
            }

            if (!valid)
                continue;

            for (int i = 0; i < numPlayers; i++)
            {
                if (tm.lineup[ta.plyix[k]] == squad[i])
                {
                    if (rating[i] > topPlayerRatingCaptain)
                    {
                        topPlayerRatingCaptain = rating[i];
                        ta.captain = k;
                    }

                    // Players sharing bits with mask 57344 compete for penalty taker and backup
                    // target man; those with mask 8176 compete for dead-ball, corner and backup
                    // playmaker.
                    if ((PlayerData.GetPosition(tm.lineup[ta.plyix[k]]) & 57344) != 0)
                    {
                        if (rating[i] > topPlayerRatingPenaltytaker)
                        {
                            topPlayerRatingPenaltytaker = rating[i];
                            ta.penaltytaker = k;
                        }
                        if (rating[i] > backupTargetmanRating)
                        {
                            backupTargetmanRating = rating[i];
                            backupTargetman = k;
                        }
                    }

                    if ((PlayerData.GetPosition(tm.lineup[ta.plyix[k]]) & 8176) != 0)
                    {
                        if (rating[i] > topPlayerRatingDeadballtaker)
                        {
                            topPlayerRatingDeadballtaker = rating[i];
                            ta.deadballtaker = k;
                        }
                        if (rating[i] > topPlayerRatingCornertaker)
                        {
                            topPlayerRatingCornertaker = rating[i];
                            ta.cornertaker = k;
                        }
                        if (rating[i] > backupPlaymakerRating)
                        {
                            backupPlaymaker = k;
                            backupPlaymakerRating = rating[i];
                        }
                    }

                    int posDescription = Player.GetDescription(tm.lineup[ta.plyix[k]]);

                    // Only these description codes make a player eligible for playmaker, and only
                    // 40 for target man; finding one also turns the matching use flag on.
                    if (posDescription == 21 || posDescription == 24 || posDescription == 28)
                    {
                        if (rating[i] > topPlayerRatingPlaymaker)
                        {
                            topPlayerRatingPlaymaker = rating[i];
                            ta.playmaker = k;
                            ta.useplaymaker = true;
                        }
                    }

                    if (posDescription == 40)
                    {
                        if (rating[i] > topPlayerRatingTargetman)
                        {
                            topPlayerRatingTargetman = rating[i];
                            ta.targetman = k;
                            ta.usetargetman = true;
                        }
                    }
                }
            }
        }

        // Falls back to the best-rated mask-8176 or mask-57344 starter when no description
        // matched; useplaymaker and usetargetman stay false in that case.
        if (topPlayerRatingPlaymaker == 0) 
        {
            ta.playmaker = backupPlaymaker;
        }
        if (topPlayerRatingTargetman == 0)
        {
            ta.targetman = backupTargetman;
        }

        return 0;
    }

    /// <summary>
    /// Sums the last eleven entries of the club's matchdayratings, stopping before index 0.
    /// Example: with 20 players it adds indices 19 down to 9; with 5 players it adds only indices 4
    /// to 1.
    /// </summary>
    public static int GetStrength(int clubid)
    {
        int k = 0, str = 0;
        int[] rating = Game.instance.g_ClubPlayer[clubid].matchdayratings;

        for (int p = Game.instance.g_ClubPlayer[clubid].NumPlys - 1; k < 11 && p > 0; k++, p--)
        {
            str += rating[p];
        }

        return str;
    }

    #endregion
}
