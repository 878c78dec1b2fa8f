/*
 * Reaches one SQLite database file, at DataBasePath, through static helpers. Each query helper
 * opens a fresh connection from CreateConn, builds its command with PrepareCommand, runs it, and
 * disposes the connection before returning. The one exception is a caller's transaction, whose
 * connection stays open. CreateConn builds the file from the embedded schema whenever the file at
 * the current path is missing. IdListParameters turns a comma list of ids into numbered parameters
 * for an IN clause.
 */
using System;
using System.Data;
using System.Data.SQLite;
using System.IO;

namespace TempSenCommon
{
    /// <summary>
    /// SQLite 数据访问帮助类: one database file, created from the schema on first use.
    /// </summary>
    public class SQLiteHelper
    {
        /// <summary>
        /// Defaults to the program folder; the setter can change it at any time, and each later
        /// CreateConn reads the current value.
        /// </summary>
        private static string _dataBasePath = Path.Combine(AppContext.BaseDirectory, "TempCentre.db");
        /// <summary>
        /// Keeps threads of this process from building the schema at the same time.
        /// </summary>
        private static readonly object schemaLock = new object();

        /// <summary>
        /// 数据库文件路径 (a setting: the program points it into its data folder, tests at a file of their own)
        /// </summary>
        public static string DataBasePath
        {
            get { return _dataBasePath; }
            set { _dataBasePath = value; }
        }

        /// <summary>
        /// 创建连接 (unopened); the schema is applied when the database file does not exist yet.
        /// </summary>
        public static SQLiteConnection CreateConn()
        {
            // Read once, so the check, the creation and the connection string all use the same
            // path even if DataBasePath changes meanwhile.
            string path = DataBasePath;
            if (!File.Exists(path))
            {
                lock (schemaLock)
                {
                    // Checked again inside the lock because another thread may have made the file
                    // while this one waited; running CreateDataBase twice would make File.Move
                    // fail on the existing file.
                    if (!File.Exists(path))
                        CreateDataBase(path);
                }
            }
            // Times are stored as UTC text and read back as UTC.
            return new SQLiteConnection(string.Format("Data Source={0};DateTimeKind=Utc;", path));
        }

        private static void CreateDataBase(string path)
        {
            // GetFullPath lets a bare file name such as "x.db" still yield a folder, where
            // GetDirectoryName alone would give an empty one.
            string dir = Path.GetDirectoryName(Path.GetFullPath(path));
            if (!Directory.Exists(dir))
                Directory.CreateDirectory(dir);
            string schema;
            // The name must match the embedded resource's manifest name exactly; when it does not,
            // the stream is null and StreamReader throws ArgumentNullException.
            using (Stream stream = typeof(SQLiteHelper).Assembly.GetManifestResourceStream("Schema.sql"))
            using (StreamReader reader = new StreamReader(stream))
                schema = reader.ReadToEnd();
            // The schema is built in a side file and moved into place only when complete, so a
            // failed script never leaves a half-made file that File.Exists would take as ready.
            string temp = path + ".new";
            using (SQLiteConnection conn = new SQLiteConnection(string.Format("Data Source={0};", temp)))
            {
                conn.Open();
                using (SQLiteCommand cmd = new SQLiteCommand(schema, conn))
                    cmd.ExecuteNonQuery();
            }
            // Releases pooled handles that may still hold the side file open, so the move is not
            // blocked.
            SQLiteConnection.ClearAllPools();
            File.Move(temp, path);
        }

        /// <summary>
        /// The caller owns and disposes the returned command; with a transaction, conn must be that
        /// transaction's connection.
        /// </summary>
        private static SQLiteCommand PrepareCommand(SQLiteConnection conn, SQLiteTransaction tran, string sql, SQLiteParameter[] parameters)
        {
            SQLiteCommand cmd = new SQLiteCommand(sql, conn);
            if (tran != null)
                cmd.Transaction = tran;
            if (parameters != null)
            {
                foreach (SQLiteParameter p in parameters)
                {
                    // Turns a C# null into SQL NULL; this changes the caller's parameter objects.
                    if (p.Value == null)
                        p.Value = DBNull.Value;
                    cmd.Parameters.Add(p);
                }
            }
            return cmd;
        }

