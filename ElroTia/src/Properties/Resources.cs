using System;
using System.Drawing;
using System.IO;

namespace ElroTia.Properties
{
    /// <summary>
    /// The model pictures (ConnectedInfo.PIProdPic, Tempod30.PIProdPic). Each is a blank placeholder: one tiny
    /// blank PNG (Blank.png, embedded once in the assembly) from which every property makes a new Bitmap.
    /// System.Drawing (GDI+) exists on Windows only; elsewhere (Linux, where the tests run) every property
    /// returns null without touching it.
    /// </summary>
    internal static class Resources
    {
        private const string BlankPicture = "ElroTia.Properties.Blank.png";

        internal static Bitmap Tempod_20B => Picture();
        internal static Bitmap Tempod_30 => Picture();
        internal static Bitmap Tempod_50X => Picture();
        internal static Bitmap Tempod_50XB => Picture();
        internal static Bitmap Tempod_90S => Picture();
        internal static Bitmap Tempod_100X => Picture();
        internal static Bitmap Tempod_100XB => Picture();
        internal static Bitmap Tempod_200X => Picture();
        internal static Bitmap Tempod_200XB => Picture();
        internal static Bitmap Tempod_MP_X => Picture();
        internal static Bitmap D_ITAG3 => Picture();
        internal static Bitmap D_ITAG3Pro => Picture();
        internal static Bitmap ITAG4 => Picture();
        internal static Bitmap ITAG4TH => Picture();
        internal static Bitmap ITAG4Bio => Picture();
        internal static Bitmap ITAG4_SP => Picture();
        internal static Bitmap D_Tempod_M1 => Picture();
        internal static Bitmap D_Tempod_MP => Picture();
        internal static Bitmap D_Tempod_S1 => Picture();
        internal static Bitmap D_Tempod_SP => Picture();
        internal static Bitmap Alpha_TD80 => Picture();
        internal static Bitmap Alpha_TD80S => Picture();
        internal static Bitmap Alpha_TH30 => Picture();
        internal static Bitmap Alpha_T30 => Picture();
        internal static Bitmap Alpha_T50X => Picture();
        internal static Bitmap Alpha_TUX => Picture();

        /// <summary>A new Bitmap of the blank picture; null when not on Windows.</summary>
        private static Bitmap Picture()
        {
            if (!OperatingSystem.IsWindows())
                return null;
            using (Stream stream = typeof(Resources).Assembly.GetManifestResourceStream(BlankPicture))
            using (Bitmap image = new Bitmap(stream))
            {
                // A copy, so the Bitmap does not depend on the stream staying open.
                return new Bitmap(image);
            }
        }
    }
}
