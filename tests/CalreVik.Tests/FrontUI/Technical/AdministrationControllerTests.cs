using CalreVik.Front.UI.Areas.Technical.Controllers.ApplicationManagement;
using CalreVik.Front.UI.Areas.Technical.Models;
using CalreVik.Tests.Database;
using CalreVik.Tests.FrontUI.Administration;
using Microsoft.AspNetCore.Mvc;
using Npgsql;
using Xunit;

namespace CalreVik.Tests.FrontUI.Technical
{
    [Collection("BackEnd")]
    public class AdministrationControllerTests
    {
        private readonly BackEndFixture _backEnd;

        public AdministrationControllerTests(BackEndFixture backEnd)
        {
            _backEnd = backEnd;
        }

        [Fact]
        public void The_runtime_infos_name_the_database_of_the_postgresql_connection_string()
        {
            var view = Assert.IsType<ViewResult>(AdministrationRequest.NewController<AdministrationController>(_backEnd).RuntimeInfos());

            Assert.Equal(new NpgsqlConnectionStringBuilder(_backEnd.Database.ConnectionString).Database,
                Assert.IsType<RuntimeInfosViewModel>(view.Model).Informations["Startup database"]);
        }
    }
}
