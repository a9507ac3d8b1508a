/*
 * Fills the match preview screen for the next fixture from global game state. It shows both club
 * names and logos, the stadium, a localized date, the competition label and image, and each side's
 * starting eleven on a pitch with seven substitutes. DrawMatchPreview reads team slots 0 and 1,
 * builds the kit colours and stores lineups and formation IDs in fields; DrawCompImage and
 * DrawTeam then render from that shared state. DrawTeam therefore relies on DrawMatchPreview
 * setting fixtureKitHelper and the formation fields first. The desktop path does the same work but
 * does not wire or label the PlayMatch button.
 */
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

public class MatchPreviewScreen : MonoBehaviour
{
    /// <summary>
    /// Player ID arrays copied from team slots 0 (home) and 1 (away). DrawTeam reads entries 0–10
    /// as starters and 11–17 as substitutes, so each needs at least 18 entries.
    /// </summary>
    private int[] homeLineup;
    private int[] awayLineup;

    private int homeClubId;
    private int awayClubId;

    /// <summary>
    /// Indexes into FormationData.g_formations. DrawMatchPreview sets both just before calling
    /// DrawTeam; calling DrawTeam first would use whatever values an earlier draw left.
    /// </summary>
    private int homeFormationID;
    private int awayFormationID;

    /// <summary>
    /// Created anew on every draw. DrawTeam reads its home and away colours to tint shirts.
    /// </summary>
    private FixtureKitHelper fixtureKitHelper;

    /// <summary>
    /// Selects which tactics panel, formation ID and shirt colour DrawTeam uses.
    /// </summary>
    private enum MatchPreviewTeam
    {
        Home,
        Away
    }

    void Start()
    {
    }

    private void Update()
    {
    }

