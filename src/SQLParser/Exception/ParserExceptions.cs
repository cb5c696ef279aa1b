/*
 * Exception types raised by the parsers, all deriving from ParserException so a single catch
 * handles any parser failure. The subtypes build their messages from the failing parser: its
 * runtime type name, and SqlContent or SqlAfterModif where the message needs the SQL text.
 */
using System;

namespace SQLParser.Exception
{
    [Serializable]
    public class ParserException : System.Exception
    {
        public ParserException()
        {
        }

        public ParserException(string message) : base(message)
        {
        }

        public ParserException(string message, System.Exception innerException) : base(message, innerException)
        {
        }
    }

    public class ParserExceptionDegradedModeOperation : ParserException
    {
        /// <summary>
        /// The message embeds the full SqlContent of the parser, and the caught exception is kept
        /// as the inner exception.
        /// </summary>
        public ParserExceptionDegradedModeOperation(AbstractParser parser, System.Exception ex) : base(
            $"Utilisation du mode dégradé pour le sql suivant : {parser.SqlContent}", ex)
        {
        }
    }

    public class ParserExceptionInitialize : ParserException
    {
        public ParserExceptionInitialize(AbstractParser parser, System.Exception innerException) : base(
            $"Error when initializing the {parser.GetType().ToString()}", innerException)
        {
        }
    }

    public class ParserExceptionNullValue : ParserException
    {
        /// <summary>
        /// Carries no inner exception; it only names the parser type whose result was null.
        /// </summary>
        public ParserExceptionNullValue(AbstractParser parser) : base(
            $"Error in retrieving {parser.GetType().ToString()} information")
        {
        }

        public ParserExceptionNullValue(string message) : base(message)
        {
        }
    }

    public class ParserExceptionSyntaxError : ParserException
    {
        /// <summary>
        /// Forwards the parser's type name, its SqlContent as the original SQL and its
        /// SqlAfterModif as the analysed SQL to the four-string constructor.
        /// </summary>
        public ParserExceptionSyntaxError(AbstractParser parser, string message) : this(parser.GetType().ToString(),
            message, parser.SqlContent, parser.SqlAfterModif)
        {
        }

        /// <summary>
        /// The message puts the analysed SQL before the original SQL, each under its own bracketed
        /// tag.
        /// </summary>
        public ParserExceptionSyntaxError(string sourceError, string errorMessage, string originalSql,
            string analyzeSql) : base(
            $"{sourceError} : Syntax error detected : {errorMessage} [SqlTextAnalyze] {analyzeSql} [SqlTextOrigin] {originalSql}")
        {
        }
    }
}
