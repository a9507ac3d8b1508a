/*
 * Builds and manages a list of player rows for one club by cloning a hidden template row named
 * "PlayerRow" inside a panel, and then filters, reorders and fills those rows in place. DrawSquad
 * is the entry point: it gathers the club's players plus loaned-out players, orders them by
 * position and rating, creates one row per player named "Player" plus the ID, and runs the setup
 * for the current screen number. Later calls such as SquadShowFirstTeam, SortPlayerRows and
 * ShowPlayerInfo find rows through their child order or their "Player" names and toggle or move
 * them, so they need DrawSquad to have run first on the same panel. The stats view reads
 * squadStats, which only ShowPlayerInfo(1) refills, so the stats sort methods depend on that call
 * having happened.
 */
using System.Collections.Generic;
using System.Linq;
using System;

using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using RentaDex.Inbox;

// Modal ScreenID: 09 > This screen is the squad list
internal class SquadList : MonoBehaviour
{
    /// <summary>
    /// Root object searched for "SquadContainer", which holds the header groups and the column
    /// toggle buttons.
    /// </summary>
    GameObject screen;
    /// <summary>
    /// Parent of the template row and of every cloned player row; every filter and sort method
    /// walks or searches its children.
    /// </summary>
    GameObject panel;
    /// <summary>
    /// Club whose rows are drawn; set by DrawSquad or SetClubID and compared with each player's
    /// current club to split squad rows from loaned-out rows.
    /// </summary>
    int clubID;

    GameObject SelectedRow;
    int selectedPlayerID;
    string selectedPhotoFileName;

    bool drawPlayerImage;

    /// <summary>
    /// Player IDs marked first team, capped at 25 entries; null until PopulateFirstTeamPlayers
    /// runs, and DrawSquadRow reads it.
    /// </summary>
    Dictionary<int, bool> firstTeamPlayers;

    /// <summary>
    /// Each entry holds eight floats: player ID, appearances, goals, assists, man-of-the-match
    /// count, yellow cards, red cards and average rating, in that order, matching the indexes the
    /// stats sorts and ShowPlayerInfo read.
    /// </summary>
    private List<float[]> squadStats = new List<float[]>();

    bool isOwnSquad = true;

    Dictionary<int, PlayerStats> squadPlayerStats;

    //Bool to decide if the squad modal is open; since this script manages the squad list.
    bool isSquadModal = false;
    //Int to decide which screen is being shown, allowing for different layouts and buttons.  
    int currentScreen;

    //Header Groups
    GameObject generalHeader;
    GameObject statsHeader;
    GameObject attrHeader;

    // Allow for different types of rows to be shown of the squad;
    Dictionary<int, List<int>> infoToDisplay = new Dictionary<int, List<int>> {
        { 0, new List<int> {0,1,2,3,4,5,6,7,8,9 } }, //General Info 
        { 1, new List<int> {0,1,2,3,11,12,13,14,15,16,17 } }, // Stats Info
        { 2, new List<int> {0,1,2,3,18,19 } } // Player attributes info
    };

    /// <value>
    /// Indexed by player ID (int) this shows the file name for the headshots
    /// </value>
    public Dictionary<int, string> playerPhotoFileNames = new Dictionary<int, string>();

    /// <summary>
    /// Stores the screen root, the row panel and the screen number; these must be in place before
    /// DrawSquad, since every later step reads them.
    /// </summary>
    public SquadList(GameObject SquadScreen, GameObject screenPanel, int currScreen)
    {
        screen = SquadScreen;
        panel = screenPanel;
        currentScreen = currScreen;

    }

    /// <summary>
    /// Receives the player ID when a row is clicked on screen 30; if it is left unset, clicks on
    /// that screen do nothing.
    /// </summary>
    public OnPlayerSelected Callback
    {
        //  this is usefull for when you are not
        //  directly in an squad list screen
        get;
        set;
    }

    /// <summary>
    /// Walks the club's completed transfers in their given order and keeps a running list, so a
    /// later entry with Amount -2 or -3 removes a player that an earlier qualifying entry added. A
    /// -2 or -3 entry that comes before the adding entry has no effect on it. Only the first ID in
    /// PlayersIn is looked at for each transfer.
    /// </summary>
    private List<int> GetLoanedOutPlayers(int clubID)
    {
        var transfers = Transfers.getClubTransfersCompleted(clubID, false);
        var loanedPlayers = new List<int>();
        for (int i = 0; i < transfers.Count; i++)
        {
            var transfer = transfers[i];
            var playerId = transfer.PlayersIn[0];
            var oldClub = transfer.ClubIDOld;
            // This check runs before the old-club test, so a -2 or -3 entry for any club still
            // removes the player from the list.
            if (transfer.Amount == -2 || transfer.Amount == -3)
            {

                if (loanedPlayers.Contains(playerId))
                {
                    loanedPlayers.Remove(playerId);
                }
                continue;
            }
            if (oldClub != clubID)
            {
                continue;
            }
            // A transfer is kept only when Amount is exactly -1 and its LoanEndDate is strictly
            // after the game's current date; an end date equal to today is dropped.
            if (transfer.Amount != -1 || !(transfer.LoanEndDate > Game.instance.CurrentDate))
            {
                continue;
            }

            loanedPlayers.Add(playerId);
        }
        return loanedPlayers;
    }

