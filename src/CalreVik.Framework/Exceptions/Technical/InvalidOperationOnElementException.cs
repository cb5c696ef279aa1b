namespace CalreVik.Framework.Exceptions.Technical;

/// <summary>
/// Thrown when an operation can't be done on an element in its current state.
/// </summary>
[Serializable]
public class InvalidOperationOnElementException : TechnicalException
{
    public string ElementIdentifier { get; }

    public InvalidOperationOnElementException(TechnicalExceptionCodesEnum code, string elementIdentifier, string message)
        : base(code, message)
    {
        ElementIdentifier = elementIdentifier;
    }

    public override string Message => $"{base.Message}. Element : {ElementIdentifier}";
}
