/*
 * Declares an empty public class with no members in this namespace.
 */
namespace CalreVik.Connectivity.SAPBIUnivers
{
    public class SAPBIUniversTableTools
    {
    }
}
