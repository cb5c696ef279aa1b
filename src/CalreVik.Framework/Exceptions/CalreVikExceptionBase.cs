namespace CalreVik.Framework.Exceptions;

/// <summary>
/// Root of the framework's exceptions: carries the numeric code of the technical or functional
/// codes enum (null when the exception has none).
/// </summary>
[Serializable]
public abstract class CalreVikExceptionBase : Exception
{
    public int? Code { get; }

    protected CalreVikExceptionBase(int? code, string message) : base(message)
    {
        Code = code;
    }

    protected CalreVikExceptionBase(int? code, string message, Exception innerException) : base(message, innerException)
    {
        Code = code;
    }
}
