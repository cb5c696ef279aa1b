/*
 * Flattens a campaign metadata instance into the id, main label and domain label that
 * DataQualityManagementViewModel lists in Campaigns.
 */
using CalreVik.BLL.Core.Entities.Meta;
using System.ComponentModel.DataAnnotations;
using CalreVik.BLL.Core.Entities.Globalization;

namespace CalreVik.Front.UI.Areas.Organization.Models.DataQualityManagement;

public class DataQualityCampaignViewModel
{
    public long? CampaignId { get; set; }
    
    public string? CampaignName { get; set; }

    public string? CampaignDomainLabel { get; set; }
    
    public void Load(MetadataInstance campaign)
    {
        // A campaign without an Id is stored as 0 rather than null.
        CampaignId = campaign.Id ?? 0;
        CampaignName = campaign?.GetMainLabel();
        CampaignDomainLabel = campaign.GetDomain().GetLabel((ILanguage?)null);
    }    
}
