/*
 * Reports a user-rights failure under the UserRightsError code. It records who made the request
 * and what was requested, adds both to Message, and writes both into the serialization data.
 */
using System.Runtime.Serialization;

namespace CalreVik.Framework.Exceptions.Functional;

[Serializable]
public class RightsException : FunctionalException
{
    public string Requestor { get; set; }
    public string RequestedRightOrObject { get; set; }

    public RightsException(string message, string requestor, string? requestedRightOrObject = null) : base(FunctionalExceptionCodesEnum.UserRightsError,
        message)
    {
        Requestor = requestor;
        RequestedRightOrObject = requestedRightOrObject;
    }

    /// <summary>
    /// Appends to the text that FunctionalException builds. A null RequestedRightOrObject shows as
    /// nothing after "requested :".
    /// </summary>
    public override string Message => $"{base.Message}. Requestor : {Requestor}, requested : {RequestedRightOrObject}";

    [Obsolete(DiagnosticId = "SYSLIB0051")]
    public override void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        if (info == null)
            throw new ArgumentNullException(nameof(info));

        // Both properties are added before the base call, so they sit in the same
        // SerializationInfo next to the fields of the base exception.
        info.AddValue(nameof(Requestor), Requestor);
        info.AddValue(nameof(RequestedRightOrObject), RequestedRightOrObject);

        base.GetObjectData(info, context);
    }
}
