using CalreVik.Front.BLL.MVC.Models;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace CalreVik.Front.UI.Areas.ImpactAnalysis.Models
{
    /// <summary>
    /// Model for the View Home provider in the area ImpactAnalysis
    /// </summary>
    public class ImpactAnalysisViewModel : CalreVikViewModelBase
    {

        /// <summary>
        /// List of id containing the metadata types or null
        /// </summary>
        public List<long?> MetadataTypeIdsCanCreate { get; set; }

        /// <summary>
        /// Impact analysis
        /// </summary>
        public long? ImpactAnalysisId { get; set; }

        /// <summary>
        /// Id of the root in impact analysis
        /// </summary>
        public long MetadataInstanceId { get; set; }

        /// <summary>
        /// Label of the root in impact analysis
        /// </summary>
        public string MetadataInstanceLabelName { get; set; }

        /// <summary>
        /// List of id containing the metadata instances types
        /// </summary>
        public List<long> MetadataTypeIds { get; set; }

        /// <summary>
        /// menuKey
        /// </summary>
        public string MenuKey { get; set; }

        //Portal breadcrumb
        public string PortalBreadcrumb { get; set; }

        /// <summary>
        /// Level in Deployment display
        /// 0 : Root only
        /// 1 : Root + children
        /// 2 : Root + children + children of children
        /// 3 : Total deployment (without loop) 
        /// </summary>
        public int DefaultDeployment { get; set; }

        /// <summary>
        /// Level in Deployment by click of "+" in node
        /// 0 : Root only
        /// 1 : Root + children
        /// 2 : Root + children + children of children
        /// 3 : Total deployment (without loop) 
        /// </summary>
        public int DeploymentOnClick { get; set; }

        /// <summary>
        /// Limit children ( -1 => no limit to children to display)
        /// </summary>
        public int LimitChildren { get; set; }


        /// <summary>
        /// List of domainIds selected from the combo
        /// </summary>
        public List<long> DomainsIdsFilter { get; set; }


        /// <summary>
        /// A URL to redirect to a specific page depending of the context.
        /// </summary>
        public string RedirectUrl { get; set; }
    }
}
