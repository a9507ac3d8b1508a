/*
 * Builds the transfer screen's scrollable player lists from game data and lets the user sort them.
 * initScreen must run first: it looks up the UI objects, sets the header labels and wires the sort
 * buttons. drawScreen then picks one list to draw. Each draw method clears the old rows, copies a
 * template row once per shown player or transfer, and records the player IDs in
 * playersAlreadyAdded. The sort handlers later reorder the existing rows by those IDs. The
 * free-agent list is filtered on a background thread by a coroutine, then drawn on the main thread
 * once that work is done.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using System.Linq;
using CielaSpike;

public class TransferScreen : MonoBehaviour
{
    /// <summary>
    /// These are set by initScreen; every draw and sort method reads them, so calling those methods
    /// before initScreen leaves the references null.
    /// </summary>
    private GameObject screen;
    private GameObject Container;
    private GameObject Panel;
    private GameObject HelperRow;
    private GameObject ListHelperRow;
    private GameObject ListHeader;
    private GameObject AllTransfersHeader;

    public enum ScreenTypes
    {
        TransferList,
        LoanList,
        ShortList,
        FreeTransferList,
        AllTransfers
    }

    /// <summary>
    /// IDs of the players whose rows the last player-list draw created. Sorting reads these IDs to
    /// find rows by their "Transfers" + id name. The all-transfers view resets this list to empty.
    /// </summary>
    List<int> playersAlreadyAdded;
    /// <summary>
    /// Written by the background filter in DrawFreeAgentSearchResults and read on the main thread
    /// by search once that task has finished.
    /// </summary>
    Dictionary<int, PlayerData> playersOnAFree = new Dictionary<int, PlayerData>();
    /// <summary>
    /// Sort direction shared by every sort column. Each header click flips its sign before sorting,
    /// so the first click on a column gives descending order and the next gives ascending. Because
    /// the sign is shared, switching columns also continues the alternation.
    /// </summary>
    int multiplyer = 1;

    /// <summary>
    /// Finds the UI objects by their hierarchy paths and fills the header texts from Translation.
    /// On desktop the all-transfers header shows separate Date and Amount labels. Otherwise one
    /// label holds both, on two lines.
    /// </summary>
    public void initScreen()
    {
        //Attach to UI
        GameObject gameCanvas = UI.GetInstance().gameCanvas;
        screen = gameCanvas.transform.Find("transferScreen").gameObject;
        
        Translation.TranslateTransferScreen(gameObject);

        Container = screen.transform.Find("Container/ScrollContainer").gameObject;
        Panel = Container.transform.Find("ScrollView/TransPanel").gameObject;
        HelperRow = Panel.transform.Find("HelperRow").gameObject;
        ListHelperRow = Panel.transform.Find("ListHelperRow").gameObject;
        ListHeader = screen.transform.Find("Container/TransferListHeader").gameObject;
        AllTransfersHeader = screen.transform.Find("Container/AllTransferHeader").gameObject;

        AllTransfersHeader.transform.Find("PlayerPos").GetComponent<Text>().text = Translation.GetText("position");
        AllTransfersHeader.transform.Find("PlayerName").GetComponent<Text>().text = Translation.GetText("player-name");
        AllTransfersHeader.transform.Find("ClubToName").GetComponent<Text>().text = Translation.GetText("club-to-name");
        AllTransfersHeader.transform.Find("ClubFromName").GetComponent<Text>().text = Translation.GetText("club-from-name");

        if (Game.isDesktop)
        {
            AllTransfersHeader.transform.Find("Date").GetComponent<Text>().text = Translation.GetText("date");
            AllTransfersHeader.transform.Find("Amount").GetComponent<Text>().text = Translation.GetText("amount");
        }
        else
        {
            AllTransfersHeader.transform.Find("Amount").GetComponent<Text>().text = Translation.GetText("amount") + "\n" +  Translation.GetText("date");
        }

        // initSortButtons removes existing listeners before adding new ones, so calling initScreen
        // again does not stack sort handlers.
        initSortButtons();
    }

    /// <summary>
    /// Routes to one list builder. The free-agent case starts a coroutine, so its rows appear only
    /// after the background filter finishes. The title is set right away, while the other cases set
    /// their own titles inside their draw methods.
    /// </summary>
    public void drawScreen(ScreenTypes screenType)
    {
        switch (screenType)
        {
            case ScreenTypes.TransferList:
                drawTransferList();
                break;
            case ScreenTypes.AllTransfers:
                drawAllTransfers();
                break;
            case ScreenTypes.ShortList:
                drawShortListScreen();
                break;
            case ScreenTypes.LoanList:
                drawLoanList();
                break;
            case ScreenTypes.FreeTransferList:
                StartCoroutine(search());
                screen.transform.Find("Container/Title/text").GetComponent<Text>().text = Translation.GetText("free-agent");
                break;
        }
    }

    /// <summary>
    /// Empties the previous free-agent results, then runs the filter through CielaSpike's
    /// StartCoroutineAsync. It yields on the task's Wait so that drawSearchResults runs on the
    /// Unity thread only after the filter has written playersOnAFree.
    /// </summary>
    public IEnumerator search()
    {
        Game game = Game.instance;
        GameObject gameCanvas = UI.GetInstance().gameCanvas;
        GameObject searchScreen = gameCanvas.transform.Find("transferScreen").gameObject;

        playersOnAFree.Clear();

        Task searchTask;
        this.StartCoroutineAsync(DrawFreeAgentSearchResults(), out searchTask);
        yield return searchTask.Wait();
        drawSearchResults(playersOnAFree);
    }



    /// <summary>
    /// Filters all player data down to free agents. Ninja.JumpToUnity and Ninja.JumpBack move
    /// execution to the main thread and then back to the background thread. The dictionary
    /// filtering below therefore runs off the main thread.
    /// </summary>
    private IEnumerator DrawFreeAgentSearchResults()
    {
        Game game = Game.instance;
        yield return Ninja.JumpToUnity;

        int[] positions = Constants.GetAllPlayerPositions();
        // Club ID 0 is the value this screen treats as having no club. The transfer list also
        // excludes club 0 as free agents.
        int clubId = 0;

        yield return Ninja.JumpBack;

        Dictionary<int, PlayerData> freeTransferData = game.g_PlayerData;

        // The filter runs in two passes: first existing players, then players whose club at the
        // current date equals 0. An exception is swallowed. playersOnAFree then keeps the last
        // dictionary fully assigned: empty from the earlier Clear, or the existence-filtered set
        // if only the second pass failed.
        try
        {
            //keep only existing players
            playersOnAFree = freeTransferData.Where(kvp => PlayerData.PlayerExists(kvp.Key) == true).ToDictionary(i => i.Key, i => i.Value);

            //keep only players without a club
            playersOnAFree = playersOnAFree.Where(kvp => clubId == Player.GetClubID(kvp.Key, game.CurrentDate)).ToDictionary(i => i.Key, i => i.Value);
        }
        catch (Exception)
        {
        }

        yield return null;
    }

    /// <summary>
    /// Draws free-agent rows from the given dictionary. It shows at most 60 rows, taken in
    /// dictionary enumeration order.
    /// </summary>
    public void drawSearchResults(Dictionary<int, PlayerData> results)
    {
        //Squad-Position
        ListHeader.transform.Find("PlayerPos/Text").GetComponent<Text>().text = Translation.GetText("Squad-Position");
        //Squad-Name
        ListHeader.transform.Find("PlayerName/Text").GetComponent<Text>().text = Translation.GetText("Squad-Name");
        //Squad-Club
        ListHeader.transform.Find("Club/Text").GetComponent<Text>().text = Translation.GetText("Squad-Club");
        //Squad-Value
        ListHeader.transform.Find("Value/Text").GetComponent<Text>().text = Translation.GetText("Squad-Value");


        ListHeader.SetActive(true);
        AllTransfersHeader.SetActive(false);
        //remove old objects
        for(int i = Panel.transform.childCount, a = 2; a < i; a++)
        {
            GameObject Row = Panel.transform.GetChild(a).gameObject;
            Destroy(Row);
        }
        Panel.SetActive(false);
        Panel.SetActive(true);

        // The cap is reduced to the result count when fewer results exist. For example, 25 results
        // give numPerPage 25 and 200 results give 60.
        int numPerPage = 60;
        int ResultCount = results.Count;
        if(numPerPage > ResultCount)
        {
            numPerPage = ResultCount;
        }

        int i2 = 0;
        
        playersAlreadyAdded = new List<int>();
        
        if (numPerPage > 0)
        {
            foreach (KeyValuePair<int, PlayerData> kvp in results)
            {
                // i2 counts only drawn rows, so skipped retired players do not use up the cap. If
                // 100 results include 5 retired players among the first 65, the 60 non-retired
                // players among those 65 are drawn.
                if (numPerPage <= i2)
                {
                    break;
                }
                PlayerData p = kvp.Value;
                int playerID = kvp.Key;

                //do not show any players that are retired
                if (PlayerData.GetRetired(playerID) == true)
                {
                    continue;
                }

                // Recorded before the row is built so the sort handlers can later find this row by
                // its "Transfers" + id name.
                playersAlreadyAdded.Add(playerID);
                

                GameObject obj = Instantiate(ListHelperRow);
                obj.transform.SetParent(Panel.transform);
                obj.transform.localScale = ListHelperRow.transform.localScale;
                obj.SetActive(true);
                obj.name = "Transfers" + playerID;

                // playerID is declared inside the loop, so each row's click handler opens the
                // profile of its own player.
                obj.GetComponent<Button>().onClick.AddListener(delegate () {
                    ModalController.Instance().ShowPlayerProfileModal(playerID);
                });

                //Position Stuff
                //Color OverRide for Player
                Color c = Player.GetPositionColour(playerID);
                obj.transform.Find("POSImage").GetComponent<Image>().color = c;
                obj.transform.Find("PlayerPos").GetComponent<Text>().color = c;

                //Text
                obj.transform.Find("PlayerPos").GetComponent<Text>().text = Helpers.GetPlayerPositionString(Player.GetPosition(playerID, true));

                //Flags
                obj.transform.Find("PlayerNation").GetComponent<Image>().sprite = ImageController.GetCountryFlag(CountryData.GetCode(PlayerData.GetCountryDataID(playerID)));

                //Value
                obj.transform.Find("PlayerValue").GetComponent<Text>().text = Helpers.GetValueText((int)Player.GetValue(playerID, false, Game.instance.CurrentDate), true);

                obj.transform.Find("PlayerName").GetComponent<Text>().text = Player.GetName(playerID,false);

                obj.transform.Find("ClubName").GetComponent<Text>().text = Club.GetName(Player.GetClubID(playerID));

                // This assignment replaces the value text set a few lines above. The value shown
                // is therefore the one computed with DateTime.MinValue rather than the current
                // date.
                obj.transform.Find("PlayerValue").GetComponent<Text>().text = Helpers.GetValueText((int)Player.GetValue(playerID, false, DateTime.MinValue), true);

                Container.SetActive(true);
                i2++;
            }
        }
    }

    /// <summary>
    /// Builds rows from every club's transfer-listed players. Null entries and null lists are
    /// skipped.
    /// </summary>
    public void drawTransferList()
    {
        Dictionary<int, ListInt> transferlist = Game.instance.g_clubdata_transferlist;

        screen.transform.Find("Container/Title/text").GetComponent<Text>().text = Translation.GetText("transfer-list");
        ListHeader.SetActive(true);
        AllTransfersHeader.SetActive(false);
        //remove old objects
        removeOldRows();
        //Prevent duplicates or none players
        int RowCount = 0;
        int UserClubID = Game.GetCurrentUserClubID();

        playersAlreadyAdded = new List<int>();

        foreach (int clubid in transferlist.Keys)
        {
            if (transferlist[clubid] != null&&transferlist[clubid].List!=null)
            {
                foreach (int playerid in transferlist[clubid].List)
                {
                    // A player listed by more than one club gets a single row, so sorting never
                    // meets a duplicate ID.
                    if (playersAlreadyAdded.Contains(playerid) == true)
                    {
                        continue;
                    }
                    string name = Player.GetName(playerid, false);
                    int test;
                    // Any player whose name parses as an integer is left out of the list.
                    if (int.TryParse(name, out test) == true)
                    {
                        continue;
                    }
                    // The user's own players, players rated 90 or more and players whose club is 0
                    // are excluded. Only players that pass all of these checks get a row.
                    if (Player.GetClubID(playerid) == UserClubID)
                    {
                        continue;
                    }
                    if (PlayerData.GetRating(playerid) >= 90)
                    {
                        continue;
                    }
                    //no free agents
                    if (Player.GetClubID(playerid) == 0)
                    {
                        continue;
                    }
                    int rating = PlayerData.GetRating(playerid);

                    playersAlreadyAdded.Add(playerid);
                    GameObject obj = Instantiate(ListHelperRow);
                    obj.transform.SetParent(Panel.transform);
                    obj.transform.localScale = ListHelperRow.transform.localScale;
                    obj.SetActive(true);
                    obj.name = "Transfers" + playerid;

                    obj.GetComponent<Button>().onClick.AddListener(delegate () {
                        ModalController.Instance().ShowPlayerProfileModal(playerid);
                    });

                    //Position Stuff
                    //Color OverRide for Player
                    Color c = Player.GetPositionColour(playerid);
                    obj.transform.Find("POSImage").GetComponent<Image>().color = c;
                    obj.transform.Find("PlayerPos").GetComponent<Text>().color = c;

                    //Text
                    obj.transform.Find("PlayerPos").GetComponent<Text>().text = Helpers.GetPlayerPositionString(Player.GetPosition(playerid, true));

                    //Flags
                    obj.transform.Find("PlayerNation").GetComponent<Image>().sprite = ImageController.GetCountryFlag(CountryData.GetCode(PlayerData.GetCountryDataID(playerid)));

                    //Value
                    obj.transform.Find("PlayerValue").GetComponent<Text>().text = Helpers.GetValueText((int)Player.GetValue(playerid, false, Game.instance.CurrentDate), true);

                    obj.transform.Find("PlayerName").GetComponent<Text>().text = Player.GetName(playerid, false);

                    obj.transform.Find("ClubName").GetComponent<Text>().text = Club.GetName(Player.GetClubID(playerid));
                    RowCount++;
                    
                }
            }

        }
    }

    /// <summary>
    /// Builds one row per transfer history entry using the HelperRow template with its own header.
    /// It leaves playersAlreadyAdded empty, and the ListHeader sort buttons are hidden in this
    /// view.
    /// </summary>
    public void drawAllTransfers()
    {
        List<Transfer> transferhistory = Game.instance.g_transferhistory;

        screen.transform.Find("Container/Title/text").GetComponent<Text>().text = Translation.GetText("all-transfers");
        ListHeader.SetActive(false);
        AllTransfersHeader.SetActive(true);
        //remove old objects
        removeOldRows();
        int RowCount = 0;

        playersAlreadyAdded = new List<int>();

        foreach (Transfer transfer in transferhistory)
        {

            // A transfer is shown when the first incoming player's current club is in a chosen
            // country, and its date is not DateTime.MinValue, and its amount is not -2. The
            // country test uses the club the player is at now, not the transfer's new or old club.
            // The entry needs at least one player in PlayersIn.
            if (Game.instance.ChosenCountries.Contains(Club.GetCountryDataID(Player.GetClubID(transfer.PlayersIn[0]))) &&
                transfer.Date != DateTime.MinValue && transfer.Amount != -2
                )
            {


                GameObject obj = Instantiate(HelperRow);
                obj.transform.SetParent(Panel.transform);
                obj.transform.localScale = HelperRow.transform.localScale;
                obj.SetActive(true);
                // Rows are named after the first incoming player, so two transfers of the same
                // player produce rows with the same name.
                obj.name = "Transfers" + transfer.PlayersIn[0];

                // The foreach variable is fresh on each iteration under current C# rules, so each
                // handler opens its own transfer's player.
                obj.GetComponent<Button>().onClick.AddListener(delegate() {
                    ModalController.Instance().ShowPlayerProfileModal(transfer.PlayersIn[0]);
                  
                });

                //Position Stuff
                //Color OverRide for Player
                Color c = Player.GetPositionColour(transfer.PlayersIn[0]);
                obj.transform.Find("POSImage").GetComponent<Image>().color = c;
                obj.transform.Find("PlayerPos").GetComponent<Text>().color = c;

                //Text
                obj.transform.Find("PlayerPos").GetComponent<Text>().text = Helpers.GetPlayerPositionString(Player.GetPosition(transfer.PlayersIn[0], true));

                obj.transform.Find("PlayerName").GetComponent<Text>().text = Player.GetName(transfer.PlayersIn[0], false);

                obj.transform.Find("ClubToName").GetComponent<Text>().text = Club.GetName(transfer.ClubIDNew);

                obj.transform.Find("ClubFromName").GetComponent<Text>().text = Club.GetName(transfer.ClubIDOld);

                //Value
                obj.transform.Find("Amount").GetComponent<Text>().text = getTransferCostText(transfer.Amount);
                //date
                obj.transform.Find("Date").GetComponent<Text>().text = transfer.Date.ToString("dd/MM/yyyy");

                RowCount++;
                
                

            }
        }
    }

    /// <summary>
    /// Turns a transfer amount into display text. The special amounts are -1, shown as the
    /// translated "loan", and -3, shown as the translated "free-agent". Every other value is
    /// formatted as money by Helpers.GetValueText, so 1500000 goes through the value formatter
    /// while -1 never does.
    /// </summary>
    public string getTransferCostText(int value)
    {
        string stringValue = string.Empty;
        if (value == -1)
        {
            stringValue = Translation.GetText("loan");
        }
        else if (value == -3)
        {
            stringValue = Translation.GetText("free-agent");
        }
        else
        {
            stringValue = Helpers.GetValueText(value, true);
        }
        return stringValue;
    }

    /// <summary>
    /// Lists the current user's shortlisted players. The keys of the managed club's PlayerShortlist
    /// are the player IDs.
    /// </summary>
    public void drawShortListScreen()
    {
        Dictionary<int, PlayerShortlist> playerShortlist = Game.instance.ManagedClub[Game.instance.g_currUser].PlayerShortlist;

        screen.transform.Find("Container/Title/text").GetComponent<Text>().text = Translation.GetText("short-list");
        ListHeader.SetActive(true);
        AllTransfersHeader.SetActive(false);
        //remove old objects
        removeOldRows();

        playersAlreadyAdded = new List<int>();

        int RowCount = 0;
        foreach (int playerid in playerShortlist.Keys)
        {
            string name = Player.GetName(playerid, false);
            int test;
            // Players whose name parses as an integer are skipped here as in the transfer list.
            // They are also left out of playersAlreadyAdded, so sorting never looks for them.
            if (int.TryParse(name, out test) == true)
            {
                continue;
            }

            playersAlreadyAdded.Add(playerid);
            GameObject obj = Instantiate(ListHelperRow);
            obj.transform.SetParent(Panel.transform);
            obj.transform.localScale = ListHelperRow.transform.localScale;
            obj.SetActive(true);
            obj.name = "Transfers" + playerid;

            obj.GetComponent<Button>().onClick.AddListener(delegate () {
                ModalController.Instance().ShowPlayerProfileModal(playerid);
            });

            //Position Stuff
            //Color OverRide for Player
            Color c = Player.GetPositionColour(playerid);
            obj.transform.Find("POSImage").GetComponent<Image>().color = c;
            obj.transform.Find("PlayerPos").GetComponent<Text>().color = c;

            //Text
            obj.transform.Find("PlayerPos").GetComponent<Text>().text = Helpers.GetPlayerPositionString(Player.GetPosition(playerid, true));

            //Flags
            obj.transform.Find("PlayerNation").GetComponent<Image>().sprite = ImageController.GetCountryFlag(CountryData.GetCode(PlayerData.GetCountryDataID(playerid)));

            //Value
            obj.transform.Find("PlayerValue").GetComponent<Text>().text = Helpers.GetValueText((int)Player.GetValue(playerid, false, Game.instance.CurrentDate), true);

            obj.transform.Find("PlayerName").GetComponent<Text>().text = Player.GetName(playerid, false);

            obj.transform.Find("ClubName").GetComponent<Text>().text = Club.GetName(Player.GetClubID(playerid));
            RowCount++;
            
        }
    }

    /// <summary>
    /// Lists the loan candidates of every club's transfer profile except the user's own. The user's
    /// club must have an entry in g_clubdata_transferprofile, or the indexer throws before any row
    /// is drawn.
    /// </summary>
    public void drawLoanList()
    {
         screen.transform.Find("Container/Title/text").GetComponent<Text>().text = Translation.GetText("loan-list");
        ListHeader.SetActive(true);
        AllTransfersHeader.SetActive(false);
        //remove old objects
        removeOldRows();

        Dictionary<int, TransferProfile> profiles = Game.instance.g_clubdata_transferprofile;
        TransferProfile userProfile = profiles[Game.GetCurrentUserClubID()];

        playersAlreadyAdded = new List<int>();

        foreach (TransferProfile profile in profiles.Values)
        {
            // This is a reference comparison, so only the exact profile object fetched for the
            // user's club is skipped.
            if (profile != userProfile)
            {
                List<int> loanCandidates = profile.loanCandidates;
                int RowCount = 0;
                foreach (int playerid in loanCandidates)
                {
                    string name = Player.GetName(playerid, false);
                    int test;
                    if (int.TryParse(name, out test) == true)
                    {
                        continue;
                    }

                    playersAlreadyAdded.Add(playerid);
                    GameObject obj = Instantiate(ListHelperRow);
                    obj.transform.SetParent(Panel.transform);
                    obj.transform.localScale = ListHelperRow.transform.localScale;
                    obj.SetActive(true);
                    obj.name = "Transfers" + playerid;

                    obj.GetComponent<Button>().onClick.AddListener(delegate () {
                        ModalController.Instance().ShowPlayerProfileModal(playerid);
                    });

                    //Position Stuff
                    //Color OverRide for Player
                    Color c = Player.GetPositionColour(playerid);
                    obj.transform.Find("POSImage").GetComponent<Image>().color = c;
                    obj.transform.Find("PlayerPos").GetComponent<Text>().color = c;

                    //Text
                    obj.transform.Find("PlayerPos").GetComponent<Text>().text = Helpers.GetPlayerPositionString(Player.GetPosition(playerid, true));

                    //Flags
                    obj.transform.Find("PlayerNation").GetComponent<Image>().sprite = ImageController.GetCountryFlag(CountryData.GetCode(PlayerData.GetCountryDataID(playerid)));

                    //Value
                    obj.transform.Find("PlayerValue").GetComponent<Text>().text = Helpers.GetValueText(Player.GetWages(playerid, Player.GetClubID(playerid), Game.instance.CurrentDate), true);

                    obj.transform.Find("PlayerName").GetComponent<Text>().text = Player.GetName(playerid, false);

                    obj.transform.Find("ClubName").GetComponent<Text>().text = Club.GetName(Player.GetClubID(playerid));
                    RowCount++;
                    
                }
            }
        }
    }

    /// <summary>
    /// Destroys every row after the first two children of the panel. Those first two stay and are
    /// not rebuilt.
    /// </summary>
    private void removeOldRows()
    {
        //remove old objects
        for (int i = Panel.transform.childCount, a = 2; a < i; a++)
        {
            GameObject Row = Panel.transform.GetChild(a).gameObject;
            Destroy(Row);
        }
    }

    /// <summary>
    /// Each ListHeader column button sorts the rows already drawn. Position and value sort as
    /// integers; player and club names sort as strings.
    /// </summary>
    private void initSortButtons()
    {
        ListHeader.transform.Find("PlayerPos").GetComponent<Button>().onClick.RemoveAllListeners();
        ListHeader.transform.Find("PlayerName").GetComponent<Button>().onClick.RemoveAllListeners();
        ListHeader.transform.Find("Club").GetComponent<Button>().onClick.RemoveAllListeners();
        ListHeader.transform.Find("Value").GetComponent<Button>().onClick.RemoveAllListeners();

        //sort by pos
        ListHeader.transform.Find("PlayerPos").GetComponent<Button>().onClick.AddListener(delegate () {
            sortListByInt("Pos");
        });

        //sort by Player name
        ListHeader.transform.Find("PlayerName").GetComponent<Button>().onClick.AddListener(delegate () {
            sortListByString("PlayerName");
        });

        //sort by Club name
        ListHeader.transform.Find("Club").GetComponent<Button>().onClick.AddListener(delegate () {
            sortListByString("ClubName");
        });

        //sort by Value
        ListHeader.transform.Find("Value").GetComponent<Button>().onClick.AddListener(delegate () {
            sortListByInt("Value");
        });

    }

    /// <summary>
    /// Builds a map from drawn player ID to position code or current value and sorts its pairs. It
    /// then moves each row to its new place.
    /// </summary>
    private void sortListByInt(string ColumnName)
    {

        Dictionary<int, int> unsortedDict = new Dictionary<int, int>();
        foreach (int id in playersAlreadyAdded)
        {
            if (ColumnName == "Pos")
            {
                unsortedDict.Add(id, Player.GetPosition(id));
            }
            else if (ColumnName == "Value")
            {
                unsortedDict.Add(id, (int)Player.GetValue(id, false, Game.instance.CurrentDate));
            }
        }

        List<KeyValuePair<int, int>> sortedList = unsortedDict.ToList();
        // The sign flips before sorting. With multiplyer at 1 and values 5, 3 and 9, one click
        // makes it -1 and the rows become 9, 5, 3. A second click makes it 1 again and gives 3, 5,
        // 9.
        multiplyer *= -1;
        //sort the view
        sortedList.Sort(delegate (KeyValuePair<int, int> x, KeyValuePair<int, int> y)
        {
            //switch changes asc to desc
            return multiplyer*x.Value.CompareTo(y.Value);

        });

        for (int i =0; i< sortedList.Count; i++)
        {
            int id = sortedList[i].Key;
            // Sibling indexes start at 2 so the sorted rows stay after the two kept children. The
            // row is found by the same "Transfers" + id name the draw methods gave it.
            Panel.transform.Find("Transfers" + id).SetSiblingIndex(i + 2);
        }
    }

    /// <summary>
    /// Works the same way as sortListByInt, keyed by player name or by the name of the player's
    /// current club.
    /// </summary>
    public void sortListByString(string ColumnName)
    {

        Dictionary<int, string> unsortedDict = new Dictionary<int, string>();
        foreach (int id in playersAlreadyAdded)
        {
            if (ColumnName == "PlayerName")
            {
                unsortedDict.Add(id, Player.GetName(id,false));
            }
            else if (ColumnName == "ClubName")
            {
                unsortedDict.Add(id, Club.GetName(Player.GetClubID(id)));
            }
        }

        List<KeyValuePair<int, string>> sortedList = unsortedDict.ToList();
        multiplyer *= -1;

        //sort the view
        sortedList.Sort(delegate (KeyValuePair<int, string> x, KeyValuePair<int, string> y)
        {
            //switch changes asc to desc
            return multiplyer*x.Value.CompareTo(y.Value);

        });

        for (int i = 0; i < sortedList.Count; i++)
        {
            int id = sortedList[i].Key;
            Panel.transform.Find("Transfers" + id).SetSiblingIndex(i + 2);
        }

    }

}
