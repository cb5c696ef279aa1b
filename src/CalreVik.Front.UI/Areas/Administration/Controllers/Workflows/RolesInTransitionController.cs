/*
 * Backs the administration screens that assign roles to a workflow transition. One action lists
 * the roles already linked to a transition through the role-right transition service. Another
 * renders a checkbox picker over all roles, and a third resolves a list of role ids. All three map
 * roles into RoleInTransitionViewModel through Load.
 */
namespace CalreVik.Front.UI.Areas.Administration.Controllers.Workflows
{
    #region Libraries

    using System.Collections.Generic;
    using System.Linq;
    using CalreVik.BLL.Core.Entities.Security;
    using CalreVik.BLL.Core.Entities.Workflows;
    using CalreVik.BLL.Core.Services.Abstractions;
    using CalreVik.BLL.Core.Services.Abstractions.Workflows;
    using Front.BLL.MVC.Controllers;
    using Newtonsoft.Json;
    using Kendo.Mvc.Extensions;
    using Kendo.Mvc.UI;
    using Microsoft.AspNetCore.Mvc;
    using Models.Workflows;

    #endregion Libraries

    [Area("Administration")]
    public class RolesInTransitionController : CalreVikControllerBase
    {
        #region Fields

        private readonly IRoleService _roleService;
        private readonly IRoleRightWorkflowTransitionService _roleRightWorkflowTransitionService;

        #endregion Fields

        #region Constructors

        public RolesInTransitionController(IRoleService roleService, IRoleRightWorkflowTransitionService roleRightWorkflowTransitionService)
        {
            _roleService = roleService;
            _roleRightWorkflowTransitionService = roleRightWorkflowTransitionService;
        }

        #endregion Constructors

        #region Methods

        #region Actions

        /// <summary>
        /// Walks every role and keeps those with at least one link to transitionId, so a role
        /// linked twice still gives one row. Rows follow the role service's order, and any sorting
        /// comes from the grid request.
        /// </summary>
        public IActionResult GetRoles(long transitionId, [DataSourceRequest] DataSourceRequest request)
        {
            List<RoleInTransitionViewModel> listRolesInrvm = new List<RoleInTransitionViewModel>();
            IEnumerable<RoleRightWorkflowTransition> listRrwt = _roleRightWorkflowTransitionService.GetByTransitionId(transitionId);
            IEnumerable<Role> listRolesInTransition = _roleService.GetAll();
            foreach (var role in listRolesInTransition)
            {
                if (listRrwt.Any(r => r.RoleId == role.Id))
                {
                    var irvm = new RoleInTransitionViewModel();
                    irvm.Load(role);
                    listRolesInrvm.Add(irvm);
                }
            }

            return Json(listRolesInrvm.ToDataSourceResult(request));
        }

        public IActionResult RolesInTransitionAction(string listRoleId)
        {
            List<RoleInTransitionViewModel> listRolesInrvm = new List<RoleInTransitionViewModel>();
            var listRolesInTransition = _roleService.GetAll();
            // listRoleId must be a JSON array of numbers, e.g. "[2, 5]". Roles 2 and 5 are then
            // rendered checked, and ids that match no role have no effect.
            var listroleId = JsonConvert.DeserializeObject<IEnumerable<long>>(listRoleId);
            foreach (var role in listRolesInTransition)
            {
                var irvm = new RoleInTransitionViewModel();
                irvm.Load(role);
                if (listroleId.Contains(role.Id!.Value))
                {
                    irvm.IsChecked = true;
                }
                listRolesInrvm.Add(irvm);
            }

            // Alphabetical by Label, applied after the checked flags are set.
            listRolesInrvm = listRolesInrvm.OrderBy(m => m.Label).ToList();

            return PartialView("~/Areas/Administration/Views/WorkFlows/_RoleInTransitionAction.cshtml", listRolesInrvm);
        }

        /// <summary>
        /// Returns plain JSON in the posted order, with no Kendo paging or sorting. Ids with no
        /// role are skipped, and a repeated id repeats the role.
        /// </summary>
        public IActionResult RolesForDataSource(List<long> listRoleId)
        {
            List<RoleInTransitionViewModel> listRolesInrvm = new List<RoleInTransitionViewModel>();
            foreach (var id in listRoleId)
            {
                var role = _roleService.GetById(id);
                if (role != null)
                {
                    var irvm = new RoleInTransitionViewModel();
                    irvm.Load(role);
                    listRolesInrvm.Add(irvm);
                }
            }

            return Json(listRolesInrvm);
        }

        #endregion Actions

        #endregion Methods
    }
}
