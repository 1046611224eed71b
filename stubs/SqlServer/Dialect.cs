// Stands in for Microsoft SQL Server: rewrites the T-SQL the program sends into SQL that SQLite
// computes the same way (shared/inventory/sql.md section 4 lists each construct).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace SqlServerStandIn
{
    /// <summary>
    /// Translates T-SQL text into SQLite text. Rewrite lexes one statement into tokens and edits
    /// the token list in place: database and dbo prefixes, simple renames and date literals,
    /// parenthesised UNION operands, and column aliases. It then joins the tokens back to text and
    /// rewrites date and CONVERT calls and binary '+', one change at a time, re-lexing until none
    /// is left. Statements splits a batch beforehand, and CreateTable prepares table definitions
    /// separately. Dates travel as ISO text, so date parts and differences are computed with
    /// strftime and julianday.
    /// </summary>
    enum K { Space, Str, Num, Word, Quoted, Op }   // Word: identifier, keyword or @variable; Quoted: [x] or "x"

    sealed class Tok
    {
        public K Kind; public string Text;
        public Tok(K kind, string text) { Kind = kind; Text = text; }
        public bool Is(string s) => Kind != K.Str && Kind != K.Quoted && string.Equals(Text, s, StringComparison.OrdinalIgnoreCase);
        public bool IsName => Kind == K.Word || Kind == K.Quoted;
        public string Name => Kind == K.Quoted ? Text.Substring(1, Text.Length - 2) : Text;
        public string StrValue => Text.Substring(1, Text.Length - 2).Replace("''", "'");
    }

    static class Dialect
    {
        // Words after which a '+' or '-' is unary, and which never name a column or a function.
        static readonly HashSet<string> Keywords = new HashSet<string>(StringComparer.OrdinalIgnoreCase) {
            "select", "distinct", "all", "top", "from", "where", "and", "or", "not", "on", "when", "then", "else", "case",
            "as", "by", "in", "is", "like", "between", "having", "set", "values", "return", "union", "except",
            "intersect", "join", "null", "exists", "group", "order", "inner", "outer", "cross", "into", "asc", "desc" };

        // ---- lexer and printer ----
        public static List<Tok> Lex(string s)
        {
            var t = new List<Tok>();
            int i = 0, n = s.Length;
            while (i < n)
            {
                char c = s[i], d = i + 1 < n ? s[i + 1] : '\0';
                int j = i + 1;
                K kind;
                if (char.IsWhiteSpace(c)) { while (j < n && char.IsWhiteSpace(s[j])) j++; kind = K.Space; }
                else if (c == '-' && d == '-') { while (j < n && s[j] != '\n') j++; kind = K.Space; }
                else if (c == '/' && d == '*') { int e = s.IndexOf("*/", i + 2, StringComparison.Ordinal); j = e < 0 ? n : e + 2; kind = K.Space; }
                else if (c == '\'' || ((c == 'N' || c == 'n') && d == '\''))
                {
                    if (c != '\'') i++;                       // N'...' : the N prefix means nothing to SQLite
                    j = i + 1;
                    while (j < n && !(s[j] == '\'' && (j + 1 >= n || s[j + 1] != '\''))) j += s[j] == '\'' ? 2 : 1;
                    j = Math.Min(j + 1, n); kind = K.Str;
                }
                else if (c == '[') { while (j < n && !(s[j] == ']' && (j + 1 >= n || s[j + 1] != ']'))) j += s[j] == ']' ? 2 : 1; j = Math.Min(j + 1, n); kind = K.Quoted; }
                else if (c == '"') { while (j < n && s[j] != '"') j++; j = Math.Min(j + 1, n); kind = K.Quoted; }
                else if (char.IsDigit(c) || (c == '.' && char.IsDigit(d)))
                {
                    // A number ends where a letter starts (SQL Server reads "1GROUP" as 1 GROUP), except an exponent.
                    if (c == '0' && (d == 'x' || d == 'X')) { j = i + 2; while (j < n && Uri.IsHexDigit(s[j])) j++; }
                    else
                    {
                        while (j < n && (char.IsDigit(s[j]) || s[j] == '.')) j++;
                        if (j + 1 < n && (s[j] == 'e' || s[j] == 'E') && (char.IsDigit(s[j + 1]) || ((s[j + 1] == '+' || s[j + 1] == '-') && j + 2 < n && char.IsDigit(s[j + 2]))))
                        { j += 2; while (j < n && char.IsDigit(s[j])) j++; }
                    }
                    kind = K.Num;
                }
                else if (char.IsLetter(c) || c == '_' || c == '@' || c == '#')
                { while (j < n && (char.IsLetterOrDigit(s[j]) || s[j] == '_' || s[j] == '@' || s[j] == '#' || s[j] == '$')) j++; kind = K.Word; }
                else
                {
                    string two = s.Substring(i, Math.Min(2, n - i));
                    if (two == "<>" || two == "!=" || two == "<=" || two == ">=" || two == "||" || two == "!<" || two == "!>") j = i + 2;
                    kind = K.Op;
                }
                t.Add(new Tok(kind, s.Substring(i, j - i)));
                i = j;
            }
            return t;
        }

        public static string Join(IEnumerable<Tok> toks)
        {
            var sb = new StringBuilder();
            Tok prev = null;
            foreach (var t in toks)
            {
                if (prev != null && Wordy(prev) && Wordy(t) && !(prev.Kind == K.Str && t.Kind == K.Str)) sb.Append(' ');
                sb.Append(t.Text);
                prev = t;
            }
            return sb.ToString();
        }

        static bool Wordy(Tok t) => t.Kind == K.Num || t.Kind == K.Word || t.Kind == K.Str || t.Kind == K.Quoted;

        public static int Next(List<Tok> t, int i) { i++; while (i < t.Count && t[i].Kind == K.Space) i++; return i < t.Count ? i : -1; }
        public static int Prev(List<Tok> t, int i) { i--; while (i >= 0 && t[i].Kind == K.Space) i--; return i; }

        public static int Match(List<Tok> t, int open)      // index of the ')' closing t[open]
        {
            int depth = 0;
            for (int i = open; i < t.Count; i++)
            {
                if (t[i].Kind != K.Op) continue;
                if (t[i].Text == "(") depth++;
                else if (t[i].Text == ")" && --depth == 0) return i;
            }
            throw new SqlError("Incorrect syntax: missing ')'.");
        }

        static int MatchBack(List<Tok> t, int close)
        {
            int depth = 0;
            for (int i = close; i >= 0; i--)
            {
                if (t[i].Kind != K.Op) continue;
                if (t[i].Text == ")") depth++;
                else if (t[i].Text == "(" && --depth == 0) return i;
            }
            throw new SqlError("Incorrect syntax: missing '('.");
        }

        // Splits tokens [from, to) on commas at depth 0; each part as trimmed text.
        public static List<string> Args(List<Tok> t, int from, int to)
        {
            var parts = new List<string>();
            int depth = 0, start = from;
            for (int i = from; i <= to; i++)
            {
                if (i == to || (depth == 0 && t[i].Kind == K.Op && t[i].Text == ","))
                { parts.Add(Join(t.GetRange(start, i - start)).Trim()); start = i + 1; continue; }
                if (t[i].Kind == K.Op && t[i].Text == "(") depth++;
                if (t[i].Kind == K.Op && t[i].Text == ")") depth--;
            }
            return parts;
        }

        // Splits a batch into statements: at ';' and before a statement keyword at depth 0.
        public static List<string> Statements(string batch)
        {
            var t = Lex(batch);
            var list = new List<string>();
            int depth = 0, start = 0;
            for (int i = 0; i <= t.Count; i++)
            {
                bool cut = i == t.Count || (depth == 0 && t[i].Kind == K.Op && t[i].Text == ";");
                bool before = !cut && depth == 0 && i > start && t[i].Kind == K.Word && StartsStatement(t, i);
                if (cut || before)
                {
                    string s = Join(t.GetRange(start, i - start)).Trim();
                    if (s.Length > 0) list.Add(s);
                    start = cut ? i + 1 : i;
                    continue;
                }
                if (t[i].Kind == K.Op && t[i].Text == "(") depth++;
                if (t[i].Kind == K.Op && t[i].Text == ")") depth--;
            }
            return list;
        }

        static bool StartsStatement(List<Tok> t, int i)
        {
            string w = t[i].Text.ToLowerInvariant();
            if (w != "insert" && w != "update" && w != "delete" && w != "create" && w != "drop" && w != "alter" &&
                w != "exec" && w != "execute" && w != "use" && w != "truncate") return false;
            int p = Prev(t, i);
            return p < 0 || !(t[p].Is("on") || t[p].Is("for") || t[p].Is("of") || t[p].Is("instead") || t[p].Is("after"));
        }

        // ---- the rewrite of one statement ----
        public static string Rewrite(string sql, Func<string, bool> isDatabase)
        {
            var t = Lex(sql);
            Names(t, isDatabase);
            Simple(t);
            Unions(t);
            Aliases(t);
            string s = Join(t);
            s = Functions(s);
            s = Plus(s);
            return s;
        }

        // db.dbo.table -> db.table (an attached database) or table (the login's database); dbo.table -> table.
        static void Names(List<Tok> t, Func<string, bool> isDatabase)
        {
            for (int i = 0; i + 2 < t.Count; i++)
            {
                if (!t[i].IsName || (i > 0 && t[i - 1].Text == ".") || t[i + 1].Text != ".") continue;
                bool three = i + 3 < t.Count && ((t[i + 2].IsName && t[i + 2].Name.Equals("dbo", StringComparison.OrdinalIgnoreCase)
                             && t[i + 3].Text == "." && i + 4 < t.Count && t[i + 4].IsName) || (t[i + 2].Text == "." && t[i + 3].IsName));
                if (three)
                {
                    int drop = t[i + 2].Text == "." ? 1 : 2;   // "db..t" or "db.dbo.t"
                    if (isDatabase(t[i].Name)) t.RemoveRange(i + 2, drop);
                    else t.RemoveRange(i, drop + 2);
                }
                else if (t[i].Name.Equals("dbo", StringComparison.OrdinalIgnoreCase) && t[i + 2].IsName)
                    t.RemoveRange(i, 2);
            }
        }

        // Token-level renames: isnull, substring, GETDATE(), CAST(x AS datetime), date literals.
        static void Simple(List<Tok> t)
        {
            for (int i = 0; i < t.Count; i++)
            {
                var k = t[i];
                // Every string literal that parses as a date is rewritten wherever it stands, even
                // where SQL Server would keep the literal as written, such as a value inserted
                // into a varchar column.
                if (k.Kind == K.Str) { string iso = DateLiteral(k.StrValue); if (iso != null) t[i] = new Tok(K.Str, "'" + iso + "'"); continue; }
                if (k.Kind != K.Word) continue;
                int n = Next(t, i);
                bool call = n > 0 && t[n].Text == "(";
                // ifnull returns the non-NULL argument as it is, whereas SQL Server's ISNULL gives
                // the type and length of its first argument, so a varchar(3) check value with
                // 'abcdef' as replacement yields 'abc' there and the full text here. Likewise
                // datetime('now','localtime') carries whole seconds, while GETDATE has fractions
                // of a second.
                if (call && k.Is("isnull")) k.Text = "ifnull";
                else if (call && k.Is("substring")) k.Text = "substr";
                else if (call && k.Is("getdate") && Next(t, n) > 0 && t[Next(t, n)].Text == ")")
                { t.RemoveRange(i + 1, Next(t, n) - i); t[i] = new Tok(K.Word, "datetime('now','localtime')"); }
                else if (k.Is("as") && n > 0 && IsDateType(t[n].Text) && Next(t, n) > 0 && t[Next(t, n)].Text == ")")
                    t[n] = new Tok(K.Word, "TEXT");    // CAST(x AS datetime): keep the ISO text
            }
        }

        static bool IsDateType(string s) => Regex.IsMatch(s, "^(datetime|smalldatetime|date|datetime2)$", RegexOptions.IgnoreCase);

        // "(SELECT ...) UNION (SELECT ...)": SQLite takes no parentheses around compound operands.
        static void Unions(List<Tok> t)
        {
            for (int i = 0; i < t.Count; i++)
            {
                if (t[i].Kind != K.Op || t[i].Text != "(") continue;
                int n = Next(t, i);
                if (n < 0 || !t[n].Is("select")) continue;
                int close = Match(t, i), p = Prev(t, i), a = Next(t, close);
                bool afterSetOp = p >= 0 && (t[p].Is("union") || t[p].Is("all") || t[p].Is("except") || t[p].Is("intersect"));
                bool beforeSetOp = a >= 0 && (t[a].Is("union") || t[a].Is("except") || t[a].Is("intersect"))
                                   && (p < 0 || t[p].Text == "(" || t[p].Text == ";");
                if (afterSetOp || beforeSetOp) { t[close] = new Tok(K.Space, " "); t[i] = new Tok(K.Space, " "); }
            }
        }

        // SQL Server names an unaliased column "x.col" after the text written; SQLite after the declaration.
        static void Aliases(List<Tok> t)
        {
            int i = Next(t, -1);
            if (i < 0 || !t[i].Is("select")) return;
            i = Next(t, i);
            if (i > 0 && (t[i].Is("distinct") || t[i].Is("all"))) i = Next(t, i);
            int depth = 0, start = i;
            for (; i >= 0 && i <= t.Count; i++)
            {
                bool end = i == t.Count || (depth == 0 && (t[i].Is("from") || t[i].Is("union") || t[i].Is("except") || t[i].Is("intersect")));
                if (end || (depth == 0 && t[i].Kind == K.Op && t[i].Text == ","))
                {
                    var item = Enumerable.Range(start, i - start).Where(x => t[x].Kind != K.Space).ToList();
                    bool col = (item.Count == 1 || (item.Count == 3 && t[item[1]].Text == ".") || (item.Count == 5 && t[item[1]].Text == "." && t[item[3]].Text == "."))
                               && t[item.Last()].IsName && !t[item.Last()].Text.StartsWith("@") && !Keywords.Contains(t[item.Last()].Text);
                    var last = item.Count > 0 ? t[item.Last()] : null;
                    var before = item.Count > 1 ? t[item[item.Count - 2]] : null;
                    bool named = before != null && (before.Is("as") || ((last.IsName || last.Kind == K.Str) && !last.Is("end")
                                 && (before.IsName || before.Kind == K.Str || before.Kind == K.Num || before.Text == ")")));
                    string alias = col ? "[" + last.Name.Replace("]", "]]") + "]"     // as written
                                 : !named && last != null && last.Text != "*" ? "\"\"" : null;   // an expression: no name
                    if (alias != null)
                    {
                        t.Insert(item.Last() + 1, new Tok(K.Word, " AS " + alias));
                        i++;
                    }
                    if (end) return;
                    start = i + 1;
                    continue;
                }
                if (t[i].Kind == K.Op && t[i].Text == "(") depth++;
                if (t[i].Kind == K.Op && t[i].Text == ")") depth--;
            }
        }

        // ---- function calls: datepart, DATEDIFF, CONVERT, year/month/day (innermost first) ----
        static readonly string[] Rewritten = { "datepart", "datediff", "convert", "year", "month", "day" };

        static string Functions(string s)
        {
            while (true)
            {
                var t = Lex(s);
                int at = -1, open = -1;
                for (int i = t.Count - 1; i >= 0 && at < 0; i--)
                {
                    if (t[i].Kind != K.Word || !Rewritten.Any(f => t[i].Is(f))) continue;
                    int n = Next(t, i), p = Prev(t, i);
                    if (n > 0 && t[n].Text == "(" && !(p >= 0 && t[p].Text == ".")) { at = i; open = n; }
                }
                if (at < 0) return s;
                int close = Match(t, open);
                var a = Args(t, open + 1, close);
                string rep = Call(t[at].Text.ToLowerInvariant(), a);
                s = Join(t.GetRange(0, at)) + " " + rep + " " + Join(t.GetRange(close + 1, t.Count - close - 1));
            }
        }

        /// <summary>
        /// Knows only these nine units. week, millisecond and the other units SQL Server accepts
        /// throw here.
        /// </summary>
        static string Unit(string u) => u.Trim().Trim('[', ']', '\'').ToLowerInvariant() switch
        {
            "year" or "yy" or "yyyy" => "year", "quarter" or "qq" or "q" => "quarter", "month" or "mm" or "m" => "month",
            "dayofyear" or "dy" or "y" => "dayofyear", "day" or "dd" or "d" => "day", "weekday" or "dw" or "w" => "weekday",
            "hour" or "hh" => "hour", "minute" or "mi" or "n" => "minute", "second" or "ss" or "s" => "second",
            var x => throw new SqlError("'" + x + "' is not a recognized datepart option.")
        };

        /// <summary>
        /// weekday counts Sunday as 1 whatever the session's DATEFIRST. SQL Server's weekday
        /// follows SET DATEFIRST and agrees with this only at the us_english default of 7.
        /// </summary>
        static string Part(string unit, string x) => unit switch
        {
            "year" => $"CAST(strftime('%Y', {x}) AS INTEGER)",
            "quarter" => $"((CAST(strftime('%m', {x}) AS INTEGER) + 2) / 3)",
            "month" => $"CAST(strftime('%m', {x}) AS INTEGER)",
            "dayofyear" => $"CAST(strftime('%j', {x}) AS INTEGER)",
            "day" => $"CAST(strftime('%d', {x}) AS INTEGER)",
            "weekday" => $"(CAST(strftime('%w', {x}) AS INTEGER) + 1)",
            "hour" => $"CAST(strftime('%H', {x}) AS INTEGER)",
            "minute" => $"CAST(strftime('%M', {x}) AS INTEGER)",
            _ => $"CAST(strftime('%S', {x}) AS INTEGER)"
        };

        static string Secs(string x) => $"CAST(strftime('%s', {x}) AS INTEGER)";

        static string Call(string f, List<string> a)
        {
            switch (f)
            {
                case "year": case "month": case "day":
                    return Part(f, a[0]);
                case "datepart":
                    return Part(Unit(a[0]), a[1]);
                case "datediff":   // the number of unit boundaries crossed from a[1] to a[2], as in T-SQL
                    switch (Unit(a[0]))
                    {
                        case "year": return $"({Part("year", a[2])} - {Part("year", a[1])})";
                        case "quarter": return $"(({Part("year", a[2])} * 4 + {Part("quarter", a[2])}) - ({Part("year", a[1])} * 4 + {Part("quarter", a[1])}))";
                        case "month": return $"(({Part("year", a[2])} * 12 + {Part("month", a[2])}) - ({Part("year", a[1])} * 12 + {Part("month", a[1])}))";
                        case "day": case "dayofyear": case "weekday": return $"CAST(julianday(date({a[2]})) - julianday(date({a[1]})) AS INTEGER)";
                        case "hour": return $"({Secs(a[2])} / 3600 - {Secs(a[1])} / 3600)";
                        case "minute": return $"({Secs(a[2])} / 60 - {Secs(a[1])} / 60)";
                        default: return $"({Secs(a[2])} - {Secs(a[1])})";
                    }
                default:           // convert(type, expr [, style])
                    var m = Regex.Match(a[0], @"^(\w+)\s*(?:\(\s*(\d+|max)\s*\))?$", RegexOptions.IgnoreCase);
                    string type = m.Groups[1].Value.ToLowerInvariant();
                    int len = int.TryParse(m.Groups[2].Value, out int l) ? l : 0;
                    // Only these nine date styles are accepted, and any other throws, while SQL
                    // Server also knows styles such as 0 and the two-digit-year forms.
                    string fmt = a.Count < 3 ? null : a[2].Trim() switch
                    {
                        "101" => "%m/%d/%Y", "103" => "%d/%m/%Y", "104" => "%d.%m.%Y", "105" => "%d-%m-%Y", "108" => "%H:%M:%S",
                        "111" => "%Y/%m/%d", "112" => "%Y%m%d", "120" => "%Y-%m-%d %H:%M:%S", "121" => "%Y-%m-%d %H:%M:%f",
                        var x => throw new SqlError("" + x + " is not a valid style number when converting.")
                    };
                    // Types without a case below, datetime among them, leave the expression
                    // unchanged, so text stays text where SQL Server would convert it to that
                    // type.
                    string v;
                    if (type.Contains("char") || type.Contains("text"))
                        v = fmt != null ? $"strftime('{fmt}', {a[1]})" : $"CAST({a[1]} AS TEXT)";
                    else if (type.Contains("int") || type == "bit") v = $"CAST({a[1]} AS INTEGER)";
                    else if (type == "float" || type == "real" || type == "decimal" || type == "numeric" || type == "money") v = $"CAST({a[1]} AS REAL)";
                    else v = a[1];
                    // A char type written without a length is not cut here, while SQL Server's
                    // CONVERT gives such a type a length of 30.
                    return len > 0 && (type.Contains("char")) ? $"substr({v}, 1, {len})" : v;
            }
        }

        // ---- '+': T-SQL adds numbers and joins strings; tsql_add (registered by the engine) does the same ----
        static string Plus(string s)
        {
            while (true)
            {
                var t = Lex(s);
                int at = -1;
                for (int i = 0; i < t.Count && at < 0; i++)
                    if (t[i].Kind == K.Op && t[i].Text == "+" && IsBinary(t, i)) at = i;
                if (at < 0) return s;
                int ls = LeftStart(t, Prev(t, at)), re = RightEnd(t, at);
                s = Join(t.GetRange(0, ls)) + " tsql_add(" + Join(t.GetRange(ls, at - ls)) + ", " +
                    Join(t.GetRange(at + 1, re - at)) + ") " + Join(t.GetRange(re + 1, t.Count - re - 1));
            }
        }

        static bool IsBinary(List<Tok> t, int i)
        {
            int p = Prev(t, i);
            if (p < 0) return false;
            var k = t[p];
            return k.Kind == K.Str || k.Kind == K.Num || k.Kind == K.Quoted || k.Text == ")" || k.Is("end")
                   || (k.Kind == K.Word && !Keywords.Contains(k.Text));
        }

        static int LeftStart(List<Tok> t, int p)
        {
            int start = PrimaryBack(t, p);
            while (true)
            {
                int q = Prev(t, start);
                if (q < 0 || t[q].Kind != K.Op) return start;
                if (t[q].Text == "*" || t[q].Text == "/" || t[q].Text == "%" || (t[q].Text == "-" && IsBinary(t, q)))
                { start = PrimaryBack(t, Prev(t, q)); continue; }
                if (t[q].Text == "-") return q;            // unary minus
                return start;
            }
        }

        static int PrimaryBack(List<Tok> t, int p)
        {
            if (t[p].Kind == K.Op && t[p].Text == ")")
            {
                int o = MatchBack(t, p), q = Prev(t, o);
                return q >= 0 && t[q].Kind == K.Word && !Keywords.Contains(t[q].Text) ? NameBack(t, q) : o;
            }
            if (t[p].Is("end"))
            {
                int depth = 0;
                for (int i = p; i >= 0; i--)
                {
                    if (t[i].Is("end")) depth++;
                    else if (t[i].Is("case") && --depth == 0) return i;
                }
            }
            return t[p].IsName ? NameBack(t, p) : p;
        }

        static int NameBack(List<Tok> t, int p)
        {
            while (true)
            {
                int q = Prev(t, p);
                if (q < 0 || t[q].Text != ".") return p;
                int r = Prev(t, q);
                if (r < 0 || !t[r].IsName) return p;
                p = r;
            }
        }

        static int RightEnd(List<Tok> t, int at)
        {
            int n = Next(t, at);
            if (n < 0) throw new SqlError("Incorrect syntax near '+'.");
            if (t[n].Kind == K.Op && (t[n].Text == "-" || t[n].Text == "+")) n = Next(t, n);
            int end = PrimaryFwd(t, n);
            while (true)
            {
                int q = Next(t, end);
                if (q < 0 || t[q].Kind != K.Op || !(t[q].Text == "*" || t[q].Text == "/" || t[q].Text == "%")) return end;
                end = PrimaryFwd(t, Next(t, q));
            }
        }

        static int PrimaryFwd(List<Tok> t, int n)
        {
            if (t[n].Kind == K.Op && t[n].Text == "(") return Match(t, n);
            if (t[n].Is("case"))
            {
                int depth = 0;
                for (int i = n; i < t.Count; i++)
                {
                    if (t[i].Is("case")) depth++;
                    else if (t[i].Is("end") && --depth == 0) return i;
                }
            }
            if (!t[n].IsName) return n;
            int e = n;
            while (true)
            {
                int q = Next(t, e);
                if (q > 0 && t[q].Text == "(" && t[e].Kind == K.Word) return Match(t, q);
                if (q > 0 && t[q].Text == "." && Next(t, q) > 0 && t[Next(t, q)].IsName) { e = Next(t, q); continue; }
                return e;
            }
        }

        // ---- date literals: the forms' formats and ISO become ISO text 'yyyy-MM-dd HH:mm:ss' ----
        static readonly string[] Months = { "jan", "feb", "mar", "apr", "may", "jun", "jul", "aug", "sep", "oct", "nov", "dec" };
        const string Time = @"(?:[ T]+(\d{1,2}):(\d{2})(?::(\d{2})(?:\.(\d{1,7}))?)?)?\s*$";
        static readonly Regex DayMonName = new Regex(@"^\s*(\d{1,2})[/\-. ]([a-z]{3,9})[/\-. ](\d{4}|\d{2})" + Time, RegexOptions.IgnoreCase);
        /// <summary>
        /// Reads n/n/yyyy as month first whatever SET DATEFORMAT or the login's language says; SQL
        /// Server reads it this way only under mdy, the us_english default.
        /// </summary>
        static readonly Regex MonDayYear = new Regex(@"^\s*(\d{1,2})/(\d{1,2})/(\d{4})" + Time);
        static readonly Regex Iso = new Regex(@"^\s*(\d{4})-(\d{1,2})-(\d{1,2})" + Time);

        public static string DateLiteral(string s)
        {
            if (s.Length < 6 || s.Length > 40) return null;
            int y, mo, d;
            Match m;
            if ((m = DayMonName.Match(s)).Success)
            {
                mo = Array.IndexOf(Months, m.Groups[2].Value.Substring(0, 3).ToLowerInvariant()) + 1;
                y = int.Parse(m.Groups[3].Value);
                if (m.Groups[3].Value.Length == 2) y += y < 50 ? 2000 : 1900;   // SQL Server's two-digit year cutoff 2049
                d = int.Parse(m.Groups[1].Value);
            }
            else if ((m = MonDayYear.Match(s)).Success) { mo = int.Parse(m.Groups[1].Value); d = int.Parse(m.Groups[2].Value); y = int.Parse(m.Groups[3].Value); }
            else if ((m = Iso.Match(s)).Success) { y = int.Parse(m.Groups[1].Value); mo = int.Parse(m.Groups[2].Value); d = int.Parse(m.Groups[3].Value); }
            else return null;
            if (mo < 1 || mo > 12 || d < 1 || d > DateTime.DaysInMonth(y, mo)) return null;
            int h = m.Groups[4].Success ? int.Parse(m.Groups[4].Value) : 0, mi = m.Groups[5].Success ? int.Parse(m.Groups[5].Value) : 0;
            int sec = m.Groups[6].Success ? int.Parse(m.Groups[6].Value) : 0;
            double frac = m.Groups[7].Success ? double.Parse("0." + m.Groups[7].Value, CultureInfo.InvariantCulture) : 0;
            if (h > 23 || mi > 59 || sec > 59) return null;
            // Fractions are rounded to whole milliseconds. SQL Server's datetime rounds to steps
            // of .000, .003 or .007 seconds, so a time of 00:00:00.002 stays .002 here but becomes
            // .003 there.
            return IsoText(new DateTime(y, mo, d, h, mi, sec).AddMilliseconds(Math.Round(frac * 1000)));
        }

        public static string IsoText(DateTime t) =>
            t.ToString(t.Millisecond == 0 ? "yyyy-MM-dd HH:mm:ss" : "yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture);

        public static bool TryIso(string s, out DateTime t) =>
            DateTime.TryParseExact(s.Trim(), new[] { "yyyy-MM-dd HH:mm:ss", "yyyy-MM-dd HH:mm:ss.FFFFFFF", "yyyy-MM-dd", "yyyy-MM-dd HH:mm",
                "yyyy-MM-ddTHH:mm:ss", "yyyy-MM-ddTHH:mm:ss.FFFFFFF" }, CultureInfo.InvariantCulture, DateTimeStyles.None, out t);

        // ---- CREATE TABLE: text columns compare as SQL Server's default collation does ----
        static readonly HashSet<string> TextTypes = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
            { "char", "varchar", "nchar", "nvarchar", "text", "ntext", "sysname" };

        public static string CreateTable(string sql, Func<string, bool> isDatabase)
        {
            var t = Lex(sql);
            Names(t, isDatabase);
            int depth = 0;
            for (int i = 0; i < t.Count; i++)
            {
                if (t[i].Kind == K.Op && t[i].Text == "(") depth++;
                if (t[i].Kind == K.Op && t[i].Text == ")") depth--;
                if (t[i].Is("clustered") || t[i].Is("nonclustered")) { t[i] = new Tok(K.Space, " "); continue; }
                int p = Prev(t, i);
                if (depth != 1 || t[i].Kind != K.Word || !TextTypes.Contains(t[i].Text) || p < 0 || !t[p].IsName) continue;
                int n = Next(t, i), at = i;
                if (n > 0 && t[n].Text == "(")
                {
                    // Lengths other than max stay in the definition. SQLite stores longer text
                    // anyway, where SQL Server by default rejects the insert as truncating.
                    at = Match(t, n);
                    if (t[Next(t, n)].Is("max")) for (int x = n; x <= at; x++) t[x] = new Tok(K.Space, " ");
                }
                t.Insert(at + 1, new Tok(K.Word, " COLLATE CI"));
            }
            return Join(t);
        }
    }
}
