/*
 * Reports a seeding failure under the SeedingError code. The text is built from the type argument,
 * so seeding "User" gives "Error while performing seeding on User".
 */
namespace CalreVik.Framework.Exceptions.Technical;

[Serializable]
public class SeedingException : TechnicalException
{
    public SeedingException(string type) : base(
        TechnicalExceptionCodesEnum.SeedingError,
        $"Error while performing seeding on {type}")
    {
        
    }
    
    /// <summary>
    /// Calls that supply an inner exception, even null, bind to this overload.
    /// </summary>
    public SeedingException(string type, Exception? innerException = null) : base(
        TechnicalExceptionCodesEnum.SeedingError,
        $"Error while performing seeding on {type}", innerException)
    {
        
    }
}
