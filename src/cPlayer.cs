/*
 * Simulates one footballer in a match engine. It turns skewed attributes and freshness into
 * acceleration, top speed and skill limits, tests whether players can reach a moving ball in time,
 * and chooses and carries out on-ball actions. orchestrate calls selectAction, whose get*Score
 * helpers add scored option dictionaries to one list and raise a shared one-element highScore
 * array; the winning option is then sent to shoot, pass, dribble, control, longBall, holdBall,
 * standoff or keeperCatchBall. Each action kicks the shared ball, samples its flight into the
 * ball's position buffer, moves the players involved and returns a cPlayResult. setRun accepts one
 * run per state until removeRun or prepareNextState reopens it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The fields fall into four groups: setup data (playerSetup), per-match skewed attributes,
/// per-state movement (run, oldRun, startPosition, playerMoved) and form and fitness counters. Only
/// the values written by saveState and read by loadState are carried across a state snapshot.
/// </summary>
public class cPlayer
{
    /// <summary>
    /// prepareNextState zeroes these three counters at every new state, and saveState and loadState
    /// carry them.
    /// </summary>
    public int debugMarkee;
    public int debugMarkSort;
    public int blockerNum;
    /// <summary>
    /// Raised by updateWorkdone and injuryFreshness. calcFreshness caps it at 1 and turns it into
    /// lost freshness.
    /// </summary>
    public float workDone;
    public SeFixtureInfo.SeFixtureInfoTeamData teamInfo;
    public cTeam team;
    public int playerNum;
    /// <summary>
    /// The player's slot in the team. Slot 1 is treated as the goalkeeper throughout: it catches,
    /// it tackles with oneOnOnes, and it only intercepts inside its penalty area. The slot starts
    /// equal to playerNum and can be changed by setTeamPos or prepareNextState.
    /// </summary>
    public int teamPos;
    public float deadTime;
    /// <summary>
    /// The current movement plan, which gives position and velocity at any time offset. oldRun
    /// holds the run that setRun replaced, so removeRun can put it back.
    /// </summary>
    public cRun run;
    public cRun oldRun;
    /// <summary>
    /// Cleared by both setRun and removeRun.
    /// </summary>
    public bool runFromFormation;
    /// <summary>
    /// Position at the start of the current state. move plans every run from here, and a
    /// transition-0 move resets it through v3d.set.
    /// </summary>
    public v3d startPosition;
    public v3d startVelocity;
    /// <summary>
    /// Set once a run has been accepted in this state. While it is set, setRun and move ignore
    /// further requests, until removeRun or prepareNextState clears it.
    /// </summary>
    public bool playerMoved;
    public float walkSpeed;
    public float jogSpeed;
    public float sprintSpeed;
    /// <summary>
    /// Gaps between gaits, computed in the constructor as jog minus walk and sprint minus jog.
    /// </summary>
    public float walkRange;
    public float jogRange;
    public float startTime;
    public float formAddons;
    /// <summary>
    /// The share of maxSpeed asked for by the last move, capped at 1. updateWorkdone uses it raised
    /// to the fourth power and then resets it to 0.
    /// </summary>
    public float effort;
    public bool showNameOverride;
    public bool subStarted;
    public SeFixtureInfo.SePlayerInfo playerSetup;
    /// <summary>
    /// A working copy that initState fills from playerSetup, with each rating divided by 20 and
    /// raised to 1.5. Every skill formula here reads these values, not playerSetup.
    /// </summary>
    public SeFixtureInfo.SePlayerInfo attributes;
    public cSoccerEngine soccerEngine;
    /// <summary>
    /// Role bucket from getPlayerType: 1 for slot 1, then 2 to 4 by formation depth. updateForm
    /// only counts events whose type matches this value.
    /// </summary>
    public int type;
    /// <summary>
    /// A multiplier derived from fitness, equal to 1 at full fitness and floored at 0.2 by
    /// calcFreshness. It scales acceleration, top speed and dribbling.
    /// </summary>
    public float freshness;
    /// <summary>
    /// The priors of 1.5 successes in 2.5 tries give getForm a neutral 6.0 before any event has
    /// been recorded.
    /// </summary>
    public float formSuccess;
    public float formTries;
    /// <summary>
    /// These are tables for cGameutil.scoreFromArray, laid out as alternating input and value
    /// entries. The pass-distance tables score a pass length. For example, passDistShort is 1
    /// between 10 and 15 m and 0 at 3 m and from 25 m on, while passDistDirect stays at 1 out to 40
    /// m.
    /// </summary>
    public float[] passDistShort;
    public float[] passDistMixed;
    public float[] passDistDirect;
    /// <summary>
    /// Width tables, keyed by the receiver's sideways position mapped to 0–1 across the pitch. Each
    /// one favours the flank or flanks, or the middle, that its name gives, and uses 100 as a
    /// catch-all last input.
    /// </summary>
    public float[] passSideBothFlanks;
    public float[] passSideMiddle;
    public float[] passSideRightFlank;
    public float[] passSideLeftFlank;
    /// <summary>
    /// Keyed by how far up the pitch the passer is, from 0 at the own line to 1 at the opponent's
    /// line. Upfield values multiply metres gained forward and downfield values multiply metres
    /// lost.
    /// </summary>
    public float[] upfieldShort;
    public float[] downfieldShort;
    public float[] upfieldMixed;
    public float[] downfieldMixed;
    /// <summary>
    /// Rises from 0 at 5 m to 1 at 10 m and beyond, so very short back passes score low.
    /// </summary>
    private float[] backpassDist;
    private List<float> shotDist;
    /// <summary>
    /// Sets up the player for slot playerNum, and teamPos starts equal to that number. attributes
    /// is a fresh SePlayerInfo until initState fills it, so the skill-based methods read its
    /// defaults until then.
    /// </summary>
    public cPlayer(cTeam team, SeFixtureInfo.SeFixtureInfoTeamData teamInfo, int playerNum, cSoccerEngine soccerEngine)
    {
        this.type = 2;
        this.freshness = 1f;
        this.formSuccess = 1.5f;
        this.formTries = 2.5f;
        this.passDistShort = new float[]
        {
            0f,
            -1f,
            3f,
            0f,
            10f,
            1f,
            15f,
            1f,
            25f,
            0f,
            100f,
            0f
        };
        this.passDistMixed = new float[]
        {
            0f,
            -1f,
            3f,
            0f,
            10f,
            1f,
            20f,
            1f,
            30f,
            0f,
            100f,
            0f
        };
        this.passDistDirect = new float[]
        {
            0f,
            -1f,
            5f,
            0f,
            15f,
            1f,
            40f,
            1f,
            100f,
            0f
        };
        this.passSideBothFlanks = new float[]
        {
            0f,
            1f,
            0.25f,
            0.5f,
            0.35f,
            0f,
            0.65f,
            0f,
            0.75f,
            0.5f,
            100f,
            1f
        };
        this.passSideMiddle = new float[]
        {
            0f,
            0f,
            0.25f,
            0f,
            0.35f,
            1f,
            0.65f,
            1f,
            0.75f,
            0f,
            100f,
            0f
        };
        this.passSideRightFlank = new float[]
        {
            0f,
            0f,
            0.6f,
            0f,
            0.7f,
            1f,
            100f,
            1f
        };
        this.passSideLeftFlank = new float[]
        {
            0f,
            1f,
            0.3f,
            1f,
            0.4f,
            0f,
            100f,
            0f
        };
        this.upfieldShort = new float[]
        {
            0f,
            2f,
            0.25f,
            1f,
            1f,
            1f
        };
        this.downfieldShort = new float[]
        {
            0f,
            -2f,
            0.35f,
            0f,
            0.8f,
            0f,
            1f,
            -1f
        };
        this.upfieldMixed = new float[]
        {
            0f,
            2f,
            0.25f,
            1f,
            1f,
            1f
        };
        this.downfieldMixed = new float[]
        {
            0f,
            -2f,
            0.35f,
            0f,
            0.8f,
            0f,
            1f,
            -1f
        };
        this.backpassDist = new float[]
        {
            0f,
            -1f,
            5f,
            0f,
            10f,
            1f,
            100f,
            1f
        };
        this.shotDist = new List<float>
        {
            0f,
            1f,
            18f,
            0.2f,
            28f,
            0f
        };
        this.soccerEngine = soccerEngine;
        this.freshness = 1f;
        this.workDone = 0f;
        this.teamInfo = teamInfo;
        this.playerSetup = teamInfo.players[playerNum];
        this.attributes = new SeFixtureInfo.SePlayerInfo();
        this.team = team;
        this.playerNum = playerNum;
        this.teamPos = playerNum;
        this.deadTime = 0f;
        // A zero run at the origin lets position and velocity queries work before the first
        // prepareNextState or move.
        this.run = new cRun(new v3d(0f, 0f, 0f), new v3d(0f, 0f, 0f), 0f, null);
        this.oldRun = null;
        this.runFromFormation = false;
        this.startPosition = new v3d(0f, 0f, 0f);
        this.playerMoved = false;
        this.walkSpeed = cMatchSetup.movements["walk"];
        this.jogSpeed = cMatchSetup.movements["jog"];
        this.sprintSpeed = cMatchSetup.movements["sprint"];
        // Example: if walk, jog and sprint were 2, 4 and 7 m/s, walkRange would be 2 and jogRange
        // 3.
        this.walkRange = this.jogSpeed - this.walkSpeed;
        this.jogRange = this.sprintSpeed - this.jogSpeed;
        this.startTime = 0f;
        this.formSuccess = 1.5f;
        this.formTries = 2.5f;
        this.formAddons = 0f;
        this.effort = 0f;
    }

    /// <summary>
    /// Starts the player for a match or half. It resets movement and takes startTime from the match
    /// clock for getForm. It then rebuilds every skewed attribute from playerSetup and derives
    /// freshness from fitness. Fitness is copied without skewing because fitnessToFreshness reads
    /// it on its 0–100 scale.
    /// </summary>
    public void initState()
    {
        this.run = new cRun(new v3d(0f, 0f, 0f), new v3d(0f, 0f, 0f), 0f, null);
        this.startPosition = new v3d(0f, 0f, 0f);
        this.startVelocity = new v3d(0f, 0f, 0f);
        this.playerMoved = false;
        this.startTime = this.soccerEngine.match.time;
        SeFixtureInfo.SePlayerInfo setup = this.playerSetup;
        // With skew 1.5 a rating of 20 stays 1.0, 15 becomes 0.75^1.5 ≈ 0.65 and 10 becomes about
        // 0.35. Middle ratings are pulled down more than high ones.
        float skew = 1.5f;
        this.attributes.aerialAbility = this.skewAttribute(setup.aerialAbility, skew);
        this.attributes.pace = this.skewAttribute(setup.pace, skew);
        this.attributes.strength = this.skewAttribute(setup.strength, skew);
        this.attributes.aggression = this.skewAttribute(setup.aggression, skew);
        this.attributes.composure = this.skewAttribute(setup.composure, skew);
        this.attributes.concentration = this.skewAttribute(setup.concentration, skew);
        this.attributes.creativity = this.skewAttribute(setup.creativity, skew);
        this.attributes.leadership = this.skewAttribute(setup.leadership, skew);
        this.attributes.movement = this.skewAttribute(setup.movement, skew);
        this.attributes.positioning = this.skewAttribute(setup.positioning, skew);
        this.attributes.workRate = this.skewAttribute(setup.workRate, skew);
        this.attributes.commandOfArea = this.skewAttribute(setup.commandOfArea, skew);
        this.attributes.distribution = this.skewAttribute(setup.distribution, skew);
        this.attributes.handling = this.skewAttribute(setup.handling, skew);
        this.attributes.oneOnOnes = this.skewAttribute(setup.oneOnOnes, skew);
        this.attributes.shotStopping = this.skewAttribute(setup.shotStopping, skew);
        this.attributes.flair = this.skewAttribute(setup.flair, skew);
        this.attributes.marking = this.skewAttribute(setup.marking, skew);
        this.attributes.tackling = this.skewAttribute(setup.tackling, skew);
        this.attributes.finishing = this.skewAttribute(setup.finishing, skew);
        this.attributes.dribbling = this.skewAttribute(setup.dribbling, skew);
        this.attributes.longshots = this.skewAttribute(setup.longshots, skew);
        this.attributes.crossing = this.skewAttribute(setup.crossing, skew);
        this.attributes.control = this.skewAttribute(setup.control, skew);
        this.attributes.longPassing = this.skewAttribute(setup.longPassing, skew);
        this.attributes.passing = this.skewAttribute(setup.passing, skew);
        this.attributes.corners = this.skewAttribute(setup.corners, skew);
        this.attributes.freekicks = this.skewAttribute(setup.freekicks, skew);
        this.attributes.penalties = this.skewAttribute(setup.penalties, skew);
        this.attributes.stamina = this.skewAttribute(setup.stamina, skew);
        this.attributes.volleying = this.skewAttribute(setup.volleying, skew);
        this.attributes.savingPenalties = this.skewAttribute(setup.savingPenalties, skew);
        this.attributes.fitness = setup.fitness;
        this.freshness = this.fitnessToFreshness(this.attributes.fitness);
        // getFitness turns freshness back into the 0–100 scale that match stats record.
        this.soccerEngine.matchStats.updateFitness(this.team.homeAway, this.playerNum, this.getFitness());
    }

    /// <summary>
    /// Pulls a 0–1 value toward 0.5 as 0.5 + (attr − 0.5)·bias. For example, attr 0.9 with bias 0.5
    /// gives 0.7.
    /// </summary>
    public float equalise(float attr, float bias = 0.5f, float origin = 0.5f)
    {
        float result = 0.5f + (attr - 0.5f) * bias;
        return result;
    }

    /// <summary>
    /// Classifies the player by the x coordinate, in metres, of their formation slot. Slot 1 is
    /// type 1, x under 20 is type 2, x under 80 is type 3, and anything else is type 4. teamPos is
    /// 1-based, hence the −1 index, and a slot past the end of formationMetres falls back to 3.
    /// </summary>
    public int getPlayerType()
    {
        if (teamPos - 1 >= team.formationMetres.Length)
        {
            return 3;
        }
        float formationX = team.formationMetres[teamPos - 1].x;
        int result = 4;
        if (teamPos == 1)
        {
            result = 1;
        }
        else if (formationX < 20f)
        {
            result = 2;
        }
        else if (formationX < 80f)
        {
            result = 3;
        }
        return result;
    }

    /// <summary>
    /// Blends a neutral 6 toward ten times the success rate as the time since startTime grows. The
    /// weight is (time − startTime)·0.02/60, which reaches 1 after 3000 s. With the priors the rate
    /// is 6, so form starts at 6; after 3000 s with 5.5 successes in 8.5 tries, form is about 6.47.
    /// formAddons is added last and the total is clamped to 3–10.
    /// </summary>
    public float getForm(float time)
    {
        float form = 6f;
        if (this.formTries > 0f)
        {
            float successRate = this.formSuccess / this.formTries * 10f;
            float weight = Math.Min((time - this.startTime) * 0.02f / 60f, 1f);
            form = 6f + (successRate - 6f) * weight;
        }
        form = Math.Max(Math.Min(form + this.formAddons, 10f), 3f);
        return form;
    }

    /// <summary>
    /// Counts an attempt only when the event's type matches this player's type. Shooting events are
    /// reported as type 4, so they only move the form of type-4 players.
    /// </summary>
    public void updateForm(int type, bool success)
    {
        if (this.type == type)
        {
            this.formTries += 1f;
            if (success)
            {
                this.formSuccess += 1f;
            }
        }
    }

    public int getPlayerNum()
    {
        return this.playerNum;
    }

    /// <summary>
    /// Type 1 always adds a point. Types 2, 3 and 4 subtract 1, 1 and 2 points when the random draw
    /// exceeds 0.8, 0.5 and 0.9. Any other type changes nothing.
    /// </summary>
    public void updateFormAddons(int type)
    {
        if (type == 1)
        {
            this.formAddons += 1f;
        }
        else if (type == 2)
        {
            if (this.soccerEngine.rand.Float() > 0.8f)
            {
                this.formAddons -= 1f;
            }
        }
        else if (type == 3)
        {
            if (this.soccerEngine.rand.Float() > 0.5f)
            {
                this.formAddons -= 1f;
            }
        }
        else if (type == 4)
        {
            if (this.soccerEngine.rand.Float() > 0.9f)
            {
                this.formAddons -= 2f;
            }
        }
    }

    /// <summary>
    /// Walks the ball samples idxList[0..first] in order. It returns the list position i of the
    /// first sample this player can reach in time, or −dist (the distance to the last sample
    /// tested) when none is reachable, so a hit is ≥ 0 and a miss is negative. Each sample's time
    /// is its raw step index times timeStep. If first is negative the loop never runs and −0 comes
    /// back, which compares equal to 0.
    /// </summary>
    public float interceptPointList(List<int> idxList, v3d[] posList, int first, float timeStep, float tolerance, float speed = 0f)
    {
        float accel = this.maxAccel();
        v3d position = this.getPosition(0f);
        v3d vel = cRun.vel(this.run, 0f);
        float dist = 0f;
        float topSpeed = speed;
        if (topSpeed == 0f)
        {
            topSpeed = this.maxSpeed();
        }
        for (int i = 0; i <= first; i++)
        {
            int idx = idxList[i];
            // Only horizontal distance counts; the ball's height is dropped.
            v3d offset = v3d.sub(posList[idx], position, true);
            offset.vz = 0f;
            dist = v3d.length(offset);
            if (dist == 0f)
            {
                return (float)i;
            }
            float t = (float)idx * timeStep;
            // Quick reject: even moving at top speed from the start, the player could not cover
            // dist by time t.
            if (topSpeed * t >= dist)
            {
                float minReach = 0f;
                float maxReach = 0f;
                // closingSpeed is the part of the current velocity that points at the sample. It
                // is negative when moving away and is capped at topSpeed.
                float closingSpeed = v3d.dot(offset, vel) / dist;
                if (closingSpeed > topSpeed)
                {
                    closingSpeed = topSpeed;
                }
                // maxReach is the distance covered by accelerating toward the sample until
                // topSpeed and then cruising. Example: topSpeed 10, accel 9, closingSpeed 1 and t
                // 1 give accelTime 1, so maxReach = 1 + 4.5 = 5.5 m.
                float accelTime = (topSpeed - closingSpeed) / accel;
                if (accelTime >= t)
                {
                    maxReach = closingSpeed * t + 0.5f * accel * t * t;
                }
                else
                {
                    maxReach = closingSpeed * accelTime + 0.5f * accel * accelTime * accelTime + (t - accelTime) * (closingSpeed + accel * accelTime);
                }
                // Tolerance is given per step, so later samples get more slack.
                if (maxReach + tolerance * (float)idx > dist)
                {
                    // minReach is the smallest forward displacement possible. It is computed only
                    // for a player moving away, and the sample counts when dist exceeds it.
                    if (closingSpeed < 0f)
                    {
                        accelTime = (topSpeed + closingSpeed) / accel;
                        if (accelTime >= t)
                        {
                            minReach = closingSpeed * t - 0.5f * accel * t * t;
                        }
                        else
                        {
                            minReach = closingSpeed * accelTime - 0.5f * accel * accelTime * accelTime + (t - accelTime) * (closingSpeed - accel * accelTime);
                        }
                    }
                    if (dist > minReach)
                    {
                        return (float)i;
                    }
                }
            }
        }
        return -dist;
    }

    /// <summary>
    /// Runs the same reach test as interceptPointList for one point at time t and returns a bool.
    /// Here minReach is computed for a player already closing: it is the distance still covered
    /// while braking at full rate. Example: closing 8 m/s, accel 8, t 0.5 gives minReach 4 − 1 = 3
    /// m, so a point 2 m away with tolerance 0.5 is overrun and rejected. Height is ignored;
    /// callers filter it.
    /// </summary>
    public bool interceptPoint(v3d ballPos, float t, float tolerance)
    {
        float accel = this.maxAccel();
        float topSpeed = this.maxSpeed();
        v3d position = this.getPosition(0f);
        v3d vel = this.run.vel(0f);
        v3d offset = v3d.sub(ballPos, position, true);
        offset.vz = 0f;
        float dist = v3d.length(offset);
        if (dist == 0f)
        {
            return true;
        }
        if (topSpeed * t >= dist)
        {
            float minReach = 0f;
            float maxReach = 0f;
            float closingSpeed = v3d.dot(offset, vel) / dist;
            if (closingSpeed > topSpeed)
            {
                closingSpeed = topSpeed;
            }
            float accelTime = (topSpeed - closingSpeed) / accel;
            if (accelTime >= t)
            {
                maxReach = closingSpeed * t + 0.5f * accel * t * t;
            }
            else
            {
                maxReach = closingSpeed * accelTime + 0.5f * accel * accelTime * accelTime + (t - accelTime) * (closingSpeed + accel * accelTime);
            }
            if (maxReach + tolerance > dist)
            {
                if (closingSpeed > 0f)
                {
                    accelTime = (topSpeed + closingSpeed) / accel;
                    if (accelTime >= t)
                    {
                        minReach = closingSpeed * t - 0.5f * accel * t * t;
                    }
                    else
                    {
                        minReach = closingSpeed * accelTime - 0.5f * accel * accelTime * accelTime + (t - accelTime) * (closingSpeed - accel * accelTime);
                    }
                }
                if (minReach - tolerance < dist)
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Reach test for keeper dives. There is no top-speed pre-check, and minReach is always
    /// computed. It returns −1 when the point lies outside the band [minReach − tolerance, maxReach
    /// + tolerance] and 0 when the keeper is already on it. Otherwise it returns (dist − the band's
    /// midpoint)/t, a signed speed-like gap from the middle of what he can reach. shoot keeps the
    /// smallest non-negative value.
    /// </summary>
    public float interceptPointDive(v3d ballPos, float t, float tolerance)
    {
        float accel = this.maxAccel();
        float topSpeed = this.maxSpeed();
        v3d position = this.getPosition(0f);
        v3d vel = this.run.vel(0f);
        v3d offset = v3d.sub(ballPos, position, true);
        offset.vz = 0f;
        float dist = v3d.length(offset);
        if (dist == 0f)
        {
            return 0f;
        }
        float minReach = 0f;
        float maxReach = 0f;
        float closingSpeed = v3d.dot(offset, vel) / dist;
        if (closingSpeed > topSpeed)
        {
            closingSpeed = topSpeed;
        }
        float accelTime = (topSpeed - closingSpeed) / accel;
        if (accelTime >= t)
        {
            maxReach = closingSpeed * t + 0.5f * accel * t * t;
        }
        else
        {
            maxReach = closingSpeed * accelTime + 0.5f * accel * accelTime * accelTime + (t - accelTime) * (closingSpeed + accel * accelTime);
        }
        if (maxReach + tolerance > dist)
        {
            accelTime = (topSpeed + closingSpeed) / accel;
            if (accelTime >= t)
            {
                minReach = closingSpeed * t - 0.5f * accel * t * t;
            }
            else
            {
                minReach = closingSpeed * accelTime - 0.5f * accel * accelTime * accelTime + (t - accelTime) * (closingSpeed - accel * accelTime);
            }
            if (minReach - tolerance < dist)
            {
                return (dist - (maxReach + minReach) / 2f) / t;
            }
        }
        return -1f;
    }

    /// <summary>
    /// Steps the projectile forward by timeStep, writes each position into the shared
    /// match.ball.posList buffer, and finds the first player who can reach the ball below 2.5 m,
    /// plus any opponent who can contest it on that same step. It returns that player, the optional
    /// challenger, the step range index0..index1 and the low samples. If the ball leaves the 104 ×
    /// 78 m box and collides before anyone reaches it, it returns the collision info with player0
    /// null instead.
    /// </summary>
    public cPlayer.cInterceptPointGenResult interceptPointGen(p3d projectile, List<cPlayer> players, float timeStep, float tolerance, string pruneUp = "")
    {
        cMatch match = this.soccerEngine.match;
        // Holds the steps low enough to be played. idxCount says how many entries are valid; the
        // rest of the 6000 slots stay zero.
        int[] idxArray = new int[6000];
        int idxCount = 0;
        v3d pos = v3d.clone(projectile.vInitPosition);
        v3d[] ballPoints = match.ball.posList;
        v3d.copy(pos, ballPoints[0]);
        cPlayer.cInterceptPointGenResult result = new cPlayer.cInterceptPointGenResult();
        cPlayer firstPlayer = null;
        int firstIndex = 0;
        cPlayer challenger = null;
        bool stillReachable = false;
        int playerCount = players.Count;
        // Pitch half-dimensions are 52 × 39 m, and samples at 2.5 m or higher are never offered to
        // players.
        float halfLength = 52f;
        float halfWidth = 39f;
        float maxHeight = 2.5f;
        // A ball that starts outside the box skips the boundary test on the first step only,
        // because the flag is cleared after that step's test.
        bool startedOutside = false;
        if (Math.Abs(pos.vx) > halfLength || Math.Abs(pos.vy) > halfWidth)
        {
            startedOutside = true;
        }
        int step = 1;
        float t = timeStep;
        while (true)
        {
            stillReachable = false;
            pos = projectile.position(t);
            if (step > 598)
            {
                result.player0 = null;
                result.collInfo = null;
                result.idxList = idxArray;
                result.ballPoints = ballPoints;
            }
            v3d.copy(pos, ballPoints[step]);
            // pruneUp names a team whose players are skipped while the ball is still rising, or
            // "both" to skip everyone. It is cleared for good once the vertical velocity is no
            // longer positive, so both teams can play the ball on its way down.
            if (pruneUp != string.Empty)
            {
                v3d vel = projectile.velocity(t);
                if (vel.vz <= 0f)
                {
                    pruneUp = string.Empty;
                }
            }
            if (Math.Abs(pos.vx) > halfLength || Math.Abs(pos.vy) > halfWidth)
            {
                if (!startedOutside)
                {
                    v3d[] segment = new v3d[]
                    {
                        ballPoints[step - 1],
                        pos
                    };
                    // Only the segment from the previous sample is tested, starting at time t −
                    // timeStep. With no collision the flight goes on.
                    cCollisionInfo collision = p3d.collidePoints(segment, match.ball, 2, true, timeStep, t - timeStep);
                    if (collision != null)
                    {
                        // A player already found takes priority: the result names that player even
                        // though the ball then went out.
                        if (firstPlayer != null)
                        {
                            result.player0 = firstPlayer;
                            result.player1 = challenger;
                            result.index0 = firstIndex;
                            result.index1 = step;
                            result.idxList = idxArray;
                            result.ballPoints = ballPoints;
                        }
                        else
                        {
                            result.player0 = null;
                            result.collInfo = collision;
                            result.idxList = idxArray;
                            result.ballPoints = ballPoints;
                        }
                        return result;
                    }
                }
            }
            startedOutside = false;
            // Samples at 2.5 m or higher are not playable and are not added to idxArray.
            if (pos.vz < maxHeight && pruneUp != "both")
            {
                idxArray[idxCount++] = step;
                for (int i = 0; i < playerCount; i++)
                {
                    cPlayer candidate = players[i];
                    // Once a first player is chosen, their teammates are skipped, so later steps
                    // can only confirm that player or find an opponent.
                    if (firstPlayer != null && candidate != firstPlayer && firstPlayer.team == candidate.team)
                    {
                        continue;
                    }
                    if (candidate.team.homeAway == pruneUp)
                    {
                        continue;
                    }
                    if (candidate.interceptPoint(pos, t, tolerance * (float)step))
                    {
                        // Slot 1 counts only when the point is inside the penalty area it defends,
                        // which is found by reversing its team's goal direction.
                        if (candidate.teamPos != 1 || this.soccerEngine.inPenaltyArea(pos, -candidate.team.goalDirection))
                        {
                            // On finding the first player, the later players at the same step are
                            // scanned. A nearer teammate who can also reach replaces them; the
                            // keeper's distance is cut by 3 m, so others must beat that. The
                            // nearest opponent who can reach becomes the challenger. Players
                            // earlier in the list had already failed at this step.
                            if (firstPlayer == null)
                            {
                                firstIndex = step;
                                stillReachable = true;
                                firstPlayer = candidate;
                                float bestDist = v3d.dist(pos, candidate.getPosition(0f));
                                if (candidate.teamPos == 1)
                                {
                                    bestDist -= 3f;
                                }
                                float bestOppDist = 10000f;
                                for (int j = i + 1; j < playerCount; j++)
                                {
                                    cPlayer other = players[j];
                                    float otherDist = v3d.dist(pos, other.getPosition(0f));
                                    if (firstPlayer.team == other.team)
                                    {
                                        if (otherDist < bestDist && other.interceptPoint(pos, t, tolerance * (float)step))
                                        {
                                            bestDist = otherDist;
                                            firstPlayer = other;
                                        }
                                    }
                                    else if (otherDist < bestOppDist && other.interceptPoint(pos, t, tolerance * (float)step))
                                    {
                                        bestOppDist = otherDist;
                                        challenger = other;
                                    }
                                }
                                if (challenger != null)
                                {
                                    break;
                                }
                            }
                            else if (candidate == firstPlayer)
                            {
                                stillReachable = true;
                            }
                            else
                            {
                                // An opponent who reaches on a later step is recorded here, but is
                                // dropped after the loop because step then exceeds firstIndex.
                                challenger = candidate;
                                break;
                            }
                        }
                    }
                }
            }
            // The loop stops when a challenger appears, when the first player can no longer reach
            // the ball, or after step 400 once a first player exists (about 26.7 s at a 1/15 s
            // step).
            if (challenger != null || (firstPlayer != null && (!stillReachable || step > 400)))
            {
                break;
            }
            t += timeStep;
            step++;
        }
        // Only a challenger found on the very step where the first player was found survives.
        // index1 marks the step where the search ended.
        if (step > firstIndex)
        {
            challenger = null;
        }
        result.player0 = firstPlayer;
        result.player1 = challenger;
        result.index0 = firstIndex;
        result.index1 = step;
        result.idxList = idxArray;
        result.ballPoints = ballPoints;
        return result;
    }

    /// <summary>
    /// Single-player version used to check a planned pass, throw or space ball. It returns hit true
    /// at the first sample below 2.5 m that this player can reach, with tolerance growing per step,
    /// or hit false once the ball crosses out of the box. It also returns the low-sample steps and
    /// the shared ballPoints buffer. There is no step cap; the loop ends only on one of those two
    /// outcomes.
    /// </summary>
    public Dictionary<string, object> interceptPointGenSingle(p3d projectile, float timeStep, float tolerance = 0f, bool pruneUp = false)
    {
        Dictionary<string, object> result;
        List<int> idxList = new List<int>();
        v3d pos = v3d.clone(projectile.vInitPosition);
        // ballPoints is match.ball.posList itself, so this overwrites the ball's stored path.
        // Callers read it before the next sampling reuses the buffer.
        v3d[] ballPoints = this.soccerEngine.match.ball.posList;
        v3d.copy(pos, ballPoints[0]);
        float halfLength = 52f;
        float halfWidth = 39f;
        float maxHeight = 2.5f;
        // Unlike interceptPointGen, the flag stays set while the ball remains outside. A ball that
        // starts off the pitch is not reported as leaving until it has come back on.
        bool startedOutside = false;
        if (Math.Abs(pos.vx) > halfLength || Math.Abs(pos.vy) > halfWidth)
        {
            startedOutside = true;
        }
        int step = 1;
        float t = timeStep;
        while (true)
        {
            pos = projectile.position(t);
            v3d.copy(pos, ballPoints[step]);
            if (pruneUp)
            {
                v3d vel = projectile.velocity(t);
                if (vel.vz <= 0f)
                {
                    pruneUp = false;
                }
            }
            if (Math.Abs(pos.vx) > halfLength || Math.Abs(pos.vy) > halfWidth)
            {
                if (!startedOutside)
                {
                    result = new Dictionary<string, object>
                    {
                        {
                            "hit",
                            false
                        },
                        {
                            "idxList",
                            idxList
                        },
                        {
                            "ballPoints",
                            ballPoints
                        }
                    };
                    break;
                }
            }
            else
            {
                startedOutside = false;
            }
            if (pos.vz < maxHeight && !pruneUp)
            {
                idxList.Add(step);
                if (this.interceptPoint(pos, t, tolerance * (float)step))
                {
                    result = new Dictionary<string, object>
                    {
                        {
                            "hit",
                            true
                        },
                        {
                            "idxList",
                            idxList
                        },
                        {
                            "ballPoints",
                            ballPoints
                        }
                    };
                    break;
                }
            }
            t += timeStep;
            step++;
        }
        return result;
    }

    /// <summary>
    /// Time for the player to reach vPoint, accelerating from the velocity component toward it up
    /// to topSpeed and then cruising. Example: accel 8, topSpeed 10, closing 0. Top speed takes
    /// 1.25 s and 6.25 m, so 20 m takes 1.25 + 13.75/10 = 2.625 s. 4 m is reached before top speed
    /// by solving 4t² = 4, which gives 1 s. The full 3D distance is used here.
    /// </summary>
    public float getInterceptPointTime(v3d vPoint)
    {
        float accel = this.maxAccel();
        float topSpeed = this.maxSpeed();
        v3d dir = v3d.sub(vPoint, this.getPosition(0f), true);
        float dist = v3d.length(dir);
        if (dist == 0f)
        {
            return 0f;
        }
        v3d.scale(dir, 1f / dist, false);
        float closingSpeed = v3d.dot(this.getVelocity(0f), dir);
        float accelTime = (topSpeed - closingSpeed) / accel;
        // A player already above topSpeed toward the point slows down instead. Negating both
        // accelTime and accel keeps the phase-distance formula valid.
        if (accelTime < 0f)
        {
            accelTime *= -1f;
            accel *= -1f;
        }
        float accelDist = accelTime * closingSpeed + 0.5f * accel * accelTime * accelTime;
        if (accelDist < dist)
        {
            return accelTime + (dist - accelDist) / topSpeed;
        }
        return (-closingSpeed + (float)Math.Sqrt((double)(closingSpeed * closingSpeed + 2f * accel * dist))) / accel;
    }

    /// <summary>
    /// Predicts where this player will be when a kick from ballPos arrives, using three rounds of
    /// fixed-point iteration. Each round takes the run position at time t and interpolates the kick
    /// speed from minSpeed at 0 m to maxSpeed at 60 m. It then solves d = v(1 − e^(−kt))/k for the
    /// flight time, with k = 0.06/ball mass. Flooring 1 − dk/v at 0.1 caps t at ln(10)/k. The
    /// player's position is returned, not the ball's.
    /// </summary>
    public v3d receiveBall(v3d ballPos, float minSpeed, float maxSpeed)
    {
        float t = 0f;
        v3d result = null;
        for (int i = 0; i < 3; i++)
        {
            result = cRun.position(this.run, t);
            v3d offset = v3d.sub(ballPos, result, true);
            float lengthXY = v3d.getLengthXY(offset);
            // Example: min 10, max 20 and 30 m give a speed of 15.
            float speed = minSpeed + lengthXY / 60f * (maxSpeed - minSpeed);
            float airFriction = 0.06f;
            float decay = airFriction / this.soccerEngine.match.ball.movement.mass;
            float factor = 1f - lengthXY * decay / speed;
            if (factor <= 0.1f)
            {
                factor = 0.1f;
            }
            t = -(float)Math.Log((double)factor) / decay;
        }
        return result;
    }

    /// <summary>
    /// Maps an attribute index to its SePlayerInfo name. The common table is checked first; after
    /// that keepers use the keeper table and others the outfield table. So index 12 names
    /// positioning for outfielders and handling for keepers. Unknown indices return an empty
    /// string.
    /// </summary>
    public string indexToName(int index, bool isKeeper)
    {
        Dictionary<int, string> common = new Dictionary<int, string>
        {
            {
                0,
                "aggression"
            },
            {
                1,
                "composure"
            },
            {
                2,
                "concentration"
            },
            {
                4,
                "pace"
            },
            {
                5,
                "strength"
            },
            {
                6,
                "aerialAbility"
            },
            {
                8,
                "leadership"
            }
        };
        Dictionary<int, string> outfield = new Dictionary<int, string>
        {
            {
                0,
                "aggression"
            },
            {
                7,
                "flair"
            },
            {
                10,
                "marking"
            },
            {
                11,
                "tackling"
            },
            {
                12,
                "positioning"
            },
            {
                13,
                "creativity"
            },
            {
                14,
                "movement"
            },
            {
                15,
                "finishing"
            },
            {
                16,
                "dribbling"
            },
            {
                17,
                "longshots"
            },
            {
                18,
                "crossing"
            },
            {
                19,
                "control"
            },
            {
                20,
                "longPassing"
            },
            {
                21,
                "passing"
            },
            {
                22,
                "corners"
            },
            {
                23,
                "freekicks"
            },
            {
                24,
                "penalties"
            },
            {
                25,
                "stamina"
            },
            {
                27,
                "workrate"
            }
        };
        Dictionary<int, string> keeper = new Dictionary<int, string>
        {
            {
                10,
                "commandOfArea"
            },
            {
                11,
                "distribution"
            },
            {
                12,
                "handling"
            },
            {
                13,
                "oneOnOnes"
            },
            {
                14,
                "shotStopping"
            },
            {
                15,
                "positioning"
            },
            {
                16,
                "savingPenalties"
            }
        };
        if (common.ContainsKey(index))
        {
            return common[index];
        }
        Dictionary<int, string> lookup = outfield;
        if (isKeeper)
        {
            lookup = keeper;
        }
        if (lookup.ContainsKey(index))
        {
            return lookup[index];
        }
        return string.Empty;
    }

    /// <summary>
    /// Divides the rating by 20, then raises it to the skew power; ratings above 20 give results
    /// above 1.
    /// </summary>
    public float skewAttribute(float attr, float skew)
    {
        attr /= 20f;
        return (float)Math.Pow((double)attr, (double)skew);
    }

    /// <summary>
    /// Freshness = fitness/100 − (1 − minFreshness)·workDone, with minFreshness 0.82–0.85 by
    /// stamina (0.96 for slot 1) and workDone capped at 1. Example: fitness 100, stamina 1 and
    /// workDone 1 give 1 − 0.15 = 0.85. The result never drops below 0.2 and is reported to match
    /// stats.
    /// </summary>
    public void calcFreshness()
    {
        float minFreshness = 0.82f + 0.030000031f * this.attributes.stamina;
        if (this.teamPos == 1)
        {
            minFreshness = 0.96f;
        }
        if (this.workDone > 1f)
        {
            this.workDone = 1f;
        }
        this.freshness = this.attributes.fitness / 100f - (1f - minFreshness) * this.workDone;
        if (this.freshness < 0.2f)
        {
            this.freshness = 0.2f;
        }
        this.soccerEngine.matchStats.updateFitness(this.team.homeAway, this.playerNum, this.getFitness());
    }

    /// <summary>
    /// Adds timeTaken/5000 × effort⁴, so full effort for 50 s adds 0.01 and half effort adds 1/16
    /// of that. effort is cleared afterwards, so only the next move sets it again.
    /// </summary>
    public void updateWorkdone(float timeTaken)
    {
        float workScale = 5000f;
        this.workDone += timeTaken / workScale * (float)Math.Pow((double)this.effort, 4.0);
        this.effort = 0f;
    }

    /// <summary>
    /// Turns a freshness loss into workDone. calcFreshness subtracts (1 − minFreshness)·workDone,
    /// so adding amount/(1 − minFreshness) lowers freshness by amount, unless the cap of 1 cuts it
    /// short. Example: stamina 0 gives a divisor of 0.18, so a 0.09 hit adds 0.5.
    /// </summary>
    public void injuryFreshness(float amount)
    {
        float minFreshness = 0.82f + 0.030000031f * this.attributes.stamina;
        this.workDone += amount / (1f - minFreshness);
    }

    /// <summary>
    /// Table from fitness 0–100 to freshness, with the points 78.5 → 0.85, 85 → 0.92 and 100 → 1.
    /// </summary>
    public float fitnessToFreshness(float fitness)
    {
        float[] data = new float[]
        {
            0f,
            0f,
            78.5f,
            0.85f,
            85f,
            0.92f,
            100f,
            1f
        };
        float result = cGameutil.scoreFromArray(fitness, data);
        return result;
    }

    /// <summary>
    /// Uses the points of fitnessToFreshness with each pair swapped, mapping freshness back onto
    /// the 0–100 fitness scale.
    /// </summary>
    public float getFitness()
    {
        float[] data = new float[]
        {
            0f,
            0f,
            0.85f,
            78.5f,
            0.92f,
            85f,
            1f,
            100f
        };
        float result = cGameutil.scoreFromArray(this.freshness, data);
        return result;
    }

    /// <summary>
    /// Base acceleration is 8–10 m/s² from an equal mix of pace and strength, scaled by 0.4 +
    /// 0.6·freshness. Example: pace 0.6 and strength 0.4 give 9.0, which becomes 9 × 0.88 = 7.92 at
    /// freshness 0.8.
    /// </summary>
    public float maxAccel()
    {
        int minAccel = 8;
        int topAccel = 10;
        float paceWeight = 0.5f;
        float minFreshFactor = 0.4f;
        float accel = (float)minAccel + (float)(topAccel - minAccel) * (this.attributes.pace * paceWeight + this.attributes.strength * (1f - paceWeight));
        accel *= minFreshFactor + (1f - minFreshFactor) * this.freshness;
        return accel;
    }

    /// <summary>
    /// Top speed is 8.5–11 m/s by pace, scaled by 0.6 + 0.4·freshness. Pace 0.5 gives 9.75 m/s at
    /// full freshness and 7.8 m/s at freshness 0.5.
    /// </summary>
    public float maxSpeed()
    {
        float minTopSpeed = 8.5f;
        int maxTopSpeed = 11;
        float minFreshFactor = 0.6f;
        float speed = minTopSpeed + (float)(maxTopSpeed - minTopSpeed) * this.attributes.pace;
        return speed * (minFreshFactor + (1f - minFreshFactor) * this.freshness);
    }

    /// <summary>
    /// Dribble speed is 80–90% of maxSpeed by dribbling skill, then multiplied by freshness again
    /// on top of the freshness already in maxSpeed.
    /// </summary>
    public float dribbleSpeed()
    {
        float minFactor = 0.8f;
        float maxFactor = 0.9f;
        return this.maxSpeed() * (minFactor + (maxFactor - minFactor) * this.attributes.dribbling) * this.freshness;
    }

    /// <summary>
    /// Ranges from 2 m with no skill down to 0.5 m when dribbling and freshness are both 1. dribble
    /// adds it to the forward speed to place each touch.
    /// </summary>
    public float dribbleKickLength()
    {
        float minLength = 0.5f;
        float maxLength = 2f;
        return maxLength - (maxLength - minLength) * this.attributes.dribbling * this.freshness;
    }

    /// <summary>
    /// The error radius goes from 3 m down to 1.2 m as dribbling × freshness reaches 1; dribble
    /// caps it at the kick length.
    /// </summary>
    public float dribbleError()
    {
        float minError = 1.2f;
        float maxError = 3f;
        return maxError - (maxError - minError) * this.attributes.dribbling * this.freshness;
    }

    /// <summary>
    /// Writes the restorable fields into oldState when one is given, passing its run as the
    /// cRun.copy target, or into a new cPlayerState. startPosition, startVelocity, playerMoved,
    /// type and effort are not stored; loadState rebuilds the first two from the run.
    /// </summary>
    public cPlayerState saveState(cPlayerState oldState)
    {
        cPlayerState state = oldState;
        if (state == null)
        {
            state = new cPlayerState();
        }
        state.playerNum = this.playerNum;
        state.teamPos = this.teamPos;
        if (oldState != null)
        {
            state.run = cRun.copy(this.run, state.run);
        }
        else
        {
            state.run = cRun.copy(this.run, null);
        }
        state.deadTime = this.deadTime;
        state.freshness = this.freshness;
        state.startTime = this.startTime;
        state.formSuccess = this.formSuccess;
        state.formTries = this.formTries;
        state.formAddons = this.formAddons;
        state.workDone = this.workDone;
        state.blockerNum = this.blockerNum;
        state.debugMarkee = this.debugMarkee;
        state.debugMarkSort = this.debugMarkSort;
        return state;
    }

    /// <summary>
    /// Restores a snapshot made by saveState. The run comes from cRun.copy with a null target, the
    /// start position and velocity are read from it at time 0, and playerMoved is cleared so a new
    /// run can be set.
    /// </summary>
    public void loadState(cPlayerState state)
    {
        this.playerNum = state.playerNum;
        this.teamPos = state.teamPos;
        this.run = cRun.copy(state.run, null);
        this.startPosition = cRun.position(this.run, 0f);
        this.startVelocity = cRun.velocity(this.run, 0f, false);
        this.deadTime = state.deadTime;
        this.freshness = state.freshness;
        this.playerMoved = false;
        this.startTime = state.startTime;
        this.formSuccess = state.formSuccess;
        this.formTries = state.formTries;
        this.formAddons = state.formAddons;
        this.workDone = state.workDone;
        this.blockerNum = state.blockerNum;
        this.debugMarkee = state.debugMarkee;
        this.debugMarkSort = state.debugMarkSort;
    }

    /// <summary>
    /// Moves on to the next state. The position and velocity reached nextStateInterval into the
    /// current run start a new run. Per-state flags and marks are reset, and type is recomputed for
    /// the new teamPos so updateForm follows the right role.
    /// </summary>
    public void prepareNextState(float nextStateInterval, int teamPos)
    {
        this.startPosition = cRun.position(this.run, nextStateInterval);
        this.startVelocity = cRun.vel(this.run, nextStateInterval);
        this.run = new cRun(this.startPosition, this.startVelocity, 0f, null);
        this.playerMoved = false;
        this.debugMarkSort = 0;
        this.debugMarkee = 0;
        this.blockerNum = 0;
        this.teamPos = teamPos;
        this.type = this.getPlayerType();
    }

    public v3d getPosition(float interval = 0f)
    {
        return cRun.position(this.run, interval);
    }

    public v3d getStartPosition()
    {
        return this.startPosition;
    }

    public v3d getVelocity(float interval)
    {
        return cRun.vel(this.run, interval);
    }

    public void setStartPosition(v3d vStart)
    {
        this.startPosition = vStart;
    }

    public void setTeamPos(int teamPos)
    {
        this.teamPos = teamPos;
    }

    /// <summary>
    /// Accepts only the first run per state; later calls do nothing until removeRun or
    /// prepareNextState resets playerMoved. The replaced run is kept in oldRun.
    /// </summary>
    public void setRun(cRun run)
    {
        if (!this.playerMoved)
        {
            this.oldRun = this.run;
            this.run = run;
            this.playerMoved = true;
            this.runFromFormation = false;
        }
    }

    /// <summary>
    /// Puts back the run saved by the last accepted setRun and reopens the player for a new run. It
    /// does nothing while oldRun is null. interceptFreeBallNew, shoot and keeperDive call it before
    /// overriding a player's movement.
    /// </summary>
    public void removeRun()
    {
        if (this.oldRun != null)
        {
            this.run = this.oldRun;
            this.playerMoved = false;
            this.runFromFormation = false;
        }
    }

    public bool hasRun()
    {
        return this.playerMoved;
    }

    /// <summary>
    /// Plans a run from startPosition to v at ground level and installs it through setRun.
    /// Transition 1 moves at exactSpeed. Any other positive transition arrives in time seconds,
    /// with exactSpeed read back from the last section. Transition 0 sets startPosition to v and
    /// stands still. Returns the run length (at least 0.1 s), or 0 if the player already moved.
    /// </summary>
    public float move(v3d v, int transition = 0, float exactSpeed = 9f, float time = 0f, float stopAtEnd = 0f)
    {
        v3d start = this.startPosition;
        v3d target = v3d.flattenZ(v, true);
        float runTime = time;
        cRun newRun = null;
        if (!this.playerMoved)
        {
            if (transition > 0)
            {
                if (transition == 1)
                {
                    newRun = cMovement.moveBySpeed(start, target, exactSpeed, this.startVelocity, this.maxAccel());
                }
                else
                {
                    newRun = cMovement.moveByTime(start, target, time, this.startVelocity, this.maxAccel());
                    exactSpeed = v3d.length(newRun.sections[newRun.numSections - 1].vel);
                }
                this.effort = exactSpeed / this.maxSpeed();
                if (this.effort > 1f)
                {
                    this.effort = 1f;
                }
            }
            else
            {
                v3d.set(this.startPosition, v.vx, v.vy, 0f);
                newRun = new cRun(this.startPosition, new v3d(0f, 0f, 0f), 0f, null);
            }
            this.setRun(newRun);
            if (stopAtEnd > 0f)
            {
                cRun.stopAtEnd(this.run, stopAtEnd);
            }
            // newRun is the run now installed, since setRun accepts it while playerMoved is false,
            // so stopAtEnd's edit shows in newRun.stop.
            runTime = newRun.stop;
            if (runTime == 0f)
            {
                runTime = 0.1f;
            }
            return runTime;
        }
        return 0f;
    }

    /// <summary>
    /// Moves at exactSpeed but stretches the run to last at least minTime. For example, a 1.2 s run
    /// with minTime 2 is scaled by 2/1.2 and 2 is returned. A 0 from move, because the player
    /// already moved, is passed through.
    /// </summary>
    public float moveScaled(v3d v, float exactSpeed, float minTime)
    {
        float runTime = this.move(v, 1, exactSpeed, 0f, 0f);
        if (runTime > 0f && runTime < minTime)
        {
            cRun.scale(this.run, minTime / runTime);
            runTime = minTime;
        }
        return runTime;
    }

    public float getRunEndTime()
    {
        float result = 0f;
        if (this.run != null)
        {
            result = this.run.stop;
        }
        return result;
    }

    /// <summary>
    /// Installs a 0.1 s standing run at the start position. Like any setRun, it is ignored if the
    /// player already moved.
    /// </summary>
    public float standStill()
    {
        float duration = 0.1f;
        cRun stillRun = cMovement.standStill(this.startPosition, duration);
        this.setRun(stillRun);
        return duration;
    }

    /// <summary>
    /// Jogs toward the tunnel, or toward the team's bench or substitute entrance chosen by
    /// dirIndex, and returns move's run time.
    /// </summary>
    public float leavePitch(string type)
    {
        float result = 0f;
        v3d destination = null;
        int dirIndex = this.team.dirIndex;
        float speed = this.jogSpeed;
        if (type == "tunnel")
        {
            destination = this.soccerEngine.places.tunnel;
        }
        else if (type == "bench")
        {
            destination = this.soccerEngine.places.bench[dirIndex];
        }
        else if (type == "subEntrance")
        {
            destination = this.soccerEngine.places.subEntrance[dirIndex];
        }
        result = this.move(destination, 1, speed, 0f, 0f);
        return result;
    }

    /// <summary>
    /// True only strictly inside the 104 × 78 m field centred on the origin; points on a line count
    /// as off.
    /// </summary>
    public bool isOnPitch(v3d pos)
    {
        float halfLength = 52f;
        float halfWidth = 39f;
        return pos.vx > -halfLength && pos.vy > -halfWidth && pos.vx < halfLength && pos.vy < halfWidth;
    }

    /// <summary>
    /// For "aerial" returns (2·aerialAbility + strength + 4·heightScore)/7, where heightScore is
    /// limitRange of height over 1.5–2. Example: 0.8, 0.6 and 0.5 give 0.6. Any other role rates
    /// 0.5.
    /// </summary>
    public float ratePlayerForRole(string role)
    {
        float result = 0.5f;
        if (role == "aerial")
        {
            result = this.attributes.aerialAbility * 2f + this.attributes.strength;
            result = (result + cGameutil.limitRange(this.attributes.height, 1.5f, 2f, 0f, 1f) * 4f) / 7f;
        }
        return result;
    }

    /// <summary>
    /// Installs cRun.copy of the given run through setRun, so the one-run-per-state rule applies.
    /// </summary>
    public void followMovement(cRun run)
    {
        cRun copy = cRun.copy(run, null);
        this.setRun(copy);
    }

    /// <summary>
    /// Plays a set piece by type. An indirect kick takes a pass or long ball from the free-kick
    /// path of selectAction, falling back to a ground pass to the nearest teammate. A wide kick
    /// crosses into the box, or makes that same short pass when nobody is there. A direct kick
    /// shoots with specialType 2. An unknown type returns null.
    /// </summary>
    public cPlayResult freeKick(string type, Dictionary<string, object> options = null)
    {
        cPlayResult result = null;
        if (options == null)
        {
            options = new Dictionary<string, object>();
        }
        List<int> ignorePlayers = null;
        if (options.ContainsKey("ignorePlayers"))
        {
            ignorePlayers = (List<int>)options["ignorePlayers"];
        }
        Dictionary<string, object> choice = null;
        if (type == "freeKickIndirect")
        {
            choice = this.selectAction(2, ignorePlayers);
            choice.Add("freeKick", true);
            // Action 1 is played as a pass and 10 as a long ball; anything else, including a
            // fallback dribble, becomes the short pass below.
            if ((int)choice["action"] == 1)
            {
                result = this.pass(choice);
            }
            else if ((int)choice["action"] == 10)
            {
                result = this.longBall(choice);
            }
            else
            {
                v3d position = this.getPosition(0f);
                // getClosePlayer excludes the kicker's own number, so the ball always goes to
                // someone else.
                int closePlayer = this.team.getClosePlayer(position, 0f, new List<int>
                {
                    this.playerNum
                });
                cPlayer kickReceiver = this.team.players[closePlayer];
                choice = new Dictionary<string, object>
                {
                    {
                        "action",
                        1
                    },
                    {
                        "kickReceiver",
                        kickReceiver
                    },
                    {
                        "kickType",
                        this.soccerEngine.matchSetup.kick.place
                    },
                    {
                        "alongGround",
                        true
                    },
                    {
                        "minVelocity",
                        false
                    },
                    {
                        "success",
                        true
                    }
                };
                result = this.pass(choice);
            }
        }
        else if (type == "freeKickWide")
        {
            // crossBall returns null when no teammate stands in the target area.
            choice = this.crossBall(13f);
            if (choice != null)
            {
                choice.Add("freeKick", true);
                result = this.longBall(choice);
            }
            else
            {
                v3d position = this.getPosition(0f);
                int closePlayer = this.team.getClosePlayer(position, 0f, new List<int>
                {
                    this.playerNum
                });
                cPlayer kickReceiver = this.team.players[closePlayer];
                choice = new Dictionary<string, object>
                {
                    {
                        "action",
                        1
                    },
                    {
                        "kickReceiver",
                        kickReceiver
                    },
                    {
                        "kickType",
                        this.soccerEngine.matchSetup.kick.place
                    },
                    {
                        "alongGround",
                        true
                    },
                    {
                        "minVelocity",
                        false
                    },
                    {
                        "success",
                        true
                    }
                };
                result = this.pass(choice);
            }
        }
        else if (type == "freeKickDirect")
        {
            Dictionary<string, object> info = new Dictionary<string, object>
            {
                {
                    "specialType",
                    2
                },
                {
                    "ignorePlayers",
                    ignorePlayers
                }
            };
            result = this.shoot(info);
        }
        return result;
    }

    /// <summary>
    /// Vector from the ball, not the player, to the centre of the goal this team attacks at x =
    /// 52·goalDirection.
    /// </summary>
    public v3d getVecToGoal()
    {
        cTeam myTeam = this.team;
        int goalDirection = myTeam.goalDirection;
        float halfLength = 52f;
        v3d goal = new v3d(halfLength * (float)goalDirection, 0f, 0f);
        v3d ballPos = this.soccerEngine.match.ball.getPosition(0f);
        v3d toGoal = v3d.sub(goal, ballPos, true);
        return toGoal;
    }

    /// <summary>
    /// Gathers candidate actions and picks one. Each get*Score helper adds a cDecisionScore and may
    /// raise highScore[0], a running maximum that later helpers check in order to skip themselves.
    /// With specialShotType 2 only back pass, pass and long ball are scored, the long ball only
    /// when engineState is not 6 or nothing else qualified. Otherwise a control response comes
    /// first, then a hold, then the full open-play set.
    /// </summary>
    public Dictionary<string, object> selectAction(int specialShotType, List<int> ignore = null)
    {
        cMatch match = this.soccerEngine.match;
        v3d vecToGoal = this.getVecToGoal();
        v3d ballPos = match.ball.getPosition(0f);
        cTeam otherTeam = this.team.getOtherTeam();
        List<cPlayer.cDecisionScore> scores = new List<cPlayer.cDecisionScore>();
        float[] highScore = new float[]
        {
            0f
        };
        // Control is skipped on the free-kick path and for slot 1. A non-null answer from
        // checkBallControl is returned at once, bypassing all scoring.
        if (specialShotType != 2 && this.teamPos != 1)
        {
            Dictionary<string, object> control = this.checkBallControl();
            if (control != null)
            {
                return control;
            }
        }
        if (specialShotType == 2)
        {
            this.getBackPassScore(scores, highScore);
            this.getBestPassScore(scores, highScore);
            if (match.engineState != 6 || scores.Count == 0)
            {
                this.getLongBallScore(scores, specialShotType, highScore);
            }
        }
        else if (!this.getHoldBallScore(scores, highScore))
        {
            bool inRange = this.inShootingRange(ballPos, vecToGoal);
            this.getBestPassScore(scores, highScore);
            this.getLongBallScore(scores, specialShotType, highScore);
            bool dribbleClear = this.getDribbleScore(scores, inRange, vecToGoal, highScore);
            v3d keeperPos = otherTeam.teamPos[1].getPosition(0f);
            float keeperDist = v3d.dist(ballPos, keeperPos);
            // A shot is scored only when dribbling is not clear, the ball is within 15 m of the
            // goal centre, or the opposing keeper is within 8 m of the ball.
            if (!dribbleClear || v3d.length(vecToGoal) < 15f || keeperDist < 8f)
            {
                this.getShotScore(scores, inRange, specialShotType, highScore);
            }
            this.getStandoffScore(scores, highScore);
            if (this.teamPos == 1)
            {
                this.getCatchBallScore(scores);
            }
            // Sorting here lets the space-ball helper run only when the leader is not a shot (5),
            // and the back-pass helper only when it is not a hold (11).
            scores.Sort((cPlayer.cDecisionScore x, cPlayer.cDecisionScore y) => y.score.CompareTo(x.score));
            if ((int)scores[0].options["action"] != 5)
            {
                this.getSpaceBallScore(scores, highScore);
            }
            if ((int)scores[0].options["action"] != 11)
            {
                this.getBackPassScore(scores, highScore);
            }
        }
        scores.Sort((cPlayer.cDecisionScore x, cPlayer.cDecisionScore y) => y.score.CompareTo(x.score));
        // Concentration sets random noise of 0–3 added to each positive score, with none at
        // concentration 1. Scores here run from 1 for the fallback dribble up to millions for
        // shots, so the noise only reorders options within 3 of each other.
        float minNoise = 0f;
        float maxNoise = 3f;
        float noise = maxNoise - (maxNoise - minNoise) * this.attributes.concentration;
        int count = scores.Count;
        float bestScore = 0f;
        int bestIndex = -1;
        for (int i = 0; i < count; i++)
        {
            float score = scores[i].score;
            if (score > 0f)
            {
                score += this.soccerEngine.rand.Float() * noise;
                if (score > bestScore)
                {
                    bestScore = score;
                    bestIndex = i;
                }
            }
        }
        // When nothing scored above 0, for example an empty list on the free-kick path, the player
        // dribbles along findBestDribble's direction.
        if (bestScore > 0f)
        {
            Dictionary<string, object> options = scores[bestIndex].options;
            if (options != null)
            {
                return options;
            }
        }
        else
        {
            v3d direction = this.findBestDribble();
            return new Dictionary<string, object>
            {
                {
                    "action",
                    2
                },
                {
                    "direction",
                    direction
                }
            };
        }
        // Reached only when the winning entry has null options.
        return null;
    }

    /// <summary>
    /// Picks a dribble direction in the attacking frame, where x points at the opponent goal, and
    /// converts it back at the end. Opponents within 15 m (5 m near goal) that are level or ahead
    /// and pass the side tests are sorted by angle from the left. The widest gap wins, including
    /// left-to-first and last-to-right. A gap of at least 60° (twice minGap) sends the player down
    /// its middle; otherwise he turns toward the side with the larger edge gap.
    /// </summary>
    public v3d findBestDribble()
    {
        cMatch match = this.soccerEngine.match;
        float pitchLength = 104f;
        float pitchWidth = 78f;
        float halfLength = pitchLength / 2f;
        float halfWidth = pitchWidth / 2f;
        int goalDirection = this.team.goalDirection;
        v3d myPos = v3d.pitchPos(goalDirection, this.getPosition(0f), false);
        float searchRadius = 15f;
        float minGap = 0.5235988f;
        if (halfLength - myPos.vx < 18f)
        {
            searchRadius = 5f;
        }
        v3d forward = new v3d(1f, 0f, 0f);
        v3d dir = forward;
        v3d left = v3d.rotateXY(forward, 1.5707964f, true);
        v3d right = v3d.rotateXY(forward, -1.5707964f, true);
        // Beyond x = 24 in the attacking frame, the default aims at the goal centre instead of
        // straight ahead.
        if (myPos.vx > halfWidth - 15f)
        {
            dir = v3d.normalize(v3d.sub(new v3d(halfLength, 0f, 0f), myPos, false), false);
        }
        // Opponents are taken from the team not currently in play.
        cTeam opponents = match.teams[this.soccerEngine.otherTeam(match.teamInPlay)];
        List<int> playersInCircle = opponents.getPlayersInCircle(this.getPosition(0f), searchRadius, new List<int>());
        List<cPlayer.cOpponent> ahead = new List<cPlayer.cOpponent>();
        int count = playersInCircle.Count;
        for (int i = 0; i < count; i++)
        {
            int oppNum = playersInCircle[i];
            v3d oppPos = v3d.pitchPos(goalDirection, opponents.players[oppNum].getPosition(0f), false);
            if (oppPos.vx >= myPos.vx)
            {
                v3d offset = v3d.sub(myPos, oppPos, true);
                if (v3d.xyDirectionTo(left, offset) >= 0f && v3d.xyDirectionTo(right, offset) <= 0f)
                {
                    ahead.Add(new cPlayer.cOpponent(offset, v3d.angleTo(left, offset), oppNum));
                }
            }
        }
        if (ahead.Count > 0)
        {
            float bestGap = 0f;
            float gapStart = 0f;
            float prevAngle = 0f;
            ahead.Sort((cPlayer.cOpponent x, cPlayer.cOpponent y) => x.angle.CompareTo(y.angle));
            float gap = 0f;
            float firstAngle = ahead[0].angle;
            for (int j = 0; j < ahead.Count; j++)
            {
                gap = ahead[j].angle - prevAngle;
                if (gap > bestGap)
                {
                    bestGap = gap;
                    gapStart = prevAngle;
                }
                prevAngle = ahead[j].angle;
            }
            gap = v3d.angleTo(ahead[ahead.Count - 1].pos, right);
            float lastGap = gap;
            if (gap > bestGap)
            {
                bestGap = gap;
                gapStart = ahead[ahead.Count - 1].angle;
            }
            if (bestGap >= minGap * 2f)
            {
                float rads = gapStart + bestGap / 2f;
                // The gap middle is an angle measured from the left vector; rotating left by 2π −
                // rads and negating y turns it into a direction.
                dir = v3d.rotateXY(left, 6.2831855f - rads, true);
                dir.vy = -dir.vy;
            }
            else
            {
                if (lastGap > firstAngle)
                {
                    dir = right;
                }
                else
                {
                    dir = left;
                }
                dir.vy *= -1f;
            }
        }
        return v3d.pitchPos(goalDirection, dir, false);
    }

    /// <summary>
    /// Chooses where to push a first touch. With no opponent within 11 m (5 m near goal) it aims at
    /// the goal centre. Otherwise it picks the middle of the widest angular gap around the full
    /// circle; adding π to atan2 maps bearings into 0–2π, and the last gap wraps round to the
    /// first. Example: one opponent at bearing a gives a 2π gap starting at a, so the touch goes at
    /// a + π, straight away from him.
    /// </summary>
    public v3d findBestControl()
    {
        cMatch match = this.soccerEngine.match;
        float pitchLength = 104f;
        float halfLength = pitchLength / 2f;
        int goalDirection = this.team.goalDirection;
        v3d myPos = v3d.pitchPos(goalDirection, this.getPosition(0f), false);
        float searchRadius = 11f;
        if (halfLength - myPos.vx < 18f)
        {
            searchRadius = 5f;
        }
        v3d dir = v3d.normalize(v3d.sub(new v3d(halfLength, 0f, 0f), myPos, false), false);
        cTeam opponents = match.teams[this.soccerEngine.otherTeam(match.teamInPlay)];
        List<int> playersInCircle = opponents.getPlayersInCircle(this.getPosition(0f), searchRadius, new List<int>());
        List<float> angles = new List<float>();
        int count = playersInCircle.Count;
        for (int i = 0; i < count; i++)
        {
            int oppNum = playersInCircle[i];
            v3d oppPos = v3d.pitchPos(goalDirection, opponents.players[oppNum].getPosition(0f), false);
            v3d offset = v3d.sub(myPos, oppPos, true);
            angles.Add((float)Math.Atan2((double)offset.vy, (double)offset.vx) + 3.1415927f);
        }
        if (angles.Count > 0)
        {
            float bestGap = 0f;
            float gapStart = 0f;
            float prevAngle = 0f;
            angles.Sort((float x, float y) => x.CompareTo(y));
            float gap = 0f;
            float firstAngle = angles[0];
            for (int j = 0; j < angles.Count; j++)
            {
                gap = angles[j] - prevAngle;
                if (gap > bestGap)
                {
                    bestGap = gap;
                    gapStart = prevAngle;
                }
                prevAngle = angles[j];
            }
            gap = 6.2831855f - angles[angles.Count - 1] + firstAngle;
            if (gap > bestGap)
            {
                bestGap = gap;
                gapStart = angles[angles.Count - 1];
            }
            float angle = gapStart + bestGap / 2f;
            dir = new v3d((float)Math.Cos((double)angle), (float)Math.Sin((double)angle), 0f);
        }
        return v3d.pitchPos(goalDirection, dir, false);
    }

    public float getMaxPassSpeed()
    {
        return this.soccerEngine.matchSetup.kick.place.max;
    }

    /// <summary>
    /// Builds and precomputes a projectile from the ball toward vPoint, first releasing the ball
    /// from any player holding it. Speed grows linearly from speedRange.min at 0 m to max at 60 m,
    /// so a 10–20 range over 30 m gives 15, along the horizontal direction. The velocity is rotated
    /// by launchAngle when that is positive. Friction and air friction are only set when positive.
    /// </summary>
    public p3d calcKick(v3d vPoint, cRange speedRange, float launchAngle = 0.5235988f, float friction = 0f, float airFriction = 0f)
    {
        cMatch match = this.soccerEngine.match;
        cBall ball = match.ball;
        if (ball.player != null)
        {
            ball.move(ball.player.getPosition(0f));
            ball.player = null;
        }
        v3d ballPos = ball.getPosition(0f);
        // A target on top of the ball is nudged 1 cm in x and y so the direction is not a zero
        // vector; this also changes the caller's vPoint.
        if (Math.Abs(vPoint.vx - ballPos.vx) < 0.001f && Math.Abs(vPoint.vy - ballPos.vy) < 0.001f)
        {
            vPoint.vx += 0.01f;
            vPoint.vy += 0.01f;
        }
        v3d target = new v3d(vPoint.vx, vPoint.vy, 0f);
        v3d start = v3d.clone(ball.getPosition(0f));
        v3d velocity = v3d.sub(target, start, true);
        velocity.vz = 0f;
        float dist = v3d.length(velocity);
        float speed = speedRange.min + dist / 60f * (speedRange.max - speedRange.min);
        v3d.normalize(velocity, false);
        v3d.scale(velocity, speed, false);
        if (launchAngle > 0f)
        {
            v3d.rotateZ(velocity, launchAngle, false);
        }
        p3d projectile = new p3d(start, velocity);
        if (friction > 0f)
        {
            projectile.setFriction(friction, 0f);
        }
        if (airFriction > 0f)
        {
            projectile.setAirFriction(airFriction);
        }
        projectile.preCalcSections(false, false);
        return projectile;
    }

    /// <summary>
    /// Chooses a launch velocity at the given angle so the ball covers the horizontal distance
    /// start→end. The drag-free range d = v² sin2θ/g gives v = √(4.905·d/(sinθ cosθ)) with g =
    /// 9.81. The flight time 2v sinθ/g sets how much drag 0.25 shortens travel, and horizontal
    /// speed is raised to make up for it. Example: 30 m at 30° gives v ≈ 18.4, vertical 9.2, 1.88
    /// s, travel factor ≈ 1.5 and horizontal speed 20. The projectile starts from the ball.
    /// </summary>
    public p3d calcKickFromAngle(float angle, v3d start, v3d end)
    {
        v3d offset = v3d.sub(end, start, true);
        offset.vz = 0f;
        float dist = v3d.length(offset);
        float sinA = (float)Math.Sin((double)angle);
        float cosA = (float)Math.Cos((double)angle);
        float speed = (float)Math.Sqrt((double)(4.905f * dist / (sinA * cosA)));
        float vertSpeed = speed * sinA;
        float flightTime = vertSpeed * 2f / 9.81f;
        float drag = 0.25f;
        float travelFactor = (1f - (float)Math.Pow((double)(float)Math.Exp(1.0), (double)(-drag * flightTime))) / drag;
        float horizSpeed = dist / travelFactor;
        v3d velocity = v3d.scale(offset, horizSpeed / dist, true);
        velocity.vz = vertSpeed;
        return this.calcFreeBall(velocity);
    }

    /// <summary>
    /// Creates a projectile from the ball's current position with the given velocity, and detaches
    /// the ball from any player.
    /// </summary>
    public p3d calcFreeBall(v3d velocity)
    {
        cMatch match = this.soccerEngine.match;
        cBall ball = match.ball;
        v3d start = v3d.clone(ball.getPosition(0f));
        p3d projectile = new p3d(start, velocity);
        projectile.preCalcSections(false, false);
        ball.player = null;
        return projectile;
    }

    /// <summary>
    /// Scores ground passes to teammates within 25 m, aiming where receiveBall predicts each one
    /// will be. The score adds a pass-length value and a forward-gain term by passing style, plus a
    /// width term by attacking style in the middle of the pitch. Only candidates at least as good
    /// as the best so far are simulated, and one is kept only if no opponent intercepts. The winner
    /// becomes action 1 scored ×20, and highScore[0] is set to that score outright.
    /// </summary>
    public void getBestPassScore(List<cPlayer.cDecisionScore> decisionScores, float[] highScore)
    {
        float upfieldDirect = 10f;
        float downfieldDirect = -10f;
        float upfieldOther = 10f;
        float downfieldOther = -10f;
        float distWeight = 1f;
        float sideWeight = 30f;
        float spaceWeight = 0.25f;
        cMatch match = this.soccerEngine.match;
        float searchRadius = 25f;
        cTeam myTeam = this.team;
        cTeam otherTeam = myTeam.getOtherTeam();
        v3d position = this.getPosition(0f);
        float bestScore = 0f;
        float score = 0f;
        cPlayer kickReceiver = null;
        v3d receiverTarget = null;
        cRange place = this.soccerEngine.matchSetup.kick.place;
        cTactics teamTactics = this.soccerEngine.match.getTeamTactics(this.team.homeAway, true);
        cInstructions inst = teamTactics.inst;
        int passingstyleid = inst.passingstyleid;
        int attackingstyle = inst.attackingstyle;
        float halfLength = 52f;
        float halfWidth = 39f;
        int goalDirection = this.team.goalDirection;
        v3d myPos = v3d.pitchPos(goalDirection, position, true);
        // 0 at the team's own goal line and 1 at the opponent's, in the attacking frame.
        float fieldProgress = (myPos.vx + halfLength) / (halfLength * 2f);
        List<cPlayer> candidates = myTeam.GetPlayersInCircle(position, searchRadius);
        int count = candidates.Count;
        float timeStep = 0.0666666f;
        bool protectLead = false;
        // When leading by 5 or more, or by 2 or more after 5100 s, forward gain is zeroed for
        // passers beyond x = −25, so progress adds nothing to the score.
        int goalDifference = this.team.getGoalDifference();
        if (goalDifference > 4 || (match.time > 5100f && goalDifference > 1))
        {
            protectLead = true;
        }
        for (int i = 0; i < count; i++)
        {
            cPlayer receiver = candidates[i];
            if (receiver == null || receiver.playerNum == this.playerNum)
            {
                continue;
            }
            v3d target = receiver.receiveBall(position, place.min, place.max);
            score = 0f;
            float passDist = v3d.dist(target, position);
            v3d targetPos = v3d.pitchPos(goalDirection, target, true);
            float distScore = 0f;
            float forwardGain = targetPos.vx - myPos.vx;
            if (protectLead && myPos.vx > -25f)
            {
                forwardGain = 0f;
            }
            switch (passingstyleid)
            {
                // Example for the downfield table: a pass 5 m back from fieldProgress 0 reads −2,
                // so distScore −= (−5)(−2), a 10-point penalty. Between 0.35 and 0.8 the table is
                // 0 and a back pass costs nothing extra.
                case 1:
                    distScore = cGameutil.scoreFromArray(passDist, this.passDistShort);
                    if (forwardGain > 0f)
                    {
                        distScore += forwardGain * cGameutil.scoreFromArray(fieldProgress, this.upfieldShort);
                    }
                    else
                    {
                        distScore -= forwardGain * cGameutil.scoreFromArray(fieldProgress, this.downfieldShort);
                    }
                    break;
                case 2:
                    distScore = cGameutil.scoreFromArray(passDist, this.passDistMixed);
                    if (forwardGain > 0f)
                    {
                        distScore += forwardGain * cGameutil.scoreFromArray(fieldProgress, this.upfieldMixed);
                    }
                    else
                    {
                        distScore -= forwardGain * cGameutil.scoreFromArray(fieldProgress, this.downfieldMixed);
                    }
                    break;
                // Direct style adds 10 per metre forward and takes 10 per metre backward, with the
                // length read from the direct table.
                case 3:
                    distScore = cGameutil.scoreFromArray(passDist, this.passDistDirect);
                    if (forwardGain > 0f)
                    {
                        distScore += forwardGain * upfieldDirect;
                    }
                    else
                    {
                        distScore -= forwardGain * downfieldDirect;
                    }
                    break;
                default:
                    distScore = cGameutil.scoreFromArray(passDist, this.passDistDirect);
                    if (forwardGain > 0f)
                    {
                        distScore += forwardGain * upfieldOther;
                    }
                    else
                    {
                        distScore -= forwardGain * downfieldOther;
                    }
                    break;
            }
            score += distScore * distWeight;
            // The width term applies only when the passer is more than 15 m from his own line and
            // more than 20 m from the opponent's. widthPos maps y from −39..39 onto 0..1.
            if (myPos.vx > -halfLength + 15f && myPos.vx < halfLength - 20f)
            {
                float widthPos = (targetPos.vy + halfWidth) / (halfWidth * 2f);
                float sideScore;
                switch (attackingstyle)
                {
                    case 2:
                        sideScore = cGameutil.scoreFromArray(widthPos, this.passSideBothFlanks);
                        break;
                    case 3:
                        sideScore = cGameutil.scoreFromArray(widthPos, this.passSideLeftFlank);
                        break;
                    case 4:
                        sideScore = cGameutil.scoreFromArray(widthPos, this.passSideRightFlank);
                        break;
                    case 5:
                        sideScore = cGameutil.scoreFromArray(widthPos, this.passSideMiddle);
                        break;
                    default:
                        sideScore = 0f;
                        break;
                }
                score += sideScore * sideWeight;
            }
            // The >= test lets a later equal score replace an earlier one. A failed interception
            // check leaves bestScore alone, so the next candidate is measured against the last
            // successful one.
            if (score >= bestScore)
            {
                // Simulates the ground pass with friction 0.2, finds where the receiver first
                // reaches it, and asks the other team whether anyone gets there first, with 0.15
                // tolerance per step. An index below 0 means no interceptor.
                p3d projectile = this.calcKick(target, place, 0f, 0.2f, 0f);
                Dictionary<string, object> intercept = receiver.interceptPointGenSingle(projectile, timeStep, 0f, false);
                v3d[] ballPoints = (v3d[])intercept["ballPoints"];
                List<int> idxList = (List<int>)intercept["idxList"];
                int first = idxList.Count - 1;
                cInterception interception = otherTeam.checkInterception(ballPoints, idxList, timeStep, first, 0.15f, null, 0f);
                if (interception.index < 0 || score == 100000f)
                {
                    // The open-space term is subtracted only when the passer is more than 25 m
                    // from x = 52 in world coordinates.
                    if (halfLength - position.vx > 25f)
                    {
                        score -= interception.space * spaceWeight;
                    }
                    bestScore = score;
                    kickReceiver = receiver;
                    receiverTarget = target;
                }
            }
        }
        if (kickReceiver != null)
        {
            Dictionary<string, object> info = new Dictionary<string, object>
            {
                {
                    "action",
                    1
                },
                {
                    "kickReceiver",
                    kickReceiver
                },
                {
                    "passPos",
                    receiverTarget
                },
                {
                    "kickType",
                    place
                },
                {
                    "alongGround",
                    true
                },
                {
                    "success",
                    true
                }
            };
            decisionScores.Add(new cPlayer.cDecisionScore(bestScore * 20f, info));
            highScore[0] = bestScore * 20f;
        }
    }

    public void getBackPassScore(List<cPlayer.cDecisionScore> decisionScores, float[] highScore)
    {
        float distWeight = 1f;
        cMatch match = this.soccerEngine.match;
        float searchRadius = 40f;
        cTeam myTeam = this.team;
        cTeam otherTeam = myTeam.getOtherTeam();
        v3d position = this.getPosition(0f);
        float bestScore = 0f;
        float score = 0f;
        cPlayer kickReceiver = null;
        v3d receiverTarget = null;
        cMatchSetup.cKick kick = this.soccerEngine.matchSetup.kick;
        cRange place = kick.place;
        int goalDirection = this.team.goalDirection;
        v3d myPos = v3d.pitchPos(goalDirection, position, true);
        float timeStep = 0.0666666f;
        if (myPos.vx <= -3f && myPos.vx >= -30f)
        {
            cTeam defendingTeam = match.teams[this.soccerEngine.otherTeam(match.teamInPlay)];
            List<cPlayer> playersBehindLine = defendingTeam.GetPlayersBehindLine(myPos.vx - 7f, goalDirection);
            if (playersBehindLine.Count <= 2)
            {
                playersBehindLine = defendingTeam.GetPlayersBehindLine(-25f, goalDirection);
                if (playersBehindLine.Count <= 0)
                {
                    List<cPlayer> candidates = myTeam.GetPlayersInCircle(position, searchRadius);
                    int count = candidates.Count;
                    for (int i = 0; i < count; i++)
                    {
                        cPlayer receiver = candidates[i];
                        if (receiver == null || receiver.playerNum == this.playerNum)
                        {
                            continue;
                        }
                        v3d target = receiver.receiveBall(position, place.min, place.max);
                        p3d projectile = this.calcKick(target, place, 0f, 0.2f, 0f);
                        Dictionary<string, object> intercept = receiver.interceptPointGenSingle(projectile, timeStep, 0f, false);
                        v3d[] ballPoints = (v3d[])intercept["ballPoints"];
                        List<int> idxList = (List<int>)intercept["idxList"];
                        int first = idxList.Count - 1;
                        // Uses a tighter 0.05 per-step tolerance than the 0.15 for open-play
                        // passes.
                        cInterception interception = otherTeam.checkInterception(ballPoints, idxList, timeStep, first, 0.05f, null, 0f);
                        if (interception.index < 0)
                        {
                            score = 0f;
                            float passDist = v3d.dist(target, position);
                            float distScore = 0f;
                            distScore = cGameutil.scoreFromArray(passDist, this.backpassDist);
                            score += distScore * distWeight + this.soccerEngine.rand.Float() * 0.1f;
                            if (receiver.teamPos == 1)
                            {
                                score *= 0.5f;
                            }
                            if (score >= bestScore)
                            {
                                bestScore = score;
                                kickReceiver = receiver;
                                receiverTarget = target;
                            }
                        }
                    }
                    if (kickReceiver != null)
                    {
                        Dictionary<string, object> info = new Dictionary<string, object>
                        {
                            {
                                "action",
                                1
                            },
                            {
                                "kickReceiver",
                                kickReceiver
                            },
                            {
                                "passPos",
                                receiverTarget
                            },
                            {
                                "kickType",
                                kick.place
                            },
                            {
                                "alongGround",
                                true
                            },
                            {
                                "minVelocity",
                                false
                            },
                            {
                                "success",
                                true
                            },
                            {
                                "backpass",
                                true
                            }
                        };
                        score = bestScore * 2300f;
                        int goalDifference = this.team.getGoalDifference();
                        if (goalDifference > 4)
                        {
                            score *= 5f;
                        }
                        if (match.time > 5100f)
                        {
                            if (goalDifference > 0)
                            {
                                score *= 2f;
                            }
                            else if (goalDifference < 0)
                            {
                                score *= 0.1f;
                            }
                        }
                        decisionScores.Add(new cPlayer.cDecisionScore(score, info));
                        if (score >= highScore[0])
                        {
                            highScore[0] = score;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Picks the nearest teammate within 25 m, by predicted receiving point, whose lofted throw he
    /// can reach and no opponent can intercept. The angle is (d − 15)/40 × 30°, clamped to 15°–30°,
    /// so 35 m gives 15° and 45 m gives 22.5°. The ball is then attached to this player at 1.2 m
    /// whether or not anyone was found; null means no receiver.
    /// </summary>
    public cPlayerPos getBestThrowScore()
    {
        cMatch match = this.soccerEngine.match;
        cBall ball = match.ball;
        cMatchSetup.cKick kick = this.soccerEngine.matchSetup.kick;
        float searchRadius = 25f;
        cTeam myTeam = this.team;
        cTeam otherTeam = myTeam.getOtherTeam();
        v3d position = this.getPosition(0f);
        cPlayer kickReceiver = null;
        v3d receiverTarget = null;
        cRange place = kick.place;
        float bestDist = 1000f;
        List<cPlayer> candidates = myTeam.GetPlayersInCircle(position, searchRadius);
        int count = candidates.Count;
        for (int i = 0; i < count; i++)
        {
            cPlayer receiver = candidates[i];
            if (receiver == null || receiver.playerNum == this.playerNum)
            {
                continue;
            }
            v3d target = receiver.receiveBall(position, place.min, place.max);
            float dist = v3d.dist(position, target);
            float angle = (dist - 15f) / 40f * 3.1415927f / 6f;
            if (angle < v3d.degToRad(15f))
            {
                angle = v3d.degToRad(15f);
            }
            else if (angle > 0.5235988f)
            {
                angle = 0.5235988f;
            }
            p3d projectile = this.calcKickFromAngle(angle, position, target);
            Dictionary<string, object> intercept = receiver.interceptPointGenSingle(projectile, 0.0333333f, 0f, false);
            if ((bool)intercept["hit"])
            {
                v3d[] ballPoints = (v3d[])intercept["ballPoints"];
                List<int> idxList = (List<int>)intercept["idxList"];
                int first = idxList.Count - 1;
                cInterception interception = otherTeam.checkInterception(ballPoints, idxList, 0.0333333f, first, 0.05f, null, 0f);
                if (interception.index < 0 && dist < bestDist)
                {
                    bestDist = dist;
                    kickReceiver = receiver;
                    receiverTarget = target;
                }
            }
        }
        ball.player = this;
        ball.playerZPos0 = 1.2f;
        ball.playerZPos1 = 1.2f;
        cPlayerPos result;
        if (kickReceiver != null)
        {
            result = new cPlayerPos(kickReceiver, receiverTarget);
        }
        else
        {
            result = null;
        }
        return result;
    }

    /// <summary>
    /// Returns teammates, this player included, whose attacking-frame position lies strictly inside
    /// the rectangle given as offsets from pos.
    /// </summary>
    public List<cPlayer> getPlayersInRect(int goalDirection, v3d pos, float lowX, float highX, float lowY, float highY)
    {
        List<cPlayer> list = new List<cPlayer>();
        lowX += pos.vx;
        highX += pos.vx;
        lowY += pos.vy;
        highY += pos.vy;
        foreach (KeyValuePair<int, cPlayer> entry in this.team.players)
        {
            cPlayer player = entry.Value;
            v3d playerPos = v3d.pitchPos(goalDirection, player.getPosition(0f), true);
            if (playerPos.vx > lowX && playerPos.vx < highX && playerPos.vy > lowY && playerPos.vy < highY)
            {
                list.Add(player);
            }
        }
        return list;
    }

    /// <summary>
    /// Targets the teammate in the box area (x 32–52, |y| &lt; 15 in the attacking frame) whose
    /// position 0.1 s ahead is nearest a point xoffset metres off the goal line. The aim is set 4 m
    /// beyond him along the cross line. The error radius is (8 − 5·crossing)·distance·0.1, so
    /// crossing 0.5 over 20 m gives 11 m. Returns action 10 with subAction 15, or null with nobody
    /// there.
    /// </summary>
    public Dictionary<string, object> crossBall(float xoffset = 13f)
    {
        float minError = 3f;
        float maxError = 8f;
        int goalDirection = this.team.goalDirection;
        float halfLength = 52f;
        v3d position = this.getPosition(0f);
        v3d myPos = v3d.pitchPos(goalDirection, position, true);
        List<cPlayer> playersInRect = this.getPlayersInRect(goalDirection, new v3d(0f, 0f, 0f), halfLength - 20f, halfLength, -15f, 15f);
        int count = playersInRect.Count;
        if (count > 0)
        {
            v3d aimPoint = new v3d(halfLength - xoffset, 0f, 0f);
            float bestDistSq = 100000f;
            v3d bestPos = new v3d(0f, 0f, 0f);
            for (int i = 0; i < count; i++)
            {
                cPlayer player = playersInRect[i];
                v3d playerPos = v3d.pitchPos(goalDirection, player.getPosition(0.1f), false);
                float distSq = v3d.distSquared(playerPos, aimPoint);
                if (distSq < bestDistSq)
                {
                    bestDistSq = distSq;
                    bestPos = playerPos;
                }
            }
            float crossDist = v3d.dist(myPos, bestPos);
            float radius = (maxError - (maxError - minError) * this.attributes.crossing) * crossDist * 0.1f;
            v3d dir = v3d.normalize(v3d.sub(bestPos, myPos, true), false);
            bestPos = v3d.add(bestPos, v3d.scale(dir, 4f, false), false);
            return new Dictionary<string, object>
            {
                {
                    "action",
                    10
                },
                {
                    "passPos",
                    v3d.pitchPos(goalDirection, bestPos, false)
                },
                {
                    "radius",
                    radius
                },
                {
                    "subAction",
                    15
                }
            };
        }
        return null;
    }

    /// <summary>
    /// Aims 50 m out on the player's side of the pitch, past the 39 m line, up to 10 m further
    /// along x, with a fixed score of 10000.
    /// </summary>
    public void kickIntoTouch(List<cPlayer.cDecisionScore> decisionScores)
    {
        v3d position = this.getPosition(0f);
        v3d target = new v3d(position.vx + this.soccerEngine.rand.Float() * 10f, 50f, 0f);
        if (position.vy < 0f)
        {
            target.vy *= -1f;
        }
        Dictionary<string, object> options = new Dictionary<string, object>
        {
            {
                "action",
                10
            },
            {
                "passPos",
                target
            },
            {
                "radius",
                0
            }
        };
        decisionScores.Add(new cPlayer.cDecisionScore(10000f, options));
    }

    /// <summary>
    /// Offers long balls of up to three kinds. In the attacking third's wide channels a cross
    /// scored 95 is offered, and the method ends. Deep in the own third outside free kicks, a
    /// hurried clearance toward y 40–50 in the own half is offered: 65 (97.5 for slot 1), taken on
    /// a 30% draw with an opponent within 2.5 m of the ball, which also ends the method. Failing
    /// that draw, a 565 clearance (585 for passing styles 3 and 4) goes in a random direction.
    /// Finally team.longBallScore may add a long ball.
    /// </summary>
    public void getLongBallScore(List<cPlayer.cDecisionScore> decisionScores, int shotType, float[] highScore)
    {
        cTeam myTeam = this.team;
        cMatch match = this.soccerEngine.match;
        cTactics teamTactics = this.soccerEngine.match.getTeamTactics(this.team.homeAway, true);
        cInstructions inst = teamTactics.inst;
        int passingstyleid = inst.passingstyleid;
        int goalDirection = this.team.goalDirection;
        float halfLength = 52f;
        float halfWidth = 39f;
        v3d position = this.getPosition(0f);
        v3d myPos = v3d.pitchPos(goalDirection, position, true);
        if (myPos.vx > halfLength - 30f && Math.Abs(position.vy) > halfWidth - 20f)
        {
            Dictionary<string, object> cross = this.crossBall(13f);
            if (cross != null)
            {
                decisionScores.Add(new cPlayer.cDecisionScore(95f, cross));
                if (95f >= highScore[0])
                {
                    highScore[0] = 95f;
                }
                return;
            }
        }
        else if (myPos.vx < -halfLength + 30f && shotType != 2)
        {
            float clearScore = 565f;
            cTeam otherTeam = myTeam.getOtherTeam();
            v3d ballPos = match.ball.getPosition(0f);
            int closePlayer = otherTeam.getClosePlayer(ballPos, 0f, null);
            if (this.soccerEngine.rand.Float() < 0.3f && v3d.dist(ballPos, otherTeam.players[closePlayer].getPosition(0f)) < 2.5f)
            {
                clearScore = 65f;
                if (this.teamPos == 1)
                {
                    clearScore *= 1.5f;
                }
                v3d target = new v3d(-40f + this.soccerEngine.rand.Float() * 10f, 40f + this.soccerEngine.rand.Float() * 10f, 0f);
                if (position.vy * (float)goalDirection < 0f)
                {
                    target.vy *= -1f;
                }
                if (Math.Abs(position.vy) < 5f && myPos.vx > halfLength - 4f)
                {
                    target.vx = -40f + this.soccerEngine.rand.Float() * 20f;
                }
                v3d passPos = v3d.pitchPos(goalDirection, target, false);
                Dictionary<string, object> options = new Dictionary<string, object>
                {
                    {
                        "action",
                        10
                    },
                    {
                        "passPos",
                        passPos
                    },
                    {
                        "radius",
                        10f
                    }
                };
                decisionScores.Add(new cPlayer.cDecisionScore(clearScore, options));
                if (clearScore >= highScore[0])
                {
                    highScore[0] = clearScore;
                }
                return;
            }
            if (passingstyleid == 3 || passingstyleid == 4)
            {
                clearScore += 20f;
            }
            // bellCurve(4)·π turns the clearance away from straight ahead, and its length is 20 m
            // plus bellCurve(4)·15. The target is offset from the attacking-frame position and
            // converted back. "both" makes interceptPointGen skip every player while the ball
            // rises.
            float angle = this.soccerEngine.rand.bellCurve(4) * 3.1415927f;
            v3d clearTarget = new v3d((float)Math.Cos((double)angle), (float)Math.Sin((double)angle), 0f);
            clearTarget = v3d.scale(clearTarget, 20f + this.soccerEngine.rand.bellCurve(4) * 15f, false);
            v3d.add(clearTarget, myPos, false);
            v3d clearPos = v3d.pitchPos(goalDirection, clearTarget, false);
            Dictionary<string, object> clearOptions = new Dictionary<string, object>
            {
                {
                    "action",
                    10
                },
                {
                    "passPos",
                    clearPos
                },
                {
                    "radius",
                    10f
                },
                {
                    "pruneUp",
                    "both"
                },
                {
                    "debugClear",
                    true
                }
            };
            decisionScores.Add(new cPlayer.cDecisionScore(clearScore, clearOptions));
            if (clearScore >= highScore[0])
            {
                highScore[0] = clearScore;
            }
        }
        Dictionary<string, object> longBallInfo = this.team.longBallScore(this, shotType);
        if (longBallInfo != null)
        {
            v3d targetPos = ((cPlayer)longBallInfo["player"]).getPosition(0.6f);
            v3d runVec = v3d.sub(targetPos, position, true);
            v3d.scale(runVec, 1.15f, false);
            targetPos = v3d.add(position, runVec, true);
            // The target is pushed 15% past where the receiver will be in 0.6 s, then toward goal
            // by 0.75 m for each metre beyond 5 m from the goal line, capped at 10. So 15 m from
            // the line adds 7.5 m, and 18.3 m or more adds 10 m.
            float distToGoalLine = halfLength - targetPos.vx * (float)goalDirection;
            if (distToGoalLine < 50f && distToGoalLine > 5f)
            {
                float extra = (distToGoalLine - 5f) * 0.75f;
                if (extra > 10f)
                {
                    extra = 10f;
                }
                targetPos.vx += extra * (float)goalDirection;
            }
            Dictionary<string, object> options = new Dictionary<string, object>
            {
                {
                    "action",
                    10
                },
                {
                    "passPos",
                    targetPos
                },
                {
                    "radius",
                    (float)longBallInfo["errorRadius"]
                },
                {
                    "distLimit",
                    55f
                }
            };
            float score = (float)longBallInfo["score"];
            decisionScores.Add(new cPlayer.cDecisionScore(score, options));
            if (score >= highScore[0])
            {
                highScore[0] = score;
            }
        }
    }

    /// <summary>
    /// With chance √creativity (creativity 0.25 gives 0.5), tries the team.spaceBallScore
    /// candidates that beat the current best. Each is simulated as a 30° lofted kick and added as
    /// action 13 only if the named player reaches it and no opponent intercepts. Each acceptance
    /// raises the bar for the next candidate.
    /// </summary>
    public void getSpaceBallScore(List<cPlayer.cDecisionScore> decisionScores, float[] highScore)
    {
        float bestScore = highScore[0];
        cTeam myTeam = this.team;
        float timeStep = 0.0666666f;
        float chance = (float)Math.Pow((double)this.attributes.creativity, 0.5);
        if (this.soccerEngine.rand.Float() < chance)
        {
            List<Dictionary<string, object>> candidates = this.team.spaceBallScore(this, bestScore);
            int count = candidates.Count;
            for (int i = 0; i < count; i++)
            {
                if ((float)candidates[i]["score"] > bestScore)
                {
                    v3d target = (v3d)candidates[i]["target"];
                    cTeam otherTeam = myTeam.getOtherTeam();
                    cRange place = this.soccerEngine.matchSetup.kick.place;
                    p3d projectile = this.calcKick(target, place, 0.5235988f, 0f, 0f);
                    Dictionary<string, object> intercept = ((cPlayer)candidates[i]["player"]).interceptPointGenSingle(projectile, timeStep, 0f, false);
                    if ((bool)intercept["hit"])
                    {
                        v3d[] ballPoints = (v3d[])intercept["ballPoints"];
                        List<int> idxList = (List<int>)intercept["idxList"];
                        int first = idxList.Count - 1;
                        cInterception interception = otherTeam.checkInterception(ballPoints, idxList, timeStep, first, 0.05f, null, 0f);
                        if (interception.index < 0)
                        {
                            bestScore = (float)candidates[i]["score"];
                            Dictionary<string, object> options = new Dictionary<string, object>
                            {
                                {
                                    "action",
                                    13
                                },
                                {
                                    "passPos",
                                    target
                                },
                                {
                                    "radius",
                                    (float)candidates[i]["error"]
                                }
                            };
                            float score = (float)candidates[i]["score"];
                            decisionScores.Add(new cPlayer.cDecisionScore(score, options));
                            if (score >= highScore[0])
                            {
                                highScore[0] = score;
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Offers holding the ball as action 11, scored 200000, at the point where the player stops if
    /// he brakes at full rate. It declines if a higher score exists, the ball is off the ground,
    /// the previous action was 11, 14 or 2, or he is beyond ±35 m. It also declines if a draw beats
    /// the tempo chance (0.1 for tempo 3, else 0.9), the stop point is off the pitch, or an
    /// opponent arrives within stopTime + 0.25 s. Returns whether the option was added.
    /// </summary>
    public bool getHoldBallScore(List<cPlayer.cDecisionScore> decisionScores, float[] highScore)
    {
        cTactics teamTactics = this.soccerEngine.match.getTeamTactics(this.team.homeAway, true);
        cInstructions inst = teamTactics.inst;
        int tempoid = inst.tempoid;
        int goalDirection = this.team.goalDirection;
        cMatch match = this.soccerEngine.match;
        cBall ball = match.ball;
        v3d ballPos = ball.getPosition(0f);
        float score = 10f;
        if (score * 20000f < highScore[0])
        {
            return false;
        }
        if (ballPos.vz > 0f)
        {
            return false;
        }
        v3d myPos = v3d.pitchPos(goalDirection, this.getPosition(0f), false);
        if (this.soccerEngine.match.prevAction == 11 || this.soccerEngine.match.prevAction == 14 || this.soccerEngine.match.prevAction == 2)
        {
            return false;
        }
        if (myPos.vx < -35f || myPos.vx > 35f)
        {
            return false;
        }
        float holdChance = 0.9f;
        if (tempoid == 1)
        {
            holdChance = 0.9f;
        }
        else if (tempoid == 3)
        {
            holdChance = 0.1f;
        }
        if (this.soccerEngine.rand.Float() > holdChance)
        {
            return false;
        }
        v3d vel = this.getVelocity(0f);
        float accel = this.maxAccel();
        float speed = v3d.length(vel);
        // Braking from speed v at rate a takes v/a seconds over v²/(2a) metres. Example: 6 m/s at
        // 9 m/s² stops in 0.67 s after 2 m.
        float stopTime = speed / accel;
        float stopDist = stopTime * speed - 0.5f * accel * stopTime * stopTime;
        v3d holdPos = this.getPosition(0f);
        if (speed > 0f)
        {
            holdPos = v3d.add(holdPos, v3d.scale(vel, stopDist / speed, false), true);
        }
        if (!this.isOnPitch(holdPos))
        {
            return false;
        }
        cClosestPlayer blocker = this.team.getOtherTeam().checkBlock(holdPos);
        if (blocker != null && blocker.time < stopTime + 0.25f)
        {
            return false;
        }
        Dictionary<string, object> options = new Dictionary<string, object>
        {
            {
                "action",
                11
            },
            {
                "pos",
                holdPos
            },
            {
                "time",
                stopTime
            },
            {
                "block",
                blocker
            }
        };
        score *= 20000f;
        decisionScores.Add(new cPlayer.cDecisionScore(score, options));
        if (score >= highScore[0])
        {
            highScore[0] = score;
        }
        return true;
    }

    /// <summary>
    /// Like the hold, but scored 15000 as action 14. It needs no opponent within 2.5 m of the
    /// player, at least one within 4.5 m of a point 4.5 m toward goal, and the player between x −15
    /// and 28 in the attacking frame. Tempo sets the chance: 0.7 for tempo 1, 0.1 for tempo 3, else
    /// 0.4.
    /// </summary>
    public void getStandoffScore(List<cPlayer.cDecisionScore> decisionScores, float[] highScore)
    {
        cTactics teamTactics = this.soccerEngine.match.getTeamTactics(this.team.homeAway, true);
        cInstructions inst = teamTactics.inst;
        int tempoid = inst.tempoid;
        float halfLength = 52f;
        int goalDirection = this.team.goalDirection;
        cMatch match = this.soccerEngine.match;
        cTeam defendingTeam = match.teams[this.soccerEngine.otherTeam(match.teamInPlay)];
        cBall ball = match.ball;
        v3d ballPos = ball.getPosition(0f);
        float score = 10f;
        if (score * 1500f < highScore[0])
        {
            return;
        }
        if (ballPos.vz > 0f)
        {
            return;
        }
        if (this.soccerEngine.match.prevAction == 11 || this.soccerEngine.match.prevAction == 14)
        {
            return;
        }
        float standoffChance = 0.4f;
        if (tempoid == 1)
        {
            standoffChance = 0.7f;
        }
        else if (tempoid == 3)
        {
            standoffChance = 0.1f;
        }
        if (this.soccerEngine.rand.Float() > standoffChance)
        {
            return;
        }
        v3d myPos = v3d.pitchPos(goalDirection, this.getPosition(0f), false);
        if (myPos.vx < -15f || myPos.vx > halfLength - 24f)
        {
            return;
        }
        v3d vel = this.getVelocity(0f);
        float accel = this.maxAccel();
        float speed = v3d.length(vel);
        float stopTime = speed / accel;
        float stopDist = stopTime * speed - 0.5f * accel * stopTime * stopTime;
        v3d holdPos = this.getPosition(0f);
        if (speed > 0f)
        {
            holdPos = v3d.add(holdPos, v3d.scale(vel, stopDist / speed, false), true);
        }
        if (!this.isOnPitch(holdPos))
        {
            return;
        }
        v3d goalPos = new v3d(halfLength * (float)goalDirection, 0f, 0f);
        List<cPlayer> defenders = defendingTeam.GetPlayersInCircle(this.getPosition(0f), 2.5f);
        if (defenders.Count > 0)
        {
            return;
        }
        v3d worldPos = this.getPosition(0f);
        v3d ahead = v3d.sub(goalPos, worldPos, true);
        v3d.setLengthXY(ahead, 4.5f, false);
        v3d.add(ahead, worldPos, false);
        defenders = defendingTeam.GetPlayersInCircle(ahead, 4.5f);
        if (defenders.Count == 0)
        {
            return;
        }
        Dictionary<string, object> options = new Dictionary<string, object>
        {
            {
                "action",
                14
            },
            {
                "pos",
                holdPos
            },
            {
                "time",
                stopTime
            },
            {
                "defenders",
                defenders
            }
        };
        score *= 1500f;
        decisionScores.Add(new cPlayer.cDecisionScore(score, options));
        if (score >= highScore[0])
        {
            highScore[0] = score;
        }
    }

    /// <summary>
    /// Lets slot 1 pick the ball up as action 12, scored 1000000. He declines if his own team last
    /// had the ball through someone other than number 1, or if he is outside a box 5 m inside the
    /// penalty area from dimensions.penaltyarea. The score beats hold, standoff, dribble and pass
    /// options but not a scored shot.
    /// </summary>
    public void getCatchBallScore(List<cPlayer.cDecisionScore> decisionScores)
    {
        cMatch match = this.soccerEngine.match;
        if (match.prevTeamInPlay == this.team.homeAway && match.prevPlayerOnBall != 1)
        {
            return;
        }
        int goalDirection = this.team.goalDirection;
        cMatchSetup.cDimensions dimensions = this.soccerEngine.matchSetup.dimensions;
        float halfLength = 52f;
        v3d myPos = v3d.pitchPos(goalDirection, this.getPosition(0f), false);
        float maxX = dimensions.penaltyarea.x - halfLength - 5f;
        float maxY = dimensions.penaltyarea.y / 2f - 5f;
        if (myPos.vx > maxX || Math.Abs(myPos.vy) > maxY)
        {
            return;
        }
        float score = 1f;
        score *= 1000000f;
        Dictionary<string, object> options = new Dictionary<string, object>
        {
            {
                "action",
                12
            }
        };
        decisionScores.Add(new cPlayer.cDecisionScore(score, options));
    }

    /// <summary>
    /// Turns a collision into the next engine state. boundaryInfo[0] of 2 gives state 2, 0 or 1
    /// gives 100, any other boundary value leaves 0, and a collision with no boundary gives 3. The
    /// info holds the hit velocity, a clone of the position, the post index, the keeper of the half
    /// the ball ended in, and the last two ball players. Those players are taken over from the
    /// current state info when the engine state is 62 or 3.
    /// </summary>
    public Dictionary<string, object> createDeadBallEngineStateInfo(cCollisionInfo collInfo)
    {
        int engineState = 0;
        Dictionary<string, object> info = new Dictionary<string, object>();
        cMatch match = this.soccerEngine.match;
        if (collInfo.hitBoundary)
        {
            if (collInfo.boundaryInfo[0] == 2)
            {
                engineState = 2;
            }
            else if (collInfo.boundaryInfo[0] == 0 || collInfo.boundaryInfo[0] == 1)
            {
                engineState = 100;
            }
        }
        else
        {
            engineState = 3;
        }
        v3d pPos = v3d.clone(collInfo.pPos);
        info.Add("type", "deadBall");
        info.Add("pVel", collInfo.pVel);
        info.Add("pPos", pPos);
        info.Add("boundaryInfo", collInfo.boundaryInfo);
        info.Add("post", collInfo.postIndex);
        string keeperTeam = "home";
        // A ball x with the same sign as the home goal direction lies in the half the away team
        // defends, so the away keeper is named.
        if (pPos.vx * match.teams["home"].goalDirection > 0f)
        {
            keeperTeam = "away";
        }
        info.Add("keeper", match.teams[keeperTeam].teamPos[1].playerNum);
        if (match.engineState == 62 || match.engineState == 3)
        {
            info.Add("players", match.engineStateInfo["players"]);
        }
        else
        {
            cPlayerID[] players = new cPlayerID[]
            {
                new cPlayerID(match.playerOnBall, match.teamInPlay),
                new cPlayerID(match.prevPlayerOnBall, match.prevTeamInPlay)
            };
            info.Add("players", players);
        }
        return new Dictionary<string, object>
        {
            {
                "engineState",
                engineState
            },
            {
                "engineStateInfo",
                info
            }
        };
    }

    /// <summary>
    /// Moves both teams into formation around pos and returns the longer of their two times, at
    /// least 0.1 s.
    /// </summary>
    public float formationsToPos(v3d pos, string teamInPlay, cFormationOptions options)
    {
        cMatch match = this.soccerEngine.match;
        float maxTime = 0.1f;
        maxTime = Math.Max(maxTime, match.teams[teamInPlay].formationToBallPos(pos, teamInPlay, options));
        return Math.Max(maxTime, match.teams[this.soccerEngine.otherTeam(teamInPlay)].formationToBallPos(pos, teamInPlay, options));
    }

    /// <summary>
    /// Caps an attacking-frame point to a box delta metres inside the penalty area. x is limited
    /// only from above and y on both sides. The point passed in is changed directly.
    /// </summary>
    public void clampToPenaltyArea(v3d point, float delta)
    {
        cMatchSetup.cDimensions dimensions = this.soccerEngine.matchSetup.dimensions;
        float halfLength = 52f;
        float maxX = dimensions.penaltyarea.x - halfLength - delta;
        float maxY = dimensions.penaltyarea.y / 2f - delta;
        if (point.vx > maxX)
        {
            point.vx = maxX;
        }
        if (point.vy > maxY)
        {
            point.vy = maxY;
        }
        else if (point.vy < -maxY)
        {
            point.vy = -maxY;
        }
    }

    /// <summary>
    /// The keeper takes the ball: it is attached to him, and he walks 2 m forward, clamped 1 m
    /// inside the area. The ball's path is sampled every 1/30 s during the walk; if it collides
    /// with anything he drops the plan and parries instead. Otherwise the result is engine state 60
    /// with his team in play and a successful type-1 form event. A goalDir of 0 means his own
    /// team's direction.
    /// </summary>
    public cPlayResult keeperCatchBall(int goalDir = 0)
    {
        float halfLength = 52f;
        float halfWidth = 39f;
        cPlayResult result = null;
        cMatch match = this.soccerEngine.match;
        cBall ball = match.ball;
        int goalDirection = goalDir;
        if (goalDir == 0)
        {
            goalDirection = this.team.goalDirection;
        }
        int action = 0;
        int engineState = 60;
        Dictionary<string, object> info = new Dictionary<string, object>();
        string homeAway = this.team.homeAway;
        ball.player = this;
        ball.playerZPos0 = ball.getPosition(0f).vz;
        ball.playerZPos1 = 1.2f;
        v3d catchPos = v3d.pitchPos(goalDirection, this.getPosition(0f), false);
        catchPos.vx += 2f;
        this.clampToPenaltyArea(catchPos, 1f);
        float runTime = this.move(v3d.pitchPos(goalDirection, catchPos, false), 1, this.soccerEngine.movement.walkSpeed, 0f, 0f);
        float t = 0.0333333f;
        v3d[] points = new v3d[600];
        points[0] = ball.getPosition(0f);
        int count = 1;
        while (t <= runTime)
        {
            v3d pos = ball.getPosition(t);
            points[count++] = pos;
            // Sampling stops once the ball leaves the field box, but that last sample is still
            // included in the collision test.
            if (Math.Abs(pos.vx) > halfLength || Math.Abs(pos.vy) > halfWidth)
            {
                break;
            }
            t += 0.0333333f;
        }
        if (p3d.collidePoints(points, ball, count, false, 0.0333333f, 0f) != null)
        {
            this.removeRun();
            ball.player = null;
            result = this.keeperDeflectBall(0.1f, 0);
        }
        else
        {
            this.updateForm(1, true);
            result = new cPlayResult();
            result.t = runTime;
            result.engineState = engineState;
            result.engineStateInfo = info;
            result.teamInPlay = homeAway;
            result.action = action;
            result.playerOnBall = this.playerNum;
        }
        return result;
    }

    /// <summary>
    /// Parries the ball, working in the keeper's attacking frame. The normal points against the
    /// ball's velocity relative to him, tilted by up to 0.7 at random and renormalized. The
    /// velocity is reflected by v − (1 + e)(v·n)n, using relative velocity for the normal part and
    /// e = 0.2·controlTotal capped at 0.5, and 1.2× his sideways velocity is added. The ball is
    /// kicked, his type-1 form logs a failure, and interceptFreeBallNew resolves the loose ball.
    /// </summary>
    public cPlayResult keeperDeflectBall(float controlTotal, int goalDir = 0)
    {
        cMatch match = this.soccerEngine.match;
        cBall ball = match.ball;
        int goalDirection = goalDir;
        if (goalDir == 0)
        {
            goalDirection = this.team.goalDirection;
        }
        v3d ballVel = v3d.pitchPos(goalDirection, ball.getVelocity(0f), false);
        v3d keeperVel = v3d.pitchPos(goalDirection, this.getVelocity(0f), false);
        v3d relVel = v3d.sub(ballVel, keeperVel, true);
        float bounce = controlTotal * 0.2f;
        if (bounce > 0.5f)
        {
            bounce = 0.5f;
        }
        v3d deflectDir = new v3d(-relVel.vx, -relVel.vy, 0f);
        v3d.normalize(deflectDir, false);
        v3d.add(deflectDir, this.soccerEngine.rand.randXY(this.soccerEngine.rand.Float() * 0.7f), false);
        v3d.normalize(deflectDir, false);
        float along = v3d.dot(deflectDir, relVel);
        v3d deflectVel = v3d.scale(deflectDir, -along * (1f + bounce), false);
        v3d.add(deflectVel, ballVel, false);
        v3d ballDir = v3d.normalize(ballVel, true);
        float keeperAlong = v3d.dot(ballDir, keeperVel);
        v3d keeperSide = v3d.sub(keeperVel, v3d.scale(ballDir, keeperAlong, false), true);
        v3d.add(deflectVel, v3d.scale(keeperSide, 1.2f, false), false);
        // A parry heading back toward x = −52 whose line crosses it within 3.8 m of the centre is
        // changed. Above 1 m the ball loses any downward speed and gains 8 m/s upward; lower, it
        // gains 15 m/s sideways and keeps half its x speed.
        if (deflectVel.vx < 0f)
        {
            v3d ballPos = v3d.pitchPos(goalDirection, ball.getPosition(0f), false);
            float yAtLine = (-52f - ballPos.vx) * deflectVel.vy / deflectVel.vx;
            if (Math.Abs(yAtLine + ballPos.vy) < 3.8f)
            {
                if (ballPos.vz > 1f)
                {
                    if (deflectVel.vz < 0f)
                    {
                        deflectVel.vz = 0f;
                    }
                    deflectVel.vz += 8f;
                }
                else
                {
                    if (deflectVel.vy > 0f)
                    {
                        deflectVel.vy += 15f;
                    }
                    else
                    {
                        deflectVel.vy += -15f;
                    }
                    deflectVel.vx *= 0.5f;
                }
            }
        }
        deflectVel = v3d.pitchPos(goalDirection, deflectVel, false);
        p3d projectile = this.calcFreeBall(deflectVel);
        match.ball.kick(projectile, false, false);
        this.updateForm(1, false);
        return this.interceptFreeBallNew(projectile, 0.0333333f, string.Empty, true, true, null, false);
    }

    /// <summary>
    /// Decides catch or parry for a keeper facing a shot, but only when his team is in play or in a
    /// shootout; otherwise it returns null. Difficulty is min(relative speed/30, 1) × (1.5 − time
    /// since kick, capped at 0.5 s) × (0.8 + 1.5·(1 − handling)), minus 0.6 plus up to 1.5 at
    /// random. Example: 30 m/s, 0.2 s and handling 0.5 give about 2.02 before the draw, so the ball
    /// is parried with that difficulty. At or below 0 it is caught.
    /// </summary>
    public cPlayResult processKeeperMakingSave(bool shootout, int goalDir = 0)
    {
        float handlingWeight = 1.5f;
        cMatch match = this.soccerEngine.match;
        cBall ball = match.ball;
        Dictionary<string, object> stateInfo = match.engineStateInfo;
        int goalDirection = goalDir;
        if (goalDir == 0)
        {
            goalDirection = this.team.goalDirection;
        }
        cPlayResult result = null;
        if (this.team.homeAway == "home")
        {
            match.debugSaves[0]++;
        }
        else
        {
            match.debugSaves[1]++;
        }
        if (!(match.teamInPlay == this.team.homeAway) && !shootout)
        {
            result = null;
        }
        else
        {
            v3d ballVel = v3d.pitchPos(goalDirection, ball.getVelocity(0f), false);
            v3d keeperVel = v3d.pitchPos(goalDirection, this.getVelocity(0f), false);
            v3d relVel = v3d.sub(ballVel, keeperVel, true);
            float speedFactor = v3d.length(relVel) / 30f;
            if (speedFactor > 1f)
            {
                speedFactor = 1f;
            }
            float handlingError = 1f - this.attributes.handling;
            float timeSinceKick = match.time - ball.getStartTime();
            if (timeSinceKick > 0.5f)
            {
                timeSinceKick = 0.5f;
            }
            float difficulty = speedFactor * (1.5f - timeSinceKick);
            difficulty *= 0.8f + handlingError * handlingWeight;
            difficulty -= this.soccerEngine.rand.Float() * 1.5f + 0.6f;
            if (difficulty <= 0f)
            {
                result = this.keeperCatchBall(goalDirection);
                if (this.team.homeAway == "home")
                {
                    match.debugCatches[0]++;
                }
                else
                {
                    match.debugCatches[1]++;
                }
            }
            else
            {
                result = this.keeperDeflectBall(difficulty, 0);
            }
            // Outside shootouts both teams move into formation around where the ball will be at
            // the result time.
            if (!shootout)
            {
                cFormationOptions options = new cFormationOptions
                {
                    maxTime = result.t
                };
                this.formationsToPos(match.ball.getPosition(result.t), result.teamInPlay, options);
            }
            if (result.engineStateInfo == null)
            {
                result.engineStateInfo = new Dictionary<string, object>();
            }
            Dictionary<string, object> resultInfo = result.engineStateInfo;
            // shotInfo is refreshed from the match only when the result already has that key;
            // saveMethod is carried over from the state info.
            if (resultInfo.ContainsKey("shotInfo"))
            {
                resultInfo["shotInfo"] = match.engineStateInfo["shotInfo"];
            }
            if (stateInfo.ContainsKey("saveMethod"))
            {
                resultInfo["saveMethod"] = stateInfo["saveMethod"];
            }
            result.engineStateInfo = resultInfo;
            stateInfo["keeper"] = match.teams[this.team.homeAway].teamPos[1].playerNum;
        }
        return result;
    }

    /// <summary>
    /// Builds a dive into the keeper's run so he reaches target at time. He first runs at this
    /// player's maxSpeed, the run end is pushed to 10 s, and from time − 0.25 s (at least 0.01) one
    /// acceleration section replaces the rest. From closing speed u, covering dist in 0.25 s needs
    /// an end speed of 2·dist/0.25 − u, kept between 0 and twice run speed; acceleration is capped
    /// at 10–20 m/s² by shotStopping. Braking at −v/0.3 then stops him 0.3 s after the dive.
    /// </summary>
    public void keeperDive(cPlayer keeper, v3d target, float time)
    {
        float minDiveAccel = 10f;
        float maxDiveAccel = 20f;
        float speedBoost = 2f;
        float diveTime = 0.25f;
        target.vz = 0f;
        SeFixtureInfo.SePlayerInfo keeperAttrs = keeper.getCurrentAttributes();
        float shotStopping = keeperAttrs.shotStopping;
        float diveAccel = minDiveAccel + (maxDiveAccel - minDiveAccel) * shotStopping;
        float runSpeed = this.maxSpeed();
        float maxDiveSpeed = runSpeed * speedBoost;
        keeper.removeRun();
        keeper.move(target, 1, runSpeed, 0f, 0f);
        cRun keeperRun = keeper.run;
        v3d diveAccelVec = null;
        float diveStart = Math.Max(0.01f, time - diveTime);
        float diveEnd = diveStart + diveTime;
        keeperRun.stop = 10f;
        v3d startPos = keeper.getPosition(diveStart);
        v3d vel = cRun.vel(keeperRun, diveStart);
        v3d toTarget = v3d.sub(target, startPos, true);
        float dist = v3d.length(toTarget);
        if (dist > 0f)
        {
            float closing = v3d.dot(toTarget, vel) / dist;
            float diveSpeed = 2f * dist / diveTime - closing;
            if (diveSpeed < 0f)
            {
                diveSpeed = 0f;
            }
            if (diveSpeed > maxDiveSpeed)
            {
                diveSpeed = maxDiveSpeed;
            }
            v3d diveVel = v3d.scale(toTarget, diveSpeed, false);
            diveAccelVec = v3d.sub(diveVel, vel, true);
            diveAccelVec = v3d.scale(diveAccelVec, 1f / diveTime, false);
            float accelLen = v3d.length(diveAccelVec);
            if (accelLen > diveAccel)
            {
                diveAccelVec = v3d.scale(diveAccelVec, diveAccel / accelLen, false);
            }
            // Sections starting after diveStart are removed, so the dive section becomes the last
            // one.
            while (diveStart < keeperRun.sections[keeperRun.numSections - 1].t)
            {
                keeperRun.sections.RemoveAt(keeperRun.sections.Count - 1);
                keeperRun.numSections--;
            }
            cRun.addSection(keeperRun, diveStart, startPos, vel, diveAccelVec);
            keeperRun.stop = 10f;
        }
        else
        {
            // With no distance to cover, the dive is placed at the end of the existing run.
            diveEnd = keeperRun.stop;
        }
        v3d endPos = keeper.getPosition(diveEnd);
        vel = cRun.vel(keeperRun, diveEnd);
        diveAccelVec = v3d.scale(vel, -3.3333333f, true);
        cRun.addSection(keeperRun, diveEnd, endPos, vel, diveAccelVec);
        keeperRun.stop = diveEnd + 0.3f;
    }

    /// <summary>
    /// Scores a shot for selectAction. A distance table gives the chance of considering it at all:
    /// certain within 15 m, 0.25 at 25 m and none from 35 m. If the draw passes, the aimed shot is
    /// simulated for 6 s at 1/15 s steps and checked for interceptions by anyone except the keeper.
    /// A clear path scores 5.5 million, quadrupled within 12 m; otherwise the score is 0.
    /// </summary>
    public float checkShoot(int specialType)
    {
        cMatch match = this.soccerEngine.match;
        cBall ball = match.ball;
        v3d ballPos = ball.getPosition(0f);
        v3d ballVel = ball.getVelocity(0f);
        cPlaces places = this.soccerEngine.places;
        float score = 0f;
        string otherTeamName = this.soccerEngine.otherTeam(this.team.homeAway);
        cTeam otherTeam = this.soccerEngine.match.teams[otherTeamName];
        v3d goal = places.goal[otherTeam.dirIndex];
        v3d toGoal = v3d.sub(goal, ballPos, true);
        float distToGoal = v3d.length(toGoal);
        float[] data = new float[]
        {
            0f,
            1f,
            15f,
            1f,
            25f,
            0.25f,
            35f,
            0f
        };
        float chance = cGameutil.scoreFromArray(distToGoal, data);
        if (this.soccerEngine.rand.Float() > chance)
        {
            return 0f;
        }
        int shotType = this.selectShotType();
        cPlayer.cShotAimRes aim = this.selectShotAim(ballPos, ballVel, this.team.goalDirection, toGoal, distToGoal, shotType, specialType, false);
        v3d aimPos = aim.aimPos;
        float speed = aim.speed;
        v3d shotVec = v3d.sub(aimPos, ballPos, true);
        float shotAngle = this.getShotAngle(distToGoal, shotVec);
        p3d projectile = this.calcKick(aimPos, new cRange(speed, speed), shotAngle, 0.2f, 0f);
        float timeStep = 0.0666666f;
        v3d[] points = projectile.genPoints(ball, 6f, timeStep, false);
        List<int> idxList = p3d.prunePoints(points, ball.posListLength, false);
        float tolerance = 0.15f;
        cInterception interception = otherTeam.checkInterception(points, idxList, timeStep, idxList.Count - 1, tolerance, new List<int>
        {
            otherTeam.teamPos[1].playerNum
        }, 0f);
        if (interception.index < 0)
        {
            score = 10000f;
            score *= 550f;
            if (distToGoal < 12f)
            {
                score *= 4f;
            }
        }
        return score;
    }

    /// <summary>
    /// Launch angle for calcKick. Within 15 m it is the elevation from ball to target, clamped to
    /// 0.01–0.55 rad. Further out it is (d − 15)/(45 − 2.5·the target's height above the ball) ×
    /// 30°, capped at 30°. For example, d 25 with height 2 gives 10/40 × 30° = 7.5°.
    /// </summary>
    public float getShotAngle(float distToGoal, v3d shotVec)
    {
        float angle;
        if (distToGoal < 15f)
        {
            angle = (float)Math.Atan2((double)shotVec.vz, (double)((float)Math.Sqrt((double)(shotVec.vx * shotVec.vx + shotVec.vy * shotVec.vy))));
            if (angle > 0.55f)
            {
                angle = 0.55f;
            }
            else if (angle <= 0f)
            {
                angle = 0.01f;
            }
        }
        else
        {
            float range = 45f - shotVec.vz * 2.5f;
            angle = (distToGoal - 15f) / range * 3.1415927f / 6f;
            if (angle > 0.5235988f)
            {
                angle = 0.5235988f;
            }
        }
        return angle;
    }

    /// <summary>
    /// Takes a shot and resolves it. The target comes from selectShotAim, or a forced miss, and the
    /// kicked ball is sampled for 6 s at 1/30 s; a collision decides whether it was on target. In
    /// order: an opponent interception gives state 62 for the keeper or 13 for an outfielder.
    /// Failing that, a shot into the goal mouth may be saved by a dive (62, saveMethod 3). Failing
    /// that, a collision becomes a dead ball, and a shot that hits nothing becomes a free ball.
    /// </summary>
    public cPlayResult shoot(Dictionary<string, object> options)
    {
        float wrongWayMin = 0.1f;
        float wrongWayMax = 0.7f;
        float diveOffsetMin = 1f;
        float diveOffsetMax = 4f;
        cPlayResult result = new cPlayResult();
        int goalDirection = this.team.goalDirection;
        if (options.ContainsKey("goalDirection"))
        {
            goalDirection = (int)options["goalDirection"];
        }
        bool forceMiss = false;
        if (options.ContainsKey("forceMiss"))
        {
            forceMiss = (bool)options["forceMiss"];
        }
        cMatch match = this.soccerEngine.match;
        cBall ball = match.ball;
        v3d ballPos = ball.getPosition(0f);
        v3d ballVel = ball.getVelocity(0f);
        Dictionary<string, object> stateInfo = new Dictionary<string, object>
        {
            {
                "type",
                "shot"
            }
        };
        Dictionary<string, object> shotInfo = new Dictionary<string, object>
        {
            {
                "type",
                "shot"
            }
        };
        cPlaces places = this.soccerEngine.places;
        cMatchSetup.cDimensions dimensions = this.soccerEngine.matchSetup.dimensions;
        bool shotOnTarget = false;
        bool countAsShot = true;
        string otherTeamName = this.soccerEngine.otherTeam(this.team.homeAway);
        cTeam otherTeam = this.soccerEngine.match.teams[otherTeamName];
        cPlayer keeper = otherTeam.teamPos[1];
        SeFixtureInfo.SePlayerInfo keeperAttrs = keeper.getCurrentAttributes();
        int action = 5;
        int engineState = 0;
        Dictionary<string, object> deadBallInfo = null;
        float t = 0f;
        int specialType = 1;
        if (options.ContainsKey("specialType"))
        {
            specialType = (int)options["specialType"];
        }
        float halfLength = 52f;
        v3d goal = new v3d(halfLength * (float)goalDirection, 0f, 0f);
        v3d toGoal = v3d.sub(goal, ballPos, true);
        float distToGoal = v3d.length(toGoal);
        List<int> ignore = new List<int>();
        if (options.ContainsKey("ignorePlayers"))
        {
            ignore = (List<int>)options["ignorePlayers"];
        }
        bool shootout = false;
        if (options.ContainsKey("shootout"))
        {
            shootout = (bool)options["shootout"];
        }
        int shotType = this.selectShotType();
        cPlayer.cShotAimRes aim = this.selectShotAim(ballPos, ballVel, goalDirection, toGoal, distToGoal, shotType, specialType, shootout);
        v3d target = aim.pos;
        // A forced miss either keeps the aimed y and clears the bar at 2.52–3.02 m, or goes
        // 3.8–4.3 m off centre at up to 3 m high. Its side is then chosen at random.
        if (forceMiss)
        {
            if (this.soccerEngine.rand.Float() > 0.5f)
            {
                target = new v3d((float)(52 * goalDirection), target.vy, 2.52f + this.soccerEngine.rand.Float() * 0.5f);
            }
            else
            {
                target = new v3d((float)(52 * goalDirection), 3.8f + this.soccerEngine.rand.Float() * 0.5f, this.soccerEngine.rand.Float() * 3f);
            }
            if (this.soccerEngine.rand.Float() > 0.5f)
            {
                target.vy *= -1f;
            }
        }
        float speed = aim.speed;
        shotType = aim.shotType;
        shotInfo["aimPos"] = aim.aimPos;
        shotInfo["shotType"] = shotType;
        // engineStateInfo is replaced before the kick, so the shot type and clean aim point can be
        // read from the match state while the shot is resolved.
        match.engineStateInfo = shotInfo;
        v3d shotVec = v3d.sub(target, ballPos, true);
        float shotAngle = this.getShotAngle(distToGoal, shotVec);
        p3d projectile = this.calcKick(target, new cRange(speed, speed), shotAngle, 0.2f, 0f);
        match.ball.kick(projectile, false, false);
        v3d[] points = projectile.genPoints(ball, 6f, 0.0333333f, false);
        cCollisionInfo collision = p3d.collidePoints(points, ball, ball.posListLength, true, 0.0333333f, 0f);
        if (collision != null)
        {
            // On target means the ball reached boundary 2, or hit a post while moving toward the
            // goal. Post index 2 needs a downward velocity; the other posts need a sideways
            // velocity pointing back toward the centre line.
            if (collision.hitBoundary && collision.boundaryInfo[0] == 2)
            {
                shotOnTarget = true;
            }
            if (collision.postIndex > -1 && collision.pVel.vx * (float)goalDirection > 0f)
            {
                if (collision.postIndex == 2)
                {
                    if (collision.pVel.vz < 0f)
                    {
                        shotOnTarget = true;
                    }
                }
                else if (collision.pVel.vy * collision.pPos.vy < 0f)
                {
                    shotOnTarget = true;
                }
            }
        }
        engineState = 1;
        int playerOnBall = this.playerNum;
        string teamInPlay = this.team.homeAway;
        // A shot on target calls updateForm twice with true, adding two tries and two successes; a
        // miss adds one try.
        this.updateForm(4, shotOnTarget);
        if (shotOnTarget)
        {
            this.updateForm(4, true);
        }
        List<int> idxList = p3d.prunePoints(points, ball.posListLength, false);
        cInterception interception = otherTeam.checkInterception(points, idxList, 0.0333333f, idxList.Count - 1, 0f, ignore, 0f);
        bool outOfPlay = collision != null && collision.hitBoundary && collision.boundaryInfo[0] != 2;
        // Interception needs index > 0, and a shot that hit a boundary other than 2 is never
        // treated as intercepted. A block within 5 samples, or within 9 when shot from more than
        // 23 m, does not count as a shot.
        if (interception.index > 0 && !outOfPlay)
        {
            if (this.team.homeAway == "home")
            {
                match.debugCepts[0]++;
            }
            else
            {
                match.debugCepts[1]++;
            }
            cPlayer interceptor = interception.player;
            int interceptIdx = idxList[interception.index];
            if (interceptIdx < 5 || (halfLength - ballPos.vx * (float)goalDirection > 23f && interceptIdx < 9))
            {
                countAsShot = false;
            }
            // The interceptor's old run is replaced by one that reaches the sample at its time.
            t = (float)interceptIdx * 0.0333333f;
            interceptor.removeRun();
            interceptor.move(points[interceptIdx], 2, interceptor.maxSpeed(), t, 0f);
            playerOnBall = interceptor.playerNum;
            teamInPlay = otherTeam.homeAway;
            if (interceptor == keeper)
            {
                engineState = 62;
                cPlayerID[] players = new cPlayerID[]
                {
                    new cPlayerID(match.playerOnBall, match.teamInPlay),
                    new cPlayerID(match.prevPlayerOnBall, match.prevTeamInPlay)
                };
                stateInfo.Add("players", players);
            }
            else
            {
                engineState = 13;
                stateInfo["type"] = "tackle";
                stateInfo["interceptVel"] = new v3d(0f, 0f, 0f);
                stateInfo["interceptDist"] = 10;
            }
        }
        else
        {
            if (collision != null)
            {
                float goalHeight = dimensions.goal.vz;
                v3d hitPos = collision.pPos;
                int side = 0;
                if (hitPos.vx > 0f)
                {
                    side = 1;
                }
                v3d frontPost = places.frontPost[side];
                v3d backPost = places.backPost[side];
                float margin = 0.5f;
                // The goal-mouth test works in the (y, z) plane between the posts on the side the
                // ball hit, shrunk 0.5 m at each side and raised 0.5 m above the bar height.
                bool inGoalMouth = cGameutil.inVerticalRectX(new v3d(hitPos.vy, 0f, hitPos.vz), new cRect(new v3d(backPost.vy + margin, 0f, 0f), new v3d(frontPost.vy - margin, 0f, goalHeight + margin)));
                if (inGoalMouth)
                {
                    float bestDive = 10000f;
                    int diveIdx = -1;
                    int lastIdx = idxList.Count;
                    // Penalties dive at the last pruned sample. Open play scans every sample below
                    // 3 m, up to the last pruned step, for the smallest non-negative
                    // interceptPointDive value with 6 m tolerance.
                    if (specialType == 3)
                    {
                        diveIdx = lastIdx - 1;
                    }
                    else
                    {
                        lastIdx = idxList[lastIdx - 1];
                        for (int i = 1; i < lastIdx; i++)
                        {
                            float pointTime = (float)i * 0.0333333f;
                            if (points[i].vz < 3.0)
                            {
                                float diveScore = keeper.interceptPointDive(points[i], pointTime, 6f);
                                if (diveScore >= 0f && diveScore < bestDive)
                                {
                                    bestDive = diveScore;
                                    diveIdx = i;
                                }
                            }
                        }
                    }
                    if (diveIdx >= 0)
                    {
                        v3d diveTarget = v3d.clone(points[diveIdx]);
                        if (specialType == 3)
                        {
                            diveTarget.vx = halfLength * (float)goalDirection;
                        }
                        // The wrong-way chance is ((penalties − savingPenalties + 1)/2)·0.6 + 0.1,
                        // so 0.8 against 0.4 gives 0.52. A wrong way mirrors the dive; then y is
                        // shifted 1–4 m toward positive y, more for weaker savers.
                        if (specialType == 3)
                        {
                            float savingPens = keeperAttrs.savingPenalties;
                            float wrongWayChance = (this.attributes.penalties - savingPens + 1f) * 0.5f;
                            wrongWayChance = wrongWayChance * (wrongWayMax - wrongWayMin) + wrongWayMin;
                            if (wrongWayChance > this.soccerEngine.rand.Float())
                            {
                                diveTarget.vy *= -1f;
                                stateInfo["wrongWay"] = true;
                            }
                            diveTarget.vy += diveOffsetMin + (diveOffsetMax - diveOffsetMin) * (1f - savingPens);
                        }
                        t = (float)diveIdx * 0.0333333f;
                        keeper.keeperDive(keeper, diveTarget, t);
                        float minReach = 0f;
                        float maxReach = 1.2f;
                        v3d keeperPos = keeper.getPosition(t);
                        v3d.sub(keeperPos, points[diveIdx], false);
                        keeperPos.vz = 0f;
                        float reachDist = v3d.length(keeperPos);
                        // Reach is 0–1.2 m by positioning. The save holds only if the keeper's
                        // horizontal distance from the sample at dive time is within it.
                        float reach = minReach + (maxReach - minReach) * keeper.attributes.positioning;
                        if (reachDist <= reach)
                        {
                            playerOnBall = keeper.playerNum;
                            teamInPlay = otherTeam.homeAway;
                            engineState = 62;
                            cPlayerID[] players = new cPlayerID[]
                            {
                                new cPlayerID(match.playerOnBall, match.teamInPlay),
                                new cPlayerID(match.prevPlayerOnBall, match.prevTeamInPlay)
                            };
                            stateInfo.Add("players", players);
                            stateInfo.Add("saveMethod", 3);
                        }
                    }
                }
            }
            if (!stateInfo.ContainsKey("saveMethod") || (int)stateInfo["saveMethod"] != 3)
            {
                if (collision != null)
                {
                    t = collision.t;
                    deadBallInfo = this.createDeadBallEngineStateInfo(collision);
                    engineState = (int)deadBallInfo["engineState"];
                    // Dead balls from more than 22 m out that finished over 8 m off centre are not
                    // counted as shots.
                    if (halfLength - ballPos.vx * (float)goalDirection > 22f && Math.Abs(collision.pPos.vy) > 8f)
                    {
                        countAsShot = false;
                    }
                    stateInfo = (Dictionary<string, object>)deadBallInfo["engineStateInfo"];
                }
                else
                {
                    // A shot that touches nothing is resolved as a free ball and returned at once,
                    // with the shot flags added to its info.
                    result = this.interceptFreeBallNew(projectile, 0.0333333f, string.Empty, true, true, null, false);
                    result.engineStateInfo.Add("shotOnTarget", shotOnTarget);
                    result.engineStateInfo.Add("countAsShot", countAsShot);
                    if (specialType == 3)
                    {
                        result.engineStateInfo["shotInfo"] = 2;
                    }
                    return result;
                }
            }
        }
        stateInfo.Add("shotOnTarget", shotOnTarget);
        stateInfo.Add("countAsShot", countAsShot);
        if (specialType == 3)
        {
            stateInfo["shotInfo"] = 2;
        }
        result.t = t;
        result.engineState = engineState;
        result.engineStateInfo = stateInfo;
        result.teamInPlay = teamInPlay;
        result.action = action;
        result.playerOnBall = playerOnBall;
        return result;
    }

    /// <summary>
    /// Pushes the ball ahead and runs onto it. The touch goes forward speed plus dribbleKickLength
    /// along direction, or just 0.5 m along the blend with current motion when moving against it.
    /// It is clamped 1.5 m inside the pitch and scattered at random. The player runs there at
    /// dribbleSpeed and the ball is kicked to arrive when he does. An opponent who intercepts
    /// within 2 m of the dribbler makes it a contested tackle.
    /// </summary>
    public cPlayResult dribble(Dictionary<string, object> info)
    {
        cPlayResult result = new cPlayResult();
        int action = (int)info["action"];
        v3d direction = (v3d)info["direction"];
        cMatch match = this.soccerEngine.match;
        cTeam opponents = this.team.getOtherTeam();
        float pitchLength = 104f;
        float pitchWidth = 78f;
        float halfLength = pitchLength / 2f;
        float halfWidth = pitchWidth / 2f;
        cBall ball = match.ball;
        int goalDirection = this.team.goalDirection;
        float timeStep = 0.0666666f;
        Dictionary<string, object> stateInfo = null;
        if (direction == null)
        {
            direction = new v3d(1f, 0f, 0f);
            v3d myPos = v3d.pitchPos(goalDirection, this.getPosition(0f), false);
            if (myPos.vx > halfWidth - 15f)
            {
                direction = v3d.normalize(v3d.sub(new v3d(halfLength, 0f, 0f), myPos, false), false);
            }
            direction = v3d.pitchPos(goalDirection, direction, false);
        }
        int engineState = 1;
        v3d vel = cRun.vel(this.run, 0f);
        float forwardSpeed = v3d.dot(vel, direction);
        v3d kickTarget = null;
        float errorRadius = 0f;
        if (forwardSpeed < 0f)
        {
            v3d.normalize(vel, false);
            v3d combined = v3d.add(vel, direction, false);
            direction = v3d.normalize(combined, true);
            kickTarget = v3d.scale(direction, 0.5f, true);
            errorRadius = 0.5f;
        }
        else
        {
            float kickLength = forwardSpeed + this.dribbleKickLength();
            kickTarget = v3d.scale(direction, kickLength, true);
            errorRadius = Math.Min(kickLength, this.dribbleError());
        }
        v3d.add(kickTarget, this.getPosition(0f), false);
        match.clampToPitch(kickTarget, 1.5f);
        v3d error = this.soccerEngine.rand.randXY(this.soccerEngine.rand.Float() * errorRadius);
        v3d.add(kickTarget, error, false);
        this.move(kickTarget, 1, this.dribbleSpeed(), 0f, 0f);
        v3d ballPos = ball.getPosition(0f);
        float friction = 0.5f;
        float launchAngle = 0f;
        if (ballPos.vz > 0.05f)
        {
            friction = 0.1f;
            launchAngle = 0.03926991f;
        }
        // With friction decay k = friction/mass, a ball launched at v travels v(1 − e^(−kT))/k
        // over the run time T. So v = distance/travelFactor, with a floor of 0.1 m/s.
        float decay = friction / this.soccerEngine.match.ball.movement.mass;
        float travelFactor = (1f - (float)Math.Pow((double)(float)Math.Exp(1.0), (double)(-decay * this.run.stop))) / decay;
        v3d kickVec = v3d.sub(kickTarget, ballPos, true);
        kickVec.vz = 0f;
        float kickDist = v3d.length(kickVec);
        float kickSpeed = kickDist / travelFactor;
        if (kickSpeed < 0.1f)
        {
            kickSpeed = 0.1f;
        }
        p3d projectile = this.calcKick(kickTarget, new cRange(kickSpeed, kickSpeed), launchAngle, friction, friction);
        float t = this.run.stop;
        int playerOnBall = this.playerNum;
        string teamInPlay = this.team.homeAway;
        ball.kick(projectile, false, false);
        v3d[] points = projectile.genPoints(ball, t, timeStep, false);
        List<int> idxList = p3d.prunePoints(points, ball.posListLength, false);
        cInterception interception = opponents.checkInterception(points, idxList, timeStep, idxList.Count - 1, 0.05f, null, 0f);
        cPlayer tackler = null;
        if (interception.index >= 0)
        {
            int interceptIdx = idxList[interception.index];
            v3d interceptPos = points[interceptIdx];
            tackler = interception.player;
            t = (float)interceptIdx * timeStep;
            tackler.move(interceptPos, 2, tackler.maxSpeed(), t, 0f);
            v3d myPos = this.getPosition(t);
            float separation = v3d.dist(interceptPos, myPos);
            bool tackleWon = true;
            if (separation < 2f)
            {
                // styleMods is indexed by tacklingstyle; a yellow card lowers the tackler's style
                // by 2, but not below 1.
                float[] styleMods = new float[]
                {
                    0f,
                    -0.13f,
                    -0.07f,
                    0f,
                    0.07f,
                    0.13f
                };
                cTactics teamTactics = this.soccerEngine.match.getTeamTactics(this.team.homeAway, true);
                cInstructions inst = teamTactics.inst;
                int tacklingstyle = inst.tacklingstyle;
                float dribblerSkill = styleMods[tacklingstyle];
                teamTactics = this.soccerEngine.match.getTeamTactics(tackler.team.homeAway, true);
                inst = teamTactics.inst;
                tacklingstyle = inst.tacklingstyle;
                List<float> ycs = this.team.squad.getYCs(tackler.playerNum);
                if (ycs.Count > 0)
                {
                    tacklingstyle = Math.Max(1, tacklingstyle - 2);
                }
                float tacklerSkill = styleMods[tacklingstyle];
                dribblerSkill += this.attributes.dribbling;
                if (tackler.teamPos != 1)
                {
                    tacklerSkill += tackler.attributes.tackling;
                }
                else
                {
                    tacklerSkill = 0.2f + tackler.attributes.oneOnOnes;
                    dribblerSkill *= 0.2f;
                }
                // The tackler wins with chance ((tackler − dribbler + 1)/2)^0.25, so equal skills
                // give 0.5^0.25 ≈ 0.84. A keeper tackling uses 0.2 + oneOnOnes against a fifth of
                // the dribbler's skill.
                float winChance = tacklerSkill - dribblerSkill;
                winChance = (winChance + 1f) * 0.5f;
                winChance = (float)Math.Pow((double)winChance, 0.25);
                if (this.soccerEngine.rand.Float() > winChance)
                {
                    tackleWon = false;
                }
            }
            // A won tackle hands the ball over as state 13 and action 4, and flags a foul check
            // for orchestrate. A lost tackle leaves this player on the ball at the contest time.
            if (tackleWon)
            {
                playerOnBall = tackler.playerNum;
                teamInPlay = opponents.homeAway;
                engineState = 13;
                action = 4;
                stateInfo = new Dictionary<string, object>();
                stateInfo.Add("type", "tackle");
                stateInfo.Add("interceptVel", new v3d(0f, 0f, 0f));
                stateInfo.Add("interceptDist", 10);
                stateInfo.Add("checkFoul", true);
                stateInfo.Add("foulTackler", tackler.playerNum);
                stateInfo.Add("foulTackled", this.playerNum);
                stateInfo.Add("fouledTeam", this.team.homeAway);
            }
        }
        else
        {
            cTeam otherTeam = this.team.getOtherTeam();
            // Without an interception, an opponent within 3 m of the target, if any, is still
            // recorded, so his form logs a failed tackle.
            List<int> nearby = otherTeam.getPlayersInCircle(kickTarget, 3f, null);
            if (nearby.Count > 0)
            {
                tackler = otherTeam.players[nearby[0]];
            }
            opponents.block(this, 0f);
            if (!this.isOnPitch(kickTarget))
            {
                cCollisionInfo collision = p3d.collidePoints(points, ball, ball.posListLength, true, timeStep, 0f);
                if (collision != null)
                {
                    Dictionary<string, object> deadBall = this.createDeadBallEngineStateInfo(collision);
                    engineState = (int)deadBall["engineState"];
                    stateInfo = (Dictionary<string, object>)deadBall["engineStateInfo"];
                    t = collision.t;
                }
            }
        }
        if (tackler != null)
        {
            tackler.updateForm(2, engineState == 13);
        }
        result.t = t;
        result.engineState = engineState;
        result.engineStateInfo = stateInfo;
        result.teamInPlay = teamInPlay;
        result.action = action;
        result.playerOnBall = playerOnBall;
        return result;
    }

    /// <summary>
    /// Decides whether a just-arrived ball (previous action 5, 10, 4 or 1) needs a control touch;
    /// null means it is under control and selectAction carries on. A pending foul near this player
    /// produces a random scuffed touch, and composure can skip control near either goal. Otherwise
    /// a miss value from relative speed, time since the kick and control skill chooses a clean
    /// take, a push toward space or a rebound. The answer is action 7 with the ball's new velocity.
    /// </summary>
    public Dictionary<string, object> checkBallControl()
    {
        float controlWeight = 0.5f;
        cMatch match = this.soccerEngine.match;
        cBall ball = match.ball;
        v3d controlVel = null;
        int goalDirection = this.team.goalDirection;
        float halfLength = 52f;
        float halfWidth = 39f;
        v3d ownGoal = new v3d(halfLength * (float)(-goalDirection), 0f, 0f);
        v3d ballPos = ball.getPosition(0f);
        if (match.prevAction != 5 && match.prevAction != 10 && match.prevAction != 4 && match.prevAction != 1)
        {
            return null;
        }
        Dictionary<string, object> stateInfo = match.engineStateInfo;
        if (stateInfo != null && stateInfo.ContainsKey("checkFoul"))
        {
            string fouledTeam = (string)stateInfo["fouledTeam"];
            int fouledNum = (int)stateInfo["foulTackled"];
            cPlayer fouled = match.teams[fouledTeam].players[fouledNum];
            if (fouled != null)
            {
                float dist = v3d.dist(this.getPosition(0f), fouled.getPosition(0f));
                if (dist < 2f)
                {
                    controlVel = this.soccerEngine.rand.randXY(8f + this.soccerEngine.rand.Float() * 15f);
                    controlVel.vz = this.soccerEngine.rand.Float() * 8f;
                    // Within 10 m of the own goal line, a scuff heading toward that goal has its x
                    // reversed.
                    if (halfLength - ballPos.vx * (float)(-goalDirection) < 10f && controlVel.vx * (float)(-goalDirection) > 0f)
                    {
                        controlVel.vx *= -1f;
                    }
                    return new Dictionary<string, object>
                    {
                        {
                            "action",
                            7
                        },
                        {
                            "velocity",
                            controlVel
                        }
                    };
                }
            }
            return null;
        }
        float goalDist = v3d.dist(ballPos, ownGoal);
        // Control is skipped with chance √composure within 16 m of the own goal and composure^2.5
        // within 14 m of the opponent's. Composure 0.5 gives about 0.71 and 0.18.
        if (goalDist < 16f && (float)Math.Pow((double)this.attributes.composure, 0.5) > this.soccerEngine.rand.Float())
        {
            return null;
        }
        goalDist = v3d.dist(ballPos, new v3d(halfLength * (float)goalDirection, 0f, 0f));
        if (goalDist < 14f && (float)Math.Pow((double)this.attributes.composure, 2.5) > this.soccerEngine.rand.Float())
        {
            return null;
        }
        v3d ballVel = ball.getVelocity(0f);
        v3d myVel = this.getVelocity(0f);
        v3d relVel = v3d.sub(ballVel, myVel, true);
        float relSpeed = v3d.length(relVel);
        float speedFactor = relSpeed / 20f;
        if (speedFactor > 1f)
        {
            speedFactor = 1f;
        }
        float controlError = 1f - this.attributes.control;
        float timeSinceKick = match.time - ball.getStartTime();
        // After a pass the time since the kick counts as the full 1 s, which lowers the miss
        // value.
        if (match.prevAction == 1)
        {
            timeSinceKick = 1f;
        }
        if (timeSinceKick > 1f)
        {
            timeSinceKick = 1f;
        }
        if (ballPos.vz < 0.9f)
        {
            // Example: relative speed 20 m/s (factor 1), 1 s since the kick and control 0.5 give 1
            // × 0.5 × 1.25 − 0.7 < 0, a clean take. At 0.2 s the same gives 0.925, capped to 0.5.
            float miss = speedFactor * (1.5f - timeSinceKick) * (1f + controlError * controlWeight) - 0.7f;
            if (miss <= 0f)
            {
                return null;
            }
            if (miss > 0.5f)
            {
                miss = 0.5f;
            }
            float bounce = miss;
            // A small miss away from the touchline pushes the ball along findBestControl's
            // direction with noise, scaled by −3·relSpeed·bounce and added to the player's
            // velocity. Larger misses, or balls near the touchline, rebound off the player at
            // bounce times the relative speed.
            if (miss < 0.3f && halfWidth - Math.Abs(ballPos.vy) > 10f)
            {
                controlVel = this.findBestControl();
                v3d.add(controlVel, this.soccerEngine.rand.randXY(this.soccerEngine.rand.Float() * miss), false);
                controlVel = v3d.scale(controlVel, -relSpeed * bounce * 3f, false);
                v3d.add(controlVel, myVel, false);
            }
            else
            {
                v3d rebound = new v3d(-relVel.vx, -relVel.vy, 0f);
                v3d.normalize(rebound, false);
                float along = v3d.dot(rebound, relVel);
                controlVel = v3d.scale(rebound, -along * bounce, false);
                v3d.add(controlVel, myVel, false);
            }
        }
        else
        {
            // Slot 1 never takes a control touch on a ball at 0.9 m or higher.
            if (this.teamPos == 1)
            {
                return null;
            }
            float airMiss = speedFactor * (2f - timeSinceKick) * (1f + controlError * 0.5f) - 0.7f;
            airMiss = Math.Max(Math.Min(airMiss, 1f), 0f);
            float airBounce = 0.5f + airMiss * 0.4f;
            if (airBounce > 0.5f)
            {
                airBounce = 0.5f;
            }
            if (airMiss < 0.3f && halfWidth - Math.Abs(ballPos.vy) > 10f)
            {
                controlVel = this.findBestControl();
                v3d.add(controlVel, this.soccerEngine.rand.randXY(this.soccerEngine.rand.Float() * airMiss), false);
                controlVel = v3d.scale(controlVel, -relSpeed * airBounce, false);
                v3d.add(controlVel, myVel, false);
            }
            else
            {
                v3d rebound = new v3d(-relVel.vx, -relVel.vy, 0f);
                v3d.normalize(rebound, false);
                v3d.add(rebound, this.soccerEngine.rand.randXY(this.soccerEngine.rand.Float() * 0.5f), false);
                v3d.normalize(rebound, false);
                float along = v3d.dot(rebound, relVel);
                controlVel = v3d.scale(rebound, -along * airBounce, false);
                v3d.add(controlVel, myVel, false);
            }
        }
        // goalDist now holds the distance to the opponent goal. Within 25 m, two cross-product
        // sign tests against points 4.5 m either side of centre on the line x = −52·goalDirection
        // decide whether the touch's x is reversed.
        if (goalDist < 25f)
        {
            v3d postPos = new v3d(-halfLength * (float)goalDirection, -4.5f * (float)goalDirection, 0f);
            v3d toPost = v3d.sub(postPos, ballPos, true);
            if (controlVel.vx * toPost.vy - controlVel.vy * toPost.vx > 0f)
            {
                postPos.vy *= -1f;
                toPost = v3d.sub(postPos, ballPos, true);
                if (controlVel.vx * toPost.vy - controlVel.vy * toPost.vx < 0f)
                {
                    controlVel.vx *= -1f;
                }
            }
        }
        return new Dictionary<string, object>
        {
            {
                "action",
                7
            },
            {
                "velocity",
                controlVel
            }
        };
    }

    /// <summary>
    /// Plays the control touch as a free ball and resolves who gets it. Offside is checked for this
    /// team and then the other, and an offside result replaces the normal one.
    /// </summary>
    public cPlayResult control(Dictionary<string, object> info)
    {
        p3d projectile = this.calcFreeBall((v3d)info["velocity"]);
        this.soccerEngine.match.ball.kick(projectile, false, false);
        cPlayResult result = this.interceptFreeBallNew(projectile, 0.0666666f, string.Empty, true, true, null, false);
        result.action = 7;
        cPlayResult offside = this.team.checkOffsideNew(this, result.playerOnBall, result.teamInPlay, result.t);
        if (offside != null)
        {
            return offside;
        }
        offside = this.team.getOtherTeam().checkOffsideNew(this, result.playerOnBall, result.teamInPlay, result.t);
        if (offside != null)
        {
            return offside;
        }
        return result;
    }

    /// <summary>
    /// Passes to kickReceiver at the point from receiveBall, clamped 0.1 m inside the pitch.
    /// Outside free kicks and back passes it scatters by (6.5 − 5·passing)·distance·0.1 m, ×1.5 for
    /// passing styles 3 and 4, so passing 0.6 over 20 m allows 7 m. Lofted passes over 20, 30 and
    /// 40 m aim up to 0.2, 0.4 and 1 m high. Form is updated for type 3, and offside is checked
    /// only when the pass is completed.
    /// </summary>
    public cPlayResult pass(Dictionary<string, object> info)
    {
        float minError = 1.5f;
        float maxError = 6.5f;
        cTactics teamTactics = this.soccerEngine.match.getTeamTactics(this.team.homeAway, true);
        cInstructions inst = teamTactics.inst;
        int passingstyleid = inst.passingstyleid;
        cPlayer receiver = (cPlayer)info["kickReceiver"];
        cRange range = null;
        if (info.ContainsKey("kickType"))
        {
            range = (cRange)info["kickType"];
        }
        bool alongGround = false;
        if (info.ContainsKey("alongGround"))
        {
            alongGround = (bool)info["alongGround"];
        }
        float startSpeed = 0f;
        bool backpass = false;
        if (info.ContainsKey("backpass"))
        {
            backpass = (bool)info["backpass"];
        }
        cMatch match = this.soccerEngine.match;
        cMatchSetup.cKick kick = this.soccerEngine.matchSetup.kick;
        v3d ballPos = match.ball.getPosition(0f);
        p3d projectile = null;
        cPlayResult result = null;
        float kickMin = 0f;
        float kickMax = 0f;
        // A ground pass uses the given range with its minimum as the floor. With no kickType, the
        // strike range is used, narrowed by 4 at the bottom and 2 at the top.
        if (range != null)
        {
            if (alongGround)
            {
                if (startSpeed < range.min)
                {
                    startSpeed = range.min;
                }
                kickMin = startSpeed;
                kickMax = range.max;
            }
        }
        else
        {
            kickMin = kick.strike.min + 4f;
            kickMax = kick.strike.max - 2f;
        }
        v3d target = receiver.receiveBall(ballPos, kickMin, kickMax);
        match.clampToPitch(target, 0.1f);
        v3d passVec = v3d.sub(target, ballPos, true);
        float passDist = v3d.length(passVec);
        if (!info.ContainsKey("freeKick") && !info.ContainsKey("backpass"))
        {
            float errorRadius = (maxError - (maxError - minError) * this.attributes.passing) * passDist * 0.1f;
            if (passingstyleid == 3)
            {
                errorRadius *= 1.5f;
            }
            if (passingstyleid == 4)
            {
                errorRadius *= 1.5f;
            }
            v3d error = this.soccerEngine.rand.randXY(this.soccerEngine.rand.Float() * errorRadius);
            v3d.add(target, error, false);
        }
        passVec = v3d.sub(target, ballPos, true);
        passDist = v3d.length(passVec);
        if (!alongGround)
        {
            if (passDist > 40f)
            {
                target.vz = this.soccerEngine.rand.Float() * 1f;
            }
            else if (passDist > 30f)
            {
                target.vz = this.soccerEngine.rand.Float() * 0.4f;
            }
            else if (passDist > 20f)
            {
                target.vz = this.soccerEngine.rand.Float() * 0.2f;
            }
        }
        cRange speedRange = new cRange(kickMin, kickMax);
        if (range != null)
        {
            if (alongGround)
            {
                projectile = this.calcKick(target, speedRange, 0f, 0.2f, 0f);
            }
            else
            {
                projectile = this.calcKick(target, speedRange, 0f, 0f, 0f);
            }
        }
        else
        {
            projectile = this.calcKick(target, speedRange, 0f, 0f, 0f);
        }
        match.ball.kick(projectile, false, false);
        result = this.interceptFreeBallNew(projectile, 0.0666666f, string.Empty, true, true, null, false);
        bool completed = false;
        if (result.action == 1 && result.teamInPlay == this.team.homeAway)
        {
            completed = true;
        }
        this.updateForm(3, completed);
        if (completed)
        {
            cPlayResult offside = this.team.checkOffsideNew(this, result.playerOnBall, result.teamInPlay, result.t);
            if (offside != null)
            {
                return offside;
            }
        }
        if (completed && backpass)
        {
            result.backpass = true;
        }
        return result;
    }

    /// <summary>
    /// Settles a contest between the first player on the ball (interceptPlayer) and an opponent.
    /// Each side starts from a style modifier, cut by 2 after a yellow card, plus aerialAbility
    /// above 1.2 m or tackling below. Keepers use 0.2 + oneOnOnes and cut the other side to 0.5%,
    /// and an opposing keeper always wins. Facing a player within 22 m of his own goal scales the
    /// other side by 1 − 0.75·(his tackling)², down to 0.25.
    /// </summary>
    public cPlayer.cTackleRes tackle(cPlayer interceptPlayer, cPlayer opposingPlayer, v3d tacklePos)
    {
        float nearGoalFactorMax = 1f;
        float nearGoalFactorMin = 0.25f;
        float boxDist = 22f;
        float halfLength = 52f;
        cPlayer.cTackleRes result = new cPlayer.cTackleRes
        {
            winner = interceptPlayer,
            loser = opposingPlayer
        };
        float[] styleMods = new float[]
        {
            0f,
            -0.13f,
            -0.07f,
            0f,
            0.07f,
            0.13f
        };
        // The opposing side's modifier is read from this player's team tactics, and the
        // yellow-card cut from the opposing player's record.
        cTactics teamTactics = this.soccerEngine.match.getTeamTactics(this.team.homeAway, true);
        cInstructions inst = teamTactics.inst;
        int tacklingstyle = inst.tacklingstyle;
        List<float> ycs = opposingPlayer.team.squad.getYCs(opposingPlayer.playerNum);
        if (ycs.Count > 0)
        {
            tacklingstyle = Math.Max(1, tacklingstyle - 2);
        }
        float opposingSkill = styleMods[tacklingstyle];
        teamTactics = this.soccerEngine.match.getTeamTactics(interceptPlayer.team.homeAway, true);
        inst = teamTactics.inst;
        tacklingstyle = inst.tacklingstyle;
        ycs = interceptPlayer.team.squad.getYCs(interceptPlayer.playerNum);
        if (ycs.Count > 0)
        {
            tacklingstyle = Math.Max(1, tacklingstyle - 2);
        }
        float interceptSkill = styleMods[tacklingstyle];
        bool interceptIsKeeper = false;
        bool nearOwnGoal = false;
        if (interceptPlayer.teamPos != 1)
        {
            v3d ownGoal = new v3d(halfLength * (float)(-interceptPlayer.team.goalDirection), 0f, 0f);
            if (v3d.dist(tacklePos, ownGoal) < boxDist)
            {
                nearOwnGoal = true;
            }
            if (tacklePos.vz > 1.2f)
            {
                interceptSkill += interceptPlayer.attributes.aerialAbility;
            }
            else
            {
                interceptSkill += interceptPlayer.attributes.tackling;
            }
        }
        else
        {
            interceptSkill = 0.2f + interceptPlayer.attributes.oneOnOnes;
            interceptIsKeeper = true;
        }
        if (opposingPlayer.teamPos != 1)
        {
            v3d oppOwnGoal = new v3d(halfLength * (float)(-opposingPlayer.team.goalDirection), 0f, 0f);
            if (v3d.dist(tacklePos, oppOwnGoal) < boxDist)
            {
                float factor = nearGoalFactorMax + (nearGoalFactorMin - nearGoalFactorMax) * (float)Math.Pow((double)opposingPlayer.attributes.tackling, 2.0);
                interceptSkill *= factor;
            }
            if (tacklePos.vz > 1.2)
            {
                opposingSkill += opposingPlayer.attributes.aerialAbility;
            }
            else
            {
                opposingSkill += opposingPlayer.attributes.tackling;
            }
        }
        else
        {
            opposingSkill = 0.2f + opposingPlayer.attributes.oneOnOnes;
            interceptSkill *= 0.005f;
        }
        if (interceptIsKeeper)
        {
            opposingSkill *= 0.005f;
        }
        if (nearOwnGoal)
        {
            float factor = nearGoalFactorMax + (nearGoalFactorMin - nearGoalFactorMax) * (float)Math.Pow((double)interceptPlayer.attributes.tackling, 2.0);
            opposingSkill *= factor;
        }
        // The opponent wins with chance ((opposing − intercept) + 1)/2, so 0.7 against 0.5 gives
        // 0.6.
        float winChance = opposingSkill - interceptSkill;
        winChance = (winChance + 1f) * 0.5f;
        if (this.soccerEngine.rand.Float() < winChance || opposingPlayer.teamPos == 1)
        {
            result.winner = opposingPlayer;
            result.loser = interceptPlayer;
        }
        return result;
    }

    /// <summary>
    /// Resolves a loose ball by running slots 1–11 of both teams, minus ignore[0], through
    /// interceptPointGen. A same-step challenger forces a tackle unless the winner is a keeper. An
    /// unchallenged receiver of a forward kick, or any throw-in, takes it at the latest reachable
    /// sample. The winner runs to the ball and may be blocked by a defender within 2 m. A turnover
    /// becomes action 4, with a foul check when contested. If nobody reaches it, it becomes a dead
    /// ball.
    /// </summary>
    public cPlayResult interceptFreeBallNew(p3d projectile, float timeStep = 0.0333333f, string pruneUp = "", bool challenge = true, bool block = true, List<cPlayer> ignore = null, bool throwin = false)
    {
        cPlayResult result = new cPlayResult();
        cMatch match = this.soccerEngine.match;
        float halfLength = 52f;
        float halfWidth = 39f;
        int action = 1;
        v3d interceptPos = null;
        cTeam myTeam = this.team;
        cTeam otherTeam = myTeam.getOtherTeam();
        List<cPlayer> players = new List<cPlayer>();
        // Players are added in slot order, alternating teams; this order decides which side's
        // player becomes player0 when both reach on the same step.
        for (int i = 1; i < 12; i++)
        {
            if (myTeam.teamPos.ContainsKey(i))
            {
                cPlayer candidate = myTeam.teamPos[i];
                if (ignore == null || candidate != ignore[0])
                {
                    players.Add(candidate);
                }
            }
            if (otherTeam.teamPos.ContainsKey(i))
            {
                cPlayer candidate = otherTeam.teamPos[i];
                if (ignore == null || candidate != ignore[0])
                {
                    players.Add(candidate);
                }
            }
        }
        cPlayer.cInterceptPointGenResult genResult = this.interceptPointGen(projectile, players, timeStep, 0f, pruneUp);
        if (genResult.player0 != null)
        {
            cPlayer winner = genResult.player0;
            cPlayer loser = genResult.player1;
            int index = genResult.index0;
            v3d contestPos = genResult.ballPoints[index];
            if (loser != null)
            {
                if (winner.teamPos != 1)
                {
                    cPlayer.cTackleRes tackleRes = this.tackle(winner, loser, contestPos);
                    winner = tackleRes.winner;
                    loser = tackleRes.loser;
                }
            }
            else if (throwin || (float)winner.team.goalDirection * projectile.vInitVelocity.vx > 0f)
            {
                int lastIndex = Math.Max(index, genResult.index1 - 1);
                interceptPos = genResult.ballPoints[lastIndex];
                // Steps back one sample if that point lies within 1 m of a boundary.
                if (Math.Abs(interceptPos.vx) > halfLength - 1.0 || Math.Abs(interceptPos.vy) > halfWidth - 1.0)
                {
                    lastIndex--;
                }
                index = Math.Max(index, lastIndex);
            }
            Dictionary<string, object> info = new Dictionary<string, object>
            {
                {
                    "type",
                    "tackle"
                },
                {
                    "interceptVel",
                    new v3d(0f, 0f, 0f)
                },
                {
                    "interceptDist",
                    10
                }
            };
            interceptPos = genResult.ballPoints[index];
            float t = (float)index * timeStep;
            winner.removeRun();
            winner.move(interceptPos, 2, winner.maxSpeed(), t, 0f);
            cTeam defendingTeam = winner.team.getOtherTeam();
            // interceptPos.vx·goalDirection < 0 means the ball is in the defending team's own
            // half.
            if (block && loser == null && interceptPos.vx * (float)defendingTeam.goalDirection < 0f)
            {
                cPlayer blocker = defendingTeam.block(winner, t);
                if (blocker != null)
                {
                    v3d blockerPos = blocker.getPosition(t);
                    float blockDist = v3d.dist(blockerPos, interceptPos);
                    if (blockDist < 2f)
                    {
                        cPlayer.cTackleRes blockRes = this.tackle(winner, blocker, contestPos);
                        winner = blockRes.winner;
                    }
                }
            }
            string teamInPlay = winner.team.homeAway;
            if (challenge && loser != null)
            {
                loser.removeRun();
                loser.move(interceptPos, 2, loser.maxSpeed(), t, 0f);
            }
            if (teamInPlay != this.team.homeAway)
            {
                action = 4;
                if (loser != null)
                {
                    info.Add("checkFoul", true);
                    info.Add("foulTackler", winner.playerNum);
                    info.Add("foulTackled", loser.playerNum);
                    info.Add("fouledTeam", loser.team.homeAway);
                }
            }
            result.t = t;
            result.engineState = 1;
            result.engineStateInfo = info;
            result.teamInPlay = teamInPlay;
            result.action = action;
            result.playerOnBall = winner.playerNum;
        }
        else
        {
            cCollisionInfo collInfo = genResult.collInfo;
            Dictionary<string, object> deadBall = this.createDeadBallEngineStateInfo(collInfo);
            // A ball reaching boundary 2 at this team's own end, when this player is not slot 1,
            // restarts as a free ball moving 4 m/s along +y from the ball and is resolved again by
            // a recursive call.
            if (collInfo.hitBoundary && collInfo.boundaryInfo[0] == 2 && this.teamPos != 1 && (float)this.team.goalDirection * collInfo.pPos.vx < 0f)
            {
                v3d velocity = new v3d(0f, 4f, 0f);
                projectile = this.calcFreeBall(velocity);
                match.ball.kick(projectile, false, false);
                result = this.interceptFreeBallNew(projectile, timeStep, pruneUp, challenge, block, ignore, throwin);
                return result;
            }
            result.t = collInfo.t;
            result.engineState = (int)deadBall["engineState"];
            result.engineStateInfo = (Dictionary<string, object>)deadBall["engineStateInfo"];
            result.teamInPlay = this.team.homeAway;
            result.action = 6;
            result.playerOnBall = this.playerNum;
        }
        return result;
    }

    /// <summary>
    /// Asks the referee whether a tackle was a foul, but only when the players were within 2 m or a
    /// debug free-kick position forces one between the two keepers. A foul slows the ball to 75%
    /// and sends both players over 3 s to a point 2 m from the tackled player along their combined
    /// motion. The fouled side's nearest other player jogs to the ball. The next state is a card
    /// (305), a free kick or penalty (205 or 106), or an injury (401) wrapping that state.
    /// </summary>
    public cPlayResult checkFoul(cPlayer interceptPlayer, cPlayer tackledPlayer)
    {
        cMatch match = this.soccerEngine.match;
        float interval = 0f;
        if (v3d.dist(tackledPlayer.getPosition(interval), interceptPlayer.getPosition(interval)) > 2f && match.debugFreekickPos == null)
        {
            return null;
        }
        cPlayResult result = new cPlayResult();
        int kickState = 0;
        v3d foulPos = interceptPlayer.getPosition(interval);
        cTeam fouledTeam = tackledPlayer.team;
        cSquad squad = interceptPlayer.team.squad;
        float duration = 2f;
        cFoulResult foul = cReferee.checkForFoul(this.soccerEngine, tackledPlayer, interceptPlayer, interval, squad.getYCs(interceptPlayer.playerNum));
        if (match.debugFreekickPos != null)
        {
            foul.isFoul = 1;
            foulPos = match.debugFreekickPos;
            match.debugFreekickPos = null;
            interceptPlayer = match.teams["home"].teamPos[1];
            tackledPlayer = match.teams["away"].teamPos[1];
        }
        if (foul.isFoul > 0)
        {
            result.t = 0.1f;
            result.engineState = 1;
            result.engineStateInfo = new Dictionary<string, object>
            {
                {
                    "type",
                    string.Empty
                }
            };
            result.teamInPlay = interceptPlayer.team.homeAway;
            result.action = 3;
            result.playerOnBall = interceptPlayer.playerNum;
            if (this.soccerEngine.inPenaltyArea(foulPos, tackledPlayer.team.goalDirection))
            {
                kickState = 106;
            }
            else
            {
                kickState = 205;
            }
            result.teamInPlay = fouledTeam.homeAway;
            result.playerOnBall = match.prevPlayerOnBall;
            v3d interceptVel = interceptPlayer.getVelocity(interval);
            v3d tackledPos = tackledPlayer.getPosition(interval);
            v3d tackledVel = tackledPlayer.getVelocity(interval);
            // fallSpeed is 50–80% of the tackled player's speed, applied along the direction of
            // both players' combined velocity.
            float fallSpeed = v3d.length(tackledVel) * this.soccerEngine.rand.minMax(0.5f, 0.8f);
            v3d fallVel = v3d.add(tackledVel, interceptVel, true);
            v3d.normalize(fallVel, false);
            v3d.scale(fallVel, fallSpeed, false);
            v3d fallDir = v3d.normalize(fallVel, true);
            v3d.scale(fallDir, 2f, false);
            v3d fallPos = v3d.add(tackledPos, fallDir, true);
            v3d stumble = v3d.scale(interceptVel, this.soccerEngine.rand.minMax(0.1f, 0.4f), false);
            v3d stumbleDir = v3d.normalize(stumble, true);
            v3d.scale(stumbleDir, 1f, false);
            v3d.add(foulPos, stumbleDir, true);
            duration = 3f;
            p3d projectile = new p3d(match.ball.getPosition(0f), v3d.scale(match.ball.getVelocity(interval), 0.75f, false));
            match.ball.kick(projectile, false, false);
            interceptPlayer.move(fallPos, 1, v3d.length(fallVel), duration, 0f);
            tackledPlayer.move(fallPos, 1, v3d.length(fallVel), duration, 0f);
            v3d ballPos = match.ball.getPosition(duration);
            int closePlayer = fouledTeam.getClosePlayer(ballPos, 0f, new List<int>
            {
                match.prevPlayerOnBall
            });
            cPlayer runner = fouledTeam.players[closePlayer];
            // duration grows to cover the runner's trip when that takes longer than 3 s.
            duration = Math.Max(duration, runner.move(ballPos, 1, this.soccerEngine.movement.jogSpeed, 0f, 0f));
            cInjuryProps injAttrs = new cInjuryProps
            {
                playerNum = tackledPlayer.teamPos,
                playerHeight = tackledPlayer.attributes.height,
                height = 0.1f,
                danger = foul.dangerLevel
            };
            int foulEs = 0;
            Dictionary<string, object> foulEsi = new Dictionary<string, object>();
            if (foul.refState != 0)
            {
                foulEs = 305;
                foulEsi = new Dictionary<string, object>
                {
                    {
                        "type",
                        "card"
                    },
                    {
                        "t",
                        match.time
                    },
                    {
                        "foulPos",
                        foulPos
                    },
                    {
                        "kickState",
                        kickState
                    },
                    {
                        "cardState",
                        foul.cardState
                    },
                    {
                        "team",
                        interceptPlayer.team.homeAway
                    },
                    {
                        "playerNum",
                        interceptPlayer.playerNum
                    },
                    {
                        "fouledNum",
                        tackledPlayer.playerNum
                    }
                };
                match.referee.runToFoulPos(foulPos, duration);
            }
            else
            {
                foulEs = kickState;
                foulEsi.Add("type", "foul");
                foulEsi.Add("t", match.time);
                foulEsi.Add("foulPos", foulPos);
            }
            Dictionary<string, object> injury = interceptPlayer.checkForInjury(injAttrs, tackledPlayer, interceptPlayer);
            if ((bool)injury["isInjured"])
            {
                tackledPlayer.injuryFreshness(0.05f + this.soccerEngine.rand.Float() * 0.05f);
                result.engineState = 401;
                result.engineStateInfo = new Dictionary<string, object>
                {
                    {
                        "type",
                        "inj"
                    },
                    {
                        "injID",
                        (int)injury["injID"]
                    },
                    {
                        "injLen",
                        (int)injury["injLen"]
                    },
                    {
                        "foulPos",
                        foulPos
                    },
                    {
                        "team",
                        fouledTeam.homeAway
                    },
                    {
                        "playerNum",
                        tackledPlayer.playerNum
                    },
                    {
                        "foulEs",
                        foulEs
                    },
                    {
                        "foulEsi",
                        foulEsi
                    }
                };
            }
            else
            {
                result.engineState = foulEs;
                result.engineStateInfo = foulEsi;
            }
            // Both formations move at speed 4 around the foul position.
            cFormationOptions options = new cFormationOptions
            {
                speed = 4f
            };
            interceptPlayer.formationsToPos(foulPos, fouledTeam.homeAway, options);
            result.t = duration;
            result.action = 8;
            result.teamInPlay = fouledTeam.homeAway;
            result.playerOnBall = closePlayer;
            return result;
        }
        return null;
    }

    /// <summary>
    /// Returns each team's nearest player to point, both excluding number 1, with the closer one
    /// first. The second entry is the other team's nearest, not the overall runner-up.
    /// </summary>
    public cPlayer[] findNearestPlayer(v3d point)
    {
        cMatch match = this.soccerEngine.match;
        List<int> ignore = new List<int>
        {
            1
        };
        cNearest nearest = match.teams["home"].getClosePlayer2(point, 0f, ignore);
        cNearest second = match.teams["away"].getClosePlayer2(point, 0f, ignore);
        if (nearest.dist > second.dist)
        {
            cNearest swap = nearest;
            nearest = second;
            second = swap;
        }
        return new cPlayer[]
        {
            nearest.player,
            second.player
        };
    }

    /// <summary>
    /// Runs one on-ball decision. A debug foul or pending foul check is resolved first, and an
    /// offside state becomes a 205 restart for the other team's keeper. Otherwise selectAction's
    /// choice is dispatched by action number. Long balls default pruneUp to the kicker's team, so
    /// his teammates cannot play the ball on the way up; space balls always set it. An unknown
    /// action returns an empty cPlayResult.
    /// </summary>
    public cPlayResult orchestrate()
    {
        cMatch match = this.soccerEngine.match;
        Dictionary<string, object> stateInfo = match.engineStateInfo;
        cPlayResult result = new cPlayResult();
        if (match.debugFreekickPos != null)
        {
            cPlayer interceptPlayer = match.teams["home"].teamPos[1];
            cPlayer tackledPlayer = match.teams["away"].teamPos[1];
            cPlayResult foulResult = this.checkFoul(interceptPlayer, tackledPlayer);
            if (foulResult != null)
            {
                return foulResult;
            }
        }
        if (stateInfo != null)
        {
            if (stateInfo.ContainsKey("checkFoul"))
            {
                cPlayer tackler = match.teams[this.soccerEngine.otherTeam((string)stateInfo["fouledTeam"])].players[(int)stateInfo["foulTackler"]];
                cPlayer tackled = match.teams[(string)stateInfo["fouledTeam"]].players[(int)stateInfo["foulTackled"]];
                if (tackler != null && tackled != null)
                {
                    cPlayResult foulResult = this.checkFoul(tackler, tackled);
                    if (foulResult != null)
                    {
                        return foulResult;
                    }
                }
            }
            else if (stateInfo.ContainsKey("type") && (string)stateInfo["type"] == "offside")
            {
                result.t = 0.01f;
                result.engineState = 205;
                result.engineStateInfo = stateInfo;
                result.teamInPlay = this.soccerEngine.otherTeam(this.team.homeAway);
                result.playerOnBall = this.team.getOtherTeam().teamPos[1].playerNum;
                result.action = 16;
                return result;
            }
        }
        Dictionary<string, object> choice = this.selectAction(1, null);
        int actionType = (int)choice["action"];
        if (actionType == 5)
        {
            match.debugStopTime = match.time - 1f;
            match.debugAction = "SHOOT";
            result = this.shoot(new Dictionary<string, object>());
            return result;
        }
        if (actionType == 2)
        {
            match.debugAction = "DRIBBLE";
            return this.dribble(choice);
        }
        if (actionType == 7)
        {
            match.debugAction = "CONTROL";
            return this.control(choice);
        }
        if (actionType == 1)
        {
            match.debugAction = "PASS";
            return this.pass(choice);
        }
        if (actionType == 10)
        {
            match.debugAction = "LONG_BALL";
            if (!choice.ContainsKey("pruneUp"))
            {
                choice.Add("pruneUp", this.team.homeAway);
            }
            return this.longBall(choice);
        }
        if (actionType == 13)
        {
            match.debugAction = "SPACE_BALL";
            choice.Add("pruneUp", this.team.homeAway);
            return this.longBall(choice);
        }
        if (actionType == 11)
        {
            match.debugAction = "HOLD_BALL";
            return this.holdBall(choice);
        }
        if (actionType == 14)
        {
            match.debugAction = "STANDOFF";
            return this.standoff(choice);
        }
        if (actionType == 12)
        {
            match.debugAction = "CATCH_BALL";
            return this.keeperCatchBall(0);
        }
        return result;
    }

    /// <summary>
    /// Kicks a lofted ball to passPos, with radius error, an optional distLimit and pruneUp, and a
    /// 30° default angle. It updates type-3 form, always checks offside for this team, and replaces
    /// the action with subAction when one is given (crosses use 15).
    /// </summary>
    public cPlayResult longBall(Dictionary<string, object> info)
    {
        float distLimit = 1000f;
        if (info.ContainsKey("distLimit"))
        {
            distLimit = (float)info["distLimit"];
        }
        string pruneUp = string.Empty;
        if (info.ContainsKey("pruneUp"))
        {
            pruneUp = (string)info["pruneUp"];
        }
        float angle = 0.5235988f;
        if (info.ContainsKey("angle"))
        {
            angle = (float)info["angle"];
        }
        cPlayResult result = this.longKick((v3d)info["passPos"], angle, (float)info["radius"], pruneUp, null, false, distLimit, false);
        bool completed = false;
        if (result.action == 1 && result.teamInPlay == this.team.homeAway)
        {
            completed = true;
        }
        this.updateForm(3, completed);
        cPlayResult offside = this.team.checkOffsideNew(this, result.playerOnBall, result.teamInPlay, result.t);
        if (offside != null)
        {
            return offside;
        }
        if (info.ContainsKey("subAction"))
        {
            result.action = (int)info["subAction"];
        }
        return result;
    }

    /// <summary>
    /// Scatters the target by up to radius and can pull it 1 m inside the touchline. A negative
    /// angle is worked out from distance as (d − 15)/40 × 30°, clamped to 15°–30°, before any
    /// distLimit shortening. A target beyond distLimit is pulled back along the same line, and the
    /// ball is kicked with calcKickFromAngle.
    /// </summary>
    public cPlayResult longKick(v3d vTarget, float angle = -1f, float radius = 0f, string pruneUp = "", List<cPlayer> ignorePlayers = null, bool clampWidth = false, float distLimit = 1000f, bool throwin = false)
    {
        cMatch match = this.soccerEngine.match;
        cBall ball = match.ball;
        v3d ballPos = ball.getPosition(0f);
        v3d.add(vTarget, this.soccerEngine.rand.randXY(this.soccerEngine.rand.Float() * radius), false);
        if (clampWidth)
        {
            float halfWidth = 39f;
            if (vTarget.vy > halfWidth)
            {
                vTarget.vy = halfWidth - 1f;
            }
            else if (vTarget.vy < -halfWidth)
            {
                vTarget.vy = 1f - halfWidth;
            }
        }
        float dist = v3d.dist(ballPos, vTarget);
        if (angle < 0f)
        {
            angle = (dist - 15f) / 40f * 3.1415927f / 6f;
            if (angle < v3d.degToRad(15f))
            {
                angle = v3d.degToRad(15f);
            }
            else if (angle > 0.5235988f)
            {
                angle = 0.5235988f;
            }
        }
        if (dist > distLimit)
        {
            vTarget = v3d.scale(v3d.sub(vTarget, ballPos, false), distLimit / dist, false);
            v3d.add(vTarget, ballPos, false);
        }
        p3d projectile = this.calcKickFromAngle(angle, ballPos, vTarget);
        ball.kick(projectile, false, false);
        return this.interceptFreeBallNew(projectile, 0.0666666f, pruneUp, true, true, ignorePlayers, throwin);
    }

    /// <summary>
    /// Carries out the hold from getHoldBallScore. The player moves to the stop point while the
    /// ball is nudged with friction 0.8 to arrive there after time. A ball nearly still at that
    /// time gets 0.5–1.5 s more. A blocker then caps the time 0.2 s before his run ends, but never
    /// below 0.1 s. A collision gives a dead ball; otherwise it returns state 1 with this player
    /// still on the ball.
    /// </summary>
    public cPlayResult holdBall(Dictionary<string, object> info)
    {
        cPlayResult result = new cPlayResult();
        cMatch match = this.soccerEngine.match;
        cBall ball = match.ball;
        v3d target = (v3d)info["pos"];
        float time = (float)info["time"];
        cClosestPlayer blocker = (cClosestPlayer)info["block"];
        this.move(target, 1, 0f, 0f, 0f);
        v3d ballPos = ball.getPosition(0f);
        float friction = 0.8f;
        float timeStep = 0.0666666f;
        if (time < 0.1f)
        {
            time = 0.1f;
        }
        float decay = friction / ball.movement.mass;
        float travelFactor = (1f - (float)Math.Pow((double)(float)Math.Exp(1.0), (double)(-decay * time))) / decay;
        v3d kickVec = v3d.sub(target, ballPos, true);
        float kickDist = v3d.length(kickVec);
        float kickSpeed = kickDist / travelFactor;
        if (kickSpeed < 0.1f)
        {
            kickSpeed = 0.1f;
        }
        p3d projectile = this.calcKick(target, new cRange(kickSpeed, kickSpeed), 0f, friction, friction);
        ball.kick(projectile, false, false);
        float endSpeed = v3d.length(ball.getVelocity(time));
        if (endSpeed < 1f)
        {
            time += 0.5f + this.soccerEngine.rand.Float();
        }
        if (blocker != null)
        {
            cPlayer blockPlayer = blocker.player;
            blockPlayer.move(target, 1, blockPlayer.maxSpeed(), 0f, 0f);
            if (blockPlayer != null)
            {
                if (time > blockPlayer.run.stop - 0.2f)
                {
                    time = blockPlayer.run.stop - 0.2f;
                }
                if (time < 0.1f)
                {
                    time = 0.1f;
                }
            }
        }
        v3d[] points = projectile.genPoints(ball, time, timeStep, false);
        cCollisionInfo collision = p3d.collidePoints(points, ball, ball.posListLength, true, timeStep, 0f);
        if (collision != null)
        {
            Dictionary<string, object> deadBall = this.createDeadBallEngineStateInfo(collision);
            result.t = collision.t;
            result.engineState = (int)deadBall["engineState"];
            result.engineStateInfo = (Dictionary<string, object>)deadBall["engineStateInfo"];
            result.teamInPlay = this.team.homeAway;
            result.action = 11;
            result.playerOnBall = this.playerNum;
            return result;
        }
        result.t = time;
        result.engineState = 1;
        result.engineStateInfo = null;
        result.teamInPlay = this.team.homeAway;
        result.action = 11;
        result.playerOnBall = this.playerNum;
        return result;
    }

    /// <summary>
    /// Works like holdBall, but for a standoff. If the ball is nearly still and standoffDefend
    /// gives a defender, 1.5–3.5 s are added. The first other opponent to the point caps the time
    /// 0.2 s before he arrives.
    /// </summary>
    public cPlayResult standoff(Dictionary<string, object> info)
    {
        cPlayResult result = new cPlayResult();
        cMatch match = this.soccerEngine.match;
        cBall ball = match.ball;
        float timeStep = 0.0666666f;
        float time = (float)info["time"];
        v3d target = (v3d)info["pos"];
        this.move(target, 1, 0f, 0f, 0f);
        cTeam otherTeam = this.team.getOtherTeam();
        v3d ballPos = ball.getPosition(0f);
        float friction = 0.8f;
        if (ballPos.vz > 0.05f)
        {
            friction = 0.8f;
        }
        if (time < 0.1f)
        {
            time = 0.1f;
        }
        float decay = friction / ball.movement.mass;
        float travelFactor = (1f - (float)Math.Pow((double)(float)Math.Exp(1.0), (double)(-decay * time))) / decay;
        v3d kickVec = v3d.sub(target, ballPos, true);
        float kickDist = v3d.length(kickVec);
        float kickSpeed = kickDist / travelFactor;
        if (kickSpeed < 0.1f)
        {
            kickSpeed = 0.1f;
        }
        p3d projectile = this.calcKick(target, new cRange(kickSpeed, kickSpeed), 0f, friction, friction);
        ball.kick(projectile, false, false);
        float endSpeed = v3d.length(ball.getVelocity(time));
        cPlayer defender = otherTeam.standoffDefend(target, (List<cPlayer>)info["defenders"]);
        if (endSpeed < 1f && defender != null)
        {
            time += 1.5f + this.soccerEngine.rand.Float() * 2f;
        }
        cClosestPlayer firstPlayer = otherTeam.firstToPoint(target, new List<int>
        {
            defender.playerNum
        });
        if (firstPlayer != null)
        {
            if (time > firstPlayer.time - 0.2f)
            {
                time = firstPlayer.time - 0.2f;
            }
            if (time < 0.1f)
            {
                time = 0.1f;
            }
        }
        v3d[] points = projectile.genPoints(ball, time, timeStep, false);
        cCollisionInfo collision = p3d.collidePoints(points, ball, ball.posListLength, true, timeStep, 0f);
        if (collision != null)
        {
            Dictionary<string, object> deadBall = this.createDeadBallEngineStateInfo(collision);
            result.t = collision.t;
            result.engineState = (int)deadBall["engineState"];
            result.engineStateInfo = (Dictionary<string, object>)deadBall["engineStateInfo"];
            result.teamInPlay = this.team.homeAway;
            result.action = 11;
            result.playerOnBall = this.playerNum;
            return result;
        }
        result.t = time;
        result.engineState = 1;
        result.engineStateInfo = null;
        result.teamInPlay = this.team.homeAway;
        result.action = 11;
        result.playerOnBall = this.playerNum;
        return result;
    }

    /// <summary>
    /// Chooses by ball height against aiDefines thresholds: up to maxHeightKick gives 1, up to
    /// maxHeightVolley 6, below the player's height plus maxAboveHeadHeader 4, and higher 11.
    /// selectShotAim treats 1 and 6 as foot shots and 4 as a header.
    /// </summary>
    public int selectShotType()
    {
        cMatch match = this.soccerEngine.match;
        cBall ball = match.ball;
        v3d position = ball.getPosition(0f);
        int result = 11;
        SeFixtureInfo.SePlayerInfo currentAttributes = this.getCurrentAttributes();
        float height = currentAttributes.height;
        Dictionary<string, float> aiDefines = cMatchSetup.aiDefines;
        if (position.vz <= aiDefines["maxHeightKick"])
        {
            result = 1;
        }
        else if (position.vz <= aiDefines["maxHeightVolley"])
        {
            result = 6;
        }
        else if (position.vz < height + aiDefines["maxAboveHeadHeader"])
        {
            result = 4;
        }
        return result;
    }

    /// <summary>
    /// True after a dribble (2) or control touch (7); selectShotAim counts this as an extra second
    /// on the ball.
    /// </summary>
    public bool inControl()
    {
        return this.soccerEngine.match.prevAction == 2 || this.soccerEngine.match.prevAction == 7;
    }

    /// <summary>
    /// Picks where a shot goes and how hard. It counts opponents between ball and goal and picks a
    /// side from the blocker lines to each post and the centre. Foot shots get a height band and
    /// tap-in, placed or driven pace; headers aim high. An error scale from time on the ball,
    /// crowding, pace and chance sets the errors, which are sized by the relevant skills and
    /// applied as rotations. Both the erroneous pos and the clean aimPos are returned.
    /// </summary>
    public cPlayer.cShotAimRes selectShotAim(v3d ballPos, v3d ballVel, int goalDirection, v3d vToGoal, float distToGoal, int shotType, int specialType, bool shootout = false)
    {
        float openPlayErrMax = 4.5f;
        float openPlayErrMin = 4f;
        float shootoutErrMax = 2f;
        float shootoutErrMin = 1.2f;
        float penaltyErrMax = 1.5f;
        float penaltyErrMin = 0.9f;
        float freeKickErrMax = 1.5f;
        float freeKickErrMin = 0.7f;
        cMatch match = this.soccerEngine.match;
        cMatchSetup.cKick kick = this.soccerEngine.matchSetup.kick;
        Dictionary<string, float> aiDefines = cMatchSetup.aiDefines;
        cTeam otherTeam = this.team.getOtherTeam();
        float speed = kick.strike.min;
        // goalDirection −1 maps to index 0 and +1 to index 1.
        int goalIndex = (int)((float)Math.Floor((double)((float)(goalDirection + 1) * 0.5f)));
        cMatchSetup.cDimensions dimensions = this.soccerEngine.matchSetup.dimensions;
        float goalWidth = dimensions.goal.vy;
        float goalHeight = dimensions.goal.vz;
        cPlaces places = this.soccerEngine.places;
        v3d goal = places.goal[goalIndex];
        bool tapIn = false;
        v3d leftPost = places.frontPost[goalIndex];
        v3d rightPost = places.backPost[goalIndex];
        float heightLevel = 1f;
        float side = 1f;
        float sideOffset = 0f;
        float errorScale = 0f;
        float errH = 0f;
        float errV = 0f;
        float aimY = 0f;
        float postDist = 0f;
        float halfGoalWidth = 3.66f;
        // When attacking toward negative x, the front and back post places are swapped into the
        // left and right variables.
        if (goalDirection < 0)
        {
            v3d swap = rightPost;
            rightPost = leftPost;
            leftPost = swap;
        }
        List<cPlayer> blockers = new List<cPlayer>();
        v3d pitchBall = v3d.pitchPos(goalDirection, ballPos, true);
        float goalLineX = 52.5f;
        float minX = pitchBall.vx;
        float minY = Math.Min(pitchBall.vy, -halfGoalWidth);
        float maxY = Math.Max(pitchBall.vy, halfGoalWidth);
        int closeBlockers = 0;
        foreach (KeyValuePair<int, cPlayer> entry in otherTeam.players)
        {
            cPlayer opponent = entry.Value;
            v3d oppPos = v3d.pitchPos(goalDirection, opponent.getPosition(0f), true);
            if (oppPos.vx > minX && oppPos.vx < goalLineX && oppPos.vy > minY && oppPos.vy < maxY)
            {
                blockers.Add(opponent);
                if (v3d.dist(pitchBall, oppPos) < 1f)
                {
                    closeBlockers++;
                }
            }
        }
        // Integer division: one close blocker gives 0, two or more give 1.
        float crowding = (float)Math.Min(closeBlockers / 2, 1);
        float timeOnBall = match.time - match.prevStateTime;
        if (this.inControl())
        {
            timeOnBall += 1f;
        }
        cInterceptors centreBlockers = otherTeam.getInterceptors(pitchBall, v3d.pitchPos(goalDirection, goal, true), blockers, 1f);
        cInterceptors leftBlockers = otherTeam.getInterceptors(pitchBall, v3d.pitchPos(goalDirection, leftPost, true), blockers, 1f);
        cInterceptors rightBlockers = otherTeam.getInterceptors(pitchBall, v3d.pitchPos(goalDirection, rightPost, true), blockers, 1f);
        side = (float)this.selectShotSide(centreBlockers, leftBlockers, rightBlockers);
        // Height band 0 is used within 4 m, a random 0 or 1 under 8 m, 0–2 under 20 m, and 0 or 2
        // beyond that.
        if (shotType == 1 || shotType == 6)
        {
            if (distToGoal < 4f)
            {
                heightLevel = 0f;
            }
            else if (distToGoal < 8f)
            {
                heightLevel = (float)this.soccerEngine.rand.list(new List<int>
                {
                    0,
                    1
                });
            }
            else if (distToGoal < 20f)
            {
                heightLevel = (float)this.soccerEngine.rand.list(new List<int>
                {
                    0,
                    1,
                    2
                });
            }
            else
            {
                heightLevel = (float)this.soccerEngine.rand.list(new List<int>
                {
                    0,
                    2
                });
            }
            float xDistToGoal = Math.Abs(vToGoal.vx);
            float power = this.soccerEngine.rand.bellCurve(4) + 0.5f;
            // Within maxDistTapIn of the goal line, a ball inside the posts, or outside by less
            // than outPostTapIn, becomes a tap-in. It aims at the ball's own y, or inPostAimTapIn
            // inside the near post when nearer than that.
            if (xDistToGoal <= aiDefines["maxDistTapIn"])
            {
                float ballY = ballPos.vy;
                v3d frontPost = places.frontPost[goalIndex];
                v3d backPost = places.backPost[goalIndex];
                if (ballPos.vy < goal.vy)
                {
                    postDist = ballY - frontPost.vy;
                }
                else
                {
                    postDist = backPost.vy - ballY;
                }
                bool justOutside = false;
                if (postDist < 0f && Math.Abs(postDist) < aiDefines["outPostTapIn"])
                {
                    justOutside = true;
                }
                if (postDist >= 0f || justOutside)
                {
                    tapIn = true;
                    if (postDist < aiDefines["inPostAimTapIn"])
                    {
                        if (ballPos.vy < goal.vy)
                        {
                            aimY = frontPost.vy + aiDefines["inPostAimTapIn"];
                        }
                        else
                        {
                            aimY = backPost.vy - aiDefines["inPostAimTapIn"];
                        }
                    }
                    else
                    {
                        aimY = ballPos.vy;
                    }
                    shotType = 2;
                    speed = kick.strike.min + power * (kick.strike.max - kick.strike.min);
                }
            }
            if (!tapIn)
            {
                if (distToGoal <= aiDefines["maxDistPlaced"])
                {
                    shotType = 2;
                    speed = kick.strike.min + power * (kick.strike.max - kick.strike.min);
                }
                else
                {
                    shotType = 3;
                    speed = kick.drive.min + power * (kick.drive.max - kick.drive.min);
                }
            }
            // The weights are 2 for time on the ball under 2 s, 2 for crowding, 5 for pace over
            // 15–40 m/s and 2 for a constant term, plus up to 3 at random, and the sum is divided
            // by 33.6.
            errorScale = cGameutil.limitRange(timeOnBall, 2f, 0f, 0f, 1f) * 2f;
            errorScale += cGameutil.limitRange(crowding, 0f, 1f, 0f, 1f) * 2f;
            errorScale += cGameutil.limitRange(speed, 15f, 40f, 0f, 1f) * 5f;
            errorScale += cGameutil.limitRange(1f, 1f, 0f, 0f, 1f) * 2f;
            errorScale += this.soccerEngine.rand.Float() * 3f;
            errorScale /= 33.600002f;
            errH = aiDefines["maxShotErrH"] * errorScale;
            errV = aiDefines["maxShotErrV"] * errorScale;
        }
        else if (shotType == 4)
        {
            this.soccerEngine.rand.Float();
            errorScale = cGameutil.limitRange(timeOnBall, 2f, 0f, 0f, 1f) * 2f;
            errorScale += cGameutil.limitRange(crowding, 0f, 1f, 0f, 1f) * 2f;
            errorScale += cGameutil.limitRange(1f, 1f, 0f, 0f, 1f) * 2f;
            errorScale += this.soccerEngine.rand.Float() * 2f;
            errorScale /= 8f;
            heightLevel = 2f;
            speed = kick.head.max - (kick.head.max - kick.head.min) * this.soccerEngine.rand.Float();
            errH = aiDefines["maxShotErrH"] * errorScale;
            errV = aiDefines["maxHeadedShotErrV"] * errorScale;
        }
        sideOffset = 0f;
        // edgeOffset keeps the aim 0.5–1.5 m inside a post; side 1 leaves aimY at the goal centre.
        float edgeOffset = cGameutil.limitRange(this.soccerEngine.rand.Float(), 0f, 1f, 0.5f, 1.5f);
        if (aimY == 0f)
        {
            if (side == 0f)
            {
                sideOffset = goalWidth / 2f - edgeOffset;
            }
            else if (side == 2f)
            {
                sideOffset = -(goalWidth / 2f - edgeOffset);
            }
            if (goalDirection > 0)
            {
                sideOffset = -sideOffset;
            }
            aimY = goal.vy + sideOffset;
        }
        float heightStep = goalHeight / 3f;
        // The goal height is split into thirds. For a goal 2.4 m high, band 1 aims between 0.8 and
        // 1.6 m.
        float aimZ = heightStep * heightLevel + this.soccerEngine.rand.minMax(0f, heightStep);
        v3d shotPos = new v3d(goal.vx, aimY, aimZ);
        v3d aimPos = v3d.sub(shotPos, ballPos, true);
        if (this.soccerEngine.rand.Float() > 0.5f)
        {
            errH = -errH;
        }
        int headerWeight = 0;
        int longShotWeight = 0;
        int penaltyWeight = 0;
        int composureWeight = 0;
        int finishingWeight = 0;
        int freeKickWeight = 0;
        float errMax = openPlayErrMax;
        float errMin = openPlayErrMin;
        if (specialType == 3)
        {
            if (shootout)
            {
                penaltyWeight = 1;
                errMax = shootoutErrMax;
                errMin = shootoutErrMin;
                speed *= 1.2f;
            }
            else
            {
                penaltyWeight = 1;
                errMax = penaltyErrMax;
                errMin = penaltyErrMin;
                speed *= 1.2f;
            }
        }
        else if (specialType == 2)
        {
            freeKickWeight = 1;
            errMax = freeKickErrMax;
            errMin = freeKickErrMin;
            speed *= 1.1f;
        }
        else
        {
            finishingWeight = 1;
            if (shotType == 4)
            {
                headerWeight = 1;
            }
            else
            {
                if (distToGoal > 15f)
                {
                    longShotWeight = 1;
                }
                v3d position = match.ball.getPosition(0f);
                int closePlayer = otherTeam.getClosePlayer(position, 0f, null);
                cPlayer closest = otherTeam.players[closePlayer];
                float pressureDist = v3d.dist(ballPos, closest.getPosition(0f));
                if (pressureDist < 2f)
                {
                    composureWeight = 1;
                }
            }
        }
        // Skill is the mean of the attributes whose weights are set. The divisor is never 0,
        // because penalties, free kicks and open play each set one weight. An open-play long shot
        // under pressure averages finishing, longshots and composure. errFactor runs from errMax
        // at skill 0 to errMin at skill 1.
        float skill = (float)finishingWeight * this.attributes.finishing + (float)headerWeight * this.attributes.aerialAbility + (float)longShotWeight * this.attributes.longshots + (float)penaltyWeight * this.attributes.penalties + (float)freeKickWeight * this.attributes.freekicks + (float)composureWeight * this.attributes.composure;
        skill /= (float)(headerWeight + longShotWeight + penaltyWeight + composureWeight + finishingWeight + freeKickWeight);
        float errFactor = errMax - (errMax - errMin) * skill;
        shotPos = v3d.rotateXY(aimPos, errH * errFactor, true);
        v3d.rotateXZ(shotPos, errV * errFactor, false);
        v3d.add(shotPos, ballPos, false);
        v3d.add(aimPos, ballPos, false);
        if (specialType == 3)
        {
            // Penalties scale the final y by 0.8, pulling the shot toward y = 0.
            shotPos.vy *= 0.8f;
        }
        return new cPlayer.cShotAimRes
        {
            pos = shotPos,
            speed = speed,
            shotType = shotType,
            aimPos = aimPos,
            errorH = errH * errFactor,
            errorV = errV * errFactor
        };
    }

    /// <summary>
    /// Returns 0 for the left post, 1 for the centre or 2 for the right post. With all three lines
    /// blocked, a post replaces the current best when its bestRatio is lower give or take 0.1 of
    /// noise; the right post is compared against the winner of the first comparison. A clear centre
    /// wins, two clear posts pick one at random, and a single clear post is taken.
    /// </summary>
    public int selectShotSide(cInterceptors centreBlockers, cInterceptors lPostBlockers, cInterceptors rPostBlockers)
    {
        int result = 1;
        int centreCount = centreBlockers.interceptors.Count;
        int leftCount = lPostBlockers.interceptors.Count;
        int rightCount = rPostBlockers.interceptors.Count;
        cInterceptors best = null;
        if (centreCount != 0 && leftCount != 0 && rightCount != 0)
        {
            best = centreBlockers;
            result = 1;
            if (lPostBlockers.bestRatio < best.bestRatio - 0.1f + this.soccerEngine.rand.Float() * 0.2f)
            {
                best = lPostBlockers;
                result = 0;
            }
            if (rPostBlockers.bestRatio < best.bestRatio - 0.1f + this.soccerEngine.rand.Float() * 0.2f)
            {
                best = rPostBlockers;
                result = 2;
            }
        }
        else if (centreCount == 0)
        {
            result = 1;
        }
        else if (leftCount == 0 && rightCount == 0)
        {
            result = (int)this.soccerEngine.rand.list(new List<int>
            {
                0,
                2
            });
        }
        else if (leftCount == 0)
        {
            result = 0;
        }
        else if (rightCount == 0)
        {
            result = 2;
        }
        return result;
    }

    public SeFixtureInfo.SePlayerInfo getCurrentAttributes()
    {
        return this.attributes;
    }

    /// <summary>
    /// Wraps checkShoot as action 5. A zero score is still added, but it cannot win in
    /// selectAction.
    /// </summary>
    public void getShotScore(List<cPlayer.cDecisionScore> decisionScores, bool inRange, int specialShotType, float[] highScore)
    {
        float score = this.checkShoot(specialShotType);
        Dictionary<string, object> options = new Dictionary<string, object>
        {
            {
                "action",
                5
            }
        };
        decisionScores.Add(new cPlayer.cDecisionScore(score, options));
        if (score >= highScore[0])
        {
            highScore[0] = score;
        }
    }

    /// <summary>
    /// Scores a dribble; the team's keeper never dribbles. Beyond 16 m from his own goal, with
    /// nothing above 1800 scored yet, it counts opponents near a point 0.4 s ahead pushed 1.5 m
    /// forward (or 3 m toward goal, with radius 3, when in range). More than 45 m out, or with
    /// nobody there, the dribble is scored 1800 times a factor. It returns true only when scored
    /// with no opponents; otherwise a straight dribble scored 1 is added and false returned.
    /// </summary>
    public bool getDribbleScore(List<cPlayer.cDecisionScore> decisionScores, bool inRange, v3d vToGoal, float[] highScore)
    {
        cMatch match = this.soccerEngine.match;
        float halfLength = 52f;
        cTeam myTeam = this.team;
        cTeam otherTeam = match.teams[this.soccerEngine.otherTeam(match.teamInPlay)];
        v3d position = this.getPosition(0f);
        int goalDirection = this.team.goalDirection;
        v3d direction = null;
        float score = 0f;
        if (this == myTeam.teamPos[1])
        {
            return false;
        }
        Dictionary<string, object> options;
        float maxScore = 1800f;
        v3d ownGoal = new v3d(halfLength * (float)(-this.team.goalDirection), 0f, 0f);
        float distFromOwnGoal = v3d.dist(position, ownGoal);
        if (distFromOwnGoal > 16f && highScore[0] < maxScore)
        {
            v3d aheadPos = this.getPosition(0.4f);
            float radius = 6.5f;
            if (!inRange)
            {
                v3d.add(aheadPos, new v3d((float)goalDirection * 1.5f, 0f, 0f), false);
            }
            else
            {
                v3d goalDir = v3d.normalize(vToGoal, true);
                v3d.add(aheadPos, v3d.scale(goalDir, 3f, false), false);
                radius = 3f;
            }
            List<cPlayer> blockers = otherTeam.GetPlayersInCircle(aheadPos, radius);
            score = 1f;
            if (distFromOwnGoal > 45f || blockers.Count == 0)
            {
                if (blockers.Count > 0)
                {
                    int count = blockers.Count;
                    float minDist = 100f;
                    float dist = 0f;
                    for (int i = 0; i < count; i++)
                    {
                        dist = v3d.dist(position, blockers[i].getPosition(0f));
                        if (dist < minDist)
                        {
                            minDist = dist;
                        }
                    }
                    // The factor is 0.05 + 0.25 × (nearest distance clamped to 2.5–4.5 m − 2.5)/2,
                    // so a nearest opponent 3.5 m away gives 0.175.
                    dist = (Math.Max(2.5f, Math.Min(4.5f, minDist)) - 2.5f) / 2f;
                    score = 0.05f + 0.25f * dist;
                }
                // Defensive players, with formation x under 20, lose dribble value as they
                // advance. The factor is 1 − (x + 1)/30 on their attacking-frame x, and the score
                // is clamped to 0–1. At x = 14 it halves, and from x = 29 it is 0.
                if (myTeam.formationMetres[this.teamPos - 1].x < 20f)
                {
                    float forwardPos = position.vx * (float)goalDirection;
                    score *= 1f - (forwardPos + 1f) / 30f;
                    score = Math.Min(Math.Max(0f, score), 1f);
                }
                direction = this.findBestDribble();
                options = new Dictionary<string, object>
                {
                    {
                        "action",
                        2
                    },
                    {
                        "direction",
                        direction
                    }
                };
                score *= maxScore;
                int goalDifference = this.team.getGoalDifference();
                if (goalDifference > 4)
                {
                    score *= 2f;
                }
                decisionScores.Add(new cPlayer.cDecisionScore(score, options));
                if (score >= highScore[0])
                {
                    highScore[0] = score;
                }
                if (blockers.Count > 0)
                {
                    return false;
                }
                return true;
            }
        }
        options = new Dictionary<string, object>
        {
            {
                "action",
                2
            },
            {
                "direction",
                new v3d((float)goalDirection, 0f, 0f)
            }
        };
        decisionScores.Add(new cPlayer.cDecisionScore(1f, options));
        return false;
    }

    /// <summary>
    /// Rolls for an injury after a foul. The roll is compared with thresholds lowered by 0.035
    /// (0.94, 0.96375, 0.96425, 0.9645, 0.965), and the first one it falls below sets the severity,
    /// so below 0.94 means no injury. A debug script forces roll 1, which gives severity 5. No
    /// injury happens with more than one on record, for slot 1, or at contact height ≥ the player's
    /// height. Otherwise a random injury of that severity comes from catalogue entries for
    /// challenges from behind.
    /// </summary>
    public Dictionary<string, object> checkForInjury(cInjuryProps injAttrs, cPlayer tackledPlayer, cPlayer interceptPlayer)
    {
        cMatch match = this.soccerEngine.match;
        bool injured = false;
        int injID = 0;
        int injLen = 0;
        cInjuries.cInjuredPart injuredPart = null;
        List<int> candidates = new List<int>();
        float roll = this.soccerEngine.rand.Float();
        // roll = 1 − u^(1 − danger/100). Danger 0 gives 1 − u, and danger 50 gives 1 − √u, so u =
        // 0.0025 gives 0.95.
        roll = 1f - (float)Math.Pow((double)roll, (double)(1f - injAttrs.danger / 100f));
        if (match.debugMatchScript != null && match.debugMatchScript.injuries)
        {
            roll = 1f;
        }
        float[] thresholds = new float[]
        {
            0.975f,
            0.99875f,
            0.99925f,
            0.9995f,
            1f
        };
        int severityIdx;
        for (severityIdx = 0; severityIdx < 5; severityIdx++)
        {
            if (roll < thresholds[severityIdx] - 0.035f)
            {
                break;
            }
        }
        int severity = severityIdx;
        List<int> injIDs = this.soccerEngine.matchStats.teams[tackledPlayer.team.homeAway].injIDs;
        if (injIDs.Count > 1)
        {
            severity = 0;
        }
        if (severity > 0 && injAttrs.playerNum != 1 && injAttrs.height < injAttrs.playerHeight)
        {
            Dictionary<string, int> direction = this.soccerEngine.injuries.direction;
            Dictionary<string, int> causes = this.soccerEngine.injuries.causes;
            int backDir = direction["BACK"];
            int wantedSeverity = severity;
            if (injAttrs.height < injAttrs.playerHeight / 2f)
            {
                foreach (KeyValuePair<int, cInjuries.cInjuredPart> entry in this.soccerEngine.injuries.data)
                {
                    cInjuries.cInjuredPart part = entry.Value;
                    if (part.height <= this.soccerEngine.injuries.height["HIGHLEG"])
                    {
                        if (part.direction == backDir || part.direction == direction["ANY"])
                        {
                            if (part.cause == causes["CHALLENGE"] || part.cause == causes["ANY"])
                            {
                                if (part.severity == wantedSeverity)
                                {
                                    candidates.Add(entry.Key);
                                }
                            }
                        }
                    }
                }
                if (candidates.Count == 0)
                {
                    foreach (KeyValuePair<int, cInjuries.cInjuredPart> entry in this.soccerEngine.injuries.data)
                    {
                        cInjuries.cInjuredPart part = entry.Value;
                        if (part.height <= this.soccerEngine.injuries.height["HIGHLEG"])
                        {
                            if (part.direction == backDir || part.direction == direction["ANY"])
                            {
                                if (part.cause == causes["CHALLENGE"] || part.cause == causes["ANY"])
                                {
                                    if (part.severity == wantedSeverity)
                                    {
                                        candidates.Add(entry.Key);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                foreach (KeyValuePair<int, cInjuries.cInjuredPart> entry in this.soccerEngine.injuries.data)
                {
                    cInjuries.cInjuredPart part = entry.Value;
                    if (part.height > this.soccerEngine.injuries.height["HIGHLEG"])
                    {
                        if (part.direction == backDir || part.direction == direction["ANY"])
                        {
                            if (part.cause == causes["CHALLENGE"] || part.cause == causes["ANY"])
                            {
                                if (part.severity == wantedSeverity)
                                {
                                    candidates.Add(entry.Key);
                                }
                            }
                        }
                    }
                }
                if (candidates.Count == 0)
                {
                    foreach (KeyValuePair<int, cInjuries.cInjuredPart> entry in this.soccerEngine.injuries.data)
                    {
                        cInjuries.cInjuredPart part = entry.Value;
                        if (part.height > this.soccerEngine.injuries.height["HIGHLEG"])
                        {
                            if (part.direction == backDir || part.direction == direction["ANY"])
                            {
                                if (part.cause == causes["CHALLENGE"] || part.cause == causes["ANY"])
                                {
                                    if (part.severity == wantedSeverity)
                                    {
                                        candidates.Add(entry.Key);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            if (candidates.Count > 0)
            {
                // A drawn id of 0 leaves the player uninjured.
                injID = this.soccerEngine.rand.list(candidates);
                if (injID > 0)
                {
                    injuredPart = this.soccerEngine.injuries.data[injID];
                    injLen = this.soccerEngine.injuries.getDuration(injuredPart);
                    injured = true;
                }
            }
        }
        return new Dictionary<string, object>
        {
            {
                "isInjured",
                injured
            },
            {
                "injID",
                injID
            },
            {
                "injLen",
                injLen
            }
        };
    }

    /// <summary>
    /// Rules out narrow angles first: near the goal line with too much width, or within
    /// neverShootNarrowDist outside the posts. Then balls above volley height use the header
    /// limits, and others the shot limits, on both distance and width. vGoal is the vector from
    /// ball to goal.
    /// </summary>
    public bool inShootingRange(v3d vPos, v3d vGoal)
    {
        cMatchSetup.cDimensions dimensions = this.soccerEngine.matchSetup.dimensions;
        Dictionary<string, float> aiDefines = cMatchSetup.aiDefines;
        float dist = v3d.length(vGoal);
        float maxDist = 0f;
        float maxWidth = 0f;
        float xDist = Math.Abs(vGoal.vx);
        float yDist = Math.Abs(vGoal.vy);
        bool result = true;
        if (xDist <= aiDefines["narrowShotDist"] && yDist > aiDefines["narrowShotAllowedWidth"])
        {
            result = false;
        }
        if (xDist <= aiDefines["neverShootNarrowDist"] && yDist > dimensions.goal.vy / 2f)
        {
            result = false;
        }
        if (result)
        {
            if (vPos.vz > aiDefines["maxHeightVolley"])
            {
                maxDist = aiDefines["maxHeaderDist"];
                maxWidth = aiDefines["maxHeaderWidth"];
            }
            else
            {
                maxDist = aiDefines["maxShotDist"];
                maxWidth = aiDefines["maxShotWidth"];
            }
            if (yDist > maxWidth || dist > maxDist)
            {
                result = false;
            }
        }
        return result;
    }

    /// <summary>
    /// Result of interceptPointGen. player0 is the first to reach the ball and player1 a same-step
    /// challenger. index0 and index1 are the first and last steps, idxList holds the low-sample
    /// steps and ballPoints the shared buffer. collInfo is set only when the ball leaves play
    /// untouched.
    /// </summary>
    public class cInterceptPointGenResult
    {
        public cPlayer player0;

        public cPlayer player1;

        public int index0;

        public int index1;

        public int[] idxList;

        public v3d[] ballPoints;

        public cCollisionInfo collInfo;
    }

    /// <summary>
    /// One candidate action; options is the dictionary that selectAction returns for dispatch.
    /// </summary>
    public class cDecisionScore
    {
        public float score;

        public Dictionary<string, object> options;

        public cDecisionScore(float score, Dictionary<string, object> options)
        {
            this.score = score;
            this.options = options;
        }
    }

    /// <summary>
    /// An opponent as seen by findBestDribble: the offset from the opponent to the dribbler, its
    /// angle from the left vector, and the player number.
    /// </summary>
    public class cOpponent
    {
        public v3d pos;

        public float angle;

        public int playerNum;

        public cOpponent(v3d pos, float angle, int playerNum)
        {
            this.pos = pos;
            this.angle = angle;
            this.playerNum = playerNum;
        }
    }

    /// <summary>
    /// Outcome of tackle, with the two players' roles possibly swapped.
    /// </summary>
    public class cTackleRes
    {
        public cPlayer winner;

        public cPlayer loser;
    }

    /// <summary>
    /// pos is the target with error applied and aimPos the clean target. errorH and errorV are the
    /// rotation angles that were applied.
    /// </summary>
    public class cShotAimRes
    {
        public v3d pos;

        public float speed;

        public int shotType;

        public v3d aimPos;

        public float errorH;

        public float errorV;

        public float shotError;
    }
}
