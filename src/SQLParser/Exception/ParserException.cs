namespace SQLParser.Exception;

/// <summary>
/// Exception personnalisée pour la gestion des erreurs de programmation du parser
/// </summary>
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
