/*
 * Plain data holders that the soccer engine uses to pass settings and results between its
 * routines: formation-move options, nearest-player and player-position pairs, interception
 * candidates, closest-player timings, team state and charge rules. None of them contains logic.
 * Constructors only copy their arguments into the matching public fields. Every field stays public
 * and mutable, so all holders of one instance see each other's edits.
 */
using System.Collections.Generic;
using static SeFixtureInfo;
using UnityEngine;

public class cCelebratingResult {
    public float time;
    public int nextState;
}
public class cFormationOptions {
    public float jiggleDist;
    public float pullScale;
    public float biasMod;
    public bool destOffside;
    public float maxTime;
    public float speed;
    public List<int> playersToIgnore;
}
public class cNearest {
    public cPlayer player;
    public float dist;
    public cNearest(cPlayer player, float dist) {
        this.player = player;
        this.dist = dist;
    }
}
public class cPlayerPos {
    public cPlayer player;
    public v3d pos;
    public cPlayerPos(cPlayer player, v3d pos) {
        this.player = player;
        this.pos = pos;
    }
}
public class cDeadballPlayerNum {
    public int playerNum;
    public float time;
    public int state;
    /// <summary>
    /// When state is omitted it defaults to 0.
    /// </summary>
    public cDeadballPlayerNum(int playerNum, float time, int state=0) {
        this.playerNum = playerNum;
        this.time = time;
        this.state = state;
    }
}
public class cInterceptor {
    public int playerNum;
    public v3d point;
    public float ratio;
    public float dToPlayer;
    public float tToPlayer;
    public float dToPoint;
    public float tToPoint;
    public cInterceptor(int playerNum, v3d point, float ratio, float dToPlayer, float tToPlayer, float dToPoint, float tToPoint) {
        this.playerNum = playerNum;
        this.point = point;
        this.ratio = ratio;
        this.dToPlayer = dToPlayer;
        this.tToPlayer = tToPlayer;
        this.dToPoint = dToPoint;
        this.tToPoint = tToPoint;
    }
}
public class cInterceptors {
    public float bestRatio;
    public int bestRatioIndex;
    public List<cInterceptor> interceptors;
    public cInterceptors(float bestRatio, int bestRatioIndex, List<cInterceptor> interceptors) {
        this.bestRatio = bestRatio;
        this.bestRatioIndex = bestRatioIndex;
        this.interceptors = interceptors;
    }
}
public class cClosestPlayer {
    public cPlayer player;
    public float time;
    public cClosestPlayer(cPlayer player, float time) {
        this.player = player;
        this.time = time;
    }
}
public class cInterception {
    public cPlayer player;
    public int index;
    public float space;
    public cInterception(cPlayer player, int index, float space) {
        this.player = player;
        this.index = index;
        this.space = space;
    }
}
public class cTeamState {
    public List<cPlayerState> players;
    public int goalDirection;
    public int charge;
}
/// <summary>
/// A rule built without further setup already has an empty name, possession 3, type 1 and an empty
/// relPlayers map, so name and relPlayers are never null on construction. form and ballBox start
/// null.
/// </summary>
public class cChargeRule {
    public string name = string.Empty;
    public int possession = 3;
    public int type = 1;
    public int action;
    public List<int> form;
    public Dictionary<int, v2d> relPlayers = new Dictionary<int, v2d>();
    public v2d[] ballBox;
}
