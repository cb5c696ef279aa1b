using CalreVik.BLL.Core.Entities.Abstractions;
using CalreVik.BLL.Core.ModelValidation;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Security;
using CalreVik.Framework.Helpers;
using CalreVik.Framework.ModelValidation;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace CalreVik.BLL.Core.Entities.Security.Associations
{
    /// <summary>
    /// This object summarizes a role that a user was specifically set to, in the application. It is used when a user was set a right 
    /// and does not know/want to create a new user group with more rights.
    /// </summary>
    [DebuggerDisplay("UserRole Id={Id}, for user {UserId} with role {RoleId} and domain {DomainId}")]
    public class UserRole : IIdentifiable, IValidatable, IRoleDomainAssociation
    {
        #region Dependency injection

        private readonly IRoleService _roleService;

        private readonly IDomainService _domainService;

        /// <summary>
        /// Proper dependency injection contructor
        /// </summary>
        public UserRole(IRoleService roleService, IDomainService domainService)
        {
            // Both services are mandatory, since Role and Domain resolve through them.
            _roleService = roleService ?? throw new ArgumentNullException("roleService");
            _domainService = domainService ?? throw new ArgumentNullException("domainService");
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
            get { return "UserRole:" + this.Id.SafeToString("null"); }
        }

        /// <summary>
        /// Primary Key (PK) that identifies the entity, in an auto-incremental fashion.
        /// </summary>
        public long? Id { get; set; }
        #endregion

        #region Entity properties

        /// <summary>
        /// The id of the user
        /// </summary>
        public long? UserId { get; set; }

        /// <summary>
        /// The id of tthe role
        /// </summary>
        public long? RoleId { get; set; }

        /// <summary>
        /// The id of the domain
        /// </summary>
        public long? DomainId { get; set; }
        #endregion

        #region Entity foreign relations navigation

        /// <summary>
        /// Entity foreign relations navigation
        /// </summary>
        public Role Role
        {
            // Resolved on every read. A null RoleId gives null without calling the service.
            get { return this.RoleId.HasValue ? _roleService.GetById(this.RoleId.Value) : null; }
        }

        /// <summary>
        /// Entity foreign relations navigation
        /// </summary>
        public Domains.Domain Domain
        {
            // Resolved on every read. A null DomainId gives null without calling the service.
            get { return this.DomainId.HasValue ? _domainService.GetById(this.DomainId.Value) : null; }
        }
        #endregion

        #region Validation

        /// <summary>
        /// Model validation of the element : this may be used to verify other errors before saving.
        /// </summary>
        public IEnumerable<IEntityModelError> Validate(IEntityModelErrorFactory modelAnomalyFactory)
        {
            // This throws only on enumeration. UserId, RoleId and DomainId may all be null and
            // still pass.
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
