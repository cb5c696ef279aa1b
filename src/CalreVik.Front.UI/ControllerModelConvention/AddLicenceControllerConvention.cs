/*
 * Adds a BaseDoss licence requirement filter to every MVC controller except the errors, account
 * and licence controllers, as each controller model is built at startup.
 */
using CalreVik.Front.BLL.MVC.RightManagement;
using CalreVik.Contracts.Constants.Licences;
using Microsoft.AspNetCore.Mvc.ApplicationModels;
using System.Linq;

namespace CalreVik.Front.UI.ControllerModelConvention
{
    public class AddLicenceControllerConvention : IControllerModelConvention
    {
        public void Apply(ControllerModel controller)
        {
            var excludedControllers = new[] { "ErrorsController", "AccountController", "LicenceController" };

            // ControllerName lacks the "Controller" suffix, so the suffix is added before
            // comparing; "Account" becomes "AccountController" and is excluded.
            if (!excludedControllers.Contains(controller.ControllerName + "Controller"))
            {
                // Default moduleCode is BaseDoss
                controller.Filters.Add(new LicenceRequirementAttribute(LicenceModuleCode.BaseDoss));
            }
        }
    }
}
