/*
 * Exercises user, group and role security through the BackEnd fixture's container. The tests cover
 * the seeded administrator's roles and features, cyclic and nested user groups, moving a
 * membership, the check that an administrator role may go, and detaching a child group. The last
 * test builds MetadataStructureWithRightsService by hand over fakes that add a mandatory field in
 * an extra category, to judge read and edit rights on a metadata type. Tests that grant roles
 * remove them in finally blocks, because the same container serves the other classes of the
 * BackEnd collection.
 */
using System.Collections.Generic;
using System.Linq;
using Autofac;
using CalreVik.BLL.Core.Authentication;
using CalreVik.BLL.Core.Criteria.Meta;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Entities.Security;
using CalreVik.BLL.Core.Entities.Security.Associations;
using CalreVik.BLL.Core.Entities.Users;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.BLL.Services.Meta.Structure;
using CalreVik.BLL.Services.Security;
using CalreVik.BLL.Services.Security.Associations.UserGroupRoleManagement;
using CalreVik.BLL.Services.Security.Associations.UserRoleManagement;
using CalreVik.BLL.Services.Security.UserGroupManagement;
using CalreVik.Tests.Database;
using Xunit;
using static CalreVik.Tests.FrontUI.Import.ScheduleControllerTests;

namespace CalreVik.Tests.BLLServices
{
    [Collection("BackEnd")]
    public class SecurityRightsTests
    {
        /// <summary>
        /// xUnit hands the same fixture to every class in the BackEnd collection, so groups, users
        /// and roles saved here go through a container those classes also use.
        /// </summary>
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

            // GetOwnedRoles yields role ids, which are passed as they are to
            // RolesHaveApplicationFeature.
            var roles = security.GetOwnedRoles(admin).ToList();
            Assert.NotEmpty(roles);
            Assert.True(security.UserHaveSomeRights(admin));
            Assert.True(security.RolesHaveApplicationFeature(roles, "Management_WorkflowManagement"));
            // An empty role list holds no application feature.
            Assert.False(security.RolesHaveApplicationFeature(Enumerable.Empty<long>(), "Management_WorkflowManagement"));

            var users = _backEnd.Container.Resolve<IUserService>();
            var newcomer = new User { Login = "Newcomer", Email = "newcomer@company.example", FirstName = "New", LastName = "Comer", AccountEnabled = true, PasswordHash = "-", DefaultLanguageId = admin.DefaultLanguageId };
            users.Save(newcomer);
            // The newcomer was saved with no group membership and no role, so UserHaveSomeRights
            // is false.
            Assert.False(security.UserHaveSomeRights(newcomer));
        }

        /// <summary>
        /// Saves a new user group whose name and description are both name, and returns the id
        /// filled in by Update; the cast throws if that id is null.
        /// </summary>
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
            // This link and the next one form a cycle: first contains second, and second contains
            // first.
            links.Save(new UserGroupInUserGroup(groups) { ParentUserGroupId = first, ChildUserGroupId = second });
            links.Save(new UserGroupInUserGroup(groups) { ParentUserGroupId = second, ChildUserGroupId = first });

            // Despite the cycle, each lookup returns and finds the other group, below and above.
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
            // Gives the mover exactly one membership, in the from group.
            memberships.ModifyProfilesForUser(mover.Id, new List<UserInUserGroup> { new UserInUserGroup(groups) { UserGroupId = from } });

            // Reuses the Id of the existing membership row with a new group, so
            // ModifyProfilesForUser must update that row rather than add another one beside it.
            var moved = new UserInUserGroup(groups) { Id = memberships.GetForUser(mover.Id).Single().Id, UserGroupId = to };
            memberships.ModifyProfilesForUser(mover.Id, new List<UserInUserGroup> { moved });

