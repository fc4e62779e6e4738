// Part of the SQL Server stand-in: rewrites the T-SQL forms that ServiceLib sends into SQLite's,
// never touching the inside of a string literal. Batches with variables, loops and #temp tables
// are left as they are, to fail with SQLite's own message.
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace COSystemLib.Database
{
    public static class TSql
    {
        private const RegexOptions Options = RegexOptions.IgnoreCase | RegexOptions.Singleline;
        // An argument: text without commas or parentheses, or with one level of parentheses.
        private const string Arg = @"((?:[^(),]|\([^()]*\))+?)";

        public static string Rewrite(string sql)
        {
            // Each literal becomes \x01n\x02 until the end, so that no rule below sees its inside.
            var literals = new List<string>();
            string s = Regex.Replace(sql, "'(?:[^']|'')*'", m => { literals.Add(m.Value); return "\x01" + (literals.Count - 1) + "\x02"; });

            s = Regex.Replace(s, @"\bwith\s*\(\s*nolock\s*\)", " ", Options);
            s = Regex.Replace(s, @"\bN(?=\x01)", "");
            s = Regex.Replace(s, @"(?<=\x02\s*)\+|\+(?=\s*(\x01|convert\s*\())", "||", Options);
            s = Regex.Replace(s, @"\bconvert\s*\(\s*(\w+(?:\s*\(\s*\d+\s*\))?)\s*,\s*" + Arg + @"\s*\)", "CAST($2 AS $1)", Options);
            s = Regex.Replace(s, @"\bisnull\s*\(\s*" + Arg + @"\s*,\s*" + Arg + @"\s*\)", m =>
                Regex.IsMatch(m.Groups[2].Value, @"^-?\d+(\.\d+)?$")
                    ? "CAST(IFNULL(" + m.Groups[1].Value + ", " + m.Groups[2].Value + ") AS NUMERIC)"
                    : "IFNULL(" + m.Groups[1].Value + ", " + m.Groups[2].Value + ")", Options);
            s = Regex.Replace(s, @"\blen\s*\(", "length(", Options);
            s = Regex.Replace(s,
                @"\bcross\s+apply\s+FN_SR_ServiceResponsibility_Father\s*\(([^()]*)\)\s+(\w+)",
                "JOIN SR_ServiceResponsibility $2 ON $2.ServiceRspnID IN (WITH RECURSIVE f(id) AS (SELECT $1 UNION " +
                "SELECT s.FatherID FROM SR_ServiceResponsibility s JOIN f ON s.ServiceRspnID = f.id WHERE s.FatherID <> '') SELECT id FROM f)",
                Options);

            // Statements that follow each other without ';' are split before their first keyword.
            IEnumerable<string> statements = Regex.Split(s, @"(?<![A-Za-z_@#.\[])(?=(?:insert|update|delete|begin|commit)(?!\w))", Options)
                .Where(statement => statement.Trim().Length > 0)
                .Select(UpdateFrom);
            s = string.Join(";\n", statements);

            return Regex.Replace(s, @"\x01(\d+)\x02", m => literals[int.Parse(m.Groups[1].Value)]);
        }

        // update a set a.X = ... from T a inner join T b on C WHERE W
        // becomes UPDATE T AS a SET X = ... FROM T AS b WHERE C AND (W).
        private static string UpdateFrom(string statement)
        {
            Match m = Regex.Match(statement,
                @"^\s*update\s+(\w+)\s+set\s+(.*?)\s+from\s+(\w+)\s+\1\s+inner\s+join\s+(\w+)\s+(\w+)\s+on\s+(.*?)\s+where\s+(.*?)\s*$", Options);
            if (!m.Success)
            {
                return statement;
            }
            string alias = m.Groups[1].Value;
            string set = Regex.Replace(m.Groups[2].Value, @"\b" + alias + @"\.(\w+)\s*=", "$1 =", Options);
            return "UPDATE " + m.Groups[3].Value + " AS " + alias + " SET " + set + " FROM " + m.Groups[4].Value + " AS " + m.Groups[5].Value +
                   " WHERE " + m.Groups[6].Value + " AND (" + m.Groups[7].Value + ")";
        }
    }
}
