/*
 * Holds a fixed table of injury types keyed by int and answers lookups on it for a match engine.
 * Each cInjuredPart row stores a recovery range in days, a severity, and cause, height and
 * direction codes whose values match the causes, height and direction dictionaries. Callers pick
 * candidate keys by recovery length or by a filter callback. They then use soccerEngine's random
 * source to choose one key and roll a duration from its range, and the severity tests decide
 * follow-up handling. heightToBodyArea turns a contact height into one of the height codes so it
 * can be compared with the rows.
 */
using System.Collections.Generic;
using UnityEngine;

public class cInjuries
{
   /// <summary>
   /// Random source for getTestInjury and getDuration; both dereference it, so it must be assigned
   /// before either is called.
   /// </summary>
   public cSoccerEngine soccerEngine;
   
   /// <summary>
   /// Codes for what set off an injury, matched against cInjuredPart.cause; 0 is ANY.
   /// </summary>
   public Dictionary<string, int> causes = new Dictionary<string, int>(){
     {"ANY", 0},
     {"CHALLENGE", 1},
     {"RUN", 2}
   };
   
   /// <summary>
   /// Body-height codes ordered from ground to head; heightToBodyArea returns these values and rows
   /// store them in cInjuredPart.height, so the two must stay in step if they are renumbered.
   /// </summary>
   public Dictionary<string, int> height = new Dictionary<string, int>(){
     {"NONE", 0},
     {"FOOT", 1},
     {"LOWLEG", 2},
     {"HIGHLEG", 3},
     {"BODY", 4},
     {"HEAD", 5}
   };

    /// <summary>
    /// Codes for cInjuredPart.direction; 0 is ANY.
    /// </summary>
    public Dictionary<string, int> direction = new Dictionary<string, int>(){
      {"ANY", 0},
      {"FRONT", 1},
      {"BACK", 2}
    };
   
