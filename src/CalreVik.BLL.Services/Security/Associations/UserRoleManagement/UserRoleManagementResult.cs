/*
 * Holds the outcome of a user role management call and whether a default role was added.
 */
namespace CalreVik.BLL.Services.Security.Associations.UserRoleManagement
{
    public class UserRoleManagementResult
    {
        public UserRoleManagementResultEnum UserRoleManagementResultEnum { get; set; }

        public bool DefaultRoleAdded { get; set; }
    }
}
