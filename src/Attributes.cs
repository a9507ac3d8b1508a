/*
 * Builds a player's attribute profile from a position description, rating, potential, age and fan
 * votes, then prepares it for display. The int-id entry points read the player into an
 * AttrPlayerStruct via GetPlayerDataObj, the struct overload settles the description, and
 * SetAttributesByDescription runs SetAttribute once per id in the keeper or outfield list, each on
 * a 1–20 scale weighted by the description's row in attributesByDescription. Those values are
 * scaled to 0–100, fog of war may replace some with -1, and the grouping methods average them into
 * group scores where any hidden member hides the group. Fog of war and the age roll both reseed
 * the shared Game.instance.Random and restore its previous seed afterwards.
 */
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;
using System;
using System.Linq;

public class Attributes
{
    /// <summary>
    /// Compared against the description code, not a rating, in GroupOutfieldAttributes:
    /// descriptions of 40 or more get the forward Attack set.
    /// </summary>
    public const int ATTR_MAX_PLAYER_RATING = 40;
    /// <summary>
    /// Used as an age threshold of 29 in SetAttribute: pace, bravery and leadership react to each
    /// year beyond it.
    /// </summary>
    public const int CONST_ATTRIBUTE_MAX_VALUE = 29;
    /// <summary>
    /// Players rated above 91 have no attributes hidden; 91 is also one of the raw-rating steps in
    /// GetNumberOfVotedAttributesToUse.
    /// </summary>
    public const int FOG_OF_WAR_EFFECT_MAX_RATING = 91;

    /// <summary>
    /// Keeper attribute ids in a fixed order; position idx in this array picks weight idx from the
    /// keeper row (description 1) of attributesByDescription, and the fog-of-war shuffle starts
    /// from this order.
    /// </summary>
    public static int[] allAttributesKeeper = new int[] {
        10, 12, 13, 14, 15, 16,
        1, 4, 5, 6,
        0, 2, 8, 11 };

    /// <summary>
    /// Outfield attribute ids; the position in this array selects the weight from the description's
    /// row, so reordering ids changes which weight each attribute receives.
    /// </summary>
    public static int[] allAttributesOutfield = new int[] {
        10, 11, 12,
        14, 15, 16, 17, 18,
        1, 19, 20, 21,
        4, 5, 6, 25, 27,
        0, 2, 7, 8,
        13, 24, 23, 22 };

    /// <summary>
    /// Type value 0, 1 or 2 per keeper attribute id; the keys are exactly the ids in
    /// allAttributesKeeper.
    /// </summary>
    public static Dictionary<int, int> keeperAttributeTypes = new Dictionary<int, int>()
        {
            { 10, 0 }, { 11, 0 }, { 12, 0 },
            { 13, 0 }, { 14, 0 }, { 15, 0 },
            { 16, 0 }, { 6, 2 }, { 4, 2 },
            { 5, 2 }, { 0, 1 }, { 1, 1 },
            { 2, 1 }, { 8, 1 },
        };

    /// <summary>
    /// Type value 0, 1 or 2 per outfield attribute id; the keys are exactly the ids in
    /// allAttributesOutfield.
    /// </summary>
    public static Dictionary<int, int> outfieldAttributeTypes = new Dictionary<int, int>()
        {
            { 10, 0 }, { 11, 0 }, { 12, 0 },
            { 14, 0 }, { 15, 0 }, { 16, 0 },
            { 17, 0 }, { 18, 0 }, { 19, 0 },
            { 20, 0 }, { 21, 0 }, { 24, 0 },
            { 23, 0 }, { 22, 0 }, { 13, 0 },
            { 6, 2 }, { 4, 2 }, { 25, 2 },
            { 5, 2 }, { 27, 2 }, { 0, 1 },
            { 1, 1 }, { 2, 1 }, { 7, 1 },
            { 8, 1 },
        };

    public static List<int> defenderOnlyAttributes = new List<int>(){ 10, 11, 12, 2 };

    public static List<int> attackerOnlyAttributes = new List<int>(){ 14, 15, 16, 17, 18, 24, 23, 22, 13, 7};

    /// <summary>
    /// Names shared by keepers and outfielders; attributeIdToFullName checks this table first, so
    /// id 7 resolves here even though the outfield table also lists it.
    /// </summary>
    private static Dictionary<int, string> attrConverterBase = new Dictionary<int, string>()
    {
        {0, "attr-aggression"},
        {1, "attr-composure"},
        {2, "attr-concentration"},
        {4, "attr-pace"},
        {5, "attr-strength"},
        {6, "attr-aerialAbility"},
        {7, "attr-flair"},
        {8, "attr-leadership"}
    };

    private static Dictionary<int, string> attrConverterOutfield = new Dictionary<int, string>()
    {
        {7, "attr-flair"},
        {10, "attr-marking"},
        {11, "attr-tackling"},
        {12, "attr-positioning"},
        {13, "attr-creativity"},
        {14, "attr-movement"},
        {15, "attr-finishing"},
        {16, "attr-dribbling"},
        {17, "attr-longshots"},
        {18, "attr-crossing"},
        {19, "attr-control"},
        {20, "attr-longPassing"},
        {21, "attr-passing"},
        {22, "attr-corners"},
        {23, "attr-freekicks"},
        {24, "attr-penalties"},
        {25, "attr-stamina"},
        {27, "attr-workrate"}
    };

    /// <summary>
    /// Keeper names for ids 10–16, which the outfield table maps to different attributes, so the
    /// same id means a different attribute depending on isKeeper.
    /// </summary>
    private static Dictionary<int, string> attrConverterKeeper = new Dictionary<int, string>()
    {
        {10, "attr-commandOfArea"},
        {11, "attr-distribution"},
        {12, "attr-handling"},
        {13, "attr-oneOnOnes"},
        {14, "attr-shotStopping"},
        {15, "attr-positioning"},
        {16, "attr-savingPenalties"}
    };

    /// <summary>
    /// Attribute ids averaged into each keeper group by GroupGKAttributes; an id may count in
    /// several groups, e.g. 12 feeds both Defense and Saving.
    /// </summary>
    public static Dictionary<GroupedGKAttributes, int[]> gkGroupAttributes = new Dictionary<GroupedGKAttributes, int[]>()
        {
            {GroupedGKAttributes.Defense, new int[]{10, 12, 13, 14, 15, 16, 2, 6}},
            {GroupedGKAttributes.Attack, new int[]{11, 19, 20, 21, 22, 23, 24, 25, 26, 27}},
            {GroupedGKAttributes.Saving, new int[] {12, 14, 15, 2, 16}},
            {GroupedGKAttributes.Passing, new int[] {11}},
            {GroupedGKAttributes.OneOnOne, new int[] {13}},
            {GroupedGKAttributes.Aerial, new int[] {6}}
        };

