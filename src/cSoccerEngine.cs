/*
 * Central engine object. It seeds the shared random generator, builds the setup, stats, movement,
 * injury and match objects, and lays out fixed pitch landmarks that other code reads through
 * places. Coordinates put the centre spot at the origin, with x along the pitch length and y
 * across its width. Two-element arrays hold one entry per end: index 0 at negative x, index 1 at
 * positive x. It also holds per-skill weights and the integer enums for actions, shots, saves and
 * other match codes.
 */
using UnityEngine;
using System.Collections.Generic;


public class cSoccerEngine {
	public SeController seController;
	
	//Globals
	public const float pitchLength = 104;
	public const float pitchWidth = 78;
	/// <summary>
	/// These equal the regulation goal width and height in metres.
	/// </summary>
	public const float goalY = 7.32f;
	public const float goalZ = 2.44f;

	//References
	public cMatch match;
	public cMatchStats matchStats;
	public cReferee referee;
	public cMatchSetup matchSetup;
	public cInjuries injuries;
	public cMovement movement;

	public cPlaces places = new cPlaces();
	/// <summary>
	/// Seeded in the constructor, so one seed replays the same sequence; the referee's positioning
	/// and foul checks draw from it.
	/// </summary>
	public cRand rand;

	/// <summary>
	/// matchSetup must exist before createPlaces reads its dimensions, and places are laid out
	/// before match.init runs.
	/// </summary>
	public cSoccerEngine(int seed, SeController seController) {
		this.seController = seController;

		rand = new cRand(seed);
		matchSetup = new cMatchSetup();
		matchStats = new cMatchStats();
		movement = new cMovement(this);
		injuries = new cInjuries();
		injuries.soccerEngine = this;

		match = new cMatch();

		createPlaces();

		match.init(matchSetup, this);
	}

	/// <summary>
	/// Any value other than "home", including null, returns "home".
	/// </summary>
	public string otherTeam(string homeAway) {
		if(homeAway == "home") {
			return "away";
		}

		return "home";
	}

	// ---------------------------------------
	// Helper functions
	// ---------------------------------------

	public bool inPenaltyArea(v3d pos, int goalDirection) {
		// Only the positive-x box is tested. pitchPos maps pos by goalDirection into that end's
		// frame first, and the strict comparisons treat points on the box edges as outside.
		var penaltyArea = places.penaltyArea[1];

		//Normalize it to the goal we're looking at
		var nPos = v3d.pitchPos(goalDirection, pos, true);
		var inArea = false;

		if(nPos.vx < penaltyArea.bottomRight.vx && nPos.vx > penaltyArea.topLeft.vx && nPos.vy < penaltyArea.bottomRight.vy && nPos.vy > penaltyArea.topLeft.vy) {
			inArea = true;
		}

		return inArea;
	}

	public void createPlaces() {
		var fieldLength = pitchLength;
		var fieldWidth = pitchWidth;
		var dims = matchSetup.dimensions;

		// Half length 52 and half width 39 put the corners at (±52, ±39).
		float fieldLength05 = fieldLength/2f;
		float fieldWidth05 = fieldWidth/2f;

		places.topCorner = new v3d[] {new v3d(-fieldLength05, -fieldWidth05, 0), new v3d(fieldLength05, -fieldWidth05, 0)};
		places.bottomCorner = new v3d[] {new v3d(-fieldLength05, fieldWidth05, 0), new v3d(fieldLength05, fieldWidth05, 0)};
		places.corner = new v3d(fieldLength05, fieldWidth05, 0);

		places.centreSpot = new v3d(0, 0, 0);
		places.goal = new v3d[] {new v3d(-fieldLength05, 0, 0), new v3d(fieldLength05, 0, 0)};
		// Each penalty spot sits dims.penaltyspot in from its own goal line on the centre line.
		places.penaltySpot = new v3d[] {new v3d(dims.penaltyspot - fieldLength05, 0, 0), new v3d(fieldLength05 - dims.penaltyspot, 0, 0)};
		// Each box spans dims.penaltyarea.x in from its goal line and dims.penaltyarea.y across,
		// centred on y = 0.
		places.penaltyArea = new cRect[] {new cRect(new v3d(dims.penaltyarea.x - fieldLength05, dims.penaltyarea.y / 2f, 0), new v3d(-fieldLength05, -dims.penaltyarea.y / 2f, 0)), new cRect(new v3d(fieldLength05, dims.penaltyarea.y / 2f, 0), new v3d(fieldLength05 - dims.penaltyarea.x, -dims.penaltyarea.y / 2f, 0))};
		// Post positions use dims.goal.vy rather than the goalY constant.
		places.frontPost = new v3d[] {new v3d(-fieldLength05, -dims.goal.vy / 2f, 0), new v3d(fieldLength05, -dims.goal.vy / 2f, 0)};
		places.backPost = new v3d[] {new v3d(-fieldLength05, dims.goal.vy / 2f, 0), new v3d(fieldLength05, dims.goal.vy / 2f, 0)};

		places.tunnel = dims.tunnel;

		// Both ends share one entrance at the halfway line on the negative-y touchline.
		places.subEntrance = new v3d[] {new v3d(0, -fieldWidth05, 0), new v3d(0, -fieldWidth05, 0)};
		// The benches sit at x = ±7, five units beyond that touchline at y = -44.
		places.bench = new v3d[] {new v3d(-7, -fieldWidth05 - 5, 0), new v3d(7, -fieldWidth05 - 5, 0)};
	}

