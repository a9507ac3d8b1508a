/*
 * Keeps the top bar, the count badges ("blobs") and the mobile navigation in step with the game
 * state held in Game.instance. UpdateTopBar redraws the date and time, manager level progress,
 * cash, credits and club points. The blob methods show or hide badges according to
 * g_currentscreen, and all of them go through UpdateCountBlob. IncreaseManagerPointsNumber is a
 * coroutine that counts the progress text up to the new point total and clears
 * topBarManagerPointsIncreasing when it ends. SetupNavBar wires every side menu, tab and top bar
 * button to ChangeScreen on mobile, and hands over to SetupNavBarDesktop on desktop.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Globalization;
using System.Security.Cryptography;
using UnityEngine.Purchasing;
using WhoIsRunningIt;

public partial class UI : MonoBehaviour
{
    /// <summary>
    /// Translation.TranslateTopBar runs first. The lines after it then overwrite the dynamic text
    /// fields with live values.
    /// </summary>
    public void UpdateTopBar()
    {
        Game game = Game.instance;
        Translation.TranslateTopBar(topBar);

        // The stored language code uses an underscore, for example "de_DE", and is turned into a
        // hyphenated culture name such as "de-DE" for CultureInfo.CreateSpecificCulture.
        string lang = PlayerPrefs.GetString("PrefLang").Replace("_", "-");
        // "en_EN" becomes "en-EN" after the replace, and is remapped here so that "en-GB"
        // formatting is used.
        if (lang == "en-EN")
        {
            lang = "en-GB";
        }
        //game date
        topBar.transform.Find("GameCalendar").transform.Find("Game Date").GetComponentInChildren<Text>().text = game.CurrentDate.ToString("ddd dd MMM yyyy", CultureInfo.CreateSpecificCulture(lang));
        // The HH:mm format gives a 24-hour clock with leading zeros.
        topBar.transform.Find("GameCalendar").transform.Find("Game Time").GetComponentInChildren<Text>().text = game.CurrentDate.ToString("HH:mm", CultureInfo.CreateSpecificCulture(lang));

        // manager levels
        topBar.transform.Find("ClubPoints/star/starlevel").GetComponentInChildren<Text>().text = game.ManagerLevel.ToString();
        // CONST_MANAGER_LEVEL_POINTS is indexed by the current level. A level below its Length has
        // a points target, while a level at or past the end is treated as the maximum.
        if (game.ManagerLevel < Constants.CONST_MANAGER_LEVEL_POINTS.Length)
        {
            topBar.transform.Find("ClubPoints/progbar/pointstext").GetComponentInChildren<Text>().text = Helpers.GetManagerLevelProgressText(
                game.ManagerPoints,
                game.ManagerLevel
            );
            // The bar's maximum is the threshold stored at the current level's index, and the
            // current amount is the raw point total.
            topBar.transform.Find("ClubPoints/progbar").GetComponent<ProgressBar>().maxAmount = Constants.CONST_MANAGER_LEVEL_POINTS[game.ManagerLevel];
            topBar.transform.Find("ClubPoints/progbar").GetComponent<ProgressBar>().currentAmount = game.ManagerPoints;
        }
        else
        {
            topBar.transform.Find("ClubPoints/progbar/pointstext").GetComponentInChildren<Text>().text = Translation.GetText("maximum");
            // A 1/1 ratio draws the bar full and keeps the code from indexing past the end of the
            // threshold array.
            topBar.transform.Find("ClubPoints/progbar").GetComponent<ProgressBar>().maxAmount = 1f;
            topBar.transform.Find("ClubPoints/progbar").GetComponent<ProgressBar>().currentAmount = 1f;
        }

        topBar.transform.Find("ClubPoints/managerName").GetComponent<Text>().text = ManagerData.GetName(0);

        // g_currUser selects which entry of ManagedClub is the current user's club. Its balance is
        // formatted by Helpers.GetValueText.
        topBar.transform.Find("CurrencyBar/ClubCash/TeamMoney").GetComponent<Text>().text = Helpers.GetValueText(Game.instance.ManagedClub[Game.instance.g_currUser].Balance, true);

        // "#,###0" adds group separators and always prints at least one digit, so 1234567 shows as
        // "1,234,567" under an English culture and 0 shows as "0". Because no provider is passed,
        // this uses the thread's current culture and not the language preference used for the
        // date.
        string coins = string.Format("{0:#,###0}", Game.instance.SMCredits);
        topBar.transform.Find("CurrencyBar/SMCredits/CoinAmount").GetComponent<Text>().text = coins;

        // Club points are written with a plain ToString, so unlike the credits they get no group
        // separators.
        topBar.transform.Find("CurrencyBar/Clubpoints/TeamMoney").GetComponent<Text>().text = Game.instance.ClubPoints.ToString();
    }

    /// <summary>
    /// Only the club overview screen carries this badge, on its FacilitiesTab header. On any other
    /// screen the call changes nothing.
    /// </summary>
    public void UpdateClubPointsBlobs()
    {
        int points = Game.instance.ClubPoints;

        if(g_currentscreen == Constants.CLUB_OVERVIEW_SCREEN)
        {
            // Club id blob
            GameObject messageBlob = overviewScreen.transform.Find("Headers/FacilitiesTab/ClubPointsBlob").gameObject;
            // The badge count is the club points total, so it is hidden once points drop to zero
            // or below.
            UpdateCountBlob(messageBlob, Game.instance.ClubPoints);
        }
    }

    /// <summary>
    /// Each facility screen shows its badges in a different place, so the refresh is routed by the
    /// current screen. Screens not listed here are left untouched.
    /// </summary>
    public void UpdateFacilitiesBlobs()
    {
        if (g_currentscreen == Constants.CLUB_OVERVIEW_SCREEN)
        {
            // The overview screen draws its own facility badges and does not use the side bar.
            overviewScreen.UpdateFacilitiesBlobs();
           
        }
        else if(g_currentscreen == Constants.YOUTH_SCREEN)
        {
            UpdateFacilitiesSideBarBlobs();
        }
        else if(g_currentscreen == Constants.SCOUT_SCREEN)
        {
            // The scout screen refreshes the shared side bar tabs and then its own in-screen
            // scouting badges.
            UpdateFacilitiesSideBarBlobs();
            scoutScreen.UpdateScoutBlobs();
        }
        else if (g_currentscreen == Constants.TRAINING_SCREEN)
        {
            UpdateFacilitiesSideBarBlobs();
        }
    }

    public void UpdateFacilitiesSideBarBlobs()
    {
        // The overlay check for the side bar runs before any lookup under "SideBar" below.
        CheckForOverlayElement(Constants.OverlayElement.SIDE_BAR);
        GameObject facilitiesSideBarBarTabs = overlayCanvas.transform.Find("SideBar/FacilitiesTabs").gameObject;

        // The Facilities menu badge is optional: Transform.Find returns null when it is absent,
        // and the update is then skipped. The three tab badges below are not null-checked, so they
        // must exist or .gameObject throws.
        Transform facilityBlobLines = overlayCanvas.transform.Find("SideBar/Menu/Panel/Facilities/FacilitiesBlob");
        if(facilityBlobLines != null)
        {
            int lineCount = Facilities.GetFacilitiesBlobCount();
            GetInstance().UpdateCountBlob(facilityBlobLines.gameObject, lineCount);
        }

        // training
        int trainingCount = Training.GetNumTraingingBlobs();
        // Each tab badge takes its count from its own subsystem: training, scouting, and unviewed
        // youth players.
        GameObject trainingBlob = facilitiesSideBarBarTabs.transform.Find("Training/TrainingBlob").gameObject;
        UpdateCountBlob(trainingBlob, trainingCount);

        // Scouting
        int scoutCount = Scouting.GetNumScoutingBlobs();
        GameObject sBlob = facilitiesSideBarBarTabs.transform.Find("Scouting/ScoutBlob").gameObject;
        UpdateCountBlob(sBlob, scoutCount);

        // Youth
        int count = YouthAcademy.GetNumUnviewedYouthPlayers();
        GameObject blob = facilitiesSideBarBarTabs.transform.Find("Youth/YouthBlob").gameObject;
        UpdateCountBlob(blob, count);
    }

    /// <summary>
    /// Shows a badge with its number when the count is positive, for example count 3 sets the text
    /// to "3". A count of zero or less hides the badge and leaves its old text in place.
    /// </summary>
    public void UpdateCountBlob(GameObject messageBlob, int count)
    {
        if (count > 0)
        {
            messageBlob.transform.Find("Text").GetComponent<Text>().text = count.ToString();
            messageBlob.SetActive(true);
        }
        else
        {
            messageBlob.SetActive(false);
        }
    }

    /// <summary>
    /// Animates the displayed manager points from the value before addedManagerPoints was added up
    /// to the current total, over about one second.
    /// </summary>
    public IEnumerator IncreaseManagerPointsNumber()
    {
        Game game = Game.instance;
        // At the maximum level there is no threshold to animate towards, so the else branch shows
        // a full bar with the "maximum" text, as UpdateTopBar does.
        if (game.ManagerLevel < Constants.CONST_MANAGER_LEVEL_POINTS.Length)
        {
            float time = 0f;
            int startMP = game.ManagerPoints - addedManagerPoints;
            int targetMP = game.ManagerPoints;
            int currentMP = Mathf.RoundToInt(Mathf.Lerp(startMP, targetMP, time));

            topBar.transform.Find("ClubPoints/progbar").GetComponent<ProgressBar>().maxAmount = Constants.CONST_MANAGER_LEVEL_POINTS[game.ManagerLevel];
            // The bar itself jumps straight to the target. Only the text below is animated.
            topBar.transform.Find("ClubPoints/progbar").GetComponent<ProgressBar>().currentAmount = targetMP;

            // Mathf.Lerp clamps its factor to 0..1, so the last frame shows exactly targetMP even
            // when time overshoots 1. For example, with start 40 and target 100, time 0.5 shows
            // 70.
            while (time < 1f)
            {
                // Dividing deltaTime by 1f sets the animation length to one second. A larger
                // divisor would stretch it.
                time += Time.deltaTime / 1f;
                currentMP = Mathf.RoundToInt(Mathf.Lerp(startMP, targetMP, time));

                topBar.transform.Find("ClubPoints/progbar/pointstext").GetComponentInChildren<Text>().text = Helpers.GetManagerLevelProgressText(currentMP, game.ManagerLevel);

                // Yields once per frame, so the text changes at most once per rendered frame.
                yield return new WaitForEndOfFrame();
            }
        }
        else
        {
            topBar.transform.Find("ClubPoints/progbar/pointstext").GetComponentInChildren<Text>().text = Translation.GetText("maximum");
            topBar.transform.Find("ClubPoints/progbar").GetComponent<ProgressBar>().maxAmount = 1f;
            topBar.transform.Find("ClubPoints/progbar").GetComponent<ProgressBar>().currentAmount = 1f;
        }

        // Both branches reach this reset, so the flag is cleared whether or not the animation ran.
        topBarManagerPointsIncreasing = false;
    }

    void ManagerPointsLevelUp()
    {
    }

    /*
     * SIDE MENU
     */
    public void SetupNavBar()
    {
        // Mobile path. Almost every button below is cleared with RemoveAllListeners before
        // AddListener, so running SetupNavBar again replaces its handlers instead of stacking
        // them. RemoveAllListeners only clears listeners added from script, not ones set in the
        // inspector.
        if (!Game.isDesktop)
        {
            GameObject SideBar = overlayCanvas.transform.Find("SideBar").gameObject;

            // Menu elements
            GameObject Menu = SideBar.transform.Find("Menu").gameObject;

            // SideBar Close
            Menu.transform.Find("Close").GetComponent<Button>().onClick.AddListener(delegate {
                // While mainMenuMoving is set, a tap on Close does not start another
                // ShowHideSidebar coroutine.
                if (!mainMenuMoving)
                {
                    StartCoroutine(ShowHideSidebar());
                }
            });

            // SideBar Buttons
            GameObject TopBar = overlayCanvas.transform.Find("TopBar").gameObject;

            // The Home button on the top bar gets two listeners, which UnityEvent invokes in the
            // order added: the screen change first, then HideSelectedSubMenu.
            Button clickable = TopBar.transform.Find("Home").GetComponent<Button>();
            clickable.onClick.RemoveAllListeners();
            clickable.onClick.AddListener(delegate
            {
                ChangeScreen(Constants.CLUB_OVERVIEW_SCREEN, false);
            });
            clickable.onClick.AddListener(delegate {
                HideSelectedSubMenu();
            });

            // Club
            clickable = Menu.transform.Find("Panel/Club").GetComponent<Button>();
            clickable.onClick.RemoveAllListeners();
            clickable.onClick.AddListener(delegate
            {
                ChangeScreen(Constants.SQUAD_SCREEN, false);
            });

            // Facilities
            clickable = Menu.transform.Find("Panel/Facilities").GetComponent<Button>();
            clickable.onClick.RemoveAllListeners();
            clickable.onClick.AddListener(delegate
            {
                ChangeScreen(Constants.FACILITIES_OVERVIEW_SCREEN);
            });


            // Competitions
            clickable = Menu.transform.Find("Panel/Competitions").GetComponent<Button>();
            clickable.onClick.RemoveAllListeners();
            clickable.onClick.AddListener(delegate
            {
                ChangeScreen(Constants.LEAGUE_TABLES_SCREEN);
                // After the league tables open, the competitions menu is moved to the country and
                // league of the user's current club.
                ChangeCompMenuToMatchCountry(Club.GetCountryDataID(Game.GetCurrentUserClubID()), Club.GetLeagueDataId(Game.GetCurrentUserClubID()));
            });

            // TransferList
            clickable = Menu.transform.Find("Panel/Transfers").GetComponent<Button>();
            clickable.onClick.RemoveAllListeners();
            clickable.onClick.AddListener(delegate
            {
                // This ChangeScreen overload takes a screen-type enum that picks the sub-view,
                // here the transfer list.
                ChangeScreen(Constants.TRANSFER_SCREEN, TransferScreen.ScreenTypes.TransferList);
            });

            // Shop
            clickable = Menu.transform.Find("Panel/Shop").GetComponent<Button>();
            clickable.onClick.RemoveAllListeners();
            clickable.onClick.AddListener(delegate
            {
                ChangeScreen(Constants.SHOP_SCREEN, ShopScreen.ScreenTypes.Bundles);
            });

            // Community

            if(!Game.isDesktop)
            {
                // The Community entry is relabelled and wired unless Application.identifier equals
                // the one hard-coded identifier, in which case it is hidden.
                if (Application.identifier != "com.jallevik.sm2018")
                {
                    clickable = Menu.transform.Find("Panel/Community").GetComponent<Button>();
                    clickable.transform.Find("Text").GetComponent<Text>().text = Translation.GetText("community-page-heading");
                    clickable.onClick.RemoveAllListeners();
                    clickable.onClick.AddListener(delegate
                    {
                        ChangeScreen(Constants.COMMUNITY_SCREEN);
                    });
                }
                else
                {
                    Menu.transform.Find("Panel/Community").gameObject.SetActive(false);
                }
            }

            // Menu settings

            clickable = Menu.transform.Find("Settings").GetComponent<Button>();
            clickable.onClick.RemoveAllListeners();

            clickable.onClick.AddListener(delegate {
                ModalController.Instance().ShowSettingsModal();
            });

            // The Blob child of the Settings button is kept in the settingsBlob field so it can be
            // updated later without looking it up again.
            settingsBlob = clickable.transform.Find("Blob").gameObject;
            

            UpdateSupportBlobImages(false);


            // Search

            clickable = Menu.transform.Find("Panel/Search").GetComponent<Button>();
            clickable.onClick.RemoveAllListeners();
            clickable.onClick.AddListener(delegate
            {
                ChangeScreen(Constants.SEARCH_SCREEN);
                // The search is reset after the screen switch, so the search screen's state is
                // cleared once it is the current screen.
                ClubSearchScreen.resetSearch();

            });

            //SIDEBAR 
            // ClubTabs
            clickable = SideBar.transform.Find("ClubTabs/SquadTab").GetComponent<Button>();
            clickable.onClick.RemoveAllListeners();
            clickable.onClick.AddListener(delegate
            {
                ChangeScreen(Constants.SQUAD_SCREEN);
            });
            clickable = SideBar.transform.Find("ClubTabs/TacticsTab").GetComponent<Button>();
            clickable.onClick.RemoveAllListeners();
            clickable.onClick.AddListener(delegate
            {
                ChangeScreen(Constants.TACTICS_SCREEN);
            });
            clickable = SideBar.transform.Find("ClubTabs/ScheduleTab").GetComponent<Button>();
            clickable.onClick.RemoveAllListeners();
            clickable.onClick.AddListener(delegate
            {
                ChangeScreen(Constants.SCHEDULE_SCREEN);
            });
            clickable = SideBar.transform.Find("ClubTabs/FinanceTab").GetComponent<Button>();
            clickable.onClick.RemoveAllListeners();
            clickable.onClick.AddListener(delegate
            {
                ChangeScreen(Constants.FINANACE_SCREEN);
            });
            clickable = SideBar.transform.Find("ClubTabs/ClubTransfersTab").GetComponent<Button>();
        // The indentation differs here, but this still runs inside the mobile branch, like its
        // neighbours.
        clickable.onClick.RemoveAllListeners();

        clickable.onClick.AddListener(delegate {
            ChangeScreen(Constants.CLUB_TRANSFERS_SCREEN);
        });

        clickable = SideBar.transform.Find("ClubTabs/ManagerTab").GetComponent<Button>();
            clickable.onClick.RemoveAllListeners();
            clickable.onClick.AddListener(delegate
            {
                ChangeScreen(Constants.MANAGER_SCREEN, ManagerScreen.ScreenTypes.Profile);
            });

            // Facilities Tabs
            // This is the overview 
            clickable = SideBar.transform.Find("FacilitiesTabs/Overview").GetComponent<Button>();
            clickable.onClick.RemoveAllListeners();
            clickable.onClick.AddListener(delegate
            {
                ChangeScreen(Constants.FACILITIES_OVERVIEW_SCREEN);
            });

            clickable = SideBar.transform.Find("FacilitiesTabs/Training").GetComponent<Button>();
            clickable.onClick.RemoveAllListeners();
            clickable.onClick.AddListener(delegate
            {
                // The facility tabs other than Overview pass FacilityScreenStackOpts with
                // forceScreen set to CONST_FACILITY_TECH_TREE_SCREEN. The Overview tab passes no
                // options.
                ChangeScreen(Constants.TRAINING_SCREEN, new FacilityScreenStackOpts() { forceScreen = Constants.CONST_FACILITY_TECH_TREE_SCREEN });
            });

            clickable = SideBar.transform.Find("FacilitiesTabs/Scouting").GetComponent<Button>();
            clickable.onClick.RemoveAllListeners();
            clickable.onClick.AddListener(delegate
            {
                ChangeScreen(Constants.SCOUT_SCREEN, new FacilityScreenStackOpts() { forceScreen = Constants.CONST_FACILITY_TECH_TREE_SCREEN });
            });

            clickable = SideBar.transform.Find("FacilitiesTabs/Youth").GetComponent<Button>();
            clickable.onClick.RemoveAllListeners();
            clickable.onClick.AddListener(delegate
            {
                ChangeScreen(Constants.YOUTH_SCREEN, new FacilityScreenStackOpts() { forceScreen = Constants.CONST_FACILITY_TECH_TREE_SCREEN });
            });

            clickable = SideBar.transform.Find("FacilitiesTabs/Stadium").GetComponent<Button>();
            clickable.onClick.RemoveAllListeners();
            clickable.onClick.AddListener(delegate
            {
                ChangeScreen(Constants.STADIUM_SCREEN, new FacilityScreenStackOpts() { forceScreen = Constants.CONST_FACILITY_TECH_TREE_SCREEN });
            });

            // Shop
            clickable = SideBar.transform.Find("ShopTabs/Bundles").GetComponent<Button>();
            clickable.onClick.RemoveAllListeners();
            clickable.onClick.AddListener(delegate
            {
                // Each shop tab opens SHOP_SCREEN with a different ShopScreen.ScreenTypes value.
                // The side menu's Shop entry uses Bundles, the same as this first tab.
                ChangeScreen(Constants.SHOP_SCREEN, ShopScreen.ScreenTypes.Bundles);
            });

            clickable = SideBar.transform.Find("ShopTabs/Cash").GetComponent<Button>();
            clickable.onClick.RemoveAllListeners();
            clickable.onClick.AddListener(delegate
            {
                ChangeScreen(Constants.SHOP_SCREEN, ShopScreen.ScreenTypes.Cash);
            });

            clickable = SideBar.transform.Find("ShopTabs/Points").GetComponent<Button>();
            clickable.onClick.RemoveAllListeners();
            clickable.onClick.AddListener(delegate
            {
                ChangeScreen(Constants.SHOP_SCREEN, ShopScreen.ScreenTypes.Points);
            });

            clickable = SideBar.transform.Find("ShopTabs/Credits").GetComponent<Button>();
            clickable.onClick.RemoveAllListeners();
            clickable.onClick.AddListener(delegate
            {
                ChangeScreen(Constants.SHOP_SCREEN, ShopScreen.ScreenTypes.Credits);
            });

            clickable = SideBar.transform.Find("ShopTabs/Spotlight").GetComponent<Button>();
            clickable.onClick.RemoveAllListeners();
            clickable.onClick.AddListener(delegate
            {
                ChangeScreen(Constants.SHOP_SCREEN, ShopScreen.ScreenTypes.Spotlight);
            });

            // China tabs
            if(Application.identifier == "com.jallevik.sm2018")
            {
                // For the same hard-coded identifier, the Cash and Points tab icons are replaced
                // with sprites from Resources. Resources.Load returns null if a sprite is missing
                // at that path.
                SideBar.transform.Find("ShopTabs/Cash/Image").GetComponent<Image>().sprite = Resources.Load<Sprite>("ChinaShop/cash1");
                SideBar.transform.Find("ShopTabs/Points/Image").GetComponent<Image>().sprite = Resources.Load<Sprite>("ChinaShop/clubpoint");
            } 

            // Competitions Tabs
            DrawCompTabs(Club.GetAssociationID(Game.GetCurrentUserClubID()), Club.GetLeagueDataId(Game.GetCurrentUserClubID()));

            // Search Tabs
            clickable = SideBar.transform.Find("SearchTabs/SearchPlayer").GetComponent<Button>();
            clickable.onClick.RemoveAllListeners();
            clickable.onClick.AddListener(delegate
           {
               ChangeScreen(Constants.SEARCH_SCREEN);
               ClubSearchScreen.resetSearch();
           });
            // When IsChinaBuild is true, the world search tab is hidden and never wired.
            if (Game.instance.IsChinaBuild)
            {
                SideBar.transform.Find("SearchTabs/SearchWorld").gameObject.SetActive(false);
            } else
            {
                clickable = SideBar.transform.Find("SearchTabs/SearchWorld").GetComponent<Button>();
                clickable.onClick.RemoveAllListeners();
                clickable.onClick.AddListener(delegate
                {
                    ChangeScreen(Constants.WORLD_SCREEN);
                });
            }
            clickable = SideBar.transform.Find("SearchTabs/SearchClub").GetComponent<Button>();
            // The club search label is two translated words joined by a space.
            SideBar.transform.Find("SearchTabs/SearchClub/Text").GetComponent<Text>().text = Translation.GetText("club")+ " " + Translation.GetText("search");

            
            clickable.onClick.RemoveAllListeners();
            clickable.onClick.AddListener(delegate
            {
                ChangeScreen(Constants.CLUB_SEARCH_SCREEN);
                SearchClubScreen.resetSearch();
            });
            clickable = SideBar.transform.Find("TransfersTabs/AllTransfers").GetComponent<Button>();
            clickable.onClick.RemoveAllListeners();
            clickable.onClick.AddListener(delegate
            {
                ChangeScreen(Constants.TRANSFER_SCREEN, TransferScreen.ScreenTypes.AllTransfers);
            });
            clickable = SideBar.transform.Find("TransfersTabs/TransferList").GetComponent<Button>();
            clickable.onClick.RemoveAllListeners();
            clickable.onClick.AddListener(delegate
            {
                ChangeScreen(Constants.TRANSFER_SCREEN, TransferScreen.ScreenTypes.TransferList);
            });
            clickable = SideBar.transform.Find("TransfersTabs/LoanList").GetComponent<Button>();
            clickable.onClick.RemoveAllListeners();
            clickable.onClick.AddListener(delegate
            {
                ChangeScreen(Constants.TRANSFER_SCREEN, TransferScreen.ScreenTypes.LoanList);
            });
            clickable = SideBar.transform.Find("TransfersTabs/ShortList").GetComponent<Button>();
            clickable.onClick.RemoveAllListeners();
            clickable.onClick.AddListener(delegate
            {
                ChangeScreen(Constants.TRANSFER_SCREEN, TransferScreen.ScreenTypes.ShortList);
            });
            clickable = SideBar.transform.Find("TransfersTabs/FreeTransfer").GetComponent<Button>();
            clickable.onClick.RemoveAllListeners();
            clickable.onClick.AddListener(delegate
            {
                ChangeScreen(Constants.TRANSFER_SCREEN, TransferScreen.ScreenTypes.FreeTransferList);
            });
            // The free-agent tab gets a translated label. It is then hidden when IsChinaBuild is
            // true, although its listener has already been added.
            clickable.transform.Find("Text").GetComponent<Text>().text = Translation.GetText("free-agent");

            if (Game.instance.IsChinaBuild)
            {
                clickable.gameObject.SetActive(false);
            }
        }
        else
        {
            // On desktop the whole mobile wiring above is skipped and SetupNavBarDesktop is used
            // instead.
            SetupNavBarDesktop();
        }
    }
}