    /// <summary>
    /// Defense and Attack hold one-element placeholders that GroupOutfieldAttributes swaps for a
    /// description-dependent id set whenever desc is not 1; the other groups are used as listed.
    /// </summary>
    public static Dictionary<GroupedOutfieldAttributes, int[]> outfieldGroupAttributes = new Dictionary<GroupedOutfieldAttributes, int[]>()
        {
            {GroupedOutfieldAttributes.Defense, new int[1]},
            {GroupedOutfieldAttributes.Attack, new int[1]},
            {GroupedOutfieldAttributes.Tackling, new int[]{11, 12, 10}},
            {GroupedOutfieldAttributes.Shooting, new int[]{15, 17}},
            {GroupedOutfieldAttributes.Passing, new int[]{21, 1, 20}},
            {GroupedOutfieldAttributes.Pace, new int[]{4}},
            {GroupedOutfieldAttributes.Strength, new int[]{5}},
            {GroupedOutfieldAttributes.Dribbling, new int[]{16, 7}},
        };
    /// <summary>
    /// Weights per description code; the value at index idx scales the attribute at
    /// allAttributesKeeper[idx] for key 1 or allAttributesOutfield[idx] otherwise, before
    /// SetAttribute takes 0.1 or 0.2 off it.
    /// </summary>
    public static Dictionary<int, double[]> attributesByDescription = new Dictionary<int, double[]>()
    {
        // Attributes:
        // 0 = Aggression, 1 = Composure, 2 = Concentration, 4 = Pace, 5 = Strength,
        // 10 = MOA/Marking, 11 = Tackling, 12 = Posi, 13 = Creativity/OnOnes,
        // 14 = MOM/ShotStopping, 15 = Finishing/Posi, 16 = Dribbling/SavingPen,
        // 17 = Long Shots, 18 = Crossing, 19 = Control, 20 = Long Passes, 21 = Passing,
        // 22 = Corners, 23 = Free Kicks, 24 = Penalties, 25 = Stamina, 27 = Work Rate
        {1, new double[] {
                1, 1, 1, 1, 1, 1, 0.9, 0.7, 0.8, 1,
                0.8, 1, 0.5, 1
            } },
        {10, new double[] {
                1,1,1,0.5,0.5,0.5, 0.6,0.6,0.95,0.95, 0.8,0.8,0.7,0.9, 1,0.8,0.8,1,1,0.5,0.5,0.5,0.6,0.6,0.5,0.6
            } },
        {11, new double[] {
                1,1,1,0.6,0.5,0.5, 0.6,0.6,0.95,0.95, 0.8,0.9,0.7,0.8, 1,0.8,0.8,0.9,1, 0.5,0.5,0.6,0.6,0.6,0.5,0.6
            } },
        {12, new double[] {
                1, 1,1,0.8,0.6,0.8, 0.8,0.7,1,1, 0.9,1,0.7,0.8, 0.9,0.8,0.8,0.9,1, 0.6,0.5,0.8,0.7,0.7,0.6,0.7
            } },
        {13, new double[] {
                1,1,1, 0.8,0.6,0.7, 0.7,0.9,0.95,0.95, 0.8,0.9,0.8,0.7, 0.6,0.9,1,0.8,1,
                0.5, 0.5, 0.6,0.7,0.7, 0.6,0.8
            } },
        {14, new double[] {
                0.9,0.9,0.9, 0.9,0.7,0.9, 0.8,1,0.95,0.95, 0.9,0.9,0.9,0.7, 0.6,1,1,0.8,0.9,
                0.6, 0.6,0.8,0.8,0.8, 0.6,0.9
            } },
        {20, new double[] {
                1,1,1, 0.8,0.7,0.7, 0.7,0.7,0.95,0.95, 0.8,0.9,0.8,0.8, 0.6,1,1,1,1,
                0.5, 0.5,0.7,0.7,0.8, 0.6,0.8
            } },
        {21, new double[] {
                0.7,0.9,0.9, 0.9,0.8,0.8, 0.9,0.9,1,1, 1,1,0.7,0.7, 0.7,0.8,0.8,0.8,0.9,0.8
                , 0.5,1,0.8, 0.9,0.7,0.9
            } },
        {22, new double[] {
                 0.8,0.9,0.9, 1,0.9,0.9, 1,0.9,0.95,0.95, 0.9,1,0.8,0.8, 0.8,1,1,0.9,0.8, 0.8,
                 0.5,0.9,0.8, 0.9,0.8,0.8
            } },
        {23, new double[] {
                0.8,0.9,0.9, 0.9,0.9,0.8, 0.9,0.8,0.95,0.95, 0.9,1,0.8,0.7, 0.8,1,1,0.8,0.8,
                0.8, 0.5,0.8,0.8,0.9, 0.8,0.8
            } },
        {24, new double[] {
                0.8,0.8,1,1, 0.9,0.9, 1,0.9,1,1, 1,1,0.7,0.7, 0.7,0.9,0.9,0.7,0.8,
                0.8, 0.5,1,0.8,0.9,  0.8,0.9
            } },
        {25, new double[] {
                0.8,0.9,0.8,0.9, 0.8,0.9,0.9,1, 0.95, 0.95,0.9,0.9,0.8,0.7, 0.6,1,1,0.8,0.7,
                0.8, 0.5,0.9,0.8,0.9, 0.8,0.9
            } },
        {27, new double[] {
                0.6,0.6,0.6,1, 0.9,1, 0.9,1,0.95,0.95, 0.9,0.9,0.9,0.7, 0.6,0.9,0.9,0.6,0.6,1,
                0.5,1,0.8,0.9,0.8,1
            } },
        {28, new double[] {
                0.6,0.6,0.9, 1,0.9,1, 1,0.9,1,1, 1,1,0.7,0.7, 0.7,0.8,0.8,0.6,0.7,1,
                0.5,1,0.8,1,0.8,0.9
            } },
        {40, new double[] {
                0.4,0.4,0.4, 0.9,1,0.8, 0.9,0.7,0.95,0.95, 0.6,0.8,0.7,0.9, 1,0.9,1,0.9,0.8,0.8,
                0.5, 0.7,0.9,0.8, 0.8,0.6
            } },
        {41, new double[] {
                0.3,0.3,0.3, 1,1,0.8, 0.9,0.7,1,1, 0.6,0.8,0.8,0.7, 0.9,0.8,0.8,0.8,0.8,0.8,
                0.5,0.7,1,0.8, 0.9,0.6
            } },
        {42, new double[] {
                0.3,0.3,0.3, 1,1,1, 0.9,0.9,0.95,0.95, 0.7,0.9,0.9,0.7, 0.7,0.9,0.9,0.6,0.6,1,
                0.5,0.9,1,1,  0.8,0.9
            } },
        {43, new double[] {
                0.3,0.3,0.3, 1,1,1, 1,0.9,0.95,0.95, 0.8,1,0.7,0.8, 0.8,0.8,0.9, 0.8,0.8,1,
                0.5, 1,0.9,0.9,0.9,0.8
            } },
        {44, new double[] {
                0.3,0.3,0.3, 1,1,0.9, 0.9,0.9,0.95,0.95, 0.8,0.9,0.8,0.8, 0.9,0.8,1,0.8,0.7,0.8,
                0.5, 0.8,0.9,0.9,0.8,0.8
            } }
    };
    /// <summary>
    /// Looks up the translation key in the shared table first, then in the keeper or outfield table
    /// chosen by isKeeper; an id found in none of them yields the literal "Unknown" rather than a
    /// translated string.
    /// </summary>
    public static string attributeIdToFullName(int attr, bool isKeeper) 
    {
        if (attrConverterBase.ContainsKey(attr)) 
        {
            return Translation.GetText(attrConverterBase[attr]);
        }

        if (isKeeper) 
        {
            if (attrConverterKeeper.ContainsKey(attr)) 
            {
                return Translation.GetText(attrConverterKeeper[attr]);
            }
        } 
        else 
        {
            if (attrConverterOutfield.ContainsKey(attr)) 
            {
                return Translation.GetText(attrConverterOutfield[attr]);
            }
        }

        return "Unknown";
    }

