using System.Collections.Generic;

namespace TELTETEC.API.Analytics
{
    /// <summary>
    /// Make this class implement IWidget to display Map.
    /// </summary>
    public interface IMapWidget
    {
        /// <summary>
        /// Gets the markers with a map
        /// </summary>
        /// <returns>Markers to be displayed</returns>
        List<MapMarker> GetMarkerData();
    }
}
