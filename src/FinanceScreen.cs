/*
 * Fills the club finances screen for the current user's club from its list of balance sheets,
 * which the code treats as one sheet per week with the last sheet as the current week.
 * drawFinanceScreen calls initScreen first because that caches the screen object and the
 * balanceSheets list that every draw method reads. It then fills the summary panel and the income
 * and outgoing tables, and finally passes the screen to Translation. The get* helpers turn the
 * sheets into weekly and season totals or per-row breakdowns, and the Draw methods write these
 * through Helpers.GetValueText into named child Text objects. Two graph routines group the weekly
 * sheets into weeks, months or years for WMG line graphs, and SwitchTab shows one content panel
 * while hiding the others.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class FinanceScreen : MonoBehaviour {
    /// <summary>
    /// Keys for tabButtons and tabContent. SwitchTab loops over every value of this enum, so a new
    /// value needs entries in both dictionaries.
    /// </summary>
    enum FinanceTabs {
        Summary, Income, Outgoings
    }

    /// <summary>
    /// Selects a figure in the dictionaries that the get* methods return: Weekly comes from the
    /// last sheet only, and Season is the sum over all sheets.
    /// </summary>
    enum BalanceType {
        Weekly, Season
    }

    /// <summary>
    /// getValues reads its value as a period: 0, 1 or 2. Any other value leaves both totals at
    /// zero.
    /// </summary>
    Dropdown dropdown;
    Button btnOverview;
    Button btnIncome;
    Button btnOutgoings;
    Button btnTransferBudget;
    Button btnWageBudget;
    Button currentButton;
    Button prevButton;
    Text currentText;
    Text prevText;
    int lastBtnPressed;

    GameObject gameCanvas;
    /// <summary>
    /// Stays null until initScreen runs, and every Draw method reads it.
    /// </summary>
    GameObject financesScreen = null;

    /// <summary>
    /// The ButtonContainer object. SwitchTab reads its TabsBlue component to mark the selected tab.
    /// </summary>
    GameObject NavBar;

    /// <summary>
    /// Assigned in initScreen from the club's BalanceSheet. Every total and breakdown in this class
    /// indexes its last element as the current week.
    /// </summary>
    List<BalanceSheet> balanceSheets;
    Dictionary<FinanceTabs, GameObject> tabButtons;
    Dictionary<FinanceTabs, GameObject> tabContent;

    FinanceTabs currentTab = FinanceTabs.Summary;


    /// <summary>
    /// The order matters: initScreen must set financesScreen and balanceSheets before any Draw
    /// method runs. Translation runs last, once all panels have their values.
    /// </summary>
    public void drawFinanceScreen() {
        initScreen();

        DrawFinancePanel();
        DrawIncomePanel();
        DrawOutgoingPanel();

        Translation.TranslateFinancesScreen(financesScreen);
    }

    
    /// <summary>
    /// Caches the screen and the sheets, and rewires the buy button. It only resets currentTab; it
    /// does not change which panel is visible.
    /// </summary>
    public void initScreen() {
        gameCanvas = UI.GetInstance().gameCanvas;
        // Transform.Find returns null for a missing path, so reading .gameObject would throw if
        // the canvas has no ClubFinancesScreen child.
        financesScreen = gameCanvas.transform.Find("ClubFinancesScreen").gameObject;
        ManagedClub userClub = Game.GetCurrentUserClub(Game.instance.g_currUser);

        balanceSheets = userClub.BalanceSheet;

        Button btnBuyNow = financesScreen.transform.Find("FinancePanel/SummaryPanel/BuyNowButton").GetComponent<Button>();
        // Clearing the listeners first keeps repeated initScreen calls from stacking several
        // shop-opening handlers on one button.
        btnBuyNow.onClick.RemoveAllListeners();
        btnBuyNow.onClick.AddListener(() => {
            UI.GetInstance().ChangeScreen(Constants.SHOP_SCREEN, ShopScreen.ScreenTypes.Cash);
        });
        currentTab = FinanceTabs.Summary;
    }

    /// <summary>
    /// Maps each tab to its nav button and content panel, and hooks each button to SwitchTab. This
    /// must run before SwitchTab, which reads NavBar, tabButtons and tabContent.
    /// </summary>
    private void InitTabObjects() {
        NavBar = financesScreen.transform.Find("ButtonContainer").gameObject;

        tabButtons = new Dictionary<FinanceTabs, GameObject>();
        tabButtons[FinanceTabs.Summary] = NavBar.transform.Find("FinanceButton").gameObject;
        tabButtons[FinanceTabs.Income] = NavBar.transform.Find("IncomeButton").gameObject;
        tabButtons[FinanceTabs.Outgoings] = NavBar.transform.Find("OutgoingsButton").gameObject;

        tabContent = new Dictionary<FinanceTabs, GameObject>();
        tabContent[FinanceTabs.Summary] = financesScreen.transform.Find("FinancePanel").gameObject;
        tabContent[FinanceTabs.Income] = financesScreen.transform.Find("IncomePanel").gameObject;
        tabContent[FinanceTabs.Outgoings] = financesScreen.transform.Find("OutgoingPanel").gameObject;

        

        tabButtons[FinanceTabs.Summary].GetComponent<Button>().onClick.AddListener(() => {
            SwitchTab(FinanceTabs.Summary);
        });
        tabButtons[FinanceTabs.Income].GetComponent<Button>().onClick.AddListener(() => {
            SwitchTab(FinanceTabs.Income);
        });
        tabButtons[FinanceTabs.Outgoings].GetComponent<Button>().onClick.AddListener(() => {
            SwitchTab(FinanceTabs.Outgoings);
        });
    }

    /// <summary>
    /// Sets both the size of the season breakdown list and the number of Row0..RowN children that
    /// are filled. It must be at least 9, because the breakdown methods write indexes 0 to 8.
    /// </summary>
    const int numIncomeRows = 9;
    const int numOutgoingRows = 9;

    /// <summary>
    /// Returns a four-slot array. Only slot 0 (income) and slot 1 (expenditure) are filled; slots 2
    /// and 3 stay 0. Income adds six income fields. Expenditure adds only ground maintenance,
    /// player wages and other outgoings, so it is narrower than getOutgoings.
    /// </summary>
    public double[] getValues() {
        double[] values = new double[4];

        double tempIncome = 0;
        double tempExpenditure = 0;

        // This is the index of the newest sheet. With an empty list it is -1, and the dropdown 0
        // branch would then throw on the indexer.
        int currentBalance = Game.instance.ManagedClub[Game.instance.g_currUser].BalanceSheet.Count() - 1; // # weeks this season so far

        if(dropdown.value == 0) {
            BalanceSheet temp_bal = Game.instance.ManagedClub[Game.instance.g_currUser].BalanceSheet[currentBalance];
            tempIncome = temp_bal.Merchandise + temp_bal.GateReceipts + temp_bal.SeasonTicketReceipts + temp_bal.Sponsor + temp_bal.TVRevenue + temp_bal.OtherIncome;
            tempExpenditure = temp_bal.GroundMaintenance + temp_bal.PlayerWages + temp_bal.OtherOutgoings;
        } else if (dropdown.value == 1) {
            // Previous month
            DateTime date = Game.instance.CurrentDate.AddMonths(-1);
            // The loop walks back one day at a time from the current date to one month earlier.
            // Each Saturday outside the month of that earlier date takes one sheet, newest first.
            // For example, from 20 March back to 20 February, the Saturdays between 1 and 20 March
            // each add one sheet and the February days are skipped.
            int week = 0;
            for (DateTime d = Game.instance.CurrentDate; d >= date; d = d.AddDays(-1)) {
                // The currentBalance >= week guard stops the index currentBalance - week from
                // going below zero when there are fewer sheets than Saturdays.
                if (d.Month != date.Month && d.DayOfWeek == DayOfWeek.Saturday && currentBalance >= week) {
                    BalanceSheet bal = Game.instance.ManagedClub[Game.instance.g_currUser].BalanceSheet[currentBalance - week];
                    tempIncome += bal.Merchandise + bal.GateReceipts + bal.SeasonTicketReceipts + bal.Sponsor + bal.TVRevenue + bal.OtherIncome;
                    tempExpenditure += bal.GroundMaintenance + bal.PlayerWages + bal.OtherOutgoings;
                    week++;
                }
            }
        } else if (dropdown.value == 2) {
            // The loop steps back seven days across twelve months, which is 53 steps (day offsets
            // 0 to 364). So it sums up to the 53 newest sheets, or fewer if the list is shorter.
            DateTime date = Game.instance.CurrentDate.AddMonths(-12);
            int week = 0;
            for (DateTime i = Game.instance.CurrentDate; i >= date; i = i.AddDays(-7)) {
                if (currentBalance >= week) {
                    BalanceSheet bal = Game.instance.ManagedClub[Game.instance.g_currUser].BalanceSheet[currentBalance - week];
                    tempIncome += bal.Merchandise + bal.GateReceipts + bal.SeasonTicketReceipts + bal.Sponsor + bal.TVRevenue + bal.OtherIncome;
                    tempExpenditure += bal.GroundMaintenance + bal.PlayerWages + bal.OtherOutgoings;
                    week++;
                }
            }
        }
        values[0] = tempIncome;
        values[1] = tempExpenditure;

        Helpers.NotImplemented();

        return values;

    }

    /// <summary>
    /// The weekly total is the last sheet's income and the season total is the sum over every
    /// sheet. With forAvg set, CashInjection, PrizeMoney and TransfersIn are left out, and
    /// DrawFinancePanel divides that reduced season total by the sheet count to get its average.
    /// </summary>
    Dictionary<BalanceType, double> getIncome(bool forAvg = false) {
        Dictionary<BalanceType, double> values= new Dictionary<BalanceType, double>();

        // first entry is weekly income, second is total
        int currWeek = balanceSheets.Count() - 1; // # weeks this season so far
        // If balanceSheets is empty, currWeek is -1 and this List indexer throws
        // ArgumentOutOfRangeException.
        var currentBalance = balanceSheets[currWeek];

        double weeklyIncome  = currentBalance.Merchandise + currentBalance.GateReceipts + currentBalance.SeasonTicketReceipts
                        + currentBalance.Sponsor + currentBalance.TVRevenue + currentBalance.OtherIncome;

        if(!forAvg)
            weeklyIncome += currentBalance.CashInjection + currentBalance.PrizeMoney + currentBalance.TransfersIn;

        double seasonIncome = 0;
        foreach(var balance in balanceSheets) {
            seasonIncome += balance.Merchandise + balance.GateReceipts + balance.SeasonTicketReceipts
                            + balance.Sponsor + balance.TVRevenue + balance.OtherIncome;

            if(!forAvg)
                seasonIncome += balance.CashInjection + balance.PrizeMoney + balance.TransfersIn;
        }

        values.Add(BalanceType.Weekly, weeklyIncome);
        values.Add(BalanceType.Season, seasonIncome);
        return values;
    }

    /// <summary>
    /// Mirrors getIncome. The total covers eight recurring outgoing fields, and TransfersOut is
    /// added only when forAvg is false.
    /// </summary>
    Dictionary<BalanceType, double> getOutgoings(bool forAvg = false) {
        Dictionary<BalanceType, double> values = new Dictionary<BalanceType, double>();

        // first entry is weekly outgoing, second is total
        int currWeek = balanceSheets.Count() - 1; // # weeks this season so far
        var currentBalance = balanceSheets[currWeek];

        double weeklyOutgoings = currentBalance.GroundMaintenance + currentBalance.PlayerWages + currentBalance.OtherOutgoings
                        + currentBalance.StaffWages + currentBalance.TrainingGround + currentBalance.YouthAcademy
                        + currentBalance.Administration + currentBalance.Overheads;

        if(!forAvg)
            weeklyOutgoings += currentBalance.TransfersOut;

        double seasonOutgoings = 0;
        foreach(var balance in balanceSheets) {
            seasonOutgoings += balance.GroundMaintenance + balance.PlayerWages + balance.OtherOutgoings
                            + balance.StaffWages + balance.TrainingGround + balance.YouthAcademy
                            + balance.Administration + balance.Overheads;

            if(!forAvg)
                seasonOutgoings += balance.TransfersOut;
        }

        values.Add(BalanceType.Weekly, weeklyOutgoings);
        values.Add(BalanceType.Season, seasonOutgoings);
        return values;
    }

    /// <summary>
    /// Index order must match the Row0..Row8 children of the income table: season tickets, gate,
    /// TV, sponsor, merchandise, transfers in, cash injection, prize money, other. The weekly list
    /// comes from the last sheet, and each season slot sums the same field over every sheet.
    /// </summary>
    Dictionary<BalanceType, List<double>> getIncomeBreakdown() {

        Dictionary<BalanceType, List<double>> values = new Dictionary<BalanceType, List<double>>();
        List<double> weeklyValues = new List<double>();

        int currWeek = balanceSheets.Count() - 1; // # weeks this season so far
        var currentBalance = balanceSheets[currWeek];

        weeklyValues.Add(currentBalance.SeasonTicketReceipts);
        weeklyValues.Add(currentBalance.GateReceipts);
        weeklyValues.Add(currentBalance.TVRevenue);
        weeklyValues.Add(currentBalance.Sponsor);
        weeklyValues.Add(currentBalance.Merchandise);
        weeklyValues.Add(currentBalance.TransfersIn);
        weeklyValues.Add(currentBalance.CashInjection);
        weeklyValues.Add(currentBalance.PrizeMoney);
        weeklyValues.Add(currentBalance.OtherIncome);
        values.Add(BalanceType.Weekly, weeklyValues);

        List<double> seasonValues = new List<double>();
        // Filling the list with zeros first lets the loop below add by index. Without it,
        // seasonValues[0] would throw on an empty list.
        for (int i = 0; i < numIncomeRows; i++) {
            seasonValues.Add(0.0);
        }

        foreach(var balance in balanceSheets) {
            seasonValues[0] += balance.SeasonTicketReceipts;
            seasonValues[1] += balance.GateReceipts;
            seasonValues[2] += balance.TVRevenue;
            seasonValues[3] += balance.Sponsor;
            seasonValues[4] += balance.Merchandise;
            seasonValues[5] += balance.TransfersIn;
            seasonValues[6] += balance.CashInjection;
            seasonValues[7] += balance.PrizeMoney;
            seasonValues[8] += balance.OtherIncome;
        } 
        values.Add(BalanceType.Season, seasonValues);
       
        return values;
    }

    /// <summary>
    /// Same layout as the income breakdown, for outgoings rows 0 to 8: player wages, staff wages,
    /// ground, training ground, youth academy, transfers out, administration, overheads, other.
    /// </summary>
    Dictionary<BalanceType, List<double>> getOutgoingBreakdown() {

        Dictionary<BalanceType, List<double>> values = new Dictionary<BalanceType, List<double>>();
        List<double> weeklyValues = new List<double>();

        int currWeek = balanceSheets.Count() - 1; // # weeks this season so far
        var currentBalance = balanceSheets[currWeek];

        weeklyValues.Add(currentBalance.PlayerWages);
        weeklyValues.Add(currentBalance.StaffWages);
        weeklyValues.Add(currentBalance.GroundMaintenance);
        weeklyValues.Add(currentBalance.TrainingGround);
        weeklyValues.Add(currentBalance.YouthAcademy);
        weeklyValues.Add(currentBalance.TransfersOut);
        weeklyValues.Add(currentBalance.Administration);
        weeklyValues.Add(currentBalance.Overheads);
        weeklyValues.Add(currentBalance.OtherOutgoings);
        values.Add(BalanceType.Weekly, weeklyValues);

        List<double> seasonValues = new List<double>();

        for (int i = 0; i < numOutgoingRows; i++) {
            seasonValues.Add(0.0);
        }

        foreach(var balance in balanceSheets) {
            seasonValues[0] += balance.PlayerWages;
            seasonValues[1] += balance.StaffWages;
            seasonValues[2] += balance.GroundMaintenance;
            seasonValues[3] += balance.TrainingGround;
            seasonValues[4] += balance.YouthAcademy;
            seasonValues[5] += balance.TransfersOut;
            seasonValues[6] += balance.Administration;
            seasonValues[7] += balance.Overheads;
            seasonValues[8] += balance.OtherOutgoings;
        } 
        values.Add(BalanceType.Season, seasonValues);

        return values;
    }

    /// <summary>
    /// Writes into the Income or Outgoings tables under FinancePanel. Any tab other than Income,
    /// including Summary, takes the outgoings branch. The totals come from getIncome or
    /// getOutgoings with forAvg false, so they cover the same nine fields as the rows above them.
    /// </summary>
    void DrawIncomeOutgoingSummary(FinanceTabs tab) {

        Dictionary<BalanceType, List<double>> breakdown;
        Dictionary<BalanceType, double> values;
        int numRows;
        GameObject tabPanel;

        if(tab == FinanceTabs.Income) {
            breakdown = getIncomeBreakdown();
            values = getIncome();
            numRows = numIncomeRows;

            tabPanel= financesScreen.transform.Find("FinancePanel/Income").gameObject;
        } else {
            breakdown = getOutgoingBreakdown();
            values = getOutgoings();
            numRows = numOutgoingRows;

            tabPanel = financesScreen.transform.Find("FinancePanel/Outgoings").gameObject;
        }

        for(int i = 0;i < numRows; i++) {
            // The row objects must be named Row0 up to Row(numRows-1). A missing row makes Find
            // return null, and .gameObject then throws.
            GameObject row = tabPanel.transform.Find("Row" + i).gameObject;

            Text weekValue = row.transform.Find("Week").GetComponent<Text>();
            weekValue.text = Helpers.GetValueText(breakdown[BalanceType.Weekly][i], true);
            Text seasonValue = row.transform.Find("Season").GetComponent<Text>();
            seasonValue.text = Helpers.GetValueText(breakdown[BalanceType.Season][i], true);
        }

        Text seasonTotalText = tabPanel.transform.Find("Total/Season").GetComponent<Text>();
        seasonTotalText.text = Helpers.GetValueText(values[BalanceType.Season], true);

        Text weekTotalText = tabPanel.transform.Find("Total/Week").GetComponent<Text>();
        weekTotalText.text = Helpers.GetValueText(values[BalanceType.Weekly], true);
    }

    /// <summary>
    /// Here time 0 means weekly points, 1 monthly and 2 yearly. Type 1 plots six income fields,
    /// type 2 plots three outgoing fields, and any other type plots zeros. Each call replaces the
    /// previous clone of the hidden LineGraph template, and the last sheet is not plotted because
    /// the loop stops at Count - 1.
    /// </summary>
    public void setGraphValues(int time, int type)
    {
        if(GameObject.Find("LineGraphClone") != null) {
            Destroy(GameObject.Find("LineGraphClone"));
        }

        GameObject gameCanvas = UI.GetInstance().gameCanvas;
        GameObject financesScreen = gameCanvas.transform.Find("ClubFinancesScreen").gameObject;
        GameObject graphPanel = financesScreen.transform.Find("GraphPanel").gameObject;
        GameObject lineGraph = graphPanel.transform.Find("LineGraph").gameObject;

        // The template is switched on before Instantiate so the clone starts active, then switched
        // off again at the line after the series is added, so only the clone shows.
        lineGraph.SetActive(true);

        GameObject tmp = GameObject.Instantiate(lineGraph);
        // Passing false keeps the clone's local layout under graphPanel. The next line then copies
        // the template's world position.
        tmp.transform.SetParent(graphPanel.transform, false);
        tmp.transform.position = lineGraph.transform.position;
        tmp.name = "LineGraphClone";

        WMG_Axis_Graph graph = tmp.GetComponent<WMG_Axis_Graph>();
        WMG_Series series = graph.addSeries();

        lineGraph.SetActive(false);

        double max = 0.0;
        double min = 0.0;
        double monthTotal = 0.0;

        WMG_List<string> groups = new WMG_List<string>();
        List<UnityEngine.Vector2> points = new List<UnityEngine.Vector2>();

        DateTime current_time = Game.instance.CurrentDate;
        string group = null;

        int week = 1;

        var balanceSheet = Game.instance.ManagedClub[Game.instance.g_currUser].BalanceSheet;
        int numBalances = balanceSheet.Count - 1;
        for (int i = 0; i < numBalances; ++i) {
            BalanceSheet balance = balanceSheet[i];
            double value = 0.0;
            // Each sheet is dated StartDate plus seven days per index, so sheet 3 falls on day 21.
            DateTime date = Game.instance.StartDate.AddDays(i * 7);

            if(type == 1) {
                value = balance.Merchandise + balance.GateReceipts + balance.SeasonTicketReceipts + balance.Sponsor + balance.TVRevenue + balance.OtherIncome;
            }
            else if(type == 2) {
                value = balance.GroundMaintenance + balance.PlayerWages + balance.OtherOutgoings;
            }

            if(time == 0) {
                // Point heights are scaled down by 100,000, so a week of 250,000 plots at 2.5.
                points.Add(new UnityEngine.Vector2(week, (float)value / 100000f));
                week += 1;

                group = date.ToString("dd/ MM");
                groups.Add(group);
            }
            else if(time == 1) {
                // A point is added when a sheet's month differs from current_time's month. It is
                // labelled with current_time's month and holds the total gathered so far. The
                // total then restarts at this sheet's value, and current_time moves to this
                // sheet's date.
                if(date.Month != current_time.Month) {
                    points.Add(new UnityEngine.Vector2(week, (float)monthTotal / 100000f));
                    week += 1;

                    group = current_time.ToString("MMMM");
                    groups.Add(group);
                    current_time = date;

                    
                    if(monthTotal < min) {
                        min = monthTotal;
                    } else if(monthTotal > max) {
                        max = monthTotal;
                    }
                    monthTotal = 0;
                    monthTotal += value;
                    
                } else {
                    monthTotal += value;
                }
            }
            else if(time == 2) {
                // Same bucketing as the monthly view, but split on year changes and labelled with
                // the year.
                if(date.Year != current_time.Year) {
                    points.Add(new UnityEngine.Vector2(week, (float)monthTotal / 100000f));
                    week += 1;

                    group = current_time.ToString("yyyy");
                    groups.Add(group);
                    current_time = date;
                    
                    if(monthTotal < min) {
                        min = monthTotal;
                    } else if(monthTotal > max) {
                        max = monthTotal;
                    }
                    monthTotal = 0;
                    monthTotal += value;
                } else {
                    monthTotal += value;
                }
            }
            // The first sheet sets min and max: from the weekly value for time 0, otherwise from
            // the open bucket total. After that, weekly mode updates them per sheet, while the
            // other modes update them only when a bucket closes.
            if(i == 0) { 
                if(time == 0) {
                    max = value;
                    min = value;
                } else {
                    max = monthTotal;
                    min = monthTotal;
                }
            }
            else {
                if(value < min && time == 0) {
                    min = value;
                } else if(value > max && time == 0) {
                    max = value;
                }
            }
        }

        // Lowers min by 10% and rounds it down to a multiple of 50,000 in plot units. For example,
        // 120,000 becomes 108,000, then floor(2.16) × 50,000 = 100,000, which is 1.0.
        if(min > 0) {
            min -= min / 10;
            min = Math.Floor((min / 50000)) * 50000 / 100000;
        }

        // Raises max by 10% and rounds it up the same way. For example, 230,000 becomes 253,000,
        // then ceil(5.06) × 50,000 = 300,000, which is 3.0.
        max += max / 10;
        max = Math.Ceiling((max / 50000)) * 50000 / 100000;

        // Weekly and monthly views keep only the newest 12 points and renumber their x values from
        // 0 to 11. The yearly view keeps every point.
        if(points.Count > 12 && time != 2) {
            points.RemoveRange(0, points.Count - 12);
            groups.RemoveRange(0, groups.Count - 12);

            for (int i = 0; i < 12; i++) {
                points[i] = new UnityEngine.Vector2(i, points[i].y);
            }
        }

        graph.groups.SetList(groups);
        graph.useGroups = true;
        graph.xAxis.LabelType = WMG_Axis.labelTypes.groups;

        graph.xAxis.AxisNumTicks = points.Count;

        series.pointValues.SetList(points);
    }

    /// <summary>
    /// Plots monthly totals from every sheet into the LineGraph inside the given tab's panel,
    /// scaled by 1,000,000. Income uses six fields and any other tab uses three outgoing fields.
    /// The old series is deleted before a new one is added.
    /// </summary>
    void drawGraph(FinanceTabs tab) {

        GameObject lineGraph = tabContent[tab].transform.Find("LineGraph").gameObject;
        WMG_Axis_Graph graph = lineGraph.GetComponent<WMG_Axis_Graph>();
        graph.deleteSeries();

        WMG_Series series = graph.addSeries();

        WMG_List<string> groups = new WMG_List<string>();
        List<UnityEngine.Vector2> points = new List<UnityEngine.Vector2>();

        // Starting at StartDate means the first sheet is always in the same month, so the first
        // point is added only at the first month change.
        DateTime current_time = Game.instance.StartDate;
        double monthTotal = 0.0;
        int week = 1;
        bool sameMonth = false;

        for (int i = 0; i < balanceSheets.Count; ++i) {
            BalanceSheet balance = balanceSheets[i];
            DateTime date = Game.instance.StartDate.AddDays(i * 7);

            double value;

            if(tab == FinanceTabs.Income) {
                value = balance.Merchandise + balance.GateReceipts + balance.SeasonTicketReceipts + balance.Sponsor + balance.TVRevenue + balance.OtherIncome;
            } else {
                value = balance.GroundMaintenance + balance.PlayerWages + balance.OtherOutgoings;
            }

            // When a month changes, the finished month's total is added as a point. Its label is
            // the abbreviated month one month before this sheet's date, and monthTotal restarts at
            // this sheet's value. sameMonth is set true only when the latest sheet opened a new
            // month.
            if(date.Month != current_time.Month) {
                points.Add(new UnityEngine.Vector2(week, (float)monthTotal / 1000000f));

                groups.Add(date.AddMonths(-1).ToString("MMM"));
                current_time = date;
                monthTotal = value;
                
                week++;
                sameMonth = true;

            } else {
                monthTotal += value;
                sameMonth = false;
            }           
        }

        // The open month total is plotted with the current date's month, unless the last sheet
        // opened a new month. It is also plotted when no month change happened at all, so the
        // graph always has at least one point.
        if(points.Count == 0 || !sameMonth) {
            points.Add(new UnityEngine.Vector2(week, (float)monthTotal / 1000000f));
            groups.Add(Game.instance.CurrentDate.ToString("MMM"));
        }


        // Keeps the newest 12 months. Unlike setGraphValues, the x values keep their original
        // numbering.
        if(points.Count > 12) {
            points.RemoveRange(0, points.Count - 12);
            groups.RemoveRange(0, groups.Count - 12);
        }

        graph.groups.SetList(groups);
        graph.useGroups = true;
        graph.xAxis.LabelType = WMG_Axis.labelTypes.groups;

        graph.xAxis.AxisNumTicks = points.Count;

        series.pointValues.SetList(points);
    }

    /// <summary>
    /// The Income and Outgoings figures shown are season averages of the recurring items: the
    /// forAvg season total divided by the sheet count. For example, 500,000 over 10 sheets shows
    /// 50,000. The weekly balance instead uses the full current-week totals, including transfers
    /// and one-off income.
    /// </summary>
    public void DrawFinancePanel() {
        var seasonIncome = getIncome(false);
        var seasonOutgoings = getOutgoings(false);

        var avgIncome = getIncome(true);
        var avgOutgoings = getOutgoings(true);

        double weeklyIncome = avgIncome[BalanceType.Season] / balanceSheets.Count;
        double weeklyOutgoings = avgOutgoings[BalanceType.Season] / balanceSheets.Count;


        GameObject summaryPanel = financesScreen.transform.Find("FinancePanel/SummaryPanel").gameObject;
        GameObject startingBalanceText = summaryPanel.transform.Find("StartingBalance/Value").gameObject;
        GameObject incomeText = summaryPanel.transform.Find("Income/WeekValue").gameObject;
        GameObject outgoingsText = summaryPanel.transform.Find("Outgoings/WeekValue").gameObject;
        GameObject balanceText = summaryPanel.transform.Find("Balance/CurrentValue").gameObject;

        startingBalanceText.GetComponent<Text>().text = Helpers.GetValueText(Game.instance.ManagedClub[Game.instance.g_currUser].StartBalance, true);
        incomeText.GetComponent<Text>().text = Helpers.GetValueText(weeklyIncome, true);
        outgoingsText.GetComponent<Text>().text = Helpers.GetValueText(weeklyOutgoings, true);
        balanceText.GetComponent<Text>().text = Helpers.GetValueText(Game.instance.ManagedClub[Game.instance.g_currUser].Balance, true);

        double week = seasonIncome[BalanceType.Weekly] - seasonOutgoings[BalanceType.Weekly];
        
        GameObject weeklyBalanceText = summaryPanel.transform.Find("WeeklyBalance/WeeklyValue").gameObject;
        weeklyBalanceText.GetComponent<Text>().text = Helpers.GetValueText(week, true);

        // A negative weekly balance is shown in red. Zero or more is shown in green.
        if(week < 0) {
            weeklyBalanceText.GetComponent<Text>().color = Color.red;
        } else {
            weeklyBalanceText.GetComponent<Text>().color = Color.green;
        }
    }

    /// <summary>
    /// Fills the income table under FinancePanel through the shared routine.
    /// </summary>
    void DrawIncomePanel() {
        DrawIncomeOutgoingSummary(FinanceTabs.Income);

    }

    /// <summary>
    /// Fills the outgoings table under FinancePanel through the shared routine.
    /// </summary>
    void DrawOutgoingPanel() {
        DrawIncomeOutgoingSummary(FinanceTabs.Outgoings);

    }


    /// <summary>
    /// Activates the selected tab's panel and marks its button through TabsBlue. Every other tab
    /// found in tabContent is hidden and unmarked. The selected tab is looked up without a key
    /// check, so it must already be in both dictionaries.
    /// </summary>
    void SwitchTab(FinanceTabs selectedTab) {
        foreach(FinanceTabs tab in Enum.GetValues(typeof(FinanceTabs))) {
            if(tab == selectedTab) {
                currentTab = tab;
                NavBar.GetComponent<TabsBlue>().SelectTab(tabButtons[tab]);
                tabContent[tab].SetActive(true);
                
            } else if(tabContent.ContainsKey(tab)){
                NavBar.GetComponent<TabsBlue>().UnselectTab(tabButtons[tab]);
                tabContent[tab].SetActive(false);
            }
        
        }
    }
}
