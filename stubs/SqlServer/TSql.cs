// Part of the SQL Server stand-in: T-SQL to SQLite, on a tokenizer that knows strings, comments and
// brackets. Splits a batch into statements where SQL Server does (also without ';'), and rewrites
// each: dbo./master.. dropped, sys.x as the session's temporary sys_x tables, ISNULL, LEN, GETDATE,
// TOP n as LIMIT n (also in sub-queries), string + as ||, N'..', (max), IDENTITY, and text columns
// compared case-insensitively (COLLATE NOCASE) as the Latin1_General_CI_AS collation does.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

namespace SqlServerStandIn
{
    static class TSql
    {
        public class Tok { public string Text, Source; public char Kind; public int End; }

        static readonly HashSet<string> Starts = new HashSet<string> { "SELECT", "INSERT", "UPDATE", "DELETE", "CREATE", "DROP", "ALTER", "USE", "SET",
            "EXEC", "EXECUTE", "BULK", "TRUNCATE", "BEGIN", "COMMIT", "ROLLBACK", "DECLARE", "IF", "PRINT", "GRANT" };
        static readonly HashSet<string> Continuing = new HashSet<string> { "BULK", "UNION", "ALL", "AS", "EXCEPT", "INTERSECT", "WITH", "ON", "(" };
        static readonly HashSet<string> TextTypes = new HashSet<string> { "VARCHAR", "NVARCHAR", "CHAR", "NCHAR", "TEXT", "NTEXT" };

        public static List<Tok> Tokenize(string s)
        {
            var r = new List<Tok>();
            int i = 0;
            while (i < s.Length)
            {
                char c = s[i];
                int st = i;
                if (char.IsWhiteSpace(c)) { i++; continue; }
                if (c == '-' && i + 1 < s.Length && s[i + 1] == '-') { while (i < s.Length && s[i] != '\n') i++; continue; }
                if (c == '/' && i + 1 < s.Length && s[i + 1] == '*') { int e = s.IndexOf("*/", i + 2); i = e < 0 ? s.Length : e + 2; continue; }
                char kind;
                if (c == '\'' || ((c == 'N' || c == 'n') && i + 1 < s.Length && s[i + 1] == '\''))
                {
                    if (c != '\'') { i++; st = i; }
                    i++;
                    while (i < s.Length) { if (s[i] == '\'') { if (i + 1 < s.Length && s[i + 1] == '\'') i += 2; else break; } else i++; }
                    i++; kind = 's';
                }
                else if (c == '[') { while (i < s.Length && !(s[i] == ']' && (i + 1 >= s.Length || s[i + 1] != ']'))) i += s[i] == ']' ? 2 : 1; i++; kind = 'w'; }
                else if (c == '"') { i = s.IndexOf('"', i + 1) + 1; if (i == 0) i = s.Length; kind = 'w'; }
                else if (c == '@' || char.IsLetter(c) || c == '_' || c == '#')
                {
                    i++; while (i < s.Length && (char.IsLetterOrDigit(s[i]) || s[i] == '_' || s[i] == '@' || s[i] == '#' || s[i] == '$')) i++;
                    kind = c == '@' ? 'v' : 'w';
                }
                else if (char.IsDigit(c) || (c == '.' && i + 1 < s.Length && char.IsDigit(s[i + 1])))
                {
                    i++; while (i < s.Length && (char.IsDigit(s[i]) || s[i] == '.' || ((s[i] == 'e' || s[i] == 'E') && i + 1 < s.Length && char.IsDigit(s[i + 1])))) i++;
                    kind = 'n';
                }
                else
                {
                    i++;
                    if (i < s.Length && new[] { "<=", ">=", "<>", "!=", "||" }.Contains(s.Substring(st, 2))) i++;
                    kind = 'o';
                }
                r.Add(new Tok { Text = s.Substring(st, i - st), Kind = kind, Source = s, End = i });
            }
            return r;
        }

