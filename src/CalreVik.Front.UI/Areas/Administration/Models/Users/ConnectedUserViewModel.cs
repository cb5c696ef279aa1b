/*
 * Holds the identifier of the current user, which Load reads from the navigation context manager
 * passed in.
 */
using CalreVik.BLL.Core.Authentication;
using CalreVik.Front.BLL.MVC.Models;

namespace CalreVik.Front.UI.Areas.Administration.Models.Users;

public class ConnectedUserViewModel : CalreVikViewModelBase
{
    public long? Id { get; set; }

    public void Load(INavigationContextManager _navigationContextManager)
    {
        Id = _navigationContextManager.UserId;
    }
}
