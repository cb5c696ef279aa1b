/*
 * Holds one row of a grid of tagged metadata instances. Load fills the main label, id, type label
 * and a portal-sheet redirect URL from a metadata instance; it does not set the state colour, the
 * type picture or the assignment-rights flag.
 */
using CalreVik.BLL.Core.Entities.Abstractions.SpecializedTypes;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Services.Abstractions.Tags;
using CalreVik.BLL.Services;
using CalreVik.BLL.Services.Meta;
using CalreVik.BLL.Services.NavigationContext;
using CalreVik.BLL.Services.NavigationUrl;
using CalreVik.BLL.Services.Workflows.WorkflowsEngine;
using CalreVik.Front.BLL.MVC.Models;
using CalreVik.Front.UI.Areas.Common.Models.Metadata;
using NLog;

namespace CalreVik.Front.UI.Models.Tag
{
    public class TaggedMetadataGridViewModel
    {
        public string MetadataLabel { get; set; }
        public string MetadataTypeLabel { get; set; }
        public string RedirectUrl { get; set; }
        public long Id { get; set; }
        public string StateColor { get; set; }
        public string MetadataTypePicture { get; set; }
        public bool HasAssignmentRights { get; set; }

        public void Load(MetadataInstance metadata, INavigationRightsCache rights, IMetadataUrlProvider metadataUrlProvider)
        {
            MetadataLabel = metadata.GetMainLabel();
            // Id.Value needs the instance to carry an id; a null id makes this throw
            // InvalidOperationException.
            Id = metadata.Id.Value;
            MetadataTypeLabel = metadata.MetadataType.GetLabel();
            RedirectUrl = metadataUrlProvider.ComputeRedirectUrl(metadata, rights, MetadataRedirectionModes.PortalSheet);            
        }
    }
}
