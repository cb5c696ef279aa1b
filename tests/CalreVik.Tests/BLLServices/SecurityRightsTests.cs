using System.Linq;
using Autofac;
using CalreVik.BLL.Core.Entities.Users;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Services.Security;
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
    }
}
