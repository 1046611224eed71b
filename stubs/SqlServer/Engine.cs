// Stands in for Microsoft SQL Server: runs T-SQL batches and stored procedures on an in-memory SQLite
// database (Microsoft.Data.Sqlite); every other database is attached under its name.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;

namespace SqlServerStandIn
{
    /// <summary>
    /// RunBatch takes a whole batch: a CREATE or ALTER PROCEDURE header is stored as a Proc, and
    /// anything else is split into statements. RunStatement handles databases, procedures,
    /// transactions and session commands itself, and rewrites every other statement and hands it to
    /// Exec. Exec runs one SQLite command with the caller's variables bound and turns its reader
    /// into a Result. Type then gives each column a wire type, from its declared type or, where
    /// there is none, from its values. Failures from SQLite come back as SqlError carrying the
    /// SQLite message.
    /// </summary>
    sealed class SqlError : Exception { public SqlError(string message) : base(message) { } }

    enum W : byte { Int, BigInt, Bit, Float, DateTime, NVarChar }   // the wire types the stand-in answers with

    sealed class Col { public string Name; public W Type; }

    sealed class Result                                   // one statement's outcome
    {
        public List<Col> Cols;                            // null: no result set
        public List<object[]> Rows;
        public long Count = -1;                           // rows affected or returned; -1: none to report
        public ushort CurCmd;                             // 0xC1 SELECT, 0xC3 INSERT, 0xC4 DELETE, 0xC5 UPDATE
    }

    sealed class Proc { public string Name, Body; public List<(string Name, object Default, bool HasDefault)> Params = new(); }

    sealed class Engine
    {
        public readonly object Lock = new object();
        readonly SqliteConnection db = new SqliteConnection("Data Source=:memory:");
        readonly HashSet<string> databases = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        readonly Dictionary<string, Proc> procs = new Dictionary<string, Proc>(StringComparer.OrdinalIgnoreCase);

        public Engine()
        {
            db.Open();
            // SQL Server's default collation: case-insensitive, trailing blanks ignored.
            db.CreateCollation("CI", (a, b) => string.Compare(a.TrimEnd(' '), b.TrimEnd(' '), StringComparison.OrdinalIgnoreCase));
            db.CreateFunction<object, object, object>("tsql_add", Add, true);
        }

        bool IsDatabase(string name) => databases.Contains(name);

        // T-SQL '+': strings are joined, numbers added, a number added to a datetime adds days.
        static object Add(object a, object b)
        {
            if (a == null || b == null || a is DBNull || b is DBNull) return DBNull.Value;
            if (a is string sa && b is string sb) return sa + sb;
            if (a is string d1 && Dialect.TryIso(d1, out var t1) && !(b is string)) return Dialect.IsoText(t1.AddDays(Convert.ToDouble(b)));
            if (b is string d2 && Dialect.TryIso(d2, out var t2) && !(a is string)) return Dialect.IsoText(t2.AddDays(Convert.ToDouble(a)));
            object x = Number(a), y = Number(b);
            if (x is long lx && y is long ly) return lx + ly;
            return Convert.ToDouble(x) + Convert.ToDouble(y);
        }

        static object Number(object v)
        {
            if (!(v is string s)) return v;
            if (long.TryParse(s.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out long l)) return l;
            if (double.TryParse(s.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out double d)) return d;
            throw new SqlError("Conversion failed when converting the varchar value '" + s + "' to data type int.");
        }

        // Runs a batch; results go to 'output' as they come, an engine error is thrown as SqlError.
        public void RunBatch(string batch, IDictionary<string, object> pars, List<Result> output)
        {
            string head = string.Join(" ", Dialect.Lex(batch).Where(x => x.Kind != K.Space).Take(4).Select(x => x.Text));
            if (Regex.IsMatch(head, @"^(CREATE (OR ALTER )?|ALTER )PROC(EDURE)?\b", RegexOptions.IgnoreCase))
            {
                DefineProc(batch);
                output.Add(new Result());
                return;
            }
            foreach (var stmt in Dialect.Statements(batch)) RunStatement(stmt, pars, output);
        }

