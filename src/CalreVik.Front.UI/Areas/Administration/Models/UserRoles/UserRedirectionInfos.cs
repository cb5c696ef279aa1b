/*
 * Pairs a domain with a list of role identifiers; the constructor starts RoleIds empty rather than
 * null.
 */
using CalreVik.BLL.Core.Entities.Domains;

namespace CalreVik.Front.UI.Areas.Administration.Models.UserRoles;

public class UserRedirectionInfos
{
    public IDomain Domain { get; set; }
    public List<long> RoleIds { get; set; }

    public UserRedirectionInfos()
    {
        RoleIds = new List<long>();
    }
}