    /// <summary>
    /// Buckets a 0–100 display value: 1–24 red, 25–50 orange, 51–74 yellow, 75–90 dark green, above
    /// 90 green, and negative values such as the -1 fog-of-war marker grey. Exactly 0 matches no
    /// branch and falls through to a default Color32.
    /// </summary>
    public static Color32 getAttributeValueColour(int value) 
    {
        if (value > 0 && value < 25) 
        {
            return Constants.attributeRedColour;
        } 
        else if (value >= 25 && value <= 50) 
        {
            return Constants.attributeOrangeColour;
        } 
        else if (value > 50 && value < 75) 
        {
            return Constants.attributeYellowColour;
        } 
        else if (value >= 75 && value <= 90) 
        {
            return Constants.attributeDarkGreenColour;
        } 
        else if (value > 90) 
        {
            return Constants.attributeGreenColour;
        } 
        else if (value < 0) 
        {
            return Constants.attributeGreyColour;
        }

        return new Color32();
    }

    /// <summary>
    /// Fog of war is switched on only when the caller passes no options; a supplied opts keeps its
    /// own fogofwar flag unless the club check below clears it.
    /// </summary>
    public static PlayerAttributes GetAttributesForDisplay(int playerid, AttrOpts opts = null)
    {
        if (opts == null)
        {
            opts = new AttrOpts();
            opts.SetDefaultAttrOpts();
            opts.fogofwar = true;
        }

        int currClubId = Game.instance.ManagedClub[Game.instance.g_currUser].ClubID;

        // Players of the current user's club, or on loan from it, are shown without fog; this
        // writes to the opts object, so a caller's instance is changed as well.
        if (Player.GetClubID(playerid) == currClubId || (PlayerData.GetOnLoan(playerid) &&
                                                        Transfers.GetLoanPlayerParentClubID(playerid) == currClubId))
        {
            opts.fogofwar = false;
        }

        return SetAttributesForPlayer(playerid, opts);
    }

    /// <summary>
    /// Same pipeline as the display entry point but without turning fog on by default and without
    /// the club check.
    /// </summary>
    public static PlayerAttributes GetAttributesForPlayerSpotlight(int playerid, AttrOpts opts = null)
    {
        if (opts == null)
        {
            opts = new AttrOpts();
            opts.SetDefaultAttrOpts();
        }

        return SetAttributesForPlayer(playerid, opts);
    }

    /// <summary>
    /// Identical in code to the spotlight entry point: default options when none are given, no fog
    /// override and no club check.
    /// </summary>
    public static PlayerAttributes GetAttributesForMatchEngine(int playerid, AttrOpts opts = null)
    {
        if (opts == null)
        {
            opts = new AttrOpts();
            opts.SetDefaultAttrOpts();
        }

        return SetAttributesForPlayer(playerid, opts);
    }

    /// <summary>
    /// Reads the player, computes attributes through the struct overload, then for players in
    /// training adds training and youth boosts to the 0–100 values and rebuilds the 1–20 values and
    /// groups from them.
    /// </summary>
    public static PlayerAttributes SetAttributesForPlayer(int playerid, AttrOpts opts = null)
    {
        // Set the default attributes
        if (opts == null)
        {
            opts = new AttrOpts();
            opts.SetDefaultAttrOpts();
        }

        AttrPlayerStruct playerdata = GetPlayerDataObj(playerid, opts);

        // Scouted players always show the Attack and Defense groups; the flag is set before the
        // struct overload runs, since that is where it is read.
        if (Game.instance.g_PlayersScouted.ContainsKey(playerid))
        {
            opts.alwaysShowAttDef = true;
        }

        // Training players are never fogged, so the additions below never land on a -1 marker.
        if (Game.instance.g_TrainingPlayer.ContainsKey(playerid))
        {
            opts.fogofwar = false;
        }

        PlayerAttributes att = SetAttributesForPlayer(playerdata, opts);

        if (Game.instance.g_TrainingPlayer.ContainsKey(playerid))
        {
            TrainingPlayer trainingPlayer = Game.instance.g_TrainingPlayer[playerid];

            if (opts.playertrainingon)
            {
                // Adds alterations element by element by index; attributeAlterations must be at
                // least as long as attrsDisplay (30 entries) or the indexing throws.
                att.attrsDisplay = att.attrsDisplay.Select((a, i) => a + trainingPlayer.attributeAlterations[i]).ToArray();
            }

            if (opts.youthBoosts)
            {
                att.attrsDisplay = att.attrsDisplay.Select((a, i) => a + trainingPlayer.youthAcademyBoosts[i]).ToArray();
            }
            
            // Recomputes the 1–20 values from the boosted display values, so att.attrs now follows
            // attrsDisplay rather than the raw calculation.
            att.attrs = att.attrsDisplay.Select(i => attributeOutOf20(i)).ToArray();
            // All hidden flags are zero here because fog was switched off for training players, so
            // every group gets its average.
            att.groupedAttrs = GetGroupedPlayerAttributes(att.attrsDisplay.Select(i => (double)i).ToArray(),
                att.attrsDisplay.Select(i => 0).ToArray(), playerdata.desc,
                false);
        }

        return att;
    }

    /// <summary>
    /// Order matters: votes are parsed first, the description is checked and derived, attributes
    /// are computed, then scaled, fogged and grouped.
    /// </summary>
    public static PlayerAttributes SetAttributesForPlayer(AttrPlayerStruct playerdata, AttrOpts opts = null)
    {
        // Set the default attributes
        if (opts == null)
        {
            opts = new AttrOpts();
            opts.SetDefaultAttrOpts();
        }
        
        // Votes are parsed only when enabled, the comma string is non-empty and there is at least
        // one vote; otherwise orderAttrVotes keeps whatever the struct already held.
        if (playerdata.usevotes && playerdata.attrsstr != null && playerdata.attrsstr != String.Empty && playerdata.numvotes != 0)
        {
            playerdata.orderAttrVotes = GetAttributeVotesOrderArray(playerdata.attrsstr);
        }

        // A description that disagrees with the keeper bit of pos (a keeper with desc other than
        // 1, or an outfielder with desc 1) is discarded so it is derived again below.
        if (((playerdata.pos & 1) != 0 && playerdata.desc != 1) ||
            ((playerdata.pos & 1) == 0 && playerdata.desc == 1))
        {
            playerdata.desc = 0;
        }

        if (playerdata.desc == 0)
        {
            // The preferred position wins over the current position when it is set; a prefpos of 0
            // falls back to pos.
            if (playerdata.prefpos != 0)
            {
                playerdata.desc = GetPlayerDescriptionFromPosition(playerdata.prefpos);
            }
            else
            {
                playerdata.desc = GetPlayerDescriptionFromPosition(playerdata.pos);
            }
        }



        // Thirty slots indexed by attribute id; ids that SetAttribute never writes stay 0.
        playerdata.allattributes = new double[30];

        SetAttributesByDescription(playerdata, opts);

        var att = new PlayerAttributes();
        att.attrs = playerdata.allattributes;

        // Scales each 1–20 value by 5 to 0–100, e.g. 12.935 becomes 64.68 and rounds to 65.
        att.attrsDisplay = att.attrs.Select(i => attributeOutOf100(i)).ToArray();
        if (opts.fogofwar)
        {
            att.attrsDisplay = FogOfWarifyAttributes(playerdata.playerid, playerdata.rating,
                (playerdata.pos & 1) != 0, att.attrsDisplay);
        }
        // Groups average the unfogged 0–100 values while hidden flags come from the fogged display
        // array, so a group is either -1 or the true average, never a partial one.
        att.groupedAttrs = GetGroupedPlayerAttributes(att.attrs.Select(attribute => (double)attributeOutOf100(attribute)).ToArray(),
            att.attrsDisplay.Select(i => i == -1 ? 1 : 0).ToArray(), playerdata.desc, opts.alwaysShowAttDef);
        att.desc = playerdata.desc;
        att.orderedAttrsVotes = playerdata.orderAttrVotes;
        // isKeeper comes from the position bit, not from the description.
        att.isKeeper = (playerdata.pos & 1) != 0;

        return att;
    }

