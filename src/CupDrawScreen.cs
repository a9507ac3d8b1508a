/*
 * Runs the draw screen in two modes that share the cupDrawScreen object. In the group draw for a
 * ContinentalComp, each click places one team into a lettered group table. In the knockout draw
 * for a Cup, prebuilt fixture rows are revealed one at a time, on a timer or all at once. Each
 * mode's draw method must run first, because it caches the screen objects, resets the counters and
 * wires the buttons the later steps use. Group mode uses the Container/CupDraw subtree and
 * knockout mode uses Container/Contents, and each hides the other.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Globalization;

public class CupDrawScreen : MonoBehaviour
{
	private GameObject gameCanvas;
	private GameObject cupDrawScreen;
	private GameObject cupDrawContents;
	/// <summary>
	/// Index of the next knockout fixture row to reveal. It counts down from the last fixture to
	/// zero, and -1 means every row has been shown.
	/// </summary>
	private int currFixtureToShow;
	private int currGroup;
	/// <summary>
	/// Position in the current group's draw order; it is reset to zero when the draw moves to the
	/// next group.
	/// </summary>
	private int currTeam;
	private List<CupGroup> groups;
	/// <summary>
	/// Set once the last team of the current group has been placed, so the next click moves to the
	/// next group instead of reading past the end.
	/// </summary>
	private bool useNextGroup;

	/// <summary>
	/// Competition id that finishContinentalDraw passes on; it is -1 while in knockout mode.
	/// </summary>
	public int compid = -1;

	/// <summary>
	/// Prepares the group draw for comp. It shows the CupDraw container, fills the header, resets
	/// the group and team cursors, clears rows left from an earlier draw and wires the next-team
	/// and finish buttons. No team is placed until the first showNextTeam click.
	/// </summary>
	public void drawGroupDrawScreen(ContinentalComp comp)
	{
		// Get children.
		this.gameCanvas = UI.GetInstance().gameCanvas;
		this.cupDrawScreen = this.gameCanvas.transform.Find("cupDrawScreen").gameObject;
		GameObject cupDrawHeader = this.cupDrawScreen.transform.Find("Container/Headers").gameObject;
		this.cupDrawContents = this.cupDrawScreen.transform.Find("Container/CupDraw").gameObject;

		this.cupDrawContents.SetActive(true);
		this.cupDrawScreen.transform.Find("Container/Contents").gameObject.SetActive(false);

		// The stored preference uses underscores, so they become hyphens to form a culture name.
		// en-EN is swapped for en-GB, a recognised culture, before it formats the date.
		string savedLanguagePreference = PlayerPrefs.GetString("PrefLang").Replace("_", "-");
		if (savedLanguagePreference == "en-EN")
		{
			savedLanguagePreference = "en-GB";
		}

		// Populate header.
		cupDrawHeader.transform.Find("Row/CupDetails").GetComponent<Text>().text = comp.name + " - " + Translation.GetText("draw");
		cupDrawHeader.transform.Find("Row/Date").GetComponent<Text>().text = Game.instance.CurrentDate.ToString("d MMMM yyyy", CultureInfo.CreateSpecificCulture(savedLanguagePreference));
		// The header buttons belong to knockout mode; the group draw uses its own NextTeam and
		// FinishDrawButton.
		cupDrawHeader.transform.Find("Buttons").gameObject.SetActive(false);

		this.groups = comp.groups;
		this.currGroup = 0;
		this.currTeam = 0;
		this.useNextGroup = false;
		this.removeOldGroupRows();
		this.cupDrawContents.transform.Find("NextTeam").gameObject.SetActive(true);

		// Setup next team button.
		this.cupDrawContents.transform.Find("GroupTable/HeaderRow/Title").GetComponent<Text>().text = Translation.GetText("Group") + " " + Helpers.GetCupGroupLetter(0);
		// Listeners are cleared before adding, so redrawing the screen does not make one click
		// fire the handler several times.
		this.cupDrawContents.transform.Find("NextTeam").GetComponent<Button>().onClick.RemoveAllListeners();
		this.cupDrawContents.transform.Find("NextTeam").GetComponent<Button>().onClick.AddListener(() =>
		{
			this.showNextTeam();
		});

		this.cupDrawContents.transform.Find("FinishDrawButton").GetComponent<Button>().onClick.RemoveAllListeners();
		this.cupDrawContents.transform.Find("FinishDrawButton").GetComponent<Button>().onClick.AddListener(() =>
		{
			this.finishContinentalDraw();
		});

		this.cupDrawContents.transform.Find("NextTeam/Text").GetComponent<Text>().text = Translation.GetText("cup-draw-next-team");
		this.cupDrawContents.transform.Find("FinishDrawButton/Text").GetComponent<Text>().text = Translation.GetText("cup-draw-finish");

		this.compid = comp.competitionid;

		// The cup logo is loaded asynchronously, and only when a filename exists; otherwise
		// PotImage keeps what it showed before.
		if (comp.LogoFilename != null)
		{
			StartCoroutine(Game.instance.LoadImage(Helpers.GetCupImageUrl(comp.LogoFilename), comp.LogoFilename, this.cupDrawContents.transform.Find("PotImage").GetComponent<Image>(), Game.instance.cachedCupImages, "SM2018_cup_image_cache", "https://logo-images.example/images/logos/cups/"));
		}
	}

	/// <summary>
	/// Prepares the knockout draw for the cup's current round. It shows the Contents container and
	/// builds one row per fixture from the HelperRow template. The rows are left for
	/// showNextFixture, setupAutoComplete or showAllFixtures to reveal. showFixtures is not read
	/// here.
	/// </summary>
	public void drawCupDrawScreen(Cup cup, bool showFixtures)
	{
		// Get children.
		this.gameCanvas = UI.GetInstance().gameCanvas;
		this.cupDrawScreen = this.gameCanvas.transform.Find("cupDrawScreen").gameObject;
		GameObject cupDrawHeader = this.cupDrawScreen.transform.Find("Container/Headers").gameObject;
		// This local shadows the field of the same name, which holds the group-draw container;
		// here it is the knockout Contents container.
		GameObject cupDrawContents = this.cupDrawScreen.transform.Find("Container/Contents").gameObject;

		List<Fixture> fixtures = cup.Turn[cup.CurrentRound].Fixture;
		DateTime date = cup.Turn[cup.CurrentRound].Date;

		cupDrawContents.SetActive(true);
		this.cupDrawScreen.transform.Find("Container/CupDraw").gameObject.SetActive(false);

		string savedLanguagePreference = PlayerPrefs.GetString("PrefLang").Replace("_", "-");
		if (savedLanguagePreference == "en-EN")
		{
			savedLanguagePreference = "en-GB";
		}

		// Populate header.
		cupDrawHeader.transform.Find("Row/CupDetails").GetComponent<Text>().text = Cup.GetRoundName(cup.CurrentRound, cup.NumRounds) + " - " + Translation.GetText("draw");
		cupDrawHeader.transform.Find("Row/Date").GetComponent<Text>().text = Game.instance.CurrentDate.ToString("d MMMM yyyy", CultureInfo.CreateSpecificCulture(savedLanguagePreference));
		// Knockout mode shows the header buttons, but Finish stays hidden until every fixture is
		// visible.
		cupDrawHeader.transform.Find("Buttons").gameObject.SetActive(true);

		cupDrawHeader.transform.Find("Buttons/NextTeamBtn").GetComponent<Button>().onClick.RemoveAllListeners();
		cupDrawHeader.transform.Find("Buttons/NextTeamBtn").GetComponent<Button>().onClick.AddListener(() => {
			this.showNextFixture();
		});

		cupDrawHeader.transform.Find("Buttons/AutoDrawBtn").GetComponent<Button>().onClick.RemoveAllListeners();
		cupDrawHeader.transform.Find("Buttons/AutoDrawBtn").GetComponent<Button>().onClick.AddListener(() => {
			this.setupAutoComplete();
		});

		cupDrawHeader.transform.Find("Buttons/CompleteBtn").GetComponent<Button>().onClick.RemoveAllListeners();
		cupDrawHeader.transform.Find("Buttons/CompleteBtn").GetComponent<Button>().onClick.AddListener(() => {
			this.showAllFixtures();
		});

		cupDrawHeader.transform.Find("Buttons/FinishDrawBtn").GetComponent<Button>().onClick.RemoveAllListeners();
		cupDrawHeader.transform.Find("Buttons/FinishDrawBtn").GetComponent<Button>().onClick.AddListener(() => {
			this.finishCupDraw(cup);
		});

		cupDrawHeader.transform.Find("Buttons/NextTeamBtn/Text").GetComponent<Text>().text = Translation.GetText("cup-draw-next-team");
		cupDrawHeader.transform.Find("Buttons/AutoDrawBtn/Text").GetComponent<Text>().text = Translation.GetText("cup-draw-auto");
		cupDrawHeader.transform.Find("Buttons/CompleteBtn/Text").GetComponent<Text>().text = Translation.GetText("cup-draw-complete");
		cupDrawHeader.transform.Find("Buttons/FinishDrawBtn/Text").GetComponent<Text>().text = Translation.GetText("cup-draw-finish");

		cupDrawHeader.transform.Find("Buttons/NextTeamBtn").gameObject.SetActive(true);
		cupDrawHeader.transform.Find("Buttons/AutoDrawBtn").gameObject.SetActive(true);
		cupDrawHeader.transform.Find("Buttons/CompleteBtn").gameObject.SetActive(true);
		cupDrawHeader.transform.Find("Buttons/FinishDrawBtn").gameObject.SetActive(false);

		this.compid = -1;

		GameObject scrollView = cupDrawContents.transform.Find("ScrollView").gameObject;
		GameObject panel = scrollView.transform.Find("Panel").gameObject;
		GameObject helperRow = panel.transform.Find("HelperRow").gameObject;

		// Delete all except the helper row.
		int numChildren = panel.transform.childCount;
		// Starts at 1 because HelperRow is expected to be the first child and must survive as the
		// template. Destroy only takes effect at the end of the frame.
		for (int i = 1; i < numChildren; i++)
		{
			GameObject child = panel.transform.GetChild(i).gameObject;
			GameObject.Destroy(child);
		}

		// Create fixtures.
		for (int i = 0; i < fixtures.Count; i++)
		{
			Fixture fixture = fixtures[i];
			// Rows are not activated here, so each copies HelperRow's active state. The names,
			// such as "Fixture 3", are what showNextFixture looks up.
			GameObject resultRow = Instantiate(helperRow);
			resultRow.transform.SetParent(panel.transform);
			resultRow.transform.localScale = helperRow.transform.localScale;
			resultRow.name = "Fixture " + i;

			string homeTeamLogoFilename = Game.instance.g_ClubData[fixture.clubid[0]].LogoFilename;
			string awayTeamLogoFilename = Game.instance.g_ClubData[fixture.clubid[1]].LogoFilename;

			StartCoroutine(Game.instance.LoadImage(Helpers.GetClubImageUrl(homeTeamLogoFilename), homeTeamLogoFilename, resultRow.transform.Find("HomeTeamImage/Image").GetComponent<Image>(), Game.instance.cachedClubImages, "SM2018_club_image_cache", "https://logo-images.example/images/logos/clubs/"));
			StartCoroutine(Game.instance.LoadImage(Helpers.GetClubImageUrl(awayTeamLogoFilename), awayTeamLogoFilename, resultRow.transform.Find("AwayTeamImage/Image").GetComponent<Image>(), Game.instance.cachedClubImages, "SM2018_club_image_cache", "https://logo-images.example/images/logos/clubs/"));

			resultRow.transform.Find("HomeTeam").GetComponent<Text>().text = Club.GetName(fixture.clubid[0]);
			resultRow.transform.Find("AwayTeam").GetComponent<Text>().text = Club.GetName(fixture.clubid[1]);

			resultRow.transform.Find("HomeTeamLeague").GetComponent<Text>().text = LeagueData.GetName(Club.GetLeagueDataId(fixture.clubid[0]));
			resultRow.transform.Find("AwayTeamLeague").GetComponent<Text>().text = LeagueData.GetName(Club.GetLeagueDataId(fixture.clubid[1]));
		}

		// Fixtures are revealed from the last back to the first; with 4 fixtures this starts at 3.
		this.currFixtureToShow = fixtures.Count - 1;
	}

	/// <summary>
	/// Reveals one fixture row per call. With 4 fixtures, calls 1 to 4 show Fixture 3, 2, 1 and 0.
	/// The fifth call finds -1, stops any repeating invoke and swaps in the Finish button.
	/// </summary>
	public void showNextFixture()
	{
		GameObject cupDrawContents = this.cupDrawScreen.transform.Find("Container/Contents").gameObject;
		GameObject panel = cupDrawContents.transform.Find("ScrollView/Panel").gameObject;

		int numChildren = panel.transform.childCount;

		if (this.currFixtureToShow >= 0)
		{
			panel.transform.Find("Fixture " + this.currFixtureToShow).gameObject.SetActive(true);
			this.currFixtureToShow--;
		}
		else
		{
			// CancelInvoke with no arguments stops every pending Invoke on this component, which
			// ends the auto draw started by setupAutoComplete.
			this.CancelInvoke();
			this.showFinishDraw();
		}
	}

	/// <summary>
	/// Starts the automatic draw: showNextFixture runs after 0.1 seconds and then every second,
	/// until it cancels itself once all rows are shown.
	/// </summary>
	public void setupAutoComplete()
	{
		GameObject cupDrawContents = this.cupDrawScreen.transform.Find("Container/Contents").gameObject;
		GameObject panel = cupDrawContents.transform.Find("ScrollView/Panel").gameObject;

		this.InvokeRepeating("showNextFixture", 0.1f, 1f);
	}

	/// <summary>
	/// Reveals every fixture row at once, skipping the template at index 0, then moves straight to
	/// the finish state. currFixtureToShow is left unchanged.
	/// </summary>
	public void showAllFixtures()
	{
		GameObject cupDrawContents = this.cupDrawScreen.transform.Find("Container/Contents").gameObject;
		GameObject panel = cupDrawContents.transform.Find("ScrollView/Panel").gameObject;

		int numChildren = panel.transform.childCount;

		for (int i = 1; i < numChildren; i++)
		{
			GameObject child = panel.transform.GetChild(i).gameObject;
			child.SetActive(true);
		}

		this.showFinishDraw();

	}

	/// <summary>
	/// Hides the three reveal buttons and shows Finish. It looks the screen up again instead of
	/// using the cached field.
	/// </summary>
	public void showFinishDraw()
	{
		// Get children.
		this.gameCanvas = UI.GetInstance().gameCanvas;
		this.cupDrawScreen = this.gameCanvas.transform.Find("cupDrawScreen").gameObject;
		GameObject cupDrawHeader = this.cupDrawScreen.transform.Find("Container/Headers/Buttons").gameObject;

		cupDrawHeader.transform.Find("NextTeamBtn").gameObject.SetActive(false);
		cupDrawHeader.transform.Find("AutoDrawBtn").gameObject.SetActive(false);
		cupDrawHeader.transform.Find("CompleteBtn").gameObject.SetActive(false);
		cupDrawHeader.transform.Find("FinishDrawBtn").gameObject.SetActive(true);
	}

	/// <summary>
	/// Places one team per click into the current group's table. group.clubix gives the draw order
	/// as indices into group.clubid, so with clubix {2,0,3,1} the first click shows clubid[2].
	/// After a group is full, the next click advances to the following group, clears its rows and
	/// retitles the table. Past the last group, the click hides NextTeam and stops. At least one
	/// group is expected.
	/// </summary>
	public void showNextTeam()
	{
		if (this.useNextGroup)
		{
			this.useNextGroup = false;
			this.currGroup++;
			this.currTeam = 0;

			if (this.currGroup >= this.groups.Count)
			{
				this.cupDrawContents.transform.Find("NextTeam").gameObject.SetActive(false);

				return;
			}

			this.removeOldGroupRows();

			this.cupDrawContents.transform.Find("GroupTable/HeaderRow/Title").GetComponent<Text>().text = Translation.GetText("Group") + " " + Helpers.GetCupGroupLetter(this.currGroup);
		}

		CupGroup group = this.groups[this.currGroup];

		int clubIndex = group.clubix[this.currTeam];
		this.cupDrawContents.transform.Find("PickedTeam/Name").GetComponent<Text>().text = Club.GetName(group.clubid[clubIndex]);
		string logo = Game.instance.g_ClubData[group.clubid[clubIndex]].LogoFilename;
		// The logo is loaded into the picked-team panel here, and again below into the new table
		// row.
		StartCoroutine(Game.instance.LoadImage(Helpers.GetClubImageUrl(logo), logo, this.cupDrawContents.transform.Find("PickedTeam/Logo").GetComponent<Image>(), Game.instance.cachedClubImages, "SM2018_club_image_cache", "https://logo-images.example/images/logos/clubs/"));

		this.cupDrawContents.transform.Find("PickedTeam").gameObject.SetActive(true);

		GameObject helperRow = this.cupDrawContents.transform.Find("GroupTable/HelperRow").gameObject;
		GameObject groupTable = this.cupDrawContents.transform.Find("GroupTable").gameObject;

		GameObject resultRow = Instantiate(helperRow);
		resultRow.transform.SetParent(groupTable.transform);
		resultRow.transform.localScale = helperRow.transform.localScale;
		resultRow.SetActive(true);
		resultRow.name = "Group " + this.currTeam;
		resultRow.transform.Find("Name").GetComponent<Text>().text = Club.GetName(group.clubid[clubIndex]);

		StartCoroutine(Game.instance.LoadImage(Helpers.GetClubImageUrl(logo), logo, resultRow.transform.Find("Logo/Image").GetComponent<Image>(), Game.instance.cachedClubImages, "SM2018_club_image_cache", "https://logo-images.example/images/logos/clubs/"));

		// Completion is measured against clubid.Count: with 4 clubs, the fourth click makes
		// currTeam 4 and sets useNextGroup.
		this.currTeam++;
		if (this.currTeam >= group.clubid.Count)
		{
			this.useNextGroup = true;
		}
	}

	/// <summary>
	/// Clears placed-team rows from the group table. It keeps the first two children, which are
	/// expected to be the header row and the row template.
	/// </summary>
	private void removeOldGroupRows()
	{
		GameObject groupTable = this.cupDrawContents.transform.Find("GroupTable").gameObject;
		Transform panel = groupTable.transform;

		// Delete all except the first two rows.
		int numChildren = panel.transform.childCount;
		for (int i = 2; i < numChildren; i++)
		{
			GameObject child = panel.transform.GetChild(i).gameObject;
			GameObject.Destroy(child);
		}
	}

	/// <summary>
	/// Moves to the continental competition screen for the id saved by drawGroupDrawScreen and
	/// selects that competition's tab.
	/// </summary>
	public void finishContinentalDraw()
	{
		UI.GetInstance().ChangeScreen(Constants.CONTINENTAL_COMP_SCREEN, new ContinentalCompScreenStackOpts() { CompID = this.compid });
		UI.GetInstance().SetContinentalCompTabsSelected(this.compid);
	}

	/// <summary>
	/// Moves to the cup screen for the cup captured when the Finish button was wired.
	/// </summary>
	public void finishCupDraw(Cup cup)
	{
		UI.GetInstance().ChangeScreen(Constants.CUP_SCREEN, cup);
	}

}
