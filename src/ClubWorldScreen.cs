using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// World search: the continents that have playable countries. Picking one opens the world search
/// modal with its countries, then their leagues and clubs.
/// </summary>
public class ClubWorldScreen : MonoBehaviour
{
	void OnEnable()
	{
		if (Game.instance == null || Game.instance.g_CountryData.Count == 0)
		{
			return;
		}
		Translation.TranslateWorldScreen(gameObject);
		// countries and leagues are picked in the modal on mobile
		transform.Find("CountryContainer").gameObject.SetActive(false);
		transform.Find("LeagueContainer").gameObject.SetActive(false);

		Transform panel = transform.Find("ContinentsContainer/ScrollView/ContinentPanel");
		GameObject template = panel.Find("ContinentRow").gameObject;
		template.SetActive(false);
		foreach (Transform row in panel)
		{
			if (row.name.StartsWith("Continent "))
			{
				Destroy(row.gameObject);
			}
		}

		List<int> continents = Game.instance.g_CountryData.Values.Where(c => c.Popular).Select(c => c.Continent).Distinct().ToList();
		continents.Sort(CustomSort.SearchSortContinents);
		foreach (int continent in continents)
		{
			int id = continent;
			GameObject row = Instantiate(template, panel, false);
			row.name = "Continent " + id;
			row.SetActive(true);
			row.transform.Find("Name").GetComponent<Text>().text = Translation.GetText("string-continent-" + id);
			row.GetComponent<Button>().onClick.AddListener(() => ModalController.Instance().SelectContinent(id));
		}
	}
}
