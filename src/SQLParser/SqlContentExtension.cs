/*
 * String extensions that classify SQL text by its leading keyword and rewrite it into a form the
 * gudusoft TGSqlParser accepts. FormatSql drives the main path: Clean applies vendor-specific
 * regex rewrites, then the parser parses the result, and on success the library formatter returns
 * pretty-printed SQL. Any nonzero parse result raises ParserExceptionSyntaxError. For Generic and
 * Snowflake, Clean chains many smaller rewrites, several of which collapse function calls into
 * their arguments so mainly column references remain.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using gudusoft.gsqlparser;
using gudusoft.gsqlparser.pp.stmtformatter;
using SQLParser.Exception;
using gudusoft.gsqlparser.pp.para;

namespace SQLParser
{
    public static class SqlContentExtension
    {
        
        /// <summary>
        /// Content is a select sql
        /// </summary>
        /// <param name="sqlContent">Sql script</param>
        /// <returns>
        /// Returns true if content begin with select 
        /// <para>Example:</para>
        /// <para>&quot;SELECT * FROM MyTable&quot; should return true;</para>
        /// <para>&quot;Other things here&quot; should return false;</para>
        /// </returns>
        public static bool IsSelect(this string sqlContent)
        {
            // Only the very start of the text is tested, so leading whitespace or a comment before
            // the keyword makes this and the three checks below return false.
            return sqlContent.StartsWith("SELECT", StringComparison.InvariantCultureIgnoreCase);
        }

        /// <summary>
        /// Content is a update sql
        /// </summary>
        /// <param name="sqlContent">Sql script</param>
        /// <returns>
        /// Returns true if content begin with update 
        /// <para>Example:</para>
        /// <para>&quot;UPDATE MyTable SET * = *&quot; should return true;</para>
        /// <para>&quot;Other things here&quot; should return false;</para>
        /// </returns>
        public static bool IsUpdate(this string sqlContent)
        {
            return sqlContent.StartsWith("UPDATE", StringComparison.InvariantCultureIgnoreCase);
        }

        /// <summary>
        /// Content is a insert sql
        /// </summary>
        /// <param name="sqlContent">Sql script</param>
        /// <returns>
        ///  Returns true if content begin with insert 
        /// <para>Example:</para>
        /// <para>&quot;insert into MyTable&quot; should return true;</para>
        /// <para>&quot;Other things here&quot; should return false;</para>
        /// </returns>
        public static bool IsInsert(this string sqlContent)
        {
            return sqlContent.StartsWith("INSERT", StringComparison.InvariantCultureIgnoreCase);
        }

        /// <summary>
        /// Content is a Delete sql
        /// </summary>
        /// <param name="sqlContent">Sql script</param>
        /// <returns>
        /// Returns true if content begin with delete 
        /// <para>Example:</para>
        /// <para>&quot;DELETE FROM MyTable&quot; should return true;</para>
        /// <para>&quot;Other things here&quot; should return false;</para>
        /// </returns>
        public static bool IsDelete(this string sqlContent)
        {
            return sqlContent.StartsWith("DELETE", StringComparison.InvariantCultureIgnoreCase);
        }

        /// <summary>
        /// Verify if the sql has correect syntax for SqlParser
        /// </summary>
        /// <param name="sqlContent">Sql script</param>
        /// <exception cref="ParserExceptionSyntaxError">Sql have invalid syntax</exception>
        /// <returns>Returns formated sql content</returns>
        public static string FormatSql(this string sqlContent)
        {
            // The Generic vendor also receives the "||" to "+" change and the Snowflake rewrites
            // in Clean.
            return FormatSql(sqlContent, DbVendorEnum.Generic);
        }

        /// <summary>
        /// Verify if the sql has correect syntax for SqlParser
        /// </summary>
        /// <param name="sqlContent">Sql script</param>
        /// <param name="dbVendor">Database syntax to use SqlParser</param>
        /// <exception cref="ParserExceptionSyntaxError">Sql have invalid syntax</exception>
        /// <returns>Returns formated sql content</returns>
        public static string FormatSql(this string sqlContent, DbVendorEnum dbVendor)
        {
            // Any nonzero result from parse is treated as a syntax error.
            const int SUCCESS = 0;
            // Clean takes the project's EDbVendorEnum, while the parser takes the library's own
            // vendor value, so one DbVendorEnum is mapped twice.
            string sql = Clean(sqlContent, dbVendor.GetEDbVendor());
            TGSqlParser sqlParser = new TGSqlParser(dbVendor.GetEDbVendorByGuduSoft());
            sqlParser.sqltext = sql;
            int intResult = sqlParser.parse();

            if (intResult == SUCCESS)
            {
                string sqlPretty = FormatterFactory.pp(sqlParser, GFmtOptFactory.newInstance());
                return sqlPretty;
            }

            // The exception carries both the caller's text and the cleaned text, so a failure can
            // be traced to either the input or a rewrite.
            throw new ParserExceptionSyntaxError("SqlContentExtension", sqlParser.getErrormessage(), sqlContent, sql);
        }

        internal static string Clean(this string sql, EDbVendorEnum vendor)
        {
            // Null or empty input returns an empty string instead of throwing.
            if (string.IsNullOrEmpty(sql))
            {
                return "";
            }

            //replace create or replace view to create view
            if (vendor != EDbVendorEnum.Oracle)
            {
                // Every vendor except Oracle turns CREATE OR REPLACE VIEW into CREATE VIEW,
                // keeping the original case of the matched keywords.
                string pattern = "(?i)(?<HeaderSQL>(?<create>CREATE)\\s+OR\\s+REPLACE\\s+(?<view>VIEW))";
                string replaceCriteria = "${create} ${view}";
                sql = Regex.Replace(sql, pattern, replaceCriteria);
            }

            if (vendor == EDbVendorEnum.Oracle)
            {
                // Drops UNRECOVERABLE, and an optional following AS WITH word, after CREATE TABLE
                // name. The empty alternative lets UNRECOVERABLE match on its own.
                string pattern = "(?i)(?<HeaderSQL>CREATE\\s+TABLE\\s+(?<table>([\\w\\.]*))\\s+)(?<remove>UNRECOVERABLE\\s+(AS\\s+WITH\\s+\\w*|))";
                string replaceCriteria = "${HeaderSQL}";
                sql = Regex.Replace(sql, pattern, replaceCriteria);

                // Removes a parallel hint with a one-digit degree along with the whitespace after
                // it, so "parallel (degree 4) " disappears.
                string patternParallel = "(?i)(?<parallel>(parallel)\\s*(?<open>\\()\\s*)(?<option>degree|)\\s*\\d\\s*(?<close>\\))\\s*";
                sql = Regex.Replace(sql, patternParallel, "");

                string patternSysdateFunction = "(?i)(?<keyword>SYSDATE\\(\\)\\s+)";
                // A SYSDATE() call followed by whitespace becomes the string literal 'SYSDATE'.
                sql = Regex.Replace(sql, patternSysdateFunction, "'SYSDATE'");

                // When a TRUNCATE statement is found, the whole script is replaced by just that
                // match and its optional semicolon, so any other text is discarded.
                string patternTruncate = "(?i)(?<commande>(TRUNCATE)\\s+(TABLE|)\\s*(?<source>(?<target>[\\w\\.]*)))(;|)";
                Regex regex = new Regex(patternTruncate);
                Match match = regex.Match(sql);
                if (match.Success)
                {
                    sql = match.Value;
                }
            }


            if (vendor == EDbVendorEnum.TeraData)
            {
                //remove mot cle inseparable de insert into.
                string patternNonSequencedValidTime = "(?i)(?<keyword>NONSEQUENCED\\s+VALIDTIME)";
                // Teradata temporal qualifiers are deleted outright, and the rest of the statement
                // is left for the parser.
                sql = Regex.Replace(sql, patternNonSequencedValidTime, "");

                string patterValeurCurrentAt = "(?i)(?<keyword>CURRENT_TIMESTAMP\\(0\\)\\s+AT)";
                sql = Regex.Replace(sql, patterValeurCurrentAt, "");

                string patterValeurCurrent = "(?i)(?<keyword>CURRENT_TIME\\s+AT)";
                sql = Regex.Replace(sql, patterValeurCurrent, "");
            }

            if (vendor == EDbVendorEnum.SqlServer)
            {
                // Case-sensitive, so only upper-case "USE " is removed. The match stops at the
                // first ']' that has no '/' before it.
                sql = Regex.Replace(sql, @"USE \[*[^\/]*?\]", "");
                // Block comments are removed lazily, each one ending at its first closing marker,
                // even across lines. Then every "--" through the end of its line is removed.
                sql = Regex.Replace(sql, @"/\*(.*?)\*/", "", RegexOptions.Singleline);
                sql = Regex.Replace(sql, @"--.*", "");

                //removing \"
                sql = Regex.Replace(sql, "\\\\\"", "");
            }

            if (vendor == EDbVendorEnum.PostgreSql)
            {
                // For PostgreSQL, a backslash followed by a double quote becomes a plain double
                // quote rather than being deleted.
                sql = Regex.Replace(sql, "\\\\\"", "\"");
            }



            // Collapses doubled angle brackets, so both "a > > b" and "a >> b" become "a > b"; "<"
            // is handled the same way.
            sql = Regex.Replace(sql, ">\\s*>", ">");
            sql = Regex.Replace(sql, "<\\s*<", "<");

            if (vendor == EDbVendorEnum.Generic && sql.Contains("||"))
            {
                // Generic concatenation is rewritten, so 'a' || col becomes 'a' + col.
                sql = sql.Replace("||", "+");
            }

            if (vendor == EDbVendorEnum.Databricks)
            {
                sql = CleanDataBricks(sql);
            }

            //Used in Oracle to set how is compared two column value
            sql = sql.Replace("(+)", "");

            // Replaces a "+ 0 +" sequence with "0" and trims, so "a + 0 + b" becomes "a 0 b".
            sql = Regex.Replace(sql, @"\+\s*0\s*\+", "0").Trim();

            //Quoted query format ("SCHEMA")."TABLE" (alias);
            if (sql.StartsWith("\"") && sql.EndsWith("\""))
            {
                // A script wrapped in double quotes loses every leading and trailing quote
                // character, not just one pair.
                sql = sql.Trim('"');
            }
            // Tuple comparisons are split after the quote trim and before the Snowflake rewrites,
            // so those rewrites already see single equalities.
            sql = SplitTupleEquality(sql);

            if (vendor == EDbVendorEnum.Generic || vendor == EDbVendorEnum.Snowflake)
            {
                sql = cleanSnowflake(sql);
            }

            sql = sql.Trim();
            return sql;
        }

        internal static string cleanSnowflake(string sql)
        {
            // Reduces CREATE [OR REPLACE] [MATERIALIZED|STREAMING] VIEW or TABLE to CREATE VIEW or
            // CREATE TABLE. A quoted parenthesised text such as '(a, b)' becomes the empty literal
            // ''.
            sql = Regex.Replace(sql, @"(?<create>CREATE)(?:\s+OR\s+REPLACE)?(?:\s+(MATERIALIZED|STREAMING))?\s+(?<view>VIEW|TABLE)", "${create} ${view}", RegexOptions.IgnoreCase);
            sql = Regex.Replace(sql, @"'\(\s*.*?\s*\)'", "''", RegexOptions.IgnoreCase);

            // Comments are removed first so that commented-out text is not rewritten by the later
            // patterns. UNPIVOT blocks go before function calls are collapsed.
            sql = DeleteComment(sql);
            sql = RemoveContentBetweenCreateViewAndAs(sql);
            sql = DeleteUnpivotSql(sql);
            sql = DeleteSqlFunction(sql);
            sql = DeleteDateKeyWordFunction(sql);
            // Then != becomes =, subscripts such as [0] vanish, true and false become 1 and 0,
            // IGNORE NULLS is blanked, and stray commas before FROM, before ")" or doubled are
            // dropped.
            sql = Regex.Replace(sql, "!=", "=", RegexOptions.IgnoreCase);
            sql = Regex.Replace(sql, @"\[\d+\]", "");
            sql = Regex.Replace(sql, @"\btrue\b", "1", RegexOptions.IgnoreCase);
            sql = Regex.Replace(sql, @"\bfalse\b", "0", RegexOptions.IgnoreCase);
            sql = Regex.Replace(sql, "ignore nulls", " ", RegexOptions.IgnoreCase);
            sql = RemoveCommaBeforeFrom(sql);
            sql = RemoveCommaBeforeParenthesis(sql);
            sql = RemoveCommaIfDouble(sql);
            return sql;
        }

 

        /// <summary>
        /// Databricks rewrites: drops MATERIALIZED or STREAMING from CREATE VIEW or TABLE, strips
        /// comments, removes anything between the view name and AS, and deletes GROUP BY and ORDER
        /// BY clauses made only of plain names.
        /// </summary>
        internal static string CleanDataBricks(string sql)
        {
            sql = Regex.Replace(sql, @"(?<create>CREATE)\s+(MATERIALIZED|STREAMING)\s+(?<view>(VIEW|TABLE))", "${create} ${view}", RegexOptions.IgnoreCase);
            sql = DeleteComment(sql);
            //1. Remove all begetwen CREATE VIEW name an AS (START_DATE TIMESTAMP, END_DATE TIMESTAMP)
            sql = Regex.Replace(sql, "(?<HeaderSQL>CREATE\\s+VIEW\\s+\\w+(?:\\.\\w+)*)([\\w\\W]*?)(?<as>\\s+AS\\s[\\w\\W]*)", "${HeaderSQL} ${as}", RegexOptions.IgnoreCase);

            // Removes GROUP BY with its comma-separated list of names. ORDER BY is removed the same
            // way, with an optional ASC/DESC after each name.
            sql = Regex.Replace(sql, @"(?<groupBy>GROUP\s+BY\s+[\w\.]+(\s*,\s*[\w\.]+)*)", "", RegexOptions.IgnoreCase);
            sql = Regex.Replace(sql, @"(?<orderBy>ORDER\s+BY\s+[\w\.]+\s*(ASC|DESC)*(\s*,\s*[\w\.]+\s*(ASC|DESC)*)*)", "", RegexOptions.IgnoreCase);

         return sql;
        }

        /// <summary>
        /// Rewrites row-value equality as ANDed column equalities, so "(a, b) = (x, y)" becomes " a
        /// = x AND b = y ".
        /// </summary>
        private static string SplitTupleEquality(string sql)
        {
            string tuplePattern = @"\((?<leftPart>([\w\.]*)(,\s*([\w\.]*))*)\)\s*=\s*\((?<rigthPart>([\w\.]*)(,\s*([\w\.]*))*)\)";
            Regex regExSplitTupleEquals = new Regex(tuplePattern, RegexOptions.IgnoreCase);
            MatchCollection matches = regExSplitTupleEquals.Matches(sql);
            foreach (Match match in matches)
            {
                string leftPart = match.Groups["leftPart"].Value;
                string rigthPart = match.Groups["rigthPart"].Value;

                string[] leftParts = leftPart.Split(',');
                string[] rigthParts = rigthPart.Split(',');

                string replaceValue = " ";
                // Items are paired by position, so a right tuple shorter than the left one sends
                // the index out of range.
                for (int i = 0; i < leftParts.Length; i++)
                {
                    if (i != 0)
                    {
                        replaceValue += " AND ";
                    }
                    replaceValue += leftParts[i].Trim() + " = " + rigthParts[i].Trim();
                }

                replaceValue += " ";

                // Replace changes every copy of the matched text at once, so a later match of an
                // identical tuple finds nothing left to replace.
                sql = sql.Replace(match.Value, replaceValue);
            }

            return sql;
        }

        /// <summary>
        /// Removes block comments, then drops whole lines whose trimmed text starts with "--", then
        /// cuts each remaining line at its first "--".
        /// </summary>
        private static string DeleteComment(string sql)
        {
            string noMove = Regex.Replace(sql, @"/\*(.*?)\*/", "", RegexOptions.Singleline);

            // Split treats every character of Environment.NewLine as a separator, and Join puts
            // the full newline sequence back between all the pieces.
            var splitLines = noMove.Split(Environment.NewLine.ToCharArray()).Where(l => !l.Trim().StartsWith("--")).ToArray();

            List<string> lines = new List<string>();
            foreach (var line in splitLines)
            {
                lines.Add(DeleteCommentInLine(line));
            }

            var shadowStatement = string.Join(Environment.NewLine, lines);

            return shadowStatement;
        }

        private static string DeleteCommentInLine(string sql)
        {
            if (sql.Contains("--"))
            {
                // Keeps only the text before the first "--", so "a, -- note" becomes "a, ".
                sql = sql.Substring(0, sql.IndexOf("--"));
            }

            return sql;
        }

        /// <summary>
        /// Looks only at the first DATEADD, DATEDIFF or DATE_PART call. If its first argument is a
        /// listed date part, every standalone, same-case occurrence of that word in the script is
        /// quoted; dateadd(day, 1, d) turns each word day into 'day'.
        /// </summary>
        private static string DeleteDateKeyWordFunction(string sql)
        {
            Regex regex = new Regex(@"(dateadd|datediff|date_part)\(\s*(?<content>[^,]*)\s*,", RegexOptions.IgnoreCase);
            var match = regex.Match(sql);
            if (match.Success)
            {
                var dateKeyWord = match.Groups["content"].Value.Trim();
                if (_sqlDateKeyWord.Contains(dateKeyWord.ToUpperInvariant()))
                {
                    sql = Regex.Replace(sql, $@"\b{Regex.Escape(dateKeyWord)}\b", $"'{dateKeyWord}'");
                }
            }
            return sql;
        }

        /// <summary>
        /// Repeatedly collapses the innermost function calls until extractFunctionMatches finds
        /// none. Data type calls shrink to their name, calls whose text starts with a quote shrink
        /// to a single quote, and other calls become their arguments joined with +. For example,
        /// upper(a.name) becomes "a.name ".
        /// </summary>
        private static string DeleteSqlFunction(string sql)
        {
            var matches = extractFunctionMatches(sql);
            while (matches.Count > 0)
            {
                foreach (Match match in matches)
                {
                    if (match.Value.StartsWith("flatten") == false)
                    {
                        if(IsDataTypeFunction(match))
                        {
                            // functionName is the text before the parenthesis, so VARCHAR(10)
                            // becomes VARCHAR.
                            string DataType = match.Groups["functionName"].Value;
                            sql = sql.Replace(match.Value, DataType);
                        }
                        else if(match.Value.StartsWith("'") || match.Value.StartsWith('|'))
                        {
                            sql = sql.Replace(match.Value, "'");
                        }
                        else
                        {
                        
                            string parameter = string.Empty;
                            // Brackets around the whole argument list are trimmed, then the list
                            // is split on every comma.
                            var parameters = match.Groups["content"].Value.TrimStart('[').TrimEnd(']').Split(',').Select((v) => v.Trim());
                            int dummy = 0;
                            foreach(var param in parameters)
                            {
                                // An argument containing a subquery replaces everything gathered
                                // so far with that subquery in parentheses.
                                if (param.ToLower().Contains("select "))
                                {
                                    parameter = "("+ param + ")";
                                }
                                else if (param.ToLower().Contains(" as ") || param.ToLower().EndsWith(" as"))
                                {
                                    // For "x AS type", only the lowered text before " as" is kept,
                                    // and it replaces what was gathered so far. A leading "||"
                                    // gives ''+ instead.
                                    var internalParameter = param.ToLower().Split(" as")[0];
                                    if (internalParameter.StartsWith("||"))
                                    {
                                        parameter = "''+";
                                    }
                                    else if (!internalParameter.StartsWith("'") || !internalParameter.EndsWith("'"))
                                    {
                                        parameter = internalParameter + "+";
                                    }
                                   
                                }
                                else if (!param.StartsWith("'") || !param.EndsWith("'"))
                                {
                                    // Integer literals are dropped, and fully quoted literals were
                                    // already excluded by the condition above, so nvl(a.x, 0)
                                    // collapses to "a.x ".
                                    if (!int.TryParse(param, out dummy))
                                    {
                                        //Partition case
                                        string formatedParameter = param;
                                        if (param.Contains(':'))
                                        {
                                            // A "name:path" argument keeps only the part before
                                            // its first colon.
                                            formatedParameter = param.Split(':')[0];
                                        }

                                        // DISTINCT is removed wherever it appears, and each kept
                                        // argument is followed by +, so concat(a, b) yields "a+b
                                        // ".
                                        parameter += Regex.Replace(formatedParameter, "distinct", "", RegexOptions.IgnoreCase).Trim() + "+";
                                    }
                                }
                            }

                            parameter = Regex.Replace(parameter, "ignore nulls", "", RegexOptions.IgnoreCase);
                            // Trailing plus signs are removed and a space is appended to keep the
                            // replacement apart from the next token.
                            parameter = parameter.TrimEnd('+') + " ";

                            // String.Replace swaps every identical call text in the script, not
                            // only this match's position.
                            sql = sql.Replace(match.Value, parameter);
                        }
                   }
                }
                // Matching again after each pass handles nesting: once the inner calls are
                // replaced, the outer call no longer contains parentheses and becomes matchable.
                matches = extractFunctionMatches(sql);
            }

            return sql;
        }

        /// <summary>
        /// Deletes UNPIVOT with its parenthesised body. The greedy .* extends the removal to the
        /// last closing parenthesis on the same line, because . does not cross newlines here.
        /// </summary>
        private static string DeleteUnpivotSql(string sql)
        {
            string unpivotPattern = @"UNPIVOT(?'close'\().*(?'-close'\))";
            var unpivotRegEx = new Regex(unpivotPattern, RegexOptions.IgnoreCase);
            var unpivotMatches = unpivotRegEx.Matches(sql);
            foreach (Match unpivotMatch in unpivotMatches)
            {
                sql = sql.Replace(unpivotMatch.Value, "");
            }

            return sql;
        }

        /// <summary>
        /// Finds innermost calls: a name without parentheses, colon, comma, pipe, whitespace or =,
        /// preceded by one of , ( : | = or whitespace, then a body with no nested parentheses. A
        /// call at the very start of the text has no preceding character and is not found.
        /// </summary>
        private static List<Match> extractFunctionMatches(string sql)
        {
            Regex regExGetFormulas = new Regex(@"(?'functionName'(?<=[,(:|]|[\s=])[^():,|\s=]+)(?'Open'[(])(?'content'[^()]*)(?'Close-Open'[)])", RegexOptions.IgnoreCase);
            var matches = regExGetFormulas.Matches(sql);
            var returnList = new List<Match>();
            foreach (Match match in matches)
            {
                string formula = match.Value.ToLower();
                // Calls whose lowered text starts with any listed prefix are left as written.
                // These are prefix tests, so names such as insert or only, which start with in or
                // on, are kept too.
                if(!formula.StartsWith("count") && !formula.StartsWith("from") && !formula.StartsWith("where") && !formula.StartsWith("in") && 
                    !formula.StartsWith("on") && !formula.StartsWith("over") && !formula.StartsWith("join") && !formula.StartsWith("left") 
                    && !formula.StartsWith("substr") && !formula.StartsWith("right") && !formula.StartsWith("flatten") && !formula.StartsWith("exclude") 
                    && !formula.StartsWith("table") && !formula.StartsWith("to_date") && !formula.StartsWith("dateadd") 
                    && !formula.StartsWith("extract") && !formula.StartsWith("cast") && !formula.StartsWith("coalesce") 
                    && !formula.StartsWith("round") && !formula.StartsWith("avg") && !formula.StartsWith("sum") && !formula.StartsWith("rank") 
                    && !formula.StartsWith("min") && !formula.StartsWith("max") && !formula.StartsWith("lead") && !formula.StartsWith("lag") 
                    && !formula.StartsWith("first_value") && !formula.StartsWith("last_value") && !formula.StartsWith("seq2") 
                    && !formula.StartsWith("percentile_cont") && !formula.StartsWith("dense_rank") && !formula.StartsWith("row_number") 
                    && !formula.StartsWith("md5") && !formula.StartsWith("current_date") && !formula.StartsWith("timeadd") && !formula.StartsWith("\""))
                {
                    returnList.Add(match);
                }
            }

            return returnList;
        }

        /// <summary>
        /// A prefix test on the upper-cased call text, so both VARCHAR(10) and STRING_AGG(x) count
        /// as data types.
        /// </summary>
        private static bool IsDataTypeFunction(Match match)
        {
            string value = match.Value;

            foreach(string sqlDataType in _sqlDataType)
            {
                if (value.ToUpper().StartsWith(sqlDataType))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Upper-case prefixes tested by IsDataTypeFunction.
        /// </summary>
        private static string[] _sqlDataType = new[] { "NUMBER", "VARCHAR", "TEXT", "STRING", "NVARCHAR", "NUMERIC", "DECIMAL", "INTEGER", "NUMBER" };
        /// <summary>
        /// Compared with the upper-cased first argument in DeleteDateKeyWordFunction.
        /// </summary>
        private static readonly string[] _sqlDateKeyWord = new string[] {"YEAR", "MONTH", "WEEK", "DAY", "HOUR", "QUARTER", "MINUTE", "SECOND", "MILLISECOND", "MICROSECOND", "NANOSECOND"};

        /// <summary>
        /// Like extractFunctionMatches but with no exclusion list. A name may also follow - or + or
        /// start the text, while whitespace before a name does not count as a boundary.
        /// </summary>
        private static List<Match> extractAllFunctionMatches(string sql)
        {
            Regex regExGetFormulas = new Regex(@"(?'functionName'(?:(?<=[,(\-+|=])|^)[^(),|\-\s=]+)(?'Open'[(])(?'content'[^()]*)(?'Close-Open'[)])", RegexOptions.IgnoreCase);
            var matches = regExGetFormulas.Matches(sql);
            var returnList = new List<Match>();
            foreach (Match match in matches)
            {
                returnList.Add(match);
            }

            return returnList;
        }

        /// <summary>
        /// Reduces every call, inner ones first, to its arguments joined with +, so "max(a, 1)"
        /// becomes "a ". Unlike DeleteSqlFunction, it has no data type, quote or subquery cases and
        /// does not trim brackets.
        /// </summary>
        public static string GetArgument(string sql)
        {
            var matches = extractAllFunctionMatches(sql);
            while (matches.Count > 0)
            {
                foreach (Match match in matches)
                {
                    string parameter = string.Empty;
                    var parameters = match.Groups["content"].Value.Split(',').Select((v) => v.Trim());
                    int dummy = 0;
                    foreach (var param in parameters)
                    {

                        if (param.ToLower().Contains(" as ") || param.ToLower().EndsWith(" as"))
                        {
                            var internalParameter = param.ToLower().Split(" as")[0];
                            // As in DeleteSqlFunction, an AS cast keeps only the lowered text
                            // before " as" and discards the arguments gathered earlier.
                            if (!internalParameter.StartsWith("'") || !internalParameter.EndsWith("'"))
                            {
                                parameter = internalParameter + "+";
                            }

                        }
                        else if (!param.StartsWith("'") || !param.EndsWith("'"))
                        {
                            if (!int.TryParse(param, out dummy))
                            {
                                //Partition case
                                string formatedParameter = param;
                                if (param.Contains(':'))
                                {
                                    formatedParameter = param.Split(':')[0];
                                }

                                parameter += Regex.Replace(formatedParameter, "distinct", "", RegexOptions.IgnoreCase).Trim() + "+";
                            }
                        }
                    }
                    parameter = parameter.TrimEnd('+') + " ";

                    sql = sql.Replace(match.Value, parameter);
                }
                matches = extractAllFunctionMatches(sql);
            }

            return sql;
        }

        /// <summary>
        /// Splits at the first "union" found anywhere, ignoring case, then recurses on the rest.
        /// When both halves are wrapped in parentheses, one outer pair is peeled from each.
        /// </summary>
        private static string SplitUnion(string sql, bool part1Have2Select = false, bool isFirstCall = true)
        {
            var returnValue = sql;
            if (sql.ToLower().Contains("union"))
            {
                int indexOfUnion = sql.ToLower().IndexOf("union");
                string firstPart = sql.Substring(0, indexOfUnion).Trim();
                string lastPart = sql.Substring(indexOfUnion + "union".Length).Trim();

                if (firstPart.StartsWith("(") && firstPart.EndsWith(")") &&
                    lastPart.StartsWith("(") && lastPart.EndsWith(")"))
                {
                    firstPart = firstPart.Substring(1, firstPart.Length - 2);
                    lastPart = lastPart.Substring(1, lastPart.Length - 2);
                }

                returnValue = firstPart;
                // A first part with exactly one SELECT, no WITH, not starting with CREATE and with
                // no earlier complex part is closed with " ; " as its own statement. Otherwise the
                // parts are joined with union.
                if (firstPart.ToLower().IndexOf("select") >= 0
                    && firstPart.ToLower().IndexOf("select") == firstPart.ToLower().LastIndexOf("select")
                    && !firstPart.ToLower().Contains("with")
                    && !part1Have2Select && !firstPart.ToLower().StartsWith("create"))
                {
                    returnValue += Environment.NewLine + " ; " + Environment.NewLine;
                }
                else
                {
                    // Only the top call can set the flag, and once set it is passed down, so every
                    // later part is also joined with union.
                    if (isFirstCall)
                    {
                        part1Have2Select = true;
                    }
                    returnValue += Environment.NewLine + " union " + Environment.NewLine;
                }

                returnValue += SplitUnion(lastPart, part1Have2Select, false);
            }

            return returnValue;
        }

        internal static string RemoveCommaBeforeFrom(string sql)
        {
            // A comma followed by optional whitespace before FROM and a space becomes one space,
            // so "a, b, FROM t" becomes "a, b FROM t".
            string commaBeforeFromPattern = @",\s*(?=from\s)";
            var commaBeforeFrom = new Regex(commaBeforeFromPattern, RegexOptions.IgnoreCase);
            return commaBeforeFrom.Replace(sql, " ");
        }

        internal static string RemoveCommaBeforeParenthesis(string sql)
        {
            // A comma before ")" is replaced the same way, so "(a, b, )" becomes "(a, b )".
            string commaBeforeParenthesisPattern = @",\s*(?=\))";
            var commaBeforeParenthesis = new Regex(commaBeforeParenthesisPattern, RegexOptions.IgnoreCase);
            return commaBeforeParenthesis.Replace(sql, " ");
        }

        internal static string RemoveCommaIfDouble(string sql)
        {

            // Two commas with only whitespace between them become ", ". Three in a row, as in
            // "a,,,b", give "a, ,b" after one pass.
            string commaIfDoublePattern = @",\s*,";
            var commaIfDouble = new Regex(commaIfDoublePattern, RegexOptions.IgnoreCase);
            return commaIfDouble.Replace(sql, ", ");
        }

        internal static string RemoveContentBetweenCreateViewAndAs(string sql)
        {
            // Removes a parenthesised column list between the view name and AS, so "CREATE VIEW v
            // (a, b) AS" becomes "CREATE VIEW v AS". The balancing group matches only when every
            // "(" has its ")".
            var pattern = @"(?i)(CREATE\s+(?:OR\s+REPLACE\s+)?VIEW\s+\w+(?:\.\w+)*)(?:\s*\((?>[^()]+|(?<Open>\()|(?<-Open>\)))*(?(Open)(?!))\))?\s+AS";
            var replaceCriteria = "${1} AS";
            var result = Regex.Replace(sql, pattern, replaceCriteria, RegexOptions.IgnoreCase);
            return result;
        }
    }
}
