using CalreVik.BLL.Core.Entities.Abstractions;
using CalreVik.BLL.Core.ModelValidation;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Security;
using CalreVik.Framework.Helpers;
using CalreVik.Framework.ModelValidation;
using System;
using System.Diagnostics;

namespace CalreVik.BLL.Core.Entities.Security.Associations
{
    /// <summary>
    /// This object summarizes the assocation of a user with user groups in the application. 
    /// </summary>
    [DebuggerDisplay("UserInUserGroup : Id={Id}, User={UserId}, UserGroupId={UserGroupId}")]
    public class UserInUserGroup : IIdentifiable
    {
        #region Dependency injection

        private readonly IUserGroupService _userGroupService;

        /// <summary>
        /// Proper dependency injection contructor
        /// </summary>
        public UserInUserGroup(IUserGroupService userGroupService)
        {
            // The group service is mandatory, since UserGroup loads through it.
            _userGroupService = userGroupService ?? throw new ArgumentNullException("userGroupService");
        }
        #endregion

        private UserGroup _userGroup;
        /// <summary>
        /// Entity foreign relations navigation
        /// </summary>
        public UserGroup UserGroup
        {
            get 
            {
                // The cached group is kept only while its Id matches UserGroupId. Changing
                // UserGroupId triggers a reload on the next read, and clearing it drops the cache.
                if (!this.UserGroupId.HasValue)
                    _userGroup = null;
                else if (_userGroup == null || this.UserGroupId != _userGroup.Id)
                    _userGroup = _userGroupService.GetById(this.UserGroupId.Value);
                // A lookup that returns null leaves the cache empty, so the next read queries
                // again.
                return _userGroup; 
            }
        }
        #region IWritableEntity implemnentation

        /// <summary>
        /// States that the current entity as been persisted or not yet.
        /// </summary>
        public bool IsNew
        {
            get { return !this.Id.HasValue; }
        }
        #endregion

        #region IIdentifiable implementation

        /// <summary>
        /// Informational property that returns a string representation of the entity.
        /// </summary>
        public string PrintableIdentifier
        {
            get { return "UserInUserGroup:" + this.Id.SafeToString("null"); }
        }

        /// <summary>
        /// Primary Key (PK) that identifies the entity, in an auto-incremental fashion.
        /// </summary>
        public long? Id { get; set; }
        #endregion

        /// <summary>
        /// The user Id
        /// </summary>
        public long? UserId { get; set; }

        /// <summary>
        /// Id of the user group the user belongs to.
        /// </summary>
        public long? UserGroupId { get; set; }
    }
}
