/*
 * A dashboard widget: a heading plus a list of data series.
 */
using System.Collections.Generic;

namespace TELTETEC.API.Analytics.Chart
{
    public class DashboardWidget
    {
        public string Heading { get; set; }
        public List<DataSeries> Data { get; set; }
    }
}
