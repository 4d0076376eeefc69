using System;
using System.Collections.Generic;

namespace TELTETEC.API.Analytics
{
    public enum DatePeriodGrouping
    {
        Year = 0,
        /// <summary>
        /// The numeric values do not follow period size, because Quarter is 5, so these must never
        /// be compared or sorted by number.
        /// </summary>
        Quarter = 5,
        Month = 1,
        Week = 2,
        Day = 3,
        Hour = 4
    }

    /// <summary>
    /// Make this class implement IWidget to display Line Graphs.
    /// </summary>
    public interface ITimeSeriesWidget
    {
        /// <summary>
        /// Returns a DataSeries object containing a List of DataPoints for a specific
        /// date range, siteId and DatePeriodGrouping
        /// </summary>
        List<DataSeries> GetDataSeriesData(DateTime from, DateTime to, int siteId, DatePeriodGrouping grouping);
    }
}
