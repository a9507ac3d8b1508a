/*
 * Creates respawned copies of existing players in the global player table, giving each a rating
 * tier from its potential and a date of birth a random number of days before the date age years
 * back. RollThroughRespawns rewrites an existing entry in place, while RespawnPlayer builds a
 * fresh PlayerData record at a given or newly allocated id and marks the source player respawned.
 * Each seeded method saves the shared Game.instance.Random seed, reseeds it from its inputs so the
 * same inputs give the same draws, and restores the original seed before a normal return.
 * GetPlayerName assembles a name from other players of the same country.
 */
using UnityEngine;
using System;
using System.Linq;
using System.Collections.Generic;

public class Generator : MonoBehaviour
{
    public Generator()
    {
    }

    /// <summary>
    /// Overwrites the player data at the given index with respawn values derived from a real player.
    /// </summary>
    public static int RollThroughRespawns (int playerid, System.DateTime thedate, int age, int nationality, int respawnindex) {
        // Reseeding makes the date-of-birth draw depend only on the current seed and the inputs.
        // For example, seed 100, player 5, age 20 and nationality 3 give (128 * 1234) % 32768 =
        // 26880. The original seed is restored at the end so draws elsewhere continue their own
        // sequence.
        int origSeed = Game.instance.Random.GetSeed();
        Game.instance.Random.SetSeed((origSeed + playerid + age + nationality) * 1234 % 32768 );

        // Nothing is written unless the source player exists and both age and nationality are
        // positive; the index is returned either way, so the result does not show whether an
        // update happened.
        if (PlayerData.PlayerExists(playerid) && age > 0 && nationality > 0)
        {
            DateTime playerdob = GetPlayerDOB(thedate, age);
            int countrydataid = nationality;
            int potential = PlayerData.GetPotential (playerid);

            // Rating tier from potential: 85 or more gives 75, 75 to 84 gives 70, 70 to 74 gives
            // 65, anything lower keeps 60; e.g. potential 78 gives 70. RespawnPlayer uses the same
            // table.
            int rating = 60;
            if (potential >= 85)
            {
                rating = 75;
            }
            else if (potential >= 75)
            {
                rating = 70;
            }
            else if (potential >= 70)
            {
                rating = 65;
            }

            // These assignments read the existing entry at respawnindex first, so that key must
            // already be in g_PlayerData; fields not set here keep their current values.
            Game.instance.g_PlayerData[respawnindex].CountryDataID = countrydataid;
            Game.instance.g_PlayerData[respawnindex].Rating = rating;
            Game.instance.g_PlayerData[respawnindex].DateOfBirth = playerdob;
            Game.instance.g_PlayerData[respawnindex].SpecialChars = false;
            Game.instance.g_PlayerData[respawnindex].Potential = potential;
            Game.instance.g_PlayerData[respawnindex].InDecline = false;
            // Status is set to 2, the same value RespawnPlayer assigns to its new records.
            Game.instance.g_PlayerData[respawnindex].Status = 2;
        }

        Game.instance.Random.SetSeed(origSeed);
        return respawnindex;
    }

    public static void VIPRespawn()
    {
    }

    /// <summary>
    /// Creates a respawned copy of a real player, either at the given index or at the next free player id.
    /// </summary>
    public static int RespawnPlayer(int playerid, System.DateTime thedate, int age, int nationality, int respawnindex)
    {
        int origSeed = Game.instance.Random.GetSeed();
        Game.instance.Random.SetSeed((origSeed + playerid + age + nationality) * 1234 % 32768);
        // Stays 0 and is returned as is when the guard below fails.
        int newindex = 0;

        if (PlayerData.PlayerExists(playerid) && age > 0 && nationality > 0)
        {
            DateTime playerdob = GetPlayerDOB(thedate, age);
            int countrydataid = nationality;
            int potential = PlayerData.GetPotential(playerid);

            int rating = 60;
            if (potential >= 85)
            {
                rating = 75;
            }
            else if (potential >= 75)
            {
                rating = 70;
            }
            else if (potential >= 70)
            {
                rating = 65;
            }

            // -1 asks for a fresh id: the shared NextPlayerID counter is read and then
            // incremented, so each such call consumes one id; any other value overwrites or
            // creates the entry at that index.
            if (respawnindex != -1)
            {
                newindex = respawnindex;
            }
            else
            {
                newindex = Game.instance.g_PlayerData_NextPlayerID;
                Game.instance.g_PlayerData_NextPlayerID++;
            }

            // Positional record for the PlayerData constructor, so the order must match what it
            // parses; slots the respawn does not copy are empty strings, the date of birth goes in
            // as epoch seconds and the last slot carries the new id.
            string[] fields = new string[]
            {
                string.Empty,
                string.Empty,
                string.Empty,
                PlayerData.GetPosition(playerid).ToString(),
                PlayerData.GetPreferredPosition(playerid).ToString(),
                countrydataid.ToString(),
                rating.ToString(),
                Extensions.GetEpochSeconds(playerdob).ToString(),
                PlayerData.GetFoot(playerid).ToString(),
                string.Empty,
                PlayerData.GetHeight(playerid).ToString(),
                PlayerData.GetWeight(playerid).ToString(),
                potential.ToString(),
                string.Empty,
                PlayerData.GetDescription(playerid).ToString(),
                string.Empty,
                newindex.ToString()
            };
            // The indexer setter adds the entry or replaces whatever was stored at newindex.
            Game.instance.g_PlayerData[newindex] = new PlayerData(fields);

            // Attribute ranking and its vote count are copied only when the source has a non-empty
            // rank string.
            string attributesRank = PlayerData.GetAttributesRank(playerid);
            if (attributesRank != null && attributesRank != string.Empty)
            {
                Game.instance.g_PlayerData[newindex].SetAttributeData(new string[] { string.Empty, PlayerData.GetAttributesRankVotes(playerid).ToString(), attributesRank });
            }

            // Status and RespawnDate are set after construction rather than through the field
            // array; flagging the source as respawned needs playerid to be a key in g_PlayerData.
            Game.instance.g_PlayerData[newindex].Status = 2;
            Game.instance.g_PlayerData[newindex].RespawnDate = thedate;
            Game.instance.g_PlayerData[playerid].IsRespawned = true;
        }

        Game.instance.Random.SetSeed(origSeed);
        return newindex;
    }

