// Stand-in for the LoPolis server (the real one cannot be had): turns the T-SQL forms the programs
// send into PostgreSQL. Only the forms that occur: TOP n, DATEPART(part, x), CAST(x AS bit),
// SCOPE_IDENTITY(), EXEC p a, b and [name]. ISNULL and GETDATE are functions in the schema.
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;

namespace LoPolis.Stub.Server
{
    static class TSql
    {
        const RegexOptions I = RegexOptions.IgnoreCase | RegexOptions.CultureInvariant;
        static readonly Regex Top = new Regex(@"\bSELECT(\s+DISTINCT)?\s+TOP\s*\(?\s*(\d+)\s*\)?", I);
        static readonly Regex DatePart = new Regex(@"\bDATEPART\s*\(\s*([A-Za-z]+)\s*,", I);
        static readonly Regex CastBit = new Regex(@"\bAS\s+BIT\b", I);
        static readonly Regex ScopeIdentity = new Regex(@"\bSCOPE_IDENTITY\s*\(\s*\)|@@IDENTITY\b", I);
        static readonly Regex Bracket = new Regex(@"\[([A-Za-z_][A-Za-z0-9_]*)\]");
        static readonly Regex Exec = new Regex(@"^\s*EXEC(UTE)?\s+([A-Za-z0-9_.]+)\s*(.*?)\s*$", I | RegexOptions.Singleline);
        static readonly Regex NamedArg = new Regex(@"^\s*@([A-Za-z0-9_]+)\s*=\s*(.*?)(\s+OUT(PUT)?)?\s*$", I | RegexOptions.Singleline);

        public static string ToPostgres(string sql)
        {
            List<string> statements = Split(sql, ';');
            for (int i = 0; i < statements.Count; i++)
            {
                string s = Bracket.Replace(statements[i], "$1");
                s = DatePart.Replace(s, "DATEPART('$1',");
                s = CastBit.Replace(s, "AS boolean");
                s = ScopeIdentity.Replace(s, "lastval()");

                Match top = Top.Match(s);
                if (top.Success)
                    s = Top.Replace(s, "SELECT" + top.Groups[1].Value + " ", 1) + " LIMIT " + top.Groups[2].Value;

                Match exec = Exec.Match(s);
                if (exec.Success)
                    s = Call(exec.Groups[2].Value, Split(exec.Groups[3].Value, ','));

                statements[i] = s;
            }
            return string.Join(";", statements);
        }

        /// <summary>A procedure is a function here: SELECT * FROM p(a, b) or p(name => value).</summary>
        static string Call(string name, List<string> args)
        {
            var list = new List<string>();
            foreach (string a in args)
            {
                if (a.Trim().Length == 0) continue;
                Match named = NamedArg.Match(a);
                list.Add(named.Success ? named.Groups[1].Value + " => " + named.Groups[2].Value : a.Trim());
            }
            return "SELECT * FROM " + name + "(" + string.Join(", ", list) + ")";
        }

        /// <summary>Splits on a separator outside quotes and parentheses.</summary>
        static List<string> Split(string text, char separator)
        {
            var parts = new List<string>();
            var sb = new StringBuilder();
            bool quoted = false;
            int depth = 0;
            foreach (char c in text)
            {
                if (c == '\'') quoted = !quoted;
                else if (!quoted && c == '(') depth++;
                else if (!quoted && c == ')') depth--;
                if (c == separator && !quoted && depth == 0)
                {
                    parts.Add(sb.ToString());
                    sb.Clear();
                }
                else sb.Append(c);
            }
            parts.Add(sb.ToString());
            return parts;
        }
    }
}
