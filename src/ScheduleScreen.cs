/*
 * Builds a club's schedule list on one of two canvas screens. drawScheduleScreen stores the chosen
 * screen in scheduleScreen, clears old rows and clones a template row for each fixture. The other
 * UI methods search under that field, so drawScheduleScreen must run before switchMonths,
 * setMonthArrowOnclicks or drawFixtureDetails. Each row shows the opponent's logo, name,
 * competition, date and venue symbol, and once the fixture is played also its score, penalties, a
 * result colour and a match report button. drawFixtureDetails fills a separate ticket-style panel
 * for one fixture and picks its sprite through GetTicketImage.
 */
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

public class ScheduleScreen : MonoBehaviour
{
    static GameObject SelectedRow;

    // Random stuff meant to be serialized in Inspector
    public Sprite leagueTicket;
    /// <summary>
    /// GetTicketImage returns this sprite for competition type 4, friendlyTicket for type 5 and
    /// leagueTicket for every other type.
    /// </summary>
    public Sprite contCompTicket;
    public Sprite friendlyTicket;
    /// <summary>
    /// drawScheduleScreen sets this to whichever screen it draws. The row, month and detail methods
    /// act on the last screen drawn. If none has been drawn yet, the field is null and those
    /// methods throw.
    /// </summary>
    private GameObject scheduleScreen;

    // Show the full Schedule
    public void drawScheduleScreen(int clubid = 0)
    {
        Game game = Game.instance;
        GameObject canvas = UI.GetInstance().gameCanvas;
        int managedClub = game.ManagedClub[0].ClubID;

        // Viewing fixtures for selected club, could be managed or unmanaged
        var viewingMangedClub = (clubid == 0 ? game.ManagedClub[0].ClubID : clubid);

        // Zero selects the managed club's own screen. Any other id uses the unmanaged screen and
        // also replaces managedClub, so drawScheduleRows judges wins from the viewed club's side.
        if (clubid == 0)
        {
            scheduleScreen = canvas.transform.Find("scheduleScreen").gameObject;
        }
        else
        {
            scheduleScreen = canvas.transform.Find("unmanagedScheduleScreen").gameObject;
            managedClub = clubid;
        }
        var fixtures = Club.GetSchedule(viewingMangedClub);
        var currentDateTime = game.CurrentDate;
        // Old rows are cleared first, otherwise the new clones would be appended after the
        // previous ones.
        removeScheduleRows();
        drawScheduleRows(fixtures, currentDateTime.Month, managedClub);
    }