    /// <summary>
    /// Rebuilds the first-team set from scratch, counting only players for whom Player.GetFirstTeam
    /// is true and stopping once 25 have been taken; for example, with 30 first-team players, the
    /// last 5 in list order are treated as not first team.
    /// </summary>
    public void PopulateFirstTeamPlayers(int clubID)
    {
        firstTeamPlayers = new Dictionary<int, bool>();
        List<int> currPlayers = ClubPlayer.GetPlayers(clubID);

        int i = 0;
        for (int j = 0; j < currPlayers.Count; j++)
        {
            if (i >= 25)
                break;
            if (Player.GetFirstTeam(currPlayers[j]))
            {
                firstTeamPlayers[currPlayers[j]] = true;
                i++;
            }
        }
    }

    /// <summary>
    /// Refills squadStats for the club's players and its loaned-out players, adding one row per
    /// league entry and a single all-zero row for a player with no entries. An exception stops the
    /// fill early and is discarded, which leaves the rows added up to that point.
    /// </summary>
    private void populatePlayerStatsData(int clubID)
    {
        squadStats.Clear();
        try
        {
            List<int> clubPlayers = Club.GetPlayers(clubID);
            clubPlayers.AddRange(GetLoanedOutPlayers(clubID));
            foreach (int player in clubPlayers)
            {
                int[] clubs = Transfers.getPlayerClubIds(player).ToArray();
                Dictionary<float, PlayerStats> playerStats = Player.GetCurrentLeagueStats(player, clubs);
                if (playerStats.Count == 0)
                {
                    squadStats.Add(new float[]{
                    player, 0,0,0,0,0,0,0
                });
                }
                else
                {
                    // The int index i is converted to a float key, so entries are read only under
                    // keys 0, 1, 2 and so on up to Count-1. A player with several entries gets
                    // several rows, and later lookups with FindIndex see only the first.
                    for (int i = 0; i < playerStats.Count; i++)
                    {
                        PlayerStats stat = playerStats[i];
                        squadStats.Add(new float[]{
                        player, stat.App,stat.GS,stat.Ass,stat.MoM,stat.YC,stat.RC, stat.AvP
                    });
                    }
                }
            }
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Creates rows in the position-then-rating order from SortSquadByPosAndRating, so that order
    /// becomes their starting order among the panel's children. A player who already has a "Player"
    /// row is not drawn again, but their photo name is still recorded on screens 9 and 27.
    /// </summary>
    public void DrawSquad(int clubID)
    {
        Game game = Game.instance;

        GameObject squadRowTemplate = panel.transform.Find("PlayerRow").gameObject;
        // The template is switched on while cloning so that clones start out active, and it is
        // switched back off once every row exists.
        squadRowTemplate.SetActive(true);

        this.clubID = clubID;

        PopulateFirstTeamPlayers(clubID);
        playerPhotoFileNames.Clear();
        List<int> squadPlayers = Club.GetPlayers(clubID);
        // Loaned-out players are added after the club's own players. SortSquadByPosAndRating
        // throws if an ID ends up in the list twice.
        squadPlayers.AddRange(GetLoanedOutPlayers(clubID));

        var sortedSquadPlayers = SortSquadByPosAndRating(squadPlayers);
        for (int index = 0; index < sortedSquadPlayers.Count; index++)
        {
            int playerID = sortedSquadPlayers[index].Key;
            if (panel.transform.Find("Player" + playerID) == null)
            {
                GameObject playerClone = GameObject.Instantiate(squadRowTemplate, panel.transform, false);
                playerClone.transform.localScale = squadRowTemplate.transform.localScale;
                DrawSquadRow(playerID, playerClone, clubID);
                // The first sorted player becomes the selected one only when their row is created
                // in this pass.
                if (index == 0)
                {
                    selectedPlayerID = playerID;
                }
            }

            if (currentScreen == 9 || currentScreen == 27)
            {
                if (Game.instance.g_PlayerData[playerID].PhotoFileName.Length != 0)
                {
                    // Only non-empty photo names are kept. The dictionary is cleared at the start
                    // of the method, so Add succeeds as long as each ID appears once in the list.
                    playerPhotoFileNames.Add(playerID, Game.instance.g_PlayerData[playerID].PhotoFileName);
                }
            }
        }
        squadRowTemplate.SetActive(false);

        SquadListScreenSpecifics();
    }

    private void SetupHeadingToggleButtons()
    {
        // Looks only at the first three children of SquadContainer; any child with a ToggleButton
        // sorts the rows by that child's name when clicked.
        for (int i = 0; i < 3; i++)
        {
            foreach (Transform child in screen.transform.Find("SquadContainer").GetChild(i))
            {
                if (child.GetComponent<ToggleButton>() != null)
                    child.GetComponent<ToggleButton>().onClick.AddListener((v) =>
                    {
                        SortPlayerRows(child.GetComponent<ToggleButton>(), child.transform.name);
                    });
            }
        }
    }

    /// <summary>
    /// Screens 9 and 27 run the same steps, except that 9 also sorts rows by position ascending.
    /// Screen 30 only applies the first-team filter, and 21 leaves every row visible. The header
    /// references are assigned only here, on 9 and 27, and ShowPlayerInfo needs them.
    /// </summary>
    void SquadListScreenSpecifics()
    {
        switch (currentScreen)
        {
            case 9:
                {
                    generalHeader = screen.transform.Find("SquadContainer").transform.Find("PlayerGeneralHeaders").gameObject;
                    statsHeader = screen.transform.Find("SquadContainer").transform.Find("PlayerStatslHeader").gameObject;
                    attrHeader = screen.transform.Find("SquadContainer").transform.Find("PlayerAttrlHeader").gameObject;

                    SelectPlayerRow(selectedPlayerID);
                    SetupHeadingToggleButtons();
                    SquadShowFirstTeam();
                    SquadSortRowsByPosRating(true);
                    break;
                }
            case 27:
                {
                    generalHeader = screen.transform.Find("SquadContainer").transform.Find("PlayerGeneralHeaders").gameObject;
                    statsHeader = screen.transform.Find("SquadContainer").transform.Find("PlayerStatslHeader").gameObject;
                    attrHeader = screen.transform.Find("SquadContainer").transform.Find("PlayerAttrlHeader").gameObject;

                    SelectPlayerRow(selectedPlayerID);
                    SetupHeadingToggleButtons();
                    SquadShowFirstTeam();
                    break;
                }
            case 30:
                {
                    SquadShowFirstTeam();
                    break;
                }
            case 21:
                {
                    break;
                }
        }
    }

    /// <summary>
    /// Fills a row's labels and adds its click listeners according to the screen number: 9 and 27
    /// show the full general columns and open the player page, 30 shows a shorter set and calls
    /// Callback, and 21 wires both the row and its compare button to the profile comparison. Any
    /// other screen number leaves the row unfilled.
    /// </summary>
    void SquadRowScreenSpecifics(GameObject playerClone, int playerID)
    {
        int index = squadStats.FindIndex(x => x[0] == playerID);
        DateTime currDate = Game.instance.CurrentDate;
        Color posColour = Player.GetPositionColour(playerID);

        switch (currentScreen)
        {
            case 27:
            case 9:
                {
                    playerClone.transform.Find("PlayerContent/POSImage").GetComponent<Image>().color = posColour;
                    playerClone.transform.Find("PlayerContent/PlayerPos").GetComponent<Text>().color = posColour;
                    playerClone.transform.Find("PlayerContent/PlayerPos").GetComponent<Text>().text = Helpers.GetPlayerPositionString(Player.GetPosition(playerID, true));
                    playerClone.transform.Find("PlayerContent/PlayerName").GetComponent<Text>().text = Player.GetName(playerID, false);
                    playerClone.transform.Find("PlayerContent/PlayerCondition").GetComponent<Text>().text = Player.GetFitness(playerID, currDate) + "%";
                    playerClone.transform.Find("PlayerContent/PlayerNation").GetComponent<Image>().sprite = ImageController.GetCountryFlag(CountryData.GetCode(PlayerData.GetCountryDataID(playerID)));
                    playerClone.transform.Find("PlayerContent/PlayerAge").GetComponent<Text>().text = Player.GetAge(playerID) + "";
                    // Here morale is shown as a sprite chosen from the morale value, while screen
                    // 30 below writes the raw number as text.
                    playerClone.transform.Find("PlayerContent/PlayerMoral").GetComponent<Image>().sprite = UI.GetInstance().GetMoralSprite(Player.GetMorale(playerID, currDate));
                    playerClone.transform.Find("PlayerContent/PlayerWage").GetComponent<Text>().text = Helpers.GetValueText(Player.GetWages(playerID, clubID, currDate), true);
                    playerClone.transform.Find("PlayerContent/PlayerValue").GetComponent<Text>().text = Helpers.GetValueText((int)Player.GetValue(playerID, false, currDate), true);
                    playerClone.GetComponent<Button>().onClick.AddListener(() =>
                    {
                        UI.GetInstance().ShowPlayerPage(playerID);
                    });
                    Player.GetPlayerInfoString(playerID, clubID, playerClone);
                    break;
                }
            case 30:
                {
                    playerClone.transform.Find("PlayerContent/PlayerAge").GetComponent<Text>().text = Player.GetAge(playerID) + "";
                    playerClone.transform.Find("PlayerContent/PlayerMoral").GetComponent<Text>().text = Player.GetMorale(playerID, currDate) + "";
                    playerClone.transform.Find("PlayerContent/PlayerWage").GetComponent<Text>().text = Helpers.GetValueText(Player.GetWages(playerID, clubID, currDate), true);
                    playerClone.transform.Find("PlayerContent/PlayerValue").GetComponent<Text>().text = Helpers.GetValueText((int)Player.GetValue(playerID, false, currDate), true);
                    playerClone.GetComponent<Button>().onClick.AddListener(() =>
                    {
                        if (Callback != null)
                        {
                            Callback(playerID);
                        }

                    });
                    break;
                }
            case 21:
                {
                    playerClone.transform.Find("PlayerContent/POSImage").GetComponent<Image>().color = posColour;
                    playerClone.transform.Find("PlayerContent/PlayerPos").GetComponent<Text>().color = posColour;
                    playerClone.transform.Find("PlayerContent/PlayerPos").GetComponent<Text>().text = Helpers.GetPlayerPositionString(Player.GetPosition(playerID, true));
                    playerClone.transform.Find("PlayerContent/PlayerName").GetComponent<Text>().text = Player.GetName(playerID, false);
                    playerClone.transform.Find("PlayerContent/CompareBtn").GetComponent<Button>().onClick.AddListener(() =>
                    {
                        ModalController.Instance().playerProfileScreen.ComparePlayer(playerID);
                    });
                    playerClone.GetComponent<Button>().onClick.AddListener(() =>
                    {
                        ModalController.Instance().playerProfileScreen.ComparePlayer(playerID);
                    });
                    break;
                }
        }
    }

    public void SelectPlayerRow(int playerID)
    {
    }

    /// <summary>
    /// The "Player" name set here is the key that DrawSquad checks against and that every sort
    /// method uses to find the row. The PlayerRow fields hold the first-team flag, the loan flag,
    /// the position and the ID, which the view filters read later without going back to the game
    /// data.
    /// </summary>
    public void DrawSquadRow(int playerID, GameObject playerClone, int clubID)
    {
        playerClone.name = "Player" + playerID;

        playerClone.GetComponent<PlayerRow>().firstTeam = (firstTeamPlayers.ContainsKey(playerID)) ? true : false;
        playerClone.GetComponent<PlayerRow>().onLoan = PlayerData.GetOnLoan(playerID);
        playerClone.GetComponent<PlayerRow>().playerPosition = Player.GetPosition(playerID);
        playerClone.GetComponent<PlayerRow>().playerID = playerID;

        SquadRowScreenSpecifics(playerClone, playerID);
    }

    /// <summary>
    /// Keeps the template and destroys every other child. Unity defers Destroy until the end of the
    /// frame, so the rename stops a redraw in the same frame from finding the old "Player" row and
    /// skipping that player.
    /// </summary>
    public void ClearSquadList()
    {
        foreach (Transform child in panel.transform)
        {
            if (child.name != "PlayerRow")
            {
                child.name = "TobeDeleted";
                GameObject.Destroy(child.gameObject);
            }
        }
    }

    /// <summary>Add Options to the Dropdown</summary>
    public void PopulateSortOrderDropdown(Dropdown dropdown)
    {
        dropdown.ClearOptions();
        dropdown.options.Add(new Dropdown.OptionData()
        {
            text = Translation.GetText("general"),
        });
        dropdown.options.Add(new Dropdown.OptionData()
        {
            text = Translation.GetText("stats"),
        });
        dropdown.options.Add(new Dropdown.OptionData()
        {
            text = Translation.GetText("player-attribues"),
        });
        dropdown.transform.Find("Label").GetComponent<Text>().text = Translation.GetText("general");
    }

    /// <summary>
    /// Pairs each ID with its rating and sorts by rating, lowest first unless accending is false.
    /// For ratings 60 and 75, ascending gives 60 then 75, and the multiplier of -1 reverses this to
    /// 75 then 60. A duplicate ID makes Dictionary.Add throw, and equal ratings keep no fixed
    /// order.
    /// </summary>
    public static List<KeyValuePair<int, int>> SortSquadByRating(List<int> Players, bool accending = true)
    {
        Dictionary<int, int> squadRatings = new Dictionary<int, int>();

        foreach (int playerID in Players)
        {
            squadRatings.Add(playerID, PlayerData.GetRating(playerID));
        }

        List<KeyValuePair<int, int>> SortedByRating = squadRatings.ToList();
        int multiplyer = 1;
        if (!accending)
        {
            multiplyer = -1;
        }
        SortedByRating.Sort(delegate (KeyValuePair<int, int> x, KeyValuePair<int, int> y)
        {
            return (multiplyer) * x.Value.CompareTo(y.Value);
        });

        return SortedByRating;
    }

    /// <summary>
    /// Orders first by position, using the accending flag, and then by rating, which is always
    /// highest first. For two players with the same position and ratings 70 and 82, the 82 comes
    /// first in either direction. A duplicate ID makes Dictionary.Add throw.
    /// </summary>
    public List<KeyValuePair<int, List<int>>> SortSquadByPosAndRating(List<int> Players, bool accending = true)
    {
        Dictionary<int, List<int>> squadRatings = new Dictionary<int, List<int>>();

        foreach (int playerID in Players)
        {
            squadRatings.Add(playerID, new List<int>() { Player.GetPosition(playerID, true), PlayerData.GetRating(playerID) });
        }

        List<KeyValuePair<int, List<int>>> SortedByRating = squadRatings.ToList();
        int multiplyer = 1;
        if (!accending)
        {
            multiplyer = -1;
        }
        SortedByRating.Sort(delegate (KeyValuePair<int, List<int>> x, KeyValuePair<int, List<int>> y)
        {
            var step1 = (multiplyer) * x.Value[0].CompareTo(y.Value[0]);
            if (step1 != 0)
            {
                return step1;
            }
            return (-1) * x.Value[1].CompareTo(y.Value[1]);
        });

        return SortedByRating;
    }

    /// <summary>
    /// Shows a row only when its player's current club is this club and the row is flagged first
    /// team, so loaned-out rows are always hidden here; the template is skipped by name.
    /// </summary>
    public void SquadShowFirstTeam()
    {
        Game game = Game.instance;

        int childCount = panel.transform.childCount;
        for (int i = 0; i < childCount; i++)
        {
            if (panel.transform.GetChild(i).name != "PlayerRow")
            {
                GameObject playerclone = panel.transform.GetChild(i).gameObject;

                bool firstTeam = playerclone.transform.GetComponent<PlayerRow>().firstTeam;
                bool onLoan = playerclone.transform.GetComponent<PlayerRow>().onLoan;

                if (Player.GetClubID(playerclone.transform.GetComponent<PlayerRow>().playerID) == clubID)
                {
                    playerclone.SetActive(firstTeam);
                }
                else
                {
                    playerclone.SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// The same club test as the first-team view, but it shows the rows that are not flagged first
    /// team.
    /// </summary>
    public void SquadShowReserveTeam()
    {
        Game game = Game.instance;

        int childCount = panel.transform.childCount;
        for (int i = 0; i < childCount; i++)
        {
            if (panel.transform.GetChild(i).name != "PlayerRow")
            {
                GameObject playerclone = panel.transform.GetChild(i).gameObject;

                bool firstTeam = playerclone.transform.GetComponent<PlayerRow>().firstTeam;
                bool onLoan = playerclone.transform.GetComponent<PlayerRow>().onLoan;

                if (Player.GetClubID(playerclone.transform.GetComponent<PlayerRow>().playerID) == clubID)
                {
                    playerclone.SetActive(!firstTeam);
                }
                else
                {
                    playerclone.SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// Shows only rows whose player's current club differs from clubID. This reads live club data,
    /// so it does not use the row's stored onLoan flag.
    /// </summary>
    public void SquadShowOnLoan()
    {
        Game game = Game.instance;

        int childCount = panel.transform.childCount;
        for (int i = 0; i < childCount; i++)
        {
            if (panel.transform.GetChild(i).name != "PlayerRow")
            {
                GameObject playerclone = panel.transform.GetChild(i).gameObject;

                playerclone.SetActive(Player.GetClubID(playerclone.transform.GetComponent<PlayerRow>().playerID) != clubID);
            }
        }
    }

    /// <summary>
    /// Treats position as a bit mask, so a row is visible when it shares any bit with it. For
    /// example, a mask of 6 (binary 110) shows a row with position 2 and hides one with position 1.
    /// The row for the passed playerID is always hidden.
    /// </summary>
    public void SquadShowPlayersInPos(int position, int playerID)
    {
        int childCount = panel.transform.childCount;
        for (int i = 0; i < childCount; i++)
        {
            if (panel.transform.GetChild(i).name != "PlayerRow")
            {
                GameObject playerclone = panel.transform.GetChild(i).gameObject;

                int playerPos = playerclone.transform.GetComponent<PlayerRow>().playerPosition;

                if (playerID == playerclone.transform.GetComponent<PlayerRow>().playerID)
                {
                    playerclone.SetActive(false);
                }
                else
                {
                    playerclone.SetActive((playerPos & position) != 0);
                }
            }
        }
    }

    /// <summary>
    /// Moves the first 18 lineup IDs of the current user's club to sibling positions 1 through 18,
    /// in lineup order. Every one of those IDs must have a "Player" row in the panel, otherwise
    /// Find returns null and the move fails.
    /// </summary>
    public void SortByLineup()
    {
        for (int i = 0; i < 18; i++)
        {
            int playerId = Game.instance.ManagedClub[Game.instance.g_currUser].Lineup[i];
            panel.transform.Find("Player" + playerId).SetSiblingIndex(i + 1);
        }
    }

    /// <summary>
    /// Only "PlayerName" adds values, so any other column name leaves the list empty and moves no
    /// rows. When isSquadModal is set, only first-team players are sorted. Rows not in the sorted
    /// list, such as loaned-out ones, keep their sibling positions.
    /// </summary>
    public void SquadSortRowsByString(bool accending, string ColumnName)
    {
        Game game = Game.instance;

        int squadClubID = clubID;
        List<int> squadPlayers = ClubPlayer.GetPlayers(squadClubID);

        if (isSquadModal)
        {
            squadPlayers = squadPlayers.Where(Player.GetFirstTeam).ToList();
        }

        Dictionary<int, string> playerValues = new Dictionary<int, string>();

        foreach (int playerID in squadPlayers)
        {
            if (ColumnName == "PlayerName")
            {
                playerValues.Add(playerID, Player.GetName(playerID, false));
            }
        }

        List<KeyValuePair<int, string>> SortedByValue = playerValues.ToList();
        int multiplyer = 1;
        if (!accending)
        {
            multiplyer = -1;
        }
        SortedByValue.Sort(delegate (KeyValuePair<int, string> x, KeyValuePair<int, string> y)
        {
            return multiplyer * x.Value.CompareTo(y.Value);
        });

        for (int i = 0; i < SortedByValue.Count; i++)
        {
            int PlayerID = SortedByValue[i].Key;
            // Positions start at 2, so for example the third sorted player goes to sibling index
            // 4.
            panel.transform.Find("Player" + PlayerID).SetSiblingIndex(i + 2);// Always make sure appear after heading
        }
    }

    /// <summary>
    /// Reads values from squadStats, so ShowPlayerInfo(1) must have filled it for every listed
    /// player; FindIndex returns -1 for a missing player and the indexer then throws. Unlike the
    /// other sorts, this one ignores isSquadModal.
    /// </summary>
    public void SquadSortRowsByStats(bool accending, string ColumnName)
    {
        Game game = Game.instance;

        int squadClubID = clubID;
        List<int> squadPlayers = ClubPlayer.GetPlayers(squadClubID);

        Dictionary<int, float> playerValues = new Dictionary<int, float>();
        foreach (int playerID in squadPlayers)
        {
            // The first row for the player is used, which for a player with several league entries
            // is the entry read under key 0.
            int index = squadStats.FindIndex(x => x[0] == playerID);
            if (ColumnName == "PlayerApp")
            {
                playerValues.Add(playerID, squadStats[index][1]);
            }
            else if (ColumnName == "PlayerGoals")
            {
                playerValues.Add(playerID, squadStats[index][2]);
            }
            else if (ColumnName == "PlayerAss")
            {
                playerValues.Add(playerID, squadStats[index][3]);
            }
            else if (ColumnName == "PlayerMoM")
            {
                playerValues.Add(playerID, squadStats[index][4]);
            }
            else if (ColumnName == "PlayerYC")
            {
                playerValues.Add(playerID, squadStats[index][5]);
            }
            else if (ColumnName == "PlayerRC")
            {
                playerValues.Add(playerID, squadStats[index][6]);
            }
            else if (ColumnName == "PlayerAvg")
            {
                playerValues.Add(playerID, squadStats[index][7]);
            }
        }

        List<KeyValuePair<int, float>> SortedByValue = playerValues.ToList();
        int multiplyer = 1;
        if (!accending)
        {
            multiplyer = -1;
        }
        SortedByValue.Sort(delegate (KeyValuePair<int, float> x, KeyValuePair<int, float> y)
        {
            return multiplyer * x.Value.CompareTo(y.Value);
        });

        for (int i = 0; i < SortedByValue.Count; i++)
        {
            int PlayerID = SortedByValue[i].Key;
            panel.transform.Find("Player" + PlayerID).SetSiblingIndex(i + 2);
        }
    }

    /// <summary>
    /// Builds one integer per player for the chosen column, and an unknown column name leaves the
    /// list empty so no rows move. Attributes are fetched for every player whatever the column is.
    /// For Attack and Defense, a value of -1 sorts as the lowest.
    /// </summary>
    public void SquadSortRowsByInt(bool accending, string ColumnName)
    {
        Game game = Game.instance;

        int squadClubID = clubID;
        List<int> squadPlayers = ClubPlayer.GetPlayers(squadClubID);

        if (isSquadModal)
        {
            squadPlayers = squadPlayers.Where(Player.GetFirstTeam).ToList();
        }

        Dictionary<int, int> playerValues = new Dictionary<int, int>();
        foreach (int playerID in squadPlayers)
        {
            var attributes = Attributes.GetAttributesForDisplay(playerID, null);
            var attack = 0;
            var defense = 0;
            if (attributes.isKeeper)
            {
                attack = attributes.groupedAttrs[1];
                defense = attributes.groupedAttrs[0];
            }
            else
            {
                attack = attributes.groupedAttrs[1];
                defense = attributes.groupedAttrs[0];
            }
            if (ColumnName == "PlayerAge")
            {
                playerValues.Add(playerID, Player.GetAge(playerID));
            }
            else if (ColumnName == "PlayerRating")
            {
                playerValues.Add(playerID, Player.GetRating(playerID));
            }
            else if (ColumnName == "PlayerMoral")
            {
                // Morale, fitness, wage and value are queried with DateTime.MinValue here, while
                // the row labels were filled using the game's current date.
                playerValues.Add(playerID, Player.GetMorale(playerID, DateTime.MinValue));
            }
            else if (ColumnName == "PlayerCondition")
            {
                playerValues.Add(playerID, Player.GetFitness(playerID, DateTime.MinValue));
            }
            else if (ColumnName == "PlayerWage")
            {
                playerValues.Add(playerID, Player.GetWages(playerID, squadClubID, DateTime.MinValue));
            }
            else if (ColumnName == "PlayerValue")
            {
                playerValues.Add(playerID, (int)Player.GetValue(playerID, true, DateTime.MinValue));
            }
            else if (ColumnName == "PlayerNation")
            {
                playerValues.Add(playerID, PlayerData.GetCountryDataID(playerID));
            }
            else if (ColumnName == "Attack")
            {
                playerValues.Add(playerID, attack);
            }
            else if (ColumnName == "Defense")
            {
                playerValues.Add(playerID, defense);
            }
        }

        List<KeyValuePair<int, int>> SortedByValue = playerValues.ToList();
        int multiplyer = 1;
        if (!accending)
        {
            multiplyer = -1;
        }
        SortedByValue.Sort(delegate (KeyValuePair<int, int> x, KeyValuePair<int, int> y)
        {
            return multiplyer * x.Value.CompareTo(y.Value);
        });

        for (int i = 0; i < SortedByValue.Count; i++)
        {
            int PlayerID = SortedByValue[i].Key;
            panel.transform.Find("Player" + PlayerID).SetSiblingIndex(i + 2);
        }
    }

    /// <summary>
    /// Applies the same position-then-rating order used when the rows were created, filtered to
    /// first team when isSquadModal is set. Rows start at sibling index 2 as in the other sorts.
    /// </summary>
    public void SquadSortRowsByPosRating(bool accending)
    {
        Game game = Game.instance;

        int squadClubID = clubID;
        List<int> squadPlayers = Club.GetPlayers(squadClubID);

        if (isSquadModal)
        {
            squadPlayers = squadPlayers.Where(Player.GetFirstTeam).ToList();
        }

        var SortedByValue = SortSquadByPosAndRating(squadPlayers, accending);

        for (int i = 0; i < SortedByValue.Count; i++)
        {
            int PlayerID = SortedByValue[i].Key;
            panel.transform.Find("Player" + PlayerID).SetSiblingIndex(i + 2);// Always make sure appear after heading
        }
    }

    /// <summary>
    /// Switches the rows between the general (0), stats (1) and attributes (2) layouts. Only type 1
    /// reloads data here; types 0 and 2 show columns whose text was filled elsewhere, except that
    /// Attack and Defense are refreshed below for type 2. The header references must already be
    /// set, which happens on screens 9 and 27.
    /// </summary>
    public void ShowPlayerInfo(int infoType)
    {
        GameObject squadContainer = screen.transform.Find("SquadContainer").gameObject;
        switch (infoType)
        {
            case 0://Handled Seperatlly
                {
                    break;
                }
            case 1:
                {
                    populatePlayerStatsData(clubID);
                    break;
                }
            case 2://Handled Seperatlly
                {
                    break;
                }
        }
        // A header stays active only when its sibling index equals infoType, so the three header
        // groups must sit at indexes 0, 1 and 2 in that order under SquadContainer.
        generalHeader.SetActive(generalHeader.transform.GetSiblingIndex() == infoType);
        statsHeader.SetActive(statsHeader.transform.GetSiblingIndex() == infoType);
        attrHeader.SetActive(attrHeader.transform.GetSiblingIndex() == infoType);

        // Starts at child 1, which assumes the template row sits at index 0. Every later child
        // must have a PlayerContent object and a PlayerRow component.
        for (int i = 1; i < panel.transform.childCount; i++)
        {
            GameObject row = panel.transform.GetChild(i).transform.Find("PlayerContent").gameObject;
            int playerID = panel.transform.GetChild(i).GetComponent<PlayerRow>().playerID;

            if (infoType == 1)
            {
                int index = squadStats.FindIndex(y => y[0] == playerID);
                row.transform.Find("PlayerApp").GetComponent<Text>().text = squadStats[index][1] + "";
                row.transform.Find("PlayerGoals").GetComponent<Text>().text = squadStats[index][2] + "";
                row.transform.Find("PlayerAssists").GetComponent<Text>().text = squadStats[index][3] + "";
                row.transform.Find("PlayerMoM").GetComponent<Text>().text = squadStats[index][4] + "";
                row.transform.Find("PlayerYellow").GetComponent<Text>().text = squadStats[index][5] + "";
                row.transform.Find("PlayerRed").GetComponent<Text>().text = squadStats[index][6] + "";
                // An average of exactly 0 is shown as "-". Any other value is shown with two
                // decimals using "N2", so 6.456 becomes "6.46".
                if (squadStats[index][7] == 0f)
                {
                    row.transform.Find("PlayerAvg").GetComponent<Text>().text = "-";
                }
                else
                {
                    row.transform.Find("PlayerAvg").GetComponent<Text>().text = squadStats[index][7].ToString("N2");
                }
            }
            else if (infoType == 2)
            {

                var attributes = Attributes.GetAttributesForDisplay(playerID, null);
                var attack = 0;
                var defense = 0;
                if (attributes.isKeeper)
                {
                    attack = attributes.groupedAttrs[1];
                    defense = attributes.groupedAttrs[0];
                }
                else
                {
                    attack = attributes.groupedAttrs[1];
                    defense = attributes.groupedAttrs[0];
                }

                // -1 marks a value that should not be shown, so the shared hidden-attribute text
                // is used in place of the number.
                if (attack == -1)
                {
                    row.transform.Find("Attack/Text").GetComponent<Text>().text = AttributesFunctions.GetHiddenAttributeDisplayString();
                }
                else
                {
                    row.transform.Find("Attack/Text").GetComponent<Text>().text = attack.ToString();
                }
                if (defense == -1)
                {
                    row.transform.Find("Defense/Text").GetComponent<Text>().text = AttributesFunctions.GetHiddenAttributeDisplayString();
                }
                else
                {
                    row.transform.Find("Defense/Text").GetComponent<Text>().text = defense.ToString();
                }
            }

            // Each column under PlayerContent is shown only if its sibling index is listed for
            // this infoType; for example, type 2 keeps columns 0 to 3 plus 18 and 19. An infoType
            // outside 0 to 2 has no entry in infoToDisplay and throws here.
            foreach (Transform child in row.transform)
            {
                if (infoToDisplay[infoType].Contains(child.GetSiblingIndex()))
                {
                    child.gameObject.SetActive(true);
                }
                else
                {
                    child.gameObject.SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// Maps a header toggle's object name to a sort method and column, and passes isToggled as the
    /// ascending flag. Names with no case do nothing. "Assists" maps to "PlayerAss", the key the
    /// stats sort expects.
    /// </summary>
    public void SortPlayerRows(ToggleButton toggleButton, string toggleName)
    {
        switch (toggleName)
        {
            case "Pos":
                {
                    SquadSortRowsByPosRating(toggleButton.isToggled);
                    break;
                }
            case "Name":
                {
                    SquadSortRowsByString(toggleButton.isToggled, "PlayerName");
                    break;
                }
            case "Rating":
                {
                    SquadSortRowsByInt(toggleButton.isToggled, "PlayerRating");
                    break;
                }
            case "Age":
                {
                    SquadSortRowsByInt(toggleButton.isToggled, "PlayerAge");
                    break;
                }
            case "Nat":
                {
                    SquadSortRowsByInt(toggleButton.isToggled, "PlayerNation");
                    break;
                }
            case "Condition":
                {
                    SquadSortRowsByInt(toggleButton.isToggled, "PlayerCondition");
                    break;
                }
            case "PlayerMoral":
                {
                    SquadSortRowsByInt(toggleButton.isToggled, "PlayerMoral");
                    break;
                }
            case "Value":
                {
                    SquadSortRowsByInt(toggleButton.isToggled, "PlayerValue");
                    break;
                }
            case "Wage":
                {
                    SquadSortRowsByInt(toggleButton.isToggled, "PlayerWage");
                    break;
                }
            case "Appearances":
                {
                    SquadSortRowsByStats(toggleButton.isToggled, "PlayerApp");
                    break;
                }
            case "Goals":
                {
                    SquadSortRowsByStats(toggleButton.isToggled, "PlayerGoals");
                    break;
                }
            case "Assists":
                {
                    SquadSortRowsByStats(toggleButton.isToggled, "PlayerAss");
                    break;
                }
            case "Mom":
                {
                    SquadSortRowsByStats(toggleButton.isToggled, "PlayerMoM");
                    break;
                }
            case "Yellow":
                {
                    SquadSortRowsByStats(toggleButton.isToggled, "PlayerYC");
                    break;
                }
            case "Red":
                {
                    SquadSortRowsByStats(toggleButton.isToggled, "PlayerRC");
                    break;
                }
            case "Att":
                {
                    SquadSortRowsByInt(toggleButton.isToggled, "Attack");
                    break;
                }
            case "Def":
                {
                    SquadSortRowsByInt(toggleButton.isToggled, "Defense");
                    break;
                }
        }
    }

    /// <summary>
    /// Dropdown value 0 shows first team, 1 shows reserves and 2 shows players out on loan; other
    /// values change nothing.
    /// </summary>
    public void ChangeSquadView(Dropdown squadViewDropDown)
    {
        switch (squadViewDropDown.value)
        {
            case 0:
                {
                    SquadShowFirstTeam();
                    break;
                }
            case 1:
                {
                    SquadShowReserveTeam();
                    break;
                }
            case 2:
                {
                    SquadShowOnLoan();
                    break;
                }
        }
    }

    /// <summary>
    /// Changes only the club used by later filters and sorts; rows already drawn for another club
    /// stay until the list is cleared and redrawn.
    /// </summary>
    public void SetClubID(int clubid)
    {
        clubID = clubid;
    }

    /// <summary>
    /// When true, the name, integer and position sorts use only first-team players.
    /// </summary>
    public void SetSquadModalFlag(bool squadModal)
    {
        isSquadModal = squadModal;
    }
    /// <summary>
    /// Replaces the panel that every filter, sort and draw works on. Rows in the old panel are left
    /// untouched.
    /// </summary>
    public void SetPanel(GameObject newPanel)
    {
        panel = newPanel;
    }
}
