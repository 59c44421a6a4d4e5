// SQL Server Compact 4.0 (System.Data.SqlServerCe, Windows 専用) の代わり。
// プログラムが呼ぶメンバーだけを持ち、Mono.Data.Sqlite (SQLite ファイル) に渡す。
// プログラムの SQL はそのまま受け取り、使われている SQL CE の書き方だけを SQLite の書き方に直す。
using System.Collections.Generic;
using System.Data.Common;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace System.Data.SqlServerCe
{
    public class SqlCeException : DbException
    {
        public SqlCeException(string message, Exception inner) : base(message, inner) { }
    }

    public class SqlCeConnection : IDisposable
    {
        internal SqliteConnection cn;

        // "Data Source=パス[;...]"。|DataDirectory| は AppDomain の DataDirectory (無ければ exe のフォルダ)。
        public SqlCeConnection(string connectionString)
        {
            Match m = Regex.Match(connectionString ?? "", @"Data\s+Source\s*=\s*([^;]*)", RegexOptions.IgnoreCase);
            string path = m.Success ? m.Groups[1].Value.Trim().Trim('"') : "";
            string dataDir = AppDomain.CurrentDomain.GetData("DataDirectory") as string;
            if (string.IsNullOrEmpty(dataDir)) dataDir = AppDomain.CurrentDomain.BaseDirectory;
            path = Regex.Replace(path, @"\|DataDirectory\|", dataDir.TrimEnd('\\', '/') + "/", RegexOptions.IgnoreCase).Replace('\\', '/');
            while (path.Contains("//")) path = path.Replace("//", "/");
            // SQL CE と同じく、ファイルが無ければ開けない
            cn = new SqliteConnection("Data Source=" + path + ";FailIfMissing=True");
        }

        public void Open()
        {
            SqlCeCommand.Run(() => { cn.Open(); return 0; });
        }

        public void Close() { cn.Close(); }

        public void Dispose() { cn.Dispose(); }

        public SqlCeTransaction BeginTransaction()
        {
            return new SqlCeTransaction(SqlCeCommand.Run(() => cn.BeginTransaction()));
        }

        public SqlCeCommand CreateCommand()
        {
            return new SqlCeCommand(null, this);
        }
    }

    public class SqlCeTransaction : IDisposable
    {
        internal SqliteTransaction tr;
        internal SqlCeTransaction(SqliteTransaction tr) { this.tr = tr; }
        public void Commit() { SqlCeCommand.Run(() => { tr.Commit(); return 0; }); }
        public void Rollback() { SqlCeCommand.Run(() => { tr.Rollback(); return 0; }); }
        public void Dispose() { tr.Dispose(); }
    }

    public class SqlCeParameter
    {
        public SqlCeParameter(string parameterName, SqlDbType dbType, int size)
        {
            // dbType and size are dropped, unlike SQL CE, which keeps them on the parameter;
            // SQLite takes the type from Value alone.
            ParameterName = parameterName;
        }
        public SqlCeParameter(string parameterName, object value)
        {
            ParameterName = parameterName;
            Value = value;
        }
        public string ParameterName { get; set; }
        public object Value { get; set; }
    }

    public class SqlCeParameterCollection
    {
        internal List<SqlCeParameter> list = new List<SqlCeParameter>();

        public SqlCeParameter Add(SqlCeParameter value)
        {
            list.Add(value);
            return value;
        }

        public SqlCeParameter AddWithValue(string parameterName, object value)
        {
            return Add(new SqlCeParameter(parameterName, value));
        }

        public SqlCeParameter this[string parameterName]
        {
            get { return list.Find(p => p.ParameterName == parameterName); }
        }
    }

    public class SqlCeDataReader : IDisposable
    {
        SqliteDataReader dr;
        internal SqlCeDataReader(SqliteDataReader dr) { this.dr = dr; }
        public bool Read() { return dr.Read(); }
        public object this[int i] { get { return dr[i]; } }
        public void Close() { dr.Close(); }
        public void Dispose() { dr.Dispose(); }
    }

    public class SqlCeCommand : IDisposable
    {
        public SqlCeCommand() { }

        public SqlCeCommand(string commandText, SqlCeConnection connection)
        {
            CommandText = commandText;
            Connection = connection;
        }

        public string CommandText { get; set; }
        public SqlCeConnection Connection { get; set; }
        // SQLite では接続上のトランザクションに自然に入るので、保持するだけ
        public SqlCeTransaction Transaction { get; set; }
        public SqlCeParameterCollection Parameters { get; } = new SqlCeParameterCollection();

        public int ExecuteNonQuery()
        {
            Match rv = Regex.Match(CommandText, @"^\s*ALTER\s+TABLE\s+\[?(\w+)\]?\s+ADD\s+(?:COLUMN\s+)?\[?(\w+)\]?\s+rowversion\b", RegexOptions.IgnoreCase);
            string sql = Translate(CommandText);
            if (sql == null) return 0;
            int n = Run(() => { using (var cmd = Build(sql)) return cmd.ExecuteNonQuery(); });
            if (rv.Success)
            {
                // rowversion 列: 行の挿入・更新のたびに値が大きくなるよう、トリガーで保つ (スキーマ hd_cti.sql と同じ形)
                foreach (string t in RowversionTriggers(rv.Groups[1].Value, rv.Groups[2].Value))
                    Run(() => { using (var cmd = Build(t)) return cmd.ExecuteNonQuery(); });
            }
            return n;
        }

        public object ExecuteScalar()
        {
            object v = Run(() => { using (var cmd = Build(Translate(CommandText))) return cmd.ExecuteScalar(); });
            // SQL CE の COUNT(*) は int を返す
            if (v is long && Regex.IsMatch(CommandText, @"^\s*SELECT\s+COUNT\s*\(", RegexOptions.IgnoreCase))
                return (int)(long)v;
            return v;
        }

        public SqlCeDataReader ExecuteReader()
        {
            return new SqlCeDataReader(Run(() => Build(Translate(CommandText)).ExecuteReader()));
        }

        /// <summary>
        /// SQL CE's command releases its resources on Dispose, but here nothing is held, as each
        /// execution builds its own SqliteCommand.
        /// </summary>
        public void Dispose() { }

        internal SqliteCommand Build(string sql)
        {
            var cmd = new SqliteCommand(sql, Connection.cn);
            if (Transaction != null) cmd.Transaction = Transaction.tr;
            foreach (SqlCeParameter p in Parameters.list)
                cmd.Parameters.Add(new SqliteParameter(p.ParameterName, p.Value ?? DBNull.Value));
            return cmd;
        }

        // SQLite の例外は SqlCeException として投げる (catch (SqlCeException) が働くように)
        internal static T Run<T>(Func<T> f)
        {
            try { return f(); }
            catch (SqliteException ex) { throw new SqlCeException(ex.Message, ex); }
        }

        internal static string[] RowversionTriggers(string table, string col)
        {
            // SQL CE keeps one 8-byte rowversion counter for the whole database, while here each
            // table counts alone as an integer. With values 1 and 2 present, the next insert or
            // update sets 3.
            string next = "(SELECT IFNULL(MAX(" + col + "), 0) + 1 FROM " + table + ")";
            return new[] {
                "CREATE TRIGGER " + table + "_" + col + "_ins AFTER INSERT ON " + table +
                " BEGIN UPDATE " + table + " SET " + col + " = " + next + " WHERE rowid = NEW.rowid; END",
                "CREATE TRIGGER " + table + "_" + col + "_upd AFTER UPDATE ON " + table +
                " BEGIN UPDATE " + table + " SET " + col + " = " + next + " WHERE rowid = NEW.rowid; END",
                // 既存の行にも版数を付ける (更新トリガーが行ごとに値を入れる)
                "UPDATE " + table + " SET " + col + " = NULL",
            };
        }

        static readonly Regex Literal = new Regex(@"'(?:[^']|'')*'");

        // SQL CE の書き方を SQLite の書き方に直す。文字列リテラルの中は変えない。
        // null: SQLite では何もしなくてよい文 (ALTER COLUMN: SQLite の型は緩い)。
        internal static string Translate(string sql)
        {
            if (Regex.IsMatch(sql, @"^\s*ALTER\s+TABLE\s+\S+\s+ALTER\s+COLUMN\b", RegexOptions.IgnoreCase)) return null;

            // コード部分とリテラル部分に分ける
            var parts = new List<string>();
            int pos = 0;
            foreach (Match m in Literal.Matches(sql))
            {
                parts.Add(sql.Substring(pos, m.Index - pos));
                parts.Add(m.Value);
                pos = m.Index + m.Length;
            }
            parts.Add(sql.Substring(pos));

            for (int i = 0; i < parts.Count; i += 2)
            {
                string c = parts[i];
                if (i == 0)
                    c = Regex.Replace(c, @"^(\s*INSERT)\s+(?!INTO\b)", "$1 INTO ", RegexOptions.IgnoreCase);
                // A text that is not a number makes SQL CE's CONVERT fail, while SQLite's CAST
                // yields 0 or its leading digits instead of an error.
                c = Regex.Replace(c, @"\bCONVERT\s*\(\s*bigint\s*,\s*([^()]+?)\s*\)", "CAST($1 AS INTEGER)", RegexOptions.IgnoreCase);
                // Where SQL CE would fail to read a text as datetime, COALESCE returns the text
                // unchanged. Slashes become dashes first so strftime can parse them.
                c = Regex.Replace(c, @"\bCONVERT\s*\(\s*nvarchar\s*\(\s*\d+\s*\)\s*,\s*CAST\s*\(\s*(\w+)\s+AS\s+datetime\s*\)\s*,\s*120\s*\)",
                    "COALESCE(strftime('%Y-%m-%d %H:%M:%S', replace($1, '/', '-')), $1)", RegexOptions.IgnoreCase);
                c = Regex.Replace(c, @"\bLEN\s*\(", "LENGTH(", RegexOptions.IgnoreCase);
                if (i + 1 < parts.Count)
                {
                    // N'…' (Unicode リテラル) → '…'
                    c = Regex.Replace(c, @"(?<![\w\]])N$", "");
                    // {ts '…'} → '…'
                    if (Regex.IsMatch(c, @"\{ts\s*$", RegexOptions.IgnoreCase) && i + 2 < parts.Count && Regex.IsMatch(parts[i + 2], @"^\s*\}"))
                    {
                        c = Regex.Replace(c, @"\{ts\s*$", "", RegexOptions.IgnoreCase);
                        parts[i + 2] = Regex.Replace(parts[i + 2], @"^\s*\}", "");
                    }
                }
                parts[i] = c;
            }
            return string.Concat(parts);
        }
    }

    public class SqlCeDataAdapter : IDisposable
    {
        public SqlCeDataAdapter(string selectCommandText, SqlCeConnection selectConnection)
        {
            SelectCommand = new SqlCeCommand(selectCommandText, selectConnection);
        }

        public SqlCeCommand SelectCommand { get; set; }

        public int Fill(DataSet dataSet)
        {
            SqlCeCommand c = SelectCommand;
            return SqlCeCommand.Run(() =>
            {
                using (var cmd = c.Build(SqlCeCommand.Translate(c.CommandText)))
                using (var da = new SqliteDataAdapter(cmd))
                    return da.Fill(dataSet);
            });
        }

        public void Dispose() { }
    }
}
