/*
 * Static comparers for List.Sort over player, club, manager, league, continent and country ids,
 * plus club value records and int arrays. A negative result places a before b, a positive result
 * places b first, and zero is a tie. Many comparers first push ids that fail an existence check to
 * one end, then order by a key and fall back to a name compared with String.Compare. Player
 * ratings are read at Game.instance.CurrentDate, so the order depends on the game date when the
 * sort runs.
 */
using System;
using UnityEngine;

public class CustomSort : MonoBehaviour
{

    /// <summary>
    /// Missing players sort first here, because a missing a returns -1. The rating comes from
    /// PlayerData.GetRating with no date. ratB - ratA puts the higher rating first: 80 against 75
    /// gives -5, so a leads.
    /// </summary>
    public static int SortByOriginalRatingDesc(int a, int b)
    {
        if (!PlayerData.PlayerExists(a) && !PlayerData.PlayerExists(b))
            return 0;
        if (!PlayerData.PlayerExists(a))
            return -1;
        if (!PlayerData.PlayerExists(b))
            return 1;

        int ratA = PlayerData.GetRating(a);
        int ratB = PlayerData.GetRating(b);

        if (ratA != ratB)
        {
            return ratB - ratA;
        }
        string surnameA = Player.GetSurname(a);
        string surnameB = Player.GetSurname(b);
        return String.Compare(surnameA, surnameB);
    }

    /// <summary>
    /// Ordering matches the comparer above, but the rating is Player.GetRatingQuick at the current
    /// date and surnames come from PlayerData. String.Compare is culture-aware, so equal surnames
    /// with equal ratings return 0.
    /// </summary>
    public static int SortByRatingQuickDesc(int a, int b)
    {
        if (!PlayerData.PlayerExists(a) && !PlayerData.PlayerExists(b))
            return 0;
        if (!PlayerData.PlayerExists(a))
            return -1;
        if (!PlayerData.PlayerExists(b))
            return 1;

        int ratA = Player.GetRatingQuick(a, Game.instance.CurrentDate);
        int ratB = Player.GetRatingQuick(b, Game.instance.CurrentDate);

        if (ratA != ratB)
        {
            return ratB - ratA;
        }
        string surnameA = PlayerData.GetSurname(a);
        string surnameB = PlayerData.GetSurname(b);
        return String.Compare(surnameA, surnameB);
    }

    /// <summary>
    /// Missing players first, then the highest Player.GetRating at the current date, then surname.
    /// ManagedClub.Init uses this to choose the first team.
    /// </summary>
    public static int SortByRatingDesc(int a, int b)
    {
        if (!PlayerData.PlayerExists(a) && !PlayerData.PlayerExists(b))
            return 0;
        if (!PlayerData.PlayerExists(a))
            return -1;
        if (!PlayerData.PlayerExists(b))
            return 1;

        int ratA = Player.GetRating(a, Game.instance.CurrentDate);
        int ratB = Player.GetRating(b, Game.instance.CurrentDate);

        if (ratA != ratB)
        {
            return ratB - ratA;
        }
        string surnameA = PlayerData.GetSurname(a);
        string surnameB = PlayerData.GetSurname(b);
        return String.Compare(surnameA, surnameB);
    }

    /// <summary>
    /// This is the ascending mirror: a missing a returns 1, so missing players go last, and ratA -
    /// ratB puts the lower rating first, e.g. 60 against 72 gives -12.
    /// </summary>
    public static int SortByRatingQuickAsc(int a, int b)
    {
        if (!PlayerData.PlayerExists(a) && !PlayerData.PlayerExists(b))
            return 0;
        if (!PlayerData.PlayerExists(a))
            return 1;
        if (!PlayerData.PlayerExists(b))
            return -1;

        int ratA = Player.GetRatingQuick(a, Game.instance.CurrentDate);
        int ratB = Player.GetRatingQuick(b, Game.instance.CurrentDate);

        if (ratA != ratB)
        {
            return ratA - ratB;
        }
        string surnameA = PlayerData.GetSurname(a);
        string surnameB = PlayerData.GetSurname(b);
        return String.Compare(surnameA, surnameB);
    }

