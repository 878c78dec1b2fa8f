using System;

namespace TordeVex.BLL
{
    /// <summary>
    /// One row of the table shown under the graph, lined up with the plotted curves: a reading's time,
    /// temperature and humidity (GraphDelegate.RefreshTablur).
    /// </summary>
    public class GraphTablur
    {
        public DateTime PointTime { get; set; }
        public double PointTemp { get; set; }
        /// <summary>Humidity; null when the record has none.</summary>
        public double? PointRH { get; set; }
    }
}
