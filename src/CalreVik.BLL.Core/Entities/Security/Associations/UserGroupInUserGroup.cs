using CalreVik.BLL.Core.Entities.Abstractions;
using CalreVik.BLL.Core.ModelValidation;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.Framework.Helpers;
using CalreVik.Framework.ModelValidation;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace CalreVik.BLL.Core.Entities.Security.Associations
{
    /// <summary>
    /// This object summarizes the association between two user groups. It is composed of two PK to UserGroup entities : a parent and a child.
    /// Parent User group is the 'head', and overrides all UserRole calculation (that may have resulted from high delagating rights to child user groups).
    /// </summary>
    [DebuggerDisplay("UserGroupInUserGroup Id={Id}")]
    public class UserGroupInUserGroup : IIdentifiable, IValidatable
    {
        #region Dependency injection

        private readonly IUserGroupService _userGroupService;

        public UserGroupInUserGroup(IUserGroupService userGroupService)
        {
            // The group service is mandatory. Both navigation properties depend on it.
            _userGroupService = userGroupService ?? throw new ArgumentNullException("userGroupService");
        }
        #endregion

        #region IWritableEntity implemnentation

        /// <summary>
        /// States that the current entity as been persisted or not yet.
        /// </summary>
        public bool IsNew
        {
            // An entity counts as new until an Id is assigned.
            get { return !this.Id.HasValue; }
        }
        #endregion

        #region IIdentifiable implementation

        /// <summary>
        /// Informational property that returns a string representation of the entity.
        /// </summary>
        public string PrintableIdentifier
        {
            get { return "UserGroupInUserGroup:" + this.Id.SafeToString("null"); }
        }

        /// <summary>
        /// Primary Key (PK) that identifies the entity, in an auto-incremental fashion.
        /// </summary>
        public long? Id { get; set; }
        #endregion

        #region Entity properties

        /// <summary>
        /// The parent user group id
        /// </summary>
        public long? ParentUserGroupId { get; set; }

        /// <summary>
        /// The parent user group instance
        /// </summary>
        public UserGroup ParentUserGroup
        {
            // Resolved through the service on every read, and null when the parent id is unset.
            get { return this.ParentUserGroupId.HasValue ? _userGroupService.GetById(this.ParentUserGroupId.Value) : null; }
        }

        /// <summary>
        /// The child user group id
        /// </summary>
        public long? ChildUserGroupId { get; set; }

        /// <summary>
        /// The child user group instance
        /// </summary>
        public UserGroup ChildUserGroup
        {
            // Resolved through the service on every read. Nothing here checks that the child
            // differs from the parent.
            get { return this.ChildUserGroupId.HasValue ? _userGroupService.GetById(this.ChildUserGroupId.Value) : null; }
        }
        #endregion

        #region Validation

        /// <summary>
        /// Model validation of the element : this may be used to verify other errors before saving.
        /// </summary>
        public IEnumerable<IEntityModelError> Validate(IEntityModelErrorFactory modelAnomalyFactory)
        {
            // This throws only on enumeration. Both group ids may be null and still pass.
            if (modelAnomalyFactory == null) throw new NullReferenceException("modelAnomalyFactory");
            yield break;
        }

        /// <summary>
        /// Check if the current entity's field set is valid : the only check is done at the entity level, and relation do not play any role in assessing the result.
        /// </summary>
        public bool IsValid()
        {
            // Validate yields nothing, so this always returns true.
            var validationFactory = new SimpleEntityModelErrorFactory();
            return (!Validate(validationFactory).Any());
        }
        #endregion
    }
}
