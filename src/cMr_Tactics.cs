/*
 * Holds a team's tactical setup. cTactics ties a time, a pending flag, a line-up array and an
 * instruction set together. cInstructions carries team-wide and per-slot instructions and compares
 * or copies them field by field. Because equal and copy name every field by hand, a field added to
 * cInstructions must be added to both, or comparisons and copies will silently ignore it.
 */
using System;
using System.Linq;

public class cTactics {
	public float time;
	public bool pending;
	public cInstructions inst;
	public int[] lineUp;

	public cTactics(float time = 0, cInstructions inst = null, int[] lineUp = null, bool pending = false) {
		// A null lineUp becomes a new 19-element array of zeros. A null inst is stored as given,
		// so inst can be null after construction.
		if(lineUp == null) {
			lineUp = new int[19];
		}

		this.inst = inst;
		this.lineUp = lineUp;
		this.time = time;
		this.pending = pending;
	}
}

public class cInstructions {
	public int attackingstyle = 1;
	public int captain = 7; //formation pos
	public int cornertaker = 7; //formation pos
	public bool counterattack = false;
	public int deadballtaker = 7;
	public int formationid = 0; //formations table id
	public bool menbehindball = false;
	public int mentality = 3;
	public int passingstyleid = 2;
	public int penaltytaker = 7;
	public int playmaker = 7;
	public bool playoffside = false;
	public int pressingid = 3;
	public int tacklingstyle = 3;
	public int targetman = 7;
	public int tempoid = 2;
	public bool tightmarking = false;
	public bool useplaymaker = false;
	public bool usetargetman = false;
	/// <summary>
	/// One integer per slot for 11 slots, all zero by default.
	/// </summary>
	public int[] plyrinst = new int[11];

	public cInstructions() {

	}

	/// <summary>
	/// Compares every field in turn. plyrinst matches when both fields point at the same array
	/// (including both null) or both arrays hold equal elements in the same order, so a null array
	/// never equals a non-null one. A null argument throws NullReferenceException.
	/// </summary>
	public bool equal(cInstructions inst) {
		if(formationid == inst.formationid
		&& attackingstyle == inst.attackingstyle
		&& captain == inst.captain
		&& cornertaker == inst.cornertaker
		&& counterattack == inst.counterattack
		&& deadballtaker == inst.deadballtaker
		&& menbehindball == inst.menbehindball
		&& mentality == inst.mentality
		&& passingstyleid == inst.passingstyleid
		&& penaltytaker == inst.penaltytaker
		&& playmaker == inst.playmaker
		&& playoffside == inst.playoffside
		&& pressingid == inst.pressingid
		&& tacklingstyle == inst.tacklingstyle
		&& targetman == inst.targetman
		&& tempoid == inst.tempoid
		&& tightmarking == inst.tightmarking
		&& useplaymaker == inst.useplaymaker
		&& usetargetman == inst.usetargetman
		&& (plyrinst == inst.plyrinst || (plyrinst != null && inst.plyrinst != null && plyrinst.SequenceEqual(inst.plyrinst)))) {
			return true;
		}

		return false;
	}

	/// <summary>
	/// Scalar fields are copied by value, but plyrinst takes the source's array reference. Both
	/// objects then share one array, so changing an element through either one changes the other.
	/// </summary>
	public void copy(cInstructions inst) {
		formationid = inst.formationid;
		attackingstyle = inst.attackingstyle;
		captain = inst.captain;
		cornertaker = inst.cornertaker;
		counterattack = inst.counterattack;
		deadballtaker = inst.deadballtaker;
		menbehindball = inst.menbehindball;
		mentality = inst.mentality;
		passingstyleid = inst.passingstyleid;
		penaltytaker = inst.penaltytaker;
		playmaker = inst.playmaker;
		playoffside = inst.playoffside;
		pressingid = inst.pressingid;
		tacklingstyle = inst.tacklingstyle;
		targetman = inst.targetman;
		tempoid = inst.tempoid;
		tightmarking = inst.tightmarking;
		useplaymaker = inst.useplaymaker;
		usetargetman = inst.usetargetman;

		plyrinst = inst.plyrinst;
	}
}