    // Draw the full Schedule
    void drawScheduleRows(List<ClubScheduleInfo> schedule, int theMonth, int viewingClubId = 0)
    {
        // Get a UI reference to the master panel containing our template row
        var schedulePanel = scheduleScreen.transform.Find("Schedule/ScheduleContainer/ScrollView/SchedulePanel").gameObject;
        // The template stays under the panel and is cloned for each fixture. removeScheduleRows
        // keeps child 0, which it treats as the header and template.
        var rowSource = schedulePanel.transform.Find("ScheduleRow").gameObject;
        var headerPanel = scheduleScreen.transform.Find("Schedule/Header").gameObject;

        // Turns a stored tag such as en_US into the hyphenated form used for the date culture
        // below. en-EN is remapped to en-GB before use.
        string lang = PlayerPrefs.GetString("PrefLang").Replace("_", "-");
        if (lang == "en-EN")
        {
            lang = "en-GB";
        }

        // counter numbers every row, including unplayed ones, and names the clones. totalgames
        // counts only played fixtures.
        int counter = 0;
        int totalgames = 0;
        foreach (var scheduleItem in schedule)
        {
            // SetParent keeps the world transform by default, which can change the clone's local
            // scale, so the template's local scale is copied back.
            var go = Instantiate(rowSource);
            go.transform.SetParent(schedulePanel.transform);
            go.transform.localScale = rowSource.transform.localScale;
            go.name = "Fixture " + counter.ToString();
            string logoFilename = Game.instance.g_ClubData[scheduleItem.OpponentID].LogoFilename;
            // LoadImage runs as a coroutine on this component, so the logo may arrive after the
            // row is already shown. The cachedClubImages collection on Game is passed along to it.
            StartCoroutine(Game.instance.LoadImage(Helpers.GetClubImageUrl(logoFilename), 
                logoFilename, 
                go.transform.Find("Image").GetComponent<Image>(), 
                Game.instance.cachedClubImages,
                "SM2018_club_image_cache",
                "https://images.example/images/logos/clubs/"));
            // Team Name
            go.transform.Find("ClubName").GetComponent<Text>().text = Club.GetName(scheduleItem.OpponentID);
            // The foreach variable is fresh on each iteration, so every listener captures its own
            // row's scheduleItem and opens that row's opponent.
            go.transform.Find("ClubName").GetComponent<Button>().onClick.AddListener(() =>
            {
                UI.GetInstance().DrawClubScreen(scheduleItem.OpponentID);
            });

            // League Name
            go.transform.Find("LeagueName").GetComponent<Text>().text = Helpers.getCompetitionName(scheduleItem.CompetitionType, scheduleItem.CompetitionID, scheduleItem.CountryID);
            // League Name / Competition Link
            if (scheduleItem.CompetitionType == 2)
            {
                // Only competition types 2, 3 and 4 get a listener on the league name. Any other
                // type leaves that button without one.
                go.transform.Find("LeagueName").GetComponent<Button>().onClick.AddListener(() =>
                {
                    UI.GetInstance().ChangeScreen(12, scheduleItem.CompetitionID);
                });
            }
            else if (scheduleItem.CompetitionType == 4)
            {
                go.transform.Find("LeagueName").GetComponent<Button>().onClick.AddListener(() =>
                {
                    UI.GetInstance().ChangeScreen(17, new ContinentalCompScreenStackOpts() { CompID = scheduleItem.CompetitionID });
                });
            }
            else if (scheduleItem.CompetitionType == 3)
            {
                go.transform.Find("LeagueName").GetComponent<Button>().onClick.AddListener(() =>
                {
                    // The cup object is looked up when the name is clicked, not when the row is
                    // drawn.
                    UI.GetInstance().ChangeScreen(48, Game.instance.g_season.GetCup(scheduleItem.CountryID, scheduleItem.CompetitionID));
                });
            }

            // Fixture Date
            go.transform.Find("Date").GetComponent<Text>().text = scheduleItem.Date.ToString("ddd dd MMM", CultureInfo.CreateSpecificCulture(lang));
            // Location
            go.transform.Find("LocationText").GetComponent<Text>().text = scheduleItem.LocSymbol;

            bool played = scheduleItem.Played;
            if (played == true)
            {
                // Update the score where applicable
                go.transform.Find("Score/HomeScore").GetComponent<Text>().text = scheduleItem.HomeScore.ToString();
                go.transform.Find("Score/AwayScore").GetComponent<Text>().text = scheduleItem.AwayScore.ToString();
                // Match report link
                go.transform.Find("Match Report").GetComponent<Button>().onClick.AddListener(() =>
                {
                    ModalController.Instance().ShowMatchReportModal(new MatchReportScreenStackOpts() { fixture = scheduleItem.Fixture });
                });

                go.transform.Find("Match Report/Image").GetComponent<Text>().text = Translation.GetText("MatchReport");

                totalgames++;
                // A value of -1 is counted as 0, and penalty goals are added straight to the
                // score. For example, 2-2 with penalties 4-3 compares 6 against 5, which counts as
                // a home win.
                int homePen = scheduleItem.Fixture.pen[0] == -1? 0 : scheduleItem.Fixture.pen[0];
                int awayPen = scheduleItem.Fixture.pen[1] == -1 ? 0 : scheduleItem.Fixture.pen[1];
                // Add colours
                // Draw
                if (scheduleItem.HomeScore + homePen == scheduleItem.AwayScore + awayPen)
                {
                    // Equal totals give the Form image one fixed colour, whichever side the viewed
                    // club is on.
                    go.transform.Find("Form").GetComponent<Image>().color = Helpers.HexToColour("0900FFFF");
                }
                // Away win for the viewed club
                else if (viewingClubId == scheduleItem.AwayClubID
                    && scheduleItem.AwayScore + awayPen > scheduleItem.HomeScore + homePen)
                {
                    // A win by the side matching viewingClubId gets the win colour. A loss sets no
                    // colour, so the freshly cloned Form image keeps the template's colour.
                    go.transform.Find("Form").GetComponent<Image>().color = Helpers.HexToColour("00A908FF");
                }
                // Home win for the viewed club
                else if (viewingClubId == scheduleItem.HomeClubID
                    && scheduleItem.HomeScore + homePen > scheduleItem.AwayScore + awayPen)
                {
                    go.transform.Find("Form").GetComponent<Image>().color = Helpers.HexToColour("00A908FF");
                }

                // Update the Penalty Score if applicable
                if (homePen > 0 || awayPen > 0)
                {
                    // The penalty score is shown only when either penalty count is above zero
                    // after the -1 mapping.
                    go.transform.Find("PenScore").gameObject.SetActive(true);
                    go.transform.Find("PenScore/HomeScore").GetComponent<Text>().text = homePen.ToString();
                    go.transform.Find("PenScore/AwayScore").GetComponent<Text>().text = awayPen.ToString();
                }
            }
            else
            {
                (go.transform.Find("Form").gameObject).SetActive(false);
            }
            (go.transform.Find("Match Report").gameObject).SetActive(played);

            // Clones start in the template's active state, so each one is activated here.
            go.SetActive(true);
            counter++;
        }
        System.Globalization.DateTimeFormatInfo mfi = new System.Globalization.DateTimeFormatInfo();
        string strMonthName = mfi.GetMonthName(theMonth);

        // Update the header
        headerPanel.transform.Find("HeaderText").GetComponent<Text>().text = Translation.GetText("schedule");

        // So scrolling works properly, we need to extend the panel that contains the list
        schedulePanel.GetComponent<RectTransform>().offsetMax = new Vector2(0, counter * 90);
    }

