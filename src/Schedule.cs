using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// The season's fixture calendar: one FixtureSet per kick-off time, kept in date order, holding
/// the league, cup, friendly and continental fixtures of every country in play. The fixtures of
/// the managed country and the continental competitions are shown on the matchday screen; the rest
/// are played quietly by BringUpToDate.
/// </summary>
public class Schedule
{
    public FixtureSetList schedule = new FixtureSetList();
    /// <summary>
    /// The date of the earliest set that still holds an unplayed fixture, MinValue when none.
    /// </summary>
    public DateTime UnplayedScheduleDate = DateTime.MinValue;
    /// <summary>
    /// The date of the set last offered to the matchday screen.
    /// </summary>
    public DateTime UnplayedScheduleDateForDisplay = DateTime.MinValue;

    public Schedule()
    {
    }

    static bool IsUnplayed(Fixture fixture)
    {
        return fixture.possession[0] == Helpers.MatchResultClubIDs.Unplayed && fixture.clubid[0] != 0 && fixture.clubid[1] != 0;
    }

    static bool IsForDisplay(Fixture fixture)
    {
        return fixture.countryid == Game.instance.ManagedCountry || fixture.competitiontype == Constants.CONST_COMPETITION_TYPE_CONTINENTAL;
    }

    static bool SameFixture(Fixture a, Fixture b)
    {
        return a.competitiontype == b.competitiontype && a.competitionid == b.competitionid && a.countryid == b.countryid
            && a.clubid[0] == b.clubid[0] && a.clubid[1] == b.clubid[1];
    }

    /// <summary>
    /// Puts the fixture into the set for its date (creating the set) and gives it that time. With
    /// replaceExisting an equal fixture already in the set (same competition and clubs, e.g. the
    /// copy read back from a save) is replaced by this one, so each fixture is held once.
    /// </summary>
    public void AddFixture(Fixture fixture, DateTime date, bool replaceExisting = false)
    {
        fixture.Time = date;
        FixtureSet set = Season.CreateFixtureSetForDate(schedule, date);
        if (set.Fixtures.Contains(fixture))
        {
            return;
        }
        if (replaceExisting)
        {
            int index = set.Fixtures.FindIndex(f => SameFixture(f, fixture));
            if (index != -1)
            {
                set.Fixtures[index] = fixture;
                return;
            }
        }
        set.Fixtures.Add(fixture);
        if (IsUnplayed(fixture) && (UnplayedScheduleDate == DateTime.MinValue || date < UnplayedScheduleDate))
        {
            UnplayedScheduleDate = date;
        }
    }

    void MoveFixture(Fixture fixture, FixtureSet from, DateTime date)
    {
        from.Fixtures.Remove(fixture);
        if (from.Fixtures.Count == 0)
        {
            schedule.List.Remove(from);
        }
        AddFixture(fixture, date);
    }

