/*
 * Rebuilds the club list screen for one league by removing previously generated rows, then cloning
 * a template row for each club ID in that league. Each row opens its club's screen when clicked
 * and starts a coroutine that loads the club logo into its image. A plain schedule record and a
 * three-key descending comparer for int arrays sit alongside.
 */
using UnityEngine.UI;
using UnityEngine.Events;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;

public class ClubScheduleInfo {
    public System.DateTime Date;
    public Fixture Fixture;
    public int CompetitionType;
    public string CompetitionName;
    public int CompetitionID;
    public string LocSymbol;
    public int OpponentID;
    public string OpponentName;
    public int HomeScore;
    public int AwayScore;
    public int HomeClubID;
    public int AwayClubID;
    public bool Played;
    public int CountryID;
}

class SortRatingThenMatchdayRatingThenAge : System.Collections.Generic.IComparer<int[]>
{
    /// <summary>
    /// Orders arrays descending by element 0, breaking ties by element 1 and then element 2, so
    /// {80,5,20} precedes {75,9,30}, and {80,5,20} precedes {80,4,30}.
    /// </summary>
    public int Compare(int[] a, int[] b)
    {
        if (a[0] < b[0])
        {
            return 1;
        }
        else if (a[0] > b[0])
        {
            return -1;
        }
        else
        {
            if (a[1] < b[1])
            {
                return 1;
            }
            else if (a[1] > b[1])
            {
                return -1;
            }
            else
            {
                if (a[2] < b[2])
                {
                    return 1;
                }
                else if (a[2] > b[2])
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

public class ClubListScreen : MonoBehaviour
{
    public void drawClubList(int leagueID)
    {
        Game instance = Game.instance;
        GameObject gameCanvas = UI.GetInstance().gameCanvas;
        GameObject gameObject = gameCanvas.transform.Find("clubListScreen").gameObject;
        GameObject gameObject2 = gameObject.transform.Find("Container/ScrollView").gameObject;
        GameObject gameObject3 = gameObject2.transform.Find("ClubList").gameObject;
        GameObject gameObject4 = gameObject2.transform.Find("ClubList/HelperRow").gameObject;
        LeagueData leagueData = instance.g_LeagueData[leagueID];
        gameObject.transform.Find("Container/TitlePanel/Text").GetComponent<Text>().text = Translation.GetText("club-search-results");
        int childCount = gameObject3.transform.childCount;
        // Index 0 is skipped, so the first child survives; the template row must be that child to
        // stay usable. Destroy is deferred to the end of the frame, so the indices stay valid
        // while looping.
        for (int i = 1; i < childCount; i++)
        {
            GameObject gameObject5 = gameObject3.transform.GetChild(i).gameObject;
            UnityEngine.Object.Destroy(gameObject5);
        }
        int num = 0;
        foreach (int clubID in leagueData.ClubIDs)
        {
            GameObject gameObject6 = UnityEngine.Object.Instantiate<GameObject>(gameObject4);
            gameObject6.transform.SetParent(gameObject3.transform);
            // SetParent keeps world position by default, so the template's local scale and
            // position are copied back to match it.
            gameObject6.transform.localScale = gameObject4.transform.localScale;
            gameObject6.transform.localPosition = gameObject4.transform.localPosition;
            gameObject6.SetActive(true);
            gameObject6.name = "Club " + clubID;
            // Each foreach iteration captures its own clubID, so every button opens its own club.
            gameObject6.GetComponent<Button>().onClick.AddListener(delegate
            {
                UI.GetInstance().DrawClubScreen(clubID);
            });
            gameObject6.transform.Find("ClubName").GetComponent<Text>().text = Club.GetName(clubID);
            string logoFilename = Game.instance.g_ClubData[clubID].LogoFilename;
            // The logo loads asynchronously on this component, using a shared image cache and
            // cache key.
            base.StartCoroutine(Game.instance.LoadImage(Helpers.GetClubImageUrl(logoFilename), logoFilename, gameObject6.transform.Find("ClubImage").GetComponent<Image>(), Game.instance.cachedClubImages, "SM2018_club_image_cache", "https://images.example/images/logos/clubs/"));
            num++;
        }
    }
}
