/*
 * Drives the new-game flow from country choice to a started game. The country screen clones a
 * template box per playable country, allows up to four countries that share a season start month,
 * and lists their leagues. Choosing a league or confirming builds static maps (country to leagues,
 * league to clubs), draws a picker with wrap-around arrows and club search, and downloads club
 * logos on a background task. PickClub then sets save metadata, initialises the game for the
 * chosen club on a background task, draws the in-game UI and logs analytics events. Selection
 * state lives in static fields, so it is shared by every instance of this component.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using CielaSpike;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.Networking;
using UnityEngine.UI;

public class ClubPickerScreen : MonoBehaviour
{
	private enum OptionsButtons
	{
		leftButton,
		rightButton
	}

	/// <summary>
	/// Attached at runtime to each cloned country box so the toggle listener can read the country's
	/// ID and season start month and block choices that mix start months.
	/// </summary>
	public class CountryBoxInfo : MonoBehaviour
	{
		public int CountryID;

		/// <summary>
		/// Month of the association's first season start date; only countries with the same month
		/// can be chosen together.
		/// </summary>
		public int StartMonth;

		/// <summary>
		/// Set to false by the toggle listener when another box with a different start month is
		/// chosen; turning such a box on only shows a toast.
		/// </summary>
		public bool CurrentlySelectable = true;
	}

	private static UI ui;

	private GameObject clubList;

	private static int countryIndex;

	private static int leagueIndex;

	private static int clubIndex;

	private static int countryCodeSelected;

	private static int leagueCodeSelected;

	private static int clubCodeSelected;

	private static int clubIdPicked;

	/// <summary>
	/// Country IDs in the order their boxes were switched on; index 0 becomes the default country
	/// in the picker.
	/// </summary>
	private static List<int> countriesSelected = new List<int>();

	/// <summary>
	/// Country ID to the IDs of its leagues, rebuilt by PopulateAvailableLeaguesClubs or, when
	/// empty, by GetChosenCountryClubImageInfo.
	/// </summary>
	private static Dictionary<int, List<int>> leaguesSelected = new Dictionary<int, List<int>>();

	/// <summary>
	/// League ID to the IDs of its clubs; every arrow, search and star lookup indexes into these
	/// lists.
	/// </summary>
	private static Dictionary<int, List<int>> clubsSelected = new Dictionary<int, List<int>>();

	public Sprite StarOn;

	public Sprite StarOff;

	public Sprite StarHalf;

	/// <summary>
	/// Awake has already stored the UI instance before this runs; the dropdown found here stays
	/// hidden until a search finds matches.
	/// </summary>
	private void Start()
	{
		clubList = UI.screens[2].transform.Find("ClubPickerPanel/ClubsDropDown").gameObject;
		// When the app identifier matches this value, the loading panel swaps its image for a text
		// logo that shows the game name.
		if (Application.identifier == "com.jallevik.sm2018")
		{
			base.transform.Find("LoadingPanel/Image").gameObject.SetActive(false);
			base.transform.Find("LoadingPanel/ChinaLogo").gameObject.SetActive(true);
			base.transform.Find("LoadingPanel/ChinaLogo").GetComponent<Text>().text = Game.GameName;
		}
	}

	private void Awake()
	{
		ui = GameObject.Find("UI").GetComponent<UI>();
	}

	/// <summary>
	/// Unity's Dropdown creates a "Dropdown List" child while expanded; once that child is gone the
	/// list was dismissed, so the whole dropdown is hidden again.
	/// </summary>
	private void Update()
	{
		if (clubList.activeInHierarchy && clubList.transform.Find("Dropdown List") == null)
		{
			clubList.SetActive(false);
		}
	}

	/// <summary>
	/// Heading shows the prompt plus a "[selected / 4]" counter; 4 is the same limit the toggle
	/// listener enforces.
	/// </summary>
	private void UpdateSelectedCountryCount()
	{
		UI.screens[22].transform.Find("CountryList/Heading/Text").GetComponent<Text>().text = Translation.TemplateReplace(Translation.GetText("select-countries-prompt"), new Dictionary<string, string>
		{
			{
				"count",
				4.ToString()
			}
		}) + " - [" + countriesSelected.Count + " / " + 4 + "]";
	}

	/// <summary>
	/// Builds one toggle box per playable country and wires the selection rules; DrawCountryList
	/// calls it only when no "CountryBox0" exists, so boxes are created once.
	/// </summary>
	private void PopulateCountryList()
	{
		UpdateSelectedCountryCount();
		string text = Translation.TemplateReplace(Translation.GetText("select-countries-prompt"), new Dictionary<string, string>
		{
			{
				"count",
				4.ToString()
			}
		});
		UI.screens[22].transform.Find("Top/Text").GetComponent<Text>().text = text + "\n" + Translation.GetText("game-country-performance");
		UI.screens[22].transform.Find("LeagueList/LeagueHeading/Text").GetComponent<Text>().text = Translation.GetText("choose-league");
		// Clears any earlier choice, since the new boxes all start switched off.
		countriesSelected = new List<int>();
		GameObject countryBox = UI.screens[22].transform.Find("CountryList/ScrollView/CountryListPanel/CountryBox").gameObject;
		List<GameObject> chosenCountries = new List<GameObject>();
		List<string> list = new List<string>();
		// With this identifier the countries are regrouped by continent in the order 4, 6, 2, 3,
		// 5, 1; a country whose continent is outside 1 to 6 is left out of the list.
		if (Application.identifier == "com.jallevik.sm2018")
		{
			List<string> list2 = new List<string>();
			List<string> list3 = new List<string>();
			List<string> list4 = new List<string>();
			List<string> list5 = new List<string>();
			List<string> list6 = new List<string>();
			List<string> list7 = new List<string>();
			foreach (string item2 in Constants.g_countrydata_playable_list)
			{
				switch (CountryData.GetContinent(CountryData.GetCountryIDFromCode(item2)))
				{
				case 1:
					list2.Add(item2);
					break;
				case 2:
					list3.Add(item2);
					break;
				case 3:
					list4.Add(item2);
					break;
				case 4:
					list5.Add(item2);
					break;
				case 5:
					list6.Add(item2);
					break;
				case 6:
					list7.Add(item2);
					break;
				}
			}
			list.AddRange(list5);
			list.AddRange(list7);
			list.AddRange(list3);
			list.AddRange(list4);
			list.AddRange(list6);
			list.AddRange(list2);
		}
		else
		{
			// Other builds use the constant list itself, in its own order.
			list = Constants.g_countrydata_playable_list;
		}
		for (int i = 0; i < list.Count; i++)
		{
			// Copied per iteration so each listener keeps its own values; num and countryBoxClone
			// are likewise declared inside the loop for the closure.
			int thisIndex = i;
			int num = CountryData.GetCountryIDFromCode(list[thisIndex]);
			GameObject countryBoxClone = UnityEngine.Object.Instantiate(countryBox);
			countryBoxClone.transform.SetParent(countryBox.transform.parent);
			countryBoxClone.transform.localScale = countryBox.transform.localScale;
			// The numbered name is what DrawCountryList checks to see whether the list already
			// exists.
			countryBoxClone.name = "CountryBox" + thisIndex;
			countryBoxClone.GetComponentInChildren<Text>().text = CountryData.GetName(num);
			countryBoxClone.transform.Find("CountryFlag").GetComponent<Image>().sprite = ImageController.GetCountryFlag(list[thisIndex]);
			countryBoxClone.SetActive(true);
			CountryBoxInfo info = countryBoxClone.AddComponent<CountryBoxInfo>();
			CountryBoxInfo countryBoxInfo = info;
			Association.FirstSeasonDetails firstSeasonDetails = Association.GetFirstSeasonDetails(num);
			countryBoxInfo.StartMonth = firstSeasonDetails.StartDate.Month;
			info.CountryID = num;
			countryBoxClone.GetComponent<Toggle>().onValueChanged.AddListener(delegate
			{
				CountryBoxInfo component = countryBoxClone.GetComponent<CountryBoxInfo>();
				if (!component.CurrentlySelectable)
				{
					Helpers.ShowToast(Translation.GetText("country-selection-not-allowed"));
				}
				else
				{
					if (countryBoxClone.GetComponent<Toggle>().isOn)
					{
						countryBoxClone.GetComponent<Image>().color = new Color(0.105f, 0.611f, 0.039f);
						countryBoxClone.transform.Find("CountryName").GetComponent<Text>().color = new Color(1f, 1f, 1f);
						chosenCountries.Add(countryBoxClone);
						countriesSelected.Add(num);
					}
					else
					{
						countryBoxClone.GetComponent<Image>().color = Color.white;
						countryBoxClone.transform.Find("CountryName").GetComponent<Text>().color = Helpers.HexToColour("323232FF");
						chosenCountries.Remove(countryBoxClone);
						countriesSelected.Remove(num);
					}
					UpdateSelectedCountryCount();
					drawLeaguesFromSelectedCountries();
					// A fifth choice switches off the fourth box chosen; setting isOn fires this
					// listener again, which takes the else branch and removes it, leaving four.
					if (chosenCountries.Count > 4)
					{
						chosenCountries[3].GetComponent<Toggle>().isOn = false;
					}
					// GetComponentsInChildren returns every component, so each clone is visited
					// once per component; the updates repeat harmlessly. The name test skips the
					// hidden template and the panel itself.
					Component[] componentsInChildren = countryBox.transform.parent.GetComponentsInChildren<Component>();
					foreach (Component component2 in componentsInChildren)
					{
						if (component2.name != "CountryBox" && component2.name.Contains("CountryBox"))
						{
							CountryBoxInfo countryBoxInfo2 = component2.GetComponent<CountryBoxInfo>();
							if (countryBoxInfo2 != null)
							{
								// With nothing chosen every box is enabled again; otherwise only
								// boxes whose start month equals the toggled box's stay
								// selectable. Example: after choosing an August-start country,
								// March-start boxes get the disabled colour and
								// CurrentlySelectable false.
								if (countriesSelected.Count == 0 || countryBoxInfo2.StartMonth == component.StartMonth)
								{
									countryBoxInfo2.CurrentlySelectable = true;
									if (!countriesSelected.Contains(countryBoxInfo2.CountryID))
									{
										component2.GetComponent<Image>().color = Color.white;
									}
								}
								else
								{
									countryBoxInfo2.CurrentlySelectable = false;
									component2.GetComponent<Image>().color = component2.GetComponent<Toggle>().colors.disabledColor;
								}
							}
						}
					}
				}
			});
		}
	}

	/// <summary>
	/// Rebuilds the league list from scratch each time the country selection changes.
	/// </summary>
	private void drawLeaguesFromSelectedCountries()
	{
		GameObject gameObject = UI.screens[22].transform.Find("LeagueList/ScrollView/LeagueListPanel").gameObject;
		GameObject gameObject2 = gameObject.transform.Find("leagueBox").gameObject;
		int childCount = gameObject.transform.childCount;
		// Starts at 1 to keep the template, which is expected to be the first child; Destroy takes
		// effect at frame end, so childCount is read before the loop.
		for (int i = 1; i < childCount; i++)
		{
			GameObject gameObject3 = gameObject.transform.GetChild(i).gameObject;
			UnityEngine.Object.Destroy(gameObject3);
		}
		foreach (int item in countriesSelected)
		{
			// Every league whose AssociationID equals a selected country gets a cloned box, so a
			// country with three leagues adds three entries.
			foreach (int key in Game.instance.g_LeagueData.Keys)
			{
				if (Game.instance.g_LeagueData[key].AssociationID != item)
				{
					continue;
				}
				GameObject gameObject4 = UnityEngine.Object.Instantiate(gameObject2);
				gameObject4.transform.SetParent(gameObject.transform);
				gameObject4.transform.localScale = gameObject2.transform.localScale;
				gameObject4.SetActive(true);
				gameObject4.name = "League" + key;
				string photoFilename = Game.instance.g_LeagueData[key].PhotoFilename;
				gameObject4.transform.Find("leagueName").GetComponent<Text>().text = LeagueData.GetName(key);
				// The league logo loads as a coroutine on the Game instance, using the league
				// image cache and its cache key.
				Game.instance.StartCoroutine(Game.instance.LoadImage(Helpers.GetLeagueImageUrl(photoFilename), photoFilename, gameObject4.transform.Find("leagueFlag").GetComponent<Image>(), Game.instance.cachedLeagueImages, "SM2018_league_image_cache", "https://images.example/images/logos/leagues/"));
				gameObject4.transform.Find("countryName").GetComponent<Text>().text = CountryData.GetName(item);
				gameObject4.transform.Find("countryFlag").GetComponent<Image>().sprite = ImageController.GetCountryFlag(CountryData.GetCode(item));
				gameObject4.GetComponent<Button>().onClick.RemoveAllListeners();
				// The click builds the picker maps, opens the picker on this league and country,
				// hides the picker behind the loading panel, and the coroutine reveals it once
				// that league's club logos are fetched.
				gameObject4.GetComponent<Button>().onClick.AddListener(delegate
				{
					if (countriesSelected.Count != 0)
					{
						PopulateAvailableLeaguesClubs();
						DrawClubPicker(key, item);
						GameObject gameObject5 = GameObject.Find("ClubPickerScreen").transform.Find("BackBtn").gameObject;
						gameObject5.SetActive(false);
						GameObject gameObject6 = GameObject.Find("ClubPickerScreen").transform.Find("LoadingPanel").gameObject;
						GameObject gameObject7 = GameObject.Find("ClubPickerPanel");
						gameObject7.SetActive(false);
						gameObject6.SetActive(true);
						gameObject6.transform.Find("Text").GetComponent<Text>().text = Translation.GetText("downloading-game-data");
						StartCoroutine(GrabImagesThenShowClubPicker(key, item));
					}
					else
					{
						Helpers.ShowToast("Please select a country");
					}
				});
			}
		}
	}

	/// <summary>
	/// Shows the country screen; ConfirmBtn opens the picker on the first selected country and its
	/// first league, both chosen by PopulateAvailableLeaguesClubs just before DrawClubPicker.
	/// </summary>
	public void DrawCountryList()
	{
		UI.screens[22].SetActive(true);
		if (GameObject.Find("CountryBox0") == null)
		{
			PopulateCountryList();
		}
		UI.screens[22].transform.Find("ConfirmBtn/Text").GetComponent<Text>().text = Translation.GetText("confirm");
		UI.screens[22].transform.Find("BackBtn").GetComponent<Button>().onClick.AddListener(delegate
		{
			UI.screens[22].SetActive(false);
			UI.screens[0].SetActive(true);
		});
		UI.screens[22].transform.Find("ConfirmBtn").GetComponent<Button>().onClick.AddListener(delegate
		{
			if (countriesSelected.Count != 0)
			{
				PopulateAvailableLeaguesClubs();
				DrawClubPicker(leagueCodeSelected, countryCodeSelected);
				GameObject gameObject = GameObject.Find("ClubPickerScreen").transform.Find("BackBtn").gameObject;
				gameObject.SetActive(false);
				GameObject gameObject2 = GameObject.Find("ClubPickerScreen").transform.Find("LoadingPanel").gameObject;
				GameObject gameObject3 = GameObject.Find("ClubPickerPanel");
				gameObject3.SetActive(false);
				gameObject2.SetActive(true);
				gameObject2.transform.Find("Text").GetComponent<Text>().text = Translation.GetText("downloading-game-data");
				StartCoroutine(GrabImagesThenShowClubPicker(leagueCodeSelected, countryCodeSelected));
			}
			else
			{
				Helpers.ShowToast(Translation.GetText("please-select-country"));
			}
		});
	}

	/// <summary>
	/// Skips the country screen: the selection is fixed to one country and DrawClubPicker opens on
	/// the given league, with no logo download step and a back button that returns to screen 0.
	/// </summary>
	public void DrawClubPickerChina()
	{
		if (GameObject.Find("CountryBox0") == null)
		{
			PopulateCountryList();
		}
		countriesSelected = new List<int> { 42 };
		PopulateAvailableLeaguesClubs();
		DrawClubPicker(18, 42);
		base.transform.Find("LoadingPanel").gameObject.SetActive(false);
		base.transform.Find("BackBtn").GetComponent<Button>().onClick.RemoveAllListeners();
		base.transform.Find("BackBtn").GetComponent<Button>().onClick.AddListener(delegate
		{
			UI.screens[2].SetActive(false);
			UI.screens[0].SetActive(true);
		});
		base.gameObject.SetActive(true);
	}

	/// <summary>
	/// Both fetches run through StartCoroutineAsync, which runs the enumerator off the main thread;
	/// task.Wait() suspends this coroutine until the first fetch ends.
	/// </summary>
	public IEnumerator GrabImagesThenShowClubPicker(int leagueID = -1, int countryID = -1, bool showClubPicker = true)
	{
		Task task;
		// First fetch covers only the requested league, or the whole country when leagueID is -1,
		// so the picker can appear quickly.
		this.StartCoroutineAsync(Game.instance.GetClubImages(GetChosenCountryClubImageInfo(leagueID, countryID), Game.instance.cachedClubImages, "SM2018_club_image_cache"), out task);
		yield return task.Wait();
		try
		{
			// Persists the image cache under its key; any save exception is swallowed so the
			// picker still opens.
			ES2.Save(Game.instance.cachedClubImages, "SM2018_club_image_cache");
		}
		catch
		{
		}
		// Second fetch covers all chosen countries plus continental competition clubs and is not
		// waited for, so it continues while the picker is shown.
		this.StartCoroutineAsync(Game.instance.GetClubImages(GetChosenCountryClubImageInfo(), Game.instance.cachedClubImages, "SM2018_club_image_cache"), out task);
		// When the server flagged a forced image update, the flag is cleared and a completion
		// notice is posted with the stored customer ID.
		if (Game.forceClubImageUpdate)
		{
			Game.forceClubImageUpdate = false;
			AjaxRequest ajaxRequest = new AjaxRequest();
			Dictionary<string, string> dictionary = new Dictionary<string, string>();
			dictionary.Add("action", "forceUpdateComplete");
			dictionary.Add("custid", PlayerPrefs.GetString("prefservercid"));
			Dictionary<string, string> parameters = dictionary;
			ajaxRequest.Post(parameters, forceUpdateCallback);
		}
		if (showClubPicker)
		{
			GameObject gameObject = GameObject.Find("ClubPickerScreen");
			gameObject.transform.Find("LoadingPanel").gameObject.SetActive(false);
			gameObject.transform.Find("ClubPickerPanel").gameObject.SetActive(true);
			gameObject.transform.Find("BackBtn").gameObject.SetActive(true);
		}
		yield return null;
	}

	public void forceUpdateCallback(WWW response)
	{
	}

	private object GetAllImagesInBackground()
	{
		Game.instance.GetClubImages(GetChosenCountryClubImageInfo(), Game.instance.cachedClubImages, "SM2018_club_image_cache");
		return true;
	}

	private void DoneWithImageLoading(object res)
	{
		print("DONE BACKGROUND LOADING IMAGES");
	}

	/// <summary>
	/// Resets the picker indices and rebuilds leaguesSelected and clubsSelected from
	/// countriesSelected, then selects the first country, its first league and that league's first
	/// club. Needs at least one selected country, a league for it and a club in that league, or the
	/// last lookups throw.
	/// </summary>
	private void PopulateAvailableLeaguesClubs()
	{
		countryIndex = 0;
		countryCodeSelected = 0;
		leagueCodeSelected = 0;
		leagueIndex = 0;
		clubIndex = 0;
		Game.instance.ChosenCountries = new List<int>();
		leaguesSelected = new Dictionary<int, List<int>>();
		clubsSelected = new Dictionary<int, List<int>>();
		bool flag = Application.identifier == "com.jallevik.sm2018";
		for (int i = 0; i < countriesSelected.Count; i++)
		{
			int num = countriesSelected[i];
			Game.instance.ChosenCountries.Add(num);
			foreach (int key in Game.instance.g_LeagueData.Keys)
			{
				// With this identifier, each selected country only receives league 18 of
				// association 42, stored under the selected country's own ID.
				if ((!flag && Game.instance.g_LeagueData[key].AssociationID == num) || (flag && Game.instance.g_LeagueData[key].AssociationID == 42 && key == 18))
				{
					if (leaguesSelected.ContainsKey(num))
					{
						leaguesSelected[num].Add(key);
					}
					else
					{
						leaguesSelected.Add(num, new List<int> { key });
					}
					foreach (int clubID in Game.instance.g_LeagueData[key].ClubIDs)
					{
						if (clubsSelected.ContainsKey(key))
						{
							clubsSelected[key].Add(clubID);
						}
						else
						{
							clubsSelected.Add(key, new List<int> { clubID });
						}
					}
					// Without a custom name pack (ID -1), clubs are reordered by their club data
					// ID.
					if (clubsSelected.ContainsKey(key) && Game.instance.CurrentNamePackID == -1)
					{
						clubsSelected[key] = clubsSelected[key].OrderBy(Club.GetClubDataID).ToList();
					}
				}
			}
		}
		countryCodeSelected = countriesSelected[countryIndex];
		leagueCodeSelected = leaguesSelected[countryCodeSelected][0];
		clubIdPicked = clubsSelected[leagueCodeSelected][0];
	}

	/// <summary>
	/// Positive IDs move the selection to that country and league and find their indices; with the
	/// defaults it draws whatever selection the static fields already hold.
	/// </summary>
	public void DrawClubPicker(int leagueID = 0, int countryID = 0)
	{
		if (leagueID > 0 && countryID > 0)
		{
			countryCodeSelected = countryID;
			leagueCodeSelected = leagueID;
			for (int i = 0; i < countriesSelected.Count; i++)
			{
				if (countriesSelected[i] == countryCodeSelected)
				{
					countryIndex = i;
				}
			}
			for (int j = 0; j < leaguesSelected[countryCodeSelected].Count; j++)
			{
				if (leaguesSelected[countryCodeSelected][j] == leagueCodeSelected)
				{
					leagueIndex = j;
				}
			}
		}
		Translation.TranslateClubPicker(base.gameObject);
		UI.screens[22].SetActive(false);
		UI.screens[2].SetActive(true);
		DrawClubPickerCountries();
		DrawLeagues();
		DrawClubs();
		Button component = GameObject.Find("TakeControlBtn").GetComponent<Button>();
		Button component2 = UI.screens[2].transform.Find("BackBtn").GetComponent<Button>();
		component.onClick.RemoveAllListeners();
		component2.onClick.RemoveAllListeners();
		component2.onClick.AddListener(delegate
		{
			UI.screens[2].SetActive(false);
			UI.screens[22].SetActive(true);
		});
		// With no saves the game starts in slot 0; clubIdPicked is read when clicked, so the club
		// shown at that moment is used. Otherwise the save/load modal opens instead.
		if (Save.isSaveSlotsEmpty())
		{
			Save.currentSlot = 0;
			component.onClick.AddListener(delegate
			{
				StartCoroutine(PickClub(clubIdPicked));
			});
		}
		else
		{
			component.onClick.AddListener(delegate
			{
				ModalController.Instance().ShowSaveLoadModal(false, true);
			});
		}
		Button component3 = UI.screens[2].transform.Find("ClubPickerPanel/SearchBtn").GetComponent<Button>();
		component3.onClick.AddListener(delegate
		{
			SearchForClub(UI.screens[2].transform.Find("ClubPickerPanel/ClubSearch/Input").GetComponent<InputField>().text);
		});
	}

	/// <summary>
	/// Prefix search, case-insensitive by uppercasing both sides, across every club in every league
	/// of clubsSelected, not just the league on screen.
	/// </summary>
	public void SearchForClub(string searchString)
	{
		searchString = searchString.ToUpper();
		Dictionary<int, string> pickedClubs = new Dictionary<int, string>();
		int num = clubsSelected[leagueCodeSelected].Count - 1;
		foreach (int key in clubsSelected.Keys)
		{
			for (int i = 0; i < clubsSelected[key].Count; i++)
			{
				int num2 = clubsSelected[key][i];
				string text = Club.GetName(num2);
				text = text.ToUpper();
				if (Club.Exists(num2) && SearchString(text, searchString))
				{
					// Keys are club IDs and values the uppercased names; SelectClubFromSearch maps
					// a chosen option text back through this dictionary.
					pickedClubs.Add(num2, text);
				}
			}
		}
		if (pickedClubs.Count > 0)
		{
			clubList.SetActive(true);
			Dropdown clubListDropDown = clubList.GetComponent<Dropdown>();
			clubListDropDown.ClearOptions();
			List<Dropdown.OptionData> options = clubListDropDown.options;
			Dropdown.OptionData optionData = new Dropdown.OptionData();
			// The first option is a prompt, so index 0 is not a club; its text is not among the
			// search results and picking it does nothing.
			optionData.text = Translation.GetText("pick-a-club");
			options.Add(optionData);
			foreach (int key2 in pickedClubs.Keys)
			{
				string value = pickedClubs[key2];
				List<Dropdown.OptionData> options2 = clubListDropDown.options;
				optionData = new Dropdown.OptionData();
				optionData.text = value;
				options2.Add(optionData);
			}
			clubListDropDown.Show();
			clubListDropDown.onValueChanged.RemoveAllListeners();
			clubListDropDown.captionText.text = Translation.GetText("search-Clubs");
			clubListDropDown.onValueChanged.AddListener(delegate
			{
				SelectClubFromSearch(clubListDropDown.options[clubListDropDown.value].text, pickedClubs);
			});
		}
	}

	/// <summary>
	/// Looks the club up by its displayed name; if two results share a name, the first with that
	/// text wins. Then it derives league, country and all three indices from the club so the arrows
	/// continue from the found club.
	/// </summary>
	public void SelectClubFromSearch(string value, Dictionary<int, string> searchResults)
	{
		if (searchResults.ContainsValue(value))
		{
			int key = searchResults.FirstOrDefault((KeyValuePair<int, string> x) => x.Value == value).Key;
			clubIdPicked = key;
			leagueCodeSelected = Club.GetLeagueDataId(key);
			countryCodeSelected = Game.instance.g_LeagueData[leagueCodeSelected].AssociationID;
			countryIndex = countriesSelected.FindIndex((int x) => x == countryCodeSelected);
			leagueIndex = leaguesSelected[countryCodeSelected].FindIndex((int x) => x == leagueCodeSelected);
			clubIndex = clubsSelected[leagueCodeSelected].FindIndex((int x) => x == clubIdPicked);
			ResetText();
		}
	}

	/// <summary>
	/// Match only when the name begins with the search text; for example "MAN" matches "MANCHESTER"
	/// but not "ROMAN".
	/// </summary>
	private static bool SearchString(string clubName, string searchString)
	{
		if (clubName.StartsWith(searchString))
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Refreshes the labels and logo after a search pick without rebuilding the arrow listeners,
	/// which read the static indices at click time.
	/// </summary>
	private void ResetText()
	{
		GameObject gameObject = UI.screens[2].transform.Find("ClubPickerPanel").gameObject;
		GameObject gameObject2 = gameObject.transform.Find("ClubPickerCountry").gameObject;
		GameObject gameObject3 = gameObject.transform.Find("ClubPickerLeague").gameObject;
		GameObject gameObject4 = gameObject.transform.Find("ClubPickerClub").gameObject;
		GameObject gameObject5 = UI.screens[2].transform.Find("ClubPickerPanel/ClubsDropDown").gameObject;
		// Removes the expanded list so Update does not need to close it.
		UnityEngine.Object.Destroy(gameObject5.transform.Find("Dropdown List").gameObject);
		gameObject5.SetActive(false);
		gameObject2.GetComponentInChildren<Text>().text = Game.instance.g_CountryData[countryCodeSelected].Name;
		gameObject3.GetComponentInChildren<Text>().text = Game.instance.g_LeagueData[leagueCodeSelected].Name;
		gameObject4.GetComponentInChildren<Text>().text = Club.GetName(clubIdPicked);
		string logoFilename = Game.instance.g_ClubData[clubIdPicked].LogoFilename;
		StartCoroutine(Game.instance.LoadImage(Helpers.GetClubImageUrl(logoFilename), logoFilename, gameObject.transform.Find("Image").GetComponent<Image>(), Game.instance.cachedClubImages, "SM2018_club_image_cache", "https://images.example/images/logos/clubs/"));
	}

	private void DrawClubPickerCountries()
	{
		GameObject gameObject = UI.screens[2].transform.Find("ClubPickerPanel").gameObject;
		GameObject countryPanel = gameObject.transform.Find("ClubPickerCountry").gameObject;
		GameObject gameObject2 = gameObject.transform.Find("CountryLeftBtn").gameObject;
		GameObject gameObject3 = gameObject.transform.Find("CountryRightBtn").gameObject;
		gameObject2.GetComponent<Button>().onClick.RemoveAllListeners();
		gameObject3.GetComponent<Button>().onClick.RemoveAllListeners();
		countryPanel.GetComponentInChildren<Text>().text = CountryData.GetName(countryCodeSelected);
		// Arrows appear only with two or more countries; each press wraps the index, then redraws
		// leagues and clubs for the new country.
		if (countriesSelected.Count > 1)
		{
			gameObject2.SetActive(true);
			gameObject3.SetActive(true);
			gameObject2.GetComponent<Button>().onClick.AddListener(delegate
			{
				countryPanel.GetComponentInChildren<Text>().text = ChangeCountry(countryIndex - 1);
				DrawLeagues();
				DrawClubs();
			});
			gameObject3.GetComponent<Button>().onClick.AddListener(delegate
			{
				countryPanel.GetComponentInChildren<Text>().text = ChangeCountry(countryIndex + 1);
				DrawLeagues();
				DrawClubs();
			});
		}
		else
		{
			gameObject2.SetActive(false);
			gameObject3.SetActive(false);
		}
	}

	/// <summary>
	/// Wraps around: with 3 countries, index 3 becomes 0 and -1 becomes 2. Resets league and club
	/// positions to the country's first league.
	/// </summary>
	private string ChangeCountry(int countrySelectedIndex)
	{
		if (countrySelectedIndex > countriesSelected.Count - 1)
		{
			countrySelectedIndex = 0;
		}
		else if (countrySelectedIndex < 0)
		{
			countrySelectedIndex = countriesSelected.Count - 1;
		}
		leagueIndex = 0;
		clubIndex = 0;
		countryIndex = countrySelectedIndex;
		countryCodeSelected = countriesSelected[countryIndex];
		leagueCodeSelected = leaguesSelected[countryCodeSelected][0];
		return CountryData.GetName(countryCodeSelected);
	}

	/// <summary>
	/// Shows the selected league's name, or the first league's when leagueCodeSelected is not in
	/// the country's list, and sets up the league arrows.
	/// </summary>
	private void DrawLeagues()
	{
		GameObject gameObject = UI.screens[2].transform.Find("ClubPickerPanel").gameObject;
		GameObject leaguePanel = gameObject.transform.Find("ClubPickerLeague").gameObject;
		GameObject gameObject2 = gameObject.transform.Find("LeagueLeftBtn").gameObject;
		GameObject gameObject3 = gameObject.transform.Find("LeagueRightBtn").gameObject;
		gameObject2.GetComponent<Button>().onClick.RemoveAllListeners();
		gameObject3.GetComponent<Button>().onClick.RemoveAllListeners();
		int index = 0;
		for (int i = 0; i < leaguesSelected[countryCodeSelected].Count; i++)
		{
			if (leaguesSelected[countryCodeSelected][i] == leagueCodeSelected)
			{
				index = i;
			}
		}
		leaguePanel.GetComponentInChildren<Text>().text = Game.instance.g_LeagueData[leaguesSelected[countryCodeSelected][index]].Name;
		if (leaguesSelected[countryCodeSelected].Count > 1)
		{
			gameObject2.SetActive(true);
			gameObject3.SetActive(true);
			gameObject2.GetComponent<Button>().onClick.AddListener(delegate
			{
				leaguePanel.GetComponentInChildren<Text>().text = ChangeLeague(leagueIndex - 1);
				DrawClubs();
			});
			gameObject3.GetComponent<Button>().onClick.AddListener(delegate
			{
				leaguePanel.GetComponentInChildren<Text>().text = ChangeLeague(leagueIndex + 1);
				DrawClubs();
			});
		}
		else
		{
			gameObject2.SetActive(false);
			gameObject3.SetActive(false);
		}
		// Any league redraw resets the picked club to that league's first club.
		clubIdPicked = clubsSelected[leagueCodeSelected][0];
	}

	/// <summary>
	/// Same wrap-around as ChangeCountry over the current country's leagues; clubIndex returns to
	/// 0.
	/// </summary>
	private string ChangeLeague(int leagueSelectedIndex)
	{
		if (leagueSelectedIndex > leaguesSelected[countryCodeSelected].Count - 1)
		{
			leagueSelectedIndex = 0;
		}
		else if (leagueSelectedIndex < 0)
		{
			leagueSelectedIndex = leaguesSelected[countryCodeSelected].Count - 1;
		}
		clubIndex = 0;
		leagueIndex = leagueSelectedIndex;
		leagueCodeSelected = leaguesSelected[countryCodeSelected][leagueIndex];
		return Game.instance.g_LeagueData[leagueCodeSelected].Name;
	}

	private void DrawClubs()
	{
		GameObject clubPickerPanel = UI.screens[2].transform.Find("ClubPickerPanel").gameObject;
		GameObject clubPanel = clubPickerPanel.transform.Find("ClubPickerClub").gameObject;
		GameObject gameObject = clubPickerPanel.transform.Find("ClubLeftBtn").gameObject;
		GameObject gameObject2 = clubPickerPanel.transform.Find("ClubRightBtn").gameObject;
		// Always shows club 0, but calculateStarRating uses clubIndex. ChangeCountry and
		// ChangeLeague reset clubIndex to 0, so the stars match the club shown.
		clubPanel.GetComponentInChildren<Text>().text = Club.GetName(clubsSelected[leagueCodeSelected][0]);
		string logoFilename = Game.instance.g_ClubData[clubsSelected[leagueCodeSelected][0]].LogoFilename;
		StartCoroutine(Game.instance.LoadImage(Helpers.GetClubImageUrl(logoFilename), logoFilename, clubPickerPanel.transform.Find("Image").GetComponent<Image>(), Game.instance.cachedClubImages, "SM2018_club_image_cache", "https://images.example/images/logos/clubs/"));
		calculateStarRating(clubPickerPanel.transform.Find("StarRatingContainer").gameObject);
		gameObject.GetComponent<Button>().onClick.RemoveAllListeners();
		gameObject2.GetComponent<Button>().onClick.RemoveAllListeners();
		// Each arrow moves the club index with wrap-around, then reloads the logo and stars for
		// the club at the new index.
		gameObject.GetComponent<Button>().onClick.AddListener(delegate
		{
			clubPanel.GetComponentInChildren<Text>().text = ChangeClubs(clubIndex - 1);
			string logoFilename2 = Game.instance.g_ClubData[clubsSelected[leagueCodeSelected][clubIndex]].LogoFilename;
			StartCoroutine(Game.instance.LoadImage(Helpers.GetClubImageUrl(logoFilename2), logoFilename2, clubPickerPanel.transform.Find("Image").GetComponent<Image>(), Game.instance.cachedClubImages, "SM2018_club_image_cache", "https://images.example/images/logos/clubs/"));
			calculateStarRating(clubPickerPanel.transform.Find("StarRatingContainer").gameObject);
		});
		gameObject2.GetComponent<Button>().onClick.AddListener(delegate
		{
			clubPanel.GetComponentInChildren<Text>().text = ChangeClubs(clubIndex + 1);
			string logoFilename2 = Game.instance.g_ClubData[clubsSelected[leagueCodeSelected][clubIndex]].LogoFilename;
			StartCoroutine(Game.instance.LoadImage(Helpers.GetClubImageUrl(logoFilename2), logoFilename2, clubPickerPanel.transform.Find("Image").GetComponent<Image>(), Game.instance.cachedClubImages, "SM2018_club_image_cache", "https://images.example/images/logos/clubs/"));
			calculateStarRating(clubPickerPanel.transform.Find("StarRatingContainer").gameObject);
		});
		clubIdPicked = clubsSelected[leagueCodeSelected][0];
	}

	/// <summary>
	/// Maps the club's average team rating to 0 to 5 stars in half steps. Example: 76 falls in 74
	/// to 77, giving 2.5, so Star1 and Star2 are on, Star3 is half and Star4 and Star5 are off. A
	/// rating below 60 turns all five off.
	/// </summary>
	private void calculateStarRating(GameObject container)
	{
		int averageTeamRatingForShopPrices = Club.GetAverageTeamRatingForShopPrices(clubsSelected[leagueCodeSelected][clubIndex]);
		double num = 0.0;
		if (averageTeamRatingForShopPrices >= 60 && averageTeamRatingForShopPrices < 65)
		{
			num = 1.0;
		}
		else if (averageTeamRatingForShopPrices >= 65 && averageTeamRatingForShopPrices < 70)
		{
			num = 1.5;
		}
		else if (averageTeamRatingForShopPrices >= 70 && averageTeamRatingForShopPrices < 74)
		{
			num = 2.0;
		}
		else if (averageTeamRatingForShopPrices >= 74 && averageTeamRatingForShopPrices < 78)
		{
			num = 2.5;
		}
		else if (averageTeamRatingForShopPrices >= 78 && averageTeamRatingForShopPrices < 82)
		{
			num = 3.0;
		}
		else if (averageTeamRatingForShopPrices >= 82 && averageTeamRatingForShopPrices < 87)
		{
			num = 3.5;
		}
		else if (averageTeamRatingForShopPrices >= 87 && averageTeamRatingForShopPrices < 91)
		{
			num = 4.0;
		}
		else if (averageTeamRatingForShopPrices >= 91 && averageTeamRatingForShopPrices < 94)
		{
			num = 4.5;
		}
		else if (averageTeamRatingForShopPrices >= 94)
		{
			num = 5.0;
		}
		// Takes one star's worth from the score per image: at least 1 left is a full star, at
		// least 0.5 a half star, else empty.
		for (int i = 1; i < 6; i++)
		{
			if (num >= 1.0)
			{
				container.transform.Find("Star" + i).GetComponent<Image>().sprite = StarOn;
			}
			else if (num >= 0.5)
			{
				container.transform.Find("Star" + i).GetComponent<Image>().sprite = StarHalf;
			}
			else
			{
				container.transform.Find("Star" + i).GetComponent<Image>().sprite = StarOff;
			}
			num -= 1.0;
		}
	}

	/// <summary>
	/// Wraps like the other changers; the new position also becomes clubIdPicked, which
	/// TakeControlBtn uses.
	/// </summary>
	private string ChangeClubs(int clubSelectedIndex)
	{
		if (clubSelectedIndex > clubsSelected[leagueCodeSelected].Count - 1)
		{
			clubSelectedIndex = 0;
		}
		else if (clubSelectedIndex < 0)
		{
			clubSelectedIndex = clubsSelected[leagueCodeSelected].Count - 1;
		}
		clubIndex = clubSelectedIndex;
		clubIdPicked = clubsSelected[leagueCodeSelected][clubIndex];
		return Club.GetName(clubsSelected[leagueCodeSelected][clubIndex]);
	}

	public void LaunchPickClubCoroutine(int clubID)
	{
		StartCoroutine(PickClub(clubID));
	}

	/// <summary>
	/// Builds a URL-to-filename map of club logos to download, with URLs deduplicated and empty
	/// filenames skipped. Scope: country -1 means all chosen countries plus continental competition
	/// clubs; league -1 means all leagues of that country; otherwise only that league.
	/// </summary>
	private Dictionary<string, string> GetChosenCountryClubImageInfo(int selectedLeagueID = -1, int selectedCountryID = -1)
	{
		bool flag = false;
		Dictionary<string, string> dictionary = new Dictionary<string, string>();
		// When the maps are empty they are rebuilt from Game.instance.ChosenCountries, without the
		// identifier filter or sorting that PopulateAvailableLeaguesClubs applies.
		if (leaguesSelected.Count == 0 || clubsSelected.Count == 0)
		{
			leaguesSelected = new Dictionary<int, List<int>>();
			clubsSelected = new Dictionary<int, List<int>>();
			for (int i = 0; i < Game.instance.ChosenCountries.Count; i++)
			{
				int num = Game.instance.ChosenCountries[i];
				foreach (int key in Game.instance.g_LeagueData.Keys)
				{
					if (Game.instance.g_LeagueData[key].AssociationID == num)
					{
						if (leaguesSelected.ContainsKey(num))
						{
							leaguesSelected[num].Add(key);
						}
						else
						{
							leaguesSelected.Add(num, new List<int> { key });
						}
						foreach (int clubID in Game.instance.g_LeagueData[key].ClubIDs)
						{
							if (clubsSelected.ContainsKey(key))
							{
								clubsSelected[key].Add(clubID);
							}
							else
							{
								clubsSelected.Add(key, new List<int> { clubID });
							}
						}
					}
				}
			}
		}
		if (selectedCountryID == -1)
		{
			foreach (int key2 in leaguesSelected.Keys)
			{
				foreach (int item in leaguesSelected[key2])
				{
					foreach (int item2 in clubsSelected[item])
					{
						string logoFilename = Game.instance.g_ClubData[item2].LogoFilename;
						if (logoFilename != null && logoFilename.Length > 0 && !dictionary.ContainsKey(Helpers.GetClubImageUrl(logoFilename)))
						{
							dictionary.Add(Helpers.GetClubImageUrl(logoFilename), logoFilename);
						}
					}
				}
			}
			flag = true;
		}
		else if (selectedLeagueID == -1)
		{
			foreach (int item3 in leaguesSelected[selectedCountryID])
			{
				foreach (int item4 in clubsSelected[item3])
				{
					string logoFilename2 = Game.instance.g_ClubData[item4].LogoFilename;
					if (logoFilename2 != null && logoFilename2.Length > 0 && !dictionary.ContainsKey(Helpers.GetClubImageUrl(logoFilename2)))
					{
						dictionary.Add(Helpers.GetClubImageUrl(logoFilename2), logoFilename2);
					}
				}
			}
		}
		else
		{
			foreach (int item5 in clubsSelected[selectedLeagueID])
			{
				string logoFilename3 = Game.instance.g_ClubData[item5].LogoFilename;
				if (logoFilename3 != null && logoFilename3.Length > 0 && !dictionary.ContainsKey(Helpers.GetClubImageUrl(logoFilename3)))
				{
					dictionary.Add(Helpers.GetClubImageUrl(logoFilename3), logoFilename3);
				}
			}
		}
		if (flag)
		{
			foreach (ContinentalComp value in Game.instance.g_continentalCompetitions.Values)
			{
				foreach (int club in value.clubs)
				{
					string logoFilename4 = Game.instance.g_ClubData[club].LogoFilename;
					if (logoFilename4 != null && logoFilename4.Length > 0 && !dictionary.ContainsKey(Helpers.GetClubImageUrl(logoFilename4)) && !dictionary.ContainsKey(Helpers.GetClubImageUrl(logoFilename4)))
					{
						dictionary.Add(Helpers.GetClubImageUrl(logoFilename4), logoFilename4);
					}
				}
			}
		}
		return dictionary;
	}

	/// <summary>
	/// Starts a new game: the picker is replaced by the loading panel's progress bar, save metadata
	/// is set, and Game.instance.Init runs off the main thread while this coroutine waits on it.
	/// </summary>
	public IEnumerator PickClub(int clubID)
	{
		GameObject backBtn = GameObject.Find("ClubPickerScreen").transform.Find("BackBtn").gameObject;
		backBtn.SetActive(false);
		GameObject loadingPanel = GameObject.Find("ClubPickerScreen").transform.Find("LoadingPanel").gameObject;
		GameObject.Find("ClubPickerPanel").SetActive(false);
		loadingPanel.SetActive(true);
		loadingPanel.transform.Find("ProgressBar").gameObject.SetActive(true);
		loadingPanel.transform.Find("LoadSpin").gameObject.SetActive(false);
		UI.SetLoadingScreenStatus(Translation.GetText("loading-schedule-data"), 0.05f);
		Save.saveVersion = 2;
		// On iOS the build version is a fixed string; other platforms use Application.version.
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			Save.buildVersion = "1.04.03";
		}
		else
		{
			Save.buildVersion = Application.version;
		}
		Save.saveDataPack = "DataFile-2017-10";
		ManagerTraits.fillLevelManagerTraits();
		Task task;
		this.StartCoroutineAsync(Game.instance.Init(clubID), out task);
		yield return task.Wait();
		// These steps need the finished Init, so they run only after the task wait returns.
		ImageController.LoadTrophyImages();
		ui.DrawInGameUI();
		HideClubPickerUI();
		AppsFlyerPluginWrapper.TrackRichEvent("NewGameClub", new Dictionary<string, string>
		{
			{
				"Club",
				Club.GetName(clubID)
			},
			{
				"ClubDataID",
				Club.GetClubDataID(clubID).ToString()
			}
		});
		Analytics.CustomEvent("NewGameClub", new Dictionary<string, object>
		{
			{
				"Club",
				Club.GetName(clubID)
			},
			{
				"ClubDataID",
				Club.GetClubDataID(clubID)
			}
		});
		// Enables auto-saving for the new game through PlayerPrefs.
		PlayerPrefs.SetInt("Auto-Save", 1);
	}

	private void HideClubPickerUI()
	{
		GameObject gameObject = UI.GetInstance().clubPickerScreen.gameObject;
		GameObject gameObject2 = gameObject.transform.Find("LoadingPanel").gameObject;
		gameObject2.SetActive(false);
		gameObject.SetActive(false);
	}

	/// <summary>
	/// Returns the club last set by the picker, a search or an arrow, which is the club
	/// TakeControlBtn would start with.
	/// </summary>
	public static int getPickedClubID()
	{
		return clubIdPicked;
	}
}
