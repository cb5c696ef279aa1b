/*
 * Two-state outcome for AJAX requests, where Success is 0 and Error is 1.
 */
namespace CalreVik.Contracts.Constants.Ajax
{
    public enum RequestStatusEnum
    {
        Success,
        Error
    }
}
