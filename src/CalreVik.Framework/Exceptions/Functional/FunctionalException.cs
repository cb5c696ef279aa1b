/*
 * Defines the root exception for functional errors. An optional integer code taken from
 * FunctionalExceptionCodesEnum is passed to CalreVikExceptionBase, and Message builds the text
 * shown to callers from that code, the base message and, in some cases, the inner exception's
 * message.
 */
namespace CalreVik.Framework.Exceptions.Functional;

/// <summary>
/// Framework-aware root exception class for all functional exceptions
/// </summary>
[Serializable]
public class FunctionalException : CalreVikExceptionBase
{
    public FunctionalException(string message) : base(null, message)
    {
    }

    public FunctionalException(string message, Exception innerException) : base(null, message, innerException)
    {
    }

    public FunctionalException(FunctionalExceptionCodesEnum code, string message) : base((int) code,
        message)
    {
        
    }

    public FunctionalException(FunctionalExceptionCodesEnum code, string message, Exception innerException) :
        base((int) code,
            message, innerException)
    {
    }

    public override string Message
    {
        get
        {
            // A code of 5 prints as "0x00000005" followed by its enum name. A value with no
            // matching member prints as its number instead.
            var fullMessage = Code.HasValue
                ? $"Functional error with code 0x{Code:X8} ({(FunctionalExceptionCodesEnum) Code.Value}) : {base.Message}"
                : $"Functional error : {base.Message}";
            
            // Only inner exceptions that derive from CalreVikExceptionBase are appended to the
            // message. Other inner exceptions stay reachable through InnerException but are left
            // out of this text.
            if (InnerException is CalreVikExceptionBase)
            {
                fullMessage += $". Inner exception : {InnerException.Message}";
            }

            return fullMessage;
        }
    }
}
