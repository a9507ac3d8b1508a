/*
 * Holds one country record parsed from a row of string columns, plus static helpers that read the
 * shared Game.instance.g_CountryData dictionary keyed by integer id. The static getters depend on
 * that dictionary already holding these records. For an absent id, most of them return a neutral
 * value (0, empty string, -1 or null), while GetName uses the dictionary indexer directly and
 * throws instead. GetNationality and GetName turn the stored English text into translated display
 * text through Translation. GetCupName builds competition titles from a nationality string that
 * the caller supplies.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public class CountryData
{
	/// <summary>
	/// Short country code, read from column 20. The Popular flag, GetCountryIDFromCode and
	/// getCountryDataFromCode all compare against it exactly.
	/// </summary>
	public string Code;

	public string Name;

	public string Nationality;

	/// <summary>
	/// Continent number from column 4. LeagueData's constructor reads it through GetContinent to
	/// choose season start and end: 2 and 3 share one schedule, 4 and 6 share another, and 1 or any
	/// other value gets the default.
	/// </summary>
	public int Continent;

	/// <summary>
	/// Economy number from column 5. GetEconomy returns 0 both for a missing id and for the
	/// Friendly placeholder.
	/// </summary>
	public int Economy;

	/// <summary>
	/// Latitude and longitude default to 0, and GetLatitude/GetLongitude also return 0 for a
	/// missing id. So a result of 0 cannot tell a missing country from one whose coordinate really
	/// is 0.
	/// </summary>
	public float Latitude;

	public float Longitude;

	/// <summary>
	/// True only when Code is one of the 35 codes listed in the field constructor. The Friendly
	/// placeholder is never popular.
	/// </summary>
	public bool Popular;

	/// <summary>
	/// Flag number from column 2. It is 0 when that column is empty or not an integer, and also for
	/// the Friendly placeholder.
	/// </summary>
	public int FlagID;

	/// <summary>
	/// Colour text from column 14. It stays empty for the Friendly placeholder because of this
	/// initializer.
	/// </summary>
	public string HomeColour1 = string.Empty;

	private static Dictionary<string, int> akn;

	/// <summary>
	/// Blank record: strings empty, numbers zero, not popular.
	/// </summary>
	public CountryData ()
	{
		this.Code = string.Empty;
		this.Name = string.Empty;
		this.Nationality = string.Empty;
		this.Continent = 0;
		this.Economy = 0;
		this.Latitude = 0f;
		this.Longitude = 0f;
		this.HomeColour1 = string.Empty;
		this.Popular = false;
		this.FlagID = 0;
	}

	/// <summary>
	/// Parses one data row. Unless column 0 is 1, the row needs at least 21 columns, because column
	/// 20 is read. Column 0 and columns 4 and 5 must be integers and columns 6 and 7 numbers;
	/// otherwise int.Parse or float.Parse throws FormatException and no record is built.
	/// </summary>
	public CountryData (string[] fields)
	{
		// A 1 in column 0 makes a placeholder named Friendly with code N/A, and every other column
		// is ignored. Continent, Economy, the coordinates and FlagID therefore stay 0, HomeColour1
		// stays empty and Popular stays false.
		if (int.Parse (fields [0]) == 1) {
			this.Code = "N/A";
			this.Name = "Friendly";
			this.Nationality = "Friendly";
		} else {
			// Columns are read out of order: code from 20, name from 1, nationality from 3, colour
			// from 14, flag from 2.
			this.Code = fields [20];
			this.Name = fields [1];
			this.Nationality = fields [3];
			this.Continent = int.Parse (fields [4]);
			this.Economy = int.Parse (fields [5]);
			// Coordinates are parsed with the invariant culture, so the data's dot decimal
			// separator is read the same on every device locale.
			this.Latitude = float.Parse (fields [6], CultureInfo.InvariantCulture);
			this.Longitude = float.Parse (fields [7], CultureInfo.InvariantCulture);
			this.HomeColour1 = fields [14];
			// The list is rebuilt on every construction. Membership uses List.IndexOf, which
			// compares strings exactly and case-sensitively. So "ENG" marks the country popular,
			// while "eng" or "ENG " does not.
			List<string> list = new List<string> {
				"ENG",
				"ESP",
				"ITA",
				"GER",
				"FRA",
				"NED",
				"POR",
				"RUS",
				"SCO",
				"TUR",
				"GRE",
				"BEL",
				"SUI",
				"AUT",
				"UKR",
				"ROM",
				"CRO",
				"POL",
				"CZE",
				"SCG",
				"DEN",
				"SWE",
				"NOR",
				"USA",
				"MEX",
				"BRA",
				"ARG",
				"COL",
				"CHI",
				"URU",
				"JPN",
				"KOR",
				"CHN",
				"AUS",
				"EGY"
			};
			if (list.IndexOf (fields [20]) != -1) {
				this.Popular = true;
			} else {
				this.Popular = false;
			}
			// Unlike the other numeric columns, a bad column 2 does not throw; an empty or
			// non-numeric value leaves FlagID at 0.
			if (!int.TryParse (fields [2], out this.FlagID)) {
				this.FlagID = 0;
			}
		}
	}

	/// <summary>
	/// Returns the translated nationality for a country id. The result starts as a diagnostic
	/// string: "UNKNOWN", the id, a space and the stored nationality. An absent id 999 gives
	/// "UNKNOWN 999 " with a trailing space, and a loaded id whose nationality has no case below
	/// returns the same form with its stored text appended. Only an exact match on one of the cases
	/// replaces that with Translation.GetText of the matching key.
	/// </summary>
	public static string GetNationality (int id)
	{
		string result = "UNKNOWN " + id.ToString () + " " + (Game.instance.g_CountryData.ContainsKey (id) ? Game.instance.g_CountryData [id].Nationality : string.Empty);
		if (Game.instance.g_CountryData.ContainsKey (id)) {
			// C# string switches compare ordinally, so any difference in case or spacing from a
			// label falls through and the diagnostic text is returned. Most keys are "string-nat-"
			// plus a country or nationality word, and several keys contain spaces. A new
			// nationality needs both a case here and a matching translation entry to show
			// translated.
			switch (Game.instance.g_CountryData [id].Nationality) {
			case "English":
				result = Translation.GetText ("string-nat-England");
				break;
			case "Irish":
				result = Translation.GetText ("string-nat-Ireland");
				break;
			case "Finnish":
				result = Translation.GetText ("string-nat-Finland");
				break;
			case "Senegal":
				result = Translation.GetText ("string-nat-Senegal");
				break;
			case "Spanish":
				result = Translation.GetText ("string-nat-Spain");
				break;
			case "Italian":
				result = Translation.GetText ("string-nat-Italy");
				break;
			case "German":
				result = Translation.GetText ("string-nat-Germany");
				break;
			case "French":
				result = Translation.GetText ("string-nat-France");
				break;
			case "Dutch":
				result = Translation.GetText ("string-nat-Netherlands");
				break;
			case "Portuguese":
				result = Translation.GetText ("string-nat-Portugal");
				break;
			case "Russian":
				result = Translation.GetText ("string-nat-Russia");
				break;
			case "Scottish":
				result = Translation.GetText ("string-nat-Scotland");
				break;
			case "Turkish":
				result = Translation.GetText ("string-nat-Turkey");
				break;
			case "Greek":
				result = Translation.GetText ("string-nat-Greece");
				break;
			case "Belgian":
				result = Translation.GetText ("string-nat-Belgium");
				break;
			case "Swiss":
				result = Translation.GetText ("string-nat-Switzerland");
				break;
			case "Austrian":
				result = Translation.GetText ("string-nat-Austria");
				break;
			case "Ukrainian":
				result = Translation.GetText ("string-nat-Ukraine");
				break;
			case "Romanian":
				result = Translation.GetText ("string-nat-Romania");
				break;
			case "Croatian":
				result = Translation.GetText ("string-nat-Croatia");
				break;
			case "Polish":
				result = Translation.GetText ("string-nat-Poland");
				break;
			case "Czech":
				result = Translation.GetText ("string-nat-Czech-Republic");
				break;
			case "Serbian":
				result = Translation.GetText ("string-nat-Serbia");
				break;
			case "Danish":
				result = Translation.GetText ("string-nat-Denmark");
				break;
			case "Swedish":
				result = Translation.GetText ("string-nat-Sweden");
				break;
			case "Norwegian":
				result = Translation.GetText ("string-nat-Norway");
				break;
			case "American":
				result = Translation.GetText ("string-nat-United-States");
				break;
			case "Mexican":
				result = Translation.GetText ("string-nat-Mexico");
				break;
			case "Brazilian":
				result = Translation.GetText ("string-nat-Brazil");
				break;
			case "Argentinian":
				result = Translation.GetText ("string-nat-Argentina");
				break;
			case "Colombian":
				result = Translation.GetText ("string-nat-Colombia");
				break;
			case "Chilean":
				result = Translation.GetText ("string-nat-Chile");
				break;
			case "Uruguayan":
				result = Translation.GetText ("string-nat-Uruguay");
				break;
			case "Japanese":
				result = Translation.GetText ("string-nat-Japan");
				break;
			case "Korean":
				result = Translation.GetText ("string-nat-Korea-Republic");
				break;
			case "Chinese":
				result = Translation.GetText ("string-nat-China");
				break;
			case "Australian":
				result = Translation.GetText ("string-nat-Australia");
				break;
			case "Egyptian":
				result = Translation.GetText ("string-nat-Egypt");
				break;
			case "Qatari":
				result = Translation.GetText ("string-nat-Qatar");
				break;
			case "Ivorian":
				result = Translation.GetText ("string-nat-Ivorian");
				break;
			case "Ghanaian":
				result = Translation.GetText ("string-nat-Ghanaian");
				break;
			case "Northern Irish":
				result = Translation.GetText ("string-nat-Northern Irish");
				break;
			case "Welsh":
				result = Translation.GetText ("string-nat-Welsh");
				break;
			case "Icelandic":
				result = Translation.GetText ("string-nat-Icelandic");
				break;
			case "Central African":
				result = Translation.GetText ("string-nat-Central African");
				break;
			case "Jamaican":
				result = Translation.GetText ("string-nat-Jamaican");
				break;
			case "Guyanese":
				result = Translation.GetText ("string-nat-Guyanese");
				break;
			case "Gibraltar":
				result = Translation.GetText ("string-nat-Gibraltar");
				break;
			case "Algerian":
				result = Translation.GetText ("string-nat-Algerian");
				break;
			case "Nigerian":
				result = Translation.GetText ("string-nat-Nigerian");
				break;
			case "Kittian":
				result = Translation.GetText ("string-nat-Kittian");
				break;
			case "Trinidadian":
				result = Translation.GetText ("string-nat-Trinidadian");
				break;
			case "Canadian":
				result = Translation.GetText ("string-nat-Canadian");
				break;
			case "Barbadians":
				result = Translation.GetText ("string-nat-Barbadians");
				break;
			case "Antiguan":
				result = Translation.GetText ("string-nat-Antiguan");
				break;
			case "New Zealander":
				result = Translation.GetText ("string-nat-New Zealander");
				break;
			case "Martinique":
				result = Translation.GetText ("string-nat-Martinique");
				break;
			case "Bulgarian":
				result = Translation.GetText ("string-nat-Bulgarian");
				break;
			case "Macedonian":
				result = Translation.GetText ("string-nat-Macedonian");
				break;
			case "Slovenian":
				result = Translation.GetText ("string-nat-Slovenian");
				break;
			case "Eritrea":
				result = Translation.GetText ("string-nat-Eritrea");
				break;
			case "Cameroonian":
				result = Translation.GetText ("string-nat-Cameroonian");
				break;
			case "Armenian":
				result = Translation.GetText ("string-nat-Armenian");
				break;
			case "Moroccan":
				result = Translation.GetText ("string-nat-Moroccan");
				break;
			case "Surinamese":
				result = Translation.GetText ("string-nat-Surinamese");
				break;
			case "Peruvian":
				result = Translation.GetText ("string-nat-Peruvian");
				break;
			case "Guinea-Bissau":
				result = Translation.GetText ("string-nat-Guinea-Bissau");
				break;
			case "Slovak":
				result = Translation.GetText ("string-nat-Slovak");
				break;
			case "Hungarian":
				result = Translation.GetText ("string-nat-Hungarian");
				break;
			case "Senegalese":
				result = Translation.GetText ("string-nat-Senegalese");
				break;
			case "Togolese":
				result = Translation.GetText ("string-nat-Togolese");
				break;
			case "Tunisian":
				result = Translation.GetText ("string-nat-Tunisian");
				break;
			case "Bosnian":
				result = Translation.GetText ("string-nat-Bosnian");
				break;
			case "Sierra Leonean":
				result = Translation.GetText ("string-nat-Sierra Leonean");
				break;
			case "Estonian":
				result = Translation.GetText ("string-nat-Estonian");
				break;
			case "Paraguayan":
				result = Translation.GetText ("string-nat-Paraguayan");
				break;
			case "Curaçaoan":
				result = Translation.GetText ("string-nat-Curaçaoan");
				break;
			case "Montenegran":
				result = Translation.GetText ("string-nat-Montenegran");
				break;
			case "Cape Verdean":
				result = Translation.GetText ("string-nat-Cape Verdean");
				break;
			case "Guadeloupe":
				result = Translation.GetText ("string-nat-Guadeloupe");
				break;
			case "Angolan":
				result = Translation.GetText ("string-nat-Angolan");
				break;
			case "Comoros":
				result = Translation.GetText ("string-nat-Comoros");
				break;
			case "Georgian":
				result = Translation.GetText ("string-nat-Georgian");
				break;
			case "Beninese":
				result = Translation.GetText ("string-nat-Beninese");
				break;
			case "Belarusian":
				result = Translation.GetText ("string-nat-Belarusian");
				break;
			case "Zambian":
				result = Translation.GetText ("string-nat-Zambian");
				break;
			case "Malian":
				result = Translation.GetText ("string-nat-Malian");
				break;
			case "Congolese":
				result = Translation.GetText ("string-nat-Congolese");
				break;
			case "Lithuanian":
				result = Translation.GetText ("string-nat-Lithuanian");
				break;
			case "Salvadoran":
				result = Translation.GetText ("string-nat-Salvadoran");
				break;
			case "Puerto Rican":
				result = Translation.GetText ("string-nat-Puerto Rican");
				break;
			case "Iranian":
				result = Translation.GetText ("string-nat-Iranian");
				break;
			case "Venezuelan":
				result = Translation.GetText ("string-nat-Venezuelan");
				break;
			case "Israeli":
				result = Translation.GetText ("string-nat-Israeli");
				break;
			case "North Korean":
				result = Translation.GetText ("string-nat-North Korean");
				break;
			case "Albanian":
				result = Translation.GetText ("string-nat-Albanian");
				break;
			case "Rwandan":
				result = Translation.GetText ("string-nat-Rwandan");
				break;
			case "Ecuadorian":
				result = Translation.GetText ("string-nat-Ecuadorian");
				break;
			case "Costa Rican":
				result = Translation.GetText ("string-nat-Costa Rican");
				break;
			case "Palestinian Territory":
				result = Translation.GetText ("string-nat-Palestinian Territory");
				break;
			case "Kenyan":
				result = Translation.GetText ("string-nat-Kenyan");
				break;
			case "Haitian":
				result = Translation.GetText ("string-nat-Haitian");
				break;
			case "Azerbaijani":
				result = Translation.GetText ("string-nat-Azerbaijani");
				break;
			case "Cypriot":
				result = Translation.GetText ("string-nat-Cypriot");
				break;
			case "Guinean":
				result = Translation.GetText ("string-nat-Guinean");
				break;
			case "Iraqi":
				result = Translation.GetText ("string-nat-Iraqi");
				break;
			case "Dominican":
				result = Translation.GetText ("string-nat-Dominican");
				break;
			case "Mauritian ":
				result = Translation.GetText ("string-nat-Mauritian");
				break;
			case "Burkinabe":
				result = Translation.GetText ("string-nat-Burkinabe");
				break;
			case "Moldovian":
				result = Translation.GetText ("string-nat-Moldovian");
				break;
			case "Equatorial Guinean":
				result = Translation.GetText ("string-nat-Equatorial Guinean");
				break;
			case "Panamanian":
				result = Translation.GetText ("string-nat-Panamanian");
				break;
			case "Uzbekistani":
				result = Translation.GetText ("string-nat-Uzbekistani");
				break;
			case "Latvian":
				result = Translation.GetText ("string-nat-Latvian");
				break;
			case "Bolivian":
				result = Translation.GetText ("string-nat-Bolivian");
				break;
			case "Montserratian":
				result = Translation.GetText ("string-nat-Montserratian");
				break;
			case "South African":
				result = Translation.GetText ("string-nat-South African");
				break;
			case "Liberian":
				result = Translation.GetText ("string-nat-Liberian");
				break;
			case "Honduran":
				result = Translation.GetText ("string-nat-Honduran");
				break;
			case "French Guiana":
				result = Translation.GetText ("string-nat-French Guiana");
				break;
			case "Mauritania":
				result = Translation.GetText ("string-nat-Mauritania");
				break;
			case "Jersey":
				result = Translation.GetText ("string-nat-Jersey");
				break;
			case "Gambian":
				result = Translation.GetText ("string-nat-Gambian");
				break;
			case "Ethiopean":
				result = Translation.GetText ("string-nat-Ethiopean");
				break;
			case "Syrian":
				result = Translation.GetText ("string-nat-Syrian");
				break;
			case "Philippines":
				result = Translation.GetText ("string-nat-Philippines");
				break;
			case "Gabonese":
				result = Translation.GetText ("string-nat-Gabonese");
				break;
			case "Nigerien":
				result = Translation.GetText ("string-nat-Nigerien");
				break;
			case "Madagascan":
				result = Translation.GetText ("string-nat-Madagascan");
				break;
			case "Luxembourger":
				result = Translation.GetText ("string-nat-Luxembourger");
				break;
			case "Maltese":
				result = Translation.GetText ("string-nat-Maltese");
				break;
			case "Afghanistan":
				result = Translation.GetText ("string-nat-Afghanistan");
				break;
			case "Bermudan":
				result = Translation.GetText ("string-nat-Bermudan");
				break;
			case "Libyan":
				result = Translation.GetText ("string-nat-Libyan");
				break;
			case "Bahraini":
				result = Translation.GetText ("string-nat-Bahraini");
				break;
			case "Sao Tome and Principe":
				result = Translation.GetText ("string-nat-Sao Tome and Principe");
				break;
			case "Cuban":
				result = Translation.GetText ("string-nat-Cuban");
				break;
			case "Turkmen":
				result = Translation.GetText ("string-nat-Turkmen");
				break;
			case "Lebanese":
				result = Translation.GetText ("string-nat-Lebanese");
				break;
			case "Zimbabwean":
				result = Translation.GetText ("string-nat-Zimbabwean");
				break;
			case "Mayotte":
				result = Translation.GetText ("string-nat-Mayotte");
				break;
			case "Mozambican":
				result = Translation.GetText ("string-nat-Mozambican");
				break;
			case "Indian":
				result = Translation.GetText ("string-nat-Indian");
				break;
			case "New Caledonia":
				result = Translation.GetText ("string-nat-New Caledonia");
				break;
			case "Papua New Guinea":
				result = Translation.GetText ("string-nat-Papua New Guinea");
				break;
			case "Liechtensteiner":
				result = Translation.GetText ("string-nat-Liechtensteiner");
				break;
			case "Aruba":
				result = Translation.GetText ("string-nat-Aruba");
				break;
			case "Fiji":
				result = Translation.GetText ("string-nat-Fiji");
				break;
			case "Maldives":
				result = Translation.GetText ("string-nat-Maldives");
				break;
			case "Faroese":
				result = Translation.GetText ("string-nat-Faroese");
				break;
			case "Kazakhstani":
				result = Translation.GetText ("string-nat-Kazakhstani");
				break;
			case "Kyrgyzstan":
				result = Translation.GetText ("string-nat-Kyrgyzstan");
				break;
			case "Hong Konger":
				result = Translation.GetText ("string-nat-Hong Konger");
				break;
			case "Réunion":
				result = Translation.GetText ("string-nat-Réunion");
				break;
			case "Jordanian ":
				result = Translation.GetText ("string-nat-Jordanian");
				break;
			case "Lao":
				result = Translation.GetText ("string-nat-Lao");
				break;
			case "Grenadian":
				result = Translation.GetText ("string-nat-Grenadian");
				break;
			case "Tanzania":
				result = Translation.GetText ("string-nat-Tanzania");
				break;
			case "Vietnam":
				result = Translation.GetText ("string-nat-Vietnam");
				break;
			case "Ugandan":
				result = Translation.GetText ("string-nat-Ugandan");
				break;
			case "Thai":
				result = Translation.GetText ("string-nat-Thai");
				break;
			case "Guatemalan":
				result = Translation.GetText ("string-nat-Guatemalan");
				break;
			case "Nicaraguan":
				result = Translation.GetText ("string-nat-Nicaraguan");
				break;
			case "Saint Lucia":
				result = Translation.GetText ("string-nat-Saint Lucia");
				break;
			case "Samoa":
				result = Translation.GetText ("string-nat-Samoa");
				break;
			case "Timor-Leste":
				result = Translation.GetText ("string-nat-Timor-Leste");
				break;
			case "Saint Vincent and the Grenadines":
				result = Translation.GetText ("string-nat-Saint Vincent and the Grenadines");
				break;
			case "Namibian":
				result = Translation.GetText ("string-nat-Namibian");
				break;
			case "Chadian":
				result = Translation.GetText ("string-nat-Chadian");
				break;
			case "Belize":
				result = Translation.GetText ("string-nat-Belize");
				break;
			case "Saudi Arabian":
				result = Translation.GetText ("string-nat-Saudi Arabian");
				break;
			case "Sammarinese":
				result = Translation.GetText ("string-nat-Sammarinese");
				break;
			case "Burundian":
				result = Translation.GetText ("string-nat-Burundian");
				break;
			case "Indonesian":
				result = Translation.GetText ("string-nat-Indonesian");
				break;
			}
		}
		return result;
	}

	/// <summary>
	/// Builds a cup title from a cup type number and a nationality string. Type 0, and any number
	/// not listed, uses the "string-comp-cup-name" template, while type 1 uses
	/// "string-comp-leaguecup-name". Both substitute the nationality for the "Country Nationality"
	/// placeholder through Translation.TemplateReplace. Type 2 appends the text of the "shield" key
	/// after the nationality and a space. Type 3 returns the fixed English "Super Cup" and ignores
	/// both nationality and translation. For example, id 9 gives exactly what id 0 gives.
	/// </summary>
	public static string GetCupName (int id, string nationality)
	{
		string result;
		switch (id) {
		case 0:
		default:
			result = Translation.TemplateReplace (Translation.GetText ("string-comp-cup-name"), new Dictionary<string, string> {
				{
					"Country Nationality",
					nationality
				}
			});
			break;
		case 1:
			result = Translation.TemplateReplace (Translation.GetText ("string-comp-leaguecup-name"), new Dictionary<string, string> {
				{
					"Country Nationality",
					nationality
				}
			});
			break;
		case 2:
			result = nationality + " " + Translation.GetText ("shield");
			break;
		case 3:
			result = "Super Cup";
			break;
		}
		return result;
	}

	public static float GetLatitude (int ID)
	{
		if (Game.instance.g_CountryData.ContainsKey (ID)) {
			return Game.instance.g_CountryData [ID].Latitude;
		}
		return 0f;
	}

	public static float GetLongitude (int ID)
	{
		if (Game.instance.g_CountryData.ContainsKey (ID)) {
			return Game.instance.g_CountryData [ID].Longitude;
		}
		return 0f;
	}

	/// <summary>
	/// Returns 0 when the id is not loaded, the same value the Friendly placeholder holds.
	/// </summary>
	public static int GetEconomy (int ID)
	{
		if (Game.instance.g_CountryData.ContainsKey (ID)) {
			return Game.instance.g_CountryData [ID].Economy;
		}
		return 0;
	}

	/// <summary>
	/// A missing id gives 0, which LeagueData's continent switch handles in its default branch, the
	/// same as continent 1.
	/// </summary>
	public static int GetContinent (int ID)
	{
		if (Game.instance.g_CountryData.ContainsKey (ID)) {
			return Game.instance.g_CountryData [ID].Continent;
		}
		return 0;
	}

	/// <summary>
	/// Ids 0 and 2 return "Unknown" without any lookup. Any other id is read with the dictionary
	/// indexer, so an id that is not loaded throws KeyNotFoundException rather than falling back
	/// like the getters above.
	/// </summary>
	public static string GetName (int ID)
	{
		if (ID == 2 || ID == 0) {
			return "Unknown";
		}
		string text = Game.instance.g_CountryData [ID].Name;
		string text2 = text;
		if (text2 != null) {
			// The name is reshaped into a translation key: "&" becomes "and", apostrophes are
			// dropped, round brackets become square ones and spaces become hyphens, then "cn-" is
			// prefixed. For example, "Trinidad & Tobago" becomes "Trinidad-and-Tobago" and is
			// looked up as "cn-Trinidad-and-Tobago".
			text2 = text2.Replace ("&", "and").Replace ("'", string.Empty).Replace ("(", "[").Replace (")", "]").Replace (" ", "-");
			// When no such key exists, the reshaped form is returned, not the original name.
			// Callers therefore see hyphens instead of spaces for untranslated names, e.g.
			// "Trinidad-and-Tobago".
			if (Translation.translationDictionary.ContainsKey ("cn-" + text2)) {
				text2 = Translation.GetText ("cn-" + text2);
			}
		}
		return text2;
	}

	/// <summary>
	/// Linear scan over every loaded country, comparing codes exactly; the first match in
	/// dictionary enumeration order wins, and -1 means no match. Every Friendly placeholder row
	/// gets code N/A, so looking up N/A returns whichever of them is enumerated first.
	/// </summary>
	public static int GetCountryIDFromCode (string code)
	{
		foreach (KeyValuePair<int, CountryData> current in Game.instance.g_CountryData) {
			if (current.Value.Code == code) {
				return current.Key;
			}
		}
		return -1;
	}

	/// <summary>
	/// Same scan as GetCountryIDFromCode, but it returns the record itself, or null when nothing
	/// matches. Callers must check for null before reading fields.
	/// </summary>
	public static CountryData getCountryDataFromCode (string code)
	{
		Dictionary<int, CountryData>.Enumerator enumerator = Game.instance.g_CountryData.GetEnumerator ();
		while (enumerator.MoveNext ()) {
			KeyValuePair<int, CountryData> current = enumerator.Current;
			if (current.Value.Code == code) {
				return current.Value;
			}
		}
		return null;
	}

	/// <summary>
	/// Empty string for a missing id; a Friendly placeholder returns N/A.
	/// </summary>
	public static string GetCode (int ID)
	{
		if (Game.instance.g_CountryData.ContainsKey (ID)) {
			return Game.instance.g_CountryData [ID].Code;
		}
		return string.Empty;
	}
}