    /// <summary>
    /// Picks a random date of birth for a player of the given age on the given date.
    /// </summary>
    public static DateTime GetPlayerDOB(DateTime playerdob, int age)
    {
        // Steps back age years from the given date, then a random number of days further; the draw
        // bound is 365 when that earlier year is a leap year and 364 otherwise, e.g. age 20 checks
        // the year 20 years back.
        DateTime birthYearDate = playerdob.AddYears(-age);
        DateTime dob;
        if (DateTime.IsLeapYear(birthYearDate.Year))
        {
            dob = birthYearDate.AddDays(-Game.instance.Random.GetRand(365));
        }
        else
        {
            dob = birthYearDate.AddDays(-Game.instance.Random.GetRand(364));
        }
        return dob;
    }

    /// <summary>
    /// Builds a name for a respawned player from existing players of the same nationality.
    /// </summary>
    public static string GetPlayerName(int playerid, DateTime dob, int countrydataid)
    {
        string name = string.Empty;
        // Normal builds produce a comma-separated forename,surname,0 string; China builds instead
        // return a stored name whose player has country data ID 42.
        if (!Game.instance.IsChinaBuild)
        {
            int origSeed = Game.instance.Random.GetSeed();
            // The seed depends only on the player id and date of birth, so the same inputs give
            // the same name.
            Game.instance.Random.SetSeed((playerid + Extensions.GetEpochSeconds(dob)) * 1234 % 32768);
            Dictionary<int, PlayerData> players = Game.instance.g_PlayerData;
            int firstRespawnId = Game.instance.g_player_respawnprofile.firstRespawnPlayerId;

            // Scans up to firstRespawnId ids from a random start, wrapping modulo firstRespawnId,
            // so only ids below it are considered and id 0 is skipped; e.g. with firstRespawnId
            // 1000 and a draw of 2345 the scan runs 345 to 999, then 0 to 344. firstRespawnId must
            // be positive or the modulo throws.
            int candidate = Game.instance.Random.GetRand() % firstRespawnId;
            bool found = false;
            for (int i = 0; i < firstRespawnId; i++)
            {
                // A candidate must exist, share the country, have SpecialChars false and a
                // non-empty forename.
                if (candidate > 0 && PlayerData.PlayerExists(candidate) && players[candidate].CountryDataID == countrydataid && !players[candidate].SpecialChars && players[candidate].Forename != string.Empty)
                {
                    name = name + players[candidate].Forename + ",";
                    found = true;
                    break;
                }
                candidate = (candidate + 1) % firstRespawnId;
            }
            // Falls back to the fixed forename when no player of that country qualifies.
            if (!found)
            {
                name += "John,";
            }

            // Second, independent draw and scan for the surname under the same rules, with its own
            // fallback.
            candidate = Game.instance.Random.GetRand() % firstRespawnId;
            found = false;
            for (int i = 0; i < firstRespawnId; i++)
            {
                if (candidate > 0 && PlayerData.PlayerExists(candidate) && players[candidate].CountryDataID == countrydataid && !players[candidate].SpecialChars && players[candidate].Surname != string.Empty)
                {
                    name = name + players[candidate].Surname + ",";
                    found = true;
                    break;
                }
                candidate = (candidate + 1) % firstRespawnId;
            }
            if (!found)
            {
                name += "Smith,";
            }

            // The trailing 0 is the third comma-separated field of the name string.
            name += "0";
            Game.instance.Random.SetSeed(origSeed);
        }
        else
        {
            int origSeed = Game.instance.Random.GetSeed();
            Game.instance.Random.SetSeed((playerid + Extensions.GetEpochSeconds(dob)) * 1234 % 32768);
            bool found = false;
            do
            {
                // Keeps drawing random entries until one maps through g_playerDataIDLookup to a
                // player with country data ID 42; there is no attempt limit, so the loop ends only
                // once such an entry is drawn.
                int index = Game.instance.Random.GetRand() % Translation.chineseBuildPlayerNames.Count;
                KeyValuePair<int, string> entry = Translation.chineseBuildPlayerNames.ElementAt(index);
                if (Game.instance.g_playerDataIDLookup != null)
                {
                    if (Game.instance.g_playerDataIDLookup.ContainsKey(entry.Key) && PlayerData.GetCountryDataID(Game.instance.g_playerDataIDLookup[entry.Key]) == 42)
                    {
                        name = entry.Value;
                        found = true;
                    }
                }
                else
                {
                    // Without the lookup table the first drawn entry is returned at once, before
                    // the seed restore below.
                    return entry.Value;
                }
            } while (!found);
            Game.instance.Random.SetSeed(origSeed);
        }
        return name;
    }
}
