/*
 * Wraps a cause in an exception whose message includes the parser's full SqlContent text,
 * reporting that degraded mode is being used for it.
 */
namespace SQLParser.Exception;

public class ParserExceptionDegradedModeOperation : ParserException
{
    public ParserExceptionDegradedModeOperation(AbstractParser parser, System.Exception ex)
        : base(String.Format("Utilisation du mode dégradé pour le sql suivant : {0}", parser.SqlContent), ex)
    {
    }
}
