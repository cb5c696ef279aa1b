using CalreVik.Framework.Exceptions.Technical;

namespace CalreVik.Framework.Extensions
{
    public static class DictionaryExtensions
    {
        /// <summary>
        /// Returns the value of the key and removes the entry. A missing key throws, unless the
        /// value is not mandatory: default is returned then.
        /// </summary>
        public static TValue GetValueAndDelete<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, TKey key, bool mandatory = true)
        {
            if (dictionary.TryGetValue(key, out var value))
            {
                dictionary.Remove(key);
                return value;
            }

            if (mandatory)
                throw new TechnicalException(TechnicalExceptionCodesEnum.MissingConfiguration, $"The parameter {key} is missing");

            return default;
        }
    }
}