    /// <summary>
    /// Marks hidden attributes by writing -1 in place; the passed array itself is modified and also
    /// returned.
    /// </summary>
    public static int[] FogOfWarifyAttributes(int playerid, int playerRating, bool isKeeper, int[] attributes)
    {
        List<int> attributesIdsToRemove = GetAttributesAffectedByFogOfWar(playerid, playerRating, isKeeper);
        foreach(int attId in attributesIdsToRemove)
        {
            attributes[attId] = -1;
        }

        return attributes;
    }

    /// <summary>
    /// Picks which attribute ids to hide. The shuffle is seeded from the game seed plus the player
    /// id, so the same player hides the same ids on every call, and the shared generator gets its
    /// previous seed back at the end.
    /// </summary>
    public static List<int> GetAttributesAffectedByFogOfWar(int playerid, int playerRating, bool isKeeper, float? revealAttributesEffect = null)
    {
        List<int> attributesAffected = new List<int>();
        // Above 91 nothing is hidden; this early return happens before the generator's seed is
        // touched.
        if (playerRating > FOG_OF_WAR_EFFECT_MAX_RATING) return attributesAffected;

        int seed = Game.instance.Seed + playerid;
        int randSeed = Game.instance.Random.GetSeed();
        Game.instance.Random.SetSeed(seed);

        // Clones so the shuffle does not reorder the static lists that index
        // attributesByDescription.
        int[] attributes = isKeeper ? (int[]) allAttributesKeeper.Clone() : (int[]) allAttributesOutfield.Clone();
        attributes.SeededShuffle();

        if (revealAttributesEffect == null)
        {
            // An explicit reveal effect overrides the scouting record; unscouted players get 0,
            // which hides the full share.
            revealAttributesEffect = Game.instance.g_PlayersScouted.ContainsKey(playerid)
                ? Game.instance.g_PlayersScouted[playerid].attributeEffect
                : 0;
        } 

        float affectedPercentage = 1;
        // Below 74 the base share is 1, so every attribute is hidden; from 74 the share falls by
        // 1/18 per point, e.g. rating 83 gives 1 - 9/18 = 0.5.
        if (playerRating >= 74)
        {
            affectedPercentage = 1 - ((playerRating - 74) / 18.0f);
        }

        // Scouting reduces the share proportionally: an effect of 0.5 turns 0.5 into 0.25, and an
        // effect of 1 hides nothing.
        affectedPercentage -= revealAttributesEffect.Value * affectedPercentage;

        // Mathf.Round rounds halves to even: outfield 0.5 × 25 = 12.5 hides 12 ids, keeper 0.25 ×
        // 14 = 3.5 hides 4. The first N shuffled ids are taken.
        int numberOfAffectedAttr = (int)Mathf.Round(affectedPercentage * attributes.Length);
        for (int i = 0; i < numberOfAffectedAttr; i++)
        {
            attributesAffected.Add(attributes[i]);
        }

        Game.instance.Random.SetSeed(randSeed);
        return attributesAffected;
    }

    /// <summary>
    /// Gathers the inputs for the calculation; opts chooses the match-day or normal rating for
    /// opts.date and whether votes are used later.
    /// </summary>
    public static AttrPlayerStruct GetPlayerDataObj(int pid, AttrOpts opts)
    {
        AttrPlayerStruct playerdata = new AttrPlayerStruct();

        playerdata.playerid = pid;
        playerdata.pos = PlayerData.GetPosition(pid);
        playerdata.prefpos = PlayerData.GetPreferredPosition(pid);
        playerdata.desc = PlayerData.GetDescription(pid);
        if (opts.matchdayrating)
        {
            playerdata.rating = Player.GetMatchDayRating(pid, opts.date);
        }
        else
        {
            playerdata.rating = Player.GetRating(pid, opts.date);
        }
        playerdata.potential = PlayerData.GetPotential(pid);
        playerdata.age = Player.GetApproxAge(pid, opts.date);
        playerdata.dob = PlayerData.GetDateOfBirth(pid);
        playerdata.attrsstr = PlayerData.GetAttributesRank(pid);
        playerdata.numvotes = PlayerData.GetAttributesRankVotes(pid);
        playerdata.usevotes = opts.usevotes;

        // Nudges the approximate age up by one for part of the year: a per-player day offset is
        // drawn, and age increases once the current date passes the birthday anniversary for that
        // age plus the offset.
        if (opts.randonage)
        {
            int intialSeed = Game.instance.Random.GetSeed();
            // The seed depends on the game seed, player id and age, so the result is stable for a
            // given player and age; the generator's previous seed is restored after the check.
            int seed = (Game.instance.Seed + pid + playerdata.age) % 32768;
            Game.instance.Random.SetSeed(seed);
            // Average of two draws, each taken modulo 365, used as a day offset after the
            // anniversary.
            int skewage = (Game.instance.Random.GetRand() % 365 + Game.instance.Random.GetRand() % 365) / 2;
            // 31557600 seconds is 365.25 days, so this is the date of birth advanced by age years.
            int dobseconds = playerdata.dob.GetEpochSeconds() + playerdata.age * 31557600;
            if (Game.instance.CurrentDate.GetEpochSeconds() > dobseconds + skewage * 24 * 60 * 60)
            {
                playerdata.age++;
            }
            Game.instance.Random.SetSeed(intialSeed);
        }

        return playerdata;
    }

    /// <summary>
    /// Description 1 selects the keeper groups; every other description uses the outfield groups,
    /// where the description also chooses the Defense and Attack sets.
    /// </summary>
    public static int[] GetGroupedPlayerAttributes(double[] attributes, int[] hiddenAttributes, int playerDesc, bool showAttDef = false)
    {
        int[] groupAttributes;

        if (playerDesc == 1) // Keeper
        {
            groupAttributes = GroupGKAttributes(attributes, hiddenAttributes, showAttDef);
        } 
        else 
        {
            groupAttributes = GroupOutfieldAttributes(attributes, hiddenAttributes, playerDesc, showAttDef);
        }

        return groupAttributes;
    }

