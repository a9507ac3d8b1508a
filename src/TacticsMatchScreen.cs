/*
 * Runs the in-match tactics screen, where the user drags players between pitch slots and the bench
 * and edits substitutions, formation, team instructions and set-piece roles. Awake copies the
 * managed club's lineup and draws everything. Update handles press, drag and release each frame,
 * then sets the confirm and cancel buttons from whether anything is unconfirmed. An accepted drop
 * goes through SwapPlayers, which updates pending substitutions and role slots, and then
 * SwapPositions, which rewrites the lineups and redraws. ConfirmChanges commits the edits and
 * ResetPlayerGameObjects rolls them back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class TacticsMatchScreen : MonoBehaviour
{
  private GameObject tacticsScreen;
  private GameObject teamInstructions;
  /// <summary>
  /// Working lineup of player IDs that drags edit: indexes 0 to 10 are the pitch slots and 11
  /// upward the bench. Update compares it with currentLineup every frame to tell whether there are
  /// unconfirmed changes.
  /// </summary>
  public int[] lineup;
  private bool plyInstShown;
  /// <summary>
  /// The pitch grid is 7 columns by 9 rows. DrawFormation divides the Formation panel size by these
  /// counts to centre each shirt in its cell.
  /// </summary>
  private static int numCols = 7;
  private static int numRows = 9;
  /// <summary>
  /// Highest formation index used when DrawFormation wraps an id that is out of range: an id above
  /// it becomes 0 and an id below 0 becomes this value.
  /// </summary>
  private static int formationCount = 27;

  public Sprite veryLowMorale;
  public Sprite lowMorale;
  public Sprite averageMorale;
  public Sprite goodMorale;
  public Sprite veryGoodMorale;
  /// <summary>
  /// Grid cells (column, row) of the 11 slots in the formation last drawn. ShowBestPositions reads
  /// them while a shirt is being dragged.
  /// </summary>
  private int[][] currentPositions;

  private Color noInstrColour = new Color(255, 255, 255, 0.25f);
  private Color instrColour = Color.yellow;
  /// <summary>
  /// Name text colours saved by DrawFormation in draw order, so slot 10 comes first and slot 0
  /// last. ResetBestPosition puts them back after a drag.
  /// </summary>
  private List<Color> currentPositionColours = new List<Color>();
  /// <summary>
  /// While true, DrawSubs rebuilds every bench entry instead of only the ones flagged as swapped.
  /// </summary>
  bool firstDraw = true;

  bool draggingObject;
  Vector3 currentMousePos = new Vector3();
  GameObject objectToDrag;
  GameObject objectToReset;
  Vector3 originalObjectPos = new Vector3();
  private bool canDrag = true;
  RaycastHit2D[] hits2D;
  Vector2 originalPressLocation = new Vector2();

  private int teamRating = 100;
  List<int> playerRatings = new List<int>();
  List<int> playersMorale = new List<int>();
  List<int> playersFitness = new List<int>();
  public cInstructions originalInst = new cInstructions();
  /// <summary>
  /// Seconds the current press has been held since a shirt was picked up. A release at 0.2 seconds
  /// or less counts as a tap and opens the player card.
  /// </summary>
  float pressTime = 0;
  /// <summary>
  /// These five hold positions in playersAvailble, not lineup slots. The arrow buttons in
  /// DrawPlayerInstructions move them.
  /// </summary>
  int capIndex = 0;
  int penaltyIndex = 0;
  int freeKickIndex = 0;
  int cornerTakerIndex = 0;
  int playMakerIndex = 0;
  int currTacklingStyle;
  int currPassingStyle;
  int currTempoStyle;
  int currMentalityStyle;
  int currAttStyle;
  int currPressingStyle;
  Toast toast;
  public List<int> injuredPlayers = new List<int>();
  public List<int> yellowCardPlayers = new List<int>();
  public List<int> sentOffPlayers = new List<int>();
  /// <summary>
  /// Bench players who have not come on. It starts as lineup entries 11 to 18, and ConfirmChanges
  /// removes any who are now in the first eleven. SwapPlayers uses it to tell an unused substitute
  /// from a player who has come on.
  /// </summary>
  public List<int> subLineup = new List<int>();
  /// <summary>
  /// Last confirmed lineup. Update compares the working lineup with it, and ResetPlayerGameObjects
  /// restores the working lineup from it.
  /// </summary>
  public int[] currentLineup = new int[18];
  /// <summary>
  /// IDs of players leaving the pitch in substitutions not yet confirmed. Update counts them
  /// together with numSubsUsed against the limit of three.
  /// </summary>
  public List<int> subsPending = new List<int>();
  /// <summary>
  /// IDs of players whose substitution off has been confirmed. They cannot be swapped again and are
  /// left out of the role pickers.
  /// </summary>
  public List<int> subbedOff = new List<int>();
  public cTactics tacticsMatch;
  public cPlayerStats[] matchPlayerStats;
  public bool usedAllSubs = false;
  public bool cancelChanges = false;
  public bool confirmChanges = false;
  private int numSubsUsed = 0;
  List<int> playersAvailble = new List<int>();
  /// <summary>
  /// Maps a 1-based slot number (lineup index + 1) to that player's index in matchPlayerStats, so
  /// fitness and ratings follow the player when SwapPositions exchanges slots.
  /// </summary>
  int[] newLineupForStats = new int[19];

  /// <summary>
  /// The two branches differ only in the root screen object and the path of the substitutes title.
  /// tacticsMatch is read here, so it must already be assigned when Awake runs. lineup is a
  /// separate array copied from the club's lineup, and currentLineup is a second copy that stands
  /// for the confirmed state.
  /// </summary>
  void Awake()
  {
    if(!Game.isDesktop)
    {
      tacticsScreen = GameObject.Find("TacticsScreenMatch");
      tacticsScreen.transform.Find("SquadContainer/SubTitle/Text").GetComponent<Text>().text = Translation.GetText("Squad-Substitutes");
      toast = GameObject.Find("Toast").GetComponent<Toast>();
      lineup = new int[Game.instance.ManagedClub[Game.instance.g_currUser].Lineup.Length];
      Array.Copy(Game.instance.ManagedClub[Game.instance.g_currUser].Lineup, lineup, Game.instance.ManagedClub[Game.instance.g_currUser].Lineup.Length);
      Array.Copy(lineup, currentLineup, lineup.Length);
      // The bench is the 8 entries after the first eleven; Skip and Take return fewer if the
      // lineup is shorter.
      subLineup = lineup.Skip(11).Take(8).ToList();
      // The stats mapping starts from the match's own slot order.
      Array.Copy(tacticsMatch.lineUp, newLineupForStats, tacticsMatch.lineUp.Length);
      tacticsScreen.transform.Find("TacticsBG/Starting11/Text").GetComponent<Text>().text = Translation.GetText("Squad-LineUp");
      tacticsScreen.transform.Find("SquadContainer/SubTitle/Text").GetComponent<Text>().text = Translation.GetText("match-tactics-subs");
      tacticsScreen.transform.Find("TeamInstructions/Content/TeamInstrPanel/TacklingStyle/Text").GetComponent<Text>().text = Translation.GetText("inst-tacklingstyle"); ;
      tacticsScreen.transform.Find("TeamInstructions/Content/TeamInstrPanel/PassingStyle/Text").GetComponent<Text>().text = Translation.GetText("inst-passingstyleid"); ;
      tacticsScreen.transform.Find("TeamInstructions/Content/TeamInstrPanel/Tempo/Text").GetComponent<Text>().text = Translation.GetText("inst-tempoid");
      tacticsScreen.transform.Find("TeamInstructions/Content/TeamInstrPanel/Mentality/Text").GetComponent<Text>().text = Translation.GetText("inst-mentality");
      tacticsScreen.transform.Find("TeamInstructions/Content/TeamInstrPanel/Attacking Style/Text").GetComponent<Text>().text = Translation.GetText("inst-attackingstyle");
      tacticsScreen.transform.Find("TeamInstructions/Content/TeamInstrPanel/Pressing/Text").GetComponent<Text>().text = Translation.GetText("inst-pressingid");
      tacticsScreen.transform.Find("PlayerInstructions/Content/Captain/Text").GetComponent<Text>().text = Translation.GetText("inst-captain");
      tacticsScreen.transform.Find("PlayerInstructions/Content/PenaltyTaker/Text").GetComponent<Text>().text = Translation.GetText("inst-penaltytaker");
      tacticsScreen.transform.Find("PlayerInstructions/Content/FreeKicks/Text").GetComponent<Text>().text = Translation.GetText("inst-deadballtaker");
      tacticsScreen.transform.Find("PlayerInstructions/Content/CornerTaker/Text").GetComponent<Text>().text = Translation.GetText("inst-cornertaker");
      tacticsScreen.transform.Find("PlayerInstructions/Content/playmaker/Text").GetComponent<Text>().text = Translation.GetText("inst-playmaker");
      // Drawn while firstDraw is still true, so every bench entry is filled; DrawTacticsMatch
      // clears the flag at the end.
      DrawTacticsMatch();
    }
    else
    {
      // Desktop layout: same setup, with the substitutes title under TacticsBG instead of
      // SquadContainer.
      tacticsScreen = GameObject.Find("TacticsScreen_Desktop");
      tacticsScreen.transform.Find("TacticsBG/SubTitle/Text").GetComponent<Text>().text = Translation.GetText("Squad-Substitutes");
      toast = GameObject.Find("Toast").GetComponent<Toast>();
      lineup = new int[Game.instance.ManagedClub[Game.instance.g_currUser].Lineup.Length];
      Array.Copy(Game.instance.ManagedClub[Game.instance.g_currUser].Lineup, lineup, Game.instance.ManagedClub[Game.instance.g_currUser].Lineup.Length);
      Array.Copy(lineup, currentLineup, lineup.Length);
      subLineup = lineup.Skip(11).Take(8).ToList();
      Array.Copy(tacticsMatch.lineUp, newLineupForStats, tacticsMatch.lineUp.Length);
      tacticsScreen.transform.Find("TacticsBG/Starting11/Text").GetComponent<Text>().text = Translation.GetText("Squad-LineUp");
      tacticsScreen.transform.Find("TacticsBG/SubTitle/Text").GetComponent<Text>().text = Translation.GetText("match-tactics-subs");
      tacticsScreen.transform.Find("TeamInstructions/Content/TeamInstrPanel/TacklingStyle/Text").GetComponent<Text>().text = Translation.GetText("inst-tacklingstyle"); ;
      tacticsScreen.transform.Find("TeamInstructions/Content/TeamInstrPanel/PassingStyle/Text").GetComponent<Text>().text = Translation.GetText("inst-passingstyleid"); ;
      tacticsScreen.transform.Find("TeamInstructions/Content/TeamInstrPanel/Tempo/Text").GetComponent<Text>().text = Translation.GetText("inst-tempoid");
      tacticsScreen.transform.Find("TeamInstructions/Content/TeamInstrPanel/Mentality/Text").GetComponent<Text>().text = Translation.GetText("inst-mentality");
      tacticsScreen.transform.Find("TeamInstructions/Content/TeamInstrPanel/Attacking Style/Text").GetComponent<Text>().text = Translation.GetText("inst-attackingstyle");
      tacticsScreen.transform.Find("TeamInstructions/Content/TeamInstrPanel/Pressing/Text").GetComponent<Text>().text = Translation.GetText("inst-pressingid");
      tacticsScreen.transform.Find("PlayerInstructions/Content/Captain/Text").GetComponent<Text>().text = Translation.GetText("inst-captain");
      tacticsScreen.transform.Find("PlayerInstructions/Content/PenaltyTaker/Text").GetComponent<Text>().text = Translation.GetText("inst-penaltytaker");
      tacticsScreen.transform.Find("PlayerInstructions/Content/FreeKicks/Text").GetComponent<Text>().text = Translation.GetText("inst-deadballtaker");
      tacticsScreen.transform.Find("PlayerInstructions/Content/CornerTaker/Text").GetComponent<Text>().text = Translation.GetText("inst-cornertaker");
      tacticsScreen.transform.Find("PlayerInstructions/Content/playmaker/Text").GetComponent<Text>().text = Translation.GetText("inst-playmaker");
      DrawTacticsMatch();
    }
  }

  /// <summary>
  /// Drag and drop only runs while canDrag is set; ShowPlayerInstructions clears it while the
  /// direction toggles are shown. The button refresh at the end runs every frame either way.
  /// </summary>
  void Update()
  {
    if (canDrag)
    {
      if (Input.GetMouseButton(0))
      {
        // If the mouse is down, and nothing was previously picked up.
        if (Input.GetMouseButtonDown(0))
        {
          // Detect collisions with the player shirts under the cursor.
          Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
          // Every 2D collider under the cursor is found, and the first hit becomes the shirt to
          // drag. Its anchored position and parent are saved so the shirt can be put back on
          // release.
          hits2D = Physics2D.GetRayIntersectionAll(ray, Mathf.Infinity);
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
        // If no press is happening, then there can be no object being dragged.
        draggingObject = false;
        // pressTime only grows while draggingObject is set, so a value above zero means a shirt
        // was picked up in an earlier frame and objectToDrag is still set. Example: a press
        // released after 0.15 seconds opens that player's card, while one held for 0.3 seconds
        // does not.
        if (pressTime > 0 && pressTime <= 0.2f)
        {
          ShowPlayerCard(objectToDrag.GetComponent<DragDropElement>().playerID);
          pressTime = 0;
        }
        // If there is an object being dragged, drop it and swap it with the player it is released over.
        if (objectToDrag != null)
        {
          // Name colours changed by ShowBestPositions are restored before the drop is evaluated.
          ResetBestPosition();
          // Reset dragged object position.
          objectToDrag.transform.SetParent(objectToDrag.GetComponent<DragDropElement>().parentGameObject.transform, false);
          objectToDrag.transform.SetAsFirstSibling();
          objectToDrag.GetComponent<RectTransform>().anchoredPosition = originalObjectPos;
          // z is zeroed because the drag placed the shirt in world space at a depth taken from the
          // camera.
          Vector3 objRect1 = (objectToDrag.GetComponent<RectTransform>()).localPosition;
          objRect1.z = 0;
          (objectToDrag.GetComponent<RectTransform>()).localPosition = objRect1;
          // The size is taken again from the slot the shirt returns to.
          objectToDrag.GetComponent<RectTransform>().sizeDelta = objectToDrag.GetComponent<DragDropElement>().parentGameObject.transform.GetComponent<RectTransform>().sizeDelta;
          // Check if any player has been released over this one.
          Ray ray1 = Camera.main.ScreenPointToRay(Input.mousePosition);
          // A second raycast at the release point finds the shirt the player was dropped on. The
          // dragged shirt is among these hits, and the identity check below skips it.
          RaycastHit2D[] hits = Physics2D.GetRayIntersectionAll(ray1, Mathf.Infinity);
          // Look for a player to swap the dragged player with
          if (hits.Length != 0)
          {
            for (int i = 0; i < hits.Length; i++)
            {
              DragDropElement dragPlayer = objectToDrag.GetComponent<DragDropElement>();
              DragDropElement hitPlayer = hits[i].transform.GetComponent<DragDropElement>();
              // Only hits that carry a DragDropElement count. A goalkeeper may only trade places
              // with another goalkeeper (see PositionsCanSwap).
              if (objectToDrag != hits[i].transform.gameObject && hitPlayer && PositionsCanSwap(objectToDrag.GetComponent<DragDropElement>().playerID, hitPlayer.playerID))
              {
                if(subbedOff.Contains(hitPlayer.playerID) || subbedOff.Contains(dragPlayer.playerID))
                {
                  // A player already substituted off can take no part in any swap.
                  toast.ShowToast(Translation.GetText("swaperr-subbed-off-player-on-pitch"));
                }
                else
                {
                  //Checks to see if number of subs used has reached the max and if one of the players
                  //is a substitute.
                  if (numSubsUsed + subsPending.Count >= 3)
                  {
                    // Example: with 2 substitutions used and 1 pending the count is 3. A swap that
                    // involves a bench slot (index above 10) is then refused unless one of the two
                    // players is already in subsPending, which lets a pending substitution be
                    // changed or undone without spending another.
                    if (hitPlayer.lineupIndex > 10 || dragPlayer.lineupIndex > 10)
                    {
                      //Only allowed if one of the players is part of a pending substitution
                      if (!subsPending.Contains(dragPlayer.playerID) && !subsPending.Contains(hitPlayer.playerID))
                      {
                        toast.ShowToast(Translation.GetText("swaperr-used-subs"));
                        continue;
                      }
                    }
                  }
                  //Check if one of the players has been sent off in this match
                  if (sentOffPlayers.Contains(hitPlayer.playerID) || sentOffPlayers.Contains(dragPlayer.playerID))
                  {
                    // A sent-off player may still change pitch slots but cannot move to or from
                    // the bench. continue moves on to the next hit.
                    if (hitPlayer.lineupIndex > 10 || dragPlayer.lineupIndex > 10)
                    {
                      toast.ShowToast(Translation.GetText("swaperr-sent-off-player-off-pitch"));
                      continue;
                    }
                  }

                  // SwapPlayers updates pending substitutions and roles, and the SwapPositions
                  // call at its end rewrites the lineup and redraws.
                  SwapPlayers(objectToDrag, hits[i].transform.gameObject);
                }
              }
            }
          }
        }
        // Cleared after every release so the next press starts with a fresh tap timer and pick-up.
        pressTime = 0;
        objectToDrag = null;
      }
      if (draggingObject)
      {
        pressTime = pressTime + Time.deltaTime;
        // A move of more than 5 pixels from the press point turns the press into a drag. Below
        // that the shirt stays where it is and the release can still count as a tap.
        if (Vector2.Distance(originalPressLocation, Input.mousePosition) > 5)
        {
          // Reparented to the screen root so the shirt is drawn above the formation while it
          // follows the cursor.
          objectToDrag.transform.SetParent(tacticsScreen.transform, false);
          // Move positions of drag objects
          currentMousePos = Input.mousePosition;
          // Distance from the camera used when converting the screen point to world space.
          currentMousePos.z = 0.95f;
          currentMousePos = Camera.main.ScreenToWorldPoint(currentMousePos);
          objectToDrag.transform.position = currentMousePos;
          // Recolours the pitch slot names by how well they suit the dragged player for as long as
          // the drag lasts.
          ShowBestPositions(objectToDrag.GetComponent<DragDropElement>().playerID);
        }
      }
    }
    // The team instructions count as pending whenever they differ from the originalInst snapshot.
    tacticsMatch.pending = !originalInst.equal(tacticsMatch.inst);
    bool lineupsEqual = Enumerable.SequenceEqual(lineup, currentLineup);
    if(!Game.isDesktop)
    {
      // Any unconfirmed change (pending subs, changed instructions or a lineup that differs)
      // enables a red Cancel and labels the main button Confirm. With none, Cancel is greyed and
      // disabled and the label reads Continue.
      if (subsPending.Count > 0 || tacticsMatch.pending || !lineupsEqual)
      {
        GameObject.Find("ConfirmBtn/Text").GetComponent<Text>().text = Translation.GetText("confirm");
        GameObject.Find("CancelBtn").GetComponent<Image>().color = Color.red;
        GameObject.Find("CancelBtn").GetComponent<Button>().enabled = true;
      }
      else
      {
        GameObject.Find("ConfirmBtn/Text").GetComponent<Text>().text = Translation.GetText("continue");
        GameObject.Find("CancelBtn").GetComponent<Image>().color = Color.grey;
        GameObject.Find("CancelBtn").GetComponent<Button>().enabled = false;
      }
    }
    else
    {
      // Same test for the desktop buttons, which sit under the match overlay's top panel.
      if (subsPending.Count > 0 || tacticsMatch.pending || !lineupsEqual)
      {
        GameObject.Find("OverlayCanvasMatch/MatchOverlay/MatchDayTopPanel_Desktop/TacticsControls/ConfirmBtn/Text").GetComponent<Text>().text = Translation.GetText("confirm");
        GameObject.Find("OverlayCanvasMatch/MatchOverlay/MatchDayTopPanel_Desktop/TacticsControls/CancelBtn").GetComponent<Image>().color = Color.red;
        GameObject.Find("OverlayCanvasMatch/MatchOverlay/MatchDayTopPanel_Desktop/TacticsControls/CancelBtn").GetComponent<Button>().enabled = true;
      }
      else
      {
        GameObject.Find("OverlayCanvasMatch/MatchOverlay/MatchDayTopPanel_Desktop/TacticsControls/ConfirmBtn/Text").GetComponent<Text>().text = Translation.GetText("confirm");
        GameObject.Find("OverlayCanvasMatch/MatchOverlay/MatchDayTopPanel_Desktop/TacticsControls/CancelBtn").GetComponent<Image>().color = Color.grey;
        GameObject.Find("OverlayCanvasMatch/MatchOverlay/MatchDayTopPanel_Desktop/TacticsControls/CancelBtn").GetComponent<Button>().enabled = false;
      }
    }
  }

  /// <summary>
  /// Role fields hold 1-based slot numbers. Each role held by slot playerIx1 moves to playerIx2,
  /// and its label shows lineup[playerIx2 - 1], read before SwapPositions exchanges the two IDs.
  /// Example: with the captain at 4, a swap of slot 4 with bench slot 14 sets the captain to 14 and
  /// shows the name of lineup[13]. Roles already held by playerIx2 are left as they are.
  /// </summary>
  private void PlayerInstructionSwap(int playerIx1, int playerIx2)
  {
    GameObject playerInstructions = tacticsScreen.transform.Find("PlayerInstructions/Content").gameObject;
    if (playerIx1 == tacticsMatch.inst.captain)
    {
      tacticsMatch.inst.captain = playerIx2;
      playerInstructions.transform.Find("Captain/Options/OptionsText").GetComponent<Text>().text = Player.GetName(lineup[playerIx2 - 1]);
    }
    if (playerIx1 == tacticsMatch.inst.penaltytaker)
    {
      tacticsMatch.inst.penaltytaker = playerIx2;
      playerInstructions.transform.Find("PenaltyTaker/Options/OptionsText").GetComponent<Text>().text = Player.GetName(lineup[playerIx2 - 1]);
    }
    if (playerIx1 == tacticsMatch.inst.deadballtaker)
    {
      tacticsMatch.inst.deadballtaker = playerIx2;
      playerInstructions.transform.Find("FreeKicks/Options/OptionsText").GetComponent<Text>().text = Player.GetName(lineup[playerIx2 - 1]);
    }
    if (playerIx1 == tacticsMatch.inst.cornertaker)
    {
      tacticsMatch.inst.cornertaker = playerIx2;
      playerInstructions.transform.Find("CornerTaker/Options/OptionsText").GetComponent<Text>().text = Player.GetName(lineup[playerIx2 - 1]);
    }
    if (playerIx1 == tacticsMatch.inst.playmaker)
    {
      tacticsMatch.inst.playmaker = playerIx2;
      playerInstructions.transform.Find("playmaker/Options/OptionsText").GetComponent<Text>().text = Player.GetName(lineup[playerIx2 - 1]);
    }
  }

  /// <summary>
  /// Discards unconfirmed edits: it restores the lineup from the confirmed copy and the stats
  /// mapping from tacticsMatch.lineUp, then redraws everything. Setting firstDraw forces every
  /// bench entry to be rebuilt. cancelChanges and subsPending are cleared only after the redraw, so
  /// a cancelChanges flag set by the caller stops pending players from being greyed while drawing.
  /// </summary>
  public void ResetPlayerGameObjects()
  {
    bool lineupsEqual = Enumerable.SequenceEqual(lineup, currentLineup);
    if(!lineupsEqual)
    {
      // Clone gives the working lineup its own array, so later drags do not alter currentLineup.
      lineup = currentLineup.Clone() as int[];
      Array.Copy(tacticsMatch.lineUp, newLineupForStats, tacticsMatch.lineUp.Length);
    }
    firstDraw = true;
    DrawTacticsMatch();
    cancelChanges = false;
    subsPending.Clear();
  }

  /// <summary>
  /// Commits the edits. The working lineup becomes the confirmed one as its own clone. Pending
  /// substitutions count toward the limit and join subbedOff, and bench players now in the first
  /// eleven leave subLineup. Example: with numSubsUsed at 1 and two pending, the count becomes 3,
  /// and Update then refuses further bench swaps.
  /// </summary>
  public void ConfirmChanges()
  {
    currentLineup = lineup.Clone() as int[];
    confirmChanges = false;
    numSubsUsed += subsPending.Count;
    subbedOff.AddRange(subsPending);
    subLineup.RemoveAll(i => lineup.ToList().GetRange(0, 11).Contains(i));
    subsPending.Clear();
  }

  /// <summary>
  /// The lowest bit of a position value marks a goalkeeper. A swap is allowed when both players
  /// have that bit or neither does. Example: positions 1 and 3 can swap, while 1 and 4 cannot.
  /// </summary>
  private bool PositionsCanSwap(int playerID1, int playerID2)
  {
    var p1Pos = Player.GetPosition(playerID1);
    var p2Pos = Player.GetPosition(playerID2);
    bool p1IsGK = (p1Pos & 1) != 0;
    bool p2IsGK = (p2Pos & 1) != 0;
    bool bothGK = p1IsGK && p2IsGK;
    bool neitherIsGK = !p1IsGK && !p2IsGK;
    return bothGK || neitherIsGK;
  }

  /// <summary>
  /// Handles one accepted drop. Both shirts are flagged swapped so DrawSubs rebuilds them. When
  /// exactly one of the two is on the bench, the player leaving the pitch is added to subsPending.
  /// If the bench player was himself taken off earlier in this session, his pending entry is either
  /// handed to the new outgoing player or removed. A swap between two pitch slots exchanges role
  /// slots instead.
  /// </summary>
  private void SwapPlayers(GameObject dragObject, GameObject hitObject)
  {
    DragDropElement dragPlayer = dragObject.GetComponent<DragDropElement>();
    DragDropElement hitPlayer = hitObject.GetComponent<DragDropElement>();
    int dragPlayerID = dragPlayer.playerID;
    int hitPlayerID = hitPlayer.playerID;
    int dragPlayerIx = dragPlayer.lineupIndex;
    int hitPlayerIx = hitPlayer.lineupIndex;
    // Takes 1-based slot numbers and decides which slot is passed first to
    // CorrectInstructionIndex.
    bool swapPlayerInsturction = ShouldSwapDragPlayerInstruction(dragPlayerIx + 1, hitPlayerIx + 1);
    dragPlayer.swapped = true;
    hitPlayer.swapped = true;
    // A lineupIndex of -1 on either shirt means it is not a slot, and nothing but the swapped
    // flags changes.
    if (dragPlayerIx != -1 && hitPlayerIx != -1)
    {
      int playerOffPitch = PlayerOffPitch(dragPlayerIx, hitPlayerIx);
      // The dragged player is on the pitch and the hit player is on the bench.
      if (playerOffPitch == dragPlayerIx)
      {
        // Example: A is pending off and sits on the bench while substitute S is on the pitch.
        // Dragging S onto A removes A from subsPending because S is still in subLineup. Dragging
        // another starter B onto A replaces A with B, so the pending count stays the same.
        if (subsPending.Contains(hitPlayerID))
        {
          if (!subLineup.Contains(dragPlayerID))
          {
            int ix = subsPending.IndexOf(hitPlayerID);
            subsPending[ix] = dragPlayerID;
          }
          else
          {
            subsPending.Remove(hitPlayerID);
          }
        }
        else if (!subLineup.Contains(dragPlayerID))
        {
          subsPending.Add(dragPlayerID);
        }
        PlayerInstructionSwap(dragPlayerIx + 1, hitPlayerIx + 1);
        // The bench shirt is greyed here. The redraws in SwapPositions then repaint the players
        // who moved.
        hitObject.GetComponent<Image>().color = Color.grey;
        hitPlayer.subbedOff = true;
      }
      else if (playerOffPitch == hitPlayerIx)
      {
        if (subsPending.Contains(dragPlayerID))
        {
          if (!subLineup.Contains(hitPlayerID))
          {
            int ix = subsPending.IndexOf(dragPlayerID);
            subsPending[ix] = hitPlayerID;
          }
          else
          {
            subsPending.Remove(dragPlayerID);
          }
        }
        else if (!subLineup.Contains(hitPlayerID))
        {
          subsPending.Add(hitPlayerID);
        }
        PlayerInstructionSwap(hitPlayerIx + 1, dragPlayerIx + 1);
        dragObject.GetComponent<Image>().color = Color.grey;
        dragPlayer.subbedOff = true;
      }
      else if (swapPlayerInsturction)
      {
        CorrectInstructionIndex(dragPlayerIx + 1, hitPlayerIx + 1);
      }
      else
      {
        CorrectInstructionIndex(hitPlayerIx + 1, dragPlayerIx + 1);
      }
      // Runs in every case, bench-to-bench swaps included.
      SwapPositions(dragPlayerIx, hitPlayerIx, dragPlayerID, hitPlayerID);
    }
  }

  /// <summary>
  /// For each role, a holder in either slot moves to the other, so roles follow the players. The
  /// else-if keeps any single role from moving twice. Example: with the captain at 4 and the
  /// penalty taker at 9, swapping slots 4 and 9 makes the captain 9 and the penalty taker 4.
  /// </summary>
  private void CorrectInstructionIndex(int playerSwapped, int AddedIx)
  {
    if (playerSwapped == tacticsMatch.inst.captain)
    {
      tacticsMatch.inst.captain = AddedIx;
    }
    else if (AddedIx == tacticsMatch.inst.captain)
    {
      tacticsMatch.inst.captain = playerSwapped;
    }
    if (playerSwapped == tacticsMatch.inst.penaltytaker)
    {
      tacticsMatch.inst.penaltytaker = AddedIx;
    }
    else if (AddedIx == tacticsMatch.inst.penaltytaker)
    {
      tacticsMatch.inst.penaltytaker = playerSwapped;
    }
    if (playerSwapped == tacticsMatch.inst.deadballtaker)
    {
      tacticsMatch.inst.deadballtaker = AddedIx;
    }
    else if (AddedIx == tacticsMatch.inst.deadballtaker)
    {
      tacticsMatch.inst.deadballtaker = playerSwapped;
    }
    if (playerSwapped == tacticsMatch.inst.cornertaker)
    {
      tacticsMatch.inst.cornertaker = AddedIx;
    }
    else if (AddedIx == tacticsMatch.inst.cornertaker)
    {
      tacticsMatch.inst.cornertaker = playerSwapped;
    }
    if (playerSwapped == tacticsMatch.inst.playmaker)
    {
      tacticsMatch.inst.playmaker = AddedIx;
    }
    else if (AddedIx == tacticsMatch.inst.playmaker)
    {
      tacticsMatch.inst.playmaker = playerSwapped;
    }
  }

  /// <summary>
  /// True when the dragged player's 1-based slot holds any of the five roles.
  /// </summary>
  private bool ShouldSwapDragPlayerInstruction(int dragPlayerIx, int hitPlayerIx)
  {
    bool swapPlayerInsturction = false;
    if (dragPlayerIx == tacticsMatch.inst.captain || dragPlayerIx == tacticsMatch.inst.penaltytaker
    || dragPlayerIx == tacticsMatch.inst.deadballtaker || dragPlayerIx == tacticsMatch.inst.cornertaker
    || dragPlayerIx == tacticsMatch.inst.playmaker)
    {
      swapPlayerInsturction = true;
    }
    return swapPlayerInsturction;
  }

  /// <summary>
  /// Returns the lineup index of the on-pitch player when exactly one of the two is on the bench
  /// (index above 10). In every other case it returns -1. For example, (14, 3) and (3, 14) both give
  /// 3, while (2, 5) and (12, 15) both give -1.
  /// </summary>
  private int PlayerOffPitch(int lineupIxPlayer1, int lineupPlayerIx2)
  {
    int lineupIx = -1;
    if (lineupIxPlayer1 > 10 && lineupPlayerIx2 <= 10)
    {
      lineupIx = lineupPlayerIx2;
    }
    else if (lineupPlayerIx2 > 10 && lineupIxPlayer1 <= 10)
    {
      lineupIx = lineupIxPlayer1;
    }
    return lineupIx;
  }

  /// <summary>
  /// While usedAllSubs is false, this exchanges the two slots' stats indexes, and also the entries
  /// of tacticsMatch.lineUp equal to the two 1-based slot numbers. Example: for slots 3 and 12,
  /// newLineupForStats[4] and [13] swap, and the values 4 and 13 trade places in lineUp. The player
  /// IDs in lineup swap in every case, the pitch is redrawn, and the bench is redrawn too when
  /// either slot is above 10.
  /// </summary>
  private void SwapPositions(int lineupIndexP1, int lineupIndexP2, int playerID1, int playerID2)
  {
    if (tacticsMatch != null && !usedAllSubs)
    {
      // tempLineup is the same array as tacticsMatch.lineUp, so the writes below change it
      // directly.
      int[] tempLineup = tacticsMatch.lineUp;

      int newLineupStatPlayer = newLineupForStats[lineupIndexP1 + 1];
      int newLineupStatOppPlayer = newLineupForStats[lineupIndexP2 + 1];

      newLineupForStats[lineupIndexP1 + 1] = newLineupStatOppPlayer;
      newLineupForStats[lineupIndexP2 + 1] = newLineupStatPlayer;

      int index1 = Array.IndexOf(tempLineup, lineupIndexP1 + 1);
      int index2 = Array.IndexOf(tempLineup, lineupIndexP2 + 1);

      tempLineup[index1] = lineupIndexP2 + 1;
      tempLineup[index2] = lineupIndexP1 + 1;

      tacticsMatch.lineUp = tempLineup;
    }
    lineup[lineupIndexP1] = playerID2;
    lineup[lineupIndexP2] = playerID1;
    DrawFormation(tacticsMatch.inst.formationid);
    if (lineupIndexP1 > 10 || lineupIndexP2 > 10)
    {
      DrawSubs();
    }
  }

  /// <summary>
  /// Only slots whose grid cell shares no bit with the player's position are recoloured; slots that
  /// match one of his positions keep their colour. For each set position bit (up to 16), the
  /// penalty for that cell is looked up and the smallest is kept. The name is then coloured green
  /// at 0, orange below 15 and red otherwise. Example: penalties of 20 and 8 give 8, which is
  /// orange.
  /// </summary>
  private void ShowBestPositions(int playerID)
  {
    int playerPostion = Player.GetPosition(playerID);
    GameObject child = tacticsScreen.transform.Find("TacticPitch").gameObject;
    GameObject childFormation = child.transform.Find("Formation").gameObject;
    for (int i = 0; i < 11; i++)
    {
      int x = currentPositions[i][0];
      int y = currentPositions[i][1];
      int num = 100;
      int mask = 1;
      int posInt1 = FormationData.g_black_gridpos[y, x];
      if ((playerPostion & posInt1) == 0 && childFormation.transform.GetChild(i).Find("PlayerShirt/PlayerNameBox/Text") != null)
      {
        GameObject childFormationText = childFormation.transform.GetChild(i).Find("PlayerShirt/PlayerNameBox/Text").gameObject;
        for (int index = 0; index < 16; index++)
        {
          if (index > 0)
            mask <<= 1;
          if ((playerPostion & mask) != 0)
          {
            int num2 = FormationData.Grid_outtapos_multi[index, y, x];
            if (num2 < num)
              num = num2;
          }
        }
        if (num == 0)
        {
          childFormationText.GetComponent<Text>().color = Color.green;
        }
        else if (num < 15)
        {
          childFormationText.GetComponent<Text>().color = Helpers.HexToColour("FF6200FF");
        }
        else
        {
          childFormationText.GetComponent<Text>().color = Color.red;
        }
      }
    }
  }

  /// <summary>
  /// currentPositionColours was filled from slot 10 down to slot 0. Reading it from the end while
  /// walking the children from 0 upward gives each child its own saved colour: child 0 gets the
  /// last entry and child 10 the first.
  /// </summary>
  private void ResetBestPosition()
  {
    int i = currentPositionColours.Count - 1;
    int index1 = 0;
    while (i >= 0)
    {
      GameObject child = tacticsScreen.transform.Find("TacticPitch").gameObject;
      GameObject childFormation = child.transform.Find("Formation").gameObject;
      if (childFormation.transform.GetChild(index1).Find("PlayerShirt/PlayerNameBox/Text") != null)
      {
        GameObject childFormationText = childFormation.transform.GetChild(index1).Find("PlayerShirt/PlayerNameBox/Text").gameObject;
        childFormationText.GetComponent<Text>().color = currentPositionColours[i];
      }
      i--;
      index1++;
    }
  }

  /// <summary>
  /// Full redraw. The formation is drawn first because it sets tacticsMatch.inst.formationid and
  /// currentPositions, which the options list reads. firstDraw is cleared at the end, so later
  /// DrawSubs calls only rebuild swapped bench shirts.
  /// </summary>
  public void DrawTacticsMatch()
  {
    DrawFormation(tacticsMatch.inst.formationid);
    DrawSubs();
    DrawFormationOptions();
    DrawPlayerInstructions();
    DrawTeamInstructions();
    firstDraw = false;
  }

  /// <summary>
  /// Redraws only the pitch and the bench, leaving the instruction panels and their listeners as
  /// they are.
  /// </summary>
  public void DrawPlayers()
  {
    DrawFormation(tacticsMatch.inst.formationid);
    DrawSubs();
  }

  /// <summary>
  /// Bench child k shows lineup[11 + k], and the loop runs to the end of lineup, so the bench panel
  /// needs one child per bench entry. Only children flagged swapped, or all of them on a first
  /// draw, are rebuilt, and the flag is cleared afterwards.
  /// </summary>
  private void DrawSubs()
  {
    if (Game.isDesktop)
    {
      // The desktop layout looks the screen up again and finds the bench under TacticsBG.
      tacticsScreen = GameObject.Find("TacticsScreen_Desktop");
      GameObject parentGO1 = tacticsScreen.transform.Find("TacticsBG/SubBench").gameObject;
      int index1 = 0;
      int index2 = 11;
      while (index2 < lineup.Length)
      {
        GameObject child = parentGO1.transform.GetChild(index1).gameObject;
        if (child.transform.Find("PlayerShirt").GetComponent<DragDropElement>().swapped || firstDraw)
        {
          int index3 = lineup[index2];
          // Stats index for this bench slot, taken through the 1-based mapping.
          int index4 = newLineupForStats[index2 + 1];
          bool flag1 = injuredPlayers.Contains(index3);
          bool flag2 = sentOffPlayers.Contains(index3);
          bool flag3 = yellowCardPlayers.Contains(index3);
          int position = Player.GetPosition(index3, true);
          bool flag4 = (position & 1) != 0;
          PlayerAttributes attributesForDisplay = Attributes.GetAttributesForDisplay(index3, null);
          child.name = "Player" + index3;
          child.transform.Find("Injured").gameObject.SetActive(flag1);
          child.transform.Find("PlayerShirt/progbar/Image").GetComponent<Image>().color = flag1 ? Color.red : Helpers.HexToColour("4CB439FF");
          child.transform.Find("PlayerShirt/progbar").GetComponent<ProgressBar>().currentAmount = matchPlayerStats[index4].fitness;
          child.transform.Find("PlayerShirt/progbar").GetComponent<ProgressBar>().maxAmount = 100f;
          // A bench player shows a match rating only if he has played, meaning he is confirmed or
          // pending as substituted off. An unused substitute shows "-".
          child.transform.Find("PlayerShirt/PlayerRating/Text").GetComponent<Text>().text = subbedOff.Contains(index3) || subsPending.Contains(index3) ? matchPlayerStats[index4].perf.ToString() : "-";
          child.transform.Find("PlayerShirt").GetComponent<DragDropElement>().playerID = index3;
          child.transform.Find("PlayerShirt").GetComponent<DragDropElement>().lineupIndex = index2;
          child.transform.Find("PlayerShirt/progbar/pointstext").GetComponent<Text>().text = matchPlayerStats[index4].fitness.ToString() + "%";
          child.transform.Find("PlayerShirt/PlayerNameBox/Text").GetComponent<Text>().text = Player.GetShortName(index3);
          child.transform.Find("PlayerShirt/PlayerMoral/Moral").GetComponent<Image>().sprite = GetMoralSprite(Player.GetMorale(index3, Game.instance.CurrentDate));
          child.transform.Find("PlayerShirt/PlayerRatingAttack/PlayerRating").GetComponent<Text>().text = flag4 ? attributesForDisplay.groupedAttrs[1].ToString() : (attributesForDisplay.groupedAttrs[1]).ToString();
          child.transform.Find("PlayerShirt/PlayerRatingDefence/PlayerRating").GetComponent<Text>().text = flag4 ? attributesForDisplay.groupedAttrs[0].ToString() : (attributesForDisplay.groupedAttrs[0]).ToString();
          child.transform.Find("PlayerShirt/Pos").GetComponent<Text>().text = Helpers.GetPlayerPositionString(position);
          child.transform.Find("Suspended").gameObject.SetActive(false);
          child.transform.Find("yellow").gameObject.SetActive(false);
          // && binds tighter than ||. A confirmed subbed-off player is therefore always grey,
          // while a pending one is grey only when cancelChanges is not set.
          if (subbedOff.Contains(index3) || subsPending.Contains(index3) && !cancelChanges)
          {
            child.transform.Find("PlayerShirt").GetComponent<Image>().color = Color.grey;
          }
          else if (flag2)
          {
            child.transform.Find("PlayerShirt").GetComponent<Image>().color = Color.grey;
            child.transform.Find("Suspended").gameObject.SetActive(true);
          }
          else if (flag3)
          {
            child.transform.Find("yellow").gameObject.SetActive(true);
            child.transform.Find("PlayerShirt").GetComponent<Image>().color = index2 == 0 ? Color.green : Helpers.HexToColour(Game.instance.g_ClubData[Game.instance.ManagedClub[Game.instance.g_currUser].ClubID].HomeColour1);
          }
          else
          {
            child.transform.Find("PlayerShirt").GetComponent<Image>().color = flag4 ? Color.green : Helpers.HexToColour(Game.instance.g_ClubData[Game.instance.ManagedClub[Game.instance.g_currUser].ClubID].HomeColour1);
            child.transform.Find("Suspended").gameObject.SetActive(false);
          }
          child.transform.Find("PlayerShirt").GetComponent<DragDropElement>().swapped = false;
        }
        ++index2;
        ++index1;
      }
    }
    else
    {
      // Mobile layout: the same drawing, with the bench under SquadContainer.
      GameObject parentGO2 = tacticsScreen.transform.Find("SquadContainer/SubBench").gameObject;
      int index1 = 0;
      int index2 = 11;
      while (index2 < lineup.Length)
      {
        GameObject child = parentGO2.transform.GetChild(index1).gameObject;
        if (child.transform.Find("PlayerShirt").GetComponent<DragDropElement>().swapped || firstDraw)
        {
          int index3 = lineup[index2];
          int index4 = newLineupForStats[index2 + 1];
          bool flag1 = injuredPlayers.Contains(index3);
          bool flag2 = sentOffPlayers.Contains(index3);
          bool flag3 = yellowCardPlayers.Contains(index3);
          int position = Player.GetPosition(index3, true);
          bool flag4 = (position & 1) != 0;
          PlayerAttributes attributesForDisplay = Attributes.GetAttributesForDisplay(index3, null);
          child.name = "Player" + index3;
          child.transform.Find("Injured").gameObject.SetActive(flag1);
          child.transform.Find("PlayerShirt/progbar/Image").GetComponent<Image>().color = flag1 ? Color.red : Helpers.HexToColour("4CB439FF");
          child.transform.Find("PlayerShirt/progbar").GetComponent<ProgressBar>().currentAmount = matchPlayerStats[index4].fitness;
          child.transform.Find("PlayerShirt/progbar").GetComponent<ProgressBar>().maxAmount = 100f;
          child.transform.Find("PlayerShirt/PlayerRating/Text").GetComponent<Text>().text = subbedOff.Contains(index3) || subsPending.Contains(index3) ? matchPlayerStats[index4].perf.ToString() : "-";
          child.transform.Find("PlayerShirt").GetComponent<DragDropElement>().playerID = index3;
          child.transform.Find("PlayerShirt").GetComponent<DragDropElement>().lineupIndex = index2;
          child.transform.Find("PlayerShirt/progbar/pointstext").GetComponent<Text>().text = matchPlayerStats[index4].fitness.ToString() + "%";
          child.transform.Find("PlayerShirt/PlayerNameBox/Text").GetComponent<Text>().text = Player.GetShortName(index3);
          child.transform.Find("PlayerShirt/PlayerMoral/Moral").GetComponent<Image>().sprite = GetMoralSprite(Player.GetMorale(index3, Game.instance.CurrentDate));
          child.transform.Find("PlayerShirt/PlayerRatingAttack/PlayerRating").GetComponent<Text>().text = flag4 ? attributesForDisplay.groupedAttrs[1].ToString() : (attributesForDisplay.groupedAttrs[1]).ToString();
          child.transform.Find("PlayerShirt/PlayerRatingDefence/PlayerRating").GetComponent<Text>().text = flag4 ? attributesForDisplay.groupedAttrs[0].ToString() : (attributesForDisplay.groupedAttrs[0]).ToString();
          child.transform.Find("PlayerShirt/Pos").GetComponent<Text>().text = Helpers.GetPlayerPositionString(position);
          child.transform.Find("Suspended").gameObject.SetActive(false);
          child.transform.Find("yellow").gameObject.SetActive(false);
          // Same precedence as in the desktop branch: confirmed subs always grey, pending ones
          // only when not cancelling.
          if (subbedOff.Contains(index3) || subsPending.Contains(index3) && !cancelChanges)
          {
            child.transform.Find("PlayerShirt").GetComponent<Image>().color = Color.grey;
          }
          else if (flag2)
          {
            child.transform.Find("PlayerShirt").GetComponent<Image>().color = Color.grey;
            child.transform.Find("Suspended").gameObject.SetActive(true);
          }
          else if (flag3)
          {
            child.transform.Find("yellow").gameObject.SetActive(true);
            child.transform.Find("PlayerShirt").GetComponent<Image>().color = index2 == 0 ? Color.green : Helpers.HexToColour(Game.instance.g_ClubData[Game.instance.ManagedClub[Game.instance.g_currUser].ClubID].HomeColour1);
          }
          else
          {
            child.transform.Find("PlayerShirt").GetComponent<Image>().color = flag4 ? Color.green : Helpers.HexToColour(Game.instance.g_ClubData[Game.instance.ManagedClub[Game.instance.g_currUser].ClubID].HomeColour1);
            child.transform.Find("Suspended").gameObject.SetActive(false);
          }
          child.transform.Find("PlayerShirt").GetComponent<DragDropElement>().swapped = false;
        }
        ++index2;
        ++index1;
      }
    }
  }

  /// <summary>
  /// Draws the players in their positions on the pitch.
  /// </summary>
  private void DrawFormation(int formationID)
  {
    // The formation id wraps, so 28 becomes 0 and -1 becomes 27, and the result is written back to
    // tacticsMatch.inst.formationid. The per-player lists are cleared and refilled on each draw.
    // The loop runs from slot 10 down to 0, which sets the order of currentPositionColours.
    if (Game.isDesktop)
    {
      tacticsScreen = GameObject.Find("TacticsScreen_Desktop");
      if (formationID > formationCount)
        formationID = 0;
      else if (formationID < 0)
        formationID = formationCount;
      playerRatings.Clear();
      playersMorale.Clear();
      playersFitness.Clear();
      currentPositionColours.Clear();
      tacticsMatch.inst.formationid = formationID;
      GameObject parentFormationGO1 = tacticsScreen.transform.Find("TacticPitch").gameObject;
      GameObject parentFormation1 = parentFormationGO1.transform.Find("Formation").gameObject;
      Vector2 sizeDelta = parentFormation1.GetComponent<RectTransform>().sizeDelta;
      // Half a cell: the width divided by 7, then by 2. Example: a width of 700 gives 50, so
      // column 4 is placed at 50 * 2 * 4 + 50 = 450, the centre of the fifth column. Rows work the
      // same way with 9.
      float x1 = (float)sizeDelta.x / (float)numCols / 2f;
      float y1 = (float)sizeDelta.y / (float)numRows / 2f;
      for (int index1 = 10; index1 >= 0; index1--)
      {
        int[] formationRow = FormationData.g_formations[formationID][index1];
        currentPositions = FormationData.g_formations[formationID];
        int x2 = currentPositions[index1][0];
        int y2 = currentPositions[index1][1];
        int playerID = lineup[index1];
        int newLineupMatchPos = newLineupForStats[index1 + 1];
        bool flag1 = injuredPlayers.Contains(playerID);
        bool flag2 = sentOffPlayers.Contains(playerID);
        bool flag3 = yellowCardPlayers.Contains(playerID);
        int position = Player.GetPosition(playerID);
        string formationPositionName = Tactics.getFormationPositionName(formationRow);
        bool flag4 = (position & 1) != 0;
        PlayerAttributes attributesForDisplay = Attributes.GetAttributesForDisplay(playerID);
        playersFitness.Add((int)matchPlayerStats[index1 + 1].fitness);
        playersMorale.Add(Player.GetMorale(playerID, Game.instance.CurrentDate));
        // Formation column numbers are mirrored before placement (see SwitchPosXFormationData).
        int index2 = SwitchPosXFormationData(formationRow[0]);
        GameObject child = parentFormation1.transform.GetChild(index1).gameObject;
        child.name = "Player" + playerID;
        child.GetComponent<RectTransform>().anchoredPosition = new Vector2(x1 * 2f * (float)index2 + x1, y1 * 2f * (float)formationRow[1] + y1);
        child.transform.Find("Injured").gameObject.SetActive(flag1);
        child.transform.Find("PlayerShirt/progbar/Image").GetComponent<Image>().color = flag1 ? Color.red : Helpers.HexToColour("4CB439FF");
        child.transform.Find("PlayerShirt/progbar").GetComponent<ProgressBar>().currentAmount = matchPlayerStats[newLineupMatchPos].fitness;
        child.transform.Find("PlayerShirt/progbar").GetComponent<ProgressBar>().maxAmount = 100f;
        // A perf of -1 shows as "-".
        child.transform.Find("PlayerShirt/PlayerRating/Text").GetComponent<Text>().text = (double)matchPlayerStats[newLineupMatchPos].perf != -1.0 ? matchPlayerStats[newLineupMatchPos].perf.ToString() : "-";
        child.transform.Find("PlayerShirt/progbar/pointstext").GetComponent<Text>().text = matchPlayerStats[newLineupMatchPos].fitness.ToString() + "%";
        // GetOutOfPosition also appends this slot's suitability rating to playerRatings.
        child.transform.Find("PlayerShirt/PlayerNameBox/Text").GetComponent<Text>().color = GetOutOfPosition(position, x2, y2);
        child.transform.Find("PlayerShirt/PlayerNameBox/Text").GetComponent<Text>().text = Player.GetShortName(playerID);
        child.transform.Find("PlayerShirt/PlayerMoral/Moral").GetComponent<Image>().sprite = GetMoralSprite(Player.GetMorale(playerID, Game.instance.CurrentDate));
        child.transform.Find("PlayerShirt/PlayerRatingAttack/PlayerRating").GetComponent<Text>().text = flag4 ? attributesForDisplay.groupedAttrs[1].ToString() : (attributesForDisplay.groupedAttrs[1]).ToString();
        child.transform.Find("PlayerShirt/PlayerRatingDefence/PlayerRating").GetComponent<Text>().text = flag4 ? attributesForDisplay.groupedAttrs[0].ToString() : (attributesForDisplay.groupedAttrs[0]).ToString();
        child.transform.Find("PlayerShirt/Pos").GetComponent<Text>().text = formationPositionName;
        child.transform.Find("PlayerShirt").GetComponent<DragDropElement>().playerID = playerID;
        child.transform.Find("PlayerShirt").GetComponent<DragDropElement>().lineupIndex = index1;
        // The name colour is saved after it has been set, so ResetBestPosition can restore it
        // after a drag.
        currentPositionColours.Add(child.transform.Find("PlayerShirt/PlayerNameBox/Text").GetComponent<Text>().color);
        child.transform.Find("Suspended").gameObject.SetActive(false);
        child.transform.Find("yellow").gameObject.SetActive(false);
        // Same rule as in DrawSubs: confirmed subs are always grey, pending ones only when not
        // cancelling.
        if (subbedOff.Contains(playerID) || subsPending.Contains(playerID) && !cancelChanges)
        {
          child.transform.Find("PlayerShirt").GetComponent<Image>().color = Color.grey;
        }
        else if (flag2)
        {
          child.transform.Find("PlayerShirt").GetComponent<Image>().color = Color.grey;
          child.transform.Find("Suspended").gameObject.SetActive(true);
        }
        else if (flag3)
        {
          // The slot 0 shirt is green; the others take the managed club's first home colour.
          child.transform.Find("PlayerShirt").GetComponent<Image>().color = index1 == 0 ? Color.green : Helpers.HexToColour(Game.instance.g_ClubData[Game.instance.ManagedClub[Game.instance.g_currUser].ClubID].HomeColour1);
          child.transform.Find("yellow").gameObject.SetActive(true);
        }
        else
        {
          child.transform.Find("PlayerShirt").GetComponent<Image>().color = index1 == 0 ? Color.green : Helpers.HexToColour(Game.instance.g_ClubData[Game.instance.ManagedClub[Game.instance.g_currUser].ClubID].HomeColour1);
          child.transform.Find("Suspended").gameObject.SetActive(false);
        }
      }
      parentFormation1.SetActive(true);
    }
    else
    {
      // The mobile branch draws the same way, using the screen found in Awake.
      if (formationID > formationCount)
        formationID = 0;
      else if (formationID < 0)
        formationID = formationCount;
      playerRatings.Clear();
      playersMorale.Clear();
      playersFitness.Clear();
      currentPositionColours.Clear();
      tacticsMatch.inst.formationid = formationID;
      GameObject parentFormationGO2 = tacticsScreen.transform.Find("TacticPitch").gameObject;
      GameObject parentFormation2 = parentFormationGO2.transform.Find("Formation").gameObject;
      Vector2 sizeDelta = parentFormation2.GetComponent<RectTransform>().sizeDelta;
      float x2 = sizeDelta.x / (float)numCols / 2f;
      float y2 = sizeDelta.y / (float)numRows / 2f;
      for (int index1 = 10; index1 >= 0; index1--)
      {
        int[] formationRow = FormationData.g_formations[formationID][index1];
        currentPositions = FormationData.g_formations[formationID];
        int x3 = currentPositions[index1][0];
        int y3 = currentPositions[index1][1];
        int playerID = lineup[index1];
        int newLineupMatchPos = newLineupForStats[index1 + 1];
        bool flag1 = injuredPlayers.Contains(playerID);
        bool flag2 = sentOffPlayers.Contains(playerID);
        bool flag3 = yellowCardPlayers.Contains(playerID);
        int position = Player.GetPosition(playerID);
        string formationPositionName = Tactics.getFormationPositionName(formationRow);
        bool flag4 = (position & 1) != 0;
        PlayerAttributes attributesForDisplay = Attributes.GetAttributesForDisplay(playerID);
        playersFitness.Add((int)matchPlayerStats[index1 + 1].fitness);
        playersMorale.Add(Player.GetMorale(playerID, Game.instance.CurrentDate));
        int index2 = SwitchPosXFormationData(formationRow[0]);
        GameObject child = parentFormation2.transform.GetChild(index1).gameObject;
        child.name = "Player" + playerID;
        child.GetComponent<RectTransform>().anchoredPosition = new Vector2(x2 * 2f * (float)index2 + x2, y2 * 2f * (float)formationRow[1] + y2);
        child.transform.Find("Injured").gameObject.SetActive(flag1);
        child.transform.Find("PlayerShirt/progbar/Image").GetComponent<Image>().color = flag1 ? Color.red : Helpers.HexToColour("4CB439FF");
        child.transform.Find("PlayerShirt/progbar").GetComponent<ProgressBar>().currentAmount = matchPlayerStats[newLineupMatchPos].fitness;
        child.transform.Find("PlayerShirt/progbar").GetComponent<ProgressBar>().maxAmount = 100f;
        child.transform.Find("PlayerShirt/PlayerRating/Text").GetComponent<Text>().text = (double)matchPlayerStats[newLineupMatchPos].perf != -1.0 ? matchPlayerStats[newLineupMatchPos].perf.ToString() : "-";
        child.transform.Find("PlayerShirt/progbar/pointstext").GetComponent<Text>().text = matchPlayerStats[newLineupMatchPos].fitness.ToString() + "%";
        child.transform.Find("PlayerShirt/PlayerNameBox/Text").GetComponent<Text>().color = GetOutOfPosition(position, x3, y3);
        child.transform.Find("PlayerShirt/PlayerNameBox/Text").GetComponent<Text>().text = Player.GetShortName(playerID);
        child.transform.Find("PlayerShirt/PlayerMoral/Moral").GetComponent<Image>().sprite = GetMoralSprite(Player.GetMorale(playerID, Game.instance.CurrentDate));
        child.transform.Find("PlayerShirt/PlayerRatingAttack/PlayerRating").GetComponent<Text>().text = flag4 ? attributesForDisplay.groupedAttrs[1].ToString() : (attributesForDisplay.groupedAttrs[1]).ToString();
        child.transform.Find("PlayerShirt/PlayerRatingDefence/PlayerRating").GetComponent<Text>().text = flag4 ? attributesForDisplay.groupedAttrs[0].ToString() : (attributesForDisplay.groupedAttrs[0]).ToString();
        child.transform.Find("PlayerShirt/Pos").GetComponent<Text>().text = formationPositionName;
        child.transform.Find("PlayerShirt").GetComponent<DragDropElement>().playerID = playerID;
        child.transform.Find("PlayerShirt").GetComponent<DragDropElement>().lineupIndex = index1;
        currentPositionColours.Add(child.transform.Find("PlayerShirt/PlayerNameBox/Text").GetComponent<Text>().color);
        child.transform.Find("Suspended").gameObject.SetActive(false);
        child.transform.Find("yellow").gameObject.SetActive(false);
        if (subbedOff.Contains(playerID) || subsPending.Contains(playerID) && !cancelChanges)
        {
          child.transform.Find("PlayerShirt").GetComponent<Image>().color = Color.grey;
        }
        else if (flag2)
        {
          child.transform.Find("PlayerShirt").GetComponent<Image>().color = Color.grey;
          child.transform.Find("Suspended").gameObject.SetActive(true);
        }
        else if (flag3)
        {
          child.transform.Find("PlayerShirt").GetComponent<Image>().color = index1 == 0 ? Color.green : Helpers.HexToColour(Game.instance.g_ClubData[Game.instance.ManagedClub[Game.instance.g_currUser].ClubID].HomeColour1);
          child.transform.Find("yellow").gameObject.SetActive(true);
        }
        else
        {
          child.transform.Find("PlayerShirt").GetComponent<Image>().color = index1 == 0 ? Color.green : Helpers.HexToColour(Game.instance.g_ClubData[Game.instance.ManagedClub[Game.instance.g_currUser].ClubID].HomeColour1);
          child.transform.Find("Suspended").gameObject.SetActive(false);
        }
      }
      parentFormation2.SetActive(true);
    }
  }

  /// <summary>
  /// Takes the smallest penalty over the player's set position bits (bits 0 to 15) in the grid for
  /// cell (x, y). It starts at 100 when no bit is set, and 100 minus the result is appended to
  /// playerRatings. Example: bits giving 12 and 30 give 12, so the rating is 88 and the colour
  /// orange. No set bits give 100, a rating of 0 and red.
  /// </summary>
  private Color GetOutOfPosition(int playerPos, int x, int y)
  {
    int mask = 1;
    int val1 = 100;
    for (int index = 0; index < 16; ++index)
    {
      if (index > 0)
        mask <<= 1;
      if ((playerPos & mask) != 0)
      {
        int val2 = FormationData.Grid_outtapos_multi[index, y, x];
        if (val2 < val1)
          val1 = val2;
      }
    }
    int num = 100 - val1;
    playerRatings.Add(num);
    if (val1 == 0)
      return Color.white;
    if (val1 < 15)
      return Helpers.HexToColour("FF6200FF");
    return Color.red;
  }

  /// <summary>
  /// Mirrors a column index: each value from 0 to 6 maps to 6 minus it, so 2 becomes 4 and 6
  /// becomes 0. Any other value gives 0.
  /// </summary>
  private int SwitchPosXFormationData(int posX)
  {
    switch (posX)
    {
      case 6:
        return numCols - 7;
      case 5:
        return numCols - 6;
      case 4:
        return numCols - 5;
      case 3:
        return numCols - 4;
      case 2:
        return numCols - 3;
      case 1:
        return numCols - 2;
      case 0:
        return numCols - 1;
      default:
        return numCols - 7;
    }
  }

  /// <summary>
  /// Draws all the formation options using the prefab for one of them.
  /// </summary>
  private void DrawFormationOptions()
  {
    GameObject formationOptions = tacticsScreen.transform.Find("FormationOptions").gameObject;
    GameObject BoxGOCloning = formationOptions.transform.Find("FormationContent/ScrollView/FormationPanel/FormationBox").gameObject;
    int formationID = tacticsMatch.inst.formationid;
    Toggle[] toggles = formationOptions.transform.Find("FormationContent/ScrollView/FormationPanel").GetComponentsInChildren<Toggle>();
    for (int i = 0; i < toggles.Length; i++)
    {
      if (toggles[i].name == "Formation " + formationID)
      {
        toggles[i].isOn = true;
      }
      else
      {
        toggles[i].isOn = false;
      }
      // Invoking directly runs the listeners even when isOn did not change.
      toggles[i].onValueChanged.Invoke(toggles[i].isOn);
    }
    if (BoxGOCloning.transform.parent.childCount == 1)
    {
      for (int i = 0; i < FormationData.g_formations.Length; i++)
      {
        if (FormationData.g_formations[i].Length > 0)
        {
          // Copied on each iteration so each listener draws its own formation.
          int formationID1 = i;
          GameObject boxClone = UnityEngine.Object.Instantiate(BoxGOCloning, BoxGOCloning.transform.parent, false);
          boxClone.transform.localScale = BoxGOCloning.transform.localScale;
          boxClone.name = ("Formation " + i);
          boxClone.transform.Find("FormationTitle").GetComponentInChildren<Text>().text = FormationData.GetName(i);
          // When on, the box turns green and the formation is drawn; when off, it turns dark grey.
          boxClone.GetComponent<Toggle>().onValueChanged.AddListener(delegate
          {
            if (boxClone.GetComponent<Toggle>().isOn == true)
            {
              boxClone.GetComponent<Image>().color = Helpers.HexToColour("4CB439FF");
              DrawFormation(formationID1);
            }
            else
            {
              boxClone.GetComponent<Image>().color = Helpers.HexToColour("323232FF");
            }
          }
         );
          if (formationID1 == formationID)
          {
            // Turning the toggle on here fires the listener just added, which draws the current
            // formation.
            boxClone.GetComponent<Toggle>().isOn = true;
          }
          BoxGOCloning.SetActive(false);
          boxClone.SetActive(true);
        }
      }
    }
  }

  /// <summary>
  /// Switches instruction mode on or off, and dragging is disabled while it is on. Each direction
  /// toggle under a slot's Directions node is rebound with instruction j + 1 and slot i.
  /// RemoveAllListeners comes first so repeated opening does not stack calls. Toggles that are off
  /// are shown or hidden with the mode, while ones that are on stay visible.
  /// </summary>
  private void ShowPlayerInstructions()
  {
    plyInstShown = !plyInstShown;
    canDrag = !plyInstShown;
    GameObject formation = tacticsScreen.transform.Find("TacticPitch/Formation").gameObject;
    for (int i = 0; i < formation.transform.childCount; i++)
    {
      Transform directionInstructions = formation.transform.GetChild(i).transform.Find("Directions");
      if (directionInstructions != null)
      {
        // Copied so each closure keeps its own slot index.
        int lineupIx = i;
        for (int j = 0; j < directionInstructions.transform.childCount; j++)
        {
          Transform child = directionInstructions.transform.GetChild(j);
          int instruction = j + 1;
          child.GetComponent<Toggle>().onValueChanged.RemoveAllListeners();
          child.GetComponent<Toggle>().onValueChanged.AddListener(delegate (bool value) { SetInstructions(value, child.gameObject, instruction, lineupIx); });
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
  /// Writes straight to the managed club's PlyrInst at that slot: the instruction number when on
  /// and 0 when off. The toggle is tinted to match.
  /// </summary>
  private void SetInstructions(bool value, GameObject playerInstrGO, int instruction, int lineupIx)
  {
    if (value == true)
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
  /// A value of 1 shows Up and turns it on, 2 shows Down and turns it on, and any other value
  /// changes nothing.
  /// </summary>
  private void FillDirectionIndicators(int instruction, GameObject playerDirections)
  {
    if (instruction == 1)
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

  /// <summary>
  /// Button listeners are removed first so a redraw does not add a second handler to each button.
  /// Each of the six styles shows its current value, and its left and right buttons step through
  /// the keys of a Tactics dictionary. Each step writes the new value back to tacticsMatch.inst,
  /// which Update compares with originalInst.
  /// </summary>
  private void DrawTeamInstructions()
  {
    GameObject teamInstr = tacticsScreen.transform.Find("TeamInstructions/Content/TeamInstrPanel").gameObject;
    GameObject tacklingOption = teamInstr.transform.Find("TacklingStyle").gameObject;
    GameObject passingOption = teamInstr.transform.Find("PassingStyle").gameObject;
    GameObject tempoOption = teamInstr.transform.Find("Tempo").gameObject;
    GameObject mentalityOption = teamInstr.transform.Find("Mentality").gameObject;
    GameObject attackingOption = teamInstr.transform.Find("Attacking Style").gameObject;
    GameObject pressingOption = teamInstr.transform.Find("Pressing").gameObject;

    foreach (Transform child in teamInstr.transform)
    {
      List<Button> allBtn = child.GetComponentsInChildren<Button>().ToList();
      allBtn.ForEach(i => i.onClick.RemoveAllListeners());
    }

    currTacklingStyle = tacticsMatch.inst.tacklingstyle;
    currPassingStyle = tacticsMatch.inst.passingstyleid;
    currTempoStyle = tacticsMatch.inst.tempoid;
    currMentalityStyle = tacticsMatch.inst.mentality;
    currAttStyle = tacticsMatch.inst.attackingstyle;
    currPressingStyle = tacticsMatch.inst.pressingid;

    tacklingOption.transform.Find("Options/OptionsText").GetComponent<Text>().text = Translation.GetText(Tactics.tacklingStyles[currTacklingStyle]);
    passingOption.transform.Find("Options/OptionsText").GetComponent<Text>().text = Translation.GetText(Tactics.passingStyles[currPassingStyle]);
    tempoOption.transform.Find("Options/OptionsText").GetComponent<Text>().text = Translation.GetText(Tactics.tempoStyle[currTempoStyle]);
    mentalityOption.transform.Find("Options/OptionsText").GetComponent<Text>().text = Translation.GetText(Tactics.mentalityStyle[currMentalityStyle]);
    attackingOption.transform.Find("Options/OptionsText").GetComponent<Text>().text = Translation.GetText(Tactics.attackingStyle[currAttStyle]);
    pressingOption.transform.Find("Options/OptionsText").GetComponent<Text>().text = Translation.GetText(Tactics.pressingStyle[currPressingStyle]);

    tacklingOption.transform.Find("LeftBtn").GetComponent<Button>().onClick.AddListener(delegate
    {
      // Left: a value of 0 counts as below the range and wraps to the last key. Example with keys
      // 1 to 4: from 1 the value drops to 0 and becomes 4.
      currTacklingStyle--;
      if (currTacklingStyle == 0)
      {
        currTacklingStyle = Tactics.tacklingStyles.Last().Key;
      }
      tacklingOption.transform.Find("Options/OptionsText").GetComponent<Text>().text = Translation.GetText(Tactics.tacklingStyles[currTacklingStyle]);
      tacticsMatch.inst.tacklingstyle = currTacklingStyle;
    });
    tacklingOption.transform.Find("RightBtn").GetComponent<Button>().onClick.AddListener(delegate
    {
      // Right: passing Count wraps to the first key. Example with keys 1 to 4: from 4 the value
      // rises to 5 and becomes 1.
      currTacklingStyle++;
      if (currTacklingStyle > Tactics.tacklingStyles.Count)
      {
        currTacklingStyle = Tactics.tacklingStyles.First().Key;
      }
      tacklingOption.transform.Find("Options/OptionsText").GetComponent<Text>().text = Translation.GetText(Tactics.tacklingStyles[currTacklingStyle]);
      tacticsMatch.inst.tacklingstyle = currTacklingStyle;
    });

    passingOption.transform.Find("LeftBtn").GetComponent<Button>().onClick.AddListener(delegate
    {
      currPassingStyle--;
      if (currPassingStyle == 0)
      {
        currPassingStyle = Tactics.passingStyles.Last().Key;
      }
      passingOption.transform.Find("Options/OptionsText").GetComponent<Text>().text = Translation.GetText(Tactics.passingStyles[currPassingStyle]);
      tacticsMatch.inst.passingstyleid = currPassingStyle;
    });
    passingOption.transform.Find("RightBtn").GetComponent<Button>().onClick.AddListener(delegate
    {
      currPassingStyle++;
      if (currPassingStyle > Tactics.passingStyles.Count)
      {
        currPassingStyle = Tactics.passingStyles.First().Key;
      }
      passingOption.transform.Find("Options/OptionsText").GetComponent<Text>().text = Translation.GetText(Tactics.passingStyles[currPassingStyle]);
      tacticsMatch.inst.passingstyleid = currPassingStyle;
    });

    tempoOption.transform.Find("LeftBtn").GetComponent<Button>().onClick.AddListener(delegate
    {
      currTempoStyle--;
      if (currTempoStyle == 0)
      {
        currTempoStyle = Tactics.tempoStyle.Last().Key;
      }
      tempoOption.transform.Find("Options/OptionsText").GetComponent<Text>().text = Translation.GetText(Tactics.tempoStyle[currTempoStyle]);
      tacticsMatch.inst.tempoid = currTempoStyle;
    });
    tempoOption.transform.Find("RightBtn").GetComponent<Button>().onClick.AddListener(delegate
    {
      currTempoStyle++;
      if (currTempoStyle > Tactics.tempoStyle.Count)
      {
        currTempoStyle = Tactics.tempoStyle.First().Key;
      }
      tempoOption.transform.Find("Options/OptionsText").GetComponent<Text>().text = Translation.GetText(Tactics.tempoStyle[currTempoStyle]);
      tacticsMatch.inst.tempoid = currTempoStyle;
    });

    mentalityOption.transform.Find("LeftBtn").GetComponent<Button>().onClick.AddListener(delegate
    {
      currMentalityStyle--;
      if (currMentalityStyle == 0)
      {
        currMentalityStyle = Tactics.mentalityStyle.Last().Key;
      }
      mentalityOption.transform.Find("Options/OptionsText").GetComponent<Text>().text = Translation.GetText(Tactics.mentalityStyle[currMentalityStyle]);
      tacticsMatch.inst.mentality = currMentalityStyle;
    });
    mentalityOption.transform.Find("RightBtn").GetComponent<Button>().onClick.AddListener(delegate
    {
      currMentalityStyle++;
      if (currMentalityStyle > Tactics.mentalityStyle.Count)
      {
        currMentalityStyle = Tactics.mentalityStyle.First().Key;
      }
      mentalityOption.transform.Find("Options/OptionsText").GetComponent<Text>().text = Translation.GetText(Tactics.mentalityStyle[currMentalityStyle]);
      tacticsMatch.inst.mentality = currMentalityStyle;
    });

    attackingOption.transform.Find("LeftBtn").GetComponent<Button>().onClick.AddListener(delegate
    {
      currAttStyle--;
      if (currAttStyle == 0)
      {
        currAttStyle = Tactics.attackingStyle.Last().Key;
      }
      attackingOption.transform.Find("Options/OptionsText").GetComponent<Text>().text = Translation.GetText(Tactics.attackingStyle[currAttStyle]);
      tacticsMatch.inst.attackingstyle = currAttStyle;
    });
    attackingOption.transform.Find("RightBtn").GetComponent<Button>().onClick.AddListener(delegate
    {
      currAttStyle++;
      if (currAttStyle > Tactics.attackingStyle.Count)
      {
        currAttStyle = Tactics.attackingStyle.First().Key;
      }
      attackingOption.transform.Find("Options/OptionsText").GetComponent<Text>().text = Translation.GetText(Tactics.attackingStyle[currAttStyle]);
      tacticsMatch.inst.attackingstyle = currAttStyle;
    });

    pressingOption.transform.Find("LeftBtn").GetComponent<Button>().onClick.AddListener(delegate
    {
      currPressingStyle--;
      if (currPressingStyle == 0)
      {
        currPressingStyle = Tactics.pressingStyle.Last().Key;
      }
      pressingOption.transform.Find("Options/OptionsText").GetComponent<Text>().text = Translation.GetText(Tactics.pressingStyle[currPressingStyle]);
      tacticsMatch.inst.pressingid = currPressingStyle;
    });
    pressingOption.transform.Find("RightBtn").GetComponent<Button>().onClick.AddListener(delegate
    {
      currPressingStyle++;
      if (currPressingStyle > Tactics.pressingStyle.Count)
      {
        currPressingStyle = Tactics.pressingStyle.First().Key;
      }
      pressingOption.transform.Find("Options/OptionsText").GetComponent<Text>().text = Translation.GetText(Tactics.pressingStyle[currPressingStyle]);
      tacticsMatch.inst.pressingid = currPressingStyle;
    });
  }

  /// <summary>
  /// Builds the list of players who can hold a role, checks whether each current holder is still in
  /// it, and falls back to defaults where not. It then wires the left and right pickers for the
  /// five roles.
  /// </summary>
  private void DrawPlayerInstructions()
  {
    GameObject playerInstructions = tacticsScreen.transform.Find("PlayerInstructions/Content").gameObject;
    GameObject captainOption = playerInstructions.transform.Find("Captain").gameObject;
    GameObject penatlyOption = playerInstructions.transform.Find("PenaltyTaker").gameObject;
    GameObject freeKickOption = playerInstructions.transform.Find("FreeKicks").gameObject;
    GameObject cornerOption = playerInstructions.transform.Find("CornerTaker").gameObject;
    GameObject playMakerOption = playerInstructions.transform.Find("playmaker").gameObject;

    foreach (Transform child in playerInstructions.transform)
    {
      List<Button> allBtn = child.GetComponentsInChildren<Button>().ToList();
      allBtn.ForEach(i => i.onClick.RemoveAllListeners());
    }

    // The first eleven IDs, with sent-off and subbed-off players replaced by 0 so positions still
    // line up with slots during the role search below.
    playersAvailble = lineup.ToList().GetRange(0, 11);
    for (int i = 0; i < playersAvailble.Count; i++)
    {
      if (sentOffPlayers.Contains(playersAvailble[i]))
      {
        playersAvailble[i] = 0;
      }
      if (subbedOff.Contains(playersAvailble[i]))
      {
        playersAvailble[i] = 0;
      }
    }
    int hasCaptain = -1;
    int hasPenaltyTaker = -1;
    int hasFreeKickTaker = -1;
    int hasCornerTaker = -1;
    int hasPlayMaker = -1;
    for (int i = 0; i < 11; i++)
    {
      // Role fields are 1-based slots into lineup, hence the minus one.
      if (playersAvailble[i] == lineup[tacticsMatch.inst.captain - 1])
      {
        hasCaptain = playersAvailble[i];
      }
      if (playersAvailble[i] == lineup[tacticsMatch.inst.penaltytaker - 1])
      {
        hasPenaltyTaker = playersAvailble[i];
      }
      if (playersAvailble[i] == lineup[tacticsMatch.inst.deadballtaker - 1])
      {
        hasFreeKickTaker = playersAvailble[i];
      }
      if (playersAvailble[i] == lineup[tacticsMatch.inst.cornertaker - 1])
      {
        hasCornerTaker = playersAvailble[i];
      }
      if (playersAvailble[i] == lineup[tacticsMatch.inst.playmaker - 1])
      {
        hasPlayMaker = playersAvailble[i];
      }
    }

    // After this compaction, positions in the list no longer match lineup slots.
    playersAvailble.RemoveAll(i => i == 0);

    // Fallbacks: the captain is the first available player, the penalty taker the last, and the
    // other three the sixth. Example: with one player sent off, 10 remain, so penaltytaker becomes
    // 10.
    if (hasCaptain == -1)
    {
      tacticsMatch.inst.captain = 1;
      hasCaptain = playersAvailble[0];
    }
    if (hasPenaltyTaker == -1)
    {
      tacticsMatch.inst.penaltytaker = playersAvailble.Count;
      hasPenaltyTaker = playersAvailble[tacticsMatch.inst.penaltytaker - 1];
    }
    if (hasFreeKickTaker == -1)
    {
      tacticsMatch.inst.deadballtaker = 6;
      hasFreeKickTaker = playersAvailble[tacticsMatch.inst.deadballtaker - 1];
    }
    if (hasCornerTaker == -1)
    {
      tacticsMatch.inst.cornertaker = 6;
      hasCornerTaker = playersAvailble[tacticsMatch.inst.cornertaker - 1];
    }
    if (hasPlayMaker == -1)
    {
      tacticsMatch.inst.playmaker = 6;
      hasPlayMaker = playersAvailble[tacticsMatch.inst.playmaker - 1];
    }

    // The captain picker can wrap round to position 0; the other pickers start at position 1 and
    // skip it.
    int includeGkIndex = 0;
    int excludeGKIndex = 1;

    // Positions in the compacted list, used as the starting points for the arrow buttons.
    capIndex = playersAvailble.IndexOf(hasCaptain);
    penaltyIndex = playersAvailble.IndexOf(hasPenaltyTaker);
    freeKickIndex = playersAvailble.IndexOf(hasFreeKickTaker);
    cornerTakerIndex = playersAvailble.IndexOf(hasCornerTaker);
    playMakerIndex = playersAvailble.IndexOf(hasPlayMaker);

    captainOption.transform.Find("Options/OptionsText").GetComponent<Text>().text = Player.GetName(hasCaptain);
    penatlyOption.transform.Find("Options/OptionsText").GetComponent<Text>().text = Player.GetName(hasPenaltyTaker);
    freeKickOption.transform.Find("Options/OptionsText").GetComponent<Text>().text = Player.GetName(hasFreeKickTaker);
    cornerOption.transform.Find("Options/OptionsText").GetComponent<Text>().text = Player.GetName(hasCornerTaker);
    playMakerOption.transform.Find("Options/OptionsText").GetComponent<Text>().text = Player.GetName(hasPlayMaker);

    captainOption.transform.Find("LeftBtn").GetComponent<Button>().onClick.AddListener(delegate
    {
      capIndex--;
      captainOption.transform.Find("Options/OptionsText").GetComponent<Text>().text = ChangePlayerInstruction(ref capIndex, includeGkIndex);
      // Stored as the list position plus one, which counts within playersAvailble, not the lineup.
      tacticsMatch.inst.captain = capIndex + 1;
    });
    captainOption.transform.Find("RightBtn").GetComponent<Button>().onClick.AddListener(delegate
    {
      capIndex++;
      captainOption.transform.Find("Options/OptionsText").GetComponent<Text>().text = ChangePlayerInstruction(ref capIndex, includeGkIndex);
      tacticsMatch.inst.captain = capIndex + 1;
    });

    penatlyOption.transform.Find("LeftBtn").GetComponent<Button>().onClick.AddListener(delegate
    {
      penaltyIndex--;
      penatlyOption.transform.Find("Options/OptionsText").GetComponent<Text>().text = ChangePlayerInstruction(ref penaltyIndex, excludeGKIndex);
      tacticsMatch.inst.penaltytaker = penaltyIndex + 1;
    });
    penatlyOption.transform.Find("RightBtn").GetComponent<Button>().onClick.AddListener(delegate
    {
      penaltyIndex++;
      penatlyOption.transform.Find("Options/OptionsText").GetComponent<Text>().text = ChangePlayerInstruction(ref penaltyIndex, excludeGKIndex);
      tacticsMatch.inst.penaltytaker = penaltyIndex + 1;
    });

    freeKickOption.transform.Find("LeftBtn").GetComponent<Button>().onClick.AddListener(delegate
    {
      freeKickIndex--;
      freeKickOption.transform.Find("Options/OptionsText").GetComponent<Text>().text = ChangePlayerInstruction(ref freeKickIndex, excludeGKIndex);
      tacticsMatch.inst.deadballtaker = freeKickIndex + 1;
    });
    freeKickOption.transform.Find("RightBtn").GetComponent<Button>().onClick.AddListener(delegate
    {
      freeKickIndex++;
      freeKickOption.transform.Find("Options/OptionsText").GetComponent<Text>().text = ChangePlayerInstruction(ref freeKickIndex, excludeGKIndex);
      tacticsMatch.inst.deadballtaker = freeKickIndex + 1;
    });

    cornerOption.transform.Find("LeftBtn").GetComponent<Button>().onClick.AddListener(delegate
    {
      cornerTakerIndex--;
      cornerOption.transform.Find("Options/OptionsText").GetComponent<Text>().text = ChangePlayerInstruction(ref cornerTakerIndex, excludeGKIndex);
      tacticsMatch.inst.cornertaker = cornerTakerIndex + 1;
    });
    cornerOption.transform.Find("RightBtn").GetComponent<Button>().onClick.AddListener(delegate
    {
      cornerTakerIndex++;
      cornerOption.transform.Find("Options/OptionsText").GetComponent<Text>().text = ChangePlayerInstruction(ref cornerTakerIndex, excludeGKIndex);
      tacticsMatch.inst.cornertaker = cornerTakerIndex + 1;
    });

    playMakerOption.transform.Find("LeftBtn").GetComponent<Button>().onClick.AddListener(delegate
    {
      playMakerIndex--;
      playMakerOption.transform.Find("Options/OptionsText").GetComponent<Text>().text = ChangePlayerInstruction(ref playMakerIndex, excludeGKIndex);
      tacticsMatch.inst.playmaker = playMakerIndex + 1;
    });
    playMakerOption.transform.Find("RightBtn").GetComponent<Button>().onClick.AddListener(delegate
    {
      playMakerIndex++;
      playMakerOption.transform.Find("Options/OptionsText").GetComponent<Text>().text = ChangePlayerInstruction(ref playMakerIndex, excludeGKIndex);
      tacticsMatch.inst.playmaker = playMakerIndex + 1;
    });
  }

  /// <summary>
  /// Wraps an index that has left the range, then returns that player's name. Example with 10
  /// players and startIndex 1: 0 becomes 9 and 10 becomes 1. With startIndex 0, -1 becomes 9.
  /// </summary>
  private string ChangePlayerInstruction(ref int playerIndex, int startIndex = 0)
  {
    if (playerIndex < startIndex)
    {
      playerIndex = playersAvailble.Count - 1;
    }
    else if (playerIndex > playersAvailble.Count - 1)
    {
      playerIndex = startIndex;
    }
    return Player.GetName(playersAvailble[playerIndex]);
  }

  /// <summary>
  /// Morale of 2 or less is very low, 3 to 4 low, 5 to 6 average, 7 to 8 good, and anything above 8
  /// very good. Example: 5 gives the average sprite.
  /// </summary>
  private Sprite GetMoralSprite(int morale)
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
  /// Opens the modal panel and sets up the profile card for this player and the current user's
  /// club.
  /// </summary>
  private void ShowPlayerCard(int playerID)
  {
    GameObject overLayCanvas = GameObject.Find("OverlayCanvasMatch");
    GameObject playerCardPanel = overLayCanvas.transform.Find("ModalPanel/PlayerProfileModalCard").gameObject;
    overLayCanvas.transform.Find("ModalPanel").gameObject.SetActive(true);
    playerCardPanel.GetComponent<PlayerProfileScreen>().InitPlayerProfileScreenCard(true, playerID, Game.GetCurrentUserClubID());
  }
}
