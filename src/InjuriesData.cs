/*
 * Holds a fixed table of injury entries keyed by integer ID and finds the IDs whose numeric range
 * contains a given length. Each entry is a string array: element 0 is a string key, elements 1 and
 * 2 are an inclusive lower and upper bound, and element 3 is a number from 1 to 5. Entries keyed
 * 200 and above carry three more numeric fields that nothing here reads. GetInjuryIDsFromLength
 * parses only the two bounds on each call, so the four-element and seven-element entries compete
 * equally for the same length.
 */
using System.Collections.Generic;

public class InjuriesData
{
    /// <summary>
    /// Does no work, because the table is static and is filled by its field initializer before the
    /// class is first used.
    /// </summary>
    public InjuriesData()
    {

    }

    /// <summary>
    /// Keys fall in blocks: 100 to 150 with four elements, then the 200s, 300s, 400s and 500s with
    /// seven. Within the 200-to-500 blocks, the hundreds digit of the key equals element 3; for
    /// example, 304 has 3 and 512 has 5. Many name strings repeat under different keys (the torn
    /// hamstring sits at 117, 131, 401 and 501), so a name alone does not identify an entry. All
    /// numbers are stored as strings and must be parsed by whoever reads them.
    /// </summary>
    public static Dictionary<int, string[]> g_newInjuries = new Dictionary<int, string[]>()
    {
        {100, new string[]{ "string-inj-bruised-heel", "1", "5", "1"} },
        {101, new string[]{ "string-inj-bruised-foot", "1", "5", "1"} },
        {102, new string[]{ "string-inj-bruised-shin", "1", "5", "1"} },
        {103, new string[]{ "string-inj-bruised-thigh", "1", "5", "1"} },
        {104, new string[]{ "string-inj-foot-injury", "1", "5", "1"} },
        {105, new string[]{ "string-inj-swollen-ankle", "1", "5", "1"} },
        {106, new string[]{ "string-inj-bruised-ribs", "1", "5", "1"} },
        {107, new string[]{ "string-inj-foot-injury", "6", "14", "2"} },
        {108, new string[]{ "string-inj-shin-injury", "6", "14", "2"} },
        {109, new string[]{ "string-inj-dead-leg", "1", "5", "1"} },
        {110, new string[]{ "string-inj-twisted-ankle", "6", "14", "2"} },
        {111, new string[]{ "string-inj-sprained-ankle", "6", "14", "2"} },
        {112, new string[]{ "string-inj-pulled-calf-muscle", "15", "28", "3"} },
        {113, new string[]{ "string-inj-strained-hamstring", "15", "28", "3"} },
        {114, new string[]{ "string-inj-thigh-strain", "15", "28", "3"} },
        {115, new string[]{ "string-inj-groin-strain", "15", "28", "3"} },
        {116, new string[]{ "string-inj-shoulder-injury", "15", "21", "3"} },
        {117, new string[]{ "string-inj-torn-hamstring", "29", "56", "4"} },
        {118, new string[]{ "string-inj-torn-calf-muscle", "29", "56", "4"} },
        {119, new string[]{ "string-inj-torn-groin", "29", "56", "4"} },
        {120, new string[]{ "string-inj-torn-ankle-ligament", "29", "56", "4"} },
        {121, new string[]{ "string-inj-back-injury", "29", "56", "4"} },
        {122, new string[]{ "string-inj-fractured-collarbone", "29", "56", "4"} },
        {123, new string[]{ "string-inj-broken-toe", "29", "56", "4"} },
        {124, new string[]{ "string-inj-broken-metatarsal", "29", "56", "4"} },
        {125, new string[]{ "string-inj-knee-injury", "29", "48", "4"} },
        {126, new string[]{ "string-inj-knee-fracture", "29", "48", "4"} },
        {127, new string[]{ "string-inj-broken-arm", "29", "56", "4"} },
        {128, new string[]{ "string-inj-achilles-tendonitis", "29", "56", "4"} },
        {129, new string[]{ "string-inj-damaged-knee-cartilage", "29", "56", "4"} },
        {130, new string[]{ "string-inj-torn-achilles-tendon", "57", "84", "5"} },
        {131, new string[]{ "string-inj-torn-hamstring", "57", "84", "5"} },
        {132, new string[]{ "string-inj-torn-calf-muscle", "57", "84", "5"} },
        {133, new string[]{ "string-inj-torn-tendon", "57", "84", "5"} },
        {134, new string[]{ "string-inj-torn-knee-ligament", "57", "84", "5"} },
        {135, new string[]{ "string-inj-torn-cruciate-ligament", "57", "84", "5"} },
        {136, new string[]{ "string-inj-broken-foot", "57", "84", "5"} },
        {137, new string[]{ "string-inj-broken-shin-bone", "57", "84", "5"} },
        {138, new string[]{ "string-inj-broken-metatarsal", "57", "84", "5"} },
        {139, new string[]{ "string-inj-broken-ankle", "57", "84", "5"} },
        {140, new string[]{ "string-inj-broken-leg", "57", "84", "5"} },
        {141, new string[]{ "string-inj-damaged-cartilage-in-knee", "57", "84", "5"} },
        {142, new string[]{ "string-inj-slipped-disc", "57", "84", "5"} },
        {143, new string[]{ "string-inj-damaged-cruciate-ligament", "57", "84", "5"} },
        {144, new string[]{ "string-inj-hernia", "57", "84", "5"} },
        {145, new string[]{ "string-inj-concussion", "2", "3", "1"} },
        {146, new string[]{ "string-inj-head-injury", "3", "3", "1"} },
        {147, new string[]{ "string-inj-head-injury", "9", "10", "2"} },
        {148, new string[]{ "string-inj-fractured-cheekbone", "25", "32", "4"} },
        {149, new string[]{ "string-inj-tight-hamstring", "2", "3", "1"} },
        {150, new string[]{ "string-inj-ankle-injury", "4", "6", "2"} },
        {200, new string[]{ "string-inj-foot-injury", "6", "14", "2", "0", "1", "0"} },
        {201, new string[]{ "string-inj-shin-injury", "6", "14", "2", "1", "2", "1"} },
        {202, new string[]{ "string-inj-ankle-injury", "4", "6", "2", "1", "1", "0"} },
        {203, new string[]{ "string-inj-twisted-ankle", "6", "14", "2", "0", "1", "0"} },
        {204, new string[]{ "string-inj-sprained-ankle", "6", "14", "2", "0", "1", "0"} },
        {205, new string[]{ "string-inj-head-injury", "6", "15", "2", "1", "5", "0"} },
        {206, new string[]{ "string-inj-tight-hamstring", "2", "3", "1", "2", "3", "2"} },
        {300, new string[]{ "string-inj-pulled-calf-muscle", "15", "28", "3", "2", "3", "1"} },
        {301, new string[]{ "string-inj-strained-hamstring", "15", "28", "3", "2", "3", "2"} },
        {302, new string[]{ "string-inj-thigh-strain", "15", "28", "3", "2", "3", "1"} },
        {303, new string[]{ "string-inj-groin-strain", "15", "28", "3", "2", "3", "0"} },
        {304, new string[]{ "string-inj-shoulder-injury", "15", "21", "3", "1", "4", "0"} },
        {305, new string[]{ "string-inj-foot-injury", "5", "15", "3", "0", "1", "0"} },
        {306, new string[]{ "string-inj-shin-injury", "5", "15", "3", "1", "2", "1"} },
        {307, new string[]{ "string-inj-ankle-injury", "5", "15", "3", "1", "1", "0"} },
        {308, new string[]{ "string-inj-leg-muscle-injury", "5", "15", "3", "1", "3", "0"} },
        {400, new string[]{ "string-inj-fractured-cheekbone", "25", "32", "4", "1", "5", "1"} },
        {401, new string[]{ "string-inj-torn-hamstring", "29", "56", "4", "2", "3", "2"} },
        {402, new string[]{ "string-inj-torn-calf-muscle", "29", "56", "4", "2", "3", "1"} },
        {403, new string[]{ "string-inj-torn-groin", "29", "56", "4", "2", "3", "0"} },
        {404, new string[]{ "string-inj-torn-ankle-ligament", "29", "56", "4", "2", "1", "2"} },
        {405, new string[]{ "string-inj-back-injury", "29", "56", "4", "1", "4", "2"} },
        {406, new string[]{ "string-inj-fractured-collarbone", "29", "56", "4", "1", "5", "0"} },
        {407, new string[]{ "string-inj-broken-toe", "29", "56", "4", "1", "1", "1"} },
        {408, new string[]{ "string-inj-broken-metatarsal", "29", "56", "4", "1", "1", "0"} },
        {409, new string[]{ "string-inj-knee-injury", "29", "48", "4", "1", "2", "1"} },
        {410, new string[]{ "string-inj-knee-fracture", "29", "48", "4", "1", "2", "1"} },
        {411, new string[]{ "string-inj-broken-arm", "29", "56", "4", "1", "4", "0"} },
        {412, new string[]{ "string-inj-achilles-tendonitis", "29", "56", "4", "2", "1", "2"} },
        {413, new string[]{ "string-inj-damaged-knee-cartilage", "29", "56", "4", "1", "2", "0"} },
        {500, new string[]{ "string-inj-torn-achilles-tendon", "57", "84", "5", "2", "1", "2"} },
        {501, new string[]{ "string-inj-torn-hamstring", "57", "84", "5", "2", "3", "2"} },
        {502, new string[]{ "string-inj-torn-calf-muscle", "57", "84", "5", "2", "3", "1"} },
        {503, new string[]{ "string-inj-torn-tendon", "57", "84", "5", "2", "1", "2"} },
        {504, new string[]{ "string-inj-torn-knee-ligament", "57", "84", "5", "2", "2", "0"} },
        {505, new string[]{ "string-inj-torn-cruciate-ligament", "57", "84", "5", "2", "1", "0"} },
        {506, new string[]{ "string-inj-broken-foot", "57", "84", "5", "1", "1", "0"} },
        {507, new string[]{ "string-inj-broken-shin-bone", "57", "84", "5", "1", "2", "1"} },
        {508, new string[]{ "string-inj-broken-metatarsal", "57", "84", "5", "1", "1", "0"} },
        {509, new string[]{ "string-inj-broken-ankle", "57", "84", "5", "1", "1", "0"} },
        {510, new string[]{ "string-inj-broken-leg", "57", "84", "5", "1", "2", "0"} },
        {511, new string[]{ "string-inj-damaged-cartilage-in-knee", "57", "84", "5", "0", "3", "0"} },
        {512, new string[]{ "string-inj-slipped-disc", "57", "84", "5", "1", "4", "2"} },
        {523, new string[]{ "string-inj-damaged-cruciate-ligament", "57", "84", "5", "1", "1", "0"} }
    };

