/*
 * Describes one user's rights over a grid of user groups and domains. Each cell of the grid is a
 * UserGroupDomainRight that records a group, a domain, the user and whether access is allowed.
 * UserSecurityMatrix keeps the group list, the domain list and that grid together. It can turn the
 * grid into a grid of plain booleans by projecting each cell's Allowed value.
 */
using CalreVik.BLL.Core.Entities.Domains;
using CalreVik.BLL.Core.Entities.Security;
using CalreVik.BLL.Core.Entities.Users;
using CalreVik.Framework.Helpers;
using System.Diagnostics;

namespace CalreVik.BLL.Services.Security
{

    /// <summary>
    /// The nq specifier shows the ids without quotes in the debugger's display string.
    /// </summary>
    [DebuggerDisplay("Group : {Group.Id, nq}, Domain : {Domain.Id, nq}, allowed : {Allowed}")]
    public class UserGroupDomainRight
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="group"></param>
        /// <param name="domain"></param>
        /// <param name="user"></param>
        /// <param name="allowed"></param>
        public UserGroupDomainRight(  UserGroup group, Domain domain, User user, bool allowed)
        {
            // Arguments are stored without null checks. Every property is get-only, so a cell
            // cannot change once it is built.
            Group = group;
            Domain = domain;
            User = user;
            Allowed = allowed;
        }

        public UserGroup Group { get; }
        public Domain Domain { get; }

        public User User { get; }
        public bool Allowed { get; }
    }

    public class UserSecurityMatrix
    {

        /// <summary>
        /// The constructor does not check that the array's sizes match the group and domain list
        /// counts.
        /// </summary>
        public UserSecurityMatrix(List<UserGroup> groups, List<Domain> domains, User user, UserGroupDomainRight[,] allowedRightsDetails)
        {
            Groups = groups;
            Domains = domains;
            User = user;
            AllowedRightsDetails = allowedRightsDetails;
        }

        public List<UserGroup> Groups { get; }
        public List<Domain> Domains { get; }

        public User User { get; }
        public bool[,] GetAllowedRightsAsBoolArray()
        {
            // The projection is rebuilt from the current AllowedRightsDetails on each call.
            return Array2DTools.Array2DSelect(this.AllowedRightsDetails, r => r.Allowed);
        }

        /// <summary>
        /// Unlike the other properties, this one is settable, so the grid can be replaced after
        /// construction.
        /// </summary>
        public UserGroupDomainRight[,] AllowedRightsDetails { get; set; }
    } 
}
