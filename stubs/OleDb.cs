// Stand-in for System.Data.OleDb over Microsoft Jet (Access): Mono's OleDb is not implemented and
// Jet runs only on Windows. These global types take the place of the framework's, with only the
// members the suite calls, and hand on to SQLite through Mono.Data.Sqlite. The connection
// string's Data Source names the database file; Jet's SQL is turned into SQLite's and values come
// back as Jet gives them (Int32 for counters and longs).
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Text;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

/// <summary>
/// Only seven member types exist here, unlike the framework's OleDbType, which also has numeric,
/// currency, binary and other kinds; any other name fails to compile against this stub.
/// </summary>
public enum OleDbType { BSTR, Boolean, Char, Date, Integer, SmallInt, VarWChar }

public class OleDbConnection : IDisposable
{
    internal readonly SqliteConnection Inner;

    public OleDbConnection(string connectionString)
    {
        // Only Data Source is read, and a missing one throws ArgumentException; Provider and other
        // keys are ignored, while the framework's OleDbConnection requires a Provider.
        Inner = new SqliteConnection("Data Source=" + DataSource(connectionString) + ";Version=3");
    }

    static string DataSource(string connectionString)
    {
        foreach (string part in connectionString.Split(';'))
        {
            string[] kv = part.Split(new[] { '=' }, 2);
            if (kv.Length == 2 && kv[0].Trim().Equals("Data Source", StringComparison.OrdinalIgnoreCase))
                return kv[1].Trim();
        }
        throw new ArgumentException("No Data Source in the connection string.");
    }

    public ConnectionState State { get { return Inner.State; } }

    public void Open()
    {
        Inner.Open();
        using (SqliteCommand cmd = new SqliteCommand("PRAGMA busy_timeout=10000", Inner)) cmd.ExecuteNonQuery();
    }

    public void Close() { Inner.Close(); }

    public void Dispose() { Inner.Dispose(); }

    public OleDbCommand CreateCommand() { return new OleDbCommand(null, this); }

    public OleDbTransaction BeginTransaction() { return new OleDbTransaction(Inner.BeginTransaction()); }
}

public class OleDbTransaction : IDisposable
{
    internal readonly SqliteTransaction Inner;
    internal OleDbTransaction(SqliteTransaction inner) { Inner = inner; }
    public void Commit() { Inner.Commit(); }
    public void Rollback() { Inner.Rollback(); }
    public void Dispose() { Inner.Dispose(); }
}

public class OleDbParameter
{
    public string ParameterName;
    public OleDbType OleDbType;
    bool typed;
    public object Value;

    public OleDbParameter(string name, OleDbType type) { ParameterName = name; OleDbType = type; typed = true; }
    public OleDbParameter(string name, object value) { ParameterName = name; Value = value; }

    // The value as Jet would store it for the declared type.
    internal object JetValue()
    {
        if (Value == null || Value == DBNull.Value) return DBNull.Value;
        if (!typed) return Value;
        switch (OleDbType)
        {
            case OleDbType.Integer: return Convert.ToInt32(Value);
            case OleDbType.SmallInt: return Convert.ToInt16(Value);
            case OleDbType.Boolean: return Convert.ToBoolean(Value);
            case OleDbType.Date: return Convert.ToDateTime(Value);
            default: return Convert.ToString(Value);
        }
    }
}

public class OleDbParameterCollection : List<OleDbParameter>
{
    public OleDbParameter Add(string name, OleDbType type)
    {
        OleDbParameter p = new OleDbParameter(name, type);
        Add(p);
        return p;
    }

    public OleDbParameter AddWithValue(string name, object value)
    {
        OleDbParameter p = new OleDbParameter(name, value);
        Add(p);
        return p;
    }
}

