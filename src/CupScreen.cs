/*
 * Shows a cup's fixtures one round at a time, with previous and next buttons to step between
 * rounds. drawCupScreen caches the screen objects and the cup, then draws the current round.
 * drawRows rebuilds the rows from the HelperRow template, shows a score or a versus marker, and
 * adds a penalty and aggregate row where one applies. setupNextPrevButtons then rebinds the arrows
 * to the neighbouring rounds, which call drawRows again.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Globalization;

public class CupScreen : MonoBehaviour
{
	private GameObject screen;
	private GameObject contents;
	private GameObject headers;
	private Button nextBtn;
	private Button prevBtn;
	/// <summary>
	/// Index into cup.Turn of the round on screen; the arrow buttons step from it.
	/// </summary>
	private int roundToShow;
	private Cup cup;

	/// <summary>
	/// Caches the objects and the cup that drawRows and setupNextPrevButtons read, so it must run
	/// before them; it opens on the cup's current round.
	/// </summary>
	public void drawCupScreen(Cup c)
	{
		screen = UI.GetInstance().gameCanvas.transform.Find("cupScreen").gameObject;
		headers = screen.transform.Find("Container/Title").gameObject;
		contents = screen.transform.Find("Container/ScrollContainer").gameObject;
		cup = c;

		headers.transform.Find("text").GetComponent<Text>().text = Helpers.getCompetitionName(3, cup.CompetitionID, cup.AssocID);

		nextBtn = headers.transform.Find("NextBtn").GetComponent<Button>();
		prevBtn = headers.transform.Find("PrevBtn").GetComponent<Button>();

		headers.transform.Find("NextBtn").GetComponentInChildren<Text>().text = Translation.GetText("next");
		headers.transform.Find("PrevBtn").GetComponentInChildren<Text>().text = Translation.GetText("previous");

		this.drawRows(cup.CurrentRound);
	}

	private void drawRows(int roundIndex)
	{
		this.roundToShow = roundIndex;
		System.Collections.Generic.List<Fixture> fixtures = cup.Turn[roundIndex].Fixture;

		string savedLanguagePreference = PlayerPrefs.GetString("PrefLang").Replace("_", "-");
		if (savedLanguagePreference == "en-EN")
			savedLanguagePreference = "en-GB";

		// A round with no fixtures has no time to show, so DateTime.MinValue is formatted instead.
		DateTime savedDate = DateTime.MinValue;

		if (fixtures.Count > 0)
			savedDate = fixtures[0].Time;

		headers.transform.Find("Date").GetComponent<Text>().text = savedDate.ToString("d MMMM yyyy", CultureInfo.CreateSpecificCulture(savedLanguagePreference));

		GameObject panel = contents.transform.Find("ScrollView/Panel").gameObject;

		GameObject helperRow = panel.transform.Find("HelperRow").gameObject;
		helperRow.transform.Find("Versus").GetComponent<Text>().text = Translation.GetText("Versus");

		// The Agg-Pen template is optional; without it, no penalty or aggregate rows are added.
		GameObject penaltyAggregateRow = null;
		if(panel.transform.Find("Agg-Pen"))
			penaltyAggregateRow = panel.transform.Find("Agg-Pen").gameObject;

		// Delete all except the fixture row. (and aggregate row, if it exists)
		int numChildren = panel.transform.childCount;
		// Templates are kept by name rather than position, so child order does not matter. Destroy
		// only takes effect at the end of the frame.
		for (int i = 0; i < numChildren; i++)
		{
			GameObject child = panel.transform.GetChild(i).gameObject;
			if (child.name != "HelperRow" && child.name != "Agg-Pen")
				GameObject.Destroy(child);
		}

		var rowOffset = helperRow.GetComponent<RectTransform>().sizeDelta.y + panel.GetComponent<VerticalLayoutGroup>().spacing;

		// Create fixtures.
		for (int i = 0; i < fixtures.Count; i++)
		{
			// Declared inside the loop, so each click handler below captures its own fixture and
			// not the last one.
			Fixture fixture = fixtures[i];

			GameObject resultRow = Instantiate(helperRow);
			resultRow.transform.SetParent(panel.transform);
			resultRow.transform.localScale = helperRow.transform.localScale;
			resultRow.name = "Fixture " + i;
			// Activated explicitly, so the copy shows whatever the template's own active state is.
			resultRow.SetActive(true);

			string homeTeamLogoFilename = Game.instance.g_ClubData[fixture.clubid[0]].LogoFilename;
			string awayTeamLogoFilename = Game.instance.g_ClubData[fixture.clubid[1]].LogoFilename;

			StartCoroutine(Game.instance.LoadImage(Helpers.GetClubImageUrl(homeTeamLogoFilename), homeTeamLogoFilename, resultRow.transform.Find("HomeTeamImage/Image").GetComponent<Image>(), Game.instance.cachedClubImages, "SM2018_club_image_cache", "https://logo-images.example/images/logos/clubs/"));
			StartCoroutine(Game.instance.LoadImage(Helpers.GetClubImageUrl(awayTeamLogoFilename), awayTeamLogoFilename, resultRow.transform.Find("AwayTeamImage/Image").GetComponent<Image>(), Game.instance.cachedClubImages, "SM2018_club_image_cache", "https://logo-images.example/images/logos/clubs/"));

			resultRow.transform.Find("HomeTeamImage").GetComponent<Button>().onClick.RemoveAllListeners();
			resultRow.transform.Find("HomeTeamImage").GetComponent<Button>().onClick.AddListener(() =>
			{
				UI.GetInstance().DrawClubScreen(fixture.clubid[0]);
			});
			resultRow.transform.Find("AwayTeamImage").GetComponent<Button>().onClick.RemoveAllListeners();
			resultRow.transform.Find("AwayTeamImage").GetComponent<Button>().onClick.AddListener(() =>
			{
				UI.GetInstance().DrawClubScreen(fixture.clubid[1]);
			});
			resultRow.transform.Find("HomeTeam").GetComponent<Button>().onClick.RemoveAllListeners();
			resultRow.transform.Find("HomeTeam").GetComponent<Button>().onClick.AddListener(() =>
			{
				UI.GetInstance().DrawClubScreen(fixture.clubid[0]);
			});
			resultRow.transform.Find("AwayTeam").GetComponent<Button>().onClick.RemoveAllListeners();
			resultRow.transform.Find("AwayTeam").GetComponent<Button>().onClick.AddListener(() =>
			{
				UI.GetInstance().DrawClubScreen(fixture.clubid[1]);
			});

			resultRow.transform.Find("HomeTeam").GetComponent<Text>().text = Club.GetName(fixture.clubid[0]);
			resultRow.transform.Find("AwayTeam").GetComponent<Text>().text = Club.GetName(fixture.clubid[1]);

			resultRow.transform.Find("HomeTeamLeague").GetComponent<Text>().text = LeagueData.GetName(Club.GetLeagueDataId(fixture.clubid[0]));
			resultRow.transform.Find("AwayTeamLeague").GetComponent<Text>().text = LeagueData.GetName(Club.GetLeagueDataId(fixture.clubid[1]));

			// Played.
			if (fixture.possession[0] != 0)
			{
				// A non-zero possession[0] is what marks the fixture as played here.
				resultRow.transform.Find("Versus").gameObject.SetActive(false);
				resultRow.transform.Find("Score").gameObject.SetActive(true);
				resultRow.transform.Find("Score/HomeScore").GetComponent<Text>().text = "" + fixture.score[0];
				resultRow.transform.Find("Score/AwayScore").GetComponent<Text>().text = "" + fixture.score[1];

				resultRow.transform.Find("Score").GetComponent<Button>().onClick.AddListener(() =>
				{
					ModalController.Instance().ShowMatchReportModal(new MatchReportScreenStackOpts() { fixture = fixture });
				});

				// Penalties count as taken when either side has more than zero. A first leg exists
				// when either leg1score is zero or more, so negative values on both sides mean no
				// first leg.
				var havePenaltyScores = fixture.pen[0] > 0 || fixture.pen[1] > 0;
				var haveFirstLegScores = fixture.leg1score[0] >= 0 || fixture.leg1score[1] >= 0;
				if (havePenaltyScores || haveFirstLegScores)
				{
					if(penaltyAggregateRow)
					{
						// Create aggregate row.
						var aggRow = Instantiate(penaltyAggregateRow, panel.transform, false);
						aggRow.SetActive(true);

						if (havePenaltyScores)
						{
							aggRow.transform.Find("PenTitle").GetComponent<Text>().text = Translation.GetText("penalties");
							aggRow.transform.Find("PenScore").GetComponent<Text>().text = fixture.pen[0] + "-" + fixture.pen[1];
						}
						else
						{
							aggRow.transform.Find("PenTitle").gameObject.SetActive(false);
							aggRow.transform.Find("PenScore").gameObject.SetActive(false);
						}

						if (haveFirstLegScores)
						{
							aggRow.transform.Find("AggTitle").GetComponent<Text>().text = Translation.GetText("aggregate-score");
							// The aggregate adds the first-leg score to this match for each side:
							// leg1score {1,2} with score {2,0} shows 3-2.
							aggRow.transform.Find("AggScore").GetComponent<Text>().text = (fixture.leg1score[0] + fixture.score[0]) + "-" + (fixture.leg1score[1] + fixture.score[1]);
						}
						else
						{
							aggRow.transform.Find("AggTitle").gameObject.SetActive(false);
							aggRow.transform.Find("AggScore").gameObject.SetActive(false);
						}
					}
				}
			}
			// Not played yet.
			else
			{
				resultRow.transform.Find("Versus").gameObject.SetActive(true);
				resultRow.transform.Find("Score").gameObject.SetActive(false);
			}
			
		}

		// Runs last so the arrows point to the neighbours of the round just drawn.
		this.setupNextPrevButtons();
	}

	/// <summary>
	/// Rebinds both arrows around roundToShow, clearing old listeners first so a click never draws
	/// a stale round. With roundToShow 2, next is 3 and previous is 1.
	/// </summary>
	private void setupNextPrevButtons()
	{
		int nextFixtureIndex = this.roundToShow + 1;
		int prevFixtureIndex = this.roundToShow - 1;

		nextBtn.onClick.RemoveAllListeners();
		prevBtn.onClick.RemoveAllListeners();

		// Next is disabled past the last round, or when the next round's first fixture has club id
		// 0, which is treated as not yet drawn. An empty next round stays enabled. && binds
		// tighter than ||, and the bounds check comes first, so the index is never out of range.
		if (nextFixtureIndex > cup.Turn.Count - 1 || cup.Turn[nextFixtureIndex].Fixture.Count > 0 && cup.Turn[nextFixtureIndex].Fixture[0].clubid[0] == 0)
		{
			nextBtn.interactable = false;
		}
		else
		{
			nextBtn.interactable = true;
			nextBtn.onClick.AddListener(() =>
			{
				this.drawRows(nextFixtureIndex);
			});
		}

		// Previous is disabled only on the first round.
		if (prevFixtureIndex < 0)
		{
			prevBtn.interactable = false;
		}
		else
		{
			prevBtn.interactable = true;
			prevBtn.onClick.AddListener(() =>
			{
				this.drawRows(prevFixtureIndex);
			});
		}
	}

}
