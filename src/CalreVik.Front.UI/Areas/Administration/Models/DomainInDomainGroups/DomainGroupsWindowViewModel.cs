/*
 * Holds a domain group's nullable id and label for a window. Both are copied as they are, so a
 * group without an id leaves DomainGroupId null.
 */
using CalreVik.BLL.Core.Entities.Domains;

namespace CalreVik.Front.UI.Areas.Administration.Models.DomainInDomainGroups
{
    public class DomainGroupsWindowViewModel
    {
        public long? DomainGroupId { get; set; }

        public string DomainGroupLabel { get; set; }

        public void LoadDomainGroupForWindow(DomainGroup domainGroup)
        {
            DomainGroupId = domainGroup.Id;
            DomainGroupLabel = domainGroup.GetLabel();
        }
    }
}