        /// <summary>The batch's statements, split at ';' and where a statement keyword starts a new one.</summary>
        public static List<List<Tok>> Split(string sql)
        {
            var res = new List<List<Tok>>();
            var cur = new List<Tok>();
            int depth = 0;
            foreach (var t in Tokenize(sql))
            {
                bool proc = Word(cur, 0) == "CREATE" && (Word(cur, 1) == "PROCEDURE" || Word(cur, 1) == "PROC");
                if (!proc)
                {
                    if (t.Text == ";" && depth == 0) { if (cur.Count > 0) res.Add(cur); cur = new List<Tok>(); continue; }
                    if (t.Text == "(") depth++;
                    if (t.Text == ")") depth--;
                    string u = t.Kind == 'w' && t.Text[0] != '[' ? t.Text.ToUpperInvariant() : "";
                    if (depth == 0 && cur.Count > 0 && Starts.Contains(u) && !Continues(cur, u)) { res.Add(cur); cur = new List<Tok>(); }
                }
                cur.Add(t);
            }
            if (cur.Count > 0) res.Add(cur);
            return res;
        }

        static bool Continues(List<Tok> cur, string kw)
        {
            string prev = cur[cur.Count - 1].Text.ToUpperInvariant(), first = Word(cur, 0);
            if (Continuing.Contains(prev)) return true;
            if ((kw == "SELECT" || kw == "EXEC" || kw == "EXECUTE") && (first == "INSERT" || first == "WITH")) return true;
            if (kw == "SET" && (first == "UPDATE" || first == "ALTER")) return true;
            return first == "CREATE" && Word(cur, 1) == "VIEW" && kw == "SELECT";
        }

        public static string Word(List<Tok> t, int i) { return i < t.Count && t[i].Kind == 'w' ? Unquote(t[i].Text).ToUpperInvariant() : ""; }

        /// <summary>The last part of a (bracketed) name: "[dbo].[X]" gives "X".</summary>
        public static string Unquote(string name)
        {
            var parts = Tokenize(name).Where(t => t.Text != ".").ToList();
            string s = parts.Count > 0 ? parts[parts.Count - 1].Text : name;
            if (s.StartsWith("[")) return s.Substring(1, s.Length - 2).Replace("]]", "]");
            if (s.StartsWith("\"")) return s.Substring(1, s.Length - 2);
            return s;
        }

        /// <summary>The last part of the dotted name that starts at t[i]; i moves past it.</summary>
        public static string Name(List<Tok> t, ref int i)
        {
            string n = "";
            while (i < t.Count && (t[i].Kind == 'w' || t[i].Text == "."))
            {
                if (t[i].Text != ".") { n = Unquote(t[i].Text); if (i + 1 >= t.Count || t[i + 1].Text != ".") { i++; break; } }
                i++;
            }
            return n;
        }

        public static string Name(List<Tok> t, int i) { return Name(t, ref i); }

        public static string Str(Tok t) { return t.Kind == 's' ? t.Text.Substring(1, t.Text.Length - 2).Replace("''", "'") : Unquote(t.Text); }

        public static object Value(Tok t, Dictionary<string, object> prms)
        {
            // A variable that was never set reads as NULL here, while SQL Server rejects an
            // undeclared variable.
            if (t.Kind == 'v') { object v; return prms.TryGetValue(t.Text.ToLowerInvariant(), out v) ? v : DBNull.Value; }
            if (t.Kind == 'n') return t.Text.Contains(".") ? (object)double.Parse(t.Text, CultureInfo.InvariantCulture) : long.Parse(t.Text);
            return Str(t);
        }