   /// <summary>
   /// Injury table keyed by a unique int; the string id is only a label and repeats, e.g.
   /// torn-hamstring under 117, 131, 401 and 501. Arguments run id, minDays, maxDays, severity,
   /// cause, height, direction, so entry 100 reads 1 to 5 days, severity 1, CHALLENGE, FOOT, BACK.
   /// From 200 up the hundreds digit mostly matches the severity, but 206 has severity 1.
   /// </summary>
   public Dictionary<int, cInjuredPart> data = new Dictionary<int, cInjuredPart>()
	{
		{100, new cInjuredPart("bruised-heel", 1, 5, 1, 1, 1, 2)},
		{101, new cInjuredPart("bruised-foot", 1, 5, 1, 1, 1, 0)},
		{102, new cInjuredPart("bruised-shin", 1, 5, 1, 1, 2, 1)},
		{103, new cInjuredPart("bruised-thigh", 1, 5, 1, 1, 3, 1)},
		{104, new cInjuredPart("foot-injury", 1, 5, 1, 0, 1, 0)},
		{105, new cInjuredPart("shin-injury", 1, 5, 1, 1, 2, 1)},
		{106, new cInjuredPart("ankle-injury", 1, 6, 1, 1, 1, 0)},
		{107, new cInjuredPart("swollen-ankle", 1, 5, 1, 1, 1, 0)},
		{108, new cInjuredPart("bruised-ribs", 1, 5, 1, 1, 4, 1)},
		{109, new cInjuredPart("arm-injury", 1, 5, 1, 1, 4, 1)},
		{110, new cInjuredPart("dead-leg", 1, 5, 1, 1, 3, 1)},
		{111, new cInjuredPart("head-injury", 1, 5, 1, 1, 5, 0)},
		{112, new cInjuredPart("tight-hamstring", 2, 3, 1, 2, 3, 2)},
		{113, new cInjuredPart("strained-hamstring", 15, 28, 3, 0, 1, 0)},
		{114, new cInjuredPart("thigh-strain", 15, 28, 3, 0, 1, 0)},
		{115, new cInjuredPart("groin-strain", 15, 28, 3, 0, 1, 0)},
		{116, new cInjuredPart("shoulder-injury", 15, 21, 3, 0, 1, 0)},
		{117, new cInjuredPart("torn-hamstring", 29, 56, 4, 0, 1, 0)},
		{118, new cInjuredPart("torn-calf-muscle", 29, 56, 4, 0, 1, 0)},
		{119, new cInjuredPart("torn-groin", 29, 56, 4, 0, 1, 0)},
		{120, new cInjuredPart("torn-ankle-ligament", 29, 56, 4, 0, 1, 0)},
		{121, new cInjuredPart("back-injury", 29, 56, 4, 0, 1, 0)},
		{122, new cInjuredPart("fractured-collarbone", 29, 56, 4, 0, 1, 0)},
		{123, new cInjuredPart("broken-toe", 29, 56, 4, 0, 1, 0)},
		{124, new cInjuredPart("broken-metatarsal", 29, 56, 4, 0, 1, 0)},
		{125, new cInjuredPart("knee-injury", 29, 48, 4, 0, 1, 0)},
		{126, new cInjuredPart("knee-fracture", 29, 48, 4, 0, 1, 0)},
		{127, new cInjuredPart("broken-arm", 29, 56, 4, 0, 1, 0)},
		{128, new cInjuredPart("achilles-tendonitis", 29, 56, 4, 0, 1, 0)},
		{129, new cInjuredPart("damaged-knee-cartilage", 29, 56, 4, 0, 1, 0)},
		{130, new cInjuredPart("torn-achilles-tendon", 57, 84, 5, 0, 1, 0)},
		{131, new cInjuredPart("torn-hamstring", 57, 84, 5, 0, 1, 0)},
		{132, new cInjuredPart("torn-calf-muscle", 57, 84, 5, 0, 1, 0)},
		{133, new cInjuredPart("torn-tendon", 57, 84, 5, 0, 1, 0)},
		{134, new cInjuredPart("torn-knee-ligament", 57, 84, 5, 0, 1, 0)},
		{135, new cInjuredPart("torn-cruciate-ligament", 57, 84, 5, 0, 1, 0)},
		{136, new cInjuredPart("broken-foot", 57, 84, 5, 0, 1, 0)},
		{137, new cInjuredPart("broken-shin-bone", 57, 84, 5, 0, 1, 0)},
		{138, new cInjuredPart("broken-metatarsal", 57, 84, 5, 0, 1, 0)},
		{139, new cInjuredPart("broken-ankle", 57, 84, 5, 0, 1, 0)},
		{140, new cInjuredPart("broken-leg", 57, 84, 5, 0, 1, 0)},
		{141, new cInjuredPart("damaged-cartilage-in-knee", 57, 84, 5, 0, 1, 0)},
		{142, new cInjuredPart("slipped-disc", 57, 84, 5, 0, 1, 0)},
		{143, new cInjuredPart("damaged-cruciate-ligament", 57, 84, 5, 0, 1, 0)},
		{144, new cInjuredPart("hernia", 57, 84, 5, 0, 1, 0)},
		{145, new cInjuredPart("concussion", 2, 3, 1, 0, 1, 0)},
		{146, new cInjuredPart("head-injury", 3, 3, 1, 0, 1, 0)},
		{147, new cInjuredPart("head-injury", 9, 10, 2, 0, 1, 0)},
		{148, new cInjuredPart("fractured-cheekbone", 25, 32, 4, 0, 1, 0)},
		{149, new cInjuredPart("tight-hamstring", 2, 3, 1, 0, 1, 0)},
		{150, new cInjuredPart("ankle-injury", 4, 6, 2, 0, 1, 0)},
		
		
		{200, new cInjuredPart("foot-injury", 6, 14, 2, 0, 1, 0)},
		{201, new cInjuredPart("shin-injury", 6, 14, 2, 1, 2, 1)},
		{202, new cInjuredPart("ankle-injury", 4, 6, 2, 1, 1, 0)},
		{203, new cInjuredPart("twisted-ankle", 6, 14, 2, 0, 1, 0)},
		{204, new cInjuredPart("sprained-ankle", 6, 14, 2, 0, 1, 0)},
		{205, new cInjuredPart("head-injury", 6, 15, 2, 1, 5, 0)},
		{206, new cInjuredPart("tight-hamstring", 2, 3, 1, 2, 3, 2)},
		
		
		{300, new cInjuredPart("pulled-calf-muscle", 15, 28, 3, 2, 3, 1)},
		{301, new cInjuredPart("strained-hamstring", 15, 28, 3, 2, 3, 2)},
		{302, new cInjuredPart("thigh-strain", 15, 28, 3, 2, 3, 1)},
		{303, new cInjuredPart("groin-strain", 15, 28, 3, 2, 3, 0)},
		{304, new cInjuredPart("shoulder-injury", 15, 21, 3, 1, 4, 0)},
		{305, new cInjuredPart("foot-injury", 5, 15, 3, 0, 1, 0)},
		{306, new cInjuredPart("shin-injury", 5, 15, 3, 1, 2, 1)},
		{307, new cInjuredPart("ankle-injury", 5, 15, 3, 1, 1, 0)},
		{308, new cInjuredPart("leg-muscle-injury", 5, 15, 3, 1, 3, 0)},
		
		
		{400, new cInjuredPart("fractured-cheekbone", 25, 32, 4, 1, 5, 1)},
		{401, new cInjuredPart("torn-hamstring", 29, 56, 4, 2, 3, 2)},
		{402, new cInjuredPart("torn-calf-muscle", 29, 56, 4, 2, 3, 1)},
		{403, new cInjuredPart("torn-groin", 29, 56, 4, 2, 3, 0)},
		{404, new cInjuredPart("torn-ankle-ligament", 29, 56, 4, 2, 1, 2)},
		{405, new cInjuredPart("back-injury", 29, 56, 4, 1, 4, 2)},
		{406, new cInjuredPart("fractured-collarbone", 29, 56, 4, 1, 5, 0)},
		{407, new cInjuredPart("broken-toe", 29, 56, 4, 1, 1, 1)},
		{408, new cInjuredPart("broken-metatarsal", 29, 56, 4, 1, 1, 0)},
		{409, new cInjuredPart("knee-injury", 29, 48, 4, 1, 2, 1)},
		{410, new cInjuredPart("knee-fracture", 29, 48, 4, 1, 2, 1)},
		{411, new cInjuredPart("broken-arm", 29, 56, 4, 1, 4, 0)},
		{412, new cInjuredPart("achilles-tendonitis", 29, 56, 4, 2, 1, 2)},
		{413, new cInjuredPart("damaged-knee-cartilage", 29, 56, 4, 1, 2, 0)},
		
		
		{500, new cInjuredPart("torn-achilles-tendon", 57, 84, 5, 2, 1, 2)},
		{501, new cInjuredPart("torn-hamstring", 57, 84, 5, 2, 3, 2)},
		{502, new cInjuredPart("torn-calf-muscle", 57, 84, 5, 2, 3, 1)},
		{503, new cInjuredPart("torn-tendon", 57, 84, 5, 2, 1, 2)},
		{504, new cInjuredPart("torn-knee-ligament", 57, 84, 5, 2, 2, 0)},
		{505, new cInjuredPart("torn-cruciate-ligament", 57, 84, 5, 2, 1, 0)},
		{506, new cInjuredPart("broken-foot", 57, 84, 5, 1, 1, 0)},
		{507, new cInjuredPart("broken-shin-bone", 57, 84, 5, 1, 2, 1)},
		{508, new cInjuredPart("broken-metatarsal", 57, 84, 5, 1, 1, 0)},
		{509, new cInjuredPart("broken-ankle", 57, 84, 5, 1, 1, 0)},
		{510, new cInjuredPart("broken-leg", 57, 84, 5, 1, 2, 0)},
		{511, new cInjuredPart("damaged-cartilage-in-knee", 57, 84, 5, 0, 3, 0)},
		{512, new cInjuredPart("slipped-disc", 57, 84, 5, 1, 4, 2)},
		{523, new cInjuredPart("damaged-cruciate-ligament", 57, 84, 5, 1, 1, 0)}
	};

