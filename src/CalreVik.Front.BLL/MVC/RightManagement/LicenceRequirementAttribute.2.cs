/*
 * Attribute applying LicenceRequirementFilter; wrapping the params array keeps it a single array
 * argument for the filter.
 */
using CalreVik.Contracts.Constants.Licences;
using Microsoft.AspNetCore.Mvc;

namespace CalreVik.Front.BLL.MVC.RightManagement
{
    public class LicenceRequirementAttribute : TypeFilterAttribute
    {
        public LicenceRequirementAttribute(params LicenceModuleCode[] licenceModules) : base(typeof(LicenceRequirementFilter))
        {
            Arguments = new object[] { licenceModules };
        }
    }
}
