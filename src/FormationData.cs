/*
 * Holds the static football formation tables. Formation ids 0 to 27 index g_formations, both name
 * tables and the entries of dbr_formationDisplayOrder, so all four must stay the same length and
 * in the same order. GetName turns an id into a display name, and GetFormation wraps that id's
 * player slots with the grid size. Player positions are bit flags from posarray. MakeGridPos folds
 * the per-position tile ratings in Grid_outtapos_multi into two per-tile masks, g_black_gridpos
 * and g_orange_gridpos. Those masks stay all zero until MakeGridPos has run.
 */
using UnityEngine;
using System.Collections.Generic;

public class FormationData : MonoBehaviour
{
	/// <summary>
	/// Equals the number of position bits (1 &lt;&lt; 0 up to 1 &lt;&lt; 15), the length of
	/// posarray and the first dimension of Grid_outtapos_multi; changing one without the others
	/// breaks MakeGridPos's indexing.
	/// </summary>
	public const int	NUM_POSITIONS 		= 	16;
	/// <summary>
	/// Rows run from the goal line (row 0, where only the goalkeeper scores 0) up the pitch to row
	/// 8; this is the y range 0-8 used in g_formations.
	/// </summary>
	public const int 	GRID_NUM_ROWS 		=  9;
	/// <summary>
	/// Columns are the x range 0-6 used in g_formations; the grids index [row, col], so a
	/// g_formations pair {x, y} matches cell [y, x].
	/// </summary>
	public const int GRID_NUM_COLS = 7;
   
	//A player's position is represented by a bitfield. If a player can play multiple positions, multiple bits will be set.
	public static int PLAYER_POS_GK = (1 << 0);
	/// <summary>
	/// Each position is one distinct bit, so a combined value decodes without ambiguity: a player
	/// who plays DL and ML holds 2 | 128 = 130, and (130 &amp; PLAYER_POS_ML) != 0.
	/// </summary>
	public static int PLAYER_POS_DL = (1 << 1);
	public static int PLAYER_POS_DC = (1 << 2);
	public static int PLAYER_POS_DR = (1 << 3);
	public static int PLAYER_POS_DML = (1 << 4);
	public static int PLAYER_POS_DMC = (1 << 5);
	public static int PLAYER_POS_DMR = (1 << 6);
	public static int PLAYER_POS_ML = (1 << 7);
	public static int PLAYER_POS_MC = (1 << 8);
	public static int PLAYER_POS_MR = (1 << 9);
	public static int PLAYER_POS_AML = (1 << 10);
	public static int PLAYER_POS_AMC = (1 << 11);
	public static int PLAYER_POS_AMR = (1 << 12);
	public static int PLAYER_POS_FL = (1 << 13);
	public static int PLAYER_POS_FC = (1 << 14);
	public static int PLAYER_POS_FR = (1 << 15);
	
	//Array of all the position bitfields, in the same order as in the UI
	public static int[] posarray =
	{
		PLAYER_POS_GK,	
		PLAYER_POS_DL,
		PLAYER_POS_DC,
		PLAYER_POS_DR,
		PLAYER_POS_DML,
		PLAYER_POS_DMC,
		PLAYER_POS_DMR,
		PLAYER_POS_ML,
		PLAYER_POS_MC,
		PLAYER_POS_MR,
		PLAYER_POS_AML,
		PLAYER_POS_AMC,
		PLAYER_POS_AMR,
		PLAYER_POS_FL,
		PLAYER_POS_FC,
		PLAYER_POS_FR,
	};

