/*
 * Carries the settings for opening the impact analysis page around one metadata instance. These
 * cover an optional saved analysis id, the instance id and label, type and domain id filters and
 * the type ids that can be created. They also include integer deployment and children-limit
 * settings and the navigation keys.
 */
using CalreVik.Front.BLL.MVC.Models;
using Microsoft.AspNetCore.Http;

namespace CalreVik.Front.UI.Areas.ImpactAnalysis.Models
{
    public class ImpactAnalysisViewModel : CalreVikViewModelBase
    {
        public ImpactAnalysisViewModel(IHttpContextAccessor httpContextAccessor)
            : base(httpContextAccessor)
        {
        }

        public long? ImpactAnalysisId { get; set; }

        public long MetadataInstanceId { get; set; }

        public string MetadataInstanceLabelName { get; set; }

        public List<long> MetadataTypeIds { get; set; }

        public string MenuKey { get; set; }

        public string PortalBreadcrumb { get; set; }
        public int DefaultDeployment { get; set; }
        public int DeploymentOnClick { get; set; }
        public int LimitChildren { get; set; }
        public List<long> DomainsIdsFilter { get; set; }
        public List<long> MetadataTypeIdsCanCreate { get; set; }
    }
}
