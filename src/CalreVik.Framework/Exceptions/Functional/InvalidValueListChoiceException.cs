namespace CalreVik.Framework.Exceptions.Functional;

/// <summary>
/// Thrown when a value does not match any choice of the value list.
/// </summary>
[Serializable]
public class InvalidValueListChoiceException : FunctionalException
{
    public long ValueListId { get; }

    public InvalidValueListChoiceException(long valueListId, string message) : base(FunctionalExceptionCodesEnum.InvalidValueListChoice, message)
    {
        ValueListId = valueListId;
    }
}
