/*
 * Separator text for extended discover results; it is a static field rather than a const, so it
 * can be reassigned.
 */
namespace CalreVik.Contracts.Constants.Connectivity
{
    public static class ConnectivitySeparator
    {
        public static string ExtendedDiscoverSeparator = "$METADISCOVER$";
    }
}
