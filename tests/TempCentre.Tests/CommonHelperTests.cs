/*
 * Xunit tests that pin the expected results of the shared helpers in DordaRelHelper, Common, Utils
 * and CommTools, each calling a helper directly with literal data. Several tests feed one helper's
 * output back into another, such as a formatted duration read back as seconds or firmware text
 * read as a number. The nested record types at the end are payloads for the binary serialization
 * round trips.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.Serialization;
using DordaRelCommon;
using Xunit;

namespace TempCentre.Tests
{
    /// <summary>
    /// The shared helpers' rules: how readings, durations and firmware versions are written, unit conversion,
    /// the mean kinetic temperature and the binary form of the .tps records. None of these touch WinForms,
    /// WPF or System.Drawing.
    /// </summary>
    public class CommonHelperTests
    {
        /// <summary>
        /// With isHumidity false, a value is rounded to one decimal and written with the given
        /// symbol whichever separator it arrived with, so "25.46" becomes "25,5"; empty or
        /// non-numeric text comes back unchanged.
        /// </summary>
        [Theory]
        [InlineData("25.46", false, ",", "25,5")]
        [InlineData("12,5", false, ".", "12.5")]
        [InlineData("", false, ".", "")]
        [InlineData("n/a", false, ",", "n/a")]
        public void SetSymbolWritesOneDecimalWithTheUsersDecimalSymbol(string value, bool isHumidity, string symbol, string expected)
        {
            Assert.Equal(expected, DordaRelHelper.SetSymbol(value, isHumidity, symbol));
        }

        /// <summary>
        /// Celsius goes to Fahrenheit as 25 × 9/5 + 32 = 77 and back as (77 − 32) × 5/9 = 25, while
        /// a Kelvin unit leaves the value as it is.
        /// </summary>
        [Theory]
        [InlineData("C", "25", 77.0)]
        [InlineData("F", "77", 25.0)]
        [InlineData("K", "10", 10.0)]
        public void TransferTempGivesTheTemperatureInTheOtherUnit(string unit, string value, double expected)
        {
            Assert.Equal(expected, Convert.ToDouble(DordaRelHelper.TransferTemp(unit, value)), 6);
        }

        /// <summary>
        /// Zero units are left out, so 86400 is just "1d", and 93784 = 86400 + 7200 + 180 + 4 gives
        /// one day, two hours, three minutes and four seconds; zero itself is "0s", not empty.
        /// </summary>
        [Theory]
        [InlineData(0, "0s")]
        [InlineData(86400, "1d")]
        [InlineData(93784, "1d 2h 3m 4s")]
        public void DurationTextRoundTripsWithItsSeconds(int seconds, string text)
        {
            string written = DordaRelHelper.ConvertSencondToFormmatedTime(seconds.ToString(CultureInfo.InvariantCulture));

            Assert.Equal(text, written);
            Assert.Equal(seconds, Convert.ToInt32(DordaRelHelper.GetSecondsFromFormatString(written)));
            // Stored durations are passed through the formatter again by the summary screens.
            Assert.Equal(text, DordaRelHelper.ConvertSencondToFormmatedTime(written));
        }

        /// <summary>
        /// Plain digits count as seconds and empty text as zero.
        /// </summary>
        [Theory]
        [InlineData("300", 300)]
        [InlineData("", 0)]
        public void GetSecondsFromFormatStringReadsPlainSecondsAndEmptyText(string text, int expected)
        {
            Assert.Equal(expected, DordaRelHelper.GetSecondsFromFormatString(text));
        }

        [Fact]
        public void GetSecondsFromFormatStringRefusesTextThatIsNoDuration()
        {
            Assert.Throws<FormatException>(() => DordaRelHelper.GetSecondsFromFormatString("soon"));
        }

        [Fact]
        public void SetTempTimeFormatFormatsValueAndTimeAndKeepsTheAt()
        {
            // Stored: value in the record's unit, time in UTC in the default format.
            string stored = "12.34°C@2024-03-01 10:00:00";

            // The third argument is added to the stored UTC time, so 10:00 plus 08:00:00 shows as
            // 18:00, and 12.34 becomes one decimal with a comma.
            string shown = DordaRelHelper.SetTempTimeFormat(stored, "dd/MM/yyyy HH:mm", "08:00:00", ",");

            Assert.Equal("12,3°C@01/03/2024 18:00", shown);
            // Splitting at the degree sign and the at sign must give value, unit and time, so
            // neither character may appear in the formatted value or date.
            Assert.Equal(new[] { "12,3", "C", "01/03/2024 18:00" }, shown.Split('°', '@'));
            // Text without a time (AverageC, MKT) is only the value.
            Assert.Equal("7,0", DordaRelHelper.SetTempTimeFormat("7", "dd/MM/yyyy", ","));
        }

        /// <summary>
        /// Readings are hundredths of a degree, so 2000 and 3000 are 20.0 and 30.0; the mean
        /// kinetic temperature weights the warmer reading more than an average does, giving 26.3
        /// rather than 25.0.
        /// </summary>
        [Theory]
        [InlineData(new[] { 2000, 3000 }, 26.3)]
        public void CalcMKTOfHundredthsOfADegree(int[] hundredths, double expected)
        {
            string mkt = Common.CalcMKT(new List<int>(hundredths));

            Assert.Equal(expected, Convert.ToDouble(mkt), 6);
        }

        [Fact]
        public void CalcMKTWithoutReadingsIsEmpty()
        {
            Assert.Equal(string.Empty, Common.CalcMKT(new List<int>()));
        }

        [Fact]
        public void SerializedRecordsComeBackEqualAlsoThroughAnInterface()
        {
            var record = new SampleRecord
            {
                SerialNumber = "T30A0012345",
                Readings = new List<double> { 4.5, -0.1, 7.25 },
                LoggingStart = new DateTime(2024, 3, 1, 10, 0, 0, DateTimeKind.Utc),
                Signature = new byte[] { 1, 2, 3 },
            };

            // The generic argument is the interface while the object is the concrete record, and
            // the same bytes are read back as both, so they must identify the concrete type.
            byte[] bytes = Utils.SerializeToBinary<ISampleRecord>(record);
            SampleRecord back = Utils.DeserializeFromBinary<SampleRecord>(bytes, typeof(SampleRecord));
            ISampleRecord asInterface = Utils.DeserializeFromBinary<ISampleRecord>(bytes, typeof(ISampleRecord));

            Assert.Equal(record.SerialNumber, back.SerialNumber);
            Assert.Equal(record.Readings, back.Readings);
            Assert.Equal(record.LoggingStart, back.LoggingStart);
            // The kind is checked separately because DateTime equality compares only the ticks.
            Assert.Equal(DateTimeKind.Utc, back.LoggingStart.Kind);
            Assert.Equal(record.Signature, back.Signature);
            Assert.Equal("T30A0012345", asInterface.SerialNumber);
        }

        [Fact]
        public void DeserializeFromBinaryGivesNullForAnotherTypeAndThrowsOnDamagedData()
        {
            byte[] bytes = Utils.SerializeToBinary(new SampleRecord { SerialNumber = "A" });

            // Bytes read as an unrelated type give null, whereas bytes that are no serialized data
            // throw.
            Assert.Null(Utils.DeserializeFromBinary<OtherRecord>(bytes, typeof(OtherRecord)));
            Assert.Throws<SerializationException>(() => Utils.DeserializeFromBinary<SampleRecord>(new byte[] { 0, 1, 2, 3, 4 }, typeof(SampleRecord)));
            // a type that is neither the program's own nor a plain value is not made at all
            Assert.Throws<SerializationException>(() => Utils.DeserializeFromBinary<object>(Utils.SerializeToBinary(new Version(1, 2)), null));
        }

        [Theory]
        [InlineData("V1.6", "V1.6", 1.6)]
        [InlineData("16", "V1.6", 1.6)]
        public void GetFirmVerStringWritesVAndMajorDotMinor(string raw, string expected, double version)
        {
            // Raw "16" without a leading V becomes "V1.6", its first digit the major part; text
            // already starting with V is kept.
            string text = CommTools.GetFirmVerString(raw);

            Assert.Equal(expected, text);
            // ObjectManage drops the first character and reads the rest with the invariant culture.
            Assert.Equal(version, Convert.ToDouble(text.Substring(1), CultureInfo.InvariantCulture));
            Assert.Equal(version, CommTools.GetFirmVer(text));
        }

        [Fact]
        public void GetFirmVerStringOfNothingIsEmpty()
        {
            Assert.Equal(string.Empty, CommTools.GetFirmVerString(null));
            Assert.Equal(0, CommTools.GetFirmVer(""));
        }

        public interface ISampleRecord
        {
            string SerialNumber { get; }
        }

        /// <summary>
        /// A string, a list, a DateTime and a byte array are all checked in one round trip.
        /// </summary>
        [Serializable]
        public class SampleRecord : ISampleRecord
        {
            public string SerialNumber { get; set; }
            public List<double> Readings { get; set; }
            public DateTime LoggingStart { get; set; }
            public byte[] Signature { get; set; }
        }

        /// <summary>
        /// Shares no member with SampleRecord, so SampleRecord bytes read as this type are expected
        /// to give null.
        /// </summary>
        [Serializable]
        public class OtherRecord
        {
            public string Name { get; set; }
        }
    }
}
