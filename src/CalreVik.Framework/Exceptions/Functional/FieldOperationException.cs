/*
 * Functional exception tagged with the id of the field that rejected a value; both constructors
 * use the FieldOperationError code.
 */
namespace CalreVik.Framework.Exceptions.Functional;

/// <summary>
/// Thrown when a value can't be assigned to a field.
/// </summary>
[Serializable]
public class FieldOperationException : FunctionalException
{
    public long FieldId { get; }

    public FieldOperationException(long fieldId, string message) : base(FunctionalExceptionCodesEnum.FieldOperationError, message)
    {
        FieldId = fieldId;
    }

    public FieldOperationException(long fieldId, string message, Exception innerException) : base(FunctionalExceptionCodesEnum.FieldOperationError, message, innerException)
    {
        FieldId = fieldId;
    }

    /// <summary>
    /// Appends the id, e.g. a FieldId of 42 adds ". Field id : 42" after the base message.
    /// </summary>
    public override string Message => $"{base.Message}. Field id : {FieldId}";
}