	/// <summary>
	/// One injury type as stored in data and dataStatic; its fields are public and can be changed
	/// by any holder of the row.
	/// </summary>
	public class cInjuredPart
	{
		public string id;
		/// <summary>
		/// Lower bound of recovery days: inclusive in getInjuryIDsFromLength and passed first to
		/// rand.minMax in getDuration.
		/// </summary>
		public int minDays;
		/// <summary>
		/// Upper bound of recovery days, also inclusive; no row in the table goes above 84.
		/// </summary>
		public int maxDays;
		/// <summary>
		/// Severity 1 to 5 in the table; needsPhysio treats anything above 1 as needing the physio,
		/// while needsMedics and isMatchEnding react at 4 and above.
		/// </summary>
		public int severity;
		/// <summary>
		/// A value from causes.
		/// </summary>
		public int cause;
		/// <summary>
		/// A value from height, the same codes heightToBodyArea returns.
		/// </summary>
		public int height;
		/// <summary>
		/// A value from direction.
		/// </summary>
		public int direction;

		/// <summary>
		/// Defaults give cause ANY (0), height FOOT (1) and direction ANY (0); all values are
		/// stored exactly as given.
		/// </summary>
		public cInjuredPart(string id, int minDays, int maxDays, int severity, int cause = 0, int height = 1, int direction = 0)
		{
			this.id = id;
			this.minDays = minDays;
			this.maxDays = maxDays;
			this.severity = severity;
			this.cause = cause;
			this.height = height;
			this.direction = direction;
		}
	}
	/// <summary>
	/// Returns keys of every row whose inclusive minDays to maxDays range contains length. E.g.
	/// length 3 matches rows 100 to 111 (1 to 5, or 1 to 6 for 106), 112, 145, 149 and 206 (2 to 3)
	/// and 146 (3 to 3). Length 0, or anything above 84, gives an empty list.
	/// </summary>
	public List<int> getInjuryIDsFromLength(int length)
	{
		List<int> results = new List<int>();
		foreach(KeyValuePair<int, cInjuredPart> kvp in data)
		{
			cInjuredPart ci = kvp.Value;
			if(length >= ci.minDays && length <= ci.maxDays)
			{
				results.Add(kvp.Key);
			}
		}
		return results;
	}

