/*
 * Links the per-scout logic in Scout to the scout screen, the shared game collections g_Scouts,
 * g_ScoutingSearch and g_PlayersScouted, analytics events and a paid instant-finish request. The
 * code here treats a search whose dateend is DateTime.MaxValue as still running. Process first
 * completes running searches whose computed end date has passed, through Scout.ProcessAssignment,
 * then deletes finished reports more than 180 days old. Before most scout screen calls,
 * CheckForAndCreateScreenIfNeeded(20) is called so that scoutScreen exists. The instant-finish
 * purchase is split between BuyFinishReport, which posts the request, and BuyFinishReportCallback,
 * which reads the report id back from the response.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Analytics;
using SimpleJSON;

public class Scouting {
    private static AjaxRequestWWWCallback cb_BuyFinishReport;
    private static Action buyFinishReportOnResponse;
    private static Action buyFinishReportNoCredits;

    public Scouting() { }

    public static void Init() {
        Scout.Init();
    }

    /// <summary>
    /// Rebuilds the scout screen from the saved state: clears the scout rows, adds one row per
    /// scout and one report per search, and marks the finished searches as complete.
    /// </summary>
    public static void InitScoutScreen() {
        UI.GetInstance().scoutScreen.RemoveScouts();

        foreach (KeyValuePair<int, Scout> scoutKvp in Game.instance.g_Scouts) {
            int scoutId = scoutKvp.Key;
            UI.GetInstance().scoutScreen.AddScout(scoutId);
        }

        for (int i = 0; i < Game.instance.g_ScoutingSearch.Count; i++) {
            ScoutSearch search = Game.instance.g_ScoutingSearch[i];
            // first time the screen is initialised - the report id is the array position
            UI.GetInstance().scoutScreen.AddScoutReport(i, (ScoutAssignmentTypes)search.type);

            // A running search has dateend MaxValue, so only searches ended on or before the
            // current date pass this check.
            if (DateTime.Compare(search.dateend, Game.instance.CurrentDate) <= 0) {
                UI.GetInstance().scoutScreen.CompleteScoutReport(search.searchid, (ScoutAssignmentTypes)search.type);
            }
        }
    }

    public static void RefreshScouts() {
        int numScoutsNeeded = Scout.GetNumberOfScouts();
        int currScoutsInScreen = Game.instance.g_Scouts.Count;

        // The loop only ever adds scouts up to Scout.GetNumberOfScouts(). Surplus scouts are never
        // removed here, which ResetScouts handles. Only the newly created scouts are added to the
        // screen, next to the rows it already lists.
        for (; currScoutsInScreen < numScoutsNeeded; currScoutsInScreen++) {
            // CreateScout adds the new scout to g_Scouts, so g_Scouts.Count grows along with the
            // loop counter. For example, facility level 1 needs 3 scouts, so a save holding 2 gets
            // one new scout.
            int scoutId = Scout.CreateScout();
			UI.GetInstance().CheckForAndCreateScreenIfNeeded(20);
			UI.GetInstance().scoutScreen.AddScout(scoutId);
        }
    }

    public static void RefreshScoutReports() {
        UI.GetInstance().scoutScreen.RemoveScoutReports();
        UI.GetInstance().scoutScreen.RefreshScoutReportDurations();
    }

    /// <summary>
    /// With changeAllScouts true the target is 0, so every scout is removed. RefreshScouts then
    /// creates a fresh set up to GetNumberOfScouts. With false, the first GetNumberOfScouts keys in
    /// enumeration order are kept and the rest are removed. Every scout with a running assignment
    /// is recalled whether or not it is kept.
    /// </summary>
    public static void ResetScouts(bool changeAllScouts = true) {
        int numScoutsNeeded = changeAllScouts ? 0 : Scout.GetNumberOfScouts();
        int currScoutsInSave = Game.instance.g_Scouts.Count;

        // Keys are copied first because scouts are removed from g_Scouts inside the loop, and
        // removing entries while enumerating the dictionary itself would throw.
        List<int> lstKeys = new List<int>(Game.instance.g_Scouts.Keys);
        UI.GetInstance().CheckForAndCreateScreenIfNeeded(20);
        int currScoutsCount = 0;

        foreach (int scoutId in lstKeys) {
            Scout scout = Game.instance.g_Scouts[scoutId];

            int currAssignmentIdx = scout.GetCurrentAssignmentIndex();
            if (currAssignmentIdx > -1) {
                // The search is captured before the recall, because RecallScout deletes it from
                // g_ScoutingSearch. Its searchid and type are still needed to remove the screen
                // row.
                ScoutSearch currSearch = Game.instance.g_ScoutingSearch[currAssignmentIdx];

                // recall the scout
                scout.RecallScout(false);

                UI.GetInstance().scoutScreen.RemoveScoutReport(currSearch.searchid, (ScoutAssignmentTypes)currSearch.type);
            }

            // The pre-increment counts the current scout first. With 3 needed and 5 saved, the 4th
            // and 5th scouts visited are removed.
            if (++currScoutsCount > numScoutsNeeded) {
                Game.instance.g_Scouts.Remove(scoutId);
            }
        }

        // This clears every scout row. RefreshScouts afterwards adds rows only for the scouts it
        // creates.
        UI.GetInstance().scoutScreen.RemoveScouts();

        RefreshScouts();
    }

    /// <summary>
    /// Returns the first scout in dictionary enumeration order that has no running assignment.
    /// Returns -1 when every scout is busy or there are none.
    /// </summary>
    public static int GetAvailableScoutId() {
        int scoutId = -1;

        foreach (KeyValuePair<int, Scout> scoutKvp in Game.instance.g_Scouts) {
            Scout scout = scoutKvp.Value;
            if (scout.GetCurrentAssignmentIndex() == -1) {
                scoutId = scout.id;
                break;
            }
        }

        return scoutId;
    }

    public static bool CreateScoutCountryReport(int scoutId, List<int> countries, bool[] scoutFor, List<int> positions, List<int> attributes) {
        Scout scout = Game.instance.g_Scouts[scoutId];
        // This returns -1 when the scout is busy or the number of countries or positions exceeds
        // the facility limits. Otherwise it returns the new search's index in g_ScoutingSearch,
        // which the screen uses as the report id.
        int scoutAssignmentId = scout.CreateScoutReport(ScoutAssignmentTypes.Country, countries, scoutFor, positions, attributes);

        if (scoutAssignmentId > -1) {
            UI.GetInstance().CheckForAndCreateScreenIfNeeded(20);
            UI.GetInstance().scoutScreen.SetScoutOnAssignment(scoutId, scoutAssignmentId);
            UI.GetInstance().scoutScreen.AddScoutReport(scoutAssignmentId, ScoutAssignmentTypes.Country);
            ModalController.Instance().CloseAllModals();
			UI.GetInstance().UpdateFacilitiesBlobs();
            // The PlayerPrefs flag limits the RunScout analytics event to the first scout run
            // while the key exists.
            if (!PlayerPrefs.HasKey("prefanalyticsrunscout")) {
                AppsFlyerPluginWrapper.TrackEvent("RunScout", "true");
				Analytics.CustomEvent("RunScout");
                PlayerPrefs.SetInt("prefanalyticsrunscout", 1);
            }
            return true;
        }

        return false;
    }

    /// <summary>
    /// The scout, club and continent checks are made here, before calling
    /// Scout.CreatePlayerScoutReport, so that each failure can set a specific error. Every failure
    /// path assigns err, so the cast at the end always has a value.
    /// </summary>
    public static bool CreateScoutPlayerReport(int playerId) {
        int scoutId = GetAvailableScoutId();
        ScoutAssignmentError? err = null;

        if (scoutId > -1) {
            Scout scout = Game.instance.g_Scouts[scoutId];
            if (Player.GetClubID(playerId) > 0) {
                int playerContinent = CountryData.GetContinent(Club.GetCountryDataID(Player.GetClubID(playerId)));

                if (Array.IndexOf(scout.GetAvailableSearchContinents(), playerContinent) > -1) {
                    int scoutAssignmentId = scout.CreatePlayerScoutReport(playerId);

                    UI.GetInstance().CheckForAndCreateScreenIfNeeded(20);
                    UI.GetInstance().scoutScreen.SetScoutOnAssignment(scout.id, scoutAssignmentId);
                    UI.GetInstance().scoutScreen.AddScoutReport(scoutAssignmentId, ScoutAssignmentTypes.Player);

                    Helpers.ShowToast(Translation.GetText("scout-assignment-started"));
					UI.GetInstance().UpdateFacilitiesBlobs();
                    if (!PlayerPrefs.HasKey("prefanalyticsrunscout")) {
                        AppsFlyerPluginWrapper.TrackEvent("RunScout", "true");
                        Analytics.CustomEvent("RunScout");
                        PlayerPrefs.SetInt("prefanalyticsrunscout", 1);
                    }
                    return true;
                }

                err = ScoutAssignmentError.PlayerCountryLocked;
            } else {
                err = ScoutAssignmentError.InvalidPlayer;
            }
        } else {
            err = ScoutAssignmentError.ScoutUnavailable;
        }

        UI.GetInstance().CheckForAndCreateScreenIfNeeded(20);
		UI.GetInstance().scoutScreen.DisplayError((ScoutAssignmentError)err);

        return false;
    }

    public static void RecallScout(int scoutId) {
        Scout scout = Game.instance.g_Scouts[scoutId];
        int currSearchIdx = scout.GetCurrentAssignmentIndex();

        if (currSearchIdx > -1) {
            ScoutSearch currSearch = Game.instance.g_ScoutingSearch[currSearchIdx];
            // The id and type are read before the recall, which deletes this search from the list.
            string scoutReportId = Game.instance.g_ScoutingSearch[currSearchIdx].searchid;
            ScoutAssignmentTypes scoutReportType = (ScoutAssignmentTypes)Game.instance.g_ScoutingSearch[currSearchIdx].type;

            bool res = scout.RecallScout(true);

            if (res) {
				UI.GetInstance().CheckForAndCreateScreenIfNeeded(20);
				UI.GetInstance().scoutScreen.SetScoutAvailable(scoutId);
                UI.GetInstance().scoutScreen.RemoveScoutReport(scoutReportId, scoutReportType);
				UI.GetInstance().UpdateFacilitiesBlobs();
            }
        }
    }

    /// <summary>
    /// Fixed price, in SM credits, of finishing one report instantly.
    /// </summary>
    public static int GetInstantReportCost() {
        return 100;
    }

    /// <summary>
    /// The local balance check only avoids a pointless request, since the server checks again. The
    /// report id and the showPlayerModal flag are posted so that the callback can read them back
    /// from "posted" without any static state.
    /// </summary>
    public static void BuyFinishReport(string reportId, int showPlayerModal = 0) {
        int cost = GetInstantReportCost();

        // check the user has enough smcredits from the client (and the api checks again)
        if (Game.instance.SMCredits >= cost) {
            UI.GetInstance().ShowGenericLoading();

            AjaxRequest reqSpendCredits = new AjaxRequest();
            Dictionary<string, string> postForm = new Dictionary<string, string>();
            postForm.Add("action", "sync");
            postForm.Add("productname", "scoutreport");
            postForm.Add("credits", cost.ToString());

            postForm.Add("reportid", reportId.ToString());
            postForm.Add("showplayermodal", showPlayerModal.ToString());
            // This uses ManagedClub[0] rather than the current user index.
            postForm.Add("clubdataid", Club.GetClubDataID(Game.instance.ManagedClub[0].ClubID).ToString());

            reqSpendCredits.Post(postForm, BuyFinishReportCallback);
        } else {
            ShowNotEnoughCredits();
        }
    }

    /// <summary>
    /// Any response without success, including a failed purchase, leads to the not-enough-credits
    /// modal.
    /// </summary>
    public static void BuyFinishReportCallback(WWW response) {
        UI.GetInstance().HideGenericLoading();
        JSONNode res = JSON.Parse(response.text);
        bool success = res["success"].AsBool;

        if (success) {
            AppsFlyerPluginWrapper.TrackRichEvent("InGamePurchase", new Dictionary<string, string> {
                { "Type", "scoutreport" },
                { "Amount", GetInstantReportCost().ToString() }
            });
            Analytics.CustomEvent("InGamePurchase", new Dictionary<string, object>() {
                { "Type", "scoutreport" },
                { "Amount", GetInstantReportCost() }
            });

            int newBalance = res["balance"].AsInt;
            string reportId = res["posted"]["reportid"].Value;
            int showplayer = res["posted"]["showplayermodal"].AsInt;

            // Passing the report id forces that one running search to complete regardless of its
            // end date. The new balance is saved only if a search was actually completed.
            if (ProcessUncompleteScoutReports(reportId)) {
                Helpers.ShowToast(Translation.GetText("msg-scout-search-completed"));

                // A positive showplayermodal value is treated as a player id, and that player's
                // profile is opened.
                if (showplayer > 0) {
                    ModalController.Instance().CloseAllModals();
                    ModalController.Instance().ShowPlayerProfileModal(showplayer);
                }

                Game.instance.SaveSMCreditValue(newBalance);
            }
        } else {
            ShowNotEnoughCredits();
        }
    }

    /// <summary>
    /// Shows a confirm modal whose action switches to the credits tab of the shop and closes all
    /// modals.
    /// </summary>
    private static void ShowNotEnoughCredits() {
        if (Game.instance.IsChinaBuild) {
            ModalController.Instance().ShowConfirmModal(Translation.GetText("not-enough-credits"), Translation.GetText("not-enough-credits"), () => {
                UI.GetInstance().ChangeScreen(Constants.SHOP_SCREEN, ShopScreen.ScreenTypes.Credits);
                ModalController.Instance().CloseAllModals();
            }, Translation.GetText("go-to-shop"));
        } else {
            ModalController.Instance().ShowConfirmModal(Translation.GetText("not-enough-credits"), Translation.GetText("not-enough-credits"), () => {
                UI.GetInstance().ChangeScreen(Constants.SHOP_SCREEN, ShopScreen.ScreenTypes.Credits);
                ModalController.Instance().CloseAllModals();
            }, Translation.GetText("go-to-shop"));
        }
    }

    public static ScoutSearchPlayer FindPlayerReportWithinScoutReports(int playerId) {
        ScoutSearchPlayer player = null;

        // search from more recent to older
        for (int i = Game.instance.g_ScoutingSearch.Count - 1; i >= 0; i--) {
            ScoutSearch search = Game.instance.g_ScoutingSearch[i];

            for (int j = 0; j < search.results.Count; j++) {
                if (search.results[j].playerid == playerId) {
                    player = search.results[j];
                    return player;
                }
            }
        }

        return player;
    }

    /// <summary>
    /// Only scouts with a running assignment are checked. Returns the index of the running Player
    /// search for this player, or -1.
    /// </summary>
    public static int IsPlayerBeingScouted(int playerId) {
        foreach (KeyValuePair<int, Scout> scoutKvp in Game.instance.g_Scouts) {
            Scout scout = scoutKvp.Value;
            int currAssignment = scout.GetCurrentAssignmentIndex();

            if (currAssignment > -1) {
                ScoutSearch search = Game.instance.g_ScoutingSearch[currAssignment];

                if (search.type == (int)ScoutAssignmentTypes.Player && search.id[0] == playerId)
                    return currAssignment;
            }
        }

        return -1;
    }

    public static int GetScoutAssignmentDuration(int idx) {
        ScoutSearch scoutSearch = Game.instance.g_ScoutingSearch[idx];

        // The total is the per-item duration times the number of ids, truncated to whole days. For
        // example, a Country search with facility 78 at level 0 over two countries takes 30 × 2 =
        // 60 days.
        return (int)Scout.GetTotalAssignmentDuration(scoutSearch.staffid, scoutSearch.id, (ScoutAssignmentTypes)(scoutSearch.type));
    }

    public static void ShowCompletedScoutReportModal(string id) {
        int reportIdx = Scout.FindScoutReportById(id);

        if (reportIdx > -1) {
            ScoutSearch report = Game.instance.g_ScoutingSearch[reportIdx];
            // Marking the report viewed also refreshes the facility blobs. Player reports open
            // that player's profile, and every other type opens the country report view.
            SetScoutReportViewed(reportIdx);
            switch ((ScoutAssignmentTypes)(report.type)) {
                case ScoutAssignmentTypes.Player:
                    ModalController.Instance().ShowPlayerProfileModal(report.id[0]);
                    break;

                default:
                    ScoutScreen.ViewCountryScoutReport(report.searchid);
                    break;
            }
        }
    }

    public static int GetNumUnviewedScoutReports() {
        return GetNumUnviewedCountryScoutReports() + GetNumUnviewedPlayerScoutReports();
    }

    public static int GetNumUnviewedCountryScoutReports() {
        int count = 0;

        foreach (ScoutSearch search in Game.instance.g_ScoutingSearch) {
            // A dateend of MaxValue means the search is still running, so only finished, unviewed
            // reports count.
            if (!search.viewed && search.dateend != DateTime.MaxValue && search.type == (int)ScoutAssignmentTypes.Country)
                ++count;
        }

        return count;
    }

    public static int GetNumUnviewedPlayerScoutReports() {
        int count = 0;

        foreach (ScoutSearch search in Game.instance.g_ScoutingSearch) {
            if (!search.viewed && search.dateend != DateTime.MaxValue && search.type == (int)ScoutAssignmentTypes.Player)
                ++count;
        }

        return count;
    }

    /// <summary>
    /// Adds one blob when no search exists at all, plus one per unviewed finished report. An empty
    /// list gives 1, and two unviewed finished reports give 2.
    /// </summary>
    public static int GetNumScoutingBlobs() {
        int count = 0;

        if (Game.instance.g_ScoutingSearch.Count == 0) {
            ++count;
        }

        count += GetNumUnviewedScoutReports();
        return count;
    }

    public static void SetAllScoutReportsViewed() {
        for (int i = 0; i < Game.instance.g_ScoutingSearch.Count; i++) {
            ScoutSearch search = Game.instance.g_ScoutingSearch[i];
            if (search.dateend != System.DateTime.MaxValue) {
                if (!search.viewed) {
                    // Blobs are not updated for each report; the sidebar blobs are updated once
                    // after the loop.
                    SetScoutReportViewed(i, false);
                }
            }
        }

        UI.GetInstance().UpdateFacilitiesSideBarBlobs();
    }

    public static void SetScoutReportViewed(int idx, bool updateBlobs = true) {
        // Out-of-range indexes are ignored; a negative index is not guarded against.
        if (idx < Game.instance.g_ScoutingSearch.Count) {
            Game.instance.g_ScoutingSearch[idx].viewed = true;

            if (updateBlobs)
                UI.GetInstance().UpdateFacilitiesBlobs();
        }
    }

    /// <summary>
    /// Packs the rating description into the low byte and the potential description into the next
    /// byte. For example, rating 3 and potential 2 encode to 3 | (2 &lt;&lt; 8) = 515. Each value
    /// is masked to 8 bits, so a -1 description is stored as 255.
    /// </summary>
    public static int EncodeRatingAndPotentialDescriptions(int ratingDesc, int potentialDesc) {
        return (ratingDesc & (0xFF << 0)) | ((potentialDesc & 0xFF) << 8);
    }

    /// <summary>
    /// Reverses the encoding, so 515 decodes to [3, 2]. A -1 that was encoded decodes as 255 and is
    /// never negative.
    /// </summary>
    public static int[] DecodeRatingAndPotentialDescriptions(int encodedRatingPotentialDesc) {
        return new[] {
            encodedRatingPotentialDesc & (0xFF << 0),
            (encodedRatingPotentialDesc >> 8) & 0xFF
        };
    }

    /// <summary>
    /// Due searches are completed before expired ones are deleted. The return value reports whether
    /// any search was completed.
    /// </summary>
    public static bool Process() {
        bool b = ProcessUncompleteScoutReports();
        ProcessExpiredScoutReports();
        return b;
    }

    public static bool ProcessUncompleteScoutReports(string scoutReportId = null) {
        bool b = false;
        for (int i = 0; i < Game.instance.g_ScoutingSearch.Count; i++) {
            ScoutSearch search = Game.instance.g_ScoutingSearch[i];

            if (search.dateend == DateTime.MaxValue) {
                // The end date is derived from datestart plus the total duration, not from
                // dateend, because dateend is MaxValue while the search runs.
                float duration = Scout.GetTotalAssignmentDuration(search.staffid, search.id, (ScoutAssignmentTypes)(search.type));
                DateTime dateEnd = search.datestart.AddDays(duration);

                // only complete certain reports if requested
                if (DateTime.Compare(dateEnd, Game.instance.CurrentDate) <= 0 || (scoutReportId != null && scoutReportId == search.searchid)) {
                    // Searches whose scout is no longer in g_Scouts are skipped and stay pending.
                    // ProcessAssignment finds the scout's running search itself rather than using
                    // index i.
                    if (Game.instance.g_Scouts.ContainsKey(search.staffid)) {
                        Game.instance.g_Scouts[search.staffid].ProcessAssignment();
						UI.GetInstance().CheckForAndCreateScreenIfNeeded(20);
						UI.GetInstance().scoutScreen.SetScoutAvailable(search.staffid);
						UI.GetInstance().scoutScreen.CompleteScoutReport(search.searchid, (ScoutAssignmentTypes)(search.type));
                        b = true;
                    }
                }
            }
        }
        return b;
    }

    public static void ProcessExpiredScoutReports() {
        // delete scout reports older than 180 days from the current date
        for (int i = Game.instance.g_ScoutingSearch.Count - 1; i >= 0; i--) {
            ScoutSearch search = Game.instance.g_ScoutingSearch[i];

            // The check needs more than 180 whole days, so a report expires on its 181st day.
            if ((Game.instance.CurrentDate - search.dateend).Days > 180) {
                UI.GetInstance().CheckForAndCreateScreenIfNeeded(20);
                UI.GetInstance().scoutScreen.RemoveScoutReport(search.searchid, (ScoutAssignmentTypes)(search.type));

                // remove the player scouted
                foreach (ScoutSearchPlayer player in search.results) {
                    int playerId = player.playerid;

                    // only remove the players whose scouted date matches this report
                    if (Game.instance.g_PlayersScouted.ContainsKey(playerId) && Game.instance.g_PlayersScouted[playerId].date == search.dateend)
                        Game.instance.g_PlayersScouted.Remove(playerId);
                }

                Game.instance.g_ScoutingSearch.RemoveAt(i);
            }
        }
    }
}