    public void DrawMatchPreview()
    {
        if (!Game.isDesktop)
        {
            GameObject screen = UI.screens[Constants.MATCH_PREVIEW_SCREEEN];

            Button playMatchBtn = screen.transform.Find("TopPanel/PlayMatch").GetComponent<Button>();

            // The stored preference uses underscores, so converting them to hyphens gives a
            // culture name. "en-EN" is not a standard culture name, so it is mapped to "en-GB"
            // before the date is formatted.
            string currentLang = PlayerPrefs.GetString("PrefLang").Replace("_", "-");
            if (currentLang == "en-EN")
                currentLang = "en-GB";

            // Slot 0 is treated as the home side and slot 1 as the away side throughout this
            // screen.
            homeLineup = Game.instance.g_tm[0].lineup;
            awayLineup = Game.instance.g_tm[1].lineup;

            homeClubId = Game.instance.g_tm[0].clubid;
            awayClubId = Game.instance.g_tm[1].clubid;

            string homeClubLogo = Game.instance.g_ClubData[homeClubId].LogoFilename;
            string awayClubLogo = Game.instance.g_ClubData[awayClubId].LogoFilename;

            fixtureKitHelper = new FixtureKitHelper();
            // The helper receives the home club's home kit and the away club's home and away kits.
            // DrawTeam later picks between the away club's two colours.
            fixtureKitHelper.SetFixtureKits(Game.instance.g_ClubData[homeClubId].HomeColour1, Game.instance.g_ClubData[homeClubId].HomeColour2,
                                            Game.instance.g_ClubData[awayClubId].HomeColour1, Game.instance.g_ClubData[awayClubId].HomeColour2,
                                            Game.instance.g_ClubData[awayClubId].AwayColour1, Game.instance.g_ClubData[awayClubId].AwayColour2);

            // Earlier handlers are cleared first, so repeated draws on the same button leave only
            // one listener attached.
            playMatchBtn.onClick.RemoveAllListeners();
            playMatchBtn.onClick.AddListener(() =>
            {
                StartCoroutine(UI.GetInstance().ContinueButtonClick(playMatchBtn));
            });

            // Logo loads run as coroutines, so the text set below can appear before the images
            // arrive. Both logos use the same cache dictionary and cache key.
            StartCoroutine(Game.instance.LoadImage(Helpers.GetClubImageUrl(homeClubLogo), homeClubLogo, screen.transform.Find("TopPanel/HomeTeamImage/Image").GetComponent<Image>(),
                Game.instance.cachedClubImages, "SM2018_club_image_cache", "https://cdn.example/images/logos/clubs/"));

            StartCoroutine(Game.instance.LoadImage(Helpers.GetClubImageUrl(awayClubLogo), awayClubLogo, screen.transform.Find("TopPanel/AwayTeamImage/Image").GetComponent<Image>(),
                Game.instance.cachedClubImages, "SM2018_club_image_cache", "https://cdn.example/images/logos/clubs/"));

            screen.transform.Find("TopPanel/HomeTeam/teamname").GetComponent<Text>().text = Club.GetName(homeClubId);
            screen.transform.Find("TopPanel/AwayTeam/teamname").GetComponent<Text>().text = Club.GetName(awayClubId);
            screen.transform.Find("TopPanel/PlayMatch/Text").GetComponent<Text>().text = Translation.GetText("play-match");

            screen.transform.Find("MiddlePanel/Stadium").GetComponent<Text>().text = StadiumData.GetName(Game.instance.g_matchday_nextfix.stadiumid);
            // Prints an abbreviated weekday, a two-digit day, an abbreviated month and a
            // four-digit year, with names taken from the chosen culture.
            screen.transform.Find("MiddlePanel/Date").GetComponent<Text>().text = Game.instance.CurrentDate.ToString("ddd dd MMM yyyy", CultureInfo.CreateSpecificCulture(currentLang));


            // With a non-zero competition ID, DrawCompImage looks up the league or cup by that ID
            // to get a logo and name. With zero, only a generic name for the competition type is
            // shown and the image is left unchanged.
            if (Game.instance.g_matchday_nextfix.competitionid != 0)
            {
                DrawCompImage(Game.instance.g_matchday_nextfix.competitiontype);
            }
            else
            {
                screen.transform.Find("MiddlePanel/Comp").GetComponent<Text>().text = Helpers.GetCompetitionTypeName(Game.instance.g_matchday_nextfix.competitiontype);
            }

            homeFormationID = Game.instance.g_tm[0].formationid;
            awayFormationID = Game.instance.g_tm[1].formationid;

            // Both calls depend on the formation IDs set just above and on fixtureKitHelper
            // created earlier in this method.
            DrawTeam(homeLineup, MatchPreviewTeam.Home);
            DrawTeam(awayLineup, MatchPreviewTeam.Away);
        }
        else
        {
            // Desktop path: it matches the branch above except that the PlayMatch button gets no
            // listener or label here.
            GameObject screen = UI.screens[Constants.MATCH_PREVIEW_SCREEEN];

            string currentLang = PlayerPrefs.GetString("PrefLang").Replace("_", "-");
            if (currentLang == "en-EN")
                currentLang = "en-GB";

            homeLineup = Game.instance.g_tm[0].lineup;
            awayLineup = Game.instance.g_tm[1].lineup;

            homeClubId = Game.instance.g_tm[0].clubid;
            awayClubId = Game.instance.g_tm[1].clubid;

            string homeClubLogo = Game.instance.g_ClubData[homeClubId].LogoFilename;
            string awayClubLogo = Game.instance.g_ClubData[awayClubId].LogoFilename;

            fixtureKitHelper = new FixtureKitHelper();
            fixtureKitHelper.SetFixtureKits(Game.instance.g_ClubData[homeClubId].HomeColour1, Game.instance.g_ClubData[homeClubId].HomeColour2,
                                            Game.instance.g_ClubData[awayClubId].HomeColour1, Game.instance.g_ClubData[awayClubId].HomeColour2,
                                            Game.instance.g_ClubData[awayClubId].AwayColour1, Game.instance.g_ClubData[awayClubId].AwayColour2);



            StartCoroutine(Game.instance.LoadImage(Helpers.GetClubImageUrl(homeClubLogo), homeClubLogo, screen.transform.Find("TopPanel/HomeTeamImage/Image").GetComponent<Image>(),
                Game.instance.cachedClubImages, "SM2018_club_image_cache", "https://cdn.example/images/logos/clubs/"));

            StartCoroutine(Game.instance.LoadImage(Helpers.GetClubImageUrl(awayClubLogo), awayClubLogo, screen.transform.Find("TopPanel/AwayTeamImage/Image").GetComponent<Image>(),
                Game.instance.cachedClubImages, "SM2018_club_image_cache", "https://cdn.example/images/logos/clubs/"));

            screen.transform.Find("TopPanel/HomeTeam/teamname").GetComponent<Text>().text = Club.GetName(homeClubId);
            screen.transform.Find("TopPanel/AwayTeam/teamname").GetComponent<Text>().text = Club.GetName(awayClubId);
            screen.transform.Find("MiddlePanel/Stadium").GetComponent<Text>().text = StadiumData.GetName(Game.instance.g_matchday_nextfix.stadiumid);
            screen.transform.Find("MiddlePanel/Date").GetComponent<Text>().text = Game.instance.CurrentDate.ToString("ddd dd MMM yyyy", CultureInfo.CreateSpecificCulture(currentLang));


            if (Game.instance.g_matchday_nextfix.competitionid != 0)
            {
                DrawCompImage(Game.instance.g_matchday_nextfix.competitiontype);
            }
            else
            {
                screen.transform.Find("MiddlePanel/Comp").GetComponent<Text>().text = Helpers.GetCompetitionTypeName(Game.instance.g_matchday_nextfix.competitiontype);
            }

            homeFormationID = Game.instance.g_tm[0].formationid;
            awayFormationID = Game.instance.g_tm[1].formationid;

            DrawTeam(homeLineup, MatchPreviewTeam.Home);
            DrawTeam(awayLineup, MatchPreviewTeam.Away);
        }

    }