    /// <summary>
    /// Ascending counterpart of SortByRatingDesc: missing players last, then the lowest dated
    /// rating, then surname.
    /// </summary>
    public static int SortByRatingAsc(int a, int b)
    {
        if (!PlayerData.PlayerExists(a) && !PlayerData.PlayerExists(b))
            return 0;
        if (!PlayerData.PlayerExists(a))
            return 1;
        if (!PlayerData.PlayerExists(b))
            return -1;

        int ratA = Player.GetRating(a, Game.instance.CurrentDate);
        int ratB = Player.GetRating(b, Game.instance.CurrentDate);

        if (ratA != ratB)
        {
            return ratA - ratB;
        }
        string surnameA = PlayerData.GetSurname(a);
        string surnameB = PlayerData.GetSurname(b);
        return String.Compare(surnameA, surnameB);
    }

    /// <summary>
    /// Orders by rating descending, then by distance from age 28, then younger first. Ages 26 and
    /// 31 give distances 2 and 3, so 26 leads. Ages 26 and 30 both give 2, so the age compare picks
    /// 26.
    /// </summary>
    public static int ExpectedNumberOfGamesSort(int a, int b)
    {
        //sort by age only when current ratings are the same
        int ratCompare = Player.GetRating(b).CompareTo(Player.GetRating(a));
        if (ratCompare == 0)
        {
            int ageA = Player.GetAge(a);
            int ageB = Player.GetAge(b);

            int cmpAge = Math.Abs(28 - ageA).CompareTo(Math.Abs(28 - ageB));
            if (cmpAge == 0)
                return Player.GetAge(a).CompareTo(Player.GetAge(b));
            else
                return cmpAge;
        }
        return ratCompare;
    }

    /// <summary>
    /// A missing b returns -1, so clubs that do not exist end up last, and the rest follow name
    /// order.
    /// </summary>
    public static int SortClubsByName(int a, int b)
    {
        if (!Club.Exists(a) && !Club.Exists(b))
            return 0;
        if (!Club.Exists(b))
            return -1;
        if (!Club.Exists(a))
            return 1;

        string nameA = Club.GetName(a);
        string nameB = Club.GetName(b);
        return String.Compare(nameA, nameB);
    }

    /// <summary>
    /// Returns the lowest set bit of position among bits 0 to 15, moving a one-bit mask left once
    /// per pass after the first. For 12 (binary 1100), masks 1 and 2 miss and 4 matches. With none
    /// of those bits set, the loop ends with the mask at 32768, so 0 maps to 32768.
    /// </summary>
    public static int GetBasePosition(int position)
    {
        int int1 = 1;
        for (int i = 0; i < 16; i++)
        {
            if (i > 0) int1 <<= 1;
            if ((position & int1) > 0)
                return int1;
        }
        return int1;
    }

    /// <summary>
    /// Missing players go last. Players are grouped by lowest position bit, smaller bit first, and
    /// within one group the higher GetRatingQuick comes first.
    /// </summary>
    public static int SortPlayersByPosition(int a, int b)
    {

        if (!PlayerData.PlayerExists(a) && !PlayerData.PlayerExists(b))
            return 0;
        if (!PlayerData.PlayerExists(b))
            return -1;
        if (!PlayerData.PlayerExists(a))
            return 1;

        int posA = GetBasePosition(PlayerData.GetPosition(a));
        int posB = GetBasePosition(PlayerData.GetPosition(b));

        if (posA == posB)
        {
            return Player.GetRatingQuick(b, Game.instance.CurrentDate) - Player.GetRatingQuick(a, Game.instance.CurrentDate);
        }
        return posA - posB;
    }

    /// <summary>
    /// The continent id is appended to a text key, so the order follows the translated names of the
    /// active language.
    /// </summary>
    public static int SearchSortContinents(int a, int b)
    {
        string nameA = Translation.GetText("string-continent-" + a);
        string nameB = Translation.GetText("string-continent-" + b);
        return String.Compare(nameA, nameB);
    }

    public static int SearchSortCountries(int a, int b)
    {
        string nameA = CountryData.GetName(a);
        string nameB = CountryData.GetName(b);
        return String.Compare(nameA, nameB);
    }

