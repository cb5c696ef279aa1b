/*
 * Builds a syntax error message that names the source and the error and then gives both SQL texts,
 * with the analyzed text before the original.
 */
namespace SQLParser.Exception;

public class ParserExceptionSyntaxError : ParserException
{
    /// <summary>
    /// Passes SqlContent as the original text and SqlAfterModif as the analyzed text.
    /// </summary>
    public ParserExceptionSyntaxError(AbstractParser parser, String message)
        : this(parser.GetType().ToString(), message, parser.SqlContent, parser.SqlAfterModif)
    {

    }

    public ParserExceptionSyntaxError(String sourceError, String errorMessage, String originalSql, String analyzeSql)
        : base($"{sourceError} : Syntax error detected : {errorMessage} [SqlTextAnalyze] {analyzeSql} [SqlTextOrigin] {originalSql}")
    {

    }
}