	/// <summary>
	/// Lists formation ids in the order they are shown; each value indexes dbr_formationNames and
	/// g_formations, and every id 0 to 27 appears exactly once. For example, the third shown entry
	/// is id 26, named "4-4-2 C".
	/// </summary>
	public static int[] 	dbr_formationDisplayOrder				= new int[]
	{
		0,  //4-4-2 A
		9,  //4-4-2 B
		26, //4-4-2 C
		14, //4-4-1-1
		15, //4-3-1-2
		19, //4-2-4
		20, //4-2-2-2
		22, //4-1-3-2
		2, //4-5-1 A
		11, //4-5-1 B
		12, //4-2-3-1 A
		24, //4-2-3-1 B
		1,  //4-3-3 A
		10, //4-3-3 B
		27, //3-1-3-3
		13, //4-3-2-1
		4,  //3-5-2
		7,  //5-3-2 A
		17,  //5-3-2 B
		18,  //5-3-2 C
		3,  //3-4-3
		16,  //3-4-1-2
		21,  //3-4-2-1
		23,  //3-2-2-2-1
		6,  //5-4-1 A
		25, //5-4-1 B
		8, //5-2-3
		5, //3-3-4
	};


	/// <summary>
	/// Indexed by formation id, 28 entries in the same order as g_formations and
	/// dbr_chinaFormationNames; the A/B/C suffixes tell apart ids that share a shape.
	/// </summary>
	public static string[]	dbr_formationNames				= new string[]
	{
		"4-4-2 A",
		"4-3-3 A",
		"4-5-1 A",
		"3-4-3",
		"3-5-2",
		"3-3-4",
		"5-4-1 A",
		"5-3-2 A",
		"5-2-3",
		"4-4-2 B",
		"4-3-3 B",
		"4-5-1 B",
		"4-2-3-1 A",
		"4-3-2-1",
		"4-4-1-1",
		"4-3-1-2",
		"3-4-1-2",
		"5-3-2 B",
		"5-3-2 C",
		"4-2-4",
		"4-2-2-2",
		"3-4-2-1",
		"4-1-3-2",
		"3-2-2-2-1",
		"4-2-3-1 B",
		"5-4-1 B",
		"4-4-2 C",
		"3-1-3-3"
	};

	/// <summary>
	/// Same 28 ids in the same order as dbr_formationNames; GetName reads this table instead of
	/// that one when the running app's identifier matches the bundle id it checks.
	/// </summary>
	public static string[]	dbr_chinaFormationNames				= new string[]
	{
		"4-4-2",
		"4-3-3",
		"4-5-1",
		"3-4-3",
		"3-5-2",
		"3-3-4",
		"5-4-1",
		"5-3-2 A",
		"5-2-3",
		"4-4-2菱形",
		"4-3-3靠边",
		"4-5-1防守",
		"4-2-3-1",
		"4-3-2-1",
		"4-4-1-1",
		"4-3-1-2",
		"3-4-1-2",
		"5-3-2",
		"5-3-2 C",
		"4-2-4",
		"4-2-2-2",
		"3-4-2-1",
		"4-1-3-2",
		"3-2-2-2-1",
		"4-2-3-1靠边",
		"5-4-1 B",
		"4-4-2集中",
		"3-1-3-3"
	};

	/// <summary>
	/// Looks up the id in one of the two name tables, then passes the result through four
	/// Translation.TemplateReplace calls. An id outside 0-27 throws IndexOutOfRangeException.
	/// </summary>
	public static string GetName(int formationIndex)
	{
		// Each pair is a placeholder key and the suffix of the translation key whose text replaces
		// it; the array is rebuilt on every call.
		string[][] templateKeys = new string[][]
		{
			new string[] {"Wingers", "inst-wingers"},
			new string[] {"Diamond", "inst-diamond"},
			new string[] {"Defensive", "inst-defensive"},
			new string[] {"Sweeper", "inst-sweeper"}
		};

		// The identifier is compared by exact string equality, so any other build, including one
		// with a different identifier, uses dbr_formationNames.
		string name = (Application.identifier == "com.jallevik.sm2018") ? dbr_chinaFormationNames[formationIndex] : dbr_formationNames[formationIndex];

		// Each pass feeds the previous pass's output back in, so all four substitutions can apply
		// to one name; placeholders missing from a name are left to TemplateReplace.
		for (int i=0; i<templateKeys.Length; i++)
		{
			string templateKey = templateKeys[i][0];
			string textKey = templateKeys[i][1];
			// Builds the lookup key by prefixing "string-", e.g. "inst-wingers" becomes
			// "string-inst-wingers".
			string text = Translation.GetText("string-" + textKey);
			// A new one-entry dictionary is made per pair, mapping the placeholder key (e.g.
			// "Wingers") to the translated text.
			name = Translation.TemplateReplace(name, new Dictionary<string, string>() { { templateKey, text } });
		}
		return name;
	}

