/*
 * Links a user to a user group as an association entity that also carries a role id. It extends
 * the base association's validation with a check that a role is set.
 */
using CalreVik.BLL.Core.Entities.Users;
using CalreVik.BLL.Core.ModelValidation;
using CalreVik.BLL.Core.Services.Abstractions.Security;
using CalreVik.Framework.ModelValidation;
using System.Diagnostics;

namespace CalreVik.BLL.Core.Entities.Security.Associations
{
    [DebuggerDisplay("UserInUserGroup : Id={Id}")]
    public class UserInUserGroup : Abstractions.Association<UserGroup, User>
    {
        private readonly IRoleService _roleService;
        public UserInUserGroup(IRoleService roleService)
        {
            _roleService = roleService;
        }
        /// <summary>
        /// Errors from the base association come first. A null RoleId then adds one Invalid error
        /// tagged "UserGroup". Because this is an iterator, none of it runs until the result is
        /// enumerated.
        /// </summary>
        public override IEnumerable<IEntityModelError> Validate(IEntityModelErrorFactory modelAnomalyFactory)
        {
            foreach (var error in base.Validate(modelAnomalyFactory))
                yield return error;
            if (RoleId == null)
                yield return modelAnomalyFactory.Create(this, EntityModelErrorsEnum.Invalid, "UserGroup");
        }
        public long? RoleId { get; set; }
        public override bool IsValid()
        {
            IEntityModelErrorFactory factory = new SimpleEntityModelErrorFactory();
            return !(Validate(factory).Any());
        }
    }
}
