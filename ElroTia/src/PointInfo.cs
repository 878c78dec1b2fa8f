using System;

namespace ElroTia
{
    /// <summary>
    /// PointInfo:实体类. A record's readings as the database keeps them (TempCentre.Model.PointInfo): the raw
    /// 4-byte records (Ps temperature in PointKeyValue's format, Points humidity in PointRHKeyValue's format),
    /// the times and counts needed to decode them, and the record's statistics as text.
    /// It is part of a record saved in .tps files, so it is binary serialised: keep its fields.
    /// </summary>
    [Serializable]
    public class PointInfo
    {
        /// <summary>Time of the first reading (UTC); decoding counts from here.</summary>
        public DateTime StartTime { get; set; }
        /// <summary>Time of the last reading (UTC).</summary>
        public DateTime EndTime { get; set; }
        /// <summary>Time of the first reading (UTC), as shown.</summary>
        public DateTime FirstPoint { get; set; }

        /// <summary>How often the logger's memory wrapped round in loop mode; 0 (or 255/-1) none.</summary>
        public int LoopNume { get; set; }
        public int CH1DataPoints { get; set; }
        public int CH2DataPoints { get; set; }
        /// <summary>Readings the logger's memory holds.</summary>
        public int PIMemory { get; set; }

        /// <summary>Temperature readings, 4 bytes each (PointKeyValue.ToBinary).</summary>
        public byte[] Ps { get; set; }
        /// <summary>Humidity readings, 4 bytes each (PointRHKeyValue.ToBinary).</summary>
        public byte[] Points { get; set; }

        public string AVGTemp { get; set; }
        public string AverageH { get; set; }
        /// <summary>"12.3°C@time", the time in DordaRelHelper.GetDefaultDateTimeFormat().</summary>
        public string HighestC { get; set; }
        public string LowestC { get; set; }
        /// <summary>"45.6% @time".</summary>
        public string HighestH { get; set; }
        public string LowestH { get; set; }
        public string MKT { get; set; }
        public string TripLength { get; set; }

        public string ProductName { get; set; }
        public string SN { get; set; }
        public string TN { get; set; }
        /// <summary>"C" or "F": the unit of Ps and of the temperature texts.</summary>
        public string TempUnit { get; set; }

        /// <summary>A copy that shares nothing with this one (the byte arrays are copied too).</summary>
        internal PointInfo Copy()
        {
            PointInfo p = (PointInfo)MemberwiseClone();
            p.Ps = Ps == null ? null : (byte[])Ps.Clone();
            p.Points = Points == null ? null : (byte[])Points.Clone();
            return p;
        }
    }
}