	/// <summary>
	/// Predicate for filter; obj carries one caller-supplied argument, the same object for every
	/// row.
	/// </summary>
	public delegate bool injuryFilterCallback(cInjuredPart inf, object obj);

	/// <summary>
	/// Runs callback once per row of data and collects the keys it accepts; when nothing matches it
	/// returns an empty list, not null.
	/// </summary>
	public List<int> filter(injuryFilterCallback callback, object obj)
	{
		List<int> filteredValues = new List<int>();
		foreach(KeyValuePair<int, cInjuredPart> kvp in data)
		{
			cInjuredPart ci = kvp.Value;
			if(callback(ci, obj))
			{
				filteredValues.Add(kvp.Key);
			}
		}
		return filteredValues;
	}

	/// <summary>
	/// Filter callback that keeps rows of one severity; obj must be a boxed int, since the unboxing
	/// cast throws InvalidCastException for any other type, including a boxed long or float.
	/// </summary>
	public bool testInj(cInjuredPart inf, object obj)
	{
		return inf.severity == (int)obj;
	}

	/// <summary>
	/// Collects every key with the given severity and returns whatever soccerEngine.rand.list picks
	/// from them. A severity outside 1 to 5 gives an empty candidate list, because no row has it.
	/// </summary>
	public int getTestInjury(int severity)
	{
		List<int> inj = filter(testInj, severity);
		int injuryIndex = soccerEngine.rand.list(inj);
		return injuryIndex;
	}

	/// <summary>
	/// Rolls a day count between the row's minDays and maxDays via soccerEngine.rand.minMax and
	/// casts the result to int.
	/// </summary>
	public int getDuration(cInjuredPart injData)
	{
		return (int)soccerEngine.rand.minMax(injData.minDays, injData.maxDays);
	}
	/// <summary>
	/// Every severity from 2 up needs the physio, so only severity 1 rows return false.
	/// </summary>
	public bool needsPhysio(cInjuredPart injData)
	{
		return injData.severity > 1;
	}

