using CalreVik.Framework.Exceptions.Technical;

namespace CalreVik.Framework.Extensions
{
    public static class NullableExtensions
    {
        /// <summary>
        /// Returns the value, or throws a TechnicalException with the given message when there is none
        /// </summary>
        public static T GetValueOrThrow<T>(this T? value, string msg = null) where T : struct
        {
            if (value.HasValue) return value.Value;
            throw new TechnicalException(TechnicalExceptionCodesEnum.NullValue,
                msg ?? $"A value of type {typeof(T).Name} was expected but was null");
        }

        /// <summary>
        /// Returns the value, or throws the given exception when there is none
        /// </summary>
        public static T GetValueOrThrow<T, TException>(this T? value, TException exception) where T : struct where TException : Exception
        {
            if (value.HasValue) return value.Value;
            throw exception ?? (Exception)new TechnicalException(TechnicalExceptionCodesEnum.NullValue,
                $"A value of type {typeof(T).Name} was expected but was null");
        }
    }
}