    /// <summary>
    /// Only type 2 (league) and type 3 (cup) are handled. Any other type sets neither the image nor
    /// the Comp text, so both keep what an earlier draw left.
    /// </summary>
    void DrawCompImage(int compType)
    {
        GameObject screen = UI.screens[Constants.MATCH_PREVIEW_SCREEEN];

        string logoFile = string.Empty;

        switch (compType)
        {
            case 2:
                {
                    logoFile = Game.instance.g_LeagueData[Game.instance.g_matchday_nextfix.competitionid].PhotoFilename;

                    StartCoroutine(Game.instance.LoadImage(Helpers.GetLeagueImageUrl(logoFile), logoFile, screen.transform.Find("MiddlePanel/CompImage").GetComponent<Image>(),
                        Game.instance.cachedLeagueImages, "SM2018_league_image_cache", "https://cdn.example/images/logos/leagues/"));

                    screen.transform.Find("MiddlePanel/Comp").GetComponent<Text>().text = LeagueData.GetName(Game.instance.g_matchday_nextfix.competitionid);
                }
                break;

            case 3:
                {
                    // The cup is found from the next fixture's country ID together with its
                    // competition ID.
                    Cup cup = Game.instance.g_season.GetCup(Game.instance.g_matchday_nextfix.countryid, Game.instance.g_matchday_nextfix.competitionid);

                    logoFile = cup.LogoFilename;

                    // Cups with competition ID 2 or 3 get their sprite at once from Resources,
                    // using LogoFilename as the resource path. Every other cup is loaded through
                    // the cup image cache coroutine.
                    if (cup.CompetitionID == 2 || cup.CompetitionID == 3)
                    {
                        screen.transform.Find("MiddlePanel/CompImage").GetComponent<Image>().sprite = Resources.Load<Sprite>(cup.LogoFilename);
                    }
                    else
                    {
                        StartCoroutine(Game.instance.LoadImage(Helpers.GetCupImageUrl(logoFile), logoFile, screen.transform.Find("MiddlePanel/CompImage").GetComponent<Image>(),
                            Game.instance.cachedCupImages, "SM2018_cup_image_cache", "https://cdn.example/images/logos/cups/"));
                    }

                    screen.transform.Find("MiddlePanel/Comp").GetComponent<Text>().text = cup.Name;
                }
                break;
        }
    }