    // Add click handlers for switching month
    void setMonthArrowOnclicks(int currentMonth)
    {
        GameObject monthPanel = scheduleScreen.transform.Find("Schedule/MonthScroll").gameObject;
        GameObject prevArrow = monthPanel.transform.Find("PrevArrow").gameObject;
        GameObject nextArrow = monthPanel.transform.Find("NextArrow").gameObject;

        // Wraps around the year, so January's previous month is 12 and December's next month is 1.
        // The lambdas below capture these values after the wrap.
        int nextMonth = currentMonth + 1;
        int prevMonth = currentMonth - 1;

        // Remove all listeners
        prevArrow.GetComponent<Button>().onClick.RemoveAllListeners();
        // Listeners are cleared first so that repeated calls do not stack several month switches
        // on one click.
        nextArrow.GetComponent<Button>().onClick.RemoveAllListeners();

        // Clamp the dates to the correct values
        if (prevMonth < 1)
        {
            prevMonth = 12;
        }
        if (nextMonth > 12)
        {
            nextMonth = 1;
        }

        // Next Month
        nextArrow.GetComponent<Button>().onClick.AddListener(() =>
        {
            switchMonths(nextMonth);
        });

        // Prev Month
        prevArrow.GetComponent<Button>().onClick.AddListener(() =>
        {
            switchMonths(prevMonth);
        });

    }

    // Destroy list items to make way
    void removeScheduleRows()
    {
        var schedulePanel = scheduleScreen.transform.Find("Schedule/ScheduleContainer/ScrollView/SchedulePanel").gameObject;

        // childCount is read once before the loop. Destroy only takes effect after the current
        // frame, so child indices stay valid while the loop runs.
        int total = schedulePanel.transform.childCount;
        if (total > 1)
        {
            // Dont remove the first child, it is the header and template
            for (int i = 1; i < total; i++)
            {
                GameObject go = schedulePanel.transform.GetChild(i).gameObject;
                Destroy(go);
            }
        }
    }