    /// <summary>
    /// Converts 1–20 to 0–100; Math.Round rounds halves to even, so 12.5 gives 62.5 and then 62.
    /// </summary>
    public static int attributeOutOf100(double value)
    {
        return (int)Math.Round(value * 5);
    }

    public static double attributeOutOf20(int value)
    {
        return value / 5;
    }

    /// <summary>
    /// Each group's average is stored at the index given by the enum value of its key, and the
    /// result array has one slot per entry in gkGroupAttributes.
    /// </summary>
    private static int[] GroupGKAttributes(double[] attributes, int[] hiddenAttributes, bool showAttDef = false)
    {
        int[] groupedAttributes = new int[gkGroupAttributes.Count];
        foreach (KeyValuePair<GroupedGKAttributes, int[]> groupKvp in gkGroupAttributes)
        {
            GroupedGKAttributes groupAttr = groupKvp.Key;
            int[] attrGroupIndexes = groupKvp.Value;

            bool hiddenGroup = false;
            int indexOnAttrGroupped = (int)groupAttr;
            double groupAttrValue = 0;

            for (int i = 0; i < attrGroupIndexes.Length; i++)
            {
                int attrId = attrGroupIndexes[i];
                double attribute = attributes[attrId];
                groupAttrValue += attribute;

                // One hidden member is enough to hide the whole group.
                if (hiddenAttributes[attrId] > 0)
                {
                    hiddenGroup = true;
                }
            }

            // Scouted players lift hiding for Attack and Defense only; other groups with a hidden
            // member stay -1.
            if ((groupAttr == GroupedGKAttributes.Attack || groupAttr == GroupedGKAttributes.Defense) &&
                showAttDef)
            {
                hiddenGroup = false;
            }

            // Plain average, e.g. Saving with values 60, 70, 80, 50 and 90 gives 350 / 5 = 70.
            groupAttrValue /= attrGroupIndexes.Length;
            groupedAttributes[indexOnAttrGroupped] = hiddenGroup ? -1 : (int) Math.Round(groupAttrValue);
        }

        return groupedAttributes;
    }

    private static int[] GroupOutfieldAttributes(double[] attributes, int[] hiddenAttributes, int desc, bool showAttDef = false)
    {
        int[] groupedAttributes = new int[outfieldGroupAttributes.Count];
        foreach (KeyValuePair<GroupedOutfieldAttributes, int[]> groupKvp in outfieldGroupAttributes)
        {
            GroupedOutfieldAttributes groupAttr = groupKvp.Key;
            int[] attrGroupIndexes = groupKvp.Value;

            bool hiddenGroup = false;
            int indexOnAttrGroupped = (int)groupAttr;
            double groupAttrValue = 0;

            // When desc is not 1 the placeholder arrays are replaced: below 20 Defense also counts
            // aerial ability (6), from 20 upward it leaves it out.
            if (desc != 1 && groupAttr == GroupedOutfieldAttributes.Defense)
            {
                if (desc < 20)
                {
                    attrGroupIndexes = new int[] { 10, 11, 12, 0, 2, 6 };
                }
                else
                {
                    attrGroupIndexes = new int[] { 10, 11, 12, 0, 2 };
                }
            }
            else if (desc != 1 && groupAttr == GroupedOutfieldAttributes.Attack)
            {
                // Descriptions of 40 and above get an Attack set that counts ids 6, 4 and 5; lower
                // ones get a set with ids 18, 20, 21 and 13 instead.
                if (desc >= Attributes.ATTR_MAX_PLAYER_RATING)
                {
                    attrGroupIndexes = new int[] { 14, 15, 16, 17, 19, 1, 7, 6, 4, 5 };
                }
                else
                {
                    attrGroupIndexes = new int[] { 14, 15, 16, 17, 18, 19, 20, 21, 13, 1, 7, 4 };
                }
            }

            for (int i = 0; i < attrGroupIndexes.Length; i++)
            {
                int attrId = attrGroupIndexes[i];
                double attribute = attributes[attrId];
                groupAttrValue += attribute;

                if (hiddenAttributes[attrId] > 0)
                {
                    hiddenGroup = true;
                }
            }

            if ((groupAttr == GroupedOutfieldAttributes.Attack || groupAttr == GroupedOutfieldAttributes.Defense) &&
                showAttDef)
            {
                hiddenGroup = false;
            }

            // Group values are 0–100 averages rounded to int, or -1 when hidden.
            groupAttrValue /= attrGroupIndexes.Length;
            groupedAttributes[indexOnAttrGroupped] = hiddenGroup ? -1 : (int) Math.Round(groupAttrValue);
        }

        return groupedAttributes;
    }

    //returns the attributes ordered from highest to lowest: first value is the attribute id and the second its vote
    //ie. [[4, 0],[0, 26],[2, 27] ... ]
    private static List<int[]> GetAttributeVotesOrderArray(string attrsstr)
    {
        List<int[]> attrVoteOrder = new List<int[]>();
        string[] attrsArray = attrsstr.Split(new char[] { ',' });
        // Every comma field must parse as an int or int.Parse throws; a field's position in the
        // string is the attribute id.
        int[] attrVoteArray = System.Array.ConvertAll<string, int>(attrsArray, int.Parse);
        for (int i = 0; i < attrVoteArray.Length; i++)
        {
            if (attrVoteArray[i] > 0)
            {
                // A positive vote v scores 30 - v, so a vote of 1 ranks highest with 29; zero or
                // negative votes score 0 and sink to the end.
                attrVoteOrder.Add(new int[] { i, 30 - attrVoteArray[i] });
            }
            else
            {
                attrVoteOrder.Add(new int[] { i, 0 });
            }
        }
        // Sorts by score descending; List.Sort is not stable, so ids with equal scores may come
        // out in any order.
        attrVoteOrder.Sort((a, b) => b[1] - a[1]);

        return attrVoteOrder;
    }


