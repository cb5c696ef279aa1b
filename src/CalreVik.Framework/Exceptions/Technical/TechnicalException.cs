/*
 * Defines the root exception for technical errors. An optional integer code taken from
 * TechnicalExceptionCodesEnum is passed to CalreVikExceptionBase, and Message builds the
 * caller-facing text from that code, the base message and, in some cases, the inner exception's
 * message.
 */
namespace CalreVik.Framework.Exceptions.Technical;

/// <summary>
/// Framework-aware root exception class for all technical exceptions
/// </summary>
[Serializable]
public class TechnicalException : CalreVikExceptionBase
{
    public TechnicalException(string message) : base(null, message)
    {
    }

    public TechnicalException(string message, Exception innerException) : base(null, message, innerException)
    {
    }

    public TechnicalException(TechnicalExceptionCodesEnum code, string message) : base((int) code, message)
    {
        
    }

    public TechnicalException(TechnicalExceptionCodesEnum code, string message, Exception innerException) : base((int) code, message, innerException)
    {
    }
    
    public override string Message
    {
        get
        {
            // The code prints as eight hex digits followed by its enum name, so 255 gives
            // "0x000000FF (Name)". Without a code only the "Technical error : " prefix is used.
            var fullMessage = Code.HasValue
                ? $"Technical error with code 0x{Code.Value:X8} ({(TechnicalExceptionCodesEnum) Code.Value}) : {base.Message}"
                : $"Technical error : {base.Message}";

            // An inner exception's message is appended only when it derives from
            // CalreVikExceptionBase.
            if (InnerException is CalreVikExceptionBase)
            {
                fullMessage += $". Inner exception : {InnerException.Message}";
            }

            return fullMessage;
        }
    }
}