    // New method to showFixtures by choosing month
    public void switchMonths(int theMonth)
    {
        Game game = Game.instance;
        // This always uses the managed club, even when scheduleScreen last held the unmanaged
        // screen.
        int manageClub = game.ManagedClub[0].ClubID;

        // We should show for all
        List<ClubScheduleInfo> schedule = Club.GetSchedule(manageClub);

        removeScheduleRows();
        drawScheduleRows(schedule, theMonth, manageClub);
    }

    public void drawFixtureDetails(ClubScheduleInfo scheduleItem)
    {
        GameObject fixtureDetails = scheduleScreen.transform.Find("FixtureDetails").gameObject;

            
        //Change ticket graphic
        fixtureDetails.GetComponent<Image>().sprite = GetTicketImage(scheduleItem.CompetitionType);

        //Set stadium
        fixtureDetails.transform.Find("Location").GetComponent<Text>().text = StadiumData.GetName(scheduleItem.Fixture.stadiumid);
        //Set teams
        fixtureDetails.transform.Find("Teams").GetComponent<Text>().text = 
            Club.GetName(scheduleItem.HomeClubID) + " VS " +Club.GetName(scheduleItem.AwayClubID);
        //Set league
        fixtureDetails.transform.Find("League").GetComponent<Text>().text = scheduleItem.CompetitionName;
        //Set date
        fixtureDetails.transform.Find("Date").GetComponent<Text>().text = scheduleItem.Date.ToString("dddd d MMMM yyyy");

        // g_ClubData is indexed directly by club id for both the home and the away side.
        string logoHomeFilename = Game.instance.g_ClubData[scheduleItem.HomeClubID].LogoFilename;
        string logoAwayFilename = Game.instance.g_ClubData[scheduleItem.AwayClubID].LogoFilename;
        StartCoroutine(Game.instance.LoadImage(Helpers.GetClubImageUrl(logoHomeFilename), 
            logoHomeFilename, 
            fixtureDetails.transform.Find("HomeTeamImg").GetComponent<Image>(), 
            Game.instance.cachedClubImages,
            "SM2018_club_image_cache",
            "https://images.example/images/logos/clubs/"));
        StartCoroutine(Game.instance.LoadImage(Helpers.GetClubImageUrl(logoAwayFilename), 
            logoAwayFilename, 
            fixtureDetails.transform.Find("AwayTeamImg").GetComponent<Image>(), 
            Game.instance.cachedClubImages,
            "SM2018_club_image_cache",
            "https://images.example/images/logos/clubs/"));

        //If fixture has been played, show result
        if(scheduleItem.Played)
        {
            // Score and KickOff are toggled as a pair so only one is visible. An unplayed fixture
            // shows its kick-off time in 24-hour HH:mm, formatted with the current culture.
            fixtureDetails.transform.Find("Score").gameObject.SetActive(true);
            fixtureDetails.transform.Find("KickOff").gameObject.SetActive(false);
            fixtureDetails.transform.Find("Score/Value").GetComponent<Text>().text = 
                scheduleItem.HomeScore.ToString()+" - "+scheduleItem.AwayScore.ToString();
        }
        else
        {
            fixtureDetails.transform.Find("Score").gameObject.SetActive(false);
            fixtureDetails.transform.Find("KickOff").gameObject.SetActive(true);
            fixtureDetails.transform.Find("KickOff/Value").GetComponent<Text>().text = scheduleItem.Date.ToString("HH:mm");
        }

    }

    // Gets the correct ticket image based on comp type
    private Sprite GetTicketImage(int compType)
    {
        // Types other than 4 and 5, including 2 and 3, fall through to leagueTicket.
        switch (compType)
        {
            case 4:
                return contCompTicket;
            case 5:
                return friendlyTicket;
            case 2:
                return leagueTicket;
            default:
                return leagueTicket;
        }
    }
}
