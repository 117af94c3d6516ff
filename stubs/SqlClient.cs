// Stand-in for SQL Server's client, System.Data.SqlClient, for machines without SQL Server.
// It is compiled into the program only when it is built off Windows (see src/ZendeRio.csproj),
// and its types take precedence over System.Data's. It has only the members the program calls,
// and runs the program's T-SQL on SQLite through Mono.Data.Sqlite: every server (Data Source) is
// a folder under the root that ZENDERIO_SQL_ROOT names (default: "sqldata" beside the program),
// and every catalog (Initial Catalog) a .db file in it. User ID and Password are not checked.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace System.Data.SqlClient
{
    internal class SqlConnection
    {
        internal SqliteConnection Baza;
        internal readonly HashSet<string> Povezane = new HashSet<string>();
        private readonly string Server = "";
        private readonly string Katalog = "";

        public SqlConnection(string connectionString)
        {
            foreach (string dio in (connectionString ?? "").Split(';'))
            {
                int i = dio.IndexOf('=');
                // A part without '=' is skipped and unknown keywords are ignored here, while
                // SqlConnection throws ArgumentException for a malformed string or a keyword it
                // does not support.
                if (i < 0) { continue; }
                string kljuc = dio.Substring(0, i).Trim().ToLowerInvariant();
                if (kljuc == "data source" || kljuc == "server") { Server = dio.Substring(i + 1).Trim(); }
                else if (kljuc == "initial catalog" || kljuc == "database") { Katalog = dio.Substring(i + 1).Trim(); }
            }
        }

        internal static string Datoteka(string server, string katalog)
        {
            string korijen = Environment.GetEnvironmentVariable("ZENDERIO_SQL_ROOT");
            if (string.IsNullOrEmpty(korijen)) { korijen = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "sqldata"); }
            string put = Path.Combine(Path.Combine(korijen, server), katalog + ".db");
            // A missing catalog throws InvalidOperationException here, and so does a server folder
            // that does not exist, where SqlClient's Open raises SqlException.
            if (!File.Exists(put)) { throw new InvalidOperationException("Cannot open database \"" + katalog + "\" on server \"" + server + "\"."); }
            return put;
        }

        public ConnectionState State
        {
            get { return Baza == null ? ConnectionState.Closed : Baza.State; }
        }

        public void Open()
        {
            if (State == ConnectionState.Open) { throw new InvalidOperationException("The connection was not closed."); }
            Baza = new SqliteConnection("Data Source=" + Datoteka(Server, Katalog) + ";Version=3");
            Baza.Open();
            Povezane.Clear();
        }

        /// <summary>
        /// SQLite's transaction covers every command of the connection; Close rolls back one that
        /// was not committed, as SQL Server's does.
        /// </summary>
        public SqlTransaction BeginTransaction()
        {
            return new SqlTransaction(Baza.BeginTransaction());
        }

        public void Close()
        {
            if (Baza != null) { Baza.Close(); Baza = null; }
        }
    }

    internal class SqlTransaction
    {
        private readonly SqliteTransaction Transakcija;

        internal SqlTransaction(SqliteTransaction transakcija)
        {
            Transakcija = transakcija;
        }

        public void Commit() { Transakcija.Commit(); }
    }

    internal class SqlParameterCollection
    {
        internal readonly Dictionary<string, object> Vrijednosti = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);

        public void AddWithValue(string parameterName, object value)
        {
            Vrijednosti[parameterName.TrimStart('@')] = value;
        }
    }

    internal class SqlCommand : IDisposable
    {
        private static readonly Regex Declare = new Regex(@"\G\s*declare\s+@(\w+)\s+(\w+)(\s*\(\s*\w+\s*\))?", RegexOptions.IgnoreCase);
        private static readonly Regex Set = new Regex(@"\G\s*set\s+@(\w+)\s*=\s*('(?:[^']|'')*'|-?\d+(?:\.\d+)?|@\w+)", RegexOptions.IgnoreCase);
        private static readonly Regex Povezani = new Regex(@"\[((?:[^\]]|\]\])+)\]\.(\w+)\.dbo\.");
        private static readonly Regex Top = new Regex(@"\bSELECT\s+TOP\s*\(\s*(\d+)\s*\)", RegexOptions.IgnoreCase);
        private static readonly Regex Left = new Regex(@"\bLEFT\s*\(([^,()]+),", RegexOptions.IgnoreCase);
        private static readonly Regex Dbo = new Regex(@"\bdbo\.", RegexOptions.IgnoreCase);
        private static readonly Regex Varijabla = new Regex(@"@(\w+)");

        private readonly string Tekst;
        private readonly SqlConnection Veza;
        public SqlParameterCollection Parameters = new SqlParameterCollection();
        /// <summary>
        /// The stub never reads this, so every command runs in whatever transaction the connection
        /// has open. SqlClient instead throws InvalidOperationException when the connection has a
        /// pending local transaction and the command's Transaction is not set to it.
        /// </summary>
        public SqlTransaction Transaction;

        public SqlCommand(string cmdText, SqlConnection connection)
        {
            Tekst = cmdText;
            Veza = connection;
        }

        /// <summary>
        /// Turns the command's T-SQL into one SQLite command: the leading DECLARE/SET pairs become
        /// bound values, and the statement after them is translated where SQLite differs.
        /// </summary>
        internal SqliteCommand Pripremi()
        {
            if (Veza.State != ConnectionState.Open) { throw new InvalidOperationException("ExecuteReader requires an open and available Connection."); }

            var tipovi = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            var varijable = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
            int p = 0;
            while (true)
            {
                Match m = Declare.Match(Tekst, p);
                if (m.Success)
                {
                    tipovi[m.Groups[1].Value] = m.Groups[2].Value.ToLowerInvariant();
                    varijable[m.Groups[1].Value] = DBNull.Value;
                    p = m.Index + m.Length;
                    continue;
                }
                m = Set.Match(Tekst, p);
                if (!m.Success) { break; }
                string ime = m.Groups[1].Value;
                string tip;
                tipovi.TryGetValue(ime, out tip);
                varijable[ime] = Pretvori(Vrijednost(m.Groups[2].Value, varijable), tip);
                p = m.Index + m.Length;
            }

            string sql = Tekst.Substring(p);
            sql = Povezani.Replace(sql, m => Povezi(m.Groups[1].Value.Replace("]]", "]"), m.Groups[2].Value) + ".");
            sql = Dbo.Replace(sql, "");
            Match top = Top.Match(sql);
            if (top.Success) { sql = sql.Remove(top.Index, top.Length).Insert(top.Index, "SELECT") + " LIMIT " + top.Groups[1].Value; }
            sql = Left.Replace(sql, "substr($1, 1,");
            sql = Spajanje(sql);

            SqliteCommand cmd = new SqliteCommand(sql, Veza.Baza);
            foreach (Match v in Varijabla.Matches(sql))
            {
                string ime = v.Groups[1].Value;
                if (cmd.Parameters.Contains("@" + ime)) { continue; }
                object vrijednost;
                if (!varijable.TryGetValue(ime, out vrijednost) && !Parameters.Vrijednosti.TryGetValue(ime, out vrijednost)) { continue; }
                cmd.Parameters.Add(new SqliteParameter("@" + ime, Pretvori(vrijednost, null)));
            }
            return cmd;
        }

        private object Vrijednost(string izraz, Dictionary<string, object> varijable)
        {
            object v;
            if (izraz.StartsWith("'")) { return izraz.Substring(1, izraz.Length - 2).Replace("''", "'"); }
            if (izraz.StartsWith("@"))
            {
                string ime = izraz.Substring(1);
                if (varijable.TryGetValue(ime, out v) || Parameters.Vrijednosti.TryGetValue(ime, out v)) { return v; }
                throw new InvalidOperationException("Must declare the scalar variable \"" + izraz + "\".");
            }
            return decimal.Parse(izraz, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Dates are kept as 'yyyy-MM-dd HH:mm:ss.fff' text, so a date set from text compares equal
        /// to a stored date of the same moment.
        /// </summary>
        internal static object Pretvori(object v, string tip)
        {
            if (v == null || v is DBNull) { return DBNull.Value; }
            if (v is DateTime) { return ((DateTime)v).ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture); }
            switch (tip)
            {
                case "int": return Convert.ToInt32(v, CultureInfo.InvariantCulture);
                case "datetime": return Pretvori(v is string ? DateTime.Parse((string)v, CultureInfo.InvariantCulture) : Convert.ToDateTime(v), null);
                case "nvarchar": case "varchar": return Convert.ToString(v, CultureInfo.InvariantCulture);
            }
            return v;
        }

        /// <summary>
        /// A linked server's catalog ([server].KATALOG.dbo.tablica) is attached to this connection.
        /// </summary>
        private string Povezi(string server, string katalog)
        {
            string alias = "lnk_" + Regex.Replace(server + "_" + katalog, @"\W", "_");
            if (Veza.Povezane.Add(alias))
            {
                using (SqliteCommand attach = new SqliteCommand("ATTACH DATABASE @put AS " + alias, Veza.Baza))
                {
                    attach.Parameters.Add(new SqliteParameter("@put", SqlConnection.Datoteka(server, katalog)));
                    attach.ExecuteNonQuery();
                }
            }
            return alias;
        }

        /// <summary>
        /// T-SQL joins text with +, SQLite with ||: a + outside quotes next to a quoted string
        /// becomes ||.
        /// </summary>
        private static string Spajanje(string sql)
        {
            StringBuilder sb = new StringBuilder(sql);
            bool uNavodnicima = false;
            for (int i = 0; i < sb.Length; i++)
            {
                if (sb[i] == '\'') { uNavodnicima = !uNavodnicima; continue; }
                if (uNavodnicima || sb[i] != '+') { continue; }
                int l = i - 1, d = i + 1;
                while (l >= 0 && char.IsWhiteSpace(sb[l])) { l--; }
                while (d < sb.Length && char.IsWhiteSpace(sb[d])) { d++; }
                if ((l >= 0 && sb[l] == '\'') || (d < sb.Length && sb[d] == '\''))
                {
                    sb[i] = '|';
                    sb.Insert(i, '|');
                    i++;
                }
            }
            return sb.ToString();
        }

        public int ExecuteNonQuery()
        {
            using (SqliteCommand cmd = Pripremi())
            {
                return cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// COUNT is an int in SQL Server; SQLite gives a long.
        /// </summary>
        public object ExecuteScalar()
        {
            using (SqliteCommand cmd = Pripremi())
            {
                object v = cmd.ExecuteScalar();
                // Here any integer in int range comes back as int, even from a bigint column,
                // where SqlClient returns a long.
                if (v is long && (long)v <= int.MaxValue && (long)v >= int.MinValue) { return (int)(long)v; }
                return v;
            }
        }

        public SqlDataReader ExecuteReader()
        {
            return new SqlDataReader(Pripremi().ExecuteReader());
        }

        public void Dispose()
        {
        }
    }

    internal class SqlDataReader : IDisposable
    {
        internal readonly SqliteDataReader Citac;

        internal SqlDataReader(SqliteDataReader citac)
        {
            Citac = citac;
        }

        public bool Read() { return Citac.Read(); }
        public object this[string name] { get { return Citac[name]; } }
        public object this[int i] { get { return Citac[i]; } }
        public string GetName(int i) { return Citac.GetName(i); }
        public int FieldCount { get { return Citac.FieldCount; } }
        public void Close() { Citac.Close(); }
        public void Dispose() { Citac.Dispose(); }
    }

    internal class SqlDataAdapter : IDisposable
    {
        private readonly SqlCommand Naredba;

        public SqlDataAdapter(SqlCommand selectCommand)
        {
            Naredba = selectCommand;
        }

        public int Fill(DataTable dataTable)
        {
            using (SqliteCommand cmd = Naredba.Pripremi())
            using (SqliteDataAdapter da = new SqliteDataAdapter(cmd))
            {
                return da.Fill(dataTable);
            }
        }

        public void Dispose()
        {
        }
    }

    internal class SqlBulkCopyColumnMappingCollection
    {
        internal readonly List<KeyValuePair<string, string>> Parovi = new List<KeyValuePair<string, string>>();

        public void Add(string sourceColumn, string destinationColumn)
        {
            Parovi.Add(new KeyValuePair<string, string>(sourceColumn, destinationColumn));
        }
    }

    /// <summary>
    /// Inserts every row of the reader into the destination table, column by mapping.
    /// </summary>
    internal class SqlBulkCopy : IDisposable
    {
        private readonly SqlConnection Veza;
        public string DestinationTableName;
        public SqlBulkCopyColumnMappingCollection ColumnMappings = new SqlBulkCopyColumnMappingCollection();

        /// <summary>
        /// copyOptions and externalTransaction are ignored. Options such as KeepIdentity or
        /// FireTriggers have no effect, and the rows go through whatever transaction the connection
        /// has open.
        /// </summary>
        public SqlBulkCopy(SqlConnection connection, SqlBulkCopyOptions copyOptions, SqlTransaction externalTransaction)
        {
            Veza = connection;
        }

        public void WriteToServer(SqlDataReader reader)
        {
            if (Veza.State != ConnectionState.Open) { throw new InvalidOperationException("WriteToServer requires an open and available Connection."); }
            var kolone = new List<string>();
            var vrijednosti = new List<string>();
            // Only mapped columns are written, so with no mappings the INSERT names no columns,
            // while SqlBulkCopy maps source columns to destination columns by position.
            for (int i = 0; i < ColumnMappings.Parovi.Count; i++)
            {
                kolone.Add("[" + ColumnMappings.Parovi[i].Value + "]");
                vrijednosti.Add("@p" + i);
            }
            string tablica = Regex.Replace(DestinationTableName, @"^dbo\.", "", RegexOptions.IgnoreCase);
            string sql = "INSERT INTO [" + tablica + "] (" + string.Join(", ", kolone) + ") VALUES (" + string.Join(", ", vrijednosti) + ")";
            while (reader.Read())
            {
                using (SqliteCommand cmd = new SqliteCommand(sql, Veza.Baza))
                {
                    for (int i = 0; i < ColumnMappings.Parovi.Count; i++)
                    {
                        cmd.Parameters.Add(new SqliteParameter("@p" + i, SqlCommand.Pretvori(reader[ColumnMappings.Parovi[i].Key], null)));
                    }
                    cmd.ExecuteNonQuery();
                }
            }
        }

        public void Dispose()
        {
        }
    }
}
