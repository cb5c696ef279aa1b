/*
 * Association instance summary that can also carry a link to the instance page. Load first fills
 * the shared fields through InnerLoad. It then builds the link with UriGenerator, but only for a
 * saved instance that has elements. Otherwise AssociationLink stays null and HaveLink is false.
 */
using CalreVik.BLL.Core.Entities.Associations;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.Front.BLL.MVC.Navigation;

namespace CalreVik.Front.UI.Models.Shared.Metadata.Association;

public class  AssociationSimpleViewWithLinkViewModel : AssociationInstanceBaseInfosViewModel
{
    private readonly UriGenerator _uriGenerator;
    
    public AssociationSimpleViewWithLinkViewModel(UriGenerator uriGenerator)
    {
        _uriGenerator = uriGenerator;
    }

    public string AssociationLink { get; private set; }
    /// <summary>
    /// HaveLink is derived from AssociationLink, so it cannot disagree with it.
    /// </summary>
    public bool HaveLink { get => AssociationLink != null; }

    public void Load(AssociationInstance associationInstance, MetadataInstance startMetadata = null)
    {
        InnerLoad(associationInstance);

        if (associationInstance.Id.HasValue && associationInstance.InstanceElements.Any())
        {
            // If the caller passes no starting metadata, the first element's Metadata is used as
            // the point the association page opens from.
            startMetadata ??= associationInstance.InstanceElements.FirstOrDefault()?.Metadata;

            // The route targets the AssociationInstanceAction action on Association in
            // AdvancedModule. It passes the instance id and the starting metadata's Id and
            // MetadataTypeId.
            AssociationLink = _uriGenerator.GetUriByAction(
                "AssociationInstanceAction",
                "Association",
                new
                {
                    module = "AdvancedModule",
                    id = associationInstance.Id.Value,
                    startingMetaId = startMetadata!.Id,
                    startingMetaInstallationId = startMetadata!.MetadataTypeId
                });
        }
    }
}
