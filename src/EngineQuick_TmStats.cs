/*
 * Holds per-slot match statistics for a team in ten parallel integer arrays, each sized 18 and
 * indexed by the same slot.
 */
using UnityEngine;

public class EngineQuick_TmStats {

    public int[] performance = new int[18];
    public int[] goal = new int[18];
    public int[] assist = new int[18];
    public int[] owngoal = new int[18];
    public int[] red = new int[18];
    public int[] yellow = new int[18];
    public int[] injury = new int[18];
    public int[] ismon = new int[18];
    public int[] timestart = new int[18];
    public int[] timefinnish = new int[18];
}