        void RunStatement(string stmt, IDictionary<string, object> pars, List<Result> output)
        {
            var t = Dialect.Lex(stmt).Where(x => x.Kind != K.Space).ToList();
            if (t.Count == 0) return;
            string w0 = t[0].Text.ToLowerInvariant(), w1 = t.Count > 1 ? t[1].Text.ToLowerInvariant() : "";
            // USE, SET and PRINT below only add an empty result, whereas SQL Server would switch
            // the database, change the session option or send the message.
            if (w0 == "create" && w1 == "database")
            {
                string name = t[2].Name;
                if (databases.Contains(name)) throw new SqlError("Database '" + name + "' already exists. Choose a different database name.");
                Exec("ATTACH DATABASE ':memory:' AS \"" + name + "\"", null, new List<Result>());
                databases.Add(name);
                output.Add(new Result());
            }
            else if (w0 == "use" || w0 == "set" || w0 == "print" || w0 == "go")
                output.Add(new Result());                   // session options: nothing to do here
            else if (w0 == "exec" || w0 == "execute")
                Execute(t, pars, output);
            else if (w0 == "drop" && (w1 == "proc" || w1 == "procedure"))
            {
                if (!procs.Remove(ProcName(string.Join("", t.Skip(2).Select(x => x.Text)))))
                    throw new SqlError("Cannot drop the procedure '" + t[2].Text + "', because it does not exist or you do not have permission.");
                output.Add(new Result());
            }
            else if ((w0 == "begin" || w0 == "commit" || w0 == "rollback") && (t.Count == 1 || w1.StartsWith("tran")))
                Exec(w0 == "begin" ? "BEGIN" : w0.ToUpperInvariant(), null, output);
            else if (w0 == "truncate" && w1 == "table")
            {
                Exec(Dialect.Rewrite("DELETE FROM " + string.Join("", t.Skip(2).Select(x => x.Text)), IsDatabase), null, new List<Result>());
                output.Add(new Result());
            }
            else if (w0 == "create" && w1 == "table")
                Exec(Dialect.CreateTable(stmt, IsDatabase), null, output);
            else
                Exec(Dialect.Rewrite(stmt, IsDatabase), pars, output);
        }

        // ---- stored procedures: CREATE PROCEDURE name @p type [= default] AS <statements> ----
        static string ProcName(string name)
        {
            string last = name.Split('.').Last().Trim();
            return last.Trim('[', ']', '"');
        }

