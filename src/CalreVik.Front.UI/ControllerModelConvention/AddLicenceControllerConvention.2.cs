/*
 * Applied to every controller when MVC builds its application model. It adds a
 * LicenceRequirementAttribute to each controller except Errors, Account and Licence.
 */
using System.Linq;

using Microsoft.AspNetCore.Mvc.ApplicationModels;

using CalreVik.Contracts.Constants.Licences;

using CalreVik.Framework.Logging;
using CalreVik.Front.BLL.MVC.RightManagement;

namespace CalreVik.Front.UI.ControllerModelConvention
{
    /// <summary>
    /// add licence requirement filter to each controller that is not excluded
    /// </summary>
    public class AddLicenceControllerConvention : IControllerModelConvention
    {
        public void Apply(ControllerModel controller)
        {
            var excludeControllers = new[] { "ErrorsController",
                    "AccountController",
                    "LicenceController" };
            // MVC strips the "Controller" suffix from ControllerName, so the suffix is added back
            // before comparing. For example, "Account" becomes "AccountController" and is
            // excluded. The match is case-sensitive.
            if (!excludeControllers.Contains($"{controller.ControllerName}Controller"))
            {
                // The filter receives a one-element LicenceModuleCode array left at its default
                // element.
                controller.Filters.Add(new
                    LicenceRequirementAttribute(new LicenceModuleCode[1]));
            }
        }
    }
}
