/*
 * Builds and switches the side bar's competition tabs. DrawCompTabs sets each tab's label, rebinds
 * its click handler to open the matching screen, and shows or hides the tab according to whether
 * that competition exists for the country. ToggleSideBarTabs and HideSelectedSubMenu turn the
 * panels in secondSideBars on and off, and record the chosen one in currentSideBar.
 * SetContinentalCompTabsSelected finds a competition's position in
 * g_continentalCompetitions.Values, which is the same order DrawCompTabs uses to number the
 * ContinentalCup tabs. The two methods must walk that collection in the same way, or the wrong tab
 * gets marked.
 */
using lowlevel;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using System;
using TMPro;
using DG.Tweening;

public partial class UI : MonoBehaviour
{
    /// <summary>
    /// Both branches set the league tab, CupTab and CupTab2. Only the non-desktop branch also
    /// handles ShieldTab and SuperCupTab, for cup indices 2 and 3. On desktop those two tabs are
    /// left as they were.
    /// </summary>
    private void DrawCompTabs(int countryID, int leagueID)
    {
        if (Game.isDesktop)
        {
            Button LeagueTab = sideBar.transform.Find("CompetitionTabs/LeagueTab").GetComponent<Button>();
            LeagueTab.transform.Find("Text").GetComponent<Text>().text = Helpers.getCompetitionName(2, leagueID, countryID);
            // Clearing the listeners before adding one matters because this runs on every redraw.
            // Without it, each redraw would stack another handler, and one click would call
            // ChangeScreen several times.
            LeagueTab.onClick.RemoveAllListeners();
            LeagueTab.onClick.AddListener(() =>
            ChangeScreen(Constants.LEAGUE_TABLES_SCREEN, leagueID)
            );

            Transform CupTab = sideBar.transform.Find("CompetitionTabs/CupTab");
            // When a cup is missing, the tab is only hidden. Its label and handler from the
            // previous country stay on the hidden object until a later redraw overwrites them.
            if (Cup.Exists(countryID, 0))
            {
                CupTab.Find("Text").GetComponent<Text>().text = Helpers.getCompetitionName(3, 0, countryID);
                CupTab.GetComponent<Button>().onClick.RemoveAllListeners();
                // GetCup runs when the tab is clicked, not when it is drawn, so it uses whatever
                // g_season holds at click time.
                CupTab.GetComponent<Button>().onClick.AddListener(() =>
                ChangeScreen(Constants.CUP_SCREEN, Game.instance.g_season.GetCup(countryID, 0))
                );
                CupTab.gameObject.SetActive(true);
            }
            else
            {
                CupTab.gameObject.SetActive(false);
            }
            Transform CupTab2 = sideBar.transform.Find("CompetitionTabs/CupTab2");
            if (Cup.Exists(countryID, 1))
            {
                CupTab2.Find("Text").GetComponent<Text>().text = Helpers.getCompetitionName(3, 1, countryID);
                CupTab2.GetComponent<Button>().onClick.RemoveAllListeners();
                CupTab2.GetComponent<Button>().onClick.AddListener(() =>
                ChangeScreen(Constants.CUP_SCREEN, Game.instance.g_season.GetCup(countryID, 1))
                );

                CupTab2.gameObject.SetActive(true);
            }
            else
            {
                CupTab2.gameObject.SetActive(false);
            }

            int contEurNo = 0;
            // The tabs are numbered ContinentalCup0, ContinentalCup1 and so on, in the order the
            // values are enumerated. A child with the matching name must exist for each
            // competition, or Find returns null and the chained call fails.
            foreach (ContinentalComp c in Game.instance.g_continentalCompetitions.Values)
            {
                // Copying the id into a local declared inside the loop gives each click handler
                // its own competition id to capture.
                int compId = c.competitionid;

                // The loop only shows tabs. Hiding is done by the two count checks after the loop.
                sideBar.transform.Find("CompetitionTabs/ContinentalCup" + contEurNo).gameObject.SetActive(true);

                sideBar.transform.Find("CompetitionTabs/ContinentalCup" + contEurNo).GetComponent<Button>().onClick.RemoveAllListeners();

                sideBar.transform.Find("CompetitionTabs/ContinentalCup" + contEurNo).GetComponent<Button>().onClick.AddListener(() =>
                    ChangeScreen(Constants.CONTINENTAL_COMP_SCREEN,
                    new ContinentalCompScreenStackOpts()
                    {
                        CompID = compId
                    })
                );

                sideBar.transform.Find("CompetitionTabs/ContinentalCup" + contEurNo + "/Text").GetComponent<Text>().text = ContinentalComp.GetName(compId);
                contEurNo++;
            }

            // Only ContinentalCup0 and ContinentalCup1 are ever hidden here. With a count of 0,
            // just tab 0 is hidden by this code. With a count of 1, the loop shows tab 0 and this
            // hides tab 1.
            if (Game.instance.g_continentalCompetitions.Count == 0)
            {
                sideBar.transform.Find("CompetitionTabs/ContinentalCup" + 0).gameObject.SetActive(false);
            }

            if (Game.instance.g_continentalCompetitions.Count == 1)
            {
                sideBar.transform.Find("CompetitionTabs/ContinentalCup" + 1).gameObject.SetActive(false);
            }
        }
        else //Not desktop mode
        {
            // This repeats the desktop setup for the league tab and the first two cups. Then it
            // adds the shield and super cup tabs.
            Button LeagueTab = sideBar.transform.Find("CompetitionTabs/LeagueTab").GetComponent<Button>();
            LeagueTab.transform.Find("Text").GetComponent<Text>().text = Helpers.getCompetitionName(2, leagueID, countryID);
            LeagueTab.onClick.RemoveAllListeners();
            LeagueTab.onClick.AddListener(() =>
            ChangeScreen(Constants.LEAGUE_TABLES_SCREEN, leagueID)
            );

            Transform CupTab = sideBar.transform.Find("CompetitionTabs/CupTab");
            if (Cup.Exists(countryID, 0))
            {
                CupTab.Find("Text").GetComponent<Text>().text = Helpers.getCompetitionName(3, 0, countryID);
                CupTab.GetComponent<Button>().onClick.RemoveAllListeners();
                CupTab.GetComponent<Button>().onClick.AddListener(() =>
                ChangeScreen(Constants.CUP_SCREEN, Game.instance.g_season.GetCup(countryID, 0))
                );
                CupTab.gameObject.SetActive(true);
            }
            else
            {
                CupTab.gameObject.SetActive(false);
            }
            Transform CupTab2 = sideBar.transform.Find("CompetitionTabs/CupTab2");
            if (Cup.Exists(countryID, 1))
            {
                CupTab2.Find("Text").GetComponent<Text>().text = Helpers.getCompetitionName(3, 1, countryID);
                CupTab2.GetComponent<Button>().onClick.RemoveAllListeners();
                CupTab2.GetComponent<Button>().onClick.AddListener(() =>
                ChangeScreen(Constants.CUP_SCREEN, Game.instance.g_season.GetCup(countryID, 1))
                );

                CupTab2.gameObject.SetActive(true);
            }
            else
            {
                CupTab2.gameObject.SetActive(false);
            }

            Transform ShieldTab = sideBar.transform.Find("CompetitionTabs/ShieldTab");
            // Cup index 2 feeds ShieldTab and index 3 feeds SuperCupTab. They use the same show,
            // label and rebind pattern as the first two cups.
            if (Cup.Exists(countryID, 2))
            {
                ShieldTab.Find("Text").GetComponent<Text>().text = Helpers.getCompetitionName(3, 2, countryID);
                ShieldTab.GetComponent<Button>().onClick.RemoveAllListeners();
                ShieldTab.GetComponent<Button>().onClick.AddListener(() =>
                ChangeScreen(Constants.CUP_SCREEN, Game.instance.g_season.GetCup(countryID, 2))
                );

                ShieldTab.gameObject.SetActive(true);
            }
            else
            {
                ShieldTab.gameObject.SetActive(false);
            }

            Transform SuperCupTab = sideBar.transform.Find("CompetitionTabs/SuperCupTab");
            if (Cup.Exists(countryID, 3))
            {
                SuperCupTab.Find("Text").GetComponent<Text>().text = Helpers.getCompetitionName(3, 3, countryID);
                SuperCupTab.GetComponent<Button>().onClick.RemoveAllListeners();
                SuperCupTab.GetComponent<Button>().onClick.AddListener(() =>
                ChangeScreen(Constants.CUP_SCREEN, Game.instance.g_season.GetCup(countryID, 3))
                );

                SuperCupTab.gameObject.SetActive(true);
            }
            else
            {
                SuperCupTab.gameObject.SetActive(false);
            }

            // Same numbering rule as the desktop loop: the nth value enumerated gets tab
            // ContinentalCup{n}.
            int contEurNo = 0;
            foreach (ContinentalComp c in Game.instance.g_continentalCompetitions.Values)
            {
                int compId = c.competitionid;

                sideBar.transform.Find("CompetitionTabs/ContinentalCup" + contEurNo).gameObject.SetActive(true);

                sideBar.transform.Find("CompetitionTabs/ContinentalCup" + contEurNo).GetComponent<Button>().onClick.RemoveAllListeners();

                sideBar.transform.Find("CompetitionTabs/ContinentalCup" + contEurNo).GetComponent<Button>().onClick.AddListener(() =>
                    ChangeScreen(Constants.CONTINENTAL_COMP_SCREEN,
                    new ContinentalCompScreenStackOpts()
                    {
                        CompID = compId
                    })
                );

                sideBar.transform.Find("CompetitionTabs/ContinentalCup" + contEurNo + "/Text").GetComponent<Text>().text = ContinentalComp.GetName(compId);
                contEurNo++;
            }


            // Here the first tab is hidden when the list is empty.
            if (Game.instance.g_continentalCompetitions.Count == 0)
            {
                sideBar.transform.Find("CompetitionTabs/ContinentalCup" + 0).gameObject.SetActive(false);
            }

            // With one competition, tab 1 is hidden as on desktop.
            if (Game.instance.g_continentalCompetitions.Count == 1)
            {
                sideBar.transform.Find("CompetitionTabs/ContinentalCup" + 1).gameObject.SetActive(false);
            }
        }
    }

