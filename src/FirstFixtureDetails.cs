/*
 * Holds a fixture's date, opponent number and venue, with an empty constructor.
 */
using System;

public class FirstFixtureDetails {
	public DateTime Date;
    public int Opponent;

	public string Venue;

    public FirstFixtureDetails() {
        
	}
}
