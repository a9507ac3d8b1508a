/*
 * Plain data holders for one player's match record (sending-off, injury and substitution times,
 * cards, warnings, injuries), one injury entry, and a player-number and time pair; the four single
 * event times start at -1.
 */
using UnityEngine;
using System.Collections.Generic;

public class cSquadPlayer {
    public float
	sentOffTime = -1,
	offInjuredTime = -1,
	subbedOnTime = -1,
	subbedOffTime = -1;
	public List<float> ycTimes = new List<float>();
	public List<float> warningTimes = new List<float>();
	public List<cInjuryData> injuries = new List<cInjuryData>();
}

public class cInjuryData {
	public float t;
	public int inj;
	public float injLen;
}

public class cPlayerTime {
    public float time;
    public int playerNum;

    public cPlayerTime(int playerNum, float time) {
        this.playerNum = playerNum;
        this.time = time;
    }
}
