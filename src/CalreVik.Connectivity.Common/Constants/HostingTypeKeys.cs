/*
 * String values for the two hosting types a connection can have.
 */
namespace CalreVik.Connectivity.Common.Constants
{
    public static class HostingTypeKeys
    {
        public const string OnPremise = "On Premise";
        public const string Cloud = "Cloud";

    }
}
