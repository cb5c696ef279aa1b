/*
 * Result codes for menu operations, without localized descriptions; zero is Undefined, so a
 * default-initialised value carries no outcome.
 */
namespace CalreVik.BLL.Services.Menu
{
    public enum MenuManagementResultEnum
    {
        Undefined = 0,
        AddSuccess = 1,
        DeleteSuccess = 2,
        AlreadyExists = 3,
        NoAction = 4,
        UpdateOrderSuccess = 5,
        UpdateOrderError = 6
    }
}
