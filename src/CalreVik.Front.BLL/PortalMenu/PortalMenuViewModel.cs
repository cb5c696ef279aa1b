/*
 * Carries portal menu data to the view: metadata type and tag entries, the tag flag, the domain
 * filter, and the selected role and active domain ids. Both entry lists are created in the
 * constructor, so they start empty rather than null.
 */
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;

namespace CalreVik.Front.BLL.PortalMenu;

public class PortalMenuViewModel
{
    [JsonProperty]
    public List<PortalMenuEntryModel> MetadataTypes { get; set; }
    
    [JsonProperty]
    public List<PortalMenuEntryModel> Tags { get; set; }
    
    /// <summary>
    /// Vérification de l'existance de tag dans la portal
    /// </summary>
    [JsonProperty]
    public bool HasTagInPortal { get; set; }

    public DomainFilterViewModel DomainFilter { get; set; }

    public string CalculationDateTime { get; set; }
    /// <summary>
    /// Counts the current list each time it is read and throws if MetadataTypes was set to null.
    /// </summary>
    public bool   HasOnlyOneMetadataType { get { return this.MetadataTypes.Count() == 1; } }

    public List<long> RolesIdSelected { get; set; }
    public List<long> ActiveDomainIdsForPortal { get; set; }

    public PortalMenuViewModel()
    {
        this.MetadataTypes = new List<PortalMenuEntryModel>();
        this.Tags = new List<PortalMenuEntryModel>();
    }
}
