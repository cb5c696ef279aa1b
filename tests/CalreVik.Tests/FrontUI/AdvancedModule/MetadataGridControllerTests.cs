/*
 * Checks the grid controller of a metadata type through AdministrationRequest.NewController. One
 * test checks its server-side rows against the instances the metadata service holds for the active
 * domain. The other follows the domain transfer flow: the confirmation window, the domains offered
 * as targets, and the move of two ticked items. Each test reads the active domain from the same
 * request services the controller uses. The controller's answers are compared with the database
 * through services resolved from the fixture's container.
 */
using System.Collections.Generic;
using System.Linq;
using Autofac;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.DAL.Criteria;
using CalreVik.BLL.Core.Authentication;
using CalreVik.BLL.Core.Entities.Security.Associations;
using CalreVik.BLL.Services.Security.DomainManagement;
using CalreVik.Front.BLL.Notification;
using CalreVik.Front.UI.Areas.Administration.Models.Domains;
using CalreVik.Front.UI.Areas.AdvancedModule.Controllers;
using CalreVik.Front.UI.Areas.AdvancedModule.Models;
using CalreVik.Tests.Database;
using CalreVik.Tests.FrontUI.Administration;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Rendering;
using Xunit;

namespace CalreVik.Tests.FrontUI.AdvancedModule
{
    /// <summary>
    /// The advanced module's grid of a metadata type (the page every type's menu entry opens), as the signed-in admin.
    /// </summary>
    [Collection("BackEnd")]
    public class MetadataGridControllerTests
    {
        private readonly BackEndFixture _backEnd;

        public MetadataGridControllerTests(BackEndFixture backEnd)
        {
            _backEnd = backEnd;
        }

        [Fact]
        public void The_grid_rows_of_a_type_are_its_instances_of_the_active_domain()
        {
            var container = _backEnd.Container;
            var informationType = container.Resolve<IMetadataTypeService>().GetByName("Informations");
            var controller = AdministrationRequest.NewController<MetadataGridController>(_backEnd);
            // Read from the controller's own request services, so the expected ids below are
            // filtered on the same domain the grid uses.
            var activeDomainId = ((INavigationContextManager)controller.HttpContext.RequestServices.GetService(typeof(INavigationContextManager))).ActiveDomain.Id.Value;

            // Take = 1000 so the page holds every row of the type.
            var json = Assert.IsType<JsonResult>(controller.GetMetadataInstancesListServer(informationType.Id.Value, null, new FilterDTO { Take = 1000 }));

            // The answer's value has no named type here, so its "Results" member is read by
            // reflection.
            var rows = ((IEnumerable<MetadataInstanceListGridServerViewModel>)json.Value.GetType().GetProperty("Results").GetValue(json.Value)).ToList();
            // The expected ids: instances of the type that are not deleted and belong to the
            // active domain.
            var instanceIds = container.Resolve<IMetadataInstanceService>().GetAllForMetadataType(informationType.Id.Value)
                .Where(m => !m.IsDeleted && m.GetDomainId() == activeDomainId).Select(m => m.Id).ToList();
            // Keeps the next check from passing on an empty grid.
            Assert.NotEmpty(rows);
            // Every row must be one of those instances; the check does not require every instance
            // to appear.
            Assert.All(rows, r => Assert.Contains(r.Id, instanceIds));
        }

        [Fact]
        public void Two_ticked_items_are_transferred_to_another_domain_where_the_admin_may_edit_their_type()
        {
            var container = _backEnd.Container;
            // The seeded files, which no other test reads (the seeded campaigns carry the data-quality readouts).
            var fileType = container.Resolve<IMetadataTypeService>().GetByName("Files");
            // A second domain where the admin holds the Administrator role, as Administration > Domains and Users give it.
            var domainId = container.Resolve<IDomainManagementService>().Save(new DomainActionViewModel { InternalName = "h47 transfer domain", InternalDescription = "h47" }).DomainId;
            var roles = container.Resolve<IRoleService>();
            // Without a role in the new domain the admin would not be allowed to use it as a
            // target; First throws if the role is missing.
            container.Resolve<IUserRoleService>().Save(new UserRole(roles, container.Resolve<IDomainService>())
            {
                UserId = container.Resolve<IUserService>().GetByLogin("Admin").Id, RoleId = roles.GetAllOrdered().First(r => r.InternalName == "Administrator").Id, DomainId = domainId
            });
            var controller = AdministrationRequest.NewController<MetadataGridController>(_backEnd);
            var activeDomainId = ((INavigationContextManager)controller.HttpContext.RequestServices.GetService(typeof(INavigationContextManager))).ActiveDomain.Id;

            // The confirmation window's model must be for the type being transferred.
            var window = Assert.IsType<PartialViewResult>(controller.ConfirmTransferDomain(fileType.Id.Value));
            Assert.Equal(fileType.Id, ((TransferDomainViewModel)window.Model).MetadataTypeId);
            var offered = Assert.IsType<List<SelectListItem>>(Assert.IsType<JsonResult>(controller.GetDomainsTransferable(fileType.Id.Value, null)).Value);
            // The active domain, where the items already are, must not be offered.
            Assert.DoesNotContain(offered, d => d.Value == activeDomainId.ToString());
            // Exactly one offered domain carries the new domain's name; its Value holds the id as
            // text.
            var target = Assert.Single(offered, d => d.Text == "h47 transfer domain");
            var itemIds = container.Resolve<IMetadataInstanceService>().GetAllForMetadataType(fileType.Id.Value)
                .Where(m => !m.IsDeleted && m.GetDomainId() == activeDomainId).Take(2).Select(m => m.Id.Value).ToList();
            // The seeded data must hold at least two live files in the active domain for the
            // transfer to cover two items.
            Assert.Equal(2, itemIds.Count);

            var answer = Assert.IsType<JsonResult>(controller.TransferSelectedMetadataToDomain(itemIds, long.Parse(target.Value))).Value;

            // A single notification, which names the target domain.
            var notification = Assert.Single(PersonalSpace.PersonalSpaceControllersTests.Member<List<UserNotification>>(answer, "Notifications"));
            Assert.Equal("success", notification.Type);
            Assert.Contains("h47 transfer domain", notification.Message);
            // Reloaded from the database, both items now belong to the new domain.
            Assert.All(container.Resolve<IMetadataInstanceService>().GetByIdsFromDataBase(itemIds), m => Assert.Equal(domainId, m.GetDomainId()));
        }
    }
}
