// Stand-in for Graph Maker (WMG_*): a graph component that keeps its series, groups and axis
// settings; nothing is drawn.
using System.Collections.Generic;
using UnityEngine;

public class WMG_List<T> : List<T>
{
    public void SetList(IEnumerable<T> values)
    {
        List<T> copy = new List<T>(values);
        Clear();
        AddRange(copy);
    }
}

public class WMG_Axis
{
    public enum labelTypes { ticks, ticks_center, groups, manual }
    public labelTypes LabelType = labelTypes.ticks;
    public int AxisNumTicks = 2;
}

public class WMG_Series
{
    public WMG_List<Vector2> pointValues = new WMG_List<Vector2>();
}

public class WMG_Axis_Graph : MonoBehaviour
{
    List<WMG_Series> series;
    WMG_List<string> groupList;
    WMG_Axis x;

    public bool useGroups;
    public WMG_List<string> groups { get { return groupList ?? (groupList = new WMG_List<string>()); } }
    public WMG_Axis xAxis { get { return x ?? (x = new WMG_Axis()); } }
    public List<WMG_Series> lineSeries { get { return series ?? (series = new List<WMG_Series>()); } }

    public WMG_Series addSeries()
    {
        var s = new WMG_Series();
        lineSeries.Add(s);
        return s;
    }

    /// <summary>Removes the last series, as Graph Maker's deleteSeries() does.</summary>
    public void deleteSeries()
    {
        if (lineSeries.Count > 0) lineSeries.RemoveAt(lineSeries.Count - 1);
    }
}
