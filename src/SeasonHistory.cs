/*
 * Plain counters for one season's results, points and media questions, all starting at zero.
 */
using UnityEngine;

public class SeasonHistory
{
	public int wins;
	public int loses;
	public int draws;
	public int gamesPlayed;
	public double gamePoints;
	public int mediaQuestionsReceived;
	public int mediaQuestionsAnswered;

	public SeasonHistory ()
	{
	}
}
