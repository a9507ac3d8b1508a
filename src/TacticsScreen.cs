/*
 * Runs the tactics screen for the user's managed club: it draws the pitch formation, bench, squad
 * list, formation picker and the team and player instruction panels, and lets the user rearrange
 * players by dragging shirts. InitTacticsScreen must run first; it points lineup at the club's own
 * Lineup array, so every swap writes through to the club, with indices 0 to 10 on the pitch, 11
 * upward on the bench and -1 marking squad-list rows. Update turns mouse presses into taps, which
 * open a profile card, or drags; a drop calls SwapPlayers, which updates lineup,
 * playersNotInLineup and the five roles (captain, penalty, dead ball, corner, playmaker) before
 * redrawing. The draw methods refresh every slot only while firstDraw, autoPick or redraw is set,
 * and otherwise only slots whose DragDropElement is flagged swapped. Instruction panel buttons
 * write chosen values straight into the club's data.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.Events;
using System.Linq;

/// <summary>
/// As a MonoBehaviour its Update runs each frame while the component is active; the public methods
/// are its entry points, and InitTacticsScreen has to come before the others because it sets
/// tacticsScreen and lineup.
/// </summary>
public class TacticsScreen : MonoBehaviour
{
    public static TacticsScreen instance;
    static UI ui;

    /// <summary>
    /// When true, the bench, squad list and formation refresh code redraws every slot instead of
    /// only those flagged swapped; DrawTacticsScreen sets it back to false at its end.
    /// </summary>
    public bool redraw;
   

    /// <summary>
    /// True only for the span of AutoPickTeam, so the draw methods it triggers treat every slot as
    /// changed.
    /// </summary>
    private bool autoPick;

    /// <summary>
    /// Highest formation ID DrawFormation accepts; IDs above it wrap to 0 and IDs below 0 wrap to
    /// it.
    /// </summary>
    static int formationCount = 27;
    /// <summary>
    /// Holds the same array object as the club's Lineup (arrays are reference types), so every
    /// write here changes the club's stored lineup. Indices 0 to 10 are pitch slots and 11 upward
    /// are bench slots.
    /// </summary>
    int[] lineup;
    /// <summary>
    /// Flipped by ShowPlayerInstructions; while true, dragging is switched off through canDrag.
    /// </summary>
    bool plyInstShown;

    /// <summary>
    /// Image colour of an unselected direction arrow, with alpha 0.25 so it looks faded;
    /// instrColour marks the selected arrow.
    /// </summary>
    Color noInstrColour = new Color(255f, 255f, 255f, 0.25f);
    Color instrColour = Color.yellow;

    /// <summary>
    /// Five sprites chosen by GetMoralSprite from a morale value, from the lowest band to the
    /// highest.
    /// </summary>
    public Sprite veryLowMorale;
    public Sprite lowMorale;
    public Sprite averageMorale;
    public Sprite goodMorale;
    public Sprite veryGoodMorale;
    /// <summary>
    /// Grid cells for the current formation's 11 slots as [column, row] pairs, set by DrawFormation
    /// and read by showBestPositions; entry i belongs to pitch slot i.
    /// </summary>
    int[][] currentPositions;
    GameObject overlayCanvas;
    bool draggingObject;
    /// <summary>
    /// Results of the raycast at the press point; only the first hit is taken as the object to
    /// drag.
    /// </summary>
    RaycastHit2D[] hits2D;
    /// <summary>
    /// Shirt being dragged, from press until release; set back to null after each release.
    /// </summary>
    GameObject objectToDrag;
    GameObject objectToReset;
    Vector3 firstPressCoords;
    float currentTime;
    /// <summary>
    /// Seconds the current press has been held, counted only while draggingObject is true; a
    /// release with a value above 0 and at most 0.2 counts as a tap that opens the profile card.
    /// </summary>
    float pressTime;
    /// <summary>
    /// Name label colours recorded by DrawFormation, in slot order 10 down to 0, so
    /// ResetBestPosition can undo the drag highlighting.
    /// </summary>
    List<Color> currentPositionColours = new List<Color>();
    /// <summary>
    /// True until the first DrawTacticsScreen finishes; while true every draw method refreshes all
    /// slots.
    /// </summary>
    public bool firstDraw = true;

    /// <summary>
    /// First-team club players not in lineup, sorted by rating, backing the squad list rows;
    /// rebuilt only on full redraws and otherwise edited in place by SwapPlayers.
    /// </summary>
    List<int> playersNotInLineup;

    /// <summary>
    /// The pitch is treated as a grid of 7 columns by 9 rows when DrawFormation places shirts.
    /// </summary>
    static int numCols = 7;
    static int numRows = 9;

    /// <summary>
    /// Each frame picks the bench and formation objects for the platform layout, then, when no
    /// modal or hover bar covers the screen, dragging is allowed and no tutorial is running,
    /// handles press, drag and release of player shirts.
    /// </summary>
    void Update()
    {
        GameObject squadInstructions = null;
        GameObject benchInstructions = null;
        GameObject formation = null;
        // Both layouts find the pitch formation in the same place; only the bench sits under a
        // different parent, SquadContainer on mobile and TacticsBG on desktop.
        if (!Game.isDesktop)
        {
            squadInstructions = tacticsScreen.transform.Find("SquadContainer").gameObject;
            benchInstructions = squadInstructions.transform.Find("SubBench").gameObject;
            formation = tacticsScreen.transform.Find("TacticPitch/Formation").gameObject;
        }
        else
        {
            squadInstructions = tacticsScreen.transform.Find("SquadContainer").gameObject;
            benchInstructions = tacticsScreen.transform.Find("TacticsBG/SubBench").gameObject;
            formation = tacticsScreen.transform.Find("TacticPitch/Formation").gameObject;
        }
        // Bench and formation are switched back on every frame the screen is not covered.
        if (!ModalController.Instance().modalPanelActive && !UI.GetInstance().isSecondBarHoverShowing)
        {
            benchInstructions.SetActive(true);
            formation.SetActive(true);
            if (canDrag && !Game.instance.tutorial.IsTutorialActive())
            {


                if (Input.GetMouseButton(0))
                {
                    if (Input.GetMouseButtonDown(0))
                    {
                        // With a zero direction the raycast returns the 2D colliders under the
                        // cursor's world point; the first hit becomes the dragged shirt, and its
                        // anchored position, parent and the press point are saved so it can be put
                        // back on release.
                        hits2D = Physics2D.RaycastAll(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);
                        if (hits2D.Length != 0)
                        {
                            objectToDrag = hits2D[0].transform.gameObject;
                            originalObjectPos = objectToDrag.GetComponent<RectTransform>().anchoredPosition;
                            objectToDrag.GetComponent<DragDropElement>().parentGameObject = objectToDrag.transform.parent.gameObject;
                            originalPressLocation = Input.mousePosition;
                            draggingObject = true;
                        }
                    }
                }
                else
                {
                    // Any frame without the button held ends the drag; this branch also runs on
                    // idle frames, where objectToDrag is null and only the resets at the end take
                    // effect.
                    draggingObject = false;
                    // pressTime only grows while dragging, so a value above 0 and at most 0.2
                    // seconds means the shirt was released quickly, and its player's profile card
                    // opens. Example: a release after 0.15 s shows the card; one after 0.3 s does
                    // not.
                    if (pressTime > 0f && pressTime <= 0.2f)
                    {
                        ModalController.Instance().ShowPlayerProfileModalCard(objectToDrag.GetComponent<DragDropElement>().playerID);
                        pressTime = 0f;
                    }


                    //Use the object just let go off do snap to position
                    if (objectToDrag != null)
                    {
                        // The drop undoes the highlighting, puts the shirt back under its saved
                        // parent as first sibling and restores its saved position and the parent's
                        // size, so the shirt always returns to its slot; a move shows up only
                        // through the redraw of slots with their new players.
                        ResetBestPosition();
                        objectToDrag.transform.SetParent(objectToDrag.GetComponent<DragDropElement>().parentGameObject.transform);
                        objectToDrag.transform.SetAsFirstSibling();
                        //First reset the pos in the gameobject
                        objectToDrag.GetComponent<RectTransform>().anchoredPosition = originalObjectPos;
                        objectToDrag.GetComponent<RectTransform>().sizeDelta = objectToDrag.GetComponent<DragDropElement>().parentGameObject.transform.GetComponent<RectTransform>().sizeDelta;


                        // A second raycast at the release point finds what the shirt was dropped
                        // on; each hit that is a different DragDropElement and passes
                        // PositionsCanSwap is swapped with the dragged one.
                        RaycastHit2D[] hits = Physics2D.RaycastAll(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);
                        if (hits.Length != 0 && !ModalController.Instance().modalPanelActive)
                        {
                            for (int i = 0; i < hits.Length; i++)
                            {
                                if (objectToDrag != hits[i].transform.gameObject && hits[i].transform.GetComponent<DragDropElement>())
                                {
                                    DragDropElement dragPlayer = objectToDrag.GetComponent<DragDropElement>();
                                    DragDropElement hitPlayer = hits[i].transform.GetComponent<DragDropElement>();
                                    if (PositionsCanSwap(dragPlayer.playerID, hitPlayer.playerID, dragPlayer.lineupIndex, hitPlayer.lineupIndex))
                                    {
                                        SwapPlayers(objectToDrag, hits[i].transform.gameObject);
                                    }
                                    

                                    
                                }

                            }
                        }
                    }
                    pressTime = 0f;
                    objectToDrag = null;
                    
                }

                // While the button is held, pressTime accumulates; the shirt only starts to follow
                // the cursor after moving more than 5 pixels from the press point, so small jitter
                // during a tap does not lift it.
                if (draggingObject)
                {
                    pressTime += Time.deltaTime;
                    if (!ModalController.Instance().modalPanelActive && Vector2.Distance(originalPressLocation, Input.mousePosition) > 5f)
                    {
                        
                        // Reparenting to the screen root lifts the shirt out of its slot or bench
                        // container so it can move over the whole screen; the saved parent lets
                        // the release branch restore it.
                        objectToDrag.transform.SetParent(tacticsScreen.transform);
                    

                        // ScreenToWorldPoint uses z as the distance in front of the camera, so the
                        // shirt is placed 10 units in front of it under the cursor.
                        currentMousePos = Input.mousePosition;
                        currentMousePos.z = 10f;
                        currentMousePos = Camera.main.ScreenToWorldPoint(currentMousePos);

                        objectToDrag.transform.position = currentMousePos;
                        
                        // Recolours the pitch name labels every frame of the drag to show how well
                        // the dragged player fits each slot.
                        showBestPositions(objectToDrag.GetComponent<DragDropElement>().playerID);
                    }
                }


            }
        }
    }

    /// <summary>
    /// Allows a swap when both players have the PLAYER_POS_GK bit in their positions, when neither
    /// has it, or when both indices are bench slots (above 10) or squad-list rows (-1). Example: a
    /// player with that bit at index 0 and one without it at index 5 give false, since the bit
    /// tests differ and index 0 is neither above 10 nor -1.
    /// </summary>
    bool PositionsCanSwap(int playerID1, int playerID2, int lineupIx1, int lineupIx2)
    {
        var p1IsOnField = Player.GetPosition(playerID1) & (int)Constants.PlayerPosition.PLAYER_POS_GK;
        var p2IsOnField = Player.GetPosition(playerID2) & (int)Constants.PlayerPosition.PLAYER_POS_GK;
        var canSwap1 = p1IsOnField != 0 && p2IsOnField != 0;
        var canSwap2 = p1IsOnField == 0 && p2IsOnField == 0;
        var canSwap3 = (lineupIx1 > 10 || lineupIx1 == -1 ) && (lineupIx2 > 10 || lineupIx2 == -1);
        return (canSwap1 || canSwap2  || canSwap3);
    }

    /// <summary>
    /// Applies a drop of dragObject onto hitObject, keeping lineup, the squad list and the role
    /// assignments in step, and redraws the affected areas.
    /// </summary>
    void SwapPlayers(GameObject dragObject, GameObject hitObject)
    {
        var dragPlayerDrop = dragObject.GetComponent<DragDropElement>();
        var hitPlayerDrop = hitObject.GetComponent<DragDropElement>();

        var dragPlayerId = dragPlayerDrop.playerID;
        var hitPlayerId = hitPlayerDrop.playerID;
        var dragIx = dragPlayerDrop.lineupIndex;
        var hitIx = hitPlayerDrop.lineupIndex;

        // Read before any state changes, so it reflects the roles as they stand before the swap.
        var shouldSwapDragPlayerInstr = ShouldSwapDragPlayerInstruction(dragPlayerId, hitPlayerId);
        //we attack a player without a lineup index(so they are in the subs bench)
        if (dragIx == -1 && hitIx == -1)
        {
            return;
        }
        // Marking both shirts swapped makes DrawSubs and PopulateSquadList refresh them even
        // without a full redraw; each of those draws clears the flag again.
        dragPlayerDrop.swapped = true;
        hitPlayerDrop.swapped = true;

        //we are swapping two players
        if (dragIx != -1 && hitIx != -1)
        {
            // When one index is on the pitch and the other on the bench, PlayerOffPitch returns
            // the pitch index, and the player in that pitch slot hands every role held to the
            // other player, recorded at that pitch index. Example: dragIx 4 and hitIx 14 give 4,
            // so roles move from the dragged player to the hit player at index 4.
            int playerOffPitch = PlayerOffPitch(dragIx, hitIx);
            if (playerOffPitch == dragIx)
            {
                PlayerInstructionSwap(dragPlayerId, hitPlayerId, dragIx);
            }
            else if (playerOffPitch == hitIx)
            {
                PlayerInstructionSwap(hitPlayerId, dragPlayerId, hitIx);
            }
            else if (shouldSwapDragPlayerInstr)
            {
                CorrectInstructionIndex(dragPlayerId, hitIx, dragIx);
            }
            else
            {
                CorrectInstructionIndex(hitPlayerId, dragIx, hitIx);
            }
            // The lineup entries trade places last, after the role indices were adjusted against
            // the old indices.
            SwapPositions(dragIx, hitIx, dragPlayerId, hitPlayerId);

        }
        //we are swapping a player in the bench with one in the pitch
        //id of the playerId in the list replaces the playerid in the lineup, the actual instruction
        //stays the same
        else
        {
            // One side is in the lineup and the other is a squad-list row (-1): leaveLineup is the
            // lineup index, inLineupId the list player who takes that slot, and leavePlayerId the
            // one who drops to the list. Example: dragIx -1 and hitIx 5 give leaveLineup 5, so the
            // dragged player comes in and the hit player leaves.
            var leaveLineup = dragIx != -1 ? dragIx : hitIx;
            var inLineupId = (leaveLineup == dragIx) ? hitPlayerId : dragPlayerId;
            var leavePlayerId = (inLineupId == dragPlayerId) ? hitPlayerId : dragPlayerId;
            var lineupIx = (leaveLineup == dragIx) ? hitIx : dragIx;
            
            // The outgoing player takes the incoming player's place in playersNotInLineup, so the
            // list keeps its length and order without being rebuilt.
            if(playersNotInLineup.Contains(inLineupId))
            {
                var i = playersNotInLineup.IndexOf(inLineupId);
                playersNotInLineup[i] = leavePlayerId;
            }
            

            // Roles pass from the outgoing player to the incoming one at the same index, then the
            // slot is written and the affected areas redrawn.
            PlayerInstructionSwap(leavePlayerId, inLineupId, leaveLineup);
            ChangePlayerInLineup(leaveLineup, inLineupId);
        }
    }

    /// <summary>
    /// For each of the five roles: if playerIdSwapped holds it by ID, the role index becomes
    /// AddedIx; otherwise, if the role index was AddedIx, it becomes playerSwappedIX, following the
    /// displaced player. Example: a captain moved from index 3 to 7 sets Captain to 7; if someone
    /// else's captain index was 7, it becomes 3. Only the index fields change; the ID fields stay
    /// as they are.
    /// </summary>
    void CorrectInstructionIndex(int playerIdSwapped, int AddedIx, int playerSwappedIX)
    {
        if (playerIdSwapped == Game.instance.ManagedClub[Game.instance.g_currUser].CaptainID)
        {
            Game.instance.ManagedClub[Game.instance.g_currUser].Captain = AddedIx;
        }
        else if (AddedIx == Game.instance.ManagedClub[Game.instance.g_currUser].Captain)
        {
            Game.instance.ManagedClub[Game.instance.g_currUser].Captain = playerSwappedIX;
        }

        if (playerIdSwapped == Game.instance.ManagedClub[Game.instance.g_currUser].PenaltyTakerID)
        {
            Game.instance.ManagedClub[Game.instance.g_currUser].PenaltyTaker = AddedIx;
        }
        else if (AddedIx == Game.instance.ManagedClub[Game.instance.g_currUser].PenaltyTaker)
        {
            Game.instance.ManagedClub[Game.instance.g_currUser].PenaltyTaker = playerSwappedIX;
        }

        if (playerIdSwapped == Game.instance.ManagedClub[Game.instance.g_currUser].DeadballTakerID)
        {
            Game.instance.ManagedClub[Game.instance.g_currUser].DeadballTaker = AddedIx;
        }
        else if (AddedIx == Game.instance.ManagedClub[Game.instance.g_currUser].DeadballTaker)
        {
            Game.instance.ManagedClub[Game.instance.g_currUser].DeadballTaker = playerSwappedIX;
        }

        if (playerIdSwapped == Game.instance.ManagedClub[Game.instance.g_currUser].CornerTakerID)
        {
            Game.instance.ManagedClub[Game.instance.g_currUser].CornerTaker = AddedIx;
        }
        else if (AddedIx == Game.instance.ManagedClub[Game.instance.g_currUser].CornerTaker)
        {
            Game.instance.ManagedClub[Game.instance.g_currUser].CornerTaker = playerSwappedIX;
        }

        if (playerIdSwapped == Game.instance.ManagedClub[Game.instance.g_currUser].PlaymakerID)
        {
            Game.instance.ManagedClub[Game.instance.g_currUser].Playmaker = AddedIx;
        }
        else if (AddedIx == Game.instance.ManagedClub[Game.instance.g_currUser].Playmaker)
        {
            Game.instance.ManagedClub[Game.instance.g_currUser].Playmaker = playerSwappedIX;
        }
    }

    /// <summary>
    /// Returns true when dragPlayerId equals any of the club's Captain, PenaltyTaker,
    /// DeadballTaker, CornerTaker or Playmaker fields, and false otherwise.
    /// </summary>
    bool ShouldSwapDragPlayerInstruction(int dragPlayerId, int hitPlayerId)
    {
        var swapDragPlayerIx = false;
        var managedClub = Game.instance.ManagedClub[Game.instance.g_currUser];
        if (dragPlayerId == managedClub.Captain
            ||  dragPlayerId == managedClub.PenaltyTaker
            || dragPlayerId == managedClub.DeadballTaker
            || dragPlayerId == managedClub.CornerTaker
            || dragPlayerId == managedClub.Playmaker)
        {
            swapDragPlayerIx = true;
            
        }
        return swapDragPlayerIx;
    }


    /// <summary>
    /// Returns the on-pitch index when exactly one of the two indices is a bench slot (above 10).
    /// When both are on the pitch, or both are on the bench, it returns -1.
    /// </summary>
    int PlayerOffPitch(int lineupIxPlayer1, int lineupPlayerIx2)
    {
        // Example: (3, 12) gives 3, (12, 3) gives 3, and (2, 5) gives -1, which sends SwapPlayers
        // on to CorrectInstructionIndex.
        int playerIx = -1;
        if (lineupIxPlayer1 > 10 && lineupPlayerIx2 <= 10)
        {
            playerIx = lineupPlayerIx2;

        }
        else if (lineupPlayerIx2 > 10 && lineupIxPlayer1 <= 10)
        {
            playerIx = lineupIxPlayer1;
        }

        return playerIx;
    }

    /// <summary>
    /// Checks each role ID separately rather than as else-if, so a player holding several roles
    /// passes all of them to playerIdAdded. For each role held it writes the new ID, the slot index
    /// AddedIx and the name shown in the player instructions panel; a player with no role leaves
    /// everything unchanged.
    /// </summary>
    void PlayerInstructionSwap(int playerIdSwapped, int playerIdAdded, int AddedIx)
    {
        GameObject playerInstrPanel = tacticsScreen.transform.Find("PlayerInstructions/Content").gameObject;
        if (playerIdSwapped == Game.instance.ManagedClub[Game.instance.g_currUser].CaptainID)
        {

            Game.instance.ManagedClub[Game.instance.g_currUser].CaptainID = playerIdAdded;
            Game.instance.ManagedClub[Game.instance.g_currUser].Captain = AddedIx;
            playerInstrPanel.transform.Find("Captain/Options/OptionsText").GetComponent<Text>().text = Player.GetName(playerIdAdded);
        }
        if (playerIdSwapped == Game.instance.ManagedClub[Game.instance.g_currUser].PenaltyTakerID)
        {
            playerInstrPanel.transform.Find("PenaltyTaker/Options/OptionsText").GetComponent<Text>().text = Player.GetName(playerIdAdded);
            Game.instance.ManagedClub[Game.instance.g_currUser].PenaltyTakerID = playerIdAdded;
            Game.instance.ManagedClub[Game.instance.g_currUser].PenaltyTaker = AddedIx;
        }
        if (playerIdSwapped == Game.instance.ManagedClub[Game.instance.g_currUser].DeadballTakerID)
        {
            Game.instance.ManagedClub[Game.instance.g_currUser].DeadballTakerID = playerIdAdded;
            Game.instance.ManagedClub[Game.instance.g_currUser].DeadballTaker = AddedIx;
            playerInstrPanel.transform.Find("FreeKicks/Options/OptionsText").GetComponent<Text>().text = Player.GetName(playerIdAdded);
        }
        if (playerIdSwapped == Game.instance.ManagedClub[Game.instance.g_currUser].CornerTakerID)
        {
            Game.instance.ManagedClub[Game.instance.g_currUser].CornerTakerID = playerIdAdded;
            Game.instance.ManagedClub[Game.instance.g_currUser].CornerTaker = AddedIx;
            playerInstrPanel.transform.Find("CornerTaker/Options/OptionsText").GetComponent<Text>().text = Player.GetName(playerIdAdded);
        }
        if (playerIdSwapped == Game.instance.ManagedClub[Game.instance.g_currUser].PlaymakerID)
        {
            Game.instance.ManagedClub[Game.instance.g_currUser].PlaymakerID = playerIdAdded;
            Game.instance.ManagedClub[Game.instance.g_currUser].Playmaker = AddedIx;
            playerInstrPanel.transform.Find("playmaker/Options/OptionsText").GetComponent<Text>().text = Player.GetName(playerIdAdded);
        }
    }

    /// <summary>
    /// Exchanges the two players' lineup entries and always redraws the pitch; the bench is redrawn
    /// only when an index is above 10, since a pitch-to-pitch swap leaves it unchanged.
    /// </summary>
    void SwapPositions(int lineupIndexP1, int lineupIndexP2, int playerID1, int playerID2)
    {
        lineup[lineupIndexP1] = playerID2;
        lineup[lineupIndexP2] = playerID1;
        DrawFormation(Game.instance.ManagedClub[Game.instance.g_currUser].FormationID);
        if (lineupIndexP1 > 10 || lineupIndexP2 > 10)
        {
            DrawSubs();
        }
    
    }

    /// <summary>
    /// Writes one lineup slot, redraws whichever area holds it, then refreshes the squad list,
    /// whose changed row was already edited by SwapPlayers and is redrawn because its swapped flag
    /// is set.
    /// </summary>
    void ChangePlayerInLineup(int lineUpIndex, int playerIdToAdd)
    {
        lineup[lineUpIndex] = playerIdToAdd;
        if (lineUpIndex > 10)
        {
            DrawSubs();
        }
        else
        {
            DrawFormation(Game.instance.ManagedClub[Game.instance.g_currUser].FormationID);
        }
        PopulateSquadList();
    }

    /// <summary>
    /// For each pitch slot whose grid cell shares no bit with the player's positions in
    /// FormationData.g_black_gridpos, finds the lowest Grid_outtapos_multi value over the player's
    /// set position bits and colours the slot's name label: green for 0, the HexToColour colour
    /// below 15, red otherwise. Slots that do share a bit keep their current colour.
    /// </summary>
    void showBestPositions(int playerID)
    {
        var playerPos = Player.GetPosition(playerID);
        
        GameObject tacticsPitch = tacticsScreen.transform.Find("TacticPitch").gameObject;
        GameObject formationGO = tacticsPitch.transform.Find("Formation").gameObject;
        for (int i = 0; i <11; i++)
        {
            
            // The grid tables are indexed [row, column], so y comes before x in the lookups.
            int x = currentPositions[i][0];
            int y = currentPositions[i][1];
            // Starting at 100 means a player with none of the 16 bits set keeps 100 and the slot
            // turns red.
            int bestRating = 100;
            int bitValue = 1;
            if ((playerPos & FormationData.g_black_gridpos[y, x]) == 0 && formationGO.transform.GetChild(i).Find("PlayerShirt/PlayerNameBox/Text") != null)
            {
                var currentPlyrGO = formationGO.transform.GetChild(i).Find("PlayerShirt/PlayerNameBox/Text").gameObject;
                
                // bitValue walks 1, 2, 4 and so on up to bit 15, shifting once per pass after the
                // first, and j is the table layer for that bit. Example: position bits 0b0110 read
                // layers 1 and 2 and keep the smaller value.
                for (int j = 0; j < 16; j++)
                {
                    if (j > 0)
                    {
                        bitValue <<= 1;
                    }

                    if ((playerPos & bitValue) != 0)
                    {
                        var temp = FormationData.Grid_outtapos_multi[j, y, x];
                        if (temp < bestRating)
                        {
                            bestRating = temp;
                        }
                    }
                }
                if (bestRating == 0)
                {
                    //Found a position where the user has more chance of getting better stats
                    currentPlyrGO.GetComponent<Text>().color = Color.green;
                }
                else if (bestRating < 15)
                {
                    currentPlyrGO.GetComponent<Text>().color = Helpers.HexToColour("FF6200FF");
                }
                else
                {
                    currentPlyrGO.GetComponent<Text>().color = Color.red;
                }
            }
        }
    }

    /// <summary>
    /// Puts back the name colours saved by DrawFormation. Colours were stored for slot 10 first and
    /// slot 0 last, so j counts down from the end while child index i counts up from 0. Example:
    /// with 11 colours, child 0 gets entry 10 and child 10 gets entry 0.
    /// </summary>
    void ResetBestPosition()
    {
        int j = currentPositionColours.Count - 1;
        int i = 0;
        while (j >= 0)
        {
            GameObject tacticsPitch = tacticsScreen.transform.Find("TacticPitch").gameObject;
            GameObject formationGO = tacticsPitch.transform.Find("Formation").gameObject;
            if (formationGO.transform.GetChild(i).Find("PlayerShirt/PlayerNameBox/Text") != null)
            {
                var currentPlyrGO = formationGO.transform.GetChild(i).Find("PlayerShirt/PlayerNameBox/Text").gameObject;
                currentPlyrGO.GetComponent<Text>().color = currentPositionColours[j];
            }
            j--;
            i++;


        }
    }

    /// <summary>
    /// Per-slot values collected while drawing the formation: ratings from GetOutOfPosition, morale
    /// and fitness from DrawFormation; DrawFormation clears them first.
    /// </summary>
    List<int> playerRatings = new List<int>();
    List<int> playersMorale = new List<int>();
    List<int> playersFitness = new List<int>();
    int teamRating = 100;
    /// <summary>
    /// Cleared while the player instruction arrows are shown, so Update ignores presses on shirts.
    /// </summary>
    private bool canDrag = true;


    /// <summary>
    /// Screen position of the press, compared with the cursor to decide when a press turns into a
    /// drag.
    /// </summary>
    Vector2 originalPressLocation = new Vector2();

    Vector3 mousePos = new Vector3();
    Vector3 currentMousePos = new Vector3();

    /// <summary>
    /// Anchored position of the shirt at press time, restored on release.
    /// </summary>
    Vector3 originalObjectPos = new Vector3();

    /// <summary>
    /// Root object of the tactics screen, taken from UI.screens in InitTacticsScreen; the Find
    /// lookups in this class start from it.
    /// </summary>
    private GameObject tacticsScreen;

    private GameObject tacticsBG;

    /// <summary>
    /// Runs the club's health check, lets Team.PickTeam fill a temporary team for the current
    /// formation and date, then copies its first 18 lineup entries over lineup. For the 11 pitch
    /// slots, roles held by the outgoing player pass to the incoming one at the same index before
    /// the slot is overwritten, because PlayerInstructionSwap matches on the outgoing player's ID.
    /// The whole screen is then redrawn with autoPick set, so every slot refreshes.
    /// </summary>
    public void AutoPickTeam()
    {
        var clubID = Game.GetCurrentUserClubID();
        Game.instance.MatchClubsSquadHealthCheck(new int[] { clubID }, Club.GetAssociationID(clubID), -1, -1);

        autoPick = true;
        Team tempTeam = new Team();
        tempTeam.clubid = clubID;
        Team.PickTeam(tempTeam, Game.instance.ManagedClub[Game.instance.g_currUser].FormationID, Game.instance.CurrentDate, 0, -1, -1, true);

        // Indexes 0 to 17 in both arrays, so lineup needs at least 18 entries: 11 pitch slots and
        // 7 bench slots.
        for (int i = 0; i < 18; i++)
        {
            if (i < 11)
            {
                PlayerInstructionSwap(lineup[i], tempTeam.lineup[i], i);
            }
            lineup[i] = tempTeam.lineup[i];
            
        }
        DrawTacticsScreen();
        autoPick = false;
    }

    /// <summary>
    /// Both Update and DrawTacticsScreen use tacticsScreen and lineup, so this has to run before
    /// them.
    /// </summary>
    public void InitTacticsScreen()
    {
        lineup = Game.instance.ManagedClub[Game.instance.g_currUser].Lineup;
        tacticsScreen = UI.screens[Constants.TACTICS_SCREEN];
    }

    /// <summary>
    /// Full draw: translates labels, rebinds the auto-pick button, works toward a minimum first
    /// team, auto-picks when any lineup slot is empty, then draws every area and clears firstDraw
    /// and redraw, so later partial draws refresh only changed slots.
    /// </summary>
    public void DrawTacticsScreen()
    {
        Translation.TranslateTacticsScreen(this.gameObject);

        // Removing listeners first keeps repeated draws from stacking several AutoPickTeam calls
        // on one click.
        tacticsScreen.transform.Find("AutoPickButton").GetComponent<Button>().onClick.RemoveAllListeners();
        tacticsScreen.transform.Find("AutoPickButton").GetComponent<Button>().onClick.AddListener(() => AutoPickTeam());

        bool mustPickTeam = false;

        // When the club fails Player.checkMinFirstTeam, walks the players not marked first team,
        // calling Player.SetFirstTeam with false on each, and stops as soon as the check passes.
        if (!Player.checkMinFirstTeam(Game.instance.ManagedClub[Game.instance.g_currUser].ClubID))
        {
            List<int> squadAllId = ClubPlayer.GetPlayers(Game.instance.ManagedClub[Game.instance.g_currUser].ClubID);
            for (int i = 0; i < squadAllId.Count; ++i)
            {
                if (Player.GetFirstTeam(squadAllId[i]))
                    continue;

                Player.SetFirstTeam(squadAllId[i], false);
                if (Player.checkMinFirstTeam(Game.instance.ManagedClub[Game.instance.g_currUser].ClubID))
                {
                    break;
                }
            }
        }

        // A player ID of 0 counts as an empty slot, and one is enough to trigger a full auto-pick.
        for (int i = 0; i < lineup.Length; i++)
        {
            if (lineup[i] == 0)
            {
                mustPickTeam = true;
                break;
            }
        }

        if (mustPickTeam)
        {
            // AutoPickTeam calls DrawTacticsScreen itself, so on this path the screen is drawn
            // inside that call and once more below, the second time with firstDraw and redraw
            // already false.
            AutoPickTeam();
        }

        DrawSquadList();
        DrawFormation(Game.instance.ManagedClub[Game.instance.g_currUser].FormationID);
        DrawSubs();
        DrawFormationOptions();
        DrawPlayerInstructions();
        DrawTeamInstructions();
        firstDraw = false;
        redraw = false;
    }

    void DrawSquadList()
    {
        PopulateSquadList();

    }

    /// <summary>
    /// Refreshes bench slots, mapping lineup index l from 11 upward to bench child y = l - 11. A
    /// slot is redrawn only when its shirt is flagged swapped or a full redraw is under way; the
    /// desktop layout goes to DesktopDrawSubs, which reads a different bench path.
    /// </summary>
    void DrawSubs()
    {

        if (!Game.isDesktop)
        {
            GameObject subsBench = tacticsScreen.transform.Find("SquadContainer/SubBench").gameObject;
            int l = 11;
            int y = 0;
            while (l < lineup.Length)
            {
                GameObject currentPlyrGO = subsBench.transform.GetChild(y).gameObject;
                if (currentPlyrGO.transform.Find("PlayerShirt").GetComponent<DragDropElement>().swapped || firstDraw || autoPick || redraw)
                {

                    int currentPlayerID = lineup[l];
                    bool isInjured = Player.IsInjured(currentPlayerID, Game.instance.CurrentDate);
                    bool isSuspended = IsPlayerSuspended(currentPlayerID);
                    int position = PlayerData.GetPreferredPosition(currentPlayerID);
                    // The shirt is coloured green when the preferred position has the
                    // PLAYER_POS_GK bit, and in the club's first home colour otherwise.
                    bool isInPreferedPosition = (position & (int)Constants.PlayerPosition.PLAYER_POS_GK) != 0;

                    PlayerAttributes attrs = Attributes.GetAttributesForDisplay(currentPlayerID);

                    currentPlyrGO.name = "Player" + currentPlayerID;
                    currentPlyrGO.transform.Find("Injured").gameObject.SetActive(isInjured);
                    currentPlyrGO.transform.Find("Suspended").gameObject.SetActive(isSuspended);

                    // The fitness bar turns red for injured players and has a maximum of 100, so
                    // fitness is shown as a percentage of the bar.
                    currentPlyrGO.transform.Find("PlayerShirt/progbar/Image").GetComponent<Image>().color = (isInjured) ? Color.red : Helpers.HexToColour("4CB439FF");
                    currentPlyrGO.transform.Find("PlayerShirt/progbar").GetComponent<ProgressBar>().currentAmount = (int)Player.GetFitness(currentPlayerID, Game.instance.CurrentDate);
                    currentPlyrGO.transform.Find("PlayerShirt/progbar").GetComponent<ProgressBar>().maxAmount = 100;
                    // The DragDropElement's playerID and lineupIndex are what Update,
                    // PositionsCanSwap and SwapPlayers read to know who a shirt shows and which
                    // slot it fills.
                    currentPlyrGO.transform.Find("PlayerShirt").GetComponent<DragDropElement>().playerID = currentPlayerID;
                    currentPlyrGO.transform.Find("PlayerShirt").GetComponent<DragDropElement>().lineupIndex = l;
                    currentPlyrGO.transform.Find("PlayerShirt/progbar/pointstext").GetComponent<Text>().text = ((int)Player.GetFitness(currentPlayerID, Game.instance.CurrentDate)).ToString() + "%";
                    currentPlyrGO.transform.Find("PlayerShirt/PlayerNameBox/Text").GetComponent<Text>().text = Player.GetShortName(currentPlayerID);
                    currentPlyrGO.transform.Find("PlayerShirt/PlayerRatingAttack/PlayerRating").GetComponent<Text>().text = (isInPreferedPosition) ? attrs.groupedAttrs[(int)GroupedOutfieldAttributes.Attack].ToString() : attrs.groupedAttrs[(int)GroupedOutfieldAttributes.Attack].ToString();
                    currentPlyrGO.transform.Find("PlayerShirt/PlayerRatingDefence/PlayerRating").GetComponent<Text>().text = (isInPreferedPosition) ? attrs.groupedAttrs[(int)GroupedOutfieldAttributes.Defense].ToString() : attrs.groupedAttrs[(int)GroupedOutfieldAttributes.Defense].ToString();
                    currentPlyrGO.transform.Find("PlayerShirt/PlayerMoral/Moral").GetComponent<Image>().sprite = GetMoralSprite(Player.GetMorale(currentPlayerID, Game.instance.CurrentDate));
                    currentPlyrGO.transform.Find("PlayerShirt/Pos").GetComponent<Text>().text = Helpers.GetPlayerPositionString(position);
                    currentPlyrGO.transform.Find("PlayerShirt").GetComponent<Image>().color = (isInPreferedPosition) ? Color.green : Helpers.HexToColour(Game.instance.g_ClubData[Game.instance.ManagedClub[Game.instance.g_currUser].ClubID].HomeColour1);
                    // Clearing the flag means later partial draws skip this slot until another
                    // swap marks it again.
                    currentPlyrGO.transform.Find("PlayerShirt").GetComponent<DragDropElement>().swapped = false;
                }



                l++;
                y++;
            }
        }
        else
        {
            DesktopDrawSubs();
        }
    }

    /// <summary>
    /// Same bench refresh as the mobile branch of DrawSubs, reading the bench slots under
    /// TacticsBG/SubBench.
    /// </summary>
    void DesktopDrawSubs()
    {
        GameObject subsBench = tacticsScreen.transform.Find("TacticsBG/SubBench").gameObject;
        int l = 11;
        int y = 0;
        while (l < lineup.Length)
        {
            GameObject currentPlyrGO = subsBench.transform.GetChild(y).gameObject;
            if (currentPlyrGO.transform.Find("PlayerShirt").GetComponent<DragDropElement>().swapped || firstDraw || autoPick || redraw)
            {

                int currentPlayerID = lineup[l];
                bool isInjured = Player.IsInjured(currentPlayerID, Game.instance.CurrentDate);
                bool isSuspended = IsPlayerSuspended(currentPlayerID);
                int position = PlayerData.GetPreferredPosition(currentPlayerID);
                bool isInPreferedPosition = (position & (int)Constants.PlayerPosition.PLAYER_POS_GK) != 0;

                PlayerAttributes attrs = Attributes.GetAttributesForDisplay(currentPlayerID);

                currentPlyrGO.name = "Player" + currentPlayerID;
                currentPlyrGO.transform.Find("Injured").gameObject.SetActive(isInjured);
                currentPlyrGO.transform.Find("Suspended").gameObject.SetActive(isSuspended);

                currentPlyrGO.transform.Find("PlayerShirt/progbar/Image").GetComponent<Image>().color = (isInjured) ? Color.red : Helpers.HexToColour("4CB439FF");
                currentPlyrGO.transform.Find("PlayerShirt/progbar").GetComponent<ProgressBar>().currentAmount = (int)Player.GetFitness(currentPlayerID, Game.instance.CurrentDate);
                currentPlyrGO.transform.Find("PlayerShirt/progbar").GetComponent<ProgressBar>().maxAmount = 100;
                currentPlyrGO.transform.Find("PlayerShirt").GetComponent<DragDropElement>().playerID = currentPlayerID;
                currentPlyrGO.transform.Find("PlayerShirt").GetComponent<DragDropElement>().lineupIndex = l;
                currentPlyrGO.transform.Find("PlayerShirt/progbar/pointstext").GetComponent<Text>().text = ((int)Player.GetFitness(currentPlayerID, Game.instance.CurrentDate)).ToString() + "%";
                currentPlyrGO.transform.Find("PlayerShirt/PlayerNameBox/Text").GetComponent<Text>().text = Player.GetShortName(currentPlayerID);
                currentPlyrGO.transform.Find("PlayerShirt/PlayerRatingAttack/PlayerRating").GetComponent<Text>().text = (isInPreferedPosition) ? attrs.groupedAttrs[(int)GroupedOutfieldAttributes.Attack].ToString() : attrs.groupedAttrs[(int)GroupedOutfieldAttributes.Attack].ToString();
                currentPlyrGO.transform.Find("PlayerShirt/PlayerRatingDefence/PlayerRating").GetComponent<Text>().text = (isInPreferedPosition) ? attrs.groupedAttrs[(int)GroupedOutfieldAttributes.Defense].ToString() : attrs.groupedAttrs[(int)GroupedOutfieldAttributes.Defense].ToString();
                currentPlyrGO.transform.Find("PlayerShirt/PlayerMoral/Moral").GetComponent<Image>().sprite = GetMoralSprite(Player.GetMorale(currentPlayerID, Game.instance.CurrentDate));
                currentPlyrGO.transform.Find("PlayerShirt/Pos").GetComponent<Text>().text = Helpers.GetPlayerPositionString(position);
                currentPlyrGO.transform.Find("PlayerShirt").GetComponent<Image>().color = (isInPreferedPosition) ? Color.green : Helpers.HexToColour(Game.instance.g_ClubData[Game.instance.ManagedClub[Game.instance.g_currUser].ClubID].HomeColour1);
                currentPlyrGO.transform.Find("PlayerShirt").GetComponent<DragDropElement>().swapped = false;
            }



            l++;
            y++;
        }
    }

    /// <summary>
    /// Shows up to seven squad-list rows. On a full redraw it rebuilds playersNotInLineup from the
    /// club's players minus lineup, keeps only first-team players and sorts with
    /// CustomSort.SortByRatingDesc; otherwise it reuses the list as SwapPlayers left it. A row is
    /// refreshed only if flagged swapped or on a full redraw, and rows without a player are hidden.
    /// </summary>
    void PopulateSquadList()
    {
        GameObject playerList = tacticsScreen.transform.Find("SquadContainer/SquadPanel").gameObject;
        if (firstDraw || autoPick || redraw)
        {
            List<int> fullPlayersIndexes = new List<int>();
            // Except is a set difference, so it also drops duplicate IDs and removes any player
            // anywhere in lineup, bench slots included.
            playersNotInLineup = ClubPlayer.GetPlayers(Game.instance.ManagedClub[Game.instance.g_currUser].ClubID).Except(lineup).ToList();
            playersNotInLineup = playersNotInLineup.Where(i => Player.GetStatus(i).firstTeam == true).ToList();
            playersNotInLineup.Sort(CustomSort.SortByRatingDesc);
        }
       for (int i = 0; i < playersNotInLineup.Count; i++)
        {

            int playerId = playersNotInLineup[i];
            bool isInjured = Player.IsInjured(playerId, Game.instance.CurrentDate);
            int position = PlayerData.GetPreferredPosition(playerId);
            bool isInPreferedPosition = (position & (int)Constants.PlayerPosition.PLAYER_POS_GK) != 0;

            PlayerAttributes attrs = Attributes.GetAttributesForDisplay(playerId);
            bool isSuspended = IsPlayerSuspended(playerId);

            // Rows are filled only for the first seven list entries; players after them stay in
            // the list without a row.
            if (i < 7)
            {
                GameObject currentSquadPlayer = playerList.transform.GetChild(i).gameObject;
                if (currentSquadPlayer.transform.Find("PlayerShirt").GetComponent<DragDropElement>().swapped || firstDraw || autoPick || redraw)
                {
                    

                    currentSquadPlayer.name = "Player" + playerId;
                    currentSquadPlayer.transform.Find("Injured").gameObject.SetActive(isInjured);
                    currentSquadPlayer.transform.Find("Suspended").gameObject.SetActive(isSuspended);

                    currentSquadPlayer.transform.Find("PlayerShirt/progbar/Image").GetComponent<Image>().color = (isInjured) ? Color.red : Helpers.HexToColour("4CB439FF");
                    currentSquadPlayer.transform.Find("PlayerShirt/progbar").GetComponent<ProgressBar>().currentAmount = (int)Player.GetFitness(playerId, Game.instance.CurrentDate);
                    currentSquadPlayer.transform.Find("PlayerShirt/progbar").GetComponent<ProgressBar>().maxAmount = 100;
                    currentSquadPlayer.transform.Find("PlayerShirt").GetComponent<DragDropElement>().playerID = playerId;
                    // A lineupIndex of -1 marks a squad-list row, which SwapPlayers and
                    // PositionsCanSwap read as not in the lineup.
                    currentSquadPlayer.transform.Find("PlayerShirt").GetComponent<DragDropElement>().lineupIndex = -1;
                    currentSquadPlayer.transform.Find("PlayerShirt/progbar/pointstext").GetComponent<Text>().text = ((int)Player.GetFitness(playerId, Game.instance.CurrentDate)).ToString() + "%";
                    currentSquadPlayer.transform.Find("PlayerShirt/PlayerNameBox/Text").GetComponent<Text>().text = Player.GetShortName(playerId);
                    currentSquadPlayer.transform.Find("PlayerShirt/PlayerRatingAttack/PlayerRating").GetComponent<Text>().text = (isInPreferedPosition) ? attrs.groupedAttrs[(int)GroupedOutfieldAttributes.Attack].ToString() : attrs.groupedAttrs[(int)GroupedOutfieldAttributes.Attack].ToString();
                    currentSquadPlayer.transform.Find("PlayerShirt/PlayerRatingDefence/PlayerRating").GetComponent<Text>().text = (isInPreferedPosition) ? attrs.groupedAttrs[(int)GroupedOutfieldAttributes.Defense].ToString() : attrs.groupedAttrs[(int)GroupedOutfieldAttributes.Defense].ToString();
                    currentSquadPlayer.transform.Find("PlayerShirt").GetComponent<Image>().color = (isInPreferedPosition) ? Color.green : Helpers.HexToColour(Game.instance.g_ClubData[Game.instance.ManagedClub[Game.instance.g_currUser].ClubID].HomeColour1);
                    currentSquadPlayer.transform.Find("PlayerShirt/PlayerMoral/Moral").GetComponent<Image>().sprite = GetMoralSprite(Player.GetMorale(playerId, Game.instance.CurrentDate));
                    currentSquadPlayer.transform.Find("PlayerShirt/Pos").GetComponent<Text>().text = Helpers.GetPlayerPositionString(position);
                    currentSquadPlayer.transform.Find("PlayerShirt").GetComponent<DragDropElement>().swapped = false;
                    // Reactivates a row that the hiding loop below may have switched off on an
                    // earlier draw.
                    currentSquadPlayer.SetActive(true);
                }
                
            }
        }
        // With fewer than seven list players the remaining rows are hidden. Example: 4 players
        // hide rows 4, 5 and 6; seven or more hide none.
        for (int i = playersNotInLineup.Count; i < 7; i++)
        {
            playerList.transform.GetChild(i).gameObject.SetActive(false);
            
        }
    }

    /// <summary>
    /// Places and fills the 11 pitch shirts for formationID, first wrapping it into 0 to
    /// formationCount and saving it as the club's formation. Slots are drawn from 10 down to 0,
    /// child i showing lineup[i] at its grid cell from the formation table; the per-slot lists are
    /// cleared first so they describe only this draw.
    /// </summary>
    void DrawFormation(int formationID)
    {
        if (formationID > formationCount)
        {
            formationID = 0;
        }
        else if (formationID < 0)
        {
            formationID = formationCount;
        }
        playerRatings.Clear();
        playersMorale.Clear();
        playersFitness.Clear();
        currentPositionColours.Clear();
        // Writing the wrapped ID back keeps the club's formation equal to what the pitch shows;
        // DrawFormationOptions reads this value to tick the current formation.
        Game.instance.ManagedClub[Game.instance.g_currUser].FormationID = formationID;
        GameObject tacticsPitch = tacticsScreen.transform.Find("TacticPitch").gameObject;
        GameObject formationGO = tacticsPitch.transform.Find("Formation").gameObject;
        Vector2 pitchSize = formationGO.GetComponent<RectTransform>().sizeDelta;

        // stepTileX is half a tile, since a tile is the width divided by 7 columns, so a shirt in
        // column c sits at c * tile + half, the tile's centre. Example: width 700 gives tiles of
        // 100 and stepTileX 50, so column 3 lands at 350. Rows work the same way with 9 tiles over
        // the height.
        float stepTileX = pitchSize.x / (numCols) / 2f;
        float stepTileY = pitchSize.y / (numRows) / 2f;
        float startY = stepTileX;

        for (int i = 10; i >= 0; i--)
        {
            int[] formationValues = FormationData.g_formations[formationID][i];
            currentPositions = FormationData.g_formations[formationID];
            var formPosX = currentPositions[i][0];
            var formPosY = currentPositions[i][1];
            // Formation columns are mirrored before placement (6 becomes 0, 5 becomes 1 and so
            // on), while rows are used as stored.
            int posX = SwitchPosXFormationData(formationValues[0]);
            int playerID = lineup[i];
            int playerIndtruction = Game.instance.ManagedClub[Game.instance.g_currUser].PlyrInst[i];

            bool isInjured = Player.IsInjured(playerID, Game.instance.CurrentDate);
            bool isSuspended = IsPlayerSuspended(playerID);
            int playerPos = Player.GetPosition(playerID);
            string position = getFormationPositionName(formationValues);
            bool isInPreferedPosition = (playerPos & (int)Constants.PlayerPosition.PLAYER_POS_GK) != 0;

            PlayerAttributes attrs = Attributes.GetAttributesForDisplay(playerID);

            playersFitness.Add(Player.GetFitness(playerID, Game.instance.CurrentDate));
            playersMorale.Add(Player.GetMorale(playerID, Game.instance.CurrentDate));
            GameObject currentPlayerGO = formationGO.transform.GetChild(i).gameObject;
            currentPlayerGO.transform.name = "Player" + playerID;
            currentPlayerGO.GetComponent<RectTransform>().anchoredPosition = new Vector2((stepTileX * 2f) * posX  + stepTileX, (stepTileY * 2f) * formationValues[1] + stepTileY);
            currentPlayerGO.transform.Find("Injured").gameObject.SetActive(isInjured);
            currentPlayerGO.transform.Find("Suspended").gameObject.SetActive(isSuspended);
            currentPlayerGO.transform.Find("PlayerShirt/progbar/Image").GetComponent<Image>().color = (isInjured) ? Color.red : Helpers.HexToColour("4CB439FF");
            currentPlayerGO.transform.Find("PlayerShirt/progbar").GetComponent<ProgressBar>().currentAmount = (int)Player.GetFitness(playerID, Game.instance.CurrentDate);
            currentPlayerGO.transform.Find("PlayerShirt/progbar").GetComponent<ProgressBar>().maxAmount = 100;
            currentPlayerGO.transform.Find("PlayerShirt/progbar/pointstext").GetComponent<Text>().text = ((int)Player.GetFitness(playerID, Game.instance.CurrentDate)).ToString() + "%";
            // The name colour comes from GetOutOfPosition, which also appends the slot's fit
            // rating to playerRatings.
            currentPlayerGO.transform.Find("PlayerShirt/PlayerNameBox/Text").GetComponent<Text>().color = GetOutOfPosition(playerPos, formPosX, formPosY);
            currentPlayerGO.transform.Find("PlayerShirt/PlayerNameBox/Text").GetComponent<Text>().text = Player.GetShortName(playerID);
            currentPlayerGO.transform.Find("PlayerShirt/PlayerRatingAttack/PlayerRating").GetComponent<Text>().text = (isInPreferedPosition) ? attrs.groupedAttrs[(int)GroupedOutfieldAttributes.Attack].ToString() : attrs.groupedAttrs[(int)GroupedOutfieldAttributes.Attack].ToString();
            currentPlayerGO.transform.Find("PlayerShirt/PlayerRatingDefence/PlayerRating").GetComponent<Text>().text = (isInPreferedPosition) ? attrs.groupedAttrs[(int)GroupedOutfieldAttributes.Defense].ToString() : attrs.groupedAttrs[(int)GroupedOutfieldAttributes.Defense].ToString();
            currentPlayerGO.transform.Find("PlayerShirt/PlayerMoral/Moral").GetComponent<Image>().sprite = GetMoralSprite(Player.GetMorale(playerID, Game.instance.CurrentDate));
            currentPlayerGO.transform.Find("PlayerShirt/Pos").GetComponent<Text>().text = position;
            currentPlayerGO.transform.Find("PlayerShirt").GetComponent<DragDropElement>().playerID = playerID;
            currentPlayerGO.transform.Find("PlayerShirt").GetComponent<DragDropElement>().lineupIndex = i;
            // Slot 0's shirt is green; every other slot uses the club's first home colour.
            currentPlayerGO.transform.Find("PlayerShirt").GetComponent<Image>().color = (i == 0) ? Color.green : Helpers.HexToColour(Game.instance.g_ClubData[Game.instance.ManagedClub[Game.instance.g_currUser].ClubID].HomeColour1);

            // Saved after the colour is set, so the list holds the fit colours that
            // ResetBestPosition restores after a drag.
            currentPositionColours.Add(currentPlayerGO.transform.Find("PlayerShirt/PlayerNameBox/Text").GetComponent<Text>().color);
        }
        formationGO.SetActive(true);
    }


    

    /// <summary>
    /// Looks up the position label by [row, column] from the raw, unmirrored formation values.
    /// </summary>
    string getFormationPositionName(int[] formationValues)
    {
        string position = string.Empty;
        position = Tactics.formationPositionNames[formationValues[1],formationValues[0]];
        return position;
    }

    /// <summary>
    /// Finds the lowest Grid_outtapos_multi value at cell (x, y) among the player's 16 position
    /// bits, starting from 100, records 100 minus that value in playerRatings, and maps it to a
    /// colour: white for 0, the HexToColour colour below 15, red otherwise. Example: a best value
    /// of 10 records 90 and gives the HexToColour colour; no set bits records 0 and gives red.
    /// </summary>
    Color GetOutOfPosition(int playerPos, int x, int y)
    {
        int bitValue = 1;
        int bestRating = 100;

        for (int i = 0; i < 16; i++)
        {
            if (i > 0)
            {
                bitValue <<= 1;
            }

            if ((playerPos & bitValue) != 0)
            {
                var temp = FormationData.Grid_outtapos_multi[i, y, x];
                if (temp < bestRating)
                {
                    bestRating = temp;
                }
            }
        }
        var teamRating = 100 - bestRating;
        playerRatings.Add(teamRating);

        if (bestRating == 0)
        {
            return Color.white;
        }
        else if (bestRating < 15)
        {
            return Helpers.HexToColour("FF6200FF");
        }
        else
        {
            return Color.red;
        }
    }

    /// <summary>
    /// Mirrors a column on the 7-wide grid, returning 6 minus posX for 0 to 6; any other value maps
    /// to 0. Example: 1 gives 5.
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
            default:
                return 0;

        }
    }

    /// <summary>
    /// Builds the formation picker once: clones are made only while the template box is its
    /// parent's only child, one per formation with slot data, so later calls just hide the template
    /// again.
    /// </summary>
    void DrawFormationOptions()
    {
        GameObject formationInstructions = tacticsScreen.transform.Find("FormationOptions").gameObject;
        GameObject formationBox = formationInstructions.transform.Find("FormationContent/ScrollView/FormationPanel/FormationBox").gameObject;
        int currFormation = Game.instance.ManagedClub[Game.instance.g_currUser].FormationID;
        if (formationBox.transform.parent.childCount == 1)
        {
            for (int i = 0; i < FormationData.g_formations.Length; i++)
            {
                if (FormationData.g_formations[i].Length > 0)
                {
                    // A copy of i per iteration, because a for loop's variable is shared by every
                    // closure created in the loop; without the copy each listener would see the
                    // final value of i.
                    var j = i;
                    var boxClone = Instantiate(formationBox);
                    boxClone.transform.SetParent(formationBox.transform.parent);
                    boxClone.transform.localScale = formationBox.transform.localScale;
                    boxClone.name = "Formation " + i;
                    boxClone.transform.Find("FormationTitle").GetComponentInChildren<Text>().text = FormationData.GetName(i);
                    // Turning a box on gives it the selected colour and turning it off the
                    // unselected one; either way DrawFormation(j) runs and a pending tutorial step
                    // is completed.
                    boxClone.GetComponent<Toggle>().onValueChanged.AddListener(delegate (bool value) {
                        if (value)
                        {
                            boxClone.GetComponent<Image>().color = Helpers.HexToColour("4CB439FF");
                        }
                        else
                        {
                            boxClone.GetComponent<Image>().color = Helpers.HexToColour("323232FF");
                        }
                        DrawFormation(j);
                        if (Game.instance.tutorial.IsWaitingForAction())
                        {
                            Game.instance.tutorial.CompleteAction();
                        }
                    });
                    if (j == currFormation)
                    {
                        // Setting isOn fires onValueChanged when the value changes, so this also
                        // runs the listener above and draws the current formation.
                        boxClone.GetComponent<Toggle>().isOn = true;
                    }

                    boxClone.SetActive(true);
                }
            }
        }
        // The template stays hidden; only the clones are shown.
        formationBox.SetActive(false);
    }

    #region playerInstructions

    /// <summary>
    /// Flips the arrows view on or off and disables shirt dragging while it is on. For each pitch
    /// child with a Directions object, each arrow toggle is rebound to SetInstructions with
    /// instruction j + 1 and the child's index as the lineup slot, and enabled only while the view
    /// is shown; unselected arrows are hidden when the view closes, selected ones stay visible.
    /// </summary>
    void ShowPlayerInstructions()
    {
        plyInstShown = !plyInstShown;
        canDrag = !plyInstShown;
        GameObject formation = tacticsScreen.transform.Find("TacticPitch/Formation").gameObject;
        for (int i = 0; i < formation.transform.childCount; ++i)
        {
            Transform directions = formation.transform.GetChild(i).transform.Find("Directions");
            if (directions != null)
            {
                // Copied per iteration so each listener keeps its own slot index.
                int lineupIx = i;
                for (int j = 0; j < directions.transform.childCount; j++)
                {
                    var child = directions.transform.GetChild(j);
                    int instruction = j + 1;
                    // Listeners are cleared first because this method runs on every open and
                    // close, and would otherwise stack duplicates.
                    child.GetComponent<Toggle>().onValueChanged.RemoveAllListeners();
                    child.GetComponent<Toggle>().onValueChanged.AddListener(delegate (bool value) {

                        SetInstructions(value, child.gameObject, instruction, lineupIx);
                    });
                    child.GetComponent<Toggle>().enabled = plyInstShown;
                    if (!child.GetComponent<Toggle>().isOn)
                    {
                        child.gameObject.SetActive(plyInstShown);
                    }

                }
            }
            
        }

    }

    /// <summary>
    /// Stores the arrow's instruction number in the club's PlyrInst for that slot when turned on
    /// and 0 when turned off, colouring the arrow to match.
    /// </summary>
    void SetInstructions(bool value, GameObject playerInstrGO, int instruction, int lineupIx)
    {
        if (value)
        {
            playerInstrGO.transform.GetComponent<Image>().color = instrColour;
            Game.instance.ManagedClub[Game.instance.g_currUser].PlyrInst[lineupIx] = instruction;
        }
        else
        {
            playerInstrGO.transform.GetComponent<Image>().color = noInstrColour;
            Game.instance.ManagedClub[Game.instance.g_currUser].PlyrInst[lineupIx] = 0;
        }
       
    }

    /// <summary>
    /// Shows and ticks the Up arrow for instruction 1 and the Down arrow for 2; any other value
    /// leaves both arrows as they are.
    /// </summary>
    void FillDirectionIndicators(int instruction, GameObject playerDirections)
    {
        if (instruction == 1) //Up instructions
        {
            
            playerDirections.transform.Find("Up").gameObject.SetActive(true);
            playerDirections.transform.Find("Down").gameObject.SetActive(false);
            playerDirections.transform.Find("Up").GetComponent<Toggle>().isOn = true;
        }
        else if (instruction == 2)
        {
            playerDirections.transform.Find("Up").gameObject.SetActive(false);
            playerDirections.transform.Find("Down").gameObject.SetActive(true);
            playerDirections.transform.Find("Down").GetComponent<Toggle>().isOn = true;
        }
    }
    #endregion
    #region teaminstructions
    /// <summary>
    /// Copies the club's six team style values into the curr fields, shows their translated names
    /// and binds left and right buttons that step through each style table and write the new value
    /// straight back to the club.
    /// </summary>
    void DrawTeamInstructions()
    {
        GameObject teamInstructionsPanel = tacticsScreen.transform.Find("TeamInstructions/Content/TeamInstrPanel").gameObject;

        GameObject tacklingOption = teamInstructionsPanel.transform.Find("TacklingStyle").gameObject;
        GameObject passingOption = teamInstructionsPanel.transform.Find("PassingStyle").gameObject;
        GameObject tempoOption = teamInstructionsPanel.transform.Find("Tempo").gameObject;
        GameObject mentalityOption = teamInstructionsPanel.transform.Find("Mentality").gameObject;
        GameObject attackingOption = teamInstructionsPanel.transform.Find("Attacking Style").gameObject;
        GameObject pressingOption = teamInstructionsPanel.transform.Find("Pressing").gameObject;

        currTacklingStyle = Game.instance.ManagedClub[Game.instance.g_currUser].TacklingStyle;
        currPassingStyle = Game.instance.ManagedClub[Game.instance.g_currUser].PassingStyleID;
        currTempoStyle = Game.instance.ManagedClub[Game.instance.g_currUser].TempoID;
        currMentalityStyle = Game.instance.ManagedClub[Game.instance.g_currUser].Mentality;
        currAttStyle = Game.instance.ManagedClub[Game.instance.g_currUser].AttackingStyle;
        currPressingStyle = Game.instance.ManagedClub[Game.instance.g_currUser].PressingID;


        tacklingOption.transform.Find("Options/OptionsText").GetComponent<Text>().text = Translation.GetText(Tactics.tacklingStyles[currTacklingStyle]);
        passingOption.transform.Find("Options/OptionsText").GetComponent<Text>().text = Translation.GetText(Tactics.passingStyles[currPassingStyle]);
        tempoOption.transform.Find("Options/OptionsText").GetComponent<Text>().text = Translation.GetText(Tactics.tempoStyle[currTempoStyle]);
        mentalityOption.transform.Find("Options/OptionsText").GetComponent<Text>().text = Translation.GetText(Tactics.mentalityStyle[currMentalityStyle]);
        attackingOption.transform.Find("Options/OptionsText").GetComponent<Text>().text = Translation.GetText(Tactics.attackingStyle[currAttStyle]);
        pressingOption.transform.Find("Options/OptionsText").GetComponent<Text>().text = Translation.GetText(Tactics.pressingStyle[currPressingStyle]);

        // Each button's listeners are cleared before binding, so repeated draws leave exactly one
        // listener per button.
        tacklingOption.transform.Find("LeftBtn").GetComponent<Button>().onClick.RemoveAllListeners();
        tacklingOption.transform.Find("LeftBtn").GetComponent<Button>().onClick.AddListener(() =>
        {
            // Stepping left to 0 wraps to the last key and stepping right past Count wraps to the
            // first key; these rules fit tables whose keys run from 1 to Count. Example: with 3
            // styles, 1 goes left to 3 and 3 goes right to 1.
            currTacklingStyle--;
            if (currTacklingStyle == 0)
            {
                currTacklingStyle = Tactics.tacklingStyles.Last().Key;
            }
            tacklingOption.transform.Find("Options/OptionsText").GetComponent<Text>().text = Translation.GetText(Tactics.tacklingStyles[currTacklingStyle]);
            Game.instance.ManagedClub[Game.instance.g_currUser].TacklingStyle = currTacklingStyle;
        });

        tacklingOption.transform.Find("RightBtn").GetComponent<Button>().onClick.RemoveAllListeners();
        tacklingOption.transform.Find("RightBtn").GetComponent<Button>().onClick.AddListener(() =>
        {
            currTacklingStyle++;
            if (currTacklingStyle > Tactics.tacklingStyles.Count)
            {
                currTacklingStyle = Tactics.tacklingStyles.First().Key;
            }
            tacklingOption.transform.Find("Options/OptionsText").GetComponent<Text>().text = Translation.GetText(Tactics.tacklingStyles[currTacklingStyle]);
            Game.instance.ManagedClub[Game.instance.g_currUser].TacklingStyle = currTacklingStyle;
        });

        //add to UI
        passingOption.transform.Find("LeftBtn").GetComponent<Button>().onClick.RemoveAllListeners();
        passingOption.transform.Find("LeftBtn").GetComponent<Button>().onClick.AddListener(() =>
        {
            // Same wrap rules as the tackling buttons, applied to the passing styles.
            currPassingStyle--;
            if (currPassingStyle == 0)
            {
                currPassingStyle = Tactics.passingStyles.Last().Key;
            }
            passingOption.transform.Find("Options/OptionsText").GetComponent<Text>().text = Translation.GetText(Tactics.passingStyles[currPassingStyle]);
            Game.instance.ManagedClub[Game.instance.g_currUser].PassingStyleID = currPassingStyle;
        });

        passingOption.transform.Find("RightBtn").GetComponent<Button>().onClick.RemoveAllListeners();
        passingOption.transform.Find("RightBtn").GetComponent<Button>().onClick.AddListener(() =>
        {
            currPassingStyle++;
            if (currPassingStyle > Tactics.passingStyles.Count)
            {
                currPassingStyle = Tactics.passingStyles.First().Key;
            }
            passingOption.transform.Find("Options/OptionsText").GetComponent<Text>().text = Translation.GetText(Tactics.passingStyles[currPassingStyle]);
            Game.instance.ManagedClub[Game.instance.g_currUser].PassingStyleID = currPassingStyle;
        });

        //add to UI
        tempoOption.transform.Find("LeftBtn").GetComponent<Button>().onClick.RemoveAllListeners();
        tempoOption.transform.Find("LeftBtn").GetComponent<Button>().onClick.AddListener(() =>
        {
            // Same wrap rules, applied to the tempo styles.
            currTempoStyle--;
            if (currTempoStyle == 0)
            {
                currTempoStyle = Tactics.tempoStyle.Last().Key;
            }
            tempoOption.transform.Find("Options/OptionsText").GetComponent<Text>().text = Translation.GetText(Tactics.tempoStyle[currTempoStyle]);
            Game.instance.ManagedClub[Game.instance.g_currUser].TempoID = currTempoStyle;
        });

        tempoOption.transform.Find("RightBtn").GetComponent<Button>().onClick.RemoveAllListeners();
        tempoOption.transform.Find("RightBtn").GetComponent<Button>().onClick.AddListener(() =>
        {
            currTempoStyle++;
            if (currTempoStyle > Tactics.tempoStyle.Count)
            {
                currTempoStyle = Tactics.tempoStyle.First().Key;
            }
            tempoOption.transform.Find("Options/OptionsText").GetComponent<Text>().text = Translation.GetText(Tactics.tempoStyle[currTempoStyle]);
            Game.instance.ManagedClub[Game.instance.g_currUser].TempoID = currTempoStyle;
        });

        //add to UI
        mentalityOption.transform.Find("LeftBtn").GetComponent<Button>().onClick.RemoveAllListeners();
        mentalityOption.transform.Find("LeftBtn").GetComponent<Button>().onClick.AddListener(() =>
        {
            // Same wrap rules, applied to the mentality styles.
            currMentalityStyle--;
            if (currMentalityStyle == 0)
            {
                currMentalityStyle = Tactics.mentalityStyle.Last().Key;
            }
            mentalityOption.transform.Find("Options/OptionsText").GetComponent<Text>().text = Translation.GetText(Tactics.mentalityStyle[currMentalityStyle]);
            Game.instance.ManagedClub[Game.instance.g_currUser].Mentality = currMentalityStyle;
        });
        mentalityOption.transform.Find("RightBtn").GetComponent<Button>().onClick.RemoveAllListeners();
        mentalityOption.transform.Find("RightBtn").GetComponent<Button>().onClick.AddListener(() =>
        {
            currMentalityStyle++;
            if (currMentalityStyle > Tactics.mentalityStyle.Count)
            {
                currMentalityStyle = Tactics.mentalityStyle.First().Key;
            }
            mentalityOption.transform.Find("Options/OptionsText").GetComponent<Text>().text = Translation.GetText(Tactics.mentalityStyle[currMentalityStyle]);
            Game.instance.ManagedClub[Game.instance.g_currUser].Mentality = currMentalityStyle;
        });

        //Attacking Style
        attackingOption.transform.Find("LeftBtn").GetComponent<Button>().onClick.RemoveAllListeners();
        attackingOption.transform.Find("LeftBtn").GetComponent<Button>().onClick.AddListener(() =>
        {
            // Same wrap rules, applied to the attacking styles.
            currAttStyle--;
            if (currAttStyle == 0)
            {
                currAttStyle = Tactics.attackingStyle.Last().Key;
            }
            attackingOption.transform.Find("Options/OptionsText").GetComponent<Text>().text = Translation.GetText(Tactics.attackingStyle[currAttStyle]);
            Game.instance.ManagedClub[Game.instance.g_currUser].AttackingStyle = currAttStyle;
        });

        attackingOption.transform.Find("RightBtn").GetComponent<Button>().onClick.RemoveAllListeners();
        attackingOption.transform.Find("RightBtn").GetComponent<Button>().onClick.AddListener(() =>
        {
            currAttStyle++;
            if (currAttStyle > Tactics.attackingStyle.Count)
            {
                currAttStyle = Tactics.attackingStyle.First().Key;
            }
            attackingOption.transform.Find("Options/OptionsText").GetComponent<Text>().text = Translation.GetText(Tactics.attackingStyle[currAttStyle]);
            Game.instance.ManagedClub[Game.instance.g_currUser].AttackingStyle = currAttStyle;
        });

        //pressing style
        pressingOption.transform.Find("LeftBtn").GetComponent<Button>().onClick.RemoveAllListeners();
        pressingOption.transform.Find("LeftBtn").GetComponent<Button>().onClick.AddListener(() =>
        {
            // Same wrap rules, applied to the pressing styles.
            currPressingStyle--;
            if (currPressingStyle == 0)
            {
                currPressingStyle = Tactics.pressingStyle.Last().Key;
            }
            pressingOption.transform.Find("Options/OptionsText").GetComponent<Text>().text = Translation.GetText(Tactics.pressingStyle[currPressingStyle]);
            Game.instance.ManagedClub[Game.instance.g_currUser].PressingID = currPressingStyle;
        });

        pressingOption.transform.Find("RightBtn").GetComponent<Button>().onClick.RemoveAllListeners();
        pressingOption.transform.Find("RightBtn").GetComponent<Button>().onClick.AddListener(() =>
        {
            currPressingStyle++;
            if (currPressingStyle > Tactics.pressingStyle.Count)
            {
                currPressingStyle = Tactics.pressingStyle.First().Key;
            }
            pressingOption.transform.Find("Options/OptionsText").GetComponent<Text>().text = Translation.GetText(Tactics.pressingStyle[currPressingStyle]);
            Game.instance.ManagedClub[Game.instance.g_currUser].PressingID = currPressingStyle;
        });

    }

    #endregion
    #region playerinstructions
    /// <summary>
    /// Shows who holds each of the five roles and binds left and right buttons that step the role
    /// through the pitch slots, writing both the player ID and the slot index back to the club.
    /// </summary>
    void DrawPlayerInstructions()
    {
        GameObject playerInstrPanel = tacticsScreen.transform.Find("PlayerInstructions/Content").gameObject;

        GameObject captainOption = playerInstrPanel.transform.Find("Captain").gameObject;
        GameObject penatlyOption = playerInstrPanel.transform.Find("PenaltyTaker").gameObject;
        GameObject freeKickOption = playerInstrPanel.transform.Find("FreeKicks").gameObject;
        GameObject cornerOption = playerInstrPanel.transform.Find("CornerTaker").gameObject;
        GameObject playMakerOption = playerInstrPanel.transform.Find("playmaker").gameObject;


        // Every button under the panel loses its listeners here, since the AddListener calls below
        // are not preceded by their own RemoveAllListeners.
        foreach (Transform child in playerInstrPanel.transform)
        {
            List<Button> buttons = child.GetComponentsInChildren<Button>().ToList();
            buttons.ForEach(i => i.onClick.RemoveAllListeners());
        }



        int capPlayerId = Game.instance.ManagedClub[Game.instance.g_currUser].CaptainID;
        int penaltyPlayerId = Game.instance.ManagedClub[Game.instance.g_currUser].PenaltyTakerID;
        int freekickPlayerId = Game.instance.ManagedClub[Game.instance.g_currUser].DeadballTakerID;
        int cornerTakerId = Game.instance.ManagedClub[Game.instance.g_currUser].CornerTakerID;
        int playmakerId = Game.instance.ManagedClub[Game.instance.g_currUser].PlaymakerID;

        // A role holder who is not in lineup gives -1 from IndexOf, and the first press then wraps
        // through ChangePlayerInstruction. Example: -1 pressed left becomes -2 and wraps to 10.
        var lineupAsList = lineup.ToList();
        capIndex = lineupAsList.IndexOf(capPlayerId);
        penaltyIndex = lineupAsList.IndexOf(penaltyPlayerId);
        freeKickIndex = lineupAsList.IndexOf(freekickPlayerId);
        cornerTakerIndex = lineupAsList.IndexOf(cornerTakerId);
        playMakerIndex = lineupAsList.IndexOf(playmakerId);

        captainOption.transform.Find("Options/OptionsText").GetComponent<Text>().text = Player.GetName(capPlayerId);
        penatlyOption.transform.Find("Options/OptionsText").GetComponent<Text>().text = Player.GetName(penaltyPlayerId);
        freeKickOption.transform.Find("Options/OptionsText").GetComponent<Text>().text = Player.GetName(freekickPlayerId);
        cornerOption.transform.Find("Options/OptionsText").GetComponent<Text>().text = Player.GetName(cornerTakerId);
        playMakerOption.transform.Find("Options/OptionsText").GetComponent<Text>().text = Player.GetName(playmakerId);

        // The captain steps with a start index of 0, so it cycles all 11 pitch slots; the other
        // roles pass 1 and skip slot 0.
        captainOption.transform.Find("LeftBtn").GetComponent<Button>().onClick.AddListener(() =>
        {
            capIndex--;
            captainOption.transform.Find("Options/OptionsText").GetComponent<Text>().text = ChangePlayerInstruction(ref capIndex);
            Game.instance.ManagedClub[Game.instance.g_currUser].CaptainID = lineup[capIndex];
            Game.instance.ManagedClub[Game.instance.g_currUser].Captain = capIndex;
        });

        captainOption.transform.Find("RightBtn").GetComponent<Button>().onClick.AddListener(() =>
        {
            capIndex++;
            captainOption.transform.Find("Options/OptionsText").GetComponent<Text>().text = ChangePlayerInstruction(ref capIndex);
            Game.instance.ManagedClub[Game.instance.g_currUser].CaptainID = lineup[capIndex];
            Game.instance.ManagedClub[Game.instance.g_currUser].Captain = capIndex;
        });

        penatlyOption.transform.Find("LeftBtn").GetComponent<Button>().onClick.AddListener(() =>
        {
            penaltyIndex--;
            penatlyOption.transform.Find("Options/OptionsText").GetComponent<Text>().text = ChangePlayerInstruction(ref penaltyIndex, 1);
            Game.instance.ManagedClub[Game.instance.g_currUser].PenaltyTakerID = lineup[penaltyIndex];
            Game.instance.ManagedClub[Game.instance.g_currUser].PenaltyTaker = penaltyIndex;
        });

        penatlyOption.transform.Find("RightBtn").GetComponent<Button>().onClick.AddListener(() =>
        {
            penaltyIndex++;
            penatlyOption.transform.Find("Options/OptionsText").GetComponent<Text>().text = ChangePlayerInstruction(ref penaltyIndex, 1);
            Game.instance.ManagedClub[Game.instance.g_currUser].PenaltyTakerID = lineup[penaltyIndex];
            Game.instance.ManagedClub[Game.instance.g_currUser].PenaltyTaker = penaltyIndex;
        });

        freeKickOption.transform.Find("LeftBtn").GetComponent<Button>().onClick.AddListener(() =>
        {
            freeKickIndex--;
            freeKickOption.transform.Find("Options/OptionsText").GetComponent<Text>().text = ChangePlayerInstruction(ref freeKickIndex, 1);
            Game.instance.ManagedClub[Game.instance.g_currUser].DeadballTakerID = lineup[freeKickIndex];
            Game.instance.ManagedClub[Game.instance.g_currUser].DeadballTaker = freeKickIndex;
        });

        freeKickOption.transform.Find("RightBtn").GetComponent<Button>().onClick.AddListener(() =>
        {
            freeKickIndex++;
            freeKickOption.transform.Find("Options/OptionsText").GetComponent<Text>().text = ChangePlayerInstruction(ref freeKickIndex, 1);
            Game.instance.ManagedClub[Game.instance.g_currUser].DeadballTakerID = lineup[freeKickIndex];
            Game.instance.ManagedClub[Game.instance.g_currUser].DeadballTaker = freeKickIndex;
        });


        cornerOption.transform.Find("LeftBtn").GetComponent<Button>().onClick.AddListener(() =>
        {
            cornerTakerIndex--;
            cornerOption.transform.Find("Options/OptionsText").GetComponent<Text>().text = ChangePlayerInstruction(ref cornerTakerIndex, 1);
            Game.instance.ManagedClub[Game.instance.g_currUser].CornerTakerID = lineup[cornerTakerIndex];
            Game.instance.ManagedClub[Game.instance.g_currUser].CornerTaker = cornerTakerIndex;
        });

        cornerOption.transform.Find("RightBtn").GetComponent<Button>().onClick.AddListener(() =>
        {
            cornerTakerIndex++;
            cornerOption.transform.Find("Options/OptionsText").GetComponent<Text>().text = ChangePlayerInstruction(ref cornerTakerIndex, 1);
            Game.instance.ManagedClub[Game.instance.g_currUser].CornerTakerID = lineup[cornerTakerIndex];
            Game.instance.ManagedClub[Game.instance.g_currUser].CornerTaker = cornerTakerIndex;
        });

        playMakerOption.transform.Find("LeftBtn").GetComponent<Button>().onClick.AddListener(() =>
        {
            playMakerIndex--;
            playMakerOption.transform.Find("Options/OptionsText").GetComponent<Text>().text = ChangePlayerInstruction(ref playMakerIndex, 1);
            Game.instance.ManagedClub[Game.instance.g_currUser].PlaymakerID = lineup[playMakerIndex];
            Game.instance.ManagedClub[Game.instance.g_currUser].Playmaker = playMakerIndex;
        });

        playMakerOption.transform.Find("RightBtn").GetComponent<Button>().onClick.AddListener(() =>
        {
            playMakerIndex++;
            playMakerOption.transform.Find("Options/OptionsText").GetComponent<Text>().text = ChangePlayerInstruction(ref playMakerIndex, 1);
            Game.instance.ManagedClub[Game.instance.g_currUser].PlaymakerID = lineup[playMakerIndex];
            Game.instance.ManagedClub[Game.instance.g_currUser].Playmaker = playMakerIndex;
        });

    }

    /// <summary>
    /// Wraps the stepped index into startIndex to 10 through ref, so the caller's field keeps the
    /// wrapped value, then returns the name of the lineup player at that slot. Example: with
    /// startIndex 1, 0 wraps to 10 and 11 wraps to 1.
    /// </summary>
    string ChangePlayerInstruction(ref int playerIndex, int startIndex = 0)
    {
        
            
        if(playerIndex < startIndex)
        {
            playerIndex = 10;
        }
        else if(playerIndex > 10)
        {
            playerIndex = startIndex;
        }
        

        return Player.GetName(lineup[playerIndex]);
    }
    #endregion

    /// <summary>
    /// Maps morale to sprites in bands: up to 2, 3 to 4, 5 to 6, 7 to 8, and anything above 8.
    /// Example: 6 gives averageMorale and 9 gives veryGoodMorale.
    /// </summary>
    Sprite GetMoralSprite(int morale)
    {
        if (morale <= 2)
        {
            return veryLowMorale;
        }
        else if (morale > 2 && morale <= 4)
        {

            return lowMorale;
        }
        else if (morale > 4 && morale <= 6)
        {
            return averageMorale;
        }
        else if (morale > 6 && morale <= 8)
        {
            return goodMorale;
        }
        else
        {
            return veryGoodMorale;
        }
    }

    /// <summary>
    /// Working copies of the team style values, set from the club in DrawTeamInstructions and
    /// changed by its button listeners.
    /// </summary>
    int currTacklingStyle;
    int currPassingStyle;
    int currTempoStyle;
    int currMentalityStyle;
    int currAttStyle;
    int currPressingStyle;

    /// <summary>
    /// Lineup indices of the role holders, set in DrawPlayerInstructions and moved by its button
    /// listeners.
    /// </summary>
    private int capIndex;
    private int penaltyIndex;
    private int freeKickIndex;
    private int cornerTakerIndex;
    private int playMakerIndex;

    /// <summary>
    /// Checks suspension against the competition of the managed club's next fixture; when there is
    /// no next fixture, no player counts as suspended.
    /// </summary>
    private bool IsPlayerSuspended(int playerID)
    {
        var nextFixtureInfo = Game.instance.GetNextFixture(Game.instance.ManagedClub[Game.instance.g_currUser].ClubID);
        if (nextFixtureInfo != null)
        {
            var fixture = nextFixtureInfo.fixture;
            return Player.IsSuspended(playerID, Player.GetAssociationID(playerID), fixture.competitiontype, fixture.competitionid);
            

        }
        else
        {
            return false;
        }
    }
}