	/// <summary>
	/// Uses the same threshold as isMatchEnding, severity 4 or 5. The two are separate checks, so
	/// changing one does not move the other.
	/// </summary>
	public bool needsMedics(cInjuredPart injData)
	{
		return injData.severity >= 4;
	}

	public bool isMatchEnding(cInjuredPart injuryData)
	{
		return injuryData.severity >= 4;
	}

	/// <summary>
	/// Compares the engine state against three fixed codes; any other value returns false.
	/// </summary>
	public bool isInjuryRecordState(int engineState)
	{
		return (engineState == 405
				|| engineState == 406
				|| engineState == 404);
	}

	/// <summary>
	/// Maps a contact height to a height code by comparing it with fractions of the player's height
	/// taken from humanDims. Bands are checked from the ankle up, and the first one whose limit the
	/// height is below wins. The fractions must rise ankle &lt; knee &lt; leg &lt; headHeight, or
	/// later bands become unreachable. With playerHeight 2, ankle 0.05 and knee 0.25, a
	/// challengeHeight of 0.4 passes the ankle limit 0.1 and is under the knee limit 0.5, giving
	/// LOWLEG.
	/// </summary>
	public int heightToBodyArea(float challengeHeight, float playerHeight, Dictionary<string, float> humanDims)
	{
		// A contact at or above playerHeight matches no band and stays NONE (0).
		int ret = height["NONE"];
		// Lookups short-circuit: the ankle key is always read, and any later key is read only when
		// its branch is reached, so a missing key throws KeyNotFoundException only at that point.
		if(challengeHeight < playerHeight * humanDims["ankle"])
		{
			ret = height["FOOT"];
		}
		else if(challengeHeight < playerHeight * humanDims["knee"])
		{
			ret = height["LOWLEG"];
		}
		else if(challengeHeight < playerHeight * humanDims["leg"])
		{
			ret = height["HIGHLEG"];
		}
		else if(challengeHeight < playerHeight * humanDims["headHeight"])
		{
			ret = height["BODY"];
		}
		else if(challengeHeight < playerHeight)
		{
			ret = height["HEAD"];
		}

		return ret;
	}