    /// <summary>
    /// Maps the position bit mask to a description code by testing groups in a fixed order: the
    /// keeper bit, then the 14 mask, 112, 7168, 896 and 57344; the first group with a set bit
    /// decides, and a mask with none of these bits gives 0.
    /// </summary>
    public static int GetPlayerDescriptionFromPosition(int position)
    {
        int description = 0;

        if ((position & 1) > 0) // GK
        {
            description = 1;
        }
        else if ((position & 14) > 0) // DEF
        {
            // Bit 4 together with 2 or 8 gives 11, e.g. position 6; bit 4 with 16 or 64 also gives
            // 11, and bit 4 alone gives 10.
            if ((position & 4) > 0 && ((position & 2) > 0 || (position & 8) > 0))
            {
                description = 11;
            }
            else if ((position & 4) > 0 && ((position & 16) > 0 || (position & 64) > 0))
            {
                description = 11;
            }
            else if ((position & 4) > 0)
            {
                description = 10;
            }
            else if ((position & 16) > 0 || (position & 64) > 0)
            {
                // Without bit 4, bits 16 or 64 give 14, and bits 2 or 8 give 13.
                description = 14;
            }
            else if ((position & 2) > 0 || (position & 8) > 0)
            {
                description = 13;
            }
            else
            {
                description = 11;
            }
        }
        else if ((position & 112) > 0) // MID
        {
            if ((position & 32) > 0)
            {
                description = 20;
            }
            else if ((position & 16) > 0 || (position & 64) > 0)
            {
                description = 14;
            }
            else
            {
                description = 20;
            }
        }
        else if ((position & 7168) > 0) // MFD
        {
            // Bit 2048 combined with any bit of 57344 gives 43, 2048 alone gives 28, and 1024 or
            // 4096 give 27.
            if ((position & 2048) > 0 &&
                (position & 57344) > 0)
            {
                description = 43;
            }
            else if ((position & 2048) > 0)
            {
                description = 28;
            }
            else if ((position & 1024) > 0 || (position & 4096) > 0)
            {
                description = 27;
            }
            else
            {
                description = 28;
            }
        }
        else if ((position & 896) > 0) // AMD
        {
            if ((position & 256) > 0)
            {
                description = 23;
            }
            else if ((position & 128) > 0 || (position & 512) > 0)
            {
                description = 25;
            }
            else
            {
                description = 23;
            }
        }
        else if ((position & 57344) > 0) // FWD
        {
            // Bits 8192 and 16384 together give 44, 8192 or 32768 otherwise give 42, and 16384
            // alone gives 40.
            if ((position & 8192) > 0 &&
                (position & 16384) > 0 &&
                (position & 8192) > 0)
            {
                description = 44;
            }
            else if ((position & 8192) > 0 ||
                     (position & 32768) > 0)
            {
                description = 42;
            }
            else if ((position & 16384) > 0)
            {
                description = 40;
            }
            else
            {
                description = 44;
            }
        }

        return description;
    }

    /// <summary>
    /// Shifts rating and potential down by 59 with a floor of 1, e.g. 79 becomes 20 and 50 becomes
    /// 1, then computes each attribute from its description weight.
    /// </summary>
    private static void SetAttributesByDescription(AttrPlayerStruct playerdata, AttrOpts opts)
    {
        // Ensure rating/potential is at least 1
        int rating = playerdata.rating - 59;
        if (rating < 1) rating = 1;

        int potential = playerdata.potential - 59;
        if (potential < 1) potential = 1;

        bool ISKEEPER = (playerdata.pos & 1) != 0;

        // Copy carrying the shifted rating and potential, which SetAttribute reads; playerdata
        // keeps the unshifted values.
        AttrPlayerStruct voteattrplayerdata = new AttrPlayerStruct();
        voteattrplayerdata.playerid = playerdata.playerid;
        voteattrplayerdata.pos = playerdata.pos;
        voteattrplayerdata.prefpos = playerdata.prefpos;
        voteattrplayerdata.desc = playerdata.desc;
        voteattrplayerdata.rating = rating;
        voteattrplayerdata.potential = potential;
        voteattrplayerdata.age = playerdata.age;
        voteattrplayerdata.numvotes = playerdata.numvotes;
        voteattrplayerdata.usevotes = playerdata.usevotes;
        voteattrplayerdata.orderAttrVotes = playerdata.orderAttrVotes;

        int[] attributes;
        if (ISKEEPER)
        {
            attributes = allAttributesKeeper;
        }
        else
        {
            attributes = allAttributesOutfield;
        }

        // Vote budget comes from potential; topAttsLow is a third of it, e.g. 4 gives round(1.33)
        // = 1. Only votes ranked within topAttsLow get the largest bonus in SetAttribute.
        int topAttributesCount = GetNumberOfVotedAttributesToUse(potential, playerdata.desc);
        int topAttsLow = (int) System.Math.Round((double) topAttributesCount/3);
        int attr;
        int[] attrVotePosition = new int[30];
        if (playerdata.usevotes)
        {
            if (playerdata.numvotes > 0 && playerdata.orderAttrVotes.Count > 0)
            {
                // Records the 1-based vote rank for the first topAttributesCount ids with a
                // positive score; 0 in attrVotePosition means the id gets no vote treatment.
                for (int i = 0; i < topAttributesCount; i++)
                {
                    if (playerdata.orderAttrVotes[i][1] > 0)
                    {
                        attr = playerdata.orderAttrVotes[i][0];
                        attrVotePosition[attr] = i + 1;
                    }
                }
            }
        }

        for (int idx = 0; idx < attributes.Length; idx++)
        {
            attr = attributes[idx];
            // The weight at idx in the description row pairs with the id at the same idx in the
            // list; results are written into playerdata.allattributes by id.
            SetAttribute(playerdata.allattributes, attr, attributesByDescription[playerdata.desc][idx], voteattrplayerdata,
                topAttsLow, attrVotePosition, opts.donotround);
        }
    }
    
    /// <summary>
    /// Takes the shifted value (rating - 59) and adds 59 back, so the thresholds read in raw rating
    /// points; e.g. shifted 27 is 86, which gives 6.
    /// </summary>
    public static int GetNumberOfVotedAttributesToUse(int playerrating, int desc)
    {
        int topAttributesCount = 0;
        playerrating += 59;
        if (playerrating < 70) { topAttributesCount = 1; }
        else if (playerrating < 75) { topAttributesCount = 2; }
        else if (playerrating < 77) { topAttributesCount = 3; }
        else if (playerrating < 79) { topAttributesCount = 4; }
        else if (playerrating < 85) { topAttributesCount = 5; }
        else if (playerrating < 88) { topAttributesCount = 6; }
        else if (playerrating < 90) { topAttributesCount = 7; }
        else if (playerrating == 90) { topAttributesCount = 8; }
        else if (playerrating == FOG_OF_WAR_EFFECT_MAX_RATING) { topAttributesCount = 8; }
        else if (playerrating == 92) { topAttributesCount = 9; }
        else if (playerrating == 93) { topAttributesCount = 9; }
        else if (playerrating == 94) { topAttributesCount = 10; }
        else if (playerrating == 95) { topAttributesCount = 11; }
        else if (playerrating == 96) { topAttributesCount = 12; }
        else if (playerrating == 97) { topAttributesCount = 13; }
        else { topAttributesCount = 14; }

        // Keepers get half, rounded up (6 becomes 3); descriptions below 20 get 66% rounded up (6
        // becomes ceil(3.96) = 4); others keep the full count.
        if (desc == 1)
        {
            topAttributesCount = (int)System.Math.Ceiling((double)topAttributesCount/2);
        }
        else if (desc < 20)
        {
            topAttributesCount = (int)System.Math.Ceiling((double)topAttributesCount*0.66);
        }
        return topAttributesCount;
    }