public class OleDbDataReader : IDisposable
{
    readonly DbDataReader inner;
    internal OleDbDataReader(DbDataReader inner) { this.inner = inner; }
    public bool Read() { return inner.Read(); }
    public void Close() { inner.Close(); }
    public void Dispose() { inner.Dispose(); }
}

public class OleDbCommand : IDisposable
{
    public string CommandText;
    public OleDbConnection Connection;
    public OleDbTransaction Transaction;
    public readonly OleDbParameterCollection Parameters = new OleDbParameterCollection();

    public OleDbCommand() { }

    public OleDbCommand(string commandText, OleDbConnection connection)
    {
        CommandText = commandText;
        Connection = connection;
    }

    /// <summary>
    /// Does nothing here, unlike the framework's command, which releases its resources.
    /// </summary>
    public void Dispose() { }

    internal SqliteCommand Build(string sql)
    {
        SqliteCommand cmd = new SqliteCommand(sql, Connection.Inner);
        if (Transaction != null) cmd.Transaction = Transaction.Inner;
        int marks = JetSql.CountMarks(sql);
        for (int i = 0; i < marks && i < Parameters.Count; i++)
            cmd.Parameters.Add(new SqliteParameter { Value = Parameters[i].JetValue() });
        return cmd;
    }

    public int ExecuteNonQuery()
    {
        int n = 0;
        foreach (string sql in JetSql.Statements(CommandText, Connection))
            using (SqliteCommand cmd = Build(sql)) n = cmd.ExecuteNonQuery();
        return n;
    }

    public object ExecuteScalar()
    {
        using (SqliteCommand cmd = Build(JetSql.Translate(CommandText)))
            return JetSql.JetValue(cmd.ExecuteScalar());
    }

    public OleDbDataReader ExecuteReader()
    {
        return new OleDbDataReader(Build(JetSql.Translate(CommandText)).ExecuteReader());
    }
}

public class OleDbDataAdapter
{
    readonly OleDbCommand command;

    public OleDbDataAdapter(OleDbCommand command) { this.command = command; }

    public int Fill(DataSet ds)
    {
        DataTable dt = new DataTable("Table");
        // A DataSet that already holds a table named Table makes Add throw here, whereas the
        // framework's adapter fills the existing table.
        ds.Tables.Add(dt);
        return Fill(dt);
    }

    // Opens the connection when it is closed, and then closes it again, as the framework does.
    public int Fill(DataTable dt)
    {
        OleDbConnection cnn = command.Connection;
        bool wasClosed = cnn.State != ConnectionState.Open;
        if (wasClosed) cnn.Open();
        try
        {
            using (SqliteCommand cmd = command.Build(JetSql.Translate(command.CommandText)))
            using (DbDataReader r = cmd.ExecuteReader())
            {
                int n = r.FieldCount;
                for (int i = 0; i < n; i++)
                {
                    Type t = r.GetFieldType(i);
                    if (t == typeof(long)) t = typeof(int);
                    string name = r.GetName(i);
                    for (int k = 1; dt.Columns.Contains(name); k++) name = r.GetName(i) + k;
                    dt.Columns.Add(name, t);
                }
                int rows = 0;
                object[] values = new object[n];
                while (r.Read())
                {
                    for (int i = 0; i < n; i++)
                    {
                        object v = JetValue(r, i);
                        Type t = dt.Columns[i].DataType;
                        values[i] = v == DBNull.Value || v.GetType() == t || t == typeof(object) ? v : Convert.ChangeType(v, t);
                    }
                    dt.Rows.Add(values);
                    rows++;
                }
                return rows;
            }
        }
        finally
        {
            if (wasClosed) cnn.Close();
        }
    }

    static object JetValue(DbDataReader r, int i)
    {
        if (r.IsDBNull(i)) return DBNull.Value;
        try { return JetSql.JetValue(r.GetValue(i)); }
        catch (FormatException) { return r.GetString(i); }
    }
}

