/*
 * Plain data holder for navigation values: language, domain, time zone, user and role or domain id
 * lists. Every property starts null, and nothing here checks the properties against each other.
 */
using CalreVik.BLL.Core.Entities.Users;
using System.Collections.Generic;

namespace CalreVik.BLL.Core.Authentication
{
    public class WebNavigationContext
    {
        public WebNavigationContext() { }

        public long? LanguageId { get; set; }

        public long? DomainId { get; set; }

        public string TimeZoneUser { get; set; }

        public IList<long> ActiveRoleIds { get; set; }

        public long? UserId { get; set; }

        public IList<long> SelectedRoleIds { get; set; }

        public IList<long> ActiveFilterPortalByDomainsId { get; set; }

        public IUserExtendedInfos User { get; set; }
    }
}