	// -----------------------------------------
	// Statics
	// -----------------------------------------
	public static Dictionary<string, float> skillSkews = new Dictionary<string, float>() {
		{"aerialAbility", 1.50f},
		{"aggression", 1.50f},
		{"composure", 1.50f},
		{"concentration", 1.50f},
		{"control", 1.50f},
		{"corners", 1.50f},
		{"creativity", 1.50f},
		{"crossing", 1.50f},
		{"dribbling", 1.50f},
		{"finishing", 1.50f},
		{"flair", 1.50f},
		{"freekicks", 1.50f},
		{"leadership", 1.50f},
		{"longPassing", 1.50f},
		{"longshots", 1.50f},
		{"marking", 1.50f},
		{"movement", 1.50f},
		{"pace", 1.50f},
		{"passing", 1.50f},
		{"penalties", 1.50f},
		{"positioning", 1.50f},
		{"stamina", 1.50f},
		{"strength", 1.50f},
		{"tackling", 1.50f},
		{"workrate", 1.50f},
		//Keeper
		{"commandOfArea", 1.50f},
		{"distribution", 1.50f},
		{"handling", 1.50f},
		{"oneOnOnes", 1.50f},
		{"savingPenalties", 1.50f},
		{"shotStopping", 1.50f}};


	//Enums
	public enum actions {PASS = 1, DRIBBLE = 2, TACKLE = 3, INTERCEPT = 4, SHOOT = 5, NONE = 6, CONTROL = 7, FOUL = 8, FAILED_TACKLE = 9, LONG_BALL = 10, HOLD_BALL = 11, CATCH_BALL = 12, SPACE_BALL = 13, STANDOFF = 14, CROSS = 15, OFFSIDE = 16, OWN_GOAL = 17}
	public enum celebTypes {DEFAULT = 0, POOL = 1, CONGA = 2, BEHINDGOAL = 3, BABY = 4}
	/// <summary>
	/// checkForFoul passes these integer values to updateFormAddons rather than the enum members.
	/// </summary>
	public enum formAddonTypes {GOAL = 1, YELLOW_CARD = 2, OWN_GOAL = 3, RED_CARD = 4}
	public enum formPlayerTypes {keeper = 1, defender = 2, midfield = 3, forward = 4}
	/// <summary>
	/// OWN_GOAL is 300, not 3, so code that stores goal types as plain integers must use 300.
	/// </summary>
	public enum goalTypes {OPEN_PLAY = 1, PENALTY = 2, OWN_GOAL = 300}
	public enum kickPlacements {TO_FEET = 1, FRONT_GOAL = 2, FRONT_GOALLINE = 3, FRONT_DIRECTION = 4, FRONT_POINT = 5, SHOT = 6}
	public enum runTypes {SPEED = 1, TIME = 2}
	public enum saveMethods {NULL = 0, NO_REACT = 1, EASY_MOVE_TO_POSITION = 2, DIVE = 3, RUN_AND_DIVE = 4, NO_REACT_BODY = 5}
	public enum shotAimHeight {LOW = 0, MIDDLE = 1, HIGH = 2}
	public enum shotAimWidth {LEFT = 0, MIDDLE = 1, RIGHT = 2}
	public enum shotTypes {NULL = 0, KICK = 1, PLACED = 2, DRIVE = 3, HEADER = 4, CHIP = 5, VOLLEY = 6, FLYING_VOLLEY = 7, OVERHEAD_KICK = 8, BACKHEEL = 9, DIVING_HEADER = 10, NONE = 11}
	public enum specialShotTypes {NULL = 0, OPEN_PLAY = 1, FREE_KICK = 2, PEN = 3, CORNER = 4}
}