    /// <summary>
    /// Missing clubs go last, then higher reputation first, then name order when reputations are
    /// equal.
    /// </summary>
    public static int searchSortClubs(int a, int b)
    {
        if (!Club.Exists(a) && !Club.Exists(b))
            return 0;
        if (!Club.Exists(b))
            return -1;
        if (!Club.Exists(a))
            return 1;
        if (Club.GetReputation(a) != Club.GetReputation(b))
        {
            return Club.GetReputation(b) - Club.GetReputation(a);
        }
        else
        {
            string nameA = Club.GetName(a);
            string nameB = Club.GetName(b);

            return String.Compare(nameA, nameB);
        }
    }

    /// <summary>
    /// A manager with club id 0 sorts after managers who have a club. Two clubless managers tie at
    /// 0 without a name compare.
    /// </summary>
    public static int searchSortManagers(int a, int b)
    {
        if (ManagerData.GetClubID(a) == 0 && ManagerData.GetClubID(b) == 0)
            return 0;
        if (ManagerData.GetClubID(b) == 0)
            return -1;

        if (ManagerData.GetClubID(a) == 0)
            return 1;

        string nameA = ManagerData.GetName(a);
        string nameB = ManagerData.GetName(b);
        return String.Compare(nameA, nameB);
    }

    /// <summary>
    /// Leagues absent from g_LeagueData go last. The rest sort by the association's economy,
    /// highest first, then by country name, then by higher Division value: divisions 1 and 2 of one
    /// country give 2 - 1 = 1, so division 2 comes first.
    /// </summary>
    public static int searchSortLeagues(int a, int b)
    {
        if (!Game.instance.g_LeagueData.ContainsKey(a) && !Game.instance.g_LeagueData.ContainsKey(b))
            return 0;
        if (!Game.instance.g_LeagueData.ContainsKey(b))
            return -1;
        if (!Game.instance.g_LeagueData.ContainsKey(a))
            return 1;

        int assocIDA = Game.instance.g_LeagueData[a].AssociationID;
        int assocIDB = Game.instance.g_LeagueData[b].AssociationID;

        if (CountryData.GetEconomy(assocIDA) != CountryData.GetEconomy(assocIDB))
        {
            return CountryData.GetEconomy(assocIDB) - CountryData.GetEconomy(assocIDA);
        }
        else
        {
            if (CountryData.GetName(assocIDA) != CountryData.GetName(assocIDB))
            {
                return String.Compare(CountryData.GetName(assocIDA), CountryData.GetName(assocIDB));
            }
            else
            {
                return Game.instance.g_LeagueData[b].Division - Game.instance.g_LeagueData[a].Division;
            }
        }
    }

    /// <summary>
    /// Sorts descending by Value with explicit comparisons instead of subtraction.
    /// </summary>
    public static int ClubSortByValue(League.ClubValue a, League.ClubValue b)
    {
        if (a.Value < b.Value)
        {
            return 1;
        }
        else
        {
            if (a.Value > b.Value)
            {
                return -1;
            }
            else
            {
                return 0;
            }
        }
    }

    /// <summary>
    /// Compares int arrays on index 0, then 1, then 2, each descending. Full ties return 0.
    /// Sorts with this comparer can leave tied entries in any order.
    /// </summary>
    public static int ClubSortRatingMatchdayRatingAge(int[] a, int[] b)
    {
        // {80, 75, 24} against {80, 70, 30} ties on index 0, then 75 > 70 returns -1, so the first
        // array leads and index 2 is never read.
        if (a[0] < b[0])
        {
            return 1;
        }
        else
        {
            if (a[0] > b[0])
            {
                return -1;
            }
            else
            {
                if (a[1] < b[1])
                {
                    return 1;
                }
                else
                {
                    if (a[1] > b[1])
                    {
                        return -1;
                    }
                    else
                    {
                        if (a[2] < b[2])
                        {
                            return 1;
                        }
                        else
                        {
                            if (a[2] > b[2])
                            {
                                return -1;
                            }
                            else
                            {
                                return 0;
                            }
                        }
                    }
                }
            }
        }
    }

}
