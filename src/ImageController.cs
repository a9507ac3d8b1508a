/*
 * Caches flag, continent and trophy sprites from Unity Resources in static dictionaries and serves
 * lookups with placeholder fallbacks. LoadCountryFlags fills the flag and continent maps, and
 * LoadTrophyImages fills the trophy map. The getters only read, so the loads must run before
 * lookups can return real sprites. Clear swaps in empty flag and continent maps so that a later
 * load starts over.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class ImageController : MonoBehaviour
{


    public static Dictionary<string, Sprite> countryFlags = new Dictionary<string, Sprite>();
    public static Dictionary<int, Sprite> continentImgs = new Dictionary<int, Sprite>();
    public static Dictionary<string, Sprite> trophyImgs = new Dictionary<string, Sprite>();
    public static Sprite MissingPlayerImage = Resources.Load<Sprite>("noimagefound");
    public static Sprite MissingClubImage = Resources.Load<Sprite>("noimagefoundclub");
    public static Sprite MissingCountryFlag = Resources.Load<Sprite>("defaultcountry");

    public static void LoadCountryFlags()
    {

        Sprite[] flagImgs;

        // Picks one of two flag folders depending on the running app's identifier.
        if (Application.identifier == "com.jallevik.sm2018")
            flagImgs = Resources.LoadAll<Sprite>("COUNTRYFLAGS-china");
        else
            flagImgs = Resources.LoadAll<Sprite>("COUNTRYFLAGS");

        for (int x = 0; x < flagImgs.Length; x++)
        {
            // Drops the first four characters, so a sprite named "abcdNorway" is stored under
            // "Norway"; a name shorter than four characters makes Substring throw.
            string countryName = flagImgs[x].name.Substring(4);

            // On a duplicate name the first sprite loaded wins, which also makes repeat calls add
            // nothing.
            if (!countryFlags.ContainsKey(countryName))
            {
                countryFlags.Add(countryName,flagImgs[x]);
            }
        }

        Sprite[] contImgs = Resources.LoadAll<Sprite>("Continents");
        for (int x = 0; x < contImgs.Length; x++)
        {
            // The first two characters must be digits: "03xyz" gives id 3, and anything else makes
            // int.Parse throw.
            int id = int.Parse(contImgs[x].name.Substring(0, 2));


            if (!continentImgs.ContainsKey(id))
            {
                continentImgs.Add(id, contImgs[x]);
            }
        }



    }

	public static Sprite GetCountryFlag(string key)
    {
        if (countryFlags.ContainsKey(key))
        {
            return countryFlags[key];
        }
        return MissingCountryFlag;
    }


    public static void LoadTrophyImages()
    {
        // league
        Sprite[] leagueImgs = Resources.LoadAll<Sprite>("Trophies/Leagues");
        for (int x = 0; x < leagueImgs.Length; x++)
        {
            string countryName = leagueImgs[x].name;

            // Leagues, cups and continental trophies share one map, so a name already taken from
            // an earlier folder keeps the earlier sprite.
            if (!trophyImgs.ContainsKey(countryName))
            {
                trophyImgs.Add(countryName, leagueImgs[x]);
            }
        }

        // cup
        Sprite[] cupImgs = Resources.LoadAll<Sprite>("Trophies/Cup");
        for (int x = 0; x < cupImgs.Length; x++)
        {
            string countryName = cupImgs[x].name;

            if (!trophyImgs.ContainsKey(countryName))
            {
                trophyImgs.Add(countryName, cupImgs[x]);
            }
        }

        // continental
        Sprite[] continentalImgs = Resources.LoadAll<Sprite>("Trophies/Continental");
        for (int x = 0; x < continentalImgs.Length; x++)
        {
            string countryName = continentalImgs[x].name;

            if (!trophyImgs.ContainsKey(countryName))
            {
                trophyImgs.Add(countryName, continentalImgs[x]);
            }
        }
    }

    public static Sprite GetContinentImage(int id)
	{
		if(continentImgs.ContainsKey(id))		
			return continentImgs[id];
		// Unknown continent ids fall back to the country-flag placeholder.
		return MissingCountryFlag;
	}

    public static void Clear()
    {
        // The trophy map is not reset here, so trophy sprites stay cached.
        countryFlags = new Dictionary<string, Sprite>();
        continentImgs = new Dictionary<int, Sprite>();
    }
}
