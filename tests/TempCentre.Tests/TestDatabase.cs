using System;
using System.IO;
using TempSenCommon;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace TempCentre.Tests
{
    /// <summary>
    /// Points the program's database setting at a new file for each test; the schema is applied on first use.
    /// </summary>
    public abstract class TestDatabase : IDisposable
    {
        protected readonly string DataBaseFile;

        protected TestDatabase()
        {
            DataBaseFile = Path.Combine(Path.GetTempPath(), "TempCentreTests", Guid.NewGuid().ToString("N") + ".db");
            SQLiteHelper.DataBasePath = DataBaseFile;
        }

        public virtual void Dispose()
        {
            System.Data.SQLite.SQLiteConnection.ClearAllPools();
            try { File.Delete(DataBaseFile); } catch (IOException) { }
        }
    }
}
