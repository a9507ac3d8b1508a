/*
 * Rebuilds the fixtures and results list for one schedule day. It sorts the day's fixtures by
 * competition, keeps those of the managed country plus every continental one, and puts each
 * competition's fixtures under its own clone of the LeagueContainer template. Each group gets a
 * header with the competition name, a link for leagues and a logo set by LoadHeaderImage. Each
 * fixture gets a cloned FixtureRow showing the kick-off time if unplayed or the score otherwise,
 * plus an Agg-Pen row for continental second legs and shoot-outs. A group's height is computed
 * from its row counts when the next group opens and again after the last fixture.
 */
using System.Linq;
using System.Collections.Generic;
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

public class MatchdayResultsFixturesScreen : MonoBehaviour 
{
	/// <summary>
	/// Returns at once for null opts; otherwise opts.scheduleIndex selects which entry of the
	/// season schedule is drawn.
	/// </summary>
	public void drawMatchdayFixtures(MatchdayResultsFixturesScreenStackOpts opts)
	{
		if (opts == null) return;

		Game game = Game.instance;

		GameObject gameCanvas = UI.GetInstance().gameCanvas;
		// Each Find(...).gameObject assumes the path exists in the scene hierarchy; a missing
		// child makes Find return null and the .gameObject access throw.
		GameObject screen = gameCanvas.transform.Find("matchdayResultsFixturesScreen").gameObject;
		GameObject Contents = screen.transform.Find("OverviewContainer/Container/Contents").gameObject;
		GameObject ScrollView = Contents.transform.Find("ScrollView/FixturePanel").gameObject;

		GameObject LeagueContainer = ScrollView.transform.Find("LeagueContainer").gameObject;

		Contents.transform.Find("Header/Name").GetComponent<Text>().text = Translation.GetText("fixtures") + "/" + Translation.GetText("results");
		
		// get the fixtures of the managed country and the continental comps
		var fixtures = game.g_season.Schedule.schedule[opts.scheduleIndex].Fixtures.OrderBy(item => item.countryid)
			.OrderBy(item => item.competitionid).ToList();

		var leagues = game.g_LeagueData;

		// find first fixture to draw to make the CL games start on the first page 
		int lastCompType = 0;
		// These hold the competition of the group currently being filled; the drawing loop
		// compares each fixture's type and id against them to decide when to open a new group.
		int lastCompID = 0;
		int lastCountryID = 0;
		int startI = 0;
		// Because LINQ OrderBy is stable, the second sort leaves fixtures ordered by competition
		// id, with country id breaking ties, so equal competition ids are adjacent. This scan
		// stops at the first fixture passing the same filter as the drawing loop and seeds the
		// first group from it. If none passes, startI stays 0 and the first header is built from
		// type, id and country 0.
		for (var i = startI; i < fixtures.Count; i++)
		{
			if (fixtures[i].countryid == game.ManagedCountry || fixtures[i].competitiontype == Constants.CONST_COMPETITION_TYPE_CONTINENTAL)
			{
				startI = i;
				lastCompType = fixtures[i].competitiontype;
				lastCompID = fixtures[i].competitionid;
				lastCountryID = fixtures[i].countryid;
				break;
			}
		}

		// Every child except the LeagueContainer template is a group from an earlier draw; they
		// are collected first and then destroyed, while the template stays as the source for new
		// clones.
		var clubRows = new List<GameObject>();

		foreach (Transform child in ScrollView.transform)
		{
			if (child.name != "LeagueContainer")
			{
				clubRows.Add(child.gameObject);
			}
		}

		clubRows.ForEach(child =>
		{
			// Unity's Destroy takes effect at the end of the frame, so the old groups still exist
			// while the new ones are being added.
			GameObject.Destroy(child);
		});

		// Scrolls the list back to the top for the newly drawn day.
		ScrollView.transform.localPosition = Vector3.zero;

		// The first group is opened before the loop, so the loop only opens a group when the
		// competition changes.
		GameObject LeagueClone = (GameObject) Instantiate(LeagueContainer);
		LeagueClone.transform.SetParent(ScrollView.transform);
		LeagueClone.transform.localScale = LeagueContainer.transform.localScale;
		LeagueClone.SetActive(true);
		LeagueClone.name = "League " + lastCompID;

		LeagueClone.transform.Find("Header/LeagueName").GetComponent<Text>().text = Helpers.getCompetitionName(lastCompType, lastCompID, lastCountryID);

		// Only league headers get a link: clicking opens screen 12 for that competition and
		// switches the competition menu to its country.
		if (lastCompType == Constants.CONST_COMPETITION_TYPE_LEAGUE)
		{
			// Copied into locals because lastCompID, lastCompType and lastCountryID are reassigned
			// as the loop opens new groups; the delegate would otherwise read their later values
			// when clicked.
			int compID = lastCompID;
			int compType = lastCompType;
			int countryID = lastCountryID;

			LeagueClone.transform.Find("Header/LeagueName").GetComponent<Button>().onClick.AddListener(delegate
			{
				UI.GetInstance().ChangeScreen(12, compID);
				UI.GetInstance().ChangeCompMenuToMatchCountry(countryID, compID);
			});
		}

		LoadHeaderImage(LeagueClone, lastCompType, lastCompID, lastCountryID);

		// Heights are read once, from the first clone's header and from the template rows, so
		// every group is sized with the same header, fixture-row and Agg-Pen heights.
		var leagueHeaderHeight = LeagueClone.transform.Find("Header").GetComponent<RectTransform>().sizeDelta.y;

		GameObject[] fixtureRow = new GameObject[1];
		fixtureRow[0] = LeagueContainer.transform.Find("FixtureRow").gameObject;
		GameObject[] aggregatePenaltyRow = new GameObject[1];
		aggregatePenaltyRow[0] = LeagueContainer.transform.Find("Agg-Pen").gameObject;
		GameObject[] fixturePanel = new GameObject[1];

		var fixtureRowHeight = fixtureRow[0].GetComponent<RectTransform>().sizeDelta.y;
		var penHeight = aggregatePenaltyRow[0].GetComponent<RectTransform>().sizeDelta.y;

		// Row counters for the group being filled; they feed its height when it is closed and are
		// reset for the next group.
		var clubRowItems = 0;
		var penRowItems = 0;

		for (var i = startI; i < fixtures.Count; i++)
		{
			Fixture fixture = fixtures[i];

			if (fixture.countryid == game.ManagedCountry || fixture.competitiontype == Constants.CONST_COMPETITION_TYPE_CONTINENTAL) {
				// Opens a new group when type or id differs from the current group's. For example,
				// sorted ids 1, 1, 5 of one type give two groups, and the third fixture closes the
				// first group at 2 rows.
				if (lastCompType != fixture.competitiontype || (lastCompType == fixture.competitiontype && lastCompID != fixture.competitionid))
				{
					RectTransform rectTransform = LeagueClone.GetComponent<RectTransform>();

					// Fixes the closed group's height. For example, 3 fixture rows of 40, one
					// Agg-Pen row of 30 and a 60 header give 3*40 + 30 + 60 = 210.
					rectTransform.sizeDelta = new Vector2(rectTransform.sizeDelta.x, (clubRowItems * fixtureRowHeight) + (penRowItems * penHeight) + leagueHeaderHeight);

					clubRowItems = 0;
					penRowItems = 0;

					LeagueClone = (GameObject)Instantiate(LeagueContainer);
					LeagueClone.transform.SetParent(ScrollView.transform);
					LeagueClone.transform.localScale = LeagueContainer.transform.localScale;
					LeagueClone.SetActive(true);
					LeagueClone.name = "League " + fixture.competitionid;

					LeagueClone.transform.Find("Header/LeagueName").GetComponent<Text>().text = Helpers.getCompetitionName(fixture.competitiontype, fixture.competitionid, fixture.countryid);

					lastCompID = fixture.competitionid;
					lastCompType = fixture.competitiontype;
					LoadHeaderImage(LeagueClone, fixture.competitiontype, fixture.competitionid, fixture.countryid);

					if (fixture.competitiontype == Constants.CONST_COMPETITION_TYPE_LEAGUE) {
						// The delegate reads fixture, which is declared inside the loop body, so
						// each header keeps its own competition and country.
						LeagueClone.transform.Find("Header/LeagueName").GetComponent<Button>().onClick.AddListener(delegate {
							UI.GetInstance().ChangeScreen(12, fixture.competitionid);
							UI.GetInstance().ChangeCompMenuToMatchCountry(fixture.countryid, fixture.competitionid);
						});
					}
				}

				// One row per drawn fixture, named by the fixture's index in the sorted list.
				fixturePanel[0] = (GameObject)Instantiate(fixtureRow[0]);
				fixturePanel[0].transform.SetParent(LeagueClone.transform);
				fixturePanel[0].transform.localScale = LeagueContainer.transform.localScale;
				fixturePanel[0].SetActive(true);
				fixturePanel[0].name = "Fixture " + i;
				fixturePanel[0].transform.Find("HomeName").GetComponent<Text>().text = Club.GetName(fixture.clubid[0]);
				fixturePanel[0].transform.Find("AwayName").GetComponent<Text>().text = Club.GetName(fixture.clubid[1]);
				fixturePanel[0].transform.Find("HomeName").GetComponent<Button>().onClick.RemoveAllListeners();
				// The name and logo buttons of each side open that club's screen; since the
				// captured fixture is per iteration, each row opens its own clubs.
				fixturePanel[0].transform.Find("HomeName").GetComponent<Button>().onClick.AddListener(delegate
				{
					UI.GetInstance().DrawClubScreen(fixture.clubid[0]);
				});
				fixturePanel[0].transform.Find("AwayName").GetComponent<Button>().onClick.RemoveAllListeners();
				fixturePanel[0].transform.Find("AwayName").GetComponent<Button>().onClick.AddListener(delegate 
				{
					UI.GetInstance().DrawClubScreen(fixture.clubid[1]);
				});

				// load club images
				string image0file = Game.instance.g_ClubData[fixture.clubid[0]].LogoFilename;

				string image1file = Game.instance.g_ClubData[fixture.clubid[1]].LogoFilename;

				// StartCoroutine runs these loads over later frames, so the row is built before
				// its logos are set; both sides share cachedClubImages.
				StartCoroutine(Game.instance.LoadImage(Helpers.GetClubImageUrl(image0file), image0file, fixturePanel[0].transform.Find("HomeImage/Image").GetComponent<Image>(), Game.instance.cachedClubImages, "SM2018_club_image_cache", "https://images.example/images/logos/clubs/"));
				StartCoroutine(Game.instance.LoadImage(Helpers.GetClubImageUrl(image1file), image1file, fixturePanel[0].transform.Find("AwayImage/Image").GetComponent<Image>(), Game.instance.cachedClubImages, "SM2018_club_image_cache", "https://images.example/images/logos/clubs/"));

				fixturePanel[0].transform.Find("HomeImage").GetComponent<Button>().onClick.RemoveAllListeners();
				fixturePanel[0].transform.Find("HomeImage").GetComponent<Button>().onClick.AddListener(delegate
				{
					UI.GetInstance().DrawClubScreen(fixture.clubid[0]);
				});
				fixturePanel[0].transform.Find("AwayImage").GetComponent<Button>().onClick.RemoveAllListeners();
				fixturePanel[0].transform.Find("AwayImage").GetComponent<Button>().onClick.AddListener(delegate
				{
					UI.GetInstance().DrawClubScreen(fixture.clubid[1]);
				});

				// A possession[0] of 0 is taken as not played yet: the row shows the kick-off time
				// and, for an unplayed continental second leg, the first-leg result. Any other
				// value shows the score.
				if (fixture.possession[0] == 0)
				{
					// The stored language has '_' replaced by '-' to form a culture name, e.g.
					// de_DE becomes de-DE; en-EN is then swapped for en-GB before the culture is
					// created.
					String language = PlayerPrefs.GetString("PrefLang").Replace("_", "-");

					if (language == "en-EN")
					{
						language = "en-GB";
					}

					// HH:mm gives a 24-hour time such as 19:45 whatever the culture.
					fixturePanel[0].transform.Find("Panel/Time").GetComponent<Text>().text = fixture.Time.ToString("HH:mm", CultureInfo.CreateSpecificCulture(language));


					if (fixture.competitiontype == Constants.CONST_COMPETITION_TYPE_CONTINENTAL)
					{
						EngineQuick.ContinentalSecondLegDetails secondLegDetails = EngineQuick.IsContinentalSecondLeg(fixture);

						if (secondLegDetails.isSecondLeg) // no pen row here
						{
							// Before a second leg is played only the first-leg score is shown, so
							// the penalty half of the row is hidden.
							GameObject penH = (GameObject)Instantiate(aggregatePenaltyRow[0], LeagueClone.transform, false);
							penH.SetActive(true);

							// hide pen elements
							penH.transform.Find("PenTitle").gameObject.SetActive(false);
							penH.transform.Find("PenScore").gameObject.SetActive(false);

							// show agg
							penH.transform.Find("AggTitle").GetComponent<Text>().text = Translation.GetText("mr-score-summary-leg-1-score");
							// The first leg's scores are swapped to read in this fixture's
							// home-away order: a first leg that ended 2-1 shows as 1-2.
							penH.transform.Find("AggScore").GetComponent<Text>().text = secondLegDetails.firstLegFix.score[1] + "-" + secondLegDetails.firstLegFix.score[0];

							// Counted so the group's height includes this extra row.
							penRowItems++;
						}
					}
				}
				else
				{
					// On desktop the whole time panel is hidden; elsewhere only the time text is
					// hidden and the rest of the panel stays visible.
					if (Game.isDesktop)
					{
						fixturePanel[0].transform.Find("Panel").gameObject.SetActive(false);
					}
					else
					{
						fixturePanel[0].transform.Find("Panel/Time").gameObject.SetActive(false);
					}
					GameObject scorePanel = fixturePanel[0].transform.Find("Score").gameObject;
					scorePanel.gameObject.SetActive(true);
					scorePanel.transform.Find("HomeScore").GetComponent<Text>().text = fixture.score[0].ToString();
					scorePanel.transform.Find("AwayScore").GetComponent<Text>().text = fixture.score[1].ToString();

					// Clicking the score opens the match report for this fixture.
					scorePanel.GetComponent<Button>().onClick.AddListener(delegate {
						ModalController.Instance().ShowMatchReportModal(new MatchReportScreenStackOpts() { fixture = fixture });
					});

					// A shoot-out is assumed when either side has a pen value above 0; a 0-0 pen
					// record means none.
					bool pen = (fixture.pen[0] > 0 || fixture.pen[1] > 0);
					// Defaults to not-a-second-leg, so non-continental fixtures skip the
					// aggregate.
					EngineQuick.ContinentalSecondLegDetails secondLeg = new EngineQuick.ContinentalSecondLegDetails() { isSecondLeg = false };

					if (fixture.competitiontype == Constants.CONST_COMPETITION_TYPE_CONTINENTAL)
					{
						secondLeg = EngineQuick.IsContinentalSecondLeg(fixture);
					}

					// One Agg-Pen row covers both cases; each half is hidden when it does not
					// apply.
					if (pen || secondLeg.isSecondLeg)
					{
						GameObject penH = (GameObject)Instantiate(aggregatePenaltyRow[0], LeagueClone.transform, false);
						penH.SetActive(true);

						if (pen)
						{
							penH.transform.Find("PenTitle").GetComponent<Text>().text = Translation.GetText("penalties");
							penH.transform.Find("PenScore").GetComponent<Text>().text = fixture.pen[0] + "-" + fixture.pen[1];
						}
						else
						{
							// hide pen elements
							penH.transform.Find("PenTitle").gameObject.SetActive(false);
							penH.transform.Find("PenScore").gameObject.SetActive(false);
						}

						if (secondLeg.isSecondLeg)
						{
							penH.transform.Find("AggTitle").GetComponent<Text>().text = Translation.GetText("aggregate-score");
							// The aggregate is given in this fixture's order, with home =
							// first-leg away score + this leg's home score. A first leg of 2-1 and
							// this leg 1-0 give (1+1)-(2+0) = 2-2.
							penH.transform.Find("AggScore").GetComponent<Text>().text = (secondLeg.firstLegFix.score[1] + fixture.score[0]) + "-" + (secondLeg.firstLegFix.score[0] + fixture.score[1]);
						
							// When awayGoalWin is set, the away club is named if its goals here
							// exceed the home club's goals in the first leg; otherwise the home
							// club is named. For the 2-2 above, 0 is not above 1, so the home club
							// is named.
							if (secondLeg.awayGoalWin) {
								Text aggScore = penH.transform.Find("AggScore").GetComponent<Text>();
								aggScore.text += " (" + Translation.GetText("mr-score-summary-away-goals").Replace("{Club Name}", fixture.score[1] > secondLeg.firstLegFix.score[1] ? Club.GetName(fixture.clubid[1]) : Club.GetName(fixture.clubid[0])) + ")";
							}
						}
						else
						{
							// hide agg elements
							penH.transform.Find("AggTitle").gameObject.SetActive(false);
							penH.transform.Find("AggScore").gameObject.SetActive(false);
						}

						penRowItems++;
					}
				}

				clubRowItems++;
			}
		}

		// Closes the last group, which no later competition change closes inside the loop. If no
		// fixture was drawn, the first clone is left at header height.
		RectTransform rectTransformUpdated = LeagueClone.GetComponent<RectTransform>();
		rectTransformUpdated.sizeDelta = new Vector2(rectTransformUpdated.sizeDelta.x, (clubRowItems * fixtureRowHeight) + (penRowItems * penHeight) + leagueHeaderHeight);

	}

