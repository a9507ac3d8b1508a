using System;

/// <summary>
/// A follow-up of an answered random event, waiting in Game.g_futureRespQueue until its date:
/// then the message msgType is sent about the player and club, and reaction (one of the
/// Constants.CONST_RANDEV_REACTION_* values, 0 for none) is applied.
/// </summary>
public class RandEvReaction
{
	public DateTime date;

	public int msgType;

	public int playerId;

	public int clubId;

	public int reaction;
}
