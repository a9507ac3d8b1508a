/*
 * Holds the game's shared enumerations; PlayerPosition and TacticChange are bit flags, combined
 * with bitwise OR and tested with AND.
 */
using System;

public static partial class Constants {
	public enum MatchOutcome {
		Won,
		Lost,
		Drawn
	}

	public enum OverlayElement {
		SIDE_BAR,
		TOP_BAR,
		MODAL_CONTROLLER
	}

	public enum PlayerMainRole {
		Attack,
		Defensive,
		Both,
		GoalKeeper
	}

	[Flags]
	public enum PlayerPosition {
		PLAYER_POS_GK = 1,
		/// <summary>
		/// 14 = DL 2 + DC 4 + DR 8; DM, M, AM and F likewise each cover three adjacent bits.
		/// </summary>
		PLAYER_POS_D = 14,
		PLAYER_POS_DM = 112,
		PLAYER_POS_M = 896,
		PLAYER_POS_AM = 7168,
		PLAYER_POS_F = 57344,
		/// <summary>
		/// 126 and 8176 both contain the DM bits 112, so DM counts as both defence and midfield.
		/// </summary>
		PLAYER_POS_ANY_DEF = 126,
		PLAYER_POS_ANY_MID = 8176,
		/// <summary>
		/// LEFT 9362 = DL 2 + DML 16 + ML 128 + AML 1024 + FL 8192; GK is in no side mask.
		/// </summary>
		PLAYER_POS_LEFT = 9362,
		PLAYER_POS_CENTRE = 18724,
		PLAYER_POS_RIGHT = 37448,
		PLAYER_POS_DL = 2,
		PLAYER_POS_DC = 4,
		PLAYER_POS_DR = 8,
		PLAYER_POS_DML = 16,
		PLAYER_POS_DMC = 32,
		PLAYER_POS_DMR = 64,
		PLAYER_POS_ML = 128,
		PLAYER_POS_MC = 256,
		PLAYER_POS_MR = 512,
		PLAYER_POS_AML = 1024,
		PLAYER_POS_AMC = 2048,
		PLAYER_POS_AMR = 4096,
		PLAYER_POS_FL = 8192,
		PLAYER_POS_FC = 16384,
		PLAYER_POS_FR = 32768
	}

	public enum ScreenBottomBars {
		BOTTOM_BAR,
		MSG_BOTTOM_BAR,
		LEAGUE_TABLES_BOTTOM_BAR,
		PLAYER_PROFILE_BOTTOM_BAR,
		SEARCH_BOTTOM_BAR,
		SQUAD_BOTTOM_BAR,
		UNMANAGED_CLUB_BOTTOM_BAR,
		UNMANAGED_PLAYER_PROFILE_BOTTOM_BAR
	}

	[Flags]
	public enum TacticChange {
		NONE = 0,
		DEFENSIVE = 1,
		ATTACKING = 2,
		SWAPPLAYER = 4,
		SUB = 8,
		HUMAN_INITIATED = 16
	}

	public enum TopBarObjects {
		CLUB_COLOUR,
		OPP_CLUB_COLOUR,
		CLUB_LOGO,
		OPP_CLUB_LOGO,
		CLUB_NAME,
		OPP_CLUB_NAME
	}
}