    /// <summary>
    /// Returns every key whose inclusive range from element 1 to element 2 contains length, in the
    /// dictionary's enumeration order. Together the ranges cover every value from 1 to 84 without a
    /// gap. Example: length 10 matches 107, 108, 110, 111, 147, 200, 201, 203, 204, 205 and 305 to
    /// 308, fourteen IDs in all.
    /// </summary>
    public static List<int> GetInjuryIDsFromLength(int length)
    {
        List<int> result = new List<int>();
        // Every entry is scanned, so each lookup costs one pass over the whole table plus two
        // string parses per entry.
        foreach (int injuryID in g_newInjuries.Keys)
        {
            // Both ends are inclusive, so length 14 still matches the 6-to-14 entries, and length
            // 15 matches the 15-to-28, 15-to-21, 6-to-15 and 5-to-15 ones.
            if (length >= int.Parse(g_newInjuries[injuryID][1]) && length <= int.Parse(g_newInjuries[injuryID][2]))
            {
                // Entries that share a name string are each added, because matches are judged per
                // key, not per name.
                result.Add(injuryID);             
            }
        }

        // When nothing matches, the result falls back to key 100, so the caller always gets at
        // least one ID. Given the coverage above, this happens only for lengths below 1 or above
        // 84; for example, 0 or 90 yields just [100].
        if(result.Count == 0)
        {
            result.Add(100);
        }

        // A new list is built on every call, so callers can change it without affecting the table.
        return result;
    }
}
