/*
 * Grid row for the roles list, filled from a Role by LoadRole. A role without an id gets 0 through
 * GetValueOrDefault instead of throwing.
 */
using CalreVik.BLL.Core.Entities.Security;

namespace CalreVik.Front.UI.Areas.Administration.Models.Roles;

#region Using Directives
#endregion

public class RoleGridViewModel
{
    #region Properties Exposed

    public long Id { get; set; }

    public string Name { get; set; }

    public string Description { get; set; }

    public bool UserDeletable { get; set; }

    #endregion Properties Exposed

    #region Publics Methods

    public void LoadRole(Role role)
    {
        Id = role.Id.GetValueOrDefault();
        Name = role.GetLabel();
        Description = role.GetDescription();
        UserDeletable = role.UserDeletable;
    }

    #endregion Publics Methods
}
