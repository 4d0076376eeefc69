/*
 * Plain data holders for charts and maps. It defines X/Y points, map markers with a fixed position
 * plus an optional name and hover HTML, dated time-series points with axis text and a value, and a
 * series that holds those points with optional label and legend lists.
 */
using System;
using System.Collections.Generic;

namespace TELTETEC.API.Analytics
{
    public struct ChartCoordinate
    {
        public double X { get; set; }
        public double Y { get; set; }
        /// <summary>
        /// The call to this() zero-initializes the struct before its auto-properties are assigned
        /// in the constructor body.
        /// </summary>
        public ChartCoordinate(double x, double y) : this()
        {
            X = x;
            Y = y;
        }
    }

    /// <summary>
    /// Latitude and longitude are fixed at construction. Name and HoverHtmlContent stay null with
    /// the two-argument constructor until they are set.
    /// </summary>
    public class MapMarker
    {
        private readonly double _latitude;
        private readonly double _longitude;
        public double Latitude { get { return _latitude; } }
        public double Longitude { get { return _longitude; } }

        public MapMarker(double latitude, double longitude)
        {
            _latitude = latitude;
            _longitude = longitude;
        }

        public MapMarker(double latitude, double longitude, string name, string hoverHtml)
        {
            _latitude = latitude;
            _longitude = longitude;
            HoverHtmlContent = hoverHtml;
            Name = name;
        }

        public string HoverHtmlContent { get; set; }
        public string Name { get; set; }
    }

    public struct TimeSeriesDataPoint
    {
        public string XAxisText { get; set; }

        public double Value { get; set; }

        public DateTime Date { get; set; }

        public TimeSeriesDataPoint(DateTime date, String xAxisText, double value) : this()
        {
            XAxisText = xAxisText;
            Value = value;
            Date = date;
        }
    }

    public class DataSeries
    {

        /// <summary>
        /// Data starts as an empty list, while Labels and Legends stay null until assigned.
        /// </summary>
        public DataSeries()
        {
            Data = new List<TimeSeriesDataPoint>();
        }

        public List<TimeSeriesDataPoint> Data { get; set; }
        public List<string> Labels { get; set; }
        public List<string> Legends { get; set; }
    }
}
