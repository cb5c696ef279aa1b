using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Services.Meta.MetadataTypes;
using CalreVik.Front.BLL.Security.UserMetadataRights;
using Microsoft.AspNetCore.Mvc;

namespace CalreVik.Front.UI.Areas.ImpactAnalysis.Controllers
{
    /// <summary>
    /// The metadata type lists of the impact analysis panels (_MetadataTypeListImpactAnalysis), which read them from this
    /// area: the actions of the common area's controller.
    /// </summary>
    [Area("ImpactAnalysis")]
    public class MetadataTypeListController : Common.Controllers.MetadataTypeListController
    {
        public MetadataTypeListController(IMetadataTypeService metadataTypeService, IUserMetadataRightsService userMetadataRightsService, IMetadataTypeManagementService metadataTypeManagementService)
            : base(metadataTypeService, userMetadataRightsService, metadataTypeManagementService)
        {
        }
    }
}
