using System.Linq;
using CalreVik.BLL.Core.Entities.Associations;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Services.NavigationUrl;
using CalreVik.Front.BLL.MVC.Navigation;

namespace CalreVik.Front.UI.Models.Shared.Metadata.Association
{
    using MetadataInstance = CalreVik.BLL.Core.Entities.Meta.MetadataInstance;

    /// <summary>
    /// This viewmodel correspond to the view : _AssociationSimpleViewWithLink
    /// </summary>
    /// <seealso cref="CalreVik.Front.UI.Models.Shared.Metadata.Association.AssociationInstanceBaseInfosViewModel" />
    public class AssociationSimpleViewWithLinkViewModel : AssociationInstanceBaseInfosViewModel
    {
        /// <summary>
        /// Supplied by the caller; needed only when Load builds AssociationLink.
        /// </summary>
        private readonly UriGenerator _uriGenerator;

        /// <summary>
        /// Initializes a new instance of the <see cref="AssociationSimpleViewWithLinkViewModel" /> class.
        /// </summary>
        /// <param name="uriGenerator">The URI generator.</param>
        public AssociationSimpleViewWithLinkViewModel(UriGenerator uriGenerator)
        {
            _uriGenerator = uriGenerator;
        }

        /// <summary>
        /// Gets the target association link.
        /// </summary>
        /// <value>
        /// The klink to open the target association.
        /// </value>
        public string AssociationLink { get; private set; }

        /// <summary>
        /// Gets a value indicating whether [have link].
        /// </summary>
        public bool HaveLink => AssociationLink != null;

        /// <summary>
        /// Loads the specified association instance.
        /// </summary>
        /// <param name="associationInstance">The association instance.</param>
        /// <param name="startMetadata">The start metadata.</param>
        public void Load(AssociationInstance associationInstance, MetadataInstance startMetadata = null)
        {
            // Base fields are filled first, so Id and labels are set even when no link can be
            // built.
            InnerLoad(associationInstance);
            // No link for an unsaved instance or one without elements; AssociationLink stays null
            // and HaveLink is false.
            if (associationInstance.Id != null && associationInstance.InstanceElements.Any())
            {
                // The caller's start metadata wins; otherwise the first element's metadata is
                // used. That metadata must be present, since its Id and MetadataTypeId are read
                // without a null check.
                MetadataInstance sourceMetadata = startMetadata ?? associationInstance.InstanceElements
                        .FirstOrDefault()?.Metadata;

                // The link names the module area and carries the association id plus the metadata
                // it is opened from.
                AssociationLink = _uriGenerator.GetUriByAction("AssociationInstanceAction", "Association",
                    new
                    {
                        AreaName = "AdvancedModule",
                        associationInstanceId = associationInstance.Id.Value,
                        metadataInstanceId = sourceMetadata.Id,
                        metadataTypeId = sourceMetadata.MetadataTypeId
                    });
            }
        }
    }
}
