/*
 * Drives one side of a simulated football match. runState picks a handler by the match's engine
 * state number. Handlers such as processFreeKick or processInstructions move players through
 * cPlayer.move, then write the next state, its time, the team in play and the player on ball back
 * to the shared cMatch. Positioning flows from setFormation (grid, then percent, then metres)
 * through formationCompress and formationToPos into formationToBallPos. That method keeps spots
 * onside of the opponents' line and stretches runs to a common end time. Many methods also move
 * the opposing cTeam through getOtherTeam. initState must run first to fill playerCache, players
 * and teamPos.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using System.Linq;

public class cTeam
{
    ////////////////////////////////////////////////////
    //debug
    public float debugSubTime;
    ////////////////////////////////////////////////////

    ////////////////////////////////////////////////////
    //constants
    public const float WALK_SPEED = 4f;

    ////////////////////////////////////////////////////
    //match variables
    private cSoccerEngine soccerEngine;
    /// <summary>
    /// Key of this side in match.teams, matchStats.teams and match.squads. Process methods compare
    /// it with match.teamInPlay to decide whether to act, and some code compares it with the
    /// literals "home" and "away" where the two sides are treated differently.
    /// </summary>
    public string homeAway;
    /// <summary>
    /// Sign of the x direction this side attacks: 1 from the constructor, negated by changeEnds.
    /// Methods multiply x by it or pass it to v3d.pitchPos, so one set of formulas written for play
    /// toward +x serves both ends.
    /// </summary>
    public int goalDirection;
    /// <summary>
    /// Formation in metres on a 104 by 78 grid with its origin at a corner, produced by
    /// setFormation through formationToMetres. Entry i belongs to team position i + 1. It is the
    /// source for formationToPos, formationToOwnHalf and the kick-off spots.
    /// </summary>
    public v2d[] formationMetres;
    /// <summary>
    /// Own-half compression of formationMetres, rebuilt by formationToDefault.
    /// </summary>
    public v2d[] kickOffFormation;

    /// <summary>
    /// Current instructions, reloaded from the squad in initState and at the start of every
    /// runState. Taker fields such as penaltytaker, cornertaker and deadballtaker hold team
    /// positions, which are then looked up in teamPos.
    /// </summary>
    public cInstructions inst;
    public SeFixtureInfo.SeFixtureInfoTeamData teamInfo;
    /// <summary>
    /// Movement helper that supplies randomised walk, jog and sprint speeds and the composite runs
    /// used for substitutions.
    /// </summary>
    public cMovement mov;

    /// <summary>
    /// Id passed to the last setFormation call. runState rebuilds the formation only when the
    /// instructions carry a different id, and checkCharge filters rules by this id.
    /// </summary>
    public int formationID;
    /// <summary>
    /// Formation in percent, 0 to 100 on each axis, from formationGridToPercentage, indexed by team
    /// position minus one. getAvailableDeadBallTaker measures distances against it.
    /// </summary>
    public v2d[] formation;
    public int numStarting;
    public int numSubs;
    /// <summary>
    /// numStarting + numSubs. The tactic conversions use it as the number of lineup slots.
    /// </summary>
    public int totalPlayers;

    /// <summary>
    /// Lowest pitch-relative x that formationToBallPos may send an outfield player to. It starts at
    /// -52, and offsideTrap can move it to a computed line. formationToBallPos puts it back to -52
    /// when it finishes, so a trap lasts for one positioning pass.
    /// </summary>
    public float offsideTrapLine;
    /// <summary>
    /// Match time of the last calcFreshness pass. prepareNextState runs another pass once more than
    /// 60 seconds of match time have gone by.
    /// </summary>
    public float lastFreshnessUpdate;

    /// <summary>
    /// Charge rules that push chosen players to set offsets from their formation spot. checkCharge
    /// picks a rule by index through match.pitchSectors, so each entry is addressed by its position
    /// in this list. form limits a rule to certain formation ids. possession is a bit mask, tested
    /// against 1 when this side is in play and 2 when it is not. relPlayers maps player numbers to
    /// x and y offsets, which getChargePos adds for rules of type 1.
    /// </summary>
    public List<cChargeRule> chargeRules = new List<cChargeRule>()
    {
        new cChargeRule()
        {
            name = "NULL",
            action = 1,
            ballBox = new v2d[]
            {
                new v2d(-51f, -37f),
                new v2d(51f, 37f)
            }
        },
        new cChargeRule()
        {
            name = "intoBoxL",
            possession = 1,
            form = new List<int>() { 2, 9, 12, 13, 14, 15, 19, 20, 24, 26, 27 },
            relPlayers = new Dictionary<int, v2d>()
            {
                {7, new v2d(12.645f, -7.8f)},
                {6, new v2d(10.23f, 1.9f) }
            },
            ballBox = new v2d[]
            {
                new v2d(33.875f, -35.25f),
                new v2d(49.125f, -9f)
            },
            type = 1
        },
        new cChargeRule()
        {
            name = "intoBoxR",
            possession = 1,
            form = new List<int>() { 2, 9, 12, 13, 14, 15, 19, 20, 24, 26, 27 },
            relPlayers = new Dictionary<int, v2d>()
            {
                {11, new v2d(13.77f, 6.057f)},
                {8, new v2d(10.605f, -2.765f) }
            },
            ballBox = new v2d[]
            {
                new v2d(49f, 36.125f),
                new v2d(40f, 8.875f)
            },
            type = 1
        },
        new cChargeRule()
        {
            name = "fullbacksRun",
            possession = 1,
            form = new List<int>() { 1 },
            relPlayers = new Dictionary<int, v2d>()
            {
                {3, new v2d(7.25f, -2.235f)},
                {2, new v2d(12.125f, -0.195f)}
            },
            ballBox = new v2d[]
            {
                new v2d(-14.125f, -37.625f),
                new v2d(51.9f, 35f)
            },
            type = 1
        },
        new cChargeRule()
        {
            name = "442crossL",
            possession = 1,
            form = new List<int>() { 1 },
            relPlayers = new Dictionary<int, v2d>()
            {
                {6, new v2d(7.25f, -2.235f)},
                {7,new v2d(11.625f, -9.07f)},
                {2, new v2d(11f, -0.195f)}
            },
            ballBox = new v2d[]
            {
                new v2d(37.875f, -32.75f),
                new v2d(48f, -6.375f)
            },
            type = 1
        },
        new cChargeRule()
        {
            name = "442crossR",
            possession = 1,
            form = new List<int>() { 1 },
            relPlayers = new Dictionary<int, v2d>()
            {
                {8, new v2d(6.125f, 0.485f)},
                {11, new v2d(12.625f, 10.195f)},
                {3, new v2d(12.375f, 0.445f)}
            },
            ballBox = new v2d[]
            {
                new v2d(34.125f, 1.375f),
                new v2d(47.875f, 31.375f)
            },
            type = 1
        },
    };

    /// <summary>
    /// Index of the active charge rule, or -1 for none. setFormation clears it, and checkCharge
    /// clears it before making a new choice.
    /// </summary>
    public int charge = -1;

    /// <summary>
    /// Index derived from goalDirection by cGameutil.convertGoalDir and kept in step by
    /// setGoalDirection. It and 1 - dirIndex pick one end from two-entry arrays in places, such as
    /// goal, penaltySpot and subEntrance.
    /// </summary>
    public int dirIndex;

    /// <summary>
    /// Squad model that owns availability, lineup, pending substitutions and instructions. This
    /// class reads it and asks it to apply changes.
    /// </summary>
    public cSquad squad;
    /// <summary>
    /// Every player object created by initState, keyed by player number, including substitutes not
    /// yet on the pitch. This class only adds to it, so players brought on later are taken from
    /// here.
    /// </summary>
    public Dictionary<int, cPlayer> playerCache;
    /// <summary>
    /// Players currently taking part, keyed by player number. It is rebuilt by prepareNextState and
    /// loadState, and extended in processInstructions when a substitute comes on.
    /// </summary>
    public Dictionary<int, cPlayer> players;
    /// <summary>
    /// The same players keyed by team position, where position 1 is treated as the goalkeeper. Most
    /// positioning loops iterate this dictionary.
    /// </summary>
    public Dictionary<int, cPlayer> teamPos;

    /// <summary>
    /// Nineteen-slot lineup that debugSetTactics reshuffles and submits. It matches the 19-slot
    /// lineUp arrays built in manageAITactics.
    /// </summary>
    private int[] debugLineup = new int[] { 0, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13, 14, 16, 15, 17, 18 };

    /// <summary>
    /// Lookup tables for cGameutil.scoreFromArray, laid out as alternating input and score values.
    /// Here the input is the distance in metres from kicker to receiver in longBallScore: -1 up to
    /// 15 m, 0 at 20 m, 1.5 at 30 m, and back to -1 by 45 m.
    /// </summary>
    public float[] longBallDist = new float[]
        {
            0f, -1f,
            15f, -1f,
            20f, 0f,
            25f, 1f,
            30f, 1.5f,
            40f, 1f,
            45f, -1f
        };

    /// <summary>
    /// Keyed by the receiver's forward gain over the kicker in pitch-relative x. Backward passes
    /// score -1, a 10 m gain scores 0, 30 to 50 m scores 1, and at 55 m the score drops back to -1.
    /// </summary>
    public float[] longBallForward = new float[]
        {
            -50f, -1f,
            10f, 0f,
            30f, 1f,
            50f, 1f,
            55f, -1f
        };

    /// <summary>
    /// Keyed by the kicker's own pitch-relative x: 1 deep in the own half (up to -25), 0 from -20
    /// onward. Long balls are therefore scored higher when kicked from deep.
    /// </summary>
    public float[] longBallAbsPos = new float[]
        {
            -53f, 1f,
            -25f, 1f,
            -20f, 0f,
            53f, 0f
        };

    /// <summary>
    /// Flank tables keyed by the receiver's pitch-relative y, one per attacking style.
    /// longBallScore picks one by attackingstyle 2 to 5 and weights its result.
    /// </summary>
    public float[] longBallSideBothFlanks = new float[]
        {
            0f, 1f,
            15f, 1f,
            20f, 0f,
            35f, 0f,
            40f, 1f,
            100f, 1f
        };

    public float[] longBallSideMiddle = new float[]
        {
            0f, 0f,
            15f, 0f,
            20f, 1f,
            35f, 1f,
            40f, 0f,
            100f, 0f
        };

    public float[] longBallSideRightFlank = new float[]
        {
            0f, 0f,
            60f, 1f,
            80f, 1f,
            100f, 1f
        };

    public float[] longBallSideLeftFlank = new float[]
        {
            0f, 1f,
            20f, 1f,
            80f, 0f,
            100f, 0f
        };

    /// <summary>
    /// Space-ball tables used by spaceBallScore. This one is keyed by forward gain in x: -60 gives
    /// -10 and 60 gives 10.
    /// </summary>
    public float[] spaceBallDiff = new float[]
        {
            -60f, -10f,
            60f, 10f,
        };

    /// <summary>
    /// Keyed by kicker-to-target distance. Only 11 to 30 m scores 1; shorter and longer passes
    /// score -1.
    /// </summary>
    public float[] spaceBallDist = new float[]
        {
            0f, -1f,
            10f, -1f,
            11f, 1f,
            30f, 1f,
            31f, -1f,
            45f, -1f
        };

    /// <summary>
    /// Keyed by the receiver's pitch-relative x velocity. Moving forward at 10 m/s or more scores
    /// 1, standing still scores -1, and retreating falls to -10 at -20 m/s.
    /// </summary>
    public float[] spaceBallVel = new float[]
        {
            -20f, -10f,
            0f, -1f,
            10f, 1f,
            20f, 1f
        };

    /// <summary>
    /// Flank tables for spaceBallScore, chosen by attackingstyle in the same way as the long-ball
    /// ones.
    /// </summary>
    public float[] spaceBallSideBothFlanks = new float[]
        {
            0f, 1f,
            15f, 1f,
            20f, 0f,
            35f, 0f,
            40f, 1f,
            100f, 1f
        };

    public float[] spaceBallSideMiddle = new float[]
        {
            0f, 0f,
            15f, 0f,
            20f, 1f,
            35f, 1f,
            40f, 0f,
            100f, 0f
        };

    public float[] spaceBallSideRightFlank = new float[]
        {
            0f, 0f,
            60f, 1f,
            80f, 1f,
            100f, 1f
        };

    public float[] spaceBallSideLeftFlank = new float[]
    {
            0f, 1f,
            20f, 1f,
            80f, 0f,
            100f, 0f
    };

    /// <summary>
    /// Factor applied in formationToBallPos to an outfield spot's distance from the ball, keyed by
    /// that distance. It is 1 at 0 m, drops to 0.5 at 18 m, and returns to 1 from 40 m, so
    /// mid-range players are drawn toward the ball the most.
    /// </summary>
    private float[] pullDist = new float[]
   {
        0f, 1f,
        10f, 0.75f,
        18f, 0.5f,
        35f, 0.7f,
        40f, 1f,
        100f, 1f
   };

    /// <summary>
    /// Creates the side without players. initState must run before any process method, because
    /// players, teamPos and the formation are filled there.
    /// </summary>
    public cTeam(
        string homeAway,
        SeFixtureInfo.SeFixtureInfoTeamData teamInfo,
        cSquad squad,
        cSoccerEngine soccerEngine)
    {
        this.soccerEngine = soccerEngine;
        this.formationMetres = new v2d[11];

        mov = new cMovement(soccerEngine);

        this.teamInfo = teamInfo;
        this.homeAway = homeAway;

        formationID = 0;
        formation = null;
        formationMetres = null;
        // Lineup sizes come from the match setup. totalPlayers is the lineup slot count that the
        // tactic conversions loop over.
        numStarting = soccerEngine.matchSetup.playerSetup.starting;
        numSubs = soccerEngine.matchSetup.playerSetup.subs;
        totalPlayers = numStarting + numSubs;
        // Same resting value that formationToBallPos restores after each pass.
        offsideTrapLine = -52f;

        lastFreshnessUpdate = 0f;
        
        charge = -1;

        playerCache = new Dictionary<int, cPlayer>();
        players = new Dictionary<int, cPlayer>();
        goalDirection = 1;
        teamPos = new Dictionary<int, cPlayer>();
        dirIndex = cGameutil.convertGoalDir(goalDirection, 0, 1);

        this.squad = squad;
    }

    public cTeam getOtherTeam()
    {
        string otherHomeAway = soccerEngine.otherTeam(homeAway);
        return soccerEngine.match.teams[otherHomeAway];
    }

    /// <summary>
    /// Copies a TacticAction into engine instructions and lineup. Role fields that name a player
    /// (captain, takers, playmaker, target man) are shifted up by one, because the engine counts
    /// team positions from 1 while the action counts from 0. fillTacticObjectFromSETactics
    /// subtracts the one again.
    /// </summary>
    public cTactics fillSETacticsFromTacticObject(cTactics tactics, TacticAction tacticinfo)
    {
        cInstructions inst = tactics.inst;
        int[] lineUp = tactics.lineUp;

        inst.attackingstyle = tacticinfo.attackingstyle;
        inst.captain = tacticinfo.captain + 1;
        inst.cornertaker = tacticinfo.cornertaker + 1;
        inst.counterattack = tacticinfo.counterattack;
        inst.deadballtaker = tacticinfo.deadballtaker + 1;
        inst.formationid = tacticinfo.formationid;
        inst.menbehindball = tacticinfo.menbehindball;
        inst.mentality = tacticinfo.mentality;
        inst.passingstyleid = tacticinfo.passingstyleid;
        inst.penaltytaker = tacticinfo.penaltytaker + 1;
        inst.playmaker = tacticinfo.playmaker + 1;
        inst.playoffside = tacticinfo.playoffside;
        inst.pressingid = tacticinfo.pressingid;
        inst.tacklingstyle = tacticinfo.tacklingstyle;
        inst.targetman = tacticinfo.targetman + 1;
        inst.tempoid = tacticinfo.tempoid;
        inst.tightmarking = tacticinfo.tightmarking;
        inst.useplaymaker = tacticinfo.useplaymaker;
        inst.usetargetman = tacticinfo.usetargetman;

        int starting = numStarting;
        int total = totalPlayers;

        // Per-player instructions are written from slot 1, so the index equals the team position.
        // When the instructions have no array yet, one of numStarting + 1 slots is created.
        if (tacticinfo.plyrinst != null)
        {
            if (inst.plyrinst != null)
            {
                for (int i = 0; i < starting; i++)
                {
                    inst.plyrinst[i + 1] = tacticinfo.plyrinst[i];
                }
            }
            else
            {
                inst.plyrinst = new int[starting + 1];
                for (int i = 0; i < starting; i++)
                {
                    inst.plyrinst[i + 1] = tacticinfo.plyrinst[i];
                }
            }
        }

        // plyix gives the 0-based lineup slot of each 0-based player, so slot plyix[i] + 1
        // receives player number i + 1. Example: plyix[0] = 4 puts player 1 in lineUp[5].
        if (tacticinfo.plyix != null)
        {
            for (int i = 0; i < total; i++)
            {
                lineUp[tacticinfo.plyix[i] + 1] = i + 1;
            }
        }

        return tactics;
    }

    /// <summary>
    /// Writes engine tactics back into a TacticInfo for the external AI, undoing the +1 shift on
    /// the role fields. A null target returns null and nothing is written.
    /// </summary>
    public TacticInfo fillTacticObjectFromSETactics(TacticInfo tacticinfo, cTactics tactics)
    {
        if (tacticinfo == null)
        {
            return null;
        }

        cInstructions inst = tactics.inst;
        int[] lineUp = tactics.lineUp;

        tacticinfo.attackingstyle = inst.attackingstyle;
        tacticinfo.captain = inst.captain - 1;
        tacticinfo.cornertaker = inst.cornertaker - 1;
        tacticinfo.counterattack = inst.counterattack;
        tacticinfo.deadballtaker = inst.deadballtaker - 1;
        tacticinfo.formationid = inst.formationid;
        tacticinfo.menbehindball = inst.menbehindball;
        tacticinfo.mentality = inst.mentality;
        tacticinfo.passingstyleid = inst.passingstyleid;
        tacticinfo.penaltytaker = inst.penaltytaker - 1;
        tacticinfo.playmaker = inst.playmaker - 1;
        tacticinfo.playoffside = inst.playoffside;
        tacticinfo.pressingid = inst.pressingid;
        tacticinfo.tacklingstyle = inst.tacklingstyle;
        tacticinfo.targetman = inst.targetman - 1;
        tacticinfo.tempoid = inst.tempoid;
        tacticinfo.tightmarking = inst.tightmarking;
        tacticinfo.useplaymaker = inst.useplaymaker;
        tacticinfo.usetargetman = inst.usetargetman;

        int starting = numStarting;
        int total = totalPlayers;
        cSquad squad = this.squad;

        // Inverts lineUp: slot i holding player pn gives plyix[pn - 1] = i - 1. Fitness is stored
        // per slot, floored to an integer.
        for (int i = 1; i <= total; i++)
        {
            int pn = lineUp[i];
            tacticinfo.plyix[pn - 1] = i - 1;
            tacticinfo.fitness[i - 1] = (int)Mathf.Floor(squad.getFitness(pn));
        }

        for (int i = 0; i < starting; i++)
        {
            int[] plyrinst = inst.plyrinst;
            tacticinfo.plyrinst[i] = plyrinst[i];
        }

        return tacticinfo;
    }

    /// <summary>
    /// Asks the external Team.ChangeTactics whether an AI side should change tactics. The shared
    /// Game.instance.g_tacticinfo is filled with the current tactics, the numbers of substitutions,
    /// injuries and red cards, and the score. A non-zero return means Game.instance.g_tacticaction
    /// holds new tactics, which are converted and submitted through match.setTeamTactics.
    /// </summary>
    public void manageAITactics(string team, int type)
    {
        // Without a Game instance there are no shared tactic objects, so no AI change is
        // attempted.
        if(Game.instance == null)
        {
            return;
        }

        TacticInfo tacticinfo = Game.instance.g_tacticinfo;

        cMatch match = soccerEngine.match;

        // After engine states 302, 303, 307 and 405, pending tactics for this side are dropped
        // before the check.
        if (type == 302 || type == 303 ||
           type == 307 || type == 405)
        {
            match.clearPendingTactics(team);
        }

        cTeamStats myStats = match.matchStats.teams[team];
        cTeamStats oppStats = match.matchStats.teams[soccerEngine.otherTeam(team)];

        cTactics tactics = match.getTeamTactics(team, false);

        // A change still waiting to be applied is not stacked with another.
        if (tactics.pending)
        {
            return;
        }

        fillTacticObjectFromSETactics(tacticinfo, tactics);

        tacticinfo.numsubsmade = myStats.sub.Count;
        tacticinfo.numinj = myStats.injIDs.Count;
        tacticinfo.numreds = myStats.rcIDs.Count;
        tacticinfo.numreds_opp = oppStats.rcIDs.Count;

        // The per-event arrays are filled up to the counts just set. Times are whole minutes; for
        // example, an injury at 2730 s is reported as minute 45.
        for (int i = 0; i < tacticinfo.numsubsmade; i++)
        {
            tacticinfo.subsmade[i].plyoff = myStats.sub[i].playerOff;
        }

        for (int i = 0; i < tacticinfo.numinj; i++)
        {
            int pn = myStats.injIDs[i];
            tacticinfo.injinfo[i].plyoff = pn - 1;
            tacticinfo.injinfo[i].time = (int)Mathf.Floor(myStats.injInfo[pn][0].time / 60f);
        }

        for (int i = 0; i < tacticinfo.numreds; i++)
        {
            int pn = myStats.rcIDs[i];
            tacticinfo.redinfo[i].plyoff = pn - 1;
            tacticinfo.redinfo[i].time = (int)Mathf.Floor(myStats.rcInfo[pn] / 60f);
        }

        // Scores are always passed home first, whichever side this is. For the away side the two
        // are swapped and home is set to 1, so ChangeTactics learns from that flag which side it
        // is deciding for.
        int myScore = myStats.score;
        int oppScore = oppStats.score;
        int home = 0;
        if(team == "away")
        {
            myScore = oppStats.score;
            oppScore = myStats.score;
            home = 1;
        }

        // Match time in whole minutes; for example, 3599 s gives 59.
        int curT = (int)Mathf.Floor(match.time / 60f);

        int ret = 0;
        ret = (int)Team.ChangeTactics( curT, myScore, oppScore, home);

        if (ret != 0)
        {
            TacticAction tacticaction = Game.instance.g_tacticaction;

            // The change is built in a new tactics object, with instructions from
            // createInstructionData and a 19-slot lineup, then handed to setTeamTactics.
            cTactics in_t = new cTactics(0.0f, null, null, false);
            in_t.inst = squad.createInstructionData(null);

            in_t.lineUp = new int[19];

            fillSETacticsFromTacticObject(in_t, tacticaction);

            cSquad.cChanges change = match.setTeamTactics(in_t, team);
        }

        return;
    }

    /// <summary>
    /// Creates teamInfo.players.Length - 1 cPlayer objects, numbered from 1, and calls initState on
    /// each. Starters that the squad reports available go into players and teamPos under the same
    /// number, so at the start team position equals player number.
    /// </summary>
    public void initState(int goalDirection)
    {
        setGoalDirection(goalDirection);

        int playerNum = 1;

        for (int n = teamInfo.players.Length - 1, i = 0; i < n; i++)
        {
            playerCache.Add(playerNum, new cPlayer(
                this, teamInfo, playerNum, soccerEngine));

            playerCache[playerNum].initState();

            if (playerNum <= numStarting && squad.isAvailable(playerNum))
            {
                players.Add(playerNum, playerCache[playerNum]);
                teamPos.Add(playerNum, playerCache[playerNum]);
            }

            playerNum++;
        }

        // Instructions must be loaded before setFormation. setFormation must fill formationMetres
        // before formationToDefault and processKickOff read it.
        inst = squad.getCurrentInst();
        setFormation(squad.currentInst.formationid);
        formationToDefault();
        processKickOff();

        debugSubTime = soccerEngine.rand.Float();
    }

    /// <summary>
    /// Swaps one lineup entry chosen from index 2 upward with one chosen from index 12 upward in
    /// debugLineup. The result is submitted with the current instructions through
    /// match.setTeamTactics.
    /// </summary>
    public void debugSetTactics()
    {
        cMatch match = soccerEngine.match;

        int index1 = soccerEngine.rand.Int(10) + 2;
        int index2 = soccerEngine.rand.Int(7) + 12;

        int temp = debugLineup[index1];
        debugLineup[index1] = debugLineup[index2];
        debugLineup[index2] = temp;

        cTactics tactics = new cTactics(0.0f, inst, debugLineup, false);

        cSquad.cChanges cngs = match.setTeamTactics(tactics, homeAway);
    }

    /// <summary>
    /// Snapshots the players currently in players by scanning numbers 1 to squad.totalPlayers, plus
    /// goalDirection and the active charge. A new cTeamState is built on every call, whatever
    /// oldState holds.
    /// </summary>
    public cTeamState saveState(cTeamState oldState = null)
    {
        cTeamState state = oldState;

        List<cPlayerState> ps = new List<cPlayerState>();
        int totalPlayers = squad.totalPlayers;
        cPlayer player = null;

        state = new cTeamState();

        totalPlayers = squad.totalPlayers;
        for (int i = 1; i <= totalPlayers; i++)
        {
            if (players.ContainsKey(i))
            {
                player = playerCache[i];
                ps.Add(player.saveState(null));
            }
        }

        state.players = ps;
        state.goalDirection = goalDirection;
        state.charge = charge;

        return state;
    }

    /// <summary>
    /// Rebuilds players and teamPos from a snapshot. Each player's loadState must run before his
    /// teamPos is read, because teamPos is keyed by the restored team position. The int local named
    /// teamPos hides the dictionary field, hence this.teamPos. setGoalDirection keeps dirIndex
    /// consistent.
    /// </summary>
    public void loadState(cTeamState state)
    {
        List<cPlayerState> ps = state.players;
        int teamPos = 0;

        players = new Dictionary<int, cPlayer>();
        this.teamPos = new Dictionary<int, cPlayer>();

        foreach (cPlayerState p in ps)
        {
            int i = p.playerNum;
            players.Add(i, playerCache[i]);
            players[i].loadState(p);
            teamPos = players[i].teamPos;
            this.teamPos[teamPos] = playerCache[i];
        }

        charge = state.charge;
        setGoalDirection(state.goalDirection);
    }

    /// <summary>
    /// Rebuilds players and teamPos from the squad's on-pitch list and current lineup, so changes
    /// the squad has made take effect before the next state. Each player is also prepared with his
    /// team position.
    /// </summary>
    public void prepareNextState(float nextStateInterval)
    {
        cMatch match = soccerEngine.match;

        players = new Dictionary<int, cPlayer>();
        teamPos = new Dictionary<int, cPlayer>();
        int playerNum = 0;
        int tPos = 0;

        Dictionary<string, object> es = match.nextEngineStateInfo;

        List<int> playersOnPitch = squad.getPlayersOnPitch();

        int count = playersOnPitch.Count;
        for (int i = 0; i < count; i++)
        {
            playerNum = playersOnPitch[i];
            tPos = squad.currentLineUp[playerNum];
            players[playerNum] = playerCache[playerNum];
            players[playerNum].prepareNextState(nextStateInterval, tPos);
            teamPos[tPos] = playerCache[playerNum];
        }

        // Freshness is recalculated at most once per 60 s of match time. For example, after an
        // update at 600 s, the next one happens on the first call after 660 s.
        if (lastFreshnessUpdate < match.time - 60.0f)
        {
            lastFreshnessUpdate = match.time;

            for (int i = 0; i < count; i++)
            {
                playerNum = playersOnPitch[i];
                players[playerNum].calcFreshness();
            }
        }

        // For next states 302, 303 and 405, the player named in nextEngineStateInfo is added for
        // this side even when the squad's on-pitch list no longer holds him, so that state can
        // still move him.
        switch (match.nextEngineState)
        {
            case 302:
            case 303:
            case 405:
                if ((string)es["team"] == homeAway)
                {
                    tPos = squad.currentLineUp[(int)es["playerNum"]];
                    players[(int)es["playerNum"]] = playerCache[(int)es["playerNum"]];
                    players[(int)es["playerNum"]].prepareNextState(nextStateInterval, tPos);
                    this.teamPos[tPos] = playerCache[(int)es["playerNum"]];
                }
                break;
        }
    }

    /// <summary>
    /// Positive when this side leads. It is read from match statistics, not from match.homeScore.
    /// </summary>
    public int getGoalDifference()
    {
        cMatch match = soccerEngine.match;

        return match.matchStats.teams[homeAway].score - match.matchStats.teams[soccerEngine.otherTeam(homeAway)].score;
    }

    /// <summary>
    /// Besides the constructor, the only place that assigns goalDirection. dirIndex is recomputed
    /// here so the two never disagree.
    /// </summary>
    public void setGoalDirection(int goalDirection)
    {
        this.goalDirection = goalDirection;
        dirIndex = cGameutil.convertGoalDir(this.goalDirection, 0, 1);
    }

    /// <summary>
    /// Per-step entry point. Instructions are reloaded every time so tactic changes apply at once.
    /// The formation is rebuilt only when the id changes, because setFormation also clears any
    /// charge.
    /// </summary>
    public void runState()
    {
        inst = squad.getCurrentInst();

        if (formationID != inst.formationid)
        {
            setFormation(inst.formationid);
        }

        // Each group of engine state numbers goes to the handler for that phase; states not listed
        // do nothing on this side. Most handlers act only when this side is match.teamInPlay.
        switch (soccerEngine.match.engineState)
        {
            case 104:
            case 110:
            case 111:
            case 9:
            case 204:
                processCornerKick();
                break;

            case 103:
            case 108:
            case 109:
            case 8:
            case 202:
                processGoalKick();
                break;

            case 12:
            case 60:
            case 61:
                processKeeperKick();
                break;

            case 102:
            case 107:
            case 7:
                processThrowIn();
                break;

            case 101:
            case 6:
                processKickOff();
                break;

            case 250:
            case 251:
            case 252:
                processLineup();
                break;

            case 13:
            case 62:
            case 1:
                processPlayerInControl();
                break;

            case 105:
            case 10:
            case 65:
            case 205:
            case 206:
                processFreeKick();
                break;

            case 106:
            case 112:
            case 11:
            case 63:
            case 64:
                processPenalty();
                break;

            case 301:
            case 302:
            case 305:
            case 306:
            case 307:
                processCard();
                break;

            case 401:
            case 402:
            case 403:
            case 404:
            case 405:
            case 406:
                processInjury();
                break;

            case 303:
                processSendingOff();
                break;

            case 500:
            case 502:
            case 503:
            case 504:
            case 505:
            case 506:
            case 507:
            case 508:
            case 509:
                processInstructions();
                break;
        }
    }

    /// <summary>
    /// Player numbers of everyone in players, minus any listed in ignore, in dictionary order.
    /// </summary>
    public List<int> getPlayersOnPitch(List<int> ignore = null)
    {
        List<int> playerNums = new List<int>();

        foreach (KeyValuePair<int, cPlayer> pair in players)
        {
            int playerNum = pair.Key;
            if (ignore == null || !ignore.Contains(playerNum))
            {
                playerNums.Add(pair.Key);
            }
        }

        return playerNums;
    }

    /// <summary>
    /// Player numbers strictly within radius of vPos on the pitch plane. It scans teamPos and skips
    /// ignored numbers.
    /// </summary>
    public List<int> getPlayersInCircle(v3d vPos, float radius, List<int> ignore = null)
    {
        List<int> playerNums = new List<int>();

        v3d playerPos = null;
        cPlayer player = null;
        foreach (KeyValuePair<int, cPlayer> pair in teamPos)
        {
            player = pair.Value;
            if (ignore != null && ignore.IndexOf(player.playerNum) != -1)
            {
                continue;
            }
            playerPos = player.getPosition(0.0f);
            bool excluded = false;
            float d = v3d.xyDistanceTo(playerPos, vPos);
            if (d < radius && !excluded)
            {
                playerNums.Add(player.playerNum);
            }
        }

        return playerNums;
    }

    /// <summary>
    /// Player objects within radius of point, using full 3-D squared distance, so height counts
    /// here, unlike in getPlayersInCircle. Comparing with the squared radius avoids a square root.
    /// </summary>
    public List<cPlayer> GetPlayersInCircle(v3d point, float radius)
    {
        float radiusSquared = radius * radius;

        List<cPlayer> playerList = new List<cPlayer>();

        foreach (KeyValuePair<int, cPlayer> player in teamPos)
        {
            cPlayer p = player.Value;
            float test = v3d.lengthSquared(v3d.sub(p.getPosition(0f), point, true));
            if (test < radiusSquared)
            {
                playerList.Add(p);
            }
        }

        return playerList;
    }

    /// <summary>
    /// Negates goalDirection through setGoalDirection so that dirIndex follows.
    /// </summary>
    public void changeEnds()
    {
        setGoalDirection(-goalDirection);
    }

    /// <summary>
    /// Stores the own-half compression of the current formation as the kick-off formation.
    /// </summary>
    public void formationToDefault()
    {
        kickOffFormation = formationToOwnHalf(formationMetres);
    }

    /// <summary>
    /// Turns a grid formation into 11 percent positions. A cell's column gives y, flipped so column
    /// 0 lies near 100; its row gives x; adding 0.5 takes the cell centre. x is lowered by 28 and
    /// floored at 0, then stretched by 100 / (maxX - minX). Example with 10 rows: row 0 gives 5 -
    /// 28, floored to 0; row 8 gives 85 - 28 = 57; the stretch factor 100 / 57 takes 57 to 100.
    /// </summary>
    public void formationGridToPercentage(FormationData.FormationDataFor2DPitch formationData)
    {
        //get formation info

        float colWidth = 100 / formationData.numcols;
        float rowHeight = 100 / formationData.numrows;

        int[][] positions = formationData.positions;

        float posx = 0;
        float posy = 0;

        //first put them in correct start position
        formation = new v2d[11];

        List<v2d> tpos = new List<v2d>();

        // -1 marks a bound that is not yet set; the first position fills all four.
        float minX = -1;
        float maxX = -1;
        float minY = -1;
        float maxY = -1;

        float width = 0f;

        for (int i = 0; i < positions.Length; i++)
        {
            posy = 100f - Mathf.Round((positions[i][0] + 0.5f) * colWidth);
            posx = Mathf.Round((positions[i][1] + 0.5f) * rowHeight);
            posx -= 28;
            if (posx < 0)
            {
                posx = 0;
            }

            if (posx < minX || minX == -1)
            {
                minX = posx;
            }

            if (posx > maxX || maxX == -1)
            {
                maxX = posx;
            }

            if (posy < minY || minY == -1)
            {
                minY = posy;
            }

            if (posy > maxY || maxY == -1)
            {
                maxY = posy;
            }

            tpos.Add(new v2d(posx, posy));
        }

        // The stretch multiplies x without subtracting minX, so positions keep 0 as their origin.
        // minX is 0 whenever some position was floored.
        width = 100f / (maxX - minX);

        //scale and move horizontally
        for (int i = 0; i < tpos.Count; i++)
        {
            formation[i] = new v2d(Mathf.Round(tpos[i].x * width), tpos[i].y);
        }
    }

    /// <summary>
    /// Finds which player of this side first reaches a sampled ball path. ballPoints holds
    /// positions, idxList holds the indices kept from them, and first is the last entry of idxList
    /// to consider. Speed 0 means each player's own maxSpeed. Players within 15 m of the midpoint
    /// between the path start and entry first are tried before the rest. Each success replaces
    /// first, which becomes the limit passed to the next player's interceptPointList. The player
    /// from the last success is returned with that index.
    /// </summary>
    public cInterception checkInterception(
        v3d[] ballPoints, 
        List<int> idxList, 
        float timeStep, 
        int first, 
        float tolerance = 0f, 
        List<int> ignorePlayers = null, 
        float speed = 0f)
    {
        // A negative first means there is no path to test.
        if (first < 0)
        {
            return new cInterception(null, -1, 0f);
        }

        List<int> ignore = ignorePlayers;

        cPlayer player = null;
        // Failed searches return negative values. The one nearest zero is kept and returned when
        // nobody intercepts.
        float earliestResult = -100000f;

        v3d midPoint = v3d.add(ballPoints[idxList[0]], ballPoints[idxList[first]], true);
        midPoint = v3d.scale(midPoint, 0.5f, false);

        List<cPlayer> playersClose = new List<cPlayer>();
        List<cPlayer> playersNotClose = new List<cPlayer>();

        foreach(KeyValuePair<int, cPlayer> pair in teamPos)
        {
            cPlayer p = pair.Value;

            if(ignore!=null && ignore.IndexOf(p.playerNum)!=-1)
            {
                continue;
            }

            // Comparing the squared distance against 15 squared avoids a square root.
            float d = v3d.lengthSquared(v3d.sub(p.getPosition(0f), midPoint, true));
            if( d < 15f*15f)
            {
                playersClose.Add(p);
            }
            else
            {
                playersNotClose.Add(p);
            }
        }

        int count = playersClose.Count - 1;

        float pl_speed = speed;
        for(int i = count; i >= 0; i--)
        {
            cPlayer p = playersClose[i];

            if(speed == 0)
            {
                pl_speed = p.maxSpeed();
            }

            float result = p.interceptPointList(idxList, ballPoints, first, timeStep, tolerance, pl_speed);
            if( result < 0)
            {
                if( result > earliestResult)
                {
                    earliestResult = result;
                }
                continue;
            }

            first = (int)result;
            player = p;
        }

        count = playersNotClose.Count - 1;

        for (int i = count; i >= 0; i--)
        {
            cPlayer p = playersNotClose[i];

            if (speed == 0)
            {
                pl_speed = p.maxSpeed();
            }
            float result = p.interceptPointList(idxList, ballPoints, first, timeStep, tolerance, pl_speed);
            if (result < 0)
            {
                if (result > earliestResult)
                {
                    earliestResult = result;
                }
                continue;
            }

            first = (int)result;
            player = p;
        }

        if (player != null)
        {
            return new cInterception(player, first, 0.0f);
        }

        return new cInterception(null, -1, earliestResult);
    }

    /// <summary>
    /// Offside line from planned formation spots rather than live positions. formation is indexed
    /// by team position minus one and read as this side's pitch-relative x. The smallest x goes to
    /// heightpb and the runner-up to heightp. The larger of the two, capped at the ball's x, is
    /// negated into the other side's frame. Example: spots at -25, -30 and -45 with the ball at -10
    /// give heightpb -45 and heightp -30, a line of -30, and a result of 30.
    /// </summary>
    public float findDestOffsideLine(v2d[] formation, v3d ballPos)
    {
        int n = totalPlayers;
        float ballPosX = ballPos.vx;
        cPlayer po1 = null;
        cPlayer po2 = null;
        float heightp = 0f;
        float heightpb = 0f;

        foreach (KeyValuePair<int, cPlayer> pair in teamPos)
        {
            cPlayer player = pair.Value;
            float posX = formation[player.teamPos - 1].x;
            if (po2 == null || posX < heightpb)
            {
                if (heightpb < heightp)
                {
                    po1 = po2;
                    heightp = heightpb;
                }
                po2 = player;
                heightpb = posX;
            }
            else if (po1 == null || posX < heightp)
            {
                po1 = player;
                heightp = posX;
            }
        }
        heightp = Mathf.Max(heightp, heightpb);

        ballPosX = Mathf.Min(ballPosX, heightp);
        return -ballPosX;
    }

    /// <summary>
    /// Same two-deepest search as findDestOffsideLine, but over live positions converted to this
    /// side's frame. The line is capped at the live ball position and negated. The opponent
    /// compares its receivers against the result in its own frame, as checkOffsideNew does.
    /// </summary>
    public float findOffsideLine()
    {
        int n = totalPlayers;

        cBall ball = soccerEngine.match.ball;

        v3d ball_pitchPos = v3d.pitchPos(goalDirection, ball.getPosition(0.0f), false);

        float ballPosX = ball_pitchPos.vx;
        cPlayer po1 = null;
        cPlayer po2 = null;
        float heightp = 0f;
        float heightpb = 0f;

        foreach (KeyValuePair<int, cPlayer> pair in teamPos)
        {
            cPlayer player = pair.Value;
            v3d pl_pitchPos = v3d.pitchPos(goalDirection, player.getPosition(0.0f), false);
            if (po2 == null || pl_pitchPos.vx < heightpb)
            {
                if (heightpb < heightp)
                {
                    po1 = po2;
                    heightp = heightpb;
                }
                po2 = player;
                heightpb = pl_pitchPos.vx;
            }
            else if (po1 == null || pl_pitchPos.vx < heightp)
            {
                po1 = player;
                heightp = pl_pitchPos.vx;
            }
        }
        heightp = Mathf.Max(heightp, heightpb);

        heightp = Mathf.Min(ballPosX, heightp);
        return -heightp;
    }

    /// <summary>
    /// Flags offside when a team-mate other than the kicker, measured now, stands beyond the
    /// opponents' line plus rand.Float() * 1.2. The result carries engine state 1 with an offside
    /// info dictionary. The foul spot is the receiver's position at time, clamped 0.5 inside the
    /// pitch. Null means no offside.
    /// </summary>
    public cPlayResult checkOffsideNew(cPlayer kicker, int receiverNum, string receiverTeam, float time)
    {
        cPlayResult result = null;

        cMatch match = soccerEngine.match;

        cTeam oppTeam = match.teams[soccerEngine.otherTeam(homeAway)];

        v3d kkr_pitchPos = v3d.pitchPos(goalDirection, kicker.getPosition(0.0f), false);

        if (receiverTeam == homeAway && kicker.playerNum != receiverNum)
        {
            cPlayer r = players[receiverNum];

            float oppOffsideLine = oppTeam.findOffsideLine();
            oppOffsideLine += soccerEngine.rand.Float() * 1.2f;

            v3d r_pitchPos = v3d.pitchPos(goalDirection, r.getPosition(0.0f), false);
            if (r_pitchPos.vx > oppOffsideLine)
            {
                v3d foulPos = r.getPosition(time);
                match.clampToPitch(foulPos, 0.5f);
                Dictionary<string, object> esi = new Dictionary<string, object>
                {
                    {"type", "offside" },
                    {"t", match.time },
                    {"foulPos", foulPos }
                };
                result = new cPlayResult();
                result.t = time;
                result.engineState = 1;
                result.engineStateInfo = esi;
                result.teamInPlay = homeAway;
                result.playerOnBall = r.playerNum;
            }
        }
        return result;
    }

    /// <summary>
    /// Quickest player to reach vPoint by getInterceptPointTime, skipping player number 1 and any
    /// ignored numbers. 10000 is the starting bound, so the player is null when nobody beats it or
    /// the side is empty.
    /// </summary>
    public cClosestPlayer firstToPoint(v3d vPoint, List<int> ignore = null)
    {
        cPlayer closestPlayer = null;
        float closestTime = 10000f;

        foreach (KeyValuePair<int, cPlayer> pair in teamPos)
        {
            cPlayer player = pair.Value;

            if (player.playerNum == 1)
            {
                continue; //skip goalkeeper
            }
            if (ignore != null && ignore.IndexOf(player.playerNum) != -1)
            {
                continue;
            }

            float testTime = player.getInterceptPointTime(vPoint);

            if (testTime < closestTime)
            {
                closestTime = testTime;
                closestPlayer = player;
            }
        }

        return new cClosestPlayer(closestPlayer, closestTime);
    }

    /// <summary>
    /// Same search limited to the given list, with nobody skipped.
    /// </summary>
    public cClosestPlayer firstToPointList(v3d vPoint, List<cPlayer> include)
    {
        cPlayer closestPlayer = null;
        float closestTime = 10000f;

        int count = include.Count;
        for (int i = 0; i < count; i++)
        {
            cPlayer player = include[i];

            float testTime = player.getInterceptPointTime(vPoint);

            if (testTime < closestTime)
            {
                closestTime = testTime;
                closestPlayer = player;
            }
        }

        return new cClosestPlayer(closestPlayer, closestTime);
    }

    /// <summary>
    /// Sends the team-mate who can reach the attacker first to block him, within what the pressing
    /// instruction allows. The target is the attacker's position after predictTime, which is 1.7 s
    /// when time is 0. pressingid 1 allows a block only once the attacker's own-relative x reaches
    /// 15, pressingid 2 from -10, and other ids anywhere.
    /// </summary>
    public cPlayer block(cPlayer attacker, float time = 0f)
    {
        float predictTime = time;
        cMatch match = soccerEngine.match;

        cTactics tactics = match.getTeamTactics(homeAway, true);
        cInstructions inst = tactics.inst;
        int pressingID = inst.pressingid;

        if (predictTime == 0f)
        {
            predictTime = 1.7f;
        }
        v3d attacker_pitchPos = v3d.pitchPos(attacker.team.goalDirection, attacker.getPosition(0.0f), false);

        if (pressingID == 1)
        {
            if (attacker_pitchPos.vx < 15f)
            {
                return null;
            }
        }
        else if (pressingID == 2)
        {
            if (attacker_pitchPos.vx < -10f)
            {
                return null;
            }
        }

        v3d vPoint = attacker.getPosition(predictTime);

        // The list is empty, so nobody is excluded beyond player 1, whom firstToPoint always
        // skips.
        List<int> ignore = new List<int>();

        cClosestPlayer closestPlayer = firstToPoint(vPoint, ignore);

        cPlayer po2 = closestPlayer.player;

        float time2 = po2.move(vPoint, 1, po2.maxSpeed(), 0f, 0f);

        // With a positive time, a blocker who would arrive sooner has his run stretched to end at
        // that time. For example, run.stop 1.0 with time 2.5 scales the run by 2.5. The 0.0001
        // check keeps the division away from zero.
        if(time > 0f)
        {
            if(time2 > 0f && time2 < time)
            {
                if (po2.run.stop > 0.0001f)
                {
                    cRun.scale(po2.run, time / po2.run.stop);
                }
            }
        }

        // The attacker records his blocker. debugMarkee stores the attacker's number plus 100,
        // whereas markPlayers stores the plain number.
        attacker.blockerNum = po2.playerNum;
        
        po2.debugMarkee = attacker.playerNum + 100;

        return po2;
    }

    /// <summary>
    /// Returns the quickest team-mate to vPoint if pressing allows a challenge there, else null.
    /// pressingid 1 requires the point to be within 25 m of goal[0] taken in the reverse frame.
    /// pressingid 2 rejects points beyond own-relative x 10.
    /// </summary>
    public cClosestPlayer checkBlock(v3d vPoint)
    {
        cMatch match = soccerEngine.match;

        cTactics tactics = match.getTeamTactics(homeAway, true);
        cInstructions inst = tactics.inst;
        int pressingID = inst.pressingid;

        v3d vPt_pitchPos = v3d.pitchPos(goalDirection, vPoint, true);

        if (pressingID == 1)
        {
            v3d po_pitchPos = v3d.pitchPos(-goalDirection, soccerEngine.places.goal[0], true);
            float dist = v3d.dist(po_pitchPos, vPt_pitchPos);
            if (dist > 25f)
            {
                return null;
            }
        }
        else if (pressingID == 2 && vPt_pitchPos.vx > 10f)
        {
            return null;
        }

        cClosestPlayer cp = firstToPoint(vPoint, null);
        return cp;
    }

    /// <summary>
    /// Picks from defenders the one quickest to a spot 2.5 m from vPoint toward (52 *
    /// -goalDirection, 0, 0). He is sent there at half his maximum speed with his maximum
    /// acceleration. Returns null, moving nobody, when the list yields no player.
    /// </summary>
    public cPlayer standoffDefend(v3d vPoint, List<cPlayer> defenders)
    {
        v3d CENTRE_SPOT = new v3d( 52f * -goalDirection, 0f, 0f);

        v3d vDiff = v3d.sub(CENTRE_SPOT, vPoint, true);
        v3d.setLengthXY(vDiff, 2.5f, false);
        v3d.add(vDiff, vPoint, false);

        cClosestPlayer cp = firstToPointList(vDiff, defenders);
        cPlayer po = cp.player;

        po?.move(vDiff, 1, po.maxSpeed() * 0.5f, 0f, po.maxAccel());
        
        return po;
    }

    /// <summary>
    /// Urgency used for restarts and waiting. It starts at 0.5, minus 0.25 for tempo 1 or plus 0.25
    /// for tempo 3. Trailing adds 0.25 * timeDivisor; leading subtracts 0.15 * timeDivisor. Nothing
    /// clamps the result. Example: tempo 3, trailing at 5400 s: 0.5 + 0.25 + 0.25 * 1.125 = 1.03.
    /// </summary>
    public float getUrgency()
    {
        cMatch match = soccerEngine.match;

        float urgency = 0.5f;
        cTactics tactics = soccerEngine.match.getTeamTactics(homeAway, true);
        cInstructions inst = tactics.inst;
        int tempoID = inst.tempoid;

        if (tempoID == 1)
        {
            urgency -= 0.25f;
        }
        else if (tempoID == 3)
        {
            urgency += 0.25f;
        }

        // Match time in seconds divided by 80 minutes (80 * 60 s), so the factor only grows past
        // that point; it is never below 1.
        float timeDivisor = Mathf.Max(1f, match.time / (80 * 60));

        // Score difference from the home view, negated for the away side, so a negative value
        // always means this side trails.
        int scoreDif = match.homeScore - match.awayScore;

        if (homeAway == "away")
        {
            scoreDif *= -1;
        }

        if (scoreDif < 0)
        {
            urgency += timeDivisor * 0.25f;
        }
        else if (scoreDif > 0)
        {
            urgency -= timeDivisor * 0.15f;
        }

        return urgency;
    }

    /// <summary>
    /// Players whose x times the given direction is below xpos. The goalDirection parameter hides
    /// the field, so callers choose the frame.
    /// </summary>
    public List<cPlayer> GetPlayersBehindLine(float xpos, int goalDirection)
    {
        int n = totalPlayers;
        List<cPlayer> players = new List<cPlayer>();

        foreach (KeyValuePair<int, cPlayer> pair in teamPos)
        {
            cPlayer player = pair.Value;
            v3d pos = player.getPosition(0f);
            if ((pos.vx * goalDirection) < xpos)
            {
                players.Add(player);
            }
        }

        return players;
    }

    /// <summary>
    /// Picks the team-mate to aim a long ball at and returns player, score and errorRadius, or
    /// null. Each candidate is scored on distance, forward gain and the kicker's depth. A flank
    /// bonus is added for mid-pitch kicks, then the passing style multiplies the score. kickType 2
    /// uses the free-kick error constants.
    /// </summary>
    public Dictionary<string, object> longBallScore(cPlayer kicker, int kickType)
    {
        float WEIGHT_LONGBALL_DIST = 10f;
        float WEIGHT_LONGBALL_FORWARD = 30f;
        float WEIGHT_LONGBALL_ABSPOS = 30f;

        float WEIGHT_BOTH_FLANKS = 5f;
        float WEIGHT_MIDDLE = 10f;
        float WEIGHT_SIDES = 100f;
        float WEIGHT_LONG_SPRINTING_RUN = 385f;
        float WEIGHT_SIDES_RANDOM = 100f;

        float LONGBALL_ERROR = 5.9f;
        float LONGBALL_ERROR_DIRECT = 6.9f;
        float LONGBALL_ERROR_FK = 2.9f;
        float LONGBALL_ERROR_FK_DIRECT = 4.9f;

        int n = totalPlayers;
        float bestScore = -100000;
        cPlayer bestPlayer = null;
        float bestDist = 0.0f;

        const float OFFSET = 52f;

        int goalDirection = this.goalDirection;

        v3d kkr_pitchPos = v3d.pitchPos(goalDirection, kicker.getPosition(0.0f), false);

        cTactics tactics = soccerEngine.match.getTeamTactics(homeAway, true);
        cInstructions inst = tactics.inst;
        int tempoid = inst.tempoid;
        int mentalityid = inst.mentality;
        int passingstyleid = inst.passingstyleid;
        int attackingstyleid = inst.attackingstyle;
        int playmakerid = inst.playmaker;
        int targetmanid = inst.targetman;

        // Distance to the attacked goal line, with y weighted 0.66. Under 17 m no long ball is
        // tried. Example: a kicker at (40, 10) gives (12, 6.6), about 13.7 m, so null is returned.
        v3d dVec = new v3d(OFFSET - kkr_pitchPos.vx, kkr_pitchPos.vy * 0.66f, 0f);
        if (v3d.length(dVec) < 17f)
        {
            return null;
        }

        float passingError = 1f;
        // Depends only on the kicker, so it is the same for every candidate.
        float absPositionScore = cGameutil.scoreFromArray(kkr_pitchPos.vx, longBallAbsPos) * WEIGHT_LONGBALL_ABSPOS;

        foreach (KeyValuePair<int, cPlayer> pair in teamPos)
        {
            cPlayer player = pair.Value;
            if (player == kicker)
            {
                continue;
            }

            // Candidates are judged where they will be 0.7 s ahead.
            v3d plr_pitchPos = v3d.pitchPos(goalDirection, player.getPosition(0.7f), false);

            // Players in the central strip (|y| under 17) and within 14 m of their own goal line
            // are not targets.
            if (Mathf.Abs(plr_pitchPos.vy) < 17f && (OFFSET + plr_pitchPos.vx) < 14f)
            {
                continue;
            }

            v3d diff = v3d.sub(plr_pitchPos, kkr_pitchPos, true);

            float dist = v3d.length(diff);
            float distScore = cGameutil.scoreFromArray(dist, longBallDist);
            float forwardScore = cGameutil.scoreFromArray(diff.vx, longBallForward);
            float score = (distScore * WEIGHT_LONGBALL_DIST) + (forwardScore * WEIGHT_LONGBALL_FORWARD) + absPositionScore;

            // The flank bonus applies only when the kicker is between -37 and 32 in own-relative
            // x.
            if (kkr_pitchPos.vx > (-OFFSET + 15f) && kkr_pitchPos.vx < (OFFSET - 20f))
            {
                float ballLocation = plr_pitchPos.vy;
                float flanksScore = 0;
                switch (attackingstyleid)
                {
                    case 2:
                        flanksScore = cGameutil.scoreFromArray(ballLocation, longBallSideBothFlanks);
                        break;
                    case 3:
                        flanksScore = cGameutil.scoreFromArray(ballLocation, longBallSideLeftFlank);
                        break;
                    case 4:
                        flanksScore = cGameutil.scoreFromArray(ballLocation, longBallSideRightFlank);
                        break;
                    case 5:
                        flanksScore = cGameutil.scoreFromArray(ballLocation, longBallSideMiddle);
                        break;
                }
                score += flanksScore * WEIGHT_SIDES_RANDOM;
            }

            // Every candidate in one call is multiplied by the same style weight, so it scales the
            // returned score without changing the ranking. Styles 3, 4 and unknown ids also double
            // passingError.
            switch (passingstyleid)
            {
                case 1:
                    score *= WEIGHT_BOTH_FLANKS;
                    break;
                case 2:
                    score *= WEIGHT_MIDDLE;
                    break;
                case 3:
                    score *= WEIGHT_SIDES;
                    passingError = 2f;
                    break;
                case 4:
                default:
                    score *= WEIGHT_LONG_SPRINTING_RUN;
                    passingError = 2f;
                    break;
            }

            if (score > bestScore)
            {
                bestScore = score;
                bestPlayer = player;
                bestDist = dist;
            }
        }

        if (bestPlayer != null)
        {
            float errorRadius = 0.0f;

            // errorRadius grows with pass distance. The factor is 6.9 at longPassing 0, down to
            // 5.9 at 1, times distance / 10, times passingError. Example: longPassing 0.5, 30 m,
            // style 3: 6.4 * 3 * 2 = 38.4. Free kicks use 4.9 down to 2.9 with the freekicks
            // rating and no style factor.
            if (kickType != 2)
            {
                errorRadius = (LONGBALL_ERROR_DIRECT - ((LONGBALL_ERROR_DIRECT - LONGBALL_ERROR) * bestPlayer.attributes.longPassing)) * bestDist * 0.1f * passingError;
            }
            else
            {
                errorRadius = (LONGBALL_ERROR_FK_DIRECT - ((LONGBALL_ERROR_FK_DIRECT - LONGBALL_ERROR_FK) * bestPlayer.attributes.freekicks)) * bestDist * 0.1f;
            }

            // The best score is returned at 0.3 of its value.
            return new Dictionary<string, object>
            {
                { "player", bestPlayer },
                { "score", bestScore * 0.3f },
                { "errorRadius", errorRadius }
            };
        }

        return null;
    }

    /// <summary>
    /// Lists team-mates (not team position 1 or the kicker) worth a pass into the space ahead of
    /// them, each with score, player, target and error, when the score beats threshold. The target
    /// is the player's position 0.7 s ahead moved 10 m forward. The score combines forward gain,
    /// distance, the player's forward speed and, in mid-pitch, the flank table; it is then
    /// multiplied by 100.5.
    /// </summary>
    public List<Dictionary<string, object>> spaceBallScore(cPlayer kicker, float threshold)
    {
        float WEIGHT_SPACEBALL_DIFF = 8f;
        float WEIGHT_SPACEBALL_DIST = 1f;
        float WEIGHT_SPACEBALL_VEL = 2f;
        float WEIGHT_SPACEBALL_ATTACKINGSTYLE = 10f;
        float _build = 0.2f;
        float _ball = 0.5f;

        List<Dictionary<string, object>> output = new List<Dictionary<string, object>>();

        const float OFFSET = 52f;
        int goalDirection = this.goalDirection;

        v3d kkr_pitchPos = v3d.pitchPos(goalDirection, kicker.getPosition(0f), false);

        cTactics tactics = soccerEngine.match.getTeamTactics(homeAway, true);
        cInstructions inst = tactics.inst;

        int attackingstyleid = inst.attackingstyle;

        // The kicker's error per 10 m of distance: 0.5 at longPassing 0, down to 0.2 at 1. For
        // example, longPassing 0.5 gives 0.35, so a 20 m pass has error 0.7.
        float passingError = _ball - (_ball - _build) * kicker.attributes.longPassing;

        foreach (KeyValuePair<int, cPlayer> pair in teamPos)
        {
            cPlayer player = pair.Value;

            if (player.teamPos == 1 || player == kicker)
            {
                continue;
            }

            v3d plr_pitchPos = v3d.pitchPos(goalDirection, player.getPosition(0.7f), false);

            float shift = 10.0f;

            // Near the goal line the 10 m shift shrinks so the target never passes x = 52. At x =
            // 37, 37 + 30 > 52, so the shift becomes 10 * 15 / 30 = 5 and the target lands at 42.
            if (plr_pitchPos.vx + (shift * 3f) > OFFSET)
            {
                shift *= (OFFSET - plr_pitchPos.vx) / (shift * 3.0f);
            }

            plr_pitchPos.vx += shift;

            v3d diff = v3d.sub(plr_pitchPos, kkr_pitchPos, true);

            float diffScore = cGameutil.scoreFromArray(diff.vx, spaceBallDiff);
            float dist = v3d.length(diff);
            float distScore = cGameutil.scoreFromArray(dist, spaceBallDist);
            v3d plrVel = v3d.pitchPos(goalDirection, player.getVelocity(0f), true);
            float velScore = cGameutil.scoreFromArray(plrVel.vx, spaceBallVel);
            float score = (diffScore * WEIGHT_SPACEBALL_DIFF) + (distScore * WEIGHT_SPACEBALL_DIST) + (velScore * WEIGHT_SPACEBALL_VEL);

            if (kkr_pitchPos.vx > (-OFFSET + 15f) && kkr_pitchPos.vx < (OFFSET - 20f))
            {
                float ballLocation = plr_pitchPos.vy;
                float flanksScore = 0;

                switch (attackingstyleid)
                {
                    case 2:
                        flanksScore = cGameutil.scoreFromArray(ballLocation, spaceBallSideBothFlanks);
                        break;
                    case 3:
                        flanksScore = cGameutil.scoreFromArray(ballLocation, spaceBallSideLeftFlank);
                        break;
                    case 4:
                        flanksScore = cGameutil.scoreFromArray(ballLocation, spaceBallSideRightFlank);
                        break;
                    case 5:
                        flanksScore = cGameutil.scoreFromArray(ballLocation, spaceBallSideMiddle);
                        break;
                }
                score += flanksScore * WEIGHT_SPACEBALL_ATTACKINGSTYLE;
            }

            score *= 100.5f;

            if (score > threshold)
            {
                // target is converted back from the pitch-relative frame with a second pitchPos
                // call.
                Dictionary<string, object> res = new Dictionary<string, object> {
                    { "score", score },
                    { "player", player },
                    { "target", v3d.pitchPos(goalDirection, plr_pitchPos, true) },
                    { "error", passingError * dist * 0.1f }
                };
                output.Add(res);
            }
        }

        return output;
    }

    /// <summary>
    /// When this side has the ball, the player on it acts: a keeper save in state 62, otherwise
    /// orchestrate. The result becomes the next match state. Then, if the current state is 1 or 13,
    /// both shapes are recalculated around where the ball will be when the action ends.
    /// </summary>
    public void processPlayerInControl()
    {
        cMatch match = soccerEngine.match;
        cPlayResult result = null;

        if (match.teamInPlay == homeAway)
        {
            cPlayer playerOnBall = players[match.playerOnBall];
            if (match.engineState == 62)
            {
                result = playerOnBall.processKeeperMakingSave(false, 0);
            }
            else
            {
                result = playerOnBall.orchestrate();
            }

            setMatchState(result);

            float moveMod = 0f;
            v3d bpLoc = v3d.pitchPos(playerOnBall.team.goalDirection, playerOnBall.getPosition(0.0f), true);
            // A carrier wide (|y| above 20) in the attacking half adds 0.3 to the attacking side's
            // formation bias.
            if (Mathf.Abs(bpLoc.vy) > 20f && bpLoc.vx > 0f)
            {
                moveMod = 0.3f;
            }

            // This tests match.engineState, which setMatchState leaves unchanged; only the next*
            // fields were written.
            if ( match.engineState == 1 ||  
                match.engineState == 13)
            {
                float kickTime = result.t;
                formationsToBallPos(kickTime, match.ball.getPosition(kickTime), result.backpass, moveMod, 0f);
            }
        }
    }

    /// <summary>
    /// Turns a play result into the pending next state. nextStateTime is absolute, so result.t is a
    /// delay from now.
    /// </summary>
    public void setMatchState(cPlayResult result)
    {
        cMatch match = soccerEngine.match;
        match.nextEngineState = result.engineState;
        match.nextEngineStateInfo = result.engineStateInfo;
        match.nextStateTime = match.time + result.t;
        match.nextTeamInPlay = result.teamInPlay;
        match.action = result.action;
        match.nextPlayerOnBall = result.playerOnBall;
    }

    /// <summary>
    /// Moves every on-pitch player without a run to an own-half kick-off spot. Returns the two
    /// players nearest the centre spot, judged by formation spot. With speed 0 players move in mode
    /// 0 at speed 9, and notMoved clears playerMoved. Speeds 1, 2 and 3 use a random walk, jog or
    /// sprint and end in a stationary run at the spot. retTime[0] receives the longest arrival
    /// time.
    /// </summary>
    public int[] returnPlayersToKickOffPositions(int speed, string teamInPlay, float[] retTime = null, bool notMoved = false)
    {
        formationToDefault();
        v2d[] f = formationToOwnHalf(formationMetres);
        float x = 0f;
        float y = 0f;
        int pos = 0;
        float time;
        float totalTime = 0f;
        int tunnelPlayer1Num = 0;
        int tunnelPlayer2Num = 0;

        v3d CENTRE_SPOT = new v3d(0f, 0f, 0f);
        v3d diff = null;
        float dist = 0f;

        float PENWALL = soccerEngine.matchSetup.dimensions.penwall;

        v3d pD = null;

        v2d[] csPos = new v2d[11];

        List<int> playersOnPitch = getPlayersOnPitch();
        int len = playersOnPitch.Count;

        for (int i = 0; i < len; i++)
        {
            cPlayer player = players[playersOnPitch[i]];
            pos = player.teamPos;
            x = f[pos - 1].x;
            y = f[pos - 1].y;

            // Spots are computed for play toward +x and mirrored through the origin for the other
            // end.
            if (goalDirection < 0)
            {
                v3d cSpt2 = flipCoords(new v3d(x, y, 0f), true);
                x = cSpt2.vx;
                y = cSpt2.vy;
            }
            // The side not kicking off keeps at least PENWALL metres from the centre spot.
            if (teamInPlay != homeAway)
            {

                diff = v3d.sub(new v3d(x, y, 0f), CENTRE_SPOT, true);

                dist = v3d.length(diff);
                // A spot exactly on the centre has no direction to scale, so it is first nudged 1
                // m back toward its own half.
                if (dist == 0)
                {
                    diff.vx -= goalDirection;
                }

                if (dist < PENWALL)
                {
                    v3d.normalize(diff, false);
                    v3d.scale(diff, PENWALL, false);
                    pD = v3d.add(CENTRE_SPOT, diff, true);
                    x = pD.vx;
                    y = pD.vy;
                }
            }
            csPos[pos - 1] = new v2d(x, y);
        }

        // Closest players are judged on the unmirrored spots f against places.centreSpot.
        int[] closestPlayers = getClosestPlayers(soccerEngine.places.centreSpot, null, null, f);

        if (teamInPlay == homeAway)
        {
            tunnelPlayer1Num = closestPlayers[0];
            tunnelPlayer2Num = closestPlayers[1];
        }

        playersOnPitch = getPlayersOnPitch();
        len = playersOnPitch.Count;

        for (int i = 0; i < len; i++)
        {
            cPlayer player = players[playersOnPitch[i]];
            pos = player.teamPos - 1;

            // For the kicking side, the nearest player stands 1 m behind the centre spot at x =
            // -goalDirection, and everyone else is pushed out to PENWALL.
            if (teamInPlay == homeAway)
            {
                if (player.playerNum == tunnelPlayer1Num)
                {
                    csPos[pos].x = CENTRE_SPOT.vx - goalDirection;
                    csPos[pos].y = CENTRE_SPOT.vy;
                }
                else
                {
                    diff = v3d.sub(new v3d(csPos[pos].x, csPos[pos].y, 0f), CENTRE_SPOT, true);
                    if (v3d.length(diff) < PENWALL)
                    {
                        v3d.normalize(diff, false);
                        v3d.scale(diff, PENWALL, false);
                        pD = v3d.add(CENTRE_SPOT, diff, true);
                        csPos[pos].x = pD.vx;
                        csPos[pos].y = pD.vy;
                    }
                }
            }

            x = csPos[pos].x;
            y = csPos[pos].y;

            // Players who already have a run keep it and are not counted in the returned time.
            if (!player.hasRun())
            {
                if (speed != 0)
                {
                    Dictionary<int, string> speedDictionary = new Dictionary<int, string>()
                    {
                        {1, "walk" },
                        {2, "jog" },
                        {3, "sprint" }
                    };
                    time = player.move(new v3d(x, y, 0f), 1, mov.randSpeed(speedDictionary[speed]), 0f, 0f);
                    // The stationary run appended at the destination holds the player there once
                    // he arrives.
                    player.run = cRun.combine(new List<cRun>() {
                        player.run,
                        new cRun(new v3d(x, y, 0f), new v3d(0.0f,0.0f,0.0f), 0.0f, null)
                    });
                }
                else
                {
                    time = player.move(new v3d(x, y, 0.0f), 0, 9f, 0f, 0f);
                    if (notMoved)
                    {
                        player.playerMoved = false;
                    }
                }

                player.runFromFormation = true;

                if (time > totalTime)
                {
                    totalTime = time;
                }
            }
        }

        if (retTime != null)
        {
            retTime[0] = totalTime;
        }

        return closestPlayers;
    }

    /// <summary>
    /// Two nearest player numbers to vPos among those on the pitch, nearest first. A position comes
    /// from posOverrides for that player if present, else from teamPosOverrides by team position,
    /// else from his live position. When fewer than two players are considered, the defaults 1 and
    /// 2 remain in the unfilled slots.
    /// </summary>
    public int[] getClosestPlayers(v3d vPos, List<int> playersToIgnore = null,
        Dictionary<int, v2d> posOverrides = null, v2d[] teamPosOverrides = null)
    {
        int[] closestPlayers = new int[2] { 1, 2 };

        float[] closest = new float[2] { Mathf.Infinity, Mathf.Infinity };

        v3d plrVpos = null;
        v2d pos = null;

        List<int> playersOnPitch = getPlayersOnPitch(playersToIgnore);

        int len = playersOnPitch.Count;

        for (int i = 0; i < len; i++)
        {
            cPlayer player = players[playersOnPitch[i]];
            int pn = playersOnPitch[i];

            if (posOverrides != null && posOverrides.ContainsKey(pn))
            {
                pos = posOverrides[pn];
                plrVpos = new v3d(pos.x, pos.y, 0f);
            }
            else if (teamPosOverrides != null)
            {
                pos = teamPosOverrides[player.teamPos - 1];
                plrVpos = new v3d(pos.x, pos.y, 0f);
            }
            else
            {
                plrVpos = player.getPosition(0f);
            }

            v3d diff = v3d.sub(vPos, plrVpos, true);

            float dist = v3d.length(diff);

            // Insertion keeps closest[0] <= closest[1]: a new best pushes the old best into second
            // place. Example: distances 8, 5 and 6 end as 5 then 6.
            if (dist < closest[0])
            {
                closest[1] = closest[0];
                closestPlayers[1] = closestPlayers[0];
                closest[0] = dist;
                closestPlayers[0] = pn;
            }
            else if (dist < closest[1])
            {
                closest[1] = dist;
                closestPlayers[1] = pn;
            }
        }

        return closestPlayers;
    }

    /// <summary>
    /// Player whose own-half kick-off spot is nearest the origin. Spots are not mirrored here,
    /// since mirroring through the origin leaves the distance unchanged. Returns null if nobody is
    /// within 1000 m.
    /// </summary>
    public cPlayer getKickoffTaker()
    {
        v2d[] f = formationToOwnHalf(formationMetres);
        v3d CENTRE_SPOT = new v3d(0f, 0f, 0f);

        float closestDist = 1000f;
        cPlayer kickOffTaker = null;

        foreach (KeyValuePair<int, cPlayer> pair in players)
        {
            cPlayer player = pair.Value;
            int pos = player.teamPos;
            v3d cSpt = new v3d(f[pos - 1].x, f[pos - 1].y, 0f);
            float d = v3d.dist(cSpt, CENTRE_SPOT);
            if (d < closestDist)
            {
                closestDist = d;
                kickOffTaker = player;
            }
        }

        return kickOffTaker;
    }

    /// <summary>
    /// For each listed player, finds the nearest point on the line from vStart to vEnd. It compares
    /// the ball's time to get there (distance along the line at the setup's maximum strike speed)
    /// with the player's sprint time. Players whose ratio ballTime / runTime is above minRatio are
    /// listed, and the highest ratio is returned with its index in posArray. Example: 20 m at 25
    /// m/s is 0.8 s, and a 4 m run at 8 m/s is 0.5 s, so the ratio is 1.6.
    /// </summary>
    public cInterceptors getInterceptors(v3d vStart, v3d vEnd, List<cPlayer> posArray, float minRatio)
    {
        cMatchSetup matchSetup = soccerEngine.matchSetup;
        float lPlrBallSpeed = matchSetup.kick.strike.max;
        float lPlrRunSpeed = soccerEngine.movement.sprintSpeed;

        v3d p = null;
        float distToIntercept = 0f;
        float time = 0f;
        float ballTimeToIntercept = 0f;
        float runTimeToIntercept = 0f;
        float ratio = 0f;
        v3d intercept = null;

        List<cInterceptor> interceptors = new List<cInterceptor>();

        float bestScore = 0f;
        int bestPlayerPosInt = 0;

        int n = posArray.Count;
        cMinPath path = null;
        for (int i = 0; i < n; i++)
        {
            cPlayer player = posArray[i];
            // Player positions are read in the frame of -goalDirection, so vStart and vEnd must be
            // given in that frame.
            v3d player_pitchPos = v3d.pitchPos(-goalDirection, player.getPosition(0f), true);
            path = v3d.minPathToLine(v3d.flattenZ(player_pitchPos, true), vStart, vEnd, false);

            p = path.vStartToIntercept;
            distToIntercept = path.dPointToIntercept;
            time = path.dStartToIntercept;

            intercept = v3d.add(vStart, p, true);

            ballTimeToIntercept = time / lPlrBallSpeed;
            runTimeToIntercept = distToIntercept / lPlrRunSpeed;
            ratio = ballTimeToIntercept / runTimeToIntercept;

            if (ratio > minRatio)
            {
                interceptors.Add(new cInterceptor(
                    player.playerNum,
                    intercept,
                    ratio,
                    distToIntercept,
                    runTimeToIntercept,
                        time, ballTimeToIntercept));
                if (ratio > bestScore)
                {
                    bestScore = ratio;
                    bestPlayerPosInt = i;
                }
            }
        }

        return new cInterceptors(bestScore, bestPlayerPosInt, interceptors);
    }

    /// <summary>
    /// Sends every player in players to the tunnel at a random jog. Returns the time when the
    /// slowest arrives.
    /// </summary>
    public float returnPlayersToTunnel(float speed)
    {
        float x = 0f;
        float y = 0f;
        float time;
        float totalTime = 0f;

        v3d tunnelVec = v3d.clone(soccerEngine.places.tunnel);

        foreach (KeyValuePair<int, cPlayer> kvp in players)
        {
            cPlayer player = kvp.Value;
            x = tunnelVec.vx;
            y = tunnelVec.vy;

            time = player.move(new v3d(x, y, 0f), 1, mov.randSpeed("jog"), 0f, 0f);
            cRun.stopAtEnd(player.run, 100.0f);
            if (time > totalTime)
            {
                totalTime = time;
            }
        }

        return totalTime;
    }

    /// <summary>
    /// Returns the kick offset point and the penalty spot for this end. The spot is penaltySpot[1]
    /// with x mirrored by direction; direction 0 uses goalDirection. The offset lies a random
    /// distance of half to all of the gap between spot and penalty-area edge, turned 5 to 10
    /// degrees, with the sign set by the kicker's foot. A two-footed kicker picks a foot at random.
    /// Callers use index 1 as the kick position.
    /// </summary>
    public v3d[] getPenaltyBallAndKickerPos(cPlayer kickTaker, int direction = 0)
    {
        int goalDirection = this.goalDirection;
        if (direction != 0)
        {
            goalDirection = direction;
        }

        cPlaces p = soccerEngine.places;

        v3d x1 = v3d.clone(p.penaltySpot[1]);
        x1.vx *= goalDirection;

        v3d ballCoords = null;

        float ballPenHoleX = p.penaltyArea[0].bottomRight.vx;
        float spotPosX = p.penaltySpot[0].vx;
        float penHoleBallDist = ballPenHoleX - spotPosX;

        float dist = soccerEngine.rand.minMax(penHoleBallDist / 2, penHoleBallDist);

        float angle = soccerEngine.rand.minMax(0.08726647f, 0.17453294f);
        v3d diff = new v3d(dist, 0f, 0f);

        string Foot = kickTaker.attributes.foot;
        if (Foot == "b")
        {
            Foot = soccerEngine.rand.list(new List<string>() { "r", "l" });
        }
        if (Foot == "r")
        {
            angle = -angle;
        }

        v3d.rotateXY(diff, angle, false);
        // For +x play the offset's x is subtracted and for -x it is added, so the offset mirrors
        // with the end.
        if (goalDirection > 0)
        {
            ballCoords = new v3d(x1.vx - diff.vx, x1.vy + diff.vy, 0f);
        }
        else
        {
            ballCoords = v3d.add(x1, diff, true);
        }

        v3d[] output = new v3d[2] { ballCoords, x1 };

        return output;
    }

    /// <summary>
    /// Goal-kick spots as boxed floats: the kicker at x = 3 - 52 = -49 and the ball at goalarea.x -
    /// 52, both at goalarea.y / 2 - 1 in y. x is mirrored for the -x end, and y for a ball that
    /// went out on the negative side (pPos.vy &lt; 0). Readers cast the values back to float, so
    /// they must stay floats.
    /// </summary>
    public Dictionary<string, object> getGoalKickBallAndKickerPos()
    {
        float FACTOR = 104f;
        cMatchSetup.cDimensions ds = soccerEngine.matchSetup.dimensions;

        float pv = ((v3d)soccerEngine.match.engineStateInfo["pPos"]).vy;

        Dictionary<string, object> output = new Dictionary<string, object>
        {
            {"xPos", 3 - FACTOR / 2 },
            {"yPos", ds.goalarea.y / 2 - 1 },
            {"xBallPos", ds.goalarea.x - FACTOR / 2 },
            {"yBallPos", ds.goalarea.y / 2 - 1 }
        };

        if (goalDirection < 0)
        {
            output["xBallPos"] = -(float)output["xBallPos"];
            output["xPos"] = -(float)output["xPos"];
        }
        if (pv < 0f)
        {
            output["yBallPos"] = -(float)output["yBallPos"];
            output["yPos"] = -(float)output["yPos"];
        }

        return output;
    }

    /// <summary>
    /// Shootout standing spots from a table per side (home index 0, away index 1), indexed by team
    /// position minus one and converted for the given direction. Only players without a run get an
    /// entry.
    /// </summary>
    public Dictionary<int, v3d> getShootoutPositions(int goalDirection)
    {
        float[][][] shootoutPositions = new float[][][]
       {
            new float[][]
            {
                new float[] { 53f, 18f },
                new float[] { -1f, 8f },
                new float[] { -5f, 7f },
                new float[] { -5f, 6.2f },
                new float[] { -4.5f, 5.5f },
                new float[] { -4.3f, 4.3f },
                new float[] { -3f, 3.8f },
                new float[] { -3.1f, 2f },
                new float[] { -2.9f, 1f },
                new float[] { -5.5f, 2.3f },
                new float[] { -5.5f, 5.5f }
            },
            new float[][]
            {
                new float[] { 53f, -18f },
                new float[] { -1f, -1f },
                new float[] { -1.6f, -2.7f },
                new float[] { -2.2f, -5.5f },
                new float[] { -3f, -3.8f },
                new float[] { -3.5f, -4.2f },
                new float[] { -4.2f, -4.7f },
                new float[] { -4.8f, -5f },
                new float[] { -5f, -2.5f },
                new float[] { -4.5f, -6.5f },
                new float[] { -5f, -7f }
            }
       };

        int ix = 0;
        if (homeAway == "away")
        {
            ix = 1;
        }

        float[][] s = shootoutPositions[ix];

        Dictionary<int, v3d> positions = new Dictionary<int, v3d>();
        v3d v = null;

        float[] temp = null;

        foreach (KeyValuePair<int, cPlayer> kvp in players)
        {
            cPlayer p = kvp.Value;
            if (!p.hasRun())
            {
                temp = s[p.teamPos - 1];
                v = v3d.pitchPos(goalDirection, new v3d(temp[0], temp[1], 0.0f), false);

                positions.Add(p.playerNum, v);
            }
        }

        return positions;
    }

    /// <summary>
    /// Corner spots: the kicker at the corner (±52, ±39), and the ball moved in along the diagonal
    /// by cornerarc * cos 45 on each axis so it lies on the arc. boundaryInfo[1] == 1 picks the +x
    /// end, and the sign of crossPos.vy picks the side. Index 0 is the kicker, index 1 the ball.
    /// </summary>
    public v3d[] getCornerKickBallAndKickerPos(int[] boundaryInfo, v3d crossPos)
    {
        cMatch match = soccerEngine.match;
        SeFixtureInfo.SeFixtureInfoData fixtureInfo = match.fixtureInfo;

        float FACTOR = 104f;
        float FACTOR2 = 78f;
        float halfLength = FACTOR / 2;
        float halfWidth = FACTOR2 / 2;

        cMatchSetup.cDimensions ds = soccerEngine.matchSetup.dimensions;

        v3d ball = null;
        v3d kicker = null;

        const float COS_45 = 0.7071f;

        float xoffset = ds.cornerarc * COS_45;

        if (boundaryInfo[1] == 1)
        {
            if (crossPos.vy < 0f)
            {
                ball = new v3d(halfLength - xoffset, -halfWidth + xoffset, 0f);
                kicker = new v3d(halfLength, -halfWidth, 0f);
            }
            else
            {
                ball = new v3d(halfLength - xoffset, halfWidth - xoffset, 0f);
                kicker = new v3d(halfLength, halfWidth, 0f);
            }
        }
        else
        {
            if (crossPos.vy < 0f)
            {
                ball = new v3d(-halfLength + xoffset, -halfWidth + xoffset, 0f);
                kicker = new v3d(-halfLength, -halfWidth, 0f);
            }
            else
            {
                ball = new v3d(-halfLength + xoffset, halfWidth - xoffset, 0f);
                kicker = new v3d(-halfLength, halfWidth, 0f);
            }
        }

        v3d[] output = new v3d[2] { kicker, ball };

        return output;
    }

    /// <summary>
    /// Estimates when the taker can collect a ball he kicks toward kickPos. The ball is kicked, its
    /// path is sampled every 0.0333333 s and pruned, and the taker's interception at jog is
    /// searched. With an interception, time rises to that sample's time; for example, index 45
    /// gives 1.5 s. Without one, time rises to 6 s and the ball's position then. Returns the latest
    /// of these and his run time.
    /// </summary>
    public float kickerIntercept(cPlayer kickTaker, v3d kickPos, float time)
    {
        cMatch match = soccerEngine.match;
        p3d p = kickTaker.calcKick(kickPos, new cRange(5f, 25f), 0.5235988f, 0f, 0f);

        match.ball.kick(p, false, false);

        v3d pos = null;

        v3d[] points = p.genPoints(match.ball, 2f, 0.0333333f, true);
        List<int> idxList = p3d.prunePoints(points, match.ball.posListLength, true);

        float result = kickTaker.interceptPointList(idxList, points, idxList.Count - 1, 0.0333333f, 0.0f, cMatchSetup.movements["jog"]);
        if (result >= 0.0f)
        {
            int index = idxList[(int)result];
            time = Mathf.Max(time, index * 0.0333333f);
            pos = match.ball.getPosition(time);
        }
        else
        {
            pos = match.ball.getPosition(6f);
            time = Mathf.Max(time, 6f);
        }

        time = Mathf.Max(time, kickTaker.move(pos, 1, cMatchSetup.movements["jog"], 0f, 0f));

        return time;
    }

    /// <summary>
    /// Sends someone to collect a dead ball. The ball's current motion is re-applied with kick and
    /// sampled, and checkInterception at jog speed finds the first team-mate, who runs there in
    /// move mode 2 with that time. With nobody found, the player nearest to where the ball will be
    /// after 8 s goes there. A different named taker jogs to kickPos. Except for kickoff, shootout
    /// and throwin types, both shapes are then set using one options object for both sides.
    /// </summary>
    public cDeadballPlayerNum deadballPlayerSelect(cPlayer kickTaker, v3d kickPos, v3d formationPos, string type = "")
    {
        cMatch match = soccerEngine.match;
        cBall ball = match.ball;
        float speed = cMatchSetup.movements["jog"];
        v3d ballPos = ball.getPosition(0f);
        v3d velocity = ball.getVelocity(0f);
        p3d ballVec = new p3d(ballPos, velocity);

        match.ball.kick(ballVec, true, true);

        int playerNum = 0;
        float runTime = 8f;
        v3d point;
        v3d[] points;
        List<int> idxList;
        cInterception interception;

        point = null;
        points = ballVec.genPoints(ball, 4f, 0.0333333f, true);
        idxList = p3d.prunePoints(points, ball.posListLength, true);

        interception = checkInterception(points, idxList, 0.0333333f, idxList.Count - 1, 0f, new List<int>(), speed);
        if (interception.player != null)
        {
            playerNum = interception.player.playerNum;
            // interception.index points into idxList, whose value is the sample index. At
            // 0.0333333 s per sample, index 60 means 2 s.
            int index = idxList[interception.index];
            runTime = index * 0.0333333f;
            point = match.ball.getPosition(runTime);
            cPlayer player = players[playerNum];
            player.move(point, 2, speed, runTime, 0f);
        }
        else
        {
            point = match.ball.getPosition(runTime);
            // getClosePlayer measures at time 0 and excludes nobody here, so player number 1 can
            // be chosen.
            playerNum = getClosePlayer(point, 0.0f, null);
            cPlayer player = players[playerNum];
            player.move(point, 1, speed, 0f, 9f);
        }

        if (kickTaker.playerNum != playerNum)
        {
            kickTaker.move(kickPos, 1, speed, 0f, 9f);
        }

        if (type != "kickoff" && type != "shootout" && type != "throwin")
        {
            cFormationOptions formationOptions = new cFormationOptions();
            formationOptions.speed = 4f;
            formationOptions.destOffside = true;

            if (type == "throwin" || type == "direct" || type == "wide")
            {
                formationOptions.pullScale = 1f;
            }

            scaleFormations(formationPos, homeAway, formationOptions, formationOptions, runTime);
        }

        // State 0: the ball is still being fetched.
        return new cDeadballPlayerNum(playerNum, runTime, 0);
    }

    /// <summary>
    /// Step after deadballPlayerSelect. If the taker holds the ball, he carries it to kickPos with
    /// the ball attached at heights 0 to 1.2, and the state is 1 (ready). Otherwise he is sent to
    /// intercept it and the state stays 0. Returns null when the taker or the player on the ball is
    /// not in players, and callers then restart the select step.
    /// </summary>
    public cDeadballPlayerNum deadballReturn(v3d kickPos, v3d formationPos, string type = "")
    {
        cMatch match = soccerEngine.match;
        Dictionary<string, object> esi = match.engineStateInfo;
        int takerNum = (int)esi["takerNum"];
        float returnTime = 0.01f;
        int finalState = 0;

        if (!players.ContainsKey(match.playerOnBall) ||
            !players.ContainsKey(takerNum))
        {
            return null;
        }

        cPlayer taker = players[takerNum];
        cPlayer playerOnBall = players[match.playerOnBall];
        if (takerNum == match.playerOnBall)
        {
            playerOnBall.move(kickPos, 1, cMatchSetup.movements["jog"], 0f, 9f);
            returnTime = Mathf.Max(returnTime, playerOnBall.run.stop);
            match.ball.player = playerOnBall;
            match.ball.playerZPos0 = 0f;
            match.ball.playerZPos1 = 1.2f;
            finalState = 1;

        }
        else
        {
            returnTime = kickerIntercept(taker, kickPos, returnTime);
        }

        // Shapes are rearranged here only for the remaining types. Free-kick callers position
        // direct and wide kicks through freekickFormations.
        if (type != "kickoff" && type != "shootout" && type != "direct" && type != "wide" && type != "throwin")
        {
            cFormationOptions formationOptions = new cFormationOptions();
            formationOptions.speed = 4f;
            formationOptions.destOffside = true;

            if (type == "throwin")
            {
                formationOptions.pullScale = 1f;
            }
            scaleFormations(formationPos, homeAway, formationOptions, formationOptions, returnTime);
        }

        return new cDeadballPlayerNum((int)esi["takerNum"], returnTime, finalState);
    }

    /// <summary>
    /// Pins each wall player with a stationary run at his position and marks him moved. moveMulti
    /// skips moved players, so the wall stays in place.
    /// </summary>
    public void freezeWall()
    {
        cMatch match = soccerEngine.match;

        if (match.engineStateInfo.ContainsKey("wallPlayers"))
        {
            List<int> wall = (List<int>)match.engineStateInfo["wallPlayers"];
            for (int i = 0; i < wall.Count; i++)
            {
                cPlayer p = players[wall[i]];
                p.run = new cRun(p.getPosition(0f), new v3d(0f, 0f, 0f), 0f, null);
                players[wall[i]].playerMoved = true;
            }
        }
    }

    /// <summary>
    /// Positions both sides for a free kick and returns the latest arrival time, at least t. A wide
    /// kick uses corner-style positioning instead. For a direct kick, the shape is aimed at (45 *
    /// goalDirection, 0), the defending keeper goes to his goal line, central and line runners are
    /// set up, and the defenders mark.
    /// </summary>
    public float freekickFormations(string fkType, v3d kickPos, v3d formationPos, float t)
    {
        cMatch match = soccerEngine.match;
        cMatchSetup.cDimensions ds = soccerEngine.matchSetup.dimensions;
        cTeam defendingTeam = getOtherTeam();
        cFormationOptions options = new cFormationOptions();
        options.speed = 4f;
        options.destOffside = true;

        if (fkType == "wide")
        {
            return Mathf.Max(t, wideFreeKickPositioning(kickPos));
        }
        else if (fkType == "direct" || fkType == "wide")
        {
            options.pullScale = 1f;
            formationPos = new v3d(45 * goalDirection, 0, 0);

            defendingTeam.teamPos[1].move(new v3d(52 * goalDirection, 0, 0), 1, 4.0f, 0f, 0f);

            float newt = buildFreekickCentre();
            t = Mathf.Max(t, newt);

            newt = buildFreekickLine(kickPos);
            t = Mathf.Max(t, newt);

            // markPlayers reads nextTeamInPlay and nextPlayerOnBall, so they are pointed at the
            // current taker before it runs.
            match.nextTeamInPlay = match.teamInPlay;
            match.nextPlayerOnBall = match.playerOnBall;

            defendingTeam.markPlayers(t, true);
        }

        t = Mathf.Max(formationToBallPos(
           formationPos,
           homeAway,
           options),
           t);

        options = new cFormationOptions();
        options.speed = 4f;
        // Wall players are left out of the defending shape so they keep their wall spots.
        if (match.engineStateInfo.ContainsKey("wallPlayers"))
        {
            options.playersToIgnore = (List<int>)match.engineStateInfo["wallPlayers"];
        }

        t = Mathf.Max(defendingTeam.formationToBallPos(
           formationPos,
           homeAway,
           options),
           t);

        // Defenders are moved back to ds.wall from the ball. Then every formation run is stretched
        // so all end together at t.
        t = Mathf.Max(defendingTeam.fixEncroachment(kickPos, ds.wall, t), t);
        match.adjustRunSpeeds(t);

        return t;
    }

    /// <summary>
    /// Free-kick sequence for the side awarded it. State 205 chooses the taker and sends someone
    /// for the ball (next 206). 206 repeats until the ball is at the spot, then goes to 105; it
    /// also builds the wall for direct kicks. 105 places the ball and sets the taker 2 m behind it
    /// (next 65). 65 jogs him onto it (next 10). 10 takes the kick through taker.freeKick.
    /// </summary>
    public void processFreeKick()
    {
        cMatch match = soccerEngine.match;
        cPlaces places = soccerEngine.places;
        cPlayResult result = null;
        cTeam teamDefending = getOtherTeam();

        float t = 0.1f;
        int takerNum = 0;
        int playerOnBall = match.playerOnBall;
        Dictionary<string, object> esi = match.engineStateInfo;
        float MID_PITCH = 52f;
        cPlayer taker = null;
        // Without a stored foul spot, the kick is taken from where the player on the ball stands.
        v3d pPos = null;
        if (esi.ContainsKey("foulPos"))
        {
            pPos = (v3d)esi["foulPos"];
        }

        Dictionary<string, object> cacheEsi = new Dictionary<string, object>
        {
            {"type", "freeKick" },
            {"foulPos", pPos }
        };
        int nextStateFkPlanning = 0;

        if (match.teamInPlay == homeAway)
        {
            if (pPos == null)
            {
                pPos = players[playerOnBall].getPosition(0f);
            }

            v3d mkrPos = v3d.clone(pPos);
            // Shape anchor halfway between the foul spot and the attacked goal line. For example,
            // a foul at x = 10 in +x play gives (10 + 52) / 2 = 31.
            mkrPos.vx = ((pPos.vx * goalDirection + MID_PITCH) * 0.5f) * goalDirection;

            if (match.engineState == 10)
            {
                takerNum = match.playerOnBall;
                // If the chosen taker has left the pitch, the nearest player other than number 1
                // takes over and esi is updated.
                if (!players.ContainsKey(takerNum))
                {
                    int[] res = getClosestPlayers(pPos, new List<int>() { 1 });
                    takerNum = res[0];
                    esi["takerNum"] = takerNum;
                    playerOnBall = takerNum;
                }

                taker = players[takerNum];
                string fkType = match.getFreeKickType(pPos, taker, goalDirection);

                string state = "freeKickIndirect";
                if (fkType == "direct")
                {
                    state = "freeKickDirect";
                }
                else if (fkType == "wide")
                {
                    state = "freeKickWide";
                }

                Dictionary<string, object> dict = new Dictionary<string, object>();
                if (esi.ContainsKey("wallPlayers"))
                {
                    dict.Add("ignorePlayers", esi["wallPlayers"]);
                }

                result = taker.freeKick(state, dict);

                cPlayer playerOnball = match.teams[result.teamInPlay].players[result.playerOnBall];

                freekickFormations(fkType, pPos, mkrPos, t);

                // State 10 ends through setMatchState; the other states fall through to the
                // assignments at the end of this branch.
                setMatchState(result);

                playerOnBall = takerNum;
            }
            else
            {
                if (match.engineState == 205)
                {
                    int deadballtaker = inst.deadballtaker;
                    int deadBallTaker = 0;
                    // The deadballtaker instruction is a team position. 0, or a position not on
                    // the pitch, falls back to the nearest player other than number 1.
                    if (deadballtaker == 0 || !teamPos.ContainsKey(deadballtaker))
                    {
                        int[] twoClosest = getClosestPlayers(pPos, new List<int>() { 1 });
                        deadBallTaker = twoClosest[0];
                    }
                    else
                    {
                        deadBallTaker = teamPos[deadballtaker].playerNum;
                    }

                    string fkType = match.getFreeKickType(pPos, players[deadBallTaker], goalDirection);
                    if (fkType == "direct")
                    {
                        takerNum = deadBallTaker;
                        mkrPos = new v3d(45 * goalDirection, 0, 0);
                    }
                    else if (fkType == "wide")
                    {
                        takerNum = getCornerTaker(pPos);
                    }
                    else
                    {
                        // For an ordinary free kick within 30 m of (52 * -goalDirection, 0), the
                        // player at team position 1 takes it.
                        float dist = v3d.dist(pPos, new v3d(MID_PITCH * -goalDirection, 0, 0));
                        if (dist < 30)
                        {
                            takerNum = (teamPos[1].playerNum);
                        }
                    }
                    if (takerNum == 0)
                    {
                        int[] twoClosest = getClosestPlayers(pPos, new List<int>() { 1 });
                        takerNum = twoClosest[0];
                    }

                    taker = players[takerNum];

                    cacheEsi.Add("takerNum", takerNum);
                    cacheEsi.Add("fkType", fkType);
                    cDeadballPlayerNum res = deadballPlayerSelect(taker, pPos, mkrPos, fkType);

                    // Fetching the ball continues in state 206.
                    nextStateFkPlanning = 206;

                    t = res.time;
                    playerOnBall = res.playerNum;
                }
                else if (match.engineState == 206)
                {
                    string fkType = (string)esi["fkType"];
                    cDeadballPlayerNum res = deadballReturn(pPos, mkrPos, fkType);
                    if (res != null)
                    {
                        // deadballReturn's state 1 means the ball is placed; 0 means keep waiting.
                        if (res.state == 0)
                        {
                            nextStateFkPlanning = 206;
                        }
                        else
                        {
                            nextStateFkPlanning = 105;
                        }

                        t = res.time;
                        playerOnBall = res.playerNum;
                    }
                    else
                    {
                        // Null means the taker or the ball holder is gone, so the sequence
                        // restarts at 205.
                        nextStateFkPlanning = 205;
                        t = 0.1f;
                        playerOnBall = 1;
                    }
                    cacheEsi = esi;

                    if (fkType == "direct")
                    {
                        int pb_bottomRight_horiz = 2;
                        v3d pf_pitchPos = v3d.pitchPos(goalDirection, pPos, true);
                        // The wall has four players when the kick is between 10 m short of and 20
                        // m beyond the penalty-area line in own-relative x, else two.
                        float penBox = places.penaltyArea[0].bottomRight.vx * -1f;
                        if (fkType == "direct" && pf_pitchPos.vx > penBox - 10f
                            && pf_pitchPos.vx < penBox + 20f)
                        {
                            pb_bottomRight_horiz = 4;
                        }

                        List<int> wallPlayers = new List<int>();
                        float newt = teamDefending.buildWall(pPos, pb_bottomRight_horiz, wallPlayers);
                        t = Mathf.Max(newt, t);
                        cacheEsi["wallPlayers"] = wallPlayers;
                    }

                    freekickFormations(fkType, pPos, mkrPos, t);

                }
                else
                {
                    string fkType = (string)esi["fkType"];
                    takerNum = (int)esi["takerNum"];

                    if (!players.ContainsKey(takerNum))
                    {
                        int[] two = getClosestPlayers(pPos, new List<int>() { 1 });
                        takerNum = two[0];
                        esi["takerNum"] = takerNum;
                        playerOnBall = takerNum;
                    }
                    taker = players[takerNum];
                    cacheEsi = esi;

                    if (match.engineState == 105)
                    {
                        // The ball is detached and set still on the spot.
                        match.ball.player = null;
                        match.ball.kick(new p3d(new v3d(pPos.vx, pPos.vy, 0f), new v3d(0f, 0f, 0f)), false, false);

                        v3d kickerPos = match.getKickerPos(pPos, goalDirection, taker, 2f);

                        // getKickerPos with 2f gives the run-up spot, and the taker goes there at
                        // the low end of the sprint range.
                        t = Mathf.Max(t, taker.move(kickerPos, 1, mov.sprintRange[0], 0f, 0f));
                        getOtherTeam().freezeWall();
                        t = freekickFormations(fkType, pPos, mkrPos, t);

                        nextStateFkPlanning = 65;
                    }
                    else if (match.engineState == 65)
                    {
                        t = taker.move(pPos,
                            1,
                            mov.randSpeed("jog"),
                            0f,
                            0f);

                        getOtherTeam().freezeWall();
                        freekickFormations(fkType, pPos, mkrPos, t);

                        nextStateFkPlanning = 10;

                        cFormationOptions options = new cFormationOptions();
                        options.speed = 4f;
                        options.destOffside = true;
                        float newt = scaleFormations(
                            mkrPos,
                            homeAway,
                            options,
                            options,
                            t);
                    }
                    playerOnBall = takerNum;
                }

                // Planning states hand back to the same side with action 0, using the next state
                // and info chosen above.
                match.nextEngineState = nextStateFkPlanning;
                match.nextStateTime = match.time + t;
                match.nextTeamInPlay = match.teamInPlay;
                match.action = 0;
                match.nextPlayerOnBall = playerOnBall;
                match.nextEngineStateInfo = cacheEsi;
            }
        }
    }

    /// <summary>
    /// Sets up a penalty. The defending keeper jogs to goal[1 - dirIndex], both sides take shapes
    /// around the spot, and fixEncroachment with "pen" moves players out of the penalty areas and
    /// ds.wall from the spot. Returns the latest arrival time, at least 0.01.
    /// </summary>
    public float formationToPenalty(cPlayer kickTaker, int playerOnBall)
    {
        cMatchSetup.cDimensions ds = soccerEngine.matchSetup.dimensions;

        int di = 1 - dirIndex;

        v3d pos = soccerEngine.places.goal[di];

        cTeam defendingTeam = getOtherTeam();

        cPlayer goalie = defendingTeam.teamPos[1];

        float t = 0.01f;

        List<int> incFormation = new List<int> { kickTaker.playerNum, playerOnBall };
        v3d[] penInfo = getPenaltyBallAndKickerPos(kickTaker, 0);
        v3d kickPos = penInfo[1];
        t = Mathf.Max(goalie.move(pos, 1, cMatchSetup.movements["jog"], 0f, 0f), t);
        t = Mathf.Max(formationToBallPos(kickPos, homeAway), t);
        t = Mathf.Max(fixEncroachment(kickPos, ds.wall, t, "pen", incFormation), t);

        t = Mathf.Max(defendingTeam.formationToBallPos(kickPos, homeAway), t);
        t = Mathf.Max(defendingTeam.fixEncroachment(kickPos, ds.wall, t, "pen", null), t);

        return t;
    }

    /// <summary>
    /// Number of the player nearest vPos at time t by Manhattan distance |dx| + |dy|, or 0 if
    /// nobody is considered. Example: offsets (3, 4) score 7 and lose to (5, 1) at 6.
    /// </summary>
    public int getClosePlayer(v3d vPos, float t, List<int> ignore = null)
    {
        int pn = 0;
        float d = float.PositiveInfinity;
        v3d rPos = null;

        float test = 0f;

        List<int> playersOnPitch = getPlayersOnPitch(ignore);

        int len = playersOnPitch.Count;
        for (int i = 0; i < len; i++)
        {
            cPlayer player = players[playersOnPitch[i]];
            rPos = player.getPosition(t);
            test = Mathf.Abs(vPos.vx - rPos.vx) + Mathf.Abs(vPos.vy - rPos.vy);
            if (test < d)
            {
                d = test;
                pn = player.playerNum;
            }
        }
        return pn;
    }

    /// <summary>
    /// Same Manhattan search, returning the player object and his distance. The player is null when
    /// nobody is considered.
    /// </summary>
    public cNearest getClosePlayer2(v3d vPos, float t, List<int> ignore = null)
    {
        cPlayer closest = null;
        float d = float.PositiveInfinity;
        v3d rPos = null;

        float test = 0f;

        List<int> playersOnPitch = getPlayersOnPitch(ignore);

        int len = playersOnPitch.Count;
        for (int i = 0; i < len; i++)
        {
            cPlayer player = players[playersOnPitch[i]];
            rPos = player.getPosition(t);
            test = Mathf.Abs(vPos.vx - rPos.vx) + Mathf.Abs(vPos.vy - rPos.vy);
            if (test < d)
            {
                d = test;
                closest = player;
            }
        }
        return new cNearest(closest, d);
    }

    /// <summary>
    /// Penalty sequence for the awarded side. 106 sends someone to fetch the ball (next 112). 112
    /// repeats until it is placed, then goes to 63. 63 sets the ball on the spot, walks the taker 5
    /// m back and waits 2 + 3 * draw * urgency seconds (next 64). 64 starts his sprint at the ball
    /// and resets the keeper (next 11). 11 shoots.
    /// </summary>
    public void processPenalty()
    {
        cMatch match = soccerEngine.match;
        float t = 0f;
        Dictionary<string, object> esi = match.engineStateInfo;
        Dictionary<string, object> pi = esi;
        v3d kickPos = null;
        cPlayer goalie = null;
        cPlayResult result = null;
        v3d kickerPos = null;
        int nextState = 0;
        cPlayer taker = null;
        int takerNum = 0;
        if (pi.ContainsKey("takerNum"))
        {
            takerNum = (int)pi["takerNum"];
        }
        if (match.teamInPlay == homeAway)
        {
            // temp carries the next player on ball; it starts as the taker.
            int temp = takerNum;
            if (takerNum > 0)
            {
                taker = players[takerNum];
            }
            else
            {
                // With no stored taker, the instructed penalty taker is used if he is on the
                // pitch, else the best rated player.
                takerNum = getAvailablePenaltyTaker();
                taker = players[takerNum];
            }

            v3d[] ballInfo = getPenaltyBallAndKickerPos(taker);
            kickPos = ballInfo[1];

            if (match.engineState == 11)
            {
                Dictionary<string, object> esi_p = new Dictionary<string, object>() {
                      { "specialType", cSoccerEngine.specialShotTypes.PEN }};

                result = taker.shoot(esi_p);

                setMatchState(result);

                cFormationOptions options_trans = new cFormationOptions();
                // The shooter's side ignores the next player on ball so his own run stays.
                options_trans.playersToIgnore = new List<int>() { match.nextPlayerOnBall };
                match.teams[match.nextTeamInPlay].formationToBallPos(match.ball.getPosition(result.t), homeAway, options_trans);
                match.teams[soccerEngine.otherTeam(match.nextTeamInPlay)].formationToBallPos(match.ball.getPosition(result.t), homeAway, null);
                if (homeAway == "home")
                {
                    match.debugPens[0]++;
                }
                else
                {
                    match.debugPens[1]++;
                }
            }
            else
            {
                if (match.engineState == 106)
                {
                    cDeadballPlayerNum res = deadballPlayerSelect(taker, kickPos, kickPos, "");
                    t = res.time;
                    temp = res.playerNum;
                    esi = new Dictionary<string, object>
                    {
                        {"type", "pen" },
                        {"kickPos", kickPos },
                        {"takerNum", takerNum }
                    };
                    nextState = 112;
                }
                else if (match.engineState == 112)
                {
                    cDeadballPlayerNum res = deadballReturn(kickPos, kickPos);
                    if (res == null)
                    {
                        nextState = 106;
                        t = 0.1f;
                        temp = 1;
                    }
                    else
                    {
                        if (res.state == 0)
                        {
                            nextState = 112;
                        }
                        else
                        {
                            nextState = 63;
                        }
                        t = res.time;
                        temp = res.playerNum;
                    }
                    esi = pi;
                }
                else if (match.engineState == 63)
                {
                    match.ball.player = null;
                    match.ball.move(kickPos);
                    kickerPos = match.getKickerPos(kickPos, goalDirection, taker, 5.0f);
                    taker.move(kickerPos, 1, mov.walkSpeed, 0f, 0f);
                    // Example: a draw of 0.5 with urgency 0.5 gives a 2.75 s pause.
                    t = 2.0f + 3.0f * soccerEngine.rand.Float() * getUrgency();
                    nextState = 64;
                }
                else if (match.engineState == 64)
                {
                    kickPos = (v3d)esi["kickPos"];
                    // Taker and keeper start from rest for the run-up.
                    taker.startVelocity = new v3d(0f, 0f, 0f);
                    t = taker.move(kickPos, 1, mov.randSpeed("sprint"), 0f, 0f);
                    nextState = 11;
                    goalie = getOtherTeam().teamPos[1];
                    goalie.startVelocity = new v3d(0f, 0f, 0f);
                    goalie.move(goalie.startPosition, 1, mov.randSpeed("sprint"), 0f, 0f);

                    formationToBallPos(kickPos, homeAway, null);
                    getOtherTeam().formationToBallPos(kickPos, homeAway, null);
                }

                // Shapes are reapplied in every state except the shot. When they finish before the
                // state's time, all formation runs are stretched to that time.
                float newt = formationToPenalty(taker, temp);
                if (newt < t)
                {
                    soccerEngine.match.adjustRunSpeeds(t);
                }
                match.nextEngineState = nextState;
                match.nextStateTime = match.time + t;
                match.nextTeamInPlay = match.teamInPlay;
                match.action = 0;
                match.nextPlayerOnBall = temp;
                match.nextEngineStateInfo = esi;
            }
        }
    }

    /// <summary>
    /// Moves players of this side (not team position 1) out of the restricted zone around a dead
    /// ball. Only players without a run, or with formation runs, are checked, at their position at
    /// testTime. With type "pen", anyone inside either penalty area is placed 0.5 m outside its
    /// line. Anyone within minDist of the ball is put on the minDist circle. Returns the longest
    /// repositioning time, or 0 when nobody moves.
    /// </summary>
    public float fixEncroachment(v3d vBallPos, float minDist, float testTime, string type = "", List<int> ignore = null)
    {
        cPlaces places = soccerEngine.places;
        v3d testPos = null;
        v3d adjust = null;
        v3d adjustUnit = null;
        float encroachDist = 0f;
        float adjustTime = 0f;
        bool hasPenBox = false;
        bool needsAdjust = false;
        if (type == "pen")
        {
            hasPenBox = true;
        }
        foreach (KeyValuePair<int, cPlayer> pair in teamPos)
        {
            cPlayer player = pair.Value;
            if (player.teamPos == 1)
            {
                continue;
            }

            if ((!player.hasRun()) || (player.runFromFormation))
            {
                needsAdjust = false;
                testPos = player.getPosition(testTime);

                if (hasPenBox)
                {
                    cRect penBox = places.penaltyArea[0];
                    float lineXPos = penBox.bottomRight.vx;
                    if (testPos.vx < lineXPos)
                    {
                        if (Mathf.Abs(testPos.vy) < penBox.bottomRight.vy)
                        {
                            testPos.vx = lineXPos + 0.5f;
                            needsAdjust = true;
                        }
                    }
                    else if (testPos.vx > -lineXPos)
                    {
                        if (Mathf.Abs(testPos.vy) < penBox.bottomRight.vy)
                        {
                            testPos.vx = -lineXPos - 0.5f;
                            needsAdjust = true;
                        }
                    }
                }

                bool need = player.team.tooCloseToDeadBall(minDist, vBallPos, testPos);
                if (need)
                {
                    adjust = v3d.sub(testPos, vBallPos, true);
                    adjustUnit = v3d.clone(adjust);
                    v3d.normalize(adjustUnit, false);

                    v3d.scale(adjustUnit, minDist, false);
                    testPos = v3d.add(vBallPos, adjustUnit, true);
                    // A circle point outside the pitch corners is mirrored across the ball on that
                    // axis.
                    if (Mathf.Abs(testPos.vx) > places.corner.vx)
                    {
                        adjustUnit.vx *= -1;
                    }
                    if (Mathf.Abs(testPos.vy) > places.corner.vy)
                    {
                        adjustUnit.vy *= -1;
                    }
                    testPos = v3d.add(vBallPos, adjustUnit, true);
                    needsAdjust = true;
                }
                if (needsAdjust)
                {
                    // The old run is dropped so that move starts a new one at jog.
                    player.removeRun();
                    encroachDist = player.move(testPos,
                        1,
                        mov.randSpeed("jog"),
                        0f,
                        0f);
                    if (encroachDist > adjustTime)
                    {
                        adjustTime = encroachDist;
                    }
                }
            }
        }
        return adjustTime;
    }

    /// <summary>
    /// Vector of length ds.wall from the kick spot toward the near post, 1 m outside it, at the end
    /// the other side attacks.
    /// </summary>
    public v3d getWallOffset(v3d vKickPos)
    {
        cMatchSetup.cDimensions ds = soccerEngine.matchSetup.dimensions;
        cTeam otherTeam = getOtherTeam();
        int otherTeamGd = otherTeam.goalDirection;

        v3d post = getFreeKickNearPost(vKickPos, 1f, otherTeamGd);
        v3d diff = v3d.sub(post, vKickPos, true);
        float wD = ds.wall;
        v3d wallOffset = v3d.clone(diff);
        v3d.normalize(wallOffset, false);
        v3d.scale(wallOffset, wD, false);

        return wallOffset;
    }

    /// <summary>
    /// Builds a wall of up to numPlayersInWall players, skipping key 1 and the player furthest
    /// forward. Players stand 0.75 m apart along the perpendicular from the wall centre, the first
    /// on the centre itself. Spots beyond |x| 52.5 are skipped, though the step still advances.
    /// Numbers of the players sent are appended to wallPlayers. Returns the longest walk time.
    /// </summary>
    public float buildWall(v3d vKickPos, int numPlayersInWall, List<int> wallPlayers)
    {
        float BALL_LENGTH = 104f;
        float BALL_HALFLENGTH = BALL_LENGTH / 2 + 0.5f;
        cMatchSetup.cDimensions ds = soccerEngine.matchSetup.dimensions;
        cPlaces places = soccerEngine.places;
        cTeam otherTeam = getOtherTeam();
        float WIDTH_MOD = 0.75f;

        v3d wallOffset = getWallOffset(vKickPos);

        v3d wallPos = v3d.add(vKickPos, wallOffset, true);
        int otherTeamGd = otherTeam.goalDirection;

        // The direction along the wall, 90 degrees either way, depends on which half of the width
        // the kick is on and on the other side's direction.
        float avAngle = 1.5707964f;
        if ((otherTeamGd < 0 && vKickPos.vy > (places.centreSpot.vy / 2f))
            || (otherTeamGd > 0 && vKickPos.vy <= (places.centreSpot.vy / 2f)))
        {
            avAngle = -avAngle;
        }

        v3d tangent = v3d.rotateXY(wallOffset, avAngle, true);
        v3d.normalize(tangent, false);

        int wallStepper = 0;

        v3d rPos = null;
        v3d rPos2 = null;

        float plrTime = 0f;
        float buildTime = 0f;

        cPlayer wallPlayerObj = null;
        float maxTime = -10000f;
        foreach (KeyValuePair<int, cPlayer> pair in players)
        {
            cPlayer player = pair.Value;
            // The most advanced player by x * goalDirection is left out of the wall.
            float pX = player.getPosition(0f).vx * goalDirection;
            if (pX > maxTime)
            {
                wallPlayerObj = player;
                maxTime = pX;
            }
        }

        List<int> wallPlayersNum = new List<int>();
        foreach (KeyValuePair<int, cPlayer> pair in teamPos)
        {
            if (pair.Key == 1 || pair.Key == wallPlayerObj.teamPos)
            {
                continue;     //skip goalkeeper
            }
            wallPlayersNum.Add(pair.Key);
        }

        // Extra candidates are dropped from the front of the enumeration order, keeping the last
        // ones.
        while (wallPlayersNum.Count > numPlayersInWall)
        {
            wallPlayersNum.RemoveAt(0);
        }

        int count = wallPlayersNum.Count;
        for (int i = 0; i < count; i++)
        {
            cPlayer wallPlayer = teamPos[wallPlayersNum[i]];
            rPos = v3d.scale(tangent, wallStepper * WIDTH_MOD, true);
            rPos2 = v3d.add(wallPos, rPos, true);
            if (Mathf.Abs(rPos2.vx) < BALL_HALFLENGTH)
            {
                plrTime = wallPlayer.move(rPos2, 1, mov.randSpeed("jog"), 0f, 0f);
                wallPlayers.Add(wallPlayer.playerNum);
                if (plrTime > buildTime)
                {
                    buildTime = plrTime;
                }
            }
            wallStepper++;
        }

        return buildTime;
    }

    /// <summary>
    /// Places attackers in a line beside the wall for a direct free kick. The cursor starts at the
    /// wall spot shifted 10 m in y toward y = 0. Each placed player steps the cursor by the next
    /// buildLine offset, starting at a random entry and wrapping. In state 10, draws above 0.25
    /// push a player 15 m forward and 8 m back across.
    /// </summary>
    public float buildFreekickLine(v3d kickPos)
    {
        cMatch match = soccerEngine.match;
        float buildTime = 0.1f;
        int gd;
        cTeam defendingTeam = getOtherTeam();
        gd = 1;

        if (kickPos.vy > 0f)
        {
            gd = -1;
        }

        v3d[] buildLine = new v3d[]{
               new v3d(0.1f,3f,0f),
               new v3d(-0.15f,2.5f,0f),
               new v3d(0.1f,2.5f,0f),
               new v3d(0.35f,3f,0f),
               new v3d(-0.25f,2.5f,0f),
               new v3d(0.2f,3f,0f),
               new v3d(-0.15f,2f,0f),
               new v3d(0.1f,4f,0f),
               new v3d(-0.2f,2.5f,0f),
               new v3d(-0.25f,2f,0f)
        };

        int n = buildLine.Length;

        int d = soccerEngine.rand.Int(n);

        v3d cursor;

        cursor = defendingTeam.getWallOffset(kickPos);

        cursor = v3d.add(cursor, kickPos, false);

        cursor.vy += 10 * gd;

        float runSpeed = 4.0f;
        if (match.engineState == 10)
        {
            runSpeed = 10f;
        }

        float newRunSpeed = runSpeed;

        int tried = 0;
        // Walks team positions 11 down to 2, placing those without a run. tried stops the loop
        // after eight positions, 11 to 4.
        for (int i1 = 11; i1 > 1; i1--)
        {
            if (teamPos.ContainsKey(i1))
            {
                cPlayer player = teamPos[i1];
                if (!player.hasRun())
                {
                    v3d adjust = v3d.clone(cursor);
                    adjust = v3d.add(adjust, soccerEngine.rand.randXY(1.75f), false);
                    if (match.engineState == 10)
                    {
                        if (soccerEngine.rand.Float() > 0.25f)
                        {
                            adjust.vx += 15f * goalDirection;
                            adjust.vy += -8f * gd;
                        }

                        newRunSpeed = runSpeed + soccerEngine.rand.Float() * 3f;
                    }
                    else
                    {
                        newRunSpeed = runSpeed;
                    }
                    // Runs use runSpeed: 4, or 10 in state 10.
                    float arrivalTime2 = player.move(adjust, 1, runSpeed, 0f, 0f);
                    buildTime = Mathf.Max(buildTime, arrivalTime2);

                    v3d dV = v3d.clone(buildLine[d]);
                    dV.vx *= goalDirection;
                    dV.vy *= gd;

                    cursor = v3d.add(cursor, dV, false);
                    d = (d + 1) % n;
                }
            }

            if (tried++ > 6)
            {
                break;
            }
        }

        return buildTime;
    }

    /// <summary>
    /// Sends team positions 2 and 3 of this side, if free, near (0, -5) and (0, 5) with up to 3.75
    /// m of jitter. The highest free team position of the defending side goes near the centre spot
    /// with up to 2.75 m. Returns the latest arrival, at least 0.1.
    /// </summary>
    public float buildFreekickCentre()
    {
        cMatch match = soccerEngine.match;
        cTeam defendingTeam = getOtherTeam();

        float buildTime = 0.1f;
        v3d cursor;

        v3d[] buildLine = new v3d[]
        {
            new v3d(0f,-5f,0f),
            new v3d(0f,5f,0f)
        };

        int d = 0;
        cursor = new v3d(0f, 0f, 0f);

        float runSpeed = 4.0f;
        int count = 0;

        for (int i1 = 2; i1 < 11; i1++)
        {
            if (teamPos.ContainsKey(i1))
            {
                cPlayer player = teamPos[i1];
                if (!player.hasRun())
                {
                    v3d adjust = buildLine[count];
                    adjust = v3d.add(adjust, soccerEngine.rand.randXY(3.75f), false);
                    float arrivalTime2 = player.move(adjust, 1, runSpeed, 0f, 0f);
                    buildTime = Mathf.Max(buildTime, arrivalTime2);
                }
            }
            // count grows even when a position is missing or busy, so only positions 2 and 3 are
            // tried.
            if (count++ > 0)
            {
                break;
            }
        }

        for (int i1 = 11; i1 > 1; i1--)
        {
            if (defendingTeam.teamPos.ContainsKey(i1))
            {
                cPlayer plr = defendingTeam.teamPos[i1];
                if (!plr.hasRun())
                {
                    cursor = new v3d(0f, 0f, 0f);
                    cursor = v3d.add(cursor, soccerEngine.rand.randXY(2.75f), false);
                    float arrivalTime2 = plr.move(cursor, 1, runSpeed, 0f, 0f);
                    buildTime = Mathf.Max(buildTime, arrivalTime2);
                    break;
                }
            }
        }
        return buildTime;
    }

    /// <summary>
    /// Shootout taker for turn count, cycling through as many takers as the smaller side has on the
    /// pitch. For example, 11 against 10 on turn 10 wraps to index 0.
    /// </summary>
    public int getShootoutTakerNum(int count)
    {
        cMatch match = soccerEngine.match;
        cTeam other = getOtherTeam();

        int playerCount = squad.getPlayersOnPitch().Count;
        int otherCount = other.squad.getPlayersOnPitch().Count;
        int minCount = Mathf.Min(playerCount, otherCount);

        int index = count % minCount;

        int taker = getBestPenaltyTaker(index);

        return taker;
    }

    /// <summary>
    /// Player number at rank idx when players are sorted by penalties rating, highest first.
    /// </summary>
    public int getBestPenaltyTaker(int idx)
    {
        List<cPlayer> players = new List<cPlayer>();
        foreach (KeyValuePair<int, cPlayer> kvp in this.players)
        {
            players.Add(kvp.Value);
        }

        players.Sort(delegate (cPlayer x, cPlayer y)
        {
            return y.attributes.penalties.CompareTo(x.attributes.penalties);
        });

        return players[idx].playerNum;
    }

    /// <summary>
    /// The instructed penalty taker (a team position) if he is on the pitch, else the highest rated
    /// player.
    /// </summary>
    public int getAvailablePenaltyTaker()
    {
        int requestedTakerNum = 0;
        int providedNum = inst.penaltytaker;

        if (teamPos.ContainsKey(providedNum))
        {
            requestedTakerNum = teamPos[providedNum].playerNum;
        }
        if (requestedTakerNum == 0)
        {
            requestedTakerNum = getBestPenaltyTaker(0);
        }

        return requestedTakerNum;
    }

    /// <summary>
    /// Corner sequence for the side in play. States other than 9 run prepareCorner and step on: 104
    /// and 110 go to 110 and 111 respectively, 111 to 204, 204 to 9. State 9 crosses. Cross speed
    /// is 12 minus 5 times the corners rating, so 0.6 gives 9, and the ball is launched at 30
    /// degrees.
    /// </summary>
    public void processCornerKick()
    {
        float LONGEST_CORNER = 12f;
        float SHORTEST_CORNER = 7f;
        cMatch match = soccerEngine.match;
        float cornerTime = 0f;
        v3d cornerPos = new v3d(0f, 0f, 0f);
        Dictionary<string, object> esi = match.engineStateInfo;
        cPlayResult result = null;

        if (match.teamInPlay == homeAway)
        {
            int cornerTakerNum = getCornerTaker((v3d)esi["pPos"]);
            cPlayer cornerTaker = players[cornerTakerNum];
            float crossSpeed = 0f;
            if (match.engineState == 9)
            {
                cornerTime = prepareCorner(esi);
                Dictionary<string, object> passResult = cornerTaker.crossBall(5f);
                crossSpeed = LONGEST_CORNER - ((LONGEST_CORNER - SHORTEST_CORNER) * cornerTaker.attributes.corners);
                v3d passPosition = (v3d)passResult["passPos"];

                result = cornerTaker.longKick(
                    passPosition,
                    0.5235988f,
                    crossSpeed,
                    "",
                    new List<cPlayer>() { cornerTaker },
                    false,
                    1000f,
                    false
                    );

                setMatchState(result);
            }
            else
            {
                cornerTime = prepareCorner(esi);

                // Each test reads the current state, so only one step is taken per call.
                int nextState = 110;
                if (match.engineState == 110)
                {
                    nextState = 111;
                }
                if (match.engineState == 111)
                {
                    nextState = 204;
                }
                if (match.engineState == 204)
                {
                    nextState = 9;
                }

                match.nextEngineState = nextState;
                match.nextStateTime = match.time + cornerTime;
                match.nextTeamInPlay = match.teamInPlay;
                match.action = 0;
                match.nextPlayerOnBall = cornerTakerNum;
                match.nextEngineStateInfo = esi;

                cFormationOptions options_trans = new cFormationOptions();
                options_trans.playersToIgnore = new List<int>() { match.nextPlayerOnBall };
                // Shapes are set around cornerPos, the origin, after prepareCorner's runs. Players
                // who already have runs keep them.
                match.teams[match.nextTeamInPlay].formationToBallPos(cornerPos, homeAway, options_trans);
                match.teams[soccerEngine.otherTeam(match.nextTeamInPlay)].formationToBallPos(cornerPos, homeAway, null);
            }
        }
    }

    /// <summary>
    /// Near post for a free kick. A negative shotDirection uses index 0; otherwise that value
    /// indexes the post arrays. Balls on the upper side use the back post and add offset to y;
    /// others use the front post and subtract it.
    /// </summary>
    public v3d getFreeKickNearPost(v3d vBallPos, float offset, int shotDirection)
    {
        cPlaces places = soccerEngine.places;
        v3d nearPost = null;

        int sd = shotDirection;
        if (sd < 0)
        {
            sd = 0;
        }
        nearPost = v3d.clone(places.frontPost[sd]);
        if (vBallPos.vy > places.centreSpot.vy)
        {
            nearPost = v3d.clone(places.backPost[sd]);
        }
        else
        {
            offset = -offset;
        }
        nearPost.vy += offset;

        return nearPost;
    }

    /// <summary>
    /// Injury sequence, run by the side in play. 401 checks whether the physio is needed (402) or
    /// not (404). 402 brings the physio and checks for medics (403 or 406). 403 brings the medics
    /// (405). 405 after 403 withdraws the medics, with the physio and player following them. Other
    /// steps resume the state stored in foulEs with its info.
    /// </summary>
    public void processInjury()
    {
        cMatch match = soccerEngine.match;
        cInjuries injuries = soccerEngine.injuries;
        int engineState = match.engineState;
        Dictionary<string, object> esi = match.engineStateInfo;
        int nextState = (int)esi["foulEs"];
        Dictionary<string, object> nextStateInfo = (Dictionary<string, object>)esi["foulEsi"];
        Dictionary<string, object> foulEsi = (Dictionary<string, object>)esi["foulEsi"];
        v3d foulPos = null;
        cInjuries.cInjuredPart injuredPart = null;
        cPlayer playerOnBall = null;
        cPlayer plrOb = null;
        cTeam oppTeam = null;
        cPlayer oppPlayerOb = null;
        object injLenObj = esi["injLen"];
        float dur = 5f;

        injuredPart = injuries.data[(int)esi["injID"]];

        if (match.teamInPlay == homeAway)
        {
            plrOb = playerCache[(int)esi["playerNum"]];
            foulPos = (v3d)esi["foulPos"];
            // Everyone involved stops: the ball holder, the referee, the injured player and, when
            // the foul carried a card, the opposing offender.
            if (players.ContainsKey(match.playerOnBall))
            {
                playerOnBall = players[match.playerOnBall];
                playerOnBall.standStill();
            }
            match.referee.standStill();
            plrOb.standStill();

            if ((string)foulEsi["type"] == "card")
            {
                oppTeam = getOtherTeam();
                int oppIndex = (int)foulEsi["playerNum"];
                if (oppTeam.players.ContainsKey(oppIndex))
                {
                    oppPlayerOb = oppTeam.players[oppIndex];
                    oppPlayerOb.standStill();
                }
            }

            match.ball.stop();

            if (engineState == 401)
            {
                if (injuries.needsPhysio(injuredPart))
                {
                    nextState = 402;
                }
                else
                {
                    nextState = 404;
                }
                nextStateInfo = esi;
            }
            else if (engineState == 402)
            {
                dur = Mathf.Max(match.physio.runToFoulPos(foulPos, dur), dur);
                if (injuries.needsMedics(injuredPart))
                {
                    nextState = 403;
                }
                else
                {
                    nextState = 406;
                }
                nextStateInfo = esi;
            }
            else if (engineState == 403)
            {
                dur = Mathf.Max(match.medics.runToFoulPos(plrOb.getPosition(0f), dur), dur);
                nextState = 405;
                nextStateInfo = esi;
            }
            else if (engineState == 407)
            {
                nextState = 405;
                nextStateInfo = esi;
            }
            else if (engineState == 404)
            {
                // 404 pauses for 3 s and clears the injured player's run.
                dur = 3f;
                plrOb.removeRun();
            }
            else if (engineState == 406)
            {
                dur = Mathf.Max(match.physio.withdrawFromPos(mov.jogSpeed), dur);
            }
            else if (engineState == 405 && match.prevEngineState == 403)
            {
                dur = match.medics.withdrawFromPos();
                // The physio follows the medics' movement 0.5 s behind, starting from where he
                // stands.
                cRun mergeRun = cMovement.createFollowingRun(
                    match.medics.movement,
                    new Dictionary<string, object>
                    {
                        {"followStartPos", match.physio.getPosition(0f) },
                        {"lag", 0.5f }
                    }
                    );
                match.physio.setRun(mergeRun);
                plrOb.removeRun();
                plrOb.followMovement(match.medics.movement);
            }

            formationToBallPos(foulPos, homeAway, null);
            getOtherTeam().formationToBallPos(foulPos, homeAway, null);

            float afterInjTime = match.time + dur;

            // In recording states the injury goes to the squad, and the referee adds stoppage from
            // the foul time to the end of this step.
            if (injuries.isInjuryRecordState(engineState))
            {
                squad.injure((int)esi["playerNum"], match.time, (int)esi["injID"], (int)esi["injLen"]);

                match.referee.recordStoppage(afterInjTime, afterInjTime - (float)foulEsi["t"], match.currentPeriod);
            }

            match.nextEngineState = nextState;
            match.nextEngineStateInfo = nextStateInfo;
            match.nextStateTime = afterInjTime;
            match.nextTeamInPlay = match.teamInPlay;
            match.nextPlayerOnBall = match.playerOnBall;
        }
    }

    /// <summary>
    /// Card sequence, run by the side in play, which is the fouled side; the carded player belongs
    /// to the opponents. Both shapes settle within 1 s around the foul. State 305 walks the
    /// offender to the referee and moves on to the stored cardState. Later states apply the card
    /// and go to kickState, or to 303 for card states 302 and 307.
    /// </summary>
    public void processCard()
    {
        cMatch match = soccerEngine.match;
        Dictionary<string, object> esi = match.engineStateInfo;
        int playerNum = (int)esi["playerNum"];
        float dur = 1f;
        Dictionary<string, object> nextStateInfo = null;
        int nextState = 0;
        cPlayer playerOb = null;
        v3d foulPos = null;
        cPlayer pob = null;
        cTeam oppTeam = null;
        cPlayer oppPlayerOb = null;
        v3d secondPoint = null;
        bool sendingOffFormation = false;
        if (homeAway == match.teamInPlay)
        {
            foulPos = v3d.clone((v3d)esi["foulPos"]);
            oppTeam = getOtherTeam();
            int[] twoClosest = getClosestPlayers(foulPos, new List<int>() { 1 });
            pob = players[twoClosest[0]];
            pob.standStill();

            int fouledNum = (int)esi["fouledNum"];
            if (players.ContainsKey(fouledNum))
            {
                players[fouledNum].standStill();
            }

            cFormationOptions o = new cFormationOptions();
            o.speed = 4f;
            o.maxTime = dur;

            // Max over one value is that value, so dur becomes this side's shape time. The
            // opponents then position under the same cap.
            dur = Mathf.Max(new float[] { formationToBallPos(foulPos, homeAway, o) });
            o.maxTime = dur;
            dur = Mathf.Max(new float[] { oppTeam.formationToBallPos(foulPos, homeAway, o) });

            match.ball.stop();

            if (match.engineState == 305)
            {
                nextState = (int)esi["cardState"];
                nextStateInfo = esi;

                if (oppTeam.players.ContainsKey(playerNum))
                {
                    playerOb = oppTeam.players[playerNum];
                    match.referee.standStill();
                    secondPoint = match.referee.getPlayerApproachPos(playerOb.getPosition(0f));
                    playerOb.removeRun();
                    playerOb.move(secondPoint, 1, 3f, 0f, 9f);
                }
            }
            else
            {
                nextState = (int)esi["kickState"];
                nextStateInfo = new Dictionary<string, object>
                {
                    {"type", "foul" },
                    {"foulPos", foulPos }
                };

                if ((int)esi["cardState"] == 301)
                {
                    oppTeam.squad.giveYC(playerNum, match.time);
                }
                else if ((int)esi["cardState"] == 307)
                {
                    oppTeam.squad.giveYC(playerNum, match.time);
                }
                else if ((int)esi["cardState"] == 302)
                {
                    oppTeam.squad.sendOff(playerNum, match.time);
                    // A sending off adds the goal stoppage time from the match setup.
                    match.referee.recordStoppage(match.time + dur, soccerEngine.matchSetup.timings.goalStoppageTime, match.currentPeriod);
                }

                if ((int)esi["cardState"] == 302 ||
                    (int)esi["cardState"] == 307)
                {
                    nextState = 303;
                    nextStateInfo = esi;

                    if (oppTeam.players.ContainsKey(playerNum))
                    {
                        playerOb = oppTeam.players[playerNum];
                        playerOb.removeRun();
                        playerOb.standStill();
                    }
                }
            }

            match.nextEngineState = nextState;
            match.nextEngineStateInfo = nextStateInfo;
            match.nextStateTime = match.time + dur;
            match.nextTeamInPlay = match.teamInPlay;
            match.nextPlayerOnBall = match.playerOnBall;
        }
    }

    /// <summary>
    /// Sending-off step for the side named in esi["team"]. Pending changes are cleared, the player
    /// walks to the tunnel, the referee withdraws after him, and shapes reset around the foul. Play
    /// moves to kickState once he is off.
    /// </summary>
    public void processSendingOff()
    {
        cMatch match = soccerEngine.match;

        Dictionary<string, object> esi = match.engineStateInfo;

        int playerNum = (int)esi["playerNum"];
        float dur = 1f;
        Dictionary<string, object> nextStateInfo = null;
        int nextState = 0;
        cPlayer playerObj = null;

        if (homeAway == (string)esi["team"])
        {
            squad.clearPendingChanges();

            nextState = (int)esi["kickState"];
            nextStateInfo = esi;

            playerObj = players[playerNum];

            soccerEngine.match.referee.standStill();
            playerObj.removeRun();

            dur = Mathf.Max(playerObj.leavePitch("tunnel"), dur);

            soccerEngine.match.referee.withdrawFromPos(dur);

            cFormationOptions opts = new cFormationOptions();
            opts.speed = 4f;
            formationToBallPos((v3d)esi["foulPos"], homeAway, opts);
            getOtherTeam().formationToBallPos((v3d)esi["foulPos"], homeAway, opts);

            match.nextEngineState = nextState;
            match.nextEngineStateInfo = nextStateInfo;
            match.nextStateTime = match.time + dur;
            match.nextTeamInPlay = match.teamInPlay;
            match.nextPlayerOnBall = match.playerOnBall;
        }
    }

    /// <summary>
    /// Formation spot for a 0-based team position, mirrored for the -x end.
    /// </summary>
    public v3d getFormationPos(int teamPos, v2d[] formation)
    {
        if (teamPos < 0 || teamPos >= formation.Length)
        {
            squad.testPendingInstructions();
        }

        v3d pos = new v3d(formation[teamPos].x, formation[teamPos].y, 0f);
        if (goalDirection < 0)
        {
            pos = flipCoords(pos, true);
        }

        return pos;
    }

    /// <summary>
    /// Shape that substitutes come on to, chosen by the interrupted state preInstEs. 104, 110 and
    /// 111 use the penalty spot at end 1 - dirIndex of the side in play. 101 uses the own-half
    /// kick-off spots, 102 and 107 use pPos, 103 and 108 the centre spot, 205 the foul spot, and
    /// anything else the ball.
    /// </summary>
    public v2d[] getSubOnPositions()
    {
        cMatch match = soccerEngine.match;
        int es = match.engineState;
        Dictionary<string, object> esi = match.engineStateInfo;
        int stateExtra = (int)esi["preInstEs"];
        Dictionary<string, object> stateInfoExtra = (Dictionary<string, object>)esi["preInstEsi"];

        v2d[] formation = null;

        string teamToInstruct = match.teamInPlay;

        switch (stateExtra)
        {
            case 104:
            case 110:
            case 111:
                cTeam t = match.teams[teamToInstruct];
                v3d posBall = soccerEngine.places.penaltySpot[(1 - t.dirIndex)];
                int cornerTaker = t.getCornerTaker((v3d)stateInfoExtra["pPos"]);
                formation = formationToPos(posBall, match.teamInPlay);
                break;

            case 101:
                formation = formationToOwnHalf(formationMetres);
                break;

            case 102:
            case 107:
                formation = formationToPos((v3d)stateInfoExtra["pPos"], match.teamInPlay);
                break;

            case 103:
            case 108:
                formation = formationToPos(soccerEngine.places.centreSpot, match.teamInPlay);
                break;

            case 205:
                formation = formationToPos((v3d)stateInfoExtra["foulPos"], match.teamInPlay);
                break;

            case 112:
            default:
                formation = formationToPos(match.ball.getPosition(0f), match.teamInPlay);
                break;
        }

        return formation;
    }

    /// <summary>
    /// Instruction sequence for the side in esi["team"]. 504 brings substitutes on, makes position
    /// swaps and applies the squad's pending changes. 505 and 507 go on to 508 when there is a
    /// formation change, else to 503. 506 leads to 507. 508 changes formation and re-forms. 509
    /// waits 0.25 s, then goes to 503. 502 and 503 hand over to the other side if it has valid
    /// pending changes, else return to the interrupted state.
    /// </summary>
    public void processInstructions()
    {
        cMatch match = soccerEngine.match;
        int es = match.engineState;
        Dictionary<string, object> esi = match.engineStateInfo;
        float dur = 3f;
        int nextState = 504;
        int i = 0;
        int j = 0;

        Dictionary<string, object> nextStateInfo = esi;
        bool changesMade = false;
        cPlayer player = null;
        cPlayer otherPlayer = null;
        int n = 0;
        int k = 0;
        v3d pos = null;
        v3d oPos = null;
        cRun mOn = null;
        cRun mRunOff = null;
        cRun mRunOn = null;
        cRun int_r = null;
        cSquad.cChanges changed = null;

        float instancePoint = match.time + dur;
        v2d[] subForwards = null;
        List<int> includedPlayers = new List<int>();

        cTeam oTeam = null;

        if (homeAway == (string)esi["team"])
        {
            int preInstState = (int)esi["preInstEs"];

            Dictionary<string, object> preInstStateInfo = (Dictionary<string, object>)esi["preInstEsi"];
            List<int> swapsOff = (List<int>)esi["swapsOff"];
            List<int> swapsOn = (List<int>)esi["swapsOn"];
            switch (es)
            {
                case 504:
                    subForwards = getSubOnPositions();

                    float maxArrivalTime = 0f;
                    float minArrivalTime = 1000f;

                    List<int> lineUp = (List<int>)esi["lineUp"];
                    List<int> playersOff = (List<int>)esi["playersOff"];
                    List<int> playersOn = (List<int>)esi["playersOn"];

                    int sz = playersOff.Count;
                    for (i = 0; i < sz; i++)
                    {
                        n = playersOff[i];
                        k = playersOn[i];

                        includedPlayers.Add(n);
                        includedPlayers.Add(k);

                        // The incoming player is initialised and added to players at once, so
                        // shapes include him during the change.
                        otherPlayer = playerCache[k];

                        otherPlayer.initState();
                        players[k] = otherPlayer;

                        player = players.ContainsKey(n) ? players[n] : null;

                        // His target is the spot for his lineup index in the sub-on shape. If the
                        // index is past the shape's end, he goes to the origin.
                        int idx = lineUp.IndexOf(k);
                        pos = new v3d(0f, 0f, 0f);

                        if (idx < subForwards.Length)
                        {
                            pos = getFormationPos(
                            idx,
                            subForwards);
                        }

                        // When the outgoing player is on and available, he stands still while the
                        // incoming player approaches, then leaves by the sub entrance. The
                        // incoming player waits at the entrance until the outgoing run ends, then
                        // sprints on.
                        if (player != null && squad.isAvailable(n))
                        {
                            mRunOff = mov.subApproachPitch(goalDirection, true);

                            v3d plrLocation = player.getPosition(0f);

                            pos = v3d.clone(plrLocation);
                            // A start beyond the touchline (|y| over 39) is brought in to 37.
                            if (Mathf.Abs(pos.vy) > 39f)
                            {
                                pos.vy = Mathf.Sign(pos.vy) * 37f;
                            }

                            cRun mOff = cMovement.standStill(plrLocation, mRunOff.stop);

                            cRun mOff2 = mov.leaveOrEnterPitch(plrLocation, "subEntrance",
                                player.team.goalDirection, mov.randSpeed("sprint"), false);

                            mRunOn = cMovement.standStill(soccerEngine.places.subEntrance[dirIndex], mOff2.stop);

                            mOn = mov.leaveOrEnterPitch(pos, "subEntrance",
                                otherPlayer.team.goalDirection, mov.randSpeed("sprint"), true);

                            cRun mOff3 = mov.subApproachPitch(goalDirection, false);

                            // Meeting times at the entrance; the earliest and latest are stored in
                            // esi.
                            float maxTime = Mathf.Max(mOff2.stop, mRunOff.stop);
                            maxArrivalTime = Mathf.Max(maxArrivalTime, maxTime);
                            minArrivalTime = Mathf.Min(minArrivalTime, maxTime);

                            int_r = cRun.combine(new List<cRun>() { mRunOff, mRunOn, mOn });
                            cRun mOn3 = cRun.combine(new List<cRun>() { mOff, mOff2, mOff3 });

                            otherPlayer.setRun(int_r);
                            player.setRun(mOn3);

                            otherPlayer.showNameOverride = true;
                            player.showNameOverride = true;

                            dur = Mathf.Max(dur, Mathf.Max(int_r.stop, mOn3.stop));
                        }
                        else
                        {
                            // With nobody to replace on the pitch, the incoming player waits 1 s
                            // at the entrance and then jogs on.
                            mRunOff = mov.subApproachPitch(goalDirection, true);
                            mRunOn = cMovement.standStill(soccerEngine.places.subEntrance[dirIndex], 1f);

                            mOn = mov.leaveOrEnterPitch(pos, "subEntrance", otherPlayer.team.goalDirection, mov.randSpeed("jog"), true);

                            maxArrivalTime = Mathf.Max(maxArrivalTime, mRunOff.stop);
                            minArrivalTime = Mathf.Min(minArrivalTime, mRunOff.stop);

                            int_r = cRun.combine(new List<cRun>() { mRunOff, mRunOn, mOn });

                            otherPlayer.setRun(int_r);
                            otherPlayer.showNameOverride = true;

                            dur = Mathf.Max(dur, int_r.stop);

                        }
                    }

                    esi["meetTimeMin"] = minArrivalTime;
                    esi["meetTimeMax"] = maxArrivalTime;

                    sz = swapsOff.Count;
                    for (i = 0; i < sz; i++)
                    {
                        n = swapsOff[i];
                        k = swapsOn[i];

                        includedPlayers.Add(n);
                        includedPlayers.Add(k);

                        if (players.ContainsKey(n))
                        {
                            player = players[n];
                            pos = player.getPosition(0f);
                            if (players.ContainsKey(k))
                            {
                                oPos = players[k].getPosition(0f);
                            }
                            else
                            {
                                oPos = players[n].getPosition(0f);
                            }

                            // A swap sends the player jogging to his partner's position, or he
                            // stays put when the partner is missing.
                            int_r = cMovement.createRunFromTo(pos, oPos, mov.randSpeed("jog"));
                            player.setRun(int_r);
                            player.showNameOverride = true;

                            dur = Mathf.Max(dur, int_r.stop);
                        }
                    }

                    // After state 212 the step is shortened to 0.1 s.
                    if (preInstState == 212)
                    {
                        dur = 0.1f;
                    }

                    instancePoint = match.time + dur;
                    // Squad changes take effect at instancePoint, when the runs end, and the
                    // referee records the substitution stoppage there.
                    changed = squad.doPendingInstructions(instancePoint);

                    soccerEngine.match.referee.recordStoppage(instancePoint, soccerEngine.matchSetup.timings.subStoppageTime, match.currentPeriod);

                    nextState = 505;
                    break;

                case 505:
                    if (preInstState == 212)
                    {
                        standstill();
                        dur = 0.1f;
                        instancePoint = match.time + dur;
                    }

                    if (esi.ContainsKey("instChanges"))
                    {
                        nextState = 508;
                    }
                    else
                    {
                        nextState = 503;
                    }
                    break;

                case 506:
                    nextState = 507;
                    break;

                case 507:

                    if (esi.ContainsKey("instChanges"))
                    {
                        nextState = 508;
                    }
                    else
                    {
                        nextState = 503;
                    }
                    break;

                case 508:
                    // pp is the restart point of the interrupted state, which the players re-form
                    // around.
                    if ((int)esi["instChanges"] > -1)
                    {
                        v3d pp = match.ball.getPosition(0f);
                        if (preInstState == 102 ||
                            preInstState == 107)
                        {
                            pp = (v3d)preInstStateInfo["pPos"];
                        }
                        else if (preInstState == 104 ||
                                 preInstState == 110 ||
                                 preInstState == 111)
                        {
                            cTeam team = match.teams[match.teamInPlay];
                            oTeam = team.getOtherTeam();
                            pp = soccerEngine.places.penaltySpot[(1 - team.dirIndex)];
                        }
                        else if (preInstState == 103 ||
                                 preInstState == 108)
                        {
                            pp = soccerEngine.places.centreSpot;
                        }
                        else if (preInstState == 205)
                        {
                            pp = (v3d)preInstStateInfo["foulPos"];
                        }

                        int instChanges = (int)esi["instChanges"];

                        if (instChanges > -1) //change formation id
                        {
                            setFormation(instChanges);
                        }

                        // After state 212, players go to kick-off spots, walking unless a half is
                        // starting, and the step stays at 0.1 s.
                        if (preInstState == 212)
                        {
                            int bias = 1;
                            if (match.halfStart)
                            {
                                bias = 0;
                            }
                            float[] untimePossible = new float[1];
                            int[] twoClosest = returnPlayersToKickOffPositions(bias, match.teamInPlay, untimePossible);
                            dur = Mathf.Max(dur, untimePossible[0]);
                            dur = 0.1f;
                        }
                        else
                        {
                            v2d[] formationToReturn = formationToPos(pp, match.teamInPlay);
                            dur = Mathf.Max(dur, moveToFormation(formationToReturn));
                        }
                    }

                    instancePoint = match.time + dur;
                    if (squad.hasPendingInstructions())
                    {
                        changed = squad.doPendingInstructions(instancePoint);
                    }

                    nextState = 509;
                    break;

                case 509:
                    dur = 0.25f;
                    nextState = 503;
                    break;

                case 502:
                case 503:
                    dur = 0.5f;
                    oTeam = getOtherTeam();

                    // The other side is checked only if it has not had its turn (doneTeam) and has
                    // pending changes. Invalid changes from an AI squad are discarded.
                    if ((string)esi["doneTeam"] != oTeam.homeAway && match.squads[oTeam.homeAway].hasPendingInstructions())
                    {
                        cSquad otherSquad = match.squads[oTeam.homeAway];
                        cSquad.cPendingRes instr = otherSquad.testPendingInstructions();
                        playersOff = new List<int>();
                        playersOn = new List<int>();
                        swapsOff = new List<int>();
                        swapsOn = new List<int>();

                        if (!instr.success)
                        {
                            if (otherSquad.isAI)
                            {
                                otherSquad.clearPendingChanges();
                            }
                        }
                        else
                        {
                            int l;

                            l = 0;
                            for (; l < instr.subs[0].Count; l++)
                            {
                                playersOff.Add(instr.subs[0][l]);
                                playersOn.Add(instr.subs[1][l]);
                            }
                            l = 0;
                            for (; l < instr.swaps[0].Count; l++)
                            {
                                swapsOff.Add(instr.swaps[0][l]);
                                swapsOn.Add(instr.swaps[1][l]);
                            }
                            List<int> newLU = new List<int>();
                            i = 0;
                            for (; i < 11; i++)
                            {
                                newLU.Add(instr.lineUp[i]);
                            }

                            changesMade = true;
                            // The first non-empty kind decides the entry state: subs 504, swaps
                            // 506, formation 508, else 502.
                            if (playersOff.Count > 0)
                            {
                                nextState = 504;
                            }
                            else if (swapsOff.Count > 0)
                            {
                                nextState = 506;
                            }
                            else if (instr.instChanges > -1)
                            {
                                nextState = 508;
                            }
                            else
                            {
                                nextState = 502;
                            }

                            nextStateInfo = new Dictionary<string, object>
                            {
                                {"type", "inst" },
                                {"team", oTeam.homeAway },
                                {"doneTeam",esi["doneTeam"] },
                                {"playersOff", playersOff },
                                {"playersOn", playersOn },
                                {"swapsOff", swapsOff },
                                {"swapsOn", swapsOn },
                                {"instChanges", instr.instChanges },
                                {"preInstEs", esi["preInstEs"] },
                                {"preInstEsi", esi["preInstEsi"] },
                                {"lineUp", newLU }
                            };
                        }
                    }

                    // With nothing to do, the interrupted state and its info resume.
                    if (changesMade == false)
                    {
                        nextState = (int)esi["preInstEs"];
                        nextStateInfo = (Dictionary<string, object>)esi["preInstEsi"];
                    }
                    break;
            }
            v3d formationPoint = match.ball.getPosition(0f);

            // Outside state 212, both sides re-form around the ball at speed 4.
            if (preInstState != 212)
            {
                cFormationOptions o = new cFormationOptions();
                o.speed = 4f;

                match.teams["home"].formationToBallPos(formationPoint, match.teamInPlay, o);
                match.teams["away"].formationToBallPos(formationPoint, match.teamInPlay, o);
            }

            match.nextEngineState = nextState;
            match.nextEngineStateInfo = nextStateInfo;
            match.nextStateTime = match.time + dur;
            match.nextTeamInPlay = match.teamInPlay;
            match.nextPlayerOnBall = match.playerOnBall;
        }
    }

    /// <summary>
    /// Applies half-time changes at the current time. Incoming players are initialised, the squad
    /// applies its pending changes, and each substitution is registered with the match time floored
    /// to a whole second.
    /// </summary>
    public void halftimeInstructions(cSquad.cPendingRes tactics)
    {
        cMatch match = soccerEngine.match;

        float dur = 0f;
        int i = 0;
        cPlayer p = null;
        cSquad.cChanges changed = null;

        float instancePoint = match.time + dur;
        List<int>[] subs = tactics.subs;
        for (i = 0; i < subs[1].Count; i++)
        {
            p = playerCache[subs[1][i]];
            p.initState();
        }

        changed = squad.doPendingInstructions(instancePoint);

        for (i = 0; i < subs[1].Count; i++)
        {
            match.matchStats.registerSub(homeAway, subs[1][i], subs[0][i], Mathf.Floor(match.time));
        }
    }

    /// <summary>
    /// Dead-ball taker: the requested player if he is on the pitch. Otherwise it is the outfield
    /// player, not team position 1 and not ignoreNum, whose formation spot lies nearest kickPos.
    /// Spots in percent are centred and scaled, x by GATE_WIDTH and y by GATE_HEIGHT; for example,
    /// (75, 50) becomes (19.5, 0). Returns 0 when nobody qualifies.
    /// </summary>
    public int getAvailableDeadBallTaker(
        int requestedPlayerNum, v3d kickPos, int ignoreNum)
    {
        float GATE_HEIGHT = 104;
        float GATE_WIDTH = 78;
        float closestDist = float.PositiveInfinity;
        int takerNum = 0;
        int teamPos = 0;

        if (requestedPlayerNum > 0 && players.ContainsKey(requestedPlayerNum))
        {
            takerNum = requestedPlayerNum;
        }
        else
        {
            // Spots describe play toward +x, so the kick spot is mirrored for the -x end.
            if (goalDirection < 0)
            {
                kickPos = flipCoords(kickPos, true);
            }

            List<int> playersOnPitch = getPlayersOnPitch();

            for (int i = playersOnPitch.Count, j = 0; j < i; j++)
            {
                cPlayer p = players[playersOnPitch[j]];
                teamPos = p.teamPos;
                if (teamPos == 1)
                {
                    continue;
                }
                v2d pos = formation[teamPos - 1];
                v3d fkLoc = new v3d((pos.x - 50) / 100 * GATE_WIDTH, (pos.y - 50) / 100 * GATE_HEIGHT, 0f);
                v3d diff = v3d.sub(fkLoc, kickPos, true);

                float dist = v3d.length(diff);

                if (dist < closestDist && p.playerNum != ignoreNum)
                {
                    takerNum = p.playerNum;
                    closestDist = dist;
                }
            }
        }

        return takerNum;
    }

    /// <summary>
    /// Corner taker from the cornertaker instruction (a team position) if he is on the pitch, else
    /// the player whose formation spot is nearest.
    /// </summary>
    public int getCornerTaker(v3d cornerPos)
    {
        int requestedTakerNum = 0;
        int providedNum = inst.cornertaker;
        int ignore = 0;

        if (teamPos.ContainsKey(providedNum))
        {
            requestedTakerNum = teamPos[providedNum].playerNum;
        }

        int cornerTaker = getAvailableDeadBallTaker(requestedTakerNum, cornerPos, ignore);

        return cornerTaker;
    }

    /// <summary>
    /// "high" when crossPos.vy is above half of farCornerY, for example above 19.5 when farCornerY
    /// is 39, otherwise "low".
    /// </summary>
    public string getCornerYHighLow(v3d crossPos, float farCornerY)
    {
        string cornerAwayFrom = "low";

        if (crossPos.vy > farCornerY / 2.0f)
        {
            cornerAwayFrom = "high";
        }

        return cornerAwayFrom;
    }

    /// <summary>
    /// Preferred attacking positions for a corner. The routine is cornerIdx from esi, or 0 if
    /// absent. There is one entry per outfield player other than the taker, read at team position
    /// minus two because team position 1 has no entry. Each is placed relative to pitch landmarks
    /// by getPosFromRel, jittered by up to 3.5 m, and kept at least 1.5 m off the goal line at
    /// 50.5.
    /// </summary>
    public Dictionary<int, v3d> getCornerPreferredAttackingPositions(
        int takerNum, int cornerDetailsType, v3d ballPos, int goalDirection)
    {
        cMatch match = soccerEngine.match;
        int idx = 0;
        List<cMatchSetup.cCorner> cornerDataList = soccerEngine.matchSetup.corners;

        float ATTACK_GOAL_LINE = 50.5f;

        if (match.engineStateInfo.ContainsKey("cornerIdx"))
        {
            idx = (int)match.engineStateInfo["cornerIdx"];
        }

        List<cMatchSetup.cCornerPlayer> playerDataList = cornerDataList[idx].players;

        Dictionary<int, v3d> preferredCornerPositions = new Dictionary<int, v3d>();
        v3d p = null;
        cMatchSetup.cCornerPos cornerPosObj = null;

        foreach (KeyValuePair<int, cPlayer> kvp in teamPos)
        {
            cPlayer player = kvp.Value;

            if (player.playerNum != takerNum && player.teamPos != 1)
            {
                cornerPosObj = playerDataList[player.teamPos - 2].pos[cornerDetailsType];
                p = getPosFromRel(cornerPosObj, ballPos, goalDirection);

                p = v3d.add(p, soccerEngine.rand.randXY(soccerEngine.rand.Float() * 3.5f), false);

                if ((p.vx * goalDirection) > ATTACK_GOAL_LINE)
                {
                    p.vx = goalDirection * ATTACK_GOAL_LINE;
                }

                preferredCornerPositions.Add(player.playerNum, p);
            }
        }

        return preferredCornerPositions;
    }

    public v3d getPosFromRel(
        cMatchSetup.cCornerPos posDetails, v3d ballPos, int goalDirection)
    {
        cPlaces places = soccerEngine.places;
        float px = 0f;
        float py = 0f;

        float x = posDetails.x;
        float y = posDetails.y;
        bool higher = ballPos.vy > 0f;

        string HomeOrAway = posDetails.rel;
        if (goalDirection > 0)
        {
            x = -x;
        }

        if (higher && HomeOrAway == "frontPost")
        {
            HomeOrAway = "backPost";
        }
        else if (higher && HomeOrAway == "backPost")
        {
            HomeOrAway = "frontPost";
        }

        int dirIndex = (goalDirection + 1) / 2;
        v3d rel0 = places.centreSpot;
        if (HomeOrAway == "penaltySpot")
        {
            rel0 = places.penaltySpot[dirIndex];
        }
        else if (HomeOrAway == "frontPost")
        {
            rel0 = places.frontPost[dirIndex];
        }
        else if (HomeOrAway == "backPost")
        {
            rel0 = places.backPost[dirIndex];
        }

        px = rel0.vx + x;

        string plusYDir = "awayFromBall";
        if (posDetails.plusYDir != string.Empty)
        {
            plusYDir = posDetails.plusYDir;
        }

        if ((plusYDir == "awayFromBall" && higher) ||
            (plusYDir == "towardBall" && !higher))
        {
            y = -y;
        }

        if ((plusYDir == "towardLeft" && this.goalDirection > 0) ||
            (plusYDir == "towardRight" && this.goalDirection < 0))
        {
            y = -y;
        }

        py = rel0.vy + y;

        v3d output = new v3d(px, py, 0f);

        return output;
    }

    public List<int> getBestAerialPlayers(bool attacking)
    {
        Dictionary<int, float> unsorted = new Dictionary<int, float>();

        foreach (KeyValuePair<int, cPlayer> pair in teamPos)
        {
            cPlayer player = pair.Value;
            if (player.teamPos != 1)
            {
                float aP = player.ratePlayerForRole("aerial");
                if (!attacking && player.type == 2)
                {
                    aP *= 0.75f;
                }

                unsorted.Add(player.playerNum, aP);
            }
        }

        List<KeyValuePair<int, float>> sorted = unsorted.ToList();
        sorted.Sort(delegate (
            KeyValuePair<int, float> pair1,
            KeyValuePair<int, float> pair2)
        {
            return pair1.Value.CompareTo(pair2.Value);
        });

        List<int> bestAerial = new List<int>();

        for (int i = 0; i < sorted.Count; i++)
        {
            bestAerial.Add(sorted[i].Key);
        }

        return bestAerial;
    }

    public Dictionary<int, v3d> getCornerPreferredDefendingPositions(
        int cornerDetailsType, string cornerYHighLow,
        Dictionary<int, v3d> preferredAttackingPositions,
        v3d ballPos, int goalDirection)
    {
        List<cMatchSetup.cCorner> cornerDataList = soccerEngine.matchSetup.corners;
        cMatchSetup.cDimensions ds = soccerEngine.matchSetup.dimensions;
        cPlaces places = soccerEngine.places;

        float DEND_GOAL_LINE = 50.5f;
        v3d p = null;
        int pn = 0;
        List<int> aerialOppo = getOtherTeam().getBestAerialPlayers(true);
        List<int> aerial = getBestAerialPlayers(false);
        Dictionary<int, v3d> output = new Dictionary<int, v3d>();
        int unsorted = 0;
        float x = -2f;
        float y = -0.5f;
        if (cornerYHighLow == "high")
        {
            y = -y;
        }

        if (this.goalDirection < 0)
        {
            x = -x;
        }

        for (int i = 0; i < aerialOppo.Count; i++)
        {
            if (aerial.Count > i)
            {
                pn = aerial[unsorted];
                int pn2 = aerialOppo[i];

                if (preferredAttackingPositions.ContainsKey(pn2))
                {
                    v3d preferredPos = preferredAttackingPositions[pn2];

                    p = v3d.clone(preferredPos);
                    p.vy += y;
                    p.vx += x;
                    p = v3d.add(p, soccerEngine.rand.randXY(soccerEngine.rand.Float() * 2.5f), false);

                    if ((p.vx * goalDirection) > DEND_GOAL_LINE)
                    {
                        p.vx = goalDirection * DEND_GOAL_LINE;
                    }

                    output.Add(pn, p);
                    unsorted++;
                }
            }
        }

        if (unsorted < aerial.Count)
        {
            List<List<cMatchSetup.cCornerPos>> cornerZonalRel = soccerEngine.matchSetup.cornerDefencePos;
            int idx = 0;
            for (int j = unsorted; j < aerial.Count; j++)
            {
                cMatchSetup.cCornerPos posDetails = cornerZonalRel[idx][cornerDetailsType];
                p = getPosFromRel(posDetails, ballPos, goalDirection);

                pn = aerial[j];
                output.Add(pn, p);
                idx++;
            }
        }
        if (cornerDetailsType != 2)
        {
            string corner = soccerEngine.match.getCorner(ballPos);
            float cornerWall = ds.cornerwall;
            if (cornerYHighLow == "high")
            {
                cornerWall = -cornerWall;
            }

            v3d cPosDis = new v3d(0f, cornerWall, 0f);
            v3d cPosDisRot = null;
            int sitNumber = 0;
            foreach (KeyValuePair<int, v3d> kvp2 in output)
            {
                v3d playerPos = kvp2.Value;

                bool tooClose = tooCloseToDeadBall(ds.cornerwall, ballPos, playerPos);
                if (tooClose)
                {
                    float rotX = Mathf.PI / (float)numStarting / 2.0f * (float)sitNumber;
                    if (corner == "topLeft" || corner == "bottomRight")
                    {
                        rotX = -rotX;
                    }
                    cPosDisRot = v3d.rotateXY(cPosDis, rotX, true);
                    v3d newPos = v3d.add(ballPos, cPosDisRot, true);
                    playerPos.vx = newPos.vx;
                    playerPos.vy = newPos.vy;
                    sitNumber++;
                }
            }
        }
        return output;
    }

    public bool tooCloseToDeadBall(float minDist, v3d ballPos, v3d playerPos)
    {
        float STAY_AWAY = 0.1f;
        minDist -= STAY_AWAY;
        if (v3d.distSquared(playerPos, ballPos) < (minDist * minDist))
        {
            return true;
        }
        return false;
    }

    public float prepareCorner(Dictionary<string, object> engineStateInfo)
    {
        cMatch match = soccerEngine.match;
        int engineState = match.engineState;
        cBall ball = match.ball;
        cPlaces places = soccerEngine.places;
        v3d cornerPos = (v3d)engineStateInfo["pPos"];
        float arrivalTime2 = 0f;
        float arrivalTime = 0f;
        SeFixtureInfo.SeFixtureInfoData fDetails = match.fixtureInfo;
        float FACTOR = 104f;
        cTeam defendingTeam = getOtherTeam();

        v3d[] cornerFlag = getCornerKickBallAndKickerPos((int[])engineStateInfo["boundaryInfo"], (v3d)engineStateInfo["pPos"]);

        string cornerAwayFrom = getCornerYHighLow(cornerPos, places.corner.vy);

        int cornerTakerNum = getCornerTaker(cornerFlag[0]);
        cPlayer cornerTaker = players[cornerTakerNum];

        float newArrivalTime = 0.1f;

        int cornerDetailsType = getCornerDetailsType(match.engineState);
        if (engineState == 104)
        {
            v3d bp = match.ball.getPosition(0.0f);
            v3d bv = match.ball.getVelocity(0.0f);
            p3d bvec = new p3d(bp, bv);
            match.ball.kick(bvec, true, true);
            float time = 10f;
            v3d point = null;
            v3d[] points = bvec.genPoints(match.ball, 2.0f, 0.0333333f, true);
            List<int> idxList = p3d.prunePoints(points, ball.posListLength, true);
            float interceptTime = cornerTaker.interceptPointList(idxList, points, idxList.Count - 1, 0.0333333f, 0.0f, mov.jogSpeed);
            if (interceptTime >= 0f)
            {
                int index = idxList[(int)interceptTime];
                time = index * 0.0333333f;
                point = match.ball.getPosition(time);
            }
            else
            {
                point = match.ball.getPosition(time);
            }

            newArrivalTime = cornerTaker.move(point, 1, mov.jogSpeed, 0f, 0f);
        }
        else if (engineState == 110)
        {
            ball.player = cornerTaker;
            ball.playerZPos0 = ball.getPosition(0f).vz;
            ball.playerZPos1 = 1.2f;
            cornerTaker.move(new v3d(cornerFlag[1].vx, cornerFlag[1].vy, 0f), 1, mov.randSpeed("jog"), 0f, 9f);
            newArrivalTime = cornerTaker.run.stop;
        }
        else if (engineState == 111)
        {
            match.ball.player = null;
            match.ball.move(new v3d(cornerFlag[1].vx, cornerFlag[1].vy, 0f));
            v3d off = v3d.clone(cornerFlag[0]);
            off.vx *= 1.05f;
            off.vx *= 1.02f;
            newArrivalTime = cornerTaker.move(off, 1, mov.randSpeed("jog"), 0f, 0f);
        }
        else if (engineState == 204)
        {
            newArrivalTime = cornerTaker.move(cornerFlag[0], 1, mov.randSpeed("sprint"), 0f, 0f);
        }
        else if (engineState == 9)
        {
            v3d vPoint = v3d.clone(cornerFlag[0]);
            vPoint.vx *= 0.85f;
            vPoint.vx *= 0.7f;

            newArrivalTime = cornerTaker.move(vPoint, 1, 6f, 0f, 0f);
            cRun.stopAtEnd(cornerTaker.run, 9f);
        }

        Dictionary<int, v3d> preferredCornerAttackingPositions = getCornerPreferredAttackingPositions(cornerTakerNum, cornerDetailsType, cornerFlag[1], goalDirection);
        Dictionary<int, v3d> preferredCornerDefendingPositions = defendingTeam.getCornerPreferredDefendingPositions(cornerDetailsType, cornerAwayFrom, preferredCornerAttackingPositions, cornerFlag[1], goalDirection);
        arrivalTime2 = moveMulti(preferredCornerAttackingPositions);
        arrivalTime = Mathf.Max(arrivalTime2, arrivalTime);
        arrivalTime2 = defendingTeam.moveMulti(preferredCornerDefendingPositions);
        arrivalTime = Mathf.Max(arrivalTime2, arrivalTime);
        if (cornerDetailsType == 0 || cornerDetailsType == 1)
        {
            cPlayer goalie2 = defendingTeam.teamPos[1];
            float goalieY = (0.5f - FACTOR / 2) * defendingTeam.goalDirection;
            arrivalTime2 = goalie2.move(new v3d(goalieY, 0f, 0f), 1, mov.randSpeed("jog"), 0f, 0f);
            arrivalTime = Mathf.Max(arrivalTime2, arrivalTime);
            goalie2.runFromFormation = true;
            cRun.scale(goalie2.run, arrivalTime / goalie2.run.stop);
        }

        if (newArrivalTime > arrivalTime)
        {
            match.adjustRunSpeeds(newArrivalTime);
        }
        else
        {
            match.adjustRunSpeeds(arrivalTime);
        }

        teamPos[1].standStill();
        return newArrivalTime;
    }

    public float wideFreeKickPositioning(v3d crossPos)
    {
        cMatch match = soccerEngine.match;
        int engineState = match.engineState;
        cBall ball = match.ball;
        cPlaces places = soccerEngine.places;
        float arrivalTime2 = 0f;
        float arrivalTime = 0f;
        SeFixtureInfo.SeFixtureInfoData fDetails = match.fixtureInfo;
        float FACTOR = 104f;
        cTeam defendingTeam = getOtherTeam();
        int cornerTakerNum = match.playerOnBall;
        float newArrivalTime = 0.1f;
        string cornerAwayFrom = getCornerYHighLow(crossPos, places.corner.vy);
        int cornerDetailsType = getCornerDetailsType(match.engineState);

        Dictionary<int, v3d> preferredCornerAttackingPositions = getCornerPreferredAttackingPositions(cornerTakerNum, cornerDetailsType, crossPos, goalDirection);
        Dictionary<int, v3d> preferredCornerDefendingPositions = defendingTeam.getCornerPreferredDefendingPositions(cornerDetailsType, cornerAwayFrom, preferredCornerAttackingPositions, crossPos, goalDirection);

        arrivalTime2 = moveMulti(preferredCornerAttackingPositions);
        arrivalTime = Mathf.Max(arrivalTime2, arrivalTime);
        arrivalTime2 = defendingTeam.moveMulti(preferredCornerDefendingPositions);
        arrivalTime = Mathf.Max(arrivalTime2, arrivalTime);

        if (cornerDetailsType == 0 || cornerDetailsType == 1)
        {
            cPlayer goalie = defendingTeam.teamPos[1];
            float goalieY = (0.5f - FACTOR / 2) * defendingTeam.goalDirection;
            arrivalTime2 = goalie.move(new v3d(goalieY, 0f, 0f), 1, mov.randSpeed("jog"), 0f, 0f);
            arrivalTime = Mathf.Max(arrivalTime2, arrivalTime);

            cRun.scale(goalie.run, arrivalTime / goalie.run.stop);
        }

        if (newArrivalTime > arrivalTime)
        {
            match.adjustRunSpeeds(newArrivalTime);
        }
        else
        {
            match.adjustRunSpeeds(arrivalTime);
        }

        teamPos[1].standStill();
        return arrivalTime;
    }

    public int getCornerDetailsType(int engineState)
    {
        int cornerDetailsType = 0;
        switch (engineState)
        {
            case 104:
            case 105:
            case 111:
                cornerDetailsType = 0;
                break;
            case 110:
            case 65:
            case 204:
                cornerDetailsType = 1;
                break;
            case 9:
            case 10:
                cornerDetailsType = 2;
                break;
        }
        return cornerDetailsType;
    }

    public float moveMulti(Dictionary<int, v3d> positions, float decelerate = 0f)
    {
        v3d poss = null;
        float moveTime = 0f;
        float longestTime = 0f;

        foreach (KeyValuePair<int, v3d> pair in positions)
        {
            cPlayer player = players[pair.Key];
            poss = pair.Value;
            if (player.playerMoved == false)
            {
                moveTime = player.move(poss,
                    1,
                    mov.randSpeed("jog"),
                    0f,
                    decelerate);
                player.runFromFormation = true;
            }

            if (moveTime > longestTime)
            {
                longestTime = moveTime;
            }
        }
        return longestTime;
    }

    public void processKeeperKick()
    {
        cMatch match = soccerEngine.match;
        float distToFormationPos = 39f;
        float t = 0.01f;
        cPlayer goalie = teamPos[1];
        int goalDir = goalie.team.goalDirection;
        cTactics tactics = soccerEngine.match.getTeamTactics(match.teamInPlay, true);
        cInstructions inst = tactics.inst;
        int attackingID = inst.attackingstyle;
        v3d targetPos = null;
        Dictionary<string, object> esi = match.engineStateInfo;
        if (match.teamInPlay == homeAway)
        {
            if (match.engineState == 60)
            {
                match.ball.playerZPos0 = match.ball.playerZPos1;

                targetPos = new v3d(0f, 0f, 0f);

                switch (attackingID)
                {
                    case 2:
                        targetPos.vy = 20f + (soccerEngine.rand.Float() - 0.5f) * 10f;
                        if (soccerEngine.rand.Float() > 0.5f)
                        {
                            targetPos.vy *= -1;
                        }
                        break;
                    case 3:
                        targetPos.vy = -20f + (soccerEngine.rand.Float() - 0.5f) * 10;
                        break;
                    case 4:
                        targetPos.vy = 20f + (soccerEngine.rand.Float() - 0.5f) * 10;
                        break;
                    case 5:
                        targetPos.vy = (soccerEngine.rand.Float() - 0.5f) * 15;
                        break;
                    case 1:
                    default:
                        targetPos.vy = (soccerEngine.rand.Float() - 0.5f) * distToFormationPos * 1.6f;
                        break;
                }

                Dictionary<string, object> dict = new Dictionary<string, object>
                {
                    {"type", "keeperKick" },
                    {"targetPos", targetPos }
                };

                v3d startPos = v3d.pitchPos(goalDir, goalie.getPosition(0.0f), false);
                v3d startDiff = v3d.sub(targetPos, startPos, true);
                startDiff = v3d.scale(v3d.normalize(startDiff, false), 5f, false);
                v3d.add(startPos, startDiff, false);

                goalie.clampToPenaltyArea(startPos, 9f);
                goalie.removeRun();

                t = 3f + ((1f - getUrgency()) * 4f) + (soccerEngine.rand.Float() * 2f);
                goalie.move(v3d.pitchPos(goalDir, startPos, false), 2, soccerEngine.movement.walkSpeed, t, 0f);

                match.nextEngineState = 61;
                match.nextStateTime = match.time + t;
                match.nextTeamInPlay = match.teamInPlay;
                match.action = 0;
                match.nextPlayerOnBall = goalie.playerNum;
                match.nextEngineStateInfo = dict;
            }
            else if (match.engineState == 61)
            {
                match.ball.playerZPos1 = 0.5f;
                targetPos = (v3d)esi["targetPos"];

                v3d startPos = v3d.pitchPos(goalDir, goalie.getPosition(0f), false);
                v3d startDiff = v3d.sub(targetPos, startPos, true);
                startDiff = v3d.scale(v3d.normalize(startDiff, false), 5f, false);
                v3d.add(startPos, startDiff, false);

                goalie.clampToPenaltyArea(startPos, 0.5f);
                goalie.removeRun();

                t = goalie.move(v3d.pitchPos(goalDir, startPos, false), 1, soccerEngine.movement.sprintSpeed, 0f, 0f);

                match.nextEngineState = 12;
                match.nextStateTime = match.time + t;
                match.nextTeamInPlay = match.teamInPlay;
                match.action = 0;
                match.nextPlayerOnBall = goalie.playerNum;
                match.nextEngineStateInfo = esi;
            }
            else if (match.engineState == 12)
            {
                targetPos = (v3d)esi["targetPos"];
                if (goalDirection < 0)
                {
                    v3d.scale(targetPos, -1f, false);
                }

                int closePlayerNum = getClosePlayer(targetPos, 0.0f, new List<int>() { 1 });

                cPlayer closePlayer = players[closePlayerNum];
                targetPos = closePlayer.getPosition(0f);

                cPlayResult result = goalie.longKick(
                    targetPos,
                    0.5235988f,
                    2f,
                    "both",
                    new List<cPlayer>() { goalie },
                    false,
                    1000f,
                    false
                    );

                t = result.t;

                getOtherTeam().block(closePlayer, t);

                match.nextEngineState = result.engineState;
                match.nextEngineStateInfo = result.engineStateInfo;
                match.nextStateTime = match.time + t;
                match.nextTeamInPlay = result.teamInPlay;
                match.action = result.action;
                match.nextPlayerOnBall = result.playerOnBall;
            }

            formationsToBallPos(t, targetPos, false, 0f, 0f);
        }
    }

    public void processGoalKick()
    {
        cMatch match = soccerEngine.match;
        cBall ball = match.ball;
        float t = 0f;
        float distToFormationPos = 39f;
        v3d goalPos = new v3d(0f, 0f, 0f);
        cPlayer kicker = teamPos[1];
        cPlayer plrOb = kicker;
        float arrivalTime2 = 0f;
        float arrivalTime = 0f;

        if (match.teamInPlay == homeAway)
        {
            goalPos.vy = 50f;
            if (match.engineStateInfo != null)
            {
                v3d pPos = (v3d)match.engineStateInfo["pPos"];
                if (pPos.vy < 0f)
                {
                    goalPos.vy *= -1;
                }
            }

            if (match.engineState == 103)
            {
                Dictionary<string, object> di = getGoalKickBallAndKickerPos();

                v3d ballPos = new v3d((float)di["xBallPos"], (float)di["yBallPos"], 0f);

                cDeadballPlayerNum res = deadballPlayerSelect(kicker, ballPos, goalPos);
                match.engineStateInfo["takerNum"] = kicker.playerNum;
                match.ball.kick(match.ball.movement, false, true);

                match.nextEngineState = 108;
                match.nextEngineStateInfo = match.engineStateInfo;
                match.nextStateTime = match.time + res.time;
                match.nextTeamInPlay = match.teamInPlay;
                match.action = 0;
                match.nextPlayerOnBall = res.playerNum;
                return;
            }
            if (match.engineState == 108)
            {
                Dictionary<string, object> di = getGoalKickBallAndKickerPos();

                v3d ballPos = new v3d((float)di["xBallPos"], (float)di["yBallPos"], 0f);
                float returnTime = 0.1f;
                int nES = 108;
                int nPOB = 1;
                cDeadballPlayerNum res = deadballReturn(ballPos, goalPos);
                if (res != null)
                {
                    returnTime = res.time;
                    nPOB = res.playerNum;
                    if (res.state == 1)
                    {
                        nES = 109;
                    }
                }
                else
                {
                    nES = 103;
                }

                match.nextEngineState = nES;
                match.nextEngineStateInfo = match.engineStateInfo;
                match.nextStateTime = match.time + returnTime;
                match.nextTeamInPlay = match.teamInPlay;
                match.action = 0;
                match.nextPlayerOnBall = nPOB;
                return;
            }
            else if (match.engineState == 109)
            {
                match.ball.player = null;

                Dictionary<string, object> di = getGoalKickBallAndKickerPos();

                ball.move(new v3d((float)di["xBallPos"], (float)di["yBallPos"], 0f));

                v3d enterPos = new v3d((float)di["xPos"], (float)di["yPos"], 0f);

                plrOb.move(enterPos, 1, mov.jogSpeed, 0f, 9f);
                t = plrOb.run.stop;

                match.nextEngineState = 202;
                match.timeTaken = t;
                match.nextStateTime = match.time + t;
                match.nextTeamInPlay = match.teamInPlay;
                match.action = 0;
                match.nextPlayerOnBall = kicker.playerNum;
            }
            else if (match.engineState == 202)
            {
                plrOb.move(ball.getPosition(0f), 1, mov.randSpeed("sprint"), 0f, 0f);
                t = plrOb.run.stop;

                match.nextEngineState = 8;
                match.timeTaken = t;
                match.nextStateTime = match.time + t;
                match.nextTeamInPlay = match.teamInPlay;
                match.action = 0;
                match.nextPlayerOnBall = kicker.playerNum;
            }
            else if (match.engineState == 8)
            {
                cTactics tactics = soccerEngine.match.getTeamTactics(soccerEngine.match.teamInPlay, true);
                cInstructions inst = tactics.inst;
                int passingstyleid = inst.passingstyleid;
                int attackingstyleid = inst.attackingstyle;
                v3d foc = new v3d(0f, 0f, 0f);
                float threshhold = 0f;
                switch (passingstyleid)
                {
                    case 1:
                        threshhold = 0.25f;
                        break;
                    case 2:
                        threshhold = 0.5f;
                        break;
                    case 3:
                        threshhold = 0.75f;
                        break;
                    case 4:
                    default:
                        threshhold = 0.85f;
                        break;
                }
                if (soccerEngine.rand.Float() > threshhold)
                {
                    foc.vx = -25f + (soccerEngine.rand.Float() - 0.5f) * 5f;
                }
                else
                {
                    foc.vx = 20f + (soccerEngine.rand.Float() - 0.5f) * 5f;
                }
                switch (attackingstyleid)
                {
                    case 2:
                        foc.vy = 30f + (soccerEngine.rand.Float() - 0.5f) * 10f;
                        if (soccerEngine.rand.Float() > 0.5)
                        {
                            foc.vy *= -1;
                        }
                        break;
                    case 3:
                        foc.vy = -30f + (soccerEngine.rand.Float() - 0.5f) * 10;
                        break;
                    case 4:
                        foc.vy = 30f + (soccerEngine.rand.Float() - 0.5f) * 10;
                        break;
                    case 5:
                        foc.vy = (soccerEngine.rand.Float() - 0.5f) * 15;
                        break;
                    case 1:
                    default:
                        foc.vy = (soccerEngine.rand.Float() - 0.5f) * distToFormationPos * 1.6f;
                        break;
                }
                int closePlayerNum = 0;
                if (goalDirection < 0)
                {
                    v3d.scale(foc, -1f, false);
                }
                if (closePlayerNum == 0)
                {
                    closePlayerNum = getClosePlayer(foc, 0.0f, new List<int>() { 1 });
                }

                cPlayer closePlayer = players[closePlayerNum];
                foc = closePlayer.getPosition(0f);

                cPlayResult result = kicker.longKick(
                    foc,
                    -1f,
                    2f,
                    "",
                    new List<cPlayer>() { kicker },
                    false,
                    1000f,
                    false
                    );

                t = result.t;
                goalPos = foc;

                getOtherTeam().block(closePlayer, t);

                match.nextEngineState = result.engineState;
                match.nextEngineStateInfo = result.engineStateInfo;
                match.nextStateTime = match.time + t;
                match.nextTeamInPlay = result.teamInPlay;
                match.action = result.action;
                match.nextPlayerOnBall = result.playerOnBall;
            }

            cFormationOptions formationOpt = new cFormationOptions();
            formationOpt.speed = 4f;
            formationOpt.playersToIgnore = new List<int>() { match.nextPlayerOnBall };
            arrivalTime2 = match.teams[match.nextTeamInPlay].formationToBallPos(
              goalPos,
              homeAway,
              formationOpt);

            arrivalTime = Mathf.Max(t, arrivalTime2);

            formationOpt.playersToIgnore = null;
            arrivalTime2 = match.teams[
              soccerEngine.otherTeam(match.nextTeamInPlay)].formationToBallPos(
              goalPos,
              homeAway,
              formationOpt);

            arrivalTime = Mathf.Max(arrivalTime, arrivalTime2);

            match.adjustRunSpeeds(arrivalTime);
        }
    }

    public void processThrowIn()
    {
        cMatch match = soccerEngine.match;
        cPlayer prevPlayerOnBall = null;
        cPlayer prevTakerPlayer = null;
        v3d previousPosition = (v3d)match.engineStateInfo["pPos"];
        previousPosition.vz = 0f;
        float prevWaitTime = 0f;
        if (match.engineStateInfo.ContainsKey("waitTime"))
        {
            prevWaitTime = (float)match.engineStateInfo["waitTime"];
        }

        cPlayResult result = null;

        if (match.teamInPlay == homeAway)
        {
            if (match.engineState == 107)
            {
                int takerNum = getClosePlayer(previousPosition, 0f, new List<int>() { 1 });
                cPlayer taker = players[takerNum];
                cDeadballPlayerNum result2 = deadballPlayerSelect(taker, previousPosition, previousPosition, "throwin");
                match.engineStateInfo["takerNum"] = takerNum;

                float throwInTime = scaleThrowFormations(previousPosition, homeAway, takerNum, result2.time, false);

                match.nextEngineState = 102;
                match.nextEngineStateInfo = match.engineStateInfo;
                match.nextStateTime = match.time + throwInTime;
                match.nextTeamInPlay = match.teamInPlay;
                match.action = 0;
                match.nextPlayerOnBall = result2.playerNum;
            }
            else if (match.engineState == 102)
            {
                cDeadballPlayerNum res = deadballReturn(previousPosition, previousPosition, "throwin");
                float returnTime = 0.1f;
                int nES;
                int nPOB;
                if (res != null)
                {
                    nPOB = res.playerNum;
                    if (res.state == 1)
                    {
                        nES = 7;
                    }
                    else
                    {
                        nES = 102;
                    }
                    returnTime = scaleThrowFormations(previousPosition, homeAway, res.playerNum, res.time, true);
                }
                else
                {
                    nES = 107;
                    nPOB = 1;
                }
                match.nextEngineState = nES;
                match.nextEngineStateInfo = match.engineStateInfo;
                match.nextStateTime = match.time + returnTime;
                match.nextTeamInPlay = match.teamInPlay;
                match.action = 0;
                match.nextPlayerOnBall = nPOB;
            }
            else if (match.engineState == 7)
            {
                float waitTime = 0f;
                v3d prevTarget = null;
                int prevPoBNum = match.playerOnBall;
                prevPlayerOnBall = players[prevPoBNum];
                cPlayerPos targetScore = prevPlayerOnBall.getBestThrowScore();

                if (targetScore == null)
                {
                    if (prevWaitTime < 7f)
                    {
                        waitTime = 0.5f;
                    }
                    else
                    {
                        waitTime = 0f;
                        int[] twoClosest = getClosestPlayers(previousPosition, new List<int>() { 1, prevPoBNum });
                        prevTakerPlayer = players[twoClosest[0]];
                        prevTarget = prevTakerPlayer.getPosition(0.5f);
                    }
                }
                else
                {
                    prevTakerPlayer = targetScore.player;
                    prevTarget = targetScore.pos;

                    if (!prevTakerPlayer.isOnPitch(prevTakerPlayer.getPosition(0f)))
                    {
                        waitTime = 0.5f;
                    }

                    float urgency = getUrgency();
                    if (soccerEngine.rand.Float() > urgency)
                    {
                        waitTime = 0.5f + soccerEngine.rand.Float() * 0.5f;
                    }
                }

                if (waitTime > 0f)
                {
                    prevPlayerOnBall.standStill();
                    match.engineStateInfo["waitTime"] = prevWaitTime + waitTime;
                    match.nextEngineState = 7;
                    match.nextEngineStateInfo = match.engineStateInfo;
                    match.nextStateTime = match.time + waitTime;
                    match.nextTeamInPlay = match.teamInPlay;
                    match.action = 0;
                    match.nextPlayerOnBall = match.playerOnBall;
                    scaleThrowFormations(previousPosition, homeAway, match.playerOnBall, waitTime, true);
                }
                else
                {
                    float maxDist = v3d.dist(previousPosition, prevTarget);
                    result = prevPlayerOnBall.longKick(
                        prevTarget,
                        0.7853982f,
                        maxDist * 0.1f,
                        "",
                        new List<cPlayer>() { prevPlayerOnBall },
                        true,
                        1000f,
                        true
                        );

                    match.nextEngineState = result.engineState;
                    match.nextEngineStateInfo = result.engineStateInfo;
                    match.nextStateTime = match.time + result.t;
                    match.nextTeamInPlay = result.teamInPlay;
                    match.action = result.action;
                    match.nextPlayerOnBall = result.playerOnBall;

                    previousPosition = prevTakerPlayer.getPosition(result.t);

                    prevPlayerOnBall.startVelocity = new v3d(0f, 0f, 0f);
                    cFormationOptions opt = new cFormationOptions();
                    opt.playersToIgnore = new List<int>() { match.nextPlayerOnBall };
                    opt.maxTime = result.t;

                    match.teams[match.nextTeamInPlay].formationToBallPos(previousPosition, homeAway, opt);
                    match.teams[soccerEngine.otherTeam(match.nextTeamInPlay)].formationToBallPos(previousPosition, homeAway, null);
                }
            }
        }
    }

    public void processKickOff()
    {
        cMatch match = soccerEngine.match;
        cBall ball = match.ball;
        v3d throwInVector = new v3d(0f, 0f, 0f);

        int tunnelPlayer1;
        int tunnelPlayer2;
        float newTime = 3f;
        int mode = 1;

        Dictionary<string, object> esi = new Dictionary<string, object>() { { "type", "kickOff" } };

        if (match.engineState == 101)
        {
            if (match.halfStart)
            {
                mode = 0;
                newTime = 3f;
            }

            int[] twoClosest = returnPlayersToKickOffPositions(mode, match.teamInPlay);

            tunnelPlayer1 = twoClosest[0];
            tunnelPlayer2 = twoClosest[1];

            if (match.teamInPlay == homeAway)
            {
                newTime = Mathf.Max(players[tunnelPlayer1].move(
                    throwInVector,
                    1,
                    mov.randSpeed("sprint"),
                    0f,
                    0f)
                    , newTime);
                ball.player = null;
                ball.move(throwInVector);

                match.nextEngineState = 6;
                esi["taker"] = tunnelPlayer1;
                esi["receiver"] = tunnelPlayer2;
                match.nextStateTime = match.time + newTime;
                match.nextTeamInPlay = match.teamInPlay;
                match.action = 0;
                match.nextPlayerOnBall = tunnelPlayer1;
                match.nextEngineStateInfo = esi;
            }
        }
        else if (match.engineState == 6 && match.teamInPlay == homeAway)
        {
            float[] kickOffTime = new float[1];
            getOtherTeam().returnPlayersToKickOffPositions(0, match.teamInPlay, kickOffTime, true);

            int[] twoClosest = returnPlayersToKickOffPositions(0, match.teamInPlay, kickOffTime, true);
            tunnelPlayer1 = twoClosest[0];
            tunnelPlayer2 = twoClosest[1];

            v3d blankVec = new v3d(0f, 0f, 0f);
            cPlayer kickOffTaker = players[tunnelPlayer1];

            cPlayResult result = kickOffTaker.freeKick("freeKickIndirect", null);

            cFormationOptions team = new cFormationOptions();
            team.maxTime = result.t;

            formationToBallPos(blankVec, homeAway, team);
            getOtherTeam().formationToBallPos(blankVec, homeAway, team);
            if (match.halfStart)
            {
                match.periods[match.currentPeriod][2] = match.time;
                match.halfStart = false;
            }
            match.nextEngineState = result.engineState;
            match.nextEngineStateInfo = result.engineStateInfo;
            match.nextStateTime = match.time + result.t;
            match.nextTeamInPlay = result.teamInPlay;
            match.action = result.action;
            match.nextPlayerOnBall = result.playerOnBall;

            if (match.debugMatchScript != null && match.debugMatchScript.shootout)
            {
                match.nextEngineState = 600;
            }
        }
    }

    private float lineupPlayer(cTeam team, int playerIdx, int count, float delay)
    {
        float speed = 4f;
        float endTime = 0.1f;

        v3d pos = new v3d(-2.0f * team.goalDirection, -21f, 0f);
        v3d pos2 = v3d.clone(pos);
        pos2.vx += -1.5f * team.goalDirection * (float)count;
        pos2.vy += 3f;
        pos2 = v3d.add(pos2, soccerEngine.rand.randXY(0.30f), false);
        cRun run;

        if (team.teamPos.ContainsKey(playerIdx))
        {
            cPlayer player = team.teamPos[playerIdx];
            player.startPosition = v3d.clone(soccerEngine.matchSetup.dimensions.tunnel);
            player.startPosition.vx += -1.5f * team.goalDirection;

            run = new cRun(
                player.startPosition,
                new v3d(0f, 0f, 0f),
                delay,
                null);

            run = cMovement.append(run, pos, speed, 10f);
            run = cMovement.append(run, pos2, speed, 10f);

            run = cRun.combine(new List<cRun>() {
                run,
                new cRun(pos2, new v3d(0f,0f,0f), 0f, null)
            });


            player.run = run;

            endTime = player.run.stop;
        }
        return endTime;
    }

    private float shakeHands(cTeam team, int playerIdx, int count, float delay)
    {
        v2d[] formationInvest = formationToOwnHalf(formationMetres);
        float endPos = 0.1f;
        float speed = 4.0f;

        if (team.teamPos.ContainsKey(playerIdx))
        {
            cPlayer player = team.teamPos[playerIdx];
            v3d centrePos = new v3d(-20, -19, 0);
            v3d centrePos2 = new v3d(0, -19, 0);
            v3d endPos2 = new v3d(
                 -formationInvest[player.teamPos - 1].x,
                 -formationInvest[player.teamPos - 1].y,
                 0f);

            cRun run;
            run = new cRun(
             player.startPosition,
             new v3d(0f, 0f, 0f),
             delay,
             null);

            run = cMovement.append(run, centrePos2, speed, 10f);
            run = cMovement.append(run, centrePos, speed, 10f);

            endPos = run.stop;
            run = cMovement.append(run, endPos2, 12f, 10f);

            run = cRun.combine(new List<cRun>() {
                run,
                new cRun(endPos2, new v3d(0f,0f,0f), 0f, null)
            });

            player.run = run;
        }
        return endPos;
    }

    public void processLineup()
    {
        cMatch match = soccerEngine.match;
        cBall ball = match.ball;
        v3d throwInVector = new v3d(0f, 0f, 0f);
        int tunnelPlayer1 = 0;
        int tunnelPlayer2 = 0;
        float newTime = 3f;
        float maxLegTime = 0.1f;


        if (match.teamInPlay != homeAway)
        {
            return;
        }

        if (match.engineState == 250)
        {
            foreach (string Ha in new List<string>() { "home", "away" })
            {
                cTeam pick = match.teams[Ha];
                cTactics tactics = soccerEngine.match.getTeamTactics(Ha, true);
                cInstructions inst = tactics.inst;
                int captainNum = inst.captain;
                float delay = 0f;

                int count = 1;
                newTime = lineupPlayer(pick, captainNum, count++, delay);
                delay += 0.5f + soccerEngine.rand.Float() * 0.5f;
                maxLegTime = Mathf.Max(maxLegTime, newTime);

                for (int i = 1; i < 12; i++)
                {
                    if (i == captainNum)
                    {
                        continue;
                    }

                    newTime = lineupPlayer(pick, i, count++, delay);
                    delay += 0.5f + soccerEngine.rand.Float() * 0.5f;
                    maxLegTime = Mathf.Max(maxLegTime, newTime);
                }
            }
            match.nextEngineState = 251;
            match.nextStateTime = match.time + maxLegTime + 2f;
            match.nextTeamInPlay = match.teamInPlay;
            match.nextPlayerOnBall = match.playerOnBall;
        }
        else if (match.engineState == 251)
        {
            cTeam pick = this;
            if (goalDirection == 1)
            {
                pick = getOtherTeam();
            }
            cTactics tactics = soccerEngine.match.getTeamTactics(pick.homeAway, true);
            cInstructions inst = tactics.inst;
            int captainNum = inst.captain;
            float delay = 0f;

            int count = 1;
            newTime = shakeHands(pick, captainNum, count++, delay);
            delay += soccerEngine.rand.Float() * 0.5f;
            maxLegTime = Mathf.Max(maxLegTime, newTime);

            for (int i = 1; i < 12; i++)
            {
                if (i == captainNum)
                {
                    continue;
                }

                newTime = shakeHands(pick, i, count++, delay);
                delay += soccerEngine.rand.Float() * 0.5f;
                maxLegTime = Mathf.Max(maxLegTime, newTime);
            }

            match.nextEngineState = 252;
            match.nextStateTime = match.time + maxLegTime;
            match.nextTeamInPlay = match.teamInPlay;
            match.nextPlayerOnBall = match.playerOnBall;
        }
        else if (match.engineState == 252)
        {
            float[] retTime = new float[2];
            getOtherTeam().returnPlayersToKickOffPositions(
                3,
                match.teamInPlay,
                retTime,
                true);

            int[] twoClosest = returnPlayersToKickOffPositions(
                3,
                match.teamInPlay,
                retTime,
                true);

            maxLegTime = Mathf.Max(retTime[0], retTime[1]);

            match.nextEngineState = 101;
            match.nextStateTime = match.time + maxLegTime;
            match.nextTeamInPlay = match.teamInPlay;
            match.nextPlayerOnBall = match.playerOnBall;
        }
    }

    public float celebrateGoal(Dictionary<string, object> esi, int shootoutDir = 0)
    {
        float runWidth = 52f;
        float runHeight = 39f;

        float homeSpeed = mov.randSpeed("sprint");
        float awaySpeed = mov.randSpeed("jog");
        float speed = homeSpeed;

        v3d par = null;
        float celebTime = 5;

        int gd = (int)esi["goalDirection"];
        int celebrator = 0;
        cPlayer celebratorOb = null;

        if (esi.ContainsKey("celebrator"))
        {
            celebrator = (int)esi["celebrator"];
            if (players.ContainsKey(celebrator))
            {
                celebratorOb = players[celebrator];
            }
        }

        cSoccerEngine.celebTypes ct = cSoccerEngine.celebTypes.DEFAULT;

        esi["celebType"] = ct;
        esi["celebCount"] = 0;

        switch (ct)
        {
            case cSoccerEngine.celebTypes.DEFAULT:
                int randomType = (int)Mathf.Floor(soccerEngine.rand.Float() * 10f);

                if (esi.ContainsKey("shootout"))
                {
                    par = new v3d(gd * 25f, (soccerEngine.rand.Float() - 0.5f) * 5f, 0f);
                }
                else
                {
                    switch (randomType)
                    {
                        case 1:
                        case 2:
                            par = soccerEngine.places.bench[0];
                            break;

                        case 3:
                        case 4:
                            par = new v3d(gd * runWidth, runHeight, 0f);
                            break;

                        case 5:
                        case 6:
                            par = new v3d(gd * runWidth, -runHeight, 0f);
                            break;

                        case 7:
                        case 8:
                        case 9:
                        default:
                            par = new v3d(gd * (runWidth - 25f - ((soccerEngine.rand.Float() - 0.5f) * 15.0f)),
                                            (soccerEngine.rand.Float() - 0.5f) * 20, 0f);
                            break;
                    }
                }

                if (celebratorOb != null)
                {
                    celebTime = celebratorOb.move(par, 1, speed + 1f, 0f, 9f);
                }
                int startIdx = 5;

                if (esi.ContainsKey("shootout"))
                {
                    startIdx = 1;
                }

                List<int> pop = new List<int>();

                foreach (KeyValuePair <int, cPlayer> kvp in teamPos)
                {
                    int t = kvp.Key;

                    if (t < startIdx)
                    {
                        continue;
                    }

                    cPlayer player = kvp.Value;

                    if (player.playerNum == celebrator)
                    {
                        continue;
                    }

                    pop.Add(t);
                }

                int count = pop.Count;
                for (int i = 0; i < count; i++)
                {
                    cPlayer player = teamPos[pop[i]];
                    int pn = player.playerNum;
                    if (pn > 7)
                    {
                        speed = awaySpeed;
                    }
                    else
                    {
                        speed = homeSpeed;
                    }

                    if (player != null)
                    {
                        v3d target = v3d.add(soccerEngine.rand.randXY(soccerEngine.rand.Float() * 1.5f), par, false);
                        player.move(target, 1, speed, 0f, 0f);
                        float playerTime = player.run.stop;
                        if (celebrator > 0 && playerTime < celebTime)
                        {
                            cRun.scale(player.run, (celebTime + 0.5f) / playerTime);
                        }
                        else
                        {
                            celebTime = Mathf.Min(celebTime, playerTime);
                        }

                        cRun.stopAtEnd(player.run, 9f);
                    }
                }
                celebTime = Mathf.Max(5f, celebTime);
                break;
        }
        return celebTime;
    }

    public v3d flipCoords(v3d coord, bool returnVector)
    {
        if (returnVector)
        {
            return new v3d(-coord.vx, -coord.vy, coord.vz);
        }
        else
        {
            return new v3d(-coord.vx, -coord.vy, coord.vz);
        }
    }

    public void setFormation(int formationID)
    {
        this.formationID = formationID;
        FormationData.FormationDataFor2DPitch formationData = FormationData.GetFormation(formationID);
        formationGridToPercentage(formationData);
        formationMetres = formationToMetres(formation);
        clearCharge();
    }

    public v2d[] formationFlip(v2d[] formation)
    {
        if (goalDirection >= 0)
        {
            return formation;
        }

        v2d[] output = new v2d[11];

        for (int i = 0; i < 11; i++)
        {
            output[i] = new v2d(-formation[i].x, -formation[i].y);
        }

        return output;
    }

    public float[] getFormationEdges(v3d vPos, string teamInPlay = "", float biasMod = 0f)
    {
        cMatch match = soccerEngine.match;

        float x = 104f;
        float y = 78f;
        float xP = x / 2f;
        float yP = y / 2f;

        cMatchSetup.cDimensions ds = soccerEngine.matchSetup.dimensions;

        float penX = ds.penaltyarea.x;
        float minX = penX + 4;
        float maxX = 0f;

        cTactics tactics = soccerEngine.match.getTeamTactics(match.teamInPlay, true);
        cInstructions inst = tactics.inst;

        int mentality = inst.mentality;

        float bias = 0.6f;
        float bX = 25f;
        float bN = 5f;
        float range = 12f;

        bias += (mentality - 3) * 0.2f;

        bias += biasMod;

        v3d vFlat = v3d.flattenZ(vPos, true);
        vFlat.vx += xP;
        vFlat.vy += yP;

        if (teamInPlay == homeAway)
        {
            maxX = vFlat.vx + bX;
            if (maxX > x)
            {
                maxX = x;
            }
            minX = vFlat.vx * 0.7f;
            if (minX > 53f)
            {
                minX = 53f;
            }
        }
        else
        {
            maxX = vFlat.vx + bN;
            if (maxX < yP)
            {
                bias = 0.1f;
                maxX = yP;
            }
            minX = vFlat.vx * 0.6f + 2f;
        }

        if (maxX < xP)
        {
            maxX = xP;
        }

        float position = vFlat.vy - yP;
        if (position < -range)
        {
            position = -range;
        }
        else if (position > range)
        {
            position = range;
        }

        float upperY = position + range;
        float lowerY = position + y - range;

        float[] output = new float[5] { minX, maxX, upperY, lowerY, bias };

        return output;
    }

    public v2d[] formationToPos(v3d vPos, string teamInPlay = "", float biasMod = 0f)
    {
        if (teamInPlay == string.Empty)
        {
            teamInPlay = soccerEngine.match.teamInPlay;
        }

        float[] edges = getFormationEdges(vPos, teamInPlay, biasMod);

        v2d[] f = formationCompress(
            formationMetres,
            edges[0],
            edges[1],
            edges[2],
            edges[3],
            teamInPlay == homeAway,
            teamInPlay,
            edges[4]
        );

        return f;
    }

    public float moveToFormation(v2d[] formation)
    {
        float arrivalTime1 = 0f;

        if (goalDirection < 0)
        {
            formation = formationFlip(formation);
        }

        foreach (KeyValuePair<int, cPlayer> pair in teamPos)
        {
            cPlayer player = pair.Value;
            v2d temp = formation[player.teamPos - 1];
            v3d to = new v3d(temp.x, temp.y, 0f);

            arrivalTime1 = Mathf.Max(arrivalTime1, player.move(
                to,
                1,
                mov.randSpeed("jog"),
                0f,
                0f));
        }
        return arrivalTime1;
    }

    public cNearest firstToMark(v3d vPoint)
    {
        cPlayer closestPlayer = null;
        float closestTime = 10000f;
        float wF = 0.5f;

        foreach (KeyValuePair<int, cPlayer> pair in teamPos)
        {
            cPlayer player = pair.Value;
            if (player.teamPos == 1) {
                continue; //skip goalkeeper
            }
            if (player.hasRun() && player.runFromFormation == false) {
                continue;
            }
            float testTime = player.getInterceptPointTime(vPoint);
            float dist = v3d.dist(player.getPosition(0f), vPoint);
            testTime += dist * wF;
            if (testTime < closestTime)
            {
                closestTime = testTime;
                closestPlayer = player;
            }
        }

        return new cNearest(closestPlayer, closestTime);
    }

    public List<cNearest> getMarkers(cPlayer attacker, v3d vPoint, bool freekick)
    {
        List<cNearest> interceptors = new List<cNearest>();
        float MAX_DIST_MARK = 10f;

        if (freekick)
        {
            MAX_DIST_MARK = 100f;
        }

        float wF = 0.5f;
        v3d attackerPos = attacker.getPosition(0.0f);

        foreach (KeyValuePair<int, cPlayer> pair in teamPos)
        {
            cPlayer player = pair.Value;
            if (player.teamPos == 1)
            {
                continue; //skip goalkeeper
            }

            if (player.hasRun() && player.runFromFormation == false)
            {
                continue;
            }
            float testTime = player.getInterceptPointTime(vPoint);
            float dist = v3d.dist(player.getPosition(0f), attackerPos);
            testTime += dist * wF;
            interceptors.Add(new cNearest(player, testTime));
        }

        interceptors.Sort(delegate (cNearest x, cNearest y)
        {
            return x.dist.CompareTo(y.dist);
        });

        while (interceptors.Count > 2 && interceptors[interceptors.Count - 1].dist > MAX_DIST_MARK)
        {
            interceptors.RemoveAt(interceptors.Count - 1);
        }

        return interceptors;
    }

    public void markPlayers(float time, bool freekick = false)
    {
        float[] offsideLineMarks = {
            0f, 1, 5f, 1,
            10f, 0.8f, 20f, 0.5f,
            100f, 0f };
        float[] distToBallMarks = {
            0f, 1, 15f, 1,
            20f, 0.8f, 30f, 0.4f,
            100f, 0f };
        cMatchSetup.cDimensions ds = soccerEngine.matchSetup.dimensions;
        float m_minMark = 0.8f;
        float m_maxMark = 1.2f;
        float FBXMIN = 10f;

        cMatch match = soccerEngine.match;
        string nextTeamInPlay = match.nextTeamInPlay;
        cTeam otherTeam = match.teams[soccerEngine.otherTeam(homeAway)];

        Dictionary<int, float> unsorted = new Dictionary<int, float>();
        v3d GOAL_CENTRE = new v3d(-53 * goalDirection, 0f, 0f);

        cPlayer playerOnBall = match.teams[match.nextTeamInPlay].players[match.nextPlayerOnBall];
        v3d bp = playerOnBall.getPosition(time);
        v3d pitchPos_bp = v3d.pitchPos(goalDirection, bp, true);

        v2d[] formationNext = formationToPos(pitchPos_bp, nextTeamInPlay);

        foreach (KeyValuePair<int, cPlayer> pair in otherTeam.teamPos)
        {
            cPlayer player = pair.Value;

            if (player.teamPos == 1)
            {
                continue;
            }

            if (freekick && player == playerOnBall)
            {
                continue;
            }
            v3d playerPos = player.getPosition(time);

            if (playerPos.vx * goalDirection > FBXMIN)
            {
                continue;
            }

            float rankMark = 0f;
            v3d distToGoal = v3d.sub(GOAL_CENTRE, playerPos, true);
            float dist = v3d.length(distToGoal);
            rankMark += cGameutil.scoreFromArray(dist, offsideLineMarks);

            if (player.blockerNum == 0)
            {
                rankMark += 0.5f;
            }

            if (player == playerOnBall)
            {
                rankMark += 1f;
            }

            if (otherTeam.homeAway == nextTeamInPlay)
            {
                v3d distToBp = v3d.sub(bp, playerPos, true);

                float distBp = v3d.length(distToBp);
                rankMark += cGameutil.scoreFromArray(distBp, distToBallMarks);
            }

            if (rankMark > m_maxMark)
            {
                unsorted.Add(player.playerNum, rankMark);
            }
        }

        List<KeyValuePair<int, float>> sorted = (from pair1
                                                 in unsorted
                                                 orderby pair1.Value
                                                 select pair1).ToList();
        int sz = sorted.Count - 1;

        for (int i = sz; i >= 0; i--)
        {
            cPlayer otherPlayer = otherTeam.players[sorted[i].Key];

            if (otherPlayer != null)
            {
                otherPlayer.debugMarkSort = (sz - i) + 1;
                v3d otherVel = otherPlayer.getVelocity(time);
                v3d otherPos = otherPlayer.getPosition(time);
                v3d.add(otherPos, v3d.scale(otherVel, 0.5f, true), false);

                List<cNearest> interceptors = getMarkers(otherPlayer, otherPos, freekick);
                if (interceptors.Count > 0)
                {
                    cPlayer interceptor = interceptors[0].player;
                    if (interceptor != null)
                    {
                        if (interceptor.type == 2 && freekick == false)
                        {
                            otherPos.vx = formationNext[interceptor.teamPos - 1].x * goalDirection;
                        }

                        if (freekick)
                        {
                            bool tooClose = tooCloseToDeadBall(ds.wall, bp, otherPos);
                            if (tooClose)
                            {
                                v3d dir = v3d.normalize(v3d.sub(otherPos, bp, true), false);
                                otherPos = v3d.add(bp, v3d.scale(dir, ds.wall, false), false);
                            }
                        }

                        float maxSpeed = interceptor.maxSpeed();

                        maxSpeed *= m_minMark + interceptor.attributes.marking * (1.0f - m_minMark);

                        interceptor.removeRun();

                        float markTime = interceptor.move(
                                otherPos,
                                1,
                                maxSpeed,
                                0f,
                                0f
                                );

                        if (markTime < time)
                        {
                            cRun.scale(interceptor.run, time / markTime);
                        }

                        interceptor.debugMarkee = otherPlayer.playerNum;
                    }
                }
            }
        }
    }

    public void markThrowin(float time, v3d pos, int throwerNum)
    {
        cMatch match = soccerEngine.match;
        cTeam otherTeam = match.teams[soccerEngine.otherTeam(homeAway)];

        foreach (KeyValuePair<int, cPlayer> kvp in otherTeam.players)
        {
            cPlayer playerOb = kvp.Value;

            v3d playerPos = playerOb.getPosition(time);
            float d = v3d.dist(pos, playerPos);

            if (d >= 20f || playerOb.playerNum == throwerNum)
            {
                continue;
            }

            v3d playerVelocity = playerOb.getVelocity(time);
            v3d playerPrediction = v3d.add(playerPos,
                v3d.scale(playerVelocity, 0.5f, true), false);

            v3d diff = v3d.normalize(v3d.sub(playerPrediction, pos, true), false);
            v3d interceptPos = v3d.add(playerPrediction, v3d.scale(diff, 1f, false), false);

            cNearest interceptor = firstToMark(interceptPos);

            if (interceptor.player != null)
            {
                int speed = 6;

                interceptor.player.removeRun();
                float markTime = interceptor.player.move(interceptPos,
                                                1,
                                                speed,
                                                0f,
                                                0f);
                if (markTime < time)
                {
                    cRun.scale(interceptor.player.run, time / markTime);
                }
            }
        }
    }

    public void offsideTrap()
    {
        cMatch match = soccerEngine.match;
        cTactics tactics = match.getTeamTactics(match.teamInPlay, true);
        cInstructions inst = tactics.inst;
        int goalDir = goalDirection;

        if (inst.playoffside == true)
        {
            cTeam nextTeamInPlay = match.teams[match.nextTeamInPlay];

            if (nextTeamInPlay != this)
            {
                v3d bp = match.ball.getPosition(0f);
                v3d bpLoc = v3d.pitchPos(goalDir, bp, false);
                if (bpLoc.vx < 0)
                {
                    float countTop = -findOffsideLine() + 1.5f;
                    if (bpLoc.vx > countTop + (5f * 0.6f))
                    {
                        foreach (KeyValuePair<int, cPlayer> kvp in teamPos)
                        {
                            cPlayer p = kvp.Value;

                            v3d pPos = v3d.pitchPos(goalDir, p.getPosition(0f), false);

                            if (pPos.vx < countTop)
                            {
                                float distX = v3d.distSquared(bpLoc, pPos);

                                if (distX < 30f * 30f && offsideTrapLine > countTop)
                                {
                                    offsideTrapLine = countTop;
                                    return;
                                }
                            }
                        }
                    }
                }
            }
        }
    }

    public float standstill(List<int> playersToIgnore = null, float randDist = 0f)
    {
        float filledParts = 0.1f;
        int n = totalPlayers;
        cPlayer player = null;

        foreach (KeyValuePair<int, cPlayer> pair in teamPos)
        {
            player = pair.Value;
            if (playersToIgnore != null && playersToIgnore.IndexOf(player.playerNum) != -1)
            {
                continue;
            }

            if (player.hasRun())
            {
                continue;
            }

            v3d vel = player.getVelocity(0f);
            float velLength = v3d.length(vel);
            float extraDist = velLength * velLength / 6f;

            extraDist += randDist;

            float velScale = velLength > 0f ? extraDist / velLength : 0f;
            v3d destPos = v3d.add(player.getPosition(0f),
                            v3d.scale(vel, velScale, false), false);

            soccerEngine.match.clampToPitch(destPos, -2f);

            float arrivalTime2 = player.move(destPos, 1, 0f, 0f, 0f);

            player.runFromFormation = true;

            if (arrivalTime2 > filledParts)
            {
                filledParts = arrivalTime2;
            }
        }
        return filledParts;
    }

    public void formationsToBallPos(
        float time,
        v3d ballPos,
        bool backpass = false,
        float attackBiasMod = 0f,
        float defenceBiasMod = 0f
        )
    {

        cMatch match = soccerEngine.match;

        cTeam attackTeam = match.teams[match.nextTeamInPlay];
        cTeam defenceTeam = match.teams[soccerEngine.otherTeam(attackTeam.homeAway)];

        attackTeam.offsideTrap();

        cFormationOptions options = new cFormationOptions();
        options.maxTime = time;
        options.biasMod = attackBiasMod;
        options.destOffside = true;
        attackTeam.formationToBallPos(ballPos, homeAway, options);

        defenceTeam.offsideTrap();
        defenceTeam.markPlayers(time);

        options.biasMod = defenceBiasMod;
        defenceTeam.formationToBallPos(ballPos, homeAway, options);

        attackTeam.markPlayers(time, false);
        attackTeam.updateWorkdone(time);
        defenceTeam.updateWorkdone(time);
    }

    public void updateWorkdone(float time)
    {
        foreach (KeyValuePair<int, cPlayer> pair in teamPos)
        {
            cPlayer player = pair.Value;
            player.updateWorkdone(time);
        }
    }

    public float formationToBallPos(v3d vBallLocation, string teamInPlay, cFormationOptions options = null)
    {
        if (options == null)
        {
            options = new cFormationOptions();
        }
        ////////////////////////////////////////////////////
        cMatch match = soccerEngine.match;
        int goalDir = goalDirection;

        float BALL_LENGTH_PCT = 104f, BALL_WIDTH_PCT = 78f;
        float BALL_HALFLENGTH_PCT = BALL_LENGTH_PCT / 2, BALL_HALFWIDTH_PCT = BALL_WIDTH_PCT / 2;
        cMatchSetup.cDimensions ds = soccerEngine.matchSetup.dimensions;
        float PENSPOT_X_PCT = ds.penaltyarea.x;

        float workRate = 0.1f;
        float arrivalTime1 = 0.1f;
        int startFrom = 0;
        cTeam otherTeam = match.teams[soccerEngine.otherTeam(homeAway)];
        bool treatByCharge = false;
        v3d destinationPosition = new v3d(0f, 0f, 0f);
        float nothingLineMark = 0f;

        v3d ballAbsoluteLocation = v3d.flattenZ(vBallLocation, true);

        if (teamInPlay == homeAway && match.nextTeamInPlay == homeAway)
        {
            float thisVX = vBallLocation.vx * goalDir;
            float prevVX = match.prevBallPos.vx * goalDir;
            if (thisVX < prevVX && prevVX < -15f)
            {
                ballAbsoluteLocation.vx = match.prevBallPos.vx;
            }
        }

        v3d ballRelativeLocation = v3d.pitchPos(goalDir, ballAbsoluteLocation, true);

        if (options.destOffside)
        {
            v3d ballLocationOtherTeam = v3d.pitchPos(
               -1f,
               ballRelativeLocation,
               true);

            v2d[] dirtAndGrass = otherTeam.formationToPos(
                                    ballLocationOtherTeam,
                                    teamInPlay);

            nothingLineMark = otherTeam.findDestOffsideLine(dirtAndGrass, ballLocationOtherTeam) - 4f;
        }
        else
        {
            nothingLineMark = otherTeam.findOffsideLine() - 4f;
        }

        float maxTime = options.maxTime;

        float ballX = (ballRelativeLocation.vx + BALL_HALFLENGTH_PCT) / BALL_LENGTH_PCT;
        float ballY = ballRelativeLocation.vy / BALL_WIDTH_PCT;

        v2d[] output1 = formationToPos(ballRelativeLocation, teamInPlay, options.biasMod);

        cPlayer playerOb = null;
        foreach (KeyValuePair<int, cPlayer> pair in teamPos)
        {
            playerOb = pair.Value;
            int posNum = playerOb.teamPos;

            float moveSpeed = options.speed;

            playerOb = teamPos[posNum];
            if (playerOb == null)
            {
                continue;
            }

            if (options.playersToIgnore != null && options.playersToIgnore.IndexOf(posNum) != -1)
            {
                continue;
            }

            if (playerOb.hasRun())
            {
                continue;
            }

            startFrom = playerOb.teamPos;

            if (startFrom < 1 || startFrom > 11)
            {
                continue;
            }

            /* GOALKEEPER CALCULATIONS*/
            if (startFrom == 1)
            {
                bool maxKate = false;
                float maxKateX = ballRelativeLocation.vx + BALL_HALFLENGTH_PCT;
                float maxKateY = Mathf.Abs(ballRelativeLocation.vy);
                float maxKateZ = ds.goal.vy / 2 + 0.5f;
                if (maxKateY < 20 && maxKateX < 25)
                {
                    float slopy = Mathf.Atan2(maxKateY, maxKateX) * 0.85f;
                    if (maxKateY < ds.penaltyarea.y * 0.5f && maxKateY > maxKateZ && slopy > 0.95993114f)
                    {
                        destinationPosition.vy = maxKateZ;
                        if (ballRelativeLocation.vy < 0)
                        {
                            destinationPosition.vy *= -1.0f;
                        }
                        destinationPosition.vx = maxKateX * maxKateZ / maxKateY - BALL_HALFLENGTH_PCT;
                    }
                    else
                    {
                        destinationPosition = new v3d(maxKateX + 4f, ballRelativeLocation.vy, 0f);
                        v3d.normalize(destinationPosition, false);
                        v3d.scale(destinationPosition, 6f, false);
                        destinationPosition.vx -= BALL_HALFLENGTH_PCT + 2f;
                    }

                    maxKate = true;

                    v3d keeperPos = playerOb.getPosition(0f);
                    keeperPos.vx -= -goalDir * BALL_HALFLENGTH_PCT;
                    if (v3d.lengthSquared(keeperPos) < 49f)
                    {
                        moveSpeed = 5f;
                    }
                }

                if (!maxKate)
                {
                    destinationPosition.vx = ballX * PENSPOT_X_PCT;
                    if (destinationPosition.vx > ds.penaltyspot)
                    {
                        destinationPosition.vx = ds.penaltyspot;
                    }
                    destinationPosition.vx -= BALL_HALFLENGTH_PCT;
                    destinationPosition.vy = ballY * ds.goal.vy;
                }
            }
            else if (startFrom != 1)
            {
                destinationPosition.vx = output1[startFrom - 1].x;
                destinationPosition.vy = output1[startFrom - 1].y;

                if ((options.jiggleDist == 0) || (v3d.dist(ballRelativeLocation, destinationPosition) < options.jiggleDist))
                {
                    destinationPosition.vx += soccerEngine.rand.minMax(-3f, 3f);
                    destinationPosition.vy += soccerEngine.rand.minMax(-2f, 2f);
                }

                treatByCharge = getChargePos(playerOb, destinationPosition);

                if (!treatByCharge)
                {
                    if (ballRelativeLocation.vx < 0f)
                    {
                        destinationPosition.vy *= (destinationPosition.vx + BALL_HALFLENGTH_PCT + 5.0f) / BALL_HALFLENGTH_PCT;
                    }

                    v3d pull = v3d.sub(destinationPosition, ballRelativeLocation, false);
                    float length = v3d.length(pull);
                    float pullScale = (cGameutil.scoreFromArray(length, pullDist) - 1f)
                                    * options.pullScale + 1f;
                    v3d.setLengthXY(pull, length * pullScale, false);
                    destinationPosition = v3d.add(pull, ballRelativeLocation, false);

                    if (destinationPosition.vx < offsideTrapLine)
                    {
                        destinationPosition.vx = offsideTrapLine;
                    }
                }
            }

            if (destinationPosition.vx > nothingLineMark)
            {
                destinationPosition.vx = nothingLineMark;
            }

            if (destinationPosition.vx < -BALL_HALFLENGTH_PCT)
            {
                destinationPosition.vx = -BALL_HALFLENGTH_PCT;
            }

            if (destinationPosition.vy < 2f - BALL_HALFWIDTH_PCT)
            {
                destinationPosition.vy = 2f - BALL_HALFWIDTH_PCT;
            }
            else if (destinationPosition.vy > BALL_HALFWIDTH_PCT - 2)
            {
                destinationPosition.vy = BALL_HALFWIDTH_PCT - 2;
            }

            destinationPosition = v3d.pitchPos(goalDir, destinationPosition, false);

            float intermediateSpeed = 0.0f;

            if (moveSpeed == 0)
            {
                float min = 2f;
                intermediateSpeed = playerOb.maxSpeed();
                v3d dVec = v3d.sub(ballAbsoluteLocation, destinationPosition, true);
                dVec.vx *= 0.5f;
                float playerToDest = v3d.length(dVec);
                if (playerToDest > 25f)
                {
                    intermediateSpeed = Mathf.Max(min, intermediateSpeed - ((playerToDest - 25f) / 15.0f) * (intermediateSpeed - min));
                }
            }
            else
            {
                float playerToDest = v3d.dist(playerOb.getPosition(0f), destinationPosition);
                intermediateSpeed = 4f + ((playerToDest - 15f) / 50f) * 4f;
                intermediateSpeed = Mathf.Max(4f, Mathf.Min(8f, intermediateSpeed));
            }

            arrivalTime1 = playerOb.move(
               destinationPosition,
               1,
               intermediateSpeed,
               0f,
               0f);

            if (maxTime > 0f && arrivalTime1 > 0f)
            {
                if (arrivalTime1 < maxTime)
                {
                    if (playerOb.run.stop > 0.0001f)
                    {
                        cRun.scale(playerOb.run, maxTime / playerOb.run.stop);
                    }
                }
            }
            cRun.checkNaN(playerOb.run);

            if (playerOb.run.stop == 0f)
            {
                playerOb.playerMoved = false;

                arrivalTime1 = playerOb.move(
                   destinationPosition,
                   1,
                   intermediateSpeed,
                   0f,
                   0f); 
            }

            playerOb.runFromFormation = true;

            if (arrivalTime1 > workRate)
            {
                workRate = arrivalTime1;
            }
        }

        offsideTrapLine = -BALL_HALFLENGTH_PCT;

        return workRate;
    }

    public bool getChargePos(cPlayer player, v3d newPos)
    {
        if(charge > -1)
        {
            cChargeRule chargeRule = chargeRules[charge];
            if(chargeRule.type == 1)
            {
                int plrNum = player.playerNum;
                //If the chargeRule has relevant player offsets
                if(chargeRule.relPlayers != null)
                {
                    if(chargeRule.relPlayers.ContainsKey(plrNum))
                    {
                        newPos.vx += chargeRule.relPlayers[plrNum].x;
                        newPos.vy += chargeRule.relPlayers[plrNum].y;
                        return true;
                    }
                }
            }
        }

        return false;
    }

    public void checkCharge()
    {
        cMatch match = soccerEngine.match;
        int possession = match.playerOnBall;
        int possessedTeams = 1;
        if (match.teamInPlay != homeAway)
        {
            possessedTeams = 2;
            possession += 100;
        }

        v3d ballpos = v3d.pitchPos(goalDirection, match.ball.getPosition(0f), false);

        float halfLength = 52f;
        float halfHeight = 39f;

        if (Mathf.Abs(ballpos.vx) >= (halfLength - 0.001) ||
           (Mathf.Abs(ballpos.vy) >= (halfHeight - 0.001)))
        {
            clearCharge();
            return;
        }

        if (charge > -1)
        {//already charging
            clearCharge();
        }

        float sideX = Mathf.Floor((ballpos.vx + halfLength) / (halfLength * 2) * 10f);
        float sideY = Mathf.Floor((ballpos.vy + halfHeight) / (halfHeight * 2) * 8f);
        float side = sideX * 8f + sideY;

        if (side < 0f || side > match.pitchSectors.Length)
        {
            return; //invalid sector
        }
        List<int> chargeRuleIdx = match.pitchSectors[(int)side];

        int count = chargeRuleIdx.Count;

        for(int i = 0; i < count; i++)
        {
            int idx = chargeRuleIdx[i];
            cChargeRule chargeRule = chargeRules[idx];

            if (chargeRule.form != null && !chargeRule.form.Contains(formationID))
            {
                continue;
            }
            if((chargeRule.possession & possessedTeams) == 0)
            {
                continue;
            }

            charge = idx;
            return;
        }
    }

    public void clearCharge()
    {
        charge = -1;
    }

    public float scaleFormations(v3d pos, string teamInPlay, cFormationOptions options1, cFormationOptions options2, float maxTime)
    {
        float t = formationToBallPos(
            pos,
            teamInPlay,
            options1);

        maxTime = Mathf.Max(maxTime, t);

        t = getOtherTeam().formationToBallPos(
            pos,
            teamInPlay,
            options2);

        maxTime = Mathf.Max(maxTime, t);
        soccerEngine.match.adjustRunSpeeds(maxTime);
        return maxTime;
    }

    public float scaleThrowFormations(v3d pos, string teamInPlay, int throwerNum, float maxTime, bool mark)
    {
        cFormationOptions options = new cFormationOptions();

        options.speed = 4f;
        options.pullScale = 1f;
        options.jiggleDist = 30f;

        formationToBallPos(
            pos,
            teamInPlay,
            options);
        if (mark)
            getOtherTeam().markThrowin(maxTime, pos, throwerNum);

        options.pullScale = 0.5f;
        options.jiggleDist = 1f;

        getOtherTeam().formationToBallPos(
            pos,
            teamInPlay,
            options);

        soccerEngine.match.adjustRunSpeeds(maxTime);
        return maxTime;
    }

    public void adjustRunSpeeds(float timeTaken)
    {
        int n = totalPlayers;
        cPlayer player = null;

        foreach (KeyValuePair<int, cPlayer> pair in teamPos)
        {
            player = pair.Value;
            if (player.runFromFormation == true)
            {
                if (player.run.stop < timeTaken)
                {
                    if (player.run.stop == 0f)
                    {
                        player.run.stop = 0.1f;
                    }

                    cRun.scale(player.run, timeTaken / player.run.stop);
                }
                cRun.checkNaN(player.run);
            }
        }
    }

    public v2d[] formationToOwnHalf(v2d[] formation)
    {
        cMatch match = soccerEngine.match;
        float x = 104f;
        float y = 78f;
        cMatchSetup.cDimensions ds = soccerEngine.matchSetup.dimensions;
        float centx = ds.penaltyarea.x + 4;
        float centy = x / 2;
        int upper = 2;
        float lower = y - 2;

        return formationCompress(formation, centx, centy, upper, lower);
    }

    public v2d convertCoord(v2d coord, string from, string to)
    {
        if (from == "percent" && to == "metres")
        {
            return new v2d(
                coord.x / 100 * 104,
                coord.y / 100 * 78);
        }

        return null;
    }

    public v2d[] formationToMetres(v2d[] formation)
    {
        int n = formation.Length;
        v2d[] output = new v2d[11] { null, null, null, null, null, null, null, null, null, null, null };

        for (int i = 0; i < n; i++)
        {
            output[i] = convertCoord(formation[i], "percent", "metres");
        }

        return output;
    }

    public v2d[] formationCompress(
                v2d[] formation,
                float fromX,
                float toX,
                float fromY,
                float toY,
                bool thisTeamAttacking = false,
                string teamInPlay = "",
                float bias = 0.5f
        )
    {
        cTactics tactics = soccerEngine.match.getTeamTactics(homeAway, true);
        cInstructions inst = tactics.inst;
        int mentality = inst.mentality;

        float x = 104f;
        float y = 78f;
        float xP = x / 2f;
        float yP = y / 2f;

        float scaleX = (toX - fromX);
        float scaleY = (toY - fromY);
        float heightY = scaleY / y;
        float biasPos = bias;

        biasPos = fromX + biasPos * scaleX;

        v2d[] output = new v2d[formation.Length];


        for (int i = 0; i < numStarting; i++)
        {
            if (formation[i] != null)
            {
                if (i == 0)
                {   //goalkeeper
                    output[i] = new v2d(
                        formation[i].x - xP,
                        formation[i].y - yP);
                }
                else
                {
                    float modBias = 1f;
                    float modBiasByMentality = 0f;

                    switch (mentality)
                    {
                        case 1:
                            modBiasByMentality = -0.075f;
                            break;
                        case 2:
                            modBiasByMentality = -0.05f;
                            break;
                        default:
                            modBiasByMentality = 0f;
                            break;
                        case 4:
                            modBiasByMentality = 0.025f;
                            break;
                        case 5:
                            modBiasByMentality = 0.05f;
                            break;
                    }

                    if (thisTeamAttacking)
                    {
                        if (formation[i].x < 20f)
                        {
                            modBias += 0.025f;
                        }
                        else if (formation[i].x < 40f)
                        {
                            modBias += 0.1f;
                        }
                        else if (formation[i].x < 80f)
                        {
                            modBias += 0.15f;
                        }
                        if ((formation[i].y > 50f || formation[i].y < 28f) && formation[i].x < 40f)
                        {
                            modBias += 0.05f;
                        }
                        else if ((formation[i].y > 50f || formation[i].y < 28f) && formation[i].x < 80f)
                        {
                            modBias += 0.15f;
                        }
                    }

                    modBias += modBiasByMentality;

                    float indexVector = formation[i].x / x;
                    float indexVectorN = 1f - indexVector;

                    output[i] = new v2d(
                        indexVectorN * indexVectorN * fromX + 2f * indexVectorN * indexVector * biasPos + indexVector * indexVector * toX - xP,
                        formation[i].y * heightY + fromY - yP);
                }
            }
        }

        return output;
    }

    public bool allPlayersOffPitch()
    {
        foreach(KeyValuePair<int, cPlayer> pair in players)
        {
            cPlayer player = pair.Value;
            if (player.isOnPitch(player.getPosition(0.0f)))
            {
                return false;
            }
        }
        return true;
    }
}