	/// <summary>
	/// Needs no earlier setup, since it only reads g_formations; an id outside 0-27 throws.
	/// </summary>
	public static FormationDataFor2DPitch GetFormation(int formationid)
	{
		FormationDataFor2DPitch formation = new FormationDataFor2DPitch();
		formation.numrows = GRID_NUM_ROWS;
		formation.numcols = GRID_NUM_COLS;
		// Assigns the array reference, so the returned object shares g_formations' inner arrays;
		// writing to formation.positions[i][j] changes the static table for every later caller.
		formation.positions = g_formations[formationid];
		return formation;
	}

	/// <summary>
	/// Plain holder returned by GetFormation: the grid size plus one {x, y} pair per player slot,
	/// with the goalkeeper at {3, 0} first in each non-empty entry.
	/// </summary>
	public class FormationDataFor2DPitch
	{
		/// <summary>
		/// Always set to GRID_NUM_ROWS (9) by GetFormation; bounds the y value of each position.
		/// </summary>
		public int numrows;
		/// <summary>
		/// Always set to GRID_NUM_COLS (7); bounds the x value of each position.
		/// </summary>
		public int numcols;
		//positions array will contain positions in a backwards order
		public int[][] positions;

	};
	public static int[,] 	g_formations_test = new int[1,2];

	/// <summary>
	/// Sixteen rows of eight single position bits, with rows in posarray order (row 0 holds only
	/// the goalkeeper bit). Because each value is one bit, it can be tested with &amp; against a
	/// player's combined position field.
	/// </summary>
	public static int[,]		autoPick_GridPos_alt	= new int[,]
	{
		//Will use fuzzy match in the autopick
		
		{PLAYER_POS_GK,PLAYER_POS_GK,PLAYER_POS_GK,PLAYER_POS_GK,PLAYER_POS_GK,PLAYER_POS_GK,PLAYER_POS_GK,PLAYER_POS_GK},
		{PLAYER_POS_DML,PLAYER_POS_DC,PLAYER_POS_DR,PLAYER_POS_ML,PLAYER_POS_DMC,PLAYER_POS_DMR,PLAYER_POS_MC,PLAYER_POS_MR},
		{PLAYER_POS_DR,PLAYER_POS_DL,PLAYER_POS_DMC,PLAYER_POS_DMR,PLAYER_POS_DML,PLAYER_POS_MC,PLAYER_POS_MR,PLAYER_POS_ML},
		{PLAYER_POS_DMR,PLAYER_POS_DC,PLAYER_POS_DL,PLAYER_POS_MR,PLAYER_POS_DMC,PLAYER_POS_DML,PLAYER_POS_MC,PLAYER_POS_ML},
		{PLAYER_POS_DL,PLAYER_POS_ML,PLAYER_POS_DMC,PLAYER_POS_AML,PLAYER_POS_DC,PLAYER_POS_MC,PLAYER_POS_DMR,PLAYER_POS_MR},
		{PLAYER_POS_MC,PLAYER_POS_DMR,PLAYER_POS_DML,PLAYER_POS_MR,PLAYER_POS_ML,PLAYER_POS_DC,PLAYER_POS_DR,PLAYER_POS_DL},
		{PLAYER_POS_DR,PLAYER_POS_MR,PLAYER_POS_DMC,PLAYER_POS_AMR,PLAYER_POS_DC,PLAYER_POS_MC,PLAYER_POS_DML,PLAYER_POS_ML},
		{PLAYER_POS_AML,PLAYER_POS_DML,PLAYER_POS_FL,PLAYER_POS_DL,PLAYER_POS_MC,PLAYER_POS_AMC,PLAYER_POS_DMC,PLAYER_POS_DC},
		{PLAYER_POS_AMC,PLAYER_POS_DMC,PLAYER_POS_MR,PLAYER_POS_ML,PLAYER_POS_DMR,PLAYER_POS_DML,PLAYER_POS_AMR,PLAYER_POS_AML},
		{PLAYER_POS_AMR,PLAYER_POS_DMR,PLAYER_POS_FR,PLAYER_POS_DR,PLAYER_POS_MC,PLAYER_POS_AMC,PLAYER_POS_DMC,PLAYER_POS_DC},
		{PLAYER_POS_FL,PLAYER_POS_ML,PLAYER_POS_AMC,PLAYER_POS_DML,PLAYER_POS_MC,PLAYER_POS_FC,PLAYER_POS_AMR,PLAYER_POS_MR},
		{PLAYER_POS_AMR,PLAYER_POS_AML,PLAYER_POS_MC,PLAYER_POS_MR,PLAYER_POS_ML,PLAYER_POS_FC,PLAYER_POS_FR,PLAYER_POS_FL},
		{PLAYER_POS_FR,PLAYER_POS_MR,PLAYER_POS_AMC,PLAYER_POS_DMR,PLAYER_POS_MC,PLAYER_POS_FC,PLAYER_POS_AML,PLAYER_POS_ML},
		{PLAYER_POS_AML,PLAYER_POS_FC,PLAYER_POS_FR,PLAYER_POS_AMC,PLAYER_POS_ML,PLAYER_POS_AMC,PLAYER_POS_MC,PLAYER_POS_MR},
		{PLAYER_POS_FR,PLAYER_POS_FL,PLAYER_POS_AMC,PLAYER_POS_AMR,PLAYER_POS_AML,PLAYER_POS_MC,PLAYER_POS_MR,PLAYER_POS_ML},
		{PLAYER_POS_AMR,PLAYER_POS_FC,PLAYER_POS_FL,PLAYER_POS_AMC,PLAYER_POS_MR,PLAYER_POS_AMC,PLAYER_POS_MC,PLAYER_POS_ML}
	};
	