	/// <summary>
	/// Puts a logo into a group header by competition type; when no source is found, including for
	/// any type the switch does not handle, the header image object is hidden.
	/// </summary>
	public void LoadHeaderImage(GameObject LeagueClone, int lastCompType, int lastCompID, int lastCountryID)
	{
		string imageFile = string.Empty;
		// Set when a load is started or a sprite is assigned, not when an image has actually
		// arrived.
		bool showImage = false;

		switch (lastCompType)
		{
			case Constants.CONST_COMPETITION_TYPE_LEAGUE:

				// load the league image to the header
				if (Game.instance.g_LeagueData.ContainsKey(lastCompID) && Game.instance.g_LeagueData[lastCompID].PhotoFilename != null)
				{
					imageFile = Game.instance.g_LeagueData[lastCompID].PhotoFilename;
					showImage = true;
					StartCoroutine(Game.instance.LoadImage(Helpers.GetLeagueImageUrl(imageFile), imageFile, LeagueClone.transform.Find("Header/LeagueImage/Image").GetComponent<Image>(), Game.instance.cachedLeagueImages, "SM2018_league_image_cache", "https://images.example/images/logos/leagues/"));
				}

				break;
			case Constants.CONST_COMPETITION_TYPE_CONTINENTAL:

				// load the bg image to the header
				if (Game.instance.g_continentalCompetitions.ContainsKey(lastCompID) && Game.instance.g_continentalCompetitions[lastCompID].LogoFilename != null)
				{
					showImage = true;
					imageFile = Game.instance.g_continentalCompetitions[lastCompID].LogoFilename;
					StartCoroutine(Game.instance.LoadImage(Helpers.GetCupImageUrl(imageFile), imageFile, LeagueClone.transform.Find("Header/LeagueImage/Image").GetComponent<Image>(), Game.instance.cachedCupImages, "SM2018_cup_image_cache", "https://images.example/images/logos/cups/"));
				}

				break;
			case Constants.CONST_COMPETITION_TYPE_CUP:

				// Cups are found through the season by country and competition id; a missing cup
				// or a null logo leaves showImage false.
				Cup cup = Game.instance.g_season.GetCup(lastCountryID, lastCompID);

				if (cup != null)
				{
					imageFile = cup.LogoFilename;
				}

				if (cup != null && imageFile != null)
				{
					showImage = true;

					// if default national cup or scottish league cup
					if (cup.CompetitionID == 2 || cup.CompetitionID == 3)
					{
						// For these ids LogoFilename is used as a Resources path and the sprite is
						// set at once; other cups are fetched through the cup image cache.
						LeagueClone.transform.Find("Header/LeagueImage/Image").GetComponent<Image>().sprite = Resources.Load<Sprite>(cup.LogoFilename);

					}
					else
					{
						StartCoroutine(Game.instance.LoadImage(Helpers.GetCupImageUrl(imageFile), imageFile, LeagueClone.transform.Find("Header/LeagueImage/Image").GetComponent<Image>(), Game.instance.cachedCupImages, "SM2018_cup_image_cache", "https://images.example/images/logos/cups/"));
					}
				}

				break;
		}

		// show image if found
		if (!showImage)
		{
			LeagueClone.transform.Find("Header/LeagueImage").gameObject.SetActive(false);
		}
	}
}