        /// <summary>
        /// 批量删除的 id 列表 ('a','b' 或 a,b) 拆成参数，每个 id 一个; names 为 in (...) 中的参数名
        /// </summary>
        public static SQLiteParameter[] IdListParameters(string idList, out string names)
        {
            // Example: "'a', 'b'" splits into "'a'" and " 'b'", trims to a and b, and gives @ID0
            // and @ID1 with names "@ID0,@ID1". An empty string gives one parameter, @ID0, with the
            // value "".
            string[] ids = idList.Split(',');
            SQLiteParameter[] parameters = new SQLiteParameter[ids.Length];
            for (int i = 0; i < ids.Length; i++)
                parameters[i] = new SQLiteParameter("@ID" + i, ids[i].Trim().Trim('\''));
            names = string.Join(",", Array.ConvertAll(parameters, p => p.ParameterName));
            return parameters;
        }

        /// <summary>
        /// 是否存在 (the query returns a count)
        /// </summary>
        public static bool Exists(string sql, SQLiteParameter[] parameters)
        {
            using (SQLiteConnection conn = CreateConn())
            {
                conn.Open();
                using (SQLiteCommand cmd = PrepareCommand(conn, null, sql, parameters))
                {
                    object obj = cmd.ExecuteScalar();
                    // ExecuteScalar gives null for no row and DBNull for a NULL count; both read
                    // as false, as does a count of 0.
                    return obj != null && obj != DBNull.Value && Convert.ToInt64(obj) > 0;
                }
            }
        }

        /// <summary>
        /// 执行SQL语句，返回影响的行数
        /// </summary>
        public static int ExecuteNonQuery(string sql, params SQLiteParameter[] parameters)
        {
            // A null transaction, so the statement runs on a connection of its own and commits at
            // once.
            return ExecuteNonQuery(null, sql, parameters);
        }

        /// <summary>
        /// 在事务中执行SQL语句; a null transaction runs on a connection of its own.
        /// </summary>
        public static int ExecuteNonQuery(SQLiteTransaction tran, string sql, SQLiteParameter[] parameters)
        {
            if (tran != null)
            {
                // Uses the transaction's connection and leaves it open; the caller commits or
                // rolls back and disposes it.
                using (SQLiteCommand cmd = PrepareCommand(tran.Connection, tran, sql, parameters))
                    return cmd.ExecuteNonQuery();
            }
            using (SQLiteConnection conn = CreateConn())
            {
                conn.Open();
                using (SQLiteCommand cmd = PrepareCommand(conn, null, sql, parameters))
                    return cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// 执行查询，每条语句返回一张表
        /// </summary>
        public static DataSet ExecuteDataSet(string sql, params SQLiteParameter[] parameters)
        {
            using (SQLiteConnection conn = CreateConn())
            {
                conn.Open();
                using (SQLiteCommand cmd = PrepareCommand(conn, null, sql, parameters))
                using (SQLiteDataAdapter adapter = new SQLiteDataAdapter(cmd))
                {
                    DataSet ds = new DataSet();
                    // Fill adds one table per result set, named Table, Table1 and so on.
                    adapter.Fill(ds);
                    return ds;
                }
            }
        }

        /// <summary>
        /// 返回第一行第一列
        /// </summary>
        public static object ExecuteQueryScalar(string sql)
        {
            using (SQLiteConnection conn = CreateConn())
            {
                conn.Open();
                using (SQLiteCommand cmd = PrepareCommand(conn, null, sql, null))
                {
                    object obj = cmd.ExecuteScalar();
                    // Maps DBNull to null, so callers see null both for no row and for a NULL
                    // value.
                    return obj == DBNull.Value ? null : obj;
                }
            }
        }
    }
}