	//New way
	//Literally draw the positions for all players onto the grid
	//Should cover a lot of formations, and will be easy to display
	//Somewhere between traditional formaiton file, and the trad. FermationGrid
	public static int[,]		g_black_gridpos	= new int[FormationData.GRID_NUM_ROWS,FormationData.GRID_NUM_COLS];
	/// <summary>
	/// Like g_black_gridpos, starts as all zeros and is only filled by MakeGridPos; it marks
	/// positions that can stand on a tile but are not an exact fit there.
	/// </summary>
	public static int[,]		g_orange_gridpos	= new int[FormationData.GRID_NUM_ROWS,FormationData.GRID_NUM_COLS];
	
	/// <summary>
	/// For every position and tile, looks up that position's rating in Grid_outtapos_multi. A
	/// rating of 0 sets the position's bit in the black mask, a rating of 1 to 14 sets it in the
	/// orange mask, and 15 or more sets neither. Because it only ORs bits into the masks, calling
	/// it again leaves them unchanged.
	/// </summary>
	public static void MakeGridPos()
	{
		// i must walk posarray and Grid_outtapos_multi together, so the GK..FR blocks of that
		// table have to stay in posarray's order.
		for (int i=0; i<posarray.Length; i++)
		{
			// Here x is the row index (0-8) and y the column (0-6), the opposite of the x/y
			// meaning in g_formations.
			for (int x=0; x<FormationData.GRID_NUM_ROWS; x++)
			{
				for (int y=0; y<FormationData.GRID_NUM_COLS; y++)
				{
					// Worked example for tile [1,1]: DC rates 0, so black gets 4; DL rates 4 and
					// DR rates 2, so orange gets 2 | 8 = 10; every other position rates 15 or more
					// there and is left out.
					if (Grid_outtapos_multi[i,x,y] == 0)
					{
						// OR rather than assignment, because several positions can share a tile;
						// on tile [3,1], for example, DC and DMC both rate 0.
						g_black_gridpos[x,y] |= posarray[i];
					}
					else if (Grid_outtapos_multi[i,x,y] < 15)
					{
						// The strict < 15 makes 15, 25, 35 and 40 all count as not allowed, so
						// only ratings 1 to 14 reach the orange mask.
						g_orange_gridpos[x,y] |= posarray[i];
					}
				}
			}
		}
	}
	//Array to store the style of each each tile in the grid
	//For any particular position, there will be a number assigned to that tile
	//This acts as a set of rules for each position
	public static int[,,] Grid_outtapos_multi = new int[16,FormationData.GRID_NUM_ROWS,FormationData.GRID_NUM_COLS]
	{
		{//GK
			{0,0,0,0,0,0,0},		
			{40,40,40,40,40,40,40},			
			{40,40,40,40,40,40,40},
			{40,40,40,40,40,40,40},
			{40,40,40,40,40,40,40},
			{40,40,40,40,40,40,40},
			{40,40,40,40,40,40,40},
			{40,40,40,40,40,40,40},
			{40,40,40,40,40,40,40}		
		},
		{//DL
			{40,40,40,40,40,40,40},		
			{2,4,4,4,4,2,0},			
			{2,4,4,4,4,2,0},
			{2,4,4,4,4,2,0},
			{5,5,5,5,5,2,0},
			{15,15,15,15,15,15,15},
			{25,25,25,25,25,25,25},
			{35,35,35,35,35,35,35},
			{35,35,35,35,35,35,35}				
		},
		{//DC
			{40,40,40,40,40,40,40},		
			{3,0,0,0,0,0,3},	
			{3,0,0,0,0,0,3},
			{3,0,0,0,0,0,3},
			{5,5,5,5,5,5,5},
			{15,15,15,15,15,15,15},
			{25,25,25,25,25,25,25},
			{35,35,35,35,35,35,35},
			{35,35,35,35,35,35,35}				
		},
		{//DR
			{40,40,40,40,40,40,40},		
			{0,2,4,4,4,4,2},		
			{0,2,4,4,4,4,2},
			{0,2,4,4,4,4,2},
			{0,2,5,5,5,5,5},
			{15,15,15,15,15,15,15},
			{25,25,25,25,25,25,25},
			{35,35,35,35,35,35,35},
			{35,35,35,35,35,35,35}				
		},
		{//DML
			{40,40,40,40,40,40,40},		
			{15,15,15,15,15,15,15},			
			{5,5,5,5,5,5,5},
			{1,3,3,3,3,2,0},	
			{1,3,3,3,3,2,0},
			{1,3,3,3,3,2,0},
			{15,5,5,5,5,5,15},
			{25,15,15,15,15,15,25},
			{25,25,25,25,25,25,25}				
		},
		{//DMC
			{40,40,40,40,40,40,40},		
			{15,15,15,15,15,15,15},			
			{5,5,5,5,5,5,5},
			{3,0,0,0,0,0,3},	
			{3,0,0,0,0,0,3},
			{3,3,3,3,3,3,3},
			{15,5,5,5,5,5,15},
			{25,15,15,15,15,15,25},
			{25,25,25,25,25,25,25}					
		},
		{//DMR
			{40,40,40,40,40,40,40},		
			{15,15,15,15,15,15,15},			
			{5,5,5,5,5,5,5},
			{0,2,3,3,3,3,1},	
			{0,2,3,3,3,3,1},
			{0,2,3,3,3,3,1},
			{15,5,5,5,5,5,15},
			{25,15,15,15,15,15,25},
			{25,25,25,25,25,25,25}				
		},
		{//ML
			{40,40,40,40,40,40,40},		
			{15,15,15,15,15,15,15},			
			{15,15,15,15,15,15,15},
			{5,5,5,5,5,5,5},	
			{3,3,3,3,3,2,2},
			{1,3,3,3,3,2,0},
			{1,3,3,3,3,2,0},
			{15,5,5,5,5,5,5},
			{15,15,15,15,15,15,15}					
		},
		{//MC
			{40,40,40,40,40,40,40},		
			{15,15,15,15,15,15,15},			
			{15,15,15,15,15,15,15},
			{5,5,5,5,5,5,5},	
			{3,0,0,0,0,0,3},
			{3,0,0,0,0,0,3},
			{3,3,3,3,3,3,3},
			{15,5,5,5,5,5,15},
			{15,15,15,15,15,15,15}			
		},
		{//MR
			{40,40,40,40,40,40,40},		
			{15,15,15,15,15,15,15},			
			{15,15,15,15,15,15,15},
			{5,5,5,5,5,5,5},	
			{2,2,3,3,3,3,3},
			{0,2,3,3,3,3,1},
			{0,2,3,3,3,3,1},
			{5,5,5,5,5,5,15},
			{15,15,15,15,15,15,15}	
		},
		{//AML
			{40,40,40,40,40,40,40},		
			{35,35,35,35,35,35,35},			
			{35,35,35,35,35,35,35},
			{25,25,35,25,25,25,25},
			{5,15,15,15,15,15,5},
			{4,4,5,5,5,2,1},	
			{1,3,3,3,3,1,0},
			{1,2,3,3,3,0,0},
			{1,3,5,5,5,2,0}		
		},
		{//AMC
			{40,40,40,40,40,40,40},		
			{25,25,25,25,25,25,25},			
			{25,25,25,25,25,25,25},
			{15,15,15,15,15,15,15},
			{5,5,5,5,5,5,5},
			{3,2,2,2,2,2,3},	
			{3,0,0,0,0,0,3},
			{5,1,0,0,0,1,5},
			{15,15,15,15,15,15,15}			
		},
		{//AMR
			{40,40,40,40,40,40,40},		
			{35,35,35,35,35,35,35},			
			{35,35,35,35,35,35,35},
			{25,25,35,25,25,25,25},
			{5,15,15,15,15,15,5},
			{1,2,5,5,5,4,4},	
			{0,1,3,3,3,3,1},
			{0,0,3,3,3,2,1},
			{0,2,5,5,5,3,1}			
		},
		{//FL
			{40,40,40,40,40,40,40},		
			{35,35,35,35,35,35,35},			
			{35,35,35,35,35,35,35},
			{35,35,35,35,35,35,35},
			{25,25,25,25,25,25,25},
			{15,15,15,15,15,15,15},
			{5,5,5,5,5,5,5},
			{1,2,3,3,2,0,0},	
			{1,2,3,3,2,0,0}					

		},
		{//FC
			{40,40,40,40,40,40,40},		
			{35,35,35,35,35,35,35},			
			{35,35,35,35,35,35,35},
			{35,35,35,35,35,35,35},
			{25,25,25,25,25,25,25},
			{15,15,15,15,15,15,15},
			{5,5,5,5,5,5,5},
			{3,1,0,0,0,1,3},	
			{3,1,0,0,0,1,3}					

		},
		{//FR
			{40,40,40,40,40,40,40},		
			{35,35,35,35,35,35,35},			
			{35,35,35,35,35,35,35},
			{35,35,35,35,35,35,35},
			{25,25,25,25,25,25,25},
			{15,15,15,15,15,15,15},
			{5,5,5,5,5,5,5},
			{0,0,2,3,3,2,1},	
			{0,0,2,3,3,2,1}		
		}								
	};
	
	

	

	
	//New style formations based on units
	//x = 0-6
	//y = Reversed 0-8
	public static int[][][] g_formations =
	{	//4-4-2 A
		new int[][]{
			new int[] {3,0},
			new int[] {0,2},
			new int[] {6,2},
			new int[] {2,2},
			new int[] {4,2},
			new int[] {2,5},
			new int[] {0,5},
			new int[] {4,5},
			new int[] {2,8},
			new int[] {4,8},
			new int[] {6,5}				
		},
		//4-3-3 A
		new int[][]{
			new int[] {3,0},
			new int[] {0,2},
			new int[] {6,2},
			new int[] {2,2},
			new int[] {4,2},
			new int[] {3,5},
			new int[] {1,5},
			new int[] {5,5},
			new int[] {3,8},
			new int[] {1,7},
			new int[] {5,7}				
		},
		//4-5-1 A
		new int[][]{
			new int[] {3,0},
			new int[] {0,2},
			new int[] {6,2},
			new int[] {2,2},
			new int[] {4,2},
			new int[] {2,5},
			new int[] {0,5},
			new int[] {4,5},
			new int[] {3,8},
			new int[] {3,6},
			new int[] {6,5}				
		},
		//3-4-3
		new int[][]{
			new int[] {3,0},
			new int[] {1,2},
			new int[] {5,2},
			new int[] {3,2},
			new int[] {2,5},
			new int[] {4,5},
			new int[] {0,5},
			new int[] {6,5},
			new int[] {3,8},
			new int[] {1,8},
			new int[] {5,8}				
		},
		//3-5-2
		new int[][]{
			new int[] {3,0},
			new int[] {1,2},
			new int[] {5,2},
			new int[] {3,2},
			new int[] {3,4},
			new int[] {4,5},
			new int[] {0,5},
			new int[] {2,5},
			new int[] {4,8},
			new int[] {2,8},
			new int[] {6,5}				
		},
		//3-3-4
		new int[0][],
		//5-4-1 A
		new int[][]{
			new int[] {3,0},
			new int[] {1,2},
			new int[] {5,2},
			new int[] {3,2},
			new int[] {0,3},
			new int[] {6,3},
			new int[] {1,5},
			new int[] {3,4},
			new int[] {3,8},
			new int[] {3,6},
			new int[] {5,5}				
		},
		//5-3-2 A
		new int[0][],
		//5-2-3
		new int[][]{
			new int[] {3,0},
			new int[] {1,2},
			new int[] {5,2},
			new int[] {3,2},
			new int[] {0,4},
			new int[] {6,4},
			new int[] {2,5},
			new int[] {4,5},
			new int[] {3,8},
			new int[] {1,8},
			new int[] {5,8}				
		},
		//4-4-2 B
		new int[][]{
			new int[] {3,0},
			new int[] {0,2},
			new int[] {6,2},
			new int[] {2,2},
			new int[] {4,2},
			new int[] {3,4},
			new int[] {0,5},
			new int[] {3,6},
			new int[] {2,8},
			new int[] {4,8},
			new int[] {6,5}				
		},
		//4-3-3 B
		new int[][]{
			new int[] {3,0},
			new int[] {0,2},
			new int[] {6,2},
			new int[] {2,2},
			new int[] {4,2},
			new int[] {3,4},
			new int[] {2,5},
			new int[] {4,5},
			new int[] {3,8},
			new int[] {0,7},
			new int[] {6,7}				
		},
		//4-5-1 B
		new int[][]{
			new int[] {3,0},
			new int[] {0,2},
			new int[] {6,2},
			new int[] {2,2},
			new int[] {4,2},
			new int[] {2,5},
			new int[] {0,5},
			new int[] {4,5},
			new int[] {3,8},
			new int[] {3,4},
			new int[] {6,5}				
		},
		//4-2-3-1 A
		new int[][]{
			new int[] {3,0},
			new int[] {0,2},
			new int[] {6,2},
			new int[] {2,2},
			new int[] {4,2},
			new int[] {2,4},
			new int[] {1,6},
			new int[] {4,4},
			new int[] {3,8},
			new int[] {3,6},
			new int[] {5,6}				
		},
		//4-3-2-1
		new int[][]{
			new int[] {3,0},
			new int[] {0,2},
			new int[] {6,2},
			new int[] {2,2},
			new int[] {4,2},
			new int[] {3,4},
			new int[] {1,5},
			new int[] {5,5},
			new int[] {3,8},
			new int[] {2,6},
			new int[] {4,6}				
		},
		//4-4-1-1
		new int[][]{
			new int[] {3,0},
			new int[] {0,2},
			new int[] {6,2},
			new int[] {2,2},
			new int[] {4,2},
			new int[] {2,5},
			new int[] {0,5},
			new int[] {4,5},
			new int[] {2,8},
			new int[] {4,7},
			new int[] {6,5}				
		},
		//4-3-1-2
		new int[][]{	
			new int[] {3,0},
			new int[] {0,2},
			new int[] {6,2},
			new int[] {2,2},
			new int[] {4,2},
			new int[] {3,5},
			new int[] {1,5},
			new int[] {3,7},
			new int[] {2,8},
			new int[] {4,8},
			new int[] {5,5}				
		},
		//3-4-1-2
		new int[][]{
			new int[] {3,0},
			new int[] {1,2},
			new int[] {5,2},
			new int[] {3,2},
			new int[] {2,5},
			new int[] {4,5},
			new int[] {0,5},
			new int[] {6,5},
			new int[] {2,8},
			new int[] {3,7},
			new int[] {4,8}				
		},
		//5-3-2 B
		new int[][]{
			new int[] {3,0},
			new int[] {1,2},
			new int[] {5,2},
			new int[] {3,1},
			new int[] {0,4},
			new int[] {6,4},
			new int[] {2,5},
			new int[] {3,4},
			new int[] {4,8},
			new int[] {2,8},
			new int[] {4,5}				
		},
		new int[0][],
		//4-2-4
		new int[][]{
			new int[] {3,0},
			new int[] {0,2},
			new int[] {6,2},
			new int[] {2,2},
			new int[] {4,2},
			new int[] {2,5},
			new int[] {0,7},
			new int[] {4,5},
			new int[] {2,8},
			new int[] {4,8},
			new int[] {6,7}				
		},
		//4-2-2-2
		new int[][]{
			new int[] {3,0},
			new int[] {0,2},
			new int[] {6,2},
			new int[] {2,2},
			new int[] {4,2},
			new int[] {2,4},
			new int[] {1,6},
			new int[] {4,4},
			new int[] {2,8},
			new int[] {4,8},
			new int[] {5,6}				
		},
		new int[0][],
		//4-1-3-2
		new int[][]{
			new int[] {3,0},
			new int[] {0,2},
			new int[] {6,2},
			new int[] {2,2},
			new int[] {4,2},
			new int[] {1,6},
			new int[] {3,6},
			new int[] {3,4},
			new int[] {2,8},
			new int[] {4,8},
			new int[] {5,6}				
		},
		//3-2-2-2-1
		new int[][]{
			new int[] {3,0},
			new int[] {1,2},
			new int[] {5,2},
			new int[] {3,2},
			new int[] {2,4},
			new int[] {4,4},
			new int[] {0,5},
			new int[] {6,5},
			new int[] {3,8},
			new int[] {2,7},
			new int[] {4,7}				
		},
		//4-2-3-1 B
		new int[][]{
			new int[] {3,0},
			new int[] {0,2},
			new int[] {6,2},
			new int[] {2,2},
			new int[] {4,2},
			new int[] {2,4},
			new int[] {0,6},
			new int[] {4,4},
			new int[] {3,8},
			new int[] {3,6},
			new int[] {6,6}				
		},
		new int[0][],
		//4-4-2 C
		new int[][]{
			new int[] {3,0},
			new int[] {0,2},
			new int[] {6,2},
			new int[] {2,2},
			new int[] {4,2},
			new int[] {3,4},
			new int[] {1,5},
			new int[] {3,6},
			new int[] {2,8},
			new int[] {4,8},
			new int[] {5,5}				
		},
		//3-1-3-3
		new int[][]{
			new int[] {3,0},
			new int[] {1,2},
			new int[] {5,2},
			new int[] {3,2},
			new int[] {3,4},
			new int[] {1,5},
			new int[] {1,8},
			new int[] {5,5},
			new int[] {3,8},
			new int[] {3,6},
			new int[] {5,8}				
		}				
	};

}
