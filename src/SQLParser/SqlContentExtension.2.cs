/*
 * Rewrites raw SQL text with regular expressions into a form the gudusoft TGSqlParser accepts, and
 * uses that parser to pretty-print it. FormatSql runs Clean for the chosen vendor and parses the
 * result. If parsing fails it throws ParserExceptionSyntaxError; otherwise it returns the
 * formatter output. Clean applies vendor-specific rewrites first, then rewrites shared by all
 * vendors, then splits tuple equalities. For the Generic vendor it finishes with cleanSnowflake,
 * which reduces comments, UNPIVOT blocks, function calls and window clauses to the bare columns
 * they use.
 */
using SQLParser.Exception;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace SQLParser
{
    internal static class SqlContentExtension
    {
        /// <summary>
        /// These are prefix tests on the raw text, ignoring case, so leading whitespace or a
        /// comment before the keyword makes them return false.
        /// </summary>
        public static bool IsSelect(this string sqlContent)
        {
            return sqlContent.StartsWith("SELECT", StringComparison.InvariantCultureIgnoreCase);
        }

        public static bool IsUpdate(this string sqlContent)
        {
            return sqlContent.StartsWith("UPDATE", StringComparison.InvariantCultureIgnoreCase);
        }

        public static bool IsInsert(this string sqlContent)
        {
            return sqlContent.StartsWith("INSERT", StringComparison.InvariantCultureIgnoreCase);
        }

        public static bool IsDelete(this string sqlContent)
        {
            return sqlContent.StartsWith("DELETE", StringComparison.InvariantCultureIgnoreCase);
        }

        public static string FormatSql(this string sqlContent)
        {
            // Defaults to the Generic vendor, which also turns on the cleanSnowflake pass in
            // Clean.
            return FormatSql(sqlContent, DbVendorEnum.Generic);
        }

        public static string FormatSql(this string sqlContent, DbVendorEnum dbVendor)
        {
            string clean = sqlContent.Clean(dbVendor.GetEDbVendor());

            gudusoft.gsqlparser.TGSqlParser sqlParser = new gudusoft.gsqlparser.TGSqlParser(dbVendor.GetEDbVendorByGuduSoft())
            {
                sqltext = clean
            };

            // A non-zero return from parse means a syntax error; the exception keeps both the
            // caller's SQL and the cleaned text.
            if (sqlParser.parse() != 0)
                throw new ParserExceptionSyntaxError(nameof(SqlContentExtension), sqlParser.Errormessage, sqlContent, clean);

            string result = gudusoft.gsqlparser.pp.stmtformatter.FormatterFactory.pp(sqlParser, gudusoft.gsqlparser.pp.para.GFmtOptFactory.newInstance());

            return result;
        }

        internal static string Clean(this string sql,
            EDbVendorEnum vendor)
        {
            // Null and empty input both give an empty string, so the later steps never see null.
            if (string.IsNullOrEmpty(sql))
            {
                return string.Empty;
            }

            if (vendor != EDbVendorEnum.Oracle)
            {
                // Outside Oracle, CREATE OR REPLACE VIEW becomes CREATE VIEW, and the whitespace
                // between the kept words becomes a single space.
                sql = Regex.Replace(
                    sql,
                    "(?i)(?<HeaderSQL>(?<create>CREATE)\\s+OR\\s+REPLACE\\s+(?<view>VIEW))",
                    "${create} ${view}"
                );
            }

            if (vendor == EDbVendorEnum.Oracle)
            {
                // Drops UNRECOVERABLE after CREATE TABLE and the table name, together with an
                // optional AS WITH and one word, and keeps the header including its trailing
                // whitespace.
                sql = Regex.Replace(
                    sql,
                    "(?i)(?<HeaderSQL>CREATE\\s+TABLE\\s+(?<table>([\\w\\.]*))\\s+)(?<remove>UNRECOVERABLE\\s+(AS\\s+WITH\\s+\\w*|))",
                    "${HeaderSQL}"
                );

                // Removes PARALLEL clauses such as PARALLEL (DEGREE 4) or parallel(8) along with
                // trailing whitespace; the pattern accepts a single digit only.
                sql = Regex.Replace(
                   sql,
                   "(?i)(?<parallel>(parallel)\\s*(?<open>\\()\\s*)(?<option>degree|)\\s*\\d\\s*(?<close>\\))\\s*",
                   ""
                );

                Regex trunc = new Regex("(?i)(?<commande>(TRUNCATE)\\s+(TABLE|)\\s*(?<source>(?<target>[\\w\\.]*)))(;|)");
                Match truncMtach = trunc.Match(sql);
                // When a TRUNCATE statement is present, the whole text is replaced by the first
                // one found, with its optional semicolon, so everything else in the script is
                // dropped.
                if (truncMtach.Success)
                {
                    sql = truncMtach.Value;
                }
            }


            if (vendor == EDbVendorEnum.TeraData)
            {
                // The keyword sequences NONSEQUENCED VALIDTIME, CURRENT_TIMESTAMP(0) AT and
                // CURRENT_TIME AT are deleted, and whatever followed them stays.
                sql = Regex.Replace(
                    sql,
                    "(?i)(?<keyword>NONSEQUENCED\\s+VALIDTIME)",
                    ""
                );
                sql = Regex.Replace(
                    sql,
                    "(?i)(?<keyword>CURRENT_TIMESTAMP\\(0\\)\\s+AT)",
                    ""
                );

                sql = Regex.Replace(
                    sql,
                    "(?i)(?<keyword>CURRENT_TIME\\s+AT)",
                    ""
                );
            }

            if (vendor == EDbVendorEnum.SqlServer)
            {

                sql = Regex.Replace(sql, "\\/\\*[^\\/]*\\/", "");
                // Dot does not cross line breaks, so each -- comment is cut only to the end of its
                // own line.
                sql = Regex.Replace(sql, "--.*", "");
                sql = Regex.Replace(sql, "\\\\\"", string.Empty);
                // Square-bracket quoting is stripped, so [dbo].[Orders] becomes dbo.Orders.
                sql = Regex.Replace(sql, @"\[|\]", string.Empty);

                // Recherche des appels de procédures
                Regex regExec = new Regex("\\bEXEC(UTE)?\\b[\\s]*(?<procstock>[^\\s]*)");
                // If any EXEC or EXECUTE call exists, the whole text becomes just those calls
                // joined by semicolons, each cut after its first non-space token; EXEC dbo.Load @a
                // = 1 keeps only EXEC dbo.Load.
                MatchCollection matches = regExec.Matches(sql);
                string call = string.Empty;
                foreach (Match m in matches)
                {
                    if (m.Success)
                    {
                        call += m.Value + ";";
                    }
                }
                if (!string.IsNullOrEmpty(call))
                {
                    sql = call.TrimEnd(';');
                }

                call = string.Empty;
                // Handles EXEC with a quoted name: the first pass keeps EXEC ('sp_x') whole
                // because the parenthesised literal counts as one token, and this pass turns it
                // into EXEC sp_x plus whatever followed on that line.
                Regex regexp2 = new Regex("EXEC\\s* \\('(?<procStock>[^']*)'\\)(?<afterProcStock>.*)");
                foreach (Match match in regexp2.Matches(sql))
                {
                    if (match.Success)
                    {
                        call += "EXEC " + match.Groups["procStock"].Value + match.Groups["afterProcStock"].Value + ";";
                    }
                }

                if (!string.IsNullOrEmpty(call))
                {
                    sql = call.TrimEnd(';');
                }
            }

            if (vendor == EDbVendorEnum.PostgreSql)
            {
                // For PostgreSQL, backslash-escaped double quotes are unescaped.
                sql = Regex.Replace(sql, "\\\\\"", "\"");
            }

            // Doubled comparison signs, with optional whitespace between them, are merged, so both
            // > > and >> become >.
            sql = Regex.Replace(sql, ">\\s*>", ">");
            sql = Regex.Replace(sql, "<\\s*<", "<");

            if (sql.Contains("::"))
            {
                // Casts written with :: are dropped by replacing each field::type occurrence with
                // just the field, so amount::numeric becomes amount.
                Regex regTmp = new Regex("(?<field>[\\w]*)::[\\w]*");
                MatchCollection matches = regTmp.Matches(sql);
                foreach (Match m in matches)
                {
                    sql = sql.Replace(m.Value, m.Groups["field"].Value);
                }
            }

            if (vendor == EDbVendorEnum.Generic && sql.Contains("||"))
            {
                // For the Generic vendor, the concatenation operator || is rewritten as +.
                sql = sql.Replace("||", "+");
            }

            // The Oracle outer-join marker (+) is removed for every vendor before the + 0 +
            // sequences below are collapsed.
            sql = sql.Replace("(+)", "");
            sql = Regex.Replace(sql, "\\+\\s*0\\s*\\+", "0").Trim();
            // A statement wrapped entirely in double quotes is unwrapped; Trim removes every
            // leading and trailing quote, not just one pair.
            if (sql.StartsWith("\"") && sql.EndsWith("\""))
            {
                sql = sql.Trim('"');
            }

            // Tuple equalities are split after all the textual rewrites, so they see the cleaned
            // identifiers.
            sql = SplitTupleEquality(sql);

            if (vendor == EDbVendorEnum.Generic)
            {
                sql = cleanSnowflake(sql);
            }

            return sql.Trim();
        }

        /// <summary>
        /// Order matters: comments go first so that commented text is not taken as function
        /// content, and functions are unwrapped before DeleteOverSqlFunction because its content
        /// pattern cannot span a nested parenthesis.
        /// </summary>
        internal static string cleanSnowflake(string sql)
        {

            // suppression des commentaires
            sql = DeleteComment(sql);

            // suppression des fonctions sql
            sql = DeleteUnpivotSql(sql);
            sql = DeleteSqlFunction(sql);
            sql = DeleteOverSqlFunction(sql);


            // != becomes = here; below, array subscripts such as col[0] are dropped and the whole
            // words true and false become 1 and 0.
            sql = Regex.Replace(sql, @"!=", @"=", RegexOptions.IgnoreCase);

            // suppression des blocs multipe [\d+]
            sql = Regex.Replace(sql, @"\[\d+\]", "");

            // Remplacement des boléens par des 0 et 1
            sql = Regex.Replace(sql, @"\btrue\b", @"1", RegexOptions.IgnoreCase);
            sql = Regex.Replace(sql, @"\bfalse\b", @"0", RegexOptions.IgnoreCase);

            return sql;
        }

        private static string SplitTupleEquality(string sql)
        {
            // Matches (a, b) = (x, y) with plain or dotted identifiers on each side and rewrites
            // it as a = x AND b = y, padded with spaces; items are paired by their position in the
            // lists.
            Regex regc = new Regex("\\((?<leftPart>([\\w\\.]*)(,\\s*([\\w\\.]*))*)\\)\\s*=\\s*\\((?<rigthPart>([\\w\\.]*)(,\\s*([\\w\\.]*))*)\\)", RegexOptions.IgnoreCase);
            foreach (Match match in regc.Matches(sql))
            {
                string leftPart = match.Groups["leftPart"].Value;
                string rigthPart = match.Groups["rigthPart"].Value;

                string[] ArrlPart = leftPart.Split(',');
                string[] ArrrPart = rigthPart.Split(',');

                string commut = " ";
                for (int i = 0; i < ArrlPart.Length; i++)
                {
                    if (i != 0)
                    {
                        commut += " AND ";
                    }
                    commut += $"{ArrlPart[i].Trim()} = {ArrrPart[i].Trim()}";
                }
                commut += " ";

                // Replace substitutes every occurrence of the matched text, so identical tuples
                // elsewhere are rewritten on the first match.
                sql = sql.Replace(match.Value, commut);
            }
            return sql;
        }

        private static string DeleteComment(string sql)
        {
            // The text is split on each character of Environment.NewLine, whole-line -- comments
            // are dropped, trailing ones are cut by DeleteCommentInLine, and the lines are
            // rejoined with Environment.NewLine.
            string[] sqllines = sql.Split(Environment.NewLine.ToCharArray()).Where(l => !l.Trim().StartsWith("--")).ToArray();
            List<string> result = new List<string>();
            foreach (string line in sqllines)
            {
                result.Add(DeleteCommentInLine(line));
            }
            return string.Join(Environment.NewLine, result);

        }

        private static string DeleteCommentInLine(string sql)
        {
            if (sql.Contains("--"))
            {
                // Keeps everything before the first --, so a, b -- note becomes a, b followed by a
                // space.
                sql = sql.Substring(0, sql.IndexOf("--"));
            }
            return sql;
        }

        private static string DeleteOverSqlFunction(string sql)
        {
            // on recherche un regex qui correspond à la syntaxe over suivi d'une parenthèse contenant partition by ou order by
            Regex regex = new Regex("(over)+\\s*(?'Open'\\()(partition by|order by)(?'content'[^)]*)(?'Close-Open'\\))"
                , RegexOptions.IgnoreCase);

            // Matches OVER, then a parenthesis that opens with PARTITION BY or ORDER BY, up to the
            // first closing parenthesis; the keyword itself is consumed, so content holds only
            // what follows it.
            MatchCollection matches = regex.Matches(sql);

            // Matching is repeated after each round because replacements can expose further OVER
            // clauses; the loop ends only when none remain.
            while (matches.Count > 0)
            {
                foreach (Match m in matches)
                {
                    string replace = string.Empty;
                    string[] contentFunc = m.Groups["content"].Value.Trim().Split(',');

                    int outInt = 0;
                    // An argument containing BY, BETWEEN or DESC replaces the result with its
                    // first word and discards earlier ones; quoted literals and integers are
                    // skipped; anything else is appended. For x OVER (PARTITION BY region ORDER BY
                    // day), content is region ORDER BY day, which contains BY, giving region+ and
                    // then +region after trimming.
                    foreach (string arg in contentFunc)
                    {
                        if (arg.ToLower().Contains(" by ") || arg.ToLower().Contains(" between "))
                        {

                            replace = arg.Trim().Split(' ')[0] + "+";
                        }
                        else if (arg.ToLower().Contains(" desc"))
                        {
                            replace = arg.Trim().Split(' ')[0] + "+";
                        }
                        else if (!(arg.StartsWith("'") && arg.EndsWith("'")))
                        {
                            if (!int.TryParse(arg, out outInt))
                            {
                                replace += arg + "+";
                            }
                        }
                    }

                    replace = "+" + replace.TrimEnd('+');
                    sql = sql.Replace(m.Value, replace);
                }
                matches = regex.Matches(sql);
            }

            // A leftover frame clause is collapsed: PARTITION BY a ORDER BY b ROWS BETWEEN
            // UNBOUNDED PRECEDING AND CURRENT ROW becomes +a+b, and commas in the order column
            // become +.
            Regex regOver = new Regex(@"PARTITION BY (?<col1>[^\s]*) (ORDER BY (?<colOrder>[^\s]*)? (DESC|ASC)?)?ROWS BETWEEN UNBOUNDED PRECEDING AND CURRENT ROW", RegexOptions.IgnoreCase);
            MatchCollection partition = regOver.Matches(sql);
            while (partition.Count > 0)
            {
                foreach (Match m in partition)
                {
                    string colPartition = m.Groups["col1"].Value.Trim();
                    string colOrder = m.Groups["colOrder"].Value.Trim();
                    string replace = "+" + colPartition;
                    if (!string.IsNullOrEmpty(colOrder))
                    {
                        replace += "+" + colOrder.Replace(',', '+');
                    }
                    sql = sql.Replace(m.Value, replace);
                }
                partition = regOver.Matches(sql);
            }

            return sql;
        }


        /// <summary>
        /// Methode permettant de remplacer les appels de fonctions sql par leurs arguments
        /// </summary>
        /// <param name="sql">la requête sql à nettoyer</param>
        /// <returns>la requete sql nettoyée</returns>
        private static string DeleteSqlFunction(string sql)
        {
            // on recherche un regex qui correspond à la syntaxe "fonctionName" ( suivi du contenu de l'encapsulation (' = )
            List<Match> matches = extractFunctionMatches(sql);


            // Each pass unwraps only innermost calls, since extractFunctionMatches rejects content
            // with parentheses, so nested calls are peeled from the inside out until nothing
            // matches.
            while (matches.Count > 0)
            {
                foreach (Match outmatch in matches)
                {
                    string replace = string.Empty;
                    string[] contentFunc = outmatch.Groups["content"].Value.Split(',');

                    int outInt = 0;
                    // For each argument: one containing select replaces the result with itself in
                    // parentheses; one containing AS replaces the result with its first word, so
                    // CAST(x AS int) becomes x; quoted literals and integers are dropped; any
                    // other is appended with DISTINCT removed. COALESCE(a, 0) becomes a, and
                    // CONCAT(first, last) becomes first+last.
                    foreach (string arg in contentFunc)
                    {
                        if (arg.ToLower().Contains("select"))
                        {
                            replace = "(" + arg + ")";
                        }
                        else if (arg.ToLower().Contains(" as "))
                        {
                            replace = arg.Split(' ')[0] + "+";
                        }
                        else if (!(arg.StartsWith("'") && arg.EndsWith("'")))
                        {
                            if (!int.TryParse(arg, out outInt))
                            {
                                replace += Regex.Replace(arg, "distinct", "", RegexOptions.IgnoreCase).Trim() + "+";
                            }
                        }
                    }

                    replace = Regex.Replace(replace, "ignore nulls", "", RegexOptions.IgnoreCase);
                    replace = replace.TrimEnd('+');
                    // Replace rewrites every identical occurrence of the call text at once.
                    sql = sql.Replace(outmatch.Value, replace);
                }//end for
                matches = extractFunctionMatches(sql);
            }//end While
            return sql;
        }

        private static string DeleteUnpivotSql(string sql)
        {
            // Deletes UNPIVOT( through the last closing parenthesis on the same line, since .* is
            // greedy and does not cross line breaks.
            Regex regUnpivot = new Regex(@"UNPIVOT(?'close'\().*(?'-close'\))", RegexOptions.IgnoreCase);

            MatchCollection unpivot = regUnpivot.Matches(sql);
            foreach (Match m in unpivot)
            {
                sql = sql.Replace(m.Value, "");
            }
            return sql;
        }

        /// <summary>
        /// Extrait les fonctions possiblement utilisables au sein d'une requete sql (attention toutefois certaine instruction peuvent etre detecté comme une fonction)
        /// </summary>
        /// <param name="sql">la requête sql à analyser</param>
        /// <returns>Une liste de Match de fonctions possibles</returns>
        private static List<Match> extractFunctionMatches(string sql)
        {
            // on recherche un regex qui correspond à la syntaxe "fonctionName" ( suivi du contenu de l'encapsulation (' = )
            Regex regex = new Regex(@"(?'functionName'(?<=[,(]|[\s=])[^(),\s=]+)(?'Open'[(])(?'content'[^()]*)(?'Close-Open'[)])"
                , RegexOptions.IgnoreCase);

            // A candidate is a name preceded by a comma, an opening parenthesis, whitespace or =,
            // followed at once by a parenthesised body with no inner parentheses, so only
            // innermost calls match.
            MatchCollection matches = regex.Matches(sql);
            List<Match> outmatches = new List<Match>();

            foreach (Match outmatch in matches)
            {
                // Names starting with count, from, where, in, on, over, join or a double quote are
                // skipped, except count without *. The test is on the prefix, so instr( is skipped
                // like in; COUNT(id) is kept, while COUNT(*) is left alone.
                string outoutmatch = outmatch.Value.ToLower();

                // on ignore les instructions non souhaitable via ce parseur (on garde une condition ecrite bien que inutile a des fin de lisibilité du code)
                // on ignore aussi les lignes contenant des * à moins qu'il n'y est du texte avant (sans incidence sur la vision global)
                if (
                    (!(outoutmatch.StartsWith("count") ||
                     outoutmatch.StartsWith("from") ||
                     outoutmatch.StartsWith("where") ||
                     outoutmatch.StartsWith("in") ||
                     outoutmatch.StartsWith("on") ||
                     outoutmatch.StartsWith("over") ||
                     outoutmatch.StartsWith("join") ||
                     outoutmatch.StartsWith("\""))
                    )
                    ||
                    (outoutmatch.StartsWith("count") && (!outoutmatch.Contains("*")))
                )
                {
                    outmatches.Add(outmatch);
                }
            }
            return outmatches;
        }

        /// <summary>
        /// Splits at the first union, found case-insensitively anywhere in the text, and strips the
        /// outer parentheses when both halves have them. A left half with exactly one select, no
        /// with, no create at the start and no earlier flag is ended with ;, which makes the halves
        /// separate statements. Otherwise union is kept, and on the first call the flag makes later
        /// halves keep it too. SELECT a FROM t UNION SELECT b FROM u becomes the two selects
        /// separated by a ; line.
        /// </summary>
        private static string SplitUnion(string sql, bool part1Have2Select = false, bool isFirstCall = true)
        {
            string outxml = sql;
            if (sql.ToLower().Contains("union"))
            {
                int index = sql.ToLower().IndexOf("union");
                string q1 = sql.Substring(0, index).Trim();
                string q2 = sql.Substring(index + "union".Length).Trim();
                if (q1.StartsWith("(") && q1.EndsWith(")") && q2.StartsWith("(") && q2.EndsWith(")"))
                {
                    q1 = q1.Substring(1, q1.Length - 2);
                    q2 = q2.Substring(1, q2.Length - 2);
                }
                outxml = q1;
                if (q1.ToLower().IndexOf("select") >= 0 && q1.ToLower().IndexOf("select") == q1.ToLower().LastIndexOf("select") && !q1.ToLower().Contains("with") && !part1Have2Select && !q1.ToLower().StartsWith("create"))
                {
                    outxml += Environment.NewLine + " ; " + Environment.NewLine;
                }
                else
                {
                    if (isFirstCall)
                    {
                        part1Have2Select = true;
                    }
                    outxml += Environment.NewLine + " union " + Environment.NewLine;
                }
                outxml += SplitUnion(q2, part1Have2Select, false);
            }
            return outxml;
        }
    }
}
