using System;
using System.Diagnostics;
using System.IO;
using System.Xml.Linq;
using DordaRelCommon.Localization;
using TempCentre.UpdateServer;

namespace TempCentre.AutoUpdate
{
    /// <summary>
    /// The program's version and its automatic-update flag, as CurrentVersion.xml holds them.
    /// </summary>
    public class CentreInfo
    {
        public Version CurrentVersion { get; set; }

        /// <summary>True when the program checks for a newer version at start.</summary>
        public bool IsAutoUpdater { get; set; }
    }

    /// <summary>
    /// A newer version the update server offers.
    /// </summary>
    public class UpdateVersionInfo
    {
        public Version CurrentVersion { get; set; }
        public Version NewVersion { get; set; }

        /// <summary>Where the installer of the new version is.</summary>
        public string DownloadUrl { get; set; }
    }

    /// <summary>
    /// 程序更新: reads and writes the version file and asks the update server for a newer version.
    /// </summary>
    public static class Updater
    {
        private static string _VersionFilePath;

        /// <summary>
        /// CurrentVersion.xml in the working directory, the file the report code reads too.
        /// </summary>
        public static string VersionFilePath
        {
            get { return _VersionFilePath ?? Environment.CurrentDirectory + "/CurrentVersion.xml"; }
            set { _VersionFilePath = value; }
        }

        /// <summary>
        /// 获取当前版本信息
        /// </summary>
        public static CentreInfo GetCentreInfo()
        {
            XElement root = XDocument.Load(VersionFilePath).Element("TempCentreInfo");
            return new CentreInfo()
            {
                CurrentVersion = new Version(root.Element("CurrentVersion").Value.Trim()),
                IsAutoUpdater = Convert.ToBoolean(root.Element("IsAutoUpdater").Value),
            };
        }

        /// <summary>
        /// 设置是否自动更新: writes the flag into the version file, keeping its other elements.
        /// </summary>
        public static void UpdateStat(bool isAutoUpdater)
        {
            XDocument doc = XDocument.Load(VersionFilePath);
            doc.Element("TempCentreInfo").SetElementValue("IsAutoUpdater", isAutoUpdater ? "true" : "false");
            doc.Save(VersionFilePath);
        }

        /// <summary>
        /// 检查更新: asks the update server for its newest version and, when it is newer than this one,
        /// shows it with askToUpdate (null: the ShowCheckUpdater dialog) and opens its installer's address
        /// when that returns true.
        /// At start (isManual false) the check runs only while automatic updates are on and says nothing
        /// unless there is a newer version; from the menu (isManual true) it always runs and tells the result.
        /// Returns true when the server offers a newer version.
        /// </summary>
        public static bool CheckUpdateStatus(bool isManual, Func<UpdateVersionInfo, bool> askToUpdate)
        {
            CentreInfo info = GetCentreInfo();
            if (!isManual && !info.IsAutoUpdater) return false;

            NewestVersion newest;
            try
            {
                newest = UpdateServerClient.GetNewestVersion();
            }
            catch (IOException)
            {
                if (isManual) ShowMessage(ThemResExt.GetThemeRes("AutoUpdater", "CheckUpdateFailed").ToString());
                return false;
            }

            Version newVersion = new Version(newest.Version);
            if (newVersion <= info.CurrentVersion)
            {
                if (isManual) ShowMessage(string.Format(ThemResExt.GetThemeRes("AutoUpdater", "IsLatestVersion").ToString(), info.CurrentVersion));
                return false;
            }

            UpdateVersionInfo update = new UpdateVersionInfo()
            {
                CurrentVersion = info.CurrentVersion,
                NewVersion = newVersion,
                DownloadUrl = newest.DownloadUrl,
            };
            if ((askToUpdate ?? AskToUpdate)(update))
            {
                Process.Start(new ProcessStartInfo(update.DownloadUrl) { UseShellExecute = true });
            }
            return true;
        }

        private static bool AskToUpdate(UpdateVersionInfo update)
        {
            return new ShowCheckUpdater(update).ShowDialog() == true;
        }

        private static void ShowMessage(string message)
        {
            System.Windows.MessageBox.Show(message);
        }
    }
}
