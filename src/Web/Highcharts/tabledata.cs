using System.Collections.Generic;

namespace Highcharts
{
    /// <summary>
    /// The data of a time chart: per tick (x axis label, in order) the value of each series.
    /// </summary>
    public class tabledata : Dictionary<string, Dictionary<string, double>>
    {
    }
}
