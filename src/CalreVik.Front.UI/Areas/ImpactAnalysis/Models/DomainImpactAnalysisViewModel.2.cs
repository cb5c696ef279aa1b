/*
 * Plain holder for domain-related impact analysis views: the selectable domain IDs and three mode
 * flags, all set by the caller.
 */
using CalreVik.BLL.Core.Entities.Meta;
using System.Collections.Generic;

namespace CalreVik.Front.UI.Areas.ImpactAnalysis.Models
{
    public class DomainImpactAnalysisViewModel
    {
        public List<long> DomainsIdsSelectable { get; set; }

        public bool ForParameters { get; set; }

        public bool IsNew { get; set; }

        public bool ForImport { get; set; }
    }
}