	/// <summary>
	/// Static table with the same keys and rows as data, usable without an instance. None of the
	/// methods here read it, and each dictionary holds its own cInjuredPart objects, so editing one
	/// leaves the other unchanged.
	/// </summary>
	public static Dictionary<int, cInjuredPart> dataStatic = new Dictionary<int, cInjuredPart>()
	{
		{100, new cInjuredPart("bruised-heel", 1, 5, 1, 1, 1, 2)},
		{101, new cInjuredPart("bruised-foot", 1, 5, 1, 1, 1, 0)},
		{102, new cInjuredPart("bruised-shin", 1, 5, 1, 1, 2, 1)},
		{103, new cInjuredPart("bruised-thigh", 1, 5, 1, 1, 3, 1)},
		{104, new cInjuredPart("foot-injury", 1, 5, 1, 0, 1, 0)},
		{105, new cInjuredPart("shin-injury", 1, 5, 1, 1, 2, 1)},
		{106, new cInjuredPart("ankle-injury", 1, 6, 1, 1, 1, 0)},
		{107, new cInjuredPart("swollen-ankle", 1, 5, 1, 1, 1, 0)},
		{108, new cInjuredPart("bruised-ribs", 1, 5, 1, 1, 4, 1)},
		{109, new cInjuredPart("arm-injury", 1, 5, 1, 1, 4, 1)},
		{110, new cInjuredPart("dead-leg", 1, 5, 1, 1, 3, 1)},
		{111, new cInjuredPart("head-injury", 1, 5, 1, 1, 5, 0)},
		{112, new cInjuredPart("tight-hamstring", 2, 3, 1, 2, 3, 2)},
		{113, new cInjuredPart("strained-hamstring", 15, 28, 3, 0, 1, 0)},
		{114, new cInjuredPart("thigh-strain", 15, 28, 3, 0, 1, 0)},
		{115, new cInjuredPart("groin-strain", 15, 28, 3, 0, 1, 0)},
		{116, new cInjuredPart("shoulder-injury", 15, 21, 3, 0, 1, 0)},
		{117, new cInjuredPart("torn-hamstring", 29, 56, 4, 0, 1, 0)},
		{118, new cInjuredPart("torn-calf-muscle", 29, 56, 4, 0, 1, 0)},
		{119, new cInjuredPart("torn-groin", 29, 56, 4, 0, 1, 0)},
		{120, new cInjuredPart("torn-ankle-ligament", 29, 56, 4, 0, 1, 0)},
		{121, new cInjuredPart("back-injury", 29, 56, 4, 0, 1, 0)},
		{122, new cInjuredPart("fractured-collarbone", 29, 56, 4, 0, 1, 0)},
		{123, new cInjuredPart("broken-toe", 29, 56, 4, 0, 1, 0)},
		{124, new cInjuredPart("broken-metatarsal", 29, 56, 4, 0, 1, 0)},
		{125, new cInjuredPart("knee-injury", 29, 48, 4, 0, 1, 0)},
		{126, new cInjuredPart("knee-fracture", 29, 48, 4, 0, 1, 0)},
		{127, new cInjuredPart("broken-arm", 29, 56, 4, 0, 1, 0)},
		{128, new cInjuredPart("achilles-tendonitis", 29, 56, 4, 0, 1, 0)},
		{129, new cInjuredPart("damaged-knee-cartilage", 29, 56, 4, 0, 1, 0)},
		{130, new cInjuredPart("torn-achilles-tendon", 57, 84, 5, 0, 1, 0)},
		{131, new cInjuredPart("torn-hamstring", 57, 84, 5, 0, 1, 0)},
		{132, new cInjuredPart("torn-calf-muscle", 57, 84, 5, 0, 1, 0)},
		{133, new cInjuredPart("torn-tendon", 57, 84, 5, 0, 1, 0)},
		{134, new cInjuredPart("torn-knee-ligament", 57, 84, 5, 0, 1, 0)},
		{135, new cInjuredPart("torn-cruciate-ligament", 57, 84, 5, 0, 1, 0)},
		{136, new cInjuredPart("broken-foot", 57, 84, 5, 0, 1, 0)},
		{137, new cInjuredPart("broken-shin-bone", 57, 84, 5, 0, 1, 0)},
		{138, new cInjuredPart("broken-metatarsal", 57, 84, 5, 0, 1, 0)},
		{139, new cInjuredPart("broken-ankle", 57, 84, 5, 0, 1, 0)},
		{140, new cInjuredPart("broken-leg", 57, 84, 5, 0, 1, 0)},
		{141, new cInjuredPart("damaged-cartilage-in-knee", 57, 84, 5, 0, 1, 0)},
		{142, new cInjuredPart("slipped-disc", 57, 84, 5, 0, 1, 0)},
		{143, new cInjuredPart("damaged-cruciate-ligament", 57, 84, 5, 0, 1, 0)},
		{144, new cInjuredPart("hernia", 57, 84, 5, 0, 1, 0)},
		{145, new cInjuredPart("concussion", 2, 3, 1, 0, 1, 0)},
		{146, new cInjuredPart("head-injury", 3, 3, 1, 0, 1, 0)},
		{147, new cInjuredPart("head-injury", 9, 10, 2, 0, 1, 0)},
		{148, new cInjuredPart("fractured-cheekbone", 25, 32, 4, 0, 1, 0)},
		{149, new cInjuredPart("tight-hamstring", 2, 3, 1, 0, 1, 0)},
		{150, new cInjuredPart("ankle-injury", 4, 6, 2, 0, 1, 0)},


		{200, new cInjuredPart("foot-injury", 6, 14, 2, 0, 1, 0)},
		{201, new cInjuredPart("shin-injury", 6, 14, 2, 1, 2, 1)},
		{202, new cInjuredPart("ankle-injury", 4, 6, 2, 1, 1, 0)},
		{203, new cInjuredPart("twisted-ankle", 6, 14, 2, 0, 1, 0)},
		{204, new cInjuredPart("sprained-ankle", 6, 14, 2, 0, 1, 0)},
		{205, new cInjuredPart("head-injury", 6, 15, 2, 1, 5, 0)},
		{206, new cInjuredPart("tight-hamstring", 2, 3, 1, 2, 3, 2)},


		{300, new cInjuredPart("pulled-calf-muscle", 15, 28, 3, 2, 3, 1)},
		{301, new cInjuredPart("strained-hamstring", 15, 28, 3, 2, 3, 2)},
		{302, new cInjuredPart("thigh-strain", 15, 28, 3, 2, 3, 1)},
		{303, new cInjuredPart("groin-strain", 15, 28, 3, 2, 3, 0)},
		{304, new cInjuredPart("shoulder-injury", 15, 21, 3, 1, 4, 0)},
		{305, new cInjuredPart("foot-injury", 5, 15, 3, 0, 1, 0)},
		{306, new cInjuredPart("shin-injury", 5, 15, 3, 1, 2, 1)},
		{307, new cInjuredPart("ankle-injury", 5, 15, 3, 1, 1, 0)},
		{308, new cInjuredPart("leg-muscle-injury", 5, 15, 3, 1, 3, 0)},


		{400, new cInjuredPart("fractured-cheekbone", 25, 32, 4, 1, 5, 1)},
		{401, new cInjuredPart("torn-hamstring", 29, 56, 4, 2, 3, 2)},
		{402, new cInjuredPart("torn-calf-muscle", 29, 56, 4, 2, 3, 1)},
		{403, new cInjuredPart("torn-groin", 29, 56, 4, 2, 3, 0)},
		{404, new cInjuredPart("torn-ankle-ligament", 29, 56, 4, 2, 1, 2)},
		{405, new cInjuredPart("back-injury", 29, 56, 4, 1, 4, 2)},
		{406, new cInjuredPart("fractured-collarbone", 29, 56, 4, 1, 5, 0)},
		{407, new cInjuredPart("broken-toe", 29, 56, 4, 1, 1, 1)},
		{408, new cInjuredPart("broken-metatarsal", 29, 56, 4, 1, 1, 0)},
		{409, new cInjuredPart("knee-injury", 29, 48, 4, 1, 2, 1)},
		{410, new cInjuredPart("knee-fracture", 29, 48, 4, 1, 2, 1)},
		{411, new cInjuredPart("broken-arm", 29, 56, 4, 1, 4, 0)},
		{412, new cInjuredPart("achilles-tendonitis", 29, 56, 4, 2, 1, 2)},
		{413, new cInjuredPart("damaged-knee-cartilage", 29, 56, 4, 1, 2, 0)},


		{500, new cInjuredPart("torn-achilles-tendon", 57, 84, 5, 2, 1, 2)},
		{501, new cInjuredPart("torn-hamstring", 57, 84, 5, 2, 3, 2)},
		{502, new cInjuredPart("torn-calf-muscle", 57, 84, 5, 2, 3, 1)},
		{503, new cInjuredPart("torn-tendon", 57, 84, 5, 2, 1, 2)},
		{504, new cInjuredPart("torn-knee-ligament", 57, 84, 5, 2, 2, 0)},
		{505, new cInjuredPart("torn-cruciate-ligament", 57, 84, 5, 2, 1, 0)},
		{506, new cInjuredPart("broken-foot", 57, 84, 5, 1, 1, 0)},
		{507, new cInjuredPart("broken-shin-bone", 57, 84, 5, 1, 2, 1)},
		{508, new cInjuredPart("broken-metatarsal", 57, 84, 5, 1, 1, 0)},
		{509, new cInjuredPart("broken-ankle", 57, 84, 5, 1, 1, 0)},
		{510, new cInjuredPart("broken-leg", 57, 84, 5, 1, 2, 0)},
		{511, new cInjuredPart("damaged-cartilage-in-knee", 57, 84, 5, 0, 3, 0)},
		{512, new cInjuredPart("slipped-disc", 57, 84, 5, 1, 4, 2)},
		{523, new cInjuredPart("damaged-cruciate-ligament", 57, 84, 5, 1, 1, 0)}
	};
}
