/*
 * Drives the start screen and the loading flow of the UI partial class. It wires the start
 * screen's buttons (new game, load, continue the most recent save, settings, share, Facebook login
 * reward and the data pack link) for mobile or desktop layouts. Game advancing and save loading
 * run through StartCoroutineAsync, and the caller yields on the returned Task. The overlay
 * LoadSpinner and the LoadingPanel under ClubPickerScreen are toggled around that work. Shared
 * state is Game.instance, the int-keyed screens dictionary, and Save's static slot and failure
 * flags; a loaded save reaches the in-game UI only when LoadGameFailure is false.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;
using System.Collections.Generic;
using CielaSpike;
using UnityEngine.SceneManagement;
using Facebook.Unity;
using System.Globalization;

public partial class UI : MonoBehaviour {

    /// <summary>
    /// Coroutine for the continue button. It shows the spinner and locks the button for some flow
    /// positions, runs Game.instance.Continue through StartCoroutineAsync and waits for its Task,
    /// then re-enables the button and hides the spinner. The button is re-enabled at the end even
    /// when it was never disabled. The spinner is hidden only if it is active, and hiding it also
    /// turns off the GameCalendar panel that UpdateLoadingSpinnerText may have shown.
    /// </summary>
    public IEnumerator ContinueButtonClick(Button continueButton)
    {
        //this shows the load spinner
        if (Game.instance.g_matchday_flowpos == 0 || Game.instance.g_matchday_flowpos >= 4)
        {
            // Flow positions 0 and 4 or above lock the button, and 6 is the one in that range that
            // skips the spinner. For example, flowpos 5 shows the spinner and locks, flowpos 6
            // only locks, and flowpos 2 does neither.
            if (Game.instance.g_matchday_flowpos != 6)
            {
                overlayCanvas.transform.Find("LoadSpinner").gameObject.SetActive(true);
                // The overlay canvas is found again here with GameObject.Find, which only returns
                // active objects, to set the translated loading text.
                GameObject.Find("OverlayCanvas").transform.Find("LoadSpinner/LoadingPanel/Text").GetComponent<Text>().text = Translation.GetText("loading");

                // When the application identifier matches, the ChinaLogo Text is set to
                // Game.GameName and shown; any other build shows the Logo object.
                // ShowGenericLoading, HideGenericLoading and UpdateLoadingSpinnerText choose the
                // same child with the same test.
                if (Application.identifier == "com.jallevik.sm2018")
                {
                    overlayCanvas.transform.Find("LoadSpinner/LoadingPanel/ChinaLogo").GetComponent<Text>().text = Game.GameName;
                    overlayCanvas.transform.Find("LoadSpinner/LoadingPanel/ChinaLogo").gameObject.SetActive(true);
                }
                else
                {
                    overlayCanvas.transform.Find("LoadSpinner/LoadingPanel/Logo").gameObject.SetActive(true);
                }
            }

            //this disables the continue button so the user can't spam it
            continueButton.interactable = false;

        }


        // Flow position 6 on screen 34 loads the in-house interstitial before the advance. Showing
        // it further down depends only on matchReportVisible, not on this load.
        if (Game.instance.g_matchday_flowpos == 6 && g_currentscreen == 34)
        {
            if (Game.enableInHouseInterstitial)
            {
                // Only loads the ad here; nothing is displayed until ShowInterstitial is called.
                AdsController.Instance.LoadInterstitial();
            }
        }

        //if its a training week, 
        if (g_currentscreen == 13 && Training.CanTrainingBeRun())
        {
            // This runs after the spinner may have been turned on above. On screen 13, when
            // training can be run, the spinner is hidden again before advancing, while the button
            // stays locked.
            overlayCanvas.transform.Find("LoadSpinner").gameObject.SetActive(false); //turn off spinner
        }

        // Captured before matchReportVisible is cleared just below, so the interstitial can be
        // shown after Continue has finished.
        bool showInterstitial = false;

        if (Game.instance.matchReportVisible)
        {
            // Leaving the match report reactivates the top bar and clears the flag, so a later
            // click does not repeat this step.
            instance.topBar.gameObject.SetActive(true);
            Game.instance.matchReportVisible = false;
            showInterstitial = true;
        }

        // t is filled by StartCoroutineAsync. Yielding on t.Wait() suspends this coroutine until
        // Continue has completed, so nothing below runs while the game is still advancing.
        Task t;
        //this is the logic function that does the actual advancing
        this.StartCoroutineAsync(Game.instance.Continue(), out t);
        yield return t.Wait();

        if (showInterstitial)
        {
            if (Game.enableInHouseInterstitial)
            {
                // Shown only once Continue's task has finished, and only when the in-house
                // interstitial is enabled.
                AdsController.Instance.ShowInterstitial();
            }
        }

        // Restores the button and the spinner whichever branch above ran.
        continueButton.interactable = true;
        GameObject spinner = overlayCanvas.transform.Find("LoadSpinner").gameObject;
        if (spinner.activeSelf)
        {
            spinner.transform.Find("LoadingPanel/GameCalendar").gameObject.SetActive(false);
            spinner.SetActive(false);
        }
    }

    /// <summary>
    /// Ends a continue the same way as the tail of ContinueButtonClick, but looks the button up
    /// itself under TopBar/ContinueBtn on the overlay canvas.
    /// </summary>
    private void DoneContinuing(object result)
    {
        Button continueButton = overlayCanvas.transform.Find("TopBar/ContinueBtn").GetComponent<Button>();

        continueButton.interactable = true;
        GameObject spinner = overlayCanvas.transform.Find("LoadSpinner").gameObject;
        if (spinner.activeSelf)
        {
            spinner.transform.Find("LoadingPanel/GameCalendar").gameObject.SetActive(false);
            spinner.SetActive(false);
        }
    }

    /// <summary>
    /// Replaces the logo on the loading panel with the current in-game date and time, formatted in
    /// the culture stored in the PrefLang preference. Underscores become hyphens, so a stored en_US
    /// becomes en-US, and en-EN is mapped to en-GB before the culture is created.
    /// </summary>
    public void UpdateLoadingSpinnerText()
    {
        string cultureInfo = PlayerPrefs.GetString("PrefLang").Replace("_", "-");
        if (cultureInfo == "en-EN")
        {
            cultureInfo = "en-GB";
        }
        // The date pattern gives a short weekday name, a two-digit day, a short month name and a
        // four-digit year. hh is a 12-hour clock, so 14:05 becomes 02:05 followed by the culture's
        // PM designator.
        string gameDate = Game.instance.CurrentDate.ToString("ddd dd MMM yyyy", CultureInfo.CreateSpecificCulture(cultureInfo));
        string gameTime = Game.instance.CurrentDate.ToString("hh:mm tt", CultureInfo.CreateSpecificCulture(cultureInfo));

        // in order to have a SM-CN logo image to the loading panel I needed to add in a reference to the SM-2018 version
        // and making changes to this function to getting the gameobject based on a ternary operator depending if China build or not
        string gameObject = Application.identifier == "com.jallevik.sm2018" ? "ChinaLogo" : "Logo";

        // hide SM2018/SM2019 text
        overlayCanvas.transform.Find("LoadSpinner/LoadingPanel/" + gameObject).gameObject.SetActive(false);

        // show the game calendar information
        overlayCanvas.transform.Find("LoadSpinner/LoadingPanel/GameCalendar").gameObject.SetActive(true);
        // GetComponentInChildren also finds a Text placed on the named object itself, so either
        // layout works.
        overlayCanvas.transform.Find("LoadSpinner/LoadingPanel/GameCalendar/Game Date").GetComponentInChildren<Text>().text = gameDate;
        overlayCanvas.transform.Find("LoadSpinner/LoadingPanel/GameCalendar/Game Time").GetComponentInChildren<Text>().text = gameTime;
    }

    /// <summary>
    /// Loads a scene asynchronously with activation held back. Unity stops reporting progress at
    /// 0.9 while allowSceneActivation is false, so the loop waits for that point and then lets the
    /// scene activate.
    /// </summary>
    IEnumerator ChangeScene(string sceneName)
    {
        AsyncOperation async = SceneManager.LoadSceneAsync(sceneName);
        async.allowSceneActivation = false;
        while (async.progress < 0.9f)
        {
            yield return null;
        }
        async.allowSceneActivation = true;
    }

    /// <summary>
    /// Goes back one entry on Game.instance.screenStack, whose indices line up with
    /// screenStackOpts. With a stack of count 3, stackLocation is 1: screen index 1 is redrawn with
    /// its options, becomes g_currentscreen, and RemoveFromStack(2) drops the old top entry. With
    /// one entry or none, nothing happens. backBtnPressed is set before ChangeScreen is called.
    /// </summary>
    public void BackButton()
    {
        if (Game.instance.screenStack.Count > 1)
        {
            backBtnPressed = true;
            int stackLocation = Game.instance.screenStack.Count - 2;
            ChangeScreen(Game.instance.screenStack[stackLocation], Game.instance.screenStackOpts[stackLocation]);
            // stackLocation was computed before ChangeScreen ran, so stackLocation + 1 refers to
            // the entry that was on top when the button was pressed.
            if (Game.instance.screenStack.Count > 0)
            {
                g_currentscreen = Game.instance.screenStack[stackLocation];
                RemoveFromStack(stackLocation + 1);
            }
        }
    }

    /// <summary>
    /// Sets up the start screen held in screens[0] for non-desktop builds and hands desktop builds
    /// to DrawDesktopStartScreen. Every button gets RemoveAllListeners before AddListener, so
    /// drawing the screen again replaces the handlers instead of stacking them, and one click fires
    /// each action once.
    /// </summary>
    public void DrawStartScreen()
    {
        if (!Game.isDesktop)
        {
            //setup buttons
            Button buttonNewGame = screens[0].transform.Find("BackPanel/NewGameButton").GetComponent<Button>();
            Button buttonLoadGame = screens[0].transform.Find("BackPanel/LoadGameButton").GetComponent<Button>();
            Button buttonContinueGame = screens[0].transform.Find("BackPanel/ContinuePanel/ContinueGameButton").GetComponent<Button>();
            Button buttonSettings = screens[0].transform.Find("SettingsBtn").GetComponent<Button>();
            Button buttonShare = screens[0].transform.Find("ShareBtn").GetComponent<Button>();
            Button buttonFacebook = screens[0].transform.Find("FacebookConnect/FBButton").GetComponent<Button>();
            // For the matching identifier, the Logo Text shows Game.GameName. The same identifier
            // also hides the share button and the Facebook panel below.
            if (Application.identifier == "com.jallevik.sm2018")
            {
                screens[0].transform.Find("Logo").GetComponent<Text>().text = Game.GameName;
            }

            //setup button events
            buttonNewGame.onClick.RemoveAllListeners();
            // New game runs as a coroutine on this component, so NewGameCoroutine can wait a frame
            // before syncing the name pack.
            buttonNewGame.onClick.AddListener(() => this.StartCoroutine(NewGameCoroutine()));

            buttonLoadGame.onClick.RemoveAllListeners();
            // Same load modal call as the desktop layout; the two boolean arguments are passed as
            // they stand.
            buttonLoadGame.onClick.AddListener(() => ModalController.Instance().ShowSaveLoadModal(true, false));

            buttonSettings.onClick.RemoveAllListeners();
            buttonSettings.onClick.AddListener(() => ModalController.Instance().ShowSettingsModal());

            if(Application.identifier == "com.jallevik.sm2018")
            {
                buttonShare.gameObject.SetActive(false);
            }
            else
            {
                buttonShare.onClick.RemoveAllListeners();
                // The share link is chosen from the enum name of the device language, such as
                // English.
                buttonShare.onClick.AddListener(() => ShareController.ShareLink(Application.systemLanguage.ToString()));
            }
           

            //setup facebook
            if ((PlayerPrefs.HasKey("preffacebookid") && PlayerPrefs.GetString("preffacebookid").ToLower() != "0") || Application.identifier == "com.jallevik.sm2018")
            {
                // Hidden when a stored Facebook id other than 0 exists, or for the matching
                // identifier. Otherwise the button starts a login, and on success it requests the
                // email and awards the login reward.
                screens[0].transform.Find("FacebookConnect").gameObject.SetActive(false);
            }
            else
            {
                buttonFacebook.onClick.RemoveAllListeners();
                buttonFacebook.onClick.AddListener(() =>
                {
                    // The email request starts only inside the login callback after loginSuccess,
                    // so a failed login awards nothing.
                    FacebookManager.FacebookLogin(
                        new FacebookCallback((bool loginSuccess, object loginResult) =>
                        {
                            if (loginSuccess)
                            {
                                FacebookManager.GetEmailAddress(
                                    new FacebookCallback((bool emailSuccess, object emailResult) =>
                                    {
                                        // The reward call is made whether or not the graph result
                                        // holds an email. With an email key, the address is sent
                                        // with shareEmail 1; without one, an empty string is sent
                                        // with shareEmail 0.
                                        IGraphResult finalResult = (IGraphResult)emailResult;

                                        IDictionary<string, object> emailResultDictionary = finalResult.ResultDictionary;
                                        string email = String.Empty;
                                        int shareEmail = 0;

                                        if (emailResultDictionary.ContainsKey("email"))
                                        {
                                            // If the stored value is not a string, the as cast
                                            // yields null while shareEmail is still 1.
                                            email = emailResultDictionary["email"] as string;
                                            shareEmail = 1;
                                        }
                                        else
                                        {
                                            email = String.Empty;
                                            shareEmail = 0;
                                        }
                                        FacebookManager.AwardFacebookLoginReward(email, shareEmail);
                                    })
                                );
                            }
                        })
                    );
                });
            }

            // Metadata for each filled save slot, keyed by slot id. An empty dictionary hides both
            // the continue panel and the load button.
            Dictionary<int, SaveMetadata> saveGameMetaData = Save.GetSaveGameSlotMetadata();

            //if there is no save games, dont show the load buttons etc
            if (saveGameMetaData.Count == 0)
            {
                screens[0].transform.Find("BackPanel/ContinuePanel").gameObject.SetActive(false);
                screens[0].transform.Find("BackPanel/LoadGameButton").gameObject.SetActive(false);
            }
            else
            {
                // The continue panel describes the slot that GetMostRecentSaveID picks. The
                // listener captures saveId, so the button keeps loading that slot until the screen
                // is drawn again.
                int saveId = Save.GetMostRecentSaveID(saveGameMetaData);

                GameObject continuePanel = screens[0].transform.Find("BackPanel/ContinuePanel").gameObject;
                GameObject teamNameBar = continuePanel.transform.Find("TeamNameBar").gameObject;
                continuePanel.transform.Find("Teamname").GetComponent<Text>().text = saveGameMetaData[saveId].Name;
                // Game and save dates use the fixed dd/MM/yyyy pattern whatever the language,
                // unlike the culture-aware spinner text.
                continuePanel.transform.Find("GameDate").GetComponent<Text>().text = Translation.GetText("Game-Date") + ": " + saveGameMetaData[saveId].GameDate.ToString("dd/MM/yyyy");
                continuePanel.transform.Find("TeamInfo/Position").GetComponent<Text>().text = Translation.GetText("position") + ": " + saveGameMetaData[saveId].LeaguePosition.ToString();
                continuePanel.transform.Find("SaveDate").GetComponent<Text>().text = Translation.GetText("saved-on") + ": " + saveGameMetaData[saveId].SaveDate.ToString("dd/MM/yyyy");
                continuePanel.transform.Find("TeamInfo/Cash").GetComponent<Text>().text = Translation.GetText("cash") + ": " + Helpers.GetValueText(saveGameMetaData[saveId].Balance, true);


                // A stored badge name is fetched through Game.instance.LoadImage using the cached
                // club images dictionary, a cache key name and a base URL. An empty badge falls
                // back to the noimagefoundclub sprite from Resources.
                if (saveGameMetaData[saveId].ClubBadge != string.Empty)
                {
                    string resourceName = saveGameMetaData[saveId].ClubBadge;
                    StartCoroutine(Game.instance.LoadImage(Helpers.GetClubImageUrl(resourceName), resourceName, continuePanel.transform.Find("Image").GetComponent<Image>(),
                        Game.instance.cachedClubImages, "SM2018_club_image_cache", "https://images.example/images/logos/clubs/"));
                }
                else
                {
                    continuePanel.transform.Find("Image").GetComponent<Image>().sprite = Resources.Load<Sprite>("noimagefoundclub");
                }

                // Activated explicitly because an earlier draw with no saves may have hidden it.
                screens[0].transform.Find("BackPanel/ContinuePanel").gameObject.SetActive(true);
                buttonContinueGame.onClick.RemoveAllListeners();
                buttonContinueGame.onClick.AddListener(() => this.StartCoroutine(LoadSaveGameButtonClickHandler(saveId)));

                screens[0].transform.Find("BackPanel/LoadGameButton").gameObject.SetActive(true);
            }


            // The translated datapack word replaces the Data Pack placeholder in the disclaimer,
            // then a more-info link is appended. The same object also carries a Button that opens
            // the data pack page.
            screens[0].transform.Find("BackPanel/DataPackDisclaimer").GetComponent<Text>().text =
                    Translation.TemplateReplace(Translation.GetText("data-pack-disclaimer"), new Dictionary<string, string>() { { "Data Pack", Translation.GetText("datapack") } }) +
                    " " + Helpers.GetLinkText(Translation.GetText("more-info"), Helpers.LinkTextType.Web, "https://www.publisher.example/data-packs/");
            screens[0].transform.Find("BackPanel/DataPackDisclaimer").GetComponent<Button>().onClick.RemoveAllListeners();
            screens[0].transform.Find("BackPanel/DataPackDisclaimer").GetComponent<Button>().onClick.AddListener(() =>
            {
                Application.OpenURL("https://www.publisher.example/data-packs/");
            });

            // iPhone builds show a fixed version string instead of Application.version.
            if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                screens[0].transform.Find("GameVersionText").GetComponent<Text>().text = "1.04.03";
            }
            else
            {
                screens[0].transform.Find("GameVersionText").GetComponent<Text>().text = Application.version;
            }
        }
        else
        {
            DrawDesktopStartScreen();
        }
    }

    /// <summary>
    /// Desktop layout of the start screen. The settings and share buttons sit under BackPanel, the
    /// exit button is hidden, new game runs NewGameCoroutineDesktop, and the Facebook panel does
    /// not test the application identifier. Save metadata, disclaimer and version text are handled
    /// as in DrawStartScreen.
    /// </summary>
    public void DrawDesktopStartScreen()
    {
        //setup buttons
        Button buttonNewGame = screens[0].transform.Find("BackPanel/NewGameButton").GetComponent<Button>();
        Button buttonLoadGame = screens[0].transform.Find("BackPanel/LoadGameButton").GetComponent<Button>();
        Button buttonContinueGame = screens[0].transform.Find("BackPanel/ContinuePanel/ContinueGameButton").GetComponent<Button>();
        Button buttonSettings = screens[0].transform.Find("BackPanel/SettingsBtn").GetComponent<Button>();
        Button buttonShare = screens[0].transform.Find("BackPanel/ShareBtn").GetComponent<Button>();
        Button buttonExit = screens[0].transform.Find("BackPanel/ExitBtn").GetComponent<Button>();
        Button buttonFacebook = screens[0].transform.Find("FacebookConnect/FBButton").GetComponent<Button>();

        //setup button events
        buttonNewGame.onClick.RemoveAllListeners();
        buttonNewGame.onClick.AddListener(() => this.StartCoroutine(NewGameCoroutineDesktop()));

        buttonLoadGame.onClick.RemoveAllListeners();
        buttonLoadGame.onClick.AddListener(() => ModalController.Instance().ShowSaveLoadModal(true, false));

        buttonSettings.onClick.RemoveAllListeners();
        buttonSettings.onClick.AddListener(() => ModalController.Instance().ShowSettingsModal());

        // The exit button is deactivated on each draw, so no listener is attached to it.
        buttonExit.gameObject.SetActive(false);

        buttonShare.onClick.RemoveAllListeners();
        buttonShare.onClick.AddListener(() => ShareController.ShareLink(Application.systemLanguage.ToString()));

        //setup facebook
        if (PlayerPrefs.HasKey("preffacebookid") && PlayerPrefs.GetString("preffacebookid").ToLower() != "0")
        {
            screens[0].transform.Find("FacebookConnect").gameObject.SetActive(false);
        }
        else
        {
            buttonFacebook.onClick.RemoveAllListeners();
            buttonFacebook.onClick.AddListener(() =>
            {
                FacebookManager.FacebookLogin(
                    new FacebookCallback((bool loginSuccess, object loginResult) =>
                    {
                        if (loginSuccess)
                        {
                            FacebookManager.GetEmailAddress(
                                new FacebookCallback((bool emailSuccess, object emailResult) =>
                                {
                                    IGraphResult finalResult = (IGraphResult)emailResult;

                                    IDictionary<string, object> emailResultDictionary = finalResult.ResultDictionary;
                                    string email = String.Empty;
                                    int shareEmail = 0;

                                    if (emailResultDictionary.ContainsKey("email"))
                                    {
                                        email = emailResultDictionary["email"] as string;
                                        shareEmail = 1;
                                    }
                                    else
                                    {
                                        email = String.Empty;
                                        shareEmail = 0;
                                    }
                                    FacebookManager.AwardFacebookLoginReward(email, shareEmail);
                                })
                            );
                        }
                    })
                );
            });
        }

        Dictionary<int, SaveMetadata> saveGameMetaData = Save.GetSaveGameSlotMetadata();

        //if there is no save games, dont show the load buttons etc
        if (saveGameMetaData.Count == 0)
        {
            screens[0].transform.Find("BackPanel/ContinuePanel").gameObject.SetActive(false);
            screens[0].transform.Find("BackPanel/LoadGameButton").gameObject.SetActive(false);
        }
        else
        {
            int saveId = Save.GetMostRecentSaveID(saveGameMetaData);
            
            GameObject continuePanel = screens[0].transform.Find("BackPanel/ContinuePanel").gameObject;
            GameObject teamNameBar = continuePanel.transform.Find("TeamNameBar").gameObject;
            continuePanel.transform.Find("Teamname").GetComponent<Text>().text = saveGameMetaData[saveId].Name;
            continuePanel.transform.Find("GameDate").GetComponent<Text>().text = Translation.GetText("Game-Date") + ": " +saveGameMetaData[saveId].GameDate.ToString("dd/MM/yyyy");
            continuePanel.transform.Find("TeamInfo/Position").GetComponent<Text>().text = Translation.GetText("position") + ": " +saveGameMetaData[saveId].LeaguePosition.ToString();
            continuePanel.transform.Find("SaveDate").GetComponent<Text>().text = Translation.GetText("saved-on") + ": " +saveGameMetaData[saveId].SaveDate.ToString("dd/MM/yyyy");
            continuePanel.transform.Find("TeamInfo/Cash").GetComponent<Text>().text = Translation.GetText("cash") + ": " +Helpers.GetValueText(saveGameMetaData[saveId].Balance, true);

            if (saveGameMetaData[saveId].ClubBadge != string.Empty)
            {
                string resourceName = saveGameMetaData[saveId].ClubBadge;
                StartCoroutine(Game.instance.LoadImage(Helpers.GetClubImageUrl(resourceName), resourceName, continuePanel.transform.Find("Image").GetComponent<Image>(),
                    Game.instance.cachedClubImages, "SM2018_club_image_cache", "https://images.example/images/logos/clubs/"));
            }
            else if(Game.instance.g_ClubData.ContainsKey(saveGameMetaData[saveId].clubId))
            {
                // When the save has no badge but its clubId is in g_ClubData, the club's
                // LogoFilename is loaded instead. A save with an empty ClubBadge and a known
                // clubId therefore still shows a logo, while an unknown clubId gets the
                // placeholder sprite.
                string resourceName = Game.instance.g_ClubData[saveGameMetaData[saveId].clubId].LogoFilename;
                StartCoroutine(Game.instance.LoadImage(Helpers.GetClubImageUrl(resourceName), resourceName, continuePanel.transform.Find("Image").GetComponent<Image>(),
                    Game.instance.cachedClubImages, "SM2018_club_image_cache", "https://images.example/images/logos/clubs/"));
            }
            else
            {
                continuePanel.transform.Find("Image").GetComponent<Image>().sprite = Resources.Load<Sprite>("noimagefoundclub");
            }

            screens[0].transform.Find("BackPanel/ContinuePanel").gameObject.SetActive(true);
            buttonContinueGame.onClick.RemoveAllListeners();
            // The load coroutine is started on Game.instance rather than this component, which
            // ties its lifetime to that object.
            buttonContinueGame.onClick.AddListener(() => Game.instance.StartCoroutine(LoadSaveGameButtonClickHandler(saveId)));

            screens[0].transform.Find("BackPanel/LoadGameButton").gameObject.SetActive(true);
        }


        screens[0].transform.Find("BackPanel/DataPackDisclaimer").GetComponent<Text>().text =
            Translation.TemplateReplace(Translation.GetText("data-pack-disclaimer"), new Dictionary<string, string>() { { "Data Pack", Translation.GetText("datapack") } }) +
            " " + Helpers.GetLinkText(Translation.GetText("more-info"), Helpers.LinkTextType.Web, "https://www.publisher.example/data-packs/");
        screens[0].transform.Find("BackPanel/DataPackDisclaimer").GetComponent<Button>().onClick.RemoveAllListeners();
        screens[0].transform.Find("BackPanel/DataPackDisclaimer").GetComponent<Button>().onClick.AddListener(() =>
        {
            Application.OpenURL("https://www.publisher.example/data-packs/");
        });

        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            screens[0].transform.Find("GameVersionText").GetComponent<Text>().text = "1.04.03";
        }
        else
        {
            screens[0].transform.Find("GameVersionText").GetComponent<Text>().text = Application.version;
        }
    }

    /// <summary>
    /// Opens the club picker for a new game. Screens 22 and 2 are recreated if missing, and
    /// DrawClubPickerChina (matching identifier) or DrawCountryList draws the picker. The start
    /// screen is then hidden and screen 2 shown without its back button. Other builds wait a frame,
    /// bring the loaded name pack in line with the database, and then deactivate screen 2 again.
    /// </summary>
    IEnumerator NewGameCoroutine()
    {
        //screens can be deleted on change to settings etc, so check its there and recreate it if not
        if (!screens.ContainsKey(22))
        {
            CreateScreen(22);
        }

        //screens can be deleted on change to settings etc, so check its there and recreate it if not
        if (!screens.ContainsKey(2))
        {
            CreateScreen(2);
        }

        if (Application.identifier == "com.jallevik.sm2018")
        {
            clubPickerScreen.DrawClubPickerChina();
        }
        else
        {
            clubPickerScreen.DrawCountryList();
        }
        screens[0].SetActive(false);
        screens[2].SetActive(true);
        screens[2].transform.Find("BackBtn").gameObject.SetActive(false);

        // The com.jallevik.sm2018 build leaves screen 2 active and skips the name pack sync below.
        if (Application.identifier == "com.jallevik.sm2018")
        {
            // no reason to go any further just leave the method
            yield break;
        }

        // Lets the frame with screen 2 active finish before the name pack work starts.
        yield return new WaitForEndOfFrame();
        // A database pack id that differs from the current one and is not -1 gets loaded. For -1,
        // the selectednamepackid preference decides: 16 loads that pack by name, and any other
        // value, including the 0 read from a missing key, unloads the data pack. For example,
        // database 3 with current 5 loads pack 3, while -1 with a stored 7 unloads.
        if (Game.instance.DatabaseNamePackID != Game.instance.CurrentNamePackID && Game.instance.DatabaseNamePackID != -1)
        {
            Game.instance.ChangeNamePack(Game.instance.DatabaseNamePackID, string.Empty);
        }
        else if (Game.instance.DatabaseNamePackID == -1)
        {
            int namepackId = PlayerPrefs.GetInt("selectednamepackid");
            if (namepackId == 16)
            {
                Game.instance.ChangeNamePack(16, "Ultra World Pack"); // Ultra World Pack is default name pack
            }
            else
            {
                Game.instance.UnloadDataPack(); // custom name pack not loaded in database
            }
        }

        screens[2].SetActive(false);
    }

    /// <summary>
    /// Desktop version of NewGameCoroutine, with no identifier branch. It also turns on screen 2's
    /// LoadingPanel. After one frame it changes the name pack whenever the database id differs from
    /// the current one, with no separate handling of -1.
    /// </summary>
    IEnumerator NewGameCoroutineDesktop()
    {
        //screens can be deleted on change to settings etc, so check its there and recreate it if not
        if (!screens.ContainsKey(22))
        {
            CreateScreen(22);
        }

        //screens can be deleted on change to settings etc, so check its there and recreate it if not
        if (!screens.ContainsKey(2))
        {            
            CreateScreen(2);
        }

        clubPickerScreen.DrawCountryList();

        screens[0].SetActive(false);
        screens[2].SetActive(true);
        screens[2].transform.Find("BackBtn").gameObject.SetActive(false);
        screens[2].transform.Find("LoadingPanel").gameObject.SetActive(true);

        yield return new WaitForEndOfFrame();
        if (Game.instance.DatabaseNamePackID != Game.instance.CurrentNamePackID)
        {
            Game.instance.ChangeNamePack(Game.instance.DatabaseNamePackID, string.Empty);
        }

        screens[2].SetActive(false);
    }

    /// <summary>
    /// Loads save slot slotID. It hides the start screen and shows screen 2 with the
    /// ClubPickerScreen LoadingPanel in progress-bar mode. It then runs Save.LoadData through
    /// StartCoroutineAsync and waits for it. On failure the start screen is restored; otherwise the
    /// in-game UI and inbox are built. SetLoadingScreenStatus writes to this same panel.
    /// </summary>
    public IEnumerator LoadSaveGameButtonClickHandler(int slotID)
    {
        screens[0].SetActive(false);
        CheckForAndCreateScreenIfNeeded(2);
        screens[2].SetActive(true);

        // GameObject.Find only returns active objects, so ClubPickerScreen has to be active at
        // this point.
        GameObject backBtn = GameObject.Find("ClubPickerScreen").transform.Find("BackBtn").gameObject;
        backBtn.SetActive(false);

        GameObject loadingPanel = GameObject.Find("ClubPickerScreen").transform.Find("LoadingPanel").gameObject;
        loadingPanel.SetActive(true);
        loadingPanel.transform.Find("ProgressBar").gameObject.SetActive(true);
        loadingPanel.transform.Find("LoadSpin").gameObject.SetActive(false);
        loadingPanel.transform.Find("Text").GetComponent<Text>().text = Translation.GetText("loading-save-game");

        // LoadData has not run yet, so Save.currentSlot still reflects the game loaded before this
        // one.
        if (Save.currentSlot != -1)
        {
            //we are loading a game from inside another, so need to hide the sidebar thats showing from the previous game
            StartCoroutine(ShowHideSidebar());
        }

        // When forceClubImageUpdate is set, images for the saved club's league and country are
        // fetched on Game.instance alongside the load. Null metadata skips this.
        if (Game.forceClubImageUpdate)
        {
            SaveMetadata saveLoadedMetaData = Save.LoadMetaData(slotID);
            if (saveLoadedMetaData != null)
            {
                int selectedClubLeagueID = Club.GetLeagueDataId(saveLoadedMetaData.clubId);
                int selectedClubCountryID = Club.GetCountryDataID(saveLoadedMetaData.clubId);
                Game.instance.StartCoroutine(clubPickerScreen.GrabImagesThenShowClubPicker(selectedClubLeagueID, selectedClubCountryID, false));
            }
        }

        Task t;
        this.StartCoroutineAsync(Save.LoadData(slotID), out t);
        yield return t.Wait();
        // The static failure flag is cleared so a later load is not reported as failed, a toast
        // reports the failure, and the start screen returns.
        if (Save.LoadGameFailure)
        {
            Save.LoadGameFailure = false;
            Helpers.ShowToast(Translation.GetText("load-game-failed"));
            loadingPanel.SetActive(false);
            screens[0].SetActive(true);
            screens[2].SetActive(false);
        }
        else
        {
            screens[2].SetActive(false);
            // DrawInGameUI switches to screen 4 with the top and side bars. Screen 3 is created if
            // needed before inboxScreen.DrawInboxScreen runs.
            DrawInGameUI();
            UpdateTopBar();
            CheckForAndCreateScreenIfNeeded(3);
            inboxScreen.DrawInboxScreen();

            // If the current user's managed club has the sacked flag set, the job offers modal
            // opens straight away.
            if (Game.instance.ManagedClub[Game.instance.g_currUser].sacked)
            {
                ModalController.Instance().showSackedJobOffersModal();
            }
        }
    }

    /// <summary>
    /// Shows the overlay spinner with the same logo choice as ContinueButtonClick, but leaves the
    /// loading text as it is. Nothing happens when overlayCanvas is unassigned or destroyed,
    /// because Unity's object test is false then.
    /// </summary>
    public void ShowGenericLoading()
    {
        if (overlayCanvas)
        {
            overlayCanvas.transform.Find("LoadSpinner").gameObject.SetActive(true);
            if (Application.identifier == "com.jallevik.sm2018")
            {
                overlayCanvas.transform.Find("LoadSpinner/LoadingPanel/ChinaLogo").gameObject.SetActive(true);
                overlayCanvas.transform.Find("LoadSpinner/LoadingPanel/ChinaLogo").GetComponent<Text>().text = Game.GameName;
            }
            else
            {
                overlayCanvas.transform.Find("LoadSpinner/LoadingPanel/Logo").gameObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Hides the spinner and the logo child picked by the identifier test. The GameCalendar child
    /// is left as it is.
    /// </summary>
    public void HideGenericLoading()
    {
        if (overlayCanvas)
        {
            overlayCanvas.transform.Find("LoadSpinner").gameObject.SetActive(false);
            // in order to have a SM-CN logo image to the loading panel I needed to add in a reference to the SM-2018 version
            // and making changes to this function to getting the gameobject based on a ternary operator depending if China build or not
            string gameObject = Application.identifier == "com.jallevik.sm2018" ? "ChinaLogo" : "Logo";
            overlayCanvas.transform.Find("LoadSpinner/LoadingPanel/" + gameObject).gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Updates the ClubPickerScreen loading panel. An empty text keeps the current message, and
    /// progress sets the bar's fill from 0 to 1, so 0.5 shows a half-full bar and omitting it
    /// resets the bar to 0. ClubPickerScreen must be active, because it is found with
    /// GameObject.Find.
    /// </summary>
    public static void SetLoadingScreenStatus(string text, float progress = 0.0f)
    {
        GameObject loadingPanel = GameObject.Find("ClubPickerScreen").transform.Find("LoadingPanel").gameObject;
        if (text != string.Empty)
        {
            loadingPanel.transform.Find("Text").GetComponent<Text>().text = text;
        }

        loadingPanel.transform.Find("ProgressBar/Image").GetComponent<Image>().fillAmount = progress;
    }

    /// <summary>
    /// Handles failure and success the same way as the end of LoadSaveGameButtonClickHandler,
    /// without the sacked check.
    /// </summary>
    private void DoneLoading(object result)
    {
        if (Save.LoadGameFailure)
        {
            Save.LoadGameFailure = false;
            Helpers.ShowToast(Translation.GetText("load-game-failed"));
            GameObject loadingPanel = GameObject.Find("ClubPickerScreen").transform.Find("LoadingPanel").gameObject;
            loadingPanel.SetActive(false);
            screens[0].SetActive(true);
            screens[2].SetActive(false);
        }
        else
        {
            screens[2].SetActive(false);
            DrawInGameUI();
            UpdateTopBar();
            CheckForAndCreateScreenIfNeeded(3);
            inboxScreen.DrawInboxScreen();
        }
    }

    public void setInGame(bool set)
    {
        inGame = set;
    }

    /// <summary>
    /// Marks the UI as in game, makes sure the top and side bar overlay elements exist, and
    /// switches to screen 4. The limited-time offer modal opens only when Game.CanHaveSpecialOffer
    /// is true and the game is not returning from matchday.
    /// </summary>
    public void DrawInGameUI()
    {
        inGame = true;

        CheckForOverlayElement(Constants.OverlayElement.TOP_BAR);
        CheckForOverlayElement(Constants.OverlayElement.SIDE_BAR);

        ChangeScreen(4);
        if(Game.CanHaveSpecialOffer() && !Game.instance.ReturningFromMatchday)
        {
            ModalController.Instance().showLimitedTimeOffer(Game.GetSpecialOfferDate());
        }
    }
}
