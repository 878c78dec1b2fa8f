using System;
using System.Collections.Generic;
using System.IO;

namespace DordaRelCommon.Localization
{
    /// <summary>
    /// 主题资源: the display text of a (group, key) pair, read from the texts shipped with the program.
    /// </summary>
    public static class ThemResExt
    {
        private static Dictionary<string, string> texts;

        private static Dictionary<string, string> Texts
        {
            get
            {
                if (texts == null)
                {
                    Dictionary<string, string> dict = new Dictionary<string, string>(StringComparer.Ordinal);
                    using (Stream stream = typeof(ThemResExt).Assembly.GetManifestResourceStream("ThemeTexts.txt"))
                    using (StreamReader reader = new StreamReader(stream))
                    {
                        string line;
                        while ((line = reader.ReadLine()) != null)
                        {
                            string[] parts = line.Split('\t');
                            if (parts.Length < 3 || line.StartsWith("#"))
                                continue;
                            dict[parts[0] + "\t" + parts[1]] = parts[2].Replace("\\n", "\n");
                        }
                    }
                    texts = dict;
                }
                return texts;
            }
        }

        /// <summary>
        /// 获取主题资源文本; null when the pair has no text.
        /// </summary>
        public static object GetThemeRes(this string group, string key)
        {
            string text;
            return Texts.TryGetValue(group + "\t" + key, out text) ? text : null;
        }
    }
}

namespace TempSenCommon.Localization
{
    /// <summary>
    /// The same lookup under the TempSenCommon name.
    /// </summary>
    public static class ThemResExt
    {
        public static object GetThemeRes(this string group, string key)
        {
            return DordaRelCommon.Localization.ThemResExt.GetThemeRes(group, key);
        }
    }
}
