/*
 * Finds the file in the Windows fonts directory whose font family name matches the given name. It
 * loads each file into a throwaway PrivateFontCollection and compares the first family name it
 * reports.
 */
using System;
using System.Drawing.Text;
using System.IO;

namespace TempCentre.DeviceManage.ReportService
{
    class FontNameFile
    {
        //Support Dynamic Font
        public static string getFontFileName(string fontname)
        {
            string dir = System.Environment.GetEnvironmentVariable("windir") + "\\fonts";
            DirectoryInfo d = new DirectoryInfo(dir);
            foreach (FileInfo file in d.GetFiles())
            {
                if (file.Exists)
                {
                    if (fontname == getFontName(file.FullName))
                        return file.FullName;
                }
            }
            // An empty string, not null, means that no font file matched.
            return "";
        }

        private static string getFontName(string fontfilename)
        {
            using (PrivateFontCollection fonts = new PrivateFontCollection())
            {
                try
                {
                    fonts.AddFontFile(fontfilename);
                }
                catch (Exception)
                {
                    return "";
                }
                // Only the first family in the file is compared, even if the file holds several.
                return fonts.Families[0].Name;
            }
        }
    }

}
