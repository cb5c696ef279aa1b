/*
 * Two request outcomes: Success (0) and Error (1), in declaration order.
 */
namespace CalreVik.Contracts.Constants.Ajax
{
    public enum RequestStatusEnum
    {
        Success,
        Error
    }
}