    /// <summary>
    /// Computes one attribute on a 1–20 scale from its description weight (attrrank), the shifted
    /// rating, potential, age and vote rank, and writes it to attributes[attrid].
    /// numberOfTopAttributes receives topAttsLow from the caller.
    /// </summary>
    private static void SetAttribute(double[] attributes, int attrid, double attrrank, AttrPlayerStruct playerdata, int numberOfTopAttributes, int[] attrVoteOrder, bool doNotRound)
    {
        // Rounding of the base value is decided by the captured doNotRound flag; skews applied
        // afterwards are never rounded here.
        Func<double, bool, double> getFinalAttributeValue = (value, noNotRound) =>
            {
                if (doNotRound)
                {
                    return value;
                }
                else
                {
                    return Math.Round(value);
                }
            };

        int rating = playerdata.rating;
        int age = playerdata.age;
        bool isKeeper = (playerdata.pos & 1) != 0;

        int potential = playerdata.potential;

        // Type 0 attributes lose 0.2 from their weight, others 0.1, e.g. a weight of 1.0 becomes
        // 0.8 or 0.9.
        attrrank = AttributesFunctions.GetAttributeType(attrid, isKeeper) == 0 ? attrrank - 0.2 : attrrank - 0.1;
        int physicalBasis = 0;
        int mentalBasis = 0;
        double topAttributesAdj = attrrank;
        double votedAttributesAdj = 0.0;
        
        // The basis for physical and mental attributes rises with the shifted rating: 39 or more
        // (raw 98 or more) gives 19, 37–38 gives 18, anything lower 17.
        if (rating >= 39)
        {
            physicalBasis = 19;
            mentalBasis = 19;
        }
        else if (rating >= 37)
        {
            physicalBasis = 18;
            mentalBasis = 18;
        }
        else
        {
            physicalBasis = 17;
            mentalBasis = 17;
        }

        int attrPosition = 0;
        if (playerdata.usevotes)
        {
            if (playerdata.numvotes > 0)
            {
                attrPosition = attrVoteOrder[attrid];
            }
        }

        // A voted attribute is lifted: within numberOfTopAttributes to at least 1.0 for the basis
        // factor and 0.9 for the rank weight, otherwise to 0.9 and 0.8, never lowering a higher
        // existing weight; the physical basis also gains 2.
        if (attrPosition != 0)
        {
            if (attrPosition <= numberOfTopAttributes)
            {
                topAttributesAdj = 1.0;
            }
            else
            {
                topAttributesAdj = 0.9;
            }

            if (topAttributesAdj < attrrank)
            {
                topAttributesAdj = attrrank;
            }
            physicalBasis += 2;

            if (attrPosition != 0 && attrPosition <= numberOfTopAttributes)
            {
                votedAttributesAdj = 0.9;
            }
            else
            {
                votedAttributesAdj = 0.8;
            }

            if (votedAttributesAdj > attrrank)
            {
                attrrank = votedAttributesAdj;
            }
        }

        if (isKeeper)
        {
            switch (attrid)
            {
                default:
                    // Skill attributes use weight × rating / 2 plus a bonus of 3 for top-ranked
                    // votes, 2 for other votes and 1 without a vote; e.g. weight 0.8 at shifted
                    // rating 20 gives 8 + 1 = 9.
                    if (attrPosition != 0)
                    {
                        if (attrPosition <= numberOfTopAttributes)
                        {
                            attributes[attrid] = getFinalAttributeValue(attrrank*((double) rating/40d*20d), doNotRound) + 3;
                        }
                        else
                        {
                            attributes[attrid] = getFinalAttributeValue(attrrank*((double) rating/40d*20d), doNotRound) + 2;
                        }
                    }
                    else
                    {
                        attributes[attrid] = getFinalAttributeValue(attrrank*((double) rating/40d*20d), doNotRound) + 1;
                    }
                    break;
                case 4: // Pace
                    // Pace starts at weight × physical basis, then loses a rating skew of up to 4
                    // plus 0.3 per year under 18 and per year over 29; e.g. 0.9 × 17 = 15.3 rounds
                    // to 15, minus about 2.06 at rating 20, leaves 12.94 at age 25.
                    attributes[attrid] = getFinalAttributeValue(topAttributesAdj*physicalBasis, doNotRound);

                    attributes[attrid] -= SkewAttributeOnRating(rating, 4);
                    attributes[attrid] -= SkewAttributeOnAge(age, 18, 0.30);
                    attributes[attrid] -= SkewAttributeOnAge(CONST_ATTRIBUTE_MAX_VALUE, age, 0.30);
                    break;
                case 5: // Strength
                    // Strength loses the same rating skew plus 0.3 per year under 22 and per year
                    // over 34.
                    attributes[attrid] = getFinalAttributeValue(topAttributesAdj*physicalBasis, doNotRound);

                    attributes[attrid] -= SkewAttributeOnRating(rating, 4);
                    attributes[attrid] -= SkewAttributeOnAge(age, 22, 0.30);
                    attributes[attrid] -= SkewAttributeOnAge(34, age, 0.30);
                    break;
                case 6: // AerialAbil
                    attributes[attrid] = getFinalAttributeValue(topAttributesAdj*physicalBasis, doNotRound);

                    attributes[attrid] -= SkewAttributeOnRating(rating, 8);
                    break;

                case 0: // Aggresion
                    attributes[attrid] = getFinalAttributeValue(topAttributesAdj*mentalBasis, doNotRound);

                    attributes[attrid] -= SkewAttributeOnRating(rating, 4);
                    break;
                case 2: // Concentration
                    attributes[attrid] = getFinalAttributeValue(topAttributesAdj*mentalBasis, doNotRound);

                    attributes[attrid] -= SkewAttributeOnRating(rating, 7);
                    break;
                case 3: // Bravery
                    if (attrPosition != 0)
                    {
                        attributes[attrid] = getFinalAttributeValue(topAttributesAdj*mentalBasis, doNotRound);
                    }
                    else
                    {
                        attributes[attrid] = getFinalAttributeValue((((double)potential/40)*mentalBasis), doNotRound);
                    }

                    attributes[attrid] -= SkewAttributeOnRating(rating, 6);
                    attributes[attrid] -= SkewAttributeOnAge(CONST_ATTRIBUTE_MAX_VALUE, age, 0.50);
                    break;
                case 7: // Flair
                    attributes[attrid] = getFinalAttributeValue(topAttributesAdj*mentalBasis, doNotRound);

                    attributes[attrid] -= SkewAttributeOnRating(rating, 10);
                    break;
                case 8: // Leadership
                    if (attrPosition != 0)
                    {
                        attributes[attrid] = getFinalAttributeValue(topAttributesAdj*mentalBasis, doNotRound);
                    }
                    else
                    {
                        // Without a vote, leadership mixes rating and potential and adds 0.75 per
                        // year over 29; e.g. rating 20, potential 27, age 31 gives 5.5 + 4.725 +
                        // 1.5 = 11.725, rounded to 12.
                        int dage = 0;
                        if (age > CONST_ATTRIBUTE_MAX_VALUE)
                            dage = age - CONST_ATTRIBUTE_MAX_VALUE;

                        attributes[attrid] = getFinalAttributeValue((((rating/40d*20d)*0.55) + ((potential/40d*20d)*0.35) + (dage*0.75)), doNotRound);
                    }

                    break;

                case 9:
                    attributes[attrid] = getFinalAttributeValue(topAttributesAdj*mentalBasis, doNotRound);

                    attributes[attrid] -= SkewAttributeOnRating(rating, 6);
                    break;
                case 11:
                    attributes[attrid] = getFinalAttributeValue(topAttributesAdj*mentalBasis, doNotRound);

                    attributes[attrid] -= SkewAttributeOnRating(rating, 10);
                    break;
            }
        }
        else // Outfielders
        {
            switch (attrid)
            {
                default:
                    // Same skill formula and vote bonuses as for keepers.
                    if (attrPosition != 0)
                    {
                        if (attrPosition <= numberOfTopAttributes)
                        {
                            attributes[attrid] = getFinalAttributeValue(attrrank*((double) rating/40d*20d), doNotRound) + 3;
                        }
                        else
                        {
                            attributes[attrid] = getFinalAttributeValue(attrrank*((double) rating/40d*20d), doNotRound) + 2;
                        }
                    }
                    else
                    {
                        attributes[attrid] = getFinalAttributeValue(attrrank*((double) rating/40d*20d), doNotRound) + 1;
                    }
                    break;
                case 5: // Strength
                    attributes[attrid] = getFinalAttributeValue(topAttributesAdj*physicalBasis, doNotRound);

                    attributes[attrid] -= SkewAttributeOnRating(rating, 4);
                    attributes[attrid] -= SkewAttributeOnAge(age, 22, 0.30);
                    attributes[attrid] -= SkewAttributeOnAge(34, age, 0.30);
                    break;
                case 4: // Pace
                    attributes[attrid] = getFinalAttributeValue(topAttributesAdj*physicalBasis, doNotRound);

                    attributes[attrid] -= SkewAttributeOnRating(rating, 4);
                    attributes[attrid] -= SkewAttributeOnAge(age, 18, 0.30);
                    attributes[attrid] -= SkewAttributeOnAge(CONST_ATTRIBUTE_MAX_VALUE, age, 0.30);
                    break;
                case 6: // AerialAbil
                    attributes[attrid] = getFinalAttributeValue(topAttributesAdj*physicalBasis, doNotRound);

                    attributes[attrid] -= SkewAttributeOnRating(rating, 8);
                    break;
                case 25: // Stamina
                    // Stamina loses 0.3 per year under 18 and per year over 32, on top of a rating
                    // skew of up to 4.
                    attributes[attrid] = getFinalAttributeValue(topAttributesAdj*physicalBasis, doNotRound);

                    attributes[attrid] -= SkewAttributeOnRating(rating, 4);
                    attributes[attrid] -= SkewAttributeOnAge(age, 18, 0.30);
                    attributes[attrid] -= SkewAttributeOnAge(32, age, 0.30);
                    break;
                case 27: // WorkRate
                    // Work rate has no youth penalty; it loses 0.3 per year over 30 on top of a
                    // rating skew of up to 4.
                    attributes[attrid] = getFinalAttributeValue(topAttributesAdj*physicalBasis, doNotRound);

                    attributes[attrid] -= SkewAttributeOnRating(rating, 4);
                    attributes[attrid] -= SkewAttributeOnAge(30, age, 0.30);
                    break;
                case 0: // Aggresion
                    // Outfield aggression has no rating skew, only 0.5 off per year over 34.
                    attributes[attrid] = getFinalAttributeValue(topAttributesAdj*mentalBasis, doNotRound);
                    attributes[attrid] -= SkewAttributeOnAge(34, age, 0.50);
                    break;
                case 2: // Concentration
                    attributes[attrid] = getFinalAttributeValue(topAttributesAdj*mentalBasis, doNotRound);

                    attributes[attrid] -= SkewAttributeOnRating(rating, 4);
                    break;
                case 3: // Bravery
                    if (attrPosition != 0)
                    {
                        attributes[attrid] = getFinalAttributeValue(topAttributesAdj*mentalBasis, doNotRound);
                    }
                    else
                    {
                        attributes[attrid] = getFinalAttributeValue((((double)potential / 40) * mentalBasis), doNotRound);
                    }

                    attributes[attrid] -= SkewAttributeOnRating(rating, 6);
                    attributes[attrid] -= SkewAttributeOnAge(CONST_ATTRIBUTE_MAX_VALUE, age, 0.50);
                    break;
                case 7: // Flair
                    attributes[attrid] = getFinalAttributeValue(topAttributesAdj*mentalBasis, doNotRound);

                    attributes[attrid] -= SkewAttributeOnRating(rating, 10);
                    break;
                case 8: // Leadership
                    if (attrPosition != 0)
                    {
                        attributes[attrid] = getFinalAttributeValue(topAttributesAdj*mentalBasis, doNotRound);
                    }
                    else
                    {
                        int dage = 0;
                        if (age > CONST_ATTRIBUTE_MAX_VALUE)
                            dage = age - CONST_ATTRIBUTE_MAX_VALUE;

                        attributes[attrid] = getFinalAttributeValue((((rating / 40d * 20d) * 0.55) + ((potential / 40d * 20d) * 0.35) + (dage * 0.75)), doNotRound);
                    }
                    break;
                case 9:
                    attributes[attrid] = getFinalAttributeValue(topAttributesAdj*mentalBasis, doNotRound);

                    attributes[attrid] -= SkewAttributeOnRating(rating, 6);
                    break;
                case 13: // Creativity or One On Ones
                    attributes[attrid] = getFinalAttributeValue(topAttributesAdj*mentalBasis, doNotRound);

                    attributes[attrid] -= SkewAttributeOnRating(rating, 10);
                    break;
                case 24: // Penalties
                    attributes[attrid] = getFinalAttributeValue(topAttributesAdj*mentalBasis, doNotRound);

                    attributes[attrid] -= SkewAttributeOnRating(rating, 10);
                    break;
                case 23: // Free Kicks
                    attributes[attrid] = getFinalAttributeValue(topAttributesAdj*mentalBasis, doNotRound);

                    attributes[attrid] -= SkewAttributeOnRating(rating, 10);
                    break;
                case 26:
                    attributes[attrid] = getFinalAttributeValue(topAttributesAdj*mentalBasis, doNotRound);

                    attributes[attrid] -= SkewAttributeOnRating(rating, 10);
                    break;
            }
        }

        // Final clamp to 1–20; values that went through skews keep their fractions, which
        // attributeOutOf100 later rounds.
        if (attributes[attrid] > 20)
            attributes[attrid] = 20;
        else if (attributes[attrid] < 1)
            attributes[attrid] = 1;
    }

