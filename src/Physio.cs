using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// The managed club's physio at work on the injured players, once a day.
/// </summary>
public static class Physio
{
    /// <summary>
    /// For each injured player of the managed club the physio (skill 1-10, the staff's physio
    /// attribute) has a skill x 5% chance of cutting the injury by a day. Returns true when a
    /// player is fit again today because of it, so the day stops for the manager.
    /// </summary>
    public static bool Process()
    {
        Game game = Game.instance;
        int clubID = Game.GetCurrentUserClubID();
        if (clubID == 0 || game.g_injuredPlayers == null)
        {
            return false;
        }
        List<int> physios = Club.GetStaff(clubID, Constants.CONST_STAFF_TYPE_PHYSIO);
        int skill = physios.Count == 0 ? 0 : physios.Max(id => PhysioSkill(id));
        if (skill <= 0)
        {
            return false;
        }

        DateTime now = game.CurrentDate;
        bool playerReturned = false;
        foreach (int playerID in Club.GetPlayers(clubID))
        {
            ListDate starts, ends;
            if (!game.g_injuredPlayers.InjuryStart.TryGetValue(playerID, out starts) || !game.g_injuredPlayers.InjuryEnd.TryGetValue(playerID, out ends))
            {
                continue;
            }
            for (int i = 0; i < ends.Count() && i < starts.Count(); i++)
            {
                if (starts[i] > now || ends[i] <= now || game.Random.GetRand(0, 99) >= skill * 5)
                {
                    continue;
                }
                ends.List[i] = ends[i].AddDays(-1);
                if (ends[i] <= now)
                {
                    playerReturned = true;
                }
            }
        }
        return playerReturned;
    }

    static int PhysioSkill(int staffID)
    {
        ArrayInt attributes;
        if (Game.instance.g_staffdata_attributes.TryGetValue(staffID, out attributes) && attributes.Array != null
            && attributes.Array.Length > Constants.CONST_STAFF_ATTRIBUTE_PHYSIOTHERAPHY)
        {
            return attributes.Array[Constants.CONST_STAFF_ATTRIBUTE_PHYSIOTHERAPHY];
        }
        return Staff.GetRating(staffID);
    }
}
