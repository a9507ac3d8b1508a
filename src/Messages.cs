/*
 * Keeps the managed club's inbox. Add turns a message type and a loose object array into a
 * filled-in Message and appends it, while CleanupInbox, DeleteAtIndex and DeleteAllMessages prune
 * the list. Each of these public methods reaches the list through the Inbox property and does
 * nothing when that property yields null. The parameter helpers at the bottom turn a missing or
 * null parameter, or a string where a number is read, into 0 or an empty string. Because of this,
 * a short parameter list still produces a message, with blanks in its text. The info box helpers
 * only set a box when the club or player it points at exists, so an unknown id leaves the message
 * without that box.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

/// <summary>
/// The managed club's inbox. Add builds a Message from a type (Constants.CONST_MESSAGE_TYPE_*)
/// and its parameters: the title and body come from the translation keys "msg-TYPE-title" and
/// "msg-TYPE-text" ("msg-TYPE-SUBTYPE-..." for types with variants), whose {placeholders} are
/// filled from the parameters (named ones per type, and {0}, {1}... for every parameter), and the
/// info box the inbox shows (club, player, versus, team of the month, training, bid, contract,
/// scout report) is picked from the type. The parameters are kept on the message, because the
/// inbox reads some of them back (result, bid and report ids).
/// </summary>
public static class Messages
{
    /// <summary>
    /// Resolves the current user's ManagedClub on every read rather than caching it, so the list
    /// always belongs to whichever user slot g_currUser points at now.
    /// </summary>
    static List<Message> Inbox
    {
        get
        {
            Game game = Game.instance;
            // Null covers no running game, no managed clubs, a user index at or past the end of
            // the array, or an empty slot at that index.
            if (game == null || game.ManagedClub == null || game.ManagedClub.Length <= game.g_currUser || game.ManagedClub[game.g_currUser] == null)
            {
                return null;
            }
            return game.ManagedClub[game.g_currUser].messages;
        }
    }

    /// <summary>
    /// Builds the message in three passes: positional placeholders for every parameter, then the
    /// type's switch case adding named placeholders, flags and the info box, and last the
    /// translation key, title and body. The message goes to the end of the list, which lets
    /// RandomEvent.AddQuestion find it by comparing the inbox before and after the call.
    /// </summary>
    public static void Add(int type, params object[] parameters)
    {
        List<Message> inbox = Inbox;
        if (inbox == null)
        {
            return;
        }
        // An explicit null argument becomes an empty array, so Get can bounds-check against Length
        // and every lookup past the end yields null.
        object[] p = parameters ?? new object[0];
        Game game = Game.instance;
        // The parameter array itself is stored on the message, so the inbox and RandomEvent can
        // later read ids back from Params by position.
        Message m = new Message { Date = game.CurrentDate, Type = type, Params = p };
        Dictionary<string, string> v = new Dictionary<string, string>();
        // Fills {0}, {1}... from each parameter's Show text; for example a DateTime parameter at
        // index 2 gives {2} as "dd/MM/yyyy". The named keys set below are separate entries, so the
        // positional ones stay available to every template.
        for (int i = 0; i < p.Length; i++)
        {
            v[i.ToString()] = Show(p[i]);
        }
        // Stays -1 for types without variants; a case that sets it switches the translation key to
        // the "msg-TYPE-SUBTYPE" form.
        int subType = -1;
        // Safe to index here because Inbox has already returned a list for this same user slot.
        int ownClub = game.ManagedClub[game.g_currUser].ClubID;

        switch (type)
        {
            case Constants.CONST_MESSAGE_TYPE_NEW_APPOINTMENT:
                v["Club Name"] = ClubLink(p, 0); v["Amount"] = Money(p, 1); ClubBox(m, Int(p, 0));
                break;
            case Constants.CONST_MESSAGE_TYPE_BOARD_EXPECTATIONS:
                v["Position"] = Helpers.GetOrdinalString(Int(p, 0)); ClubBox(m, ownClub);
                break;
            case Constants.CONST_MESSAGE_TYPE_MANAGER_RESIGNED:
                v["Club Name"] = ClubLink(p, 0); ClubBox(m, Int(p, 0));
                break;
            case Constants.CONST_MESSAGE_TYPE_MANAGER_RESIGNED_FAN_REACTION:
                // The second parameter picks the text variant; the first is the club whose box is
                // shown.
                subType = Int(p, 1); v["Club Name"] = ClubLink(p, 0); ClubBox(m, Int(p, 0));
                break;
            case Constants.CONST_MESSAGE_TYPE_FIXTURE_LIST_PUBLISHED:
                v["Season"] = Show(Get(p, 0)); v["Club Name"] = ClubLink(p, 1); v["First Fixture"] = Show(Get(p, 2)); v["Important Fixtures"] = Show(Get(p, 3));
                ClubBox(m, Int(p, 1));
                break;
            case Constants.CONST_MESSAGE_TYPE_TV_MONEY_ANNOUNCED:
                v["Season"] = Show(Get(p, 0)); v["Amount"] = Money(p, 1); ClubBox(m, ownClub);
                break;
            case Constants.CONST_MESSAGE_TYPE_LOANED_OUT_PLAYERS:
                v["Club Name"] = ClubLink(p, 0);
                ListString returned = Get(p, 1) as ListString;
                // The returned players' names come one per line; a missing or non-ListString
                // parameter leaves the placeholder empty.
                v["Players"] = returned != null ? string.Join(Environment.NewLine, returned.List) : string.Empty;
                ClubBox(m, Int(p, 0));
                break;
            case Constants.CONST_MESSAGE_TYPE_SEASON_TICKET_REVENUE:
                v["Club Name"] = ClubLink(p, 0); v["Amount"] = Money(p, 1); ClubBox(m, Int(p, 0));
                break;
            case Constants.CONST_MESSAGE_TYPE_SEASON_STARTING_SOON:
                v["Club Name"] = ClubLink(p, 1); ClubBox(m, Int(p, 1));
                break;
            case Constants.CONST_MESSAGE_TYPE_SEASON_FINISHED:
                v["Season"] = Show(Get(p, 0)); v["Club Name"] = ClubLink(p, 1); v["Position"] = Helpers.GetOrdinalString(Int(p, 2));
                v["Amount"] = Money(p, 3); v["Date"] = Show(Get(p, 4)); ClubBox(m, Int(p, 1));
                break;
            case Constants.CONST_MESSAGE_TYPE_BOARD_STATEMENT:
                // The body is taken verbatim from the first parameter, which keeps the template
                // body from being used further down; the title is still filled from the template.
                m.FullText = Show(Get(p, 0)); ClubBox(m, ownClub);
                break;
            case Constants.CONST_MESSAGE_TYPE_INSTANT_PURCHASE_CONFIRMATION:
                subType = Int(p, 0); v["Player Name"] = PlayerLink(p, 1); PlayerBox(m, Int(p, 1));
                break;
            case Constants.CONST_MESSAGE_TYPE_MATCH_RESULT_IN:
                v["Home Club"] = ClubLink(p, 0); v["Away Club"] = ClubLink(p, 1);
                // Two goals each, with 4 and 3 in the fifth and sixth parameters, gives "2-2
                // (4-3)". When both of those are 0 the bracket is left out, giving "2-2".
                v["Score"] = Int(p, 2) + "-" + Int(p, 3) + (Int(p, 4) > 0 || Int(p, 5) > 0 ? " (" + Int(p, 4) + "-" + Int(p, 5) + ")" : string.Empty);
                v["Competition"] = Helpers.getCompetitionName(Int(p, 6), Int(p, 7));
                Versus(m, Int(p, 0), Int(p, 1));
                break;
            case Constants.CONST_MESSAGE_TYPE_BOARD_HAPPY_WITH_RESULT:
            case Constants.CONST_MESSAGE_TYPE_BOARD_UNHAPPY_WITH_RESULT:
                v["Home Club"] = ClubLink(p, 0); v["Away Club"] = ClubLink(p, 1); Versus(m, Int(p, 0), Int(p, 1));
                break;
            case Constants.CONST_MESSAGE_TYPE_PLAYER_INJURED_FROM_LAST_MATCH:
            case Constants.CONST_MESSAGE_TYPE_PLAYER_INJURED_FROM_TRAINING:
                v["Player Name"] = PlayerLink(p, 0); v["Club Name"] = ClubLink(p, 1); v["Days"] = Show(Get(p, 2)); v["Date"] = Show(Get(p, 3));
                v["Injury"] = InjuryName(Int(p, 4)); PlayerBox(m, Int(p, 0));
                break;
            case Constants.CONST_MESSAGE_TYPE_PLAYER_BANNED_FROM_LAST_MATCH:
                v["Player Name"] = PlayerLink(p, 0); v["Club Name"] = ClubLink(p, 1); v["Games"] = Show(Get(p, 2));
                v["Competition"] = Helpers.GetCompetitionTypeName(Int(p, 3)); PlayerBox(m, Int(p, 0));
                break;
            case Constants.CONST_MESSAGE_TYPE_PLAYER_RETIRED:
                v["Player Name"] = PlayerLink(p, 0); v["Club Name"] = ClubLink(p, 1); PlayerBox(m, Int(p, 0));
                break;
            case Constants.CONST_MESSAGE_TYPE_STAFFTRANSFER_RELEASED:
                v["Staff Name"] = StaffName(p, 0); v["Club Name"] = ClubLink(p, 1); v["Amount"] = Money(p, 2);
                break;
            case Constants.CONST_MESSAGE_TYPE_STAFFTRANSFER_COMPLETED:
            case Constants.CONST_MESSAGE_TYPE_STAFFTRANSFER_BID_REJECTED:
                v["Staff Name"] = StaffName(p, 0); v["Club Name"] = ClubLink(p, 1); v["Club Name 2"] = ClubLink(p, 2);
                break;
            case Constants.CONST_MESSAGE_TYPE_STAFFTRANSFER_CONFIRMED:
                v["Staff Name"] = StaffName(p, 0); v["Club Name"] = ClubLink(p, 1);
                break;
            case Constants.CONST_MESSAGE_TYPE_STAFFTRANSFER_BROKE_DOWN:
                subType = Int(p, 2); v["Staff Name"] = StaffName(p, 0); v["Club Name"] = ClubLink(p, 1); v["Amount"] = Money(p, 3);
                break;
            case Constants.CONST_MESSAGE_TYPE_STAFFTRANSFER_CONTRACT_NEGOTIATIONS:
                v["Staff Name"] = StaffName(p, 0); v["Amount"] = Money(p, 1); v["Club Name"] = ClubLink(p, 2);
                // ResponseRequired also keeps the message out of CleanupInbox's removals until it
                // is cleared.
                m.Important = true; m.ResponseRequired = true;
                break;
            case Constants.CONST_MESSAGE_TYPE_STAFFTRANSFER_BID_SENT:
                v["Club Name"] = ClubLink(p, 0); v["Staff Name"] = StaffName(p, 1);
                break;
            case Constants.CONST_MESSAGE_TYPE_SCOUT_SEARCH_BEGUN:
                v["Countries"] = CountryNames(Get(p, 0)); v["Staff Name"] = ScoutName(p, 2);
                break;
            case Constants.CONST_MESSAGE_TYPE_PLAYER_SCOUT_SEARCH_BEGUN:
                // The watched player is the first id in the ListInt passed as the first parameter.
                int watched = ((ListInt)Get(p, 0)).List[0];
                v["Player Name"] = Player.GetLink(watched); v["Staff Name"] = ScoutName(p, 1); PlayerBox(m, watched);
                break;
            case Constants.CONST_MESSAGE_TYPE_SCOUT_SEARCH_COMPLETED:
                v["Staff Name"] = ScoutName(p, 0); m.InfoBoxType = Constants.CONST_MESSAGE_INFO_BOX_TYPE_SCOUT_REPORT;
                break;
            case Constants.CONST_MESSAGE_TYPE_SCOUT_SEARCH_CANCELLED:
                // The recalled search is still held: one that watched a player names him.
                int recalled = Game.instance.g_Scouts.ContainsKey(Int(p, 0)) ? Game.instance.g_Scouts[Int(p, 0)].GetCurrentAssignmentIndex() : -1;
                // A player search uses the subType 0 text naming the player, taken from the
                // scout's current search entry. Any other search, or a scout not in g_Scouts,
                // falls back to the countries list in the second parameter.
                if (recalled > -1 && Game.instance.g_ScoutingSearch[recalled].type == (int)ScoutAssignmentTypes.Player)
                {
                    subType = 0; v["Player Name"] = Player.GetLink(Game.instance.g_ScoutingSearch[recalled].id[0]);
                }
                else v["Countries"] = CountryNames(Get(p, 1));
                v["Staff Name"] = ScoutName(p, 0);
                break;
            case Constants.CONST_MESSAGE_TYPE_CUP_BYE_RECEIVED:
                v["Club Name"] = ClubLink(p, 0); v["Cup Name"] = CupName(p, 1, 2); v["Round"] = Show(Get(p, 3)); ClubBox(m, Int(p, 0));
                break;
            case Constants.CONST_MESSAGE_TYPE_CUP_PROGRESS:
                v["Club Name"] = ClubLink(p, 0); v["Cup Name"] = CupName(p, 1, 2); v["Round"] = Show(Get(p, 3)); v["Rounds"] = Show(Get(p, 4));
                v["Opponent"] = ClubLink(p, 5); Versus(m, Int(p, 0), Int(p, 5));
                break;
            case Constants.CONST_MESSAGE_TYPE_CUP_KNOCKED_OUT:
            case Constants.CONST_MESSAGE_TYPE_CUP_FINAL_WON:
            case Constants.CONST_MESSAGE_TYPE_CUP_FINAL_LOST:
                v["Club Name"] = ClubLink(p, 0); v["Cup Name"] = CupName(p, 1, 2); v["Opponent"] = ClubLink(p, 3); v["Amount"] = Money(p, 4);
                Versus(m, Int(p, 0), Int(p, 3));
                break;
            case Constants.CONST_MESSAGE_TYPE_CUP_DRAWN:
                v["Club Name"] = ClubLink(p, 0); v["Cup Name"] = CupName(p, 1, 2); v["Round"] = Show(Get(p, 3)); v["Opponent"] = ClubLink(p, 4);
                v["Rounds"] = Show(Get(p, 5)); Versus(m, Int(p, 0), Int(p, 4));
                break;
            case Constants.CONST_MESSAGE_TYPE_CUP_FINAL_RESULT:
                v["Winner"] = ClubLink(p, 0); v["Loser"] = ClubLink(p, 1); v["Cup Name"] = CupName(p, 2, 3); v["Stadium"] = StadiumData.GetName(Int(p, 4));
                v["Score"] = Int(p, 5) + "-" + Int(p, 6); Versus(m, Int(p, 0), Int(p, 1));
                break;
            case Constants.CONST_MESSAGE_TYPE_CONTINENTAL_CUP_ROUND_DRAWN:
                v["Club Name"] = ClubLink(p, 0); v["Competition"] = ContinentalComp.GetLink(Int(p, 1)); ClubBox(m, Int(p, 0));
                break;
            case Constants.CONST_MESSAGE_TYPE_CONTINENTAL_CUP_FINAL_RESULT:
                v["Winner"] = ClubLink(p, 0); v["Loser"] = ClubLink(p, 1); v["Competition"] = ContinentalComp.GetLink(Int(p, 2));
                v["Stadium"] = StadiumData.GetName(Int(p, 3)); v["Score"] = Int(p, 4) + "-" + Int(p, 5); Versus(m, Int(p, 0), Int(p, 1));
                break;
            case Constants.CONST_MESSAGE_TYPE_CONTINENTAL_CUP_FINAL_WON:
                v["Club Name"] = ClubLink(p, 0); v["Competition"] = ContinentalComp.GetLink(Int(p, 1)); v["Opponent"] = ClubLink(p, 2);
                v["Amount"] = Money(p, 3); Versus(m, Int(p, 0), Int(p, 2));
                break;
            case Constants.CONST_MESSAGE_TYPE_COMPS_PROMOTED:
            case Constants.CONST_MESSAGE_TYPE_COMPS_RELEGATED:
                // Promotion and relegation look up the club's league through the club itself,
                // while a league win takes the league id from the second parameter.
                v["Club Name"] = ClubLink(p, 0); v["League"] = LeagueData.GetLink(Club.GetLeagueDataId(Int(p, 0))); ClubBox(m, Int(p, 0));
                break;
            case Constants.CONST_MESSAGE_TYPE_COMPS_WON_LEAGUE:
                v["Club Name"] = ClubLink(p, 0); v["League"] = LeagueData.GetLink(Int(p, 1)); ClubBox(m, Int(p, 0));
                break;
            case Constants.CONST_MESSAGE_TYPE_CHAIRMAN_INVESTS_1:
                v["Amount"] = Money(p, 0); v["Club Name"] = ClubLink(p, 1); ClubBox(m, Int(p, 1));
                break;
            case Constants.CONST_MESSAGE_TYPE_GOLDEN_BOOT:
            case Constants.CONST_MESSAGE_TYPE_GOLDEN_GLOVE:
                // The same list builder serves both awards: the boot shows each winner's goals and
                // the glove his clean sheets.
                v["Winners"] = GoldenAwardWinners(Get(p, 0) as Dictionary<int, List<GoldenAwardsPlayer>>, type == Constants.CONST_MESSAGE_TYPE_GOLDEN_BOOT);
                break;
            case Constants.CONST_MESSAGE_TYPE_MANAGER_MONTH:
                ManagerList managers = Get(p, 0) as ManagerList;
                v["Winners"] = managers == null ? string.Empty
                    : string.Join(Environment.NewLine, managers.List.Select(x => x.managerName + " (" + Club.GetLink(x.clubID) + ")"));
                break;
            case Constants.CONST_MESSAGE_TYPE_TEAM_MONTH:
                m.InfoBoxType = Constants.CONST_MESSAGE_INFO_BOX_TYPE_TEAM_OF_MONTH;
                break;
            case Constants.CONST_MESSAGE_TYPE_PLAYER_MONTH:
                BestPlayerDictionary best = Get(p, 0) as BestPlayerDictionary;
                v["Winners"] = best == null ? string.Empty
                    : string.Join(Environment.NewLine, best.List.Values.Where(x => x.playerID != 0)
                        .Select(x => x.leagueName + ": " + Player.GetLink(x.playerID) + " (" + Club.GetLink(x.clubID) + ")"));
                break;
            case Constants.CONST_MESSAGE_TYPE_PLAYERS_WANT_MORE_GAMES:
                subType = Int(p, 1); v["Player Name"] = PlayerLink(p, 0); PlayerBox(m, Int(p, 0));
                break;
            case Constants.CONST_MESSAGE_TYPE_TRANSFER_BID_RECEIVED:
                // The inbox finds a bid's message by its player, Params[1].
                v["Club Name"] = ClubLink(p, 0); v["Player Name"] = PlayerLink(p, 1); v["Amount"] = Money(p, 2);
                // The box holds the player in the first id and the bidding club in the second,
                // although the parameters give the club first.
                m.InfoBoxType = Constants.CONST_MESSAGE_INFO_BOX_TYPE_TRANSFER_BID; m.InfoBoxID1 = Int(p, 1); m.InfoBoxID2 = Int(p, 0);
                m.Important = true; m.ResponseRequired = true;
                break;
            case Constants.CONST_MESSAGE_TYPE_LOAN_BID_RECEIVED:
                v["Player Name"] = PlayerLink(p, 0); v["Club Name"] = ClubLink(p, 1);
                // Unlike a transfer bid, a loan bid's parameters already come player first, then
                // club, matching the box's order.
                m.InfoBoxType = Constants.CONST_MESSAGE_INFO_BOX_TYPE_LOAN_BID; m.InfoBoxID1 = Int(p, 0); m.InfoBoxID2 = Int(p, 1);
                m.Important = true; m.ResponseRequired = true;
                break;
            case Constants.CONST_MESSAGE_TYPE_TRANSFER_CONTRACT_NEGOTIATIONS:
            case Constants.CONST_MESSAGE_TYPE_TRANSFER_CONTRACT_REJECTED:
                v["Player Name"] = PlayerLink(p, 0); v["Club Name"] = ClubLink(p, 1);
                m.InfoBoxType = Constants.CONST_MESSAGE_INFO_BOX_TYPE_CONTRACT; m.InfoBoxID1 = Int(p, 0);
                break;
            case Constants.CONST_MESSAGE_TYPE_PLAYER_YOUTH_PROMOTION:
                v["Player Name"] = PlayerLink(p, 0);
                m.InfoBoxType = Constants.CONST_MESSAGE_INFO_BOX_TYPE_SIGNED_PLAYER; m.InfoBoxID1 = Int(p, 0);
                break;
            case Constants.CONST_MESSAGE_TYPE_TRANSFER_WINDOW_INFO:
            case Constants.CONST_MESSAGE_TYPE_TRANSFER_WINDOW_OPEN_SOON:
            case Constants.CONST_MESSAGE_TYPE_TRANSFER_WINDOW_CLOSED_SOON:
                // The association and the window's dates: no player to show.
                break;
            case Constants.CONST_MESSAGE_TYPE_TRAINING_ATTRIBUTES_CHANGE:
                m.InfoBoxType = Constants.CONST_MESSAGE_INFO_BOX_TYPE_TRAINING_REPORT;
                break;
            default:
                // Transfer and player news: the first parameter is the player, the second a club.
                if (type >= 200 && type < 300 && Get(p, 0) is int && PlayerData.PlayerExists(Int(p, 0)))
                {
                    v["Player Name"] = PlayerLink(p, 0);
                    // A second parameter, when present, is read as a club id for {Club Name}.
                    if (p.Length > 1) v["Club Name"] = ClubLink(p, 1);
                    PlayerBox(m, Int(p, 0));
                }
                break;
        }

        // Without variants the key is "msg-" plus the type; with a subType s it becomes
        // "msg-TYPE-s", and the "-title" and "-text" suffixes are added below.
        string key = "msg-" + (type == Constants.CONST_MESSAGE_TYPE_PLAYERS_WANT_MORE_GAMES && subType > 0 ? subType.ToString()
                                : subType >= 0 ? type + "-" + subType : type.ToString());
        // Stored as 0 when no variant was chosen, so a stored -1 never appears.
        m.SubType = Math.Max(subType, 0);
        // When the season-starting message carries a string as its first parameter, that string is
        // used verbatim as the title instead of the template.
        m.Text = type == Constants.CONST_MESSAGE_TYPE_SEASON_STARTING_SOON && Get(p, 0) is string
            ? (string)p[0] : Translation.TemplateReplace(Translation.GetText(key + "-title"), v);
        // Only an empty body is filled from the template; a body already set by a case, such as
        // the board statement, is kept.
        if (m.FullText == string.Empty)
        {
            m.FullText = Translation.TemplateReplace(Translation.GetText(key + "-text"), v);
        }
        inbox.Add(m);
    }

    /// <summary>
    /// Removes read messages older than Constants.CONST_MAX_INBOX_MESSAGE_AGE_DAYS that need no
    /// answer.
    /// </summary>
    public static void CleanupInbox()
    {
        List<Message> inbox = Inbox;
        if (inbox == null)
        {
            return;
        }
        DateTime oldest = Game.instance.CurrentDate.AddDays(-Constants.CONST_MAX_INBOX_MESSAGE_AGE_DAYS);
        // All three conditions must hold, and the date test is strict, so a message dated exactly
        // at the cutoff stays. An unread or awaiting-answer message stays however old it is.
        inbox.RemoveAll(m => m.Date < oldest && m.Read && !m.ResponseRequired);
    }

    public static void DeleteAtIndex(int index)
    {
        List<Message> inbox = Inbox;
        // An out-of-range index is ignored rather than raising, since RandomEvent.ClearOldMessages
        // passes indexes it walks from the end.
        if (inbox != null && index >= 0 && index < inbox.Count)
        {
            inbox.RemoveAt(index);
        }
    }

    public static void DeleteAllMessages()
    {
        List<Message> inbox = Inbox;
        if (inbox != null)
        {
            inbox.Clear();
        }
    }

    #region Parameter helpers

    static object Get(object[] p, int i)
    {
        // Past the end of the array the parameter reads as null, which every helper below turns
        // into 0 or an empty string.
        return i < p.Length ? p[i] : null;
    }

    static int Int(object[] p, int i)
    {
        object o = Get(p, i);
        try
        {
            // Boxed numbers, bools and chars convert using the invariant culture; a double is
            // rounded to the nearest even integer, so 2.5 gives 2 and 3.5 gives 4. Null, strings,
            // DateTimes and other objects give 0.
            return o is IConvertible && !(o is string) && !(o is DateTime) ? Convert.ToInt32(o, CultureInfo.InvariantCulture) : 0;
        }
        catch (OverflowException)
        {
            // A value outside the int range, such as a very large long, also reads as 0.
            return 0;
        }
    }

    static string Show(object o)
    {
        if (o == null) return string.Empty;
        if (o is DateTime) return ((DateTime)o).ToString("dd/MM/yyyy", CultureInfo.InvariantCulture);
        // Floating values go through the long-value formatter, while whole numbers fall to the
        // plain invariant text on the next line.
        if (o is double || o is float) return Helpers.GetLongValueText(Convert.ToDouble(o));
        if (o is IConvertible) return Convert.ToString(o, CultureInfo.InvariantCulture);
        // Objects that are not IConvertible, such as ListInt or ListString, show as empty text.
        return string.Empty;
    }

    static string Money(object[] p, int i)
    {
        object o = Get(p, i);
        // Unlike Show, even whole numbers go through the long-value formatter here, so an int
        // amount is shown in money style; null and strings give empty text.
        return o is IConvertible && !(o is string) ? Helpers.GetLongValueText(Convert.ToDouble(o, CultureInfo.InvariantCulture)) : string.Empty;
    }

    static string ClubLink(object[] p, int i) { return Club.GetLink(Int(p, i)); }
    static string PlayerLink(object[] p, int i) { return Player.GetLink(Int(p, i)); }
    /// <summary>
    /// An id missing from g_staffdata yields empty text instead of looking the name up.
    /// </summary>
    static string StaffName(object[] p, int i) { return Game.instance.g_staffdata.ContainsKey(Int(p, i)) ? Staff.GetName(Int(p, i)) : string.Empty; }

    static string ScoutName(object[] p, int i) { return Game.instance.g_Scouts.ContainsKey(Int(p, i)) ? Game.instance.g_Scouts[Int(p, i)].GetName() : string.Empty; }

    static string CupName(object[] p, int countryIndex, int competitionIndex)
    {
        // The country comes first in the parameters, but getCompetitionName takes the competition
        // id before the country id.
        return Helpers.getCompetitionName(Constants.CONST_COMPETITION_TYPE_CUP, Int(p, competitionIndex), Int(p, countryIndex));
    }

    static string InjuryName(int injuryType)
    {
        string[] injury;
        // The injury's first string is a translation key; an unknown injury type shows as empty
        // text.
        return InjuriesData.g_newInjuries.TryGetValue(injuryType, out injury) ? Translation.GetText(injury[0]) : string.Empty;
    }

    static string CountryNames(object countries)
    {
        ListInt list = countries as ListInt;
        // Country names are joined with ", "; anything other than a ListInt gives empty text.
        return list == null ? string.Empty : string.Join(", ", list.List.Select(id => CountryData.GetName(id)));
    }

    static string GoldenAwardWinners(Dictionary<int, List<GoldenAwardsPlayer>> winners, bool goals)
    {
        if (winners == null) return string.Empty;
        // Leagues are listed in ascending key order, and every winner of a league gets its own
        // line. For example, keys 3 and 1 with two winners under key 1 give those two lines first,
        // then key 3's winner.
        return string.Join(Environment.NewLine, winners.OrderBy(w => w.Key).SelectMany(w => w.Value)
            .Select(x => x.leagueName + ": " + Player.GetLink(x.playerID) + " (" + (goals ? x.totalGoals : x.totalCleanSheets) + ")"));
    }

    static void ClubBox(Message m, int clubID)
    {
        // When the club is unknown the message keeps whatever box it had, which for a new message
        // is none set here.
        if (Game.instance.g_ClubData.ContainsKey(clubID))
        {
            m.InfoBoxType = Constants.CONST_MESSAGE_INFO_BOX_TYPE_CLUB;
            m.InfoBoxID1 = clubID;
        }
    }

    static void PlayerBox(Message m, int playerID)
    {
        if (PlayerData.PlayerExists(playerID))
        {
            m.InfoBoxType = Constants.CONST_MESSAGE_INFO_BOX_TYPE_PLAYER;
            m.InfoBoxID1 = playerID;
        }
    }

    static void Versus(Message m, int homeClubID, int awayClubID)
    {
        // Both clubs must exist, otherwise no versus box is set at all, not even a single-club
        // box.
        if (Game.instance.g_ClubData.ContainsKey(homeClubID) && Game.instance.g_ClubData.ContainsKey(awayClubID))
        {
            m.InfoBoxType = Constants.CONST_MESSAGE_INFO_BOX_TYPE_VERSUS;
            m.InfoBoxID1 = homeClubID;
            m.InfoBoxID2 = awayClubID;
        }
    }

    #endregion
}