        void DefineProc(string batch)
        {
            var t = Dialect.Lex(batch);
            int i = 0, depth = 0;
            while (!t[i].Is("proc") && !t[i].Is("procedure")) i++;
            int nameAt = Dialect.Next(t, i), asAt = -1;
            int afterName = nameAt;
            while (Dialect.Next(t, afterName) > 0 && t[Dialect.Next(t, afterName)].Text == ".") afterName = Dialect.Next(t, Dialect.Next(t, afterName));
            for (int j = afterName + 1; j < t.Count && asAt < 0; j++)
            {
                if (t[j].Text == "(") depth++;
                if (t[j].Text == ")") depth--;
                if (depth == 0 && t[j].Is("as")) asAt = j;
            }
            if (asAt < 0) throw new SqlError("Incorrect syntax near the procedure header: AS expected.");
            var p = new Proc { Name = ProcName(Dialect.Join(t.GetRange(nameAt, afterName - nameAt + 1))) };
            string head = Dialect.Join(t.GetRange(afterName + 1, asAt - afterName - 1)).Trim();
            if (head.StartsWith("(") && head.EndsWith(")")) head = head.Substring(1, head.Length - 2);
            var ht = Dialect.Lex(head);
            foreach (var decl in head.Trim().Length == 0 ? new List<string>() : Dialect.Args(ht, 0, ht.Count))
            {
                var m = Regex.Match(decl, @"^(@\w+)\s+(.+?)(?:\s*=\s*(.+?))?(?:\s+(OUT|OUTPUT|READONLY))?$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
                if (!m.Success) throw new SqlError("Incorrect syntax near '" + decl + "'.");
                // The OUT, OUTPUT and READONLY markers are matched and then dropped, so a
                // procedure here hands no output parameter value back to its caller, unlike SQL
                // Server.
                p.Params.Add((m.Groups[1].Value, m.Groups[3].Success ? Evaluate(m.Groups[3].Value) : null, m.Groups[3].Success));
            }
            string body = Dialect.Join(t.GetRange(asAt + 1, t.Count - asAt - 1)).Trim();
            var bt = Dialect.Lex(body).Where(x => x.Kind != K.Space).ToList();
            if (bt.Count > 1 && bt[0].Is("begin") && bt[^1].Is("end") && !bt[1].Is("tran") && !bt[1].Is("transaction"))
            {
                body = body.Substring(body.IndexOf(bt[0].Text, StringComparison.Ordinal) + bt[0].Text.Length);
                body = body.Substring(0, body.LastIndexOf(bt[^1].Text, StringComparison.Ordinal));
            }
            p.Body = body;
            procs[p.Name] = p;
        }

        object Evaluate(string expr)
        {
            var r = new List<Result>();
            Exec("SELECT " + Dialect.Rewrite(expr, IsDatabase), null, r);
            return r[0].Rows.Count > 0 ? r[0].Rows[0][0] is DateTime d ? Dialect.IsoText(d) : r[0].Rows[0][0] : null;
        }

        // EXEC name [@p =] value, ...
        void Execute(List<Tok> t, IDictionary<string, object> pars, List<Result> output)
        {
            int i = 2;
            while (i + 1 < t.Count && t[i].Text == ".") i += 2;
            string name = string.Join("", t.Skip(1).Take(i - 1).Select(x => x.Text));
            var args = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
            int pos = 0;
            var rest = t.Skip(i).ToList();
            foreach (var a in rest.Count == 0 ? new List<string>() : Dialect.Args(rest, 0, rest.Count))
            {
                var m = Regex.Match(a, @"^(@\w+)\s*=\s*(.+)$", RegexOptions.Singleline);
                string key = m.Success ? m.Groups[1].Value : "#" + pos++;
                string expr = m.Success ? m.Groups[2].Value : a;
                args[key] = expr.StartsWith("@") && pars != null && pars.TryGetValue(expr, out var v) ? v : Evaluate(expr);
            }
            RunProc(name, args, output);
        }

        // Runs a procedure by name; positional arguments are keyed "#0", "#1", ...
        public void RunProc(string name, IDictionary<string, object> args, List<Result> output)
        {
            if (!procs.TryGetValue(ProcName(name), out var p)) throw new SqlError("Could not find stored procedure '" + name + "'.");
            var binds = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
            for (int i = 0; i < p.Params.Count; i++)
            {
                var (pn, def, hasDef) = p.Params[i];
                if (args.TryGetValue(pn, out var v) || args.TryGetValue("#" + i, out v)) binds[pn] = v;
                else if (hasDef) binds[pn] = def;
                else throw new SqlError("Procedure or function '" + p.Name + "' expects parameter '" + pn + "', which was not supplied.");
            }
            foreach (var k in args.Keys)
                if (!k.StartsWith("#") && !binds.ContainsKey(k)) throw new SqlError(k + " is not a parameter for procedure " + p.Name + ".");
            RunBatch(p.Body, binds, output);
        }

        // ---- one SQLite statement: its rows read and typed for the wire ----
        void Exec(string sql, IDictionary<string, object> pars, List<Result> output)
        {
            using var cmd = db.CreateCommand();
            cmd.CommandText = sql;
            if (pars != null)    // T-SQL variables are case-insensitive: bind each spelling the statement uses
                foreach (var kv in pars)
                    foreach (var spelling in Regex.Matches(sql, Regex.Escape(kv.Key) + @"\b", RegexOptions.IgnoreCase).Select(m => m.Value).Distinct())
                        cmd.Parameters.AddWithValue(spelling, kv.Value ?? DBNull.Value);
            try
            {
                using var r = cmd.ExecuteReader();
                if (r.FieldCount == 0)
                {
                    string first = Regex.Match(sql, @"^\s*(\w+)").Groups[1].Value.ToLowerInvariant();
                    ushort cur = first == "insert" ? (ushort)0xC3 : first == "delete" ? (ushort)0xC4 : first == "update" ? (ushort)0xC5 : (ushort)0;
                    output.Add(new Result { Count = cur != 0 ? Math.Max(0, r.RecordsAffected) : -1, CurCmd = cur });
                    return;
                }
                var res = new Result { Cols = new List<Col>(), Rows = new List<object[]>(), CurCmd = 0xC1 };
                var decl = new string[r.FieldCount];
                for (int i = 0; i < r.FieldCount; i++)
                {
                    string d = r.GetDataTypeName(i);
                    decl[i] = d == "INTEGER" || d == "REAL" || d == "TEXT" || d == "BLOB" ? null : d;   // no declared type
                    res.Cols.Add(new Col { Name = r.GetName(i) });
                }
                while (r.Read())
                {
                    var row = new object[r.FieldCount];
                    for (int i = 0; i < row.Length; i++) row[i] = r.IsDBNull(i) ? null : r.GetValue(i);
                    res.Rows.Add(row);
                }
                for (int i = 0; i < res.Cols.Count; i++) Type(res, i, decl[i]);
                res.Count = res.Rows.Count;
                output.Add(res);
            }
            catch (SqliteException e)
            {
                var m = Regex.Match(e.Message, @"^SQLite Error \d+: '(.*)'\.$", RegexOptions.Singleline);
                throw new SqlError(m.Success ? m.Groups[1].Value : e.Message);
            }
            catch (InvalidOperationException e) { throw new SqlError(e.Message); }
        }

        static readonly Regex StoredDateTime = new Regex(@"^\d{4}-\d{2}-\d{2} \d{2}:\d{2}:\d{2}(\.\d{1,7})?$");

        // Declared int/bit/float/datetime/text give the wire type; a column without one is typed from its values
        // (a datetime as the stand-in stores it: ISO text 'yyyy-MM-dd HH:mm:ss[.fff]').
        static void Type(Result res, int c, string decl)
        {
            W? w = null;
            if (decl != null)
            {
                string d = Regex.Replace(decl.ToLowerInvariant(), @"\(.*$", "").Trim();
                // Decimal, numeric and money columns answer as float, and char, varchar and text
                // columns all answer as nvarchar, whereas SQL Server sends decimal, money and
                // non-Unicode text with their own types.
                if (d == "bit") w = W.Bit;
                else if (d.Contains("int")) w = d.StartsWith("big") ? W.BigInt : W.Int;
                else if (d == "float" || d == "real" || d == "double" || d == "decimal" || d == "numeric" || d.Contains("money")) w = W.Float;
                else if (d.Contains("date") || d.Contains("time")) w = W.DateTime;
                else if (d.Contains("char") || d.Contains("text") || d == "sysname") w = W.NVarChar;
            }
            var vals = res.Rows.Select(r => r[c]).Where(v => v != null).ToList();
            if (w == null)
            {
                if (vals.Count == 0) w = W.NVarChar;   // text takes any later value when a DataTable is refilled
                else if (vals.All(v => v is long)) w = W.Int;
                else if (vals.All(v => v is long || v is double)) w = W.Float;
                else if (vals.All(v => v is string s && StoredDateTime.IsMatch(s))) w = W.DateTime;
                else w = W.NVarChar;
            }
            if (w == W.Int && vals.Any(v => v is long l && (l > int.MaxValue || l < int.MinValue))) w = W.BigInt;
            res.Cols[c].Type = w.Value;
            foreach (var row in res.Rows)
                if (row[c] != null) row[c] = ToWire(row[c], w.Value);
        }

        static object ToWire(object v, W w)
        {
            try
            {
                switch (w)
                {
                    case W.Int: return System.Convert.ToInt32(v is string s ? Number(s) : v);
                    case W.BigInt: return System.Convert.ToInt64(v is string s2 ? Number(s2) : v);
                    case W.Bit: return v is string s3 ? s3.Trim() == "1" || s3.Trim().Equals("true", StringComparison.OrdinalIgnoreCase) : System.Convert.ToDouble(v) != 0;
                    case W.Float: return System.Convert.ToDouble(v is string s4 ? Number(s4) : v);
                    case W.DateTime:
                        if (v is string t && t.Trim().Length == 0) return new DateTime(1900, 1, 1);
                        if (v is string t2 && Dialect.TryIso(t2, out var dt)) return dt;
                        throw new SqlError("Conversion failed when converting date and/or time from character string.");
                    default:
                        // A byte array comes back as "0x" hex text, whereas SQL Server would send
                        // a varbinary value.
                        return v is double d ? d.ToString("R", CultureInfo.InvariantCulture)
                             : v is byte[] b ? "0x" + System.Convert.ToHexString(b) : System.Convert.ToString(v, CultureInfo.InvariantCulture);
                }
            }
            catch (OverflowException) { throw new SqlError("Arithmetic overflow error converting expression to data type " + w + "."); }
            catch (FormatException) { throw new SqlError("Conversion failed when converting the value '" + v + "' to data type " + w + "."); }
        }
    }
}
