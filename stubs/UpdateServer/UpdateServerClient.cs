// Stand-in for TempCentre's update server, the host that TempCentre.AutoUpdate.Updater asks for the newest
// program version. It answers from a local file (FilePath, a setting) that names the newest version and
// where its installer is; no file means the server cannot be reached.
using System;
using System.IO;
using System.Xml.Linq;

namespace TempCentre.UpdateServer
{
    /// <summary>
    /// The server's answer: the newest version it offers and where its installer is.
    /// </summary>
    public class NewestVersion
    {
        public string Version { get; set; }
        public string DownloadUrl { get; set; }
    }

    /// <summary>
    /// The link to the update server.
    /// </summary>
    public static class UpdateServerClient
    {
        /// <summary>The file the server answers from; no file means the server cannot be reached.</summary>
        public static string FilePath { get; set; } = Path.Combine(AppContext.BaseDirectory, "update-server.xml");

        /// <summary>
        /// Asks the server for the newest version. Throws IOException when the server cannot be reached.
        /// </summary>
        public static NewestVersion GetNewestVersion()
        {
            if (!File.Exists(FilePath))
                throw new IOException("The update server cannot be reached: " + FilePath + " does not exist.");
            XElement root = XDocument.Load(FilePath).Element("UpdateServer");
            return new NewestVersion
            {
                Version = root.Element("NewestVersion").Value.Trim(),
                DownloadUrl = (string)root.Element("DownloadUrl"),
            };
        }
    }
}
