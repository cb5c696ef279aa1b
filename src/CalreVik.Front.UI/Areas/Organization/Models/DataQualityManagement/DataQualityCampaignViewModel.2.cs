/*
 * Copies a campaign's id, main label and domain label into display properties; they stay unset
 * until Load is called.
 */
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Services.Abstractions;

namespace CalreVik.Front.UI.Areas.Organization.Models.DataQualityManagement
{
    public class DataQualityCampaignViewModel
    {
        public long? CampaignId { get; set; }
        public string CampaignName { get; set; }

        public string CampaignDomainLabel { get; set; }


        public void Load(MetadataInstance campaign)
        {
            // A null campaign yields an id of 0 rather than null.
            CampaignId = campaign?.Id ?? 0;
            CampaignName = campaign?.GetMainLabel();
            CampaignDomainLabel = campaign.GetDomain().GetLabel();
        }
    }
}
