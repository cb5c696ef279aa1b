/*
 * Signals a missing result, either with a message naming the parser's runtime type or with a
 * message the caller supplies.
 */
namespace SQLParser.Exception;

public class ParserExceptionNullValue : ParserException
{

    public ParserExceptionNullValue(AbstractParser parser)
        : base(String.Format("Error in retrieving {0} information", parser.GetType().ToString()))
    {
    }

    public ParserExceptionNullValue(string message)
        : base(message)
    {
    }
}
