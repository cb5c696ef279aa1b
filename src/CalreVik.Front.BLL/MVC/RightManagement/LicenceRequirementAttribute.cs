/*
 * Attribute that passes its licence module codes, possibly none, as a single array argument to
 * LicenceRequirementFilter, which is built for each use through dependency injection.
 */
using Microsoft.AspNetCore.Mvc;
using CalreVik.Contracts.Constants.Licences;

namespace CalreVik.Front.BLL.MVC.RightManagement
{
    public class LicenceRequirementAttribute : TypeFilterAttribute
    {
        public LicenceRequirementAttribute(params LicenceModuleCode[] licenceModules)
            : base(typeof(LicenceRequirementFilter))
        {
            Arguments = new object[] { licenceModules };
        }
    }
}