// Jet's SQL as the suite writes it, turned into SQLite's.
static class JetSql
{
    static readonly Regex Identity = new Regex(@"\bINT\s+IDENTITY\s*\(\s*1\s*,\s*1\s*\)\s+PRIMARY\s+KEY", RegexOptions.IgnoreCase);
    static readonly Regex TextType = new Regex(@"\b(nvarchar\s*\(\s*\d+\s*\)|ntext)", RegexOptions.IgnoreCase);
    static readonly Regex SelectInto = new Regex(@"^\s*SELECT\s+\*\s+INTO\s+(\[(?:[^\]]|\]\])*\])\s+FROM\s+(\[(?:[^\]]|\]\])*\])\s*$", RegexOptions.IgnoreCase);
    static readonly Regex Distinct = new Regex(@"^\s*SELECT\s+DISTINCT\b", RegexOptions.IgnoreCase);
    static readonly Regex OrderBy = new Regex(@"\bORDER\s+BY\b", RegexOptions.IgnoreCase);

    internal static object JetValue(object v)
    {
        if (v is long) return checked((int)(long)v);
        return v;
    }

    // ? and @name marks outside quoted text and brackets become SQLite's positional ?.
    internal static string Translate(string sql)
    {
        StringBuilder sb = new StringBuilder(sql.Length);
        char quote = '\0';
        for (int i = 0; i < sql.Length; i++)
        {
            char c = sql[i];
            if (quote != '\0')
            {
                if (c == quote) quote = '\0';
                sb.Append(c);
            }
            else if (c == '\'' || c == '"') { quote = c; sb.Append(c); }
            else if (c == '[') { quote = ']'; sb.Append(c); }
            else if (c == '@' && i + 1 < sql.Length && (char.IsLetter(sql[i + 1]) || sql[i + 1] == '_'))
            {
                while (i + 1 < sql.Length && (char.IsLetterOrDigit(sql[i + 1]) || sql[i + 1] == '_')) i++;
                sb.Append('?');
            }
            else sb.Append(c);
        }
        string s = sb.ToString();
        s = Identity.Replace(s, "INTEGER PRIMARY KEY AUTOINCREMENT");
        s = TextType.Replace(s, "$1 COLLATE NOCASE");
        // Jet gives DISTINCT rows in order.
        if (Distinct.IsMatch(s) && !OrderBy.IsMatch(s)) s += " ORDER BY 1";
        return s;
    }

    internal static int CountMarks(string sql)
    {
        int n = 0;
        char quote = '\0';
        foreach (char c in sql)
        {
            if (quote != '\0') { if (c == quote) quote = '\0'; }
            else if (c == '\'' || c == '"') quote = c;
            else if (c == '[') quote = ']';
            else if (c == '?') n++;
        }
        return n;
    }

    // SELECT * INTO copies the table with its columns' types, then its rows.
    internal static IEnumerable<string> Statements(string sql, OleDbConnection cnn)
    {
        // Only the form SELECT * INTO [a] FROM [b] is turned into a copy; any other SELECT INTO
        // reaches SQLite untranslated, and SQLite, which has no SELECT INTO, rejects it, though
        // Jet accepts it.
        Match m = SelectInto.Match(sql);
        if (!m.Success)
        {
            yield return Translate(sql);
            yield break;
        }
        string source = m.Groups[2].Value;
        string create;
        using (SqliteCommand cmd = new SqliteCommand("select sql from sqlite_master where type='table' and name=?", cnn.Inner))
        {
            cmd.Parameters.Add(new SqliteParameter { Value = source.Substring(1, source.Length - 2).Replace("]]", "]") });
            create = (string)cmd.ExecuteScalar();
        }
        if (create == null) throw new InvalidOperationException("No table " + source);
        yield return "CREATE TABLE " + m.Groups[1].Value + create.Substring(create.IndexOf('('));
        yield return "INSERT INTO " + m.Groups[1].Value + " SELECT * FROM " + source;
    }
}