    /// <summary>
    /// True when the club has a fixture (other than the one given) on the day or the day either
    /// side of the date.
    /// </summary>
    bool ClubBusyAround(int clubid, DateTime date, Fixture except)
    {
        DateTime from = date.Date.AddDays(-1), to = date.Date.AddDays(2);
        foreach (FixtureSet set in schedule.List)
        {
            if (set.Date < from || set.Date >= to)
            {
                continue;
            }
            if (set.Fixtures.Any(f => f != except && Fixture.IsFixtureForClub(f, clubid)))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// A continental or cup tie at the given time leaves the club no league match on that day or
    /// the day either side: such a league match is moved, at the same kick-off hour, to the nearest
    /// day (up to a week away) on which neither of its clubs plays around it.
    /// </summary>
    public void RescheduleLeagueFixtureIfRequired(int clubid, DateTime tieTime)
    {
        DateTime from = tieTime.Date.AddDays(-1), to = tieTime.Date.AddDays(2);
        foreach (FixtureSet set in schedule.List.ToList())
        {
            if (set.Date < from || set.Date >= to)
            {
                continue;
            }
            foreach (Fixture fixture in set.Fixtures.ToList())
            {
                if (!Fixture.IsLeague(fixture) || !Fixture.IsFixtureForClub(fixture, clubid) || !IsUnplayed(fixture))
                {
                    continue;
                }
                for (int days = 2; days <= 7; days++)
                {
                    DateTime later = tieTime.Date.AddDays(days).AddHours(set.Date.Hour);
                    DateTime earlier = tieTime.Date.AddDays(-days).AddHours(set.Date.Hour);
                    DateTime target = DateTime.MinValue;
                    if (!ClubBusyAround(fixture.clubid[0], later, fixture) && !ClubBusyAround(fixture.clubid[1], later, fixture))
                    {
                        target = later;
                    }
                    else if (earlier > Game.instance.CurrentDate && !ClubBusyAround(fixture.clubid[0], earlier, fixture) && !ClubBusyAround(fixture.clubid[1], earlier, fixture))
                    {
                        target = earlier;
                    }
                    if (target != DateTime.MinValue)
                    {
                        MoveFixture(fixture, set, target);
                        break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// League matches of these clubs set for a Monday are brought forward to the Sunday at the
    /// country's Sunday kick-off time, clear of the continental Tuesday.
    /// </summary>
    public void MoveMondayLeagueGames(List<int> clubs)
    {
        foreach (FixtureSet set in schedule.List.ToList())
        {
            if (set.Date.DayOfWeek != DayOfWeek.Monday)
            {
                continue;
            }
            foreach (Fixture fixture in set.Fixtures.ToList())
            {
                if (Fixture.IsLeague(fixture) && IsUnplayed(fixture) && (clubs.Contains(fixture.clubid[0]) || clubs.Contains(fixture.clubid[1])))
                {
                    MoveFixture(fixture, set, set.Date.Date.AddDays(-1).AddHours(getCountryKickOffTime(fixture.countryid, DayOfWeek.Sunday)));
                }
            }
        }
    }

    /// <summary>
    /// The usual kick-off hour of a country's matches on a day, as League.ChangeFixtureDay spreads
    /// the rounds: Saturday 15:00 and Sunday 16:00 in most countries, 17:00 and 15:00 in Italy,
    /// 16:00 and 12:00 in Spain; evening games (Monday to Friday) at 20:00.
    /// </summary>
    public int getCountryKickOffTime(int countryid, DayOfWeek day)
    {
        string code = CountryData.GetCode(countryid);
        switch (day)
        {
            case DayOfWeek.Saturday:
                return code == "ITA" ? 17 : code == "ESP" ? 16 : 15;
            case DayOfWeek.Sunday:
                return code == "ITA" ? 15 : code == "ESP" ? 12 : 16;
            default:
                return 20;
        }
    }

    IEnumerable<FixtureSet> SetsOfCountry(int associd, bool leagueOnly)
    {
        return schedule.List.Where(s => s.Fixtures.Any(f => f.countryid == associd && (!leagueOnly || Fixture.IsLeague(f))));
    }

    public DateTime GetFirstMatchDateForCountry(int associd)
    {
        FixtureSet set = SetsOfCountry(associd, false).FirstOrDefault();
        return set != null ? set.Date : DateTime.MinValue;
    }

    public DateTime GetFirstLeagueMatchDateForCountry(int associd)
    {
        FixtureSet set = SetsOfCountry(associd, true).FirstOrDefault();
        return set != null ? set.Date : DateTime.MinValue;
    }

    public DateTime GetLastMatchDateForCountry(int associd)
    {
        FixtureSet set = SetsOfCountry(associd, false).LastOrDefault();
        return set != null ? set.Date : DateTime.MinValue;
    }

    /// <summary>
    /// Whether a set up to now still holds an unplayed fixture of the managed country or of a
    /// continental competition; if so its date is kept for the matchday screen. Also refreshes
    /// UnplayedScheduleDate.
    /// </summary>
    public bool UnplayedMatchExistsForDisplay()
    {
        DateTime now = Game.instance.CurrentDate;
        UpdateUnplayedScheduleDate();
        foreach (FixtureSet set in schedule.List)
        {
            if (set.Date > now)
            {
                break;
            }
            if (set.Fixtures.Any(f => IsUnplayed(f) && IsForDisplay(f)))
            {
                UnplayedScheduleDateForDisplay = set.Date;
                return true;
            }
        }
        return false;
    }

    void UpdateUnplayedScheduleDate()
    {
        FixtureSet first = schedule.List.FirstOrDefault(s => s.Fixtures.Any(IsUnplayed));
        UnplayedScheduleDate = first != null ? first.Date : DateTime.MinValue;
    }

    /// <summary>
    /// Plays, with the quick engine, every unplayed fixture whose kick-off is not later than now,
    /// in date order, and moves the associations on to their current season.
    /// </summary>
    public void BringUpToDate()
    {
        Game game = Game.instance;
        DateTime now = game.CurrentDate;
        foreach (FixtureSet set in schedule.List.ToList())
        {
            if (set.Date > now)
            {
                break;
            }
            foreach (Fixture fixture in set.Fixtures.ToList())
            {
                if (!IsUnplayed(fixture))
                {
                    continue;
                }
                Game.PreFixture(fixture, set.Date);
                EngineQuick.PlayFixture(fixture, set.Date);
                Game.PostFixture(fixture, set.Date);
            }
        }
        UpdateUnplayedScheduleDate();
        foreach (int associd in game.g_association.Keys.ToList())
        {
            Association.BringUpToDate(associd, now);
            if (DomesticSeasonFinished(associd))
            {
                Season.ProcessEndOfSeason(associd);
            }
        }
    }

    /// <summary>
    /// An association's season is over once all its league matches have been played, no other
    /// domestic match is waiting, and no cup still has a round to draw (Cup.PostFixture sets
    /// DrawIsDue when a round is complete; a cup with a winner has one club left).
    /// </summary>
    bool DomesticSeasonFinished(int associd)
    {
        Season season = Game.instance.g_season;
        if (season.CountriesBetweenSeasons.Contains(associd))
        {
            return false;
        }
        List<Fixture> domestic = schedule.List.SelectMany(s => s.Fixtures).Where(f => f.countryid == associd).ToList();
        if (!domestic.Any(Fixture.IsLeague) || domestic.Any(IsUnplayed))
        {
            return false;
        }
        return season.Cups.Where(c => c != null && c.AssocID == associd).All(c => c.InCup.Count <= 1 || !c.DrawIsDue);
    }

    int IndexOfDate(DateTime date)
    {
        return schedule.List.FindIndex(s => s.Date == date);
    }

    /// <summary>
    /// The set the matchday screen shows before the games: the one found for display, else the
    /// first with unplayed fixtures.
    /// </summary>
    public int GetUnplayedScheduleIndex()
    {
        int index = IndexOfDate(UnplayedScheduleDateForDisplay);
        if (index == -1)
        {
            index = schedule.List.FindIndex(s => s.Fixtures.Any(IsUnplayed));
        }
        return Math.Max(index, 0);
    }

    /// <summary>
    /// The set the matchday screen shows after the games: the one that was on display, else the
    /// last set up to now.
    /// </summary>
    public int GetPlayedScheduleIndex()
    {
        int index = IndexOfDate(UnplayedScheduleDateForDisplay);
        if (index == -1)
        {
            index = schedule.List.FindLastIndex(s => s.Date <= Game.instance.CurrentDate);
        }
        return Math.Max(index, 0);
    }

    /// <summary>
    /// Drops the association's domestic fixtures (league, cups and friendlies) and the sets left
    /// empty, before its next season is drawn.
    /// </summary>
    public void RemoveFixturesForCountry(int associd)
    {
        foreach (FixtureSet set in schedule.List)
        {
            set.Fixtures.RemoveAll(f => f.countryid == associd);
        }
        schedule.List.RemoveAll(s => s.Fixtures.Count == 0);
        UpdateUnplayedScheduleDate();
    }
}
