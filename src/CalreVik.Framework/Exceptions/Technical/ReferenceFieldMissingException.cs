/*
 * A technical exception with no code, so Message begins "Technical error : ".
 */
namespace CalreVik.Framework.Exceptions.Technical;

[Serializable]
public class ReferenceFieldMissingException : TechnicalException
{
    public ReferenceFieldMissingException(string message) : base(message)
    {
    }
}