    /// <summary>
    /// Default skew range: the full deduction at shifted rating 5 or below, nothing above 36.
    /// </summary>
    private static double SkewAttributeOnRating(double rating, int maxdeduction)
    {
        double start = 5;
        double end = 36;
        
        return SkewAttributeOnRating(rating, maxdeduction, start, end);
    }

    /// <summary>
    /// Linear between start and end, e.g. rating 20 with maxdeduction 10 gives 10 - (15 / 31) × 10
    /// ≈ 5.16.
    /// </summary>
    private static double SkewAttributeOnRating(double rating, int maxdeduction, double start, double end)
    {
        if (rating > start)
        {
            if (rating > end)
            {
                return 0;
            }
            else
            {
                return maxdeduction - ((rating - start)/(end - start))*maxdeduction;
            }
        }
        else
        {
            return maxdeduction;
        }
    }

    /// <summary>
    /// Returns detriment for each year by which end exceeds start, else 0; callers pass (age,
    /// limit) for a youth penalty and (limit, age) for an ageing one, e.g. (29, 32, 0.3) gives 0.9.
    /// </summary>
    private static double SkewAttributeOnAge(int start, int end, double detriment)
    {
        int dage = end - start;
        double attr_d = 0;
        if (dage > 0)
        {
            attr_d = (dage*detriment);
        }

        return attr_d;
    }
}
