/*
 * Technical exception for a key lookup that found nothing; it keeps the key as text and the
 * element type.
 */
namespace CalreVik.Framework.Exceptions.Technical;

/// <summary>
/// Thrown when an element requested by its key does not exist.
/// </summary>
[Serializable]
public class MissingElementException : TechnicalException
{
    public string ElementKey { get; }
    public Type ElementType { get; }

    /// <summary>
    /// Without a message, one is built from the type's short name and the key, e.g. type Order and
    /// key 7 give "Unable to find element of type Order with key 7".
    /// </summary>
    public MissingElementException(object elementKey, Type elementType, string message = null)
        : base(TechnicalExceptionCodesEnum.ElementNotExistByPrimaryKey,
            message ?? $"Unable to find element of type {elementType?.Name} with key {elementKey}")
    {
        ElementKey = elementKey?.ToString();
        ElementType = elementType;
    }

    public override string Message => $"{base.Message}. Element type : {ElementType?.FullName}, key : {ElementKey}";
}
