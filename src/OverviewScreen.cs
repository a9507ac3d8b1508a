/*
 * Fills in the club overview screen for the desktop and mobile layouts: translated labels,
 * facility progress and star ratings, the next fixture, a slice of the league table around the
 * club, and the bonus, offer and free-cash slots. DrawOverviewScreen picks the screen object and
 * the club, stores them in the overviewScreen and clubID fields, then calls the Draw helpers,
 * which read those fields or take the screen as an argument. Every element is reached by a fixed
 * hierarchy path, so the path strings must match the scene. Update then refreshes two countdowns
 * about twice a second; they depend on state set while drawing (overviewScreen, the free-pack
 * timers, updateSpecialOffer, regDate), so a draw must run before the first refresh. Every button
 * listener added here is preceded by RemoveAllListeners, so redrawing never stacks handlers.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using DG.Tweening;
using Facebook.Unity;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Purchasing;
using UnityEngine.SocialPlatforms;

/// <summary>
/// Unity component attached to a scene object. Its layout branches all test Game.isDesktop, so one
/// instance serves whichever layout is running.
/// </summary>
public class OverviewScreen : MonoBehaviour
{

	//PUBLIC VARIABLES
	public Sprite goldStarImg, halfGoldStarImg, noStarImg;


	//PRIVATE VARIABLES
	private bool freePackTimersInitialised = true;
	/// <summary>
	/// Root of the screen being drawn, set by DrawOverviewScreen and read by the free-pack
	/// countdown every refresh. On mobile it is the managed or unmanaged screen. On desktop a
	/// non-zero club id leaves the previous value in place.
	/// </summary>
	private GameObject overviewScreen;
	private static UI ui;
	private InboxScreen inboxScreen;
	/// <summary>
	/// Refreshed by Update and again by updateSpotlightCountdown, which reads it straight after
	/// setting it.
	/// </summary>
	private DateTime currentDateTime;
	/// <summary>
	/// Absolute due times in seconds, on the same clock as the curr value in
	/// updateFreePackCountDown: freePackDate plus 4 hours (14400 s) and plus 8 hours (28800 s).
	/// </summary>
	int freePackTimer1;
	int freePackTimer2;
	/// <summary>
	/// Seconds gathered since the last countdown refresh; Update resets it to zero.
	/// </summary>
	float timeSinceLastTimerUpdate = 0f;
	DateTime TimerEnd;
	/// <summary>
	/// Working values for the spotlight countdown. updateFreePackCountDown declares locals with the
	/// same names and does not touch these.
	/// </summary>
	float delta, days, hours, minutes, seconds;
	/// <summary>
	/// Zero passed to DrawOverviewScreen means the user's managed club, whose id is then stored
	/// here; the fixture and league-table drawing read this field.
	/// </summary>
	int clubID;
	/// <summary>
	/// Only the mobile draw sets this. It switches both the slot's content and the countdown's
	/// format and reference time.
	/// </summary>
	bool updateSpecialOffer;
	DateTime regDate;


	// Use this for initialization
	void Start()
	{
	}

	// Update is called once per frame
	void Update()
	{
		// Time.deltaTime is added until the total passes 0.5 s. At 60 fps that takes about 31
		// frames, and the frame that triggers the refresh adds nothing, so each refresh is
		// slightly more than half a second after the last.
		if (timeSinceLastTimerUpdate > 0.5f)
		{
			currentDateTime = DateTime.UtcNow;
			timeSinceLastTimerUpdate = 0f;
			// Both refreshes write to objects under overviewScreen, so DrawOverviewScreen must
			// have run before this point is reached.
			updateSpotlightCountdown();
			updateFreePackCountDown();

		}
		else
		{
			timeSinceLastTimerUpdate += Time.deltaTime;
		}
	}

	void Awake()
	{
		// Looked up by object name, so the scene must contain an object called "UI" with a UI
		// component.
		ui = GameObject.Find("UI").GetComponent<UI>();
		inboxScreen = new InboxScreen();
	}

	/// <summary>
	/// Both layouts fetch the screen registered under CLUB_OVERVIEW_SCREEN and pass it to
	/// TranslateOverviewScreen for its static labels.
	/// </summary>
	public void InitOverviewScreen()
	{
		if (!Game.isDesktop)
		{//mobile stuff
			GameObject screen = UI.screens[Constants.CLUB_OVERVIEW_SCREEN];
			Button overviewFacilitiesContainer1Button = screen.transform.Find("OverviewContainer3" + "/Facilities").GetComponent<Button>();
			TranslateOverviewScreen(screen);
		}
		else
		{//desktop stuff
			GameObject screen = UI.screens[Constants.CLUB_OVERVIEW_SCREEN];
			TranslateOverviewScreen(screen);
		}
	}

	/// <summary>
	/// Static, so it can relabel any overview screen object without an instance. Transform.Find
	/// returns null for a path that is not there, so a renamed child makes the following
	/// GetComponent call throw.
	/// </summary>
	public static void TranslateOverviewScreen(GameObject screen)
	{
		if (Game.isDesktop)
		{
			screen.transform.Find("LeagueTable/LeagueTitle/Text").GetComponent<Text>().text = Translation.GetText("league-table-title");
			screen.transform.Find("NextFixture/NextFixture/NextFixtureTitle/Text").GetComponent<Text>().text = Translation.GetText("next-fixture");
			screen.transform.Find("OverviewInbox/InboxContainer/InboxTitle/Text").GetComponent<Text>().text = Translation.GetText("inbox");
			screen.transform.Find("Slots/SlotsTitle/Text").GetComponent<Text>().text = Translation.GetText("bonus-title");
			screen.transform.Find("Facilities/Facilities/FacilitiesTitle/Text").GetComponent<Text>().text = Translation.GetText("facilities");
			screen.transform.Find("LeagueTable/LeagueTable/LeagueTableHeader/ClubName").GetComponent<Text>().text = Translation.GetText("club");
			// The table headers use the short keys "p", "gd" and "pts", matching the games-played,
			// goal-difference and points columns that drawLeagueRow fills.
			screen.transform.Find("LeagueTable/LeagueTable/LeagueTableHeader/games-played").GetComponent<Text>().text = Translation.GetText("p");
			screen.transform.Find("LeagueTable/LeagueTable/LeagueTableHeader/goal-difference").GetComponent<Text>().text = Translation.GetText("gd");
			screen.transform.Find("LeagueTable/LeagueTable/LeagueTableHeader/points").GetComponent<Text>().text = Translation.GetText("pts");
		}
		else
		{
			//mobile

			screen.transform.Find("OverviewContainer/NextFixture/NextFixtureTitle/Text").GetComponent<Text>().text = Translation.GetText("next-fixture");
			// The manager profile labels appear only in the mobile layout.
			screen.transform.Find("OverviewContainer2/ManagerProfile/NextFixtureTitle/Text").GetComponent<Text>().text = Translation.GetText("manager-profile");
			screen.transform.Find("OverviewContainer2/ManagerProfile/TrophyTitle").GetComponent<Text>().text = Translation.GetText("trophies-won");
			screen.transform.Find("OverviewContainer2/ManagerProfile/winTitle").GetComponent<Text>().text = Translation.GetText("win-percentage");

			screen.transform.Find("OverviewContainer2/LeagueTable/LeagueTableHeader/ClubName").GetComponent<Text>().text = Translation.GetText("club");

			// Mobile puts inbox, facilities and checklist on header tabs instead of titled panels.
			screen.transform.Find("Headers/InboxTab/Text").GetComponent<Text>().text = Translation.GetText("inbox");
			screen.transform.Find("Headers/FacilitiesTab/Text").GetComponent<Text>().text = Translation.GetText("facilities");
			screen.transform.Find("Headers/ChecklistTab/Text").GetComponent<Text>().text = Translation.GetText("checklist");
			screen.transform.Find("OverviewContainer2/LeagueTable/LeagueTableHeader/games-played").GetComponent<Text>().text = Translation.GetText("p");
			screen.transform.Find("OverviewContainer2/LeagueTable/LeagueTableHeader/goal-difference").GetComponent<Text>().text = Translation.GetText("gd");
			screen.transform.Find("OverviewContainer2/LeagueTable/LeagueTableHeader/points").GetComponent<Text>().text = Translation.GetText("pts");
		}
	}

	/// <summary>
	/// A clubid of 0 shows the user's own club, found through ManagedClub[g_currUser]. Any other id
	/// shows that club. On mobile this uses a separate unmanaged screen with the finances hidden.
	/// On desktop it reuses whatever overviewScreen already holds, so a managed draw has to come
	/// first.
	/// </summary>
	public void DrawOverviewScreen(int clubid = 0)
	{
		if (Game.isDesktop) //desktop overview screen
		{
			GameObject newCanvas = UI.GetInstance().gameCanvas;
			// Stored before the helpers run because DrawNextFixture and DrawLeagueTable read the
			// field rather than a parameter.
			clubID = clubid;
			if (clubID == 0)
			{
				overviewScreen = newCanvas.transform.Find("overviewScreen").gameObject;
				clubID = Game.instance.ManagedClub[Game.instance.g_currUser].ClubID;
				DrawFinances(overviewScreen);
			}
			DrawFacilitiesBox(overviewScreen);
			DrawNextFixture(overviewScreen);
			DrawLeagueTable(overviewScreen);
			inboxScreen.DrawInboxScreen();

			// On desktop this slot always shows the spotlight, which opens the shop on its
			// spotlight page.
			overviewScreen.transform.Find("Slots/Slot1 (2)/Image/Title").GetComponent<Text>().text = Translation.GetText("spotlight");
			Button spotlight = overviewScreen.transform.Find("Slots/Slot1 (2)").GetComponent<Button>();
			spotlight.onClick.RemoveAllListeners();
			spotlight.onClick.AddListener(
				() =>
					UI.GetInstance().ChangeScreen(Constants.SHOP_SCREEN, ShopScreen.ScreenTypes.Spotlight)
			);

			DrawFreeBonus(overviewScreen);
			// Desktop hides the free-cash slot, and DrawFreeCash is never called for this layout.
			overviewScreen.transform.Find("Slots/Slot2").gameObject.SetActive(false);

		}
		else
		{//mobile overview screen
			GameObject newCanvas = UI.GetInstance().gameCanvas;
			clubID = clubid;
			if (clubID == 0)
			{
				overviewScreen = newCanvas.transform.Find("overviewScreen").gameObject;
				clubID = Game.instance.ManagedClub[Game.instance.g_currUser].ClubID;
				DrawFinances(overviewScreen);
			}
			else
			{
				// Another club's overview hides the finances box and its board-confidence part.
				overviewScreen = newCanvas.transform.Find("unmanagedOverviewScreen").gameObject;
				GameObject finances1 = overviewScreen.transform.Find("OverviewContainer" + "/Finances").gameObject;
				finances1.SetActive(false);
				GameObject boardConfidencebg = overviewScreen.transform.Find("OverviewContainer/" +
					"Finances/BoardConfidence").gameObject;
				boardConfidencebg.SetActive(false);
			}
			DrawFacilitiesBox(overviewScreen);
			DrawNextFixture(overviewScreen);
			DrawLeagueTable(overviewScreen);
			inboxScreen.DrawInboxScreen();

			// Reset on every mobile draw so an offer state from an earlier draw cannot carry over
			// into the countdown.
			updateSpecialOffer = false;
			if (Game.CanHaveSpecialOffer())
			{
				updateSpecialOffer = true;
				// updateSpotlightCountdown counts down the 24 hours that start at this date.
				regDate = Game.GetSpecialOfferDate();
			}

			if (updateSpecialOffer)
			{

				string specialOfferTitle = Translation.GetText("special-offer-title");
				// Maps the text "Gold Management" to the translated "super-bundle" name;
				// TemplateReplace applies the mapping to the translated title.
				Dictionary<string, string> specialOfferTitleReplace = new Dictionary<string, string>
				{
					{ "Gold Management", Translation.GetText("super-bundle") }
				};
				specialOfferTitle = Translation.TemplateReplace(specialOfferTitle, specialOfferTitleReplace);

				overviewScreen.transform.Find("OverviewContainer2/Slots/Slot1 (2)/Image/Title").GetComponent<Text>().text = specialOfferTitle;
				Button featureOffer = overviewScreen.transform.Find("OverviewContainer2/Slots/Slot1 (2)")
									   .GetComponent<Button>();
				featureOffer.onClick.RemoveAllListeners();
				featureOffer.onClick.AddListener(
					() =>
						ModalController.Instance().showLimitedTimeOffer(Game.GetSpecialOfferDate())
				);
				// The offer slot swaps the three card images for the bundle image; the spotlight
				// branch below shows the cards again and hides the bundle.
				overviewScreen.transform.Find("OverviewContainer2" + "/Slots/Slot1 (2)/card").gameObject.SetActive(false);
				overviewScreen.transform.Find("OverviewContainer2" + "/Slots/Slot1 (2)/card (2)").gameObject.SetActive(false);
				overviewScreen.transform.Find("OverviewContainer2" + "/Slots/Slot1 (2)/card (1)").gameObject.SetActive(false);
				overviewScreen.transform.Find("OverviewContainer2" + "/Slots/Slot1 (2)/bundle").gameObject.SetActive(true);
			}
			else
			{
				overviewScreen.transform.Find("OverviewContainer2/Slots/Slot1 (2)/Image/Title").GetComponent<Text>().text = Translation.GetText("spotlight");
				Button spotlight = overviewScreen.transform.Find("OverviewContainer2/Slots/Slot1 (2)").GetComponent<Button>();
				spotlight.onClick.RemoveAllListeners();
				spotlight.onClick.AddListener(
					() =>
						UI.GetInstance().ChangeScreen(Constants.SHOP_SCREEN, ShopScreen.ScreenTypes.Spotlight)
				);
				overviewScreen.transform.Find("OverviewContainer2" + "/Slots/Slot1 (2)/card").gameObject.SetActive(true);
				overviewScreen.transform.Find("OverviewContainer2" + "/Slots/Slot1 (2)/card (2)").gameObject.SetActive(true);
				overviewScreen.transform.Find("OverviewContainer2" + "/Slots/Slot1 (2)/card (1)").gameObject.SetActive(true);
				overviewScreen.transform.Find("OverviewContainer2" + "/Slots/Slot1 (2)/bundle").gameObject.SetActive(false);
			}



			// Mobile draws both the free-bonus and free-cash slots; the free-cash button plays a
			// reward video through AdsController.
			DrawFreeBonus(overviewScreen);
			DrawFreeCash(overviewScreen);

			overviewScreen.transform.Find("OverviewContainer2" + "/Slots/Slot2").GetComponent<Button>().onClick.RemoveAllListeners();
			overviewScreen.transform.Find("OverviewContainer2" + "/Slots/Slot2").GetComponent<Button>().onClick.AddListener(
				() =>
					AdsController.Instance.ShowRewardVideo()

				);
		}
	}

	/// <summary>
	/// Sets the free-cash title and shows its offline image when freePackDate is 0. The offline
	/// image sits under Image on desktop but directly under the slot on mobile, and nothing here
	/// hides it again.
	/// </summary>
	public void DrawFreeCash(GameObject overviewScreen)
	{
		if (Game.isDesktop)
		{
			GameObject Slot2 = overviewScreen.transform.Find("Slots/Slot2").gameObject;
			Slot2.transform.Find("Image/Title").GetComponent<Text>().text = Translation.GetText("free-cash");

			if (Game.instance.freePackDate == 0)
			{
				Slot2.transform.Find("Image/OfflineImage").gameObject.SetActive(true);
			}
			else
			{

			}
		}
		else
		{
			GameObject Slot2 = overviewScreen.transform.Find("OverviewContainer2/Slots/Slot2").gameObject;
			Slot2.transform.Find("Image/Title").GetComponent<Text>().text = Translation.GetText("free-cash");

			if (Game.instance.freePackDate == 0)
			{
				Slot2.transform.Find("OfflineImage").gameObject.SetActive(true);
			}
			else
			{

			}
		}

	}

	/// <summary>
	/// Prepares the free-bonus slot: title, an open button that shows the free-bonus modal, both
	/// balls reset to the waiting colour, and the two pack due times. updateFreePackCountDown later
	/// recolours and animates the balls from these timers.
	/// </summary>
	public void DrawFreeBonus(GameObject overviewScreen)
	{
		GameObject Slot1 = null;
		if (Game.isDesktop)
		{
			Slot1 = overviewScreen.transform.Find("Slots/Slot1").gameObject;
		}
		else
		{
			Slot1 = overviewScreen.transform.Find("OverviewContainer2/Slots/Slot1").gameObject;
		}
		Slot1.transform.Find("Image/Title").GetComponent<Text>().text = Translation.GetText("free-bonus");
		Slot1.transform.Find("OpenImage/OpenText").GetComponent<Text>().text = Translation.GetText("open");
		Button button = Slot1.GetComponent<Button>();
		button.onClick.RemoveAllListeners();
		button.onClick.AddListener(
			() =>
				ModalController.Instance().ShowFreeBonusModal()
			);
		// This is the waiting colour. updateFreePackCountDown switches lit balls to E3CC70FF once
		// a pack is due.
		Slot1.transform.Find("ball").GetComponent<Image>().color = Helpers.HexToColour("7E7E7EFF");
		Slot1.transform.Find("ball (1)").GetComponent<Image>().color = Helpers.HexToColour("7E7E7EFF");


		// Example: freePackDate 1000000 gives timer1 1014400 and timer2 1028800, four and eight
		// hours later.
		freePackTimer1 = (int)Game.instance.freePackDate + 14400;
		freePackTimer2 = (int)Game.instance.freePackDate + 28800;

		if (Game.instance.freePackDate == 0)
		{
			// With no date yet, the timers above are meaningless, so the flag tells
			// updateFreePackCountDown to compute them once a date arrives.
			freePackTimersInitialised = false;
			Slot1.transform.Find("OfflineImage").gameObject.SetActive(true);
		}
		else
		{
			freePackTimersInitialised = true;
		}
	}

	/// <summary>
	/// Current time in seconds on the epochStart clock, shifted by serverTimeDifference to match
	/// the server. It is compared with the two timers to pick one of three states (offline, pack
	/// available, waiting) and set Game.instance.freePackState.
	/// </summary>
	public void updateFreePackCountDown()
	{
		int curr = (int)(DateTime.UtcNow - Game.instance.epochStart).TotalSeconds
					+ Game.instance.serverTimeDifference;

		GameObject Slot1 = null;
		if (Game.isDesktop)
		{
			Slot1 = overviewScreen.transform.Find("Slots/Slot1").gameObject;
		}
		else
		{
			Slot1 = overviewScreen.transform.Find("OverviewContainer2/Slots/Slot1").gameObject;
		}

		// Hidden first on every refresh and shown again only in the offline branch, so it never
		// stays on by mistake.
		Slot1.transform.Find("OfflineImage").gameObject.SetActive(false);

		bool animateBall1 = false;
		bool animateBall2 = false;

		// Fills in the timers the first time a refresh finds a date that DrawFreeBonus did not
		// have.
		if (Game.instance.freePackDate != 0 && freePackTimersInitialised == false)
		{
			freePackTimer1 = (int)Game.instance.freePackDate + 14400;
			freePackTimer2 = (int)Game.instance.freePackDate + 28800;
			freePackTimersInitialised = true;
		}

		if (Game.instance.freePackDate == 0)
		{
			Game.instance.freePackState = Game.PackState.Offline;
			Slot1.transform.Find("ball (1)").GetComponent<Image>().color = Helpers.HexToColour("7E7E7EFF");
			Slot1.transform.Find("ball").GetComponent<Image>().color = Helpers.HexToColour("7E7E7EFF");

			Slot1.transform.Find("OfflineImage").gameObject.SetActive(true);
			Slot1.transform.Find("OpenImage").gameObject.SetActive(false);
			Slot1.transform.Find("Image").gameObject.SetActive(true);
			Slot1.transform.Find("Image/hmTimer").gameObject.SetActive(false);
			Slot1.transform.Find("Image/sTimer").gameObject.SetActive(false);
		}
		else if (freePackTimer1 < curr)
		{
			if (freePackTimer2 < curr)
			{
				Slot1.transform.Find("ball (1)").GetComponent<Image>().color = Helpers.HexToColour("E3CC70FF");
				Slot1.transform.Find("ball").GetComponent<Image>().color = Helpers.HexToColour("E3CC70FF");
				animateBall1 = true;
				animateBall2 = true;
			}
			else
			{
				Slot1.transform.Find("ball").GetComponent<Image>().color = Helpers.HexToColour("E3CC70FF");
				animateBall1 = true;
			}
			Game.instance.freePackState = Game.PackState.PackAvailable;
			Slot1.transform.Find("OpenImage").gameObject.SetActive(true);
			// The countdown texts live under Image, so hiding Image already hides them; they are
			// also switched off directly.
			Slot1.transform.Find("Image").gameObject.SetActive(false);
			Slot1.transform.Find("Image/hmTimer").gameObject.SetActive(false);
			Slot1.transform.Find("Image/sTimer").gameObject.SetActive(false);
		}
		else
		{
			// Neither pack is due yet, so both balls stay in the waiting colour and the time left
			// until the first pack is shown.
			Game.instance.freePackState = Game.PackState.WaitForNextPack;
			Slot1.transform.Find("ball (1)").GetComponent<Image>().color = Helpers.HexToColour("7E7E7EFF");
			Slot1.transform.Find("ball").GetComponent<Image>().color = Helpers.HexToColour("7E7E7EFF");

			float delta, days, hours, minutes, seconds;
			// Seconds until timer1. Example 5025: days 0, hours 1, leaving 1425; minutes 23,
			// leaving 45; seconds 45. This is shown as "1:23" with ".45".
			delta = Mathf.Abs(curr - freePackTimer1);

			days = Mathf.Floor(delta / (1f * 24 * 3600));
			delta -= days * (1f * 24 * 3600);
			hours = Mathf.Floor(delta / 3600) % 24;
			delta -= hours * 3600;
			minutes = Mathf.Floor(delta / 60) % 60;
			delta -= minutes * 60;
			seconds = Mathf.Floor(delta % 60);

			Slot1.transform.Find("OpenImage").gameObject.SetActive(false);
			Slot1.transform.Find("Image").gameObject.SetActive(true);
			Slot1.transform.Find("Image/hmTimer").gameObject.SetActive(true);
			Slot1.transform.Find("Image/sTimer").gameObject.SetActive(true);
			Slot1.transform.Find("Image/sTimer").GetComponent<Text>().text = "." + seconds.ToString("00");
			Slot1.transform.Find("Image/hmTimer").GetComponent<Text>().text = hours.ToString ("0") + ":" + minutes.ToString ("00");
		}
		// Pulsing is true only for balls whose pack is due. In the offline and waiting states both
		// flags stay false.
		Slot1.transform.Find("ball").GetComponent<Animator>().SetFloat("Offset", 0.2f);
		Slot1.transform.Find("ball").GetComponent<Animator>().SetBool("Pulsing", animateBall1);
		Slot1.transform.Find("ball (1)").GetComponent<Animator>().SetBool("Pulsing", animateBall2);
	}

	/// <summary>
	/// Two modes. With a special offer it counts down the 24 hours after regDate. Otherwise
	/// TimerEnd is the start of the current UTC hour, and the same arithmetic yields the time until
	/// the next hour.
	/// </summary>
	public void updateSpotlightCountdown()
	{
		currentDateTime = DateTime.UtcNow;
		if (updateSpecialOffer)
		{
			// Rebuilds regDate from its parts with Kind Utc, which drops fractions of a second and
			// treats the stored clock time as UTC.
			TimerEnd = new DateTime(regDate.Year, regDate.Month, regDate.Day, regDate.Hour, regDate.Minute, regDate.Second, DateTimeKind.Utc);
		}
		else
		{
			TimerEnd = new DateTime(currentDateTime.Year, currentDateTime.Month, currentDateTime.Day, currentDateTime.Hour, 0, 0, DateTimeKind.Utc);
		}
		// Elapsed seconds minus a day; the absolute value is the time left while under a day.
		// Offer example: regDate 10:00:00, now 15:30:00 the same day: 19800 - 86400 = -66600,
		// shown as 18:30:00.
		int Timecurr = (int)(currentDateTime - TimerEnd).TotalSeconds - 86400;

		// Spotlight example at 14:45:10: elapsed 2710, |2710 - 86400| = 83690, hours 23, leaving
		// 890, so minutes 14 and seconds 50, shown as "14:50", the time to the top of the hour.
		delta = Mathf.Abs(Timecurr);

		days = Mathf.Floor(delta / (1f * 24 * 3600));
		delta -= days * (1f * 24 * 3600);
		hours = Mathf.Floor(delta / 3600) % 24;
		delta -= hours * 3600;
		minutes = Mathf.Floor(delta / 60) % 60;
		delta -= minutes * 60;
		seconds = Mathf.Floor(delta % 60);

		Text timerText;
		if (Game.isDesktop)
		{
			timerText = UI.GetInstance().gameCanvas.transform.Find("overviewScreen/Slots/" +
												"Slot1 (2)/Image/Timer").GetComponent<Text>();
		}
		else
		{
			// Mobile reaches the timer through UI's own overviewScreen reference, not this class's
			// field, so it always points at the object UI holds.
			timerText = UI.GetInstance().overviewScreen.transform.Find("OverviewContainer2" + "/Slots/" +
			   "Slot1 (2)/Image" + "/Timer").GetComponent<Text>();
		}

		// The offer window lasts up to a day, so hours are needed. The spotlight count never
		// exceeds an hour, so minutes and seconds are enough.
		if (updateSpecialOffer)
		{
			//display hours, mins and secs for special offer
			timerText.text = hours.ToString("00") + ":" + minutes.ToString("00") + ":" + seconds.ToString("00");
		}
		else
		{
			timerText.text = minutes.ToString("00") + ":" + seconds.ToString("00");
		}
	}


	/// <summary>
	/// Fills the four facility tiles (training, scouting, stadium, youth), each linked to its own
	/// screen. Mobile also shows the club-points count on the facilities tab. Both layouts then
	/// refresh the count blobs.
	/// </summary>
	public void DrawFacilitiesBox(GameObject overviewScreen)
	{
		if (Game.isDesktop)
		{
			GameObject facilityContainer = overviewScreen.transform.Find("Facilities/Facilities/" +
											"FacilitiesContainer").gameObject;

			PopulateIndividualFacility(facilityContainer.transform.Find("TrainingContainer").gameObject, (int)
										(Facilities.Ids.TRAINING), Constants.TRAINING_SCREEN);
			PopulateIndividualFacility(facilityContainer.transform.Find("ScoutContainer").gameObject,
									(int)(Facilities.Ids.SCOUTING), Constants.SCOUT_SCREEN);
			PopulateIndividualFacility(facilityContainer.transform.Find("StadiumContainer").gameObject,
									(int)(Facilities.Ids.STADIUM), Constants.STADIUM_SCREEN);
			PopulateIndividualFacility(facilityContainer.transform.Find("YouthContainer").gameObject,
									(int)(Facilities.Ids.YOUTH), Constants.YOUTH_SCREEN);
			UpdateFacilitiesBlobs();
		}
		else
		{

			GameObject facilityContainer = overviewScreen.transform.Find("OverviewContainer3" + "/Facilities/" +
											"FacilitiesContainer").gameObject;

			PopulateIndividualFacility(facilityContainer.transform.Find("TrainingContainer").gameObject, (int)
										(Facilities.Ids.TRAINING), Constants.TRAINING_SCREEN);
			PopulateIndividualFacility(facilityContainer.transform.Find("ScoutContainer").gameObject,
									(int)(Facilities.Ids.SCOUTING), Constants.SCOUT_SCREEN);
			PopulateIndividualFacility(facilityContainer.transform.Find("StadiumContainer").gameObject,
									(int)(Facilities.Ids.STADIUM), Constants.STADIUM_SCREEN);
			PopulateIndividualFacility(facilityContainer.transform.Find("YouthContainer").gameObject,
									(int)(Facilities.Ids.YOUTH), Constants.YOUTH_SCREEN);


			int clubPoints = Game.instance.ClubPoints;
			GameObject clubPointsBlob = overviewScreen.transform.Find("Headers/FacilitiesTab/ClubPointsBlob").gameObject;
			UI.GetInstance().UpdateCountBlob(clubPointsBlob, clubPoints);

			UpdateFacilitiesBlobs();
		}

	}

	/// <summary>
	/// Paths here are relative to this component's own GameObject, not to the overviewScreen field.
	/// Each lookup is null-checked, so a layout without a blob is skipped quietly. The sidebar
	/// blobs are refreshed through UI first.
	/// </summary>
	public void UpdateFacilitiesBlobs()
	{
		UI.GetInstance().UpdateFacilitiesSideBarBlobs();
		if (!Game.isDesktop)
		{
			Transform facilitiesSideBlob = transform.transform.Find("Headers/FacilitiesTab/FacilitiesBlob");
			if (facilitiesSideBlob != null)
			{
				int numBlobs = Facilities.GetFacilitiesBlobCount();
				UI.GetInstance().UpdateCountBlob(facilitiesSideBlob.gameObject, numBlobs);
			}
		}

		// The mobile container path is the default, replaced for desktop so the three blob lookups
		// below share one prefix.
		string path = "OverviewContainer3/Facilities/FacilitiesContainer/";
		if (Game.isDesktop)
		{
			path = "Facilities/Facilities/FacilitiesContainer/";
		}
		Transform facilitiesTrainingBlob = transform.transform.Find(path + "TrainingContainer/TrainingBlob");

		if (facilitiesTrainingBlob != null)
		{
			// Each blob gets its own count: training blobs, scouting blobs, and youth players not
			// yet viewed.
			int numBlobs = Training.GetNumTraingingBlobs();
			UI.GetInstance().UpdateCountBlob(facilitiesTrainingBlob.gameObject, numBlobs);
		}


		Transform facilitiesScoutingBlob = transform.transform.Find(path + "ScoutContainer/ScoutBlob");

		if (facilitiesScoutingBlob != null)
		{
			int numBlobs = Scouting.GetNumScoutingBlobs();
			UI.GetInstance().UpdateCountBlob(facilitiesScoutingBlob.gameObject, numBlobs);
		}

		Transform facilitiesYouthBlob = transform.transform.Find(path + "YouthContainer/YouthBlob");
		if (facilitiesYouthBlob != null)
		{
			int numBlobs = YouthAcademy.GetNumUnviewedYouthPlayers();
			UI.GetInstance().UpdateCountBlob(facilitiesYouthBlob.gameObject, numBlobs);
		}

	}

	/// <summary>
	/// Writes the facility's name, sets the progress bar to upgraded of total levels, writes
	/// "upgraded / total", and makes the tile open screenID. It then maps the same fraction onto
	/// five stars.
	/// </summary>
	private void PopulateIndividualFacility(GameObject container, int facilityID, int screenID)
	{
		container.transform.Find("TitleBox/Title").GetComponent<Text>().text = Facilities.GetFaciityName(facilityID);
		int numUpgraded = Facilities.GetFacilityLevelsUpgraded(facilityID);
		int numTotal = Facilities.GetFacilityTotalLevels(facilityID);
		Transform progress = container.transform.Find("Progress");
		ProgressBar progressScript = progress.GetComponent<ProgressBar>();
		progressScript.maxAmount = numTotal;
		progressScript.currentAmount = numUpgraded;
		container.transform.Find("Pointstotal").GetComponent<Text>().text = numUpgraded + " / " + numTotal;
		container.GetComponent<Button>().onClick.RemoveAllListeners();
		container.GetComponent<Button>().onClick.AddListener(
			() =>
				UI.GetInstance().ChangeScreen(screenID)
			);
		int numUpgradedStars = Facilities.GetFacilityLevelsUpgraded(facilityID);
		int numTotalStars = Facilities.GetFacilityTotalLevels(facilityID);
		GameObject stars = container.transform.Find("Rating").gameObject;
		// GetComponentsInChildren also returns an Image on the Rating object itself, and the loop
		// below reads indexes 0 to 4, so at least five Images are expected.
		Image[] starsArray = stars.GetComponentsInChildren<Image>();

		// Only a fully upgraded facility shows every star gold. This also covers 0 of 0 levels,
		// which never reaches the division below.
		if (numUpgradedStars == numTotalStars)
		{

			foreach (var star in starsArray)
			{
				star.sprite = goldStarImg;
			}

		}
		else
		{

			// Scales progress to 4.5 stars and adds half a star when anything is upgraded. Example
			// 3 of 10: 1.35 + 0.5 = 1.85, giving one gold star, one half star and three empty
			// ones. 9 of 10 gives 4.55, four gold and a half. 0 gives all empty.
			float halfStarsNum = 4.5f * (numUpgradedStars / (float)numTotalStars);
			halfStarsNum += (numUpgradedStars > 0) ? 0.5f : 0;
			for (int i = 0; i < 5; i++)
			{
				if (halfStarsNum >= i + 1)
				{
					starsArray[i].sprite = goldStarImg;
				}
				else if (halfStarsNum >= i + 0.5)
				{
					starsArray[i].sprite = halfGoldStarImg;
				}
				else
				{
					starsArray[i].sprite = noStarImg;
				}
			}
		}

	}

	private void DrawFinances(GameObject overviewScreen)
	{
	}

	/// <summary>
	/// Both layouts run the same logic; only the root path differs. With no next fixture for
	/// clubID, the fixture fields are hidden and the new-season message is shown instead.
	/// </summary>
	private void DrawNextFixture(GameObject overviewScreen)
	{
		if (Game.isDesktop)
		{
			Game.NextFixtureInfo nextFix = Game.instance.GetNextFixture(clubID);
			GameObject nextFixtureObj = overviewScreen.transform.Find("NextFixture/NextFixture").gameObject;

			Text compType = nextFixtureObj.transform.Find("CompTypeTitle/CompType").GetComponent<Text>();   //competition name ie. league
			Button competionBtn = nextFixtureObj.transform.Find("CompTypeTitle/CompType").GetComponent<Button>();
			Text stadium = nextFixtureObj.transform.Find("StadiumTitle/Stadium").GetComponent<Text>();      //stadium/location
			Text date = nextFixtureObj.transform.Find("DateTitle/Date").GetComponent<Text>();    //date and time
			Text teamName = nextFixtureObj.transform.Find("OppTeamName/OppTeam").GetComponent<Text>();    //Opp team name
			Text homeAway = nextFixtureObj.transform.Find("HomeAway/text").GetComponent<Text>();//home/away
			Image teamPhoto = nextFixtureObj.transform.Find("AwayTeamImg").GetComponent<Image>();       //image club
			Text noFixText = nextFixtureObj.transform.Find("NoFixtures").GetComponent<Text>();
			// The saved language uses an underscore; it is turned into a hyphenated culture name,
			// and "en-EN" becomes "en-GB" before CreateSpecificCulture formats the date.
			string currLang = PlayerPrefs.GetString("PrefLang").Replace("_", "-");
			if (currLang == "en-EN")
				currLang = "en-GB";


			if (nextFix != null)
			{
				date.gameObject.SetActive(true);
				compType.gameObject.SetActive(true);
				stadium.gameObject.SetActive(true);
				teamName.gameObject.SetActive(true);
				homeAway.gameObject.SetActive(true);
				teamPhoto.gameObject.SetActive(true);
				noFixText.gameObject.SetActive(false);


				int currentUsersClubID = Game.GetCurrentUserClubID();
				int opponentID = 0;

				// Home or away is judged against the current user's club, not clubID. The first id
				// in the pair is treated as home, and the other side becomes the opponent.
				if (nextFix.fixture.clubid[0] == currentUsersClubID)
				{
					opponentID = nextFix.fixture.clubid[1];
					homeAway.text = "(" + Translation.GetText("next-fixture-home") + ")";
				}
				else
				{
					opponentID = nextFix.fixture.clubid[0];
					homeAway.text = "(" + Translation.GetText("next-fixture-away") + ")";
				}

				string logo = Game.instance.g_ClubData[opponentID].LogoFilename;
				// The opponent's logo loads in a coroutine on this component, using the game's
				// club image cache.
				StartCoroutine(Game.instance.LoadImage(Helpers.GetClubImageUrl(logo), logo, teamPhoto, Game.instance.cachedClubImages,
									"SM2018_club_image_cache", "https://images.example/images/logos/clubs/"));

				// Abbreviated day name, two-digit day, abbreviated month and four-digit year, in
				// the chosen culture.
				date.text = nextFix.date.ToString("ddd dd MMM yyyy",
							CultureInfo.CreateSpecificCulture(currLang));
				stadium.text = StadiumData.GetName(nextFix.fixture.stadiumid);
				teamName.text = Club.GetLink(opponentID);
				nextFixtureObj.transform.Find("OppTeamName/OppTeam").GetComponent<Button>().onClick.RemoveAllListeners();
				nextFixtureObj.transform.Find("OppTeamName/OppTeam").GetComponent<Button>().onClick.AddListener(
				() =>
					UI.GetInstance().DrawClubScreen(opponentID)
				);

				// Competition type 2 opens the league tables, 3 the cup screen and 4 the
				// continental screen. Any other type leaves the button without a listener, since
				// all listeners were just removed.
				int comptype = nextFix.fixture.competitiontype;

				compType.text = Helpers.getCompetitionName(nextFix.fixture.competitiontype, nextFix.fixture.competitionid);
				competionBtn.onClick.RemoveAllListeners();
				if (comptype == 2)
				{
					competionBtn.onClick.AddListener(() =>
					{
						UI.GetInstance().ChangeScreen(Constants.LEAGUE_TABLES_SCREEN, nextFix.fixture.competitionid);
					}
					);
				}
				else if (comptype == 4)
				{
					competionBtn.onClick.AddListener(() =>
					{
						UI.GetInstance().ChangeScreen(Constants.CONTINENTAL_COMP_SCREEN, new ContinentalCompScreenStackOpts { CompID = nextFix.fixture.competitionid });
					}
					);
				}
				else if (comptype == 3)
				{
					competionBtn.onClick.AddListener(() =>
					{
						UI.GetInstance().ChangeScreen(Constants.CUP_SCREEN, nextFix.fixture.competitionid);
					}
					);
				}
			}
			//no fixtures found
			else
			{
				//set all texts to null and disabled
				date.gameObject.SetActive(false);
				// The fixture fields are only hidden, not cleared; the next fixture found fills
				// them again.
				compType.gameObject.SetActive(false);
				stadium.gameObject.SetActive(false);
				teamName.gameObject.SetActive(false);
				homeAway.gameObject.SetActive(false);
				teamPhoto.gameObject.SetActive(false);
				noFixText.gameObject.SetActive(true);

				//set text for no fix text
				noFixText.text = Translation.GetText("msg-newseason-soon-title");
			}
		}
		//Mobile game screen
		else
		{
			Game.NextFixtureInfo nextFix = Game.instance.GetNextFixture(clubID);
			// Mobile keeps the fixture panel under OverviewContainer rather than
			// NextFixture/NextFixture.
			GameObject nextFixtureObj = overviewScreen.transform.Find("OverviewContainer/NextFixture").gameObject;

			Text compType = nextFixtureObj.transform.Find("CompTypeTitle/CompType").GetComponent<Text>();   //competition name ie. league
			Button competionBtn = nextFixtureObj.transform.Find("CompTypeTitle/CompType").GetComponent<Button>();
			Text stadium = nextFixtureObj.transform.Find("StadiumTitle/Stadium").GetComponent<Text>();      //stadium/location
			Text date = nextFixtureObj.transform.Find("DateTitle/Date").GetComponent<Text>();    //date and time
			Text teamName = nextFixtureObj.transform.Find("OppTeamName/OppTeam").GetComponent<Text>();    //Opp team name
			Text homeAway = nextFixtureObj.transform.Find("HomeAway/text").GetComponent<Text>();//home/away
			Image teamPhoto = nextFixtureObj.transform.Find("AwayTeamImg").GetComponent<Image>();       //image club
			Text noFixText = nextFixtureObj.transform.Find("NoFixtures").GetComponent<Text>();
			string currLang = PlayerPrefs.GetString("PrefLang").Replace("_", "-");
			if (currLang == "en-EN")
				currLang = "en-GB";


			if (nextFix != null)
			{
				//set fixtures text etc enabled and populate with data
				date.gameObject.SetActive(true);
				compType.gameObject.SetActive(true);
				stadium.gameObject.SetActive(true);
				teamName.gameObject.SetActive(true);
				homeAway.gameObject.SetActive(true);
				teamPhoto.gameObject.SetActive(true);
				noFixText.gameObject.SetActive(false);


				int currentUsersClubID = Game.GetCurrentUserClubID();
				int opponentID = 0;

				if (nextFix.fixture.clubid[0] == currentUsersClubID)
				{
					opponentID = nextFix.fixture.clubid[1];
					homeAway.text = "(" + Translation.GetText("next-fixture-home") + ")";
				}
				else
				{
					opponentID = nextFix.fixture.clubid[0];
					homeAway.text = "(" + Translation.GetText("next-fixture-away") + ")";
				}

				string logo = Game.instance.g_ClubData[opponentID].LogoFilename;
				StartCoroutine(Game.instance.LoadImage(Helpers.GetClubImageUrl(logo), logo, teamPhoto, Game.instance.cachedClubImages,
									"SM2018_club_image_cache", "https://images.example/images/logos/clubs/"));

				date.text = nextFix.date.ToString("ddd dd MMM yyyy",
							CultureInfo.CreateSpecificCulture(currLang));
				stadium.text = StadiumData.GetName(nextFix.fixture.stadiumid);
				teamName.text = Club.GetLink(opponentID);
				nextFixtureObj.transform.Find("OppTeamName/OppTeam").GetComponent<Button>().onClick.RemoveAllListeners();
				nextFixtureObj.transform.Find("OppTeamName/OppTeam").GetComponent<Button>().onClick.AddListener(
				() =>
					UI.GetInstance().DrawClubScreen(opponentID)
				);

				int comptype = nextFix.fixture.competitiontype;

				compType.text = Helpers.getCompetitionName(nextFix.fixture.competitiontype, nextFix.fixture.competitionid);
				competionBtn.onClick.RemoveAllListeners();
				if (comptype == 2)
				{
					competionBtn.onClick.AddListener(() =>
					{
						UI.GetInstance().ChangeScreen(Constants.LEAGUE_TABLES_SCREEN, nextFix.fixture.competitionid);
					}
					);
				}
				else if (comptype == 4)
				{
					competionBtn.onClick.AddListener(() =>
					{
						UI.GetInstance().ChangeScreen(Constants.CONTINENTAL_COMP_SCREEN, new ContinentalCompScreenStackOpts { CompID = nextFix.fixture.competitionid });
					}
					);
				}
				else if (comptype == 3)
				{
					competionBtn.onClick.AddListener(() =>
					{
						UI.GetInstance().ChangeScreen(Constants.CUP_SCREEN, nextFix.fixture.competitionid);
					}
					);
				}
			}
			//no fixtures found
			else
			{
				//set all texts to null and disabled
				date.gameObject.SetActive(false);
				compType.gameObject.SetActive(false);
				stadium.gameObject.SetActive(false);
				teamName.gameObject.SetActive(false);
				homeAway.gameObject.SetActive(false);
				teamPhoto.gameObject.SetActive(false);
				noFixText.gameObject.SetActive(true);

				//set text for no fix text
				noFixText.text = Translation.GetText("msg-newseason-soon-title");
			}
		}
	}

	/// <summary>
	/// Shows a window of consecutive table positions that contains the club: seven rows on desktop,
	/// five on mobile. The window is centred on the club where possible and shifted to stay inside
	/// the table at the top and bottom. The whole panel opens the full league tables.
	/// </summary>
	private void DrawLeagueTable(GameObject overviewScreen)
	{

		if (Game.isDesktop)
		{
			Game game = Game.instance;

			GameObject leagueTableObj = overviewScreen.transform.Find("LeagueTable/LeagueTable").gameObject;

			leagueTableObj.GetComponent<Button>().onClick.RemoveAllListeners();
			leagueTableObj.GetComponent<Button>().onClick.AddListener(() =>
			{
				UI.GetInstance().ChangeScreen(Constants.LEAGUE_TABLES_SCREEN);
			}
						);

			List<GameObject> leagueRows = new List<GameObject>
				{   leagueTableObj.transform.Find("LeagueTableRow1").gameObject,
					leagueTableObj.transform.Find("LeagueTableRow2").gameObject,
					leagueTableObj.transform.Find("LeagueTableRow3").gameObject,
					leagueTableObj.transform.Find("LeagueTableRow4").gameObject,
					leagueTableObj.transform.Find("LeagueTableRow5").gameObject,
					leagueTableObj.transform.Find("LeagueTableRow6").gameObject,
					leagueTableObj.transform.Find("LeagueTableRow7").gameObject
				};

			// GetLeaguePosition is 1-based, so the result is a 0-based index into the standings.
			int leaguePosOfUserClub = Club.GetLeaguePosition(clubID) - 1;
			int justLeagueID = Club.GetLeagueDataId(clubID);
			int divisionOfUserClub = Club.GetDivision(clubID);

			var leagueDataId = Club.GetLeagueDataId(clubID);
			League currLeague = Helpers.GetLeagueFromSeason(leagueDataId);
			int loopStart = 0;
			int loopEnd = 0;
			// Desktop window examples in a 20-club league: index 10 gives 7 to 13, index 18 gives
			// 13 to 19, index 19 gives 13 to 19, and index 0 gives 0 to 6. Each window is seven
			// positions long.
			if (leaguePosOfUserClub >= 4)
			{
				if (currLeague.NumClubs - 1 == leaguePosOfUserClub)
				{
					loopStart = leaguePosOfUserClub - 6;
					loopEnd = leaguePosOfUserClub;
				}
				else if (currLeague.NumClubs - 2 == leaguePosOfUserClub)
				{
					loopStart = leaguePosOfUserClub - 5;

					loopEnd = leaguePosOfUserClub + 1;
				}
				else if (currLeague.NumClubs - 3 == leaguePosOfUserClub)
				{
					loopStart = leaguePosOfUserClub - 4;
					loopEnd = leaguePosOfUserClub + 2;
				}
				else
				{
					loopStart = leaguePosOfUserClub - 3;

					loopEnd = leaguePosOfUserClub + 3;
				}

			}
			else if (leaguePosOfUserClub == 0)
			{
				loopStart = leaguePosOfUserClub;
				loopEnd = leaguePosOfUserClub + 6;
			}
			else if (leaguePosOfUserClub == 1)
			{
				loopStart = leaguePosOfUserClub - 1;
				loopEnd = leaguePosOfUserClub + 5;

			}
			else if (leaguePosOfUserClub == 2)
			{
				loopStart = leaguePosOfUserClub - 2;
				loopEnd = leaguePosOfUserClub + 4;

			}
			else if (leaguePosOfUserClub == 3)
			{
				loopStart = leaguePosOfUserClub - 3;
				loopEnd = leaguePosOfUserClub + 3;
			}

			// i is a standings position. ClubIX turns it into the club's slot in the league's
			// arrays, and ClubID turns that slot into a club id.
			for (int i = loopStart; i <= loopEnd; i++) //this is to find the index of users club row
			{
				int currentTableIndex = i - loopStart;

				int leaguePosition = i + 1;

				int leagueClubIX = currLeague.ClubIX[i];
				int currClubID = currLeague.ClubID[leagueClubIX];

				drawLeagueRow(leagueRows[currentTableIndex], currLeague, currClubID, leagueClubIX, leaguePosition);
				// The club's own row gets a solid highlight; the other rows get a translucent
				// white.
				if (i == leaguePosOfUserClub)
					leagueRows[currentTableIndex].GetComponent<Image>().color = new Color32(145, 186, 219, 255);
				else
					leagueRows[currentTableIndex].GetComponent<Image>().color = new Color32(255, 255, 255, 136);
			}
		}
		else
		{
			Game game = Game.instance;

			GameObject leagueTableObj = overviewScreen.transform.Find("OverviewContainer2/LeagueTable").gameObject;

			leagueTableObj.GetComponent<Button>().onClick.RemoveAllListeners();
			leagueTableObj.GetComponent<Button>().onClick.AddListener(() =>
			{
				UI.GetInstance().ChangeScreen(Constants.LEAGUE_TABLES_SCREEN);
			}
						 );

			List<GameObject> leagueRows = new List<GameObject>
				{   leagueTableObj.transform.Find("LeagueTableRow1").gameObject,
					leagueTableObj.transform.Find("LeagueTableRow2").gameObject,
					leagueTableObj.transform.Find("LeagueTableRow3").gameObject,
					leagueTableObj.transform.Find("LeagueTableRow4").gameObject,
					leagueTableObj.transform.Find("LeagueTableRow5").gameObject
				};

			int leaguePosOfUserClub = Club.GetLeaguePosition(clubID) - 1;
			int justLeagueID = Club.GetLeagueDataId(clubID);
			int divisionOfUserClub = Club.GetDivision(clubID);

			var leagueDataId = Club.GetLeagueDataId(clubID);
			League currLeague = Helpers.GetLeagueFromSeason(leagueDataId);

			int loopStart = 0;
			int loopEnd = 0;
			// Mobile window examples in a 20-club league: index 8 gives 6 to 10, index 19 gives 15
			// to 19, and index 1 gives 0 to 4. Each window is five positions long.
			if (leaguePosOfUserClub >= 3)
			{
				if (currLeague.NumClubs - 1 == leaguePosOfUserClub)
				{
					loopStart = leaguePosOfUserClub - 4;
					loopEnd = leaguePosOfUserClub;
				}
				else if (currLeague.NumClubs - 2 == leaguePosOfUserClub)
				{
					loopStart = leaguePosOfUserClub - 3;
					loopEnd = leaguePosOfUserClub + 1;
				}
				else
				{
					loopStart = leaguePosOfUserClub - 2;
					loopEnd = leaguePosOfUserClub + 2;
				}

			}
			else if (leaguePosOfUserClub == 0)
			{
				loopStart = leaguePosOfUserClub;
				loopEnd = leaguePosOfUserClub + 4;
			}
			else if (leaguePosOfUserClub == 1)
			{
				loopStart = leaguePosOfUserClub - 1;
				loopEnd = leaguePosOfUserClub + 3;

			}
			else if (leaguePosOfUserClub == 2)
			{
				loopStart = leaguePosOfUserClub - 2;
				loopEnd = leaguePosOfUserClub + 2;

			}

			for (int i = loopStart; i <= loopEnd; i++) //this is to find the index of users club row
			{
				int currentTableIndex = i - loopStart;

				int leaguePosition = i + 1;

				int leagueClubIX = currLeague.ClubIX[i];
				int currClubID = currLeague.ClubID[leagueClubIX];

				drawLeagueRow(leagueRows[currentTableIndex], currLeague, currClubID, leagueClubIX, leaguePosition);
				if (i == leaguePosOfUserClub)
					leagueRows[currentTableIndex].GetComponent<Image>().color = new Color32(145, 186, 219, 255);
				else
					leagueRows[currentTableIndex].GetComponent<Image>().color = new Color32(255, 255, 255, 136);
			}
		}
	}

	/// <summary>
	/// index is the club's slot in the league arrays, not its position; pos is the 1-based position
	/// that is shown.
	/// </summary>
	private void drawLeagueRow(GameObject currRow, League league, int ClubID, int index, int pos)
	{
		int goalDiff = league.GoalsFor[index] - league.GoalsAgainst[index];
		// Three points for a win and one for a draw. Example: 5 wins and 2 draws give 17.
		int Points = (league.GamesWon[index] * 3) + league.GamesDrawn[index];

		string logo = Game.instance.g_ClubData[ClubID].LogoFilename;
		StartCoroutine(Game.instance.LoadImage(Helpers.GetClubImageUrl(logo), logo, currRow.transform.Find("logo").GetComponent<Image>(),
							Game.instance.cachedClubImages, "SM2018_club_image_cache", "https://images.example/images/logos/clubs/"));
		currRow.transform.Find("position").GetComponent<Text>().text = pos.ToString();
		currRow.transform.Find("games-played").GetComponent<Text>().text = league.GamesPld[index].ToString();
		currRow.transform.Find("goal-difference").GetComponent<Text>().text = goalDiff.ToString();
		currRow.transform.Find("points").GetComponent<Text>().text = Points.ToString();
		currRow.transform.Find("ClubName").GetComponent<Text>().text = Club.GetName(ClubID);
		// Activated here, so only rows that were filled become visible.
		currRow.SetActive(true);
	}

	/// <summary>
	/// Sorts the club's players into loan-listed, bid-on, injured, suspended, transfer-listed and
	/// unfit (fitness under 60) groups and writes each group into its row. A player can appear in
	/// more than one group.
	/// </summary>
	private void DrawPlayerStats(GameObject overviewScreen)
	{
		Game game = Game.instance;
		int clubIndex = clubID;
		List<int> playerIndicies = ClubPlayer.GetPlayers(clubIndex);
		List<int> injured = new List<int>();
		List<int> suspended = new List<int>();
		List<int> transferList = new List<int>();
		List<int> loanList = new List<int>();
		List<int> bids = new List<int>();
		List<int> noFitness = new List<int>();
		int compType = -1;
		int compId = -1;
		// Suspensions are checked against the next fixture's competition. Without a managed club
		// or a fixture, both values stay -1.
		if (Game.instance.ManagedClub.Length > 0)//if main screen
		{
			Game.NextFixtureInfo nextInfo = Game.instance.GetNextFixture(clubIndex);
			if (nextInfo != null)
			{
				compType = nextInfo.fixture.competitiontype;
				compId = nextInfo.fixture.competitionid;

			}
		}
		foreach (int playerIndex in playerIndicies)
		{
			if (Player.IsInjured(playerIndex, game.CurrentDate))
				injured.Add(playerIndex);
			if (Player.IsSuspended(playerIndex, Club.GetAssociationID(clubIndex), compType, compId))
				suspended.Add(playerIndex);
			if (Transfers.IsOnTransferList(playerIndex))
				transferList.Add(playerIndex);
			if (Transfers.IsOnLoanList(playerIndex))
				loanList.Add(playerIndex);
			// A bid is counted when getUnprocessedBidIndex returns anything other than -1.
			if (Transfers.getUnprocessedBidIndex(playerIndex, -1) != -1)
				bids.Add(playerIndex);
			if (Player.GetFitness(playerIndex, game.CurrentDate) < 60)
				noFitness.Add(playerIndex);
		}

		GameObject playerStats = overviewScreen.transform.Find("OverviewContainer3/PlayerStats/LoanListPlayers").gameObject;
		GameObject playerTransferBid = overviewScreen.transform.Find("OverviewContainer3/PlayerStats/TransferBidPlayers").gameObject;
		GameObject playerInjured = overviewScreen.transform.Find("OverviewContainer3/PlayerStats/InjuredPlayers").gameObject;
		GameObject playerSuspended = overviewScreen.transform.Find("OverviewContainer3/PlayerStats/SuspendedPlayers").gameObject;
		GameObject playerTransferList = overviewScreen.transform.Find("OverviewContainer3/PlayerStats/TransferListPlayers").gameObject;
		GameObject playerNotFit = overviewScreen.transform.Find("OverviewContainer3/PlayerStats/NotFitPlayers").gameObject;

		drawPlayerStatsRows(playerStats, loanList);
		drawPlayerStatsRows(playerTransferBid, bids);
		drawPlayerStatsRows(playerInjured, injured);
		drawPlayerStatsRows(playerSuspended, suspended);
		drawPlayerStatsRows(playerTransferList, transferList);
		drawPlayerStatsRows(playerNotFit, noFitness);
	}

	/// <summary>
	/// Joins the player names with ", ". An empty list shows the fixed text "0 Players", which is
	/// not translated.
	/// </summary>
	private void drawPlayerStatsRows(GameObject row, List<int> data)
	{
		if (data.Count > 0)
		{
			string playerName = string.Empty;
			for (int i = 0; i < data.Count; i++)
			{
				if (i > 0)
					playerName += ", ";
				playerName += Player.GetName(data[i], false);
			}
			row.transform.Find("Players").GetComponent<Text>().text = playerName;
		}
		else
		{
			row.transform.Find("Players").GetComponent<Text>().text = "0 Players";
		}
	}


	/// <summary>
	/// Fills the first competition row with the club's league name, its ordinal league position and
	/// the league logo, loaded through the league image cache.
	/// </summary>
	private void DrawCompetitions(GameObject overviewScreen)
	{
		int currentUsersClubID = clubID;
		string compPhoto = Game.instance.g_LeagueData[Club.GetLeagueDataId(currentUsersClubID)].PhotoFilename;

		GameObject playerStats = overviewScreen.transform.Find("OverviewContainer3/Competitions/CompRow1").gameObject;
		playerStats.transform.Find("CompName").GetComponent<Text>().text = LeagueData.GetName(Club.GetLeagueDataId(currentUsersClubID));
		playerStats.transform.Find("CompPos").GetComponent<Text>().text = Helpers.GetOrdinalString(Club.GetLeaguePosition(currentUsersClubID));
		StartCoroutine(Game.instance.LoadImage(Helpers.GetLeagueImageUrl(compPhoto), compPhoto, playerStats.transform.Find("CompImage/CompLogo").GetComponent<Image>(),
							Game.instance.cachedLeagueImages, "SM2018_league_image_cache", "https://images.example/images/logos/leagues/"));
	}

	/// <summary>
	/// Sets the bar width to the container width divided by 100 times the confidence percentage,
	/// keeping the height. Example: 300 wide at 40 percent gives 120. The percentage is not
	/// clamped.
	/// </summary>
	private void DrawBoardConfidence(GameObject overviewScreen)
	{
		int boardConfidence = Game.instance.g_boardConfidencePercentage;

		GameObject boardConfid = overviewScreen.transform.Find("OverviewContainer2/Finances/BoardConfidence/board-confid-bg").gameObject;
		GameObject boardConfProgBar = boardConfid.transform.Find("ProgressContainer").gameObject;

		boardConfProgBar.transform.Find("ProgressBar").GetComponent<RectTransform>().sizeDelta
			= new Vector2((boardConfProgBar.GetComponent<RectTransform>().sizeDelta.x / 100) * boardConfidence
			, boardConfProgBar.GetComponent<RectTransform>().sizeDelta.y);
		boardConfid.transform.Find("Text").GetComponent<Text>().text = boardConfidence.ToString() + "%";
	}
}
