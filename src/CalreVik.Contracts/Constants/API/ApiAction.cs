/*
 * Three API access levels; their int values are 0, 1 and 2 in declaration order.
 */
namespace CalreVik.Contracts.Constants.API
{
    public enum ApiAction
    {
        READ,
        WRITE,
        ADMIN
    }
}
