/*
 * Wraps a cause in an exception whose message names the parser's runtime type; DataLineageParser
 * throws it when creating its lineage engine objects fails.
 */
namespace SQLParser.Exception;

public class ParserExceptionInitialize : ParserException
{
    public ParserExceptionInitialize(AbstractParser parser, System.Exception innerException)
        : base(String.Format("Error when initializing the {0}", parser.GetType().ToString()), innerException)
    {
    }
}
