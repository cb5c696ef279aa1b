using CalreVik.BLL.Core.Entities.Abstractions;
using CalreVik.BLL.Core.Entities.Domains;
using CalreVik.BLL.Core.ModelValidation;
using CalreVik.Framework.Helpers;
using CalreVik.Framework.ModelValidation;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace CalreVik.BLL.Core.Entities.Security.Associations
{
    /// <summary>
    /// This object summarizes a role set to a user group (or *not* if the property IsAuthorized is set to false) in the application. 
    /// This is mostly used at login time to collect data for the application instance
    /// </summary>
    [DebuggerDisplay("UserGroupRole Id={Id}")]
    public class UserGroupRole : IIdentifiable, IValidatable
    {
        #region Constructors

        /// <summary>
        /// Default constructor
        /// </summary>
        public UserGroupRole()
            : base()
        { }

        /// <summary>
        /// DomainId is a plain long here. The default constructor leaves it, UserGroupId and RoleId
        /// at 0.
        /// </summary>
        public UserGroupRole(long userGroupId, long roleId, long domainId)
            : base()
        {
            this.UserGroupId = userGroupId;
            this.RoleId = roleId;
            this.DomainId = domainId;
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
            get { return "UserGroupRole:" + this.Id.SafeToString("null"); }
        }

        /// <summary>
        /// Primary Key (PK) that identifies the entity, in an auto-incremental fashion.
        /// </summary>
        public long? Id { get; set; }
        #endregion

        #region Foreign keys definition and navigation

        /// <summary>
        /// The Id of the user group
        /// </summary>
        public long UserGroupId { get; set; }


        /// <summary>
        /// Id of the role set to the group
        /// </summary>
        public long RoleId { get; set; }

        /// <summary>
        /// The optional DomainId the role should apply to, since the role may impact resource filters.
        /// </summary>
        public long DomainId { get; set; }
        #endregion

        #region Validation

        /// <summary>
        /// Model validation of the element : this may be used to verify other errors before saving.
        /// </summary>
        public IEnumerable<IEntityModelError> Validate(IEntityModelErrorFactory modelAnomalyFactory)
        {
            // This throws only on enumeration. Zero ids are not rejected.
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
