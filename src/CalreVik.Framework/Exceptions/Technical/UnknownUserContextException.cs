/*
 * Reports that the current user context could not be resolved, under the UnknownUserContext code.
 * The message given to the constructor still reaches the base exception.
 */
using System.Runtime.Serialization;

namespace CalreVik.Framework.Exceptions.Technical;

/// <summary>
/// Exception thrown when it is detected that the the user context is unknown
/// </summary>
[Serializable]
public class UnknownUserContextException : TechnicalException
{
    public UnknownUserContextException(string message, Exception? innerException = null) : base(
        TechnicalExceptionCodesEnum.UnknownUserContext,
        message, innerException)
    {
        
    }

    /// <summary>
    /// Always returns this fixed text. The caller's message, the code prefix and any inner
    /// exception text are all left out of Message.
    /// </summary>
    public override string Message => $"Unable to resolve current user context";

    [Obsolete(DiagnosticId = "SYSLIB0051")]
    public override void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        if (info == null)
            throw new ArgumentNullException(nameof(info));

        // Nothing is added here, so serialization relies entirely on the base exception's data.
        base.GetObjectData(info, context);
    }
}