    /// <summary>
    /// Mirrors a formation column index so that 0↔6, 1↔5 and 2↔4, while 3 stays put, flipping the
    /// layout horizontally. Any value outside 0–6 falls through and maps to column 0.
    /// </summary>
    int SwitchPosXFormationData(int posX)
    {
        switch (posX)
        {
            case 6:
                return 0;

            case 5:
                return 1;

            case 4:
                return 2;

            case 3:
                return 3;

            case 2:
                return 4;

            case 1:
                return 5;

            case 0:
                return 6;
        }

        return 0;
    }

    void DrawTeam(int[] lineup, MatchPreviewTeam homeAway)
    {
        // The home and away panels share the same child layout, so only the root object name
        // differs between them.
        string tactics = homeAway == MatchPreviewTeam.Home ? "HomeTactics" : "AwayTactics";

        int formationId = homeAway == MatchPreviewTeam.Home ? homeFormationID : awayFormationID;
        Color shirtColour = homeAway == MatchPreviewTeam.Home ? fixtureKitHelper.homeColour1 : fixtureKitHelper.awayColour1;

        // When both clubs' primary colours match, the away side uses its second colour so the two
        // sets of shirts differ. For example, if both are red, the away side is drawn in
        // awayColour2.
        if(homeAway == MatchPreviewTeam.Away && fixtureKitHelper.homeColour1 == fixtureKitHelper.awayColour1)
        {
            shirtColour = fixtureKitHelper.awayColour2;
        }

        GameObject screen = UI.screens[Constants.MATCH_PREVIEW_SCREEEN];

        GameObject formation = screen.transform.Find(tactics + "/TacticPitch/Formation").gameObject;
        GameObject subBench = screen.transform.Find(tactics + "/SubBench").gameObject;

        // The pitch is treated as a grid of 7 columns by 9 rows, and xMove and yMove are half a
        // cell. Example: a 700×900 plate gives xMove 50 and yMove 50. Formation column 4 mirrors
        // to 2 and row 3 then gives (50·2·2+50, 50·2·3+50) = (250, 350), the centre of that cell.
        Vector2 backPlate = formation.GetComponent<RectTransform>().sizeDelta;
        float xMove = backPlate.x / 7 / 2;
        float yMove = backPlate.y / 9 / 2;

        int i;
        for (i = 0; i < 11; i++)
        {
            // Each formation entry is an [x, y] grid cell for one lineup slot. Slot i pairs with
            // lineup[i] and with child i of the Formation object, so that object needs 11
            // children.
            int[] posXY = FormationData.g_formations[formationId][i];
            int player = lineup[i];
            int position = Player.GetPosition(player);
            // Bit 0 of the position value marks a goalkeeper, whose shirt is drawn green instead
            // of in the kit colour.
            bool isGK = (position & 1) != 0;

            int posX = SwitchPosXFormationData(posXY[0]);

            GameObject playerObj = formation.transform.GetChild(i).gameObject;
            // Children are renamed with the player ID on every draw, so their names follow the
            // current lineup.
            playerObj.transform.name = "Player" + player;

            playerObj.GetComponent<RectTransform>().anchoredPosition = new Vector2(xMove * 2 * posX + xMove,
                yMove * 2 * posXY[1] + yMove);

            playerObj.transform.Find("PlayerNameBox/Text").GetComponent<Text>().text = Player.GetShortName(player);
            playerObj.transform.Find("PlayerShirt").GetComponent<Image>().color = isGK ? Color.green : shirtColour;
        }

        // Slots 11–17 are the seven substitutes. They fill SubBench children 0–6 in order, with j
        // tracking the child index, and get no pitch position.
        i = 11;
        int j = 0;
        while (i < 18)
        {
            int player = lineup[i];
            int position = Player.GetPosition(player);
            bool isGK = (position & 1) != 0;

            GameObject playerObj = subBench.transform.GetChild(j).gameObject;
            playerObj.transform.name = "Player" + player;

            playerObj.transform.Find("PlayerNameBox/Text").GetComponent<Text>().text = Player.GetShortName(player);
            playerObj.transform.Find("PlayerShirt").GetComponent<Image>().color = isGK ? Color.green : shirtColour;

            i++;
            j++;
        }
    }
}
