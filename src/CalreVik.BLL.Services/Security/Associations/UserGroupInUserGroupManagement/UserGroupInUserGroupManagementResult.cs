/*
 * Carries only the status of an operation on links between user groups.
 */
using System.ComponentModel.DataAnnotations;

namespace CalreVik.BLL.Services.Security.Associations.UserGroupInUserGroupManagement
{
    public class UserGroupInUserGroupManagementResult
    {
        /// <summary>
        ///Status of the result
        /// </summary>
        public UserGroupInUserGroupManagementResultEnum UserGroupInUserGroupManagementResultEnum { get; set; }
    }
}
