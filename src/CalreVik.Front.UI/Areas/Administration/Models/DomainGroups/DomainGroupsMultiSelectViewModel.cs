/*
 * Pairs a domain group's id and label as one entry of a multi-select list. The id is read through
 * GetValueOrThrow into a non-nullable long.
 */
using CalreVik.BLL.Core.Entities.Domains;
using CalreVik.Framework.Extensions;

namespace CalreVik.Front.UI.Areas.Administration.Models.DomainGroups
{
    public class DomainGroupsMultiSelectViewModel
    {
        public DomainGroupsMultiSelectViewModel()
        {
        }

        public string DomainGroupLabel { get; set; }

        public long DomainGroupId { get; set; }

        public void LoadDomainGroupsForMultiSelect(DomainGroup domainGroup)
        {
            DomainGroupId = domainGroup.Id.GetValueOrThrow();
            DomainGroupLabel = domainGroup.GetLabel();
        }
    }
}