            // Exactly one membership remains, and it points to the to group.
            Assert.Equal(new long?[] { to }, memberships.GetForUser(mover.Id).Select(m => m.UserGroupId));
        }

        [Fact]
        public void The_administrator_role_of_the_only_administrator_may_go_only_while_a_group_still_gives_it()
        {
            var container = _backEnd.Container;
            var admin = container.Resolve<IUserService>().GetByLogin("Admin");
            var roles = container.Resolve<IRoleService>();
            var domains = container.Resolve<IDomainService>();
            var userRoles = container.Resolve<IUserRoleService>();
            var groupRoles = container.Resolve<IUserGroupRoleService>();
            var memberships = container.Resolve<IUserInUserGroupService>();
            // Id.Value throws if the seeded data has no Administrator role.
            var administrator = roles.GetByName("Administrator").Id.Value;
            // Admin also gets the Everyone role in the common domain; it is removed physically in
            // finally.
            var everyone = new UserRole(roles, domains) { UserId = admin.Id, RoleId = roles.GetByName("Everyone").Id, DomainId = domains.GetCommonDomain().Id };
            userRoles.Save(everyone);
            long group = SaveGroup("h71 administrators");
            // The new group holds Administrator in the common domain, but Admin is not a member of
            // it yet.
            var groupRole = new UserGroupRole(group, administrator, domains.GetCommonDomain().Id.Value);
            groupRoles.Save(groupRole);
            // Built but not saved: its Id stays null until memberships.Save, which the finally
            // block relies on.
            var membership = new UserInUserGroup(container.Resolve<IUserGroupService>()) { UserId = admin.Id, UserGroupId = group };
            try
            {
                // Ids of Admin's direct Administrator user-role rows, the rows whose removal is
                // being checked.
                var adminRows = userRoles.GetForUser(admin.Id).Where(ur => ur.RoleId == administrator).Select(ur => ur.Id.Value).ToList();
                var check = container.Resolve<IUserRoleManagementService>();

                // Before the membership exists, nothing else gives Admin the Administrator access,
                // so the check returns false.
                Assert.False(check.CheckIfOtherUsersHaveSameSecurityAccessByRoles(adminRows));
                memberships.Save(membership);
                // Once Admin belongs to the group holding Administrator, the access survives
                // removal of those rows, so the check returns true.
                Assert.True(check.CheckIfOtherUsersHaveSameSecurityAccessByRoles(adminRows));
            }
            finally
            {
                // Only a saved membership is deleted; if an assertion failed before Save, Id is
                // still null.
                if (membership.Id.HasValue)
                    memberships.DeletePhysical(membership);
                groupRoles.DeleteListPhysical(new List<UserGroupRole> { groupRole });
                userRoles.DeletePhysical(everyone);
            }
        }

        [Fact]
        public void Detaching_one_child_group_keeps_the_members_of_the_groups_nested_in_its_siblings()
        {
            var container = _backEnd.Container;
            var links = container.Resolve<IUserGroupInUserGroupService>();
            var groups = container.Resolve<IUserGroupService>();
            var users = container.Resolve<IUserService>();
            var domains = container.Resolve<IDomainService>();
            long parent = SaveGroup("h71 parent"), detached = SaveGroup("h71 detached child"), kept = SaveGroup("h71 kept child"),
                underDetached = SaveGroup("h71 under detached"), underKept = SaveGroup("h71 under kept");
            // Links parent to detached and to kept, then puts underDetached below detached and
            // underKept below kept.
            foreach (var (from, to) in new[] { (parent, detached), (parent, kept), (detached, underDetached), (kept, underKept) })
                links.Save(new UserGroupInUserGroup(groups) { ParentUserGroupId = from, ChildUserGroupId = to });
            var member = new User { Login = "h71 member", Email = "h71@company.example", FirstName = "H", LastName = "Member", AccountEnabled = true, PasswordHash = "-", DefaultLanguageId = users.GetByLogin("Admin").DefaultLanguageId };
            users.Save(member);
            // The member belongs only to underKept, which parent reaches through kept.
            container.Resolve<IUserInUserGroupService>().ModifyProfilesForUser(member.Id, new List<UserInUserGroup> { new UserInUserGroup(groups) { UserGroupId = underKept } });
            // The parent gives the administration features to every group below it.
            var groupRoles = container.Resolve<IUserGroupRoleService>();
            var administration = new UserGroupRole(parent, container.Resolve<IRoleService>().GetByName("Administrator").Id.Value, domains.GetCommonDomain().Id.Value);
            groupRoles.Save(administration);
            try
            {
                // Detaching detached still leaves underKept below parent through kept, so the
                // member keeps the parent's administration role and the deletion is allowed.
                Assert.True(container.Resolve<IUserGroupRoleManagementService>().CheckIfWeCanDeleteChildrenFromParent(parent, new List<long> { detached }));
            }
            finally
            {
                // Removed physically so that the other tests using this container do not see the
                // granted role.
                groupRoles.DeleteListPhysical(new List<UserGroupRole> { administration });
            }
        }

        [Fact]
        public void A_mandatory_field_kept_out_of_the_grid_in_a_category_the_user_cannot_edit_denies_edition_of_its_type()
        {
            var container = _backEnd.Container;
            var translations = container.Resolve<IEntityTranslationProvider>();
            var realFields = container.Resolve<IFieldService>();
            var realCategories = container.Resolve<IFieldCategoryService>();
            // Single throws unless exactly one metadata type is named Tables; the same holds for
            // the General category.
            var tables = container.Resolve<IMetadataTypeService>().GetAll().Single(t => t.InternalName == "Tables");
            var general = realCategories.GetAllOrdered().Single(c => c.InternalName == "General");
            // A visible category of its own holding a mandatory field shown in forms but not in the grid.
            var details = new FieldCategory(translations) { Id = 9001, IsVisible = true };
            details.SetInternalFields("Details", "Details");
            var reviewer = new Field(container.Resolve<IDataTypeService>(), null, realCategories, translations)
            {
                Id = 9002, MetadataTypeId = tables.Id, FieldCategoryId = details.Id, IsMandatory = true, IsVisible = true, DisplayInList = false
            };
            reviewer.SetInternalFields("Reviewer");
            // GetByFilter returns the real fields plus reviewer whenever reviewer matches the
            // criteria's WherePredicate; every other method is forwarded to the real service
            // through method.Invoke.
            var fields = Answering<IFieldService>.With((method, args) => method.Name == nameof(IFieldService.GetByFilter)
                ? realFields.GetByFilter((FieldCriteria)args[0], (bool)args[1]).Concat(new[] { reviewer }.Where(((FieldCriteria)args[0]).WherePredicate())).ToList()
                : method.Invoke(realFields, args));
            // GetAllOrdered appends details to the real ordered categories; every other call goes
            // to the real service.
            var categories = Answering<IFieldCategoryService>.With((method, args) => method.Name == nameof(IFieldCategoryService.GetAllOrdered)
                ? realCategories.GetAllOrdered().Append(details).ToList()
                : method.Invoke(realCategories, args));
            // The user's role edits the general category and only reads the details.
            var rights = new IMetadataRight[]
            {
                new MetadataRight(tables.Id.Value, general.Id.Value) { AllowRead = true, AllowEdition = true },
                new MetadataRight(tables.Id.Value, details.Id.Value) { AllowRead = true }
            };
            // Any call other than GetAggregateMetadataRightsForRoles throws, so the rights may
            // only be read through that method.
            var security = Answering<IUserSecurityService>.With((method, args) => method.Name == nameof(IUserSecurityService.GetAggregateMetadataRightsForRoles)
                ? rights
                : throw new NotSupportedException(method.Name));
            // A property getter reaches the fake as its get_ accessor method, hence the "get_"
            // prefix in the comparison; the user acts with role 1.
            var navigation = Answering<INavigationContextManager>.With((method, args) => method.Name == "get_" + nameof(INavigationContextManager.ActiveRoleIdsForCurrentDomain)
                ? new long[] { 1 }
                : throw new NotSupportedException(method.Name));
            // MetadataStructureService is the real one, but it sees only the faked fields and
            // categories.
            var structures = new MetadataStructureWithRightsService(new MetadataStructureService(fields, categories), security, navigation);

            // Both categories allow reading, so the type is readable.
            Assert.True(structures.CurrentUserHasMetadataTypeReadRight(tables));
            // reviewer is mandatory and sits in details, where the role only reads, so editing the
            // type is refused even though reviewer is not shown in the grid.
            Assert.False(structures.CurrentUserHasMetadataTypeRightEdition(tables));
        }
    }
}
