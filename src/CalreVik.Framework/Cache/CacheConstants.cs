/*
 * Holds a shared cache lifetime of 1440 minutes, which is 24 hours.
 */
namespace CalreVik.Framework.Cache
{
    public static class CacheConstants
    {
        public const int CacheItemsLifetimeMinutes = 1440;
    }
}