    public void HideSelectedSubMenu()
    {

        // Every panel is deactivated, one for each value of SecondSideBars. secondSideBars must
        // hold an entry for every enum value. currentSideBar is not changed here.
        foreach (SecondSideBars side in Enum.GetValues(typeof(SecondSideBars)))
        {
            secondSideBars[side].SetActive(false);
        }
    }

    /// <summary>
    /// Toggle the Second Sidebar view on and off based on what selection was made on the main side bar(clubs, competition, settings)
    /// </summary>
    /// <param name="selectedTabs">Nullable due to the fact that we don't always want to open a new side bar and can just close the current one if desktop</param>
    private void ToggleSideBarTabs(SecondSideBars? selectedTabs)
    {
        // Outside desktop, only the panel equal to selectedTabs is activated and all others are
        // turned off. Passing null matches no value, so every panel is hidden and currentSideBar
        // keeps its previous value.
        if (!Game.isDesktop)
        {
            foreach (SecondSideBars side in Enum.GetValues(typeof(SecondSideBars)))
            {
                if (selectedTabs == side)
                {
                    secondSideBars[side].SetActive(true);
                    // The cast cannot see null, because this line runs only after selectedTabs has
                    // compared equal to a real enum value.
                    currentSideBar = (SecondSideBars)selectedTabs;
                }
                else
                {
                    secondSideBars[side].SetActive(false);
                }
            }
        }
        else
        {
           
            // On desktop every panel is deactivated, the selected one included. The selection is
            // still stored in currentSideBar, and null again leaves it unchanged.
            foreach (SecondSideBars side in Enum.GetValues(typeof(SecondSideBars)))
            {
                if (selectedTabs == side)
                {
                    secondSideBars[side].SetActive(false);
                    currentSideBar = (SecondSideBars)selectedTabs;
                }
                else
                {
                    secondSideBars[side].SetActive(false);
                }
                
            }

        }
    }

    public void SetContinentalCompTabsSelected (int compID)
    {
        // The index counts how many competitions come before the match. For example, with
        // competition ids 5 then 9 and compID 9, the loop breaks with contEurNo 1, which is tab
        // ContinentalCup1. If no id matches, contEurNo ends equal to the collection's count.
        int contEurNo = 0;
        foreach (ContinentalComp c in Game.instance.g_continentalCompetitions.Values)
        {
            if(compID==c.competitionid)
            {
                break;
            }

            contEurNo++;
        }

        // The tab is only marked selected outside desktop. On desktop the index is computed but
        // nothing is changed.
        if (!Game.isDesktop)
        {
            // The tab is looked up under the CompTabs panel of secondSideBars by the same
            // ContinentalCup{n} name that DrawCompTabs assigned. Its GameObject is passed to
            // TabsBlue.TabSelected.
            secondSideBars[SecondSideBars.CompTabs].GetComponent<TabsBlue>().TabSelected(secondSideBars[SecondSideBars.CompTabs].transform.Find("ContinentalCup" + contEurNo).gameObject);
        }
    }
}
