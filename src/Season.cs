/*
 * Holds one season's leagues, cups, fixture schedule and the associations currently between
 * seasons, plus static routines that run each association's season. Init seeds the shared random
 * generator from the association and start date, clears that association's fixtures and bans and
 * the injury list, sets up its leagues, draws three weekly pre-season rounds and its cups, then
 * messages the managed club. ProcessEndOfSeason writes promotions, relegations, cup winners and
 * honours into a per-association SeasonLog, and ProcessSeasonLog swaps clubs between league club
 * arrays from such a log. ProcessEndOfSeason adds the association to CountriesBetweenSeasons and
 * ignores repeat calls until Init removes it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Instance fields carry the season's data; apart from GetCup every method is static and takes the
/// season as a parameter or reads Game.instance.g_season.
/// </summary>
public class Season
{
    // ** STRUCTURES **
    // A conflicting turn contains information to help move fixtures from
    // one turn to another when there is a conflict.
    public class ConflictingTurnInfo
    {
        public DateTime oldDate;
        public DateTime newDate;
        public Turn turn;
    }

    public struct InvalidFixture
    {
        public int League;
        public int Turn;
        public int Fixture;
    }

    public bool Finished;

    /// <summary>
    /// One entry per logged past season from GetPastLeagueWinners: the club stored first in that
    /// division's PromotedClubs and the season's final year.
    /// </summary>
    public class SeasonHonours
    {
        public int ClubDataID;
        public int Year;
    }

    /// <summary>
    /// Stays at this placeholder until Init assigns the real id, either a single year such as
    /// "2020" or a range such as "2020/2021".
    /// </summary>
    public string SeasonID = "NOT_INITIALISED";
    /// <summary>
    /// Leagues of every association share this list; code finds an association's leagues by AssocID
    /// and treats them as consecutive in division order, since ProcessEndOfSeason and
    /// ProcessSeasonLog reach neighbours by index plus or minus one.
    /// </summary>
    public List<League> Leagues = new List<League>();
    /// <summary>
    /// Can hold null slots for a while, because Init appends placeholders before filling them with
    /// new cups.
    /// </summary>
    public List<Cup> Cups = new List<Cup>();
    /// <summary>
    /// CreateFixtureSetForDate inserts fixture sets in ascending date order, and
    /// FindFixturesForDate stops its search early on that assumption.
    /// </summary>
    public Schedule Schedule = new Schedule();
    /// <summary>
    /// Association ids whose season has ended: ProcessEndOfSeason adds one and returns early if it
    /// is already present, and Init removes it when the next season starts.
    /// </summary>
    public List<int> CountriesBetweenSeasons = new List<int>();

    public Season()
    {
    }

    // Get a reference to the cup, given a country and competition id. Easier
    // than having to loop multiple times in different places. If there is no
    // cup with the correct data then null is returned.
    public Cup GetCup(int countryid, int compid)
    {
        // Linear scan that returns the first cup matching both ids, so with duplicate entries the
        // earlier one in the list wins.
        Cup ret = null;

        foreach (Cup aCup in Cups)
        {
            if (aCup.AssocID == countryid && aCup.CompetitionID == compid)
            {
                ret = aCup;
                break;
            }
        }

        return ret;
    }

    // Increments the seasonid, which is either a single year ("2020") or a range ("2020/2021")
    public static string GetNextSeasonID(string seasonid)
    {
        string NextSeasonID = string.Empty;

        // Both halves of a range are bumped independently, so "2011/2012" gives "2012/2013" and
        // "2020" gives "2021"; int.Parse throws a FormatException on any non-numeric part.
        if (seasonid.IndexOf("/") == -1) // no '/' - bump up and we're done
        {
            int thisval = int.Parse(seasonid);
            thisval++;

            NextSeasonID += thisval;
        }
        else // deals with "2011/2012" type of season string
        {
            int thisval = int.Parse(seasonid.Substring(0, seasonid.IndexOf("/")));
            int endval = int.Parse(seasonid.Substring(seasonid.IndexOf("/") + 1));
            thisval++;
            endval++;

            NextSeasonID += thisval + "/" + endval;
        }
        return NextSeasonID;
    }


    /// <summary>
    /// Walks fixture sets in schedule order and returns the first fixture of competitiontype 2 that
    /// involves the club; clubid[0] is treated as the home side, so the other slot is the opponent.
    /// Returns null, not the empty ret, when the schedule is null or nothing matches.
    /// </summary>
    public static FirstFixtureDetails GetFirstFixtureDetails(Season season, int clubID)
    {
        FirstFixtureDetails ret = new FirstFixtureDetails();

        FixtureSetList schedule = season.Schedule.schedule;

        if (schedule != null)
        {
            int size = schedule.Count();

            for (int i = 0; i < size; i++)
            {
                int size2 = schedule[i].Fixtures.Count;

                for (int j = 0; j < size2; j++)
                {
                    Fixture aFixture = schedule[i].Fixtures[j];

                    if (aFixture.competitiontype == 2)
                    {
                        if (aFixture.clubid[0] == clubID)
                        {
                            ret.Date = schedule[i].Date;
                            ret.Opponent = aFixture.clubid[1];
                            ret.Venue = "home";
                            return ret;
                        }
                        else if (aFixture.clubid[1] == clubID)
                        {
                            ret.Date = schedule[i].Date;
                            ret.Opponent = aFixture.clubid[0];
                            ret.Venue = "away";
                            return ret;
                        }
                    }
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Acts only when managed clubs exist and the current user's club is set and belongs to
    /// assocID; otherwise nothing happens at all.
    /// </summary>
    public static void processNewSeasonManagedClub(string seasonID, Season season, int assocID, DateTime? date)
    {
        if (date == null)
        {
            date = Game.instance.CurrentDate;
        }

        ManagedClub[] manClubs = Game.instance.ManagedClub;

        if ((manClubs != null) && (manClubs.Length > 0) && (manClubs[Game.instance.g_currUser].ClubID != 0) && (manClubs[Game.instance.g_currUser].AssociationID == assocID)) // assumes only one user?
        {
            int clubId = manClubs[Game.instance.g_currUser].ClubID;
            FirstFixtureDetails firstFixtureDetails = GetFirstFixtureDetails(season, clubId);
            if (firstFixtureDetails != null)
            {
                // LatestFirstFixtureDate guards against repeats: it is stored once the messages
                // for a first fixture are queued, so a later call that finds the same or an
                // earlier first fixture returns here and also skips the TV money and loan messages
                // further down.
                if (firstFixtureDetails.Date <= manClubs[Game.instance.g_currUser].LatestFirstFixtureDate)
                {
                    return;
                }

                // ManagedClub.NewSeason runs only when a newer first fixture than the stored one
                // is found.
                ManagedClub.NewSeason(manClubs[Game.instance.g_currUser]);

                // Send a reminder email one week before the first fixture.
                Dictionary<string, string> Params = new Dictionary<string, string>();
                Params.Add("Club Name 1", Club.GetName(clubId));
                Params.Add("Club Name 2", Club.GetName(firstFixtureDetails.Opponent));
                Params.Add("Date", firstFixtureDetails.Date.ToString("dd/MM/yyyy"));
                string subject = Translation.TemplateReplace(Translation.GetText("msg-newseason-soon-fixture"), Params);

                // The reminder is queued seven days before the first fixture, e.g. a fixture on
                // 14/08 schedules it for 07/08, with the subject built from the template just
                // above.
                Game.instance.ScheduleMessage(new object[] { Constants.CONST_MESSAGE_TYPE_SEASON_STARTING_SOON, subject, firstFixtureDetails.Opponent }, firstFixtureDetails.Date.AddDays(-7));

                // Send a message when the first fixture is known
                List<FirstFixtureDetails> importantFixtures = Game.instance.GetImportantFixtures(clubId);
                // The fixture list message carries the season id, the club, the first-fixture
                // sentence and up to four lines listing distinct important opponents.
                Messages.Add(Constants.CONST_MESSAGE_TYPE_FIXTURE_LIST_PUBLISHED,
                                    new object[] { seasonID,
                                                    clubId,
                                                    GetFirstFixtureMessageDetails(firstFixtureDetails),
                                                    GetImportantFixtureMessageDetails(importantFixtures)
                                    });

                // Stored only after both messages are queued, so the guard above blocks a second
                // run for the same fixture.
                manClubs[Game.instance.g_currUser].LatestFirstFixtureDate = firstFixtureDetails.Date;
            }

            // When no first fixture is found the block above is skipped, but the TV money and loan
            // messages below are still sent.
            int tvMoney = manClubs[Game.instance.g_currUser].TvMoney; // rounded for the message

            // Amounts of 10000 or more go through Helpers.toNearest with a step of 10000 and
            // smaller ones with a step of 1000; the message is sent only if the result is nonzero.
            if (tvMoney >= 10000)
            {
                tvMoney = Helpers.toNearest(manClubs[Game.instance.g_currUser].TvMoney, 10000);
            }
            else
            {
                tvMoney = Helpers.toNearest(manClubs[Game.instance.g_currUser].TvMoney, 1000);
            }

            if (tvMoney != 0)
            {
                Messages.Add(Constants.CONST_MESSAGE_TYPE_TV_MONEY_ANNOUNCED, new object[] { seasonID, tvMoney });
            }

            // notify manager if good players have returned from loan
            ListString retPlayers = Transfers.GetLoanedOutPlayerList(clubId, DateTime.MinValue);
            // Sent only when the loan list is not empty and Game.instance.IsChinaBuild is false.
            if (retPlayers.Count() > 0 && !Game.instance.IsChinaBuild)
            {
                Messages.Add(Constants.CONST_MESSAGE_TYPE_LOANED_OUT_PLAYERS, new object[] { clubId, retPlayers });
            }
        }
    }

    /// <summary>
    /// Builds one line per distinct opponent in list order: the club link, the home or away text
    /// and the date as dd/MM/yyyy. Later fixtures against an opponent already listed are skipped.
    /// </summary>
    private static string GetImportantFixtureMessageDetails(List<FirstFixtureDetails> importantFixtures)
    {
        string details = string.Empty;
        // count is compared before it is incremented, so opponents one to four pass (0, 1, 2 and 3
        // are not above 3) and the fifth distinct opponent ends the loop; an empty input list
        // gives an empty string.
        int count = 0;
        int MaxCountMessageList = 3; //hardcoded value to limit the number of messages
        List<int> opponentList = new List<int>();//empty list of opponent clubIds
        for (int i = 0; i < importantFixtures.Count; i++)
        {
            //check if the opponent exists in the list
            if (opponentList.IndexOf(importantFixtures[i].Opponent) == -1)
            {

                //Security to avoid large number of messages to display
                if (count++ > MaxCountMessageList)
                    break;

                details += Club.GetLink(importantFixtures[i].Opponent);

                if (importantFixtures[i].Venue == "home")
                {
                    details += " " + Translation.GetText("string-at-home") + " ";
                }
                else
                {
                    details += " " + Translation.GetText("string-away-from-home") + " ";
                }

                // Every line ends with Environment.NewLine, so a non-empty result carries a
                // trailing line break.
                details += " (" + importantFixtures[i].Date.ToString("dd/MM/yyyy") + ")" + Environment.NewLine;
                opponentList.Add(importantFixtures[i].Opponent);

            }
        }

        return details;
    }

    /// <summary>
    /// The two branches differ only in the template key picked by Venue; any Venue other than
    /// "home" uses the away template. Club Name 1 comes from the first ManagedClub entry, and the
    /// opponent is inserted as a link rather than a plain name.
    /// </summary>
    public static string GetFirstFixtureMessageDetails(FirstFixtureDetails fixtureInfo)
    {
        string strOppenentTemplate;
        if (fixtureInfo.Venue == "home")
        {
            strOppenentTemplate = Translation.GetText("string-msg-fixtures-published-1-2-1");
            Dictionary<string, string> Params = new Dictionary<string, string>();
            Params.Add("Club Name 1", Club.GetName(Game.instance.ManagedClub[0].ClubID));
            Params.Add("Club Name 2", Club.GetLink(fixtureInfo.Opponent));
            Params.Add("Date", fixtureInfo.Date.ToString("dd/MM/yyyy"));
            return Translation.TemplateReplace(strOppenentTemplate, Params);
        }
        else
        {
            strOppenentTemplate = Translation.GetText("string-msg-fixtures-published-1-2-2");
            Dictionary<string, string> Params = new Dictionary<string, string>();
            Params.Add("Club Name 1", Club.GetName(Game.instance.ManagedClub[0].ClubID));
            Params.Add("Club Name 2", Club.GetLink(fixtureInfo.Opponent));
            Params.Add("Date", fixtureInfo.Date.ToString("dd/MM/yyyy"));
            return Translation.TemplateReplace(strOppenentTemplate, Params);
        }
    }

    // Creates a new fixture set for a specified date if needed and either returns the newly created
    // one or the one that already exists
    public static FixtureSet CreateFixtureSetForDate(FixtureSetList schedule, DateTime thedate)
    {
        // Keeps the list sorted by Date: a new set is inserted before the first set with a later
        // date, or appended when none is later, and an existing set is reused only on an exact
        // match, time included. Example: sets on the 3rd and 10th and a request for the 5th insert
        // a new set at index 1 and return it.
        FixtureSet fs = null; // means: must be created!
        int totalCount = schedule.Count();
        FixtureSet new_fs = null;

        // An empty list simply receives the new set as its only element.
        if (totalCount == 0)
        {
            new_fs = new FixtureSet();
            new_fs.Date = thedate;
            schedule.Add(new_fs);
            fs = schedule[0];
        }
        else
        {
            bool Found = false;
            for (int i = 0; i < totalCount; i++)
            {
                if (schedule[i].Date == thedate)
                {
                    fs = schedule[i];
                    Found = true;
                    break;
                }
                else if (schedule[i].Date > thedate)
                {
                    Found = true;
                    new_fs = new FixtureSet();
                    new_fs.Date = thedate;
                    schedule.Insert(i, new_fs);
                    fs = schedule[i];
                    break;
                }
            }
            // No set is on or after the date, so the new one goes at the end, which is index
            // totalCount.
            if (Found == false)
            {
                new_fs = new FixtureSet();
                new_fs.Date = thedate;
                schedule.Add(new_fs);
                fs = schedule[totalCount];
            }
        }

        return fs;
    }

    // Initialise season properties. In turn cycles through all
    // leagues and initialises their properties. Also "draws" pre-season
    // fixtures and sets up the cups for a given association.
    public static void Init(string seasonID, Season season, int assocID, DateTime startDate, bool useInitialClubIDs)
    {
        // The caller's seed is saved here and restored on the last line, so the draws below repeat
        // for the same game seed, association and start date without disturbing the random
        // sequence the caller was using.
        int seed = Game.instance.Random.GetSeed();
        Game.instance.Random.SetSeed(Game.instance.Seed + assocID + startDate.GetEpochSeconds());
        season.SeasonID = seasonID;

        // Marks the association as back in season, undoing the entry ProcessEndOfSeason added.
        season.CountriesBetweenSeasons.Remove(assocID);

        // Remove existing fixtures for this association
        Game.instance.g_season.Schedule.RemoveFixturesForCountry(assocID);

        // Reset match ban log.  NB: association and league match bans are in the same
        // log which is a bit odd.
        Game.instance.g_association[assocID].MatchBan = new Dictionary<int, int>();
        Game.instance.g_association[assocID].MatchBanHistory = new Dictionary<int, MatchBanHistoryArray>();

        // The injury list is replaced wholesale, not filtered by association, so starting any
        // association's season empties it for all of them.
        Game.instance.g_injuredPlayers = new InjuredPlayers(); // reset injury list when starting new season

        // League.Init runs for each league data entry of this association before the club lists
        // below are read from season.Leagues.
        foreach (int aLeagueKey in Game.instance.g_LeagueData.Keys)
        {
            if (Game.instance.g_LeagueData[aLeagueKey].AssociationID == assocID)
            {
                League.Init(aLeagueKey, startDate, useInitialClubIDs);
            }
        }

        // Collects the clubs of every league of assocID; each club starts with an empty opponent
        // list, which later stops the same pair from being drawn twice.
        List<int> englishClubList = new List<int>();

        // Create a dictionary to help ensure teams only play each other once.
        Dictionary<int, List<int>> teamOppononents = new Dictionary<int, List<int>>();
        for (int i = 0; i < season.Leagues.Count; i++)
        {
            if (season.Leagues[i].AssocID == assocID)
            {
                for (int j = 0; j < season.Leagues[i].NumClubs; j++)
                {
                    englishClubList.Add(season.Leagues[i].ClubID[j]);
                    // No opponents so far.
                    teamOppononents[season.Leagues[i].ClubID[j]] = new List<int>();
                }
            }
        }

        // Taken before any shuffling or reordering; the pairing loop below uses it as its bound.
        int englishClubCount = englishClubList.Count;

        // The manager's club is the first managed club, or g_startClubID when there are no managed
        // clubs; its association decides whether opponents are hand-picked below.
        int managerClubIdManagerCountry = Game.instance.ManagedClub != null ? Game.instance.ManagedClub[0].ClubID : Game.instance.g_startClubID;
        int managerAssocId = Club.GetAssociationID(managerClubIdManagerCountry);

        List<int> additionalManagedClubFixtureList = new List<int>();
        // Pick up to three opponents of a similar rating for the manager's club
        if (assocID == managerAssocId)
        {
            // Ratings are read once before the draw and reused for every comparison.
            Dictionary<int, int> averageRatingsBefore = englishClubList.ToDictionary(x => x, x => Club.GetAverageRating(x));

            int managerClubRating = averageRatingsBefore[managerClubIdManagerCountry];

            // Example with a manager rating of 60: the normal band is 57 to 63, and in the
            // association's first season it is 52 to 56, strictly below the manager's own rating.
            var defaultTeamRatingVariance = 3;
            var downVariance = managerClubRating - defaultTeamRatingVariance;
            var upVariance = managerClubRating + defaultTeamRatingVariance;
            // Rating band used in the association's first season
            var downVarianceOnePromotion = managerClubRating - defaultTeamRatingVariance - 5;
            var downVarianceOneRelegation = managerClubRating - defaultTeamRatingVariance - 1;

            Association.FirstSeasonDetails firstSeasonDetails = Association.GetFirstSeasonDetails(assocID);
            // First season means the association's recorded first season id equals the id being
            // initialised.
            bool isFirstSeason = firstSeasonDetails.SeasonID == seasonID;

            // Shuffling first makes the in-band club picked a random one rather than the first in
            // league order.
            Extensions.Shuffle(englishClubList);
            // Up to three distinct opponents are picked, one for each pre-season round; the
            // manager's club and clubs already picked are skipped.
            for (int i = 0; i < 3; i++)
            {
                // These hold indexes into the shuffled list for the highest-rated weaker club and
                // the lowest-rated stronger club seen; a club rated exactly the manager's rating
                // counts as neither.
                int selectedOpponentBottom = -1;
                int selectedOpponentTop = -1;

                // iterate through shuffled club list
                for (int j = 0; j < englishClubCount; j++)
                {
                    int opponentId = englishClubList[j];
                    int opponentRating = averageRatingsBefore[opponentId];

                    if (opponentId != managerClubIdManagerCountry && additionalManagedClubFixtureList.IndexOf(opponentId) == -1)
                    {
                        // In the first season only the lower band counts as an immediate match; in
                        // other seasons the symmetric band does.
                        if (isFirstSeason && opponentRating >= downVarianceOnePromotion && opponentRating <= downVarianceOneRelegation)
                        {
                            additionalManagedClubFixtureList.Add(opponentId);
                            break;
                        }

                        if (!isFirstSeason && (opponentRating >= downVariance) && (opponentRating <= upVariance))
                        {
                            additionalManagedClubFixtureList.Add(opponentId);
                            break;
                        }

                        // Otherwise remember the closest weaker and the closest stronger opponent
                        if (opponentRating < managerClubRating)
                        {
                            if (selectedOpponentBottom == -1 || (opponentRating > averageRatingsBefore[englishClubList[selectedOpponentBottom]]))
                            {
                                selectedOpponentBottom = j;
                            }
                        }
                        else if (opponentRating > managerClubRating)
                        {
                            if (selectedOpponentTop == -1 || (opponentRating < averageRatingsBefore[englishClubList[selectedOpponentTop]]))
                            {
                                selectedOpponentTop = j;
                            }
                        }
                    }
                }

                // Fallback if no opponent within the rating band was found
                if (additionalManagedClubFixtureList.Count <= i)
                {
                    // Count <= i means this pass added nothing. With only a stronger or only a
                    // weaker candidate that one is used; with both, the first season takes the
                    // weaker one and other seasons choose by GetRand() parity. With neither,
                    // nothing is added, so the list can end shorter than three.
                    if (selectedOpponentBottom == -1)
                    {
                        // no lower team - so continue with upper team
                        if (selectedOpponentTop != -1)
                            additionalManagedClubFixtureList.Add(englishClubList[selectedOpponentTop]);
                    }
                    else if (selectedOpponentTop == -1)
                    {
                        // no upper team - so use next lower team
                        additionalManagedClubFixtureList.Add(englishClubList[selectedOpponentBottom]);
                    }
                    else
                    {
                        // GetRand is called in both kinds of season, so the first season consumes
                        // a random number even though it always takes the weaker club.
                        int selectedOpponent = Game.instance.Random.GetRand() % 2 == 0 ? selectedOpponentBottom : selectedOpponentTop;
                        additionalManagedClubFixtureList.Add(englishClubList[isFirstSeason ? selectedOpponentBottom : selectedOpponent]);
                    }
                }
            }
        }

        // Three weekly rounds of pre-season fixtures
        DateTime fixtureDate = startDate.AddHours(15);
        // Rounds are set at the start date plus 15 hours, then one and two weeks later.
        int clubIndex = 0;
        for (int round = 0; round < 3; round++)
        {
            // Reshuffled every round so pairings change; the opponent check below drops any pair
            // already drawn.
            Extensions.Shuffle(englishClubList);

            // Pair the manager's club with its chosen opponent for this round
            if (assocID == managerAssocId && additionalManagedClubFixtureList.Count > round)
            {
                // The manager's club and this round's opponent are taken out and reinserted as one
                // consecutive pair at an even index, because the loop below pairs indexes 0-1, 2-3
                // and so on. Example: insertIndex 4 puts the manager at 4 and the opponent at 5,
                // so the manager is at home; insertIndex 5 inserts both at 4, leaving the opponent
                // at 4 at home and the manager at 5.
                englishClubList.Remove(managerClubIdManagerCountry);
                englishClubList.Remove(additionalManagedClubFixtureList[round]);
                int insertIndex = Game.instance.Random.GetRand() % englishClubList.Count;
                englishClubList.Insert(insertIndex % 2 == 1 ? insertIndex - 1 : insertIndex, managerClubIdManagerCountry);
                englishClubList.Insert(insertIndex % 2 == 1 ? insertIndex - 1 : insertIndex + 1, additionalManagedClubFixtureList[round]);
            }

            clubIndex = 0;
            // Consecutive entries form home and away; with an odd club count the last club in the
            // shuffled list gets no fixture this round.
            for (int k = 0; k < englishClubList.Count / 2; k++)
            {
                if (clubIndex + 2 > englishClubCount)
                {
                    break;
                }

                // The stadium is the home club's, read before clubIndex advances.
                int stadiumId = Club.GetStadiumDataID(englishClubList[clubIndex]);
                int homeClubId = englishClubList[clubIndex++];
                int awayClubId = englishClubList[clubIndex++];

                // A pair already drawn in an earlier round gets no fixture, and both clubs sit out
                // this round; opponents are recorded both ways so the check works whichever side
                // is at home.
                if (teamOppononents[homeClubId].IndexOf(awayClubId) == -1)
                {
                    Fixture fixture = new Fixture();
                    fixture.countryid = assocID;
                    fixture.competitiontype = 5;
                    fixture.stadiumid = stadiumId;
                    fixture.clubid[0] = homeClubId;
                    fixture.clubid[1] = awayClubId;
                    fixture.Time = fixtureDate;
                    teamOppononents[homeClubId].Add(awayClubId);
                    teamOppononents[awayClubId].Add(homeClubId);
                    Game.instance.g_season.Schedule.AddFixture(fixture, fixture.Time);
                }
            }

            fixtureDate = fixtureDate.AddDays(7);
        }

        // Clubs that got no fixture at all are paired up with each other
        List<int> clubsWithoutFixture = new List<int>();
        // Only clubs with no pre-season fixture in any of the three rounds are collected.
        foreach (int clubId in teamOppononents.Keys)
        {
            if (teamOppononents[clubId].Count == 0)
            {
                clubsWithoutFixture.Add(clubId);
            }
        }

        if (clubsWithoutFixture.Count > 0)
        {
            // Paired two by two in key order, all at the start date plus 15 hours; with an odd
            // count the last club stays without a fixture, and these pairs are not added to the
            // opponent lists.
            for (int k = 0; k < clubsWithoutFixture.Count - 1; k += 2)
            {
                int homeClubId = clubsWithoutFixture[k];
                int awayClubId = clubsWithoutFixture[k + 1];
                int stadiumId = Club.GetStadiumDataID(homeClubId);

                Fixture fixture = new Fixture();
                fixture.competitiontype = 5;
                fixture.countryid = assocID;
                fixture.Time = startDate.AddHours(15);
                fixture.stadiumid = stadiumId;
                fixture.clubid[0] = homeClubId;
                fixture.clubid[1] = awayClubId;
                Game.instance.g_season.Schedule.AddFixture(fixture, fixture.Time);
            }
        }

        // Set up the domestic cups for this association
        int numCups = 1;
        // Associations whose country code is in CONST_EXTRA_CUP_COUNTRY_CODES get two cups, all
        // others one.
        if (Constants.CONST_EXTRA_CUP_COUNTRY_CODES.Contains(CountryData.GetCode(assocID)))
        {
            numCups = 2;
        }

        if (assocID != 2 && assocID != 1)
        {
            // The association's cups are treated as consecutive from the first cup found with its
            // AssocID; if none exists, numCups null slots are appended. Null slots become new cups
            // numbered by CompetitionID from 0 in order, and every slot, new or existing, is then
            // passed to Cup.Init.
            int cupIndex = -1;
            for (int i = 0; i < season.Cups.Count; i++)
            {
                if (season.Cups[i] != null && season.Cups[i].AssocID == assocID)
                {
                    cupIndex = i;
                    break;
                }
            }

            if (cupIndex == -1)
            {
                cupIndex = season.Cups.Count;
                for (int i = 0; i < numCups; i++)
                {
                    season.Cups.Add(null);
                }
            }

            int competitionId = 0;
            for (int i = cupIndex; i < cupIndex + numCups; i++)
            {
                if (season.Cups[i] == null)
                {
                    season.Cups[i] = new Cup();
                    season.Cups[i].CompetitionID = competitionId++;
                }

                Cup.Init(season.Cups[i], assocID, seasonID, 0, -1);
            }
        }

        // Runs after all fixtures and cups exist, and the managed-club messages come last so the
        // first-fixture lookup sees the finished schedule.
        Season.CheckForCupConflicts();
        Season.processNewSeasonManagedClub(seasonID, season, assocID, startDate);
        Game.instance.Random.SetSeed(seed);
    }
    
    // Checks for conflicting fixtures in the cups and league at the new
    // start of season.  Fixes any overlaps/conflicts it finds.
    public static void CheckForCupConflicts()
    {
        Helpers.Deprecated();
    }

    // Checks if the other fixtures at a certain date are conflicting.
    // If yes then those fixtures are moved as well.
    public static void CheckForConflictFixtures(int clubid1, int clubid2, DateTime fixtureTime)
    {
        // Scans every fixture set of the global season for league fixtures involving either club
        // that lie strictly within 187488 seconds either side of fixtureTime, and moves each one
        // day away from it; fixtures at exactly fixtureTime are left where they are.
        Season currSeason = Game.instance.g_season;

        // Loop over all the fixture sets.
        for (int i = 0; i < currSeason.Schedule.schedule.Count(); i++)
        {
            // Loop over the fixtures in each fixture set
            for (int j = 0; j < currSeason.Schedule.schedule[i].Fixtures.Count; j++)
            {
                if (Fixture.IsLeague(currSeason.Schedule.schedule[i].Fixtures[j]))
                {
                    // Make sure that the second fixture doesn't have either of the clubs
                    // from the first fixture.
                    if (currSeason.Schedule.schedule[i].Fixtures[j].clubid[0] == clubid1 ||
                        currSeason.Schedule.schedule[i].Fixtures[j].clubid[1] == clubid1 ||
                        currSeason.Schedule.schedule[i].Fixtures[j].clubid[0] == clubid2 ||
                        currSeason.Schedule.schedule[i].Fixtures[j].clubid[1] == clubid2)
                    {
                        Fixture fixture = currSeason.Schedule.schedule[i].Fixtures[j];

                        // If the fixture is within 187488 seconds of the starting fixture
                        if (currSeason.Schedule.schedule[i].Date > fixtureTime.AddSeconds(-187488) &&
                            currSeason.Schedule.schedule[i].Date < fixtureTime.AddSeconds(187488))
                        {
                            DateTime newDate;
                            FixtureSet fs;

                            // Later fixtures move one day later with dateoffset raised by one, and
                            // the hour comes from AddHoursToConflictFixtures for clubid1's
                            // association country. Example: a fixture in a default country with
                            // dateoffset 0 becomes offset 1 and lands at 16:00 the next day.
                            if (currSeason.Schedule.schedule[i].Date > fixtureTime)
                            {
                                // If fixture is later, delay conflicting fixture by 1 day.  Leave starting fixture alone.
                                newDate = currSeason.Schedule.schedule[i].Date.AddDays(1);
                                fixture.dateoffset = fixture.dateoffset + 1; // to select hour offset
                                newDate = Helpers.TruncateDate(newDate).AddHours(AddHoursToConflictFixtures(CountryData.GetCode(Club.GetAssociationID(clubid1)), fixture.dateoffset));
                                // The fixture is added to the new set before being removed here,
                                // and j-- makes the loop read the element that slid into slot j.
                                // The target set is later in the list, so the outer loop reaches
                                // it and tests the fixture again.
                                fs = Season.CreateFixtureSetForDate(currSeason.Schedule.schedule, newDate);
                                fs.Fixtures.Add(fixture);
                                currSeason.Schedule.schedule[i].Fixtures.RemoveAt(j);
                                j--;
                            }
                            else if (currSeason.Schedule.schedule[i].Date < fixtureTime)
                            {
                                // If fixture is earlier, bring the conflicting fixture forward by 1 day.
                                FixtureSet currSet = currSeason.Schedule.schedule[i];
                                // Removed first, then moved a day earlier; dateoffset is lowered
                                // but never below 0, so a fixture at offset 0 keeps the offset-0
                                // hour, e.g. 15 in the default case.
                                currSeason.Schedule.schedule[i].Fixtures.RemoveAt(j);
                                newDate = currSeason.Schedule.schedule[i].Date.AddDays(-1);
                                fixture.dateoffset = fixture.dateoffset - 1; // to select hour offset
                                if (fixture.dateoffset == -1)
                                {
                                    fixture.dateoffset = 0;
                                }

                                newDate = Helpers.TruncateDate(newDate).AddHours(AddHoursToConflictFixtures(CountryData.GetCode(Club.GetAssociationID(clubid1)), fixture.dateoffset));
                                fs = Season.CreateFixtureSetForDate(currSeason.Schedule.schedule, newDate);
                                fs.Fixtures.Add(fixture);
                                // The new, earlier set can be inserted at or before index i,
                                // shifting the current set to i + 1; stepping i forward keeps the
                                // loop on the set it was scanning, and j-- then revisits slot j.
                                if (currSeason.Schedule.schedule[i] != currSet)
                                {
                                    i++;
                                }
                                j--;
                            }
                        }
                    }
                }
            }
        }

        return;
    }


    // Given a schedule and a target date, find the FixtureSet that contains fixtures
    // for that date, or NULL if one doesn't exist!
    public static FixtureSet FindFixturesForDate(FixtureSetList schedule, DateTime thedate)
    {
        // Relies on ascending dates to stop at the first later set; returns null for an empty list
        // or a missing date, and like CreateFixtureSetForDate needs an exact match, time included.
        FixtureSet fs = null;
        int totalCount = schedule.Count();

        for (int i = 0; i < totalCount; i++)
        {
            // Keep searching until dates match, or target date is < the date at
            // index i - which means no FixtureSet exists for the target date.

            if (schedule[i].Date == thedate)
            {
                fs = schedule[i];
                break;
            }
            else if (schedule[i].Date > thedate)
            {
                // If you pass where the date is, then no fixtures can exist for it!
                break;
            }
        }

        return fs;
    }

    // Resets the possession of all fixtures on or after the given date so that
    // they count as unplayed.
    public static void UnplayFutureGames(Season season, DateTime date)
    {
        // DateTime.MinValue stands for the current game date. Sets on or after the date have both
        // possession values zeroed, and GetNextUnplayedFixtureDate treats possession[0] == 0 as
        // unplayed, so these fixtures count as still to be played.
        if (date == DateTime.MinValue)
        {
            date = Game.instance.CurrentDate;
        }

        FixtureSetList schedule = season.Schedule.schedule;
        int size = schedule.Count();

        // Loop over the fixtures in each fixture set
        for (int i = 0; i < size; i++)
        {
            if (schedule[i].Date >= date)
            {
                List<Fixture> fixtures = schedule[i].Fixtures;
                int NumFixtures = fixtures.Count;

                for (int j = 0; j < NumFixtures; j++)
                {
                    fixtures[j].possession[0] = 0;
                    fixtures[j].possession[1] = 0;
                }
            }
        }
    }

    /// <summary>
    /// Maps a country code and a dateoffset of 0, 1 or 2 to an hour: ESP gives 18, 18 and 20, ITA
    /// gives 17, 15 and 20, and any other code gives 15, 16 and 20. Any other offset falls through
    /// to 0, so the caller adds no hours to the truncated date.
    /// </summary>
    public static int AddHoursToConflictFixtures(string countryCode, int dateoffset)
    {
        switch (countryCode)
        {
            case "ESP":
                if (dateoffset == 0)
                {
                    return 18;
                }
                else if (dateoffset == 1)
                {
                    return 18;
                }
                else if (dateoffset == 2)
                {
                    return 20;
                }
                break;

            case "ITA":
                if (dateoffset == 0)
                {
                    return 17;
                }
                else if (dateoffset == 1)
                {
                    return 15;
                }
                else if (dateoffset == 2)
                {
                    return 20;
                }
                break;

            default:
                if (dateoffset == 0)
                {
                    return 15;
                }
                else if (dateoffset == 1)
                {
                    return 16;
                }
                else if (dateoffset == 2)
                {
                    return 20;
                }
                break;
        }
        return 0;
    }

    /// <summary>
    /// Division 1 uses the first Wednesday of turnDate's month, moved back a week when it falls
    /// more than five days after the first; e.g. a month starting on a Thursday has its first
    /// Wednesday on the 7th, past the 6th, so the result is the last Wednesday of the month before.
    /// Every other division uses the fourth Wednesday.
    /// </summary>
    public static DateTime GetNewLeagueTurnDate(DateTime turnDate, int leagueDivision)
    {
        DateTime firstOfTheMonth = Helpers.GetFirstOfMonthDate(turnDate);
        DateTime td;

        if (leagueDivision == 1)
        {
            td = Helpers.GetNthDayOfMonth(1, DayOfWeek.Wednesday, turnDate.Month, turnDate.Year);

            if (td > firstOfTheMonth.AddDays(5))
            {
				td = td.AddDays(-7);
            }
        }
        else
        {
            td = Helpers.GetNthDayOfMonth(4, DayOfWeek.Wednesday, turnDate.Month, turnDate.Year);
        }

        return td;
    }

    public static void ProcessEndOfSeason(int countryID)
    {
        // It's essential that this is all done in the correct order!!

        Helpers.calculateTableEntries();
        // Helpers.calculateTableEntries has already run at this point, before the guard below, so
        // it also runs on a repeat call for the same association.
        Season season = Game.instance.g_season;

        // Returns at once for an association already marked, so each association's season is ended
        // once until Init removes the mark.
        if (season.CountriesBetweenSeasons.Contains(countryID))
        {
            return;
        }
        season.CountriesBetweenSeasons.Add(countryID);

        ManagedClub usersClub = Game.GetCurrentUserClub(Game.instance.g_currUser);

        List<string> allSeasonIDs = Association.GetAllSeasonIDsForDate(countryID, Game.instance.CurrentDate);
        // The season being closed is the last id Association.GetAllSeasonIDsForDate returns for
        // the current game date.
        string seasonid = allSeasonIDs[allSeasonIDs.Count - 1];
                
        bool isCurrentUserAssociation = false;

        // Only when the current user's club belongs to this association are the season score
        // dictionary and youth list reset and the user messages below sent.
        if (usersClub != null && (countryID == Club.GetAssociationID(usersClub.ClubID)))
        {
            Game.instance.g_thingsThatHaveHappenedThisSeason = new Dictionary<int, int>(); // score keeping task
            YouthAcademy.ClearYouthPlayersList();

            isCurrentUserAssociation = true;
        }

        int numLeagues = 0;
        int firstLeagueLoop = -1;

        // Finds the first index and the number of this association's leagues; everything below
        // treats them as consecutive from firstLeagueLoop in division order.
        for (int i = 0; i < season.Leagues.Count; i++)
        {
            League l = season.Leagues[i];
            if (l.AssocID == countryID)
            {
                if (firstLeagueLoop == -1)
                {
                    firstLeagueLoop = i;
                }

                numLeagues++;
            }
        }

        int cupIndex = -1;

        // The first cup of the association is the one whose winner gets logged.
        for (int i = 0; i < season.Cups.Count; i++)
        {
            if (season.Cups[i].AssocID == countryID)
            {
                cupIndex = i;
                break;
            }
        }

        SeasonLog pl = null;

        // One division.
        if (numLeagues == 1)
        {
            // With one division, ClubIX positions 0 to 6 of that league fill PromotedClubs of log
            // league 0; PromotedClubs[0] is what the honours loop at the end records as the
            // winner.
            pl = CreateOrGetSeasonLog(countryID, seasonid);
			
			int plLeagueIndex = 0;

            for (int j = 0; j < 7; j++)
            {
                pl.Leagues[plLeagueIndex].PromotedClubs[j] = season.Leagues[firstLeagueLoop].ClubID[season.Leagues[firstLeagueLoop].ClubIX[j]];
            }

            if (cupIndex != -1)
            {
                // The winner is taken only when exactly one club is left in the cup; otherwise an
                // error is logged and CupWinners keeps whatever value it had.
                if (season.Cups[cupIndex].InCup.Count == 1)
                {
                    pl.CupWinners = season.Cups[cupIndex].InCup[0];
                }
                else
                {
                    Debug.LogError("SEASON_processEndOfSeason() - trying to put cup winners [index " + cupIndex +
                        " assoc " + countryID + "] into the promotion log but there are " + season.Cups[cupIndex].InCup.Count + " teams still in the cup!");
                }
            }
        }
        else
        {
            int t = firstLeagueLoop;
            int pl_leagueIndex = 0;

            while (t < firstLeagueLoop + numLeagues)
            {
                League seasonLeague = season.Leagues[t];

                if (seasonLeague == null)
                {
                    Debug.LogError("** OLD LEAGUE UNDEFINED **");
                }

                LeagueData l_data = LeagueData.GetLeague(seasonLeague.Division, countryID);

                int div = seasonLeague.Division;

                // True for every division except the last when divisions run 1 to numLeagues; the
                // bottom league has no league below and is skipped.
                if (div + 1 <= numLeagues) // check below
                {
                    League seasonBelowLeague = season.Leagues[t + 1];

                    if (seasonBelowLeague == null)
                    {
                        Debug.LogError("** OLD LEAGUE BELOW UNDEFINED **");
                    }

                    // NumRelegated of -1 means the default of 3. The same count moves up from the
                    // league below, so both leagues need at least that many clubs.
                    int numRelegated = l_data.NumRelegated;

                    if (numRelegated == -1)
                    {
                        // Default
                        numRelegated = 3;
                    }

                    pl = CreateOrGetSeasonLog(countryID, seasonid);

                    // Input promoted clubs list
                    if (t == firstLeagueLoop)
                    {
                        // Only the top league writes its own first seven ClubIX positions into
                        // PromotedClubs; each lower log league gets PromotedClubs from the loop
                        // below as its clubs that go up.
                        for (int j = 0; j < 7; j++)
                        {
                            pl.Leagues[pl_leagueIndex].PromotedClubs[j] = seasonLeague.ClubID[seasonLeague.ClubIX[j]];
                        }
                    }

                    // Move NumRelegated clubs down, and then get posn details from the league
                    // below.
                    int currentUserClubId = Game.GetCurrentUserClubID();
                    // The bottom numRelegated positions are paired slot by slot with the top
                    // positions of the league below. Example: 20 clubs and 3 relegated walk
                    // positions 17, 18 and 19 against positions 0, 1 and 2 below, filling
                    // RelegatedClubs[0..2] of this log league and PromotedClubs[0..2] of the next.
                    int clubIDZeroIndex = seasonLeague.NumClubs - numRelegated;
                    int promotedClubIdZeroIndex = 0;

                    while (clubIDZeroIndex < seasonLeague.NumClubs)
                    {
                        int relClubIndex = seasonLeague.ClubIX[clubIDZeroIndex];
                        int relegatedClubId = seasonLeague.ClubID[relClubIndex];

                        // Losing morale as relegated
                        if (isCurrentUserAssociation && currentUserClubId == relegatedClubId)
                        {
                            Messages.Add(801, new object[] { currentUserClubId });
                            List<int> listPlayingStaffCPU = Club.GetPlayers(currentUserClubId);
                            int countPS_CPU = listPlayingStaffCPU.Count;

                            // Each player of a relegated user club loses 1 or 2 morale, chosen per
                            // player by GetRand() parity; a promoted user club below mirrors this
                            // with a gain of 1 or 2.
                            for (int i = 0; i < countPS_CPU; i++)
                            {
                                if (Game.instance.Random.GetRand() % 2 == 0)
                                {
                                    Player.ChangeMorale(listPlayingStaffCPU[i], -1, true);
                                }
                                else
                                {
                                    Player.ChangeMorale(listPlayingStaffCPU[i], -2, true);
                                }
                            }
                        }

                        int indexCBIZI = seasonBelowLeague.ClubIX[promotedClubIdZeroIndex];
                        int promotedClubBelowId = seasonBelowLeague.ClubID[indexCBIZI];

                        // Gaining morale as promoted
                        if (isCurrentUserAssociation && currentUserClubId == promotedClubBelowId)
                        {
                            Messages.Add(800, new object[] { currentUserClubId });
                            List<int> listPlayingStaffCPU = Club.GetPlayers(currentUserClubId);

                            int countPS_CPU = listPlayingStaffCPU.Count;
                            for (int i = 0; i < countPS_CPU; i++)
                            {
                                if (Game.instance.Random.GetRand() % 2 == 0)
                                {
                                    Player.ChangeMorale(listPlayingStaffCPU[i], 1, true);
                                }
                                else
                                {
                                    Player.ChangeMorale(listPlayingStaffCPU[i], 2, true);
                                }
                            }
                        }

                        pl.Leagues[pl_leagueIndex].RelegatedClubs[promotedClubIdZeroIndex] = relegatedClubId;
                        pl.Leagues[pl_leagueIndex + 1].PromotedClubs[promotedClubIdZeroIndex] = promotedClubBelowId;

                        clubIDZeroIndex++;
                        promotedClubIdZeroIndex++;
                    }
                }

                t++;
                pl_leagueIndex++;
            }

            if (cupIndex != -1)
            {
                if (season.Cups[cupIndex].InCup.Count == 1)
                {
                    pl.CupWinners = season.Cups[cupIndex].InCup[0];
                }
                else
                {
                    Debug.LogError("SEASON_processEndOfSeason() - trying to put cup winners [index " + cupIndex +
                        " assoc " + countryID + "] into the promotion log but there are " + season.Cups[cupIndex].InCup.Count + " teams still in the cup!");
                }
            }
        }

        // Get the managed (user) club position from the league and send them a message.
        if (isCurrentUserAssociation)
        {
            // The date sent with the season-finished message is thirteen months after this
            // season's start date.
            DateTime dateFixtures = Association.GetSeasonStartDate(countryID, seasonid).AddMonths(13);

            int leaguePosition = Club.GetLeaguePosition(usersClub.ClubID);
            // The value Economy.AwardPrizeMoney4League returns for the user's league position is
            // the prize reported in the message below.
            int prizeValue = Economy.AwardPrizeMoney4League(leaguePosition);

            int leagueDataId = Club.GetLeagueDataId(usersClub.ClubID);
            // The league-won message and the trophy entry go to the top club of the user's own
            // league only, stamped with the current calendar year.
            int winnerClubId = League.GetCurrentTopClub(leagueDataId);
            Messages.Add(Constants.CONST_MESSAGE_TYPE_COMPS_WON_LEAGUE, new object[] {
                winnerClubId,
                leagueDataId
            });

            Trophy.AddToTrophyWinList(winnerClubId,
                                        Game.instance.CurrentDate.Year,
                                        Game.instance.g_LeagueData[leagueDataId].Name,
                                        leagueDataId
                                        );

            // A champion user club's players each gain 2 or 3 morale, chosen per player by
            // GetRand() parity.
            if (leaguePosition == 1)
            {
                // Gaining morale as champs!
                List<int> listPlayingStaffCPU = Club.GetPlayers(usersClub.ClubID);
                int countPS_CPU = listPlayingStaffCPU.Count;

                for (int i = 0; i < countPS_CPU; i++)
                {
                    if (Game.instance.Random.GetRand() % 2 == 0)
                    {
                        Player.ChangeMorale(listPlayingStaffCPU[i], 2, true);
                    }
                    else
                    {
                        Player.ChangeMorale(listPlayingStaffCPU[i], 3, true);
                    }
                }
            }
            Helpers.NotFullyPorted();
            Messages.Add(Constants.CONST_MESSAGE_TYPE_SEASON_FINISHED,
                                new object[] {
                                        seasonid,
                                        usersClub.ClubID,
                                        leaguePosition,
                                        prizeValue,
                                        dateFixtures
                                });
        }

        // Honours are keyed by the last four characters of the season id, so "2020/2021" records
        // 2021 and "2020" records 2020, with PromotedClubs[0] of each log league as the winner;
        // divisions with no LeagueData entry are skipped.
        for (int i = 0; i < numLeagues; i++)
        {
            int currDiv = i + 1;
            LeagueData currentLeagueData = LeagueData.GetLeague(currDiv, countryID);

            if (currentLeagueData != null)
            {
                int seasonNumber = int.Parse(seasonid.Substring(seasonid.Length - 4));
                currentLeagueData.Honours.Add(seasonNumber, pl.Leagues[i].PromotedClubs[0]);
            }
        }
    }

    public static void ProcessSeasonLog(int countryID, SeasonLog seasonLog)
    {
        // firstLeagueLoop ends as the index of the association's last league, and
        // numLeaguesInSeason as its league count minus one. The loop then walks upward, pairing
        // each league with the one above it. Example with three leagues at indexes 4, 5 and 6: it
        // pairs 6 with 5 using log leagues 2 and 1, then 5 with 4 using log leagues 1 and 0, and
        // stops once the count reaches 0.
        int firstLeagueLoop = 0;
        int numLeaguesInSeason = -1;

        for (int v = 0; v < Game.instance.g_season.Leagues.Count; v++)
        {
            if (Game.instance.g_season.Leagues[v].AssocID == countryID)
            {
                firstLeagueLoop = v;
                numLeaguesInSeason++;
            }
        }

        Season currentSeason = Game.instance.g_season;

        for (; (numLeaguesInSeason > 0) && (firstLeagueLoop > 0); numLeaguesInSeason--, firstLeagueLoop--)
        {
            PromotionLog pl = seasonLog.Leagues[numLeaguesInSeason];
            PromotionLog pl2 = seasonLog.Leagues[numLeaguesInSeason - 1];

            // Get the two leagues
            int numClubs1 = currentSeason.Leagues[firstLeagueLoop].NumClubs;
            int[] clubIDs1 = currentSeason.Leagues[firstLeagueLoop].ClubID;
            int numClubs2 = currentSeason.Leagues[firstLeagueLoop - 1].NumClubs;
            int[] clubIDs2 = currentSeason.Leagues[firstLeagueLoop - 1].ClubID;

            // Only the first four slots are processed. A slot where both ids are zero is skipped,
            // and one with exactly one zero logs an error. Otherwise the promoted club's entry in
            // the lower league's ClubID is overwritten with the relegated club and the reverse
            // happens in the upper league, so each club takes the other's array position; the
            // arrays belong to the leagues, so the change is made in place.
            for (int x = 0; x < 4; x++)
            {
                int clubPromotedFromLower = pl.PromotedClubs[x];
                int clubRelegatedFromUpper = pl2.RelegatedClubs[x];

                if ((clubPromotedFromLower == 0) && (clubRelegatedFromUpper != 0))
                {
                    Debug.LogError("ProcessSeasonLog() - promoted/relegated club was set without a valid club to swap with." +
                        " Problem with end of season code / wiki data? Promoted club: " + clubPromotedFromLower +
                        " Relegated club: " + clubRelegatedFromUpper);
                }
                else if ((clubPromotedFromLower != 0) && (clubRelegatedFromUpper == 0))
                {
                    Debug.LogError("ProcessSeasonLog() - promoted/relegated club was set without a valid club to swap with." +
                        " Problem with end of season code / wiki data? Promoted club: " + clubPromotedFromLower +
                        " Relegated club: " + clubRelegatedFromUpper);
                }
                else if (clubPromotedFromLower != 0)
                {
                    // Swap clubs:
                    int i;

                    for (i = 0; i < numClubs1; i++)
                    {
                        if (clubIDs1[i] == clubPromotedFromLower)
                        {
                            // Promote club
                            clubIDs1[i] = clubRelegatedFromUpper; //Found
                            break;
                        }
                    }

                    for (i = 0; i < numClubs2; i++)
                    {
                        if (clubIDs2[i] == clubRelegatedFromUpper)
                        {
                            // Relegate club
                            clubIDs2[i] = clubPromotedFromLower; //Found
                            break;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Creates the association's list on first use and appends a new SeasonLog when no entry has
    /// this id, so it always returns a log but may add one; SeasonLogExists checks without adding.
    /// </summary>
    public static SeasonLog CreateOrGetSeasonLog(int associd, string seasonid)
    {
        // Create log for association if needs be
        if (!Game.instance.g_association_seasonlog.ContainsKey(associd))
        {
            Game.instance.g_association_seasonlog.Add(associd, new AssociationSeasonLogList());
        }

        AssociationSeasonLogList oAssociatoinSeasonLogList = Game.instance.g_association_seasonlog[associd];

        // Find/Create season log
        SeasonLog theSeasonLog = null;

        for (int v = 0; v < oAssociatoinSeasonLogList.Count(); v++)
        {
            if (oAssociatoinSeasonLogList[v].SeasonID == seasonid)
            {
                theSeasonLog = oAssociatoinSeasonLogList[v];
                break;
            }
        }

        if (theSeasonLog == null)
        {
            theSeasonLog = new SeasonLog(associd, seasonid);
            oAssociatoinSeasonLogList.Add(theSeasonLog);
        }

        return theSeasonLog;
    }

    /// <summary>
    /// Read-only counterpart to CreateOrGetSeasonLog: false for an unknown association, a null list
    /// or no entry with this id, and null entries are skipped.
    /// </summary>
    public static bool SeasonLogExists(int associd, string seasonid)
    {
        bool exists = false;
        Dictionary<int, AssociationSeasonLogList> assocSeasonLog = Game.instance.g_association_seasonlog;

        if (assocSeasonLog.ContainsKey(associd) && assocSeasonLog[associd] != null)
        {
            for (int i = 0; i < assocSeasonLog[associd].Count(); i++)
            {
                if (assocSeasonLog[associd] == null)
                {
                    break;
                }

                {
                    if (assocSeasonLog[associd][i] != null)
                    {
                        if (assocSeasonLog[associd][i].SeasonID == seasonid)
                        {
                            exists = true;
                            break;
                        }
                    }
                }
            }
        }

        return exists;
    }

    /// <summary>
    /// Returns the first year of the id: "2011/2012" gives 2011 and "2020" gives 2020.
    /// </summary>
    public static int GetStartYear(string seasonid)
    {
        int startYear;

        if (seasonid.IndexOf("/") == -1)
        {
            // Only a single year id used!
            startYear = int.Parse(seasonid);
        }
        else
        {
            // Second version - season range id used!
            startYear = int.Parse(seasonid.Substring(0, seasonid.IndexOf("/")));
        }

        return startYear;
    }

    // Decrements the seasonid
    public static string GetPreviousSeasonID(string seasonid)
    {
        // Mirror of GetNextSeasonID: "2011/2012" gives "2010/2011" and "2021" gives "2020".
        string PastSeasonID = string.Empty;

        if (seasonid.IndexOf("/") == -1)
        {
            // Only a single year id used!
            int thisval = int.Parse(seasonid);
            thisval--;

            PastSeasonID += thisval;
        }
        else
        {
            // Second version - season range id used!
            int thisval = int.Parse(seasonid.Substring(0, seasonid.IndexOf("/")));
            int endval = int.Parse(seasonid.Substring(seasonid.IndexOf("/") + 1));
            thisval--;
            endval--;

            PastSeasonID += thisval + "/" + endval;
        }

        return PastSeasonID;
    }

    /// <summary>
    /// Returns the date of the first set in list order that holds any fixture with possession[0] of
    /// 0, the mark UnplayFutureGames sets, or DateTime.MinValue when there is none; the outer loop
    /// stops as soon as a date is found.
    /// </summary>
    public static DateTime GetNextUnplayedFixtureDate()
    {
        FixtureSetList allFixtureSets = Game.instance.g_season.Schedule.schedule;
        int totalFixtureSets = allFixtureSets.Count();
        DateTime date = DateTime.MinValue;

        for (int i = 0; (i < totalFixtureSets) && (date == DateTime.MinValue); i++)
        {
            int totalFixturls = allFixtureSets[i].Fixtures.Count;

            for (int j = 0; j < totalFixturls; j++)
            {
                if (allFixtureSets[i].Fixtures[j].possession[0] == 0) // hack : non-played
                {
                    date = allFixtureSets[i].Date;
                    break;
                }
            }
        }

        return date;
    }

    // For counting a team's honours
    public static List<SeasonHonours> GetPastLeagueWinners(int associd, int division)
    {
        List<SeasonHonours> result = new List<SeasonHonours>();
        // division is 1-based on input and becomes a log league index, so division 1 reads
        // Leagues[0].
        division -= 1;
        DateTime currDate = Game.instance.CurrentDate;

        // Get list of seasonIDs that have ocurred since the league was formed.
        List<string> allSeasonIDs = Association.GetAllSeasonIDsForDate(associd, currDate);
        int totalSeasonCount = allSeasonIDs.Count;

        for (int k = 0; k < totalSeasonCount; k++)
        {
            string seasonid = allSeasonIDs[k];

            // Seasons without a log are skipped, so CreateOrGetSeasonLog here only finds an
            // existing log and never adds one.
            if (SeasonLogExists(associd, seasonid))
            {
                SeasonLog compLog = CreateOrGetSeasonLog(associd, seasonid);
                int ClubDataID = compLog.Leagues[division].PromotedClubs[0];
                // In case it's a season range with an FW slash.
                int slashPosition = seasonid.IndexOf("/");

                // For a range the year is the part after the slash, so "2011/2012" records 2012.
                if (slashPosition != -1)
                {
                    seasonid = seasonid.Substring(slashPosition + 1);
                }

                SeasonHonours honours = new SeasonHonours();
                honours.ClubDataID = ClubDataID;
                honours.Year = int.Parse(seasonid);
                result.Add(honours);
            }
        }

        return result;
    }
}
