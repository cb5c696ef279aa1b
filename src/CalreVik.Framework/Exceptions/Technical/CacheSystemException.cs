namespace CalreVik.Framework.Exceptions.Technical;

/// <summary>
/// Thrown when the cache holds no lifetime or an item of an unexpected type for a key.
/// </summary>
[Serializable]
public class CacheSystemException : TechnicalException
{
    public string CacheKey { get; }

    public CacheSystemException(string message, string cacheKey) : base(TechnicalExceptionCodesEnum.CacheSystemError, message)
    {
        CacheKey = cacheKey;
    }

    public override string Message => $"{base.Message}. Cache key : {CacheKey}";
}
