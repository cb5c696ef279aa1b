using System.Collections.Generic;
using System.Linq;
using Autofac;
using CalreVik.BLL.Core.Entities.Security;
using CalreVik.BLL.Core.Entities.Security.Associations;
using CalreVik.BLL.Core.Entities.Users;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Services.Security;
using CalreVik.BLL.Services.Security.UserGroupManagement;
using CalreVik.Tests.Database;
using Xunit;

namespace CalreVik.Tests.BLLServices
{
    [Collection("BackEnd")]
    public class SecurityRightsTests
    {
        private readonly BackEndFixture _backEnd;

        public SecurityRightsTests(BackEndFixture backEnd)
        {
            _backEnd = backEnd;
        }

        [Fact]
        public void The_seeded_administrator_holds_roles_and_their_features_and_a_user_without_group_holds_none()
        {
            var security = _backEnd.Container.Resolve<IUserSecurityService>();
            var admin = _backEnd.Container.Resolve<IUserService>().GetByLogin("Admin");

            var roles = security.GetOwnedRoles(admin).ToList();
            Assert.NotEmpty(roles);
            Assert.True(security.UserHaveSomeRights(admin));
            Assert.True(security.RolesHaveApplicationFeature(roles, "Management_WorkflowManagement"));
            Assert.False(security.RolesHaveApplicationFeature(Enumerable.Empty<long>(), "Management_WorkflowManagement"));

            var users = _backEnd.Container.Resolve<IUserService>();
            var newcomer = new User { Login = "Newcomer", Email = "newcomer@company.example", FirstName = "New", LastName = "Comer", AccountEnabled = true, PasswordHash = "-", DefaultLanguageId = admin.DefaultLanguageId };
            users.Save(newcomer);
            Assert.False(security.UserHaveSomeRights(newcomer));
        }

        private long SaveGroup(string name)
        {
            var group = new UserGroup();
            group.SetInternalFields(name, name);
            return (long)_backEnd.Container.Resolve<IUserGroupManagementService>().Update(group).UserGroupId;
        }

        [Fact]
        public void Two_groups_that_contain_each_other_find_each_other_above_and_below()
        {
            var links = _backEnd.Container.Resolve<IUserGroupInUserGroupService>();
            var groups = _backEnd.Container.Resolve<IUserGroupService>();
            long first = SaveGroup("h67 first circle"), second = SaveGroup("h67 second circle");
            links.Save(new UserGroupInUserGroup(groups) { ParentUserGroupId = first, ChildUserGroupId = second });
            links.Save(new UserGroupInUserGroup(groups) { ParentUserGroupId = second, ChildUserGroupId = first });

            Assert.Contains(links.GetNestedGroupsInParent(first), g => g.Id == second);
            Assert.Contains(links.GetInheritedGroupsByChild(first), g => g.Id == second);
        }

        [Fact]
        public void A_membership_moved_to_another_group_keeps_the_user_in_the_new_group()
        {
            var container = _backEnd.Container;
            var users = container.Resolve<IUserService>();
            var memberships = container.Resolve<IUserInUserGroupService>();
            var groups = container.Resolve<IUserGroupService>();
            long from = SaveGroup("h67 from group"), to = SaveGroup("h67 to group");
            var mover = new User { Login = "h67 mover", Email = "h67@company.example", FirstName = "H", LastName = "Mover", AccountEnabled = true, PasswordHash = "-", DefaultLanguageId = users.GetByLogin("Admin").DefaultLanguageId };
            users.Save(mover);
            memberships.ModifyProfilesForUser(mover.Id, new List<UserInUserGroup> { new UserInUserGroup(groups) { UserGroupId = from } });

            var moved = new UserInUserGroup(groups) { Id = memberships.GetForUser(mover.Id).Single().Id, UserGroupId = to };
            memberships.ModifyProfilesForUser(mover.Id, new List<UserInUserGroup> { moved });

            Assert.Equal(new long?[] { to }, memberships.GetForUser(mover.Id).Select(m => m.UserGroupId));
        }
    }
}
