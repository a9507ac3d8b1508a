/*
 * Holds fixed weather data: six default patterns and a table of patterns keyed by three-letter
 * country codes. Every pattern has twelve integers between 0 and 5. Nothing here computes
 * anything; the data is exposed through public static fields.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The class derives from MonoBehaviour, but its data members are all static, so they can be read
/// without an instance in a scene.
/// </summary>
public class WeatherStaticData : MonoBehaviour
{
    /// <summary>
    /// Wraps one int array. The constructor keeps the reference it is given, so later changes to
    /// the passed array show through pattern.
    /// </summary>
    public class WeatherPattern
    {
        /// <summary>
        /// Every pattern built in this file has twelve entries, but the constructor does not check
        /// the length.
        /// </summary>
        public int[] pattern;
        public WeatherPattern(int[] p)
        {
            pattern = p;
        }
    }

    /// <summary>
    /// Each _N default has an _S partner that runs roughly the other way. DEFAULT_COLD_N starts at
    /// 1 and rises to 4 at positions 5 and 6, where DEFAULT_COLD_S falls to 1. These fields are
    /// static but not readonly, so any code can replace or edit them.
    /// </summary>
    public static int[] DEFAULT_COLD_N = new int[] { 1, 2, 2, 3, 3, 4, 4, 3, 3, 3, 2, 1 };
    public static int[] DEFAULT_MEDIUM_N = new int[] { 3, 3, 3, 4, 4, 5, 4, 4, 4, 3, 2, 2 };
    public static int[] DEFAULT_HOT_N = new int[] { 4, 4, 5, 5, 5, 5, 5, 5, 5, 4, 4, 3 };
    public static int[] DEFAULT_COLD_S = new int[] { 4, 3, 3, 3, 2, 1, 1, 2, 2, 3, 3, 4 };
    public static int[] DEFAULT_MEDIUM_S = new int[] { 4, 4, 4, 3, 2, 2, 3, 3, 3, 4, 4, 5 };
    public static int[] DEFAULT_HOT_S = new int[] { 5, 5, 5, 4, 4, 3, 4, 4, 5, 5, 5, 5 };

    /// <summary>
    /// Keys are matched case-sensitively. Looking up an unlisted code through the indexer throws
    /// KeyNotFoundException, while TryGetValue returns false. ENG and SCO hold equal sequences in
    /// separate arrays, as do ESP and ITA, and BRA and COL are 5 at every position.
    /// </summary>
    public static Dictionary<string, WeatherPattern> WEATHER_PER_COUNTRY = new Dictionary<string, WeatherPattern>()
    {
        {"ENG", new WeatherPattern(new int[] { 2, 2, 3, 3, 3, 3, 4, 4, 3, 3, 2, 2 })},
        {"FRA", new WeatherPattern(new int[] { 2, 2, 3, 3, 4, 4, 4, 4, 3, 3, 3, 2 })},
        {"ESP", new WeatherPattern(new int[] { 2, 3, 3, 3, 4, 4, 5, 5, 4, 3, 3, 3 })},
        {"ITA", new WeatherPattern(new int[] { 2, 3, 3, 3, 4, 4, 5, 5, 4, 3, 3, 3 })},
        {"GER", new WeatherPattern(new int[] { 0, 1, 2, 3, 3, 4, 4, 4, 3, 3, 2, 1 })},
        {"NED", new WeatherPattern(new int[] { 1, 1, 2, 3, 3, 4, 4, 4, 4, 3, 2, 2 })},
        {"POR", new WeatherPattern(new int[] { 3, 3, 4, 4, 5, 5, 5, 5, 5, 4, 3, 3 })},
        {"RUS", new WeatherPattern(new int[] { 0, 0, 0, 2, 3, 4, 4, 4, 3, 2, 0, 0 })},
        {"SCO", new WeatherPattern(new int[] { 2, 2, 3, 3, 3, 3, 4, 4, 3, 3, 2, 2 })},
        {"TUR", new WeatherPattern(new int[] { 2, 2, 3, 3, 4, 5, 5, 5, 4, 4, 3, 3 })},
        {"GRE", new WeatherPattern(new int[] { 3, 3, 3, 4, 5, 5, 5, 5, 5, 4, 3, 3 })},
        {"BEL", new WeatherPattern(new int[] { 1, 1, 2, 3, 3, 4, 4, 4, 4, 3, 2, 2 })},
        {"SUI", new WeatherPattern(new int[] { 0, 0, 2, 3, 4, 5, 5, 5, 4, 3, 2, 0 })},
        {"AUT", new WeatherPattern(new int[] { 0, 1, 2, 3, 4, 4, 5, 4, 4, 3, 2, 1 })},
        {"UKR", new WeatherPattern(new int[] { 0, 0, 0, 2, 4, 4, 4, 4, 3, 2, 1, 0 })},
        {"ROM", new WeatherPattern(new int[] { 0, 0, 2, 3, 4, 4, 5, 5, 4, 3, 2, 1 })},
        {"CRO", new WeatherPattern(new int[] { 0, 1, 2, 3, 4, 4, 5, 5, 4, 3, 2, 1 })},
        {"SRB", new WeatherPattern(new int[] { 0, 1, 2, 3, 4, 4, 5, 5, 4, 3, 2, 1 })},
        {"POL", new WeatherPattern(new int[] { 0, 1, 2, 3, 3, 4, 4, 4, 3, 3, 2, 1 })},
        {"CZE", new WeatherPattern(new int[] { 0, 1, 2, 3, 3, 4, 4, 4, 3, 3, 2, 1 })},
        {"DEN", new WeatherPattern(new int[] { 0, 0, 1, 2, 3, 3, 4, 4, 3, 3, 2, 1 })},
        {"SWE", new WeatherPattern(new int[] { 0, 0, 1, 2, 3, 3, 4, 4, 3, 2, 1, 0 })},
        {"NOR", new WeatherPattern(new int[] { 0, 0, 1, 2, 3, 3, 4, 4, 3, 2, 1, 0 })},
        {"USA", new WeatherPattern(new int[] { 2, 2, 3, 3, 4, 4, 4, 4, 3, 3, 3, 2 })},
        {"MEX", new WeatherPattern(new int[] { 3, 4, 4, 4, 4, 4, 4, 4, 4, 4, 4, 3 })},
        {"BRA", new WeatherPattern(new int[] { 5, 5, 5, 5, 5, 5, 5, 5, 5, 5, 5, 5 })},
        {"ARG", new WeatherPattern(new int[] { 5, 5, 5, 4, 4, 3, 3, 3, 3, 4, 5, 5 })},
        {"COL", new WeatherPattern(new int[] { 5, 5, 5, 5, 5, 5, 5, 5, 5, 5, 5, 5 })},
        {"CHI", new WeatherPattern(new int[] { 4, 4, 3, 3, 3, 3, 3, 3, 3, 3, 3, 4 })},
        {"URU", new WeatherPattern(new int[] { 5, 5, 5, 4, 3, 3, 3, 3, 3, 4, 5, 5 })},
        {"JPN", new WeatherPattern(new int[] { 2, 2, 3, 3, 4, 5, 5, 5, 5, 4, 3, 3 })},
        {"KOR", new WeatherPattern(new int[] { 0, 0, 2, 3, 4, 5, 5, 5, 5, 3, 2, 0 })},
        {"CHN", new WeatherPattern(new int[] { 0, 0, 2, 3, 4, 5, 5, 5, 4, 3, 2, 0 })},
        {"AUS", new WeatherPattern(new int[] { 5, 5, 5, 5, 4, 4, 4, 4, 5, 5, 5, 5 })},
        {"EGY", new WeatherPattern(new int[] { 4, 4, 4, 5, 5, 5, 5, 5, 5, 5, 4, 4 })},
    };
}
