using System;
using System.Drawing;
using System.IO;

namespace TempCentre.DeviceManage.Properties
{
    /// <summary>
    /// The pictures the code names: the default report logo (u616), the report's status icons
    /// (Report_ok, Report_cross) and the annotation tool buttons (annot_*, with _h when hovered and _c when
    /// chosen). Each is a blank placeholder: one tiny blank PNG (Blank.png, embedded once in the assembly)
    /// from which every property makes a new Bitmap. System.Drawing (GDI+) exists on Windows only;
    /// elsewhere every property returns null without touching it.
    /// </summary>
    internal static class Resources
    {
        private const string BlankPicture = "TempCentre.DeviceManage.Properties.Blank.png";

        internal static Bitmap u616 => Picture();
        internal static Bitmap Report_ok => Picture();
        internal static Bitmap Report_cross => Picture();
        internal static Bitmap annot_0 => Picture();
        internal static Bitmap annot_0_c => Picture();
        internal static Bitmap annot_0_h => Picture();
        internal static Bitmap annot_4 => Picture();
        internal static Bitmap annot_4_c => Picture();
        internal static Bitmap annot_4_h => Picture();
        internal static Bitmap annot_a => Picture();
        internal static Bitmap annot_a_c => Picture();
        internal static Bitmap annot_a_h => Picture();
        internal static Bitmap annot_t => Picture();
        internal static Bitmap annot_t_c => Picture();
        internal static Bitmap annot_t_h => Picture();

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
