/*
 * Declares building a UserAction for a user and known action, with optional target and time.
 */
using CalreVik.BLL.Core.Entities.Abstractions;
using CalreVik.BLL.Core.Entities.Users;

namespace CalreVik.BLL.Services.UserHistory;

public interface IUserActionFactory
{
    UserAction CreateAction(User user, UserKnownAction action, IIdentifiable targetInfo = null, DateTime? actionTime = null);
}