        /// <summary>The statement as SQLite text.</summary>
        public static string Rewrite(List<Tok> t, HashSet<string> textColumns)
        {
            var o = new List<string>();
            var top = new Dictionary<int, string>();
            bool createTable = Word(t, 0) == "CREATE" && Word(t, 1) == "TABLE";
            int depth = 0;
            Func<int, string> txt = k => k >= 0 && k < t.Count ? t[k].Text : "";
            for (int i = 0; i < t.Count; i++)
            {
                var k = t[i];
                string u = Word(t, i);
                if ((u == "DBO" || u == "MASTER") && txt(i + 1) == ".") { i += txt(i + 2) == "." ? 2 : 1; continue; }
                if (u == "SYS" && txt(i + 1) == ".") { o.Add("sys_" + Unquote(txt(i + 2))); i += 2; continue; }
                if (k.Kind == 's') { o.Add(k.Text); continue; }
                if (k.Kind == 'v') { o.Add(k.Text.Equals("@@IDENTITY", StringComparison.OrdinalIgnoreCase) ? "last_insert_rowid()" : k.Text.ToLowerInvariant()); continue; }
                if (u == "ISNULL") { o.Add("IFNULL"); continue; }
                // SQL Server's LEN skips trailing spaces but SQLite's LENGTH counts them, so 'ab '
                // gives 3 here, not 2.
                if (u == "LEN") { o.Add("LENGTH"); continue; }
                if ((u == "GETDATE" || u == "SCOPE_IDENTITY") && txt(i + 1) == "(" && txt(i + 2) == ")")
                { o.Add(u == "GETDATE" ? "strftime('%Y-%m-%d %H:%M:%f','now','localtime')" : "last_insert_rowid()"); i += 2; continue; }
                if (u == "TOP" && (Word(t, i - 1) == "SELECT" || Word(t, i - 1) == "DISTINCT"))
                {
                    if (txt(i + 1) == "(") { top[depth] = txt(i + 2); i += 3; } else { top[depth] = txt(i + 1); i++; }
                    continue;
                }
                if (k.Text == "(") depth++;
                if (k.Text == ")")
                {
                    string n;
                    if (top.TryGetValue(depth, out n)) { o.Add("LIMIT " + n); top.Remove(depth); }
                    depth--;
                }
                if (k.Text == "+" && (IsText(t, i - 1, textColumns) || IsText(t, i + 1, textColumns))) { o.Add("||"); continue; }
                if (u == "MAX" && txt(i - 1) == "(" && txt(i + 1) == ")" && TextTypes.Concat(new[] { "VARBINARY" }).Contains(Word(t, i - 2))) { o.Add("-1"); continue; }
                if (u == "IDENTITY" && txt(i + 1) == "(")
                {
                    while (txt(i) != ")") i++;
                    o[o.Count - 1] = "INTEGER"; // the rowid, numbered as IDENTITY numbers it
                    continue;
                }
                // Every collation becomes NOCASE, so even a case-sensitive one such as
                // Latin1_General_CS_AS compares case-insensitively here, unlike SQL Server.
                if (u == "COLLATE") { o.Add("COLLATE NOCASE"); i++; continue; }
                o.Add(k.Text);
                if (createTable && k.Kind == 'w' && k.Text[0] != '[' && TextTypes.Contains(u))
                {
                    if (txt(i + 1) == "(") { o.Add("("); o.Add(Word(t, i + 2) == "MAX" ? "-1" : txt(i + 2)); o.Add(")"); i += 3; }
                    // NOCASE folds only ASCII letters, so 'É' and 'é' differ here, while
                    // Latin1_General_CI_AS treats them as equal.
                    o.Add("COLLATE NOCASE");
                }
            }
            string last;
            if (top.TryGetValue(0, out last)) o.Add("LIMIT " + last);
            return string.Join(" ", o);
        }

        static bool IsText(List<Tok> t, int i, HashSet<string> textColumns)
        {
            if (i < 0 || i >= t.Count) return false;
            return t[i].Kind == 's' || (t[i].Kind == 'w' && textColumns.Contains(Unquote(t[i].Text)));
        }
    }
}
