/*
 * Keeps one team's squad for a match: which position each player number holds, the tactical
 * instructions in force, and each player's cards, injuries and substitutions, all indexed by
 * player number from 1. Changes are kept on a time-ordered timeline of cTactics entries. update(t)
 * makes the last entry at or before t current, and the status checks such as isSentOff compare
 * recorded event times against that same time, so the squad can be viewed at any moment and rolled
 * back with invalidateFuture. requestChanges validates a request with _testSwaps and _testInst and
 * keeps it in pendingChanges; it reaches the timeline through _doSwaps and _doInst only when
 * forced or later applied by doPendingInstructions. Positions 1 to numStart are on the pitch, with
 * 1 reserved for a goalkeeper, and higher positions are the bench.
 */
using System.Collections.Generic;
using static SeFixtureInfo;

public class cSquad {
    public SeFixtureInfoTeamData teamInfo;
    public string homeAway;
    public int startingFormation;
    /// <summary>
    /// Slot 0 stays empty. A slot is null when teamInfo has no player at that number, which is what
    /// playerExists tests.
    /// </summary>
    public cSquadPlayer[] starting;
    public List<cTactics> timeline;
    public float time;
    public int currentFormation;
    /// <summary>
    /// Maps player number to position. After update it is the very array of the chosen timeline
    /// entry, since arrays are assigned by reference.
    /// </summary>
    public int[] currentLineUp;
    public cInstructions currentInst;
    /// <summary>
    /// Last request that passed validation. It is held until doPendingInstructions applies it
    /// successfully or clearPendingChanges drops it.
    /// </summary>
    public cTactics pendingChanges;
    /// <summary>
    /// Raised by _doSwaps for each player brought on from the bench, and lowered by
    /// invalidateFuture for each such substitution rolled back.
    /// </summary>
    public int numSubsMade;
    public bool hasChanges;
    public int numStart;
    public int numSubs;
    public int totalPlayers;
    public int subsPermitted;
    public bool isAI;
    public cSoccerEngine soccerEngine;
    /// <summary>
    /// Sizes come from the engine's match setup. Arrays get one extra slot so player numbers index
    /// them directly. Player data stays empty until init.
    /// </summary>
    public cSquad(string homeAway, SeFixtureInfoTeamData teamInfo, cSoccerEngine soccerEngine) {
        this.soccerEngine = soccerEngine;
        this.teamInfo = teamInfo;
        this.homeAway = homeAway;
        this.startingFormation = 0;
        this.timeline = new List<cTactics>();
        this.time = 0;
        this.currentFormation = 0;
        this.currentInst = new cInstructions();
        this.pendingChanges = null;
        this.numSubsMade = 0;
        this.hasChanges = true;
        this.numStart = soccerEngine.matchSetup.playerSetup.starting;
        this.numSubs = soccerEngine.matchSetup.playerSetup.subs;
        this.totalPlayers = this.numStart + this.numSubs;
        this.subsPermitted = soccerEngine.matchSetup.playerSetup.subsPermitted;
        this.currentLineUp = new int[this.totalPlayers + 1];
        this.starting = new cSquadPlayer[this.totalPlayers + 1];
        this.isAI = teamInfo.isAI;
    }
    /// <summary>
    /// Entries at 0 and 60 with t = 45 select the time-0 entry. Setting time also moves every
    /// time-based check (isSentOff, isOffInjured, getYCs) to t.
    /// </summary>
    public void update(float t) {
        cTactics entry = this.getPrevTimelineEntry(t);
        this.time = t;
        this.currentLineUp = entry.lineUp;
        this.currentInst = entry.inst;
    }
    public cInstructions getCurrentInst() {
        return this.currentInst;
    }
    /// <summary>
    /// Dry run of pendingChanges against the current state; nothing is written. When the line-up
    /// passes, it also reports the substitution lists, the on-pitch swaps and the requested
    /// positions with zeros dropped. instChanges is the requested formationid when any instruction
    /// differs, else -1.
    /// </summary>
    public cPendingRes testPendingInstructions() {
        bool success = false;
        int[] lu = null;
        if (this.pendingChanges != null && this.pendingChanges.lineUp != null) {
            lu = this.pendingChanges.lineUp;
        }
        cInstructions inst = null;
        if (this.pendingChanges != null && this.pendingChanges.inst != null) {
            inst = this.pendingChanges.inst;
        }

        List<int>[] subs = null;
        List<int>[] swaps = null;
        bool hasChanges = false;
        List<int> lineUp = new List<int>();

        cTestRes luTest = this._testSwaps(lu);
        if (luTest.success) {
            subs = this.getSubsFromSwapData(this.currentLineUp, lu);
            swaps = this.getOnPitchSwaps(this.currentLineUp, lu);
            for (int i = 0; i < lu.Length; i++) {
                if (lu[i] > 0) {
                    lineUp.Add(lu[i]);
                }
            }
        }

        cTestRes instTest = this._testInst(inst);
        int instChanges = -1;
        if (instTest.success) {
            instChanges = this.getChangesFromInstructionData(this.currentInst, inst);
        }

        success = luTest.success && instTest.success;

        if (luTest.reason != "no-changes" || instTest.reason != "no-changes") {
            hasChanges = true;
        }

        return new cPendingRes {
            success = success,
            swapResult = luTest,
            instResult = instTest,
            subs = subs,
            swaps = swaps,
            lineUp = lineUp,
            instChanges = instChanges,
            hasChanges = hasChanges
        };
    }
    public void clearPendingChanges() {
        this.pendingChanges = null;
    }
    public bool hasPendingInstructions() {
        return this.pendingChanges != null;
    }
    public bool isAvailable(int playerNum) {
        return this.playerExists(playerNum) && !this.isSentOff(playerNum) && !this.isOffInjured(playerNum);
    }
    public bool playerExists(int playerNum) {
        return this.starting[playerNum] != null;
    }
    /// <summary>
    /// Returns player numbers in ascending order whose position is from 1 to numStart and who are
    /// still available. A sent-off or injured-off player therefore drops out even though his
    /// position is unchanged.
    /// </summary>
    public List<int> getPlayersOnPitch() {
        List<int> arr = new List<int>();
        int tp = this.totalPlayers;
        int position = 0;
        for (int i = 0; i <= tp; i++) {
            position = this.currentLineUp[i];
            if (position != 0 && this.isAvailable(i) && position <= this.numStart) {
                arr.Add(i);
            }
        }
        return arr;
    }
    public void addFitnessEvent(int playerNum, float time, float fitness) {
        return;
    }
    /// <summary>
    /// Every player starts in the position equal to his number, in both currentLineUp and the base
    /// entry created at time 0. A player listed with a non-zero injType is injured at time 0 with
    /// length 1; he is off injured at once when that injury is match-ending.
    /// </summary>
    public void init(cMatchSetup setup) {
        cSquadPlayer data = null;
        SePlayerInfo player = null;
        int injType = 0;
        int injLen = 0;
        this.startingFormation = 0;
        this.starting = new cSquadPlayer[this.totalPlayers + 1];
        this.currentFormation = 0;
        this.currentLineUp = new int[this.totalPlayers + 1];
        this.clearPendingChanges();
        this.hasChanges = true;
        this.numSubsMade = 0;
        this.timeline = new List<cTactics>();
        this.createTimelineData(0);
        this.currentLineUp[0] = 0;
        for (int i = 1; i <= this.totalPlayers; i++) {
            data = this.createStartingData();
            player = this.teamInfo.players[i];
            if (player != null) {
                this.starting[i] = data;
                injType = player.injType;
                injLen = 1;
                if (injType != 0) {
                    this.injure(i, 0, injType, injLen);
                }
            } else {
                this.starting[i] = null;
            }
            this.currentLineUp[i] = i;
            this.timeline[0].lineUp[i] = i;
        }
        // currentInst and the base entry each get their own instruction object built from
        // teamInfo.inst. When teamInfo.inst is null, both get createInstructionData's defaults.
        this.currentInst = this.createInstructionData(this.instructionDataFromStringKeys(this.teamInfo.inst));
        this.timeline[0].inst = this.createInstructionData(this.instructionDataFromStringKeys(this.teamInfo.inst));
    }
    /// <summary>
    /// Removes every entry from the first one at or after t to the end, which assumes the timeline
    /// is sorted by time. When t is 0, the entry at time 0 is kept, so the time-0 base
    /// entry is never removed.
    /// </summary>
    public void clearFutureTimeline(float t) {
        cTactics d;
        for (int i = 0; i < this.timeline.Count; i++) {
            d = this.timeline[i];
            if (d.time >= t) {
                if (t == 0 && d.time == 0) {
                    continue;
                }

                // RemoveAt shifts later entries down to i, so removing at i until the count
                // reaches i truncates the list from that point.
                while (i < this.timeline.Count) {
                    this.timeline.RemoveAt(i);
                }
                break;
            }
        }
    }
    public cInstructions getCurrentInstStringKeys() {
        return this.instructionDataToStringKeys(this.currentInst);
    }
    /// <summary>
    /// Field-by-field copy, and null gives null. The plyrinst array is shared with the source, not
    /// copied.
    /// </summary>
    public cInstructions instructionDataFromStringKeys(cInstructions instructionData) {
        cInstructions output = null;
        if (instructionData != null) {
            output = new cInstructions {
                formationid = instructionData.formationid,
                attackingstyle = instructionData.attackingstyle,
                captain = instructionData.captain,
                cornertaker = instructionData.cornertaker,
                counterattack = instructionData.counterattack,
                deadballtaker = instructionData.deadballtaker,
                menbehindball = instructionData.menbehindball,
                mentality = instructionData.mentality,
                passingstyleid = instructionData.passingstyleid,
                penaltytaker = instructionData.penaltytaker,
                playmaker = instructionData.playmaker,
                playoffside = instructionData.playoffside,
                pressingid = instructionData.pressingid,
                tacklingstyle = instructionData.tacklingstyle,
                targetman = instructionData.targetman,
                tempoid = instructionData.tempoid,
                tightmarking = instructionData.tightmarking,
                useplaymaker = instructionData.useplaymaker,
                usetargetman = instructionData.usetargetman,
                plyrinst = instructionData.plyrinst
            };
        }
        return output;
    }
    public cInstructions instructionDataToStringKeys(cInstructions instructionData) {
        cInstructions output = null;
        if (instructionData != null) {
            output = new cInstructions {
                formationid = instructionData.formationid,
                attackingstyle = instructionData.attackingstyle,
                captain = instructionData.captain,
                cornertaker = instructionData.cornertaker,
                counterattack = instructionData.counterattack,
                deadballtaker = instructionData.deadballtaker,
                menbehindball = instructionData.menbehindball,
                mentality = instructionData.mentality,
                passingstyleid = instructionData.passingstyleid,
                penaltytaker = instructionData.penaltytaker,
                playmaker = instructionData.playmaker,
                playoffside = instructionData.playoffside,
                pressingid = instructionData.pressingid,
                tacklingstyle = instructionData.tacklingstyle,
                targetman = instructionData.targetman,
                tempoid = instructionData.tempoid,
                tightmarking = instructionData.tightmarking,
                useplaymaker = instructionData.useplaymaker,
                usetargetman = instructionData.usetargetman,
                plyrinst = instructionData.plyrinst
            };
        }
        return output;
    }
    /// <summary>
    /// With null it returns defaults with an 18-slot plyrinst of zeros. Otherwise it returns a
    /// field copy of overrides that shares its plyrinst array.
    /// </summary>
    public cInstructions createInstructionData(cInstructions overrides) {
        cInstructions output = null;
        if (overrides == null) {
            output = new cInstructions {
                formationid = 0,
                attackingstyle = 1,
                captain = 7,
                cornertaker = 7,
                counterattack = false,
                deadballtaker = 7,
                menbehindball = false,
                mentality = 3,
                passingstyleid = 2,
                penaltytaker = 9,
                playmaker = 7,
                playoffside = false,
                pressingid = 2,
                tacklingstyle = 3,
                targetman = 9,
                tempoid = 2,
                tightmarking = false,
                useplaymaker = false,
                usetargetman = false,
                plyrinst = new int[18]
            };
        } else {
            output = new cInstructions {
                formationid = overrides.formationid,
                attackingstyle = overrides.attackingstyle,
                captain = overrides.captain,
                cornertaker = overrides.cornertaker,
                counterattack = overrides.counterattack,
                deadballtaker = overrides.deadballtaker,
                menbehindball = overrides.menbehindball,
                mentality = overrides.mentality,
                passingstyleid = overrides.passingstyleid,
                penaltytaker = overrides.penaltytaker,
                playmaker = overrides.playmaker,
                playoffside = overrides.playoffside,
                pressingid = overrides.pressingid,
                tacklingstyle = overrides.tacklingstyle,
                targetman = overrides.targetman,
                tempoid = overrides.tempoid,
                tightmarking = overrides.tightmarking,
                useplaymaker = overrides.useplaymaker,
                usetargetman = overrides.usetargetman,
                plyrinst = overrides.plyrinst
            };
        }
        return output;
    }
    public cSquadPlayer createStartingData() {
        return new cSquadPlayer {};
    }
    /// <summary>
    /// Refreshes the stored perf only while the player is on the pitch, available and backed by a
    /// live cPlayer, using his form at the live match time, rounded. Otherwise it returns the value
    /// last stored in matchStats.
    /// </summary>
    public float getPerformance(int playerNum) {
        cTeamStats matchStats = this.soccerEngine.matchStats.teams[this.homeAway];
        cTeam team = this.soccerEngine.match.teams[this.homeAway];

        int position = this.currentLineUp[playerNum];
        if (position != 0 && this.isAvailable(playerNum) && position <= this.numStart) {
            cPlayer p = team.players[playerNum];
            if (p != null) {
                matchStats.playerStats[playerNum].perf = UnityEngine.Mathf.Round(p.getForm(this.soccerEngine.match.liveMatchTime));
            }
        }
        return matchStats.playerStats[playerNum].perf;
    }
    /// <summary>
    /// Same refresh rule as getPerformance, but it stores the player's fitness rounded down.
    /// </summary>
    public float getFitness(int playerNum) {
        cTeamStats matchStats = this.soccerEngine.matchStats.teams[this.homeAway];
        cTeam team =  this.soccerEngine.match.teams[this.homeAway];

        int position = this.currentLineUp[playerNum];
        if (position != 0 && this.isAvailable(playerNum) && position <= this.numStart) {
            cPlayer p = team.players[playerNum];
            if (p != null) {
                matchStats.playerStats[playerNum].fitness = UnityEngine.Mathf.Floor(p.getFitness());
            }
        }
        return matchStats.playerStats[playerNum].fitness;
    }
    /// <summary>
    /// Erases every sending-off, injury-off, substitution, yellow card, warning and injury recorded
    /// at or after t. The value -1 restores the not-happened marker that the status checks test
    /// for, and each undone substitution on gives one back to numSubsMade. The current state is
    /// then re-read at t and timeline entries from t on are removed.
    /// </summary>
    public void invalidateFuture(float t) {
        cSquadPlayer player;
        for (int i = 1; i < this.starting.Length; i++) {
            player = this.starting[i];
            if (player == null) {
                continue;
            }
            if (player.sentOffTime >= t) {
                player.sentOffTime = -1;
            }
            if (player.offInjuredTime >= t) {
                player.offInjuredTime = -1;
            }
            if (player.subbedOnTime >= t) {
                player.subbedOnTime = -1;
                --this.numSubsMade;
            }
            if (player.subbedOffTime >= t) {
                player.subbedOffTime = -1;
            }
            // Stepping the index back after RemoveAt keeps the element that slid into this slot
            // from being skipped.
            for (int k = 0; k < player.ycTimes.Count; k++) {
                if (player.ycTimes[k] >= t) {
                    player.ycTimes.RemoveAt(k);
                    k--;
                }
            }
            for (int j = 0; j < player.warningTimes.Count; j++) {
                if (player.warningTimes[j] >= t) {
                    player.warningTimes.RemoveAt(j);
                    j--;
                }
            }
            for (int l = 0; l < player.injuries.Count; l++) {
                if (player.injuries[l].t >= t) {
                    player.injuries.RemoveAt(l);
                    l--;
                }
            }
        }
        this.update(t);
        this.clearFutureTimeline(t);
    }
    public cInjuryData createInjuryData() {
        return new cInjuryData {};
    }
    /// <summary>
    /// Linear scan that assumes ascending times. It returns null when the timeline is empty or
    /// starts later than time. With entries at 0, 30 and 60, time 45 gives the 30 entry and time 60
    /// gives the 60 entry.
    /// </summary>
    public cTactics getPrevTimelineEntry(float time) {
        cTactics prevTimelineEntry = null;
        if (this.timeline != null) {
            for (int i = 0; i < this.timeline.Count; i++) {
                if (this.timeline[i].time > time) {
                    break;
                }
                prevTimelineEntry = this.timeline[i];
            }
        }
        return prevTimelineEntry;
    }
    /// <summary>
    /// With no earlier entry, appends a base entry that puts each player in the position equal to
    /// his number. If the nearest earlier entry has another time, it appends a new cTactics(time).
    /// If an entry exists at exactly time, it is reused, so repeated writes at one time edit the
    /// same entry.
    /// </summary>
    public cTactics createTimelineData(float time) {
        cTactics timelineEntry = null;
        cTactics prevTimelineEntry = null;
        if (this.timeline == null) {
            this.timeline = new List<cTactics>();
        }
        prevTimelineEntry = this.getPrevTimelineEntry(time);
        if (prevTimelineEntry == null) {
            timelineEntry = new cTactics();
            timelineEntry.inst = new cInstructions();
            for (int i = 1; i <= this.totalPlayers; i++) {
                timelineEntry.lineUp[i] = i;
            }
            this.timeline.Add(timelineEntry);
        } else if (prevTimelineEntry.time != time) {
            timelineEntry = new cTactics(time);
            this.timeline.Add(timelineEntry);
        } else {
            timelineEntry = prevTimelineEntry;
        }
        return timelineEntry;
    }
    public void sendOff(int playerNum, float time) {
        this.starting[playerNum].sentOffTime = time;
    }
    public void giveWarning(int playerNum, float time) {
        this.starting[playerNum].warningTimes.Add(time);
    }
    /// <summary>
    /// Sends the player off at the same time only when this card makes exactly two yellows. The
    /// return value tells the caller whether that happened.
    /// </summary>
    public bool giveYC(int playerNum, float time) {
        bool sentOff = false;
        List<float> ycs = this.starting[playerNum].ycTimes;
        ycs.Add(time);
        if (ycs.Count == 2) {
            this.sendOff(playerNum, time);
            sentOff = true;
        }
        return sentOff;
    }
    /// <summary>
    /// -1 means no sending-off. An event recorded after the squad's current time does not count
    /// yet; isSubbedOff and isOffInjured follow the same rule.
    /// </summary>
    public bool isSentOff(int playerNum) {
        float t = this.starting[playerNum].sentOffTime;
        return t != -1 && this.time >= t;
    }
    public bool isSubbedOff(int playerNum) {
        float t = this.starting[playerNum].subbedOffTime;
        return t != -1 && this.time >= t;
    }
    /// <summary>
    /// Cards after the current squad time are still stored but left out, so after update to an
    /// earlier time they are hidden.
    /// </summary>
    public List<float> getYCs(int playerNum) {
        List<float> ycs = new List<float>();
        float t = 0;
        List<float> ycTimes = this.starting[playerNum].ycTimes;
        for (int i = 0; i < ycTimes.Count; i++) {
            t = ycTimes[i];
            if (t <= this.time) {
                ycs.Add(t);
            }
        }
        return ycs;
    }
    /// <summary>
    /// An id missing from the engine's injury table is ignored. A match-ending injury also marks
    /// the player off injured at time. Every known injury is appended with its time, id and length.
    /// </summary>
    public void injure(int playerNum, float time, int id, float injLen) {
        int i = id;
        if (!this.soccerEngine.injuries.data.ContainsKey(i)) {
            return;
        }
        cInjuries.cInjuredPart data = this.soccerEngine.injuries.data[i];
        bool immediate = this.soccerEngine.injuries.isMatchEnding(data);

        cSquadPlayer p = this.starting[playerNum];
        if (immediate) {
            p.offInjuredTime = time;
        }
        cInjuryData inj = this.createInjuryData();
        inj.t = time;
        inj.inj = id;
        inj.injLen = injLen;
        p.injuries.Add(inj);
    }
    public bool usedAllSubs() {
        return this.numSubsMade >= this.subsPermitted;
    }
    public bool isOffInjured(int playerNum) {
        float t = this.starting[playerNum].offInjuredTime;
        return t != -1 && this.time >= t;
    }
    /// <summary>
    /// A player whose natural position is goalkeeper may only be in position 1 or on the bench.
    /// isValidOutfieldPos keeps everyone else out of position 1.
    /// </summary>
    public bool isValidKeeperPos(int pos) {
        return pos == 1 || pos > this.numStart;
    }
    public bool isValidOutfieldPos(int pos) {
        return pos != 1;
    }
    /// <summary>
    /// Compares each scalar setting and the first 11 plyrinst entries, so both plyrinst arrays need
    /// at least 11 entries. Any difference returns the requested formationid.
    /// </summary>
    public int getChangesFromInstructionData(cInstructions currentInst, cInstructions reqInst) {
        Dictionary<string, object> data = new Dictionary<string, object>();
        bool hasChanges = false;
        if (currentInst.formationid != reqInst.formationid ||
            currentInst.attackingstyle != reqInst.attackingstyle ||
            currentInst.captain != reqInst.captain ||
            currentInst.cornertaker != reqInst.cornertaker ||
            currentInst.counterattack != reqInst.counterattack ||
            currentInst.deadballtaker != reqInst.deadballtaker ||
            currentInst.menbehindball != reqInst.menbehindball ||
            currentInst.mentality != reqInst.mentality ||
            currentInst.passingstyleid != reqInst.passingstyleid ||
            currentInst.penaltytaker != reqInst.penaltytaker ||
            currentInst.playmaker != reqInst.playmaker ||
            currentInst.playoffside != reqInst.playoffside ||
            currentInst.pressingid != reqInst.pressingid ||
            currentInst.tacklingstyle != reqInst.tacklingstyle ||
            currentInst.targetman != reqInst.targetman ||
            currentInst.tempoid != reqInst.tempoid ||
            currentInst.tightmarking != reqInst.tightmarking ||
            currentInst.useplaymaker != reqInst.useplaymaker ||
            currentInst.usetargetman != reqInst.usetargetman ||
            currentInst.formationid != reqInst.formationid)
        {
            hasChanges = true;
        }

        for (int i = 0; i < 11; i++) {
            if (currentInst.plyrinst[i] != reqInst.plyrinst[i]) {
                hasChanges = true;
            }
        }

        if (hasChanges) {
            return reqInst.formationid;
        }
        return -1;
    }
    /// <summary>
    /// Two ascending lists of player numbers in bench positions are built: one from the current
    /// line-up and one from the requested line-up. Walking numSubs entries of each, the first
    /// returned list gets players the request benches who are not benched now, and the second gets
    /// players benched now but not in the request. _doSwaps treats the second list as coming on.
    /// Example with 11 starters and 7 subs: player 12 to position 5 and player 5 to 12 gives {[5],
    /// [12]}.
    /// </summary>
    public List<int>[] getSubsFromSwapData(int[] currentLineUp, int[] swapData) {
        List<int> presentOnPitch = new List<int>();
        List<int> newPositions = new List<int>();

        List<int> subbedOffCircles = new List<int>();
        List<int> subbedOnCircles = new List<int>();

        int ns = this.numStart + 1;
        int tp = this.totalPlayers + 1;

        int i = 0;
        int circleId = 0;
        // Make a list of player nums with positions greater than the numStart
        for (i = 1; i < tp; i++) {
            if (currentLineUp[i] >= ns) {
                presentOnPitch.Add(i);
            }
        }
        // Make a list of player nums with requested positions greater than the numStart
        for (i = 1; i < tp; i++) {
            if (swapData[i] >= ns) {
                newPositions.Add(i);
            }
        }
        for (i = 0; i < this.numSubs; i++) {
            if (presentOnPitch.IndexOf(newPositions[i]) == -1) {
                subbedOnCircles.Add(newPositions[i]);
            }
            if (newPositions.IndexOf(presentOnPitch[i]) == -1) {
                circleId = presentOnPitch[i];
                subbedOffCircles.Add(circleId);
            }
        }
        return new List<int>[] { subbedOnCircles, subbedOffCircles };
    }
    /// <summary>
    /// Records each player who moves between two on-pitch positions, together with the player
    /// number now holding his target position. Example: player 4 from 4 to 7 and player 7 from 7 to
    /// 4 give {[4, 7], [7, 4]}.
    /// </summary>
    public List<int>[] getOnPitchSwaps(int[] currentLineUp, int[] swapData) {
        List<int> presentOnPitch = new List<int>();
        List<int> swapCircles = new List<int>();
        List<int> swapPositionNums = new List<int>();

        int ns = this.numStart + 1;
        int tp = this.totalPlayers + 1;
        int i = 0;
        int circleId;
        int oldPositionNum;
        int newPositionNum;

        // Make a list of player nums with positions greater than the numStart
        for (i = 1; i < tp; i++) {
            if (currentLineUp[i] >= ns) {
                presentOnPitch.Add(i);
            }
        }
        for (i = 0; i < this.totalPlayers; i++) {
            circleId = i+1;
            oldPositionNum = currentLineUp[circleId];
            newPositionNum = swapData[circleId];
            if (oldPositionNum!=newPositionNum && oldPositionNum<ns && newPositionNum<ns) {
                swapCircles.Add(circleId);
                // The slot currently holding the new position is found by searching the line-up.
                swapPositionNums.Add(System.Array.IndexOf(currentLineUp, newPositionNum));
            }
        }

        return new List<int>[] { swapCircles, swapPositionNums };
    }
    /// <summary>
    /// Returns null when nothing is pending. The result shares the pending lineUp array but carries
    /// a copied inst.
    /// </summary>
    public cTactics getPendingChangesStringKeys() {
        cTactics changes = null;
        if (this.pendingChanges != null) {
            changes = new cTactics();
            changes.lineUp = this.pendingChanges.lineUp;
            if (this.pendingChanges.inst != null) {
                changes.inst = this.instructionDataToStringKeys(this.pendingChanges.inst);
            }
        }
        return changes;
    }
    /// <summary>
    /// Forces the stored request through _requestChangesInternal, which re-validates it against the
    /// current state; the request is cleared only on success. With nothing pending, it reports
    /// success with hasChanges false.
    /// </summary>
    public cChanges doPendingInstructions(float time) {
        cChanges changeResult = this._requestChangesInternal(this.pendingChanges, time, true);

        if (changeResult.success) {
            this.clearPendingChanges();
        }
        return changeResult;
    }
    /// <summary>
    /// lineUp keeps the caller's array, while inst is a field copy. Without force the request is
    /// only validated and kept as pending. With force it is also written to the timeline at time
    /// and still left in pendingChanges.
    /// </summary>
    public cChanges requestChanges(cTactics changes, float time, bool force=false) {
        cTactics internalFormat = new cTactics();
        internalFormat.lineUp = null;
        if (changes.lineUp != null) {
            internalFormat.lineUp = changes.lineUp;
        }
        internalFormat.inst = null;
        if (changes.inst != null) {
            internalFormat.inst = this.instructionDataFromStringKeys(changes.inst);
        }
        return this._requestChangesInternal(internalFormat, time, force);
    }
    /// <summary>
    /// A null part keeps its default result ("no-swaps" or "no-inst", success true). That reason is
    /// not "no-changes", so it counts as a change, and a request with no line-up and unchanged
    /// instructions is still stored. When forced, the results of _doSwaps and _doInst replace the
    /// test results.
    /// </summary>
    public cChanges _requestChangesInternal(cTactics changes, float time, bool force) {
        bool success = false;
        cTestRes luRes = new cTestRes { success = true, reason = "no-swaps" };
        cTestRes instRes = new cTestRes { success = true, reason = "no-inst" };
        bool hasChanges = false;

        if (changes != null) {
            int[] lu = changes.lineUp;
            cInstructions inst = changes.inst;

            if (lu != null) {
                luRes = this._testSwaps(lu);
            }
            if (inst != null) {
                instRes = this._testInst(inst);
            }

            if (luRes.reason!="no-changes" || instRes.reason!="no-changes") {
                hasChanges = true;
            }

            if (luRes.success && instRes.success && hasChanges) {
                this.pendingChanges = changes;
                if (lu != null && force) {
                    luRes = this._doSwaps(lu, time);
                }
                if (inst != null && force) {
                    instRes = this._doInst(inst, time);
                }
            }
        }
        success = luRes.success && instRes.success;

        cChanges chg = new cChanges {
            success = success,
            swapResult = luRes,
            instResult = instRes,
            hasChanges = hasChanges
        };
        return chg;
    }
    /// <summary>
    /// reason is empty for an accepted change, "no-changes" when nothing differs, "no-swaps" or
    /// "no-inst" when the part was absent, or a rejection code from _testSwaps.
    /// </summary>
    public class cTestRes {
        public bool success;
        public string reason;
    }
    /// <summary>
    /// subs holds the two getSubsFromSwapData lists and swaps the two getOnPitchSwaps lists. Both
    /// stay null when the line-up test fails.
    /// </summary>
    public class cPendingRes {
        public bool success;
        public cTestRes swapResult;
        public cTestRes instResult;
        public List<int>[] subs;
        public List<int>[] swaps;
        public List<int> lineUp;
        public int instChanges;
        public bool hasChanges;
    }
    public class cInstChange {
    }
    public class cChanges {
        public bool success;
        public cTestRes swapResult;
        public cTestRes instResult;
        public bool hasChanges;
    }
    /// <summary>
    /// Always succeeds. reason is "no-changes" when the request matches currentInst and empty
    /// otherwise.
    /// </summary>
    public cTestRes _testInst(cInstructions instData) {
        int chgs = this.getChangesFromInstructionData(this.currentInst, instData);
        string reason = string.Empty;
        if (chgs == -1) {
            reason = "no-changes";
        }

        return new cTestRes { success = true, reason = reason };
    }
    /// <summary>
    /// Checks a requested line-up (player number to position) against the current line-up and
    /// player states, and returns at the first hard rejection with success false. Each position may
    /// be requested once, and goalkeeper and outfield position rules apply. A sent-off player
    /// cannot be benched. Bringing a bench player on counts one more substitution and is refused if
    /// he is off injured.
    /// </summary>
    public cTestRes _testSwaps(int[] swapData) {
        bool success = true;
        string reason = string.Empty;
        SePlayerInfo[] players = this.teamInfo.players;
        SePlayerInfo player = null;
        int pos = 0;
        cSquadPlayer playerTemp;
        bool hasChanges = false;
        cTestRes result = new cTestRes { success = false, reason = string.Empty };

        // These tallies have 19 slots, so player numbers and requested positions must stay below
        // 19.
        int[] foundPos = new int[19];
        int[] reqPos = new int[19];

        int numSubsMade = this.numSubsMade;
        int circleId;
        int oldPosition;
        int newPosition;

        for (circleId = 0; circleId < swapData.Length; circleId++) {
            
            playerTemp = this.starting[circleId];
            player = players[circleId];
            newPosition = swapData[circleId];
            
            if (player != null) {
                pos = player.pos;
                oldPosition = currentLineUp[circleId];

                // Check if we have found a duplicate sec before checking further
                if (foundPos[circleId] == 1) {
                    result.reason = "duplicate-pos";
                    return result;
                }
                foundPos[circleId] = 1;

                // Check if we have found a duplicate req before checking further
                if (reqPos[newPosition] == 1) {
                    result.reason = "duplicate-pos";
                    return result;
                }
                reqPos[newPosition] = 1;

                if (pos == 1) { // Player is goalkeeper
                    if (!this.isValidKeeperPos(newPosition)) {
                        result.reason = "keeper-outfield";
                        return result;
                    }
                }
                else if (!this.isValidOutfieldPos(newPosition)) {
                    result.reason = "outfield-in-goal";
                    return result;
                }

                // Check player status, cannot send off or sub off at same time.
                if (this.isSentOff(circleId) && newPosition > this.numStart) {
                    result.reason = "sent-off-player-off-pitch";
                    return result;
                }

                // Unlike isSubbedOff, this tests the recorded time whatever the current squad time
                // is.
                if (playerTemp.subbedOffTime != -1 && newPosition <= this.numStart) {
                    result.reason = "subbed-off-player-on-pitch";
                    return result;
                }

                // Tally total subs
                if (oldPosition > this.numStart && newPosition <= this.numStart) {
                    if (this.isOffInjured(circleId)) {
                        result.reason = "injured-player-on-pitch";
                        return result;
                    }
                    ++numSubsMade;
                }

                if (oldPosition != newPosition) {
                    hasChanges = true;
                }
            }
        }
        // Later checks overwrite earlier ones: "no-changes" wins over "used-subs", which wins over
        // "missing-pos". Each player number from 1 to totalPlayers needs player info, and each
        // position in that range must be requested. Example: 2 subs made, 3 permitted, and a
        // request bringing on 2 more tallies 4 and gives "used-subs".
        if (reason == string.Empty) {
            // check all pos are accounted for:
            for (circleId = 1; circleId <= this.totalPlayers; circleId++) {
                if (foundPos[circleId] == 0 || reqPos[circleId] == 0) {
                    reason = "missing-pos";
                }
            }
            if (numSubsMade > this.subsPermitted) {
                reason = "used-subs";
            }
            if (!hasChanges) {
                reason = "no-changes";
            }
        }
        result.success = reason == string.Empty || reason == "no-changes" ? true : false;
        result.reason = reason;
        return result;
    }
    /// <summary>
    /// Because _testInst always succeeds, this always writes a copy of instData into the entry at
    /// time, creating or reusing it. currentInst changes only when update reads the timeline.
    /// </summary>
    public cTestRes _doInst(cInstructions instData, float time) {
        cTestRes res = this._testInst(instData);
        cTactics newTimelineEntry = null;
        cInstructions oldInst = null;

        if (res.success) {
            // Entry should not exist in timeline more than once.
            newTimelineEntry = this.createTimelineData(time);
            oldInst = this.createInstructionData(newTimelineEntry.inst);
            newTimelineEntry.inst = this.createInstructionData(instData);
        }
        return res;
    }
    /// <summary>
    /// The sub lists are computed against currentLineUp, so they are relative to the time last set
    /// by update. The requested line-up is copied element by element into the entry, so the entry
    /// does not share the caller's array. currentLineUp itself is not assigned here.
    /// </summary>
    public cTestRes _doSwaps(int[] swapData, float time) {
        cTestRes res = this._testSwaps(swapData);
        cSquadPlayer player = null;
        cSquadPlayer oldPlayer = null;
        cTactics newTimelineEntry = null;
        
        if (res.success) {
            // Entry should not exist in timeline more than once.
            newTimelineEntry = this.createTimelineData(time);
            
            List<int>[] swaps = this.getSubsFromSwapData(this.currentLineUp, swapData);
           
            // Players in the second list (on the bench now, on the pitch in the request) get
            // subbedOnTime and are counted. Those in the first list get subbedOffTime.
            for (int i = 0; i < swaps[1].Count; i++) {
                player = this.starting[swaps[1][i]];
                player.subbedOnTime = time;
                ++this.numSubsMade;
            }
            for (int i = 0; i < swaps[0].Count; i++) {
                oldPlayer = this.starting[swaps[0][i]];
                oldPlayer.subbedOffTime = time;
            }
            int circleId;
            int oldPositionNum;
            for (circleId = 0; circleId < swapData.Length; circleId++) {
                oldPositionNum = this.currentLineUp[circleId];
                newTimelineEntry.lineUp[circleId] = swapData[circleId];
            }
        }
        return res;
    }
}
