namespace CalreVik.Framework.Exceptions.Functional;

/// <summary>
/// Thrown when more choices are selected than the value list allows.
/// </summary>
[Serializable]
public class ValueListSelectionOverflowException : FunctionalException
{
    public long ValueListId { get; }

    public ValueListSelectionOverflowException(long valueListId, string message) : base(FunctionalExceptionCodesEnum.ValueListSelectionOverflow, message)
    {
        ValueListId = valueListId;
    }
}
